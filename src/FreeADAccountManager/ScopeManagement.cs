using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.DirectoryServices;

namespace FreeADAccountManager
{
    /// <summary>
    /// Savable &amp; usable (Scope) information
    /// </summary>
    public class ScopeManagement
    {
        /// <summary>
        /// Optional. when it is specified, the FreeADAccountManager will connect to this
        /// domain
        /// </summary>
        public string DomainName;

        /// <summary>
        /// specify the scope. The application will not see OUs beyond.
        /// </summary>
        public string Scope;
        public string Username;
        public string Password;
        public List<string> DomainControllers;

        /// <summary>
        /// unmarshal xmlStr to instance
        /// </summary>
        public static ScopeManagement GetInstanceFromXmlStr(string xmlStr)
        {
            // Malformed XML throws here. Only the root element's attributes are read.
            var root = XElement.Parse(xmlStr);
            // A missing attribute becomes an empty string, never null. A missing or empty
            // DomainControllers yields a one-item list holding an empty string, not an empty list;
            // "a, b" yields "a" and " b", untrimmed.
            return new ScopeManagement
            {
                DomainName = (string)root.Attribute("DomainName") ?? String.Empty,
                Scope = (string)root.Attribute("Scope") ?? String.Empty,
                DomainControllers = (((string)root.Attribute("DomainControllers")) ?? String.Empty).Split(',').ToList(),
                Username = (string)root.Attribute("Username") ?? String.Empty,
                Password = (string)root.Attribute("Password") ?? String.Empty
            };
        }

        public ScopeManagement()
        {
            // Starts non-null so callers can add controllers directly.
            DomainControllers = new List<String>();
        }
    }
}
