/*
 * Tests the main window's tool views, menus and dialogs by calling its private handlers by name
 * and reading its private controls through TestMainWindow.Field. Modal dialogs are answered by
 * callbacks that Answer<T> registers before the handler that opens them is called, because
 * ShowDialog blocks the test until the callback clicks a button. Test data is written into
 * TestHome.Dir first: price bars by WritePrices, index sets through Indices and Indice, and an
 * agreement text. Results are then read back from m_config, m_messages, window controls or the XML
 * files in that folder. Tests that flip shared settings switch them back at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TD.SandBar;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// The tools and settings of the main window: candidate search, index sets, sectors, alerts,
	/// links, journal, collaboration, data profile, proxy, switches, user details, themes, help
	/// and exit. The dialogs are opened by the window's handlers and answered through their
	/// controls from a timer while the program waits in ShowDialog.
	/// </summary>
	public class ToolJobTests : WindowJobTests
	{
		/// <summary>Works offline, so the price files the tests write are all the data there is.</summary>
		public ToolJobTests()
		{
			// The base constructor has already run here, so m_config exists and this override
			// holds for every test in the class.
			m_config.internetAvailable = false;
		}

		/// <summary>
		/// Finds an instance method by name, public or not, and calls it with the given arguments.
		/// The Journal tests use it to reach private event handlers. An unknown name makes
		/// GetMethod return null, and the call then fails with a NullReferenceException.
		/// </summary>
		static object Invoke(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
		}

		/// <summary>
		/// Writes 60 daily bars for the code, from 60 days ago up to yesterday, oldest first. close
		/// receives the bar's index, 0 to 59, so i =&gt; 10 + 0.1f * i gives 10.0 on the oldest bar
		/// and 15.9 on yesterday's.
		/// </summary>
		static void WritePrices(string equity, Func<int, float> close)
		{
			PriceData prices = new PriceData();
			prices.equity = equity;
			prices.BeginCachedAdd();
			for (int i = 60; i > 0; i--)
			{
				float c = close(60 - i);
				// The first two arguments are the close plus and minus 0.5, and the next two are
				// the close itself. The last argument is the volume, the same 2000 on every bar.
				prices.AddCachedPrice(c + 0.5f, c - 0.5f, c, c, DateTime.Today.AddDays(-i).Ticks, 2000);
			}
			prices.EndCachedAdd();
			// With the internet switched off, this saved file is what the search and alert code
			// read.
			prices.save(TestHome.Dir);
		}

		[Fact]
		public void CandidateSearchFindsTheRisingCodeOfTheIndexSetAndChartsTheHit()
		{
			// TJUP rises by 0.1 a day and TJDOWN falls by 0.1 a day, so over 60 bars their short
			// EMA sits above and below their long EMA.
			WritePrices("TJUP", i => 10 + 0.1f * i);
			WritePrices("TJDOWN", i => 20 - 0.1f * i);
			Indices indices = new Indices();
			indices.load();
			// The set is added to the saved list of sets so that the candidate view's indexSet
			// combo offers it once the view is activated.
			indices.indices.Tables["Indices"].Rows.Add("TJSEARCH", "TJSEARCH");
			indices.save();
			Indice set = Indice.load("TJSEARCH", m_config);
			set.m_constituants = new string[] { "TJDOWN", "TJUP" };
			set.save(m_config);

			// The candidate view is activated before indexSet is read, because its items are
			// DataRowViews that are matched by the Name column.
			Call("candidatesButton_Activate");
			ComboBox indexSet = TestMainWindow.Field<ComboBox>(Window, "indexSet");
			indexSet.SelectedItem = indexSet.Items.Cast<DataRowView>().First(r => (string)r["Name"] == "TJSEARCH");
			CheckedListBox criteria = TestMainWindow.Field<CheckedListBox>(Window, "searchCheckedListBox");
			// Every other criterion is unticked so that only the EMA test filters the codes.
			for (int i = 0; i < criteria.Items.Count; i++)
				criteria.SetItemChecked(i, i == 0);   // EMA9 above EMA21
			TestMainWindow.Field<TextBox>(Window, "searchPeriod").Text = "5";
			Call("searchButton_Click");

			ListBox matches = TestMainWindow.Field<ListBox>(Window, "searchMatchList");
			// Only the rising code passes the EMA9-above-EMA21 test; the falling code has its EMA9
			// below.
			Assert.Equal(new object[] { "TJUP" }, matches.Items.Cast<object>().ToArray());
			// Selecting a match is enough to chart it, which pricePanel.currentChart shows.
			matches.SelectedIndex = 0;
			Assert.Equal("TJUP", TestMainWindow.Field<PricePanel>(Window, "pricePanel").currentChart.equity);
		}

		[Fact]
		public void TurnoverSearchDropsACodeWithFewerBarsThanThePeriodsAskedFor()
		{
			PriceData prices = new PriceData();
			prices.equity = "TJTURN";
			prices.BeginCachedAdd();
			for (int i = 60; i > 0; i--)
				prices.AddCachedPrice(10.5f, 9.5f, 10, 10, DateTime.Today.AddDays(-i).Ticks, 1000000);   // turnover 10,000,000 a day
			prices.EndCachedAdd();
			prices.save(TestHome.Dir);
			Indice set = Indice.load("TJTURN", m_config);
			set.m_constituants = new string[] { "TJTURN" };
			set.save(m_config);
			// executeSearch takes the criteria box itself, so a standalone box with five items is
			// built, and only item 2, "Turnover", is ticked.
			CheckedListBox criteria = new CheckedListBox();
			criteria.Items.AddRange(new object[] { "EMA9 below", "EMA9 above", "Turnover", "Golden cross", "EMA9 cross" });
			criteria.SetItemChecked(2, true);

			// TJTURN has 60 bars, so a 5-period search keeps it, while a 70-period search asks for
			// more bars than exist and drops it.
			Assert.Equal(new string[] { "TJTURN" }, CandidateSet.executeSearch(criteria, "5", "TJTURN", m_config));
			Assert.Empty(CandidateSet.executeSearch(criteria, "70", "TJTURN", m_config));
		}

		[Fact]
		public void ManageIndexSetsAddsASetAndAMemberThroughItsDialogs()
		{
			// Each Answer is registered before the click that opens its dialog. The nested Answers
			// run inside ManageIndices while it is shown modally.
			Answer<ManageIndices>(manage =>
			{
				Answer<NewIndice>(add => { Find<TextBox>(add, "indiceName").Text = "TJSET"; Click(add, "OK"); });
				Click(manage, "addIndice");
				Idle();
				ListBox sets = Find<ListBox>(manage, "indiceList");
				// TJSET is selected first so that addConst adds the member to that set.
				sets.SelectedIndex = sets.Items.Cast<DataRowView>().ToList().FindIndex(r => (string)r["Name"] == "TJSET");
				Answer<NewConstituent>(add => { Find<TextBox>(add, "constituentName").Text = "TJMEMBER"; Click(add, "OK"); });
				Click(manage, "addConst");
				Idle();
				Click(manage, "okButton");
			});
			// This call blocks in ShowDialog until the callback clicks okButton.
			Call("manageIndicesMenu_Click");

			// The saved files are reloaded, so the asserts check what was written to disk.
			Indices indices = new Indices();
			indices.load();
			Assert.Contains("TJSET", indices.indices.Tables["Indices"].Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
			Assert.Equal(new string[] { "TJMEMBER" }, Indice.load("TJSET", m_config).m_constituants);
		}

		[Fact]
		public void ImportedIndexSetTakesTheNameColumnOfEachRowAfterTheHeader()
		{
			// The header row is skipped, and name column 1 takes the first field of each row. For
			// example, "TJA\tAlpha Ltd \tMining" gives TJA, and the trailing space in the second
			// field plays no part.
			Assert.Equal(new string[] { "TJA", "TJB" }, Import("TJIMPORT", "Code\tName\tSector\nTJA\tAlpha Ltd \tMining\nTJB\tBeta Ltd\tBanks\n", true));
			// Skip First unticked: the first row is a member too, and so is a last row with no newline.
			Assert.Equal(new string[] { "TJC", "TJD" }, Import("TJIMPORT2", "TJC\tGamma\tMining\nTJD\tDelta\tBanks", false));
		}

		/// <summary>Imports the text as a set of three columns, names in column 1; the file is closed after.</summary>
		string[] Import(string set, string text, bool skipFirst)
		{
			string file = Path.Combine(TestHome.Dir, "tj-import.txt");
			File.WriteAllText(file, text);
			Indices indices = new Indices();
			indices.load();
			// Shown with Show rather than ShowDialog, so the test fills the form in directly and
			// needs no Answer.
			NewIndice import = new NewIndice();
			import.setIndices(indices);
			import.setImportFile(file);
			import.setMasterConfig(m_config);
			import.Show();
			Find<TextBox>(import, "indiceName").Text = set;
			Find<TextBox>(import, "numColumns").Text = "3";
			Find<TextBox>(import, "nameColumn").Text = "1";
			Find<CheckBox>(import, "skipFirst").Checked = skipFirst;
			Click(import, "OK");
			// Opening the file with FileShare.None throws an IOException if the import still holds
			// it open.
			File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
			return Indice.load(set, m_config).m_constituants;
		}

		[Fact]
		public void ManageSectorsKeepsAnAddedSectorAndDropsACancelledOne()
		{
			Answer<ManageSectors>(manage =>
			{
				// Two SectorForm answers are registered, and each addButton click uses one of them
				// in turn. The second answer is cancelled, so that sector should not be kept.
				Answer<SectorForm>(add => { add.sectorName.Text = "TJSector"; add.sectorIndex.Text = "TJX"; Click(add, "OK"); });
				Click(manage, "addButton");
				Answer<SectorForm>(add => { add.sectorName.Text = "TJCancelled"; Click(add, "Cancel"); });
				Click(manage, "addButton");
				Click(manage, "okButton");
			});
			Call("manageSectorsMenu_Click");

			Sectors sectors = new Sectors();
			sectors.load();
			DataRow[] rows = sectors.sectors.Tables["Sectors"].Rows.Cast<DataRow>().ToArray();
			// Single throws unless exactly one row is named TJSector.
			Assert.Equal("TJX", rows.Single(r => (string)r["Sector"] == "TJSector")["SectorIndex"]);
			Assert.DoesNotContain(rows, r => (string)r["Sector"] == "TJCancelled");
		}

		[Fact]
		public void AlertIsKeptInTheConfigFolderRaisedAtStartUpAndDeleted()
		{
			// A constant close of 12 makes the "Close Greater Than 10" alert true.
			WritePrices("TJALERT", i => 12);
			Call("alertsButton_Activate");
			TestMainWindow.Field<TextBox>(Window, "alertEquity").Text = "TJALERT";
			TestMainWindow.Field<ComboBox>(Window, "leftAttribute").SelectedItem = "Close";
			TestMainWindow.Field<ComboBox>(Window, "alertOperator").SelectedItem = "Greater Than";
			TestMainWindow.Field<ComboBox>(Window, "rightAttribute").SelectedItem = "Value";
			TestMainWindow.Field<TextBox>(Window, "rightValue").Text = "10";
			Call("addAlertButton_Click");

			string file = Path.Combine(TestHome.Dir, "config", "Alerts.xml");
			Assert.Contains("TJALERT", File.ReadAllText(file));

			// The start-up check (Form1_Load) lists the triggered alerts in a pop-up.
			AlertManager.ProcessAlerts(m_config, true);
			// The message names the code, the attribute, the operator and the value, and its line
			// ends with CRLF.
			Assert.Contains("Alert: TJALERT Close is Greater Than Value (10)\r\n", m_messages.Last());

			Call("alertsButton_Activate");   // the list as the view shows it again
			DataGrid grid = TestMainWindow.Field<DataGrid>(Window, "alertGrid");
			DataTable alerts = (DataTable)grid.DataSource;
			int row = alerts.Rows.Cast<DataRow>().ToList().FindIndex(r => (string)r["Equity"] == "TJALERT");
			// Called with false, it returns row indices that follow the grid's row order, and the
			// TJALERT row is among them.
			Assert.Contains(row, AlertManager.ProcessAlerts(m_config, false).Cast<int>());
			// All rows are unselected first so that deleteAlertButton_Click removes only the
			// TJALERT row.
			for (int i = 0; i < alerts.Rows.Count; i++)
				grid.UnSelect(i);
			grid.Select(row);
			// This answers the delete confirmation box with Yes.
			m_messageButton = "Yes";
			Call("deleteAlertButton_Click");
			Assert.DoesNotContain("TJALERT", File.ReadAllText(file));
		}

		[Fact]
		public void LinksShowTheLinksPageInTheBrowser()
		{
			Call("linksButton_Activate");
			Control browser = TestMainWindow.Field<Control>(Window, "axWebBrowser1");
			Assert.True(browser.Visible);
			// The browser's first child holds the links page address as its text.
			Assert.Equal(TTBuildInfo.CYNENOR_LINKS, browser.Controls[0].Text);
		}

		[Fact]
		public void JournalKeepsANoteAndATickedTaskInTheDataFolder()
		{
			// The chosen stock is captured because the journal and task files are named after it.
			string stock = null;
			Answer<Journal>(journal =>
			{
				stock = Find<ComboBox>(journal, "stocks").Text;
				TextBox note = Find<TextBox>(journal, "journalText");
				// The test moves no focus, so the Enter and Leave handlers are called by hand
				// around each text change.
				Invoke(journal, "journalText_Enter", note, EventArgs.Empty);
				note.Text = "TJ note";
				Invoke(journal, "journalText_Leave", note, EventArgs.Empty);
				TextBox task = Find<TextBox>(journal, "newTask");
				Invoke(journal, "newTask_Enter", task, EventArgs.Empty);
				task.Text = "TJ task";
				Invoke(journal, "newTask_Leave", task, EventArgs.Empty);
				CheckedListBox tasks = Find<CheckedListBox>(journal, "taskListBox");
				// The task just added is the last item, and that is the one ticked.
				tasks.SetItemChecked(tasks.Items.Count - 1, true);
				// Exiting the journal writes the two XML files that are read back below.
				Invoke(journal, "exit_Activate", journal, EventArgs.Empty);
			});
			Call("viewJournal_Activate");

			DataSet notes = new DataSet();
			notes.ReadXml(Path.Combine(TestHome.Dir, "data", stock + "Journal.xml"));
			DataRow note = notes.Tables[0].Rows.Cast<DataRow>().Last();
			Assert.Equal("TJ note", note["Description"]);
			// The note's Date is read back as today's date with no time part.
			Assert.Equal(DateTime.Today, note["Date"]);
			DataSet tasks = new DataSet();
			tasks.ReadXml(Path.Combine(TestHome.Dir, "data", stock + "Tasks.xml"));
			DataRow task = tasks.Tables[0].Rows.Cast<DataRow>().Last();
			Assert.Equal("TJ task", task["Description"]);
			Assert.Equal(true, task["Complete"]);
		}

		[Fact]
		public void CollaborationMenuItemsAreSwitchedOff()
		{
			foreach (string item in new string[] { "collaborationNewPost", "collaborationGetPosts", "collaborationOptions" })
				Assert.False(TestMainWindow.Field<MenuButtonItem>(Window, item).Enabled);
			Assert.False(TestMainWindow.Field<bool>(Window, "collaborationEnabled"));
		}

		[Fact]
		public void DataProfileSavesTheChosenFormatAndFolder()
		{
			string folder = Path.Combine(TestHome.Dir, "tj-csv");
			// The folder is created before the dialog is given it.
			Directory.CreateDirectory(folder);
			Answer<DataConfiguration>(dialog =>
			{
				Find<ComboBox>(dialog, "dataFormat").SelectedItem = "CSV Equity Indexed";
				Find<TextBox>(dialog, "csvLocation").Text = folder;
				Find<TextBox>(dialog, "daysToLoad").Text = "777";
				Click(dialog, "okButton");
			});
			Call("dataProfileMenu_Click");

			Assert.True(m_config.useCSVEquityIndexedData);
			Assert.False(m_config.useOnlineData);
			// The saved location gets a trailing backslash added.
			Assert.Equal(folder + "\\", m_config.csvDataLocation);
			string saved = File.ReadAllText(Path.Combine(TestHome.Dir, "MasterConfig.xml"));
			Assert.Contains("<useCSVEquityIndexedData>true</useCSVEquityIndexedData>", saved);
			// Days to load is stored as defaultDisplayDays.
			Assert.Contains("<defaultDisplayDays>777</defaultDisplayDays>", saved);
		}

		[Fact]
		public void ProxySettingsAreSavedAndTheWindowIsUsableAfterTheDialog()
		{
			Answer<proxyConfig>(dialog =>
			{
				Find<CheckBox>(dialog, "useProxy").Checked = true;
				Find<TextBox>(dialog, "proxyAddress").Text = "127.0.0.1";
				Find<TextBox>(dialog, "proxyPort").Text = "3128";
				Click(dialog, "OK");
			});
			Call("proxyConfiguration_Click");

			Assert.True(m_config.useProxy);
			Assert.Equal("3128", m_config.proxyPort);
			Assert.Contains("<proxyAddress>127.0.0.1</proxyAddress>", File.ReadAllText(Path.Combine(TestHome.Dir, "MasterConfig.xml")));
			// The dialog closed itself with Dispose(), which under Mono leaves the window disabled.
			Idle();
			Assert.True(Window.Enabled);
		}

		[Fact]
		public void InternetSwitchIsSavedAtOnceAndAutoUpdateOnlyInMemory()
		{
			string file = Path.Combine(TestHome.Dir, "MasterConfig.xml");
			MenuButtonItem internet = TestMainWindow.Field<MenuButtonItem>(Window, "internetAvailable");
			// The item is unchecked first so that the click always turns the switch on.
			internet.Checked = false;
			Call("internetAvailable_Click");
			Assert.True(internet.Checked);
			Assert.True(m_config.internetAvailable);
			Assert.Contains("<internetAvailable>true</internetAvailable>", File.ReadAllText(file));

			MenuButtonItem autoUpdate = TestMainWindow.Field<MenuButtonItem>(Window, "autoUpdate");
			bool before = m_config.autoUpdate;
			string saved = File.ReadAllText(file);
			Call("autoUpdate_Click");
			Assert.Equal(!before, m_config.autoUpdate);
			Assert.Equal(m_config.autoUpdate, autoUpdate.Checked);
			// The auto-update toggle leaves MasterConfig.xml unchanged byte for byte.
			Assert.Equal(saved, File.ReadAllText(file));
			// Both switches are toggled back, so internetAvailable returns to the false set in the
			// constructor.
			Call("autoUpdate_Click");
			Call("internetAvailable_Click");
		}

		[Fact]
		public void UserDetailsAreSaved()
		{
			Answer<UserDetails>(dialog =>
			{
				Find<TextBox>(dialog, "emailAddress").Text = "tj@example.com";
				Click(dialog, "OK");
			});
			Call("userDetailsMenu_Click");

			Assert.Equal("tj@example.com", m_config.emailAddress);
			Assert.Contains("<emailAddress>tj@example.com</emailAddress>", File.ReadAllText(Path.Combine(TestHome.Dir, "MasterConfig.xml")));
		}

		[Fact]
		public void EachThemeGivesTheBarsItsOwnLook()
		{
			// handlers and themes pair up by index; handler i must set m_config.theme to
			// themes[i].
			string[] handlers = { "office2003LunaBlue_Activate", "office2003LunaGreen_Activate", "office2003LunaSilver_Activate",
				"office2003Standard_Activate", "office2002_Activate", "whidbey_Activate", "mediaPlayer_Activate" };
			string[] themes = { "Office2003LunaBlue", "Office2003LunaOlive", "Office2003LunaSilver", "Office2003Standard",
				"Office2002", "Whidbey", "Office2003MediaPlayer" };
			Control bars = TestMainWindow.Field<Control>(Window, "topSandBarDock");
			List<Color> looks = new List<Color>();
			for (int i = 0; i < handlers.Length; i++)
			{
				Call(handlers[i]);
				Assert.Equal(themes[i], m_config.theme);
				looks.Add(bars.BackColor);
			}
			// Seven themes must give seven different BackColors on the top bar dock.
			Assert.Equal(handlers.Length, looks.Distinct().Count());
			// The first theme is restored for the other tests.
			Call("office2003LunaBlue_Activate");
		}

		[Fact]
		public void HelpAboutAgreementAndHintsShowTheirText()
		{
			// The agreement text is written before the dialog that reads it is opened.
			File.WriteAllText(Path.Combine(TestHome.Dir, "config", "Agreement.txt"), "TJ agreement text");
			string about = null, agreement = null;
			Answer<TTAbout>(dialog => { about = Find<Label>(dialog, "buildLabel").Text; Click(dialog, "OK"); });
			Call("aboutCyneNor_Click");
			Answer<TTAgreement>(dialog => { agreement = Find<TextBox>(dialog, "agreementText").Text; Click(dialog, "OK"); });
			Call("agreementMenu_Click");
			// This hint is a plain message box, recorded in m_messages, so it needs no Answer.
			Call("portfolioHelp_Click");

			Assert.Equal("Build " + TTBuildInfo.getBuild(), about);
			Assert.Equal("TJ agreement text", agreement);
			Assert.Equal("Use this to switch between your Portfolio and your Watch list.", m_messages.Last());
		}

		[Fact]
		public void ExitSavesWatchPortfolioAndConfigurationAndClosesTheWindow()
		{
			string home = TestHome.Dir;
			Form1 main = Window;
			// A second window is exited instead of the shared one. Its load is pumped until
			// firstLoad clears, so that start-up is finished first.
			Form1 second = new Form1();
			second.Init();
			second.Show();
			TestMainWindow.Pump(() => !TestMainWindow.Field<bool>(second, "firstLoad"));
			string[] files = { "Watch.xml", "Portfolio.xml", "MasterConfig.xml" };
			// The files are backdated to a fixed old time, so any later write time proves that
			// exit wrote them. A file missing beforehand is skipped here, but it must exist by the
			// assert.
			DateTime old = new DateTime(2000, 1, 1);
			foreach (string file in files)
				if (File.Exists(Path.Combine(home, file)))
					File.SetLastWriteTime(Path.Combine(home, file), old);

			// exit_Click is private, so it is reached by reflection on the second window.
			typeof(Form1).GetMethod("exit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(second, new object[] { second, EventArgs.Empty });
			DataUpdateCentre.RegisterMainForm(main);   // the shared window goes on serving the other tests

			Assert.True(second.IsDisposed);
			foreach (string file in files)
				Assert.True(File.GetLastWriteTime(Path.Combine(home, file)) > old, file);
		}
	}
}
