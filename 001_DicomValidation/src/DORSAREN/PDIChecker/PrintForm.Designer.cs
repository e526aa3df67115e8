using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace DORSAREN.PDIChecker
{
    public partial class PrintForm : Form
    {
        /// <summary>
        /// millimeters per 1/100 inch
        /// </summary>
        private static readonly float mm_per_0001inch = 0.254f;

        #region Designer

        IContainer components;
        System.Drawing.Printing.PrintDocument printDocument;
        System.Windows.Forms.Button pageSettingButton;
        System.Windows.Forms.PrintPreviewControl printPreviewControl;
        System.Windows.Forms.PageSetupDialog pageSetupDialog;
        System.Windows.Forms.ComboBox printerNameComboBox;
        System.Windows.Forms.Button saveSettingButton;
        System.Windows.Forms.TextBox mediaCreateDateTextBox;
        System.Windows.Forms.TextBox facilityNameTextBox;
        System.Windows.Forms.TextBox patientNameTextBox;
        NumericUpDown CircleDiameterOuterUpDown;
        NumericUpDown CircleDiameterInnerUpDown;
        NumericUpDown zoomUpDown;
        Button refreshBbutton;
        ToolTip toolTip;
        private Button printBbutton;
        private Button cancelButton;
        private CheckBox isPrintGridCheckBox;
        private TextBox contact1TextBox;
        private TextBox contact2TextBox;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label mediaCreateDatetimeLabel;
            System.Windows.Forms.Label patientNameLabel;
            System.Windows.Forms.Label printerNameLabel;
            System.Windows.Forms.Label facilityNameLabel;
            System.Windows.Forms.GroupBox PrintDataGroupBox;
            System.Windows.Forms.GroupBox PrintSettingGroupBox;
            System.Windows.Forms.Label CircleDiameterInnerLabel;
            System.Windows.Forms.Label CircleDiameterOuterLabe;
            System.Windows.Forms.Panel detailPanel;
            System.Windows.Forms.Label detailTitleLabel;
            System.Windows.Forms.Label zoomLabel;
            System.Windows.Forms.Label contactLabel;
            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintForm));

            this.patientNameTextBox = new System.Windows.Forms.TextBox();
            this.mediaCreateDateTextBox = new System.Windows.Forms.TextBox();
            this.facilityNameTextBox = new System.Windows.Forms.TextBox();
            this.CircleDiameterInnerUpDown = new System.Windows.Forms.NumericUpDown();
            this.CircleDiameterOuterUpDown = new System.Windows.Forms.NumericUpDown();
            this.pageSettingButton = new System.Windows.Forms.Button();
            this.printerNameComboBox = new System.Windows.Forms.ComboBox();
            this.saveSettingButton = new System.Windows.Forms.Button();
            this.isPrintGridCheckBox = new System.Windows.Forms.CheckBox();
            this.zoomUpDown = new System.Windows.Forms.NumericUpDown();
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.cancelButton = new System.Windows.Forms.Button();
            this.printBbutton = new System.Windows.Forms.Button();
            this.refreshBbutton = new System.Windows.Forms.Button();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contact1TextBox = new System.Windows.Forms.TextBox();
            this.contact2TextBox = new System.Windows.Forms.TextBox();

            mediaCreateDatetimeLabel = new System.Windows.Forms.Label();
            patientNameLabel = new System.Windows.Forms.Label();
            printerNameLabel = new System.Windows.Forms.Label();
            facilityNameLabel = new System.Windows.Forms.Label();
            PrintDataGroupBox = new System.Windows.Forms.GroupBox();
            PrintSettingGroupBox = new System.Windows.Forms.GroupBox();
            CircleDiameterInnerLabel = new System.Windows.Forms.Label();
            CircleDiameterOuterLabe = new System.Windows.Forms.Label();
            detailPanel = new System.Windows.Forms.Panel();
            detailTitleLabel = new System.Windows.Forms.Label();
            zoomLabel = new System.Windows.Forms.Label();
            contactLabel = new System.Windows.Forms.Label();

            PrintDataGroupBox.SuspendLayout();
            PrintSettingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CircleDiameterInnerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CircleDiameterOuterUpDown)).BeginInit();
            detailPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // mediaCreateDatetimeLabel
            // 
            resources.ApplyResources(mediaCreateDatetimeLabel, "mediaCreateDatetimeLabel");
            mediaCreateDatetimeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            mediaCreateDatetimeLabel.Name = "mediaCreateDatetimeLabel";
            // 
            // patientNameLabel
            // 
            resources.ApplyResources(patientNameLabel, "patientNameLabel");
            patientNameLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            patientNameLabel.Name = "patientNameLabel";
            // 
            // printerNameLabel
            // 
            resources.ApplyResources(printerNameLabel, "printerNameLabel");
            printerNameLabel.Name = "printerNameLabel";
            // 
            // facilityNameLabel
            // 
            resources.ApplyResources(facilityNameLabel, "facilityNameLabel");
            facilityNameLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            facilityNameLabel.Name = "facilityNameLabel";
            // 
            // PrintDataGroupBox
            // 
            resources.ApplyResources(PrintDataGroupBox, "PrintDataGroupBox");
            PrintDataGroupBox.Controls.Add(contactLabel);
            PrintDataGroupBox.Controls.Add(patientNameLabel);
            PrintDataGroupBox.Controls.Add(mediaCreateDatetimeLabel);
            PrintDataGroupBox.Controls.Add(facilityNameLabel);
            PrintDataGroupBox.Controls.Add(this.patientNameTextBox);
            PrintDataGroupBox.Controls.Add(this.mediaCreateDateTextBox);
            PrintDataGroupBox.Controls.Add(this.contact2TextBox);
            PrintDataGroupBox.Controls.Add(this.contact1TextBox);
            PrintDataGroupBox.Controls.Add(this.facilityNameTextBox);
            PrintDataGroupBox.Name = "PrintDataGroupBox";
            PrintDataGroupBox.TabStop = false;
            // 
            // patientNameTextBox
            // 
            resources.ApplyResources(this.patientNameTextBox, "patientNameTextBox");
            this.patientNameTextBox.Name = "patientNameTextBox";
            // 
            // mediaCreateDateTextBox
            // 
            resources.ApplyResources(this.mediaCreateDateTextBox, "mediaCreateDateTextBox");
            this.mediaCreateDateTextBox.Name = "mediaCreateDateTextBox";
            // 
            // facilityNameTextBox
            // 
            resources.ApplyResources(this.facilityNameTextBox, "facilityNameTextBox");
            this.facilityNameTextBox.Name = "facilityNameTextBox";
            // 
            // PrintSettingGroupBox
            // 
            resources.ApplyResources(PrintSettingGroupBox, "PrintSettingGroupBox");
            PrintSettingGroupBox.Controls.Add(this.CircleDiameterInnerUpDown);
            PrintSettingGroupBox.Controls.Add(this.CircleDiameterOuterUpDown);
            PrintSettingGroupBox.Controls.Add(CircleDiameterInnerLabel);
            PrintSettingGroupBox.Controls.Add(CircleDiameterOuterLabe);
            PrintSettingGroupBox.Controls.Add(printerNameLabel);
            PrintSettingGroupBox.Controls.Add(this.pageSettingButton);
            PrintSettingGroupBox.Controls.Add(this.printerNameComboBox);
            PrintSettingGroupBox.Controls.Add(this.saveSettingButton);
            PrintSettingGroupBox.Name = "PrintSettingGroupBox";
            PrintSettingGroupBox.TabStop = false;
            // 
            // CircleDiameterInnerUpDown
            // 
            resources.ApplyResources(this.CircleDiameterInnerUpDown, "CircleDiameterInnerUpDown");
            this.CircleDiameterInnerUpDown.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.CircleDiameterInnerUpDown.Name = "CircleDiameterInnerUpDown";
            // 
            // CircleDiameterOuterUpDown
            // 
            resources.ApplyResources(this.CircleDiameterOuterUpDown, "CircleDiameterOuterUpDown");
            this.CircleDiameterOuterUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.CircleDiameterOuterUpDown.Name = "CircleDiameterOuterUpDown";
            // 
            // CircleDiameterInnerLabel
            // 
            resources.ApplyResources(CircleDiameterInnerLabel, "CircleDiameterInnerLabel");
            CircleDiameterInnerLabel.Name = "CircleDiameterInnerLabel";
            // 
            // CircleDiameterOuterLabe
            // 
            resources.ApplyResources(CircleDiameterOuterLabe, "CircleDiameterOuterLabe");
            CircleDiameterOuterLabe.Name = "CircleDiameterOuterLabe";
            // 
            // pageSettingButton
            // 
            resources.ApplyResources(this.pageSettingButton, "pageSettingButton");
            this.pageSettingButton.Name = "pageSettingButton";
            this.pageSettingButton.UseVisualStyleBackColor = false;
            this.pageSettingButton.Click += new System.EventHandler(this.pageSettingButton_Click);
            // 
            // printerNameComboBox
            // 
            this.printerNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.printerNameComboBox, "printerNameComboBox");
            this.printerNameComboBox.Name = "printerNameComboBox";
            this.printerNameComboBox.SelectedIndexChanged += new System.EventHandler(this.printerNameComboBox_SelectedIndexChanged);
            // 
            // saveSettingButton
            // 
            resources.ApplyResources(this.saveSettingButton, "saveSettingButton");
            this.saveSettingButton.Name = "saveSettingButton";
            this.saveSettingButton.UseVisualStyleBackColor = false;
            this.saveSettingButton.Click += new System.EventHandler(this.saveSettingButton_Click);
            // 
            // detailPanel
            // 
            resources.ApplyResources(detailPanel, "detailPanel");
            detailPanel.Controls.Add(this.isPrintGridCheckBox);
            detailPanel.Controls.Add(this.zoomUpDown);
            detailPanel.Controls.Add(detailTitleLabel);
            detailPanel.Controls.Add(zoomLabel);
            detailPanel.Controls.Add(this.printPreviewControl);
            detailPanel.Controls.Add(this.cancelButton);
            detailPanel.Controls.Add(this.printBbutton);
            detailPanel.Controls.Add(this.refreshBbutton);
            detailPanel.Name = "detailPanel";
            detailPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Paint);
            detailPanel.Resize += new System.EventHandler(this.Panel_Resize);
            // 
            // isPrintGridCheckBox
            // 
            resources.ApplyResources(this.isPrintGridCheckBox, "isPrintGridCheckBox");
            this.isPrintGridCheckBox.Name = "isPrintGridCheckBox";
            this.isPrintGridCheckBox.UseVisualStyleBackColor = true;
            this.isPrintGridCheckBox.CheckedChanged += new System.EventHandler(this.isPrintGridCheckBox_CheckedChanged);
            // 
            // zoomUpDown
            // 
            resources.ApplyResources(this.zoomUpDown, "zoomUpDown");
            this.zoomUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.zoomUpDown.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.zoomUpDown.Name = "zoomUpDown";
            this.zoomUpDown.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // detailTitleLabel
            // 
            detailTitleLabel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(detailTitleLabel, "detailTitleLabel");
            detailTitleLabel.ForeColor = System.Drawing.SystemColors.Window;
            detailTitleLabel.Name = "detailTitleLabel";
            // 
            // zoomLabel
            // 
            resources.ApplyResources(zoomLabel, "zoomLabel");
            zoomLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            zoomLabel.Name = "zoomLabel";
            // 
            // printPreviewControl
            // 
            resources.ApplyResources(this.printPreviewControl, "printPreviewControl");
            this.printPreviewControl.AutoZoom = false;
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.UseAntiAlias = true;
            this.printPreviewControl.Zoom = 0.8D;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.LightPink;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // printBbutton
            // 
            resources.ApplyResources(this.printBbutton, "printBbutton");
            this.printBbutton.BackColor = System.Drawing.Color.PaleTurquoise;
            this.printBbutton.Name = "printBbutton";
            this.printBbutton.UseVisualStyleBackColor = false;
            this.printBbutton.Click += new System.EventHandler(this.printBbutton_Click);
            // 
            // refreshBbutton
            // 
            resources.ApplyResources(this.refreshBbutton, "refreshBbutton");
            this.refreshBbutton.Name = "refreshBbutton";
            this.refreshBbutton.UseVisualStyleBackColor = false;
            this.refreshBbutton.Click += new System.EventHandler(this.refreshBbutton_Click);
            // 
            // printDocument
            // 
            this.printDocument.DocumentName = "PDIチェッカー CDレーベル";
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // pageSetupDialog
            // 
            this.pageSetupDialog.EnableMetric = true;
            // 
            // contact1TextBox
            // 
            resources.ApplyResources(this.contact1TextBox, "contact1TextBox");
            this.contact1TextBox.Name = "contact1TextBox";
            // 
            // contactLabel
            // 
            contactLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(contactLabel, "contactLabel");
            contactLabel.Name = "contactLabel";
            // 
            // contact2TextBox
            // 
            resources.ApplyResources(this.contact2TextBox, "contact2TextBox");
            this.contact2TextBox.Name = "contact2TextBox";
            // 
            // PrintForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(detailPanel);
            this.Controls.Add(PrintSettingGroupBox);
            this.Controls.Add(PrintDataGroupBox);
            this.DoubleBuffered = true;
            this.Name = "PrintForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Shown += new System.EventHandler(this.PrintForm_Shown);
            PrintDataGroupBox.ResumeLayout(false);
            PrintDataGroupBox.PerformLayout();
            PrintSettingGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CircleDiameterInnerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CircleDiameterOuterUpDown)).EndInit();
            detailPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zoomUpDown)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
