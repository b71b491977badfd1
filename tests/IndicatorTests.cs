/*
 * Checks the indicator plug-ins in two ways. The first test has the program register them from the
 * test home and compares each plug-in's default parameters with the shipped ChartParameters.xml.
 * It then builds each one on eight fixed bars. The theory creates single plug-ins directly, with
 * parameters overwritten, and checks one output item against series worked out by hand. Outputs
 * shorter than eight values line up with the last bars.
 */
using System;
using TTIndicators;
using TTPlugins;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The indicator plug-ins: how the program loads them, and their values on eight bars worked out by hand.</summary>
	public class IndicatorTests
	{
		/// <summary>Closes 10 11 12 11 13 14 12 15 (open = close) with the highs, lows and volumes below, on consecutive days.</summary>
		static PriceData bars()
		{
			// With eight bars, any period longer than the data leaves an indicator item empty.
			float[] close = { 10, 11, 12, 11, 13, 14, 12, 15 };
			float[] high = { 10.5f, 12, 12.5f, 12, 13.5f, 15, 13, 15.5f };
			float[] low = { 9.5f, 10.5f, 11, 10, 12, 13, 11.5f, 13 };
			long[] volume = { 100, 200, 150, 300, 250, 400, 350, 500 };
			PriceData pd = new PriceData();
			// Prices are added between BeginCachedAdd and EndCachedAdd.
			pd.BeginCachedAdd();
			for (int i = 0; i < close.Length; i++)
				pd.AddCachedPrice(high[i], low[i], close[i], close[i], new DateTime(2024, 1, 1).AddDays(i).Ticks, volume[i]);
			pd.EndCachedAdd();
			return pd;
		}

		[Fact]
		public void ProgramRegistersEveryIndicatorTheMenusEnableWithTheShippedParameters()
		{
			// Twenty-five names, and the shipped file must hold exactly that many parameter sets.
			string[] names = { "Volume", "MA", "MMA", "ROR", "ATR", "Range", "RSI", "MACD", "MACD Histogram", "EMA", "HHLL",
				"Stochastic Oscillator", "Slow Stochastic Oscillator", "Momentum", "Rate Of Change", "Projection using Price Cycles",
				"Support/Resistance Category 1", "Support/Resistance Category 2", "Support/Resistance Category 3", "Envelope",
				"Detrended", "Ease of Movement", "Momentum Boxes", "Accumulation Distribution", "Volume Accumulation Distribution" };
			// Fills Indicators.s_indicators from the plug-ins found under the test home.
			Indicators.InitialiseIndicators(TestHome.Dir);
			ChartParameterSets shipped = new ChartParameterSets().load(TestHome.Dir + @"\config\ChartParameters.xml");

			Assert.Equal(names.Length, shipped.chartParameterSets.Length);
			// MFI and Parabolic SAR must not be registered.
			Assert.False(Indicators.s_indicators.ContainsKey("MFI") || Indicators.s_indicators.ContainsKey("Parabolic SAR"));
			for (int i = 0; i < names.Length; i++)
			{
				IIndicator plugin = (IIndicator)Indicators.s_indicators[names[i]];
				ChartParameterSet set = Array.Find(shipped.chartParameterSets, s => s.ChartName == names[i]);
				// Each plug-in's own default parameters must match the shipped set of the same
				// name.
				Assert.Equal(plugin.getParameters().parameters, set.parameters);
				Assert.Equal(plugin.getParameters().parameterValues, set.parameterValues);
				Assert.Equal(plugin.getParameters().PricePanel, set.PricePanel);
				// Built at the shipped settings, no item holds more values than there are bars, so
				// periods longer than the series give empty items.
				foreach (IndicatorItem item in plugin.buildIndicator(bars(), set))
					Assert.InRange(item.indicatorPrices.Length, 0, 8);
			}
		}

		[Theory]
		[InlineData(typeof(MovingAverage), 0, new string[] { "3" }, new float[] { 11.3333f, 12, 12.6667f, 13, 13.6667f })]
		[InlineData(typeof(MultipleMovingAverage), 1, new string[] { "2", "4", "3" }, new float[] { 11.75f, 12.5f, 12.5f, 13.5f })]
		[InlineData(typeof(ExponentialMovingAverage), 0, new string[] { "3" }, new float[] { 11.125f, 12.0625f, 13.0312f, 12.5156f, 13.7578f })]
		[InlineData(typeof(Envelope), 0, new string[] { "3", "10" }, new float[] { 12.4667f, 13.2f, 13.9333f, 14.3f, 15.0333f })]
		[InlineData(typeof(Envelope), 1, new string[] { "3", "10" }, new float[] { 10.2f, 10.8f, 11.4f, 11.7f, 12.3f })]
		[InlineData(typeof(HighestHighLowestLow), 0, new string[] { "3" }, new float[] { 12.5f, 12.5f, 13.5f, 15, 15, 15.5f })]
		[InlineData(typeof(HighestHighLowestLow), 1, new string[] { "3" }, new float[] { 9.5f, 10, 10, 10, 11.5f, 11.5f })]
		[InlineData(typeof(PriceCycleProjection), 0, new string[] { "2" }, new float[] { 13, 12, 12, 16, 13 })]
		[InlineData(typeof(SupportResistance1), 0, new string[] { "1" }, new float[] { 12.5f, 12.5f, 12.5f, 15, 15 })]
		[InlineData(typeof(SupportResistance1), 1, new string[] { "1" }, new float[] { 10, 10, 10, 11.5f })]
		[InlineData(typeof(Detrended), 0, new string[] { "2" }, new float[] { 1.5f, 2.5f, 0, 1.5f })]
		[InlineData(typeof(RelativeStrengthIndex), 0, new string[] { "3" }, new float[] { 66.6667f, 83.3333f, 87.8788f, 48.3333f, 74.3271f })]
		[InlineData(typeof(Macd), 0, new string[] { "2", "3", "2" }, new float[] { 0.0602f, 0.3326f, 0.4338f, -0.0273f, 0.405f })]
		[InlineData(typeof(Macd), 1, new string[] { "2", "3", "2" }, new float[] { 0.3698f, 0.1051f, 0.305f })]
		[InlineData(typeof(MacdHistogram), 0, new string[] { "2", "3", "2" }, new float[] { 0.064f, -0.1324f, 0.1f })]
		[InlineData(typeof(StochasticOscillator), 0, new string[] { "3", "2" }, new float[] { 83.3333f, 40, 85.7143f, 80, 14.2857f, 87.5f })]
		[InlineData(typeof(StochasticOscillator), 1, new string[] { "3", "2" }, new float[] { 62.8571f, 82.8571f, 47.1429f, 50.8929f })]
		[InlineData(typeof(SlowStochasticOscillator), 1, new string[] { "3", "2", "2" }, new float[] { 65, 49.0179f })]
		[InlineData(typeof(Momentum), 0, new string[] { "3" }, new float[] { 1, 2, 2, 1, 2 })]
		[InlineData(typeof(RateOfChange), 0, new string[] { "3" }, new float[] { 10, 18.1818f, 16.6667f, 9.0909f, 15.3846f })]
		[InlineData(typeof(MomentumBoxes), 0, new string[] { "3", "5" }, new float[] { 2, 3, 3, 1, 3 })]
		[InlineData(typeof(RateOfReturn), 0, new string[0], new float[] { 0, 10, 20, 10, 30, 40, 20, 50 })]
		[InlineData(typeof(AverageTrueRange), 0, new string[] { "3" }, new float[] { 1.6667f, 1.6667f, 1.8333f, 1.6667f, 2 })]
		[InlineData(typeof(RangeIndicator), 0, new string[0], new float[] { 1, 1.5f, 1.5f, 2, 1.5f, 2, 1.5f, 2.5f })]
		[InlineData(typeof(Volume), 0, new string[0], new float[] { 100, 200, 150, 300, 250, 400, 350, 500 })]
		[InlineData(typeof(EaseOfMovement), 0, new string[] { "2" }, new float[] { 0, 27.5f, 83.75f, -6.25f, 12.5f })]
		[InlineData(typeof(AccumulationDistribution), 0, new string[0], new float[] { 0, 1, 2, 1, 3, 4, 2, 5 })]
		[InlineData(typeof(VolumeAccumulationDistribution), 0, new string[0], new float[] { 0, -66.6667f, -16.6667f, -16.6667f, 66.6667f, 66.6667f, -50, 250 })]
		public void ValuesMatchTheHandWorkedSeriesAlignedToItsLastBars(Type pluginType, int item, string[] values, float[] expected)
		{
			// Each plug-in is created through its parameterless constructor.
			IIndicator plugin = (IIndicator)Activator.CreateInstance(pluginType);
			ChartParameterSet parameters = plugin.getParameters();
			// Overwrites only the leading values; an empty array keeps every default, as for
			// Volume and Range.
			values.CopyTo(parameters.parameterValues, 0);
			// The item index picks one output line, such as the upper (0) or lower (1) line of an
			// Envelope.
			float[] actual = plugin.buildIndicator(bars(), parameters)[item].indicatorPrices;
			// The count check shows the warm-up is dropped. For a 3-bar moving average the last
			// value is (14 + 12 + 15) / 3 = 13.6667.
			Assert.Equal(expected.Length, actual.Length);
			for (int i = 0; i < expected.Length; i++)
				Assert.Equal(expected[i], actual[i], 0.001);
		}
	}
}
