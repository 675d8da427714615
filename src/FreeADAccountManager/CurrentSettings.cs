/*
 * Holds process-wide static configuration for account searches and supplies tables that map
 * filters, attributes and actions to display text for users, groups, computers and contacts.
 * Search settings are built lazily: the first read of SearchConfig while its backing field is null
 * fills it from a fixed default layout, and a caller may replace it through the setter. The filter
 * and attribute properties build a fresh dictionary on every read, and GetFilterByCategory simply
 * picks one of those properties by object type. GetActionsByCategory likewise builds a new table
 * per call. No call order is required, since every member is static and needs no instance.
 */
using System.Collections.Generic;

namespace FreeADAccountManager
{
    /// <summary>
    /// All state lives in two static fields shared by every caller in the process; everything else
    /// is computed on demand.
    /// </summary>
    public class CurrentSettings
    {

        /// <summary>
        /// Has no initializer, so it stays null until some other code assigns it; readers must
        /// allow for null.
        /// </summary>
        public static MailServerConfiguration MailServerSettings;
        /// <summary>
        /// Null means the defaults have not been built yet, or that SearchConfig was last set to
        /// null.
        /// </summary>
        private static SearchSetting searchConfig;
        public static SearchSetting SearchConfig
        {
            get
            {
                // Because this check runs on every read, setting SearchConfig to null does not
                // leave it null: the next read rebuilds the defaults, so this getter never returns
                // null.
                if (null == searchConfig)
                {
                    // The default object is cached here, so later reads return the same instance
                    // and any edits a caller makes to it persist for all readers.
                    searchConfig = GetDefaultSearchSettings();
                }
                return searchConfig;
            }
            set
            {
                // Stores the caller's instance as is; later reads return that same object, so
                // changes the caller makes to it afterwards are visible everywhere.
                searchConfig = value;
            }
        }
        /// <summary>
        /// Builds one ObjTypeSearchSetting per object type: user, computer, group and contact. Each
        /// lists four properties in propColList, each paired with the string "Ascending", and names
        /// one property in propertyWithSearchMode with SearchMode.StartsWith. Each also sets
        /// isNeedAnd to false. Users and contacts key that StartsWith entry on displayname, while
        /// computers and groups key it on name. res.searchPars is filled only at the end, keyed by
        /// ObjectType, so each of the four types is added exactly once.
        /// </summary>
        private static SearchSetting GetDefaultSearchSettings()
        {
            SearchSetting res = new SearchSetting();
            ObjTypeSearchSetting userSrch = new ObjTypeSearchSetting();

            userSrch.objType = ObjectType.User;
            userSrch.propColList.Add("displayname", "Ascending");
            userSrch.propColList.Add("objectclass", "Ascending");
            userSrch.propColList.Add("samaccountname", "Ascending");
            userSrch.propColList.Add("distinguishedname", "Ascending");
            // The enum is stored as its int value, so whatever reads this entry must cast it back
            // to SearchMode to interpret it.
            userSrch.propertyWithSearchMode.Add("displayname", (int)SearchMode.StartsWith);
            userSrch.isNeedAnd = false;

            //Computers
            ObjTypeSearchSetting computerSrch = new ObjTypeSearchSetting();
            // Compared with users, the computer columns drop displayname and samaccountname and
            // use name and operatingsystem instead.
            computerSrch.objType = ObjectType.Computer;
            computerSrch.isNeedAnd = false;
            computerSrch.propColList.Add("objectclass", "Ascending");
            computerSrch.propColList.Add("name", "Ascending");
            computerSrch.propColList.Add("operatingsystem", "Ascending");
            computerSrch.propColList.Add("distinguishedname", "Ascending");
            computerSrch.propertyWithSearchMode.Add("name", (int)SearchMode.StartsWith);

            //Groups
            ObjTypeSearchSetting grSearch = new ObjTypeSearchSetting();
            grSearch.objType = ObjectType.Group;
            grSearch.isNeedAnd = false;
            grSearch.propColList.Add("name", "Ascending");
            grSearch.propColList.Add("objectclass", "Ascending");
            grSearch.propColList.Add("samaccountname", "Ascending");
            grSearch.propColList.Add("distinguishedname", "Ascending");
            grSearch.propertyWithSearchMode.Add("name", (int)SearchMode.StartsWith);

            //Contacts
            ObjTypeSearchSetting contSrch = new ObjTypeSearchSetting();
            // Contacts show name in place of samaccountname but are still matched on displayname.
            contSrch.objType = ObjectType.Contact;
            contSrch.propColList.Add("displayname", "Ascending");
            contSrch.propColList.Add("objectclass", "Ascending");
            contSrch.propColList.Add("name", "Ascending");
            contSrch.propColList.Add("distinguishedname", "Ascending");
            contSrch.propertyWithSearchMode.Add("displayname", (int)SearchMode.StartsWith);
            contSrch.isNeedAnd = false;

            //Fill
            res.searchPars.Add(ObjectType.User, userSrch);
            res.searchPars.Add(ObjectType.Group, grSearch);
            res.searchPars.Add(ObjectType.Computer, computerSrch);
            res.searchPars.Add(ObjectType.Contact, contSrch);

            return res;
        }

        /// <summary>
        /// Returns a new dictionary on each read, so a caller may add or remove entries without
        /// affecting later reads. Keys are AvailableFilters values and values are display labels.
        /// The labels that mention X days carry no day count in this table.
        /// </summary>
        public static Dictionary<AvailableFilters, string> UserFilters
        {
            get
            {
                Dictionary<AvailableFilters, string> res = new Dictionary<AvailableFilters, string>();
                // Indexer assignment rather than Add means a repeated key would silently replace
                // the earlier label instead of throwing.
                res[AvailableFilters.All] = "All users";
                res[AvailableFilters.Enabled] = "Enabled users";
                res[AvailableFilters.Disabled] = "Disabled users";
                res[AvailableFilters.Locked] = "Locked users";
                res[AvailableFilters.Unlocked] = "Unlocked users";
                res[AvailableFilters.LockedOut] = "Locked out users";
                res[AvailableFilters.PasswordExpired] = "Users with expired password";
                res[AvailableFilters.PasswordGonnaExpire] = "Users with passwords which are going to expire in X days";
                res[AvailableFilters.PasswordSetInLastXDays] = "Users with password changed in last X days";
                res[AvailableFilters.PasswordNeverExpireUsers] = "Users with password, set to never expire";
                res[AvailableFilters.PasswordToChangeNextTime] = "Users with password, which must be changed on next login";
                res[AvailableFilters.AccountExpired] = "Users with expired account";
                res[AvailableFilters.AccountGonnaExpire] = "Users with account which is going to expire in X days";
                res[AvailableFilters.CreatedInLastXDays] = "Users, created in last X days";
                res[AvailableFilters.NotCreatedInLastXDays] = "Users, not created in last X days";
                res[AvailableFilters.ModifiedInLastXDays] = "Users, modified in last X days";
                res[AvailableFilters.NotModifiedInLastXDays] = "Users, not modified in last X days";
                res[AvailableFilters.DeletedFromContainerByDuration] = "Users, deleted from container by duration";
                res[AvailableFilters.DeletedInDuration] = "Users, deleted in duration";
                res[AvailableFilters.ByManager] = "Users that managed with finding object";
                res[AvailableFilters.WithoutManager] = "Users without manager";
                res[AvailableFilters.ByMember] = "User that contains in finding object";
                res[AvailableFilters.WithoutMemberOf] = "Users that have not included in finding objects";
                res[AvailableFilters.ListBySpecificAttrWithSpecificValue] = "Users by specific attribute with specific value";
                res[AvailableFilters.LoggedOnInLastXDays] = "Users who logged on in last X days";
                return res;
            }
        }

		/// <summary>
		/// Built fresh on each read like UserFilters. The group table omits the enable, lock and
		/// password filters and adds group scope and type filters. WithoutMember and HaveMember
		/// appear only in this table among the four.
		/// </summary>
		public static Dictionary<AvailableFilters, string> GroupFilters
		{
			get
			{
				Dictionary<AvailableFilters, string> res = new Dictionary<AvailableFilters, string>();
				res[AvailableFilters.All] = "All groups";
                res[AvailableFilters.BuiltinGroups] = "Builtin groups";
				res[AvailableFilters.SecurityGroups] = "Security groups";
				res[AvailableFilters.DomainLocalGroups] = "Domain local security groups";
				res[AvailableFilters.DistributionGroups] = "Distribution groups";
				res[AvailableFilters.GlobalDistributionGroups] = "Global distribution groups";
				res[AvailableFilters.GlobalSecurityGroups] = "Global security groups";
				res[AvailableFilters.UniversalDistributionGroups] = "Universal distribution groups";
				res[AvailableFilters.UniversalSecurityGroups] = "Universal security groups";
				res[AvailableFilters.DomainLocalDistributionGroups] = "Domain local distribution groups";
				res[AvailableFilters.DomainLocalSecurityGroups] = "Domain local security groups";
				res[AvailableFilters.ByManager] = "Groups that managed with finding object";
                res[AvailableFilters.WithoutManager] = "Groups without manager";
				res[AvailableFilters.WithoutMember] = "Groups without members";
				res[AvailableFilters.WithoutMemberOf] = "Groups that have not included in finding objects";
				res[AvailableFilters.ByMember] = "Groups that contains in finding object";
				res[AvailableFilters.HaveMember] = "Groups that have any of finding objects as member";
				res[AvailableFilters.CreatedInLastXDays] = "Groups, created in last X days";
				res[AvailableFilters.ModifiedInLastXDays] = "Groups, modified in last X days";
				res[AvailableFilters.NotModifiedInLastXDays] = "Groups, not modified in last X days";
                res[AvailableFilters.DeletedInDuration] = "Groups, deleted in duration";
                res[AvailableFilters.DeletedFromContainerByDuration] = "Groups, deleted from container by duration";
				res[AvailableFilters.ListBySpecificAttrWithSpecificValue] = "Groups by specific attribute with specific value";
				return res;
			}
		}

        /// <summary>
        /// This is the only table with NotLoggedOnInXDays. It shares LoggedOnInLastXDays with the
        /// user table and, unlike users, has no NotCreatedInLastXDays entry.
        /// </summary>
        public static Dictionary<AvailableFilters, string> ComputerFilters
        {
            get
            {
                Dictionary<AvailableFilters, string> res = new Dictionary<AvailableFilters, string>();
                res[AvailableFilters.All] = "All computers";
                res[AvailableFilters.Enabled] = "Enabled computers";
                res[AvailableFilters.Disabled] = "Disabled computers";
                res[AvailableFilters.ByManager] = "Computers that managed with finding object";
                res[AvailableFilters.WithoutManager] = "Computers without manager";
                res[AvailableFilters.WithoutMemberOf] = "Computers that have not included in finding objects";
                res[AvailableFilters.ByMember] = "Computers that contains in finding object";
                res[AvailableFilters.NotLoggedOnInXDays] = "Computers who didn't logged on in last X days";
                res[AvailableFilters.LoggedOnInLastXDays] = "Computers who logged on in last X days";
                res[AvailableFilters.CreatedInLastXDays] = "Computers, created in last X days";
                res[AvailableFilters.ModifiedInLastXDays] = "Computers, modified in last X days";
                res[AvailableFilters.NotModifiedInLastXDays] = "Computers, not modified in last X days";
                res[AvailableFilters.DeletedInDuration] = "Computers, deleted in duration";
                res[AvailableFilters.DeletedFromContainerByDuration] = "Computers, deleted from container by duration";
                res[AvailableFilters.ListBySpecificAttrWithSpecificValue] = "Computers by specific attribute with specific value";
                return res;
            }
        }

        /// <summary>
        /// The contact table holds exactly the 11 keys that all four filter tables have in common,
        /// so any filter offered for contacts is also offered for every other type.
        /// </summary>
        public static Dictionary<AvailableFilters, string> ContactFilters
        {
            get
            {
                Dictionary<AvailableFilters, string> res = new Dictionary<AvailableFilters, string>();
                res[AvailableFilters.All] = "All contacts";
                res[AvailableFilters.ByManager] = "Contacts that managed with finding object";
                res[AvailableFilters.WithoutManager] = "Contacts without manager";
                res[AvailableFilters.WithoutMemberOf] = "Contacts that have not included in finding objects";
                res[AvailableFilters.ByMember] = "Contacts that contains in finding object";
                res[AvailableFilters.CreatedInLastXDays] = "Contacts, created in last X days";
                res[AvailableFilters.ModifiedInLastXDays] = "Contacts, modified in last X days";
                res[AvailableFilters.NotModifiedInLastXDays] = "Contacts, not modified in last X days";
                res[AvailableFilters.DeletedInDuration] = "Contacts, deleted in duration";
                res[AvailableFilters.DeletedFromContainerByDuration] = "Contacts, deleted from container by duration";
                res[AvailableFilters.ListBySpecificAttrWithSpecificValue] = "Contacts by specific attribute with specific value";
                return res;
            }
        }

        /// <summary>
        /// Each call reads one of the filter properties, so it returns a freshly built table the
        /// caller owns. filters starts as null and the switch has no default, so any ObjectType
        /// other than the four handled returns null, and callers must check before enumerating. For
        /// example, ObjectType.Contact yields the 11-entry contact table.
        /// </summary>
        public static Dictionary<AvailableFilters, string> GetFilterByCategory(ObjectType objType)
        {
            Dictionary<AvailableFilters, string> filters = null;
            switch (objType)
            {
                case ObjectType.User:
                    {
                        filters = UserFilters;
                        break;
                    }
                case ObjectType.Group:
                    {
                        filters = GroupFilters;
                        break;
                    }
                case ObjectType.Contact:
                    {
                        filters = ContactFilters;
                        break;
                    }
                case ObjectType.Computer:
                    {
                        filters = ComputerFilters;
                        break;
                    }
            }
            return filters;
        }

        public static Dictionary<string, string> GetAttributesByFilterType(AvailableFilters filterType)
        {
            Dictionary<string, string> res = new Dictionary<string,string>();

            return res;            
        }

        /// <summary>
        /// Built fresh on each read. Keys are attribute names in mixed case, and the default
        /// Dictionary comparer is case-sensitive, so a lookup with "samaccountname" would not find
        /// "SAMAccountName".
        /// </summary>
        public static Dictionary<string, string> UserAttributes
        {
            get
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                res["Name"] = "Full name";
                res["SAMAccountName"] = "User logon name";
                res["UserPrincipalName"] = "UPN";
                res["DistinguishedName"] = "Distinguished name";
                res["ObjectGUID"] = "GUID";
                return res;
            }
        }

        /// <summary>
        /// The group table is the user table without UserPrincipalName, and it keeps the "User
        /// logon name" label for SAMAccountName.
        /// </summary>
        public static Dictionary<string, string> GroupAttributes
        {
            get
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                res["Name"] = "Full name";
                res["SAMAccountName"] = "User logon name";
                res["DistinguishedName"] = "Distinguished name";
                res["ObjectGUID"] = "GUID";
                return res;
            }
        }

        /// <summary>
        /// Differs from the group table only in labelling Name as "Computer name".
        /// </summary>
        public static Dictionary<string, string> ComputerAttributes
        {
            get
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                res["Name"] = "Computer name";
                res["SAMAccountName"] = "User logon name";
                res["DistinguishedName"] = "Distinguished name";
                res["ObjectGUID"] = "GUID";
                return res;
            }
        }

        /// <summary>
        /// Contacts carry DisplayName instead of SAMAccountName. All four attribute tables share
        /// Name, DistinguishedName and ObjectGUID.
        /// </summary>
        public static Dictionary<string, string> ContactAttributes
        {
            get
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                res["Name"] = "Name";
                res["DisplayName"] = "Display name";
                res["DistinguishedName"] = "Distinguished name";
                res["ObjectGUID"] = "GUID";
                return res;
            }
        }

        /// <summary>
        /// Builds a new action table on every call, keyed by ADAction with display labels. Unlike
        /// GetFilterByCategory, an ObjectType outside the four cases yields an empty dictionary
        /// rather than null. Move is offered for every type, and SendMail for every type except
        /// computers.
        /// </summary>
        public static Dictionary<ADAction, string> GetActionsByCategory(ObjectType objType)
        {
            Dictionary<ADAction, string> actions = new Dictionary<ADAction, string>();
            switch (objType)
            {
                case ObjectType.Computer:
                    {
                        // Computers get Enable and Disable along with Join and Unjoin, but no
                        // Unlock or Reset.
                        actions[ADAction.Disable] = "Disable";
                        actions[ADAction.Enable] = "Enable";
                        actions[ADAction.Join] = "Join";
                        actions[ADAction.Unjoin] = "Unjoin";
                        actions[ADAction.Move] = "Move";
                        break;
                    }
                case ObjectType.Contact:
                    {
                        // Contacts get Join and Unjoin but no Enable or Disable.
                        actions[ADAction.Join] = "Join";
                        actions[ADAction.Unjoin] = "Unjoin";
                        actions[ADAction.Move] = "Move";
                        actions[ADAction.SendMail] = "Send e-mail";
                        break;
                    }
                case ObjectType.User:
                    {
                        actions[ADAction.Disable] = "Disable";
                        actions[ADAction.Enable] = "Enable";
                        actions[ADAction.Join] = "Join";
                        actions[ADAction.Unjoin] = "Unjoin";
                        // Only users receive Unlock and Reset, which makes this the largest action
                        // set at eight entries.
                        actions[ADAction.Unlock] = "Unlock";
                        actions[ADAction.Reset] = "Reset";
                        actions[ADAction.Move] = "Move";
                        actions[ADAction.SendMail] = "Send e-mail";
                        break;
                    }
                case ObjectType.Group:
                    {
                        // Groups get neither Join nor Unjoin, which leaves only Move and SendMail.
                        actions[ADAction.Move] = "Move";
                        actions[ADAction.SendMail] = "Send e-mail";
                        break;
                    }
            }
            return actions;
        }
    }
}
