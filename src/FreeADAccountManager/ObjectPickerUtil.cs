/*
 * Searches Active Directory over LDAP and builds the LDAP filter strings those searches use.
 * GetADobjProperties reads the per-type settings from CurrentSettings.SearchConfig and takes its
 * table columns from the setting's propColList. It gets its filter from GetFilterQueryString and
 * returns one table row per match. Both filter builders turn an integer flag code into SearchMode
 * names through GetSearchModeOptListFromEnum and emit one clause per mode, with the keyword filled
 * in later through string.Format's {0} placeholder. The two search methods write any exception
 * message to the console and return what they had gathered so far instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.DirectoryServices;

namespace FreeADAccountManager
{
    public class ObjectPickerUtil
    {

        public static Dictionary<string, string> ScopesWithConnectedDC = new Dictionary<string, string>();

        /// <summary>
        /// The distinguished name of the current domain: where scopes and object searches start.
        /// </summary>
        public static string GetDomainDN()
        {
            using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain())
            using (var entry = domain.GetDirectoryEntry())
            {
                // Only the first value of the attribute is read.
                return entry.Properties["distinguishedName"][0].ToString();
            }
        }


        /// <summary>
        /// Returns the distinguished names of the objects one level directly below the given
        /// container; on any error the list holds whatever was collected before the failure.
        /// </summary>
        public static List<string> GetOUAndContainerObjPropertiesFromDN(string distinguishedName)
        {
            List<string> results = new List<string>();

            try
            {
                string containerObjPath = string.Format("LDAP://{0}", distinguishedName);
                DirectoryEntry entry = new DirectoryEntry(containerObjPath);

                DirectorySearcher searcher = new DirectorySearcher(entry);
                // Every directory object class derives from top, so this matches all immediate
                // children, whatever their class.
                searcher.Filter = "(objectclass=top)";
                searcher.SearchScope = SearchScope.OneLevel;
                SearchResultCollection found = searcher.FindAll();
                foreach (SearchResult sr in found)
                {
                    results.Add(sr.Properties["distinguishedName"][0].ToString());
                }
                found.Dispose();
                searcher.Dispose();
                entry.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return results;
        }



        /// <summary>
        /// Builds one column per propColList entry, with the key as column name and the value as
        /// caption. A scope missing from searchPars throws inside the try, so the caller gets a
        /// table with no columns.
        /// </summary>
        public static DataTable GetADobjProperties(string scopeDN, 
                                                   ObjectType objectType,
                                                   string keyword)
        {
            DataTable returnResults = new DataTable("returnResults[displayName...]");

            try
            {
                string containerObjPath = string.Format("LDAP://{0}", scopeDN);

                using (DirectoryEntry entry = new DirectoryEntry(containerObjPath))
                {
                    DirectorySearcher searcher = new DirectorySearcher(entry);
                    SearchSetting searchSetting = CurrentSettings.SearchConfig;

                    Dictionary<ObjectType, ObjTypeSearchSetting> searchPars = searchSetting.searchPars;

                    //create columns
                    foreach (KeyValuePair<string, string> displayAttr in searchPars[objectType].propColList)
                    {
                        DataColumn col = returnResults.Columns.Add();
                        col.ColumnName = displayAttr.Key;
                        col.Caption = displayAttr.Value;
                    }

                    //filter and search
                    searcher.Filter = ObjectPickerUtil.GetFilterQueryString(searchPars[objectType], keyword);
                    searcher.SearchScope = SearchScope.Subtree;

                    SearchResultCollection found = searcher.FindAll();
                    foreach (SearchResult oResult in found)
                    {
                        List<string> item = new List<string>();

                        // Values are added in the same key order used to create the columns, so
                        // each value lands in its matching column.
                        List<string> keysOfPairs = searchPars[objectType].propColList.Keys.ToList();
                        foreach (string col in keysOfPairs)
                        {
                            // An attribute absent from a result stays an empty string; only the
                            // first value of a multi-valued attribute is kept.
                            string value = string.Empty;
                            if (oResult.Properties.Contains(col))
                            {
                                value = oResult.Properties[col][0].ToString();

                                //special for objectGUID
                                if (col.ToLower().Equals("objectGUID".ToLower()))
                                {
                                    byte[] bytes = (byte[])oResult.Properties[col][0];
                                    value = new Guid(bytes).ToString();
                                }
                            }

                            item.Add(value);
                        }

                        // The string array is passed as the row's object array, so values fill the
                        // columns by position.
                        returnResults.Rows.Add(item.ToArray());
                    }
                    found.Dispose();
                    searcher.Dispose();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }


            return returnResults;
        }

        

        /// <summary>
        /// Example: objType user, one attribute cn whose code holds StartsWith and Contains,
        /// isNeedAnd false, keyword jo gives (&amp;(objectCategory=user)(|(cn=jo*)(cn=*jo*))), with
        /// the two clauses in enum value order.
        /// </summary>
        public static string GetFilterQueryString(ObjTypeSearchSetting objsearchSetting, string keyword)
        {
            string queryStr = string.Empty;

            queryStr = "(&(objectCategory=" + objsearchSetting.objType + ")";

            queryStr = queryStr + SearchFilterQueryStrSupportFunction(objsearchSetting);

            queryStr = queryStr + ")";

            // Every {0} placeholder from every attribute clause receives the same keyword.
            queryStr = string.Format(queryStr, keyword);

            return queryStr;
        }


        static string SearchFilterQueryStrSupportFunction(ObjTypeSearchSetting objsearchSetting)
        {
            string queryStr = string.Empty;

            foreach (var attrSettings in objsearchSetting.propertyWithSearchMode.Keys)
            {
                List<string> modesOfSearch = GetSearchModeOptListFromEnum(objsearchSetting.propertyWithSearchMode[attrSettings]);

                // Several modes of one attribute are grouped under & or | chosen by isNeedAnd. A
                // single mode is written bare. Clauses of different attributes sit side by side
                // inside the caller's outer &, so they must all match.
                queryStr = queryStr + (modesOfSearch.Count > 1 ? string.Format("({0}", objsearchSetting.isNeedAnd ? "&" : "|") : string.Empty);

                foreach (var item in modesOfSearch)
                {
                    // Each mode name equals at most one of these names, so at most one clause is
                    // added per mode.
                    if (item.Equals(SearchMode.StartsWith.ToString()))
                    {
                        queryStr = queryStr + "(" + attrSettings + "={0}*)";
                    }
                    if (item.Equals(SearchMode.Contains.ToString()))
                    {
                        queryStr = queryStr + "(" + attrSettings + "=*{0}*)";
                    }
                    if (item.Equals(SearchMode.EndsWith.ToString()))
                    {
                        queryStr = queryStr + "(" + attrSettings + "=*{0})";
                    }
                    if (item.Equals(SearchMode.Equals.ToString()))
                    {
                        queryStr = queryStr + "(" + attrSettings + "={0})";
                    }
                    if (item.Equals(SearchMode.NotContains.ToString()))
                    {
                        queryStr = queryStr + "(!(" + attrSettings + "=*{0}*))";
                    }
                }
              
                queryStr = queryStr + (modesOfSearch.Count > 1 ? ")" : string.Empty);
            }

            return queryStr;
        }


        /// <summary>
        /// A SearchMode member is included when all of its bits are set in code. For example, code
        /// 3 selects members valued 1 and 2. A member valued 0 would match any code. Names, not
        /// values, are returned; callers compare them with ToString of the members.
        /// </summary>
        internal static List<string> GetSearchModeOptListFromEnum(int code)
        {
            List<string> results = new List<string>();

            try
            {
                foreach (int val in Enum.GetValues(typeof(SearchMode)))
                {
                    if ((code & val) == val)
                    {
                        results.Add(((SearchMode)(val)).ToString());
                    }
                }
            }
            catch (Exception)
            {
            }

            return results;
        }

        /// <summary>
        /// Single-attribute filter. Several modes are not grouped, so inside the outer &amp; they
        /// must all match. The category is the ObjectType member's name. Example: attr sn, a code
        /// holding only Equals, keyword Lee gives (&amp;(objectCategory=Name)(sn=Lee)).
        /// </summary>
        public static string GetQueryStrForAttribute(string attr, 
                                                     int code, string keyWord,
                                                     ObjectType objType)
        {
            string queryStr = string.Empty;

            queryStr = "(&(objectCategory=" + objType + ")";
            queryStr = queryStr + GetFilterStrForAttr(attr, code);
            queryStr = queryStr + ")";

            queryStr = string.Format(queryStr, keyWord);

            return queryStr;
        }

        /// <summary>
        /// Returns an empty string when the code selects no mode, leaving only the category
        /// condition in the caller's filter.
        /// </summary>
        static string GetFilterStrForAttr(string attr, int code)
        {
            string outPutStr = string.Empty;
            List<string> modesOfSearch = GetSearchModeOptListFromEnum(code);

            foreach (var item in modesOfSearch)
            {
                if (item.Equals(SearchMode.StartsWith.ToString()))
                {
                    outPutStr = outPutStr + "(" + attr + "={0}*)";
                }
                else if (item.Equals(SearchMode.Contains.ToString()))
                {
                    outPutStr = outPutStr + "(" + attr + "=*{0}*)";
                }
                else if (item.Equals(SearchMode.EndsWith.ToString()))
                {
                    outPutStr = outPutStr + "(" + attr + "=*{0})";
                }
                else if (item.Equals(SearchMode.Equals.ToString()))
                {
                    outPutStr = outPutStr + "(" + attr + "={0})";
                }
                else if (item.Equals(SearchMode.NotContains.ToString()))
                {
                    outPutStr = outPutStr + "(!(" + attr + "=*{0}*))";
                }
            }

            return outPutStr;
        }

    }
}
