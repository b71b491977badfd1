/*
 * Price-panel plug-ins. Each getParameters builds its set with pricePanel true, and buildIndicator
 * turns closes, highs or lows into one to three line series laid over the prices. Moving averages
 * come from Plugin.sma and Plugin.ema; the envelope bands are scaled from the average, and the
 * channel lines come from Plugin.extreme. The three support/resistance classes share
 * Plugin.supportResistance and differ only in their default strength. Every returned series ends
 * at the last bar, and the indexes read in buildIndicator follow the order of the pairs in
 * getParameters.
 */
using System.Drawing;
using GALVEFEN;
using TTPlugins;

namespace TTIndicators
{
	/// <summary>Moving average of the closes (the program's calculateMovingAverage).</summary>
	public class MovingAverage : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "MA" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("MA", true, "Period", 20, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			return new IndicatorItem[] { Plugin.item("MA", Plugin.sma(Plugin.closes(priceData), period), ChartStyle.LINE, "MA(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}

	/// <summary>Multiple Moving Average: three moving averages of the closes, short, medium and long.</summary>
	public class MultipleMovingAverage : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "MMA" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("MMA", true, "Period 1", 10, "Period 2", 20, "Period 3", 50,
				"Colour 1", Color.Green, "Colour 2", Color.Blue, "Colour 3", Color.Red);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			// The closes are copied once and shared by all three averages.
			float[] c = Plugin.closes(priceData);
			IndicatorItem[] items = new IndicatorItem[3];
			for (int i = 0; i < 3; i++)
			{
				int period = Plugin.integer(p, i);
				// Periods sit at indices 0 to 2 and their colours at 3 to 5, so average i reads
				// its colour at i + 3.
				items[i] = Plugin.item("MMA " + (i + 1), Plugin.sma(c, period), ChartStyle.LINE, "MA(" + period + ")", Plugin.colour(p, i + 3), period);
			}
			return items;
		}
	}

	/// <summary>Exponential moving average of the closes (the program's calculateEMA).</summary>
	public class ExponentialMovingAverage : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "EMA" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("EMA", true, "Period", 20, "Colour", Color.DarkOrange);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			return new IndicatorItem[] { Plugin.item("EMA", Plugin.ema(Plugin.closes(priceData), period), ChartStyle.LINE, "EMA(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}

	/// <summary>Envelope (trading bands): the moving average plus and minus Percent %.</summary>
	public class Envelope : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Envelope" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Envelope", true, "Period", 20, "Percent", 5, "Upper Colour", Color.Red, "Lower Colour", Color.Green);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0), percent = Plugin.integer(p, 1);
			float[] ma = Plugin.sma(Plugin.closes(priceData), period);
			float[] upper = new float[ma.Length], lower = new float[ma.Length];
			for (int i = 0; i < ma.Length; i++)
			{
				// The bands sit a fixed share above and below the average. With an average of 50
				// and Percent 5, upper is 52.5 and lower is 47.5.
				upper[i] = ma[i] * (100 + percent) / 100;
				lower[i] = ma[i] * (100 - percent) / 100;
			}
			string legend = "(" + period + "," + percent + "%)";
			return new IndicatorItem[] {
				Plugin.item("Upper Envelope", upper, ChartStyle.LINE, "Upper" + legend, Plugin.colour(p, 2), period),
				Plugin.item("Lower Envelope", lower, ChartStyle.LINE, "Lower" + legend, Plugin.colour(p, 3), period) };
		}
	}

	/// <summary>Highest High/Lowest Low: the highest high and the lowest low of the last Period bars.</summary>
	public class HighestHighLowestLow : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "HHLL" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("HHLL", true, "Period", 20, "High Colour", Color.Green, "Low Colour", Color.Red);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			// Each value is the extreme of the period bars ending at that bar. Both series have
			// numPrices - period + 1 values, starting at bar period - 1.
			return new IndicatorItem[] {
				Plugin.item("Highest High", Plugin.extreme(priceData.m_high, priceData.numPrices, period, 1), ChartStyle.LINE, "HH(" + period + ")", Plugin.colour(p, 1), period),
				Plugin.item("Lowest Low", Plugin.extreme(priceData.m_low, priceData.numPrices, period, -1), ChartStyle.LINE, "LL(" + period + ")", Plugin.colour(p, 2), period) };
		}
	}

	/// <summary>Projection using Price Cycles: last close plus the step the closes made one cycle earlier.</summary>
	public class PriceCycleProjection : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Projection using Price Cycles" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Projection using Price Cycles", true, "Cycle Length", 20, "Colour", Color.Purple);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int cycle = Plugin.integer(p, 0);
			float[] c = priceData.m_close;
			// value at bar i = close[i-1] + close[i-cycle] - close[i-cycle-1], from bar cycle+1 on
			float[] projection = new float[System.Math.Max(0, priceData.numPrices - cycle - 1)];
			// projection[i] belongs to bar i + cycle + 1. With cycle 20 and closes of 10 at bar 0,
			// 12 at bar 1 and 15 at bar 20, bar 21 is projected at 15 + 12 - 10 = 17.
			for (int i = 0; i < projection.Length; i++)
				projection[i] = c[i + cycle] + c[i + 1] - c[i];
			return new IndicatorItem[] { Plugin.item("Projection using Price Cycles", projection, ChartStyle.LINE, "Cycle(" + cycle + ")", Plugin.colour(p, 1), cycle) };
		}
	}

	/// <summary>Support/Resistance Category 1: levels of pivots 2 bars strong.</summary>
	public class SupportResistance1 : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Support/Resistance Category 1" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Support/Resistance Category 1", true, "Strength", 2, "Resistance Colour", Color.Red, "Support Colour", Color.Green);
		}

		/// <summary>
		/// Strength is read from parameter 0, so the set's value decides the pivots. With strength
		/// 2, a high at bar 5 that is strictly above the two highs on each side becomes the
		/// resistance from bar 7, once its right side is complete, and it holds until the next
		/// pivot. With no pivot at all the series is empty.
		/// </summary>
		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p) { return Plugin.supportResistance(priceData, p); }
	}

	/// <summary>Support/Resistance Category 2: levels of pivots 5 bars strong.</summary>
	public class SupportResistance2 : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Support/Resistance Category 2" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Support/Resistance Category 2", true, "Strength", 5, "Resistance Colour", Color.Red, "Support Colour", Color.Green);
		}

		/// <summary>
		/// Same as category 1, but with the default strength a pivot is confirmed 5 bars after it.
		/// </summary>
		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p) { return Plugin.supportResistance(priceData, p); }
	}

	/// <summary>Support/Resistance Category 3: levels of pivots 10 bars strong.</summary>
	public class SupportResistance3 : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Support/Resistance Category 3" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Support/Resistance Category 3", true, "Strength", 10, "Resistance Colour", Color.Red, "Support Colour", Color.Green);
		}

		/// <summary>
		/// With the default strength of 10, the first level needs at least 21 bars, since a pivot
		/// needs 10 bars on each side.
		/// </summary>
		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p) { return Plugin.supportResistance(priceData, p); }
	}
}
