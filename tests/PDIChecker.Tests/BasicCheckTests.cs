/*
 * Runs the whole basic check on folders built by TestPdi, then checks the numbered errors
 * recorded, the overall result and the report files. Every test goes through Check, which loads
 * settings, points output at a fresh folder and drives ValidationMain in its needed order: set the
 * log, init the validations, then start. The tests run one at a time because they share Init's
 * settings and output folder.
 */
using System.IO;
using System.Linq;
using System.Xml;
using DicomValidation;
using DicomValidation.Data;
using DicomValidation.Validation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDIChecker.Tests
{
    /// <summary>
    /// The basic check as MainForm joins it: ValidationMain with the shipped settings, template
    /// and stylesheets, reading the DICOMDIR through the DDRMan stand-in.
    /// </summary>
    public class BasicCheckTests
    {
        private static ValidationMain Check(string root, RecordingLog log)
        {
            TestPdi.LoadSettings();
            // A fresh output folder for each run keeps one test from reading another test's
            // reports.
            Init.output.outputDirctory = TestPdi.NewFolder();
            ValidationMain validation = new ValidationMain(root);
            validation.setLogOutput(log);
            validation.initValidations();
            validation.start();
            return validation;
        }

        [Fact]
        public void PdiFolderPassesEveryCheckAndWritesTheReports()
        {
            RecordingLog log = new RecordingLog();
            ValidationMain validation = Check(TestPdi.MakePdiFolder("IM00001", "IM00002"), log);

            // A correct folder records no numbered error. The five values are the patient, study,
            // series and image counts and the size rank, which is CD here.
            Assert.Empty(log.Numbers);
            Assert.Equal("パス", validation.ResultReport.baseInfo.getCheckReslt());
            Assert.Equal(new[] { "1", "1", "1", "2", "CD" }, new[] {
                validation.ResultReport.pictureInfo.getPatientCount(), validation.ResultReport.pictureInfo.getStudyCount(),
                validation.ResultReport.pictureInfo.getSeriesCount(), validation.ResultReport.pictureInfo.getPictureCount(),
                validation.ResultReport.pictureInfo.getSizeRunk() });

            XmlDocument report = new XmlDocument();
            // The XML report sits beside the main report under the same name, with the .Xml
            // extension.
            report.Load(Path.ChangeExtension(validation.ResultReportFilePath, ".Xml"));
            foreach (XmlNode result in report.SelectNodes("Report/CheckResult/*/*"))
            {
                // A folder is no CD, so the ISO 9660 check does not run.
                Assert.Equal(result.Name == "IsoCheck" ? "---" : "パス", result.InnerText);
            }
            Assert.Contains("パス", File.ReadAllText(validation.ResultReportFilePath));
            Assert.Contains("(P01)", File.ReadAllText(validation.ImageInfoFilePath));
        }

        [Fact]
        public void FolderWithoutDicomdirGives2011AndStillWritesTheReport()
        {
            RecordingLog log = new RecordingLog();
            ValidationMain validation = Check(TestPdi.NewFolder(), log);

            // 2011 is the only error recorded and it makes the overall result fatal, yet the
            // report is still written.
            Assert.Equal(new[] { 2011 }, log.Numbers);
            Assert.Equal("フェータル", validation.ResultReport.baseInfo.getCheckReslt());
            Assert.True(File.Exists(validation.ResultReportFilePath));

            // The form with a message-space index gives the same message and type.
            ErrorInfo error = new ErrorInfo(2011, 0);
            Assert.Equal(new ErrorInfo(2011).getMessage(), error.getMessage());
            Assert.Equal(Validate.RSULT.FATAL, error.getErrorType());
        }

        [Fact]
        public void StrayFileInTheImageFolderGives3041ForThatFileAlone()
        {
            string root = TestPdi.MakePdiFolder("IM00001");
            string stray = Path.Combine(root, "IHE_PDI", "README");
            File.WriteAllText(stray, "not an image");
            RecordingLog log = new RecordingLog();
            Check(root, log);

            // The README is the one non-image file in the image folder, so exactly one 3041 is
            // logged, with its full path as the parameter. The image file itself raises nothing.
            Assert.Equal(new[] { 3041 }, log.Numbers);
            Assert.Equal(new[] { stray }, log.Params);
        }

        [Fact]
        public void DicomFileInAnotherTopFolderGives4011()
        {
            string root = TestPdi.MakePdiFolder("IM00001");
            Directory.CreateDirectory(Path.Combine(root, "OTHER"));
            string other = Path.Combine(root, "OTHER", "IM00009");
            TestPdi.MakeDicomFile(other, 9);
            RecordingLog log = new RecordingLog();
            ValidationMain validation = Check(root, log);

            Assert.Equal(new[] { 4011 }, log.Numbers);
            Assert.Equal(new[] { other }, log.Params);
            // The DICOM file outside the image folder gives one 4011, and OtherDirDicomChecker
            // records the folder by its bare name OTHER.
            Assert.Equal(new[] { "OTHER" }, validation.OtherDirDicomChecker.dirInfoList.Select(d => d.dirName));
        }
    }
}
