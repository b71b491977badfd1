/*
 * Draws small weekday price series through TTDraw and a PricePanel into bitmaps, then checks the
 * results by coordinates and pixel colours. Each test first runs the plot pass, calculatePlots for
 * every bar, which fills the price data's plot arrays that drawing and the assertions read.
 * Screen-to-date and screen-to-price conversions must round-trip, and the price range must fit
 * either the visible bars or the whole series. Trend lines, Fibonaccis and indicator values must
 * land where clicks, pans and panel scaling put them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>TTDraw's plots and conversions, the chart PricePanel draws with them, and the indicator drawing.</summary>
	public class ChartDrawingTests
	{
		static readonly DateTime Day = new DateTime(2024, 1, 1);

		/// <summary>Daily bars (weekends left out) with the given opens and closes; high and low 1 beyond them.</summary>
		static PriceData Bars(float[] opens, float[] closes)
		{
			PriceData pd = new PriceData();
			pd.equity = "DRAW";
			pd.BeginCachedAdd();
			DateTime d = Day;
			// A Friday steps three days, so weekends get no bar. High and low sit 1 beyond the
			// open and close (open 10 with close 20 gives high 21 and low 9), and volume grows by
			// 1000 per bar.
			for (int i = 0; i < closes.Length; i++, d = d.AddDays(d.DayOfWeek == DayOfWeek.Friday ? 3 : 1))
				pd.AddCachedPrice(Math.Max(opens[i], closes[i]) + 1, Math.Min(opens[i], closes[i]) - 1, opens[i], closes[i], d.Ticks, 1000 * (i + 1));
			pd.EndCachedAdd();
			return pd;
		}

		static PriceData Rising(int n)
		{
			float[] closes = new float[n];
			for (int i = 0; i < n; i++)
				closes[i] = 10 + i;
			// Opens equal closes, so bar i has open and close 10 + i, high 11 + i and low 9 + i.
			return Bars(closes, closes);
		}

		static void plot(PriceData pd, SavedChart chart, int height, int width)
		{
			// Each bar's plot pass fills the plot arrays of pd, such as m_indexPlot and
			// m_highPlot, which the tests read; the bitmap itself is discarded.
			using (Bitmap b = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(b))
				for (int i = 0; i < pd.numPrices; i++)
					TTDraw.calculatePlots(g, height, width, pd, i, 0, chart);
		}

		/// <summary>True when a pixel within one of (x, y) matches (antialiasing may spread a line).</summary>
		static bool near(Bitmap b, int x, int y, Func<Color, bool> match)
		{
			for (int dx = -1; dx <= 1; dx++)
				for (int dy = -1; dy <= 1; dy++)
					if (x + dx >= 0 && y + dy >= 0 && x + dx < b.Width && y + dy < b.Height && match(b.GetPixel(x + dx, y + dy)))
						return true;
			return false;
		}

		static bool dark(Color c) { return c.A > 128 && c.R + c.G + c.B < 200; }

		static PricePanel newPricePanel(SavedChart chart, PriceData pd)
		{
			string home = TestHome.Dir;
			Form form = new Form();
			PricePanel panel = new PricePanel();
			panel.Parent = form;
			panel.Size = new Size(400, 300);
			panel.currentChart = chart;
			panel.m_priceData = pd;
			// With scale 10 and 30 bars this gives 300 − 400 + 40 = −60. Bar i then plots at 10 ×
			// (i + 1) + 60, which puts bar 29 at 360, 40 px inside the right edge.
			chart.pricePanelBaseX = chart.indexScale * pd.numPrices - panel.Width + 40;  // as Form1 loads a chart
			return panel;
		}

		[Fact]
		public void MouseAndDatePriceConversionsInvertEachOther()
		{
			PriceData pd = Rising(60);
			SavedChart chart = new SavedChart();
			chart.indexScale = 7;
			chart.pricePanelBaseX = 100;
			chart.pricePanelBaseY = 13;
			chart.useDynamicPriceRange = true;
			plot(pd, chart, 285, 400);

			for (int i = 0; i < pd.numPrices; i++)
			{
				Assert.Equal(pd.m_indexPlot[i], TTDraw.convertDateTimeToMouseX(new DateTime(pd.m_date[i]), pd, chart));
				Assert.Equal(new DateTime(pd.m_date[i]), TTDraw.convertMouseXToDate(pd.m_indexPlot[i], pd, chart));
				Assert.Equal(pd.m_highPlot[i], TTDraw.convertPriceToMouseY(pd.m_high[i], pd, 285, chart));
			}
			// Between bars (over weekends) and beyond both ends of the series as well.
			for (int x = -60; x <= 460; x++)
				Assert.Equal(x, TTDraw.convertDateTimeToMouseX(TTDraw.convertMouseXToDate(x, pd, chart), pd, chart));
			// Likewise, every y from above the top to below the 285 px bottom must round-trip
			// through a price.
			for (int y = -20; y <= 300; y++)
				Assert.Equal(y, TTDraw.convertPriceToMouseY(TTDraw.convertMouseYToPrice(y, pd, 285, chart), pd, 285, chart));
		}

		[Fact]
		public void DynamicRangeSpansTheVisibleBarsAndFixedRangeTheWholeSeries()
		{
			PriceData pd = Rising(100);   // lows 9..108, highs 11..110
			SavedChart chart = new SavedChart();
			chart.indexScale = 4;
			chart.pricePanelBaseX = 40;   // bar i at 4i - 36: bars 9..59 lie in 0..200
			chart.useDynamicPriceRange = true;
			plot(pd, chart, 200, 200);
			Assert.Equal(9, pd.m_firstVisibleIndex);
			Assert.Equal(59, pd.m_lastVisibleIndex);
			// The visible highs reach 70 on bar 59 and the visible lows go down to 18 on bar 9, so
			// the dynamic range runs from 18 to 70.
			Assert.Equal(0, pd.m_highPlot[59]);     // highest visible high on the top edge
			Assert.Equal(200, pd.m_lowPlot[9]);     // lowest visible low on the bottom edge
			Assert.True(pd.m_highPlot[99] < 0);     // later bars are off the top

			chart.useDynamicPriceRange = false;
			chart.pricePanelBaseY = 10;
			plot(pd, chart, 200, 200);
			// The fixed range spans the whole series, from the high of 110 on bar 99 to the low of
			// 9 on bar 0. A pricePanelBaseY of 10 lifts every plot by 10 px.
			Assert.Equal(0 - 10, pd.m_highPlot[99]);
			Assert.Equal(200 - 10, pd.m_lowPlot[0]);
		}

		[Fact]
		public void PricePanelDrawsTheBarsWhereThePlotsPutThem()
		{
			SavedChart chart = new SavedChart();
			chart.indexScale = 10;
			chart.chartStyle = 1;
			PricePanel panel = newPricePanel(chart, Rising(30));
			panel.drawChart();

			PriceData pd = panel.m_priceData;
			Assert.NotNull(panel.pricePanelImage);
			Assert.Equal(400 - 40, pd.m_indexPlot[29]);   // home: last bar 40 px from the right edge
			for (int i = 0; i < pd.numPrices; i++)
			{
				if (pd.m_indexPlot[i] < 0)
					continue;
				int mid = (pd.m_highPlot[i] + pd.m_lowPlot[i]) / 2;
				// near: the price grid lines are drawn over the bars.
				Assert.True(near(panel.pricePanelImage, pd.m_indexPlot[i], mid, dark), "bar " + i);
				// Bars are 10 px apart here, so a point 5 px right of a bar lies midway to the
				// next bar and must show no bar.
				Assert.False(dark(panel.pricePanelImage.GetPixel(pd.m_indexPlot[i] + 5, mid)), "gap after bar " + i);
			}
		}

		[Fact]
		public void CandleBodiesAreFilledWhenThePriceFalls()
		{
			PriceData pd = Bars(new float[] { 10, 20 }, new float[] { 20, 10 });  // up, then down
			SavedChart chart = new SavedChart();
			chart.indexScale = 20;
			chart.chartStyle = 3;
			plot(pd, chart, 200, 100);
			using (Bitmap b = new Bitmap(100, 200))
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				for (int i = 0; i < 2; i++)
					TTDraw.drawPrice(g, 200, 100, pd, i, Color.Black, chart);
				// Both candles span 10 to 20 between open and close, so this middle row crosses
				// both bodies. The probe 4 px right of each bar must be light for the rise and
				// dark for the fall.
				int mid = (pd.m_openPlot[0] + pd.m_closePlot[0]) / 2;
				Assert.False(dark(b.GetPixel(pd.m_indexPlot[0] + 4, mid)));
				Assert.True(dark(b.GetPixel(pd.m_indexPlot[1] + 4, mid)));
			}
		}

		[Fact]
		public void TrendLineClickedOnTheChartIsDrawnBetweenTheClicksAndFollowsAPan()
		{
			SavedChart chart = new SavedChart();
			chart.indexScale = 10;
			chart.chartStyle = 2;
			PricePanel panel = newPricePanel(chart, Rising(30));
			panel.drawColor = Color.Red;
			panel.drawChart();

			panel.dragCommand = 0;
			panel.drawMode = true;
			// With drawMode on and dragCommand 0, two left clicks give the two ends of one trend
			// line, from (50, 200) to (250, 60), whose middle is (150, 130).
			panel.pricePanel_MouseDown(panel, new MouseEventArgs(MouseButtons.Left, 1, 50, 200, 0));
			panel.pricePanel_MouseDown(panel, new MouseEventArgs(MouseButtons.Left, 1, 250, 60, 0));
			Assert.Single(chart.trendLines);
			Func<Color, bool> red = c => c.R > 150 && c.G < 100 && c.B < 100;
			Assert.True(near(panel.pricePanelImage, 150, 130, red));   // the line's middle

			// Raising pricePanelBaseX by 30 pans the chart, so every plot, the trend line
			// included, moves 30 px left.
			chart.pricePanelBaseX += 30;
			chart.fibonaccis = new Fibonacci[] { new Fibonacci() };
			// The Fibonacci's dates are taken at x 100 and 200 after the pan, so redrawing must
			// put its corners back at those x values.
			chart.fibonaccis[0].fromDate = TTDraw.convertMouseXToDate(100, panel.m_priceData, chart);
			chart.fibonaccis[0].toDate = TTDraw.convertMouseXToDate(200, panel.m_priceData, chart);
			chart.fibonaccis[0].horizontal = true;
			panel.drawChart();
			Assert.True(near(panel.pricePanelImage, 150 - 30, 130, red));
			// The Fibonacci's screen corners, which its move command reads, follow the pan as drawn.
			Assert.Equal(100, chart.fibonaccis[0].X1);
			Assert.Equal(200, chart.fibonaccis[0].X2);
		}

		[Fact]
		public void FibonacciDroppedAfterAVerticalOneEndsWhereItIsClicked()
		{
			SavedChart chart = new SavedChart();
			chart.indexScale = 10;
			PricePanel panel = newPricePanel(chart, Rising(30));
			panel.drawChart();
			panel.dragCommand = 3;
			panel.drawMode = true;
			panel.pricePanel_MouseDown(panel, new MouseEventArgs(MouseButtons.Left, 1, 100, 50, 0));
			Assert.False(chart.fibonaccis[0].horizontal);

			// The horizontal tool dropped on the chart, then the far corner clicked.
			panel.dragCommand = 2;
			// DragEventArgs carries screen coordinates, so the drop point inside the panel is
			// converted first.
			Point drop = panel.PointToScreen(new Point(60, 200));
			panel.pricePanel_DragDrop(panel, new DragEventArgs(null, 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy));
			panel.pricePanel_MouseDown(panel, new MouseEventArgs(MouseButtons.Left, 1, 250, 60, 0));
			// The vertical Fibonacci stays. The drop starts a second one, and the click that
			// follows sets its end date from x 250.
			Assert.Equal(2, chart.fibonaccis.Length);
			Assert.True(chart.fibonaccis[1].horizontal);
			Assert.Equal(TTDraw.convertMouseXToDate(250, panel.m_priceData, chart), chart.fibonaccis[1].toDate);
		}

		/// <summary>A plug-in whose one line item holds the values 0, 5, 10.</summary>
		class ThreeValues : TTPlugins.IIndicator
		{
			public override string[] getIndicatorNames() { return new string[] { "Chart Drawing Test Line" }; }
			public override ChartParameterSet getParameters() { return new ChartParameterSet(); }
			public override TTPlugins.IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet parameters)
			{
				TTPlugins.IndicatorItem item = new TTPlugins.IndicatorItem();
				item.indicatorPrices = new float[] { 0, 5, 10 };
				item.chartStyle = TTPlugins.ChartStyle.LINE;
				item.legendColour = Color.Red;
				item.legendText = "Test";
				return new TTPlugins.IndicatorItem[] { item };
			}
		}

		[Fact]
		public void IndicatorValuesCoverTheLastBarsScaledToTheirPanel()
		{
			Indicators.InitialiseIndicators(TestHome.Dir);
			// Initialising first and then overwriting one entry puts the test plug-in into
			// Indicators' registry under its name.
			Indicators.s_indicators["Chart Drawing Test Line"] = new ThreeValues();
			PriceData pd = Rising(20);
			SavedChart chart = new SavedChart();
			chart.indexScale = 10;
			chart.numPanels = 1;
			Indicator indicator = new Indicator();
			indicator.name = "Chart Drawing Test Line";
			// Panel index 1, with one extra panel, sends the line to the single secondary panel
			// passed below.
			indicator.panelIndex = 1;
			chart.indicators = new Indicator[] { indicator };
			plot(pd, chart, 200, 300);

			using (Bitmap b = new Bitmap(300, 101))
			using (Bitmap axis = new Bitmap(40, 101))
			{
				Indicators.PanelInfo panel = new Indicators.PanelInfo();
				panel.g = Graphics.FromImage(b);
				panel.g.Clear(Color.White);
				// A height of 101 gives rows 0 to 100, so the 0 to 10 range maps at 10 rows per
				// unit.
				panel.maxHeight = 101;
				panel.maxWidth = 300;
				panel.axisg = Graphics.FromImage(axis);
				panel.axisMaxHeight = 101;
				Indicators.drawSecondaryIndicators(chart, pd, null, new Indicators.PanelInfo(), new Indicators.PanelInfo[] { panel });

				Func<Color, bool> red = c => c.R > 150 && c.G < 100 && c.B < 100;
				// 0 at the bottom of the panel on bar 17, 10 at its top on bar 19, 5 halfway on bar 18.
				Assert.True(near(b, pd.m_indexPlot[17], 100, red));
				Assert.True(near(b, pd.m_indexPlot[18], 50, red));
				Assert.True(near(b, pd.m_indexPlot[19], 1, red));
				// The three values cover only the last three of the 20 bars, so bar 15 has no line
				// at the panel's bottom.
				Assert.False(near(b, pd.m_indexPlot[15], 100, red));
			}
		}
	}
}
