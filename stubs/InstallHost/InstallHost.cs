// Stand-in for the installer (Windows Installer) that hosts the product's custom action. Mono's
// installutil hands no arguments to the installers it runs, so this small host does what the
// installer does: it loads the assembly, creates each Installer marked RunInstaller(true), puts
// every /name=value argument into Context.Parameters and calls Install, or Uninstall with /u.
//   mono InstallHost.exe [/u] /name=value ... ASSEMBLY
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

static class InstallHost
{
    static int Main(string[] args)
    {
        bool uninstall = false;
        string assemblyPath = null;
        InstallContext context = new InstallContext();
        foreach (string arg in args)
        {
            if (arg == "/u")
            {
                uninstall = true;
            }
            else if (arg.StartsWith("/") && arg.Contains("="))
            {
                int separator = arg.IndexOf('=');
                context.Parameters[arg.Substring(1, separator - 1)] = arg.Substring(separator + 1);
            }
            else
            {
                assemblyPath = arg;
            }
        }
        if (assemblyPath == null)
        {
            Console.Error.WriteLine("usage: InstallHost.exe [/u] /name=value ... ASSEMBLY");
            return 1;
        }

        foreach (Type type in Assembly.LoadFrom(Path.GetFullPath(assemblyPath)).GetTypes())
        {
            RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
            if (!typeof(Installer).IsAssignableFrom(type) || run == null || !run.RunInstaller)
            {
                continue;
            }
            Installer installer = (Installer)Activator.CreateInstance(type);
            installer.Context = context;
            Hashtable state = new Hashtable();
            if (uninstall)
            {
                installer.Uninstall(state);
            }
            else
            {
                installer.Install(state);
                installer.Commit(state);
            }
            Console.WriteLine("{0}: {1}", type.FullName, uninstall ? "uninstalled" : "installed");
        }
        return 0;
    }
}
