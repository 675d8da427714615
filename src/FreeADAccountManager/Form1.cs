/*
 * Copies grid contents into a DataTable for CSV or HTML export after a save dialog, opens settings
 * forms modally, and fills webBrowser1 through a background worker. LoadWebContent runs on the
 * worker thread and writes the shared data field. RunWorkerCompleted then reads that field on the
 * UI thread to choose between showing its text and navigating to a sample URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;

namespace FreeADAccountManager
{
	public partial class Form1 : FormBase
	{
		/// <summary>
		/// Shows a notice, then asks for a file; cancelling exports nothing. Each column header
		/// becomes a DataTable column, and each cell value is stored as a string.
		/// </summary>
		private void ExportCSV()
		{
			MessageBox.Show(Msg.Txt_MsgExportError, Const.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = Msg.Txt_AccountsExport_csv;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			DataTable dataTable = new DataTable();
			foreach (DataGridViewColumn dataGridViewColumn in this.dgvData.Columns)
			{
				dataTable.Columns.Add(dataGridViewColumn.HeaderText);
			}
			foreach (DataGridViewRow dataGridViewRow in this.dgvData.Rows)
			{
				List<string> list = new List<string>();
				foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
				{
					list.Add(dataGridViewCell.Value.ToString());
				}
				dataTable.Rows.Add(list.ToArray());
				// Stops once the third row is added, so a grid of 10 rows yields 3 data rows.
				if (dataTable.Rows.Count == 3)
				{
					break;
				}
			}
			CsvExport.ExportToFile(saveFileDialog.FileName, dataTable);
		}

		/// <summary>
		/// Builds the table as ExportCSV does, with the same three-row limit, then passes it to the
		/// HTML exporter with the "Account" title and blue theme.
		/// </summary>
		private void ExportHtml()
		{
			MessageBox.Show(Msg.Txt_MsgExportError, Const.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = Msg.Txt_AccountsExport_html;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			DataTable dataTable = new DataTable();
			foreach (DataGridViewColumn dataGridViewColumn in this.dgvData.Columns)
			{
				dataTable.Columns.Add(dataGridViewColumn.HeaderText);
			}
			foreach (DataGridViewRow dataGridViewRow in this.dgvData.Rows)
			{
				List<string> list = new List<string>();
				foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
				{
					list.Add(dataGridViewCell.Value.ToString());
				}
				dataTable.Rows.Add(list.ToArray());
				if (dataTable.Rows.Count == 3)
				{
					break;
				}
			}
			HtmlExport.ExportToBrowser(saveFileDialog.FileName, "Account", HtmlTheme.Blue, dataTable);
		}

		private void searchSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormSearchSettings formSearchSettings = new FormSearchSettings();
			formSearchSettings.ShowDialog();
			// Forms shown with ShowDialog are not disposed on close, so Dispose releases them
			// here.
			formSearchSettings.Dispose();
		}

		private void sMTPSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormMail formMail = new FormMail();
			formMail.ShowDialog();
			formMail.Dispose();
		}

		private void menuHtml_Click(object sender, EventArgs e)
		{
			this.ExportHtml();
		}

		private void tsmOnlineHelp_Click(object sender, EventArgs e)
		{
			HtmlExport.OpenInBrowser(ProgInfo.HelpFilePath);
		}

		private void dgvData_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// The menu appears only on a right click while the grid has rows, at the screen cursor
			// position.
			if (this.dgvData.Rows.Count > 0 && e.Button == MouseButtons.Right)
			{
				this.cmsActions.Show(Control.MousePosition);
			}
		}

		/// <summary>
		/// The downloaded text is not kept; data is set only when the download throws.
		/// </summary>
		private void LoadWebContent()
		{
			try
			{
				using (WebClient webClient = new WebClient())
					webClient.DownloadString(ProgInfo.SampleFileURL);
			}
			catch
			{
				// Invoke runs the textBox1 read on the UI thread, since this method runs on the
				// worker thread.
				this.data = (string)this.Invoke(new Func<string>(() => this.textBox1.Text));
			}
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			Console.WriteLine("Loaded: " + e.Url.ToString());
		}

		private void webBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
		{
		}

		private void bgwWeb_DoWork(object sender, DoWorkEventArgs e)
		{
			this.LoadWebContent();
		}

		private void bgwWeb_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A null or empty data field falls back to the sample URL.
			if (string.IsNullOrEmpty(this.data))
			{
				this.webBrowser1.Url = new Uri(ProgInfo.BrowserSampleURL);
			}
			else
			{
				this.webBrowser1.DocumentText = this.data;
			}
		}
	}
}
