/*
 * Shows log lines in an owner-drawn list. A close by the user only hides the window and clears the
 * linked check box, so the same list keeps collecting output.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DORSAREN.PDIChecker
{
	/// <summary>
	/// ログウィンドウ
	/// </summary>
	public class LogForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox logMessageListBox;

		public LogForm()
		{
			InitializeComponent();
		}

		/// <summary> 表示状態を連動させるチェックボックス  </summary>
		public CheckBox VisibleCheckBox { get; set; }

		/// <summary> ログ出力先リスト (LogListOutput が色付けして描画する)  </summary>
		public ListBox LogMessageListBox
		{
			get { return logMessageListBox; }
		}

		private void InitializeComponent()
		{
			this.logMessageListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// logMessageListBox
			// 
			this.logMessageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logMessageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.logMessageListBox.HorizontalExtent = 1200;
			this.logMessageListBox.HorizontalScrollbar = true;
			this.logMessageListBox.IntegralHeight = false;
			this.logMessageListBox.Name = "logMessageListBox";
			// 
			// LogForm
			// 
			this.ClientSize = new System.Drawing.Size(720, 400);
			this.Controls.Add(this.logMessageListBox);
			this.Name = "LogForm";
			this.ShowInTaskbar = false;
			this.Text = "ログ";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogForm_FormClosing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 閉じるボタンでは破棄せず非表示にする (次のチェックも同じリストに出力するため)
		/// </summary>
		private void LogForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				// VisibleCheckBox must be assigned before the user can close the window.
				VisibleCheckBox.Checked = false;
			}
		}
	}
}
