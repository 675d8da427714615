/*
 * A fixed dialog without a control box that shows one label filling the form. SetProgressText
 * replaces the label's text, which starts as "Working...".
 */
using System.Drawing;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    /// <summary>
    /// Shows the progress text of a running report.
    /// </summary>
    public class FormProgress : FormBase
    {
        private Label lblProgress;

        public FormProgress()
        {
            InitializeComponent();
        }

        public void SetProgressText(string progressText)
        {
            this.lblProgress.Text = progressText;
        }

        private void InitializeComponent()
        {
            this.lblProgress = new Label();
            this.SuspendLayout();
            this.lblProgress.Dock = DockStyle.Fill;
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Padding = new Padding(12);
            this.lblProgress.Text = "Working...";
            this.ClientSize = new Size(420, 90);
            this.ControlBox = false;
            this.Controls.Add(this.lblProgress);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.ResumeLayout(false);
        }
    }
}
