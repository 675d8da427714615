/*
 * A dialog that edits one attribute entry in one of two modes. In query mode it edits a set of
 * search conditions, chosen from the SearchMode names and packed into an int code. Otherwise it
 * edits a display name. LoadSettings fills the controls for editing, the properties read them
 * back, and OK closes the dialog only when the trimmed attribute name is not empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    /// <summary>
    /// Asks for an attribute and either its search conditions (query attributes)
    /// or its display name (display attributes).
    /// </summary>
    public class FormSearchAttribute : FormBase
    {
        private Label lblAttribute;
        private TextBox tbAttribute;
        private Label lblSecond;
        private CheckedListBox clbConditions;
        private TextBox tbDisplayName;
        protected Button btnOK;
        protected Button btnCancel;
        protected ErrorProvider ep;

        public FormSearchAttribute(bool isQuery)
        {
            InitializeComponent(isQuery);
        }

        public string LdapAttribute
        {
            get { return tbAttribute.Text.Trim(); }
        }

        public int ConditionsCode
        {
            // The code is built from the checked names. With none checked, it is whatever
            // GetCodeFromModes returns for an empty list.
            get { return ObjTypeSearchSetting.GetCodeFromModes(clbConditions.CheckedItems.Cast<string>().ToList()); }
        }

        public string AttrDisplayName
        {
            get { return tbDisplayName.Text; }
        }

        public void LoadSettings(string attribute, int conditionsCode)
        {
            tbAttribute.Text = attribute;
            List<string> modes = ObjTypeSearchSetting.GetStringModesFromInt(conditionsCode);
            for (int i = 0; i < clbConditions.Items.Count; i++)
            {
                // Every box is set from the decoded list, so conditions missing from the code are
                // unchecked rather than left as they were.
                clbConditions.SetItemChecked(i, modes.Contains((string)clbConditions.Items[i]));
            }
        }

        public void LoadSettings(string attribute, string displayName)
        {
            tbAttribute.Text = attribute;
            tbDisplayName.Text = displayName;
        }

        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(LdapAttribute))
            {
                ep.SetError(tbAttribute, "Enter the attribute's LDAP name.");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent(bool isQuery)
        {
            this.lblAttribute = new Label();
            this.tbAttribute = new TextBox();
            this.lblSecond = new Label();
            this.clbConditions = new CheckedListBox();
            this.tbDisplayName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.ep = new ErrorProvider();
            this.SuspendLayout();
            this.lblAttribute.AutoSize = true;
            this.lblAttribute.Location = new Point(12, 15);
            this.lblAttribute.Text = "Attribute";
            this.tbAttribute.Location = new Point(110, 12);
            this.tbAttribute.Name = "tbAttribute";
            this.tbAttribute.Size = new Size(200, 20);
            this.lblSecond.AutoSize = true;
            this.lblSecond.Location = new Point(12, 43);
            this.lblSecond.Text = isQuery ? "Conditions" : "Display name";
            this.clbConditions.CheckOnClick = true;
            this.clbConditions.Items.AddRange(Enum.GetNames(typeof(SearchMode)));
            this.clbConditions.Location = new Point(110, 40);
            this.clbConditions.Name = "clbConditions";
            this.clbConditions.Size = new Size(200, 84);
            this.clbConditions.Visible = isQuery;
            this.tbDisplayName.Location = new Point(110, 40);
            this.tbDisplayName.Name = "tbDisplayName";
            this.tbDisplayName.Size = new Size(200, 20);
            this.tbDisplayName.Visible = !isQuery;
            this.btnOK.Location = new Point(154, 135);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(235, 135);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.ep.ContainerControl = this;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(330, 170);
            this.Controls.AddRange(new Control[] { this.lblAttribute, this.tbAttribute, this.lblSecond, this.clbConditions, this.tbDisplayName, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSearchAttribute";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = isQuery ? "Query attribute" : "Display attribute";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
