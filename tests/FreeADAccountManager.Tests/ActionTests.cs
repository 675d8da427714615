/*
 * Runs each account action of ADActionUtil against the directory served on 127.0.0.1. It checks
 * both the per-object message the action reports and the attributes read back with Ldap.Values.
 * Every action goes through Act, which builds a dictionary keyed by distinguished name and lets
 * DoActions fill in one result string per key. Password and group changes stay in the directory
 * afterwards, while the move test puts its user back where it started. The mail tests need an SMTP
 * listener on port 2525 and write the shared CurrentSettings.MailServerSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class ActionTests
    {
        /// <summary>
        /// Each DN becomes a key with an empty message. Repeated DNs collapse into one entry, so an
        /// action runs once per distinct object.
        /// </summary>
        private static Dictionary<string, string> Selected(params string[] dns)
        {
            var data = new Dictionary<string, string>();
            foreach (string dn in dns) data[dn] = string.Empty;
            return data;
        }

        /// <summary>
        /// Returns the same dictionary DoActions was given, so callers read the outcome for a DN by
        /// indexing it with that DN. Actions always run as user objects under the domain root.
        /// </summary>
        private static Dictionary<string, string> Act(ADAction action, string arg, params string[] dns)
        {
            var data = Selected(dns);
            ADActionUtil.DoActions(action, data, arg, ObjectType.User, Ldap.Domain);
            return data;
        }

        [Fact]
        public void DisableThenEnableFlipsTheDisabledBitOnly()
        {
            string alice = Ldap.User("Alice Adams"), bob = Ldap.User("Bob Brown");
            // Alice goes from 512 to 514 and Bob from 66048 to 66050, so only 2 is added. Enable
            // takes exactly that 2 away again and leaves Bob's extra bit in place.
            Assert.All(Act(ADAction.Disable, null, alice, bob).Values, r => Assert.Equal("Disabled successfully", r));
            Assert.Equal("514", Ldap.Values(alice, "userAccountControl")[0]);
            Assert.Equal("66050", Ldap.Values(bob, "userAccountControl")[0]);
            Assert.All(Act(ADAction.Enable, null, alice, bob).Values, r => Assert.Equal("Enabled successfully", r));
            Assert.Equal("512", Ldap.Values(alice, "userAccountControl")[0]);
            Assert.Equal("66048", Ldap.Values(bob, "userAccountControl")[0]);
        }

        [Fact]
        public void UnlockClearsLockoutTime()
        {
            string dave = Ldap.User("Dave Davis");
            Assert.Equal("Unlocked successfully", Act(ADAction.Unlock, null, dave)[dave]);
            Assert.Equal("0", Ldap.Values(dave, "lockoutTime")[0]);
        }

        [Fact]
        public void ResetSetsThePasswordAndItsTime()
        {
            string erin = Ldap.User("Erin Evans");
            Assert.Equal("Password reseted successfully", Act(ADAction.Reset, "N3w!pass", erin)[erin]);
            Assert.Equal(new[] { "N3w!pass" }, Ldap.Values(erin, "userPassword"));
            Assert.NotEqual("0", Ldap.Values(erin, "pwdLastSet")[0]);
        }

        [Fact]
        public void JoinThenUnjoinChangesMembership()
        {
            string group = "CN=UD Mail," + Ldap.IT, carol = Ldap.User("Carol Clark"), frank = Ldap.User("Frank Fox");
            Assert.All(Act(ADAction.Join, group, carol, frank).Values, r => Assert.Equal("Joined successfully", r));
            Assert.Equal(new[] { carol, frank }, Ldap.Values(group, "member"), StringComparer.OrdinalIgnoreCase);
            Assert.Contains(group, Ldap.Values(carol, "memberOf"), StringComparer.OrdinalIgnoreCase);
            Assert.All(Act(ADAction.Unjoin, group, carol, frank).Values, r => Assert.Equal("Removed successfully", r));
            Assert.Empty(Ldap.Values(group, "member"));
            // A second Unjoin on a user who was already removed reports a message rather than
            // throwing.
            Assert.Equal("The user not belongs to the group", Act(ADAction.Unjoin, group, carol)[carol]);
        }

        [Fact]
        public void MoveRenamesUnderTheDestination()
        {
            string staff = "OU=Staff," + Ldap.Domain;
            var result = Act(ADAction.Move, staff, "CN=Grace Green," + Ldap.IT);
            Assert.Equal("Moved successfully", result["CN=Grace Green," + Ldap.IT]);
            Assert.Equal(new[] { "grace" }, Ldap.Values("CN=Grace Green," + staff, "sAMAccountName"));
            // Moving Grace back into OU=IT restores her original DN, so the test finds her under
            // the same DN when it runs again.
            Assert.Equal("Moved successfully", Act(ADAction.Move, Ldap.IT, "CN=Grace Green," + staff)["CN=Grace Green," + staff]);
        }

        [Fact]
        public void ScopePickerKeepsTheContainerPickedInTheTree()
        {
            using (var picker = new FormScopePicker())
            {
                // The handler runs once the modal dialog is visible. It selects the OU=Staff child
                // of the first root node and sets DialogResult, which closes the dialog and makes
                // ShowDialog return OK.
                picker.Shown += delegate
                {
                    var tree = Ldap.Find<TreeView>(picker, "tvScope");
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "OU=Staff");
                    picker.DialogResult = DialogResult.OK;
                };
                Assert.Equal(DialogResult.OK, picker.ShowDialog());
                // The tree node shows only the relative name, but SelectedScope holds the full DN
                // with the domain appended.
                Assert.Equal("OU=Staff," + Ldap.Domain, picker.SelectedScope);
            }
        }

        [Fact]
        public void SendMailsReachesUsersWithAnAddress()
        {
            // Overwrites the shared mail settings that SendMails reads; the host and port must
            // match the local SMTP listener.
            CurrentSettings.MailServerSettings = new MailServerConfiguration { HostName = "127.0.0.1", Port = 2525, LoginMailId = "admin@freead.local" };
            string alice = Ldap.User("Alice Adams"), frank = Ldap.User("Frank Fox");
            var data = Selected(alice, frank);
            ADActionUtil.SendMails(data, "Hello", "Body", Ldap.Domain);
            Assert.Equal("Mail sent successfully to alice@freead.local", data[alice]);
            // Frank has no mail address, so he gets a message instead of a send attempt, and
            // Alice's mail still goes out.
            Assert.Equal("The user's mail id not found", data[frank]);
        }

        [Fact]
        public void MailClientReportsSuccessAndFailure()
        {
            string error;
            new MailClient("127.0.0.1", 2525, "admin@freead.local", "", false).SendMail("admin@freead.local", "bob@freead.local", "Test", "Body", false, out error);
            Assert.Equal("Success", error);
            // Nothing listens on port 1, so the send fails. The out parameter then carries an
            // error text other than Success, and no exception is thrown.
            new MailClient("127.0.0.1", 1, "admin@freead.local", "", false).SendMail("admin@freead.local", "bob@freead.local", "Test", "Body", false, out error);
            Assert.NotEqual("Success", error);
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
