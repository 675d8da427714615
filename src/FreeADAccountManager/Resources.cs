/*
 * Holds the program's fixed texts and the paths of its help pages. The help paths are built once
 * from the application's base directory. The sample page is turned into a file URI, and
 * BrowserSampleURL holds that same value.
 */
using System;
using System.IO;

namespace FreeADAccountManager
{
    /// <summary>
    /// Texts shown to the user.
    /// </summary>
    public static class Msg
    {
        public const string Txt_MsgExportError = "The free edition exports only the first 3 records.";
        public const string Txt_AccountsExport_csv = "Accounts.csv";
        public const string Txt_AccountsExport_html = "Accounts.html";
        public const string format_NoMatch = "No matching objects found.";
        public const string format_HaveGot = "{0} objects found.";
    }

    public static class Const
    {
        public const string AppTitle = "Free AD Account Manager";
    }

    /// <summary>
    /// The help and sample pages that ship with the program.
    /// </summary>
    public static class ProgInfo
    {
        public static readonly string HelpFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "help.html");
        public static readonly string SampleFileURL = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "sample.html")).AbsoluteUri;
        public static readonly string BrowserSampleURL = SampleFileURL;
    }
}
