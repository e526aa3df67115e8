/*
 * Updates the main form's controls when validation starts and ends, sending each change through
 * the form's Invoke so it runs on the form's UI thread. Starting shows a wait cursor, stops the
 * timer, disables the check button and enables the stop button, and ending reverses each of these.
 * Per-item results are ignored.
 */
using System.Windows.Forms;

using DicomValidation.Validation;

namespace DicomValidation.LogOutput
{
    class ValidationEvent : ValidationEventIF
    {
        delegate void DelegateOutput();

        DicomCdChecker.FormMain form;

        public ValidationEvent(DicomCdChecker.FormMain form)
        {
            this.form = form;
        }
        public void startInitialize()
        {
            form.Invoke(new DelegateOutput(start));
        }

        public void checkResult(int index, Validate.RSULT result)
        {
        }

        public void endInitialize()
        {
            form.Invoke(new DelegateOutput(end));
        }

        private void start()
        {
            form.Cursor = Cursors.WaitCursor;
            form.timer.Enabled = false;
            form.dicomCheckButton.Enabled = false;
            form.stopButton.Enabled = true;
        }
        private void end()
        {
            form.Cursor = Cursors.Default;
            form.dicomCheckButton.Enabled = true;
            form.timer.Enabled = true;
            form.stopButton.Enabled = false;
        }
    }
}
