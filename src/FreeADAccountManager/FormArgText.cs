/*
 * A dialog with two layouts. Mail mode shows a subject box and a multiline content box. Otherwise
 * it shows a single masked box labelled for a new password. Callers read Subject and Content after
 * it closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    /// <summary>
    /// Asks for the text of an action: a new password, or the subject and content of a mail.
    /// </summary>
    public class FormArgText : FormBase
    {
        private Label lblSubject;
        private TextBox tbSubject;
        private Label lblContent;
        private TextBox tbContent;
        private Button btnOK;
        private Button btnCancel;

        public FormArgText(string title, bool isMail)
        {
            InitializeComponent(title, isMail);
        }

        public string Subject
        {
            get { return tbSubject.Text; }
        }

        public string Content
        {
            get { return tbContent.Text; }
        }

        private void InitializeComponent(string title, bool isMail)
        {
            this.lblSubject = new Label();
            this.tbSubject = new TextBox();
            this.lblContent = new Label();
            this.tbContent = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new Point(12, 15);
            this.lblSubject.Text = "Subject";
            this.lblSubject.Visible = isMail;
            this.tbSubject.Location = new Point(100, 12);
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.Size = new Size(290, 20);
            this.tbSubject.Visible = isMail;
            this.lblContent.AutoSize = true;
            this.lblContent.Location = new Point(12, isMail ? 43 : 15);
            this.lblContent.Text = isMail ? "Content" : "New password";
            this.tbContent.Location = new Point(100, isMail ? 40 : 12);
            this.tbContent.Multiline = isMail;
            this.tbContent.Name = "tbContent";
            this.tbContent.Size = new Size(290, isMail ? 120 : 20);
            this.tbContent.UseSystemPasswordChar = !isMail;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(234, isMail ? 170 : 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(315, isMail ? 170 : 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = isMail ? null : this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(404, isMail ? 205 : 80);
            this.Controls.AddRange(new Control[] { this.lblSubject, this.tbSubject, this.lblContent, this.tbContent, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormArgText";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
