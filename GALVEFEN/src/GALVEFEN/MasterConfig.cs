using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using Microsoft.Win32;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// MasterConfig that mirrors the XML file
	/// This stores the base CyneNor config
	/// </summary>
	[Serializable]
	public class MasterConfig
	{
		/// <summary>
		/// Never written to the XML file; load() sets it on every run from the registry and file
		/// checks.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool firstRun;

		public string lastRegisterVersion;
		public string masterHome;

		public bool useProxy;
		public string proxyAddress;
		public string proxyPort;
		public bool useProxyAuth;
		public string proxyUser;
		public string proxyPassword;
		public bool useOnlineData;
		public bool useCSVData;
		public bool useCSVEquityIndexedData;
		public bool useMetastockData;
		public bool useNetQuoteData;
		public bool useIQFeed;
		public string csvDataLocation;
		public string csvExtension;
		public string metastockDataLocation;
		//TT Details
		public string cynenorUser;
		public string cynenorPassword;
		public string homeCountry;
		public bool useIntraday;
		public bool internetAvailable;
		public bool autoUpdate;
		public bool enableFilter;
		public bool enableCrosshairs;
		public bool enableSectorRiskWarnings;
		public bool enableCapitalStopWarnings;
		public float capitalRiskRate;
		public float sectorRiskRate;

		//Collaboration
		public string collaborationServer;
		public string collaborationPort;
		public string collaborationUser;
		public string collaborationPassword;
		public string collaborationGroup;
		public string collaborationAlias;
		public int dataAvailableHour;
		public int dataAvailableMinute;
		public int defaultDisplayDays;
		public float currentCapital;
		public string firstName;
		public string lastName;
		public string emailAddress;
		public string country;
		public int scrollSpeed;
		public int scrollSensitivity;
		public string theme;
	
		/// <summary>
		/// Set by the first load(); every later call returns this same object.
		/// </summary>
		private static MasterConfig s_masterConfig = null;

		/// <summary>
		/// constructor sets the default system settings.
		/// </summary>
		public MasterConfig()
		{
			//Init the master config
			useProxy = false;
			proxyAddress = "";
			proxyPort = "";
			useProxyAuth = false;
			proxyUser = "";
			proxyPassword = "";

			homeCountry = "Australia";
			defaultDisplayDays = 1000;
			currentCapital = 0;
			//Default times for end of day data
			dataAvailableHour = 16;
			dataAvailableMinute = 30;
			useOnlineData = true;
			useIntraday = false;
			cynenorUser = "";
			cynenorPassword = "";
			csvExtension = "TXT";
			firstName="";
			lastName="";
			emailAddress="";
			country="";
			firstRun = false;
			lastRegisterVersion = "";
			scrollSpeed=5;
			scrollSensitivity=3;
			theme = "Office2003LunaBlue";
		}

		/// <summary>
		/// Save the current XML document
		/// </summary>
		public void save()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(MasterConfig));
			// Overwrites MasterConfig.xml by plain concatenation, so masterHome must already end
			// with a separator.
			StreamWriter sw = new StreamWriter(masterHome+"MasterConfig.xml");
			serializer.Serialize(sw, this);
			sw.Close();
		}

		/// <summary>
		/// Attempts to load the file. If the file fails to load then the defaults are created
		/// and loaded
		/// </summary>
		/// <returns></returns>
		public MasterConfig load()
		{
			if (s_masterConfig!=null)
				return s_masterConfig;
			// First initialize masterHome, then read the rest of MasterConfig.xml
			// Note this only sets masterHome, firstRun
			//Try to find the registry key
			try
			{
				RegistryKey local = Registry.LocalMachine;
				// Opening HKLM\SOFTWARE for writing can fail without administrator rights; any
				// failure in this block drops to the catch, which uses the working directory.
				RegistryKey key = local.OpenSubKey("SOFTWARE",true);
				RegistryKey cynenorKey = key.OpenSubKey("GALVEFEN",true);
				//if home doesnt exist then this is the first run
				//create a wizard that inits these
				if (cynenorKey==null)
				{
					cynenorKey = key.CreateSubKey("GALVEFEN");
					cynenorKey.SetValue("HOME",Directory.GetCurrentDirectory());
					ConfigWizard cw = new ConfigWizard(true);
					cw.ShowDialog();
					firstRun = true;
				}
				// The trailing backslash lets file names such as MasterConfig.xml be appended
				// directly.
				masterHome = (string)cynenorKey.GetValue("HOME")+"\\";
				//if the config directory is missing then reload the LocalMachine key
				if (!System.IO.File.Exists(masterHome+"\\config\\ChartParameters.xml"))
				{
					cynenorKey = key.OpenSubKey("GALVEFEN",true);
					cynenorKey.SetValue("HOME",Directory.GetCurrentDirectory());
					ConfigWizard cw2 = new ConfigWizard(true);
					cw2.ShowDialog();
					firstRun = true;
					masterHome = (string)cynenorKey.GetValue("HOME")+"\\";
				}
			}
			catch(Exception )
			{
				// The working directory, with the same trailing backslash as the registry path.
				masterHome = Directory.GetCurrentDirectory()+"\\";
			}
			MasterConfig tm;
			// A missing or unreadable file falls back to the constructor defaults.
			try
			{
				XmlSerializer deserializer = new XmlSerializer(typeof(MasterConfig));
				using(StreamReader reader = new StreamReader(masterHome+"MasterConfig.xml"))
					tm = (MasterConfig)deserializer.Deserialize(reader);
			}
			catch
			{
				//Create a new master config
				tm = new MasterConfig();
			}
			// The path worked out above replaces any masterHome stored in the file, and firstRun
			// is copied because it is never serialized.
			tm.masterHome = masterHome;
			tm.firstRun = firstRun;
			string sep = "\\";
			// For example "C:\App\" gives sep "" and "C:\App" gives "\", so both end up at
			// "C:\App\data".
			if (tm.masterHome[tm.masterHome.Length-1]=='\\')
			{
				sep = "";
			}
			//Now check the data driectory exists and if it doesnt exist then create it
			//AND if we are running in NETQUOTE mode then set it up
			if (!System.IO.Directory.Exists(tm.masterHome+sep+"data"))
			{
				System.IO.Directory.CreateDirectory(tm.masterHome+sep+"data");
			}
			if (!System.IO.Directory.Exists(tm.masterHome+sep+"config"))
			{
				System.IO.Directory.CreateDirectory(tm.masterHome+sep+"config");
			}
			if (!System.IO.Directory.Exists(tm.masterHome+sep+"indices"))
			{
				System.IO.Directory.CreateDirectory(tm.masterHome+sep+"indices");
			}
			//Now check build flags and settings overrides
			//NETQUOTE Auto setup
			if (TTBuildInfo.TTNetQuoteVersion)
			{
				tm.useCSVData=true;
				tm.useMetastockData=false;
				tm.useOnlineData=false;
				tm.useNetQuoteData=true;
				tm.useCSVEquityIndexedData=false;
				tm.dataAvailableHour=16;
				tm.dataAvailableMinute=30;
				tm.country="Australia";
				tm.homeCountry="Australia";
				if (!System.IO.Directory.Exists(masterHome+"\\nqdata\\"))
				{
					System.IO.Directory.CreateDirectory(masterHome+"\\nqdata\\");
				}
				tm.csvDataLocation=masterHome+"\\nqdata\\";
				tm.csvExtension="TXT";
			}

			s_masterConfig = tm;
			return tm;
		}

		public DateTime getFromDate(DateTime dateTo, string period)
		{
			DateTime returnD= new DateTime();
			switch(period)
			{
				// With the default 1000 days, Monthly goes back 250 months, Weekly 500 days, 30
				// Minutes 30000 minutes and Tick 25000 minutes. The int cast truncates, so a
				// setting of 3 gives -0.75 and Monthly then goes back no months at all.
				case("Monthly"): returnD=dateTo.AddMonths((int)(-0.25*defaultDisplayDays));break;
				case("Weekly"):returnD=dateTo.AddDays((int)(-0.5*defaultDisplayDays));break;
				case("Daily"):returnD=dateTo.AddDays(-1*defaultDisplayDays);break;
				case("30 Minutes"):returnD=dateTo.AddMinutes(-30*defaultDisplayDays);break;
				case("5 Minutes"):returnD=dateTo.AddMinutes(-5*defaultDisplayDays);break;
				case("1 Minute"):returnD=dateTo.AddMinutes(-1*defaultDisplayDays);break;
				case("Tick"):returnD=dateTo.AddMinutes(-25*defaultDisplayDays);break;
				// Any other period string uses the Daily span.
				default :returnD=dateTo.AddDays(-1*defaultDisplayDays);break;
			}
			return returnD;
		}
		/// <summary>
		/// Tests to see if the TT site is reachable fro this machine
		/// </summary>
		public void testInternetConnection(string additionalInformation)
		{
			// Only a failed name lookup below clears this flag; a failed registration leaves it
			// true.
			internetAvailable = true;
			try
			{
				System.Net.Dns.GetHostByName("data.tradehost.example");
				// Registration runs only on first run, after a build change, or when extra
				// information is passed.
				if (firstRun || lastRegisterVersion!=TTBuildInfo.getBuild() || additionalInformation!="")
				{
					Splash sp = new Splash();
					sp.Show();
					sp.Refresh();
					// Lets the splash paint before the blocking web call.
					System.Windows.Forms.Application.DoEvents();
					//
					//Try registering
					//
					try
					{
						//
						//Get web host if it fails then dont worry
						//
						au.com.cynenor.www1.TTWebHost wh = new au.com.cynenor.www1.TTWebHost();
						if (useProxy)
						{
							// The true argument makes local addresses bypass the proxy.
							WebProxy wp = new WebProxy("http://"+proxyAddress+":"+proxyPort, true);
							if (useProxyAuth)
							{
								NetworkCredential credentials = new NetworkCredential(proxyUser,proxyPassword);
								wp.Credentials = credentials; 
							}
							wh.Proxy=wp;
						}
						wh.Url="http://www.tradehost.example/TTWebHost.asmx";
						//
						//Connect to host to register, send the build number the email address and the
						//users name
						//
						string machineName="";
						// A lookup failure leaves machineName empty or holding just the host name,
						// and registration still goes ahead.
						try
						{
							//for backward compatibility put the ip address in as well
							string host = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).HostName;
							machineName = host;
							System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostByName(host);
							if (ipEntry.AddressList.Length>0)
								machineName+=" : "+ipEntry.AddressList[0].ToString();
						}
						catch(Exception) {}

						wh.Register(firstName+" "+lastName,machineName,emailAddress,TTBuildInfo.getBuild()+additionalInformation);
						// The version is recorded and saved only after Register returns, so a
						// failed attempt is tried again on the next call.
						lastRegisterVersion=TTBuildInfo.getBuild();
						this.save();
						//set the last Register flag in the XML to say that the
						//version has been registered
					}
					catch(Exception ) {}
					sp.Hide();
					sp.Dispose();
				}
			}
			catch
			{
				internetAvailable=false;
			}
		}

	}
}
