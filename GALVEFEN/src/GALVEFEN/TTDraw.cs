namespace GALVEFEN
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Draws the bars and the user's drawings of a chart and converts between panel pixels and chart
	/// dates and prices. Bar i sits at x = (i + 1) * indexScale - pricePanelBaseX, so the home position
	/// (baseX = indexScale * numPrices - width + 40) puts the last bar 40 px from the right edge. A
	/// price p sits at y = height - (p - low) / (high - low) * height - pricePanelBaseY, the mapping the
	/// price axis of PricePanel uses; high and low are those of the visible bars when
	/// useDynamicPriceRange is set, else those of the whole series.
	/// </summary>
	public static class TTDraw
	{
		static readonly double[] s_fibonacciLevels = { 100, 61.8, 50, 38.2, 0 };

		static int scale(SavedChart chart)
		{
			return Math.Max(1, chart.indexScale);
		}

		/// <summary>Lowest price and price span shown; the span is 1 when all prices are equal.</summary>
		static void priceRange(PriceData priceData, SavedChart chart, out double low, out double range)
		{
			double high = chart.useDynamicPriceRange ? priceData.m_lastRangeMax : priceData.maxHigh;
			low = chart.useDynamicPriceRange ? priceData.m_lastRangeMin : priceData.minLow;
			range = high - low;
			if (range <= 0) range = 1;
		}

		/// <summary>
		/// Computes the screen position of bar index. The call for bar 0 (and any call after a pan or
		/// zoom) first finds the bars inside 0..width, their price range and the largest volume.
		/// </summary>
		public static void calculatePlots(Graphics g, int height, int width, PriceData priceData, int index, int offset, SavedChart chart)
		{
			if (index == 0 || priceData.m_lastXOffset != chart.pricePanelBaseX || priceData.m_lastIndexScale != scale(chart))
				findVisibleBars(priceData, width, chart);
			priceData.m_indexPlot[index] = (index + 1) * scale(chart) - chart.pricePanelBaseX;
			priceData.m_highPlot[index] = convertPriceToMouseY(priceData.m_high[index], priceData, height, chart);
			priceData.m_lowPlot[index] = convertPriceToMouseY(priceData.m_low[index], priceData, height, chart);
			priceData.m_openPlot[index] = convertPriceToMouseY(priceData.m_open[index], priceData, height, chart);
			priceData.m_closePlot[index] = convertPriceToMouseY(priceData.m_close[index], priceData, height, chart);
		}

		static void findVisibleBars(PriceData priceData, int width, SavedChart chart)
		{
			int first = -1, last = 0;
			float high = 0, low = float.MaxValue;
			long maxVolume = 0;
			for (int i = 0; i < priceData.numPrices; i++)
			{
				maxVolume = Math.Max(maxVolume, priceData.m_volume[i]);
				int x = (i + 1) * scale(chart) - chart.pricePanelBaseX;
				if (x < 0 || x > width)
					continue;
				if (first == -1)
					first = i;
				last = i;
				high = Math.Max(high, priceData.m_high[i]);
				low = Math.Min(low, priceData.m_low[i]);
			}
			if (first == -1)
			{
				// Nothing on screen: the whole series gives the range.
				first = 0;
				high = priceData.maxHigh;
				low = priceData.minLow;
			}
			priceData.m_firstVisibleIndex = first;
			priceData.m_lastVisibleIndex = last;
			priceData.m_lastRangeMax = high;
			priceData.m_lastRangeMin = low;
			priceData.maxVolume = maxVolume;
			priceData.m_lastXOffset = chart.pricePanelBaseX;
			priceData.m_lastIndexScale = scale(chart);
		}

		/// <summary>Average time between bars, used for dates beyond either end of the series.</summary>
		static long barTicks(PriceData priceData)
		{
			int n = priceData.numPrices;
			return n > 1 ? Math.Max(1, (priceData.m_date[n - 1] - priceData.m_date[0]) / (n - 1)) : TimeSpan.TicksPerDay;
		}

		/// <summary>
		/// The x of a date: bar positions for bar dates, interpolated between bars, extrapolated by the
		/// average bar interval beyond the series.
		/// </summary>
		public static int convertDateTimeToMouseX(DateTime date, PriceData priceData, SavedChart chart)
		{
			int n = priceData.numPrices;
			long ticks = date.Ticks;
			double index = 0;
			if (n > 0 && ticks <= priceData.m_date[0])
				index = (double)(ticks - priceData.m_date[0]) / barTicks(priceData);
			else if (n > 0 && ticks >= priceData.m_date[n - 1])
				index = n - 1 + (double)(ticks - priceData.m_date[n - 1]) / barTicks(priceData);
			else if (n > 0)
			{
				int i = Array.BinarySearch(priceData.m_date, 0, n, ticks);
				if (i < 0)
				{
					i = ~i - 1;
					index = i + (double)(ticks - priceData.m_date[i]) / (priceData.m_date[i + 1] - priceData.m_date[i]);
				}
				else
					index = i;
			}
			// Far-off dates (an unset DateTime) are kept inside what GDI+ can draw.
			double x = Math.Round((index + 1) * scale(chart)) - chart.pricePanelBaseX;
			return (int)Math.Max(-1000000, Math.Min(1000000, x));
		}

		public static DateTime convertMouseXToDate(int x, PriceData priceData, SavedChart chart)
		{
			int n = priceData.numPrices;
			if (n == 0)
				return DateTime.Today;
			double index = (double)(x + chart.pricePanelBaseX) / scale(chart) - 1;
			if (index <= 0)
				return new DateTime(priceData.m_date[0] + (long)Math.Round(index * barTicks(priceData)));
			if (index >= n - 1)
				return new DateTime(priceData.m_date[n - 1] + (long)Math.Round((index - n + 1) * barTicks(priceData)));
			int i = (int)index;
			return new DateTime(priceData.m_date[i] + (long)Math.Round((index - i) * (priceData.m_date[i + 1] - priceData.m_date[i])));
		}

		public static float convertMouseYToPrice(int y, PriceData priceData, int height, SavedChart chart)
		{
			double low, range;
			priceRange(priceData, chart, out low, out range);
			return (float)(low + (double)(height - y - chart.pricePanelBaseY) * range / height);
		}

		public static int convertPriceToMouseY(float price, PriceData priceData, int height, SavedChart chart)
		{
			double low, range;
			priceRange(priceData, chart, out low, out range);
			return (int)Math.Round(height - (price - low) / range * height) - chart.pricePanelBaseY;
		}

		/// <summary>Half the body width of bar index when its width follows its volume.</summary>
		static int volumeHalfWidth(PriceData priceData, int index, int indexScale)
		{
			if (priceData.maxVolume <= 0)
				return Math.Max(1, indexScale * 2 / 5);
			return Math.Max(1, (int)(priceData.m_volume[index] * indexScale * 0.45 / priceData.maxVolume));
		}

		/// <summary>
		/// Draws bar index from its plots in chart style 1 OHLC, 2 Line (close to close), 3 Candle,
		/// 4 Equivolume (high-low box as wide as the volume) or 5 Candlevolume (candle body as wide as
		/// the volume). Falling candles and boxes are filled, rising ones outlined.
		/// </summary>
		public static void drawPrice(Graphics g, int height, int width, PriceData priceData, int index, Color color, SavedChart chart)
		{
			int s = scale(chart);
			int x = priceData.m_indexPlot[index];
			if (x < -s || x > width + s)
				return;
			int high = priceData.m_highPlot[index], low = priceData.m_lowPlot[index];
			int open = priceData.m_openPlot[index], close = priceData.m_closePlot[index];
			int half = Math.Max(1, s * 2 / 5);
			Pen pen = new Pen(color);
			Brush fill = close > open ? new SolidBrush(color) : Brushes.White;
			switch (chart.chartStyle)
			{
				case 2:
					if (index > 0)
						g.DrawLine(pen, priceData.m_indexPlot[index - 1], priceData.m_closePlot[index - 1], x, close);
					break;
				case 3:
				case 5:
					if (chart.chartStyle == 5)
						half = volumeHalfWidth(priceData, index, s);
					g.DrawLine(pen, x, high, x, low);
					Rectangle body = new Rectangle(x - half, Math.Min(open, close), 2 * half, Math.Max(1, Math.Abs(open - close)));
					g.FillRectangle(fill, body);
					g.DrawRectangle(pen, body);
					break;
				case 4:
					half = volumeHalfWidth(priceData, index, s);
					Rectangle box = new Rectangle(x - half, high, 2 * half, Math.Max(1, low - high));
					g.FillRectangle(fill, box);
					g.DrawRectangle(pen, box);
					break;
				default:
					g.DrawLine(pen, x, high, x, low);
					g.DrawLine(pen, x - half, open, x, open);
					g.DrawLine(pen, x, close, x + half, close);
					break;
			}
		}

		/// <summary>The 7x7 square drawn on the ends of a selected drawing, where PricePanel hit-tests.</summary>
		static void drawHandle(Graphics g, Pen pen, int x, int y)
		{
			g.DrawRectangle(pen, x - 3, y - 3, 6, 6);
		}

		/// <summary>Puts the line's current screen ends into X1,Y1 and X2,Y2, which the move command reads.</summary>
		public static void drawTrendLine(ref TrendLine t, Indicators.PanelInfo panel, PriceData priceData, SavedChart chart)
		{
			t.X1 = convertDateTimeToMouseX(t.fromDate, priceData, chart);
			t.Y1 = convertPriceToMouseY(t.fromPrice, priceData, panel.maxHeight, chart);
			t.X2 = convertDateTimeToMouseX(t.toDate, priceData, chart);
			t.Y2 = convertPriceToMouseY(t.toPrice, priceData, panel.maxHeight, chart);
			Pen pen = new Pen(Color.FromArgb(t.lineColor), t.selected ? 2 : 1);
			panel.g.DrawLine(pen, t.X1, t.Y1, t.X2, t.Y2);
			if (t.selected)
			{
				drawHandle(panel.g, pen, t.X1, t.Y1);
				drawHandle(panel.g, pen, t.X2, t.Y2);
			}
		}

		/// <summary>
		/// Puts the drawing's current screen corners into X1,Y1 (from) and X2,Y2 (to), which the move
		/// command reads. Horizontal: lines at 100, 61.8, 50, 38.2 and 0 per cent of the span from the
		/// from price (0 %) to the to price (100 %), labelled with level and price. Vertical: Fibonacci
		/// time zones, lines 0, 1, 2, 3, 5, 8, 13 ... bars after the from date up to the panel's edge.
		/// </summary>
		public static void drawFibonacci(ref Fibonacci f, Indicators.PanelInfo panel, SavedChart chart, PriceData priceData)
		{
			f.X1 = convertDateTimeToMouseX(f.fromDate, priceData, chart);
			f.Y1 = convertPriceToMouseY(f.fromPrice, priceData, panel.maxHeight, chart);
			f.X2 = convertDateTimeToMouseX(f.toDate, priceData, chart);
			f.Y2 = convertPriceToMouseY(f.toPrice, priceData, panel.maxHeight, chart);
			Color color = Color.FromArgb(f.lineColor);
			Pen pen = new Pen(color, f.selected ? 2 : 1);
			if (f.horizontal)
			{
				Font font = new Font("Arial", 10, GraphicsUnit.Pixel);
				Brush brush = new SolidBrush(color);
				for (int i = 0; i < s_fibonacciLevels.Length; i++)
				{
					double level = s_fibonacciLevels[i];
					int y = f.Y1 + (int)((f.Y2 - f.Y1) * level / 100);
					panel.g.DrawLine(pen, f.X1, y, f.X2, y);
					float price = (float)(f.fromPrice + (f.toPrice - f.fromPrice) * level / 100);
					panel.g.DrawString(level + "% " + price.ToString("0.00"), font, brush, f.X1, y - 12);
				}
			}
			else
			{
				panel.g.DrawLine(pen, f.X1, 0, f.X1, panel.maxHeight);
				for (int a = 1, b = 2; f.X1 + a * scale(chart) <= panel.maxWidth; b = a + b, a = b - a)
					panel.g.DrawLine(pen, f.X1 + a * scale(chart), 0, f.X1 + a * scale(chart), panel.maxHeight);
			}
			if (f.selected)
			{
				drawHandle(panel.g, pen, f.X1, f.Y1);
				drawHandle(panel.g, pen, f.X1, f.Y2);
				drawHandle(panel.g, pen, f.X2, f.Y1);
				drawHandle(panel.g, pen, f.X2, f.Y2);
			}
		}

		/// <summary>
		/// An ellipse Width x Height centred on the point; its top, where PricePanel hit-tests, is the
		/// handle. fill paints it in translucent yellow, else only its outline is drawn.
		/// </summary>
		public static void drawHighlight(Highlight h, bool fill, Indicators.PanelInfo panel, SavedChart chart, PriceData priceData)
		{
			int x = convertDateTimeToMouseX(h.pointDate, priceData, chart);
			int y = convertPriceToMouseY(h.pointPrice, priceData, panel.maxHeight, chart);
			Rectangle r = new Rectangle(x - h.Width / 2, y - h.Height / 2, h.Width, h.Height);
			if (fill)
				panel.g.FillEllipse(new SolidBrush(Color.FromArgb(80, Color.Yellow)), r);
			panel.g.DrawEllipse(Pens.Goldenrod, r);
		}

		/// <summary>A pin on the point: a stem up to a round head 12 px above it, where PricePanel hit-tests.</summary>
		public static void drawMarker(Marker m, Indicators.PanelInfo panel, SavedChart chart, PriceData priceData)
		{
			int x = convertDateTimeToMouseX(m.pointDate, priceData, chart);
			int y = convertPriceToMouseY(m.pointPrice, priceData, panel.maxHeight, chart);
			Color color = Color.FromArgb(m.markerColor);
			panel.g.DrawLine(new Pen(color), x, y, x, y - 8);
			panel.g.FillEllipse(new SolidBrush(color), x - 4, y - 16, 8, 8);
			panel.g.DrawEllipse(Pens.Black, x - 4, y - 16, 8, 8);
		}
	}
}
