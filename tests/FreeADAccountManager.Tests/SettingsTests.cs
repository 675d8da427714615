using System.Collections.Generic;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ConditionsCodeConvertsBothWays()
        {
            Assert.Equal(new List<string> { "StartsWith", "EndsWith", "NotContains" }, ObjTypeSearchSetting.GetStringModesFromInt(21));
            Assert.Equal(21, ObjTypeSearchSetting.GetCodeFromModes(new List<string> { "StartsWith", "EndsWith", "NotContains" }));
            Assert.Equal(0, ObjTypeSearchSetting.GetCodeFromModes(new List<string> { "" }));
        }

        [Fact]
        public void FilterQueryStringJoinsSeveralConditionsWithAndOrOr()
        {
            var setting = new ObjTypeSearchSetting { objType = ObjectType.User };
            setting.propertyWidSearchMode["displayname"] = (int)SearchMode.StartsWith;
            Assert.Equal("(&(objectCategory=User)(displayname=al*))", ObjectPickerUtil.GetFilterQueryString(setting, "al"));

            setting.propertyWidSearchMode["samaccountname"] = (int)(SearchMode.Contains | SearchMode.Equals);
            Assert.Equal("(&(objectCategory=User)(displayname=al*)(|(samaccountname=*al*)(samaccountname=al)))", ObjectPickerUtil.GetFilterQueryString(setting, "al"));
            setting.isNeedAnd = true;
            Assert.Equal("(&(objectCategory=User)(displayname=al*)(&(samaccountname=*al*)(samaccountname=al)))", ObjectPickerUtil.GetFilterQueryString(setting, "al"));
        }
    }
}
