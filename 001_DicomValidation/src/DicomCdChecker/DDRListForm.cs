/*
 * Reads a DICOMDIR into a patient, study, series and image tree and lists one row per image, with
 * fields in the same order as the eight column headers. Which reader is used depends on whether
 * the Level 3 check is enabled. A read failure adds one row holding the exception message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DicomValidation.Data;

namespace DicomCdChecker
{
	/// <summary>
	/// DICOMDIR一覧 (1画像1行)
	/// </summary>
	public class DDRListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView;

		public DDRListForm(string dicomdirPath)
		{
			InitializeComponent();
			Text = "DICOMDIR一覧 - " + dicomdirPath;
			try
			{
				// ValidationMain.start と同じ読み込み方法を使う
				List<Patient> patientList;
				if (DORSAREN.PDIChecker.PDILv3CheckManager.Enabled)
				{
					patientList = new DDRManagerEx(dicomdirPath).GetImageFileList();
				}
				else
				{
					patientList = new DDRManager(dicomdirPath).GetImageFileList();
				}
				foreach (Patient patient in patientList)
				{
					foreach (Study study in patient.study)
					{
						foreach (Series series in study.series)
						{
							foreach (Image image in series.image)
							{
								listView.Items.Add(new ListViewItem(new string[] {
									patient.id, patient.name, study.getStudyDate(), study.id,
									series.number, series.modality, image.instanceUID, image.filePath }));
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any rows added before the failure stay, and the message row follows them.
				listView.Items.Add(e.Message);
			}
		}

		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView
			// 
			foreach (string header in new string[] { "患者ID", "患者名", "検査日", "検査ID", "シリーズ", "モダリティ", "SOPインスタンスUID", "ファイルID" })
			{
				this.listView.Columns.Add(header, 100);
			}
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.Name = "listView";
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// DDRListForm
			// 
			this.ClientSize = new System.Drawing.Size(820, 420);
			this.Controls.Add(this.listView);
			this.Name = "DDRListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
