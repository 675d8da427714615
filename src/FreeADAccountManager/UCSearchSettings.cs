/*
 * Edits one ObjTypeSearchSetting in place: a grid of search attributes with their condition codes,
 * an all-conditions checkbox, and an ordered list of display attributes keyed by lower-cased
 * attribute name. LoadSettings must run first, because every handler writes through the stored
 * reference and then calls LoadSettings again to redraw both lists from the model. Add and edit
 * actions go through a modal FormSearchAttribute, opened in search mode (true) for the grid and
 * display mode (false) for the list. The move buttons reorder the list box first and then rebuild
 * the model's display collection from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    public partial class UCSearchSettings : UserControl
    {
        /// <summary>
        /// Set by LoadSettings and shared with the caller, so every edit here changes the caller's
        /// object directly.
        /// </summary>
        private ObjTypeSearchSetting objTypeSearchSetting;

        /// <summary>
        /// ユーザコントロール初期化
        /// </summary>
        public UCSearchSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定反映処理
        /// </summary>
        /// <param name="settings"></param>
        public void LoadSettings(ObjTypeSearchSetting settings)
        {
            // Assigned before the checkbox is set, so the CheckedChanged that fires next writes
            // the loaded value back unchanged.
            objTypeSearchSetting = settings;

            //項目ごとの値を反映
            cbSatisfyConditions.Checked = settings.isNeedAnd;

            //gridの初期化
            dgvQueryData.Rows.Clear();
            foreach (var queryAttr in settings.propertyWithSearchMode)
            {
                // Condition codes are shown as comma-joined mode names, which btnEditQuery_Click
                // splits and turns back into a code.
                dgvQueryData.Rows.Add(queryAttr.Key, string.Join(",", ObjTypeSearchSetting.GetStringModesFromInt(queryAttr.Value).ToArray()));
            }

            lbDisplayAttrs.Items.Clear();
            foreach (var displayAttr in settings.propColList)
            {
                // Handlers below read each item's Value as the lower-cased attribute key and its
                // Text as the display name.
                var attrExt = new ListItemExtender(displayAttr.Value, displayAttr.Key);
                lbDisplayAttrs.Items.Add(attrExt);
            }
        }

        private void cbSatisfyConditions_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles made before LoadSettings has run change only the checkbox.
            if (objTypeSearchSetting != null)
            {
                objTypeSearchSetting.isNeedAnd = cbSatisfyConditions.Checked;
            }
        }

        private void btnAddQueryAttr_Click(object sender, EventArgs e)
        {
            var frmAdd = new FormSearchAttribute(true);
            var result = frmAdd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Assigning by key replaces the condition of an attribute that is already listed.
                objTypeSearchSetting.propertyWithSearchMode[frmAdd.LdapAttribute] = frmAdd.ConditionsCode;
                LoadSettings(objTypeSearchSetting);
            }
            // Dialogs opened with ShowDialog are not disposed on close, so each handler disposes
            // its own.
            frmAdd.Dispose();
        }

        private void btnEditQuery_Click(object sender, EventArgs e)
        {
            //編集対象を取得
            if (dgvQueryData.SelectedRows.Count > 0)
            {
                var frmEdit = new FormSearchAttribute(true);
                // Only the first selected row is loaded; the break ends the loop after it.
                foreach (DataGridViewRow dr in dgvQueryData.SelectedRows)
                {
                    frmEdit.LoadSettings(dr.Cells[0].FormattedValue.ToString(), ObjTypeSearchSetting.GetCodeFromModes(dr.Cells[1].FormattedValue.ToString().Split(',').ToList()));
                    break;
                }

                var frmResult = frmEdit.ShowDialog();
                if (frmResult == System.Windows.Forms.DialogResult.OK)
                {
                    objTypeSearchSetting.propertyWithSearchMode[frmEdit.LdapAttribute] = frmEdit.ConditionsCode;
                    LoadSettings(objTypeSearchSetting);
                }
                frmEdit.Dispose();
            }
        }

        private void btnRemoveQuery_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dgvQueryData.SelectedRows)
            {
                try
                {
                    objTypeSearchSetting.propertyWithSearchMode.Remove(dr.Cells["colAttribute"].FormattedValue.ToString());
                }
                catch
                {
                }
            }

            // The grid is rebuilt once, after the loop, because clearing its rows inside the loop
            // would change the SelectedRows collection being enumerated.
            LoadSettings(objTypeSearchSetting);
        }

        private void btnAddDisAttr_Click(object sender, EventArgs e)
        {
            var frmAdd = new FormSearchAttribute(false);
            var result = frmAdd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Keys are lower-cased here and in every other write or removal, so names
                // differing only in case map to the same entry.
                objTypeSearchSetting.propColList[frmAdd.LdapAttribute.ToLower()] = frmAdd.AttrDisplayName;
            }
            frmAdd.Dispose();

            // Runs even when the dialog is cancelled, which simply redraws the unchanged model.
            LoadSettings(objTypeSearchSetting);
        }

        private void btnEditAttr_Click(object sender, EventArgs e)
        {
            //編集対象を取得
            var selObj = (ListItemExtender)lbDisplayAttrs.SelectedItem;
            // With nothing selected there is nothing to edit.
            if (null == selObj)
            {
                return;
            }

            var frmEdit = new FormSearchAttribute(false);
            frmEdit.LoadSettings(selObj.Value.ToString(), selObj.Text);
            var frmResult = frmEdit.ShowDialog();
            if (frmResult == System.Windows.Forms.DialogResult.OK)
            {
                objTypeSearchSetting.propColList[frmEdit.LdapAttribute.ToLower()] = frmEdit.AttrDisplayName;
            }
            frmEdit.Dispose();

            LoadSettings(objTypeSearchSetting);
        }

        private void btnRemoveAttr_Click(object sender, EventArgs e)
        {
            if (null != lbDisplayAttrs.SelectedItems)
            {
                foreach (var item in lbDisplayAttrs.SelectedItems)
                {
                    // Items are removed from the model, not the list box, so the SelectedItems
                    // enumeration stays valid until LoadSettings redraws.
                    objTypeSearchSetting.propColList.Remove((item as ListItemExtender).Value.ToString().ToLower());
                }

                LoadSettings(objTypeSearchSetting);
            }
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveUp();

            // The collection is cleared and refilled in the list box's new order, so its entries
            // follow the displayed order.
            objTypeSearchSetting.propColList.Clear();
            foreach (var item in lbDisplayAttrs.Items)
            {
                objTypeSearchSetting.propColList.Add(((ListItemExtender)item).Value.ToString().ToLower(), ((ListItemExtender)item).Text);
            }
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveDown();

            objTypeSearchSetting.propColList.Clear();
            foreach (var item in lbDisplayAttrs.Items)
            {
                objTypeSearchSetting.propColList.Add(((ListItemExtender)item).Value.ToString().ToLower(), ((ListItemExtender)item).Text);
            }
        }

        /// <summary>
        /// Scans top to bottom so a moved item leaves an unselected item behind it that the next
        /// selected item can pass. Example: A,B,C,D with B and C selected; B moves to 0 (B,A,C,D),
        /// then C passes A, giving B,C,A,D.
        /// </summary>
        public void MoveUp()
        {
            //選択中の項目を上に移動します。
            for (int i = 0; i < lbDisplayAttrs.Items.Count; i++)
            {
                if (lbDisplayAttrs.SelectedIndices.Contains(i) == false)
                {
                    continue;
                }

                bool isBlocked;
                if (i > 0)
                {
                    isBlocked = lbDisplayAttrs.SelectedIndices.Contains(i - 1);
                }
                else
                {
                    // A selected item at the top, or directly under a selected item that could not
                    // move, stays put, so a selected block at the top does not change.
                    isBlocked = true;
                }

                if (isBlocked == false)
                {
                    object item = lbDisplayAttrs.Items[i];
                    lbDisplayAttrs.Items.Remove(item);
                    lbDisplayAttrs.Items.Insert(i - 1, item);
                    // Removing the item clears its selection, so it is selected again at its new
                    // index.
                    lbDisplayAttrs.SetSelected(i - 1, true);
                }
            }
        }


        /// <summary>
        /// Mirrors MoveUp, scanning bottom to top so that selected items at the end of the list
        /// block the ones above them.
        /// </summary>
        public void MoveDown()
        {
            //選択中の項目を下に移動します。
            for (int i = lbDisplayAttrs.Items.Count - 1; i > -1; --i)
            {
                if (lbDisplayAttrs.SelectedIndices.Contains(i) == false)
                {
                    continue;
                }

                bool isBlocked;
                if (i < lbDisplayAttrs.Items.Count - 1)
                {
                    isBlocked = lbDisplayAttrs.SelectedIndices.Contains(i + 1);
                }
                else
                {
                    isBlocked = true;
                }

                if (isBlocked == false)
                {
                    object item = lbDisplayAttrs.Items[i];
                    lbDisplayAttrs.Items.Remove(item);
                    lbDisplayAttrs.Items.Insert(i + 1, item);
                    lbDisplayAttrs.SetSelected(i + 1, true);
                }
            }
        }
    }
}
