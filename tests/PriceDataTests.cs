using System;
using System.IO;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The rules that the loading of prices rests on.</summary>
	public class PriceDataTests
	{
		static readonly DateTime Day = new DateTime(2024, 1, 1);

		/// <summary>Bars of closes 1..n on consecutive days from Day, high = close + 1, low = close - 0.5.</summary>
		public static PriceData Series(string equity, params float[] closes)
		{
			PriceData pd = new PriceData();
			pd.equity = equity;
			pd.BeginCachedAdd();
			for (int i = 0; i < closes.Length; i++)
				pd.AddCachedPrice(closes[i] + 1, closes[i] - 0.5f, closes[i], closes[i], Day.AddDays(i).Ticks, 100 * (i + 1));
			pd.EndCachedAdd();
			return pd;
		}

		[Fact]
		public void CachedAddDropsZeroPricesAndHeldDatesAndKeepsDatesInOrder()
		{
			PriceData pd = new PriceData();
			pd.BeginCachedAdd();
			pd.AddCachedPrice(5, 4, 4.5f, 4.8f, Day.AddDays(2).Ticks, 10);
			pd.AddCachedPrice(3, 2, 2.5f, 2.8f, Day.Ticks, 20);
			pd.AddCachedPrice(9, 9, 9, 9, Day.Ticks, 30);          // date already held: dropped
			pd.AddCachedPrice(4, 3, 0, 3.8f, Day.AddDays(1).Ticks, 40); // zero open: dropped
			pd.AddCachedPrice(4, 3, 3.5f, 3.8f, Day.AddDays(1).Ticks, 50);
			pd.EndCachedAdd();

			Assert.Equal(3, pd.numPrices);
			Assert.Equal(new long[] { Day.Ticks, Day.AddDays(1).Ticks, Day.AddDays(2).Ticks }, pd.m_date);
			Assert.Equal(new long[] { 20, 50, 10 }, pd.m_volume);
			Assert.Equal(5f, pd.maxHigh);
			Assert.Equal(2f, pd.minLow);
		}

		[Fact]
		public void SaveAndLoadRoundTripThroughTheHomeDataFolder()
		{
			string home = TestHome.Dir;
			Series("PDSAVE", 1, 2, 3).save(home);
			Assert.True(File.Exists(Path.Combine(home, "data", "PDSAVE.xml")));

			PriceData loaded = new PriceData().load("PDSAVE", home);
			Assert.Equal(3, loaded.numPrices);
			Assert.Equal(new float[] { 1, 2, 3 }, loaded.m_close);
			Assert.Equal(3, loaded.m_closePlot.Length);

			PriceData missing = new PriceData().load("PDNONE", home);
			Assert.Equal(0, missing.numPrices);
			Assert.Equal("PDNONE", missing.equity);
		}

		[Fact]
		public void FilterKeepsWholeDaysBetweenTheDatesAndTheSector()
		{
			PriceData series = Series("F", 1, 2, 3, 4, 5);
			series.sector = "Banks";
			// The From value carries the time, seconds included, of the moment it was set.
			PriceData pd = series.filter(Day.AddDays(1).AddHours(15).AddSeconds(42).AddMilliseconds(7), Day.AddDays(3).AddHours(1));
			Assert.Equal(new float[] { 2, 3, 4 }, pd.m_close);
			Assert.Equal("Banks", pd.sector);
		}

		[Fact]
		public void PeriodChangeMergesBarsIntoWeeksAndMonths()
		{
			// 2024-01-01 .. 2024-02-09: 40 daily bars.
			float[] closes = new float[40];
			for (int i = 0; i < closes.Length; i++)
				closes[i] = i + 1;
			PriceData daily = Series("P", closes);
			daily.sector = "Miners";

			PriceData monthly = daily.periodChange("Monthly");
			Assert.Equal("Miners", monthly.sector);
			Assert.Equal(2, monthly.numPrices);
			Assert.Equal(new float[] { 1, 32 }, monthly.m_open);
			Assert.Equal(new float[] { 31, 40 }, monthly.m_close);
			Assert.Equal(new float[] { 32, 41 }, monthly.m_high);
			Assert.Equal(new float[] { 0.5f, 31.5f }, monthly.m_low);
			Assert.Equal("Monthly", monthly.m_period);

			// Week keys are DayOfYear / 7: days 1-6 of the year form week 0, then 7 days a week.
			PriceData weekly = daily.periodChange("Weekly");
			Assert.Equal(new float[] { 1, 7, 14, 21, 28, 35 }, weekly.m_open);
			Assert.Equal(new float[] { 6, 13, 20, 27, 34, 40 }, weekly.m_close);
			// A week's volume is the sum of its days' (day i has 100 * (i + 1)).
			Assert.Equal(100 * (1 + 2 + 3 + 4 + 5 + 6), weekly.m_volume[0]);
			Assert.Equal(100 * (35 + 36 + 37 + 38 + 39 + 40), weekly.m_volume[5]);
		}
	}
}
