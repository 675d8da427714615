using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace FreeADAccountManager
{
    /// <summary>
    /// This class holds the methods that will trigger actions from context menu
    /// </summary>
    public class ADActionUtil
    {
        /// <summary>
        /// This will triger actions for entire context menu
        /// </summary>
        /// <param name="actionType">Action type</param>
        /// <param name="data">Input Data</param>
        /// <param name="arg">Optional argument</param>
        /// <param name="objType">Object type</param>
        /// <param name="managedScope">Domain where all changes to be happen</param>
        public static void DoActions(ADAction actionType, Dictionary<string, string> data, string arg, ObjectType objType, string managedScope)
        {
            // Chooses the helper for the action. Delete and Lock have empty branches, so for them
            // the dictionary comes back with its input values unchanged. The meaning of arg
            // depends on the action: it is a group DN for Join and Unjoin, a destination container
            // DN for Move, and the new password for Reset.
            switch (actionType)
            {
                // Join and Unjoin share one helper, and the boolean chooses whether the key is
                // added to or removed from the group's member attribute.
                case ADAction.Join: { JoinGroup(data, arg, managedScope, true); } break;
                case ADAction.Unjoin: { JoinGroup(data, arg, managedScope, false); } break;
                case ADAction.Enable: { EnableDisable(data, managedScope, true); } break;
                case ADAction.Disable: { EnableDisable(data, managedScope, false); } break;
                case ADAction.Move: { Move(data, arg, managedScope); } break;
                case ADAction.Delete: { } break;
                case ADAction.Reset: { ResetPassword(data, managedScope, arg); } break;
                case ADAction.Unlock: { Unlock(data, managedScope); } break;
                case ADAction.Lock: { } break;
            }
        }

        /// <summary>
        /// This method will join/unjoin given users to groups(single or many)
        /// </summary>
        /// <param name="data">Input Data(ID List)</param>
        /// <param name="groupDn">Groups to Join</param>
        /// <param name="join">Join or Unjoin</param>
        private static void JoinGroup(Dictionary<string, string> data, object groupDn, object managedScope, bool join)
        {
            // managedScope and groupDn are placed into LDAP paths as they are, so each must
            // already be a distinguished name or a server-qualified path.
            string searchContainer = string.Format("LDAP://{0}", managedScope);
            string name = string.Format("LDAP://{0}", groupDn);
            using (DirectoryEntry scopeEntry = new DirectoryEntry(searchContainer))
            {
                // One group entry is bound once and reused for every key. Each CommitChanges
                // therefore writes only that single member change before the next key is handled.
                DirectoryEntry target = new DirectoryEntry(name);
                // The loop indexes with ElementAt instead of using foreach, so no enumerator is
                // held open while the current key's value is reassigned at the end of each pass.
                for (int i = 0; i < data.Count; i++)
                {
                    string result = string.Empty;
                    try
                    {
                        if (join)
                        {
                            // A group with no members has no "member" attribute in the property
                            // cache. In that case the first member is set through Value, and later
                            // members are appended with Add.
                            if (!target.Properties.Contains("member"))
                            {
                                target.Properties["member"].Value = data.ElementAt(i).Key;
                            }
                            else
                            {
                                target.Properties["member"].Add(data.ElementAt(i).Key);
                            }
                            target.CommitChanges();
                            result = "Joined successfully";
                        }
                        else
                        {
                            if (target.Properties.Contains("member"))
                            {
                                // Membership is checked against the member values in the group's
                                // cache. A key that is not listed gets a message and causes no
                                // write to the directory.
                                if (target.Properties["member"].Contains(data.ElementAt(i).Key))
                                {
                                    target.Properties["member"].Remove(data.ElementAt(i).Key);
                                    target.CommitChanges();
                                    result = "Removed successfully";
                                }
                                else
                                {
                                    result = "The user not belongs to the group";
                                }
                            }
                            else
                            {
                                result = "The user not belongs to the group";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                    }
                    // The value is replaced under the same key, so Count stays the same and the
                    // index loop still visits every entry exactly once.
                    data[data.ElementAt(i).Key] = result;
                }
                target.Close();
            }
        }

        /// <summary>
        /// This method will move the given users to a new container(OU/CN)
        /// </summary>
        /// <param name="data">Input Data(ID List)</param>
        /// <param name="destDn">Destination OU/CN</param>
        private static void Move(Dictionary<string, string> data, object destDn, object managedScope)
        {
            string searchContainer = string.Format("LDAP://{0}", managedScope);
            string name = string.Format("LDAP://{0}", destDn);
            using (DirectoryEntry scopeEntry = new DirectoryEntry(searchContainer))
            {
                // The destination container is bound once and passed to MoveTo for each user.
                // After a successful move, the user keeps its name but gets a new parent.
                DirectoryEntry destOU = new DirectoryEntry(name);
                for (int i = 0; i < data.Count; i++)
                {
                    string aduser = string.Format("LDAP://{0}", data.ElementAt(i).Key);
                    // Each key is bound as its own entry. If the DN is wrong, the error appears
                    // when MoveTo first touches the directory, and the catch records it as that
                    // key's result.
                    DirectoryEntry user = new DirectoryEntry(aduser);
                    string result = string.Empty;
                    try
                    {
                        user.MoveTo(destOU);
                        result = "Moved successfully";
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                    }
                    data[data.ElementAt(i).Key] = result;
                    user.Close();
                }
                destOU.Close();
            }
        }

        /// <summary>
        /// This method will send mail to given users(support only for User Object Type)
        /// </summary>
        /// <param name="data">Input Data(ID List)</param>
        /// <param name="subject">Subject</param>
        /// <param name="content">Content</param>
        public static void SendMails(Dictionary<string, string> data, string subject, string content, string managedScope)
        {
            string searchContainer = string.Format("LDAP://{0}", managedScope);
            using (DirectoryEntry scopeEntry = new DirectoryEntry(searchContainer))
            {
                // The mail client is built once from the current mail server settings and reused
                // for every recipient. The login mail id also serves as the sender address.
                MailClient mailClient = new MailClient(CurrentSettings.MailServerSettings.HostName, CurrentSettings.MailServerSettings.Port, CurrentSettings.MailServerSettings.LoginMailId, CurrentSettings.MailServerSettings.LoginPassword, CurrentSettings.MailServerSettings.EnableSSL);
                for (int i = 0; i < data.Count; i++)
                {
                    string aduser = string.Format("LDAP://{0}", data.ElementAt(i).Key);
                    DirectoryEntry user = new DirectoryEntry(aduser);
                    string result = string.Empty;
                    try
                    {
                        // Only objects that have a "mail" attribute are sent a message. If the
                        // attribute holds several values, only the first one is used.
                        if (user.Properties.Contains("mail"))
                        {
                            string mailId = user.Properties["mail"][0].ToString();
                            // SendMail reports its outcome through the out parameter. The literal
                            // "Success" is replaced with a message naming the address. Any other
                            // text it returns is kept as that key's result.
                            mailClient.SendMail(CurrentSettings.MailServerSettings.LoginMailId, mailId, subject, content, false, out result);
                            if (string.Equals("Success", result))
                            {
                                result = string.Format("Mail sent successfully to {0}", mailId);
                            }
                        }
                        else
                        {
                            result = "The user's mail id not found";
                        }
                        user.Close();
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                        user.Close();
                    }
                    data[data.ElementAt(i).Key] = result;
                }
            }
        }

        /// <summary>
        /// This method will reset the password to given users
        /// </summary>
        /// <param name="data">Input Data(ID List)</param>
        /// <param name="password">Password</param>
        private static void ResetPassword(Dictionary<string, string> data, object managedScope, object password)
        {
            string searchContainer = string.Format("LDAP://{0}", managedScope);
            using (DirectoryEntry scopeEntry = new DirectoryEntry(searchContainer))
            {
                for (int i = 0; i < data.Count; i++)
                {
                    string aduser = string.Format("LDAP://{0}", data.ElementAt(i).Key);
                    DirectoryEntry user = new DirectoryEntry(aduser);
                    string result = string.Empty;
                    try
                    {
                        // SetPassword is invoked through ADSI on the bound user with the given
                        // password as its only argument. If the directory rejects the password,
                        // for example under a password policy, the exception message becomes that
                        // key's result.
                        user.Invoke("SetPassword", new object[] { password });
                        user.CommitChanges();
                        user.Close();
                        result = "Password reseted successfully";
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                        user.Close();
                    }
                    data[data.ElementAt(i).Key] = result;
                }
            }
        }

        /// <summary>
        /// This method will unlock the given users
        /// </summary>
        /// <param name="data">Input Data(ID List)</param>
        private static void Unlock(Dictionary<string, string> data, object managedScope)
        {
            // Unlock runs the same per-key bind, write, commit and record steps as the other
            // helpers.
            string searchContainer = string.Format("LDAP://{0}", managedScope);
            using (DirectoryEntry scopeEntry = new DirectoryEntry(searchContainer))
            {
                for (int i = 0; i < data.Count; i++)
                {
                    string aduser = string.Format("LDAP://{0}", data.ElementAt(i).Key);
                    DirectoryEntry user = new DirectoryEntry(aduser);
                    string result = string.Empty;
                    try
                    {
                        // Writing 0 to lockoutTime clears an account lockout in Active Directory.
                        // Accounts that are not locked out are written the same way and still
                        // report success.
                        user.Properties["lockoutTime"].Value = 0;
                        user.CommitChanges();
                        user.Close();
                        result = "Unlocked successfully";
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                        user.Close();
                    }
                    data[data.ElementAt(i).Key] = result;
                }
            }
        }

        /// <summary>
        /// This method will enable/disable the given users 
        /// </summary>
        /// <param name="data">Input Data(ID List)</param>
        /// <param name="enable">Enable/Disable</param>
        private static void EnableDisable(Dictionary<string, string> data, object managedScope, bool enable)
        {
            string searchContainer = string.Format("LDAP://{0}", managedScope);
            using (DirectoryEntry scopeEntry = new DirectoryEntry(searchContainer))
            {
                for (int i = 0; i < data.Count; i++)
                {
                    string aduser = string.Format("LDAP://{0}", data.ElementAt(i).Key);
                    DirectoryEntry user = new DirectoryEntry(aduser);
                    string result = string.Empty;
                    try
                    {
                        // The cast fails with an exception when userAccountControl is missing, for
                        // example on a bound object that is not an account. The catch records that
                        // failure for the key.
                        int userAccountControl = (int)user.Properties["userAccountControl"].Value;
                        if (enable)
                        {
                            // Bit 0x2 of userAccountControl is the account-disabled flag, and the
                            // other bits are kept. For example, 514 & ~0x2 gives 512, an enabled
                            // normal account. Running this on an account that is already enabled
                            // leaves 512 unchanged.
                            user.Properties["userAccountControl"].Value = userAccountControl & ~0x2;
                            result = "Enabled successfully";
                        }
                        else
                        {
                            // Setting bit 0x2 disables the account. For example, 512 | 0x2 gives
                            // 514. The success message is assigned before CommitChanges, and if
                            // the commit throws, the catch replaces that message with the error.
                            user.Properties["userAccountControl"].Value = userAccountControl | 0x2;
                            result = "Disabled successfully";
                        }
                        user.CommitChanges();
                        user.Close();
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                        user.Close();
                    }
                    // Every key ends with a message, even when binding, reading or committing
                    // fails. The caller can therefore show one row per input object.
                    data[data.ElementAt(i).Key] = result;
                }
            }
        }
    }
}
