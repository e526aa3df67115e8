/*
 * Application entry point. It exits unless the user is an administrator. If another copy of the
 * same executable is running, it brings that copy's window forward and sends it a notice.
 * Otherwise it loads the initial settings, shows the EULA when required and checks the license,
 * which may launch the product key registration tool and exit. It then stores the licensed user as
 * the institution name and runs MainForm. Each failure path exits with a distinct
 * PDILv3CheckManager.ExitCode.
 */
using System;
using System.Windows.Forms;
using DicomValidation;
using DORSAREN.PDIChecker.Properties;
using System.Security.Principal;
using System.Threading;
using DORSAREN.PDILv3Checker.LicenseManage;
using DORSAREN.PDIChecker.UC01;
using System.IO;

namespace DORSAREN.PDIChecker
{
    /// <summary>
    /// アプリケーション初期処理
    /// </summary>
    static class Program{
        [STAThread]
        static void Main()
        {
            // This policy makes Thread.CurrentPrincipal a WindowsPrincipal, which the cast on the
            // next line depends on.
            Thread.GetDomain().SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            WindowsPrincipal wp = (WindowsPrincipal)Thread.CurrentPrincipal;
            // 管理者でない場合はメッセージを出して終了する。
            if (!wp.IsInRole(WindowsBuiltInRole.Administrator))
            {
                MessageBox.Show(Resources.AdminError_Text, Resources.AdminError_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);                
                return;
            }
            //アプリケーションの多重起動を行わないように。

            System.Diagnostics.Process proc = WindowExProcess.GetRunProcess();
            // null means no other process runs from the same executable path, so this instance
            // starts the UI.
            if (proc == null)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                try
                {
                    // Init is built only for its side effects. Any exception it throws ends the
                    // process with InitializeError after the message is shown.
                    DicomValidation.Init init = new DicomValidation.Init();
                }
                catch(Exception e)
                {
                    MessageBox.Show(Resources.InitialSettingsReadError_Text + "\n" + e.Message,Resources.InitialSettingsReadError_Title,MessageBoxButtons.OK,MessageBoxIcon.Error);                    
                    System.Environment.Exit((int)PDILv3CheckManager.ExitCode.InitializeError);
                }

                try
                {
                    // EULA表示（新規インストール後の1回めの起動時のみ）
                    if (PDILv3CheckManager.RequiredShowEULA)
                    {
                        // If the user does not accept the EULA, Main returns and MainForm is never
                        // run.
                        using (Form form = new EULAForm())
                        {
                            if (form.ShowDialog() != DialogResult.OK)
                            {
                                MessageBox.Show(Resources.EULAnotAccepted_Text, Resources.EULAnotAccepted_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                    // When the license is usable, the DICOMDIR reader is initialised. When it is
                    // flagged NG, a Yes/No/Cancel prompt appears with No as the default. Choosing
                    // No falls through and the application still starts.
                    if (PDILv3CheckManager.Enabled)
                    {
                        DDRManagerEx.Init();
                    }
                    else if (PDILv3CheckManager.IsLicenseNG)
                    {
                        DialogResult result = MessageBox.Show(Resources.LicenseError_Text, Resources.LicenseError_Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (result == DialogResult.Yes)
                        {
                            try
                            {
                                // The registration tool is looked for first in the license file's
                                // folder, then in the application's startup folder.
                                string path = Path.Combine(Path.GetDirectoryName(LicenseChecker.DefaultLicenseFilePath), "ProductKeyRegister.exe");
                                if (!File.Exists(path)){
                                    path = Path.Combine(System.Windows.Forms.Application.StartupPath, "ProductKeyRegister.exe");
                                    if (!File.Exists(path))
                                    {
                                        MessageBox.Show(Resources.ProductKeyRegisterNotFound_Text, Resources.LicenseError_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        System.Environment.Exit((int)PDILv3CheckManager.ExitCode.LicenseKeyError);
                                    }
                                }
                                System.Diagnostics.Process.Start(path);
                            }catch (Exception e)
                            {
                                MessageBox.Show(Resources.ProductKeyRegisterNotFound_Text + "\n\n" + e.Message, Resources.LicenseError_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                // Because this is in finally, the Yes path always ends the process
                                // with LicenseKeyError, whether the tool started or failed to
                                // start.
                                System.Environment.Exit((int)PDILv3CheckManager.ExitCode.LicenseKeyError);
                            }
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            Environment.Exit((int)PDILv3CheckManager.ExitCode.LicenseKeyNotAccepted);
                        }                        
                    }

                }
                catch (Exception error)
                {
                    // Static initialisers wrap their failures in TypeInitializationException, so
                    // the inner exception is unwrapped to show the user the real message.
                    Exception e = error is TypeInitializationException ? error.InnerException : error;
                    MessageBox.Show(e.Message, Resources.MessageCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    System.Environment.Exit((int)PDILv3CheckManager.ExitCode.UnexpectedError);
                }
                if (PDILv3CheckManager.License != null)
                {
                    // Writes the licensed user name into the settings as the medical institution
                    // name and saves it before the main window opens.
                    Init.medicalInstitutionName = PDILv3CheckManager.License.User;
                    Init.saveEditField();
                }
                Application.Run(new MainForm());
            }
            else
            {
                WindowExProcess.ActiveWindow(proc);
                // The notice sent to the running instance carries this process's id.
                WindowExProcess.SendMessageText(proc.MainWindowHandle, String.Format("同一アプリ（プロセスID：{0}）より起動通知を受けました。", System.Diagnostics.Process.GetCurrentProcess().Id.ToString()));
            }
        }
    }
}
