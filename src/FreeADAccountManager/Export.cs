using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace FreeADAccountManager
{
    public class CsvExport
    {
        /// <summary>
        /// Writes a header line of the column names, then a line per row; fields are quoted where they need it.
        /// </summary>
        public static void ExportToFile(string filePath, DataTable data)
        {
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                writer.WriteLine(string.Join(",", data.Columns.Cast<DataColumn>().Select(c => Quote(c.ColumnName))));
                foreach (DataRow row in data.Rows)
                {
                    writer.WriteLine(string.Join(",", row.ItemArray.Select(f => Quote(System.Convert.ToString(f)))));
                }
            }
        }

        private static string Quote(string field)
        {
            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return field;
            }
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }
    }

    public class HtmlExport
    {
        /// <summary>
        /// Writes the table as an HTML file, then opens it in the desktop's browser when one can be opened.
        /// </summary>
        public static void ExportToBrowser(string filePath, string title, HtmlTheme theme, DataTable data)
        {
            HTMLUtil.CreateHTMLFile(filePath, title, theme, data);
            try
            {
                OpenInBrowser(filePath);
            }
            catch (System.Exception)
            {
                // no browser: the file is written all the same
            }
        }

        /// <summary>
        /// Opens a page in the desktop's browser. Mono can't hand a document to the desktop's opener, so there xdg-open is started with it.
        /// </summary>
        public static Process OpenInBrowser(string filePath)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
            {
                return Process.Start("xdg-open", "\"" + filePath + "\"");
            }
            return Process.Start(filePath);
        }
    }
}
