/*
 * Shows a fixed-size dialog with one tab each for User, Group, Computer and Contact, and each tab
 * holds a UCSearchSettings control. On Load, each control receives its own entry from
 * CurrentSettings.SearchConfig.searchPars, looked up by ObjectType. The tab headers are painted by
 * tabControl1_DrawItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FreeADAccountManager
{
	public class FormSearchSettings : FormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpUser;
		private System.Windows.Forms.TabPage tpGroup;
		private UCSearchSettings ucUserSearchSettings;
		private System.Windows.Forms.Button btnClose;
		private UCSearchSettings ucGroupSearchSettings;
		private System.Windows.Forms.TabPage tpComputer;
		private UCSearchSettings ucComputerSearchSettings;
		private System.Windows.Forms.TabPage tpContact;
		private UCSearchSettings ucContactSearchSettings;

		public FormSearchSettings()
		{
			this.InitializeComponent();
		}

		private void FormSearchSettings_Load(object sender, EventArgs e)
		{
			this.ucComputerSearchSettings.LoadSettings(CurrentSettings.SearchConfig.searchPars[ObjectType.Computer]);
			this.ucContactSearchSettings.LoadSettings(CurrentSettings.SearchConfig.searchPars[ObjectType.Contact]);
			this.ucGroupSearchSettings.LoadSettings(CurrentSettings.SearchConfig.searchPars[ObjectType.Group]);
			this.ucUserSearchSettings.LoadSettings(CurrentSettings.SearchConfig.searchPars[ObjectType.User]);
		}
		
		private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
		{
			TabPage tabPage = this.tabControl1.TabPages[e.Index];
			// Fills the header with the page's own BackColor, so it matches the white page below
			// it.
			using (SolidBrush brush = new SolidBrush(tabPage.BackColor))
				e.Graphics.FillRectangle(brush, e.Bounds);
			// Only the exact Selected state gets SteelBlue text; any other state gets black.
			tabPage.ForeColor = (e.State == DrawItemState.Selected ? Color.SteelBlue : Color.Black);
			TextRenderer.DrawText(e.Graphics, tabPage.Text, this.Font, e.Bounds, tabPage.ForeColor);
		}
		
		protected override void Dispose(bool disposing)
		{
			if ( disposing && this.components != null ) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Setting OwnerDrawFixed is what routes header painting to tabControl1_DrawItem. Close has
		/// DialogResult Cancel, so it closes the dialog without a Click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpUser = new System.Windows.Forms.TabPage();
			this.ucUserSearchSettings = new UCSearchSettings();
			this.tpGroup = new System.Windows.Forms.TabPage();
			this.ucGroupSearchSettings = new UCSearchSettings();
			this.tpComputer = new System.Windows.Forms.TabPage();
			this.ucComputerSearchSettings = new UCSearchSettings();
			this.tpContact = new System.Windows.Forms.TabPage();
			this.ucContactSearchSettings = new UCSearchSettings();
			this.tabControl1.SuspendLayout();
			this.tpUser.SuspendLayout();
			this.tpGroup.SuspendLayout();
			this.tpComputer.SuspendLayout();
			this.tpContact.SuspendLayout();
			this.SuspendLayout();
			//
			// btnClose
			//
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(437, 425);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tpUser);
			this.tabControl1.Controls.Add(this.tpGroup);
			this.tabControl1.Controls.Add(this.tpComputer);
			this.tabControl1.Controls.Add(this.tpContact);
			this.tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.tabControl1.Location = new Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(500, 411);
			this.tabControl1.SizeMode = TabSizeMode.Fixed;
			this.tabControl1.TabIndex = 0;
			this.tabControl1.DrawItem += new DrawItemEventHandler(this.tabControl1_DrawItem);
			//
			// tpUser
			//
			this.tpUser.BackColor = Color.White;
			this.tpUser.Controls.Add(this.ucUserSearchSettings);
			this.tpUser.Location = new Point(4, 22);
			this.tpUser.Name = "tpUser";
			this.tpUser.Padding = new Padding(3);
			this.tpUser.Size = new Size(492, 385);
			this.tpUser.TabIndex = 0;
			this.tpUser.Text = "User";
			//
			// ucUserSearchSettings
			//
			this.ucUserSearchSettings.BackColor = Color.Transparent;
			this.ucUserSearchSettings.Dock = DockStyle.Fill;
			this.ucUserSearchSettings.ForeColor = Color.Black;
			this.ucUserSearchSettings.Location = new Point(3, 3);
			this.ucUserSearchSettings.Name = "ucUserSearchSettings";
			this.ucUserSearchSettings.Size = new Size(486, 379);
			this.ucUserSearchSettings.TabIndex = 0;
			//
			// tpGroup
			//
			this.tpGroup.BackColor = Color.White;
			this.tpGroup.Controls.Add(this.ucGroupSearchSettings);
			this.tpGroup.Location = new Point(4, 22);
			this.tpGroup.Name = "tpGroup";
			this.tpGroup.Padding = new Padding(3);
			this.tpGroup.Size = new Size(492, 385);
			this.tpGroup.TabIndex = 1;
			this.tpGroup.Text = "Group";
			//
			// ucGroupSearchSettings
			//
			this.ucGroupSearchSettings.BackColor = Color.Transparent;
			this.ucGroupSearchSettings.Dock = DockStyle.Fill;
			this.ucGroupSearchSettings.ForeColor = Color.Black;
			this.ucGroupSearchSettings.Location = new Point(3, 3);
			this.ucGroupSearchSettings.Name = "ucGroupSearchSettings";
			this.ucGroupSearchSettings.Size = new Size(486, 379);
			this.ucGroupSearchSettings.TabIndex = 0;
			//
			// tpComputer
			//
			this.tpComputer.BackColor = Color.White;
			this.tpComputer.Controls.Add(this.ucComputerSearchSettings);
			this.tpComputer.Location = new Point(4, 22);
			this.tpComputer.Name = "tpComputer";
			this.tpComputer.Padding = new Padding(3);
			this.tpComputer.Size = new Size(492, 385);
			this.tpComputer.TabIndex = 2;
			this.tpComputer.Text = "Computer";
			//
			// ucComputerSearchSettings
			//
			this.ucComputerSearchSettings.BackColor = Color.Transparent;
			this.ucComputerSearchSettings.Dock = DockStyle.Fill;
			this.ucComputerSearchSettings.ForeColor = Color.Black;
			this.ucComputerSearchSettings.Location = new Point(3, 3);
			this.ucComputerSearchSettings.Name = "ucComputerSearchSettings";
			this.ucComputerSearchSettings.Size = new Size(486, 379);
			this.ucComputerSearchSettings.TabIndex = 0;
			//
			// tpContact
			//
			this.tpContact.BackColor = Color.White;
			this.tpContact.Controls.Add(this.ucContactSearchSettings);
			this.tpContact.Location = new Point(4, 22);
			this.tpContact.Name = "tpContact";
			this.tpContact.Padding = new Padding(3);
			this.tpContact.Size = new Size(492, 385);
			this.tpContact.TabIndex = 3;
			this.tpContact.Text = "Contact";
			//
			// ucContactSearchSettings
			//
			this.ucContactSearchSettings.BackColor = Color.Transparent;
			this.ucContactSearchSettings.Dock = DockStyle.Fill;
			this.ucContactSearchSettings.ForeColor = Color.Black;
			this.ucContactSearchSettings.Location = new Point(3, 3);
			this.ucContactSearchSettings.Name = "ucContactSearchSettings";
			this.ucContactSearchSettings.Size = new Size(486, 379);
			this.ucContactSearchSettings.TabIndex = 0;
			//
			// FormSearchSettings
			//
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(521, 450);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSearchSettings";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Display Settings";
			this.Load += new EventHandler(this.FormSearchSettings_Load);
			this.tabControl1.ResumeLayout(false);
			this.tpUser.ResumeLayout(false);
			this.tpGroup.ResumeLayout(false);
			this.tpComputer.ResumeLayout(false);
			this.tpContact.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
