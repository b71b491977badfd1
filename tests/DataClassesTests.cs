/*
 * Checks the data classes directly, without the window: how SavedChart finds, removes and copies
 * its indicators and drawings, how SavedCharts survive XmlSerializer, that the shipped parameter
 * sets cover the menus' indicators, and that Sectors round-trips through the config folder.
 * DailyProfile is fed hand-made intraday bars, and each segment's totals are traced through. The
 * pie chart is drawn to a bitmap and then hit-tested by pixel colour.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The rules of the charts' data classes, the sectors, the daily profile and the pie chart.</summary>
	public class DataClassesTests
	{
		/// <summary>
		/// Builds an indicator with only its name and panel set, which is all the indicator rules
		/// here look at.
		/// </summary>
		static Indicator Ind(string name, int panel)
		{
			Indicator i = new Indicator();
			i.name = name;
			i.panelIndex = panel;
			return i;
		}

		[Fact]
		public void IndicatorsAreMatchedByExactNameAndRemovedOneAtATime()
		{
			SavedChart chart = new SavedChart();
			chart.addIndicator(Ind("MA", 0));
			chart.addIndicator(Ind("MACD", 1));
			chart.addIndicator(Ind("MA", 2));

			Assert.True(chart.indicatorEnabled("MACD"));
			// Matching is exact: a different case or a longer name that starts with an existing
			// one does not match.
			Assert.False(chart.indicatorEnabled("ma"));
			Assert.False(chart.indicatorEnabled("MACD Histogram"));

			chart.removeIndicator("MA");      // the first match only, the rest move down
			Assert.Equal(new[] { "MACD", "MA" }, chart.indicators.Select(i => i.name));
			// The "MA" left behind is the second one, on panel 2.
			Assert.Equal(2, chart.indicators[1].panelIndex);
			chart.removeIndicator("Volume");  // unknown name: nothing changes
			Assert.Equal(2, chart.indicators.Length);
		}

		[Fact]
		public void DrawingsAreRemovedByIndexKeepingTheOrder()
		{
			SavedChart chart = new SavedChart();
			for (int i = 1; i <= 3; i++)
			{
				TrendLine t = new TrendLine();
				t.X1 = i;
				chart.addTrendLine(t);
				Marker m = new Marker();
				m.pointPrice = i;
				chart.addMarker(m);
			}
			// Removing index 1 drops the middle line, whose X1 is 2.
			chart.removeTrendLine(1);
			chart.removeMarker(0);
			Assert.Equal(new[] { 1, 3 }, chart.trendLines.Select(t => t.X1));
			Assert.Equal(new[] { 2f, 3f }, chart.markers.Select(m => m.pointPrice));
		}

		[Fact]
		public void CopyToFillsTheTargetWithIndependentCopies()
		{
			SavedChart chart = new SavedChart();
			chart.name = "Mine";
			chart.equity = "BHP";
			chart.chartStyle = 3;
			chart.numPanels = 2;
			chart.indexScale = 7;
			chart.addIndicator(Ind("RSI", 1));
			chart.addFibonacci(new Fibonacci());
			chart.addOverlayChart("RIO");

			SavedChart target = new SavedChart();
			SavedChart same = target;
			chart.CopyTo(ref target);
			// CopyTo fills an existing target in place instead of replacing it.
			Assert.Same(same, target);  // the panel keeps its chart object
			Assert.Equal("Mine", target.name);
			Assert.Equal(3, target.chartStyle);
			Assert.Equal(7, target.indexScale);
			Assert.Equal(new[] { "RIO" }, target.overlayCharts);

			target.indicators[0].panelIndex = 2;
			target.fibonaccis[0].X1 = 50;
			target.addHighlight(new Highlight());
			target.addOverlayChart("NAB");
			// Changes to the copy's indicators, Fibonacci lines, highlights and overlays leave the
			// source as it was, so arrays and elements are copied, not shared.
			Assert.Equal(1, chart.indicators[0].panelIndex);
			Assert.Equal(0, chart.fibonaccis[0].X1);
			Assert.Empty(chart.highlights);
			Assert.Single(chart.overlayCharts);

			SavedChart none = null;
			// With a null target, CopyTo creates a new chart and fills it.
			chart.CopyTo(ref none);
			Assert.Equal("BHP", none.equity);
		}

		[Fact]
		public void SavedChartsSurviveAnXmlRoundTrip()
		{
			SavedChart chart = new SavedChart();
			chart.name = "Weekly BHP";
			chart.equity = "BHP";
			chart.period = "Weekly";
			chart.filterFromDate = new DateTime(2020, 1, 2);
			Indicator rsi = Ind("RSI", 1);
			rsi.m_chartParameterSet = new ChartParameterSet();
			rsi.m_chartParameterSet.ChartName = "RSI";
			rsi.m_chartParameterSet.parameters = new[] { "Period" };
			rsi.m_chartParameterSet.parameterValues = new[] { "14" };
			chart.addIndicator(rsi);
			TrendLine t = new TrendLine();
			t.toPrice = 4.5f;
			t.lineColor = Color.Red.ToArgb();
			chart.addTrendLine(t);
			SavedCharts charts = new SavedCharts();
			charts.addSavedChart(chart);
			charts.addSavedChart(new SavedChart());

			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, charts);
			SavedCharts loaded = (SavedCharts)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.Equal(2, loaded.m_savedCharts.Length);
			SavedChart back = loaded.m_savedCharts[0];
			Assert.Equal("Weekly BHP", back.name);
			Assert.Equal("Weekly", back.period);
			Assert.Equal(new DateTime(2020, 1, 2), back.filterFromDate);
			Assert.True(back.indicatorEnabled("RSI"));
			Assert.Equal("14", back.indicators[0].m_chartParameterSet.parameterValues[0]);
			Assert.Equal(4.5f, back.trendLines[0].toPrice);
			Assert.Equal(Color.Red.ToArgb(), back.trendLines[0].lineColor);
			// The chart saved with no indicators comes back with an empty array, not null.
			Assert.Empty(loaded.m_savedCharts[1].indicators);
		}

		[Fact]
		public void ShippedChartParametersHoldASetForEveryIndicatorOfTheMenus()
		{
			// The names that both indicator menus let a user pick (MFI and Parabolic SAR are greyed out).
			string[] menuNames = {
				"Volume", "MA", "MMA", "ROR", "ATR", "Range", "RSI", "MACD", "MACD Histogram", "EMA", "HHLL",
				"Stochastic Oscillator", "Slow Stochastic Oscillator", "Momentum", "Rate Of Change",
				"Projection using Price Cycles", "Support/Resistance Category 1", "Support/Resistance Category 2",
				"Support/Resistance Category 3", "Envelope", "Detrended", "Ease of Movement",
				"Momentum Boxes", "Accumulation Distribution", "Volume Accumulation Distribution" };
			// TestHome.Dir is read before the panel is built, so the home holding the shipped file
			// is ready when the panel loads its parameter sets.
			string home = TestHome.Dir;  // the home holds the shipped file
			ChartParameterSets sets = new PricePanel().m_chartParameterSets;
			string[] shipped = sets.chartParameterSets.Select(s => s.ChartName).ToArray();
			// Every menu name must have a set, and sets beyond the menus are allowed.
			Assert.Empty(menuNames.Except(shipped));
		}

		[Fact]
		public void SectorsAreSavedToAndLoadedFromTheConfigFolder()
		{
			string home = TestHome.Dir;
			// Deleting the file first makes load start from nothing.
			File.Delete(Path.Combine(home, "config", "Sectors.xml"));
			Sectors sectors = new Sectors();
			sectors.load();
			Assert.Equal(0, sectors.sectors.Tables["Sectors"].Rows.Count);  // no file: empty table

			sectors.sectors.Tables["Sectors"].Rows.Add("Banks", "XBK");
			sectors.sectors.Tables["Sectors"].Rows.Add("Miners", "XMM");
			sectors.save();

			Sectors again = new Sectors();
			again.load();
			Assert.Equal(2, again.sectors.Tables["Sectors"].Rows.Count);
			// Rows keep their order, and the second column is SectorIndex.
			Assert.Equal("XMM", again.sectors.Tables["Sectors"].Rows[1]["SectorIndex"]);
		}

		[Fact]
		public void DailyProfileSumsUpTheSegmentsOfItsDay()
		{
			DateTime day = new DateTime(2024, 3, 5);
			PriceData pd = new PriceData();
			pd.BeginCachedAdd();
			// high, low, open, close at a time of day
			pd.AddCachedPrice(9, 8, 8.5f, 8.8f, day.AddDays(-1).AddHours(11).Ticks, 1); // other day
			pd.AddCachedPrice(10, 9, 9.5f, 9.8f, day.AddHours(10).AddMinutes(5).Ticks, 1);
			pd.AddCachedPrice(11, 9.5f, 9.8f, 10.5f, day.AddHours(10).AddMinutes(20).Ticks, 1);
			pd.AddCachedPrice(10.8f, 8.5f, 10.5f, 9, day.AddHours(11).Ticks, 1);
			pd.AddCachedPrice(10, 8, 9, 9.5f, day.AddHours(11).AddMinutes(30).Ticks, 1);
			pd.AddCachedPrice(12, 9.5f, 9.5f, 11.5f, day.AddHours(15).AddMinutes(45).Ticks, 1);
			pd.EndCachedAdd();

			// Any time on the day selects that day, and the 14:00 given becomes the segment date
			// of midnight.
			DailyProfile profile = new DailyProfile(day.AddHours(14));
			profile.analyseSegments(pd);

			Assert.Equal(day, profile.segmentDate);
			DailyProfile.DailySegment[] s = profile.profileSegments.Cast<DailyProfile.DailySegment>().ToArray();
			Assert.Equal(new[] { "Pre-Open", "Open", "Morning", "Lunch", "Afternoon", "Close", "After Hours" }, s.Select(x => x.segmentName));
			Assert.Equal(day.AddHours(10).AddMinutes(30), s[2].startTime);

			DailyProfile.DailySegment open = s[1];
			// The bars at 10:05 and 10:20 fall in Open, which ends when Morning starts at 10:30.
			// Open is 9.5 from the first bar, close 10.5 from the last, high 11 and low 9, so the
			// range is 2.
			Assert.Equal(new[] { 9.5f, 10.5f, 11f, 9f, 2f }, new[] { open.segmentOpen, open.segmentClose, open.segmentHigh, open.segmentLow, open.segmentRange });
			// The second bar's high of 11 beats the first's 10, making one new high. Its low of
			// 9.5 is not below 9.
			Assert.Equal(1, open.segmentHighs);  // the day's first bar only sets the marks
			Assert.Equal(0, open.segmentLows);

			DailyProfile.DailySegment morning = s[2];
			Assert.Equal(new[] { 10.5f, 9.5f, 10.8f, 8f, 2.8f }, new[] { morning.segmentOpen, morning.segmentClose, morning.segmentHigh, morning.segmentLow, morning.segmentRange }, new FloatClose());
			Assert.Equal(0, morning.segmentHighs);
			// The lows of 8.5 and then 8 are each below the day's low so far, making 2 new lows.
			// The highs of 10.8 and 10 stay under 11.
			Assert.Equal(2, morning.segmentLows);
			// The 15:45 bar's high of 12 beats the day's 11, so Close counts one new high.
			Assert.Equal(1, s[5].segmentHighs);

			Assert.Equal(0f, s[3].segmentOpen);  // no bar at lunch
			Assert.Equal(0, s[3].segmentLows);
		}

		/// <summary>
		/// Compares floats within 1e-4, which is needed for the Morning range of 10.8 - 8. Every
		/// value hashes to 0, so only Equals decides.
		/// </summary>
		class FloatClose : System.Collections.Generic.IEqualityComparer<float>
		{
			public bool Equals(float a, float b) { return Math.Abs(a - b) < 1e-4; }
			public int GetHashCode(float f) { return 0; }
		}

		[Fact]
		public void GetIndexFindsTheSegmentUnderAPixelOfTheDrawnPie()
		{
			PelveVan.pieChartData data = new PelveVan.pieChartData(new float[] { 100, 300, 600 }, new[] { "Capital", "BHP", "RIO" }, new bool[3]);
			data.Explode[2] = true;
			// The values 100, 300 and 600 out of a total of 1000 give 10, 30 and 60 per cent.
			Assert.Equal(new[] { 10f, 30f, 60f }, data.percentVal);
			Bitmap pie = new Bitmap(new PelveVan.pieChart().getPieChart(ref data));
			PelveVan.pieDrawData draw = data.getDrawData();

			for (int k = 0; k < 3; k++)
			{
				// halfway out along the middle of segment k
				Rectangle r = draw.pieRect[k];
				// The angle halfway through segment k, in radians. The point lies a quarter of the
				// rectangle's width from its centre, which is half the radius, so it is well
				// inside the segment even when the segment is exploded.
				double middle = (data.startAngle[k] + data.span[k] / 2) * Math.PI / 180;
				int x = r.X + r.Width / 2 + (int)(Math.Cos(middle) * r.Width / 4);
				int y = r.Y + r.Height / 2 + (int)(Math.Sin(middle) * r.Height / 4);
				Assert.Equal(k, data.getIndex(pie.GetPixel(x, y)));
			}
			// The corner pixel is background colour and matches no segment.
			Assert.Equal(-1, data.getIndex(pie.GetPixel(0, 0)));  // background
		}
	}
}
