// Stand-in for Microsoft's System.DirectoryServices DirectorySearcher, SearchScope, SearchResultCollection,
// SearchResult, ResultPropertyCollection and ResultPropertyValueCollection: only the members the program
// calls, handing the search to Novell.Directory.Ldap against the slapd stand-in of Active Directory
// (stubs/ad). As AD does, objects with isDeleted=TRUE are left out unless Tombstone is true.
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;

namespace System.DirectoryServices
{
    public enum SearchScope
    {
        Base = 0,
        OneLevel = 1,
        Subtree = 2
    }

    public class DirectorySearcher : IDisposable
    {
        readonly DirectoryEntry searchRoot;
        readonly string[] propertiesToLoad;
        string filter;

        public DirectorySearcher() : this(null) { }
        public DirectorySearcher(DirectoryEntry searchRoot) : this(searchRoot, null) { }
        public DirectorySearcher(DirectoryEntry searchRoot, string filter) : this(searchRoot, filter, null) { }
        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad)
            : this(searchRoot, filter, propertiesToLoad, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad, SearchScope scope)
        {
            this.searchRoot = searchRoot;
            Filter = filter;
            this.propertiesToLoad = propertiesToLoad == null || propertiesToLoad.Length == 0 ? null : propertiesToLoad;
            SearchScope = scope;
        }

        public string Filter
        {
            get { return filter; }
            set { filter = string.IsNullOrEmpty(value) ? "(objectClass=*)" : value; }
        }

        public SearchScope SearchScope { get; set; }
        public bool Tombstone { get; set; }
        /// <summary>
        /// PageSize and CacheResults are only stored in this stub and FindAll never reads them. In
        /// System.DirectoryServices, a nonzero PageSize turns on paged searching.
        /// </summary>
        public int PageSize { get; set; }
        public bool CacheResults { get; set; }

        public SearchResultCollection FindAll()
        {
            var root = searchRoot ?? Domain.GetCurrentDomain().GetDirectoryEntry();
            string f = Filter.Trim();
            if (!f.StartsWith("(")) f = "(" + f + ")";
            if (!Tombstone) f = "(&" + f + "(!(isDeleted=TRUE)))";
            string server = root.Server.Length > 0 ? root.Server + "/" : "";
            return root.Run(c =>
            {
                var schema = Ldap.GetSchema(c);
                var results = new SearchResultCollection();
                foreach (var e in Ldap.Search(c, root.Dn(c), (int)SearchScope, f, propertiesToLoad ?? new[] { "*", "memberOf" }))
                {
                    var properties = Ldap.Properties(e, schema, propertiesToLoad);
                    string path = "LDAP://" + server + Ldap.AdDn(e.DN);
                    properties["adspath"] = new object[] { path };
                    results.List.Add(new SearchResult(path, new ResultPropertyCollection(properties)));
                }
                return results;
            });
        }

        /// <summary>
        /// This stub runs the full search and returns the first hit, whereas the library limits the
        /// search to one result; both give null when nothing matches.
        /// </summary>
        public SearchResult FindOne()
        {
            var all = FindAll();
            return all.Count == 0 ? null : all[0];
        }

        public void Dispose()
        {
        }
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        internal readonly List<SearchResult> List = new List<SearchResult>();

        public int Count
        {
            get { return List.Count; }
        }

        public SearchResult this[int index]
        {
            get { return List[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class SearchResult
    {
        internal SearchResult(string path, ResultPropertyCollection properties)
        {
            Path = path;
            Properties = properties;
        }

        public string Path { get; private set; }
        public ResultPropertyCollection Properties { get; private set; }
    }

    public class ResultPropertyCollection
    {
        readonly Dictionary<string, object[]> values;

        internal ResultPropertyCollection(Dictionary<string, object[]> values)
        {
            this.values = values;
        }

        public ResultPropertyValueCollection this[string name]
        {
            get
            {
                object[] v;
                return new ResultPropertyValueCollection(values.TryGetValue(name, out v) ? v : new object[0]);
            }
        }

        public bool Contains(string propertyName)
        {
            return values.ContainsKey(propertyName);
        }
    }

    public class ResultPropertyValueCollection : IEnumerable
    {
        readonly object[] values;

        internal ResultPropertyValueCollection(object[] values)
        {
            this.values = values;
        }

        public int Count
        {
            get { return values.Length; }
        }

        public object this[int index]
        {
            get { return values[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }
    }
}
