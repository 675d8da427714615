// Stand-in for Microsoft's System.DirectoryServices.ActiveDirectory (Domain, ActiveDirectorySchema,
// ActiveDirectorySchemaClass, ActiveDirectoryObjectNotFoundException): only the members the program calls,
// handing the work to Novell.Directory.Ldap against the slapd stand-in of Active Directory (stubs/ad).
// The schema is slapd's subschema (objectClasses MUST/MAY, with what SUP classes add); the domain is the
// root DSE's defaultNamingContext on localhost:389.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.DirectoryServices.ActiveDirectory
{
    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
    }

    public class Domain : IDisposable
    {
        readonly string namingContext;

        Domain(string namingContext)
        {
            this.namingContext = namingContext;
        }

        public static Domain GetCurrentDomain()
        {
            string nc = new DirectoryEntry("LDAP://RootDSE").Run(c => Ldap.Attr(Ldap.RootDse(c), "defaultNamingContext"));
            if (nc == null) throw new ActiveDirectoryObjectNotFoundException("Current security context is not associated with an Active Directory domain or forest.");
            return new Domain(nc);
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry("LDAP://" + namingContext);
        }

        public void Dispose()
        {
        }
    }

    public class ActiveDirectorySchema : IDisposable
    {
        readonly Ldap.Schema schema;

        ActiveDirectorySchema(Ldap.Schema schema)
        {
            this.schema = schema;
        }

        public static ActiveDirectorySchema GetCurrentSchema()
        {
            return new ActiveDirectorySchema(new DirectoryEntry("LDAP://RootDSE").Run(Ldap.GetSchema));
        }

        public ActiveDirectorySchemaClass FindClass(string ldapDisplayName)
        {
            // A null name throws ActiveDirectoryObjectNotFoundException in this stub, whereas
            // System.DirectoryServices throws ArgumentNullException for it.
            if (ldapDisplayName == null || !schema.Classes.ContainsKey(ldapDisplayName))
                throw new ActiveDirectoryObjectNotFoundException("The class \"" + ldapDisplayName + "\" is not in the schema.");
            var must = new List<string>();
            var may = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var pending = new Queue<string>(new[] { ldapDisplayName });
            while (pending.Count > 0)
            {
                List<string>[] c;
                string name = pending.Dequeue();
                if (!seen.Add(name) || !schema.Classes.TryGetValue(name, out c)) continue;
                foreach (string sup in c[0]) pending.Enqueue(sup);
                must.AddRange(c[1].Where(a => !must.Contains(a, StringComparer.OrdinalIgnoreCase)).ToList());
                may.AddRange(c[2].Where(a => !may.Contains(a, StringComparer.OrdinalIgnoreCase)).ToList());
            }
            return new ActiveDirectorySchemaClass(must, may);
        }

        public void Dispose()
        {
        }
    }

    public class ActiveDirectorySchemaClass : IDisposable
    {
        internal ActiveDirectorySchemaClass(IList<string> mandatory, IList<string> optional)
        {
            MandatoryProperties = new ReadOnlyCollection<string>(mandatory);
            OptionalProperties = new ReadOnlyCollection<string>(optional);
        }

        /// <summary>
        /// Plain attribute-name strings here; the library's class returns collections of
        /// ActiveDirectorySchemaProperty objects instead.
        /// </summary>
        public ReadOnlyCollection<string> MandatoryProperties { get; private set; }
        public ReadOnlyCollection<string> OptionalProperties { get; private set; }

        public void Dispose()
        {
        }
    }
}
