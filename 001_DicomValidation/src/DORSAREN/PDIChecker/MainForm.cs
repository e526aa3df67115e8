/*
 * Drives a checker window that validates either a CD drive or a folder and shows the results. A
 * 300 ms timer keeps the start toggle enabled only while the chosen target has content. Starting a
 * basic check builds a fresh ValidationMain and runs its start method on a background thread. The
 * nested ValidationEvent carries that thread's callbacks back to the UI thread with BeginInvoke,
 * filling the check list, the result label and the image lists. When Level3 is enabled, checked
 * image rows go to a PDILv3CheckManager, whose callback writes into an extra list column. Flags
 * shared by the timer, both start toggles and the select-all box keep re-entrant CheckedChanged
 * events from undoing each other.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DicomValidation;
using DicomValidation.Validation;
using DicomValidation.LogOutput;
using DicomCdChecker;
using CdDrive;
using DORSAREN.PDIChecker.Properties;

namespace DORSAREN.PDIChecker
{
	/// <summary>
	/// メインフォーム
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
        #region Private メンバ変数
        /// <summary> ログウィンドウ  </summary>
		private LogForm _logForm;

        /// <summary> チェック処理スレッド  </summary>
		private System.Threading.Thread _checkThread;

        /// <summary> ログ出力管理  </summary>
        private LogOutputIF _logOutput;

        /// <summary> チェック管理  </summary>
        private ValidationMain _validationManager;

		// チェック結果表示コールバック用デリゲート
        private delegate void CheckResultCallback(int index, Validate.RSULT result);

        /// <summary> 画像情報リストビュー 項目数  </summary>
		private int _imageInfoListViewColumnsCount;

		// Level3 オプション系追加メンバ変数
		/// <summary>Level3 チェック管理  </summary>
		private PDILv3CheckManager _lv3Checker;
		/// <summary> Level3 チェックボタン活性制御     </summary>
// ReSharper disable once InconsistentNaming
        private bool _isEnabledLv3ChekckStart;
        /// <summary>Level3 選択項目チェックイベント無効  </summary>
        private bool _isSuspendLv3SelectItemCheck;
		#endregion
     
		#region Private UI系メンバ変数
		/// <summary>
		/// Container that owns the timer and the tool tip created against it in
		/// InitializeComponent, so disposing it releases both.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.CheckBox showLogFormCheckBox;
		private System.Windows.Forms.Button dirSelectButton;
		private System.Windows.Forms.TextBox selectDirText;
		private System.Windows.Forms.RadioButton radioFolder;
		private System.Windows.Forms.RadioButton radioCdDrive;
		private System.Windows.Forms.ComboBox comboBoxDrive;
		private System.Windows.Forms.FolderBrowserDialog folderSelectDialog;
		private System.Windows.Forms.CheckBox basicCheckStartCheckBox;
		// チェック結果表示用UI
		private System.Windows.Forms.TabControl detailTabControl;
		private System.Windows.Forms.TabPage checkInfoTabPage;
		private System.Windows.Forms.TabPage imageInfoTabPage;
		private System.Windows.Forms.ListView CheckInfoListView;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TextBox facilityNameTextBox;
		private System.Windows.Forms.TextBox checkDatetimeTextBox;
		private System.Windows.Forms.Label checkResultLabel;
		private System.Windows.Forms.Button reportViewButton;
		// ここから
		private System.Windows.Forms.Label patientCountLabel;
		private System.Windows.Forms.TextBox patientCountTextBox;
		private System.Windows.Forms.Label studyCountLabel;
		private System.Windows.Forms.TextBox studyCountTextBox;
		private System.Windows.Forms.Label seriesCountLabel;
		private System.Windows.Forms.TextBox seriesCountTextBox;

		// ここまで1.0.0.1

		private System.Windows.Forms.Label sizeRankLabel;
		private System.Windows.Forms.Label imageSizeLabel;
		private System.Windows.Forms.TextBox sizeRankTextBox;
		private System.Windows.Forms.TextBox imageSizeTextBox;
		private System.Windows.Forms.TextBox imageCountTextBox;
		private System.Windows.Forms.ListView imageInfoListView;
		private System.Windows.Forms.Label imageSize2Label;
		// 終了ボタン追加 1.0.0.2
		private System.Windows.Forms.Button appEndButton;
		private System.Windows.Forms.CheckBox lv3CheckStartCheckBox;
		private System.Windows.Forms.SplitContainer imageInfoSplitContainer;
		private System.Windows.Forms.ListView otherDirListView;
		private System.Windows.Forms.Button printCDLabelButton;
		private System.Windows.Forms.TextBox mediaCreateDatetimeTextBox;
        /// <summary>
        /// Fires every 300 ms (Interval set in InitializeComponent). Both check flows disable it
        /// while they run and enable it again at their end, so timer_Tick never changes button
        /// states mid-check.
        /// </summary>
        private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.GroupBox driveSelectGroupBox;
		private Button imageInfoViewButton;
		private ToolStripDropDownButton debugToolStripDropDownButton;
		private ToolStripStatusLabel bodyToolStripStatusLabel;
		private ToolStripMenuItem viewDICOMDIRToolStripMenuItem;
		private ToolStripMenuItem viewISO9660PathListToolStripMenuItem;
		private ToolStripMenuItem execExploreToolStripMenuItem;
		private ToolStripDropDownButton propertyToolStripDropDownButton;
		private ToolStripMenuItem initSettingToolStripMenuItem;
		private ToolStripStatusLabel toolStripVersion;
        private Button lv3CheckReportViewButton;
        private CheckBox lv3AllSelectCheckBox;

		/// <summary> 監視対象を変化検知用制御用メンバ変数  </summary>
		private string _oldTagetDirPath = string.Empty;
        /// <summary> 監視対象を変化検知用制御用メンバ変数  </summary>
        private string _oldCheckReportFilePath = string.Empty;

		#endregion

		/// <summary>
		/// プロパティ情報追加
		/// </summary>
		/// <see cref="http://msdn.microsoft.com/ja-jp/library/6k81kh9y.aspx"/>
		/// <seealso cref="http://msdn.microsoft.com/ja-jp/library/hywdff9x.aspx"/>
		public MainForm()
		{
			// Must run first; every step below reads control sizes and controls that it creates.
			InitializeComponent();
            Rectangle screen = Screen.GetWorkingArea(this);
            // Grows the form halfway toward the working area while keeping its aspect ratio.
            // Example: an 800x600 form on a 1600x1000 area gives workW 1200 and workH 800;
            // 1200/800 = 1.5 exceeds 800/600 ≈ 1.333, so workW becomes (int)(800*1.333) = 1066,
            // giving 1066x800.
            if (screen.Width > this.Width && screen.Height > this.Height)
            {
                // ラップトップPCの高解像度対応
                int workW = (int)(Width + (screen.Width - Width) * 0.5);
                int workH = (int)(Height + (screen.Height - Height) * 0.5);
                double ratio = (double)Width / Height;
                if ((double)workW / workH > ratio)
                    workW = (int)(workH * ratio);
                this.Size = new Size(workW, workH);
            }
			// Centres using only the working area's width and height, so with the 1066x800 example
			// on a 1600x1000 area the location is (267, 100).
			this.Location = new Point((screen.Width - Width) / 2, (screen.Height - Height) / 2);

			// Captured right after InitializeComponent, so it counts only the seven designer
			// columns. Later code uses it both as the index of the Level3 result sub-item and as
			// the count to trim back to when that column is removed.
			_imageInfoListViewColumnsCount = imageInfoListView.Columns.Count;


			// The status bar shows the assembly version plus "Level3" or "Level2", depending on
			// the static PDILv3CheckManager.Enabled switch.
			toolStripVersion.Text = string.Format("Ver. {0} [{1}]", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version, 
                PDILv3CheckManager.Enabled ? "Level3" : "Level2");
            // The title gets serial number and user only when a license object exists; otherwise
            // it is left as loaded from resources.
            if (PDILv3CheckManager.License != null)
            {
                Text += string.Format(" - 利用者：{0} {1}", PDILv3CheckManager.License.SerialNo, 
                    PDILv3CheckManager.License.User);
            }
			// Lets folders be dropped anywhere on the target group box, handled by
			// groupBox_DragEnter and groupBox_DragDrop.
			driveSelectGroupBox.AllowDrop = true;

			// ログ表示非表示　初期化
			_logForm = new LogForm();
			// Owning the log window keeps it tied to this form. Handing it the show-log checkbox
			// lets it update that checkbox, which in turn drives its visibility through
			// showLogFormCheckBox_CheckedChanged.
			_logForm.Owner = this;
			_logForm.VisibleCheckBox = showLogFormCheckBox;
        }

		/// <summary>
		/// 使用されているリソースに、クリーンアップを実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed path disposes the container; the base call runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// WM_COPYDATAを監視
		// 影響が大きいのでメソッドはオーバーライドしない
		protected override void WndProc(ref Message m)
		{
			// A WM_COPYDATA payload is unmarshalled from LParam into a COPYDATASTRUCT. The
			// message, like every other one, still goes on to the base handler.
			if (m.Msg == WindowExProcess.WM_COPYDATA)
			{
				WindowExProcess.COPYDATASTRUCT cp =
					(WindowExProcess.COPYDATASTRUCT)m.GetLParam(typeof(WindowExProcess.COPYDATASTRUCT));
			}
			base.WndProc(ref m);
		}

        #region コントロールイベント(form関連)
		/// <summary>
		/// フォームロードイベント
		/// </summary>
		private void this_Load(object sender, EventArgs e)
		{
			// Control setup is deferred to Load so it runs after the constructor has sized the
			// form and created the log window that initControls needs.
			initControls();
        }

        /// <summary>
        /// 監視対象をCDドライブorフォルダを切り替える
        /// </summary>
        private void radioTargetDrive_CheckedChanged(object sender, EventArgs e)
        {
            // CDのドライブ選択
            this.comboBoxDrive.Enabled = radioCdDrive.Checked;
			// フォルダ選択
			selectDirText.Enabled = !radioCdDrive.Checked;
			dirSelectButton.Enabled = !radioCdDrive.Checked;
		}
		#endregion

		#region コントロールイベント(Panel関連)
		/// <summary>
		/// GroupBoxのDragEnterイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void groupBox_DragEnter(object sender, DragEventArgs e)
		{
			// Copy is offered only when isDropEnabeled accepts the data, so non-folder drops show
			// the no-drop cursor.
			if (isDropEnabeled(e.Data))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// GroupBoxのDragDropイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void groupBox_DragDrop(object sender, DragEventArgs e)
		{
			// ディレクトリ指定を選択状態へ
			radioFolder.Checked = true;
			// Selecting the folder radio first makes radioTargetDrive_CheckedChanged enable the
			// text box before the dropped path is written into it.
			selectDirText.Text = getDropText(e.Data);
		}

		/// <summary>
		/// TextBoxのDragEnterイベント
		/// </summary>
		private void textBox_DragEnter(object sender, DragEventArgs e)
		{
			if (isDropEnabeled(e.Data))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// TextBoxのDragDropイベント
		/// </summary>
		private void textBox_DragDrop(object sender, DragEventArgs e)
		{
			((TextBox)sender).Text = getDropText(e.Data);
		}

		/// <summary>
		/// DragDrop受付可能か
		/// </summary>
		private bool isDropEnabeled(IDataObject dragObj)
		{
			// Accepts only file-drop data whose first entry is an existing directory; any further
			// dropped entries are ignored.
			return (dragObj.GetDataPresent(DataFormats.FileDrop) && 
				System.IO.Directory.Exists(getDropText(dragObj)));
		}

		/// <summary>
		/// DragDropされた値取得
		/// </summary>
		private string getDropText(IDataObject dragObj)
		{
			// Takes the first path of the FileDrop string array without autoconverting other
			// formats.
			return ((string[])dragObj.GetData(DataFormats.FileDrop, false))[0];
        }

        /// <summary>
        /// フォーカスが当たった時に全て選択状態にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
		}

		#endregion

		#region コントロールイベント(監視対象(CDドライブ選択/フォルダ選択)関連)
		/// <summary>
		/// ディレクトリ選択ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dirSelectButton_Click(object sender, EventArgs e)
		{
			folderSelectDialog.Description = Properties.Resources.FolderSelectDialog_Text;
			// Starts browsing at the configured media folder, but the current text wins when it is
			// non-empty.
			folderSelectDialog.SelectedPath = Init.mediaDirctory;
			if (!string.IsNullOrEmpty(selectDirText.Text))
			{
				folderSelectDialog.SelectedPath = selectDirText.Text;
			}
			folderSelectDialog.ShowNewFolderButton = false;
			// The text box changes only on OK; on cancel it keeps its previous value.
			if (folderSelectDialog.ShowDialog(this) == DialogResult.OK)
			{
				selectDirText.Text = folderSelectDialog.SelectedPath;
			}
		}

		#endregion

		#region コントロールイベント(基本チェック関連)
		
		/// <summary>
		/// 定期監視イベント
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			// In CD mode the drive is polled on every tick, because a disc can be inserted or
			// ejected at any time. Start is allowed only when GetContentsType reports Exist.
			if (radioCdDrive.Checked)
			{
				// CDドライブ指定時は常時チェック開始ボタン活性状況を確認する
				string cdDriveDeviceName = comboBoxDrive.SelectedItem.ToString();
				CdDriveCheckerEx.ContentsType contentsType = CdDriveCheckerEx.GetContentsType(cdDriveDeviceName);
				basicCheckStartCheckBox.Enabled = contentsType == CdDriveCheckerEx.ContentsType.Exist;
			}
			else if (selectDirText.Text == string.Empty)
			{
				// An empty path always disables start. The remembered path is reset so that typing
				// the same text again is treated as a change.
				basicCheckStartCheckBox.Enabled = false;
				_oldTagetDirPath = selectDirText.Text.Trim();
			}
			else if (selectDirText.Text != _oldTagetDirPath)
			{
                // Directory.Exists runs only when the text differs from the last remembered value.
                // The remembered value is trimmed while the comparison uses the raw text, so text
                // with surrounding spaces is re-checked on every tick.
                basicCheckStartCheckBox.Enabled = Directory.Exists(selectDirText.Text);
				_oldTagetDirPath = selectDirText.Text.Trim();
			}

			// Losing the ability to start a basic check also drops the Level3 flag that
			// viewResultImageInfo set. The last statement then enables Level3 start only when the
			// option is on, that flag is still set and at least one image row is checked.
			if (PDILv3CheckManager.Enabled && !basicCheckStartCheckBox.Enabled)
			{
				_isEnabledLv3ChekckStart = false;
			}

			// 直前の結果表示
			if (_validationManager == null || string.IsNullOrEmpty(_validationManager.ResultReportFilePath))
			{
				// No manager or no report path disables both viewer buttons.
				reportViewButton.Enabled = imageInfoViewButton.Enabled = false;
			}
			else if (_validationManager.ResultReportFilePath != _oldCheckReportFilePath)
			{
				// File.Exists runs once per new report path; while the path stays the same, the
				// buttons keep the state set here or by callbackCheckEnd.
				reportViewButton.Enabled = imageInfoViewButton.Enabled = File.Exists(_validationManager.ResultReportFilePath);
				_oldCheckReportFilePath = _validationManager.ResultReportFilePath;
			}

			// Level3チェックボタン活性状態制御
			// 基本チェック中には行わない
			// データセット取得未の場合も行わない
			lv3CheckStartCheckBox.Enabled = PDILv3CheckManager.Enabled && (_isEnabledLv3ChekckStart) && 
				(imageInfoListView.CheckedItems.Count > 0);
		}

		/// <summary>
		/// Panel上に枠線表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Panel_Paint(object sender, PaintEventArgs e)
		{
			Panel panel = sender as Panel;
			// 枠線の太さ
            const int lineWeight = 2;

			if (panel != null)
			{
				// 指定した色と太さの Pen オブジェクトを作成する
                using (System.Drawing.Pen pen = new Pen(Color.DarkGray, lineWeight))
                {
                    // Insets the border so a 2-pixel pen stays inside the panel. lineWeight/2 is
                    // integer division, giving 1, so a client rectangle at (0,0) of 400x300
                    // becomes (1,1) with size 398x298.
                    Rectangle rc = panel.ClientRectangle;
					// panelコントロールの内部に線が入るように調整する
                    rc.X += (rc.X + Convert.ToInt32(decimal.Floor(Convert.ToDecimal(lineWeight / 2))));
                    rc.Y += (rc.Y + Convert.ToInt32(decimal.Floor(Convert.ToDecimal(lineWeight / 2))));
                    rc.Width -= lineWeight;
                    rc.Height -= lineWeight;

					// 長方形の枠を描く
                    e.Graphics.DrawRectangle(pen, rc);
                }
			}
		}

		/// <summary>
		/// Panelのリサイズイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void Panel_Resize(object sender, EventArgs e)
        {
			// 再描画
			Control panel = sender as Control;
			// Forces a full repaint so Panel_Paint redraws the border at the new size instead of
			// leaving the old edge behind.
			panel.Invalidate();
        }
        #endregion

        #region コントロールイベント(ログ設定関連)
        /// <summary>
        /// ログウィンドウ表示メニューをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showLogFormCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The log window follows the checkbox; checkPDI's caller sets the box to checked so
            // the log is visible during a check.
            _logForm.Visible = showLogFormCheckBox.Checked;
        }
		#endregion

		#region コントロールイベント(基本チェック開始・キャンセル関連)
		/// <summary>
		/// チェック開始・キャンセルのトグルボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void basicCheckStartCheckBox_CheckedChanged(object sender, EventArgs e)
		{
            // The toggle is disabled for the whole handler so the user cannot click it again
            // during start-up or while the stop loop is waiting.
            basicCheckStartCheckBox.Enabled = false;
            if (basicCheckStartCheckBox.Checked)
			{
                try
				{
					// チェック開始 --->
					showLogFormCheckBox.Checked = true;

					// 指定してるメディアをチェック
					checkPDI();
                }
				catch
				{
					// Any exception while starting runs the end callback so the button text,
					// colours, end button, cursor and timer return to their idle state.
					callbackCheckEnd();
				}
			}
			else
			{
				// Unchecking asks the manager to stop first, so the thread has a chance to finish
				// on its own before the wait loop below.
				if (_validationManager != null)
				{
					_validationManager.stopValidation();
				}
				// チェックスレッドをぶっとばす
				if (_checkThread != null)
				{
					// Polls every 200 ms and pumps messages with DoEvents, so queued BeginInvoke
					// callbacks such as callbackCheckEnd can still run. Once 2000 ms have
					// accumulated, Abort is called on each further pass until the thread is no
					// longer alive.
					int i = 0;
					while (_checkThread.IsAlive)
					{
						// とりあえず2秒
						if (i >= 2000)
						{
							_checkThread.Abort();
						}
						i += 200;
						System.Threading.Thread.Sleep(200);
						Application.DoEvents();
					}
				}
            }

            // Re-enabled on both paths; when a start succeeded, the timer is already stopped by
            // callbackCheckStart and does not override this.
            this.basicCheckStartCheckBox.Enabled = true;
        }

		/// <summary>
		/// 結果レポート表示ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReportViewButton_Click(object sender, EventArgs e)
		{
			// Opens the report with the shell's default handler, and only when the path is set and
			// the file still exists.
			if (_validationManager != null && !string.IsNullOrEmpty(_validationManager.ResultReportFilePath)
				&& File.Exists(_validationManager.ResultReportFilePath))
			{
				System.Diagnostics.Process.Start(_validationManager.ResultReportFilePath);
			}
		}

        /// <summary>
        /// 結果レポート表示ボタン(画像情報情報)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageInfoViewButton_Click(object sender, EventArgs e)
        {
            if (_validationManager != null && !string.IsNullOrEmpty(_validationManager.ImageInfoFilePath)
                && File.Exists(_validationManager.ImageInfoFilePath))
            {
                System.Diagnostics.Process.Start(_validationManager.ImageInfoFilePath);
            }
        }

		/// <summary>
		/// CDのレーベル印刷ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrintCDLabelButton_Click(object sender, EventArgs e)
		{
			// Fills the label data from configured settings, falling back to resource placeholder
			// text for each empty setting.
			PrintDataInfo data = new PrintDataInfo();
			data.FacilityName = string.IsNullOrEmpty(Init.medicalInstitutionName) ?
				Properties.Resources.InpFacilityName : Init.medicalInstitutionName;
			// Takes the first image row's second column, which viewResultImageInfo fills as "name
			// (id)". With no rows, the placeholder is used.
			data.PatientName = imageInfoListView.Items.Count > 0 ? imageInfoListView.Items[0].SubItems[1].Text :
			Properties.Resources.InpPatientName;
			// The creation date is today's date formatted year/month/day, not the media creation
			// time shown on the form.
			data.CreateDate = DateTime.Today.ToString("yyyy/MM/dd");
			data.Contact1 = string.IsNullOrEmpty(Init.contact1) ? Properties.Resources.InpContact1 : Init.contact1;
			data.Contact2 = string.IsNullOrEmpty(Init.contact2) ? Properties.Resources.InpContact2 : Init.contact2;
			PrintForm printForm = new PrintForm(data);
			printForm.Show(this);
        }
		#endregion

		#region コントロールイベント(アプリケーション関連)
		/// <summary>
		/// 終了ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AppEndButton_Click(object sender, System.EventArgs e)
		{
			// Closing is blocked in practice during a basic check because callbackCheckStart's
			// caller disables this button until callbackCheckEnd.
			this.Close();
        }
		#endregion

		#region コントロールイベント(Level3拡張機能関連)

		/// <summary>
		/// 画像情報チェック開始・キャンセルのトグルボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Lv3CheckStartCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Disabled while starting; on a successful start it stays disabled until checkLv3End
			// runs.
			lv3CheckStartCheckBox.Enabled = false;
			if (lv3CheckStartCheckBox.Checked)
			{
				try
				{
					// チェック開始
					if (imageInfoListView.CheckedItems.Count > 0)
					{
						checkPDILv3();
					}
				}
				catch
				{
					// A failed start goes straight to the cancel-style end, which restores the
					// controls but does not enable the Level3 report button.
					checkLv3End(true);
				}
			}
			else
			{
				// Unchecking during a run cancels and returns early, leaving the toggle disabled
				// until checkLv3End. checkLv3End itself unchecks the box, which comes back here
				// and calls Cancel again before it re-enables the box.
				if (_lv3Checker != null)
				{
					_lv3Checker.Cancel();
					return;
				}
			}
			// Reached after a start or when no checker exists, so an unchecked box with nothing to
			// cancel becomes clickable again at once.
			lv3CheckStartCheckBox.Enabled = true;
		}

		/// <summary>
		/// Level3結果レポート表示ボタン
		/// </summary>
		private void lv3CheckReportViewButton_Click(object sender, EventArgs e)
		{
			// The report path is always the output folder plus the manager's fixed HTML name. A
			// null checker, which resetImageInfoControls sets, keeps an old file from opening
			// after a new basic check.
			string _checkReportFilePath = Path.Combine(Init.output.outputDirctory, PDILv3CheckManager.ResultHtmlFileName);
			if (_lv3Checker != null && File.Exists(_checkReportFilePath))
			{
				System.Diagnostics.Process.Start(_checkReportFilePath);
			}
		}

        /// <summary>
        /// Level3選択項目全チェック
        /// </summary>
        private void lv3AllSelectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The guard stops this handler from reacting when imageInfoListView_ItemChecked or
            // viewResultImageInfo changes the select-all box.
            if (_isSuspendLv3SelectItemCheck)
            {
                return;
            }

            // イベント無効
            _isSuspendLv3SelectItemCheck = true;

            // リスト全選択/全解除
            if (imageInfoListView != null && imageInfoListView.Items.Count > 0)
            {
                // Raising the flag first means each row's ItemCheck and ItemChecked handlers
                // return at once, so the select-all state is not recalculated once per row.
                foreach (ListViewItem lvItem in imageInfoListView.Items)
                {
                    lvItem.Checked = lv3AllSelectCheckBox.Checked;
                }
            }
            
            // イベント有効
            _isSuspendLv3SelectItemCheck = false;
        }

        /// <summary>
        /// Level3選択項目チェック前
        /// </summary>
        private void imageInfoListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Row checks changed by code while the flag is raised go through unchanged.
            if (_isSuspendLv3SelectItemCheck)
            {
                return;
            }

            // With select-all disabled, as it is before results exist and while a Level3 run is
            // active, a user click is reverted by restoring CurrentValue, so the rows sent to the
            // checker cannot change.
            if (!this.lv3AllSelectCheckBox.Enabled)
            {
                // 全選択無効時は変更不可
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// Level3選択項目チェック後
        /// </summary>
        private void imageInfoListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Keeps the select-all box three-state: 0 checked rows gives Unchecked, all rows gives
            // Checked, otherwise Indeterminate. Example: 3 of 5 checked gives Indeterminate. The
            // flag stops that change from re-entering lv3AllSelectCheckBox_CheckedChanged and
            // re-checking every row.
            if (_isSuspendLv3SelectItemCheck)
            {
                return;
            }

            // イベント無効
            _isSuspendLv3SelectItemCheck = true;

            // 全選択コンボボックス制御
            if (imageInfoListView.CheckedItems.Count == 0)
            {
                lv3AllSelectCheckBox.CheckState = CheckState.Unchecked;
            }
            else if (imageInfoListView.CheckedItems.Count == imageInfoListView.Items.Count)
            {
                lv3AllSelectCheckBox.CheckState = CheckState.Checked;
            }
            else
            {
                lv3AllSelectCheckBox.CheckState = CheckState.Indeterminate;
            }

            // イベント有効
            _isSuspendLv3SelectItemCheck = false;
        }

        #endregion

        #region ツールバー拡張機能系
        
        // 3 プロパティメニュー追加　[ツールバー] ---> 
		/// <summary>
		/// プロパティ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void propertyToolStripDropDownButton_Click(object sender, EventArgs e)
		{
			// The initial settings item is disabled while a basic check is running, since Checked
			// stays true from start to end.
			initSettingToolStripMenuItem.Enabled = !basicCheckStartCheckBox.Checked;
		}

		/// <summary>
		/// 設定初期化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void initSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// After the modal dialog closes, the facility name is reloaded from Init so an edited
			// name shows at once.
			using (InitSettingForm initSettingForm = new InitSettingForm())
			{
				initSettingForm.ShowDialog();
				facilityNameTextBox.Text = Init.medicalInstitutionName;
			}
		}

		/// <summary>
		/// 拡張機能[デバック]
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void debugToolStripDropDownButton_DropDownOpening(object sender, EventArgs e)
		{
			// DICOMDIR and ISO path views require an idle check with a startable target; the ISO
			// list also requires CD mode. Explorer only requires that no check is running.
			viewDICOMDIRToolStripMenuItem.Enabled = (basicCheckStartCheckBox.Enabled && !basicCheckStartCheckBox.Checked);
			viewISO9660PathListToolStripMenuItem.Enabled = (radioCdDrive.Checked && basicCheckStartCheckBox.Enabled && !basicCheckStartCheckBox.Checked);
			execExploreToolStripMenuItem.Enabled = !basicCheckStartCheckBox.Checked;
		}

		/// <summary>
		/// 拡張機能[デバック] DDR表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void viewDICOMDIRToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The root is the selected drive in CD mode, otherwise the typed folder; the DICOMDIR
			// file is looked for directly under it.
			string mediaRootPath = radioCdDrive.Checked ? comboBoxDrive.SelectedItem.ToString() : selectDirText.Text;
			string ddrPath = System.IO.Path.Combine(mediaRootPath, "DICOMDIR");
			if (basicCheckStartCheckBox.Enabled && !basicCheckStartCheckBox.Checked && System.IO.File.Exists(ddrPath))
			{
				using (var _ddrListForm = new DDRListForm(ddrPath))
				{
					_ddrListForm.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// 拡張機能[デバック] ISO9660パス名SJIS出力
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void viewISO9660PathListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The same conditions as at drop-down opening are tested again, because the state can
			// change between opening the menu and clicking.
			if (radioCdDrive.Checked && basicCheckStartCheckBox.Enabled && !basicCheckStartCheckBox.Checked)
			{
				using (var _frm = new CdFileListForm(comboBoxDrive.SelectedItem.ToString()))
				{
					_frm.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// 拡張機能[デバック] Explorer起動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void execExploreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// エクスプローラ起動
			string mediaRootPath = radioCdDrive.Checked ? comboBoxDrive.SelectedItem.ToString() : selectDirText.Text;
			// Explorer gets "/n,/e" alone, or "/n,/e," plus the path when the root exists; for
			// example a D:\ drive gives "/n,/e,D:\".
			string mediaRootDirectoryArg = string.Empty;
			if (!string.IsNullOrEmpty(mediaRootPath) && Directory.Exists(mediaRootPath))
			{
				mediaRootDirectoryArg = "," + mediaRootPath;
			}
			System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo();
			pi.FileName = "explorer.exe";
			pi.Arguments = "/n,/e" + mediaRootDirectoryArg;
			pi.UseShellExecute = false;
			System.Diagnostics.Process.Start(pi);
		}
		#endregion
		#region Private 画面初期化関連

		/// <summary>
		/// 各コントロールを初期化
		/// </summary>
		private void initControls()
		{
			//CDドライブドロップダウンリスト
			comboBoxDrive.Items.Clear();
			// Drive list comes from CdDriveCheckerEx; selecting index 0 ensures SelectedItem is
			// non-null, which timer_Tick and checkPDI rely on in CD mode.
			comboBoxDrive.Items.AddRange(CdDriveCheckerEx.GetDeviceInfos());
			if (comboBoxDrive.Items.Count > 0)
			{
				comboBoxDrive.SelectedIndex = 0;
			}

			// チェック対象テキストボックス
			selectDirText.Text = Init.mediaDirctory;
			// 基本チェック
			basicCheckStartCheckBox.Enabled = false;
			// Starting disabled lets the first timer tick decide whether a check can begin.
			basicCheckStartCheckBox.Checked = false;
            
            // 結果部分のクリア
			resetCheckResultControls();

			/**************** ログ表示部分 ************/
			_logOutput = new LogListOutput(_logForm.LogMessageListBox, this);

			// The log output must exist before initValidation hands it to the manager.
			// viewCheckInfoListView must run after initValidation because it reads the manager's
			// validator list.
			initValidation();

			// チェック項目表示イメージ作成 v3.7_MR_c ---> 
			viewCheckInfoListView();

			// 結果レポート表示　非活性
			reportViewButton.Enabled = imageInfoViewButton.Enabled = false;

			// With no drives, folder mode is forced and CD mode is disabled so SelectedItem is
			// never read on an empty combo box.
			if (comboBoxDrive.Items.Count <= 0)
			{
				this.radioCdDrive.Checked = false;
				this.radioFolder.Checked = true;
				this.radioCdDrive.Enabled = false;
				this.comboBoxDrive.Enabled = false;
				this.selectDirText.Enabled = true;
				this.dirSelectButton.Enabled = true;
				MessageBox.Show("CDドライブが見つかりませんでした。\nアプリケーションを終了し、CDドライブがコンピューターに接続されているか確認してください。\n(このままアプリケーションを続行する場合はディレクトリ指定でのチェックのみが行えます)", "確認",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// Checking CD mode here fires radioTargetDrive_CheckedChanged, which enables the
				// combo box and disables the folder controls.
				this.radioCdDrive.Checked = true;
			}

			// 初期状態で監視を動かす。
			timer.Start();

			// Shows the check-item tab first.
			detailTabControl.SelectedIndex = 0;
		}



		/// <summary>
		/// チェック関連の初期化
		/// </summary>
		private void initValidation()
		{
			// PDIチェック管理
			_validationManager = new ValidationMain(string.Empty);
			// Each call builds a new manager, so report paths and results from a previous run are
			// discarded. The log output and the event bridge must be set before initValidations.
			_validationManager.setLogOutput(_logOutput);
            _validationManager.setValidationEvent(new ValidationEvent(this));
			_validationManager.initValidations();
		}

		/// <summary>
		/// チェック結果のコントロールを初期化
		/// </summary>
		private void resetCheckResultControls()
		{
			// 施設名
			facilityNameTextBox.Text = Init.medicalInstitutionName;
			// メディア作成日時
			mediaCreateDatetimeTextBox.Text = string.Empty;
			// チェック日時
			checkDatetimeTextBox.Text = string.Empty;
			// チェック結果
			checkResultLabel.Text = string.Empty;
			// Window text on control background leaves the empty result label as a plain bordered
			// box.
			checkResultLabel.ForeColor = SystemColors.Window;
			checkResultLabel.BackColor = SystemColors.Control;

			// アノニマイズ製作物情報欄
			checkResultLabel.Text = "";

            // Resetting results also resets the image tab, including removing any Level3 column.
            resetImageInfoControls();
		}

		/// <summary>
		/// 画像情報欄リセット
		/// </summary>
		private void resetImageInfoControls()
		{
			// Clears the six image summary fields that viewResultImageInfo fills.
			patientCountTextBox.Text = string.Empty;
			studyCountTextBox.Text = string.Empty;
			seriesCountTextBox.Text = string.Empty;
			imageCountTextBox.Text = string.Empty;
			imageSizeTextBox.Text = string.Empty;
			sizeRankTextBox.Text = string.Empty;

			// PDI画像
			imageInfoListView.Items.Clear();
			// Level3 追加項目は削除する
			while (imageInfoListView.Columns.Count > _imageInfoListViewColumnsCount)
			{
				// Removes columns from the end until only the designer columns remain, dropping
				// the Level3 result column added per run.
				imageInfoListView.Columns.RemoveAt(imageInfoListView.Columns.Count - 1);
			}
			// PDI以外
			otherDirListView.Items.Clear();

			// Level3 処理項目追加 --->
			bool isLv3Enabled = PDILv3CheckManager.Enabled;
			// Level3 controls and row checkboxes are shown only when the option is enabled; the
			// start and report buttons stay disabled until there are results.
			lv3CheckStartCheckBox.Visible = isLv3Enabled;
			// Level3 全選択 --->
			imageInfoListView.CheckBoxes = isLv3Enabled;
			lv3CheckStartCheckBox.Enabled = false;
            lv3AllSelectCheckBox.Visible = isLv3Enabled;
            // Select-all starts disabled and unchecked, so imageInfoListView_ItemCheck reverts any
            // row click before results exist.
            lv3AllSelectCheckBox.Enabled = lv3AllSelectCheckBox.Checked = false;
			lv3CheckReportViewButton.Visible = isLv3Enabled;
			lv3CheckReportViewButton.Enabled = false;
			// リセットは不要項目も{適当な設定}
			_lv3Checker = null;
		}

		/// <summary>
		/// チェック項目表示イメージ作成
		/// <seealso cref="http://msdn.microsoft.com/ja-jp/library/esc77982.aspx"/>
		/// </summary>
		private void viewCheckInfoListView()
		{
			// Items and groups are rebuilt from scratch so validators from a fresh manager replace
			// the old ones.
			CheckInfoListView.Items.Clear();
			CheckInfoListView.Groups.Clear();

			// The visible number restarts at 1 whenever a group is created; a validator whose
			// group already exists continues from the current count.
			int index = 0;
			// チェック項目管理から監視項目順番に注意して表示イメージ作成
			foreach (OutputIF validater in _validationManager.Validaters)
			{
				// チェック結果のみ対象
				if (!validater.isValidateType)
					continue;

				// グループ追加
				ListViewGroup group = null;
				// Groups are matched by name, so validators sharing a CheckGroupName land in one
				// group.
				foreach (ListViewGroup g in CheckInfoListView.Groups)
				{

					if (g.Name == validater.CheckGroupName)
					{
						group = g;
						break;
					}
				}
				if (group == null)
				{
					index = 0;
					group = CheckInfoListView.Groups.Add(validater.CheckGroupName, validater.CheckGroupName);
				}
				// 項目追加
				ListViewItem item = new ListViewItem(new string[] { (++index).ToString(), validater.Discription, string.Empty });
				// Per-subitem styling lets checkResultCallback colour only the result column.
				item.UseItemStyleForSubItems = false;
				// The tag stores the validator's position in the full list, including the entries
				// skipped above. checkResultCallback matches on it, because the index it receives
				// refers to that full list.
				item.Tag = _validationManager.Validaters.IndexOf(validater);
				item.Group = group;
				CheckInfoListView.Items.Add(item);
			}
		}
		#endregion


		#region Private チェック・中断関連
		#region 基本チェック関連

		/// <summary>
		/// PDIチェック
		/// </summary>
		private void checkPDI()
		{
			// The result area is cleared and the log is reset before a new manager is built, so
			// nothing from the previous run shows during this one.
			resetCheckResultControls();

			_logOutput.Init();
			initValidation();
			// The target comes from the current mode: the selected drive or the typed folder text.
			_validationManager.TargetRootDir = radioCdDrive.Checked ? comboBoxDrive.SelectedItem.ToString() : selectDirText.Text;

			viewCheckInfoListView();

			detailTabControl.SelectedIndex = 0;
			reportViewButton.Enabled = imageInfoViewButton.Enabled = false;

			appEndButton.Enabled = false;

            // チェック開始
			_checkThread = new System.Threading.Thread(_validationManager.start);
			// A background thread does not keep the process alive if the form closes while it is
			// still running.
			_checkThread.IsBackground = true;
			_checkThread.Start();
		}


		/// <summary>
		/// PDIチェック開始 画面イメージ
		/// </summary>
		private void callbackCheckStart()
		{
			// Runs on the UI thread via ValidationEvent.startInitialize. Stopping the timer keeps
			// timer_Tick from changing the start toggle's enabled state during the run.
			this.Cursor = Cursors.AppStarting;
			timer.Enabled = false;

            basicCheckStartCheckBox.Text = Properties.Resources.CheckStartCheckBox_Text_Suspend;
			basicCheckStartCheckBox.BackColor = System.Drawing.Color.LightPink;
			

			// Forces an immediate repaint so the new text and colour show before the worker starts
			// sending results.
			this.Update();
		}

		/// <summary>
		/// チェック結果表示コールバック
		/// </summary>
		/// <param name="index"></param>
		/// <param name="result"></param>
        private void checkResultCallback(int index, Validate.RSULT result)
        {
            // Finds the row whose tag equals the validator index and targets its third column;
            // results for indexes without a row, such as validators that are not check types, are
            // ignored.
            ListViewItem.ListViewSubItem subItem = null;
            foreach (ListViewItem li in CheckInfoListView.Items)
            {
                if (li.Tag.ToString() == index.ToString())
                {
                    subItem = li.SubItems[2];
                    break;
                }
            }
            if (subItem == null)
            {
                return;
            }

            // Converts the enum to display text through a Validate instance. Unchanged text
            // returns early so repeated results do not repaint.
            Validate val = new Validate();
            val.setValidate(result);

            if (subItem.Text == val.ToString())
            {
                return;
            }

			subItem.Text = val.ToString();
			// 以下の配色は、PDIチェッカの設計書([4.3.2 (2) UI仕様])を参照し設定
			switch (result)
			{
				// Colour scheme: PASS is white on blue, WARNING black on yellow, ERROR red on
				// yellow, FATAL white on red. Any other value keeps the text but leaves the
				// colours unchanged.
				case DicomValidation.Validation.Validate.RSULT.PASS:
					subItem.ForeColor = Color.White;
					subItem.BackColor = Color.Blue;
					break;
				case DicomValidation.Validation.Validate.RSULT.WARNING:
					subItem.ForeColor = Color.Black;
					subItem.BackColor = Color.Yellow;
					break;
				case DicomValidation.Validation.Validate.RSULT.ERROR:
					subItem.ForeColor = Color.Red;
					subItem.BackColor = Color.Yellow;
					break;
				case DicomValidation.Validation.Validate.RSULT.FATAL:
					subItem.ForeColor = Color.White;
					subItem.BackColor = Color.Red;
					break;
				default:	// 未チェック
					break;
			}
		}

		/// <summary>
		/// PDIチェック終了
		/// </summary>
        private void callbackCheckEnd()
        {
			// Reads the header fields from the finished report; this runs on the UI thread via
			// endInitialize or after a failed start.
			facilityNameTextBox.Text = _validationManager.ResultReport.baseInfo.getAssigningAuthorityName();
			mediaCreateDatetimeTextBox.Text = _validationManager.ResultReport.baseInfo.getCreateTime();
			checkDatetimeTextBox.Text = _validationManager.ResultReport.baseInfo.getCheckTime();

            // A "Cancel" result shows the resource cancel text in red and skips image info, button
            // enabling and unchecking, because a cancel comes from the user already having
            // unchecked the toggle.
            string txt = _validationManager.ResultReport.baseInfo.getCheckReslt();

			// 結果表示
            // FITチェッカ設計書7.3.3 (2) UI仕様 項番：8 より変更 2018/4/17
            if (txt == "Cancel")                // 中断
            {
                checkResultLabel.Text = Properties.Resources.CheckResultLabel_Text_Cancel;
				checkResultLabel.ForeColor = Color.Red;
				checkResultLabel.BackColor = SystemColors.Control;
            }
            else
            {
                checkResultLabel.Text = txt;

                // The label colour follows the overall result from getAllValidate, using the same
                // scheme as the per-check column.
                Validate val = _validationManager.getAllValidate();
                switch (val.validate)
                {
                    case DicomValidation.Validation.Validate.RSULT.PASS:
                        checkResultLabel.ForeColor = Color.White;
                        checkResultLabel.BackColor = Color.Blue;
                        break;
                    case DicomValidation.Validation.Validate.RSULT.WARNING:
                        checkResultLabel.ForeColor = Color.Black;
                        checkResultLabel.BackColor = Color.Yellow;
                        break;
                    case DicomValidation.Validation.Validate.RSULT.ERROR:
                        checkResultLabel.ForeColor = Color.Red;
                        checkResultLabel.BackColor = Color.Yellow;
                        break;
                    case DicomValidation.Validation.Validate.RSULT.FATAL:
                        checkResultLabel.ForeColor = Color.White;
                        checkResultLabel.BackColor = Color.Red;
                        break;
                    default:
                        checkResultLabel.ForeColor = SystemColors.Window;
                        checkResultLabel.BackColor = SystemColors.Control;
                        break;
                }

                // 画像情報情報
                viewResultImageInfo();

                // Both viewer buttons depend only on whether the main report file exists.
                reportViewButton.Enabled = imageInfoViewButton.Enabled = File.Exists(_validationManager.ResultReportFilePath);

                // Unchecking re-enters basicCheckStartCheckBox_CheckedChanged, which calls
                // stopValidation and waits for the already finishing thread before re-enabling the
                // toggle.
                basicCheckStartCheckBox.Checked = false;
            }

            // Reached on both paths, so the toggle, end button, cursor and timer always return to
            // idle.
            basicCheckStartCheckBox.Text = Properties.Resources.CheckStartCheckBox_Text_Start;
			basicCheckStartCheckBox.BackColor = System.Drawing.Color.PaleTurquoise;

			appEndButton.Enabled = true;

			this.Cursor = Cursors.Default;
            timer.Enabled = true;
		}

		/// <summary>
		/// チェック結果（画像情報）表示
		/// </summary>
		private void viewResultImageInfo()
		{
			// 結果設定完了
			patientCountTextBox.Text = _validationManager.ResultReport.pictureInfo.getPatientCount();
			// Summary counts and sizes are copied as the strings the report returns.
			studyCountTextBox.Text = _validationManager.ResultReport.pictureInfo.getStudyCount();
			seriesCountTextBox.Text = _validationManager.ResultReport.pictureInfo.getSeriesCount();
			imageCountTextBox.Text = _validationManager.ResultReport.pictureInfo.getPictureCount();
			imageSizeTextBox.Text = _validationManager.ResultReport.pictureInfo.getPictureSize();
			sizeRankTextBox.Text = _validationManager.ResultReport.pictureInfo.getSizeRunk();

            // Level3選択項目全チェック
            _isSuspendLv3SelectItemCheck = true;

			// 画像情報リスト表示
            this.lv3AllSelectCheckBox.Enabled = PDILv3CheckManager.Enabled;

            // [PDI画像リスト]表示
            imageInfoListView.Items.Clear();
			// Level3 追加項目は削除する
			while (imageInfoListView.Columns.Count > _imageInfoListViewColumnsCount)
			{
				// Trims to the designer columns before an optional Level3 column is added, so
				// repeated runs never stack extra columns.
				imageInfoListView.Columns.RemoveAt(imageInfoListView.Columns.Count - 1);
			}
			// PDI以外
			otherDirListView.Items.Clear();

			// Level3 処理項目追加 --->
			bool isLv3Enabled = PDILv3CheckManager.Enabled;

			// Level3 処理結果用項目追加
			if (isLv3Enabled)
			{
				// The Level3 result column is appended after the designer columns, so its sub-item
				// index equals _imageInfoListViewColumnsCount.
				ColumnHeader lv3CheckColumn = new ColumnHeader();
				lv3CheckColumn.Width = 90;
				lv3CheckColumn.Text = Properties.Resources.Result_Text;
				lv3CheckColumn.TextAlign = HorizontalAlignment.Center;
				imageInfoListView.Columns.Add(lv3CheckColumn);
			}

			// Summaries are consumed in list order; grouping only compares each one with the first
			// summary of the current group.
			List<ImageInfo.Validation.Summary> imgList = _validationManager.PatientStudySummary.list;
			ImageInfo.Validation.Summary study = null;
			ListViewGroup group = null;
			// PDI画像リスト作成・表示処理
			foreach (ImageInfo.Validation.Summary img in imgList)
			{
				// A new group starts whenever MatchedStudy fails against the current group's first
				// summary. The same study appearing again after a different one therefore gets a
				// second group.
				if (group == null ||
					study == null || !study.MatchedStudy(img))
				{
					// The key is the plain concatenation of patient id, study id and study date.
					string key = img.patientId + img.studyId + img.studyDate;
					string header = string.Format("画像スタディ   患者[{0}] 検査日[{1}]", img.patientName, img.studyDate);
					group = new ListViewGroup(key, header);
					imageInfoListView.Groups.Add(group);
					study = img;
				}
				// Example formatting: count 1234 shows as "1,234" followed by the suffix in the
				// format, and size 5,242,880 bytes shows as "5.0 MB".
				ListViewItem itemLv = new ListViewItem(new string[] { "", 
					string.Format("{0} ({1})", img.patientName, img.patientId),
					string.Format("{0} ({1})", img.studyDate, img.studyId),
					img.modality, img.seriesNo, img.count.ToString("#,##0枚"),
					(img.size / 1024.0 / 1024.0).ToString("#0.0") + " MB" });
				// Level3
				if (isLv3Enabled)
				{
					// An empty extra sub-item gives the Level3 column a slot that checkPDILv3 and
					// checkLv3Callback can write into.
					itemLv.SubItems.Add("");
				}
				itemLv.Tag = img;
				itemLv.Group = group;
				// Rows start checked while the suspend flag is raised, so the ItemCheck handlers
				// neither revert nor recount these changes.
				itemLv.Checked = true;
                itemLv.UseItemStyleForSubItems = false;
				imageInfoListView.Items.Add(itemLv);
			}

			// Level3 参照データセット取得済みフラグ 
			if (isLv3Enabled && (imageInfoListView.Items.Count > 0))
			{
				// Marks that Level3 input data exists and sets select-all to match the all-checked
				// rows, with the flag still raised so the rows are not touched again.
				_isEnabledLv3ChekckStart = true;
                lv3AllSelectCheckBox.Checked = true;
			}

            // Level3選択項目全チェック
            _isSuspendLv3SelectItemCheck = false;

			// PDI以外のディレクトリリスト作成・表示処理
			List<OtherCheck.Validation.OtherDirInfo> otherCheckList = _validationManager.OtherDirDicomChecker.dirInfoList;
			// Non-PDI directories go into the second list; a directory named "IHE_PDI" goes into
			// the first designer group and every other into the second.
			foreach (OtherCheck.Validation.OtherDirInfo otherDir in otherCheckList)
			{
				ListViewItem itemOther = new ListViewItem(new string[] { otherDir.dirName,
						otherDir.count.ToString("#,##0"),
						otherDir.getSize().ToString("#0.0") + " MB" });
				itemOther.Tag = otherDir;
			    itemOther.Group = otherDir.dirName == "IHE_PDI" ? otherDirListView.Groups[0] :
			        otherDirListView.Groups[1];
				otherDirListView.Items.Add(itemOther);
			}
		}
		#endregion

		#region Level3 チェック関連
		/// <summary>
		/// Level3のチェック
		/// </summary>
		private void checkPDILv3()
		{
			// ウェイトカーソル
			Cursor = Cursors.AppStarting;
			// 基本チェック状態監視停止
			timer.Enabled = false;
			// 基本チェック開始の活性制御
			basicCheckStartCheckBox.Enabled = false;
			// 処理状態
			lv3CheckStartCheckBox.Text = Properties.Resources.Lv3CheckStartCheckBox_Text_Suspend;
			lv3CheckStartCheckBox.BackColor = Color.LightPink;

            // 出力/全選択コンボボックス活性制御
            lv3AllSelectCheckBox.Enabled = false;
			// Locks the select-all box and the report button; a disabled select-all also makes
			// imageInfoListView_ItemCheck revert row clicks for the duration of the run.
			lv3CheckReportViewButton.Enabled = false;

            // 処理状態初期化
			foreach (ListViewItem lvItem in imageInfoListView.Items)
			{
				// Clears the previous Level3 result text and colours in every row, checked or not.
				lvItem.SubItems[_imageInfoListViewColumnsCount].Text = string.Empty;
				lvItem.SubItems[_imageInfoListViewColumnsCount].ForeColor = SystemColors.WindowText;
				lvItem.SubItems[_imageInfoListViewColumnsCount].BackColor = SystemColors.Window;
			}

			// コントロール初期化
			Update();

			// The checker receives the tagged summaries in CheckedItems order; checkLv3Callback
			// relies on that same order to map results back to rows.
			List<ImageInfo.Validation.Summary> checkImageInfoList = new List<ImageInfo.Validation.Summary>();
			foreach (ListViewItem checkedItem in imageInfoListView.CheckedItems)
			{
				checkImageInfoList.Add((ImageInfo.Validation.Summary)checkedItem.Tag);
			}
			// The manager is kept in a field so the toggle can cancel it and the report button can
			// test that a run happened.
			_lv3Checker = new PDILv3CheckManager(this, checkLv3Callback, _logOutput);
            _lv3Checker.Check(facilityNameTextBox.Text, _validationManager.TargetRootDir, 
                checkImageInfoList.ToArray(), Init.output.outputDirctory, Init.IsLv3AllFileCheck);
		}

		/// <summary>
		/// チェック結果コールバック
		/// </summary>
		/// <param name="arg"></param>
		private void checkLv3Callback(PDILv3CheckManager.CallbackArg arg)
		{
			// Start needs no UI change; End and Cancel both route to checkLv3End, and only Cancel
			// keeps the report button disabled.
			switch (arg.State)
			{
				case PDILv3CheckManager.CallbackState.Start:
					// 処理なし
					break;
				case PDILv3CheckManager.CallbackState.Result:
					// 処理結果
					try
					{
						// SeriesCount is 1-based: a count of 3 writes to the third checked row's
						// result column.
						int checkIndex = arg.SeriesCount - 1;
						ListViewItem.ListViewSubItem lvSub = imageInfoListView.CheckedItems[checkIndex].SubItems[_imageInfoListViewColumnsCount];
						lvSub.Text = arg.Result;
						switch (arg.Result)
						{
							// The two result texts matched here get white on blue and white on
							// red; any other text gets the default window colours.
							case "パス":
								lvSub.ForeColor = Color.White;
								lvSub.BackColor = Color.Blue;
								break;
							case "エラー":
								lvSub.ForeColor = Color.White;
								lvSub.BackColor = Color.Red;
								break;
							default:
								lvSub.ForeColor = SystemColors.WindowText;
								lvSub.BackColor = SystemColors.Window;
								break;
						}

					}
					catch
					{
						// 本来ありえないので握りつぶす
					}
					break;
				case PDILv3CheckManager.CallbackState.End:
				case PDILv3CheckManager.CallbackState.Cancel:
					checkLv3End(arg.State == PDILv3CheckManager.CallbackState.Cancel);
                    break;
			}
		}

		/// <summary>
		/// Level3チェック終了
		/// </summary>
		private void checkLv3End(bool isCancel)
		{
			// Runs on completion, cancel or failed start; basic checking becomes possible again.
			basicCheckStartCheckBox.Enabled = true;
			lv3CheckStartCheckBox.Text = Properties.Resources.Lv3CheckStartCheckBox_Text_Start;
			lv3CheckStartCheckBox.BackColor = Color.PaleTurquoise;
			// Unchecking re-enters Lv3CheckStartCheckBox_CheckedChanged, which calls Cancel on the
			// existing checker and returns with the toggle disabled; the next line enables it
			// again.
			lv3CheckStartCheckBox.Checked = false;
			// コントロール有効
			lv3CheckStartCheckBox.Enabled = true;
            lv3AllSelectCheckBox.Enabled = true;

			// 中断でない場合、出力結果を表示可能とする
			if (!isCancel)
			{
				// Only a finished run enables the Level3 report button; a cancelled one leaves it
				// disabled.
				lv3CheckReportViewButton.Enabled = true;
			}
			Cursor = Cursors.Default;
			// 基本チェック状態監視開始
			timer.Enabled = true;
		}
        #endregion
		#endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ColumnHeader columnHeaderNo;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			System.Windows.Forms.ColumnHeader columnHeaderCheckDescription;
			System.Windows.Forms.ColumnHeader columnHeaderResult;
			System.Windows.Forms.ColumnHeader columnPatientName;
			System.Windows.Forms.ColumnHeader columnHeaderSudyDate;
			System.Windows.Forms.ColumnHeader columnHeaderModality;
			System.Windows.Forms.ColumnHeader columnHeader1;
			System.Windows.Forms.ColumnHeader columnHeaderCheck;
			System.Windows.Forms.ColumnHeader columnHeaderSeriesNo;
			System.Windows.Forms.ColumnHeader columnHeaderImageCount;
			System.Windows.Forms.ColumnHeader columnHeaderImagesFileSize;
			System.Windows.Forms.ColumnHeader columnHeader2;
			System.Windows.Forms.ColumnHeader columnHeader3;
			System.Windows.Forms.Label mediaCreateDatetimeLabel;
			System.Windows.Forms.Label imageCountLabel;
			System.Windows.Forms.Panel detailPanel;
			System.Windows.Forms.Label checkDatetimeLabel;
			System.Windows.Forms.Label facilityNameLabel;
			System.Windows.Forms.Label detailTitleLabel;
			this.checkDatetimeTextBox = new System.Windows.Forms.TextBox();
			this.mediaCreateDatetimeTextBox = new System.Windows.Forms.TextBox();
			this.facilityNameTextBox = new System.Windows.Forms.TextBox();
			this.checkResultLabel = new System.Windows.Forms.Label();
			this.detailTabControl = new System.Windows.Forms.TabControl();
			this.checkInfoTabPage = new System.Windows.Forms.TabPage();
			this.CheckInfoListView = new System.Windows.Forms.ListView();
			this.imageInfoTabPage = new System.Windows.Forms.TabPage();
			this.lv3CheckReportViewButton = new System.Windows.Forms.Button();
			this.imageInfoSplitContainer = new System.Windows.Forms.SplitContainer();
			this.imageInfoListView = new System.Windows.Forms.ListView();
			this.otherDirListView = new System.Windows.Forms.ListView();
			this.sizeRankLabel = new System.Windows.Forms.Label();
			this.imageSize2Label = new System.Windows.Forms.Label();
			this.imageSizeLabel = new System.Windows.Forms.Label();
			this.lv3CheckStartCheckBox = new System.Windows.Forms.CheckBox();
			this.sizeRankTextBox = new System.Windows.Forms.TextBox();
			this.imageSizeTextBox = new System.Windows.Forms.TextBox();
			this.imageCountTextBox = new System.Windows.Forms.TextBox();
			this.seriesCountTextBox = new System.Windows.Forms.TextBox();
			this.studyCountTextBox = new System.Windows.Forms.TextBox();
			this.patientCountTextBox = new System.Windows.Forms.TextBox();
			this.seriesCountLabel = new System.Windows.Forms.Label();
			this.studyCountLabel = new System.Windows.Forms.Label();
			this.patientCountLabel = new System.Windows.Forms.Label();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.bodyToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.propertyToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.initSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.execExploreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewDICOMDIRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewISO9660PathListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripVersion = new System.Windows.Forms.ToolStripStatusLabel();
			this.showLogFormCheckBox = new System.Windows.Forms.CheckBox();
			this.driveSelectGroupBox = new System.Windows.Forms.GroupBox();
			this.dirSelectButton = new System.Windows.Forms.Button();
			this.selectDirText = new System.Windows.Forms.TextBox();
			this.radioFolder = new System.Windows.Forms.RadioButton();
			this.radioCdDrive = new System.Windows.Forms.RadioButton();
			this.comboBoxDrive = new System.Windows.Forms.ComboBox();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.folderSelectDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.basicCheckStartCheckBox = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.reportViewButton = new System.Windows.Forms.Button();
			this.appEndButton = new System.Windows.Forms.Button();
			this.printCDLabelButton = new System.Windows.Forms.Button();
			this.imageInfoViewButton = new System.Windows.Forms.Button();
			this.lv3AllSelectCheckBox = new System.Windows.Forms.CheckBox();
			columnHeaderNo = new System.Windows.Forms.ColumnHeader();
			columnHeaderCheckDescription = new System.Windows.Forms.ColumnHeader();
			columnHeaderResult = new System.Windows.Forms.ColumnHeader();
			columnPatientName = new System.Windows.Forms.ColumnHeader();
			columnHeaderSudyDate = new System.Windows.Forms.ColumnHeader();
			columnHeaderModality = new System.Windows.Forms.ColumnHeader();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeaderCheck = new System.Windows.Forms.ColumnHeader();
			columnHeaderSeriesNo = new System.Windows.Forms.ColumnHeader();
			columnHeaderImageCount = new System.Windows.Forms.ColumnHeader();
			columnHeaderImagesFileSize = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			mediaCreateDatetimeLabel = new System.Windows.Forms.Label();
			imageCountLabel = new System.Windows.Forms.Label();
			detailPanel = new System.Windows.Forms.Panel();
			checkDatetimeLabel = new System.Windows.Forms.Label();
			facilityNameLabel = new System.Windows.Forms.Label();
			detailTitleLabel = new System.Windows.Forms.Label();
			detailPanel.SuspendLayout();
			this.detailTabControl.SuspendLayout();
			this.checkInfoTabPage.SuspendLayout();
			this.imageInfoTabPage.SuspendLayout();
			this.imageInfoSplitContainer.Panel1.SuspendLayout();
			this.imageInfoSplitContainer.Panel2.SuspendLayout();
			this.imageInfoSplitContainer.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.driveSelectGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// columnHeaderNo
			// 
			resources.ApplyResources(columnHeaderNo, "columnHeaderNo");
			// 
			// columnHeaderCheckDescription
			// 
			resources.ApplyResources(columnHeaderCheckDescription, "columnHeaderCheckDescription");
			// 
			// columnHeaderResult
			// 
			resources.ApplyResources(columnHeaderResult, "columnHeaderResult");
			// 
			// columnPatientName
			// 
			resources.ApplyResources(columnPatientName, "columnPatientName");
			// 
			// columnHeaderSudyDate
			// 
			resources.ApplyResources(columnHeaderSudyDate, "columnHeaderSudyDate");
			// 
			// columnHeaderModality
			// 
			resources.ApplyResources(columnHeaderModality, "columnHeaderModality");
			// 
			// columnHeader1
			// 
			resources.ApplyResources(columnHeader1, "columnHeader1");
			// 
			// columnHeaderCheck
			// 
			resources.ApplyResources(columnHeaderCheck, "columnHeaderCheck");
			// 
			// columnHeaderSeriesNo
			// 
			resources.ApplyResources(columnHeaderSeriesNo, "columnHeaderSeriesNo");
			// 
			// columnHeaderImageCount
			// 
			resources.ApplyResources(columnHeaderImageCount, "columnHeaderImageCount");
			// 
			// columnHeaderImagesFileSize
			// 
			resources.ApplyResources(columnHeaderImagesFileSize, "columnHeaderImagesFileSize");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(columnHeader3, "columnHeader3");
			// 
			// mediaCreateDatetimeLabel
			// 
			resources.ApplyResources(mediaCreateDatetimeLabel, "mediaCreateDatetimeLabel");
			mediaCreateDatetimeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			mediaCreateDatetimeLabel.Name = "mediaCreateDatetimeLabel";
			// 
			// imageCountLabel
			// 
			imageCountLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(imageCountLabel, "imageCountLabel");
			imageCountLabel.Name = "imageCountLabel";
			// 
			// detailPanel
			// 
			resources.ApplyResources(detailPanel, "detailPanel");
			detailPanel.Controls.Add(this.checkDatetimeTextBox);
			detailPanel.Controls.Add(this.mediaCreateDatetimeTextBox);
			detailPanel.Controls.Add(this.facilityNameTextBox);
			detailPanel.Controls.Add(this.checkResultLabel);
			detailPanel.Controls.Add(checkDatetimeLabel);
			detailPanel.Controls.Add(mediaCreateDatetimeLabel);
			detailPanel.Controls.Add(facilityNameLabel);
			detailPanel.Controls.Add(detailTitleLabel);
			detailPanel.Controls.Add(this.detailTabControl);
			detailPanel.Name = "detailPanel";
			detailPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Paint);
			detailPanel.Resize += new System.EventHandler(this.Panel_Resize);
			// 
			// checkDatetimeTextBox
			// 
			resources.ApplyResources(this.checkDatetimeTextBox, "checkDatetimeTextBox");
			this.checkDatetimeTextBox.Name = "checkDatetimeTextBox";
			this.checkDatetimeTextBox.ReadOnly = true;
			// 
			// mediaCreateDatetimeTextBox
			// 
			resources.ApplyResources(this.mediaCreateDatetimeTextBox, "mediaCreateDatetimeTextBox");
			this.mediaCreateDatetimeTextBox.Name = "mediaCreateDatetimeTextBox";
			this.mediaCreateDatetimeTextBox.ReadOnly = true;
			// 
			// facilityNameTextBox
			// 
			resources.ApplyResources(this.facilityNameTextBox, "facilityNameTextBox");
			this.facilityNameTextBox.Name = "facilityNameTextBox";
			this.facilityNameTextBox.ReadOnly = true;
			// 
			// checkResultLabel
			// 
			resources.ApplyResources(this.checkResultLabel, "checkResultLabel");
			this.checkResultLabel.BackColor = System.Drawing.SystemColors.Control;
			this.checkResultLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.checkResultLabel.ForeColor = System.Drawing.SystemColors.Window;
			this.checkResultLabel.Name = "checkResultLabel";
			this.toolTip.SetToolTip(this.checkResultLabel, resources.GetString("checkResultLabel.ToolTip"));
			// 
			// checkDatetimeLabel
			// 
			resources.ApplyResources(checkDatetimeLabel, "checkDatetimeLabel");
			checkDatetimeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			checkDatetimeLabel.Name = "checkDatetimeLabel";
			// 
			// facilityNameLabel
			// 
			resources.ApplyResources(facilityNameLabel, "facilityNameLabel");
			facilityNameLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			facilityNameLabel.Name = "facilityNameLabel";
			// 
			// detailTitleLabel
			// 
			detailTitleLabel.BackColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(detailTitleLabel, "detailTitleLabel");
			detailTitleLabel.ForeColor = System.Drawing.SystemColors.Window;
			detailTitleLabel.Name = "detailTitleLabel";
			// 
			// detailTabControl
			// 
			resources.ApplyResources(this.detailTabControl, "detailTabControl");
			this.detailTabControl.Controls.Add(this.checkInfoTabPage);
			this.detailTabControl.Controls.Add(this.imageInfoTabPage);
			this.detailTabControl.Name = "detailTabControl";
			this.detailTabControl.SelectedIndex = 0;
			// 
			// checkInfoTabPage
			// 
			this.checkInfoTabPage.Controls.Add(this.CheckInfoListView);
			resources.ApplyResources(this.checkInfoTabPage, "checkInfoTabPage");
			this.checkInfoTabPage.Name = "checkInfoTabPage";
			this.checkInfoTabPage.UseVisualStyleBackColor = true;
			// 
			// CheckInfoListView
			// 
			resources.ApplyResources(this.CheckInfoListView, "CheckInfoListView");
			this.CheckInfoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeaderNo,
            columnHeaderCheckDescription,
            columnHeaderResult});
			this.CheckInfoListView.MultiSelect = false;
			this.CheckInfoListView.Name = "CheckInfoListView";
			this.CheckInfoListView.ShowItemToolTips = true;
			this.CheckInfoListView.UseCompatibleStateImageBehavior = false;
			this.CheckInfoListView.View = System.Windows.Forms.View.Details;
			// 
			// imageInfoTabPage
			// 
			this.imageInfoTabPage.Controls.Add(this.lv3CheckReportViewButton);
			this.imageInfoTabPage.Controls.Add(this.imageInfoSplitContainer);
			this.imageInfoTabPage.Controls.Add(this.sizeRankLabel);
			this.imageInfoTabPage.Controls.Add(this.imageSize2Label);
			this.imageInfoTabPage.Controls.Add(this.imageSizeLabel);
			this.imageInfoTabPage.Controls.Add(this.lv3CheckStartCheckBox);
			this.imageInfoTabPage.Controls.Add(this.sizeRankTextBox);
			this.imageInfoTabPage.Controls.Add(this.imageSizeTextBox);
			this.imageInfoTabPage.Controls.Add(this.imageCountTextBox);
			this.imageInfoTabPage.Controls.Add(this.seriesCountTextBox);
			this.imageInfoTabPage.Controls.Add(this.studyCountTextBox);
			this.imageInfoTabPage.Controls.Add(this.patientCountTextBox);
			this.imageInfoTabPage.Controls.Add(imageCountLabel);
			this.imageInfoTabPage.Controls.Add(this.seriesCountLabel);
			this.imageInfoTabPage.Controls.Add(this.studyCountLabel);
			this.imageInfoTabPage.Controls.Add(this.patientCountLabel);
			resources.ApplyResources(this.imageInfoTabPage, "imageInfoTabPage");
			this.imageInfoTabPage.Name = "imageInfoTabPage";
			this.imageInfoTabPage.UseVisualStyleBackColor = true;
			// 
			// lv3CheckReportViewButton
			// 
			resources.ApplyResources(this.lv3CheckReportViewButton, "lv3CheckReportViewButton");
			this.lv3CheckReportViewButton.Name = "lv3CheckReportViewButton";
			this.toolTip.SetToolTip(this.lv3CheckReportViewButton, resources.GetString("lv3CheckReportViewButton.ToolTip"));
			this.lv3CheckReportViewButton.UseVisualStyleBackColor = false;
			this.lv3CheckReportViewButton.Click += new System.EventHandler(this.lv3CheckReportViewButton_Click);
			// 
			// imageInfoSplitContainer
			// 
			resources.ApplyResources(this.imageInfoSplitContainer, "imageInfoSplitContainer");
			this.imageInfoSplitContainer.Name = "imageInfoSplitContainer";
			// 
			// imageInfoSplitContainer.Panel1
			// 
			this.imageInfoSplitContainer.Panel1.Controls.Add(this.lv3AllSelectCheckBox);
			this.imageInfoSplitContainer.Panel1.Controls.Add(this.imageInfoListView);
			// 
			// imageInfoSplitContainer.Panel2
			// 
			this.imageInfoSplitContainer.Panel2.Controls.Add(this.otherDirListView);
			// 
			// imageInfoListView
			// 
			this.imageInfoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeaderCheck,
            columnPatientName,
            columnHeaderSudyDate,
            columnHeaderModality,
            columnHeaderSeriesNo,
            columnHeaderImageCount,
            columnHeaderImagesFileSize});
			resources.ApplyResources(this.imageInfoListView, "imageInfoListView");
			this.imageInfoListView.GridLines = true;
			this.imageInfoListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("imageInfoListView.Groups")))});
			this.imageInfoListView.Name = "imageInfoListView";
			this.imageInfoListView.ShowItemToolTips = true;
			this.imageInfoListView.UseCompatibleStateImageBehavior = false;
			this.imageInfoListView.View = System.Windows.Forms.View.Details;
			this.imageInfoListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.imageInfoListView_ItemChecked);
			this.imageInfoListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.imageInfoListView_ItemCheck);
			// 
			// otherDirListView
			// 
			this.otherDirListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3});
			resources.ApplyResources(this.otherDirListView, "otherDirListView");
			this.otherDirListView.GridLines = true;
			this.otherDirListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("otherDirListView.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("otherDirListView.Groups1")))});
			this.otherDirListView.Name = "otherDirListView";
			this.otherDirListView.ShowItemToolTips = true;
			this.otherDirListView.UseCompatibleStateImageBehavior = false;
			this.otherDirListView.View = System.Windows.Forms.View.Details;
			// 
			// sizeRankLabel
			// 
			this.sizeRankLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.sizeRankLabel, "sizeRankLabel");
			this.sizeRankLabel.Name = "sizeRankLabel";
			// 
			// imageSize2Label
			// 
			this.imageSize2Label.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.imageSize2Label, "imageSize2Label");
			this.imageSize2Label.Name = "imageSize2Label";
			// 
			// imageSizeLabel
			// 
			this.imageSizeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.imageSizeLabel, "imageSizeLabel");
			this.imageSizeLabel.Name = "imageSizeLabel";
			// 
			// lv3CheckStartCheckBox
			// 
			resources.ApplyResources(this.lv3CheckStartCheckBox, "lv3CheckStartCheckBox");
			this.lv3CheckStartCheckBox.BackColor = System.Drawing.Color.PaleTurquoise;
			this.lv3CheckStartCheckBox.Name = "lv3CheckStartCheckBox";
			this.toolTip.SetToolTip(this.lv3CheckStartCheckBox, resources.GetString("lv3CheckStartCheckBox.ToolTip"));
			this.lv3CheckStartCheckBox.UseVisualStyleBackColor = false;
			this.lv3CheckStartCheckBox.CheckedChanged += new System.EventHandler(this.Lv3CheckStartCheckBox_CheckedChanged);
			// 
			// sizeRankTextBox
			// 
			resources.ApplyResources(this.sizeRankTextBox, "sizeRankTextBox");
			this.sizeRankTextBox.Name = "sizeRankTextBox";
			this.sizeRankTextBox.ReadOnly = true;
			// 
			// imageSizeTextBox
			// 
			resources.ApplyResources(this.imageSizeTextBox, "imageSizeTextBox");
			this.imageSizeTextBox.Name = "imageSizeTextBox";
			this.imageSizeTextBox.ReadOnly = true;
			// 
			// imageCountTextBox
			// 
			resources.ApplyResources(this.imageCountTextBox, "imageCountTextBox");
			this.imageCountTextBox.Name = "imageCountTextBox";
			this.imageCountTextBox.ReadOnly = true;
			// 
			// seriesCountTextBox
			// 
			resources.ApplyResources(this.seriesCountTextBox, "seriesCountTextBox");
			this.seriesCountTextBox.Name = "seriesCountTextBox";
			this.seriesCountTextBox.ReadOnly = true;
			// 
			// studyCountTextBox
			// 
			resources.ApplyResources(this.studyCountTextBox, "studyCountTextBox");
			this.studyCountTextBox.Name = "studyCountTextBox";
			this.studyCountTextBox.ReadOnly = true;
			// 
			// patientCountTextBox
			// 
			this.patientCountTextBox.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.patientCountTextBox, "patientCountTextBox");
			this.patientCountTextBox.Name = "patientCountTextBox";
			this.patientCountTextBox.ReadOnly = true;
			// 
			// seriesCountLabel
			// 
			this.seriesCountLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.seriesCountLabel, "seriesCountLabel");
			this.seriesCountLabel.Name = "seriesCountLabel";
			// 
			// studyCountLabel
			// 
			this.studyCountLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.studyCountLabel, "studyCountLabel");
			this.studyCountLabel.Name = "studyCountLabel";
			// 
			// patientCountLabel
			// 
			this.patientCountLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.patientCountLabel, "patientCountLabel");
			this.patientCountLabel.Name = "patientCountLabel";
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bodyToolStripStatusLabel,
            this.propertyToolStripDropDownButton,
            this.debugToolStripDropDownButton,
            this.toolStripVersion});
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Name = "statusStrip";
			// 
			// bodyToolStripStatusLabel
			// 
			this.bodyToolStripStatusLabel.Name = "bodyToolStripStatusLabel";
			resources.ApplyResources(this.bodyToolStripStatusLabel, "bodyToolStripStatusLabel");
			this.bodyToolStripStatusLabel.Spring = true;
			// 
			// propertyToolStripDropDownButton
			// 
			this.propertyToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.initSettingToolStripMenuItem});
			resources.ApplyResources(this.propertyToolStripDropDownButton, "propertyToolStripDropDownButton");
			this.propertyToolStripDropDownButton.Name = "propertyToolStripDropDownButton";
			this.propertyToolStripDropDownButton.Click += new System.EventHandler(this.propertyToolStripDropDownButton_Click);
			// 
			// initSettingToolStripMenuItem
			// 
			this.initSettingToolStripMenuItem.Name = "initSettingToolStripMenuItem";
			resources.ApplyResources(this.initSettingToolStripMenuItem, "initSettingToolStripMenuItem");
			this.initSettingToolStripMenuItem.Click += new System.EventHandler(this.initSettingToolStripMenuItem_Click);
			// 
			// debugToolStripDropDownButton
			// 
			this.debugToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(this.debugToolStripDropDownButton, "debugToolStripDropDownButton");
			this.debugToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.execExploreToolStripMenuItem,
            this.viewDICOMDIRToolStripMenuItem,
            this.viewISO9660PathListToolStripMenuItem});
			this.debugToolStripDropDownButton.Name = "debugToolStripDropDownButton";
			this.debugToolStripDropDownButton.DropDownOpening += new System.EventHandler(this.debugToolStripDropDownButton_DropDownOpening);
			// 
			// execExploreToolStripMenuItem
			// 
			this.execExploreToolStripMenuItem.Name = "execExploreToolStripMenuItem";
			resources.ApplyResources(this.execExploreToolStripMenuItem, "execExploreToolStripMenuItem");
			this.execExploreToolStripMenuItem.Click += new System.EventHandler(this.execExploreToolStripMenuItem_Click);
			// 
			// viewDICOMDIRToolStripMenuItem
			// 
			this.viewDICOMDIRToolStripMenuItem.Name = "viewDICOMDIRToolStripMenuItem";
			resources.ApplyResources(this.viewDICOMDIRToolStripMenuItem, "viewDICOMDIRToolStripMenuItem");
			this.viewDICOMDIRToolStripMenuItem.Click += new System.EventHandler(this.viewDICOMDIRToolStripMenuItem_Click);
			// 
			// viewISO9660PathListToolStripMenuItem
			// 
			this.viewISO9660PathListToolStripMenuItem.Name = "viewISO9660PathListToolStripMenuItem";
			resources.ApplyResources(this.viewISO9660PathListToolStripMenuItem, "viewISO9660PathListToolStripMenuItem");
			this.viewISO9660PathListToolStripMenuItem.Click += new System.EventHandler(this.viewISO9660PathListToolStripMenuItem_Click);
			// 
			// toolStripVersion
			// 
			this.toolStripVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.toolStripVersion.Name = "toolStripVersion";
			resources.ApplyResources(this.toolStripVersion, "toolStripVersion");
			// 
			// showLogFormCheckBox
			// 
			resources.ApplyResources(this.showLogFormCheckBox, "showLogFormCheckBox");
			this.showLogFormCheckBox.Name = "showLogFormCheckBox";
			this.toolTip.SetToolTip(this.showLogFormCheckBox, resources.GetString("showLogFormCheckBox.ToolTip"));
			this.showLogFormCheckBox.UseVisualStyleBackColor = false;
			this.showLogFormCheckBox.CheckedChanged += new System.EventHandler(this.showLogFormCheckBox_CheckedChanged);
			// 
			// driveSelectGroupBox
			// 
			resources.ApplyResources(this.driveSelectGroupBox, "driveSelectGroupBox");
			this.driveSelectGroupBox.Controls.Add(this.dirSelectButton);
			this.driveSelectGroupBox.Controls.Add(this.selectDirText);
			this.driveSelectGroupBox.Controls.Add(this.radioFolder);
			this.driveSelectGroupBox.Controls.Add(this.radioCdDrive);
			this.driveSelectGroupBox.Controls.Add(this.comboBoxDrive);
			this.driveSelectGroupBox.Name = "driveSelectGroupBox";
			this.driveSelectGroupBox.TabStop = false;
			this.driveSelectGroupBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.groupBox_DragDrop);
			this.driveSelectGroupBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.groupBox_DragEnter);
			// 
			// dirSelectButton
			// 
			resources.ApplyResources(this.dirSelectButton, "dirSelectButton");
			this.dirSelectButton.Name = "dirSelectButton";
			this.dirSelectButton.UseVisualStyleBackColor = true;
			this.dirSelectButton.Click += new System.EventHandler(this.dirSelectButton_Click);
			// 
			// selectDirText
			// 
			this.selectDirText.AllowDrop = true;
			resources.ApplyResources(this.selectDirText, "selectDirText");
			this.selectDirText.Name = "selectDirText";
			this.selectDirText.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox_DragDrop);
			this.selectDirText.Enter += new System.EventHandler(this.textBox_Enter);
			this.selectDirText.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox_DragEnter);
			// 
			// radioFolder
			// 
			resources.ApplyResources(this.radioFolder, "radioFolder");
			this.radioFolder.Name = "radioFolder";
			this.radioFolder.UseVisualStyleBackColor = true;
			this.radioFolder.CheckedChanged += new System.EventHandler(this.radioTargetDrive_CheckedChanged);
			// 
			// radioCdDrive
			// 
			resources.ApplyResources(this.radioCdDrive, "radioCdDrive");
			this.radioCdDrive.Name = "radioCdDrive";
			this.radioCdDrive.UseVisualStyleBackColor = true;
			this.radioCdDrive.CheckedChanged += new System.EventHandler(this.radioTargetDrive_CheckedChanged);
			// 
			// comboBoxDrive
			// 
			this.comboBoxDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxDrive, "comboBoxDrive");
			this.comboBoxDrive.Name = "comboBoxDrive";
			// 
			// timer
			// 
			this.timer.Interval = 300;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// basicCheckStartCheckBox
			// 
			resources.ApplyResources(this.basicCheckStartCheckBox, "basicCheckStartCheckBox");
			this.basicCheckStartCheckBox.BackColor = System.Drawing.Color.PaleTurquoise;
			this.basicCheckStartCheckBox.Name = "basicCheckStartCheckBox";
			this.basicCheckStartCheckBox.UseVisualStyleBackColor = false;
			this.basicCheckStartCheckBox.CheckedChanged += new System.EventHandler(this.basicCheckStartCheckBox_CheckedChanged);
			// 
			// reportViewButton
			// 
			resources.ApplyResources(this.reportViewButton, "reportViewButton");
			this.reportViewButton.Name = "reportViewButton";
			this.toolTip.SetToolTip(this.reportViewButton, resources.GetString("reportViewButton.ToolTip"));
			this.reportViewButton.UseVisualStyleBackColor = false;
			this.reportViewButton.Click += new System.EventHandler(this.ReportViewButton_Click);
			// 
			// appEndButton
			// 
			resources.ApplyResources(this.appEndButton, "appEndButton");
			this.appEndButton.BackColor = System.Drawing.Color.LightPink;
			this.appEndButton.Name = "appEndButton";
			this.toolTip.SetToolTip(this.appEndButton, resources.GetString("appEndButton.ToolTip"));
			this.appEndButton.UseVisualStyleBackColor = false;
			this.appEndButton.Click += new System.EventHandler(this.AppEndButton_Click);
			// 
			// printCDLabelButton
			// 
			resources.ApplyResources(this.printCDLabelButton, "printCDLabelButton");
			this.printCDLabelButton.Name = "printCDLabelButton";
			this.toolTip.SetToolTip(this.printCDLabelButton, resources.GetString("printCDLabelButton.ToolTip"));
			this.printCDLabelButton.UseVisualStyleBackColor = false;
			this.printCDLabelButton.Click += new System.EventHandler(this.PrintCDLabelButton_Click);
			// 
			// imageInfoViewButton
			// 
			resources.ApplyResources(this.imageInfoViewButton, "imageInfoViewButton");
			this.imageInfoViewButton.Name = "imageInfoViewButton";
			this.toolTip.SetToolTip(this.imageInfoViewButton, resources.GetString("imageInfoViewButton.ToolTip"));
			this.imageInfoViewButton.UseVisualStyleBackColor = false;
			this.imageInfoViewButton.Click += new System.EventHandler(this.ImageInfoViewButton_Click);
			// 
			// lv3AllSelectCheckBox
			// 
			resources.ApplyResources(this.lv3AllSelectCheckBox, "lv3AllSelectCheckBox");
			this.lv3AllSelectCheckBox.Name = "lv3AllSelectCheckBox";
			this.lv3AllSelectCheckBox.UseVisualStyleBackColor = true;
			this.lv3AllSelectCheckBox.CheckedChanged += new System.EventHandler(this.lv3AllSelectCheckBox_CheckedChanged);
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.appEndButton);
			this.Controls.Add(this.printCDLabelButton);
			this.Controls.Add(this.imageInfoViewButton);
			this.Controls.Add(this.reportViewButton);
			this.Controls.Add(detailPanel);
			this.Controls.Add(this.driveSelectGroupBox);
			this.Controls.Add(this.basicCheckStartCheckBox);
			this.Controls.Add(this.showLogFormCheckBox);
			this.Controls.Add(this.statusStrip);
			this.DoubleBuffered = true;
			this.Name = "MainForm";
			this.Load += new System.EventHandler(this.this_Load);
			detailPanel.ResumeLayout(false);
			detailPanel.PerformLayout();
			this.detailTabControl.ResumeLayout(false);
			this.checkInfoTabPage.ResumeLayout(false);
			this.imageInfoTabPage.ResumeLayout(false);
			this.imageInfoTabPage.PerformLayout();
			this.imageInfoSplitContainer.Panel1.ResumeLayout(false);
			this.imageInfoSplitContainer.Panel1.PerformLayout();
			this.imageInfoSplitContainer.Panel2.ResumeLayout(false);
			this.imageInfoSplitContainer.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.driveSelectGroupBox.ResumeLayout(false);
			this.driveSelectGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region IHE	PDIチェック・中断開始画面イメージ			                     ＣＤ－Ｒ（ValidationEvent）

        /// <summary>
        /// Validation イベント
        /// ＣＤ－Ｒ（ValidationEvent）
        /// </summary>
        private class ValidationEvent : ValidationEventIF
        {
            /// <summary>
            /// The form that callbacks are marshalled to; every method below posts to its UI thread
            /// instead of touching controls from the worker thread.
            /// </summary>
            private MainForm form;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="form"></param>
            public ValidationEvent(MainForm form)
            {
                this.form = form;
            }

            /// <summary>
            /// 初期化開始
            /// </summary>
            public void startInitialize()
            {
                // BeginInvoke queues the call and returns immediately, so the worker does not wait
                // for the UI to repaint.
                form.BeginInvoke(new MethodInvoker(form.callbackCheckStart));
            }

            /// <summary>
            /// チェック結果
            /// </summary>
            /// <param name="index"></param>
            /// <param name="result"></param>
            public void checkResult(int index, Validate.RSULT result)
            {
                // Arguments are boxed into an object array that matches the CheckResultCallback
                // signature and are unboxed when the UI thread invokes it.
                form.BeginInvoke(new CheckResultCallback(form.checkResultCallback), new object[] { index, result });
            }

            /// <summary>
            /// 初期化終了
            /// </summary>
            public void endInitialize()
            {
                // Queued after any result posts that came before it, so the end display runs once
                // the per-check results already sent have been handled.
                form.BeginInvoke(new MethodInvoker(form.callbackCheckEnd));
            }
        }
        #endregion
    }
}
