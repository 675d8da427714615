/*
 * Turns a DataTable into a standalone HTML page. GetStyleContent picks one of four prebuilt CSS
 * blocks by theme, GetHtmlTableStrFromDataTable renders columns and rows as an encoded table, and
 * CreateHTMLFile joins title, style and table and writes them to disk. The style strings are
 * filled once in the static constructor, so each theme lookup is a plain field read.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    public class HTMLUtil
    {
        public static string UnformattedStyleString;
        public static string TableGrayStyle;

        public static string TableBlueStyle;

        public static string TableRedStyle;

        public static string TableGreenStyle;

        static HTMLUtil()
        {
            // This is a string.Format template. Doubled braces come out as literal CSS braces,
            // while {1}, {2} and {3} take the table and cell border color, the header background
            // and the header border color. The themes share this layout and differ only in those
            // colors.
            UnformattedStyleString =
                "<style type=\"text/css\">" +
                    ".tftable {{font-size:12px;color:#333333;width:100%;border-width: 1px;border-color: {1};border-collapse: collapse;}}" +
                    ".tftable th {{font-size:12px;background-color:{2};border-width: 1px;padding: 8px;border-style: solid;border-color: {3};text-align:left;color:#ffffff;}}" +
                    ".tftable tr {{background-color:#ffffff;}}" +
                    ".tftable td {{font-size:12px;border-width: 1px;padding: 8px;border-style: solid;border-color: {1};}}" +
                    ".tftable tr:hover {{background-color:#ffff99;}}" +
                 "</style>";

            TableGrayStyle = string.Format(UnformattedStyleString, "#a9c6c9", "#b8d1d3", "#004b50", "#7ea8ac");
            TableBlueStyle = string.Format(UnformattedStyleString, "#adc3e2", "#b8cce1", "#004050", "#72a3ca");
            TableRedStyle = string.Format(UnformattedStyleString, "#e6b9b8", "#eec2c1", "#781d1d", "#d7ada5");
            TableGreenStyle = string.Format(UnformattedStyleString, "#b3c4bd", "#b8cec4", "#004c1b", "#93ac97");
        }
        public static string GetStyleContent(HtmlTheme theme)
        {
            string styleStr;

            switch (theme)
            {
                case HtmlTheme.Green:
                    styleStr = TableGreenStyle;
                    break;
                case HtmlTheme.Red:
                    styleStr = TableRedStyle;
                    break;
                case HtmlTheme.Blue:
                    styleStr = TableBlueStyle;
                    break;
                case HtmlTheme.Gray:
                    styleStr = TableGrayStyle;
                    break;
                // Any theme value outside the four handled cases yields an empty style. The page
                // still renders, with browser-default table styling.
                default:
                    styleStr = string.Empty;
                    break;
            }

            return styleStr;
        }

        public static void CreateHTMLFile(string filePath, string title, HtmlTheme theme, DataTable data)
        {
            StreamWriter writer;

            string styleStr = GetStyleContent(theme);

            string tableStr = GetHtmlTableStrFromDataTable(data);

            // The title is HTML-encoded here. The style block comes from the fixed strings above
            // and the table string arrives already encoded cell by cell, so both are inserted as
            // they are.
            string contentStr = string.Format("<html><head><title>{0}</title>{1}</head><body>{2}</body></html>", WebUtility.HtmlEncode(title), styleStr, tableStr);

            // StreamWriter on a path creates the file or overwrites an existing one.
            writer = new StreamWriter(filePath);

            writer.WriteLine(contentStr);

            writer.Close();

            writer.Dispose();
        }

        public static string GetHtmlTableStrFromDataTable(DataTable data)
        {
            StringBuilder sb = new StringBuilder();

            // The tftable class ties the table to the selectors in the style block; without it the
            // table would be unstyled.
            sb.Append("<table class=\"tftable\"><thead><tr>");

            //add column header
            foreach (DataColumn field in data.Columns)
            {
                sb.Append(string.Format("<th>{0}</th>", WebUtility.HtmlEncode(field.ColumnName)));
            }

            sb.Append("</tr></thead>");

            //add column content                 
            foreach (DataRow row in data.Rows)
            {
                var fields = row.ItemArray;

                sb.Append("<tr>");

                for (int i = 0; i < fields.Length; i++)
                {
                    var field = fields[i];

                    // Convert.ToString turns null and DBNull into an empty string, so empty cells
                    // render as blank td elements. Every value is encoded, e.g. a cell "A<B"
                    // becomes A&lt;B.
                    sb.AppendFormat("<td>{0}</td>", WebUtility.HtmlEncode(System.Convert.ToString(field)));
                }

                sb.Append("</tr>");
            }

            sb.Append("</table>");

            return sb.ToString();
        }
    }
}
