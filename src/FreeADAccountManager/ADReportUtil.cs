/*
 * Builds LDAP filters for Active Directory reports and runs them into DataTables. Both public
 * ExecuteReport overloads map a filter type, an object type and, for the second overload,
 * caller-supplied arguments onto a filter string, then pass it to ExecuteQuery. ExecuteQuery binds
 * to the scope, searches with the per-object-type column list from CurrentSettings, and hands each
 * row to the update delegate before adding it to the table. GetPropertyValue turns each raw
 * attribute into display text. Both delegates are invoked unconditionally, so callers must supply
 * non-null progress and update callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace FreeADAccountManager
{
    /// <summary>
    /// Stateless helper: every member is static and no fields are shared, so concurrent reports
    /// only share what the delegates and CurrentSettings touch.
    /// </summary>
    public class ADReportUtil
    {
        /// <summary>
        /// Executes the report. This is the main entry for this class.
        /// </summary>
        /// <param name="progress">The progress delegate.</param>
        /// <param name="update">The update.</param>
        /// <param name="objType">Type of the object.</param>
        /// <param name="filterType">Type of the filter.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>a data table that matches the object type.</returns>
        public static DataTable ExecuteReport(ObjectType objType, AvailableFilters filterType, string scope, 
            ProgressDelegate progress, AddRecordDelegate update)
        {
            // This instance is always replaced by the result of ExecuteQuery below.
            DataTable dataTable = new DataTable();
            string query = string.Empty;

            // Called before anything else, so a null progress delegate throws before any directory
            // access.
            progress("Building Query...");
            
            // Get the query based on the filter type.
            switch (filterType)
            {
                // objType.ToString() is placed directly into the filter, so the enum member names
                // must match objectCategory values the directory accepts.
                case AvailableFilters.All:
                    query = string.Format("(objectCategory={0})", objType.ToString());
                    break;
                case AvailableFilters.Enabled:
                    // The OID is the LDAP bitwise-AND matching rule: a clause holds when every bit
                    // of the given value is set in the attribute. Enabled negates the test on
                    // value 2 and Disabled requires it.
                    query = string.Format("(&(!(UserAccountControl:1.2.840.113556.1.4.803:=2))(objectCategory={0}))", objType.ToString());
                    break;
                case AvailableFilters.Disabled:
                    query = string.Format("(&(UserAccountControl:1.2.840.113556.1.4.803:=2)(objectCategory={0}))", objType.ToString());
                    break;
                case AvailableFilters.Locked:
                    // This filter and the Unlocked one ignore objType, so any object with a
                    // lockoutTime of at least 1 matches, whatever its category.
                    query = "(&(lockoutTime>=1))";
                    break;
                case AvailableFilters.Unlocked:
                    query = "(&(!(lockoutTime>=1)))";
                    break;
                case AvailableFilters.LockedOut:
                    query = "(&(objectCategory=person)(lockoutTime>=1))";
                    break;
                case AvailableFilters.PasswordExpired:
                    // Requires pwdLastSet of 0 and rejects entries with userAccountControl bit
                    // 65536 or bit 2 set. It also does not restrict the object category.
                    query = "(&(pwdLastSet=0)(!(userAccountControl:1.2.840.113556.1.4.803:=65536))(!(UserAccountControl:1.2.840.113556.1.4.803:=2)))";
                    break;
                case AvailableFilters.AccountExpired:
                    // DateTime.Now.ToFileTime() yields the current UTC time as 100-nanosecond
                    // ticks, the same integer form accountExpires uses. The values 0 and
                    // long.MaxValue are excluded explicitly, so only entries with an expiry at or
                    // before now match.
                    query = string.Format("(&(accountExpires>=1)(accountExpires<={0})(!(accountExpires=0))(!(accountExpires=9223372036854775807)))", DateTime.Now.ToFileTime());
                    break;
                case AvailableFilters.WithoutManager:
                    // Users and contacts are matched on the manager attribute. Every other object
                    // type is matched on managedBy.
                    if (objType == ObjectType.User || objType == ObjectType.Contact)
                        query = string.Format("(&(objectCategory={0})(!(manager=*)))", objType.ToString());
                    else
                        query = string.Format("(&(objectCategory={0})(!(managedBy=*)))", objType.ToString());
                    break;
                case AvailableFilters.WithoutMemberOf:
                    query = string.Format("(&(objectCategory={0})(!(memberOf=*)))", objType.ToString());
                    break;
                case AvailableFilters.WithoutMember:
                    query = "(&(objectCategory=group)(!(member=*)))";
                    break;
                case AvailableFilters.DeletedInDuration:
                    // Computers are matched on objectClass rather than objectCategory. No
                    // tombstone flag is set here; ExecuteQuery enables it for this filter type.
                    if (objType != ObjectType.Computer)
                        query = string.Format("(&(objectCategory={0})(isDeleted=TRUE))", objType.ToString());
                    else
                        query = string.Format("(&(objectClass={0})(isDeleted=TRUE))", objType.ToString());
                    break;
                case AvailableFilters.PasswordCannotChangeUsers:
                    // The bit mask is formatted in as an integer argument. The filter also fixes
                    // primaryGroupID to 513 and requires a person of class user.
                    query = string.Format("(&(objectCategory=person)(objectClass=user)(primaryGroupID=513)(userAccountControl:1.2.840.113556.1.4.803:={0}))", 64);
                    break;
                case AvailableFilters.PasswordNeverExpireUsers:
                    query = string.Format("(&(objectCategory=person)(userAccountControl:1.2.840.113556.1.4.803:={0}))", 65536);
                    break;
                case AvailableFilters.PasswordToChangeNextTime:
                    // A person matches if pwdLastSet is 0 or if userAccountControl has bit 8388608
                    // set; computer objects are excluded.
                    query = "(&(!(objectClass=computer))(objectCategory=person)(|(pwdLastSet=0)(userAccountControl:1.2.840.113556.1.4.803:=8388608)))";
                    break;
                case AvailableFilters.SecurityGroups:
                    // Each alternative is a separate bitwise-AND test on groupType. A group is
                    // listed if any one mask is fully present in its groupType.
                    query = "(&(objectCategory=group)(|(groupType:1.2.840.113556.1.4.803:=2147483653)(groupType:1.2.840.113556.1.4.803:=-2147483640)(groupType:1.2.840.113556.1.4.803:=-2147483643)(groupType:1.2.840.113556.1.4.803:=-2147483646)(groupType:1.2.840.113556.1.4.803:=-2147483644)))";
                    break;
                case AvailableFilters.DistributionGroups:
                    query = "(&(objectCategory=group)(!(groupType:1.2.840.113556.1.4.803:=2147483648)))";
                    break;
                case AvailableFilters.BuiltinGroups:
                    query = "(&(objectCategory=group)(groupType:1.2.840.113556.1.4.803:=1))";
                    break;
                case AvailableFilters.DomainLocalGroups:
                    query = "(&(objectCategory=group)(groupType:1.2.840.113556.1.4.803:=4))";
                    break;
                case AvailableFilters.DomainLocalSecurityGroups:
                    query = "(&(objectCategory=group)(|(groupType:1.2.840.113556.1.4.803:=2147483652)(groupType:1.2.840.113556.1.4.803:=-2147483644)))";
                    break;
                case AvailableFilters.DomainLocalDistributionGroups:
                    query = "(&(objectCategory=group)(groupType:1.2.840.113556.1.4.803:=4)(!(groupType:1.2.840.113556.1.4.803:=2147483648)))";
                    break;
                case AvailableFilters.GlobalSecurityGroups:
                    query = "(&(objectCategory=group)(|(groupType:1.2.840.113556.1.4.803:=2147483650)(groupType:1.2.840.113556.1.4.803:=-2147483646)))";
                    break;
                case AvailableFilters.GlobalDistributionGroups:
                    query = "(&(objectCategory=group)(groupType:1.2.840.113556.1.4.803:=2)(!(groupType:1.2.840.113556.1.4.803:=2147483648)))";
                    break;
                case AvailableFilters.UniversalSecurityGroups:
                    query = "(&(objectCategory=group)(|(groupType:1.2.840.113556.1.4.803:=2147483656)(groupType:1.2.840.113556.1.4.803:=-2147483640)))";
                    break;
                case AvailableFilters.UniversalDistributionGroups:
                    query = "(&(objectCategory=group)(groupType:1.2.840.113556.1.4.803:=8)(!(groupType:1.2.840.113556.1.4.803:=2147483648)))";
                    break;
                // Unlisted filter types leave the query empty, and ExecuteQuery then returns a
                // table with columns but no rows.
                default:
                    break;
            }

            dataTable = ExecuteQuery(query, objType, filterType, scope, progress, update);
            return dataTable;
        }

        /// <summary>
        /// Executes the report for sub-types.
        /// </summary>
        /// <param name="objType">Type of the object we're looking for.</param>
        /// <param name="filterType">Type of the filter we're applying.</param>
        /// <param name="scope">The scope to look in.</param>
        /// <param name="args">The arguments for this search, if any.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="update">The update.</param>
        /// <returns>a data table that matches our query.</returns>
        public static DataTable ExecuteReport(ObjectType objType, AvailableFilters filterType, string scope, 
            object args, ProgressDelegate progress, AddRecordDelegate update)
        {
            DataTable dataTable = new DataTable();

            // other queries
            string query = string.Empty;

            progress("Building Query...");

            // The shape of args depends on the filter. Range filters take an object[] of two
            // DateTimes, the "gonna expire" filters take an int day count, and the member and
            // manager filters take a value that is escaped. A wrong shape throws
            // InvalidCastException before any search runs.
            switch (filterType)
            {
                case AvailableFilters.LoggedOnInLastXDays:
                case AvailableFilters.PasswordSetInLastXDays:
                {
                    // pwdLastSet and lastLogonTimestamp hold FILETIME integers, so the bounds are
                    // converted with ToFileTime rather than to generalized time strings.
                    var range = (object[])args;
                    var start = ((DateTime)range[0]).ToFileTime();
                    var end = ((DateTime)range[1]).ToFileTime();
                    // Format slots: {0} is the category, {1} and {2} are the start and end bounds,
                    // and {3} is the attribute picked by GetLdapAttrForDurationFilter.
                    query = string.Format("(&(objectCategory={0})({3}>={1})({3}<={2}))",
                        objType.ToString(), start, end, GetLdapAttrForDurationFilter(filterType));
                    break;
                }
                case AvailableFilters.PasswordGonnaExpire:
                {
                    // Opens RootDSE only to read domainFunctionality, and closes it right after
                    // parsing.
                    DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE");
                    var domainFunctionality = int.Parse(rootDse.Properties["domainFunctionality"][0].ToString());
                    rootDse.Close();
                    int days = (int)args;

                    // Reads the domain root entry with a base-scope search so that its maxPwdAge
                    // attribute can be read.
                    DirectoryEntry objDirEntry = Domain.GetCurrentDomain().GetDirectoryEntry();
                    DirectorySearcher domainSearcher = new DirectorySearcher(objDirEntry, "(objectClass=*)", null, SearchScope.Base);

                    // Use 42 days (negative, as the domain stores its maximum password age) when the domain doesn't expose it.
                    double maxPwdAgeDays = -42d;

                    // The searcher and entry are released before the result is used; the
                    // SearchResult keeps its property values after disposal.
                    SearchResult domainResult = domainSearcher.FindOne();
                    domainSearcher.Dispose();
                    objDirEntry.Close();
                    if (domainResult.Properties.Contains("maxPwdAge"))
                    {
                        // maxPwdAge is stored as a negative tick interval, so TotalDays comes out
                        // negative, which matches the sign of the -42 fallback.
                        var maxPwdAge = TimeSpan.FromTicks((long)domainResult.Properties["maxPwdAge"][0]);
                        maxPwdAgeDays = maxPwdAge.TotalDays;
                    }

                    // startLdap is now plus a negative number of days. With the fallback of -42
                    // this is 42 days ago, the oldest pwdLastSet that has not yet expired.
                    var date = DateTime.Now;
                    date = date.AddDays(maxPwdAgeDays);
                    var startLdap = date.ToFileTime();

                    // Example: with maxPwdAgeDays -42 and days 7, expiringAgeDays is 42 - 7 = 35,
                    // so endLdap is 35 days ago. Passwords set between 42 and 35 days ago fall
                    // inside the 7-day window.
                    var expiringAgeDays = -maxPwdAgeDays - days;

                    date = DateTime.Now;
                    date = date.AddDays(-expiringAgeDays);
                    var endLdap = date.ToFileTime();

                    // Besides the window, entries with userAccountControl bit 65536 or bit 2 are
                    // excluded. objType is not used in this filter.
                    query = string.Format(
                        "(&(objectClass=user)" +
                        "(!(userAccountControl:1.2.840.113556.1.4.803:=65536))" +
                        "(!(userAccountControl:1.2.840.113556.1.4.803:=2))" +
                        "(pwdLastSet>={0})" +
                        "(pwdLastSet<={1}))",
                        startLdap, endLdap);
                    break;
                }
                // whenCreated and whenChanged are compared as generalized time strings built by
                // GetGeneralizedTimeStr, not as FILETIME integers.
                case AvailableFilters.CreatedInLastXDays:
                case AvailableFilters.ModifiedInLastXDays:
                {
                    var range = (object[])args;
                    var start = GetGeneralizedTimeStr((DateTime)range[0]);
                    var end = GetGeneralizedTimeStr((DateTime)range[1]);
                    query = string.Format("(&(objectCategory={0})({3}>={1})({3}<={2}))",
                        objType.ToString(), start, end, GetLdapAttrForDurationFilter(filterType));
                    break;
                }
                // These filters run two searches, one for values at or before start and one for
                // values at or after end, and return early with the merged table. The row-by-row
                // update delegate fires for each result of both searches.
                case AvailableFilters.NotCreatedInLastXDays:
                case AvailableFilters.NotModifiedInLastXDays:
                {
                    var range = (object[])args;
                    var start = GetGeneralizedTimeStr((DateTime)range[0]);
                    var end = GetGeneralizedTimeStr((DateTime)range[1]);
                    // Only {1}, the start bound, is used here. The end value is passed but ignored
                    // by this format.
                    query = string.Format("(&(objectCategory={0})({3}<={1}))", 
                        objType.ToString(), start, end, GetLdapAttrForDurationFilter(filterType));
                    dataTable = ExecuteQuery(query, objType, filterType, scope, progress, update);
                    query = string.Format("(&(objectCategory={0})({3}>={2}))",
                        objType.ToString(), start, end, GetLdapAttrForDurationFilter(filterType));
                    // Both tables carry the same columns from the same settings, so Merge appends
                    // the second result set's rows to the first table.
                    dataTable.Merge(ExecuteQuery(query, objType, filterType, scope, progress, update));
                    return dataTable;
                }
                case AvailableFilters.NotLoggedOnInXDays:
                case AvailableFilters.PasswordNotSetInLastXDays:
                {
                    var range = (object[])args;
                    // Same two-search pattern as above, but the bounds are FILETIME integers
                    // because pwdLastSet and lastLogonTimestamp use that form.
                    var start = ((DateTime)range[0]).ToFileTime();
                    var end = ((DateTime)range[1]).ToFileTime();
                    query = string.Format("(&(objectCategory={0})({3}<={1}))",
                        objType.ToString(), start, end, GetLdapAttrForDurationFilter(filterType));
                    dataTable = ExecuteQuery(query, objType, filterType, scope, progress, update);
                    query = string.Format("(&(objectCategory={0})({3}>={2}))",
                        objType.ToString(), start, end, GetLdapAttrForDurationFilter(filterType));
                    dataTable.Merge(ExecuteQuery(query, objType, filterType, scope, progress, update));
                    return dataTable;
                }
                case AvailableFilters.ByManager:
                {
                    string managerFilter;
                    // The attribute choice mirrors WithoutManager: manager for users and contacts,
                    // managedBy otherwise. Escaping keeps parentheses or asterisks in a
                    // distinguished name from altering the filter.
                    if (objType == ObjectType.User || objType == ObjectType.Contact)
                        managerFilter = string.Format("(manager={0})", EscapeLdapFilterValue(args));
                    else
                        managerFilter = string.Format("(managedBy={0})", EscapeLdapFilterValue(args));
                    query = string.Format("(&(objectCategory={0}){1})", objType.ToString(), managerFilter);
                    break;
                }
                case AvailableFilters.HaveMember:
                {
                    // Matches objects whose member attribute contains the escaped value given in
                    // args.
                    query = string.Format("(&(objectCategory={0})(member={1}))", objType.ToString(), EscapeLdapFilterValue(args));
                    break;
                }
                case AvailableFilters.AccountGonnaExpire:
                {
                    // Matches accountExpires between now and now plus args days, both as FILETIME.
                    // Example: days 30 gives a window from now to 30 days ahead.
                    var days = (int)args;
                    var date = DateTime.Now;
                    date = date.AddDays(days);
                    var limitFileTime = date.ToFileTime();
                    date = DateTime.Now;
                    var nowFileTime = date.ToFileTime();
                    query = string.Format("(&(objectCategory={0})(accountExpires>={1})(accountExpires<={2}))",
                        objType.ToString(), nowFileTime, limitFileTime);
                    break;
                }
                case AvailableFilters.ByMember:
                {
                    query = string.Format("(&(objectCategory={0})(memberOf={1}))", objType.ToString(), EscapeLdapFilterValue(args));
                    break;
                }
                // args is an object[] of a List<string> of containers, then a start DateTime and
                // an end DateTime.
                case AvailableFilters.DeletedFromContainerByDuration:
                {
                    var parameters = (object[])args;
                    var containerFilter = string.Empty;
                    var containers = (List<string>)parameters[0];
                    // With two containers A and B this builds
                    // (|(lastKnownParent=A)(lastKnownParent=B)). An empty list adds no container
                    // restriction at all.
                    if (containers.Count > 0)
                    {
                        containerFilter = "(|";
                        foreach (var container in containers)
                        {
                            containerFilter += string.Format("(lastKnownParent={0})", EscapeLdapFilterValue(container));
                        }
                        containerFilter += ")";
                    }

                    var durationFilter = string.Empty;
                    // The time window is added only when neither date is DateTime.MinValue;
                    // otherwise every deleted object of the class in the chosen containers
                    // matches.
                    if ((DateTime)parameters[1] != DateTime.MinValue && (DateTime)parameters[2] != DateTime.MinValue)
                    {
                        var start = GetGeneralizedTimeStr((DateTime)parameters[1]);
                        var end = GetGeneralizedTimeStr((DateTime)parameters[2]);
                        // The ".0Z" suffix is appended to the yyyyMMddHHmmss string from
                        // GetGeneralizedTimeStr for both whenChanged bounds.
                        durationFilter = string.Format("(whenChanged>={0}{2})(whenChanged<={1}{2})", start, end, ".0Z");
                    }

                    // Uses objectClass and isDeleted=TRUE; ExecuteQuery sets Tombstone for this
                    // filter so that deleted entries are returned.
                    query = string.Format("(&(objectClass={0})(isDeleted=TRUE){1}{2})",
                        objType.ToString(), containerFilter, durationFilter);
                    break;
                }
                case AvailableFilters.ListBySpecificAttrWithSpecificValue:
                {
                    var parameters = args as object[];
                    // args is an object[] of an attribute name, an int and a value. Building the
                    // filter is left entirely to ObjectPickerUtil.GetQueryStrForAttribute.
                    query = ObjectPickerUtil.GetQueryStrForAttribute(parameters[0].ToString(), (int)parameters[1], parameters[2].ToString(), objType);
                    break;
                }
                // An empty query makes ExecuteQuery return a table with columns but no rows.
                default:
                {
                    query = string.Empty;
                    break;
                }
            }

            dataTable = ExecuteQuery(query, objType, filterType, scope, progress, update);

            return dataTable;
        }

        /// <summary>
        /// Escapes a value so it can be placed inside an LDAP filter.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>the escaped value.</returns>
        private static string EscapeLdapFilterValue(object value)
        {
            // Convert.ToString turns a null argument into an empty string, and the ?? fallback
            // also covers a null result, so the loop always has a string.
            var text = Convert.ToString(value) ?? string.Empty;
            var builder = new StringBuilder(text.Length);
            foreach (var ch in text)
            {
                // Each special character becomes a backslash and two hex digits, so "a*(b)"
                // becomes "a\2a\28b\29". All other characters, including non-ASCII ones, pass
                // through unchanged.
                switch (ch)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(ch);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets the LDAP attribute for filter. 
        /// When the filter is not available, it will return empty string.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>The LDAP attribute for the particular filter type.</returns>
        private static string GetLdapAttrForDurationFilter(AvailableFilters filter)
        {
            string res;
            // Only the eight duration filters map to an attribute. Any other value, including the
            // listed UsersBy cases, yields an empty string and would produce a filter clause with
            // no attribute name.
            switch (filter)
            {
                case AvailableFilters.PasswordSetInLastXDays:
                case AvailableFilters.PasswordNotSetInLastXDays:
                    res = "pwdLastSet";
                    break;
                case AvailableFilters.NotLoggedOnInXDays:
                case AvailableFilters.LoggedOnInLastXDays:
                    res = "lastLogonTimestamp";
                    break;
                case AvailableFilters.ModifiedInLastXDays:
                case AvailableFilters.NotModifiedInLastXDays:
                    res = "whenChanged";
                    break;
                case AvailableFilters.CreatedInLastXDays:
                case AvailableFilters.NotCreatedInLastXDays:
                    res = "whenCreated";
                    break;
                case AvailableFilters.UsersByLogonCount:
                case AvailableFilters.UsersByBadPasswordCount:
                case AvailableFilters.UsersByBadPasswordDuration:
                default:
                    res = string.Empty;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Gets the generalized time string.
        /// </summary>
        /// <param name="date">The date to be converted.</param>
        /// <returns>a generalized time str for the date time.</returns>
        private static string GetGeneralizedTimeStr(DateTime date)
        {
            var res = string.Empty;
            // Converted to UTC first so that the string compares correctly against the directory's
            // stored times.
            date = date.ToUniversalTime();

            // The year is written unpadded. Month, day, hour, minute and second are each padded to
            // two digits, giving yyyyMMddHHmmss, for example month 3 as 03 and hour 9 as 09.
            res += date.Year.ToString();
            // Add prefix 0 between the range of [0, 9]
            var formattedMonth = date.Month >= 10 ? 
                date.Month.ToString() : "0" + date.Month.ToString();
            res += formattedMonth;

            // Add prefix 0 between the range of [0, 9]
            var formattedDay = date.Day >= 10 ? 
                date.Day.ToString() : "0" + date.Day.ToString();
            res += formattedDay;
            // So do hour, minute and seconds

            // Add prefix 0 between the range of [0, 9]
            var hour = date.Hour;
            // Uses the same padding as the ternaries above; ToString("00") below pads minutes and
            // seconds the same way.
            var formattedHour = hour >= 10 ?
                hour.ToString() : "0" + hour.ToString();
            res = string.Concat(res, formattedHour);

            res += date.Minute.ToString("00");
            res += date.Second.ToString("00");

            return res;
        }

        /// <summary>
        /// Executes the query and hands every record found to the update delegate.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="objType">Type of the object.</param>
        /// <param name="filterType">Type of the filter.</param>
        /// <param name="scope">The scope.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="update">The update.</param>
        /// <returns>a data table with a column for each loaded property.</returns>
        private static DataTable ExecuteQuery(string query, ObjectType objType, AvailableFilters filterType, object scope,
            ProgressDelegate progress, AddRecordDelegate update)
        {
            DataTable dataTable = new DataTable();
            DirectoryEntry root;
            DirectorySearcher directorySearcher;
            Dictionary<string, string> propertiesToLoad ;

            root = new DirectoryEntry(string.Format("LDAP://{0}", scope));

            // Maps attribute names to display captions for this object type. An objType with no
            // entry in searchPars throws KeyNotFoundException.
            propertiesToLoad = CurrentSettings.SearchConfig.searchPars[objType].propColList;

            // One column per loaded property, captioned with its display name.
            foreach (var property in propertiesToLoad)
            {
                DataColumn column = dataTable.Columns.Add();
                column.ColumnName = property.Key;
                column.Caption = property.Value;
            }

            // Columns are created before this check, so an empty query still returns a table with
            // the right schema but no rows.
            if (string.IsNullOrEmpty(query))
            {
                return dataTable;
            }

            // Only the configured attributes are requested, so GetPropertyValue returns an empty
            // string for anything outside this list.
            directorySearcher = new DirectorySearcher(root, query, propertiesToLoad.Keys.ToArray());
            try
            {
                // Tombstone lets the search return deleted objects, and it is needed only by the
                // two deleted-object filters.
                directorySearcher.Tombstone = filterType == AvailableFilters.DeletedInDuration ||
                                               filterType == AvailableFilters.DeletedFromContainerByDuration;
                // A nonzero PageSize turns on paged results, so searches are not cut off at the
                // server's size limit.
                directorySearcher.PageSize = 10000;

                // Count forces every page to be retrieved before the loop starts, which lets the
                // progress text show a total.
                var searchResults = directorySearcher.FindAll();
                int count = searchResults.Count;

                progress(string.Format("Found {0} objects in AD for parallel processing...", count));
                
                int i = 0;
                foreach (SearchResult searchEntry in searchResults)
                {
                    // Create a new record for the result.
                    var list = new List<string>();

                    // Values are read in the dictionary's key order, which is the same order used
                    // to create the columns, so each value lands in its own column.
                    foreach (string prop in propertiesToLoad.Keys.ToArray())
                    {
                        var ret = GetPropertyValue(searchEntry, prop);
                        list.Add(ret);
                    }

                    // Update the record to the UI
                    update(list);
                    // update receives the row before it is stored here, so the UI sees each record
                    // as it arrives, not only after the search finishes.
                    dataTable.Rows.Add(list.ToArray());
                    // Update the progress to the UI
                    progress(string.Format("{0} of {1} objects processed...{2}Last: {3}", i, count, Environment.NewLine, searchEntry.Path));
                    ++i;
                }
                searchResults.Dispose();
            }
            finally
            {
                if (directorySearcher != null)
                {
                    directorySearcher.Dispose();
                }
                root.Dispose();
            }
            return dataTable;
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="searchResult">The search result.</param>
        /// <param name="attribute">The attribute.</param>
        /// <returns>the attribute according to the given string.</returns>
        private static string GetPropertyValue(SearchResult searchResult, string attribute)
        {
            // Stays empty for absent attributes, for localadmingroups, and whenever conversion
            // throws.
            string str = string.Empty;
            try
            {
                var properties = searchResult.Properties;
                // Attributes missing from the result yield an empty cell rather than an exception.
                if (properties.Contains(attribute))
                {
                    // The match ignores case, so attribute names from the settings may use any
                    // casing.
                    switch (attribute.ToLower())
                    {
                        // Multi-valued membership attributes are joined with "; ". For example,
                        // two group DNs become "DN1; DN2".
                        case "memberof":
                        case "member":
                            {
                                var num = properties[attribute].Count;
                                List<string> list;
                                // Get all the memberships via this attribute, and add them to a string.
                                list = new List<string>();

                                for (var i = 0; i < num; ++i)
                                {
                                    list.Add(properties[attribute][i].ToString());
                                }

                                str = string.Join("; ", list.ToArray());
                                break;
                            }
                        // Deliberately left empty, so this column is always blank.
                        case "localadmingroups":
                            break;
                        case "objectguid":
                            // objectGUID and objectSid arrive as byte arrays. A non-byte value
                            // becomes null, and the constructor's exception is swallowed below.
                            str = new Guid(properties[attribute][0] as byte[]).ToString();
                            break;
                        case "objectsid":
                            str = new SecurityIdentifier(properties[attribute][0] as byte[], 0).ToString();
                            break;
                        case "whenchanged":
                        case "whencreated":
                            // whenCreated and whenChanged come back as DateTime values and are
                            // shown in local time with invariant formatting.
                            str = ((DateTime)properties[attribute][0]).ToLocalTime().ToString(CultureInfo.InvariantCulture);
                            break;
                        case "pwdlastset":
                        case "badpasswordtime":
                        case "accountexpires":
                            {
                                // These attributes hold FILETIME integers. Values beyond
                                // DateTime's range, such as long.MaxValue, make FromFileTime
                                // throw, and the catch turns this into an empty string.
                                var fileTime = (long)properties[attribute][0];
                                str = DateTime.FromFileTime(fileTime).ToString(CultureInfo.InvariantCulture);
                                break;
                            }
                        default:
                            // All other attributes show only their first value, so further values
                            // of a multi-valued attribute are dropped.
                            str = properties[attribute][0].ToString();
                            break;
                    }
                }
            }
            catch
            {
            }

            // Every exception in the try block is caught and ignored, so this method never throws
            // and returns an empty string on failure.
            return str;
        }

    }
}
