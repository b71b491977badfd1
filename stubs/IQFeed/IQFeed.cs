// Stand-in for the IQFeed quote feed: the AxIQFEEDYLib.AxIQFeedY ActiveX wrapper, the history
// look-up coclass DTNHISTORYLOOKUPLib.HistoryLookupClass and DTNSYMBOLLOOKUPLib.SymbolLookup.
// History and symbol look-ups are answered from price files in the folder named by the
// environment variable IQFEED_DATA: one file <SYMBOL>.csv per symbol, one line per bar or tick,
// "yyyy-MM-dd HH:mm:ss,open,high,low,close,volume".
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace AxIQFEEDYLib
{
	public class _DIQFeedYEvents_FundamentalMessageEvent
	{
		public string strFundamentalData;
		public _DIQFeedYEvents_FundamentalMessageEvent(ref string strFundamentalData)
		{
			this.strFundamentalData = strFundamentalData;
		}
	}

	public class _DIQFeedYEvents_SummaryMessageEvent
	{
		public string strSummaryData;
		public _DIQFeedYEvents_SummaryMessageEvent(ref string strSummaryData)
		{
			this.strSummaryData = strSummaryData;
		}
	}

	public class _DIQFeedYEvents_QuoteMessageEvent
	{
		public string strQuoteData;
		public _DIQFeedYEvents_QuoteMessageEvent(ref string strQuoteData)
		{
			this.strQuoteData = strQuoteData;
		}
	}

	public class _DIQFeedYEvents_SystemMessageEvent
	{
		public string strSystemData;
		public _DIQFeedYEvents_SystemMessageEvent(ref string strSystemData)
		{
			this.strSystemData = strSystemData;
		}
	}

	public delegate void _DIQFeedYEvents_FundamentalMessageEventHandler(object sender, _DIQFeedYEvents_FundamentalMessageEvent e);
	public delegate void _DIQFeedYEvents_SummaryMessageEventHandler(object sender, _DIQFeedYEvents_SummaryMessageEvent e);
	public delegate void _DIQFeedYEvents_QuoteMessageEventHandler(object sender, _DIQFeedYEvents_QuoteMessageEvent e);
	public delegate void _DIQFeedYEvents_SystemMessageEventHandler(object sender, _DIQFeedYEvents_SystemMessageEvent e);

	/// <summary>
	/// The live feed control. No feed is connected, so its message events are never raised.
	/// </summary>
#pragma warning disable 67
	public class AxIQFeedY : Control
	{
		public event _DIQFeedYEvents_FundamentalMessageEventHandler FundamentalMessage;
		public event _DIQFeedYEvents_SummaryMessageEventHandler SummaryMessage;
		public event _DIQFeedYEvents_QuoteMessageEventHandler QuoteMessage;
		public event _DIQFeedYEvents_SystemMessageEventHandler SystemMessage;
	}
#pragma warning restore 67
}

namespace DTNHISTORYLOOKUPLib
{
	/// <summary>
	/// Answers history requests at once from the price file of the symbol, raising the
	/// matching Completed event before the request returns.
	/// </summary>
	public class HistoryLookupClass
	{
		public event _IHistoryLookupEvents_DayCompletedEventHandler DayCompleted;
		public event _IHistoryLookupEvents_MinuteCompletedEventHandler MinuteCompleted;
		public event _IHistoryLookupEvents_TickCompletedEventHandler TickCompleted;

		private class Bar
		{
			public DateTime time;
			public double open, high, low, close;
			public int volume;
		}

		/// <summary>Daily bars of the last <paramref name="days"/> calendar days.</summary>
		public void RequestDayHistory(string symbol, int days)
		{
			Bar[] bars = readBars(symbol, days, TimeSpan.TicksPerDay);
			if (DayCompleted != null)
				DayCompleted(bars.Length, times(bars), field(bars, 'o'), field(bars, 'c'), field(bars, 'h'), field(bars, 'l'), volumes(bars));
		}

		/// <summary>One-minute bars of the last <paramref name="days"/> calendar days; p3 is not used.</summary>
		public void RequestMinuteHistory(string symbol, int days, int p3)
		{
			Bar[] bars = readBars(symbol, days, TimeSpan.TicksPerMinute);
			if (MinuteCompleted != null)
				MinuteCompleted(bars.Length, times(bars), field(bars, 'o'), field(bars, 'c'), field(bars, 'h'), field(bars, 'l'), volumes(bars), volumes(bars));
		}

		/// <summary>
		/// Every line of the last <paramref name="days"/> calendar days as a tick: ask = high,
		/// bid = low, trade price = close, trade size = volume, Volume = running total.
		/// </summary>
		public void RequestTickHistory(string symbol, int days)
		{
			Bar[] bars = readBars(symbol, days, 0);
			int[] total = new int[bars.Length];
			for (int i = 0; i < bars.Length; i++)
				total[i] = (i > 0 ? total[i - 1] : 0) + bars[i].volume;
			if (TickCompleted != null)
				TickCompleted(bars.Length, times(bars), field(bars, 'h'), field(bars, 'l'), total, field(bars, 'c'), volumes(bars));
		}

		/// <summary>
		/// Reads the symbol's lines from the last <paramref name="days"/> calendar days in time
		/// order and merges those in the same period of <paramref name="periodTicks"/> ticks
		/// (0: no merging) into one bar stamped with the period's start.
		/// </summary>
		private static Bar[] readBars(string symbol, int days, long periodTicks)
		{
			ArrayList bars = new ArrayList();
			string file = PriceFolder.fileOf(symbol);
			if (file == null)
				return new Bar[0];
			DateTime from = DateTime.Today.AddDays(-days);
			ArrayList lines = new ArrayList();
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split(',');
				DateTime time;
				if (parts.Length < 6 || !DateTime.TryParseExact(parts[0].Trim(), new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" },
					CultureInfo.InvariantCulture, DateTimeStyles.None, out time) || time < from)
					continue;
				Bar bar = new Bar();
				bar.time = time;
				bar.open = double.Parse(parts[1], CultureInfo.InvariantCulture);
				bar.high = double.Parse(parts[2], CultureInfo.InvariantCulture);
				bar.low = double.Parse(parts[3], CultureInfo.InvariantCulture);
				bar.close = double.Parse(parts[4], CultureInfo.InvariantCulture);
				bar.volume = int.Parse(parts[5], CultureInfo.InvariantCulture);
				lines.Add(bar);
			}
			Bar[] sorted = (Bar[])lines.ToArray(typeof(Bar));
			Array.Sort(Array.ConvertAll(sorted, b => b.time), sorted);
			foreach (Bar bar in sorted)
			{
				Bar last = bars.Count > 0 ? (Bar)bars[bars.Count - 1] : null;
				if (periodTicks > 0)
					bar.time = new DateTime(bar.time.Ticks - bar.time.Ticks % periodTicks);
				if (periodTicks > 0 && last != null && last.time == bar.time)
				{
					last.high = Math.Max(last.high, bar.high);
					last.low = Math.Min(last.low, bar.low);
					last.close = bar.close;
					last.volume += bar.volume;
				}
				else
				{
					bars.Add(bar);
				}
			}
			return (Bar[])bars.ToArray(typeof(Bar));
		}

		private static DateTime[] times(Bar[] bars)
		{
			return Array.ConvertAll(bars, b => b.time);
		}

		private static int[] volumes(Bar[] bars)
		{
			return Array.ConvertAll(bars, b => b.volume);
		}

		private static double[] field(Bar[] bars, char which)
		{
			return Array.ConvertAll(bars, b => which == 'o' ? b.open : which == 'h' ? b.high : which == 'l' ? b.low : b.close);
		}
	}

	/// <summary>The price folder named by the environment variable IQFEED_DATA.</summary>
	internal static class PriceFolder
	{
		/// <summary>The path of SYMBOL.csv (name matched without regard to case), or null.</summary>
		public static string fileOf(string symbol)
		{
			string folder = Environment.GetEnvironmentVariable("IQFEED_DATA");
			if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(symbol) || !Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, "*.csv"))
			{
				if (string.Equals(Path.GetFileNameWithoutExtension(file), symbol.Trim(), StringComparison.OrdinalIgnoreCase))
					return file;
			}
			return null;
		}
	}
}

namespace DTNSYMBOLLOOKUPLib
{
	public class SymbolLookup
	{
		/// <summary>
		/// Sets <paramref name="result"/> to the symbol as its price file names it, or to "" when
		/// the price folder holds no file for it.
		/// </summary>
		public void LookupSymbol(string symbol, ref string result)
		{
			string file = DTNHISTORYLOOKUPLib.PriceFolder.fileOf(symbol);
			result = file == null ? "" : Path.GetFileNameWithoutExtension(file);
		}
	}
}
