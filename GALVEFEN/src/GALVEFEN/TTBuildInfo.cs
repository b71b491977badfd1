namespace GALVEFEN
{
	/// <summary>The program's name, addresses and build number.</summary>
	public static class TTBuildInfo
	{
		public const string CYNENOR_NAME = "GALVEFEN";
		public const string CYNENOR_SUPPORT_EMAIL = "support@tradehost.example";
		public const string CYNENOR_LINKS = "http://www.tradehost.example/links.html";
		public const string CYNENOR_DOWNLOAD = "http://www.tradehost.example/download.html";

		/// <summary>The NetQuote variant of the program; false in the ordinary build.</summary>
		public static bool TTNetQuoteVersion = false;

		private const int BUILD = 100;

		/// <summary>The build number as registered with the web host.</summary>
		public static string getBuild()
		{
			return BUILD.ToString();
		}

		/// <summary>The build number compared with the web host's latest version.</summary>
		public static int getIntBuild()
		{
			return BUILD;
		}
	}
}
