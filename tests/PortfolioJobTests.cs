/*
 * Each test writes a PJ-prefixed price series to the shared test home, opens it through the shared
 * window's private handlers, and checks what the grids, labels, pie chart, ledger files and
 * configuration file hold afterwards. The helpers build on each other: ShowHolding makes sure the
 * Portfolio Detail view is current, adds the code and selects it among the members. Buy queues the
 * purchase dialog's answer before it calls the buy handler, because that handler does not return
 * until the dialog closes. The constructor sets capital to 1000, the value Detail waits for.
 * Dispose removes PJ codes from both lists before the base restores the configuration, then saves
 * the lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using CrystalDecisions.CrystalReports.Engine;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// The portfolio side of the main window: overview, lists, holding view, trade ledger,
	/// dividends, sector, value chart, capital, reports and risk, driven through the window's
	/// handlers; dialogs are answered through their controls from a timer while the program waits
	/// in ShowDialog, message boxes are read and closed. Codes start with "PJ".
	/// </summary>
	public class PortfolioJobTests : WindowJobTests
	{
		/// <summary>
		/// Read once when the class loads, so every date a test builds shares one base even if the
		/// run crosses midnight.
		/// </summary>
		static readonly DateTime Today = DateTime.Today;

		/// <summary>Offline, so the price files the tests write are all the data there is.</summary>
		public PortfolioJobTests()
		{
			m_config.useOnlineData = false;
			m_config.internetAvailable = false;
			m_config.enableFilter = false;
			// Detail waits until the Capital row's Value reads this amount as text, and the
			// overview test expects "1000" there.
			m_config.currentCapital = 1000;
		}

		/// <summary>Takes the test's codes out of the lists and gives the configuration back.</summary>
		public override void Dispose()
		{
			// The matching codes are copied with ToArray first, so the loop walks a fixed list
			// while removeHolding runs.
			Portfolio portfolio = Field<Portfolio>("portfolio"), watch = Field<Portfolio>("watch");
			foreach (string code in portfolio.holdings.Where(c => c.StartsWith("PJ")).ToArray())
				portfolio.removeHolding(code);
			foreach (string code in watch.holdings.Where(c => c.StartsWith("PJ")).ToArray())
				watch.removeHolding(code);
			// Runs before base.Dispose restores the configuration, so its wait compares against
			// the capital this test set.
			Detail();
			base.Dispose();
			// The lists are written last, with the restored configuration, so their files no
			// longer hold PJ codes.
			portfolio.save(m_config);
			watch.save(m_config);
		}

		/// <summary>Daily bars for the 60 days before today; bar i closes at 10 + i / 4.</summary>
		static void WritePrices(string equity)
		{
			PriceData prices = new PriceData();
			prices.equity = equity;
			prices.BeginCachedAdd();
			// Bar 59, dated yesterday, closes at 10 + 59 × 0.25 = 24.75 and bar 58 at 24.5, giving
			// the Last Price 24.75, Change 0.25 and % Change 1.02 the tests expect. Open equals
			// close, high and low sit 0.5 either side, and every volume is 2000.
			for (int i = 0; i < 60; i++)
				prices.AddCachedPrice(10.5f + i * 0.25f, 9.5f + i * 0.25f, 10 + i * 0.25f, 10 + i * 0.25f, Today.AddDays(i - 60).Ticks, 2000);
			prices.EndCachedAdd();
			prices.save(TestHome.Dir);
		}

		/// <summary>The holding's view, as choosing it in the Portfolio list's members opens it.</summary>
		void ShowHolding(string equity)
		{
			// Detail is rerun only when another list is chosen, so the members combo holds the
			// Portfolio list's items before the holding is added.
			if (Field<ComboBox>("watchLists").Text != "Portfolio")
				Detail();
			Field<Portfolio>("portfolio").addHolding(equity);
			ComboBox members = Field<ComboBox>("watchMembers");
			// An existing entry is selected by its index so no duplicate item is added; otherwise
			// Add returns the new item's index. Setting SelectedIndex is what opens the holding's
			// view.
			members.SelectedIndex = members.Items.Contains(equity) ? members.Items.IndexOf(equity) : members.Items.Add(equity);
		}

		/// <summary>The Portfolio list's Detail view; its holdings are filled on the start-up thread.</summary>
		void Detail()
		{
			ComboBox lists = Field<ComboBox>("watchLists");
			// Setting SelectedItem to the item already selected raises no change, so in that case
			// the handler is called directly.
			if (lists.Text != "Portfolio")
				lists.SelectedItem = "Portfolio";
			else
				Call("watchLists_SelectedIndexChanged");
			DataTable holdings = HoldingsTable();
			// Pumps messages until row 0, the Capital row, shows the configured capital as
			// Convert.ToString writes it, e.g. "1000".
			TestMainWindow.Pump(() => (string)holdings.Rows[0]["Value"] == Convert.ToString(m_config.currentCapital));
		}

		/// <summary>
		/// The holdings grid is bound to a DataSet whose "Holdings" table keeps the Capital row at
		/// index 0.
		/// </summary>
		static DataTable HoldingsTable()
		{
			return ((DataSet)Field<DataGrid>("holdingsGrid").DataSource).Tables["Holdings"];
		}

		/// <summary>
		/// The answer is queued before buttonBuy_Click is called, so the timer is already running
		/// when the dialog opens. It fills the date, price and volume as typed text and presses
		/// button1.
		/// </summary>
		void Buy(DateTime date, string price, string volume)
		{
			Answer<BuyForm>(buy =>
			{
				Find<DateTimePicker>(buy, "purchaseDate").Value = date;
				Find<TextBox>(buy, "purchasePrice").Text = price;
				Find<TextBox>(buy, "volume").Text = volume;
				Click(buy, "button1");
			});
			Call("buttonBuy_Click");
		}

		/// <summary>The holding's ledger file, data\&lt;code&gt;History.xml.</summary>
		static DataSet Ledger(string equity)
		{
			// The ledger is deserialized straight from the file, so the assertions see what the
			// window saved, not its in-memory tables.
			using (StreamReader reader = new StreamReader(Path.Combine(TestHome.Dir, "data", equity + "History.xml")))
				return (DataSet)new XmlSerializer(typeof(DataSet)).Deserialize(reader);
		}

		[Fact]
		public void OverviewListsEachHoldingsValueAndHoveringItsSliceOpensIt()
		{
			WritePrices("PJVIEW");
			ShowHolding("PJVIEW");
			// 100 units bought at 12 twenty days ago; the holding is valued at the last price, 100
			// × 24.75 = 2475.
			Buy(Today.AddDays(-20), "12", "100");
			// Rerun so the holdings table is rebuilt with the new purchase.
			Detail();

			DataTable holdings = HoldingsTable();
			DataRow row = holdings.Rows.Cast<DataRow>().Single(r => (string)r["Equity"] == "PJVIEW");
			// The date of the newest bar, which is yesterday.
			Assert.Equal(Today.AddDays(-1).ToShortDateString(), row["Last Change"]);
			Assert.Equal("24.75", row["Last Price"]);
			Assert.Equal("0.25", row["Change"]);
			Assert.Equal("1.02", row["% Change"]);   // 0.25 / 24.5
			Assert.Equal("100", row["Holdings"]);
			Assert.Equal("2475", row["Value"]);
			// 100 units × the last day's change of 0.25.
			Assert.Equal("25", row["Value Change"]);
			Assert.Equal("Capital", holdings.Rows[0]["Equity"]);
			Assert.Equal("1000", holdings.Rows[0]["Value"]);

			// Hovering the holding's slice of the pie explodes it and loads the holding.
			Panel pie = Field<Panel>("panelx");
			// Refresh repaints the pie, so its BackgroundImage is the image whose pixel colours
			// getIndex maps to slice numbers.
			pie.Refresh();
			Bitmap image = (Bitmap)pie.BackgroundImage;
			PelveVan.pieChartData chart = Field<PelveVan.pieChartData>("myChartData");
			// Slice 0 is the capital, so a holding's slice is its index in the holdings array plus
			// one.
			int slice = Array.IndexOf(Field<Portfolio>("portfolio").holdings, "PJVIEW") + 1;
			Assert.Equal(2475f, chart.Vals[slice]);
			// Scans the pixels row by row for the first one whose colour maps to the holding's
			// slice, giving a point inside that slice to hover over.
			Point point = Enumerable.Range(0, image.Width * image.Height).Select(i => new Point(i % image.Width, i / image.Width))
				.First(p => chart.getIndex(image.GetPixel(p.X, p.Y)) == slice);
			// Called with no button pressed, as a plain move over the pie would raise it.
			TestMainWindow.Call("panelx_MouseMove", pie, new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
			Assert.True(chart.Explode[slice]);
			Assert.Equal("PJVIEW", Field<string>("m_equity"));
			Assert.Equal("100", Field<Label>("currentHoldings").Text);
		}

		[Fact]
		public void AddedCodeIsSavedInCapitalsAndOpenedAndRemovedCodeLeavesTheList()
		{
			WritePrices("PJADD");
			Detail();
			// The code is typed in lower case; the saved list and the members combo are expected
			// to hold it in capitals.
			Answer<EquityForm>(add => { Find<TextBox>(add, "textBox1").Text = "pjadd"; Click(add, "button1"); });
			Call("addMember_Click");

			Portfolio saved;
			// Portfolio.xml is read back to show that the addition was saved, not only held in
			// memory.
			using (StreamReader reader = new StreamReader(Path.Combine(TestHome.Dir, "Portfolio.xml")))
				saved = (Portfolio)new XmlSerializer(typeof(Portfolio)).Deserialize(reader);
			Assert.Contains("PJADD", saved.holdings);
			ComboBox members = Field<ComboBox>("watchMembers");
			Assert.Equal("PJADD", members.Text);
			// The configuration tabs show only once the new code's holding view is open.
			Assert.True(Field<TabControl>("configurationTabs").Visible);

			// Acts on the code now selected in the members combo and leaves the combo on its
			// Detail entry.
			Call("removeMember_Click");
			Assert.DoesNotContain("PJADD", Field<Portfolio>("portfolio").holdings);
			Assert.DoesNotContain("PJADD", members.Items.Cast<object>());
			Assert.Equal("Detail", members.Text);
		}

		[Fact]
		public void WatchDetailShowsTheLastPriceAndChangeOfAWatchedCode()
		{
			WritePrices("PJWATCH");
			// Only the in-memory watch list gets the code; choosing the Watch list then builds its
			// grid from that list.
			Field<Portfolio>("watch").addHolding("PJWATCH");
			Field<ComboBox>("watchLists").SelectedItem = "Watch";

			Assert.True(Field<GroupBox>("watchGroup").Visible);
			DataGrid grid = Field<DataGrid>("watchGrid");
			DataTable table = ((DataSet)grid.DataSource).Tables["Watch"];
			DataRow row = table.Rows.Cast<DataRow>().Single(r => (string)r["Equity"] == "PJWATCH");
			Assert.Equal("24.75", row["Last Price"]);
			Assert.Equal("0.25", row["Change"]);
			Assert.Equal("1.02", row["% Change"]);
			// The newest bar's volume, as written by WritePrices.
			Assert.Equal("2000", row["Last Volume"]);
			grid.GetCellBounds(table.Rows.IndexOf(row), 0);   // the grid has a row for it (Mono's grid throws if not)
		}

		[Fact]
		public void DoubleClickedHoldingShowsItsLastPriceUnitsLedgerAndHighlightedSlice()
		{
			WritePrices("PJHOLD");
			ShowHolding("PJHOLD");
			Buy(Today.AddDays(-20), "12", "100");
			Detail();
			// Tab 0 holds the holdings grid, whose current cell the double-click handler reads to
			// choose the holding.
			Field<TabControl>("portfolioTabs").SelectedIndex = 0;
			DataGrid holdings = Field<DataGrid>("holdingsGrid");
			int row = HoldingsTable().Rows.IndexOf(HoldingsTable().Rows.Cast<DataRow>().Single(r => (string)r["Equity"] == "PJHOLD"));
			holdings.CurrentCell = new DataGridCell(row, 0);
			Call("holdingsGrid_DoubleClick");

			// The holding view is shown in place of the portfolio tabs.
			Assert.True(Field<TabControl>("configurationTabs").Visible);
			Assert.False(Field<TabControl>("portfolioTabs").Visible);
			Assert.Equal("24.75", Field<Label>("lastPrice").Text);
			Assert.Equal(Today.AddDays(-1).ToShortDateString(), Field<Label>("lastPriceDate").Text);
			Assert.Equal("100", Field<Label>("currentHoldings").Text);
			DataTable purchases = ((DataSet)Field<DataGrid>("purchasesGrid").DataSource).Tables["Purchases"];
			Assert.Equal("Bought", Assert.Single(purchases.Rows.Cast<DataRow>())["Operation"]);
			PelveVan.pieChartData chart = Field<PelveVan.pieChartData>("myChartData");
			int slice = Array.IndexOf(Field<Portfolio>("portfolio").holdings, "PJHOLD") + 1;
			// Exactly one slice, the holding's, is exploded.
			Assert.Equal(new[] { slice }, Enumerable.Range(0, chart.Explode.Length).Where(i => chart.Explode[i]));
		}

		[Fact]
		public void BuyEditAndDeleteInTheHoldingViewAreKeptInTheLedgerFile()
		{
			WritePrices("PJTRADE");
			ShowHolding("PJTRADE");
			Buy(Today.AddDays(-20), "12", "100");
			// A second purchase, 50 at 15, for 150 units in all.
			Buy(Today.AddDays(-10), "15", "50");
			// A purchase type typed in that is not in the list is refused, and the dialog stays open.
			Answer<BuyForm>(buy =>
			{
				Find<ComboBox>(buy, "purchaseType").Text = "Gift";
				Find<TextBox>(buy, "purchasePrice").Text = "1";
				Find<TextBox>(buy, "volume").Text = "10";
				Click(buy, "button1");
				Assert.False(buy.IsDisposed);
				// After the refusal, button2 closes the dialog without saving.
				Click(buy, "button2");
			});
			Call("buttonBuy_Click");
			Assert.StartsWith("The purchase information you have entered could not be read.", m_messages.Single());
			// The refusal was read and closed by the message timer; clearing it lets the delete
			// step below expect a single message.
			m_messages.Clear();
			// Call raises Idle after the handler, whose handler enables the window again once the
			// dialog has closed.
			Assert.True(Window.Enabled);
			Assert.Equal(2, Ledger("PJTRADE").Tables["Purchases"].Rows.Count);
			Assert.Equal("150", Field<Label>("currentHoldings").Text);

			// The second row is chosen and edited (Mono's read-only grid, once its list grew from
			// empty while bound, kept the first row whatever was clicked).
			Field<TabControl>("configurationTabs").SelectedTab = Field<TabPage>("purchases");
			DataGrid grid = Field<DataGrid>("purchasesGrid");
			// Row 1 is the later purchase, 50 units at 15.
			grid.CurrentCell = new DataGridCell(1, 0);
			Assert.Equal(1, grid.CurrentCell.RowNumber);
			Answer<BuyForm>(buy =>
			{
				Assert.Equal("50", Find<TextBox>(buy, "volume").Text);
				Find<TextBox>(buy, "volume").Text = "100";
				Click(buy, "button1");
			});
			Call("editButton_Click");
			// Sorted by date, the edited purchase is the second ledger row and now holds 100
			// units.
			Assert.Equal(100, Ledger("PJTRADE").Tables["Purchases"].Select("", "Date")[1]["Volume"]);
			// (100 × 12 + 100 × 15) / 200 = 13.5.
			Assert.Equal(13.5f, ((DataSet)grid.DataSource).Tables["Purchases"].Rows[1]["Average Price"]);
			Assert.Equal("200", Field<Label>("currentHoldings").Text);

			grid.CurrentCell = new DataGridCell(0, 0);
			// Deleting row 0, the purchase at 12, asks for confirmation, which the message timer
			// answers; only the purchase at 15 stays, with its 100 units.
			Call("deleteButton_Click");
			Assert.Equal("Are you sure you want to delete this entry?", m_messages.Single());
			Assert.Equal(15f, Assert.Single(Ledger("PJTRADE").Tables["Purchases"].Rows.Cast<DataRow>())["Price"]);
			Assert.Equal("100", Field<Label>("currentHoldings").Text);
		}

		[Fact]
		public void DividendsAddedEditedAndRemovedAreKeptInTheLedgerFile()
		{
			WritePrices("PJDIV");
			ShowHolding("PJDIV");
			Field<TabControl>("configurationTabs").SelectedTab = Field<TabPage>("dividends");
			// Dividends of 30 and 5, dated that many days back. The amount is typed with a dollar
			// sign, and the ledger is expected to hold the bare number.
			foreach (int day in new[] { 30, 5 })
			{
				Answer<DividendForm>(add =>
				{
					Find<DateTimePicker>(add, "dividendDate").Value = Today.AddDays(-day);
					Find<TextBox>(add, "dividendAmount").Text = "$" + day;
					Find<TextBox>(add, "frankedAmount").Text = "1.50";
					Click(add, "OK");
				});
				Call("addDividend_Click");
			}
			DataRow[] dividends = Ledger("PJDIV").Tables["Dividends"].Select("", "Date");
			Assert.Equal(2, dividends.Length);
			Assert.Equal(Today.AddDays(-5), dividends[1]["Date"]);
			Assert.Equal(5f, dividends[1]["Dividend"]);
			Assert.Equal(1.5f, dividends[1]["Franking"]);
			Assert.Equal(0f, dividends[1]["Unfranked"]);

			DataGrid grid = Field<DataGrid>("dividendsGrid");
			// Row 1 is the later dividend, 5, matching the ledger's date order.
			grid.CurrentCell = new DataGridCell(1, 0);
			Answer<DividendForm>(edit =>
			{
				Assert.Equal("5", Find<TextBox>(edit, "dividendAmount").Text);
				Find<TextBox>(edit, "dividendAmount").Text = "6";
				Click(edit, "OK");
			});
			Call("EditDividendButton_Click");
			Assert.Equal(6f, Ledger("PJDIV").Tables["Dividends"].Select("", "Date")[1]["Dividend"]);

			// Sorted newest first, as a click on the Date heading sorts it, the grid's second row is the first dividend.
			((DataView)((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).List).Sort = "Date DESC";
			grid.CurrentCell = new DataGridCell(1, 0);
			// The message timer presses Yes on the removal's confirmation, so the row goes and
			// only the edited 6 stays.
			m_messageButton = "Yes";
			Call("RemoveDividend_Click");
			Assert.Equal(6f, Assert.Single(Ledger("PJDIV").Tables["Dividends"].Rows.Cast<DataRow>())["Dividend"]);
		}

		[Fact]
		public void UnreadableLedgerIsWrittenAnewWithAllItsTables()
		{
			WritePrices("PJBAD");
			// The cut-off XML cannot be read; opening the holding is expected to replace it with
			// an empty ledger of three tables.
			File.WriteAllText(Path.Combine(TestHome.Dir, "data", "PJBADHistory.xml"), "<DataSet><broken");
			ShowHolding("PJBAD");
			DataSet anew = Ledger("PJBAD");
			Assert.Equal(new[] { 0, 0, 0 }, new[] { "Purchases", "Dividends", "Structure" }.Select(t => anew.Tables[t].Rows.Count));
		}

		[Fact]
		public void ChosenSectorIsSavedWithTheHoldingsWholePriceSeries()
		{
			Sectors sectors = new Sectors();
			sectors.load();
			// The sector row is added only when missing, so repeated runs in the same home do not
			// add it twice.
			if (sectors.sectors.Tables["Sectors"].Select("Sector = 'PJ Miners'").Length == 0)
				sectors.sectors.Tables["Sectors"].Rows.Add("PJ Miners", "PJXMM");
			sectors.save();
			WritePrices("PJSECT");
			ShowHolding("PJSECT");

			ComboBox combo = Field<ComboBox>("sectorComboBox");
			Assert.Contains("PJ Miners", combo.Items.Cast<object>());
			// Choosing the sector saves the price file; reading PJSECT.xml back checks that the
			// sector is stored and all 60 bars are kept.
			combo.SelectedItem = "PJ Miners";
			PriceData saved;
			using (StreamReader reader = new StreamReader(Path.Combine(TestHome.Dir, "data", "PJSECT.xml")))
				saved = (PriceData)new XmlSerializer(typeof(PriceData)).Deserialize(reader);
			Assert.Equal("PJ Miners", saved.sector);
			Assert.Equal(60, saved.numPrices);
		}

		[Fact]
		public void ValueChartPlotsThePriceTimesTheUnitsHeldRisingWithThePriceAndOpensOnTheLatestValues()
		{
			WritePrices("PJVALUE");
			ShowHolding("PJVALUE");
			// 100 units bought at 10 ten days ago; the value line is the price times the units
			// held.
			Buy(Today.AddDays(-10), "10", "100");
			TabControl tabs = Field<TabControl>("configurationTabs");
			tabs.SelectedTab = Field<TabPage>("value");
			PricePanel prices = Field<PricePanel>("pricePanel");
			// The price chart at its home position: its last bar 40 px from the right edge.
			prices.currentChart.indexScale = 20;
			prices.currentChart.pricePanelBaseY = 0;
			// For a 600 px panel this gives 20 × 60 − 600 + 40 = 640.
			prices.currentChart.pricePanelBaseX = 20 * prices.m_priceData.numPrices - prices.Width + 40;
			prices.currentChart.chartStyle = 0;
			Panel panel = Field<Panel>("valuePanel");
			// Lets the tab switch finish painting before the value panel's handler is called
			// directly.
			Application.DoEvents();
			// The handler draws on the screen, so the line is read back with CopyFromScreen rather
			// than from a bitmap.
			TestMainWindow.Call("valuePanel_Paint", panel, null);

			// The black line in the plot area, above the date axis, rises from left to right.
			int plotHeight = panel.Height - prices.dateBorder;
			Bitmap screen = new Bitmap(panel.Width, plotHeight);
			using (Graphics g = Graphics.FromImage(screen))
				g.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, screen.Size);
			List<Point> line = new List<Point>();
			for (int x = 0; x < screen.Width; x++)
				for (int y = 0; y < plotHeight - 2; y++)
					if (screen.GetPixel(x, y).GetBrightness() < 0.2f)
						line.Add(new Point(x, y));
			Assert.NotEmpty(line);
			// The first dark pixel found, scanning column by column from the left, lies more than
			// half the plot height below the last one, so the value rises.
			Assert.True(line.First().Y > line.Last().Y + plotHeight / 2);
			// The line ends 20 to 60 px from the right edge, near the price chart's last bar.
			Assert.InRange(line.Last().X, panel.Width - 60, panel.Width - 20);
			// Drawn as a line, the price chart keeps its own style.
			Assert.Equal(0, prices.currentChart.chartStyle);
		}

		[Fact]
		public void UpdatedCapitalIsSavedAndShownAsTheCapitalRowAndSlice()
		{
			Detail();
			// The new capital is expected in the config, in MasterConfig.xml, in row 0 of the
			// holdings table and in slice 0 of the pie.
			Field<TextBox>("currentCapitalUpdate").Text = "2500";
			Call("updateCapitalButton_Click");

			Assert.Equal(2500f, m_config.currentCapital);
			Assert.Contains("<currentCapital>2500</currentCapital>", File.ReadAllText(Path.Combine(TestHome.Dir, "MasterConfig.xml")));
			Assert.Equal("2500", HoldingsTable().Rows[0]["Value"]);
			Assert.Equal(2500f, Field<PelveVan.pieChartData>("myChartData").Vals[0]);
		}

		[Fact]
		public void TransactionReportOfAFinancialYearListsItsPurchasesFromJulyToJune()
		{
			WritePrices("PJREP");
			ShowHolding("PJREP");
			// Two purchases fall on each side of 1 July. The 2024 financial year runs from 1 July
			// 2023 to 30 June 2024, so only the middle two belong to it.
			foreach (DateTime day in new[] { new DateTime(2023, 6, 30), new DateTime(2023, 7, 1), new DateTime(2024, 6, 30), new DateTime(2024, 7, 1) })
				Buy(day, "12", "10");
			Detail();
			Field<TabControl>("portfolioTabs").SelectedIndex = 1;
			Field<ComboBox>("reportToExecute2").SelectedItem = "Transaction Summary";
			Field<ComboBox>("ReportPeriodPort").SelectedItem = "Financial Year";
			Field<ComboBox>("financialYearsPort").SelectedItem = 2024;
			Call("executeReport2_Click");

			// The viewer's source is the loaded report, whose Purchases table is then filtered to
			// this code.
			ReportDocument report = (ReportDocument)Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>("crystalReportViewer2").ReportSource;
			Assert.EndsWith("TransactionSummary.rpt", report.FileName);
			DateTime[] dates = report.DataSource.Tables["Purchases"].Select("Equity = 'PJREP'", "Date").Select(r => (DateTime)r["Date"]).ToArray();
			Assert.Equal(new[] { new DateTime(2023, 7, 1), new DateTime(2024, 6, 30) }, dates);
		}

		[Fact]
		public void RiskProfileSavesTheRatesAndWarnings()
		{
			Answer<RiskProfile>(profile =>
			{
				// Rates are typed as text; 2.5 must reach the config as the float 2.5 and the
				// saved file as <capitalRiskRate>2.5</capitalRiskRate>.
				Find<TextBox>(profile, "capitalRiskRate").Text = "2.5";
				Find<TextBox>(profile, "sectorRiskRate").Text = "20";
				Find<CheckBox>(profile, "enableCapitalStopWarnings").Checked = true;
				Find<CheckBox>(profile, "enableSectorRiskWarnings").Checked = false;
				Click(profile, "OK");
			});
			Call("riskProfileMenuItem_Click");

			Assert.Equal(2.5f, m_config.capitalRiskRate);
			Assert.Equal(20f, m_config.sectorRiskRate);
			Assert.True(m_config.enableCapitalStopWarnings);
			Assert.Contains("<capitalRiskRate>2.5</capitalRiskRate>", File.ReadAllText(Path.Combine(TestHome.Dir, "MasterConfig.xml")));
		}

		[Fact]
		public void RiskProfileWithAnUnreadableRateStaysOpenAndChangesNothing()
		{
			// Set first so the check below can tell that the failed OK left the rate unchanged.
			m_config.capitalRiskRate = 3;
			bool stayedOpen = false;
			Answer<RiskProfile>(profile =>
			{
				Find<TextBox>(profile, "capitalRiskRate").Text = "2%";
				Click(profile, "OK");
				// Read before Cancel, so it records whether OK left the dialog open.
				stayedOpen = !profile.IsDisposed;
				Click(profile, "Cancel");
			});
			Call("riskProfileMenuItem_Click");

			Assert.True(stayedOpen);
			Assert.StartsWith("The risk rates could not be read.", m_messages.Single());
			Assert.Equal(3f, m_config.capitalRiskRate);
		}

		/// <summary>Evaluates a trade of the holding in view from its risk tab; gives the answer shown.</summary>
		string EvaluateRisk(string price, string stop, string volume)
		{
			m_config.currentCapital = 10000;
			m_config.capitalRiskRate = 2;   // at most 200 may be lost
			WritePrices("PJRISK");
			ShowHolding("PJRISK");
			Answer<RiskEvaluation>(risk =>
			{
				Assert.Equal("PJRISK", Find<TextBox>(risk, "equitySymbol").Text);
				Find<TextBox>(risk, "purchasePrice").Text = price;
				Find<TextBox>(risk, "stopPrice").Text = stop;
				Find<TextBox>(risk, "volume").Text = volume;
				// The evaluation shows its answer in a message box, which the message timer
				// records; button2 then closes the dialog.
				Click(risk, "evaluate");
				Click(risk, "button2");
			});
			Call("evaluateRisk_Click");
			// Exactly one message is expected from each evaluation.
			return m_messages.Single();
		}

		[Fact]
		public void RiskEvaluationOfATradeLosingTooMuchSuggestsAVolumeOrStop()
		{
			// 150 at 25 with a stop at 23 risks 300.
			string answer = EvaluateRisk("25", "23", "150");
			// The risk per unit is 25 − 23 = 2. The largest volume within 200 is 200 / 2 = 100,
			// and the stop that keeps 150 units within 200 is 25 − 200 / 150, about 23.67, written
			// as float text.
			Assert.Contains("your purchase will exceed your risk profile; Volume = 100 or stop = " + (25 - 200f / 150), answer);
		}

		[Fact]
		public void RiskEvaluationOfATradeRiskingExactlyTheLimitPasses()
		{
			// 100 units × 2 = 200, exactly the limit, which passes.
			Assert.Equal("Purchase is within specified risk parameters", EvaluateRisk("25", "23", "100"));
		}
	}
}
