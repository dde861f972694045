// Stand-in for the Windows CE Application Manager (CEAppMgr.exe), a host program of the device
// that is not on these machines. For each .ini it is handed it writes which file it got and the
// CAB files that the file's components name; started with none, it says so. It writes to
// standard output and, where the setting CEAPPMGR_LOG names a file, adds the same lines to it.
using System;
using System.Collections.Generic;
using System.IO;

class CEAppMgr
{
	static void Main(string[] args)
	{
		List<string> lines = new List<string>();
		if (args.Length == 0)
			lines.Add("started with no package");
		foreach (string ini in args)
		{
			lines.Add("package: " + ini);
			foreach (string cab in CabFiles(ini))
				lines.Add("cab: " + cab);
		}
		foreach (string line in lines)
			Console.WriteLine(line);
		string log = Environment.GetEnvironmentVariable("CEAPPMGR_LOG");
		if (log != null)
			File.AppendAllLines(log, lines);
	}

	/// <summary>
	/// The CabFiles of each component that the file's [CEAppManager] section names.
	/// </summary>
	static List<string> CabFiles(string ini)
	{
		Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		string section = "";
		foreach (string text in File.ReadAllLines(ini))
		{
			string line = text.Trim();
			int equals = line.IndexOf('=');
			if (line.StartsWith("[") && line.EndsWith("]"))
				section = line.Substring(1, line.Length - 2).Trim();
			else if (equals > 0)
				values[section + "." + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
		}
		List<string> cabs = new List<string>();
		string components, files;
		if (values.TryGetValue("CEAppManager.Component", out components))
			foreach (string component in components.Split(','))
				if (values.TryGetValue(component.Trim() + ".CabFiles", out files))
					foreach (string cab in files.Split(','))
						cabs.Add(cab.Trim());
		return cabs;
	}
}
