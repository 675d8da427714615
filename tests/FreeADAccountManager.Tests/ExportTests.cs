using System.Data;
using System.IO;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class ExportTests
    {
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
    }
}
