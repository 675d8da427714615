/*
 * Reads and writes Active Directory objects through System.DirectoryServices: it resolves object
 * GUIDs to names, applies attribute and group-membership edits to a computer account, and lists
 * the attribute names a schema class allows. Objects are reached either by GUID binding strings or
 * by a filtered search under a caller-given scope, with search values passed through
 * EscapeLdapFilterValue first. A DNS helper that maps an IP address to a host name sits alongside
 * these.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Net;

namespace FreeADAccountManager
{
    public class ServiceHelpUtil
    {
        /// <summary>
        /// Returns one name per GUID that could be read. The result can be shorter than the input,
        /// and its positions need not line up with guids.
        /// </summary>
        public static List<string> GetNamesFromGuids(List<string> guids, string attribute, string managedScope)
        {
            List<string> resultList = new List<string>();

            //set default attribute
            attribute = string.IsNullOrEmpty(attribute) ? "displayname" : attribute;

            string param = string.Empty;

            foreach (string guidStr in guids)
            {
                string resultStr = string.Empty;

                try
                {
                    // Binding by GUID finds the object wherever it sits in the directory, without
                    // needing its distinguished name.
                    param = string.Format("LDAP://<GUID={0}>", guidStr);

                    DirectoryEntry newDirEntry = new System.DirectoryServices.DirectoryEntry(param);

                    if (newDirEntry.Properties.Contains(attribute))
                    {
                        resultStr = newDirEntry.Properties[attribute][0].ToString();
                    }
                    else
                    {
                        // If the requested attribute is absent, displayname is used instead. If
                        // that is absent too, the indexer throws and the catch below drops this
                        // GUID.
                        resultStr = newDirEntry.Properties["displayname"][0].ToString();
                    }  

                    resultList.Add(resultStr);
                    newDirEntry.Close();
                }
                catch
                {
                   //igore this error;
                }                             
            }

            return resultList;
        }

        public static string GetNameFromIPAddress(String ipAddress)
        {
            IPHostEntry hostEntry;

            string name;

            try
            {
                // Accepts an IP address or a host name. When the lookup fails, an empty
                // IPHostEntry is used, so the method returns its unset HostName instead of
                // throwing.
                hostEntry = Dns.GetHostEntry(ipAddress);
            }
            catch
            {
                hostEntry = new IPHostEntry();
            }

            name = hostEntry.HostName;

            return name;
        }

        public static void ApplyComputerChanges(Dictionary<string, string> changedAttributes, string compName, string managedScope)
        {
            // The name is escaped so that characters such as ( ) * in compName match literally
            // instead of changing the filter.
            string sFilter = string.Format("(&(objectClass=computer)(Name={0}))", EscapeLdapFilterValue(compName));

            string ldapPath = string.Format("LDAP://{0}", managedScope);

            using (DirectoryEntry entry = new DirectoryEntry(ldapPath))
            using (DirectorySearcher deSearch = new DirectorySearcher(entry, sFilter))
            {
                deSearch.CacheResults = false;

                SearchResult result = deSearch.FindOne();

                // When no computer matches, the method returns without changes or error.
                if (result != null)
                {
                    try
                    {
                        // The raw objectGUID bytes are turned into their string form to bind the
                        // computer directly by GUID.
                        var objGuid = new Guid((byte[])result.Properties["objectGUID"][0]).ToString();

                        string computerPath = string.Format("LDAP://<GUID={0}>", objGuid);

                        DirectoryEntry computerEntry = new DirectoryEntry(computerPath);

                        foreach (var aChangedEntry in changedAttributes)
                        {
                            switch (aChangedEntry.Key)
                            {
                                // memberOf is not written on the computer. Instead, the computer's
                                // distinguished name is added to each listed group's member
                                // attribute. The value is a ';'-separated list of group DNs, e.g.
                                // "CN=A,DC=x;CN=B,DC=x" yields two groups.
                                case "memberOf":
                                    string[] groups = aChangedEntry.Value.Split(';');

                                    for (int i = 0; i < groups.Length; i++)
                                    {
                                        string groupDn = groups[i];

                                        string groupParam = string.Format("LDAP://{0}", groupDn);

                                        DirectoryEntry groupEntry = new DirectoryEntry(groupParam);

                                        if (!groupEntry.Properties.Contains("member"))
                                        {
                                            //add new att directly
                                            groupEntry.Properties["member"].Value = (string)computerEntry.Properties["distinguishedName"][0];
                                        }
                                        else
                                        {
                                            //append a att.
                                            groupEntry.Properties["member"].Add((string)computerEntry.Properties["distinguishedName"][0]);
                                        }

                                        // Each group is committed on its own, before the
                                        // computer's other changes. Group additions already stored
                                        // stay in place if a later step throws.
                                        groupEntry.CommitChanges();
                                        groupEntry.Close();
                                    }
                                    break;
                                default:
                                    // Existing attributes have their value replaced and absent
                                    // ones get the value added, so each key ends up holding the
                                    // single given string.
                                    if (computerEntry.Properties.Contains(aChangedEntry.Key))
                                    {
                                        //replace existing att.
                                        computerEntry.Properties[aChangedEntry.Key].Value = aChangedEntry.Value;
                                    }
                                    else
                                    {
                                        //add new att.
                                        computerEntry.Properties[aChangedEntry.Key].Add(aChangedEntry.Value);
                                    }
                                    break;
                            }
                        }

                        // All non-membership attribute changes go out in this one commit.
                        computerEntry.CommitChanges();
                        computerEntry.Close();
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = ex.Message;
                        // A bare throw rethrows the original exception with its stack trace
                        // intact.
                        throw;
                    }

                }
            }
        }


        public static List<string> LoadSchemaAttributes(ObjectType type)
        {
            List<string> allTypeAttributes = new List<string>();

            //get schema info
            ActiveDirectorySchema schema = ActiveDirectorySchema.GetCurrentSchema();

            // The lowercased enum name is used as the schema class name, e.g. a member named User
            // looks up "user".
            ActiveDirectorySchemaClass schemaClass = schema.FindClass(type.ToString().ToLower());

            foreach (var attribute in schemaClass.MandatoryProperties)
            {
                allTypeAttributes.Add(attribute.ToString().ToLower());
            }
            // Optional names are added only if not already listed, so names already listed as
            // mandatory are not repeated and mandatory ones stay at the front.
            foreach (var attribute in schemaClass.OptionalProperties)
            {
                if (!allTypeAttributes.Contains(attribute.ToString().ToLower()))
                {
                    allTypeAttributes.Add(attribute.ToString().ToLower());
                }
            }

            schemaClass.Dispose();
            schema.Dispose();

            return allTypeAttributes;
        }

        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty values come back unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder();

            // Each special filter character becomes a backslash plus two hex digits in a single
            // pass, so the backslashes added here are never escaped again; e.g. "PC(1)*" becomes
            // PC\281\29\2a.
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\':
                        sb.Append("\\5c");
                        break;
                    case '*':
                        sb.Append("\\2a");
                        break;
                    case '(':
                        sb.Append("\\28");
                        break;
                    case ')':
                        sb.Append("\\29");
                        break;
                    case '\0':
                        sb.Append("\\00");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }

            return sb.ToString();
        }
    }
}
