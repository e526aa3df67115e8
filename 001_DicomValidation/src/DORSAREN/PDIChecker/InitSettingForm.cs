/*
 * Edits the institution name and two contact lines held in the shared Init settings. The
 * constructor fills the boxes from Init once InitializeComponent has created them. OK copies the
 * boxes back into Init and saves them, closing with OK only if saving succeeds. Cancel closes
 * without touching Init.
 */
using System;
using System.Windows.Forms;
using DicomValidation;
using DORSAREN.PDIChecker.Properties;

namespace DORSAREN.PDIChecker
{
	/// <summary>
	/// 設定画面 (施設名・連絡先)
	/// </summary>
	public class InitSettingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox facilityNameTextBox;
		private System.Windows.Forms.TextBox contact1TextBox;
		private System.Windows.Forms.TextBox contact2TextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public InitSettingForm()
		{
			InitializeComponent();
			facilityNameTextBox.Text = Init.medicalInstitutionName;
			contact1TextBox.Text = Init.contact1;
			contact2TextBox.Text = Init.contact2;
		}

		private void InitializeComponent()
		{
			this.facilityNameTextBox = new System.Windows.Forms.TextBox();
			this.contact1TextBox = new System.Windows.Forms.TextBox();
			this.contact2TextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			addField("施設名", this.facilityNameTextBox, 12);
			addField("連絡先1", this.contact1TextBox, 42);
			addField("連絡先2", this.contact2TextBox, 72);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(236, 108);
			this.okButton.Size = new System.Drawing.Size(80, 26);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(322, 108);
			this.cancelButton.Size = new System.Drawing.Size(80, 26);
			this.cancelButton.Text = "キャンセル";
			// 
			// InitSettingForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(414, 146);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InitSettingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lays out one row: a caption label and its text box at the given top, with the label 3
		/// pixels lower so the text lines up (top 42 puts the box at y 42 and the label at y 45).
		/// </summary>
		private void addField(string caption, TextBox textBox, int top)
		{
			Label label = new Label();
			label.Location = new System.Drawing.Point(12, top + 3);
			label.Size = new System.Drawing.Size(70, 18);
			label.Text = caption;
			textBox.Location = new System.Drawing.Point(88, top);
			textBox.Size = new System.Drawing.Size(314, 19);
			this.Controls.Add(label);
			this.Controls.Add(textBox);
		}

		/// <summary>
		/// OK: 入力値を設定ファイルへ保存する
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Init is changed before the save, so if saving throws, the edited values stay in Init
			// while the dialog stays open.
			Init.medicalInstitutionName = facilityNameTextBox.Text;
			Init.contact1 = contact1TextBox.Text;
			Init.contact2 = contact2TextBox.Text;
			try
			{
				Init.saveEditField();
			}
			catch (Exception ex)
			{
				MessageBox.Show(Resources.InitialSettingsSaveError + "\n" + ex.Message, Resources.MessageCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
