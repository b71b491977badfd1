using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The start-up update check, through the proxy settings to the loopback stand-in.</summary>
	public class VersionCheckTests
	{
		/// <summary>Runs the window's CheckVersion against a stand-in reporting the given build; gives the messages it showed.</summary>
		static List<string> CheckAgainst(int version)
		{
			Form1 window = TestMainWindow.Form;  // made first: its start-up makes the same check
			MasterConfig mc = TestHome.Config;
			bool useProxy = mc.useProxy;
			string address = mc.proxyAddress, port = mc.proxyPort;
			WebStandIn.Server server = new WebStandIn.Server(0, TestHome.Dir, version);
			server.Start();
			List<string> messages = new List<string>();
			Timer boxes = new Timer();
			boxes.Interval = 50;
			boxes.Tick += delegate
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
				{
					BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
					messages.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
					((Button[])box.GetType().GetField("buttons", flags).GetValue(box)).First(b => b != null).PerformClick();
				}
			};
			try
			{
				mc.useProxy = true;
				mc.proxyAddress = "127.0.0.1";
				mc.proxyPort = server.Port.ToString();
				boxes.Start();
				TestMainWindow.Call("CheckVersion");
			}
			finally
			{
				boxes.Dispose();
				server.Stop();
				mc.useProxy = useProxy;
				mc.proxyAddress = address;
				mc.proxyPort = port;
			}
			return messages;
		}

		[Fact]
		public void NewerBuildOnTheWebServiceIsAnnouncedAndTheSameBuildIsNot()
		{
			Assert.Equal(new string[] { "A new version of " + TTBuildInfo.CYNENOR_NAME + " can be downloaded from " + TTBuildInfo.CYNENOR_DOWNLOAD },
				CheckAgainst(TTBuildInfo.getIntBuild() + 1));
			Assert.Empty(CheckAgainst(TTBuildInfo.getIntBuild()));
		}
	}
}
