/*
 * Maps numeric ids to the texts of the forms, building the whole map once in the static
 * constructor. Each id is the running offset reached after the texts before it.
 */
using System.Collections.Generic;

namespace ADAccountManager
{
    /// <summary>
    /// The string table of the forms. A text's id is its offset in the table:
    /// each entry takes 4 bytes and then 2 bytes a character, so the ids follow from the texts.
    /// </summary>
    internal static class Internal_Text
    {
        private const int FirstId = 21836;

        private static readonly string[] Texts =
        {
            "Please add at least one container.",
            "groupBox2",
            "Deleted time",
            "dtpTo",
            "label2",
            "until",
            "dtpFrom",
            "rbTimeDuration",
            "Objects deleted in this duration",
            "label1",
            "days.",
            "nudDays",
            "rbTimeDays",
            "Load objects deleted in the past:",
            "rbTimeLoadAll",
            "Load all objects, at any time",
            "groupBox1",
            "Parent containers",
            "pnlContainers",
            "tbCustom",
            "btnAddLive",
            "Add from directory ...",
            "btnAddCustom",
            "Add typed container",
            "lbContainers",
            "btnRemove",
            "Remove",
            "rbDeleteContainers",
            "Load objects deleted from the containers listed below:",
            "rbLoadAll",
            "Load the objects deleted from every container",
            "label3",
            "label3",
            "btnCancel",
            "Cancel",
            "btnOK",
            "OK",
            "FormArgDeletedObjs",
            "Deleted objects"
        };

        private static readonly Dictionary<int, string> Table = new Dictionary<int, string>();

        static Internal_Text()
        {
            // Worked example: the first text has 34 characters, so it takes id 21836, and the
            // second is at 21836 + 4 + 68 = 21908. "groupBox2" has 9 characters, so the next text
            // is at 21908 + 22 = 21930.
            int id = FirstId;
            foreach (string text in Texts)
            {
                Table[id] = text;
                // Each entry gets its own offset, so the two "label3" entries have different ids
                // and neither replaces the other in the table.
                id += 4 + 2 * text.Length;
            }
        }

        public static string GetText(int id)
        {
            // An id that is not the start of an entry throws KeyNotFoundException, because the
            // Dictionary indexer throws for missing keys.
            return Table[id];
        }
    }
}
