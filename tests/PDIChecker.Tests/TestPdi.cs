using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using DicomValidation;
using DicomValidation.Data;
using DicomValidation.LogOutput;

namespace PDIChecker.Tests
{
    /// <summary>
    /// Test helpers: the shipped settings loaded once, small PDI folders made with DCMTK, and a
    /// log that keeps the message numbers it is given.
    /// </summary>
    static class TestPdi
    {
        private static readonly object sync = new object();
        private static string settingsPath;

        /// <summary>
        /// Loads a copy of the shipped InitialSettings.xml through Init. The test host is not the
        /// program, so the path Init's constructor takes from the entry assembly is set here.
        /// </summary>
        public static string LoadSettings()
        {
            lock (sync)
            {
                if (settingsPath == null)
                {
                    string path = Path.Combine(NewFolder(), "InitialSettings.xml");
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InitialSettings.xml"), path);
                    typeof(Init).GetField("xmlPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, path);
                    object init = FormatterServices.GetUninitializedObject(typeof(Init));
                    string current = Environment.CurrentDirectory;
                    Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    try
                    {
                        typeof(Init).GetMethod("load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(init, new object[] { path });
                    }
                    finally
                    {
                        Environment.CurrentDirectory = current;
                    }
                    settingsPath = path;
                }
                return settingsPath;
            }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pdichecker-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A PDI folder: the given DICOM files under IHE_PDI (one series of one patient) and the
        /// DICOMDIR that dcmmkdir makes for them.
        /// </summary>
        public static string MakePdiFolder(params string[] imageNames)
        {
            string root = NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "IHE_PDI"));
            for (int i = 0; i < imageNames.Length; i++)
            {
                MakeDicomFile(Path.Combine(root, "IHE_PDI", imageNames[i]), i + 1);
            }
            Run(root, "dcmmkdir", "+r -q IHE_PDI");
            return root;
        }

        public static void MakeDicomFile(string path, int number)
        {
            string dump = Path.GetTempFileName();
            File.WriteAllText(dump, string.Join("\n", new string[] {
                "(0008,0016) UI =SecondaryCaptureImageStorage",
                "(0008,0018) UI [1.2.392.200036.1." + number + "]",
                "(0008,0020) DA [20240105]", "(0008,0030) TM [093000]", "(0008,0060) CS [OT]", "(0008,0064) CS [WSD]",
                "(0010,0010) PN [YAMADA^TARO]", "(0010,0020) LO [P01]",
                "(0020,000d) UI [1.2.392.200036.2]", "(0020,000e) UI [1.2.392.200036.3]",
                "(0020,0010) SH [S1]", "(0020,0011) IS [1]", "(0020,0013) IS [" + number + "]",
                "(0028,0002) US 1", "(0028,0004) CS [MONOCHROME2]", "(0028,0010) US 2", "(0028,0011) US 2",
                "(0028,0100) US 8", "(0028,0101) US 8", "(0028,0102) US 7", "(0028,0103) US 0",
                "(7fe0,0010) OB 00\\00\\00\\00" }));
            Run(Path.GetDirectoryName(path), "dump2dcm", "-q \"" + dump + "\" \"" + path + "\"");
            File.Delete(dump);
        }

        private static void Run(string folder, string program, string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.WorkingDirectory = folder;
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(program + " " + arguments + " failed");
            }
        }
    }

    /// <summary>
    /// Keeps the message number of every error and warning, found from its text in the message
    /// table.
    /// </summary>
    class RecordingLog : LogOutputIF
    {
        public readonly List<int> Numbers = new List<int>();
        public readonly List<string> Params = new List<string>();

        public void Init() { }

        public void output(int index, string massage) { }

        public void error(ErrorInfo massage) { record(massage); }

        public void warning(ErrorInfo massage) { record(massage); }

        private void record(ErrorInfo info)
        {
            foreach (System.Collections.DictionaryEntry entry in DicomValidation.Init.massageTable)
            {
                if (((Massage)entry.Value).MASSAGE == info.getMessage())
                {
                    Numbers.Add((int)entry.Key);
                }
            }
            Params.AddRange(info.getParam());
        }
    }
}
