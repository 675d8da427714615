/*
 * Helpers the tests share: fixed DNs for the seeded domain, and reading and replacing attributes
 * with the ldapsearch and ldapmodify command-line tools on 127.0.0.1. It also holds small wrappers
 * over the program's report and form code. The assembly attribute turns off parallel test runs,
 * since tests change the same directory entries and process-wide state such as PATH and
 * CurrentSettings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreeADAccountManager.Tests
{
    /// <summary>
    /// Reads the AD stand-in with ldapsearch, beside the program's own code.
    /// </summary>
    internal static class Ldap
    {
        public const string Domain = "DC=freead,DC=local";
        public const string Sales = "OU=Sales," + Domain;
        public const string IT = "OU=IT," + Domain;

        /// <summary>
        /// User("Alice Adams") gives "CN=Alice Adams,OU=Sales,DC=freead,DC=local"; every user built
        /// here lives in OU=Sales.
        /// </summary>
        public static string User(string cn) { return "CN=" + cn + "," + Sales; }

        /// <summary>
        /// The LDIF lines ldapsearch prints for one attribute of an entry.
        /// </summary>
        private static string[] Lines(string dn, string attribute)
        {
            // -s base reads only the entry itself, and -LLL drops comment and version lines.
            // ldif-wrap=no keeps each value on one line, so callers can match line by line.
            var psi = new ProcessStartInfo("ldapsearch", string.Format("-x -LLL -o ldif-wrap=no -H ldap://127.0.0.1 -b \"{0}\" -s base \"(objectClass=*)\" {1}", dn, attribute))
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            var process = Process.Start(psi);
            // Output is read to the end before WaitForExit, so the child process cannot block on a
            // full pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Split('\n');
        }

        public static List<string> Values(string dn, string attribute)
        {
            var values = new List<string>();
            foreach (string line in Lines(dn, attribute))
            {
                // A double colon marks a base64 value in LDIF. Substring skips "attr:: " (length +
                // 3) and the bytes are read as UTF-8, while plain values skip "attr: " (length +
                // 2). An absent attribute gives an empty list.
                if (line.StartsWith(attribute + ":: ", StringComparison.OrdinalIgnoreCase))
                    values.Add(Encoding.UTF8.GetString(Convert.FromBase64String(line.Substring(attribute.Length + 3))));
                else if (line.StartsWith(attribute + ": ", StringComparison.OrdinalIgnoreCase))
                    values.Add(line.Substring(attribute.Length + 2));
            }
            return values;
        }

        public static void Set(string dn, string attribute, string value)
        {
            var process = Process.Start(new ProcessStartInfo("ldapmodify", "-x -H ldap://127.0.0.1") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
            // replace swaps out every value of the attribute for the single one given.
            process.StandardInput.Write(string.Format("dn: {0}\nchangetype: modify\nreplace: {1}\n{1}: {2}\n", dn, attribute, value));
            process.StandardInput.Close();
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
        }

        public static string Guid(string dn)
        {
            string line = Lines(dn, "objectGUID").First(l => l.StartsWith("objectGUID:: "));
            // 13 is the length of "objectGUID:: ". The decoded bytes go to the Guid constructor,
            // which gives the same string form that Guid.NewGuid().ToString() produces.
            return new Guid(Convert.FromBase64String(line.Substring(13))).ToString();
        }

        /// <summary>
        /// The common names of the objects in a report's table.
        /// </summary>
        public static List<string> Names(DataTable table)
        {
            // Takes the first RDN of each DN and drops its three-character prefix: "CN=Alice
            // Adams,OU=Sales,..." gives "Alice Adams". Results are sorted, so tests compare
            // against alphabetic arrays.
            return table.Rows.Cast<DataRow>().Select(r => ((string)r["distinguishedname"]).Split(',')[0].Substring(3)).OrderBy(n => n).ToList();
        }

        public static DataTable Report(ObjectType objType, AvailableFilters filter, object arg = null)
        {
            // With no argument, the overload without one is used; in both cases the two progress
            // callbacks are ignored.
            return arg == null
                ? ADReportUtil.ExecuteReport(objType, filter, Domain, s => { }, r => { })
                : ADReportUtil.ExecuteReport(objType, filter, Domain, arg, s => { }, r => { });
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls recursively; Single throws if the name matches no control or
            // several.
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
