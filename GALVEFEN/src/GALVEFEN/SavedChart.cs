using System;

namespace GALVEFEN
{
	/// <summary>
	/// One chart's settings and drawings. Saved with XmlSerializer inside SavedCharts, as
	/// config\SavedCharts.xml (saved charts) and config\Templates.xml (templates).
	/// </summary>
	public class SavedChart
	{
		public string equity = "";
		public string name = "";
		public string period = "Daily";
		/// <summary>1 OHLC, 2 Line, 3 Candle, 4 Equivolume, 5 Candlevolume.</summary>
		public int chartStyle = 1;
		/// <summary>Number of indicator panels below the price panel.</summary>
		public int numPanels;
		public DateTime filterFromDate = DateTime.Today.AddDays(-1000);
		public DateTime filterToDate = DateTime.Today;
		/// <summary>Pixels per price bar.</summary>
		public int indexScale = 10;
		/// <summary>Scroll offsets of the price panel, in pixels.</summary>
		public int pricePanelBaseX;
		public int pricePanelBaseY;
		public bool useDynamicPriceRange;
		public Indicator[] indicators = new Indicator[0];
		public TrendLine[] trendLines = new TrendLine[0];
		public Fibonacci[] fibonaccis = new Fibonacci[0];
		public Highlight[] highlights = new Highlight[0];
		public Marker[] markers = new Marker[0];
		public string[] overlayCharts = new string[0];

		public SavedChart()
		{
		}

		public void addIndicator(Indicator indicator) { indicators = append(indicators, indicator); }
		public void addTrendLine(TrendLine t) { trendLines = append(trendLines, t); }
		public void addFibonacci(Fibonacci f) { fibonaccis = append(fibonaccis, f); }
		public void addHighlight(Highlight h) { highlights = append(highlights, h); }
		public void addMarker(Marker m) { markers = append(markers, m); }
		public void addOverlayChart(string equity) { overlayCharts = append(overlayCharts, equity); }

		public void removeTrendLine(int index) { trendLines = removeAt(trendLines, index); }
		public void removeFibonacci(int index) { fibonaccis = removeAt(fibonaccis, index); }
		public void removeHighlight(int index) { highlights = removeAt(highlights, index); }
		public void removeMarker(int index) { markers = removeAt(markers, index); }

		/// <summary>
		/// Removes the first indicator whose name matches exactly (case-sensitive), so the later
		/// ones move down by one. An unknown name changes nothing.
		/// </summary>
		public void removeIndicator(string indicatorName)
		{
			int index = findIndicator(indicatorName);
			if(index != -1)
				indicators = removeAt(indicators, index);
		}

		/// <summary>True when an indicator of exactly that name (case-sensitive) is on the chart.</summary>
		public bool indicatorEnabled(string indicatorName)
		{
			return findIndicator(indicatorName) != -1;
		}

		/// <summary>
		/// Copies every setting into target (a new chart when it is null), with copies of the
		/// arrays and indicators, so later changes to either chart leave the other alone.
		/// The indicators' parameter sets are shared.
		/// </summary>
		public void CopyTo(ref SavedChart target)
		{
			if(target == null)
				target = new SavedChart();
			target.equity = equity;
			target.name = name;
			target.period = period;
			target.chartStyle = chartStyle;
			target.numPanels = numPanels;
			target.filterFromDate = filterFromDate;
			target.filterToDate = filterToDate;
			target.indexScale = indexScale;
			target.pricePanelBaseX = pricePanelBaseX;
			target.pricePanelBaseY = pricePanelBaseY;
			target.useDynamicPriceRange = useDynamicPriceRange;
			target.indicators = new Indicator[indicators.Length];
			for(int i = 0; i < indicators.Length; i++)
			{
				Indicator indicator = new Indicator();
				indicator.name = indicators[i].name;
				indicator.panelIndex = indicators[i].panelIndex;
				indicator.m_chartParameterSet = indicators[i].m_chartParameterSet;
				target.indicators[i] = indicator;
			}
			target.trendLines = (TrendLine[])trendLines.Clone();
			target.fibonaccis = (Fibonacci[])fibonaccis.Clone();
			target.highlights = (Highlight[])highlights.Clone();
			target.markers = (Marker[])markers.Clone();
			target.overlayCharts = (string[])overlayCharts.Clone();
		}

		private int findIndicator(string indicatorName)
		{
			for(int i = 0; i < indicators.Length; i++)
			{
				if(indicators[i].name == indicatorName)
					return i;
			}
			return -1;
		}

		internal static T[] append<T>(T[] array, T item)
		{
			T[] result = new T[array.Length + 1];
			array.CopyTo(result, 0);
			result[array.Length] = item;
			return result;
		}

		private static T[] removeAt<T>(T[] array, int index)
		{
			T[] result = new T[array.Length - 1];
			Array.Copy(array, 0, result, 0, index);
			Array.Copy(array, index + 1, result, index, array.Length - index - 1);
			return result;
		}
	}

	/// <summary>The saved charts (config\SavedCharts.xml) or templates (config\Templates.xml).</summary>
	public class SavedCharts
	{
		public SavedChart[] m_savedCharts = new SavedChart[0];

		public SavedCharts()
		{
		}

		/// <summary>Adds the chart at the end, also when another chart has the same name.</summary>
		public void addSavedChart(SavedChart chart)
		{
			m_savedCharts = SavedChart.append(m_savedCharts, chart);
		}
	}

	/// <summary>An indicator shown on a chart: its name, its panel and its parameters.</summary>
	public class Indicator
	{
		public string name;
		/// <summary>Panel the indicator is drawn in.</summary>
		public int panelIndex;
		public ChartParameterSet m_chartParameterSet;

		public Indicator()
		{
		}
	}

	/// <summary>A trend line: screen points X1/Y1-X2/Y2 and the chart points they stand for.</summary>
	public struct TrendLine
	{
		public int X1, Y1, X2, Y2;
		public DateTime fromDate, toDate;
		public float fromPrice, toPrice;
		/// <summary>ARGB value of the line's colour.</summary>
		public int lineColor;
		public bool selected;
		public bool complete;
	}

	/// <summary>Fibonacci lines between two points, or levels across the chart when horizontal.</summary>
	public struct Fibonacci
	{
		public int X1, Y1, X2, Y2;
		public DateTime fromDate, toDate;
		public float fromPrice, toPrice;
		/// <summary>ARGB value of the lines' colour.</summary>
		public int lineColor;
		public bool horizontal;
		public bool selected;
		public bool complete;
	}

	/// <summary>A highlighted area of Width by Height pixels at a chart point.</summary>
	public struct Highlight
	{
		public DateTime pointDate;
		public float pointPrice;
		public int Width;
		public int Height;
	}

	/// <summary>A marker at a chart point.</summary>
	public struct Marker
	{
		public DateTime pointDate;
		public float pointPrice;
		/// <summary>ARGB value of the marker's colour.</summary>
		public int markerColor;
	}
}
