/*
 * Loads chart indicator plug-ins, computes indicator series and draws them on chart panels, and
 * stores index definitions as XML. InitialiseIndicators must run first: it fills the static
 * name-to-plug-in list that buildIndicator reads, and without it every indicator draws as nothing.
 * drawPrimaryIndicators puts rebased overlay charts and panel-0 indicators on the price scale,
 * while drawSecondaryIndicators scales each other panel to its own value range. The calculate
 * methods compute sliding-window series whose output has count minus period entries and is written
 * through ref only when there is enough data. Indice and Indices read and write XML under
 * masterHome, and fall back to empty objects when a file is missing or cannot be read.
 */
namespace GALVEFEN
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Data;
	using System.Reflection;
	using System.Collections;
	using System.Windows.Forms;


	public class Indicators{

        /// <summary>
        /// The g, maxHeight, maxWidth and rectangle fields describe the plotting area. The axis
        /// fields describe where drawSecondaryIndicators writes its three scale labels.
        /// </summary>
        public class PanelInfo
        {
            public Graphics g;
            public int maxHeight;
            public int maxWidth;
            public Rectangle rectangle;
            public Graphics axisg;
            public int axisMaxHeight;
            public int axisMaxWidth;
            public Rectangle axisRectangle;
            /// <summary>
            /// Set by drawLegend each time it draws a legend line.
            /// </summary>
            public bool legendDone;
        }
        /// <summary>
        /// Maps each indicator name to the plug-in instance that builds it. A plug-in with several
        /// names appears under each of them.
        /// </summary>
        public static SortedList s_indicators;

        public Indicators()
		{
		}

        public static void InitialiseIndicators(string masterHome)
        {
            if (s_indicators == null)
            {
                // The list is assigned before any file is read, so a later call does nothing even
                // if this call stopped partway.
                s_indicators = new SortedList();
                string assemblyFolder = masterHome + "\\indicators";
                string[] assemblyFiles = System.IO.Directory.GetFiles(assemblyFolder, "*.dll");
                foreach (string file in assemblyFiles)
                {
                    System.Reflection.Assembly externalAssembly = System.Reflection.Assembly.LoadFile(file);
                    System.Type[] types = externalAssembly.GetTypes();

                    // Only types whose direct base type is TTPlugins.IIndicator are taken. A class
                    // that derives from one of those is skipped.
                    for (int j = 0; j < types.Length; j++)
                        if (types[j].BaseType != null && types[j].BaseType.Equals(typeof(TTPlugins.IIndicator)))
                        {
                            // Passing true lets Activator use a non-public parameterless
                            // constructor.
                            TTPlugins.IIndicator indicator = (TTPlugins.IIndicator)Activator.CreateInstance(types[j], true);
                            // SortedList.Add throws ArgumentException when a name is already
                            // registered, whether by this plug-in or an earlier one.
                            for (int i = 0; i < indicator.getIndicatorNames().Length; i++)
                                s_indicators.Add(indicator.getIndicatorNames()[i], indicator);
                        }
                }
            }
        }
		/// <summary>
		/// Calculate moving average of the closing prices
		/// </summary>
		/// <param name="priceData">base input series</param>
		/// <param name="period">data points within a period</param>
		public static void calculateMovingAverage(PriceData priceData, int period, ref float[] movingAverages){
			// Entry k averages closes k+1 through k+period. For example, with period 3 and closes
			// 1,2,3,4,5 the result is [3,4], averaging 2,3,4 and 3,4,5. With too few prices the
			// ref array is left as passed.
			if(priceData.numPrices > period){
				movingAverages = new float[priceData.numPrices-period];
				float source = 0;
				for(int i=0; i < priceData.numPrices; i++){
					source += (priceData.m_close[i]);

					if(i - period >= 0){
						source -= (priceData.m_close[i-period]);
						movingAverages[i-period] = source/period;
					}
				}
			}
		}

		/// <summary>
		/// calculate moving average
		/// </summary>
		public static void calculateMovingAverage(float[] priceData, int period, ref float[] movingAverages){
			if(priceData.Length > period){
				movingAverages = new float[priceData.Length-period];
				float source = 0;
				for(int i=0; i < priceData.Length; i++){
					source += (priceData[i]);

					if(i - period >= 0){
						source -= (priceData[i-period]);
						movingAverages[i-period] = source/period;
					}
				}
			}
		}

		/// <summary>
		/// Entry k holds the summed rises and summed falls over the last period bar-to-bar changes,
		/// ending at bar k+period. For example, with period 2 and prices 10,12,11,15 the result is
		/// pos [2,4] and neg [1,1].
		/// </summary>
		public static void calculateShortMovements(float[] priceData, int period, ref float[] positivePriceMovements, ref float[] negativePriceMovements){
			if(priceData.Length > period){
				positivePriceMovements = new float[priceData.Length-period];
				negativePriceMovements = new float[priceData.Length-period];
				float positivePriceComponents = 0;
				float negativePriceComponents = 0;
				float priceDifference;
				for(int i=1; i < priceData.Length; i++){

					// Removes the change that has just left the window, so each sum always spans
					// exactly period changes.
					if(i - period-1 >= 0){
						priceDifference = priceData[i-period] - priceData[i-period-1];
						if(priceDifference > 0){
							positivePriceComponents-= priceDifference;
						}
						if(priceDifference < 0){
							negativePriceComponents-= Math.Abs(priceDifference);
						}
					}
					// A change of zero takes the else branch, which adds nothing.
					priceDifference = priceData[i] - priceData[i-1];
					if(priceDifference > 0){
						positivePriceComponents += priceDifference;
					}else{
						negativePriceComponents += Math.Abs(priceDifference);
					}
					if(i >= period){							
						negativePriceMovements[i-period] = negativePriceComponents;
						positivePriceMovements[i-period] = positivePriceComponents;
					}
				}
			}
		}


		/// <summary>
		/// Uses the same window as calculateShortMovements, but with long values.
		/// </summary>
		public static void calculateLargeMovements(long[] priceData, int period, ref long[] positivePriceMovements, ref long[] negativePriceMovements){
			if(priceData.Length > period){
				positivePriceMovements = new long[priceData.Length-period];
				negativePriceMovements = new long[priceData.Length-period];
				long positivePriceComponents = 0;
				long negativePriceComponents = 0;
				long priceDifference;
				for(int i=1; i < priceData.Length; i++){

					if(i - period-1 >= 0){
						priceDifference = priceData[i-period] - priceData[i-period-1];
						if(priceDifference > 0){
							positivePriceComponents-= priceDifference;
						}
						if(priceDifference < 0){
							negativePriceComponents-= Math.Abs(priceDifference);
						}
					}
					priceDifference = priceData[i] - priceData[i-1];
					if(priceDifference > 0){
						positivePriceComponents += priceDifference;
					}else{
						negativePriceComponents += Math.Abs(priceDifference);
					}
					if(i >= period){							
						negativePriceMovements[i-period] = negativePriceComponents;
						positivePriceMovements[i-period] = positivePriceComponents;
					}
				}
			}
		}

		/// <summary>
		/// Calculate typical price
		/// </summary>
		public static void calculateTypicalPrice(PriceData priceData, ref float[] typicalPrice){
			// Always allocates numPrices entries, one (high+low+close)/3 per bar, so an empty
			// series gives an empty array.
			typicalPrice = new float [priceData.numPrices];
			for(int i=0; i < priceData.numPrices; i++){
				typicalPrice[i] = (priceData.m_high[i] + priceData.m_low[i] + priceData.m_close[i])/3;
			}
		}

		public static void calculateEMA(float[] priceData, int period, ref float[] exponentialMovingAverage){
			// Period 3 gives a smoothing of 0.5.
			float smoothing = 2f/(period+1);
			if(priceData.Length > 1){
				if(priceData.Length > period){
					exponentialMovingAverage = new float[priceData.Length-period];
					float prevEMA = 0;
					float currentPrice = 0;
					for(int i=0; i < priceData.Length; i++){
						// The EMA is seeded with the first price. The first period values feed it
						// but are not stored, so entry k is the EMA at bar k+period.
						if(i==0){
							prevEMA = priceData[0];
						}else{
							currentPrice = priceData[i]-prevEMA;
							// Moves the EMA a fraction of the way toward the price. For example,
							// with smoothing 0.5, a previous EMA of 10 and a price of 14, the EMA
							// becomes 12.
							prevEMA = smoothing*currentPrice + prevEMA;
						}
						if(i >= period){							
							exponentialMovingAverage[i-period] = prevEMA;
						}
					}
				}
			}
		}

		/// <summary>
		/// Calculate Moving Average True Range
		/// </summary>
		public static void calculateAverageTrueRange(PriceData priceData, int period, ref float[] averageTrueRange){
			// Averages high−low per bar over the same window as calculateMovingAverage, so entry k
			// covers bars k+1 through k+period.
			if(priceData.numPrices > period){
				averageTrueRange = new float[priceData.numPrices-period];
				float source = 0;
				for(int i=0; i < priceData.numPrices; i++){
					source += Math.Abs(priceData.m_high[i] - priceData.m_low[i]);

					if(i - period >= 0){
						source -= Math.Abs(priceData.m_high[i-period] - priceData.m_low[i-period]);
						averageTrueRange[i-period] = source/period;
					}
				}
			}
		}

		/// <summary>
		/// Overlays take colours in turn by index, so the seventh overlay reuses the first colour.
		/// </summary>
		static readonly Color[] s_overlayColours = { Color.DarkOrange, Color.Teal, Color.Magenta, Color.Olive, Color.SteelBlue, Color.Brown };

		/// <summary>
		/// Draws on the price panel, before the bars: each overlay chart's closes as a line, rebased to
		/// the close of the first visible bar, and the indicators of panel 0 on the price scale, each
		/// with a legend line at the panel's top left.
		/// </summary>
		public static void drawPrimaryIndicators(SavedChart chart, PriceData priceData, PriceData[] overlayPriceData, Indicators.PanelInfo primary, Indicators.PanelInfo[] secondary)
		{
			// One counter serves both overlays and indicators, so all their legend lines stack
			// without overlapping.
			int legends = 0;
			for (int o = 0; overlayPriceData != null && o < overlayPriceData.Length; o++)
			{
				PriceData overlay = overlayPriceData[o];
				if (overlay == null || overlay.numPrices == 0)
					continue;
				// The overlay bar at, or else after, the first visible bar's date is rebased to its close.
				int start = Array.BinarySearch(overlay.m_date, 0, overlay.numPrices, priceData.m_date[priceData.m_firstVisibleIndex]);
				// The complement of a miss is the index of the first later date. When every
				// overlay date is earlier, the last bar is used. Both cases need m_date in
				// ascending order.
				if (start < 0)
					start = Math.Min(~start, overlay.numPrices - 1);
				// For example, a main close of 50 and an overlay close of 200 give a factor of
				// 0.25, so an overlay close of 240 plots at 60.
				float factor = priceData.m_close[priceData.m_firstVisibleIndex] / overlay.m_close[start];
				Color colour = s_overlayColours[o % s_overlayColours.Length];
				Pen pen = new Pen(colour);
				Point last = Point.Empty;
				// Every overlay bar is drawn, visible or not. Each point after the first is joined
				// to the one before it.
				for (int i = 0; i < overlay.numPrices; i++)
				{
					Point p = new Point(TTDraw.convertDateTimeToMouseX(new DateTime(overlay.m_date[i]), priceData, chart),
						TTDraw.convertPriceToMouseY(overlay.m_close[i] * factor, priceData, primary.maxHeight, chart));
					if (i > 0)
						primary.g.DrawLine(pen, last, p);
					last = p;
				}
				drawLegend(primary, legends++, overlay.equity, colour);
			}
			// Only indicators assigned to panel 0 share the price scale. Other panel indexes are
			// drawn by drawSecondaryIndicators.
			for (int i = 0; i < chart.indicators.Length; i++)
			{
				if (chart.indicators[i].panelIndex != 0)
					continue;
				foreach (TTPlugins.IndicatorItem item in buildIndicator(chart.indicators[i], priceData))
				{
					drawIndicatorItem(item, priceData, primary, delegate(float v) { return TTDraw.convertPriceToMouseY(v, priceData, primary.maxHeight, chart); });
					drawLegend(primary, legends++, item.legendText, item.legendColour);
				}
			}
		}

		/// <summary>
		/// Draws the indicators of indicator panel 1..numPanels into secondary[panelIndex - 1], scaled
		/// to the lowest and highest value of that panel's items (0 included when one is a histogram),
		/// with legends at the top left and the value scale on the panel's axis.
		/// </summary>
		public static void drawSecondaryIndicators(SavedChart chart, PriceData priceData, PriceData[] overlayPriceData, Indicators.PanelInfo primary, Indicators.PanelInfo[] secondary)
		{
			for (int p = 0; p < secondary.Length; p++)
			{
				ArrayList items = new ArrayList();
				// Indicators whose panelIndex is above secondary.Length are not drawn anywhere.
				for (int i = 0; i < chart.indicators.Length; i++)
					if (chart.indicators[i].panelIndex == p + 1)
						items.AddRange(buildIndicator(chart.indicators[i], priceData));
				// NaN and infinite values are left out of the range. A histogram also pulls 0 into
				// the range so that its bars have a base.
				float min = float.MaxValue, max = float.MinValue;
				foreach (TTPlugins.IndicatorItem item in items)
				{
					if (item.chartStyle == TTPlugins.ChartStyle.HISTOGRAM)
					{
						min = Math.Min(min, 0);
						max = Math.Max(max, 0);
					}
					foreach (float v in item.indicatorPrices)
						if (!float.IsNaN(v) && !float.IsInfinity(v))
						{
							min = Math.Min(min, v);
							max = Math.Max(max, v);
						}
				}
				// The range is still inverted only when no item has a finite value and none is a
				// histogram. Such a panel is skipped, legends included.
				if (min > max)
					continue;
				// Widens a flat range so that toY never divides by zero.
				if (max == min)
					max = min + 1;
				Indicators.PanelInfo panel = secondary[p];
				// Maps min to maxHeight−1 and max to 1. For example, with maxHeight 102 and a
				// range of 0 to 50, the value 25 maps to 101−50 = 51.
				System.Func<float, int> toY = delegate(float v) { return panel.maxHeight - 1 - (int)((v - min) / (max - min) * (panel.maxHeight - 2)); };
				for (int i = 0; i < items.Count; i++)
				{
					TTPlugins.IndicatorItem item = (TTPlugins.IndicatorItem)items[i];
					drawIndicatorItem(item, priceData, panel, toY);
					drawLegend(panel, i, item.legendText, item.legendColour);
				}
				Font font = new Font("Arial", 10, GraphicsUnit.Pixel);
				// Labels the minimum, the midpoint and the maximum.
				for (int k = 0; k <= 2; k++)
				{
					float v = min + (max - min) * k / 2;
					// Centres the 12 px label on its value row while keeping it inside the axis
					// height.
					int y = Math.Max(0, Math.Min(panel.axisMaxHeight - 12, toY(v) - 6));
					panel.axisg.DrawString(valueText(v), font, Brushes.Black, 0, y);
				}
			}
		}

		/// <summary>The items the plug-in registered under the indicator's name builds (none if it is not loaded).</summary>
		static TTPlugins.IndicatorItem[] buildIndicator(Indicator indicator, PriceData priceData)
		{
			ArrayList items = new ArrayList();
			// Returns an empty array when plug-ins were never loaded or no plug-in has this name.
			if (s_indicators != null && indicator.name != null && s_indicators.ContainsKey(indicator.name))
			{
				TTPlugins.IIndicator plugin = (TTPlugins.IIndicator)s_indicators[indicator.name];
				// A parameter set saved with the indicator wins. Otherwise the plug-in's own
				// parameters are used.
				ChartParameterSet parameters = indicator.m_chartParameterSet != null ? indicator.m_chartParameterSet : plugin.getParameters();
				TTPlugins.IndicatorItem[] built = plugin.buildIndicator(priceData, parameters);
				// Null items and items without values are dropped, so the drawing code can use
				// indicatorPrices.Length unchecked.
				for (int i = 0; built != null && i < built.Length; i++)
					if (built[i] != null && built[i].indicatorPrices != null)
						items.Add(built[i]);
			}
			return (TTPlugins.IndicatorItem[])items.ToArray(typeof(TTPlugins.IndicatorItem));
		}

		/// <summary>
		/// Draws an item's values on the last bars of the series (n values cover the last n bars), as
		/// a line or as histogram bars from the value 0 (kept inside the panel).
		/// </summary>
		static void drawIndicatorItem(TTPlugins.IndicatorItem item, PriceData priceData, Indicators.PanelInfo panel, System.Func<float, int> toY)
		{
			Pen pen = new Pen(item.legendColour);
			// The zero row is clamped into the panel. The values themselves are not clamped.
			int zero = Math.Max(0, Math.Min(panel.maxHeight, toY(0)));
			// Values are aligned to the last bars. For example, 80 values on 100 bars start at bar
			// 20, and with more values than bars the leading ones are skipped.
			int firstBar = priceData.numPrices - item.indicatorPrices.Length;
			for (int j = 0; j < item.indicatorPrices.Length; j++)
			{
				float v = item.indicatorPrices[j];
				if (firstBar + j < 0 || float.IsNaN(v) || float.IsInfinity(v))
					continue;
				// m_indexPlot gives the pixel x of each bar.
				int x = priceData.m_indexPlot[firstBar + j];
				if (item.chartStyle == TTPlugins.ChartStyle.HISTOGRAM)
					panel.g.DrawLine(pen, x, zero, x, toY(v));
				else if (j > 0 && firstBar + j > 0 && !float.IsNaN(item.indicatorPrices[j - 1]) && !float.IsInfinity(item.indicatorPrices[j - 1]))
					panel.g.DrawLine(pen, priceData.m_indexPlot[firstBar + j - 1], toY(item.indicatorPrices[j - 1]), x, toY(v));
			}
		}

		/// <summary>Legend line number line at the panel's top left.</summary>
		static void drawLegend(Indicators.PanelInfo panel, int line, string text, Color colour)
		{
			// Lines are 12 px apart from y = 2, which fits the 10 px font.
			panel.g.DrawString(text, new Font("Arial", 10, GraphicsUnit.Pixel), new SolidBrush(colour), 2, 2 + 12 * line);
			panel.legendDone = true;
		}

		/// <summary>A value short enough for the 40 px axis: 1.5M, 250K, 12.34.</summary>
		static string valueText(float v)
		{
			// Formatting uses the current culture's decimal separator. Rounding can carry over, so
			// 999,999 shows as "1000K".
			if (Math.Abs(v) >= 1000000)
				return (v / 1000000).ToString("0.#") + "M";
			if (Math.Abs(v) >= 1000)
				return (v / 1000).ToString("0.#") + "K";
			return v.ToString("0.##");
		}
	}

	public class Indice
	{
		/// <summary>
		/// Both fields are public so that XmlSerializer reads and writes them.
		/// </summary>
		public string[] m_constituants;
		public string m_name;

		/// <summary>
		/// XmlSerializer calls this constructor before filling fields, so elements missing from the
		/// file leave these non-null defaults.
		/// </summary>
		public Indice(){
			m_name = "";
			m_constituants = new string[0];
		}

		public static Indice load(string name, MasterConfig masterConfig){
			try{
				// generate path
				if(File.Exists(masterConfig.masterHome+"\\indices\\"+name+".xml")){
					XmlSerializer serializer = new XmlSerializer(typeof(Indice));
					// Closed also when the file does not read.
					using(StreamReader sr = new StreamReader(masterConfig.masterHome+"\\indices\\"+name+".xml"))
					{
						XmlTextReader xr = new XmlTextReader(sr);
						// A null resolver stops the reader from fetching external DTDs or
						// entities.
						xr.XmlResolver = null;
						xr.WhitespaceHandling = WhitespaceHandling.Significant;
						xr.Normalization = true;
						// Both the name and the constituents come from the file, not from the name
						// argument.
						return (Indice)serializer.Deserialize(xr);
					}
				}else{
					// A missing file gives an index with the requested name and no constituents.
					Indice nI = new Indice();
					nI.m_name = name;
					return nI;
				}
			}catch{
				// Any failure, whether I/O or bad XML, gives the same empty index as a missing
				// file.
				Indice nI = new Indice();
				nI.m_name = name;
				return nI;
			}
		}

		public void save(MasterConfig masterConfig){
			XmlSerializer serializer = new XmlSerializer(typeof(Indice));
			// Overwrites any existing file. StreamWriter does not create the indices folder, so it
			// must already exist.
			StreamWriter sw = new StreamWriter(masterConfig.masterHome+"\\indices\\"+m_name+".xml");
			serializer.Serialize(sw,this);
			sw.Close();
		}
	}

	/// <summary>
	/// Object which holds information about the indices
	/// </summary>
	public class Indices
	{
		/// <summary>
		/// A table named "Indices" with string columns Name and FileName, unless a loaded file
		/// defines another shape.
		/// </summary>
		public DataSet indices;
		public MasterConfig masterConfig;

		public Indices()
		{
			// The constructor does not fill indices, so callers must call load() before using it.
			masterConfig = new MasterConfig().load();
		}

		public void load(){
			try{
				// generate path
				if(File.Exists(masterConfig.masterHome+"\\config\\indices.xml")){
					XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
					// Closed also when the file does not read.
					using(StreamReader sr = new StreamReader(masterConfig.masterHome+"\\config\\indices.xml"))
					{
						XmlTextReader xr = new XmlTextReader(sr);
						xr.XmlResolver = null;
						xr.WhitespaceHandling = WhitespaceHandling.Significant;
						xr.Normalization = true;
						indices = (DataSet)serializer.Deserialize(xr);
					}
				}else{
					// Builds the same empty two-column table as the failure path below.
					indices = new DataSet();
					indices.Tables.Add(new DataTable("Indices"));
					indices.Tables["Indices"].Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
					indices.Tables["Indices"].Columns.Add(new DataColumn("FileName", System.Type.GetType("System.String")));
				}
			}catch{
				indices = new DataSet();
				indices.Tables.Add(new DataTable("Indices"));
				indices.Tables["Indices"].Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
				indices.Tables["Indices"].Columns.Add(new DataColumn("FileName", System.Type.GetType("System.String")));			}
		}

		public void save(){
			XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
			// Overwrites config\indices.xml with the whole DataSet.
			StreamWriter sw = new StreamWriter(masterConfig.masterHome+"\\config\\indices.xml");
			serializer.Serialize(sw,indices);
			sw.Close();
		}
	}
}
