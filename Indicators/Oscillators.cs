/*
 * Oscillator plug-ins. Each class names its indicator, builds a parameter set of default periods
 * and colours through Plugin.set with pricePanel false, and in buildIndicator reads those values
 * back by index to return one or more IndicatorItems. The maths is either done inline or taken
 * from Plugin's shared helpers (ema, sma, stochastic, change, minus). Every series is shorter than
 * the prices by its warm-up and ends at the last bar. The index each buildIndicator reads must
 * match the position of its name/default pair in getParameters.
 */
using System;
using System.Drawing;
using GALVEFEN;
using TTPlugins;

namespace TTIndicators
{
	/// <summary>Relative Strength Index (Wilder): 100 - 100 / (1 + average gain / average loss), averages smoothed by (prev * (n-1) + now) / n.</summary>
	public class RelativeStrengthIndex : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "RSI" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("RSI", false, "Period", 14, "Colour", Color.Blue);
		}

		/// <summary>
		/// The result has numPrices - n values, the first at bar n, because n price steps are
		/// needed before the first average is complete.
		/// </summary>
		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int n = Plugin.integer(p, 0);
			float[] c = priceData.m_close;
			float[] rsi = new float[Math.Max(0, priceData.numPrices - n)];
			float gain = 0, loss = 0;
			for (int i = 1; i < priceData.numPrices; i++)
			{
				float up = Math.Max(c[i] - c[i - 1], 0), down = Math.Max(c[i - 1] - c[i], 0);
				// the first n steps are averaged plainly, later ones smoothed
				gain = i <= n ? gain + up / n : (gain * (n - 1) + up) / n;
				loss = i <= n ? loss + down / n : (loss * (n - 1) + down) / n;
				// With n = 2, steps of +2 then -1 give gain 1 and loss 0.5 at i = 2, so rsi[0] =
				// 100 - 100 / 3 ≈ 66.7. A third step of +1 smooths gain to (1 + 1) / 2 = 1 and
				// loss to 0.25, giving 80. A zero loss gives 100 instead of dividing by zero.
				if (i >= n)
					rsi[i - n] = loss == 0 ? 100 : 100 - 100 / (1 + gain / loss);
			}
			return new IndicatorItem[] { Plugin.item("RSI", rsi, ChartStyle.LINE, "RSI(" + n + ")", Plugin.colour(p, 1), n) };
		}
	}

	/// <summary>MACD: EMA(fast) - EMA(slow) of the closes, with its EMA(signal) as the signal line.</summary>
	public class Macd : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "MACD" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("MACD", false, "Fast Period", 12, "Slow Period", 26, "Signal Period", 9, "MACD Colour", Color.Blue, "Signal Colour", Color.Red);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			float[] line, signal;
			// Plugin.macd subtracts the two EMAs over the bars both cover. With 12/26/9 on N
			// closes, and the EMA helper returning Length - period values, the line has N - 26
			// values and the signal N - 35.
			Plugin.macd(priceData, p, out line, out signal);
			// The line is tagged with the slow period and the signal with the signal period. The
			// colours sit at indices 3 and 4, after the three periods.
			return new IndicatorItem[] {
				Plugin.item("MACD", line, ChartStyle.LINE, "MACD(" + p.parameterValues[0] + "," + p.parameterValues[1] + ")", Plugin.colour(p, 3), Plugin.integer(p, 1)),
				Plugin.item("MACD Signal", signal, ChartStyle.LINE, "Signal(" + p.parameterValues[2] + ")", Plugin.colour(p, 4), Plugin.integer(p, 2)) };
		}
	}

	/// <summary>MACD Histogram: the MACD line minus its signal line.</summary>
	public class MacdHistogram : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "MACD Histogram" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("MACD Histogram", false, "Fast Period", 12, "Slow Period", 26, "Signal Period", 9, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			float[] line, signal;
			Plugin.macd(priceData, p, out line, out signal);
			// Joins the three period strings as they are stored, giving for example "MACD
			// Histogram(12,26,9)".
			string legend = "MACD Histogram(" + string.Join(",", p.parameterValues, 0, 3) + ")";
			// minus trims the longer MACD line to the signal's length, so each bar shows the line
			// minus the signal at that same bar.
			return new IndicatorItem[] { Plugin.item("MACD Histogram", Plugin.minus(line, signal), ChartStyle.HISTOGRAM, legend, Plugin.colour(p, 3), Plugin.integer(p, 1)) };
		}
	}

	/// <summary>Stochastic Oscillator: fast %K over the %K period and %D, its moving average.</summary>
	public class StochasticOscillator : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Stochastic Oscillator" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Stochastic Oscillator", false, "%K Period", 14, "%D Period", 3, "%K Colour", Color.Blue, "%D Colour", Color.Red);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int kPeriod = Plugin.integer(p, 0), dPeriod = Plugin.integer(p, 1);
			// Fast %K has numPrices - kPeriod + 1 values. %D, their moving average over dPeriod,
			// is shorter again. Both end at the last bar, and their colours are at indices 2 and
			// 3.
			float[] k = Plugin.stochastic(priceData, kPeriod);
			return new IndicatorItem[] {
				Plugin.item("%K", k, ChartStyle.LINE, "%K(" + kPeriod + ")", Plugin.colour(p, 2), kPeriod),
				Plugin.item("%D", Plugin.sma(k, dPeriod), ChartStyle.LINE, "%D(" + dPeriod + ")", Plugin.colour(p, 3), dPeriod) };
		}
	}

	/// <summary>Slow Stochastic Oscillator: slow %K = moving average of fast %K over Slowing, slow %D its moving average.</summary>
	public class SlowStochasticOscillator : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Slow Stochastic Oscillator" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Slow Stochastic Oscillator", false, "%K Period", 14, "Slowing", 3, "%D Period", 3, "%K Colour", Color.Blue, "%D Colour", Color.Red);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int kPeriod = Plugin.integer(p, 0), slowing = Plugin.integer(p, 1), dPeriod = Plugin.integer(p, 2);
			// Slow %K smooths fast %K with a moving average over Slowing bars, and slow %D smooths
			// slow %K once more, so each stage shortens the series. The colours are at indices 3
			// and 4 because three periods come first.
			float[] k = Plugin.sma(Plugin.stochastic(priceData, kPeriod), slowing);
			return new IndicatorItem[] {
				Plugin.item("Slow %K", k, ChartStyle.LINE, "Slow %K(" + kPeriod + "," + slowing + ")", Plugin.colour(p, 3), kPeriod),
				Plugin.item("Slow %D", Plugin.sma(k, dPeriod), ChartStyle.LINE, "Slow %D(" + dPeriod + ")", Plugin.colour(p, 4), dPeriod) };
		}
	}

	/// <summary>Momentum: close - close Period bars earlier.</summary>
	public class Momentum : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Momentum" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Momentum", false, "Period", 10, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			// Returns numPrices - period differences. With period 10, a close of 105 ten bars
			// after one of 100 gives 5.
			return new IndicatorItem[] { Plugin.item("Momentum", Plugin.change(priceData, period, false), ChartStyle.LINE, "Momentum(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}

	/// <summary>Rate Of Change: 100 * (close / close Period bars earlier - 1).</summary>
	public class RateOfChange : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Rate Of Change" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Rate Of Change", false, "Period", 10, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			// The same pair of closes gives 5 here as well, computed as 100 * (105 / 100 - 1).
			return new IndicatorItem[] { Plugin.item("Rate Of Change", Plugin.change(priceData, period, true), ChartStyle.LINE, "ROC(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}

	/// <summary>Momentum Boxes: the rate of change over Period counted in whole boxes of Box Percent % (towards zero).</summary>
	public class MomentumBoxes : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Momentum Boxes" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Momentum Boxes", false, "Period", 10, "Box Percent", 1, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0), box = Plugin.integer(p, 1);
			float[] boxes = Plugin.change(priceData, period, true);
			// The int cast truncates towards zero. With Box Percent 2, a change of 5% counts 2
			// boxes and a change of -3% counts -1.
			for (int i = 0; i < boxes.Length; i++)
				boxes[i] = (int)(boxes[i] / box);
			return new IndicatorItem[] { Plugin.item("Momentum Boxes", boxes, ChartStyle.HISTOGRAM, "Momentum Boxes(" + period + "," + box + "%)", Plugin.colour(p, 2), period) };
		}
	}

	/// <summary>Rate Of Return: 100 * (close / first close - 1), the percentage return since the first bar.</summary>
	public class RateOfReturn : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "ROR" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("ROR", false, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			// Every bar is measured against the first close, so there is one value per bar and no
			// warm-up, and the period passed is 0.
			float[] ror = new float[priceData.numPrices];
			for (int i = 0; i < ror.Length; i++)
				ror[i] = 100 * (priceData.m_close[i] / priceData.m_close[0] - 1);
			return new IndicatorItem[] { Plugin.item("ROR", ror, ChartStyle.LINE, "ROR", Plugin.colour(p, 0), 0) };
		}
	}

	/// <summary>Average True Range: the program's calculateAverageTrueRange (moving average of high - low).</summary>
	public class AverageTrueRange : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "ATR" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("ATR", false, "Period", 14, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			// atr starts as an empty array and is passed by ref, so the item carries whatever
			// array calculateAverageTrueRange leaves in it.
			float[] atr = new float[0];
			Indicators.calculateAverageTrueRange(priceData, period, ref atr);
			return new IndicatorItem[] { Plugin.item("ATR", atr, ChartStyle.LINE, "ATR(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}

	/// <summary>Range Indicator: high - low of each bar.</summary>
	public class RangeIndicator : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Range" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Range", false, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			float[] range = new float[priceData.numPrices];
			for (int i = 0; i < range.Length; i++)
				range[i] = priceData.m_high[i] - priceData.m_low[i];
			// One value per bar, so the period passed is 1.
			return new IndicatorItem[] { Plugin.item("Range", range, ChartStyle.HISTOGRAM, "Range", Plugin.colour(p, 0), 1) };
		}
	}

	/// <summary>Detrended Price Oscillator: close minus the moving average of period/2+1 bars earlier.</summary>
	public class Detrended : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Detrended" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Detrended", false, "Period", 20, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			// shift is half the period plus one, which is 11 for the default period of 20.
			int period = Plugin.integer(p, 0), shift = period / 2 + 1;
			float[] ma = Plugin.sma(Plugin.closes(priceData), period);
			float[] dpo = new float[System.Math.Max(0, ma.Length - shift)];
			for (int i = 0; i < dpo.Length; i++)
				dpo[i] = priceData.m_close[priceData.numPrices - dpo.Length + i] - ma[i];
			return new IndicatorItem[] { Plugin.item("Detrended", dpo, ChartStyle.LINE, "DPO(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}
}
