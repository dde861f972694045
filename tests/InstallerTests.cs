/*
 * Runs the custom installer through Mono's installutil and checks, in the manager's log, which
 * packages install hands over and that uninstall starts the manager bare. It also checks that with
 * no manager registered, install shows two message boxes and starts nothing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class InstallerTests
{
	/// <summary>
	/// The test assembly's folder, from which the installer files are copied.
	/// </summary>
	static readonly string Bin = Path.GetDirectoryName(typeof(InstallerTests).Assembly.Location);

	/// <summary>
	/// A new folder whose path has a space in it, as a desktop's install folders do.
	/// </summary>
	static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Program Files");
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>
	/// Raises AfterInstall as Mono's installutil does, by calling OnAfterInstall.
	/// </summary>
	class Host : CustomInstaller.CustomInstaller
	{
		public void RaiseAfterInstall()
		{
			// Passes an empty saved-state table, as installutil does.
			OnAfterInstall(new Hashtable());
		}
	}

	static void Run(string folder, string program, string arguments, string registry, string log)
	{
		ProcessStartInfo start = new ProcessStartInfo(program, arguments);
		start.UseShellExecute = false;
		start.WorkingDirectory = folder;
		// Each child process gets its own registry folder and the manager's log path.
		start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
		start.EnvironmentVariables["CEAPPMGR_LOG"] = log;
		using (Process process = Process.Start(start))
		{
			// Each child must finish within a minute and exit with code 0.
			Assert.True(process.WaitForExit(60000));
			Assert.Equal(0, process.ExitCode);
		}
	}

	[Fact]
	public void InstallUtilHandsBothPackagesToTheManagerAndUninstallOpensIt()
	{
		string folder = NewFolder(), registry = Path.Combine(folder, "registry"), log = Path.Combine(folder, "ceappmgr.log");
		foreach (string file in new string[] { "CustomInstaller.dll", "Setup.ini", "netcf.ini", "CEAppMgr.exe" })
			File.Copy(Path.Combine(Bin, file), Path.Combine(folder, file));
		string register = Path.Combine(Bin, "..", "..", "..", "..", "stubs", "CEAppMgr", "register.sh");
		// Runs register.sh with the copied CEAppMgr.exe path under this test's registry.
		Run(folder, "sh", "\"" + register + "\" \"" + Path.Combine(folder, "CEAppMgr.exe") + "\"", registry, log);

		// installutil takes a leading / for an option, so the assembly is named from its folder.
		Run(folder, "mono", "/usr/lib/mono/4.5/installutil.exe CustomInstaller.dll", registry, log);
		// Install must hand over Setup.ini and then netcf.ini, each followed by the CAB file it
		// names.
		Assert.Equal(new string[] {
			"package: " + Path.Combine(folder, "Setup.ini"), "cab: Lanrolia.cab",
			"package: " + Path.Combine(folder, "netcf.ini"), "cab: NETCFv2.wm.armv4i.cab" }, File.ReadAllLines(log));

		// Deleting the log leaves only the uninstall's lines to check.
		File.Delete(log);
		Run(folder, "mono", "/usr/lib/mono/4.5/installutil.exe /u CustomInstaller.dll", registry, log);
		Assert.Equal(new string[] { "started with no package" }, File.ReadAllLines(log));
	}

	[Fact]
	public void WithoutTheManagerInstallWarnsAndStartsNothing()
	{
		// This process reads its registry's place on first use, and nothing here used it before.
		string folder = NewFolder(), log = Path.Combine(folder, "ceappmgr.log");
		// Both settings go into this process, because the installer runs here and not in a child.
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
		Environment.SetEnvironmentVariable("CEAPPMGR_LOG", log);
		int boxes = 0;
		Thread installer = new Thread(() =>
		{
			// A Forms timer on the installer's thread, polling every 100 ms, closes at most one
			// message box per tick and counts it.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.GetType().Name == "MessageBoxForm")
					{
						boxes++;
						form.Close();
						break;
					}
			};
			timer.Start();
			new Host().RaiseAfterInstall();
			timer.Stop();
		});
		installer.Start();
		Assert.True(installer.Join(30000));
		// Two boxes and no log mean install warned twice and never started the manager.
		Assert.Equal(2, boxes);
		Assert.False(File.Exists(log));
	}
}
