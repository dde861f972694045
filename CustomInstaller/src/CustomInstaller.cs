/*
 * After an install, this installer runs the application manager registered under App Paths, once
 * for each of two ini files beside the installer assembly (Setup.ini, then netcf.ini). After an
 * uninstall, it opens the manager with no package.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;

namespace CustomInstaller
{
    [RunInstaller(true)]
    public class CustomInstaller : System.Configuration.Install.Installer
    {
        public CustomInstaller()
        {
            // Both handlers are attached in the constructor, so they run only once the base
            // Install or Uninstall work has finished.
            AfterInstall += (CustomInstaller_AfterInstall);
            AfterUninstall += (CustomInstaller_AfterUninstall);
        }

        private void RunAppManager(string arg)
        {
            RegistryKey ceAppMgr =
                Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\CEAppMgr.exe");
            // The key's default value holds the manager's path. A missing key or value leaves this
            // null, and a message is shown instead of a launch.
            string filepath = ceAppMgr == null ? null : ceAppMgr.GetValue("") as string;
            if (ceAppMgr != null)
            {
                ceAppMgr.Close();
            }
            if (filepath != null)
            {
                // The package is quoted so a path with spaces stays one argument; the manager's own
                // path needs no quotes. Null opens the manager with no package.
                String arguments = arg == null ? "" : String.Format("\"{0}\"", arg);
                Process p = Process.Start(filepath, arguments);
                // Waiting here holds the installer, so netcf.ini is sent only after the manager
                // closes from Setup.ini.
                p.WaitForExit();
            }
            else
            {
                MessageBox.Show("Could not launch the WinCE Application Manager.");
            }
        }

        private void CustomInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            string fileLocation = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Setup.ini");
            RunAppManager(fileLocation);

            fileLocation = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "netcf.ini");
            RunAppManager(fileLocation);

        }

        private void CustomInstaller_AfterUninstall(object sender, InstallEventArgs e)
        {
            // Passing null gives empty arguments.
            RunAppManager(null);
        }
    }
}
