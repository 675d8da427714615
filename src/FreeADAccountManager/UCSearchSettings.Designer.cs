namespace FreeADAccountManager
{
    partial class UCSearchSettings
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgvQueryData = new System.Windows.Forms.DataGridView();
            this.colAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddQueryAttr = new System.Windows.Forms.Button();
            this.cbSatisfyConditions = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEditAttr = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnRemoveAttr = new System.Windows.Forms.Button();
            this.lbDisplayAttrs = new System.Windows.Forms.ListBox();
            this.btnAddDisAttr = new System.Windows.Forms.Button();
            this.btnRemoveQuery = new System.Windows.Forms.Button();
            this.btnEditQuery = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQueryData)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnRemoveQuery);
            this.groupBox1.Controls.Add(this.btnEditQuery);
            this.groupBox1.Controls.Add(this.cbSatisfyConditions);
            this.groupBox1.Controls.Add(this.dgvQueryData);
            this.groupBox1.Controls.Add(this.btnAddQueryAttr);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(476, 180);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "検索項目";
            // 
            // dgvQueryData
            // 
            this.dgvQueryData.AllowUserToAddRows = false;
            this.dgvQueryData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvQueryData.BackgroundColor = System.Drawing.Color.White;
            this.dgvQueryData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvQueryData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAttribute,
            this.colCondition});
            this.dgvQueryData.Location = new System.Drawing.Point(6, 48);
            this.dgvQueryData.Name = "dgvQueryData";
            this.dgvQueryData.RowHeadersVisible = false;
            this.dgvQueryData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvQueryData.Size = new System.Drawing.Size(464, 103);
            this.dgvQueryData.TabIndex = 1;
            // 
            // colAttribute
            // 
            this.colAttribute.FillWeight = 111.9289F;
            this.colAttribute.HeaderText = "属性名";
            this.colAttribute.Name = "colAttribute";
            this.colAttribute.ReadOnly = true;
            // 
            // colCondition
            // 
            this.colCondition.FillWeight = 111.9289F;
            this.colCondition.HeaderText = "条件";
            this.colCondition.Name = "colCondition";
            this.colCondition.ReadOnly = true;
            // 
            // btnAddQueryAttr
            // 
            this.btnAddQueryAttr.Location = new System.Drawing.Point(6, 19);
            this.btnAddQueryAttr.Name = "btnAddQueryAttr";
            this.btnAddQueryAttr.Size = new System.Drawing.Size(126, 23);
            this.btnAddQueryAttr.TabIndex = 0;
            this.btnAddQueryAttr.Text = "属性を追加";
            this.btnAddQueryAttr.UseVisualStyleBackColor = true;
            this.btnAddQueryAttr.Click += new System.EventHandler(this.btnAddQueryAttr_Click);
            // 
            // cbSatisfyConditions
            // 
            this.cbSatisfyConditions.AutoSize = true;
            this.cbSatisfyConditions.Location = new System.Drawing.Point(6, 157);
            this.cbSatisfyConditions.Name = "cbSatisfyConditions";
            this.cbSatisfyConditions.Size = new System.Drawing.Size(172, 17);
            this.cbSatisfyConditions.TabIndex = 2;
            this.cbSatisfyConditions.Text = "全ての条件を満たす場合取得する";
            this.cbSatisfyConditions.UseVisualStyleBackColor = true;
            this.cbSatisfyConditions.CheckedChanged += new System.EventHandler(this.cbSatisfyConditions_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnMoveDown);
            this.groupBox2.Controls.Add(this.btnMoveUp);
            this.groupBox2.Controls.Add(this.btnRemoveAttr);
            this.groupBox2.Controls.Add(this.btnEditAttr);
            this.groupBox2.Controls.Add(this.btnAddDisAttr);
            this.groupBox2.Controls.Add(this.lbDisplayAttrs);
            this.groupBox2.Location = new System.Drawing.Point(3, 189);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(476, 188);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "取得プロパティ";
            // 
            // btnEditAttr
            // 
            this.btnEditAttr.Location = new System.Drawing.Point(339, 48);
            this.btnEditAttr.Name = "btnEditAttr";
            this.btnEditAttr.Size = new System.Drawing.Size(131, 23);
            this.btnEditAttr.TabIndex = 2;
            this.btnEditAttr.Text = "選択中の属性を編集";
            this.btnEditAttr.UseVisualStyleBackColor = true;
            this.btnEditAttr.Click += new System.EventHandler(this.btnEditAttr_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(339, 135);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(131, 23);
            this.btnMoveDown.TabIndex = 5;
            this.btnMoveDown.Text = "下に移動";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(339, 106);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(131, 23);
            this.btnMoveUp.TabIndex = 4;
            this.btnMoveUp.Text = "上に移動";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnRemoveAttr
            // 
            this.btnRemoveAttr.Location = new System.Drawing.Point(339, 77);
            this.btnRemoveAttr.Name = "btnRemoveAttr";
            this.btnRemoveAttr.Size = new System.Drawing.Size(131, 23);
            this.btnRemoveAttr.TabIndex = 3;
            this.btnRemoveAttr.Text = "選択中の属性を削除";
            this.btnRemoveAttr.UseVisualStyleBackColor = true;
            this.btnRemoveAttr.Click += new System.EventHandler(this.btnRemoveAttr_Click);
            // 
            // lbDisplayAttrs
            // 
            this.lbDisplayAttrs.FormattingEnabled = true;
            this.lbDisplayAttrs.Location = new System.Drawing.Point(6, 19);
            this.lbDisplayAttrs.Name = "lbDisplayAttrs";
            this.lbDisplayAttrs.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbDisplayAttrs.Size = new System.Drawing.Size(327, 160);
            this.lbDisplayAttrs.TabIndex = 0;
            // 
            // btnAddDisAttr
            // 
            this.btnAddDisAttr.Location = new System.Drawing.Point(339, 19);
            this.btnAddDisAttr.Name = "btnAddDisAttr";
            this.btnAddDisAttr.Size = new System.Drawing.Size(131, 23);
            this.btnAddDisAttr.TabIndex = 1;
            this.btnAddDisAttr.Text = "属性を追加";
            this.btnAddDisAttr.UseVisualStyleBackColor = true;
            this.btnAddDisAttr.Click += new System.EventHandler(this.btnAddDisAttr_Click);
            // 
            // btnRemoveQuery
            // 
            this.btnRemoveQuery.Location = new System.Drawing.Point(269, 19);
            this.btnRemoveQuery.Name = "btnRemoveQuery";
            this.btnRemoveQuery.Size = new System.Drawing.Size(124, 23);
            this.btnRemoveQuery.TabIndex = 4;
            this.btnRemoveQuery.Text = "選択中の属性を削除";
            this.btnRemoveQuery.UseVisualStyleBackColor = true;
            this.btnRemoveQuery.Click += new System.EventHandler(this.btnRemoveQuery_Click);
            // 
            // btnEditQuery
            // 
            this.btnEditQuery.Location = new System.Drawing.Point(138, 19);
            this.btnEditQuery.Name = "btnEditQuery";
            this.btnEditQuery.Size = new System.Drawing.Size(125, 23);
            this.btnEditQuery.TabIndex = 3;
            this.btnEditQuery.Text = "選択中の属性を編集";
            this.btnEditQuery.UseVisualStyleBackColor = true;
            this.btnEditQuery.Click += new System.EventHandler(this.btnEditQuery_Click);
            // 
            // UCSearchSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "UCSearchSettings";
            this.Size = new System.Drawing.Size(482, 383);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQueryData)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbSatisfyConditions;
        private System.Windows.Forms.DataGridView dgvQueryData;
        private System.Windows.Forms.Button btnAddQueryAttr;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnRemoveAttr;
        private System.Windows.Forms.Button btnEditAttr;
        private System.Windows.Forms.Button btnAddDisAttr;
        private System.Windows.Forms.ListBox lbDisplayAttrs;
        private System.Windows.Forms.Button btnRemoveQuery;
        private System.Windows.Forms.Button btnEditQuery;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAttribute;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCondition;
    }
}
