/*
 * Rebuilds the data grid's columns from the presentation's column map when the grid's visibility
 * changes, the object type changes or search settings are clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;

namespace FreeADAccountManager
{
    public partial class Form1 : FormBase
    {
        private void Form1_UICustomization()
        {
            EventHandler reConfigureDataGridView = delegate
            {
                this.dgvData.DataSource = null;
                this.dgvData.Columns.Clear();
                foreach (KeyValuePair<string, string> kv in this.presentation.DataGridViewColumns)
                {
                    // Add returns the new column's index; the key becomes the column name and
                    // bound property, the value its header text.
                    this.dgvData.Columns[this.dgvData.Columns.Add(kv.Key, kv.Value)].DataPropertyName = kv.Key;
                }
            };

            dgvData.VisibleChanged += reConfigureDataGridView;
            cbObjType.SelectedIndexChanged += reConfigureDataGridView;
            searchSettingsToolStripMenuItem.Click += reConfigureDataGridView;
        }
    }
}
