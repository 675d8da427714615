// Stand-in for Microsoft's System.DirectoryServices (ADSI): the LDAP plumbing shared by the stand-in's
// classes. It hands the work to Novell.Directory.Ldap (Mono's) against the slapd stand-in of Active
// Directory (stubs/ad): anonymous LDAP v3, one connection per operation, values typed as ADSI types them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    internal static class Ldap
    {
        const string IntegerSyntax = "1.3.6.1.4.1.1466.115.121.1.27", BooleanSyntax = "1.3.6.1.4.1.1466.115.121.1.7",
            OctetSyntax = "1.3.6.1.4.1.1466.115.121.1.40", TimeSyntax = "1.3.6.1.4.1.1466.115.121.1.24",
            DnSyntax = "1.3.6.1.4.1.1466.115.121.1.12";

        // AD's LargeInteger attributes (ADSI gives them as long); other INTEGER-syntax attributes are int.
        static readonly HashSet<string> LargeIntegers = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "pwdLastSet", "accountExpires", "lockoutTime", "lastLogonTimestamp", "badPasswordTime", "maxPwdAge",
            "minPwdAge", "lastLogon", "lastLogoff", "lockoutDuration", "lockOutObservationWindow", "forceLogoff",
            "uSNChanged", "uSNCreated" };

        static readonly Dictionary<string, Schema> Schemas = new Dictionary<string, Schema>();

        // What the subschema says: attribute name -> syntax OID; class name -> { SUP, MUST, MAY }.
        internal class Schema
        {
            internal readonly Dictionary<string, string> Syntax = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            internal readonly Dictionary<string, List<string>[]> Classes = new Dictionary<string, List<string>[]>(StringComparer.OrdinalIgnoreCase);
        }

        // Connects anonymously to host:port, runs f and disconnects; LDAP errors become Exceptions with the server's message.
        internal static T Run<T>(string host, int port, Func<LdapConnection, T> f)
        {
            var c = new LdapConnection();
            try
            {
                c.Connect(host, port);
                // Binds anonymously in this stub. System.DirectoryServices, by default, binds with
                // the current user's credentials.
                c.Bind(LdapConnection.Ldap_V3, null, (string)null);
                return f(c);
            }
            catch (LdapException e)
            {
                string msg = e.ResultCode == LdapException.NO_SUCH_OBJECT ? "There is no such object on the server."
                    : e.ResultCode == LdapException.CONNECT_ERROR ? "The server is not operational. (" + host + ":" + port + ")"
                    : e.resultCodeToString() + " (" + e.ResultCode + ")";
                if (!string.IsNullOrEmpty(e.LdapErrorMessage)) msg += " " + e.LdapErrorMessage;
                throw new Exception(msg, e);
            }
            finally
            {
                try { if (c.Connected) c.Disconnect(); } catch { }
            }
        }

        internal static List<LdapEntry> Search(LdapConnection c, string baseDn, int scope, string filter, string[] attrs)
        {
            var cons = new LdapSearchConstraints { MaxResults = 0, BatchSize = 0 };
            var results = c.Search(baseDn, scope, filter, attrs, false, cons);
            var list = new List<LdapEntry>();
            while (results.hasMore())
            {
                try { list.Add(results.next()); }
                catch (LdapReferralException) { }
                catch (LdapException e) when (e.ResultCode == LdapException.SIZE_LIMIT_EXCEEDED) { break; } // as ADSI: what came
            }
            return list;
        }

        internal static LdapEntry RootDse(LdapConnection c)
        {
            return Search(c, "", LdapConnection.SCOPE_BASE, "(objectClass=*)", new[] { "*", "+" })[0];
        }

        internal static string Attr(LdapEntry e, string name)
        {
            var a = e.getAttribute(name);
            return a == null ? null : a.StringValue;
        }

        internal static Schema GetSchema(LdapConnection c)
        {
            string key = c.Host + ":" + c.Port;
            lock (Schemas)
            {
                Schema s;
                if (Schemas.TryGetValue(key, out s)) return s;
                s = new Schema();
                var sub = Search(c, Attr(RootDse(c), "subschemaSubentry") ?? "cn=Subschema", LdapConnection.SCOPE_BASE,
                    "(objectClass=subschema)", new[] { "attributeTypes", "objectClasses" })[0];
                var sup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string def in sub.getAttribute("attributeTypes").StringValueArray)
                {
                    var d = ParseDefinition(def);
                    foreach (string name in d["NAME"])
                    {
                        if (d["SYNTAX"].Count > 0) s.Syntax[name] = d["SYNTAX"][0].Split('{')[0];
                        if (d["SUP"].Count > 0) sup[name] = d["SUP"][0];
                    }
                }
                foreach (var kv in sup)
                {
                    string name = kv.Key, at = kv.Value, syn = null;
                    for (int i = 0; i < 10 && syn == null && at != null; i++)
                        if (!s.Syntax.TryGetValue(at, out syn)) sup.TryGetValue(at, out at);
                    if (!s.Syntax.ContainsKey(name) && syn != null) s.Syntax[name] = syn;
                }
                foreach (string def in sub.getAttribute("objectClasses").StringValueArray)
                {
                    var d = ParseDefinition(def);
                    foreach (string name in d["NAME"]) s.Classes[name] = new[] { d["SUP"], d["MUST"], d["MAY"] };
                }
                return Schemas[key] = s;
            }
        }

        // Reads NAME, SUP, MUST, MAY and SYNTAX out of an RFC 4512 definition.
        static Dictionary<string, List<string>> ParseDefinition(string def)
        {
            var d = new[] { "NAME", "SUP", "MUST", "MAY", "SYNTAX" }.ToDictionary(k => k, k => new List<string>());
            var toks = Regex.Matches(def, @"'[^']*'|[()]|[^\s()'$]+").Cast<Match>().Select(m => m.Value).ToList();
            for (int i = 2; i < toks.Count - 1; i++)
            {
                if (!d.ContainsKey(toks[i])) continue;
                var values = d[toks[i]];
                if (toks[i + 1] != "(") values.Add(toks[++i].Trim('\''));
                else for (i += 2; i < toks.Count && toks[i] != ")"; i++) values.Add(toks[i].Trim('\''));
            }
            return d;
        }

        // The values of an attribute, typed as ADSI types them.
        internal static object[] Values(LdapAttribute a, Schema schema)
        {
            string name = a.getBaseName(), syntax;
            schema.Syntax.TryGetValue(name, out syntax);
            if (syntax == OctetSyntax || name.Equals("objectGUID", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("objectSid", StringComparison.OrdinalIgnoreCase))
                return a.ByteValueArray.Select(v => (object)ToBytes(v)).ToArray();
            // In this stub these values come back as long through DirectoryEntry.Properties.
            // System.DirectoryServices gives a COM large-integer object there and a long only in
            // search results.
            bool large = LargeIntegers.Contains(name);
            bool time = syntax == TimeSyntax || name.Equals("whenCreated", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("whenChanged", StringComparison.OrdinalIgnoreCase);
            bool boolean = syntax == BooleanSyntax || name.Equals("isDeleted", StringComparison.OrdinalIgnoreCase);
            return a.StringValueArray.Select(v =>
            {
                long l; int n; DateTime t;
                if (large && long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                if (syntax == IntegerSyntax && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
                if (time && DateTime.TryParseExact(v, new[] { "yyyyMMddHHmmss.FFFFFFF'Z'", "yyyyMMddHHmmss'Z'", "yyyyMMddHHmm'Z'" },
                    CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out t)) return t;
                if (boolean) return (object)v.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
                return syntax == DnSyntax ? AdDn(v) : (object)v;
            }).ToArray();
        }

        // A value as LDAP wants it: a string, or byte[] for binary.
        internal static object ToLdap(object v)
        {
            if (v is byte[]) return v;
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is DateTime)
            {
                var t = (DateTime)v;
                return (t.Kind == DateTimeKind.Local ? t.ToUniversalTime() : t).ToString("yyyyMMddHHmmss'.0Z'", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal static bool Same(object a, object b)
        {
            object x = ToLdap(a), y = ToLdap(b);
            if (x is byte[] && y is byte[]) return ((byte[])x).SequenceEqual((byte[])y);
            return x is string && y is string && string.Equals((string)x, (string)y, StringComparison.OrdinalIgnoreCase);
        }

        internal static LdapAttribute Attribute(string name, IEnumerable<object> values)
        {
            var a = new LdapAttribute(name);
            foreach (object v in values)
            {
                object x = ToLdap(v);
                if (x is byte[]) a.addValue(ToSBytes((byte[])x)); else a.addValue((string)x);
            }
            return a;
        }

        internal static byte[] ToBytes(sbyte[] v)
        {
            var b = new byte[v.Length];
            Buffer.BlockCopy(v, 0, b, 0, v.Length);
            return b;
        }

        static sbyte[] ToSBytes(byte[] v)
        {
            var b = new sbyte[v.Length];
            Buffer.BlockCopy(v, 0, b, 0, v.Length);
            return b;
        }

        internal static string EscapeBinary(byte[] v)
        {
            return string.Concat(v.Select(b => "\\" + b.ToString("x2")));
        }

        // A DN as AD writes it: attribute types in capitals (slapd gives cn=...,ou=...,dc=...).
        internal static string AdDn(string dn)
        {
            var sb = new StringBuilder(dn.Length);
            bool type = true;
            for (int i = 0; i < dn.Length; i++)
            {
                char ch = dn[i];
                if (type)
                {
                    type = ch != '=';
                    sb.Append(char.ToUpperInvariant(ch));
                    continue;
                }
                sb.Append(ch);
                if (ch == '\\' && i + 1 < dn.Length) sb.Append(dn[++i]);
                else if (ch == ',' || ch == '+') type = true;
            }
            return sb.ToString();
        }

        // The first RDN of a DN, as written (escaped).
        internal static string Rdn(string dn)
        {
            for (int i = 0; i < dn.Length; i++)
            {
                if (dn[i] == '\\') i++;
                else if (dn[i] == ',') return dn.Substring(0, i);
            }
            return dn;
        }

        // The value of the first RDN, unescaped: AD's "name".
        internal static string RdnValue(string dn)
        {
            string rdn = Rdn(dn);
            string v = rdn.Substring(rdn.IndexOf('=') + 1);
            var bytes = new List<byte>();
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == '\\' && i + 2 < v.Length && Uri.IsHexDigit(v[i + 1]) && Uri.IsHexDigit(v[i + 2]))
                {
                    bytes.Add(Convert.ToByte(v.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    if (v[i] == '\\' && i + 1 < v.Length) i++;
                    bytes.AddRange(Encoding.UTF8.GetBytes(v[i].ToString()));
                }
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        // Properties of a result or entry: the server's attributes typed, plus distinguishedName and name from
        // the DN as AD keeps them (when wanted, null meaning all).
        internal static Dictionary<string, object[]> Properties(LdapEntry e, Schema schema, string[] wanted)
        {
            var d = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);
            foreach (LdapAttribute a in e.getAttributeSet()) d[a.getBaseName()] = Values(a, schema);
            Func<string, bool> want = n => wanted == null || wanted.Contains(n, StringComparer.OrdinalIgnoreCase);
            if (want("distinguishedName")) d["distinguishedName"] = new object[] { AdDn(e.DN) };
            if (want("name") && e.DN.Length > 0) d["name"] = new object[] { RdnValue(e.DN) };
            return d;
        }
    }
}
