// 警告を無効にする
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DicomCdChecker
{
	/// <summary>
	/// Main window that checks DICOM media from either a CD drive or a folder. A 200 ms timer
	/// switches the check button on only when the chosen source has content or exists. Each check
	/// runs ValidationMain on a background thread and writes its output to the list box.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ComboBox comboBoxDrive;
		public System.Windows.Forms.Button dirSelectButton;
		public System.Windows.Forms.TextBox selectDirText;
		public System.Windows.Forms.RadioButton radioFolder;
		public System.Windows.Forms.RadioButton radioCdDrive;
		public System.Windows.Forms.Button dicomCheckButton;
		private System.Windows.Forms.FolderBrowserDialog folderSelectDialog;
		public System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox listBox;
		public System.Windows.Forms.Button stopButton;
		/// <summary>
		/// Folder text that the timer last checked. While the text stays the same, the timer skips
		/// Directory.Exists. CD mode resets it to "", so going back to folder mode checks the
		/// folder again.
		/// </summary>
		private string checkFolder = "";
		private DicomValidation.LogOutput.LogOutputIF logOutput;
		/// <summary>
		/// Kept so stopButton can ask the running validation to stop. Each click of the check
		/// button replaces it.
		/// </summary>
		private DicomValidation.Validation.ValidationMain validation;
		public System.Windows.Forms.Button DDRListFormButton;

		[STAThread]
		static void Main()
		{
			// The principal policy has to be set before Thread.CurrentPrincipal is read, so that
			// the cast to WindowsPrincipal below gets a Windows principal.
			AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
			System.Security.Principal.WindowsPrincipal p = (System.Security.Principal.WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;
			if (!p.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
			{
				MessageBox.Show("このプログラムの実行には管理者権限が必要です。", "実行権限なし",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				// A non-administrator gets the warning and the process ends without creating the
				// form.
				return;
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.comboBoxDrive = new System.Windows.Forms.ComboBox();
			this.radioCdDrive = new System.Windows.Forms.RadioButton();
			this.radioFolder = new System.Windows.Forms.RadioButton();
			this.selectDirText = new System.Windows.Forms.TextBox();
			this.dirSelectButton = new System.Windows.Forms.Button();
			this.dicomCheckButton = new System.Windows.Forms.Button();
			this.folderSelectDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.listBox = new System.Windows.Forms.ListBox();
			this.stopButton = new System.Windows.Forms.Button();
			this.DDRListFormButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// comboBoxDrive
			// 
			this.comboBoxDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDrive.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.comboBoxDrive.Location = new System.Drawing.Point(104, 21);
			this.comboBoxDrive.Name = "comboBoxDrive";
			this.comboBoxDrive.Size = new System.Drawing.Size(88, 24);
			this.comboBoxDrive.TabIndex = 0;
			this.comboBoxDrive.SelectedIndexChanged += new System.EventHandler(this.comboBoxDrive_SelectedIndexChanged);
			// 
			// radioCdDrive
			// 
			this.radioCdDrive.AutoSize = true;
			this.radioCdDrive.Checked = true;
			this.radioCdDrive.Location = new System.Drawing.Point(8, 26);
			this.radioCdDrive.Name = "radioCdDrive";
			this.radioCdDrive.Size = new System.Drawing.Size(74, 16);
			this.radioCdDrive.TabIndex = 4;
			this.radioCdDrive.TabStop = true;
			this.radioCdDrive.Text = "CDドライブ";
			this.radioCdDrive.UseVisualStyleBackColor = true;
			this.radioCdDrive.CheckedChanged += new System.EventHandler(this.radioCdDrive_CheckedChanged);
			// 
			// radioFolder
			// 
			this.radioFolder.AutoSize = true;
			this.radioFolder.Location = new System.Drawing.Point(8, 58);
			this.radioFolder.Name = "radioFolder";
			this.radioFolder.Size = new System.Drawing.Size(72, 16);
			this.radioFolder.TabIndex = 4;
			this.radioFolder.Text = "ディレクトリ";
			this.radioFolder.UseVisualStyleBackColor = true;
			this.radioFolder.CheckedChanged += new System.EventHandler(this.radioFolder_CheckedChanged);
			// 
			// selectDirText
			// 
			this.selectDirText.AllowDrop = true;
			this.selectDirText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.selectDirText.Location = new System.Drawing.Point(104, 57);
			this.selectDirText.Name = "selectDirText";
			this.selectDirText.Size = new System.Drawing.Size(586, 19);
			this.selectDirText.TabIndex = 5;
			this.selectDirText.DragDrop += new System.Windows.Forms.DragEventHandler(this.selectDirText_DragDrop);
			this.selectDirText.Enter += new System.EventHandler(this.selectDirText_Enter);
			this.selectDirText.DragEnter += new System.Windows.Forms.DragEventHandler(this.selectDirText_DragEnter);
			// 
			// dirSelectButton
			// 
			this.dirSelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dirSelectButton.Location = new System.Drawing.Point(696, 57);
			this.dirSelectButton.Name = "dirSelectButton";
			this.dirSelectButton.Size = new System.Drawing.Size(20, 19);
			this.dirSelectButton.TabIndex = 6;
			this.dirSelectButton.Text = "...";
			this.dirSelectButton.UseVisualStyleBackColor = true;
			this.dirSelectButton.Click += new System.EventHandler(this.dirSelectButton_Click);
			// 
			// dicomCheckButton
			// 
			this.dicomCheckButton.Location = new System.Drawing.Point(8, 83);
			this.dicomCheckButton.Name = "dicomCheckButton";
			this.dicomCheckButton.Size = new System.Drawing.Size(91, 31);
			this.dicomCheckButton.TabIndex = 7;
			this.dicomCheckButton.Text = "チェック開始";
			this.dicomCheckButton.UseVisualStyleBackColor = true;
			this.dicomCheckButton.Click += new System.EventHandler(this.dicomCheckButton_Click);
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 200;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// listBox
			// 
			this.listBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.listBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listBox.FormattingEnabled = true;
			this.listBox.HorizontalExtent = 1200;
            this.listBox.HorizontalScrollbar = true;
			this.listBox.Location = new System.Drawing.Point(8, 120);
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(708, 303);
			this.listBox.TabIndex = 11;
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(105, 83);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(91, 31);
			this.stopButton.TabIndex = 7;
			this.stopButton.Text = "中 断";
			this.stopButton.UseVisualStyleBackColor = true;
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// DDRListFormButton
			// 
			this.DDRListFormButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DDRListFormButton.Location = new System.Drawing.Point(574, 83);
			this.DDRListFormButton.Name = "DDRListFormButton";
			this.DDRListFormButton.Size = new System.Drawing.Size(142, 31);
			this.DDRListFormButton.TabIndex = 7;
			this.DDRListFormButton.Text = "DICOMDIR一覧表示";
			this.DDRListFormButton.UseVisualStyleBackColor = true;
			this.DDRListFormButton.Click += new System.EventHandler(this.DDRListFormButton_Click);
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(728, 435);
			this.Controls.Add(this.listBox);
			this.Controls.Add(this.DDRListFormButton);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.dicomCheckButton);
			this.Controls.Add(this.dirSelectButton);
			this.Controls.Add(this.selectDirText);
			this.Controls.Add(this.radioFolder);
			this.Controls.Add(this.radioCdDrive);
			this.Controls.Add(this.comboBoxDrive);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DicomCDチェック";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public FormMain()
		{
			// More than one process with this process's name means another copy is running. The
			// process then exits with code 9 before any control is built.
			if (System.Diagnostics.Process.GetProcessesByName(
					System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
			{
				MessageBox.Show("多重起動はできません。");
				System.Environment.Exit(9);
			}

			InitializeComponent();

			comboBoxDrive.Items.Clear();
			// The drive list is filled before Load runs. FormMain_Load reads an empty list as
			// "folder-only mode".
			comboBoxDrive.Items.AddRange(
					CdDrive.CdDriveCheckerEx.GetDeviceInfos());
			if (comboBoxDrive.Items.Count > 0)
			{
				comboBoxDrive.SelectedIndex = 0;
			}
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The instance is not kept. If it throws, the process exits with code 8 before the
				// static Init values below are read.
				DicomValidation.Init ini = new DicomValidation.Init();
			}
			catch (Exception ex)
			{
				MessageBox.Show("設定ファイルの読み込みに失敗しました。\n" + ex.Message,
					"設定ファイル",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				System.Environment.Exit(8);
			}

			// This must exist before any check starts, because dicomCheckButton_Click calls Init
			// on it.
			logOutput = new DicomValidation.LogOutput.LogListOutput(
					listBox, this);

			selectDirText.Text = DicomValidation.Init.mediaDirctory;
			selectDirText.Enabled = false;
			dirSelectButton.Enabled = false;
			stopButton.Enabled = false;
			// With no drives, folder mode is forced and the CD controls are disabled for the rest
			// of the session.
			if (comboBoxDrive.Items.Count <= 0)
			{
				radioFolder.Checked = true;
				radioCdDrive.Enabled = false;
				comboBoxDrive.Enabled = false;
				selectDirText.Enabled = true;
				dirSelectButton.Enabled = true;
				MessageBox.Show(
					"CDドライブが見つかりませんでした。\nアプリケーションを終了し、"
					+ "CDドライブがコンピューターに接続されているか確認してください。"
					+ "\n(このままアプリケーションを続行する場合はディレクトリ指定"
					+ "でのチェックのみが行えます)",
					"確認",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void dirSelectButton_Click(object sender, System.EventArgs e)
		{
			folderSelectDialog.Description = "フォルダを指定してください。";
			folderSelectDialog.SelectedPath = DicomValidation.Init.mediaDirctory;
			// A non-empty text box overrides the stored media directory as the dialog's starting
			// folder.
			if (!"".Equals(selectDirText.Text))
			{
				folderSelectDialog.SelectedPath = selectDirText.Text;
			}
			folderSelectDialog.ShowNewFolderButton = false;
			if (folderSelectDialog.ShowDialog(this) == DialogResult.OK)
			{
				selectDirText.Text = folderSelectDialog.SelectedPath;
				// The chosen folder is stored back into Init, so the next dialog opens there.
				DicomValidation.Init.setMediaDirctory(
						folderSelectDialog.SelectedPath);
			}
		}

		private void radioCdDrive_CheckedChanged(
				object sender, System.EventArgs e)
		{
			comboBoxDrive.Enabled = true;
			selectDirText.Enabled = false;
			dirSelectButton.Enabled = false;
		}

		private void radioFolder_CheckedChanged(
				object sender, System.EventArgs e)
		{
			comboBoxDrive.Enabled = false;
			selectDirText.Enabled = true;
			dirSelectButton.Enabled = true;
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// CD mode asks the drive for its contents on every tick, so inserting or ejecting a
			// disc switches the button within about 200 ms.
			if (radioCdDrive.Checked)
			{
				string devicePath = comboBoxDrive.SelectedItem.ToString();
				CdDrive.CdDriveCheckerEx.ContentsType contents =
						CdDrive.CdDriveCheckerEx.GetContentsType(devicePath);
				if (contents == CdDrive.CdDriveCheckerEx.ContentsType.Exist)
				{
					dicomCheckButton.Enabled = true;
				}
				else
				{
					dicomCheckButton.Enabled = false;
				}
				checkFolder = "";
			}
			else
			{
				// A box holding only whitespace disables the button. For other text, Exists runs
				// once per change. For example, after "C:\data" has been checked, later ticks do
				// nothing until the text changes.
				if ("".Equals(selectDirText.Text.Trim()))
				{
					checkFolder = "";
					dicomCheckButton.Enabled = false;
				}
				else if (!checkFolder.Equals(selectDirText.Text))
				{
					if (System.IO.Directory.Exists(selectDirText.Text))
					{
						dicomCheckButton.Enabled = true;
					}
					else
					{
						dicomCheckButton.Enabled = false;
					}
					checkFolder = selectDirText.Text;
				}
			}
		}

		private void dicomCheckButton_Click(
				object sender, System.EventArgs e)
		{
			string mediaPath;
			if (radioCdDrive.Checked)
			{
				mediaPath = comboBoxDrive.SelectedItem.ToString();
			}
			else
			{
				mediaPath = selectDirText.Text;
			}

            // The output is reset before a new ValidationMain is created and given this output.
            logOutput.Init();

            validation = new
				DicomValidation.Validation.ValidationMain(mediaPath);
			validation.setLogOutput(logOutput);
			validation.setValidationEvent(
				new DicomValidation.LogOutput.ValidationEvent(this));
			// Logging and the event sink must be set, and initValidations called, before start
			// runs on the worker thread.
			validation.initValidations();

			Thread thread = new Thread(validation.start);
			// As a background thread, it does not keep the process alive after the form closes.
			thread.IsBackground = true;
			thread.Start();
		}

		private void comboBoxDrive_SelectedIndexChanged(
				object sender, System.EventArgs e)
		{
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			// This is null until the first check starts, so clicking stop before any check does
			// nothing.
			if (validation != null)
			{
				validation.stopValidation();
			}
		}

		private void selectDirText_Enter(object sender, System.EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			textBox.SelectAll();
		}

		private void selectDirText_DragEnter(
				object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void selectDirText_DragDrop(object sender,
				System.Windows.Forms.DragEventArgs e)
		{
			string[] fileNames = (string[])e.Data.GetData(
					DataFormats.FileDrop, false);
			// Only the first dropped item is used. A dropped file is replaced by the folder that
			// holds it, and anything else leaves the text unchanged.
			string dragPath = fileNames[0];
			if (System.IO.Directory.Exists(dragPath))
			{
				((TextBox)sender).Text = dragPath;
			}
			else if (System.IO.File.Exists(dragPath))
			{
				((TextBox)sender).Text = System.IO.Path.GetDirectoryName(
						dragPath);
			}
		}

		private void DDRListFormButton_Click(
				object sender, System.EventArgs e)
		{
			string mediaPath;
			if (radioCdDrive.Checked)
			{
				mediaPath = comboBoxDrive.SelectedItem.ToString();
			}
			else
			{
				mediaPath = selectDirText.Text;
			}
			// The DICOMDIR file is taken from the root of the chosen source. For example,
			// "C:\media" becomes "C:\media\DICOMDIR".
			mediaPath = System.IO.Path.Combine(mediaPath, "DICOMDIR");

			DDRListForm ddrForm = new DDRListForm(mediaPath);
			// Shown modeless, so the main form stays usable and several list windows can be open
			// at once.
			ddrForm.Show();
		}
	}
}
