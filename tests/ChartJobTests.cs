/*
 * Drives the main window's chart view the way its menus, tool bar and controls would, with daily
 * price files written to the test home as the only data the window can load. Most tests begin with
 * Chart, which writes the bars, opens the chart view and charts the code, then read the window's
 * PricePanel through its currentChart and m_priceData. Pixel and Mouse let a test point at a
 * drawing and press on the panel, and ContextMenuTexts rebuilds the panel menu for what lies under
 * the pointer. Each Answer is registered before the Call that opens its dialog, because the
 * handler blocks in ShowDialog until the dialog is answered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// The chart view of the main window, driven through the window's handlers as its menus,
	/// tool bar and controls call them; dialogs are answered through their controls from a timer
	/// while the program waits in ShowDialog. Codes start with "CJ".
	/// </summary>
	public class ChartJobTests : WindowJobTests
	{
		/// <summary>
		/// Every price file holds this many daily bars, and several expected values are derived
		/// from it, such as 7 * Bars profile lines or Bars / 7 weekly bars.
		/// </summary>
		const int Bars = 60;

		/// <summary>Offline, so the price files the tests write are all the data there is.</summary>
		public ChartJobTests()
		{
			m_config.useOnlineData = false;
			// With the filter off, a new chart starts with the whole series, so the filter test
			// sees the change when it turns the filter on.
			m_config.enableFilter = false;
		}

		/// <summary>
		/// Read through reflection on every use, so after a later Chart or a loaded chart it
		/// returns whatever panel the window holds then.
		/// </summary>
		static PricePanel ChartPanel { get { return TestMainWindow.Field<PricePanel>(Window, "pricePanel"); } }

		/// <summary>Daily bars on the days before today, closing at 10 + i for the i-th bar.</summary>
		static void WritePrices(string equity)
		{
			// Arguments run high, low, open, close, ticks, volume. Bar i is dated Today - 60 + i,
			// so the first bar is 60 days back at 11/9/10/10 and the last is yesterday, closing at
			// 69.
			PriceData prices = new PriceData();
			prices.equity = equity;
			prices.BeginCachedAdd();
			for (int i = 0; i < Bars; i++)
				prices.AddCachedPrice(11 + i, 9 + i, 10 + i, 10 + i, DateTime.Today.AddDays(i - Bars).Ticks, 1000 + i);
			// Ends the cached batch before saving; save then writes the file to the test home,
			// where the offline chart looks for it.
			prices.EndCachedAdd();
			prices.save(TestHome.Dir);
		}

		/// <summary>Opens the chart view and charts the code through the quick chart box.</summary>
		static PricePanel Chart(string equity)
		{
			WritePrices(equity);
			Call("technicalButton_Activate");
			Field<TextBox>("quickChartEquity").Text = equity;
			Call("quickButton_Click");
			// Fails at once if the quick chart did not load the code, instead of leaving later
			// assertions to fail on some other series.
			Assert.Equal(equity, ChartPanel.m_priceData.equity);
			return ChartPanel;
		}

		/// <summary>
		/// Uses the same date and price conversions the panel draws with, so a test can hover
		/// exactly over a drawing's point. The price axis height leaves out the date border along
		/// the bottom.
		/// </summary>
		static Point Pixel(PricePanel panel, DateTime date, float price)
		{
			return new Point(TTDraw.convertDateTimeToMouseX(date, panel.m_priceData, panel.currentChart),
				TTDraw.convertPriceToMouseY(price, panel.m_priceData, panel.Height - panel.dateBorder, panel.currentChart));
		}

		static void Mouse(PricePanel panel, string handler, Point p)
		{
			// The handler is looked up by name and called with the panel as sender and a single
			// left click at p.
			typeof(PricePanel).GetMethod(handler).Invoke(panel, new object[] { panel, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
		}

		static string[] ContextMenuTexts()
		{
			// The popup handler rebuilds the menu from what lies under the last mouse position, so
			// it must run before the items are read or clicked.
			Call("panelMenu_Popup");
			return Field<ContextMenu>("panelMenu").MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
		}

		[Fact]
		public void ChartViewOffersThePeriodsSavedChartsAndStoredScrollSettings()
		{
			SavedChart saved = new SavedChart();
			saved.equity = "CJVIEW";
			saved.name = "CJ view";
			Field<SavedCharts>("savedCharts").addSavedChart(saved);
			// These settings are made before the view is activated, which is when the view reads
			// them. A speed of 10 shows as "Fast" and a sensitivity of 7 as "Low".
			m_config.scrollSpeed = 10;
			m_config.scrollSensitivity = 7;
			m_config.useIntraday = false;

			Call("technicalButton_Activate");

			Assert.True(Field<GroupBox>("technicalGroup").Visible);
			Assert.Equal(new object[] { "Monthly", "Weekly", "Daily" }, Field<ComboBox>("periodComboBox").Items.Cast<object>());
			Assert.Contains("CJVIEW", Field<ComboBox>("savedChartEquities").Items.Cast<object>());
			Assert.Equal("Fast", Field<ComboBox>("scrollSpeed").Text);
			Assert.Equal("Low", Field<ComboBox>("scrollSensitivity").Text);
			Assert.True(Field<TD.SandBar.ButtonItem>("zoomXIn").Enabled);
		}

		[Fact]
		public void ChartButtonOfTheListChartsTheChosenMember()
		{
			WritePrices("CJLIST");
			Call("technicalButton_Activate");
			ComboBox members = Field<ComboBox>("watchMembers");
			// Add returns the new item's index, so the member is added and selected in one step.
			members.SelectedIndex = members.Items.Add("CJLIST");
			Call("loadChart_Click");
			Assert.True(Field<GroupBox>("technicalGroup").Visible);
			Assert.Equal("CJLIST", ChartPanel.currentChart.equity);
			Assert.Equal(Bars, ChartPanel.m_priceData.numPrices);
		}

		[Fact]
		public void DateFilterKeepsTheChosenRangeAndTurnedOffGivesTheWholeSeriesBack()
		{
			PricePanel panel = Chart("CJFILTER");
			Field<CheckBox>("enableFilter").Checked = true;
			Assert.True(m_config.enableFilter);
			Field<DateTimePicker>("dateFrom").Value = DateTime.Today.AddDays(-10);
			Call("dateFrom_CloseUp");
			// Bars dated Today - 10 through yesterday are i = 50 to 59, which is 10 bars.
			Assert.Equal(10, panel.m_priceData.numPrices);
			Assert.Equal(DateTime.Today.AddDays(-10).Ticks, panel.m_priceData.m_date[0]);

			Field<CheckBox>("enableFilter").Checked = false;
			Assert.Equal(Bars, panel.m_priceData.numPrices);

			Field<ComboBox>("periodComboBox").SelectedItem = "Weekly";
			Assert.Equal("Weekly", panel.currentChart.period);
			// Bars / 7 is 8, so the range 8 to 11 accepts any week count for 60 consecutive days,
			// including a partial week at either end.
			Assert.InRange(panel.m_priceData.numPrices, Bars / 7, Bars / 7 + 3);
		}

		[Fact]
		public void StyleAndScaleControlsSetTheChartsAppearance()
		{
			PricePanel panel = Chart("CJSTYLE");
			ComboBox styles = Field<ComboBox>("chartStyleCombo");
			for (int i = styles.Items.Count - 1; i >= 0; i--)
			{
				styles.SelectedIndex = i;
				// Combo index i gives chart style i + 1.
				Assert.Equal(i + 1, panel.currentChart.chartStyle);
			}
			CheckBox dynamic = Field<CheckBox>("dynamicScalesCheckBox");
			// The box is flipped from whatever state it starts in, so the check holds either way.
			dynamic.Checked = !dynamic.Checked;
			Assert.Equal(dynamic.Checked, panel.currentChart.useDynamicPriceRange);
		}

		[Fact]
		public void ZoomAndPagingKeepWithinTheirLimitsAndHomeReturnsToTheLatestBar()
		{
			PricePanel panel = Chart("CJZOOM");
			// At index scale 10, the 60 bars span 600 pixels. Home puts the latest bar at the
			// right edge with a 40-pixel margin, so a 500-pixel panel gives a base X of 140.
			int home = 10 * Bars - panel.Width + 40;
			Assert.Equal(home, panel.currentChart.pricePanelBaseX);

			Call("zoomXIn_Activate");
			Assert.Equal(13, panel.currentChart.indexScale);
			// One step in takes the scale from 10 to 13, and the base is clamped so it never goes
			// below -40.
			Assert.Equal(Math.Max(-40, 13 * Bars - panel.Width + 40), panel.currentChart.pricePanelBaseX);
			for (int i = 0; i < 10; i++)
				Call("zoomXOut_Activate");
			// Ten steps out stop at the lower limit of 3 instead of going further.
			Assert.Equal(3, panel.currentChart.indexScale);
			Call("removeXZoom_Activate");
			Assert.Equal(10, panel.currentChart.indexScale);

			Call("pageLeft_Click");
			Call("pageLeft_Click");
			// Two pages left reach the left limit of -40.
			Assert.Equal(-40, panel.currentChart.pricePanelBaseX);
			Call("pageRight_Click");
			// One page right moves from -40 to 410, unless the right limit of 10 * Bars - 80 (520)
			// is lower.
			Assert.Equal(Math.Min(410, 10 * Bars - 80), panel.currentChart.pricePanelBaseX);
			// A vertical offset is set so that home can be seen to reset Y as well as X.
			panel.currentChart.pricePanelBaseY = 30;
			Call("findHome_Activate");
			Assert.Equal(home, panel.currentChart.pricePanelBaseX);
			Assert.Equal(0, panel.currentChart.pricePanelBaseY);
		}

		[Fact]
		public void HeldScrollButtonSpeedsUpByTheSavedScrollSpeed()
		{
			PricePanel panel = Chart("CJSCROLL");
			// Clearing the selection first makes the next assignment a change even if "Slow" was
			// already chosen, so the handler runs and saves.
			Field<ComboBox>("scrollSpeed").SelectedIndex = -1;
			Field<ComboBox>("scrollSpeed").SelectedItem = "Slow";
			Assert.Equal(3, m_config.scrollSpeed);
			Assert.Contains("<scrollSpeed>3</scrollSpeed>", File.ReadAllText(Path.Combine(TestHome.Dir, "MasterConfig.xml")));

			panel.currentChart.pricePanelBaseX = 100;
			TestMainWindow.Call("scrollLeft_MouseDown", Window, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			for (int i = 0; i < 3; i++)
				Call("scrollTimer_Tick");
			TestMainWindow.Call("scrollLeft_MouseUp", Window, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			// Each tick scrolls by the speed of 3 times the number of ticks so far, giving 3, 6
			// and 9. That moves the base from 100 to 82.
			Assert.Equal(100 - 3 - 6 - 9, panel.currentChart.pricePanelBaseX);
			Assert.False(Field<Timer>("scrollTimer").Enabled);
		}

		[Fact]
		public void IndicatorChosenFromTheChartMenuOverATrendLineGoesToTheChosenPanelAndOffAgain()
		{
			PricePanel panel = Chart("CJIND");
			// Adds indicator panel 1, which gives the panel selector a second entry to choose.
			Call("addPanel_Activate");
			Call("trendLineButton_Activate");
			// With the trend line tool active, two presses give the line's start and end.
			Mouse(panel, "pricePanel_MouseDown", new Point(100, 100));
			Mouse(panel, "pricePanel_MouseDown", new Point(200, 150));
			TrendLine line = Assert.Single(panel.currentChart.trendLines);
			// The pointer rests on the line's end point, so the context menu is built for the
			// trend line.
			Mouse(panel, "pricePanel_MouseMove", Pixel(panel, line.toDate, line.toPrice));
			Assert.Equal("Trend Line", ContextMenuTexts()[0]);

			Answer<PanelSelector>(selector =>
			{
				// Index 1 chooses the panel added above instead of the price panel.
				Find<ComboBox>(selector, "panelCombo").SelectedIndex = 1;
				Find<Button>(selector, "OK").PerformClick();
			});
			Call("panelMenuRSI");
			Assert.Equal(1, panel.currentChart.indicators.Single(x => x.name == "RSI").panelIndex);

			// The menu is rebuilt before the second choice. With RSI already on, choosing it again
			// turns it off.
			ContextMenuTexts();
			Call("panelMenuRSI");
			Assert.False(panel.currentChart.indicatorEnabled("RSI"));
		}

		[Fact]
		public void PanelsStayBetweenNoneAndSixAndRemovingOneDropsItsIndicators()
		{
			PricePanel panel = Chart("CJPANEL");
			for (int i = 0; i < 7; i++)
				Call("addPanel_Activate");
			Assert.Equal(6, panel.currentChart.numPanels);
			Assert.Equal(6, panel.indicatorPanels.Length);
			foreach (int index in new int[] { 2, 3 })
			{
				Indicator indicator = new Indicator();
				indicator.name = "CJ" + index;
				indicator.panelIndex = index;
				panel.currentChart.addIndicator(indicator);
			}
			for (int i = 0; i < 4; i++)
				Call("removePanel_Activate");
			Assert.Equal(new string[] { "CJ2" }, panel.currentChart.indicators.Select(x => x.name).Where(n => n.StartsWith("CJ")));
			for (int i = 0; i < 3; i++)
				Call("removePanel_Activate");
			Assert.Equal(0, panel.currentChart.numPanels);
			Assert.Empty(panel.indicatorPanels);
		}

		[Fact]
		public void MarkerToolPlacesAMarkerInTheDrawingColourThatItsMenuDeletes()
		{
			PricePanel panel = Chart("CJMARK");
			panel.drawColor = Color.Blue;
			Call("markerButton_Activate");
			Mouse(panel, "pricePanel_MouseDown", new Point(150, 120));
			Marker marker = Assert.Single(panel.currentChart.markers);
			// The marker takes the panel's drawing colour, stored as an ARGB int.
			Assert.Equal(Color.Blue.ToArgb(), marker.markerColor);
			// The tool places one marker and then leaves drawing mode.
			Assert.False(panel.drawMode);

			Point head = Pixel(panel, marker.pointDate, marker.pointPrice);
			// Moves 12 pixels above the marker's point, where the hover finds the marker.
			head.Y -= 12;
			Mouse(panel, "pricePanel_MouseMove", head);
			Assert.Equal("Marker", ContextMenuTexts()[0]);
			// The first item is the marker's own submenu, and its first entry deletes the marker.
			Field<ContextMenu>("panelMenu").MenuItems[0].MenuItems[0].PerformClick();
			Assert.Empty(panel.currentChart.markers);
		}

		[Fact]
		public void ImportedMarkersSkipTheHeaderAndTakeTheirColours()
		{
			PricePanel panel = Chart("CJIMPORT");
			string file = Path.Combine(TestHome.Dir, "cj-markers.csv");
			// A header line, a red marker at 60.5, and a marker with an empty colour, which the
			// import turns into black.
			File.WriteAllText(file, "Date,Price,Colour\r\n" + DateTime.Today.AddDays(-5).ToShortDateString() + ",60.5,Red\r\n"
				+ DateTime.Today.AddDays(-3).ToShortDateString() + ",61,\r\n");
			Answer<Form>(dialog =>
			{
				// The open-file dialog shows as a Form whose private owner field holds the
				// FileDialog. The file name is typed into that dialog's name box and its open
				// button is clicked.
				FileDialog owner = (FileDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(owner)).Text = file;
				((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(owner)).PerformClick();
			}, "DialogForm");
			Call("importMarkersMenu_Click");

			// No message was shown, so the header line was skipped and not reported as a bad row.
			Assert.Empty(m_messages);
			Assert.Equal(2, panel.currentChart.markers.Length);
			Assert.Equal(DateTime.Today.AddDays(-5), panel.currentChart.markers[0].pointDate);
			Assert.Equal(60.5f, panel.currentChart.markers[0].pointPrice);
			Assert.Equal(Color.Red.ToArgb(), panel.currentChart.markers[0].markerColor);
			Assert.Equal(Color.Black.ToArgb(), panel.currentChart.markers[1].markerColor);
		}

		/// <summary>Picks the chart style (the combo's index) and saves the chart as a template through Save Tpl.</summary>
		void SaveTemplate(int style, string name)
		{
			// The style is chosen before the dialog opens, because the template is saved from the
			// chart as it stands.
			Field<ComboBox>("chartStyleCombo").SelectedIndex = style;
			Answer<NewTemplate>(dialog =>
			{
				Find<TextBox>(dialog, "templateName").Text = name;
				Find<Button>(dialog, "OK").PerformClick();
			});
			Call("saveTemplate_Activate");
		}

		[Fact]
		public void TemplateSavedFromTheChartIsOfferedAndAppliedByTheTemplateList()
		{
			PricePanel panel = Chart("CJTPL");
			SaveTemplate(3, "CJ equivolume");
			ComboBox templates = Field<ComboBox>("templateCombo");
			Assert.Contains("CJ equivolume", templates.Items.Cast<object>());

			Field<ComboBox>("chartStyleCombo").SelectedIndex = 0;
			// Deselecting first makes selecting the template a change, so its handler applies the
			// template.
			templates.SelectedIndex = -1;
			templates.SelectedItem = "CJ equivolume";
			// The template was saved with combo index 3, which is chart style 4.
			Assert.Equal(4, panel.currentChart.chartStyle);
		}

		[Fact]
		public void ChartOpensWithTheTemplateNamedDefaultWhichKeepsNoneOfTheCodeOrDrawingsOfItsChart()
		{
			PricePanel panel = Chart("CJDEF");
			// A template saved first keeps "Default" from being the first entry.
			SaveTemplate(2, "CJ candle");
			panel.currentChart.addTrendLine(new TrendLine());
			panel.currentChart.addOverlayChart("CJOVER");
			// The trend line and overlay added above are on the chart, yet the saved template must
			// carry neither of them nor the code.
			SaveTemplate(0, "Default");
			SavedCharts templates = DialogTests.ReadCharts(Path.Combine(TestHome.Dir, "config", "Templates.xml"));
			SavedChart saved = templates.m_savedCharts.Single(t => t.name == "Default");
			// Combo index 0 was saved as chart style 1.
			Assert.Equal(1, saved.chartStyle);
			Assert.Equal("", saved.equity);
			Assert.Empty(saved.trendLines);
			Assert.Empty(saved.overlayCharts);

			// "Default" is not the first template, and a new chart takes it.
			Assert.NotEqual("Default", templates.m_savedCharts[0].name);
			// The style is changed before the new chart, so style 1 afterwards can only come from
			// the "Default" template.
			Field<ComboBox>("chartStyleCombo").SelectedIndex = 2;
			Chart("CJDEF2");
			Assert.Equal("Default", Field<ComboBox>("templateCombo").Text);
			Assert.Equal(1, ChartPanel.currentChart.chartStyle);
		}

		[Fact]
		public void SavedChartIsListedUnderItsCodeAndReopensWithItsDrawings()
		{
			PricePanel panel = Chart("CJSAVE");
			Marker marker = new Marker();
			marker.pointDate = DateTime.Today.AddDays(-4);
			marker.pointPrice = 62;
			panel.currentChart.addMarker(marker);
			Answer<SaveChart>(dialog =>
			{
				Find<TextBox>(dialog, "chartName").Text = "CJ marked";
				Find<Button>(dialog, "OK").PerformClick();
			});
			Call("saveChart_Click");
			ComboBox equities = Field<ComboBox>("savedChartEquities");
			Assert.Contains("CJSAVE", equities.Items.Cast<object>());

			Chart("CJOTHER");
			// Choosing a code fills the list of chart names saved under it.
			equities.SelectedItem = "CJSAVE";
			Assert.Equal("CJ marked", Field<ComboBox>("savedChartsCombo").Text);
			Call("loadSavedChart_Click");
			Assert.Equal("CJSAVE", ChartPanel.currentChart.equity);
			Assert.Equal("CJSAVE", ChartPanel.m_priceData.equity);
			// The loaded chart brings back its code, its price data and the marker that was added
			// before saving.
			Assert.Equal(marker.pointDate, Assert.Single(ChartPanel.currentChart.markers).pointDate);
		}

		[Fact]
		public void OverlayAskedForByCodeIsDrawnOverTheChartUntilOverlaysAreRemoved()
		{
			WritePrices("CJOVER");
			PricePanel panel = Chart("CJBASE");
			Answer<EquityForm>(dialog =>
			{
				// The code is typed in lower case and is stored upper-cased, as the next check
				// shows.
				Find<TextBox>(dialog, "textBox1").Text = "cjover";
				Find<Button>(dialog, "button1").PerformClick();
			});
			Call("treeViewMenuOverlayChart");
			Assert.Equal(new string[] { "CJOVER" }, panel.currentChart.overlayCharts);
			// The overlay's own price file was loaded, with all 60 bars.
			Assert.Equal(Bars, Assert.Single(panel.overlayPriceData).numPrices);

			Call("treeViewMenuRemoveOverlayChart");
			Assert.Empty(panel.currentChart.overlayCharts);
			Assert.Empty(panel.overlayPriceData);
		}

		[Fact]
		public void SectorComparisonChartsTheFirstSectorAsALineWithTheOthersOverIt()
		{
			WritePrices("CJSECA");
			WritePrices("CJSECB");
			Sectors sectors = new Sectors();
			sectors.load();
			// Rows are cleared first, so these two rows are the only sectors.
			sectors.sectors.Tables["Sectors"].Rows.Clear();
			sectors.sectors.Tables["Sectors"].Rows.Add("CJ Miners", "CJSECA");
			sectors.sectors.Tables["Sectors"].Rows.Add("CJ Banks", "CJSECB");
			sectors.save();

			Call("treeViewMenuSectorComparison");
			// The first row's code is charted, with its sector name as the description, in chart
			// style 2.
			Assert.Equal("CJSECA", ChartPanel.currentChart.equity);
			Assert.Equal("CJ Miners", ChartPanel.m_priceData.description);
			Assert.Equal(2, ChartPanel.currentChart.chartStyle);
			Assert.Equal("CJ Banks", Assert.Single(ChartPanel.overlayPriceData).description);
		}

		[Fact]
		public void FloatChartShowsTheCurrentChartInAWindowOfItsOwn()
		{
			PricePanel panel = Chart("CJFLOAT");
			Call("treeViewMenuFloatChart");
			FloatChart window = Application.OpenForms.OfType<FloatChart>().Single();
			PricePanel floating = (PricePanel)typeof(FloatChart).GetField("pricePanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			// The floating window shares the main panel's chart object itself, not a copy, but
			// loads its own price data and image.
			Assert.Same(panel.currentChart, floating.currentChart);
			Assert.Equal("CJFLOAT", floating.m_priceData.equity);
			Assert.True(floating.m_priceData.numPrices > 0);
			Assert.NotNull(floating.pricePanelImage);
			// Closed here so the form does not stay open into other tests.
			window.Close();
		}

		[Fact]
		public void PrintedPageHoldsTheChartWithinItsMargins()
		{
			Chart("CJPRINT");
			using (Bitmap page = new Bitmap(1100, 850))
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.White);
				// A 1100 by 850 page with 50-pixel margins on the left and top, leaving a 1000 by
				// 750 area.
				Rectangle margins = new Rectangle(50, 50, 1000, 750);
				PrintPageEventArgs args = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 1100, 850), null);
				TestMainWindow.Call("pd_PrintPage", Window, args);
				Assert.False(args.HasMorePages);
				// A pixel with brightness below 0.5 counts as drawn on.
				Func<int, int, bool> dark = (x, y) => page.GetPixel(x, y).GetBrightness() < 0.5f;
				Assert.Contains(Enumerable.Range(50, 1000), x => Enumerable.Range(50, 750).Any(y => dark(x, y)));
				// Rows 20 and 830 lie in the top and bottom margins, so nothing may be drawn on
				// them.
				Assert.DoesNotContain(Enumerable.Range(0, 1100), x => dark(x, 20) || dark(x, 830));
			}
		}

		[Fact]
		public void DailyProfileWritesEverySegmentOfEachDayOfTheChart()
		{
			PricePanel panel = Chart("CJPROFILE");
			// C:\ is taken as a folder "C:" of the working directory here (MONO_IOMAP maps no drives).
			string folder = Path.Combine(Environment.CurrentDirectory, "C:");
			// The folder is removed afterwards only if this test created it.
			bool made = !Directory.Exists(folder);
			Directory.CreateDirectory(folder);
			try
			{
				Call("dailyProfile_Activate");
				string[] lines = File.ReadAllLines(Path.Combine(folder, "DailyProfile.txt"));
				Assert.StartsWith("Date,Name", lines[0]);
				// One header line plus 7 segments for each of the 60 days.
				Assert.Equal(1 + 7 * Bars, lines.Length);
				DateTime first = DateTime.Today.AddDays(-Bars);
				// Each bar is dated at midnight, so it falls in Pre-Open. That row holds the bar's
				// open 10, close 10, high 11, low 9, range 2, and zero new highs and lows.
				Assert.Equal(first.ToShortDateString() + ",Pre-Open," + first + ",10,10,11,9,2,0,0", lines[1]);
				Assert.StartsWith(first.ToShortDateString() + ",Close,", lines[6]);
				Assert.StartsWith(first.ToShortDateString() + ",After Hours,", lines[7]);
			}
			finally
			{
				File.Delete(Path.Combine(folder, "DailyProfile.txt"));
				if (made)
					Directory.Delete(folder);
			}
		}
	}
}
