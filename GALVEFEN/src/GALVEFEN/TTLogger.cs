using System;
using System.IO;

namespace GALVEFEN
{
	/// <summary>Appends dated debug lines to GALVEFEN.log in the home folder.</summary>
	public class TTLogger
	{
		private string m_logFile;

		public TTLogger(MasterConfig config)
		{
			m_logFile = config.masterHome + "\\GALVEFEN.log";
		}

		public void logDebug(string message)
		{
			// The start-up thread logs too, so writes are taken one at a time.
			lock(this)
				File.AppendAllText(m_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + "\r\n");
		}
	}
}
