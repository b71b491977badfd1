using System;
using System.Drawing;
using GALVEFEN;
using TTPlugins;

namespace TTIndicators
{
	/// <summary>
	/// What the plug-ins share: their parameter sets, reading the values back and the series maths.
	/// Every series returned is aligned to the end of the prices: n values cover the last n bars.
	/// </summary>
	internal static class Plugin
	{
		/// <summary>
		/// A set from pairs of parameter name and default: an int gives an INTEGER parameter, a
		/// Color a COLOR parameter held as the string of its ToArgb() value.
		/// </summary>
		public static ChartParameterSet set(string name, bool pricePanel, params object[] pairs)
		{
			ChartParameterSet s = new ChartParameterSet();
			s.ChartName = name;
			s.PricePanel = pricePanel;
			int n = pairs.Length / 2;
			s.parameters = new string[n];
			s.parameterTypes = new ParameterTypes_e[n];
			s.defaultParameterValues = new string[n];
			for (int i = 0; i < n; i++)
			{
				s.parameters[i] = (string)pairs[2 * i];
				bool colour = pairs[2 * i + 1] is Color;
				s.parameterTypes[i] = colour ? ParameterTypes_e.COLOR : ParameterTypes_e.INTEGER;
				s.defaultParameterValues[i] = colour ? ((Color)pairs[2 * i + 1]).ToArgb().ToString() : pairs[2 * i + 1].ToString();
			}
			s.parameterValues = (string[])s.defaultParameterValues.Clone();
			return s;
		}

		public static int integer(ChartParameterSet s, int index)
		{
			return int.Parse(s.parameterValues[index]);
		}

		public static Color colour(ChartParameterSet s, int index)
		{
			return Color.FromArgb(int.Parse(s.parameterValues[index]));
		}

		public static IndicatorItem item(string itemName, float[] values, ChartStyle style, string legend, Color colour, int period)
		{
			IndicatorItem item = new IndicatorItem();
			item.itemName = itemName;
			item.indicatorPrices = values;
			item.chartStyle = style;
			item.legendText = legend;
			item.legendColour = colour;
			item.indicatorPeriod = period;
			return item;
		}

		public static float[] closes(PriceData pd)
		{
			float[] c = new float[pd.numPrices];
			Array.Copy(pd.m_close, c, pd.numPrices);
			return c;
		}

		/// <summary>The program's moving average (the last value averages the last period values); empty when too short.</summary>
		public static float[] sma(float[] values, int period)
		{
			float[] ma = new float[0];
			Indicators.calculateMovingAverage(values, period, ref ma);
			return ma;
		}

		/// <summary>The program's EMA (seeded with the first value, Length - period values); empty when too short.</summary>
		public static float[] ema(float[] values, int period)
		{
			float[] ema = new float[0];
			Indicators.calculateEMA(values, period, ref ema);
			return ema;
		}

		/// <summary>a - b over the bars both cover.</summary>
		public static float[] minus(float[] a, float[] b)
		{
			int n = Math.Min(a.Length, b.Length);
			float[] d = new float[n];
			for (int i = 0; i < n; i++)
				d[i] = a[a.Length - n + i] - b[b.Length - n + i];
			return d;
		}

		/// <summary>MACD line = EMA(fast) - EMA(slow) of the closes; signal line = EMA(signal) of the MACD line.</summary>
		public static void macd(PriceData pd, ChartParameterSet p, out float[] line, out float[] signal)
		{
			float[] c = closes(pd);
			line = minus(ema(c, integer(p, 0)), ema(c, integer(p, 1)));
			signal = ema(line, integer(p, 2));
		}

		/// <summary>Highest (sign 1) or lowest (sign -1) of values over the last period bars, from bar period-1 on.</summary>
		public static float[] extreme(float[] values, int count, int period, int sign)
		{
			float[] e = new float[Math.Max(0, count - period + 1)];
			for (int i = 0; i < e.Length; i++)
			{
				e[i] = values[i];
				for (int j = i + 1; j < i + period; j++)
					if (sign * values[j] > sign * e[i])
						e[i] = values[j];
			}
			return e;
		}

		/// <summary>Fast %K = 100 * (close - lowest low) / (highest high - lowest low) over period bars (50 on a flat range).</summary>
		public static float[] stochastic(PriceData pd, int period)
		{
			float[] hh = extreme(pd.m_high, pd.numPrices, period, 1);
			float[] ll = extreme(pd.m_low, pd.numPrices, period, -1);
			float[] k = new float[hh.Length];
			for (int i = 0; i < k.Length; i++)
			{
				float close = pd.m_close[i + period - 1];
				k[i] = hh[i] == ll[i] ? 50 : 100 * (close - ll[i]) / (hh[i] - ll[i]);
			}
			return k;
		}

		/// <summary>close[i] - close[i - period] (percent 100 * (close[i] / close[i - period] - 1) when percent).</summary>
		public static float[] change(PriceData pd, int period, bool percent)
		{
			float[] m = new float[Math.Max(0, pd.numPrices - period)];
			for (int i = 0; i < m.Length; i++)
			{
				float now = pd.m_close[i + period], then = pd.m_close[i];
				m[i] = percent ? 100 * (now / then - 1) : now - then;
			}
			return m;
		}

		/// <summary>
		/// Support/resistance: a pivot high (low) is a high above (low below) those of the strength
		/// bars on each side; from the bar that confirms it, the level is the latest pivot's price.
		/// </summary>
		public static IndicatorItem[] supportResistance(PriceData pd, ChartParameterSet p)
		{
			int strength = integer(p, 0);
			return new IndicatorItem[] {
				item("Resistance", levels(pd.m_high, pd.numPrices, strength, 1), ChartStyle.LINE, "Resistance(" + strength + ")", colour(p, 1), strength),
				item("Support", levels(pd.m_low, pd.numPrices, strength, -1), ChartStyle.LINE, "Support(" + strength + ")", colour(p, 2), strength) };
		}

		static float[] levels(float[] values, int count, int strength, int sign)
		{
			float[] level = new float[count];
			int first = count;
			for (int i = 2 * strength; i < count; i++)
			{
				int pivot = i - strength;
				bool isPivot = true;
				for (int m = 1; m <= strength; m++)
					isPivot &= sign * values[pivot] > sign * values[pivot - m] && sign * values[pivot] > sign * values[pivot + m];
				if (isPivot && first == count)
					first = i;
				level[i] = isPivot ? values[pivot] : level[i - 1];
			}
			float[] result = new float[count - first];
			Array.Copy(level, first, result, 0, result.Length);
			return result;
		}
	}
}
