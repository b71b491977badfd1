/*
 * Volume-based plug-ins built with pricePanel false. Each buildIndicator walks the bars once,
 * reading volume together with high, low or close, and returns a single histogram or line. Ease of
 * Movement smooths its per-bar values with Plugin.sma. The two accumulation lines are running sums
 * with one value per bar.
 */
using System.Drawing;
using GALVEFEN;
using TTPlugins;

namespace TTIndicators
{
	/// <summary>Volume: the volume of each bar.</summary>
	public class Volume : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Volume" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Volume", false, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			float[] volume = new float[priceData.numPrices];
			// Copies each bar's volume into the float series that the chart item carries.
			for (int i = 0; i < volume.Length; i++)
				volume[i] = priceData.m_volume[i];
			return new IndicatorItem[] { Plugin.item("Volume", volume, ChartStyle.HISTOGRAM, "Volume", Plugin.colour(p, 0), 1) };
		}
	}

	/// <summary>Ease of Movement: moving average of (midpoint move) * (high - low) / (volume / 10000); 0 on a bar without volume.</summary>
	public class EaseOfMovement : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Ease of Movement" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Ease of Movement", false, "Period", 14, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			int period = Plugin.integer(p, 0);
			float[] h = priceData.m_high, l = priceData.m_low;
			float[] emv = new float[System.Math.Max(0, priceData.numPrices - 1)];
			// Bar i is compared with bar i - 1, so emv has one value fewer than the prices and
			// emv[i - 1] belongs to bar i.
			for (int i = 1; i <= emv.Length; i++)
			{
				float move = (h[i] + l[i]) / 2 - (h[i - 1] + l[i - 1]) / 2;
				// A high of 12 and low of 10 after 11 and 9 move the midpoint by 1. With volume
				// 20000 the value is 1 * 2 * 10000 / 20000 = 1.
				emv[i - 1] = priceData.m_volume[i] == 0 ? 0 : move * (h[i] - l[i]) * 10000 / priceData.m_volume[i];
			}
			return new IndicatorItem[] { Plugin.item("Ease of Movement", Plugin.sma(emv, period), ChartStyle.LINE, "EMV(" + period + ")", Plugin.colour(p, 1), period) };
		}
	}

	/// <summary>Accumulation Distribution (Williams): adds close - min(low, previous close) on an up close, close - max(high, previous close) on a down close.</summary>
	public class AccumulationDistribution : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Accumulation Distribution" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Accumulation Distribution", false, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			float[] c = priceData.m_close;
			float[] ad = new float[priceData.numPrices];
			// ad[0] stays 0 and an unchanged close adds nothing. A close of 11 after 10, with a
			// low of 10.5, adds 11 - min(10.5, 10) = 1.
			for (int i = 1; i < ad.Length; i++)
			{
				float step = 0;
				if (c[i] > c[i - 1])
					step = c[i] - System.Math.Min(priceData.m_low[i], c[i - 1]);
				if (c[i] < c[i - 1])
					step = c[i] - System.Math.Max(priceData.m_high[i], c[i - 1]);
				ad[i] = ad[i - 1] + step;
			}
			return new IndicatorItem[] { Plugin.item("Accumulation Distribution", ad, ChartStyle.LINE, "A/D", Plugin.colour(p, 0), 1) };
		}
	}

	/// <summary>Volume Accumulation Distribution (Chaikin): running sum of volume * ((close - low) - (high - close)) / (high - low).</summary>
	public class VolumeAccumulationDistribution : IIndicator
	{
		public override string[] getIndicatorNames() { return new string[] { "Volume Accumulation Distribution" }; }

		public override ChartParameterSet getParameters()
		{
			return Plugin.set("Volume Accumulation Distribution", false, "Colour", Color.Blue);
		}

		public override IndicatorItem[] buildIndicator(PriceData priceData, ChartParameterSet p)
		{
			float[] vad = new float[priceData.numPrices];
			float sum = 0;
			for (int i = 0; i < vad.Length; i++)
			{
				float h = priceData.m_high[i], l = priceData.m_low[i], c = priceData.m_close[i];
				// A bar whose high equals its low would divide by zero, so it adds nothing and the
				// sum carries over. A high of 12, low of 10, close of 11.5 and volume of 1000 add
				// 1000 * (1.5 - 0.5) / 2 = 500.
				if (h != l)
					sum += priceData.m_volume[i] * ((c - l) - (h - c)) / (h - l);
				vad[i] = sum;
			}
			return new IndicatorItem[] { Plugin.item("Volume Accumulation Distribution", vad, ChartStyle.LINE, "Volume A/D", Plugin.colour(p, 0), 1) };
		}
	}
}
