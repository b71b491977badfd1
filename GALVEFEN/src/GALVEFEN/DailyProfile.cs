using System;
using System.Collections;

namespace GALVEFEN
{
	/// <summary>
	/// Splits the bars of one day into named segments of the trading day (exchange hours
	/// 10:00 to 16:00) and sums up each segment.
	/// </summary>
	public class DailyProfile
	{
		/// <summary>One segment of the day; all figures are 0 when it holds no bar.</summary>
		public class DailySegment
		{
			public string segmentName;
			public DateTime startTime;
			public float segmentOpen;
			public float segmentClose;
			public float segmentHigh;
			public float segmentLow;
			/// <summary>segmentHigh - segmentLow.</summary>
			public float segmentRange;
			/// <summary>Bars of the segment whose low is below every earlier low of the day.</summary>
			public int segmentLows;
			/// <summary>Bars of the segment whose high is above every earlier high of the day.</summary>
			public int segmentHighs;
			internal int numBars;
		}

		// Each segment runs from its start time to the next one's; the last one to midnight.
		private static readonly string[] s_segmentNames = { "Pre-Open", "Open", "Morning", "Lunch", "Afternoon", "Close", "After Hours" };
		private static readonly TimeSpan[] s_segmentStarts = {
			TimeSpan.Zero, new TimeSpan(10, 0, 0), new TimeSpan(10, 30, 0), new TimeSpan(12, 0, 0),
			new TimeSpan(14, 0, 0), new TimeSpan(15, 30, 0), new TimeSpan(16, 0, 0) };

		public DateTime segmentDate;
		/// <summary>The DailySegments of the day, in time order, every segment present.</summary>
		public ArrayList profileSegments = new ArrayList();

		public DailyProfile(DateTime date)
		{
			segmentDate = date.Date;
		}

		/// <summary>Fills profileSegments from the bars of priceData that fall on segmentDate.</summary>
		public void analyseSegments(PriceData priceData)
		{
			profileSegments.Clear();
			for(int s = 0; s < s_segmentNames.Length; s++)
			{
				DailySegment segment = new DailySegment();
				segment.segmentName = s_segmentNames[s];
				segment.startTime = segmentDate + s_segmentStarts[s];
				profileSegments.Add(segment);
			}
			bool firstBar = true;
			float dayHigh = 0, dayLow = 0;
			for(int i = 0; i < priceData.numPrices; i++)
			{
				DateTime barTime = new DateTime(priceData.m_date[i]);
				if(barTime.Date != segmentDate)
					continue;
				int s = s_segmentStarts.Length - 1;
				while(barTime.TimeOfDay < s_segmentStarts[s])
					s--;
				DailySegment segment = (DailySegment)profileSegments[s];
				if(segment.numBars == 0)
				{
					segment.segmentOpen = priceData.m_open[i];
					segment.segmentHigh = priceData.m_high[i];
					segment.segmentLow = priceData.m_low[i];
				}
				segment.numBars++;
				segment.segmentClose = priceData.m_close[i];
				segment.segmentHigh = Math.Max(segment.segmentHigh, priceData.m_high[i]);
				segment.segmentLow = Math.Min(segment.segmentLow, priceData.m_low[i]);
				segment.segmentRange = segment.segmentHigh - segment.segmentLow;
				// The day's first bar sets the marks; later bars count when they pass them.
				if(firstBar)
				{
					dayHigh = priceData.m_high[i];
					dayLow = priceData.m_low[i];
					firstBar = false;
					continue;
				}
				if(priceData.m_high[i] > dayHigh)
				{
					dayHigh = priceData.m_high[i];
					segment.segmentHighs++;
				}
				if(priceData.m_low[i] < dayLow)
				{
					dayLow = priceData.m_low[i];
					segment.segmentLows++;
				}
			}
		}
	}
}
