/*
 * Checks the two export formats on a two-row table and checks that the online help menu item opens
 * the shipped help page. The help test catches the desktop opener by putting a shell script named
 * xdg-open first on PATH. That script writes its argument to a file, and the test polls for that
 * file.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Alice's description needs both CSV quoting (a comma and quotes) and HTML escaping, while
        /// Bob's needs neither, so each test sees the two cases side by side.
        /// </summary>
        private static DataTable Table()
        {
            var table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("description");
            table.Rows.Add("Alice", "says \"hi\", <b>twice</b>");
            table.Rows.Add("Bob", "plain");
            return table;
        }

        [Fact]
        public void CsvQuotesOnlyTheFieldsThatNeedIt()
        {
            string path = Path.GetTempFileName();
            CsvExport.ExportToFile(path, Table());
            // Only the field holding a comma or quote is wrapped in quotes, and its inner quotes
            // are doubled.
            Assert.Equal(new[] { "name,description", "Alice,\"says \"\"hi\"\", <b>twice</b>\"", "Bob,plain" }, File.ReadAllLines(path));
        }

        [Fact]
        public void HtmlWritesTheTableInTheThemeStyle()
        {
            string path = Path.GetTempFileName();
            HTMLUtil.CreateHTMLFile(path, "Accounts", HtmlTheme.Red, Table());
            string html = File.ReadAllText(path);
            Assert.Contains(HTMLUtil.TableRedStyle, html);
            Assert.Contains("<thead><tr><th>name</th><th>description</th></tr></thead>", html);
            Assert.Contains("<td>says &quot;hi&quot;, &lt;b&gt;twice&lt;/b&gt;</td>", html);
        }

        [Fact]
        public void OnlineHelpHandsTheShippedHelpPageToTheDesktopOpener()
        {
            string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "freead-opener")).FullName;
            string opened = Path.Combine(bin, "opened");
            File.Delete(opened);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // PATH entries are colon-separated here, so the prepended directory wins the lookup
            // for xdg-open.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (var form = new Form1())
                {
                    ((ToolStripMenuItem)typeof(Form1).GetField("tsmOnlineHelp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                }
                // The opener runs as a separate process, so the test waits for the file for up to
                // 50 polls of 100 ms, about five seconds.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(ProgInfo.HelpFilePath, File.ReadAllText(opened).Trim());
                Assert.Contains("Free AD Account Manager", File.ReadAllText(ProgInfo.HelpFilePath));
            }
            finally
            {
                // PATH is process-wide, so it is put back even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
