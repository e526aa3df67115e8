/*
 * Licence-agreement dialog showing the text from EULA.GetEULA. Accepting records it through
 * EULA.AcceptEULA and returns OK; declining or Esc returns Cancel without recording anything.
 */
using System;
using System.Windows.Forms;
using DORSAREN.PDILv3Checker.LicenseManage;

namespace DORSAREN.PDIChecker.UC01
{
	/// <summary>
	/// 使用許諾契約(EULA)画面
	/// </summary>
	public class EULAForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox eulaTextBox;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button declineButton;

		public EULAForm()
		{
			InitializeComponent();
			eulaTextBox.Text = EULA.GetEULA();
		}

		private void InitializeComponent()
		{
			this.eulaTextBox = new System.Windows.Forms.TextBox();
			this.acceptButton = new System.Windows.Forms.Button();
			this.declineButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// eulaTextBox
			// 
			this.eulaTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.eulaTextBox.Location = new System.Drawing.Point(12, 12);
			this.eulaTextBox.Multiline = true;
			this.eulaTextBox.ReadOnly = true;
			this.eulaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.eulaTextBox.Size = new System.Drawing.Size(560, 380);
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Location = new System.Drawing.Point(386, 404);
			this.acceptButton.Size = new System.Drawing.Size(90, 28);
			this.acceptButton.Text = "同意する";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// declineButton
			// 
			this.declineButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.declineButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.declineButton.Location = new System.Drawing.Point(482, 404);
			this.declineButton.Size = new System.Drawing.Size(90, 28);
			this.declineButton.Text = "同意しない";
			// 
			// EULAForm
			// 
			this.CancelButton = this.declineButton;
			this.ClientSize = new System.Drawing.Size(584, 444);
			this.Controls.Add(this.eulaTextBox);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.declineButton);
			this.Name = "EULAForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "使用許諾契約";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 同意: 同意を記録して閉じる
		/// </summary>
		private void acceptButton_Click(object sender, EventArgs e)
		{
			EULA.AcceptEULA();
			DialogResult = DialogResult.OK;
		}
	}
}
