/*
 * MailServerConfiguration holds the SMTP settings. MailClient builds one SmtpClient from such
 * values in its constructor and reuses it for each SendMail. SendMail reports the outcome through
 * its out string instead of throwing. ApplicationCommonResources keeps the fixed message texts
 * used around mail settings.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace FreeADAccountManager
{
    /// <summary>
    /// The SMTP server the mails are sent through.
    /// </summary>
    public class MailServerConfiguration
    {
        public string HostName;
        public int Port;
        public string LoginMailId;
        public string LoginPassword;
        public bool EnableSSL;
    }

    /// <summary>
    /// Sends mails through an SMTP server.
    /// </summary>
    public class MailClient
    {
        private readonly SmtpClient smtpClient;

        public MailClient(string hostName, int port, string loginMailId, string loginPassword, bool enableSsl)
        {
            smtpClient = new SmtpClient(hostName, port);
            smtpClient.EnableSsl = enableSsl;
            // With a null or empty password, no credentials are set and loginMailId is ignored.
            if (!string.IsNullOrEmpty(loginPassword))
            {
                smtpClient.Credentials = new NetworkCredential(loginMailId, loginPassword);
            }
        }

        /// <summary>
        /// Sends a mail; error is "Success" when it was sent, else the failure's message.
        /// </summary>
        public void SendMail(string from, string to, string subject, string body, bool isHtml, out string error)
        {
            try
            {
                // The message is disposed whether Send succeeds or throws.
                using (MailMessage message = new MailMessage(from, to, subject, body))
                {
                    message.IsBodyHtml = isHtml;
                    smtpClient.Send(message);
                }
                error = "Success";
            }
            catch (Exception ex)
            {
                // Any exception is caught here, from building the message as well as from sending
                // it; only its message text is passed back.
                error = ex.Message;
            }
        }
    }

    public static class ApplicationCommonResources
    {
        public const string MESSAGEBOX_AMS_TITLE = "Free AD Account Manager";
        public const string MSG_AMS_SMTPSERVER_INVALID = "Enter the SMTP host.";
        public const string MSG_AMS_MAIL_ADDRESS_INVALID = "Enter the sender's mail address.";
        public const string MSG_AMS_EMAIL_TEST_SUBJECT = "Free AD Account Manager test mail";
        public const string MSG_AMS_EMAIL_TEST_BODY = "This mail tests the SMTP settings of Free AD Account Manager.";
        public const string MSG_AMS_EMAIL_RESET_SAVE = "The SMTP settings are saved.";
    }
}
