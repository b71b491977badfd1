/*
 * Stores one equity's price history as parallel arrays of high, low, open, close, volume and date
 * ticks, where index i in every array is one bar. Bars are added in three steps: BeginCachedAdd
 * copies the arrays into lists, AddCachedPrice inserts each bar in date order, and EndCachedAdd
 * writes the lists back into new arrays. periodChange, filter and clone build their results the
 * same way, so those results are date-sorted with no repeated dates. save and load move the data
 * to and from XML files chosen by equity name and granularity.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// Price Data class to hold historical market data
	/// </summary>
	public class PriceData
	{
		public enum Granularity
		{
			EndOfDay,
			Minute,
			Tick
		};

		//xmlserializable elements
		public float[] m_high;
		public float[] m_low;
		public float[] m_open;
		public float[] m_close;
		public long[] m_volume;
		public long[] m_date;

		//Stuff for cached adding
		ArrayList m_highCache;
		ArrayList m_lowCache;
		ArrayList m_openCache;
		ArrayList m_closeCache;
		ArrayList m_volumeCache;
		ArrayList m_dateCache;
		public PriceData.Granularity m_granularity;

		[XmlIgnore] public int[] m_highPlot;
		[XmlIgnore] public int[] m_lowPlot;
		[XmlIgnore] public int[] m_openPlot;
		[XmlIgnore] public int[] m_closePlot;
		[XmlIgnore] public int[] m_indexPlot;

		[XmlIgnore] public string m_period;
		[XmlIgnore] public int m_lastXOffset;
		[XmlIgnore] public int m_lastIndexScale;
		[XmlIgnore] public int m_firstVisibleIndex;
		[XmlIgnore] public int m_lastVisibleIndex;
		[XmlIgnore] public float m_lastRangeMax;
		[XmlIgnore] public float m_lastRangeMin;

		//these members will be serialised
		public float maxHigh;
		public float minLow;
		public float maxVolume;
		public string equity;
		public string sector;
		public string description;
		public bool dirty;
		public int numPrices;
		public int arraySize;

		public PriceData()
		{
			dirty = false;
			numPrices = 0;
			arraySize = 0;
			m_high = new float[arraySize];
			m_low = new float[arraySize];
			m_open = new float[arraySize];
			m_close = new float[arraySize];
			m_volume = new long[arraySize];
			m_date = new long[arraySize];

			m_lastXOffset = -1;
			m_lastIndexScale = -1;
			m_lastRangeMax = 0;
			m_lastRangeMin = 100000;

			m_period = "Daily";
			m_granularity = Granularity.EndOfDay;
			description = "";

			m_highPlot = new int[arraySize];
			m_lowPlot = new int[arraySize];
			m_openPlot = new int[arraySize];
			m_closePlot = new int[arraySize];
			m_indexPlot = new int[arraySize];

			maxHigh = 0;
			minLow = 9999999;
		}

		/// <summary>
		/// Replaces every array with a zero-filled one of length arraySize and drops the existing
		/// bars; periodChange sets arraySize to 1 first to get a one-bar holder.
		/// </summary>
		public void initArrays()
		{
			m_high = new float[arraySize];
			m_low = new float[arraySize];
			m_open = new float[arraySize];
			m_close = new float[arraySize];
			m_volume = new long[arraySize];
			m_date = new long[arraySize];
			m_highPlot = new int[arraySize];
			m_lowPlot = new int[arraySize];
			m_openPlot = new int[arraySize];
			m_closePlot = new int[arraySize];
			m_indexPlot = new int[arraySize];
		}

		/// <summary>
		/// Must run before AddCachedPrice, which uses the lists created here; the current bars are
		/// copied in so new bars merge with them.
		/// </summary>
		public void BeginCachedAdd()
		{
			m_highCache = new ArrayList(m_high);
			m_lowCache= new ArrayList(m_low);
			m_openCache= new ArrayList(m_open);
			m_closeCache= new ArrayList(m_close);
			m_dateCache= new ArrayList(m_date);
			m_volumeCache= new ArrayList(m_volume);
		}

		/// <summary>
		/// Inserts one bar at its date-sorted position and ignores a bar that has any zero price or
		/// a date already present.
		/// </summary>
		public void AddCachedPrice(float high, float low, float open, float close, long dateTicks, long volume)
		{
			if(high == 0 || low == 0 || open == 0 || close == 0)
				return;
			// Scans back from the newest bar while stored dates are at or after the new date, then
			// steps forward one, which gives the first position whose date is >= dateTicks. With
			// dates 10, 20, 30, a new 25 stops the scan at 1 and is inserted at 2. A new 20 lands
			// on 1, where the equal date makes the method return.
			int dateIndex = m_dateCache.Count - 1;
			while(dateIndex >= 0 && (long)m_dateCache[dateIndex] >= dateTicks)
			{
				dateIndex--;
			}
			dateIndex++;
			if(dateIndex < 0)
				dateIndex = 0;

			if(m_dateCache.Count > 0)
			{
				if(dateIndex > 0 && (long)m_dateCache[dateIndex-1] == dateTicks)
					return;
				if(m_dateCache.Count >= dateIndex + 1 && (long)m_dateCache[dateIndex] == dateTicks)
					return;
			}

//Insert a price
			m_highCache.Insert(dateIndex, high);
			m_lowCache.Insert(dateIndex, low);
			m_openCache.Insert(dateIndex, open);
			m_closeCache.Insert(dateIndex, close);
			m_dateCache.Insert(dateIndex, dateTicks);
			m_volumeCache.Insert(dateIndex, volume);
			
			if(high > maxHigh)
				maxHigh = high;
			if(low < minLow)
				minLow = low;
		}

		/// <summary>
		/// Sizes the arrays to the list count and fills them in sorted order, leaves the plot
		/// arrays zeroed, and sets dirty to mark the data as changed.
		/// </summary>
		public void EndCachedAdd()
		{
			dirty = true;
			arraySize = m_highCache.Count;
			numPrices = m_highCache.Count;
			m_high = new float[arraySize];
			m_low = new float[arraySize];
			m_open = new float[arraySize];
			m_close = new float[arraySize];
			m_date = new long[arraySize];
			m_volume = new long[arraySize];
			m_highPlot = new int[arraySize];
			m_lowPlot = new int[arraySize];
			m_openPlot = new int[arraySize];
			m_closePlot = new int[arraySize];
			m_indexPlot = new int[arraySize];
			m_highCache.CopyTo(m_high);
			m_lowCache.CopyTo(m_low);
			m_openCache.CopyTo(m_open);
			m_closeCache.CopyTo(m_close);
			m_dateCache.CopyTo(m_date);
			m_volumeCache.CopyTo(m_volume);
		}
		
		/// <summary>
		/// Sets numPrices to zero so loops bounded by it see no bars, and restores the starting
		/// extremes; arraySize and the array lengths are kept.
		/// </summary>
		public void reset()
		{
			m_high.Initialize();
			m_low.Initialize();
			m_open.Initialize();
			m_close.Initialize();
			m_date.Initialize();
			m_volume.Initialize();
			m_highPlot.Initialize();
			m_lowPlot.Initialize();
			m_openPlot.Initialize();
			m_closePlot.Initialize();
			m_indexPlot.Initialize();
			numPrices = 0;
			maxHigh = 0;
			minLow = 9999999;
		}
		
		/// <summary>
		/// Writes nothing when there are no bars. The folder under masterHome depends on
		/// granularity, the file is named after equity, and fields marked XmlIgnore are not stored.
		/// </summary>
		public void save(string masterHome)
		{
			if(numPrices > 0)
			{
				XmlSerializer ser = new XmlSerializer(typeof(PriceData));
				string filePath = "";
				if ( m_granularity == Granularity.EndOfDay )
					filePath = masterHome + @"\data\" + equity + ".xml";
				if ( m_granularity == Granularity.Minute )
					filePath = masterHome + @"\data\minute\" + equity + ".xml";
				if ( m_granularity == Granularity.Tick )
					filePath = masterHome + @"\data\tick\" + equity + ".xml";
		
				StreamWriter file = new StreamWriter(filePath);
				ser.Serialize(file, this);
				file.Close();
			}
		}

		/// <summary>
		/// The path comes from this instance's m_granularity, not from the file, so granularity
		/// must be set on the calling instance first. A missing file or any exception returns an
		/// empty PriceData that carries the requested equity and granularity.
		/// </summary>
		public PriceData load(string equity, string masterHome)
		{
			PriceData pd;
		try
		{
			string filePath = "";
			if ( m_granularity == Granularity.EndOfDay )
				filePath = masterHome + @"\data\" + equity + ".xml";
			if ( m_granularity == Granularity.Minute )
				filePath = masterHome + @"\data\minute\" + equity + ".xml";
			if ( m_granularity == Granularity.Tick )
				filePath = masterHome + @"\data\tick\" + equity + ".xml";
			
			if(File.Exists(filePath))
			{
				XmlSerializer ser = new XmlSerializer(typeof(PriceData));
				StreamReader str = new StreamReader(filePath);
				pd = (PriceData) ser.Deserialize(str);
				str.Close();
				// Plot arrays are not in the XML, so they are rebuilt at the stored arraySize.
				pd.m_highPlot = new int[pd.arraySize];
				pd.m_lowPlot = new int[pd.arraySize];
				pd.m_openPlot = new int[pd.arraySize];
				pd.m_closePlot = new int[pd.arraySize];
				pd.m_indexPlot = new int[pd.arraySize];
			}
			else
			{
				pd = new PriceData();
				pd.equity = equity;
				pd.m_granularity = m_granularity;
			}
		}
		catch
		{
			pd = new PriceData();
			pd.equity = equity;
			pd.m_granularity = m_granularity;
		}
			return pd;
		}
		
		/// <summary>
		/// Groups bars into buckets keyed by an integer period index. Each bucket takes its open
		/// and date from its first bar, the highest high, the lowest low, the last close and the
		/// summed volume. A new bucket starts only when the index differs from the previous bar's
		/// index.
		/// </summary>
		public PriceData periodChange(string period)
		{
			SortedList tmpAggregates = new SortedList();
			int lastPeriod = -1;
			float lastClose = -1;
			for (int i = 0; i < this.numPrices; i++)
			{
				//Convert the m_date from ticks into a dateTime
				DateTime dt = new DateTime(m_date[i]);
				int index = 0;
				// Keys rise with time. Monthly for March 2020 gives 2020*12+3 = 24243. Weekly
				// counts 7-day blocks from January 1, so day 10 of 2020 gives 2020*53+1 = 107061.
				// Tick gives each bar its own bucket. An unknown period leaves the index at 0,
				// which puts every bar in one bucket.
				switch (period)
				{
					case ("Monthly"):
						index = dt.Year * 12 + dt.Month;
						break;
					case ("Weekly"):
						index = dt.Year * 53 + dt.DayOfYear / 7;
						break;
					case ("Daily"):
						index = dt.Year*366 + dt.DayOfYear;
						break;
					case ("30 Minutes"):
						// Minute keys fit in an int: year 2020 times 366*24*60 is about 1.06e9,
						// and the minutes of the year add at most 527040, well under int.MaxValue.
						index = dt.Year*366*24*60 + dt.DayOfYear*24*60 + dt.Hour*60 + (dt.Minute - dt.Minute%30);
						break;
					case ("5 Minutes"):
						index = dt.Year*366*24*60 + dt.DayOfYear*24*60 + dt.Hour*60 + (dt.Minute - dt.Minute%5);
						break;
					case ("1 Minute"):
						index = dt.Year*366*24*60 + dt.DayOfYear*24*60 + dt.Hour*60 + (dt.Minute);
						break;
					case ("Tick"):
						index = i;
						break;
				}
				// If a key was used earlier but not by the previous bar, its old bucket is
				// replaced here.
				if(index != lastPeriod)
				{
					if(i!=0)
						((PriceData)tmpAggregates[lastPeriod]).m_close[0] = lastClose;
					tmpAggregates[index] = new PriceData();
					((PriceData)tmpAggregates[index]).arraySize = 1;
					((PriceData)tmpAggregates[index]).initArrays();
					((PriceData)tmpAggregates[index]).m_open[0] = m_open[i];
					((PriceData)tmpAggregates[index]).m_high[0] = m_high[i];
					((PriceData)tmpAggregates[index]).m_low[0] = m_low[i];
					((PriceData)tmpAggregates[index]).m_date[0] = dt.Ticks;
				}
				if(m_high[i] > ((PriceData)tmpAggregates[index]).m_high[0])
					((PriceData)tmpAggregates[index]).m_high[0] = m_high[i];
				if(m_low[i] < ((PriceData)tmpAggregates[index]).m_low[0])
					((PriceData)tmpAggregates[index]).m_low[0] = m_low[i];
				((PriceData)tmpAggregates[index]).m_close[0] = m_close[i];
				((PriceData)tmpAggregates[index]).m_volume[0] += m_volume[i];
				lastPeriod = index;
				lastClose = m_close[i];
			}
			// SortedList returns buckets in key order, and the cached add drops any bucket with a
			// zero price. m_granularity is not copied, so the result keeps the EndOfDay default.
			PriceData retPd = new PriceData();
			retPd.equity = this.equity;
			retPd.sector = this.sector;
			retPd.BeginCachedAdd();
			for(int i=0;i<tmpAggregates.Count;i++)
			{
				retPd.AddCachedPrice(((PriceData)tmpAggregates[tmpAggregates.GetKey(i)]).m_high[0],
					((PriceData)tmpAggregates[tmpAggregates.GetKey(i)]).m_low[0],
					((PriceData)tmpAggregates[tmpAggregates.GetKey(i)]).m_open[0],
					((PriceData)tmpAggregates[tmpAggregates.GetKey(i)]).m_close[0],
					((PriceData)tmpAggregates[tmpAggregates.GetKey(i)]).m_date[0],
					((PriceData)tmpAggregates[tmpAggregates.GetKey(i)]).m_volume[0]);
			}
			retPd.EndCachedAdd();
			retPd.m_period = period;
			return retPd;
		}
		
		/// <summary>
		/// Returns the bars dated from the start of fromDate through 23:59 of toDate, both ends
		/// included, and copies equity and sector.
		/// </summary>
		public PriceData filter(DateTime fromDate, DateTime toDate)
		{
			//Round off to start and end of day
			fromDate = fromDate.Date;
			// Only hours and minutes change, so 14:30:15 becomes 23:59:15 and the seconds are
			// kept.
			toDate = toDate.AddHours(23-toDate.Hour);
			toDate = toDate.AddMinutes(59-toDate.Minute);
			
			PriceData retPd = new PriceData();
			retPd.equity = this.equity;
			retPd.sector = this.sector;
			retPd.BeginCachedAdd();
			for(int i = 0; i < this.numPrices; i++)
			{
				DateTime dt = new DateTime(m_date[i]);
				if(dt.CompareTo(fromDate) >= 0 && dt.CompareTo(toDate) <= 0)
				{
					retPd.AddCachedPrice(m_high[i],m_low[i],m_open[i],m_close[i],m_date[i],m_volume[i]);
				}
			}
			retPd.EndCachedAdd();
			return retPd;
		}
		/// <summary>
		/// The copy is rebuilt through the cached add, so zero-price bars and repeated dates are
		/// not carried over; only equity is copied, not sector or granularity.
		/// </summary>
		public PriceData clone()
		{
			PriceData retPd = new PriceData();
			retPd.equity = this.equity;
			retPd.BeginCachedAdd();
			for (int i = 0; i < this.numPrices; i++)
			{
				retPd.AddCachedPrice(m_high[i], m_low[i], m_open[i], m_close[i], m_date[i], m_volume[i]);
			}
			retPd.EndCachedAdd();
			return retPd;
		}

	}
}
