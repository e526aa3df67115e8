/*
 * Lists, one per line, the file paths that CdDriveCheckerEx reads from the disc in the given
 * drive. If lookup or reading fails, the exception message is shown instead.
 */
using System;
using System.Windows.Forms;
using CdDrive;

namespace DicomCdChecker
{
	/// <summary>
	/// CDのISO9660パス名一覧
	/// </summary>
	public class CdFileListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox pathListTextBox;

		public CdFileListForm(string drive)
		{
			InitializeComponent();
			Text = "ISO9660パス名一覧 - " + drive;
			try
			{
				pathListTextBox.Lines = CdDriveCheckerEx.GetFileSystemInfo(CdDriveCheckerEx.GetDeviceIdFromDriveLetter(drive)).FilePaths;
			}
			catch (Exception e)
			{
				pathListTextBox.Text = e.Message;
			}
		}

		private void InitializeComponent()
		{
			this.pathListTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// pathListTextBox
			// 
			this.pathListTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pathListTextBox.Multiline = true;
			this.pathListTextBox.Name = "pathListTextBox";
			this.pathListTextBox.ReadOnly = true;
			this.pathListTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.pathListTextBox.WordWrap = false;
			// 
			// CdFileListForm
			// 
			this.ClientSize = new System.Drawing.Size(640, 420);
			this.Controls.Add(this.pathListTextBox);
			this.Name = "CdFileListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
