/*
 * A dialog that returns either a number of days or the distinguished name of a found object
 * through ReportArg. The public constructor looks up the filter's description and picks days mode
 * for the two expiry filters and keyword mode for every other filter. In keyword mode, Find
 * searches the domain and fills the grid, and OK closes the dialog only once a row is selected.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    /// <summary>
    /// Asks for the argument of a report or an action: a number of days,
    /// or an object found by keyword (a user for ByManager and HaveMember, a group for ByMember).
    /// </summary>
    public class FormArgForAction : FormBase
    {
        private Label lblDesc;
        protected NumericUpDown nudDays;
        private TextBox tbKeyword;
        private Button btnFind;
        private DataGridView dgvFound;
        private Button btnOK;
        private Button btnCancel;
        private ErrorProvider ep;
        private readonly bool isDays;
        private readonly ObjectType findType;

        public FormArgForAction(AvailableFilters filterType, ObjectType objType)
            : this(CurrentSettings.GetFilterByCategory(objType)[filterType],
                   filterType == AvailableFilters.PasswordGonnaExpire || filterType == AvailableFilters.AccountGonnaExpire)
        {
            // findType is set after the chained constructor has built the controls. ByMember looks
            // up groups, and any other filter looks up users.
            findType = filterType == AvailableFilters.ByMember ? ObjectType.Group : ObjectType.User;
        }

        protected FormArgForAction(string desc, bool isDays)
        {
            this.isDays = isDays;
            InitializeComponent(desc);
        }

        /// <summary>
        /// the number of days, or the distinguished name of the object found
        /// </summary>
        public virtual object ReportArg
        {
            get
            {
                if (isDays)
                {
                    // The control keeps the value between 1 and 10000, so the cast to int cannot
                    // overflow.
                    return (int)nudDays.Value;
                }
                // This relies on btnOK_Click refusing to close while no row is selected. The grid
                // allows only one selected row at a time.
                return dgvFound.SelectedRows[0].Cells["distinguishedname"].Value.ToString();
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            string domainDN = ObjectPickerUtil.GetDomainDN();
            dgvFound.DataSource = ObjectPickerUtil.GetADobjProperties(domainDN, findType, tbKeyword.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!isDays && dgvFound.SelectedRows.Count == 0)
            {
                ep.SetError(btnFind, "Find and select an object.");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent(string desc)
        {
            this.lblDesc = new Label();
            this.nudDays = new NumericUpDown();
            this.tbKeyword = new TextBox();
            this.btnFind = new Button();
            this.dgvFound = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.ep = new ErrorProvider();
            this.SuspendLayout();
            this.lblDesc.Location = new Point(12, 9);
            this.lblDesc.Size = new Size(456, 30);
            this.lblDesc.Text = desc + (isDays ? " (days)" : " (find by keyword)");
            this.nudDays.Location = new Point(12, 42);
            this.nudDays.Maximum = 10000;
            this.nudDays.Minimum = 1;
            this.nudDays.Name = "nudDays";
            this.nudDays.Value = 7;
            this.nudDays.Visible = isDays;
            this.tbKeyword.Location = new Point(12, 42);
            this.tbKeyword.Name = "tbKeyword";
            this.tbKeyword.Size = new Size(300, 20);
            this.tbKeyword.Visible = !isDays;
            this.btnFind.Location = new Point(318, 40);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(75, 23);
            this.btnFind.Text = "Find";
            this.btnFind.Visible = !isDays;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            this.dgvFound.AllowUserToAddRows = false;
            this.dgvFound.Location = new Point(12, 70);
            this.dgvFound.MultiSelect = false;
            this.dgvFound.Name = "dgvFound";
            this.dgvFound.ReadOnly = true;
            this.dgvFound.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvFound.Size = new Size(456, 180);
            this.dgvFound.Visible = !isDays;
            this.btnOK.Location = new Point(312, isDays ? 75 : 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(393, isDays ? 75 : 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.ep.ContainerControl = this;
            this.AcceptButton = isDays ? this.btnOK : this.btnFind;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, isDays ? 110 : 295);
            this.Controls.AddRange(new Control[] { this.lblDesc, this.nudDays, this.tbKeyword, this.btnFind, this.dgvFound, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormArgForAction";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Const.AppTitle;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
