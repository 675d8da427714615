/*
 * Collects two report options in a modal dialog and hands them back as one object array. The
 * options are which containers to use and which time window to use. Radio buttons pick between all
 * containers or a hand-built list, and between all time, the last N days, or an explicit from/to
 * range. Each CheckedChanged handler enables only the inputs that belong to its option. OK checks
 * that a chosen container list is not empty and then closes with DialogResult.OK, after which the
 * caller reads ReportArg.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FreeADAccountManager;

namespace ADAccountManager
{
    public class FormArgDeletedObjs : FormBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlContainers;
        private System.Windows.Forms.TextBox tbCustom;
        private System.Windows.Forms.Button btnAddLive;
        private System.Windows.Forms.Button btnAddCustom;
        private System.Windows.Forms.ListBox lbContainers;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.RadioButton rbDeleteContainers;
        private System.Windows.Forms.RadioButton rbLoadAll;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.RadioButton rbTimeDuration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudDays;
        private System.Windows.Forms.RadioButton rbTimeDays;
        private System.Windows.Forms.RadioButton rbTimeLoadAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ErrorProvider ep;

        public FormArgDeletedObjs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns object[3]: [0] a List&lt;string&gt; of the listed containers, [1] the start
        /// time, [2] the end time; the list is empty unless the container option is checked.
        /// </summary>
        public object ReportArg
        {
            get
            {
                List<string> containers = new List<string>();
                if (rbDeleteContainers.Checked)
                {
                    foreach (object s in lbContainers.Items)
                    {
                        containers.Add(s.ToString());
                    }
                }

                // These initial values are overwritten in every branch below.
                DateTime toTime = new DateTime();
                DateTime fromTime = DateTime.Now;
                if (rbTimeDuration.Checked)
                {
                    fromTime = dtpFrom.Value;
                    toTime = dtpTo.Value;
                }
                else if (rbTimeDays.Checked)
                {

                    // The day count is cast to int and negated, so 7 gives a window from seven
                    // days ago up to now; nudDays allows only 1 to 1000, so the window is never
                    // empty.
                    fromTime = DateTime.Now.AddDays(-(int)(nudDays.Value));
                    toTime = DateTime.Now;
                }
                else
                {
                    // With the all-time option, both bounds are DateTime.MinValue.
                    fromTime = DateTime.MinValue;
                    toTime = DateTime.MinValue;
                }

                object[] reportArg = new object[3];
                reportArg[0] = containers;
                reportArg[1] = fromTime;
                reportArg[2] = toTime;


                return reportArg;
            }
        }

        #region UI events
        private void btnAddLive_Click(object sender, EventArgs e)
        {
            FormScopePicker f = new FormScopePicker();
            bool Added;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Contains compares items with Equals, so picking a scope that is already listed
                // adds nothing.
                Added = lbContainers.Items.Contains(f.SelectedScope);

                if (!Added)
                {
                    lbContainers.Items.Add(f.SelectedScope);
                }
            }
            // The picker is disposed whether or not the user confirmed it.
            f.Dispose();

        }

        private void btnAddCustom_Click(object sender, EventArgs e)
        {
            bool Added;
            // Blank or whitespace-only text counts as already added and is skipped; other text is
            // added exactly as typed, without trimming.
            if (string.IsNullOrWhiteSpace(tbCustom.Text))
            {
                Added = true;
            }
            else
            {
               Added = lbContainers.Items.Contains(tbCustom.Text);
            }

            if (!Added)
            {
                lbContainers.Items.Add(tbCustom.Text);
            }
        }

        private void rbDeleteContainers_CheckedChanged(object sender, EventArgs e)
        {
            this.pnlContainers.Enabled = rbDeleteContainers.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbDeleteContainers.Checked)
            {
                // Returning without setting DialogResult keeps the dialog open and shows the error
                // icon beside the list.
                if (lbContainers.Items.Count == 0)
                {
                    ep.SetError(lbContainers, global::ADAccountManager.Internal_Text.GetText(21836));
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
            return;
        }

        private void rbTimeDuration_CheckedChanged(object sender, EventArgs e)
        {
            this.dtpFrom.Enabled = this.rbTimeDuration.Checked;
            this.dtpTo.Enabled = this.rbTimeDuration.Checked;
        }

        private void rbTimeDays_CheckedChanged(object sender, EventArgs e)
        {
            this.nudDays.Enabled = this.rbTimeDays.Checked;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Walks from the last index downward so each RemoveAt leaves the unvisited lower
            // indexes in place; with four items and 1 and 3 selected, index 3 is removed first,
            // then 1.
            int i = lbContainers.Items.Count - 1;

            while (i >= 0)
            {
                if (lbContainers.SelectedItems == null)
                {
                    break;
                }

                if (lbContainers.GetSelected(i))
                {
                    lbContainers.Items.RemoveAt(i);
                }

                i--;
            }
        }
        #endregion

        /// <summary>
        /// Releasing components also disposes the tooltip and error provider that were created on
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The container panel and all time inputs start disabled to match the default checked
        /// options. Control names and texts come from Internal_Text.GetText by number. btnCancel
        /// closes the dialog through its own DialogResult, without validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.rbTimeDuration = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.nudDays = new System.Windows.Forms.NumericUpDown();
            this.rbTimeDays = new System.Windows.Forms.RadioButton();
            this.rbTimeLoadAll = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlContainers = new System.Windows.Forms.Panel();
            this.tbCustom = new System.Windows.Forms.TextBox();
            this.btnAddLive = new System.Windows.Forms.Button();
            this.btnAddCustom = new System.Windows.Forms.Button();
            this.lbContainers = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.rbDeleteContainers = new System.Windows.Forms.RadioButton();
            this.rbLoadAll = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ep = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.pnlContainers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Yellow;
            this.toolTip1.IsBalloon = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dtpTo);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.dtpFrom);
            this.groupBox2.Controls.Add(this.rbTimeDuration);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.nudDays);
            this.groupBox2.Controls.Add(this.rbTimeDays);
            this.groupBox2.Controls.Add(this.rbTimeLoadAll);
            this.groupBox2.Location = new System.Drawing.Point(12, 203);
            this.groupBox2.Name = Internal_Text.GetText(21908);
            this.groupBox2.Size = new System.Drawing.Size(411, 121);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = Internal_Text.GetText(21930);
            // 
            // dtpTo
            // 
            this.dtpTo.Enabled = false;
            this.dtpTo.Location = new System.Drawing.Point(211, 92);
            this.dtpTo.Name = Internal_Text.GetText(21958);
            this.dtpTo.Size = new System.Drawing.Size(200, 20);
            this.dtpTo.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(174, 92);
            this.label2.Name = Internal_Text.GetText(21972);
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = Internal_Text.GetText(21988);
            // 
            // dtpFrom
            // 
            this.dtpFrom.Enabled = false;
            this.dtpFrom.Location = new System.Drawing.Point(211, 69);
            this.dtpFrom.Name = Internal_Text.GetText(22002);
            this.dtpFrom.Size = new System.Drawing.Size(200, 20);
            this.dtpFrom.TabIndex = 5;
            // 
            // rbTimeDuration
            // 
            this.rbTimeDuration.AutoSize = true;
            this.rbTimeDuration.Location = new System.Drawing.Point(27, 69);
            this.rbTimeDuration.Name = Internal_Text.GetText(22020);
            this.rbTimeDuration.Size = new System.Drawing.Size(187, 17);
            this.rbTimeDuration.TabIndex = 4;
            this.rbTimeDuration.Text = Internal_Text.GetText(22052);
            this.rbTimeDuration.UseVisualStyleBackColor = true;
            this.rbTimeDuration.CheckedChanged += new System.EventHandler(this.rbTimeDuration_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(288, 44);
            this.label1.Name = Internal_Text.GetText(22120);
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = Internal_Text.GetText(22136);
            // 
            // nudDays
            // 
            this.nudDays.Enabled = false;
            this.nudDays.Location = new System.Drawing.Point(209, 42);
            this.nudDays.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudDays.Name = Internal_Text.GetText(22150);
            this.nudDays.Size = new System.Drawing.Size(52, 20);
            this.nudDays.TabIndex = 2;
            this.nudDays.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rbTimeDays
            // 
            this.rbTimeDays.AutoSize = true;
            this.rbTimeDays.Location = new System.Drawing.Point(27, 42);
            this.rbTimeDays.Name = Internal_Text.GetText(22168);
            this.rbTimeDays.Size = new System.Drawing.Size(176, 17);
            this.rbTimeDays.TabIndex = 1;
            this.rbTimeDays.Text = Internal_Text.GetText(22192);
            this.rbTimeDays.UseVisualStyleBackColor = true;
            this.rbTimeDays.CheckedChanged += new System.EventHandler(this.rbTimeDays_CheckedChanged);
            // 
            // rbTimeLoadAll
            // 
            this.rbTimeLoadAll.AutoSize = true;
            this.rbTimeLoadAll.Checked = true;
            this.rbTimeLoadAll.Location = new System.Drawing.Point(27, 19);
            this.rbTimeLoadAll.Name = Internal_Text.GetText(22262);
            this.rbTimeLoadAll.Size = new System.Drawing.Size(159, 17);
            this.rbTimeLoadAll.TabIndex = 0;
            this.rbTimeLoadAll.TabStop = true;
            this.rbTimeLoadAll.Text = Internal_Text.GetText(22292);
            this.rbTimeLoadAll.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlContainers);
            this.groupBox1.Controls.Add(this.rbDeleteContainers);
            this.groupBox1.Controls.Add(this.rbLoadAll);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = Internal_Text.GetText(22354);
            this.groupBox1.Size = new System.Drawing.Size(411, 185);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Internal_Text.GetText(22376);
            // 
            // pnlContainers
            // 
            this.pnlContainers.Controls.Add(this.tbCustom);
            this.pnlContainers.Controls.Add(this.btnAddLive);
            this.pnlContainers.Controls.Add(this.btnAddCustom);
            this.pnlContainers.Controls.Add(this.lbContainers);
            this.pnlContainers.Controls.Add(this.btnRemove);
            this.pnlContainers.Enabled = false;
            this.pnlContainers.Location = new System.Drawing.Point(42, 66);
            this.pnlContainers.Name = Internal_Text.GetText(22414);
            this.pnlContainers.Size = new System.Drawing.Size(363, 115);
            this.pnlContainers.TabIndex = 9;
            // 
            // tbCustom
            // 
            this.tbCustom.Location = new System.Drawing.Point(5, 3);
            this.tbCustom.Name = Internal_Text.GetText(22444);
            this.tbCustom.Size = new System.Drawing.Size(215, 20);
            this.tbCustom.TabIndex = 6;
            // 
            // btnAddLive
            // 
            this.btnAddLive.Location = new System.Drawing.Point(226, 29);
            this.btnAddLive.Name = Internal_Text.GetText(22464);
            this.btnAddLive.Size = new System.Drawing.Size(118, 23);
            this.btnAddLive.TabIndex = 3;
            this.btnAddLive.Text = Internal_Text.GetText(22488);
            this.btnAddLive.UseVisualStyleBackColor = true;
            this.btnAddLive.Click += new System.EventHandler(this.btnAddLive_Click);
            // 
            // btnAddCustom
            // 
            this.btnAddCustom.Location = new System.Drawing.Point(226, 0);
            this.btnAddCustom.Name = Internal_Text.GetText(22536);
            this.btnAddCustom.Size = new System.Drawing.Size(118, 23);
            this.btnAddCustom.TabIndex = 7;
            this.btnAddCustom.Text = Internal_Text.GetText(22564);
            this.btnAddCustom.UseVisualStyleBackColor = true;
            this.btnAddCustom.Click += new System.EventHandler(this.btnAddCustom_Click);
            // 
            // lbContainers
            // 
            this.lbContainers.FormattingEnabled = true;
            this.lbContainers.Location = new System.Drawing.Point(5, 29);
            this.lbContainers.Name = Internal_Text.GetText(22606);
            this.lbContainers.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbContainers.Size = new System.Drawing.Size(215, 82);
            this.lbContainers.TabIndex = 4;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(226, 58);
            this.btnRemove.Name = Internal_Text.GetText(22634);
            this.btnRemove.Size = new System.Drawing.Size(118, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = Internal_Text.GetText(22656);
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // rbDeleteContainers
            // 
            this.rbDeleteContainers.AutoSize = true;
            this.rbDeleteContainers.Location = new System.Drawing.Point(27, 43);
            this.rbDeleteContainers.Name = Internal_Text.GetText(22672);
            this.rbDeleteContainers.Size = new System.Drawing.Size(279, 17);
            this.rbDeleteContainers.TabIndex = 1;
            this.rbDeleteContainers.Text = Internal_Text.GetText(22712);
            this.rbDeleteContainers.UseVisualStyleBackColor = true;
            this.rbDeleteContainers.CheckedChanged += new System.EventHandler(this.rbDeleteContainers_CheckedChanged);
            // 
            // rbLoadAll
            // 
            this.rbLoadAll.AutoSize = true;
            this.rbLoadAll.Checked = true;
            this.rbLoadAll.Location = new System.Drawing.Point(27, 19);
            this.rbLoadAll.Name = Internal_Text.GetText(22824);
            this.rbLoadAll.Size = new System.Drawing.Size(234, 17);
            this.rbLoadAll.TabIndex = 0;
            this.rbLoadAll.TabStop = true;
            this.rbLoadAll.Text = Internal_Text.GetText(22846);
            this.rbLoadAll.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Location = new System.Drawing.Point(13, 331);
            this.label3.Name = Internal_Text.GetText(22940);
            this.label3.Size = new System.Drawing.Size(410, 1);
            this.label3.TabIndex = 2;
            this.label3.Text = Internal_Text.GetText(22956);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 335);
            this.btnCancel.Name = Internal_Text.GetText(22972);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = Internal_Text.GetText(22994);
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(267, 335);
            this.btnOK.Name = Internal_Text.GetText(23010);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = Internal_Text.GetText(23024);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ep
            // 
            this.ep.ContainerControl = this;
            // 
            // FormArgDeletedObjs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 361);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Internal_Text.GetText(23032);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Internal_Text.GetText(23072);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlContainers.ResumeLayout(false);
            this.pnlContainers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
