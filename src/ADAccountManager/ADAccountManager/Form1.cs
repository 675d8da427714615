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
                foreach (KeyValuePair<string, string> kv in this.presentation.DataGirdViewColumns)
                {
                    this.dgvData.Columns.Add(kv.Key, kv.Value);
                }
            };

            dgvData.VisibleChanged += reConfigureDataGridView;
        }
    }
}
