/*
 * Lets the user pick a container by browsing a tree that is loaded from the directory only as it
 * is opened. Each node shows the first RDN and keeps the full DN in its Tag. Children are fetched
 * when a node expands, and the DN of the last selected node becomes SelectedScope.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    /// <summary>
    /// Picks a container from the tree of the domain.
    /// </summary>
    public class FormScopePicker : FormBase
    {
        private TreeView tvScope;
        private Button btnOK;
        private Button btnCancel;
        private string selectedScope;

        public FormScopePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// the distinguished name picked
        /// </summary>
        public string SelectedScope
        {
            get { return selectedScope; }
        }

        private static TreeNode CreateNode(string distinguishedName)
        {
            TreeNode node = new TreeNode(distinguishedName.Split(',')[0]);
            node.Tag = distinguishedName;
            // The blank child gives each node an expand sign until BeforeExpand replaces it with
            // the real children. A container with no children then shows none.
            node.Nodes.Add(string.Empty);
            return node;
        }

        private void FormScopePicker_Load(object sender, EventArgs e)
        {
            TreeNode root = CreateNode(ObjectPickerUtil.GetDomainDN());
            tvScope.Nodes.Add(root);
            tvScope.SelectedNode = root;
            root.Expand();
        }

        private void tvScope_AfterSelect(object sender, TreeViewEventArgs e)
        {
            selectedScope = (string)e.Node.Tag;
        }

        private void tvScope_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            e.Node.Nodes.Clear();
            foreach (string child in ObjectPickerUtil.GetOUAndContainerObjPropertiesFromDN((string)e.Node.Tag))
            {
                e.Node.Nodes.Add(CreateNode(child));
            }
        }

        private void InitializeComponent()
        {
            this.tvScope = new TreeView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.tvScope.HideSelection = false;
            this.tvScope.Location = new Point(12, 12);
            this.tvScope.Name = "tvScope";
            this.tvScope.Size = new Size(360, 300);
            this.tvScope.AfterSelect += new TreeViewEventHandler(this.tvScope_AfterSelect);
            this.tvScope.BeforeExpand += new TreeViewCancelEventHandler(this.tvScope_BeforeExpand);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 320);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 355);
            this.Controls.AddRange(new Control[] { this.tvScope, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormScopePicker";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select a container";
            this.Load += new EventHandler(this.FormScopePicker_Load);
            this.ResumeLayout(false);
        }
    }
}
