/*
 * Builds the DICOMDIR list and the log window in code and inspects their controls. The list window
 * should show one row per image, or a single error row when no DICOMDIR exists. The log window
 * should hide rather than dispose when closed.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DicomCdChecker;
using DORSAREN.PDIChecker;
using Xunit;

namespace PDIChecker.Tests
{
    /// <summary>Windows that need a display: run under xvfb-run.</summary>
    public class FormTests
    {
        [Fact]
        public void DicomdirListShowsOneRowAnImageOrTheReadError()
        {
            TestPdi.LoadSettings();
            string root = TestPdi.MakePdiFolder("IM00001", "IM00002");
            using (DDRListForm form = new DDRListForm(Path.Combine(root, "DICOMDIR")))
            {
                ListView list = form.Controls.OfType<ListView>().Single();
                Assert.Equal(2, list.Items.Count);
                // The second row belongs to the second image; its file ID keeps the backslash
                // separator stored in the DICOMDIR.
                Assert.Equal(new[] { "P01", "YAMADATARO", "2024/01/05", "S1", "1", "OT", "1.2.392.200036.1.2", "IHE_PDI\\IM00002" },
                    list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text));
            }
            using (DDRListForm form = new DDRListForm(Path.Combine(TestPdi.NewFolder(), "DICOMDIR")))
            {
                ListView list = form.Controls.OfType<ListView>().Single();
                // A missing DICOMDIR becomes the only row, holding the exception's message.
                Assert.StartsWith("DICOMDIR File NotFound", list.Items.Cast<ListViewItem>().Single().Text);
            }
        }

        [Fact]
        public void ClosingTheLogWindowHidesItAndUnchecksItsBox()
        {
            CheckBox box = new CheckBox();
            box.Checked = true;
            using (LogForm form = new LogForm())
            {
                form.VisibleCheckBox = box;
                form.Show();
                // Close called from code reports a user close, so the handler hides the form
                // instead of letting it be disposed.
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
                Assert.False(box.Checked);
            }
        }
    }
}
