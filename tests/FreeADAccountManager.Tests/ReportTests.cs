/*
 * Runs ADReportUtil reports against the seeded directory and checks which objects each filter
 * returns, comparing sorted common names from Ldap.Names. The later tests drive the argument forms
 * as a user would, setting controls by name and passing form.ReportArg to the report. This checks
 * that each form builds an argument its filter accepts. Some tests first change shared state:
 * attributes of Erin and Dave, and the column list in CurrentSettings, which is removed again
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using ADAccountManager;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class ReportTests
    {
        [Fact]
        public void PlainFiltersFindTheSeededObjectsAndLeaveDeletedOnesOut()
        {
            var records = new List<List<string>>();
            // The last callback is called once per result row, so its count must match the seven
            // live users; deleted users do not appear in an All report.
            var all = ADReportUtil.ExecuteReport(ObjectType.User, AvailableFilters.All, Ldap.Domain, s => { }, r => records.Add(r));
            Assert.Equal(new[] { "Alice Adams", "Bob Brown", "Carol Clark", "Dave Davis", "Erin Evans", "Frank Fox", "Grace Green" }, Ldap.Names(all));
            Assert.Equal(7, records.Count);
            // The first four columns come in this fixed order.
            Assert.Equal(new[] { "displayname", "objectclass", "samaccountname", "distinguishedname" }, new[] { all.Columns[0].ColumnName, all.Columns[1].ColumnName, all.Columns[2].ColumnName, all.Columns[3].ColumnName });
            Assert.Equal(new[] { "Carol Clark" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.Disabled)));
            // The same Disabled filter works on computers, where WS02 is the only match.
            Assert.Equal(new[] { "WS02" }, Ldap.Names(Ldap.Report(ObjectType.Computer, AvailableFilters.Disabled)));
            var enabled = Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.Enabled));
            Assert.Contains("Alice Adams", enabled);
            Assert.DoesNotContain("Carol Clark", enabled);
        }

        [Fact]
        public void PasswordAndAccountFiltersFindOnlyUsersInThatState()
        {
            // A pwdLastSet of 0 gives Erin a password she must change. A lockoutTime of now locks
            // Dave, and that must not make him show up as expired.
            Ldap.Set(Ldap.User("Erin Evans"), "pwdLastSet", "0");
            Ldap.Set(Ldap.User("Dave Davis"), "lockoutTime", DateTime.Now.ToFileTime().ToString());
            Assert.Equal(new[] { "Erin Evans" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.PasswordToChangeNextTime)));
            Assert.Empty(Ldap.Report(ObjectType.User, AvailableFilters.AccountExpired).Rows);
        }

        [Fact]
        public void TimeColumnsShowTheirDates()
        {
            // This column list is shared settings state, so the added column is taken out in
            // finally; otherwise later reports would carry it too.
            var columns = CurrentSettings.SearchConfig.searchPars[ObjectType.User].propColList;
            columns["whencreated"] = "Created";
            try
            {
                // The argument for CreatedInLastXDays is a from/to pair of dates. Grace is the
                // only user created in the last five days, so row 0 is hers.
                var grace = Ldap.Report(ObjectType.User, AvailableFilters.CreatedInLastXDays, new object[] { DateTime.Now.AddDays(-5), DateTime.Now }).Rows[0];
                // The date column comes back as a string, parsed here with the invariant culture.
                Assert.InRange(DateTime.Parse((string)grace["whencreated"], CultureInfo.InvariantCulture), DateTime.Now.AddDays(-5), DateTime.Now);
            }
            finally
            {
                columns.Remove("whencreated");
            }
        }

        [Fact]
        public void BitwiseGroupTypeFilterFindsGlobalSecurityGroups()
        {
            // Only these three groups match the bitwise global-security filter, while the wider
            // SecurityGroups filter also returns DL Files.
            Assert.Equal(new[] { "Empty Group", "GG Sales", "Managed Group" }, Ldap.Names(Ldap.Report(ObjectType.Group, AvailableFilters.GlobalSecurityGroups)));
            Assert.Contains("DL Files", Ldap.Names(Ldap.Report(ObjectType.Group, AvailableFilters.SecurityGroups)));
        }

        [Fact]
        public void DeletedObjectsAreFoundOnlyWithTombstone()
        {
            // Entries with DEL in their names appear only through this filter, which searches
            // tombstoned objects.
            Assert.Equal(new[] { "Old IT User DEL", "Old User DEL" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.DeletedInDuration)));
        }

        [Fact]
        public void DaysArgumentFindsPasswordsAboutToExpire()
        {
            using (var form = new FormArgForAction(AvailableFilters.PasswordGonnaExpire, ObjectType.User))
            {
                // With 10 days, only Alice's password falls inside the expiry window.
                Ldap.Find<NumericUpDown>(form, "nudDays").Value = 10;
                Assert.Equal(new[] { "Alice Adams" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.PasswordGonnaExpire, form.ReportArg)));
            }
        }

        [Fact]
        public void DurationArgumentFindsCreatedAndNotCreatedInLastXDays()
        {
            using (var form = new FormArgDuration("Users, created in last X days"))
            {
                Ldap.Find<NumericUpDown>(form, "nudDays").Value = 5;
                // The same 5-day ReportArg serves both filters: Grace is the only user created in
                // that window, and the other six make up the complement.
                Assert.Equal(new[] { "Grace Green" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.CreatedInLastXDays, form.ReportArg)));
                var notCreated = Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.NotCreatedInLastXDays, form.ReportArg));
                Assert.Equal(6, notCreated.Count);
                Assert.DoesNotContain("Grace Green", notCreated);
            }
        }

        [Fact]
        public void FinderArgumentFindsMembersOfTheGroupFound()
        {
            using (var form = new FormArgForAction(AvailableFilters.ByMember, ObjectType.User))
            {
                form.Show();
                Ldap.Find<TextBox>(form, "tbKeyword").Text = "GG";
                // Keyword GG matches only GG Sales. Selecting its row makes ReportArg that group's
                // DN, and the report then lists the group's two members.
                Ldap.Find<Button>(form, "btnFind").PerformClick();
                var found = Ldap.Find<DataGridView>(form, "dgvFound");
                Assert.Equal(1, found.Rows.Count);
                found.Rows[0].Selected = true;
                Assert.Equal("CN=GG Sales," + Ldap.IT, form.ReportArg);
                Assert.Equal(new[] { "Alice Adams", "Bob Brown" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.ByMember, form.ReportArg)));
            }
        }

        [Fact]
        public void SpecificAttributeArgumentFindsMatchingValues()
        {
            using (var form = new FormArgSpecific("Users by specific attribute with specific value", ObjectType.User))
            {
                Ldap.Find<TextBox>(form, "tbAttribute").Text = "samaccountname";
                var conditions = Ldap.Find<CheckedListBox>(form, "clbConditions");
                // The condition is picked by its text in the list; StartsWith "ca" on
                // samaccountname matches only Carol.
                conditions.SetItemChecked(conditions.Items.IndexOf("StartsWith"), true);
                Ldap.Find<TextBox>(form, "tbValue").Text = "ca";
                Assert.Equal(new[] { "Carol Clark" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.ListBySpecificAttrWithSpecificValue, form.ReportArg)));
            }
        }

        [Fact]
        public void DeletedObjectsArgumentFiltersByContainerAndRefusesAnEmptyList()
        {
            using (var form = new FormArgDeletedObjs())
            {
                form.Show();
                Ldap.Find<RadioButton>(form, "rbDeleteContainers").Checked = true;
                // With container mode chosen but no container added, OK puts an error on the list
                // and leaves the dialog without an OK result. The error sits in the private
                // ErrorProvider field ep, read here by reflection.
                Ldap.Find<Button>(form, "btnOK").PerformClick();
                var ep = (ErrorProvider)typeof(FormArgDeletedObjs).GetField("ep", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal("Please add at least one container.", ep.GetError(Ldap.Find<ListBox>(form, "lbContainers")));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Ldap.Find<RadioButton>(form, "rbTimeDays").Checked = true;
                // Choosing the days mode enables the days box.
                Assert.True(Ldap.Find<NumericUpDown>(form, "nudDays").Enabled);
                Ldap.Find<NumericUpDown>(form, "nudDays").Value = 3;

                Ldap.Find<TextBox>(form, "tbCustom").Text = Ldap.Sales;
                // Adding OU=Sales as a custom container lets OK succeed. The report then returns
                // only the deleted user from Sales and leaves Old IT User DEL out.
                Ldap.Find<Button>(form, "btnAddCustom").PerformClick();
                Ldap.Find<Button>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(new[] { "Old User DEL" }, Ldap.Names(Ldap.Report(ObjectType.User, AvailableFilters.DeletedFromContainerByDuration, form.ReportArg)));
            }
        }
    }
}
