using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The start-up update check, through the proxy settings to the loopback stand-in.</summary>
	public class VersionCheckTests : WindowJobTests
	{
		/// <summary>Runs the window's CheckVersion against a stand-in reporting the given build; gives the messages it showed.</summary>
		List<string> CheckAgainst(int version)
		{
			Form1 window = Window;  // made first: its start-up makes the same check
			int before = m_messages.Count;
			WebStandIn.Server server = new WebStandIn.Server(0, TestHome.Dir, version);
			server.Start();
			try
			{
				m_config.useProxy = true;
				m_config.proxyAddress = "127.0.0.1";
				m_config.proxyPort = server.Port.ToString();
				TestMainWindow.Call("CheckVersion");
			}
			finally
			{
				server.Stop();
			}
			return m_messages.Skip(before).ToList();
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
