/*
 * Runs a report on a background worker and binds the resulting table to the grid. The DoWork
 * handler reads the filter, object type and scope stored on the form. Any argument dialog a filter
 * needs is shown on the UI thread with Invoke, and the worker then calls
 * ADReportUtil.ExecuteReport with progress and record callbacks. The completion handler closes the
 * progress window and sums up the outcome in the result label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace FreeADAccountManager
{
    public partial class Form1 : FormBase
    {
        private void bgwReport_DoWork(object sender, DoWorkEventArgs e)
        {
            // This table only keeps its configured columns while no report has run; each path that
            // runs a report replaces it with the table ExecuteReport returns.
            DataTable data = new DataTable();
            AvailableFilters filterType = this.reportFilter;
            ObjectType objType = this.reportObjType;
            // The filter's description is passed only to the duration dialog as its text.
            String desc = CurrentSettings.GetFilterByCategory(objType)[filterType];
            DialogResult dialogResult = DialogResult.Cancel;

            Dictionary<String, String> searchList = CurrentSettings.SearchConfig.searchPars[objType].propColList;
            foreach (KeyValuePair<string, string> pair in searchList)
            {
                // The pair's Key becomes the column name and its Value the caption shown for that
                // column.
                KeyValuePair<string, string> kv = pair;
                // Invoke blocks the worker until the UI thread has added the column, so every
                // column exists before the switch runs.
                this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                {
                    data.Columns.Add(kv.Key);
                    data.Columns[kv.Key].Caption = kv.Value;
                }));
            }

            ProgressDelegate progress = new ProgressDelegate(SetProgressText);
            AddRecordDelegate update = new AddRecordDelegate(SetRecord);

            // Filters are grouped by which dialog collects their argument, and the default case
            // runs the report without one.
            switch (filterType)
            {
                case AvailableFilters.PasswordGonnaExpire:
                case AvailableFilters.AccountGonnaExpire:
                case AvailableFilters.ByManager:
                case AvailableFilters.ByMember:
                case AvailableFilters.HaveMember:
                    FormArgForAction formArg = new FormArgForAction(filterType, objType);

                    // The dialog must be shown on the UI thread, and Invoke blocks until it
                    // closes, so dialogResult is already set when the next line reads it.
                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                    {
                        dialogResult = formArg.ShowDialog(this);
                    }));

                    // Any result other than OK skips the report and leaves the grid bound to its
                    // earlier data source.
                    if (DialogResult.OK != dialogResult) break;

                    // The report runs on the worker thread and sends progress text and records
                    // back through the two delegates built above.
                    data = ADReportUtil.ExecuteReport(objType, filterType, this.reportScope, formArg.ReportArg, progress, update);

                    // Setting DataSource touches a control, so it is marshalled to the UI thread.
                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a) { this.dgvData.DataSource = data; }));
                    break;
                case AvailableFilters.ListBySpecificAttrWithSpecificValue:
                    // This dialog gets the same filter description as desc, looked up again.
                    ADAccountManager.FormArgSpecific formSpecific = new ADAccountManager.FormArgSpecific(CurrentSettings.GetFilterByCategory(objType)[filterType], objType);

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                    {
                        dialogResult = formSpecific.ShowDialog(this);
                    }));

                    if (DialogResult.OK != dialogResult) break;

                    data = ADReportUtil.ExecuteReport(objType, filterType, this.reportScope, formSpecific.ReportArg, progress, update);

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a) { this.dgvData.DataSource = data; }));
                    break;
                case AvailableFilters.PasswordSetInLastXDays:
                case AvailableFilters.NotLoggedOnInXDays:
                case AvailableFilters.LoggedOnInLastXDays:
                case AvailableFilters.CreatedInLastXDays:
                case AvailableFilters.NotCreatedInLastXDays:
                case AvailableFilters.ModifiedInLastXDays:
                case AvailableFilters.NotModifiedInLastXDays:
                    ADAccountManager.FormArgDuration formArgDur = new ADAccountManager.FormArgDuration(desc);

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                    {
                        dialogResult = formArgDur.ShowDialog(this);
                    }));

                    if (DialogResult.OK != dialogResult) break;

                    data = ADReportUtil.ExecuteReport(objType, filterType, this.reportScope, formArgDur.ReportArg, progress, update);

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a) { this.dgvData.DataSource = data; }));
                    break;
                case AvailableFilters.DeletedFromContainerByDuration:
                    ADAccountManager.FormArgDeletedObjs formDel = new ADAccountManager.FormArgDeletedObjs();

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                    {
                        dialogResult = formDel.ShowDialog(this);
                    }));

                    if (DialogResult.OK != dialogResult) break;

                    data = ADReportUtil.ExecuteReport(objType, filterType, this.reportScope, formDel.ReportArg, progress, update);

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a) { this.dgvData.DataSource = data; }));
                    break;
                default:
                    // This overload takes no report argument, since these filters need no user
                    // input.
                    data = ADReportUtil.ExecuteReport(objType, filterType, this.reportScope, progress, update);

                    this.Invoke(new EventHandler(delegate(Object o, EventArgs a) { this.dgvData.DataSource = data; }));
                    break;
            }
        }

        /// <summary>
        /// The asynchronous operations was completed.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void bgwReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The progress window is closed whether the worker succeeded or threw. If a dialog was
            // cancelled, the grid was not rebound, so the count shown reflects the rows it already
            // held. For example, 25 rows gives format_HaveGot with 25, and zero rows gives
            // format_NoMatch.
            formProgress.Close();

            // The operations has been completed, show the result.
            lblResult.Text = e.Error != null
                ? e.Error.Message
                : dgvData.Rows.Count == 0
                ? Msg.format_NoMatch
                : string.Format(Msg.format_HaveGot, dgvData.Rows.Count);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">// true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only during explicit disposal, and only when the
            // designer created a container for them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed in both cases, after the components.
            base.Dispose(disposing);
        }
    }
}
