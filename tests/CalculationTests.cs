/*
 * Checks three calculations against small hand-worked inputs. The Indicators series functions fill
 * a ref array from the prices. MasterConfig gives a span back from an end date for each period
 * name. MetaHelper's MetaStock reader is fed an EMASTER index and an F1.dat data file written
 * under TestHome.Dir.
 */
using System;
using System.IO;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The calculations of Indicators, the display span of MasterConfig and the MetaStock reader.</summary>
	public class CalculationTests
	{
		[Fact]
		public void MovingAverageAndEmaAndShortMovementsAndAverageTrueRange()
		{
			PriceData pd = PriceDataTests.Series("C", 1, 2, 3, 4, 5);
			float[] ma = null;
			Indicators.calculateMovingAverage(pd, 3, ref ma);
			Assert.Equal(new float[] { 3, 4 }, ma);

			float[] ema = null;
			Indicators.calculateEMA(new float[] { 10, 20, 20 }, 1, ref ema);
			Assert.Equal(new float[] { 20, 20 }, ema);
			Indicators.calculateEMA(new float[] { 10, 14, 14 }, 3, ref ema);
			Assert.Equal(new float[] { 20, 20 }, ema); // too few prices: left as passed in
			// Each step moves halfway from the running value to the next price, so the last value
			// is 13 + 0.5 × (18 − 13).
			Indicators.calculateEMA(new float[] { 10, 14, 14, 18 }, 3, ref ema);
			Assert.Equal(new float[] { 15.5f }, ema);  // 10 -> 12 -> 13 -> 15.5 with smoothing 0.5

			float[] rises = null, falls = null;
			// The price changes are +2, −1 and +2. Each window of two changes holds one rise of 2
			// and one fall of 1, so both windows give rise 2 and fall 1, with falls counted as
			// positive.
			Indicators.calculateShortMovements(new float[] { 10, 12, 11, 13 }, 2, ref rises, ref falls);
			Assert.Equal(new float[] { 2, 2 }, rises);
			Assert.Equal(new float[] { 1, 1 }, falls);

			float[] atr = null;
			Indicators.calculateAverageTrueRange(pd, 2, ref atr);
			Assert.Equal(new float[] { 1.5f, 1.5f, 1.5f }, atr);
		}

		[Fact]
		public void FromDateFollowsThePeriod()
		{
			MasterConfig mc = new MasterConfig();
			DateTime to = new DateTime(2024, 6, 30);
			Assert.Equal(to.AddMonths(-250), mc.getFromDate(to, "Monthly"));
			Assert.Equal(to.AddDays(-500), mc.getFromDate(to, "Weekly"));
			Assert.Equal(to.AddDays(-1000), mc.getFromDate(to, "Daily"));
			Assert.Equal(to.AddMinutes(-25000), mc.getFromDate(to, "Tick"));
			// Yearly gets no span of its own here: it gets the same 1000 days as Daily.
			Assert.Equal(to.AddDays(-1000), mc.getFromDate(to, "Yearly"));
		}

		/// <summary>Microsoft Binary Format single, as MetaStock stores prices.</summary>
		static byte[] Mbf(float value)
		{
			byte[] ieee = BitConverter.GetBytes(value);
			if (value == 0)
				return new byte[4];
			// On a little-endian machine, byte 3 holds the sign and the top seven exponent bits,
			// and the top bit of byte 2 holds the last exponent bit, so this rebuilds the 8-bit
			// exponent. The sign lands in bit 8, and the byte cast below drops it.
			int exp = (ieee[3] << 1) | (ieee[2] >> 7);
			// MBF keeps the exponent, biased 2 higher than IEEE, in byte 3, and the sign at the
			// top of byte 2. For example, 1.0f, with IEEE bytes 00 00 80 3F, becomes 00 00 00 81.
			return new byte[] { ieee[0], ieee[1], (byte)((ieee[3] & 0x80) | (ieee[2] & 0x7f)), (byte)(exp + 2) };
		}

		[Fact]
		public void MetaStockLoadsTheSymbolsSevenFieldFile()
		{
			string db = Path.Combine(TestHome.Dir, "metastock");
			Directory.CreateDirectory(Path.Combine(db, "B"));
			// EMASTER: a 192-byte header, then one 192-byte record for BHP in F1.dat with 7 fields.
			byte[] emaster = new byte[384];
			byte[] rec = new byte[192];
			rec[2] = 1;
			rec[6] = 7;
			System.Text.Encoding.ASCII.GetBytes("BHP").CopyTo(rec, 11);
			// EMASTER holds the first and last dates as plain IEEE floats, unlike the MBF data
			// file. 1240102 reads as 124 (year − 1900), month 01, day 02, which the assert on
			// m_date[0] matches.
			BitConverter.GetBytes(1240102f).CopyTo(rec, 64);
			BitConverter.GetBytes(1240104f).CopyTo(rec, 72);
			rec.CopyTo(emaster, 192);
			File.WriteAllBytes(Path.Combine(db, "B", "EMASTER"), emaster);

			MemoryStream dat = new MemoryStream();
			// The data file opens with one record-sized header of seven fields at four bytes each,
			// so the first bar starts at byte 28.
			dat.Write(new byte[28], 0, 28);
			float[][] bars = {
				new float[] { 1240102, 10, 12, 9, 11, 1000, 0 },
				new float[] { 1240103, 11, 13, 10, 12, 2000, 0 },
				new float[] { 1240104, 12, 14, 11, 13, 0, 0 } };  // zero volume at the end of the file: not added
			foreach (float[] bar in bars)
				foreach (float f in bar)
					dat.Write(Mbf(f), 0, 4);
			File.WriteAllBytes(Path.Combine(db, "B", "F1.dat"), dat.ToArray());

			PriceData pd = new PriceData();
			Assert.True(MetaHelper.LoadEquityData("bhp", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), db, pd));
			// All three dates lie inside the range passed in, so only the zero-volume bar accounts
			// for the count of two.
			Assert.Equal(2, pd.numPrices);
			Assert.Equal(new DateTime(2024, 1, 2).Ticks, pd.m_date[0]);
			Assert.Equal(new float[] { 10, 11 }, pd.m_open);
			Assert.Equal(new float[] { 12, 13 }, pd.m_high);
			Assert.Equal(new float[] { 9, 10 }, pd.m_low);
			Assert.Equal(new float[] { 11, 12 }, pd.m_close);
			Assert.Equal(new long[] { 1000, 2000 }, pd.m_volume);
		}
	}
}
