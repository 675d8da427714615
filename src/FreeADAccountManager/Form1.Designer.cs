using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    public partial class Form1 : FormBase
    {
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem tsmFile;
        private ToolStripMenuItem menuCsv;
        private ToolStripMenuItem menuHtml;
        private ToolStripMenuItem tsmSettings;
        private ToolStripMenuItem searchSettingsToolStripMenuItem;
        private ToolStripMenuItem sMTPSettingsToolStripMenuItem;
        private ToolStripMenuItem tsmHelp;
        private ToolStripMenuItem tsmOnlineHelp;
        private Panel pnlTop;
        private Label lblObjType;
        private ComboBox cbObjType;
        private Label lblFilter;
        private ComboBox cbFilter;
        private Label lblScope;
        private TextBox tbScope;
        private Button btnGenerate;
        private DataGridView dgvData;
        private Label lblResult;
        private WebBrowser webBrowser1;
        private TextBox textBox1;
        private ContextMenuStrip cmsActions;
        private BackgroundWorker bgwReport;
        private BackgroundWorker bgwWeb;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.menuStrip1 = new MenuStrip();
            this.tsmFile = new ToolStripMenuItem();
            this.menuCsv = new ToolStripMenuItem();
            this.menuHtml = new ToolStripMenuItem();
            this.tsmSettings = new ToolStripMenuItem();
            this.searchSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.sMTPSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.tsmHelp = new ToolStripMenuItem();
            this.tsmOnlineHelp = new ToolStripMenuItem();
            this.pnlTop = new Panel();
            this.lblObjType = new Label();
            this.cbObjType = new ComboBox();
            this.lblFilter = new Label();
            this.cbFilter = new ComboBox();
            this.lblScope = new Label();
            this.tbScope = new TextBox();
            this.btnGenerate = new Button();
            this.dgvData = new DataGridView();
            this.lblResult = new Label();
            this.webBrowser1 = new WebBrowser();
            this.textBox1 = new TextBox();
            this.cmsActions = new ContextMenuStrip(this.components);
            this.bgwReport = new BackgroundWorker();
            this.bgwWeb = new BackgroundWorker();
            ((ISupportInitialize)this.dgvData).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.tsmFile, this.tsmSettings, this.tsmHelp });
            this.menuStrip1.Name = "menuStrip1";
            this.tsmFile.DropDownItems.AddRange(new ToolStripItem[] { this.menuCsv, this.menuHtml });
            this.tsmFile.Text = "File";
            this.menuCsv.Name = "menuCsv";
            this.menuCsv.Text = "Export to CSV";
            this.menuCsv.Click += new EventHandler(this.menuCsv_Click);
            this.menuHtml.Name = "menuHtml";
            this.menuHtml.Text = "Export to HTML";
            this.menuHtml.Click += new EventHandler(this.menuHtml_Click);
            this.tsmSettings.DropDownItems.AddRange(new ToolStripItem[] { this.searchSettingsToolStripMenuItem, this.sMTPSettingsToolStripMenuItem });
            this.tsmSettings.Text = "Settings";
            this.searchSettingsToolStripMenuItem.Name = "searchSettingsToolStripMenuItem";
            this.searchSettingsToolStripMenuItem.Text = "Search settings";
            this.searchSettingsToolStripMenuItem.Click += new EventHandler(this.searchSettingsToolStripMenuItem_Click);
            this.sMTPSettingsToolStripMenuItem.Name = "sMTPSettingsToolStripMenuItem";
            this.sMTPSettingsToolStripMenuItem.Text = "SMTP settings";
            this.sMTPSettingsToolStripMenuItem.Click += new EventHandler(this.sMTPSettingsToolStripMenuItem_Click);
            this.tsmHelp.DropDownItems.AddRange(new ToolStripItem[] { this.tsmOnlineHelp });
            this.tsmHelp.Text = "Help";
            this.tsmOnlineHelp.Name = "tsmOnlineHelp";
            this.tsmOnlineHelp.Text = "Online help";
            this.tsmOnlineHelp.Click += new EventHandler(this.tsmOnlineHelp_Click);
            //
            // pnlTop
            //
            this.pnlTop.Controls.AddRange(new Control[] { this.lblObjType, this.cbObjType, this.lblFilter, this.cbFilter, this.lblScope, this.tbScope, this.btnGenerate });
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(800, 64);
            this.lblObjType.AutoSize = true;
            this.lblObjType.Location = new Point(12, 9);
            this.lblObjType.Text = "Object type";
            this.cbObjType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbObjType.Items.AddRange(new object[] { ObjectType.User, ObjectType.Group, ObjectType.Computer, ObjectType.Contact });
            this.cbObjType.Location = new Point(90, 6);
            this.cbObjType.Name = "cbObjType";
            this.cbObjType.Size = new Size(120, 21);
            this.cbObjType.SelectedIndexChanged += new EventHandler(this.cbObjType_SelectedIndexChanged);
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new Point(225, 9);
            this.lblFilter.Text = "Report";
            this.cbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFilter.Location = new Point(280, 6);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new Size(400, 21);
            this.lblScope.AutoSize = true;
            this.lblScope.Location = new Point(12, 38);
            this.lblScope.Text = "Scope";
            this.tbScope.Location = new Point(90, 35);
            this.tbScope.Name = "tbScope";
            this.tbScope.Size = new Size(590, 20);
            this.btnGenerate.Location = new Point(690, 33);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new Size(95, 23);
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.Click += new EventHandler(this.btnGenerate_Click);
            //
            // dgvData
            //
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.AutoGenerateColumns = false;
            this.dgvData.BackgroundColor = Color.White;
            this.dgvData.Dock = DockStyle.Fill;
            this.dgvData.MultiSelect = true;
            this.dgvData.Name = "dgvData";
            this.dgvData.ReadOnly = true;
            this.dgvData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvData.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgvData_CellMouseClick);
            //
            // lblResult
            //
            this.lblResult.Dock = DockStyle.Bottom;
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(800, 22);
            this.lblResult.TextAlign = ContentAlignment.MiddleLeft;
            //
            // webBrowser1
            //
            this.webBrowser1.Dock = DockStyle.Bottom;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(800, 60);
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.ProgressChanged += new WebBrowserProgressChangedEventHandler(this.webBrowser1_ProgressChanged);
            //
            // textBox1: the page the web pane shows when the sample can't be read
            //
            this.textBox1.Name = "textBox1";
            this.textBox1.Text = "<html><body><p>Free AD Account Manager</p></body></html>";
            this.textBox1.Visible = false;
            //
            // cmsActions
            //
            this.cmsActions.Name = "cmsActions";
            this.cmsActions.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsActions_ItemClicked);
            //
            // bgwReport, bgwWeb
            //
            this.bgwReport.DoWork += new DoWorkEventHandler(this.bgwReport_DoWork);
            this.bgwReport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwReport_RunWorkerCompleted);
            this.bgwWeb.DoWork += new DoWorkEventHandler(this.bgwWeb_DoWork);
            this.bgwWeb.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwWeb_RunWorkerCompleted);
            //
            // Form1
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 520);
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = Const.AppTitle;
            this.Load += new EventHandler(this.Form1_Load);
            ((ISupportInitialize)this.dgvData).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
