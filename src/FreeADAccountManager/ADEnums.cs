using System.ComponentModel;
using System.Windows.Forms;

namespace FreeADAccountManager
{        
     /// <summary>
     /// Values are set explicitly and run 0 to 9 without gaps, so a new action should take a new
     /// number rather than shift existing ones. Enable is 0, so default(ADAction) is Enable.
     /// </summary>
     public enum ADAction
     {
         /// <summary>
         /// Enable directory object
         /// Userr or Group or Computer or Contact
         /// </summary>
         Enable = 0,
         /// <summary>
         /// Disable directory object
         /// User or Group or Computer or Contact
         /// </summary>
         Disable = 1,
         /// <summary>
         /// Lock directory object
         /// Only User
         /// </summary>
         Lock = 2,
         /// <summary>
         /// Unlock directory object
         /// Only User
         /// </summary>
         Unlock = 3,
         /// <summary>
         /// Join directory user object to Active Directory group
         /// Only User and Group
         /// </summary>
         Join = 4,
         /// <summary>
         /// Remove directory user object from Active Directory group
         /// Only User and Group
         /// </summary>
         Unjoin = 5,
         /// <summary>
         /// Move directory object
         /// User or Group or Computer or Contact
         /// </summary>
         Move = 6,
         /// <summary>
         /// Reset user directory password attribute
         /// </summary>
         Reset = 7,
         /// <summary>
         /// Delete directory object
         /// User or Group or Computer or Contact or Container
         /// </summary>
         Delete = 8,
         
         /// <summary>
         /// Casting an int outside 0 to 9 to ADAction still succeeds and gives an unnamed value, so
         /// code switching on this enum needs a default branch.
         /// </summary>
         SendMail =9
       
     }
    
    
    /// <summary>
    /// Search mode specifies how the input string should be used in search to match
    /// </summary>
    public enum SearchMode
    {
        /// <summary>
        /// input string starts with 
        /// </summary>
        StartsWith = 1,
        /// <summary>
        /// the input string contained in the full string
        /// </summary>
        Contains=2,
        /// <summary>
        /// input string ends with
        /// </summary>
        EndsWith=4 ,
        /// <summary>
        /// full string is equals to input string 
        /// </summary>
        Equals=8 ,
        /// <summary>
        /// input string does not matchs
        /// </summary>
        NotContains = 16
    }
    
    
    /// <summary>
    /// this enum specifies how the report will be formatted on generation
    /// </summary>
    public enum AvailableFilters
    {
        
        /// <summary>
        /// Separator is 0, so default(AvailableFilters), and any field of this type left unset, is
        /// Separator rather than All. Values run 0 to 47 without gaps.
        /// </summary>
        Separator = 0,
        All=1,
        Enabled=2,
        Disabled=3,
        Locked=4,
        Unlocked=5,
        LockedOut=6,
        PasswordExpired=7,
        PasswordGonnaExpire=8,
        AccountExpired=9,
        AccountGonnaExpire=10,
        ByManager=11,
        ByMember=12,
        HaveMember=13,
        WithoutManager=14,
        WithoutMemberOf=15,
        WithoutMember=16,
        NotLoggedOnInXDays=17,
        LoggedOnInLastXDays=18,
        UsersByLogonCount=19,
        UsersByBadPasswordCount=20,
        UsersByBadPasswordDuration=21,
        CreatedInLastXDays=22,
        NotCreatedInLastXDays=23,
        ModifiedInLastXDays=24,
        NotModifiedInLastXDays=25,
        DeletedInDuration=26,
        DeletedFromContainerByDuration=27,
        PasswordNeverExpireUsers=28,
        PasswordToChangeNextTime=29,
        PasswordCannotChangeUsers=30,
        PasswordSetInLastXDays=31,
        PasswordNotSetInLastXDays=32,
        SecurityGroups=33,
        DistributionGroups=34,
        BuiltinGroups=35,
        DomainLocalGroups=36,
        DomainLocalSecurityGroups=37,
        DomainLocalDistributionGroups=38,
        GlobalSecurityGroups=39,
        GlobalDistributionGroups=40,
        UniversalSecurityGroups=41,
        UniversalDistributionGroups=42,
        EmptyContainers=43,
        ContainersBySize=44,
        ContainersProtected=45,
        ContainersNotProtected=46,
        ListBySpecificAttrWithSpecificValue=47
    }
    
    /// <summary>
    /// specifies with which theme you want to see the reports
    /// </summary>
    public enum HtmlTheme
    {
        /// <summary>
        /// Gray is 0, so a default or unset HtmlTheme is Gray.
        /// </summary>
        Gray=0,
        Red=1,
        Blue=2,
        Green=3
    }
    
    
    /// <summary>
    /// User is 0, so default(ObjectType) is User, and an unset value cannot be told apart from an
    /// explicit User.
    /// </summary>
    public enum ObjectType
    {
        User =0,
        Group=1,
        Computer=2,
        Contact=3,
        OrganizationalUnit=4
      
    }
}
