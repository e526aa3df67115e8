/*
 * Each test loads or copies the shipped settings into fresh folders and changes them through the
 * code the program uses. These paths are the ranking lookup, the settings dialog, print-settings
 * serialization and the installer custom action. The test then reads the result back from the file
 * or object.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DicomValidation;
using DicomValidation.Common;
using DORSAREN.PDIChecker;
using PDIChecker.Installer;
using Xunit;

namespace PDIChecker.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SizeRankIsTheFirstRangeThatHoldsTheSize()
        {
            TestPdi.LoadSettings();
            // As Init fills it from the shipped SizeRanking.
            Assert.Equal("CD", Init.runking.ToString(100.5));
            Assert.Equal("DVD-DL", Init.runking.ToString(5000));
            Assert.Equal("BD-DL", Init.runking.ToString(30000));

            // Both bounds, only Max, only Min, neither; no match gives "".
            Runking runking = new Runking();
            runking.Add("", "", "ZERO");
            runking.Add("", "10", "SMALL");
            runking.Add("20", "30", "MIDDLE");
            runking.Add("40", "", "LARGE");
            // 30 gives MIDDLE, so the upper bound counts as inside. 5.5 gives SMALL, not the
            // earlier boundless ZERO. 35 lies between MIDDLE and LARGE, matches none and gives "".
            Assert.Equal(new[] { "ZERO", "SMALL", "MIDDLE", "LARGE", "" },
                new[] { 0, 5.5, 30, 1000, 35 }.Select(size => runking.ToString(size)));
        }

        [Fact]
        public void SettingsDialogOkSavesInstitutionAndContacts()
        {
            string path = TestPdi.LoadSettings();
            using (InitSettingForm form = new InitSettingForm())
            {
                form.Show();
                // The text boxes come in the order the dialog adds them: institution, contact 1,
                // contact 2.
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "テスト病院";
                boxes[1].Text = "03-0000-0000";
                boxes[2].Text = "放射線科";
                form.Controls.OfType<Button>().First(button => button.Text == "OK").PerformClick();
                // OK is set only after the save succeeded, so reaching it means the file was
                // written.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            XmlDocument doc = new XmlDocument();
            // LoadSettings returns the settings file that Init saves to, so it holds the values
            // just entered.
            doc.Load(path);
            Assert.Equal(new[] { "テスト病院", "03-0000-0000", "放射線科" },
                new[] { "MedicalInstitutionName", "Contact1", "Contact2" }.Select(name => doc.SelectSingleNode("DicomChecker/Init/" + name).InnerText));
        }

        [Fact]
        public void PrintSettingsReadBackWhatWasSaved()
        {
            // Working on a copy in a fresh folder leaves the shipped print settings file
            // unchanged.
            string path = Path.Combine(TestPdi.NewFolder(), PrintSettingsFactory.SETTING_FILENAME);
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, PrintSettingsFactory.SETTING_FILENAME), path);
            PrintSettings settings = PrintSettingsFactory.Deserialize(path);
            settings.Printer.name = "PDF";
            settings.PrintPage.CircleDiameter.outer = "120";
            PrintSettingsFactory.Serialize(settings, path);

            PrintSettings back = PrintSettingsFactory.Deserialize(path);
            Assert.Equal("120", back.PrintPage.CircleDiameter.outer);
            // After the round trip, the changed value survives and the draw items keep their
            // order.
            Assert.Equal(new[] { "FacilityName", "PatientName", "CreateDate", "Contact1", "Contact2" }, back.DrawItems.Select(item => item.type));
        }

        [Fact]
        public void WithoutALicenceLevel3StaysOffAndTheLicenceDialogIsDue()
        {
            TestPdi.LoadSettings();
            // The Level 3 library is present beside the program, yet without a licence the check
            // stays off. IsLicenseNG is true, License is null and the EULA is not required.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(PDILv3CheckManager).Assembly.Location), PDILv3CheckManager.LV3CHECKDLL)));
            Assert.False(PDILv3CheckManager.Enabled);
            Assert.True(PDILv3CheckManager.IsLicenseNG);
            Assert.Null(PDILv3CheckManager.License);
            Assert.False(PDILv3CheckManager.RequiredShowEULA);
        }

        [Fact]
        public void InstallWritesTheSettingsAndUninstallRemovesTheFolders()
        {
            string pgmDir = TestPdi.NewFolder();
            string appDir = TestPdi.NewFolder();
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "InitialSettings.xml"), Path.Combine(appDir, "InitialSettings.xml"));
            CustomAction action = new CustomAction();
            // As the installer hands its /name=value arguments on.
            action.Context = new InstallContext();
            // The template is copied into AppDir and the result is read from pgmDir, so Install
            // reads from one folder and writes to the other.
            action.Context.Parameters["pgmDir"] = pgmDir;
            action.Context.Parameters["AppDir"] = appDir;
            action.Context.Parameters["Hosp"] = "中央病院";
            action.Context.Parameters["Cont1"] = "連絡先A";
            action.Context.Parameters["Cont2"] = "連絡先B";

            action.Install(new Hashtable());
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(pgmDir, "InitialSettings.xml"));
            Assert.Equal(new[] { "中央病院", "連絡先A", "連絡先B" },
                new[] { "MedicalInstitutionName", "Contact1", "Contact2" }.Select(name => doc.SelectSingleNode("DicomChecker/Init/" + name).InnerText));

            // Uninstall gets no saved state and removes both folders whole, including the settings
            // file that Install wrote.
            action.Uninstall(null);
            Assert.False(Directory.Exists(pgmDir));
            Assert.False(Directory.Exists(appDir));
        }
    }
}
