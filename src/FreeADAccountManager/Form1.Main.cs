/*
 * Runs the main window's report flow. Picking an object type refills the report list from the
 * settings. Generate stores the type, report and scope, rebuilds the right-click menu of actions
 * for that type, then starts the report worker behind a modal progress dialog. An action on the
 * selected rows collects their distinguished names, asks for any argument it needs and shows one
 * result line per object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FreeADAccountManager
{
    public partial class Form1 : FormBase
    {
        /// <summary>
        /// The grid's columns for the chosen object type: attribute -> caption.
        /// The caption is the attribute, as the report's table names its columns.
        /// </summary>
        private class Presentation
        {
            public ObjectType ObjType;

            public Dictionary<string, string> DataGridViewColumns
            {
                // Built anew on each read, so the grid follows the current search settings;
                // display names are dropped. A type missing from searchPars makes the Dictionary
                // indexer throw.
                get { return CurrentSettings.SearchConfig.searchPars[ObjType].propColList.Keys.ToDictionary(k => k, k => k); }
            }
        }

        private readonly Presentation presentation = new Presentation();
        /// <summary>
        /// Kept parallel to cbFilter.Items: the combo's item i is the text of filters[i]. This is
        /// how btnGenerate_Click turns the selected index back into a filter.
        /// </summary>
        private readonly List<AvailableFilters> filters = new List<AvailableFilters>();
        /// <summary>
        /// A new progress dialog is made for each Generate and disposed once it closes.
        /// </summary>
        private FormProgress formProgress;
        private string data;
        /// <summary>
        /// Fixed when Generate is clicked; later actions use reportObjType even if the combo has
        /// changed since.
        /// </summary>
        private ObjectType reportObjType;
        private AvailableFilters reportFilter;
        private string reportScope;

        public Form1()
        {
            InitializeComponent();
            Form1_UICustomization();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The index moves from -1 to 0, so this fires cbObjType_SelectedIndexChanged, which
            // fills the report list before the form is shown.
            cbObjType.SelectedIndex = 0;
            tbScope.Text = ObjectPickerUtil.GetDomainDN();
            bgwWeb.RunWorkerAsync();
        }

        private void cbObjType_SelectedIndexChanged(object sender, EventArgs e)
        {
            presentation.ObjType = (ObjectType)cbObjType.SelectedItem;
            // Both lists are cleared and refilled together so that their indexes stay aligned.
            filters.Clear();
            cbFilter.Items.Clear();
            foreach (KeyValuePair<AvailableFilters, string> filter in CurrentSettings.GetFilterByCategory((ObjectType)cbObjType.SelectedItem))
            {
                filters.Add(filter.Key);
                cbFilter.Items.Add(filter.Value);
            }
            // GetFilterByCategory must yield at least one entry; otherwise index 0 is out of
            // range.
            cbFilter.SelectedIndex = 0;
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            reportObjType = (ObjectType)cbObjType.SelectedItem;
            reportFilter = filters[cbFilter.SelectedIndex];
            reportScope = tbScope.Text;
            cmsActions.Items.Clear();
            foreach (KeyValuePair<ADAction, string> action in CurrentSettings.GetActionsByCategory(reportObjType))
            {
                // Each item's Tag holds its ADAction, which cmsActions_ItemClicked casts back.
                cmsActions.Items.Add(action.Value).Tag = action.Key;
            }

            formProgress = new FormProgress();
            // The worker is started before ShowDialog, which blocks this handler until the dialog
            // closes. Only then is the dialog disposed.
            bgwReport.RunWorkerAsync();
            formProgress.ShowDialog(this);
            formProgress.Dispose();
        }

        private void SetProgressText(string progressText)
        {
            // BeginInvoke queues the update on the form's UI thread, so it can be called from
            // another thread.
            this.BeginInvoke(new Action(() => formProgress.SetProgressText(progressText)));
        }

        private void SetRecord(List<string> vals)
        {
            // ExecuteReport adds the record to the table it returns, which the grid shows.
        }

        private void menuCsv_Click(object sender, EventArgs e)
        {
            this.ExportCSV();
        }

        private void cmsActions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            cmsActions.Close();
            ADAction action = (ADAction)e.ClickedItem.Tag;
            Dictionary<string, string> selected = new Dictionary<string, string>();
            foreach (DataGridViewRow row in dgvData.SelectedRows)
            {
                // Keys are the rows' distinguished names, so each object appears once. The values
                // start empty, and the message at the end shows each name with whatever value it
                // holds after the action.
                selected[row.Cells["distinguishedname"].Value.ToString()] = string.Empty;
            }

            string arg = null;
            switch (action)
            {
                case ADAction.Join:
                case ADAction.Unjoin:
                    using (FormArgForAction formGroup = new FormArgForAction(AvailableFilters.ByMember, reportObjType))
                    {
                        // Cancelling any argument dialog returns before anything is done to the
                        // objects.
                        if (formGroup.ShowDialog(this) != DialogResult.OK) return;
                        arg = (string)formGroup.ReportArg;
                    }
                    break;
                case ADAction.Move:
                    using (FormScopePicker formScope = new FormScopePicker())
                    {
                        if (formScope.ShowDialog(this) != DialogResult.OK) return;
                        arg = formScope.SelectedScope;
                    }
                    break;
                case ADAction.Reset:
                    using (FormArgText formPassword = new FormArgText(e.ClickedItem.Text, false))
                    {
                        if (formPassword.ShowDialog(this) != DialogResult.OK) return;
                        arg = formPassword.Content;
                    }
                    break;
                case ADAction.SendMail:
                    if (CurrentSettings.MailServerSettings == null)
                    {
                        // Without mail settings, the SMTP settings dialog is opened first. The
                        // action is dropped if no settings exist after it closes.
                        sMTPSettingsToolStripMenuItem_Click(sender, e);
                        if (CurrentSettings.MailServerSettings == null) return;
                    }
                    using (FormArgText formMail = new FormArgText(e.ClickedItem.Text, true))
                    {
                        if (formMail.ShowDialog(this) != DialogResult.OK) return;
                        // Mail uses the scope box's current text, not the scope stored at
                        // Generate.
                        ADActionUtil.SendMails(selected, formMail.Subject, formMail.Content, tbScope.Text);
                    }
                    break;
            }
            // SendMail has already done its work above. Every other action goes to DoActions, with
            // arg still null for any action not handled in the switch.
            if (action != ADAction.SendMail)
            {
                ADActionUtil.DoActions(action, selected, arg, reportObjType, tbScope.Text);
            }

            MessageBox.Show(string.Join(Environment.NewLine, selected.Select(kv => kv.Key + ": " + kv.Value)), e.ClickedItem.Text);
        }
    }
}
