/*
 * Runs each price source of the data profile against files the test writes, plus the ticker's
 * quotes and its settings dialog. Every load goes through the same steps. Profile clears the
 * shared MasterConfig's source flags and turns one on. Load hands that configuration to the
 * DataUpdateCentre singleton and asks it for a date range. The web sources first pass through
 * StandIn, which starts a loopback server over a folder of price files and points the proxy
 * settings at it. Because the configuration object is shared, Dispose puts the default source back
 * after every test.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// Every source of the data profile, as DataUpdateCentre.loadEquityPriceData reads it, and the
	/// ticker's quotes. The web sources go through the program's proxy settings to the loopback
	/// stand-in, which answers from the price files the test writes.
	/// </summary>
	public class DataSourceTests : IDisposable
	{
		/// <summary>
		/// First day of every price file written here; ranges are built from it with AddDays, so
		/// Jan2.AddDays(3) is the last day (5 January) of the four-day files.
		/// </summary>
		static readonly DateTime Jan2 = new DateTime(2024, 1, 2);

		/// <summary>Gives the shared configuration its default source and no proxy back, for the other tests.</summary>
		public void Dispose()
		{
			// xUnit disposes each test's instance after the test; Profile turns every flag off,
			// useProxy included, before switching online data back on.
			Profile(m => m.useOnlineData = true);
		}

		static string Folder(string name)
		{
			// Each test gets its own folder under the test home; CreateDirectory does nothing if
			// the folder already exists, so reruns reuse it.
			string dir = Path.Combine(TestHome.Dir, "sources", name);
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>The shared configuration with every source switched off, then the given one on.</summary>
		static MasterConfig Profile(Action<MasterConfig> source)
		{
			// TestHome.Config is one object shared by every test, so all flags are cleared first;
			// otherwise a source left on by an earlier test would also be read.
			MasterConfig mc = TestHome.Config;
			mc.useOnlineData = mc.useCSVData = mc.useNetQuoteData = mc.useCSVEquityIndexedData = false;
			mc.useMetastockData = mc.useIQFeed = mc.useIntraday = mc.enableFilter = mc.useProxy = false;
			// The callback runs after the clearing, so it can switch its source on and also set
			// locations and extensions.
			source(mc);
			return mc;
		}

		static PriceData Load(MasterConfig mc, string equity, string period, DateTime from, DateTime to)
		{
			// The centre is a singleton, so the configuration is set again on every load; the
			// Portfolio passed is a fresh, empty one.
			DataUpdateCentre centre = DataUpdateCentre.getDataUpdateCentre();
			centre.setConfiguration(mc, new Portfolio("Portfolio"));
			PriceData pd = new PriceData();
			// A false return fails the test here, before any data checks run.
			Assert.True(centre.loadEquityPriceData(equity, ref pd, period, from, to));
			return pd;
		}

		static DateTime[] Dates(PriceData pd)
		{
			// m_date holds ticks, and the arrays can be longer than the prices loaded, so only the
			// first numPrices entries are turned back into dates.
			return pd.m_date.Take(pd.numPrices).Select(t => new DateTime(t)).ToArray();
		}

		/// <summary>Stand-in price files, the same four days for each code: yyyy-MM-dd,open,high,low,close,volume.</summary>
		static string PriceFolder(string name, params string[] equities)
		{
			string dir = Folder(name);
			// One file per code, named code + ".csv", all with the same rows, so a download of any
			// code gets closes 1.2, 1.4, 1.7 and 1.8.
			foreach (string equity in equities)
				File.WriteAllText(Path.Combine(dir, equity + ".csv"),
					"2024-01-02,1.0,1.5,0.5,1.2,100\n2024-01-03,1.2,1.6,1.1,1.4,200\n2024-01-04,1.4,1.8,1.3,1.7,300\n2024-01-05,1.7,1.9,1.6,1.8,400\n");
			return dir;
		}

		static WebStandIn.Server StandIn(MasterConfig mc, string priceFolder)
		{
			// Port 0 lets the system pick a free port, which is read back from server.Port once
			// the server has started.
			WebStandIn.Server server = new WebStandIn.Server(0, priceFolder, 2);
			server.Start();
			// With the proxy set to the loopback address and the server's port, the web requests
			// of the loaders and of the ticker reach the server instead of the internet.
			mc.useProxy = true;
			mc.proxyAddress = "127.0.0.1";
			mc.proxyPort = server.Port.ToString();
			mc.useProxyAuth = false;
			mc.internetAvailable = true;
			return server;
		}

		[Fact]
		public void DateIndexedCsvTakesTheCodesRowFromEachDaysFile()
		{
			string dir = Folder("dateindexed");
			// The OTHER row in the first day's file must be skipped; only the rows whose code is
			// DSDATE are taken.
			File.WriteAllText(Path.Combine(dir, "20240102.TXT"), "OTHER,20240102,9,9,9,9,9\r\nDSDATE,20240102,1.0,1.5,0.5,1.2,100\r\n");
			File.WriteAllText(Path.Combine(dir, "20240103.TXT"), "DSDATE,20240103,1.2,1.6,1.1,1.4,200\r\n");
			MasterConfig mc = Profile(m => { m.useCSVData = true; m.csvDataLocation = dir + "\\"; m.csvExtension = "TXT"; });

			// The range runs to 5 January, but files exist only for the 2nd and 3rd, so exactly
			// two prices are expected.
			PriceData pd = Load(mc, "DSDATE", "Daily", Jan2, Jan2.AddDays(3));

			Assert.Equal(new[] { Jan2, Jan2.AddDays(1) }, Dates(pd));
			Assert.Equal(new float[] { 1.0f, 1.2f }, pd.m_open.Take(2));
			Assert.Equal(new float[] { 1.2f, 1.4f }, pd.m_close.Take(2));
			Assert.Equal(new long[] { 100, 200 }, pd.m_volume.Take(2));

			// A load that breaks off (here on no price data object at all) is not reported as loaded.
			PriceData none = null;
			// This second call reuses the configuration the first Load set on the singleton.
			Assert.False(DataUpdateCentre.getDataUpdateCentre().loadEquityPriceData("DSDATE", ref none, "Daily", Jan2, Jan2.AddDays(3)));
		}

		[Fact]
		public void EquityIndexedCsvSkipsTheHeaderAndReadsBothDateForms()
		{
			string dir = Folder("equityindexed");
			// The header row is skipped, and the two data rows use the two date forms, yyyy-MM-dd
			// and yyyyMMdd.
			File.WriteAllText(Path.Combine(dir, "DSEQ.CSV"),
				"Date,Open,High,Low,Close,Volume\r\n2024-01-02,1.0,1.5,0.5,1.2,100\r\n20240103,1.2,1.6,1.1,1.4,200\r\n");
			MasterConfig mc = Profile(m => { m.useCSVEquityIndexedData = true; m.csvDataLocation = dir + "\\"; m.csvExtension = "CSV"; });

			PriceData pd = Load(mc, "DSEQ", "Daily", Jan2, Jan2.AddDays(3));

			Assert.Equal(new[] { Jan2, Jan2.AddDays(1) }, Dates(pd));
			Assert.Equal(new float[] { 1.5f, 1.6f }, pd.m_high.Take(2));
			Assert.Equal(new float[] { 0.5f, 1.1f }, pd.m_low.Take(2));
			// Loading also leaves an XML copy of the code's prices under the test home's data
			// folder.
			Assert.True(File.Exists(Path.Combine(TestHome.Dir, "data", "DSEQ.xml")));
		}

		[Fact]
		public void TodayIsNotAskedForBeforeItsDataTime()
		{
			string dir = Folder("delayed");
			DateTime today = DateTime.Today;
			// Writes eight day files, from a week before today up to today itself, today's file
			// included.
			for (DateTime day = today.AddDays(-7); day <= today; day = day.AddDays(1))
				File.WriteAllText(Path.Combine(dir, day.ToString("yyyyMMdd") + ".TXT"), "DSTODAY," + day.ToString("yyyyMMdd") + ",1.0,1.5,0.5,1.2,100\r\n");
			MasterConfig mc = Profile(m => { m.useCSVData = true; m.csvDataLocation = dir + "\\"; m.csvExtension = "TXT"; });
			int hour = mc.dataAvailableHour;
			// Hour 24 is never reached, so today's file must not be read even though it exists.
			mc.dataAvailableHour = 24;   // today's prices are never available yet
			try
			{
				PriceData pd = Load(mc, "DSTODAY", "Daily", today.AddDays(-7), today);
				// The seven days before today always hold five weekdays, so five prices are
				// expected whatever day the test runs.
				Assert.Equal(5, pd.numPrices);   // the weekdays of the week before today
				Assert.DoesNotContain(today, Dates(pd));
			}
			finally
			{
				// The hour is put back on the shared configuration even if an assert fails.
				mc.dataAvailableHour = hour;
			}
		}

		[Fact]
		public void IntradayEquityCsvKeepsTheBarsInsideTheRange()
		{
			string dir = Folder("intraday");
			// Bar times come in two forms, 1000 and 10:01; both must read, as 10:00 and 10:01.
			File.WriteAllText(Path.Combine(dir, "DSINTRA.csv"), "Date,Time,Open,High,Low,Close,Volume\n" +
				"2024-01-02,1000,1.0,1.5,0.5,1.2,100\n2024-01-02,10:01,1.2,1.6,1.1,1.4,200\n" +
				"2024-01-03,1000,1.4,1.8,1.3,1.7,300\n2024-01-05,1000,1.7,1.9,1.6,1.8,400\n");
			MasterConfig mc = Profile(m =>
			{
				m.useCSVEquityIndexedData = m.useIntraday = true;
				m.csvDataLocation = dir + "\\";
				m.csvExtension = "csv";
			});

			// The range ends at 4 January, so the bar on the 5th is dropped and three bars remain.
			PriceData pd = Load(mc, "DSINTRA", "1 Minute", Jan2, Jan2.AddDays(2));

			Assert.Equal(new[] { Jan2.AddHours(10), Jan2.AddHours(10).AddMinutes(1), Jan2.AddDays(1).AddHours(10) }, Dates(pd));
			Assert.Equal(new float[] { 1.2f, 1.4f, 1.7f }, pd.m_close.Take(3));
			// Minute data keeps its XML copy in a minute subfolder of data.
			Assert.True(File.Exists(Path.Combine(TestHome.Dir, "data", "minute", "DSINTRA.xml")));
		}

		static byte[] Mbf(float value)
		{
			// Zero is four zero bytes; running it through the conversion would give an exponent
			// byte of 2.
			if (value == 0)
				return new byte[4];
			byte[] ieee = BitConverter.GetBytes(value);
			// The IEEE biased exponent spans the top seven bits of byte 3 and the top bit of byte
			// 2.
			int exp = (ieee[3] << 1) | (ieee[2] >> 7);
			// Puts the exponent, raised by 2, in the last byte and moves the sign into the top bit
			// of byte 2. For 1.0f the IEEE bytes 00 00 80 3F give exp 127, so the result is 00 00
			// 00 81.
			return new byte[] { ieee[0], ieee[1], (byte)((ieee[3] & 0x80) | (ieee[2] & 0x7f)), (byte)(exp + 2) };
		}

		[Fact]
		public void MetaStockReadsTheAsxLetterFolderAndAFiveFieldFile()
		{
			string db = Folder("metastock");
			string letter = Path.Combine(db, "ASX", "D0");
			Directory.CreateDirectory(letter);
			// The EMASTER file is 384 bytes of zeros except for one entry written from byte 192.
			byte[] emaster = new byte[384];
			emaster[192 + 2] = 4;  // F4.dat
			emaster[192 + 6] = 5;  // date, high, low, close, volume
			// The code name is written into that entry starting at its 11th byte.
			System.Text.Encoding.ASCII.GetBytes("DSMETA").CopyTo(emaster, 192 + 11);
			File.WriteAllBytes(Path.Combine(letter, "EMASTER"), emaster);
			MemoryStream dat = new MemoryStream();
			// Twenty zero bytes come first, and the records follow them in groups of five floats.
			dat.Write(new byte[20], 0, 20);
			// The asserts show the first two date values loading as 2 and 3 January; the third is
			// a week later and so falls outside the range ending on the 5th.
			foreach (float f in new float[] { 1240102, 12, 9, 11, 1000, 1240103, 13, 10, 12, 2000, 1240110, 14, 11, 13, 3000 })
				dat.Write(Mbf(f), 0, 4);
			File.WriteAllBytes(Path.Combine(letter, "F4.dat"), dat.ToArray());
			MasterConfig mc = Profile(m => { m.useMetastockData = true; m.metastockDataLocation = db + "\\"; });

			PriceData pd;
			// Another program holding the files open to read them does not stop the load.
			using (File.Open(Path.Combine(letter, "EMASTER"), FileMode.Open, FileAccess.Read, FileShare.Read))
			using (File.Open(Path.Combine(letter, "F4.dat"), FileMode.Open, FileAccess.Read, FileShare.Read))
				pd = Load(mc, "DSMETA", "Daily", Jan2, Jan2.AddDays(3));

			Assert.Equal(new[] { Jan2, Jan2.AddDays(1) }, Dates(pd));
			// With five fields there is no open, so the open must equal the close: 11 and 12.
			Assert.Equal(new float[] { 11, 12 }, pd.m_open.Take(2));   // no open in a 5-field file: the close
			Assert.Equal(new float[] { 11, 12 }, pd.m_close.Take(2));
			Assert.Equal(new long[] { 1000, 2000 }, pd.m_volume.Take(2));
		}

		[Fact]
		public void OnlineDataAsksForTheRangeThroughTheProxyAndReadsYahoosTable()
		{
			MasterConfig mc = Profile(m => { m.useOnlineData = true; m.homeCountry = "Australia"; });
			WebStandIn.Server server = StandIn(mc, PriceFolder("web", "DSWEB"));
			try
			{
				// This asks only for 3 and 4 January, so of the four days in the file only those
				// two rows may come back.
				PriceData pd = Load(mc, "DSWEB", "Daily", Jan2.AddDays(1), Jan2.AddDays(2));

				Assert.Equal(new[] { Jan2.AddDays(1), Jan2.AddDays(2) }, Dates(pd));
				Assert.Equal(new float[] { 1.4f, 1.7f }, pd.m_close.Take(2));
				Assert.Equal(new long[] { 200, 300 }, pd.m_volume.Take(2));
			}
			finally
			{
				// The server is stopped in finally, so its port is released even when an assert
				// fails.
				server.Stop();
			}
		}

		[Fact]
		public void NetQuoteDownloadsEachDaysFileIntoTheCsvFolder()
		{
			string csv = Folder("netquote");
			MasterConfig mc = Profile(m =>
			{
				m.useCSVData = m.useNetQuoteData = true;
				m.csvDataLocation = csv + "\\";
				m.csvExtension = "TXT";
				m.cynenorUser = "user";
				m.cynenorPassword = "secret";
			});
			// The price folder holds a second code, OTHER, so each day file served contains more
			// than one code's line.
			WebStandIn.Server server = StandIn(mc, PriceFolder("netquoteprices", "DSNETQ", "OTHER"));
			try
			{
				// A range of two days means two day files must be downloaded into the CSV folder,
				// and then read from there.
				PriceData pd = Load(mc, "DSNETQ", "Daily", Jan2, Jan2.AddDays(1));

				Assert.Equal(new[] { Jan2, Jan2.AddDays(1) }, Dates(pd));
				Assert.Equal(new float[] { 1.2f, 1.4f }, pd.m_close.Take(2));
				Assert.True(File.Exists(Path.Combine(csv, "20240102.TXT")));
				// The DSNETQ line comes first in the downloaded file for the 3rd.
				Assert.StartsWith("DSNETQ,20240103,", File.ReadAllText(Path.Combine(csv, "20240103.TXT")));
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void IQFeedAnswersTheDayHistoryFromItsPriceFolder()
		{
			// The environment variable points the IQFeed path at a folder of price files.
			Environment.SetEnvironmentVariable("IQFEED_DATA", PriceFolder("iqfeed", "DSIQ"));
			// A main form is registered with DataUpdateCentre before the IQFeed load.
			DataUpdateCentre.RegisterMainForm(new System.Windows.Forms.Form());
			MasterConfig mc = Profile(m => m.useIQFeed = true);

			PriceData pd = Load(mc, "DSIQ", "Daily", Jan2, Jan2.AddDays(3));

			// All four days fall inside 2 to 5 January, so every row is returned.
			Assert.Equal(new[] { Jan2, Jan2.AddDays(1), Jan2.AddDays(2), Jan2.AddDays(3) }, Dates(pd));
			Assert.Equal(new float[] { 1.2f, 1.4f, 1.7f, 1.8f }, pd.m_close.Take(4));
		}

		[Fact]
		public void TickerQuotesUpdateTheDisplayedCodesFromTheQuoteList()
		{
			// This uses the shared configuration directly, without Profile; only StandIn's proxy
			// settings are changed, and Dispose resets them afterwards.
			MasterConfig mc = TestHome.Config;
			WebStandIn.Server server = StandIn(mc, PriceFolder("ticker", "DSTICK"));
			nticker.ticker t = new nticker.ticker();
			try
			{
				nticker.stock s = new nticker.stock("DSTICK.AX", true);  // as the preferences add a holding
				// Each code is put in both the stock list and the display list.
				t.GetStockList[s.symbol] = s;
				t.GetStockDisplayList[s.symbol] = s;                      // as LoadDisplayList shows it
				nticker.stock none = new nticker.stock("DSNONE.AX", true); // no price file: no quote line
				t.GetStockList[none.symbol] = none;
				t.GetStockDisplayList[none.symbol] = none;
				// Fetches the quotes through the proxy, then lays out the display positions.
				t.quotes.GetQuoteFromServer();
				t.SetDisplayLocations();

				Assert.Equal("1.8", s.price);
				// The change is the last close less the one before it: 1.8 − 1.7 = +0.10.
				Assert.Equal("+0.10", s.change);
				Assert.Equal("1/5/2024", s.date);
				Assert.Equal("DSTICK.AX 1.8 (+0.10)", s.displayString1);
				// The second display line is the volume of the last row, 400.
				Assert.Equal("400", s.displayString2);
				// A positive change is drawn in green.
				Assert.Equal(System.Drawing.Color.Green, s.mBrush.Color);
				// A change that is no number, as for a code not traded, shows as unchanged.
				s.UpdateStock("1.8", "\"1/8/2024\"", "\"4:00pm\"", "N/A", "1.8", "1.8", "1.8", "0", "0", "1.8", "\"N/A\"", "\"1 - 2\"", "0", "0", "\"DSTICK\"");
				Assert.Equal("DSTICK.AX 1.8 (N/A)", s.displayString1);
				Assert.Equal(System.Drawing.Color.Black, s.mBrush.Color);
				// A code with no price file gets no quote line, so its display string stays null.
				Assert.Null(none.displayString1);
				// laid out in key order from the left edge, a code without a quote taking 15 characters
				Assert.Equal(new System.Drawing.Point(0, 0), none.loc1);
				// Keys sort DSNONE.AX before DSTICK.AX, so the code without a quote sits at x = 0
				// and DSTICK.AX starts 15 characters to its right.
				Assert.Equal(new System.Drawing.Point(15 * t.FontWidth, 0), s.loc1);
				Assert.Equal(s.loc1.X, s.loc2.X);
				Assert.True(s.loc2.Y > s.loc1.Y);
			}
			finally
			{
				// OnExit runs on the display before the ticker is disposed.
				t.GetDisplay.OnExit();
				t.Dispose();
				server.Stop();
			}
		}

		[Fact]
		public void TickerSettingsApplyOnOkAndSavedSettingsComeBackInTheNextTicker()
		{
			MasterConfig mc = TestHome.Config;
			// DSWATCH is added to the Watch portfolio, so the ticker lists it as DSWATCH.AX.
			Portfolio watch = new Portfolio("Watch").load(mc);
			watch.addHolding("DSWATCH");
			watch.save(mc);
			WebStandIn.Server server = StandIn(mc, PriceFolder("tickersettings", "DSWATCH"));
			nticker.ticker t = new nticker.ticker(), next = null;
			try
			{
				nsettingsdlg.settingsdlg dialog = new nsettingsdlg.settingsdlg(t);
				// The dialog is shown first, because buttons on a form that was never shown do not
				// click.
				dialog.Show();
				// The search covers nested controls and takes the first match.
				Func<string, System.Windows.Forms.Control> control = name => dialog.Controls.Find(name, true)[0];
				control("OpacityTextBox").Text = "50";
				control("QRefreshTimeTB").Text = "3000";
				// The font chosen in the font dialog is taken on its OK.
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
				answer.Interval = 50;
				answer.Tick += delegate
				{
					System.Windows.Forms.Form fonts = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Modal && f.Visible);
					// Until the font dialog has appeared, each tick just returns and the timer
					// keeps polling.
					if (fonts == null)
						return;
					// The timer is stopped before acting, so a later tick cannot select and click
					// a second time.
					answer.Stop();
					System.Windows.Forms.ListBox sizes = fonts.Controls.OfType<System.Windows.Forms.ListBox>().First();
					sizes.SelectedIndex = sizes.Items.Cast<object>().ToList().FindIndex(size => size.ToString() == "12");
					fonts.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "OK").PerformClick();
				};
				answer.Start();
				((System.Windows.Forms.Button)control("FontButton")).PerformClick();
				// Disposed only after the font dialog has closed and PerformClick has returned.
				answer.Dispose();
				Assert.Equal(12, t.GetDisplay.DisplayFont.Size);
				System.Windows.Forms.CheckedListBox stocks = (System.Windows.Forms.CheckedListBox)control("StockCLBox");
				stocks.SetItemChecked(stocks.Items.IndexOf("DSWATCH.AX"), false);   // a Watch code, filed under its symbol
				((System.Windows.Forms.Button)control("SaveButton")).PerformClick();
				((System.Windows.Forms.Button)control("OKbutton")).PerformClick();
				// The opacity text of 50 is stored as 0.5.
				Assert.Equal(0.5, t.Opacity);
				Assert.Equal(3000, t.QuoteInterval);
				Assert.False(t.GetStockDisplayList.Contains("DSWATCH.AX"));

				// A second ticker built after Save must read back the same opacity, interval and
				// hidden code.
				next = new nticker.ticker();
				Assert.Equal(0.5, next.Opacity);
				Assert.Equal(3000, next.QuoteInterval);
				Assert.False(((nticker.stock)next.GetStockList["DSWATCH.AX"]).display);
				Assert.False(next.GetStockDisplayList.Contains("DSWATCH.AX"));
			}
			finally
			{
				// next is still null if the test failed before creating it.
				foreach (nticker.ticker ticker in new[] { t, next })
					if (ticker != null)
					{
						ticker.GetDisplay.OnExit();
						ticker.Dispose();
					}
				server.Stop();
				// Removes the holding and deletes Ticker.xml, so later tickers start from neither
				// this code nor these settings.
				watch.removeHolding("DSWATCH");
				watch.save(mc);
				File.Delete(Path.Combine(TestHome.Dir, "config", "Ticker.xml"));
			}
		}
	}
}
