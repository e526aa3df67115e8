/*
 * Grants Windows file permissions and fills in settings during setup, and deletes the installed
 * folders on uninstall. Install reads the program folder, data folder and three text values from
 * the installer's parameters. It resets the program folder's permissions, gives the built-in Users
 * group write access to the settings files, the Output subfolder and the data folder, then copies
 * the initial settings file into the program folder and writes the three values into it. Each
 * permission step swallows its own errors, so a failed step does not stop the later ones.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Security;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;

namespace PDIChecker.Installer
{
    /// <summary>
    /// Marks the class so installer tooling runs these overrides as custom actions.
    /// </summary>
    [RunInstaller(true)]
    public class CustomAction : System.Configuration.Install.Installer
    {
        public CustomAction()
            : base()
        {
        }

        /// <summary>
        /// Both files get Modify rights for Users; only element 0 is copied from the data folder
        /// and filled with the installer values.
        /// </summary>
        private static readonly string[] filenames = { "InitialSettings.xml", "PrintSettings.xml" };

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            string pgmDir = Context.Parameters["pgmDir"];
            string AppDir = Context.Parameters["AppDir"];

            //インストーラから引き渡された設定項目を取得
            string Hosp = Context.Parameters["Hosp"];
            string Cont1 = Context.Parameters["Cont1"];
            string Cont2 = Context.Parameters["Cont2"];

            // 配置フォルダの明示的なアクセス規則を削除し、継承を有効にする
            try
            {
                DirectorySecurity sec = Directory.GetAccessControl(pgmDir);
                // Passing false turns off protection, so the folder inherits rules from its parent
                // again; the second argument is ignored in that case.
                sec.SetAccessRuleProtection(false, false);
                foreach (FileSystemAccessRule acl in sec.GetAccessRules(true, true, typeof(NTAccount)))
                {
                    // Purging removes only explicit rules for each identity found, so after this
                    // the folder keeps just the inherited rules.
                    sec.PurgeAccessRules(acl.IdentityReference);
                }
                Directory.SetAccessControl(pgmDir, sec);
            }
            catch
            { }

            // 配置フォルダ直下の設定ファイルの権限を
            // 組み込みグループのUsers所属のユーザに対して「Modify」に設定する。
            foreach (string filename in filenames)
            {
                try
                {
                    FileSecurity sec = File.GetAccessControl(Path.Combine(pgmDir, filename));
                    // SetAccessRule replaces any existing Allow rules for Users on the file rather
                    // than adding alongside them.
                    sec.SetAccessRule(new FileSystemAccessRule("Users", FileSystemRights.Modify, AccessControlType.Allow));
                    File.SetAccessControl(Path.Combine(pgmDir, filename), sec);
                }
                catch
                { }
            }

            // 配置しているファイルの読み取り/書き込みに必要なアクセス権を設定する
            {
                {
                    // outputフォルダのアクセス権修正
                    try
                    {
                        string targetDir = Path.Combine(pgmDir, "Output");
                        DirectorySecurity sec = Directory.GetAccessControl(targetDir);
                        // Container and object inherit flags make these rights apply to files and
                        // subfolders created later inside Output.
                        sec.SetAccessRule(new FileSystemAccessRule(@"Users",
                            FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
                            FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes |
                            FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles |
                            FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete |
                            FileSystemRights.ReadPermissions,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                        Directory.SetAccessControl(targetDir, sec);
                    }
                    catch
                    { }

                    // Data directoryのアクセス権修正
                    {
                        try
                        {
                            // The data folder gets the same rights and inheritance as Output.
                            string targetDir = AppDir;
                            DirectorySecurity sec = Directory.GetAccessControl(targetDir);
                            sec.SetAccessRule(new FileSystemAccessRule(@"Users",
                                FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
                                FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes |
                                FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles |
                                FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete |
                                FileSystemRights.ReadPermissions,
                                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Allow));
                            Directory.SetAccessControl(targetDir, sec);
                        }
                        catch
                        { }

                        // Runs outside any try, so a missing source file throws out of Install; an
                        // existing copy in the program folder is overwritten.
                        File.Copy(Path.Combine(AppDir, filenames[0]), Path.Combine(pgmDir, filenames[0]), true);
                        {
                            try
                            {
                                XmlDataDocument xmldoc = new XmlDataDocument();
                                // A null resolver stops the load from fetching any external DTD or
                                // entity the file refers to.
                                xmldoc.XmlResolver = null;
                                xmldoc.Load(Path.Combine(pgmDir, filenames[0]));
                                ((XmlElement)xmldoc.SelectSingleNode("/DicomChecker/Init/MedicalInstitutionName")).InnerText = Hosp;
                                ((XmlElement)xmldoc.SelectSingleNode("/DicomChecker/Init/Contact1")).InnerText = Cont1;
                                ((XmlElement)xmldoc.SelectSingleNode("/DicomChecker/Init/Contact2")).InnerText = Cont2;
                                xmldoc.Save(Path.Combine(pgmDir, filenames[0]));
                            }
                            catch
                            { };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commit and Rollback do nothing beyond the base behavior.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            string pgmDir = Context.Parameters["pgmDir"];
            string AppDir = Context.Parameters["AppDir"];

            {
                int i = 0;
                // Tries the recursive delete up to three times with no delay; setting i to 999
                // ends the loop on success, and after three failures the folder is left in place
                // without an error.
                while (i < 3)
                {
                    try
                    {
                        Directory.Delete(pgmDir, true);
                        i = 999;
                    }
                    catch
                    { i++; };
                }
            }
            {
                // The data folder gets the same three-try delete, and it runs even if the program
                // folder could not be removed.
                int i = 0;
                while (i < 3)
                {
                    try
                    {
                        Directory.Delete(AppDir, true);
                        i = 999;
                    }
                    catch
                    { i++; };
                }
            }
        }
    }
}
