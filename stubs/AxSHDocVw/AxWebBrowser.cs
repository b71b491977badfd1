// Stand-in for AxSHDocVw.AxWebBrowser, the Windows Forms wrapper of the Internet Explorer
// ActiveX control. It does not browse: it shows the address it is sent to.
using System;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control
	{
		private Label m_address = new Label();

		public AxWebBrowser()
		{
			m_address.Dock = DockStyle.Fill;
			Controls.Add(m_address);
		}

		/// <summary>
		/// Shows the address instead of loading it; the other arguments are ignored.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			m_address.Text = URL;
		}
	}
}
