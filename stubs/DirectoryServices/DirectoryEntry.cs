// Stand-in for Microsoft's System.DirectoryServices DirectoryEntry, PropertyCollection and
// PropertyValueCollection: only the members the program calls, handing the work to Novell.Directory.Ldap
// against the slapd stand-in of Active Directory (stubs/ad). Paths: LDAP://dn, LDAP://server[:port]/dn,
// LDAP://RootDSE, LDAP://<GUID=...>; no server means localhost:389. Properties load on first access;
// changes made through them are written by CommitChanges.
using System.Collections.Generic;
using System.Linq;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        string path, dn;
        PropertyCollection properties;
        internal readonly List<LdapModification> Changes = new List<LdapModification>();

        public DirectoryEntry(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }

        public PropertyCollection Properties
        {
            get
            {
                if (properties == null)
                {
                    var loaded = Run(c =>
                    {
                        string target = Dn(c);
                        bool root = IsRootDse;
                        var entry = Ldap.Search(c, target, LdapConnection.SCOPE_BASE, "(objectClass=*)",
                            root ? new[] { "*", "+" } : new[] { "*", "memberOf" })[0];
                        return Ldap.Properties(entry, Ldap.GetSchema(c), root ? new string[0] : null);
                    });
                    properties = new PropertyCollection(this, loaded);
                }
                return properties;
            }
        }

        public void CommitChanges()
        {
            if (Changes.Count == 0) return;
            try
            {
                Run(c => { c.Modify(Dn(c), Changes.ToArray()); return 0; });
            }
            catch
            {
                properties = null; // reload what the server has
                throw;
            }
            finally
            {
                Changes.Clear();
            }
        }

        public void MoveTo(DirectoryEntry newParent)
        {
            Run(c =>
            {
                string old = Dn(c), parent = newParent.Dn(c), rdn = Ldap.Rdn(old);
                c.Rename(old, rdn, parent, true);
                dn = rdn + "," + parent;
                return 0;
            });
            string server = Server;
            path = "LDAP://" + (server.Length > 0 ? server + "/" : "") + dn;
            properties = null;
        }

        public object Invoke(string methodName, params object[] args)
        {
            // Only SetPassword is accepted in this stub, and any other method name throws
            // NotSupportedException. System.DirectoryServices instead passes the call on to the
            // underlying ADSI object.
            if (!"SetPassword".Equals(methodName, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("The stand-in supports only Invoke(\"SetPassword\"), not " + methodName + ".");
            string password = Convert.ToString(args[0]);
            Run(c =>
            {
                c.Modify(Dn(c), new[]
                {
                    new LdapModification(LdapModification.REPLACE, new LdapAttribute("userPassword", password)),
                    new LdapModification(LdapModification.REPLACE, new LdapAttribute("pwdLastSet", DateTime.UtcNow.ToFileTimeUtc().ToString()))
                });
                return 0;
            });
            return null;
        }

        /// <summary>
        /// Does nothing in this stub, because each operation opens and closes its own connection.
        /// In System.DirectoryServices, Close releases the entry's underlying ADSI object.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }

        // The server part of the path ("" when none), and the DN or RootDSE or <GUID=...> after it.
        internal string Server
        {
            get { Split(); return server; }
        }

        string server, rest;

        void Split()
        {
            if (rest != null) return;
            if (path == null || !path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
                throw new Exception("Unknown error (0x80005000): not an LDAP:// path: " + path);
            string s = path.Substring(7);
            int slash = -1;
            if (!s.StartsWith("<"))
                for (int i = 0; i < s.Length && slash < 0; i++)
                {
                    if (s[i] == '\\') i++;
                    else if (s[i] == '/') slash = i;
                }
            server = slash < 0 ? "" : s.Substring(0, slash);
            rest = (slash < 0 ? s : s.Substring(slash + 1)).Replace("\\/", "/");
        }

        internal bool IsRootDse
        {
            get { Split(); return rest.Equals("RootDSE", StringComparison.OrdinalIgnoreCase); }
        }

        internal T Run<T>(Func<LdapConnection, T> f)
        {
            string s = Server;
            int colon = s.LastIndexOf(':');
            string host = colon < 0 ? s : s.Substring(0, colon);
            return Ldap.Run(host.Length == 0 ? "127.0.0.1" : host, colon < 0 ? 389 : int.Parse(s.Substring(colon + 1)), f);
        }

        // The entry's DN; a <GUID=...> path is found by objectGUID under the default naming context.
        internal string Dn(LdapConnection c)
        {
            if (dn != null) return dn;
            Split();
            if (IsRootDse) return dn = "";
            if (!rest.StartsWith("<GUID=", StringComparison.OrdinalIgnoreCase)) return dn = rest;
            string guid = rest.Substring(6).TrimEnd('>');
            string nc = Ldap.Attr(Ldap.RootDse(c), "defaultNamingContext") ?? "";
            var found = Ldap.Search(c, nc, LdapConnection.SCOPE_SUB,
                "(objectGUID=" + Ldap.EscapeBinary(new Guid(guid).ToByteArray()) + ")", new[] { "1.1" });
            if (found.Count == 0) throw new Exception("There is no such object on the server.");
            return dn = Ldap.AdDn(found[0].DN);
        }
    }

    public class PropertyCollection
    {
        readonly DirectoryEntry entry;
        readonly Dictionary<string, PropertyValueCollection> values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal PropertyCollection(DirectoryEntry entry, Dictionary<string, object[]> loaded)
        {
            this.entry = entry;
            foreach (var kv in loaded) values[kv.Key] = new PropertyValueCollection(entry, kv.Key, kv.Value);
        }

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection v;
                if (!values.TryGetValue(propertyName, out v))
                    values[propertyName] = v = new PropertyValueCollection(entry, propertyName, new object[0]);
                return v;
            }
        }

        public bool Contains(string propertyName)
        {
            PropertyValueCollection v;
            return values.TryGetValue(propertyName, out v) && v.Count > 0;
        }
    }

    public class PropertyValueCollection
    {
        readonly DirectoryEntry entry;
        readonly string name;
        readonly List<object> list;

        internal PropertyValueCollection(DirectoryEntry entry, string name, object[] values)
        {
            this.entry = entry;
            this.name = name;
            list = new List<object>(values);
        }

        public object Value
        {
            get { return list.Count == 0 ? null : list.Count == 1 ? list[0] : list.ToArray(); }
            set
            {
                list.Clear();
                if (value is object[]) list.AddRange((object[])value);
                else if (value != null) list.Add(value);
                Record(LdapModification.REPLACE, list);
            }
        }

        public object this[int index]
        {
            get { return list[index]; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public int Add(object value)
        {
            list.Add(value);
            Record(LdapModification.ADD, new[] { value });
            return list.Count - 1;
        }

        public void Remove(object value)
        {
            int i = list.FindIndex(v => Ldap.Same(v, value));
            if (i < 0) return;
            list.RemoveAt(i);
            Record(LdapModification.DELETE, new[] { value });
        }

        public bool Contains(object value)
        {
            return list.Any(v => Ldap.Same(v, value));
        }

        void Record(int op, IEnumerable<object> values)
        {
            entry.Changes.Add(new LdapModification(op, Ldap.Attribute(name, values)));
        }
    }
}
