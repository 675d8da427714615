/*
 * Edits SMTP settings in a fixed-size dialog: host, sender address, password, port and an SSL
 * flag. Test and Save both require a non-empty host and sender. Test then sends a message from the
 * sender address to itself through MailClient and shows the reported error text. Save replaces
 * CurrentSettings.MailServerSettings and closes the dialog with OK. InitializeComponent, run by
 * the constructor, creates every control and wires both click handlers.
 */
namespace FreeADAccountManager
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Windows.Forms;

    public class FormMail : FormBase
    {
        private IContainer components;
        private TextBox tbMailServer;
        private Label label4;
        private Label lblMailResult;
        private Button btnCancelMail;
        private Label label5;
        private Button btnSaveMail;
        private NumericUpDown nudport;
        private Button btnTest;
        private TextBox tbMail;
        private Label label6;
        private CheckBox cbSSL;
        private TextBox tbPassword;
        private Label label7;
        private ErrorProvider errorProvider1;

        public FormMail()
        {
            this.InitializeComponent();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // Both checks run before isValid is read, so an empty host and an empty sender are
            // flagged in the same click.
            bool isValid = true;
            string error = string.Empty;
            if (string.IsNullOrEmpty(this.tbMailServer.Text))
            {
                isValid = false;
                this.errorProvider1.SetError(this.tbMailServer, ApplicationCommonResources.MSG_AMS_SMTPSERVER_INVALID);
            }
            if (string.IsNullOrEmpty(this.tbMail.Text))
            {
                isValid = false;
                this.errorProvider1.SetError(this.tbMail, ApplicationCommonResources.MSG_AMS_MAIL_ADDRESS_INVALID);
            }
            if (isValid)
            {
                // The port converts safely to int because InitializeComponent caps the spinner at
                // IPEndPoint.MaxPort.
                MailClient client = new MailClient(this.tbMailServer.Text, Convert.ToInt32(this.nudport.Value), this.tbMail.Text, this.tbPassword.Text, this.cbSSL.Checked);
                // The sender address is also the recipient, and whatever SendMail puts in error
                // replaces the result label's text.
                client.SendMail(this.tbMail.Text, this.tbMail.Text, ApplicationCommonResources.MSG_AMS_EMAIL_TEST_SUBJECT, ApplicationCommonResources.MSG_AMS_EMAIL_TEST_BODY, false, out error);
                this.lblMailResult.Text = error;
            }
        }

        private void btnSaveMail_Click(object sender, EventArgs e)
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(this.tbMailServer.Text))
            {
                this.errorProvider1.SetError(this.tbMailServer, ApplicationCommonResources.MSG_AMS_SMTPSERVER_INVALID);
                isValid = false;
            }
            if (string.IsNullOrEmpty(this.tbMail.Text))
            {
                this.errorProvider1.SetError(this.tbMail, ApplicationCommonResources.MSG_AMS_MAIL_ADDRESS_INVALID);
                isValid = false;
            }
            if (isValid)
            {
                // A fresh configuration object is created, so any property of
                // MailServerConfiguration not assigned below holds its default rather than the
                // earlier value.
                CurrentSettings.MailServerSettings = new MailServerConfiguration();
                CurrentSettings.MailServerSettings.HostName = this.tbMailServer.Text;
                CurrentSettings.MailServerSettings.LoginMailId = this.tbMail.Text;
                CurrentSettings.MailServerSettings.Port = Convert.ToInt32(this.nudport.Value);
                CurrentSettings.MailServerSettings.LoginPassword = this.tbPassword.Text;
                CurrentSettings.MailServerSettings.EnableSSL = this.cbSSL.Checked;
                MessageBox.Show(ApplicationCommonResources.MSG_AMS_EMAIL_RESET_SAVE, ApplicationCommonResources.MESSAGEBOX_AMS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Setting DialogResult closes the modal dialog with OK; the cancel button closes
                // it with Cancel through its own DialogResult.
                base.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // The container owns errorProvider1, so disposing it releases the provider as
                // well.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout defer initialization and layout until
        /// every control is configured and added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label4 = new Label();
            this.tbMailServer = new TextBox();
            this.label6 = new Label();
            this.tbMail = new TextBox();
            this.label5 = new Label();
            this.label7 = new Label();
            this.tbPassword = new TextBox();
            this.cbSSL = new CheckBox();
            this.nudport = new NumericUpDown();
            this.btnTest = new Button();
            this.lblMailResult = new Label();
            this.btnCancelMail = new Button();
            this.btnSaveMail = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)this.nudport).BeginInit();
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            base.SuspendLayout();
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 0x33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0x3f, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "SMTP Host";
            this.tbMailServer.Location = new System.Drawing.Point(0x7d, 0x30);
            this.tbMailServer.Name = "tbMailServer";
            this.tbMailServer.Size = new System.Drawing.Size(0x117, 20);
            this.tbMailServer.TabIndex = 14;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 0x80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0x40, 13);
            this.label6.TabIndex = 0x12;
            this.label6.Text = "SMTP Port";
            this.tbMail.Location = new System.Drawing.Point(0x7d, 0x4a);
            this.tbMail.Name = "tbMail";
            this.tbMail.Size = new System.Drawing.Size(0x117, 20);
            this.tbMail.TabIndex = 0x11;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 0x4d);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0x47, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Sender";
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 0x67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0x35, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Password";
            this.tbPassword.Location = new System.Drawing.Point(0x7d, 100);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(0x117, 20);
            this.tbPassword.TabIndex = 0x13;
            this.cbSSL.AutoSize = true;
            this.cbSSL.Location = new System.Drawing.Point(0x7d, 0x98);
            this.cbSSL.Name = "cbSSL";
            this.cbSSL.Size = new System.Drawing.Size(0x7c, 0x11);
            this.cbSSL.TabIndex = 0x15;
            this.cbSSL.Text = "Enable SSL";
            this.cbSSL.UseVisualStyleBackColor = true;
            this.nudport.Location = new System.Drawing.Point(0x7d, 0x7e);
            this.nudport.Maximum = IPEndPoint.MaxPort;
            this.nudport.Name = "nudport";
            this.nudport.Size = new System.Drawing.Size(0x117, 20);
            this.nudport.TabIndex = 0x10;
            this.btnTest.Location = new System.Drawing.Point(0x7d, 0xaf);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(0x75, 0x17);
            this.btnTest.TabIndex = 0x17;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new EventHandler(this.btnTest_Click);
            this.lblMailResult.AutoSize = true;
            this.lblMailResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblMailResult.Location = new System.Drawing.Point(12, 12);
            this.lblMailResult.Name = "lblMailResult";
            this.lblMailResult.Size = new System.Drawing.Size(0x41, 13);
            this.lblMailResult.TabIndex = 0x16;
            this.lblMailResult.Text = "メール送信結果";
            this.btnCancelMail.DialogResult = DialogResult.Cancel;
            this.btnCancelMail.Location = new System.Drawing.Point(0x149, 0xaf);
            this.btnCancelMail.Name = "btnCancelMail";
            this.btnCancelMail.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnCancelMail.TabIndex = 0x19;
            this.btnCancelMail.Text = "キャンセル";
            this.btnCancelMail.UseVisualStyleBackColor = true;
            this.btnSaveMail.Location = new System.Drawing.Point(0xf8, 0xaf);
            this.btnSaveMail.Name = "btnSaveMail";
            this.btnSaveMail.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnSaveMail.TabIndex = 0x18;
            this.btnSaveMail.Text = "保 存";
            this.btnSaveMail.UseVisualStyleBackColor = true;
            this.btnSaveMail.Click += new EventHandler(this.btnSaveMail_Click);
            this.errorProvider1.ContainerControl = this;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x1a3, 0xd4);
            base.Controls.Add(this.tbMailServer);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.lblMailResult);
            base.Controls.Add(this.btnCancelMail);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.btnSaveMail);
            base.Controls.Add(this.nudport);
            base.Controls.Add(this.btnTest);
            base.Controls.Add(this.tbMail);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.cbSSL);
            base.Controls.Add(this.tbPassword);
            base.Controls.Add(this.label7);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormMail";
            this.Text = "メール設定";
            ((ISupportInitialize)this.nudport).EndInit();
            ((ISupportInitialize)this.errorProvider1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
