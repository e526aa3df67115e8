/*
 * Loads label settings and fills a form that previews and prints a ring-shaped disc label, with
 * text and images placed by those settings. The Shown handler runs first: it fills the text boxes
 * from the print data, loads the saved settings, lists the installed printers, applies the saved
 * printer, page and circle values, and only then attaches the document to the preview. Once
 * attached, every preview refresh and every print calls printDocument_PrintPage. That handler
 * reads the current control values and the shared settings object, so it needs the settings to be
 * loaded first. The page setup, circle sizes and printer choice can be written back through
 * savePrinterSetting.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DORSAREN.PDIChecker
{
    public partial class PrintForm : Form
    {
        /// <summary>
        /// Holds the settings loaded in PrintForm_Shown; it is the source of the draw items that
        /// PrintPage lays out, and savePrinterSetting writes into it before it is stored again.
        /// </summary>
        private PrintSettings _printSetting;
        /// <summary>
        /// Print data shown in the text boxes; PrintForm_Shown reads its fields without a null
        /// check.
        /// </summary>
        private PrintDataInfo _cdPrintDataInfo;

        /// <summary>
        /// Passes null, so the data has to be given through CdPrintDataInfo before the form is
        /// shown.
        /// </summary>
        public PrintForm() : this(null)
        {

        }

        public PrintForm(PrintDataInfo printDataInfo)
        {
            InitializeComponent();

            _cdPrintDataInfo = printDataInfo;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public PrintDataInfo CdPrintDataInfo
        {
            get { return
                    _cdPrintDataInfo; }
            set { _cdPrintDataInfo = value; }
        }

        /// <summary>
        /// Runs once the form is on screen, so message boxes have a visible owner and Close can end
        /// the form before any setup work.
        /// </summary>
        private void PrintForm_Shown(object sender, EventArgs e)
        {
            if (PrinterSettings.InstalledPrinters.Count <= 0)
            {
                // Repaints the form before the modal message so the window does not appear
                // half-drawn behind it.
                Refresh();
                showError(PDIChecker.Properties.Resources.PrinterNotFound);
                Close();
                return;
            }

            facilityNameTextBox.Text = _cdPrintDataInfo.FacilityName;
            patientNameTextBox.Text = _cdPrintDataInfo.PatientName;
            mediaCreateDateTextBox.Text = _cdPrintDataInfo.CreateDate;
            contact1TextBox.Text = _cdPrintDataInfo.Contact1;
            contact2TextBox.Text = _cdPrintDataInfo.Contact2;

            // Paints the filled fields before the settings file is read.
            Refresh();

            try
            {
                _printSetting = PrintSettingsFactory.Deserialize();
            }
            catch (Exception ex)
            {
                // The resource text holds literal backslash-n sequences; Replace turns them into
                // line breaks before the settings file name is put into the message.
                showError(string.Format(
                    PDIChecker.Properties.Resources.PrintSettingGetError.Replace("\\n","\n"),
                                       PrintSettingsFactory.SETTING_FILENAME) + ex.Message);
                Close();
                return;
            }

            // The printer list has to be filled before initPrinterSetting, because setting
            // SelectedItem to a name that is not in Items does not select anything.
            initPrinterCombo();

            initPrinterSetting();

            // If _printSetting does not have any printer name, Initialize PrintDocument property to default a printer
            if (printerNameComboBox.SelectedIndex < 0 && 
                !string.IsNullOrEmpty(printDocument.PrinterSettings.PrinterName))
            {
                // Selecting the item raises SelectedIndexChanged, which writes the same name back
                // into printDocument.
                printerNameComboBox.SelectedItem = printDocument.PrinterSettings.PrinterName;
            }

            // The spinner holds a percentage, e.g. 90 gives a zoom of 0.9.
            printPreviewControl.Zoom = (double)zoomUpDown.Value / 100;
            // Assigned last, because a preview is rendered through PrintPage, which reads
            // _printSetting and the circle sizes that the steps above set.
            printPreviewControl.Document = printDocument;
        }

        void Panel_Paint(object sender, PaintEventArgs e)
        {
            Panel p = sender as Panel;
            int lineWidth = 2;

            if (p == null)
                return;

            using (Pen pen = new Pen(Color.DarkGray, lineWidth))
            {
                // Draw Border
                var r = p.ClientRectangle;
                // lineWidth / 2 is integer division, so the offset is 1 for a width of 2;
                // ClientRectangle starts at 0,0, so X and Y become 1.
                r.X += r.X + Convert.ToInt32(decimal.Floor(Convert.ToDecimal(lineWidth / 2)));
                r.Y += r.Y + Convert.ToInt32(decimal.Floor(Convert.ToDecimal(lineWidth / 2)));
                // Shrinking by the full pen width keeps both edges of the 2-unit pen inside the
                // panel.
                r.Width -= lineWidth;
                r.Height -= lineWidth;
                e.Graphics.DrawRectangle(pen, r);
            }
        }

        void Panel_Resize(object sender, EventArgs e)
        {
            Control c = sender as Control;
            // Forces a repaint so the border from Panel_Paint is redrawn at the new size.
            c.Invalidate();
        }

        // +++++++++++++++++++++++++++++++++++++++++++++++++++++
        // Event handler about button
        // +++++++++++++++++++++++++++++++++++++++++++++++++++++

        private void printerNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs both on user choice and when code sets SelectedItem, keeping the document's
            // printer in step with the combo box.
            printDocument.PrinterSettings.PrinterName = (String)printerNameComboBox.SelectedItem;
        }

        private void pageSettingButton_Click(object sender, EventArgs e)
        {
            pageSetupDialog.PrinterSettings = printDocument.PrinterSettings;
            pageSetupDialog.PageSettings = printDocument.DefaultPageSettings;

            // Only on OK are the dialog's page settings given to the document and the preview
            // rendered again; Cancel leaves the document as it was.
            if (pageSetupDialog.ShowDialog(this) == DialogResult.OK)
            {
                printDocument.DefaultPageSettings = pageSetupDialog.PageSettings;
                printPreviewControl.InvalidatePreview();
            }
        }

        private void saveSettingButton_Click(object sender, EventArgs e)
        {
            savePrinterSetting();            
        }

        private void isPrintGridCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Reuses the refresh handler so the grid change shows in the preview.
            refreshBbutton.PerformClick();
        }

        private void refreshBbutton_Click(object sender, EventArgs e)
        {
            printPreviewControl.Zoom = (double)zoomUpDown.Value / 100;
            printPreviewControl.InvalidatePreview();
        }

        private void printBbutton_Click(object sender, EventArgs e)
        {
            printDocument.Print();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        // +++++++++++++++++++++++++++++++++++++++++++++++++++++
        // Event handler about Printing
        // +++++++++++++++++++++++++++++++++++++++++++++++++++++

        void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintDocument p = (PrintDocument)sender;

            // From here on every coordinate and size is in millimetres, matching the circle
            // diameters and the settings values.
            e.Graphics.PageUnit = GraphicsUnit.Millimeter;

            // MarginBounds is in hundredths of an inch; e.g. a 100 margin becomes 25.4 mm, the
            // top-left corner of the outer circle.
            float x = toMillimeter(e.MarginBounds.X);
            float y = toMillimeter(e.MarginBounds.Y);

            RectangleF outerCircle = new RectangleF(x, y, (float)CircleDiameterOuterUpDown.Value, 
                                                         (float)CircleDiameterOuterUpDown.Value);
            // For outer 120 and inner 40, the code below puts the inner circle at x + 60 - 20 = x
            // + 40, centred in the outer one.
            RectangleF innerCircle = new RectangleF(0,0, (float)CircleDiameterInnerUpDown.Value,
                                                         (float)CircleDiameterInnerUpDown.Value);

            // location of InnerCircle
            innerCircle.X = outerCircle.X + (float)CircleDiameterOuterUpDown.Value / 2 - 
                                            (float)CircleDiameterInnerUpDown.Value / 2;
            innerCircle.Y = outerCircle.Y + (float)CircleDiameterOuterUpDown.Value / 2 - 
                                            (float)CircleDiameterInnerUpDown.Value / 2;

            // create Clipping path in order to make printing area to doughnuts shaped
            using (GraphicsPath ringPath = new GraphicsPath())
            {
                // With the default Alternate fill mode, the area inside both ellipses counts as
                // outside the path, so the clip is the ring and everything drawn below is cut to
                // it.
                ringPath.AddEllipse(outerCircle);
                ringPath.AddEllipse(innerCircle);
                e.Graphics.Clip = new Region(ringPath);
            }

            // Circle outlines are drawn only in the preview, never on the printed disc.
            if (p.PrintController.IsPreview)
            {
                using (Pen myPen = new Pen(Color.Black, 0.5f))
                {
                    e.Graphics.DrawEllipse(myPen, outerCircle);
                    e.Graphics.DrawEllipse(myPen, innerCircle);
                }
            }

            
            if (isPrintGridCheckBox.Checked)
            {
                using (Pen myPen = new Pen(Color.Blue, 0.75f))
                using (Font gridFont = new Font("Arial", 7))
                using (StringFormat verticalFormat = new StringFormat(StringFormatFlags.DirectionVertical))
                using (StringFormat gridFormat = new StringFormat())
                {
                    myPen.DashStyle = DashStyle.Dot;

                    // The crosshair and the labels below pass through the outer circle's centre.
                    float centerX = outerCircle.X + outerCircle.Width / 2;
                    float centerY = outerCircle.Y + outerCircle.Height / 2;
                    // The vertical line runs from the top of the outer circle down by its
                    // diameter, and the horizontal one across by the same length; width and height
                    // are both the outer diameter.
                    e.Graphics.DrawEllipse(myPen, outerCircle);
                    e.Graphics.DrawEllipse(myPen, innerCircle);
                    e.Graphics.DrawLine(myPen, 
                        centerX, y, 
                        centerX, y + outerCircle.Width);
                    e.Graphics.DrawLine(myPen,
                        x, centerY,
                        x + outerCircle.Height, centerY);

                    // Positioning information
                    e.Graphics.DrawString(
                        string.Format("X,Y={0},{1}", centerX, y),
                        gridFont,
                        Brushes.Blue,
                        centerX + 0.2f, y + 0.2f,
                        verticalFormat);
                    // The labels show the crosshair positions in millimetres, the first written
                    // vertically along the vertical line.
                    e.Graphics.DrawString(
                        string.Format("X,Y={0},{1}", x, centerY),
                        gridFont,
                        Brushes.Blue,
                        x + 0.2f, centerY + 0.2f,
                        gridFormat);
                }

            }

            // Each item is placed relative to the margin corner, using left, top, width and height
            // in millimetres parsed from its strings.
            foreach (PrintSettingsItem pitem in _printSetting.DrawItems)
            {
                try
                {
                    RectangleF rect = new RectangleF(x + float.Parse(pitem.left),
                                        y + float.Parse(pitem.top),
                                        float.Parse(pitem.width),
                                        float.Parse(pitem.height));
                    string str = pitem.value;

                    // For images the value is a file path, and the image is stretched to fill
                    // rect.
                    if (pitem.type == "Image")
                    {
                        using (System.Drawing.Image img = System.Drawing.Image.FromFile(str))
                        {
                            e.Graphics.DrawImage(img, rect);
                        }
                        continue;
                    }

                    // These types take their text from the text boxes, so edits on the form show
                    // in the print; any other type draws its value unchanged.
                    switch (pitem.type)
                    {
                        case "FacilityName": str = facilityNameTextBox.Text; break;
                        case "PatientName": str = patientNameTextBox.Text; break;
                        case "CreateDate": str = mediaCreateDateTextBox.Text; break;
                        case "Contact1": str = contact1TextBox.Text; break;
                        case "Contact2": str = contact2TextBox.Text; break;
                    }
                    StringFormat form = new StringFormat();
                    form.Alignment = StringAlignment.Near;
                    form.LineAlignment = StringAlignment.Near;
                    using (Font font = new Font(pitem.fontFamily, float.Parse(pitem.fontSize)))
                    e.Graphics.DrawString(str,
                                    font,
                                    Brushes.Black,
                                    rect,
                                    form);
                    // A parse error, a missing image file or a bad font skips only that item, so
                    // the remaining items are still drawn.
                    form.Dispose();
                }
                catch
                { 
                    // No process, Only ignore
                }
            }
        }

        // +++++++++++++++++++++++++++++++++++++++++++++++++++++
        // Utility method
        // +++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void initPrinterCombo()
        {
            // Lists every installed printer name; printer names are compared against these strings
            // elsewhere.
            printerNameComboBox.Items.Clear();
            for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
            {
                printerNameComboBox.Items.Add(PrinterSettings.InstalledPrinters[i]);
            }
        }

        /// <summary>
        /// Initialize printer settings screen
        /// </summary>
        private void initPrinterSetting()
        {
            // Any exception stops the remaining steps and shows a message, but the form stays open
            // with whatever was applied up to that point.
            try
            {
                // basic setting
                printerNameComboBox.SelectedItem = _printSetting.Printer.name;

                // page
                printDocument.DefaultPageSettings.Landscape = (_printSetting.PrintPage.landscape == "1");

                PaperSize paperSize = null;
                // Paper sizes come from the printer chosen above, so a printer that has no paper
                // of the saved name keeps its current size.
                PrinterSettings printerSettings = printDocument.PrinterSettings;
                foreach (PaperSize size in printerSettings.PaperSizes)
                {
                    if (size.PaperName == _printSetting.PrintPage.paperName)
                    {
                        paperSize = size;
                        break;
                    }
                }
                if (paperSize != null)
                {
                    printDocument.DefaultPageSettings.PaperSize = paperSize;
                }
                // Saved margins are millimetres; e.g. 10 mm becomes 10 / 0.254 = 39.37, rounded to
                // 39 hundredths of an inch.
                printDocument.DefaultPageSettings.Margins.Left = to0001Inch(float.Parse(_printSetting.PrintPage.Margin.left));
                printDocument.DefaultPageSettings.Margins.Top = to0001Inch(float.Parse(_printSetting.PrintPage.Margin.top));
                printDocument.DefaultPageSettings.Margins.Right = to0001Inch(float.Parse(_printSetting.PrintPage.Margin.raight));
                printDocument.DefaultPageSettings.Margins.Bottom = to0001Inch(float.Parse(_printSetting.PrintPage.Margin.bottom));

                
                // CircleDiameter
                CircleDiameterOuterUpDown.Value = int.Parse(_printSetting.PrintPage.CircleDiameter.outer);
                // Setting Value outside the spinner's range (inner up to 80, outer up to 200, set
                // at design time) throws and lands in the catch below.
                CircleDiameterInnerUpDown.Value = int.Parse(_printSetting.PrintPage.CircleDiameter.inner);
            }
            catch (Exception ex)
            {
                showError(PDIChecker.Properties.Resources.PrinterInitError.Replace("\\n","\n") + ex.Message);
            }
        }

        /// <summary>
        /// Save printer setting to xml file
        /// </summary>
        private void savePrinterSetting()
        {
            try
            {
                // Copies the current printer, page and circle values into the shared settings
                // object and stores it; the same object is then used by later previews.
                _printSetting.Printer.name =
                    printDocument.PrinterSettings.PrinterName;

                _printSetting.PrintPage.landscape =
                    (printDocument.DefaultPageSettings.Landscape ? "1" : "0");
                _printSetting.PrintPage.paperName =
                    printDocument.DefaultPageSettings.PaperSize.PaperName;
                // Converting back rounds to two decimals, so the round trip is not exact: 39 ×
                // 0.254 = 9.906 gives 9.91, not the 10 that was loaded.
                _printSetting.PrintPage.Margin.left =
                    toMillimeter(printDocument.DefaultPageSettings.Margins.Left).ToString();
                _printSetting.PrintPage.Margin.top =
                    toMillimeter(printDocument.DefaultPageSettings.Margins.Top).ToString();
                _printSetting.PrintPage.Margin.raight =
                    toMillimeter(printDocument.DefaultPageSettings.Margins.Right).ToString();
                _printSetting.PrintPage.Margin.bottom =
                    toMillimeter(printDocument.DefaultPageSettings.Margins.Bottom).ToString();

                _printSetting.PrintPage.CircleDiameter.outer =
                    CircleDiameterOuterUpDown.Value.ToString();
                _printSetting.PrintPage.CircleDiameter.inner =
                    CircleDiameterInnerUpDown.Value.ToString();

                // The success message is shown only if storing does not throw.
                PrintSettingsFactory.Serialize(_printSetting);

                showInfo(PDIChecker.Properties.Resources.PrinterSaved);
            }
            catch (Exception ex)
            {
                showError(PDIChecker.Properties.Resources.PrinterSaveError.Replace("\\n","\n") + ex.Message);
            }
        }

        /// <summary>
        /// convert inch(1/100 inch) to millimeter
        /// </summary>
        /// <param name="inch">value of inch</param>
        /// <returns>value of millimeter</returns>
        private float toMillimeter(float inch)
        {
            // For example 100 hundredths of an inch gives 25.4 mm.
            return (float)Math.Round(inch * mm_per_0001inch, 2);
        }

        /// <summary>
        /// convert millimeter to inch(1/100 inch)
        /// </summary>
        /// <param name="mm">value of millimeter</param>
        /// <returns>value of inch</returns>
        private int to0001Inch(float mm)
        {
            // The reverse of toMillimeter, rounded to a whole hundredth of an inch; 25.4 mm gives
            // 100.
            return (int)Math.Round(mm / mm_per_0001inch);
        }

        /// <summary>
        /// Show information message
        /// </summary>
        /// <param name="messgage"></param>
        private void showInfo(string messgage)
        {
            MessageBox.Show(this, messgage,
                    PDIChecker.Properties.Resources.MessageCaptionInfo,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Show error message
        /// </summary>
        /// <param name="messgage"></param>
        private void showError(string messgage)
        {
            // Errors use the warning icon, with OK as the only button.
            MessageBox.Show(this, messgage,
                            PDIChecker.Properties.Resources.MessageCaptionError,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
