using System;
using System.IO;
using Microsoft.Win32;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// MasterConfig.load() keeps one configuration for the whole process, so every test shares one
	/// home folder: made once, with the registry's HOME pointed at it and the shipped
	/// ChartParameters.xml in it, so no set-up wizard opens.
	/// </summary>
	public static class TestHome
	{
		static string s_dir;

		public static string Dir
		{
			get
			{
				lock (typeof(TestHome))
				{
					if (s_dir == null)
					{
						string dir = Path.Combine(Path.GetTempPath(), "galvefen-test-" + Guid.NewGuid().ToString("N"));
						foreach (string sub in new string[] { "data", "data/minute", "data/tick", "config", "indices", "reports", "indicators" })
							Directory.CreateDirectory(Path.Combine(dir, sub));
						string bin = Path.GetDirectoryName(typeof(TestHome).Assembly.Location);
						File.Copy(Path.Combine(bin, "config/ChartParameters.xml"), Path.Combine(dir, "config/ChartParameters.xml"));
						foreach (string dll in Directory.GetFiles(Path.Combine(bin, "indicators")))
							File.Copy(dll, Path.Combine(dir, "indicators", Path.GetFileName(dll)));
						// A registry of the test home's own (Mono reads its place when first used), so the
						// program's HOME in the machine's registry stays as it is.
						Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
						Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey("GALVEFEN").SetValue("HOME", dir);
						s_dir = dir;
					}
					return s_dir;
				}
			}
		}

		/// <summary>The loaded configuration of the shared home.</summary>
		public static MasterConfig Config
		{
			get { string d = Dir; return new MasterConfig().load(); }
		}
	}
}
