/*
 * Checks how object-search settings turn into codes and LDAP filters, and that the settings
 * control and the attribute dialog keep and check what the user enters. ObjTypeSearchSetting
 * stores each property's search modes as one combined integer. GetFilterQueryString expands that
 * integer into one clause per mode.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ConditionsCodeConvertsBothWays()
        {
            // 21 stands for exactly these three modes and converts back to the same list. A list
            // holding only an empty string gives 0.
            Assert.Equal(new List<string> { "StartsWith", "EndsWith", "NotContains" }, ObjTypeSearchSetting.GetStringModesFromInt(21));
            Assert.Equal(21, ObjTypeSearchSetting.GetCodeFromModes(new List<string> { "StartsWith", "EndsWith", "NotContains" }));
            Assert.Equal(0, ObjTypeSearchSetting.GetCodeFromModes(new List<string> { "" }));
        }

        [Fact]
        public void FilterQueryStringJoinsSeveralConditionsWithAndOrOr()
        {
            var setting = new ObjTypeSearchSetting { objType = ObjectType.User };
            setting.propertyWithSearchMode["displayname"] = (int)SearchMode.StartsWith;
            Assert.Equal("(&(objectCategory=User)(displayname=al*))", ObjectPickerUtil.GetFilterQueryString(setting, "al"));

            // Two modes on one property become a group of clauses, joined with | by default and
            // with & once isNeedAnd is set. Different properties are joined under the outer & in
            // both cases.
            setting.propertyWithSearchMode["samaccountname"] = (int)(SearchMode.Contains | SearchMode.Equals);
            Assert.Equal("(&(objectCategory=User)(displayname=al*)(|(samaccountname=*al*)(samaccountname=al)))", ObjectPickerUtil.GetFilterQueryString(setting, "al"));
            setting.isNeedAnd = true;
            Assert.Equal("(&(objectCategory=User)(displayname=al*)(&(samaccountname=*al*)(samaccountname=al)))", ObjectPickerUtil.GetFilterQueryString(setting, "al"));
        }
    
        [Fact]
        public void TickingSatisfyAllConditionsIsKeptInTheSettings()
        {
            var setting = new ObjTypeSearchSetting { objType = ObjectType.User };
            var other = new ObjTypeSearchSetting { objType = ObjectType.Group };
            using (var control = new UCSearchSettings())
            {
                control.LoadSettings(setting);
                ((CheckBox)control.Controls.Find("cbSatisfyConditions", true)[0]).Checked = true;
                // Loading another setting leaves the tick on the first setting object and does not
                // carry it over to the second.
                control.LoadSettings(other);
            }
            Assert.True(setting.isNeedAnd);
            Assert.False(other.isNeedAnd);
        }

        [Fact]
        public void SearchAttributeDialogRefusesAnEmptyAttribute()
        {
            using (var form = new FormSearchAttribute(true))
            {
                form.Show();
                // With the attribute box empty, OK does not set an OK result; after mail is typed,
                // it does.
                Ldap.Find<Button>(form, "btnOK").PerformClick();
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Ldap.Find<TextBox>(form, "tbAttribute").Text = "mail";
                Ldap.Find<Button>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
