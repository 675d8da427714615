using System;
using System.Collections.Generic;

namespace FreeADAccountManager
{
    /// <summary>
    /// The search and display settings of every object type.
    /// </summary>
    public class SearchSetting
    {
        public Dictionary<ObjectType, ObjTypeSearchSetting> searchPars = new Dictionary<ObjectType, ObjTypeSearchSetting>();
    }

    /// <summary>
    /// The search and display settings of one object type.
    /// </summary>
    public class ObjTypeSearchSetting
    {
        public ObjectType objType;

        /// <summary>
        /// true: an object must satisfy all the conditions of an attribute; false: any of them.
        /// </summary>
        public bool isNeedAnd;

        /// <summary>
        /// display attributes: attribute -> display name
        /// </summary>
        public Dictionary<string, string> propColList = new Dictionary<string, string>();

        /// <summary>
        /// query attributes: attribute -> search conditions (SearchMode flags)
        /// </summary>
        public Dictionary<string, int> propertyWithSearchMode = new Dictionary<string, int>();

        public static List<string> GetStringModesFromInt(int code)
        {
            return ObjectPickerUtil.GetSearchModeOptListFromEnum(code);
        }

        /// <summary>
        /// Each name is trimmed and parsed as a SearchMode, and the matches are ORed together.
        /// Names that do not parse are skipped without error, and an empty list gives 0. Trimming
        /// lets the grid's comma-joined text, split back on ',', round-trip.
        /// </summary>
        public static int GetCodeFromModes(List<string> modes)
        {
            int code = 0;
            foreach (string mode in modes)
            {
                SearchMode value;
                if (Enum.TryParse(mode.Trim(), out value))
                {
                    code |= (int)value;
                }
            }
            return code;
        }
    }

    /// <summary>
    /// A list item that shows its text and keeps a value (the attribute).
    /// </summary>
    public class ListItemExtender
    {
        public string Text;
        public object Value;

        public ListItemExtender(string text, object value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// With no DisplayMember set, the list box shows this text. For example, Value "mail" and
        /// Text "E-mail" give "mail (E-mail)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Value, Text);
        }
    }
}
