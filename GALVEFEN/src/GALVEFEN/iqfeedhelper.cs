/*
 * Loads historical bars or ticks for a symbol from a COM market-data feed into a PriceData object
 * and saves them to disk. LoadEquityData checks the symbol, stores the target PriceData in a
 * static field, issues an asynchronous history request, then polls a shared AutoResetEvent while
 * pumping Windows messages. The matching completion handler copies the returned arrays into that
 * PriceData, saves it under the master home folder and sets the event, which ends the wait. The
 * target and the event are static and shared, so each load should finish before the next starts,
 * since a new call overwrites them.
 */
namespace GALVEFEN
{
    using System;
    using System.Windows.Forms;
    using System.Threading;
    using AxIQFEEDYLib;
    using DTNHISTORYLOOKUPLib;
    using DTNSYMBOLLOOKUPLib;


   //******************************************************************
    //IQFeedHelper
    public partial class IQFeedHelper
    {
        private static  string m_equity;
        /// <summary>
        /// The PriceData that the next completion handler fills; LoadEquityData must set it before
        /// it sends a request.
        /// </summary>
        private static  PriceData m_priceData;
        /// <summary>
        /// Created lazily on the first load and reused afterwards; each handler signals it and the
        /// wait loop polls it.
        /// </summary>
        private static AutoResetEvent m_resetEvent;
        private static  AxIQFeedY IQFeed;
        private static  HistoryLookupClass m_iqfeedHistoryDay;
        private static  HistoryLookupClass m_iqfeedHistoryMinute;
        private static  HistoryLookupClass m_iqfeedHistoryTick;
        private static  SymbolLookup m_iqfeedSymbolLookup;
        /// <summary>
        /// Refreshed on every 100 ms wait step so the form keeps repainting while a request is
        /// outstanding.
        /// </summary>
        private Form m_parentForm;
        private static IQFeedHelper s_iqFeedHelper;
        private MasterConfig m_masterConfig;

        /// <summary>
        /// Only the first call creates the instance, so any later parentForm argument is ignored.
        /// </summary>
        public static IQFeedHelper getIQFeedHelper(Form parentForm)
        {
            if (s_iqFeedHelper == null)
            {
                s_iqFeedHelper = new IQFeedHelper(parentForm);
            }
            return s_iqFeedHelper;
        }

        public bool LoadEquityData(string equity, DateTime updateFromDate, DateTime updateToDate, PriceData priceData, string Period)
        {
            //Make sure that the updateFromDate can't be greater than the current date.  It can be if you're updating existing contract terms.
            if (updateFromDate.Ticks > DateTime.Now.Ticks)
            {
                updateFromDate = DateTime.Now;
            }


            //Calculate the number of calendar days to request for this situation.
            DateTime dSpan = new DateTime(DateTime.Now.Ticks - updateFromDate.Ticks);
            // Dividing by the ticks in one day counts the whole days
            // elapsed since updateFromDate. For example, 36 hours elapsed gives 1 day, and after
            // the increment below it becomes 2.
            long numDays = dSpan.Ticks / TimeSpan.TicksPerDay;
            // The result is at least 2: no elapsed time gives 0, which the increment makes 1 and
            // the check below raises to 2.
            numDays++;
            if (numDays == 1)
            {
                numDays++;
            }

            //Make sure that we got a proper symbol from IQFeed.
            string returnString = "";
            m_iqfeedSymbolLookup.LookupSymbol(equity, ref returnString); 
            if ((returnString == null) || (returnString == ""))
            {
                // An empty lookup result sends no request, leaves priceData unchanged and still
                // reports success.
                return true;
            }

            // Counts the 100 ms steps of the wait below; all 200 mean that no reply came.
            int wait = 0;
            switch(Period)
            {
                case "Daily":
                case "Weekly":
                case "Monthly":
                {
                    m_equity = equity;
                    m_priceData = priceData;
                    if (m_resetEvent == null)
                    {
                        m_resetEvent = new AutoResetEvent(false);
                    }

                    // Weekly and Monthly also request daily bars here.
                    // A reply that came after an earlier wait gave up must not end this one.
                    m_resetEvent.Reset();
                    // numDays was counted in calendar days; the cast to int assumes the span fits.
                    m_iqfeedHistoryDay.RequestDayHistory(equity, (int)numDays);

                    // This polls for the completion event for up to 200 x 100 ms, which is about
                    // 20 seconds. DoEvents keeps the UI pumping so that COM callbacks can arrive.
                    // If nothing arrives, the method returns false.
                    for (wait = 0; wait < 200; wait++)
                    {
                        // A zero timeout makes this a poll; on success the AutoResetEvent clears
                        // itself, ready for the next load.
                        if (m_resetEvent.WaitOne(0, true) == true)
                        {
                            break;
                        }
                        m_parentForm.Refresh();
                        Thread.Sleep(100);

                        Application.DoEvents();
                    }
                    break;
                }
                // All three minute periods send the same request below, so they receive the same
                // data.
                case "30 Minutes":
                case "5 Minutes":
                case "1 Minute":
                {
                    m_equity = equity;
                    m_priceData = priceData;
                    if (m_resetEvent == null)
                    {
                        m_resetEvent = new AutoResetEvent(false);
                    }

                    m_resetEvent.Reset();
                    // The Reset above must come before this request so a reply signalled after it
                    // is not lost.
                    m_iqfeedHistoryMinute.RequestMinuteHistory(equity, (int)numDays, 1);
                    for (wait = 0; wait < 200; wait++)
                    {
                        if (m_resetEvent.WaitOne(0, true) == true)
                        {
                            break;
                        }
                        m_parentForm.Refresh();
                        Thread.Sleep(100);

                        Application.DoEvents();
                    }
                    break;
                }
                case "Tick":
                {
                    m_equity = equity;
                    m_priceData = priceData;
                    if (m_resetEvent == null)
                    {
                        m_resetEvent = new AutoResetEvent(false);
                    }

                    m_resetEvent.Reset();
                    m_iqfeedHistoryTick.RequestTickHistory(equity, (int)numDays);
                    for (wait = 0; wait < 200; wait++)
                    {
                        if (m_resetEvent.WaitOne(0, true) == true)
                        {
                            break;
                        }
                        m_parentForm.Refresh();
                        Thread.Sleep(100);

                        Application.DoEvents();
                    }
                    break;
                }
                
                // An unrecognised period sends no request; wait stays 0, so the method returns
                // true.
                default:
                {
                    break;
                }
             }

            // The loop breaks with wait below 200 only when the event was seen. For example, a
            // reply on the fifth poll leaves wait at 4 and gives true.
            return wait < 200;
        }

        private void iqfeedHistory_DayCompleted(int lDaysLoaded, object Time, object Open, object Close, object High, object Low, object Volume)
        {
            try
            {
                // Prices are buffered between BeginCachedAdd and EndCachedAdd and then saved
                // together.
                m_priceData.BeginCachedAdd();

                // Each array is cast to its expected element type; a wrong type or a count larger
                // than an array throws and jumps to the catch.
                for (int i = 0; i < lDaysLoaded; i++)
                {
                    // Arguments go in the order high, low, open, close, time ticks, volume, and
                    // each double is narrowed to float.
                    m_priceData.AddCachedPrice((float)((double[])High)[i], (float)((double[])Low)[i],
                        (float)((double[])Open)[i], (float)((double[])Close)[i], ((DateTime[])Time)[i].Ticks, (long)((int[])Volume)[i]);
                }

                m_priceData.EndCachedAdd();
                m_priceData.save(m_masterConfig.masterHome);
            }
            catch (Exception)
            {
            }
            // This runs even after an exception, which the empty catch swallows, so the waiting
            // loop ends and LoadEquityData still returns true.
            m_resetEvent.Set();
        }

        private void IQFeed_FundamentalMessage(object sender, _DIQFeedYEvents_FundamentalMessageEvent e)
        {

        }

        private void IQFeed_SummaryMessage(object sender, _DIQFeedYEvents_SummaryMessageEvent e)
        {

        }

        private void IQFeed_QuoteMessage(object sender, _DIQFeedYEvents_QuoteMessageEvent e)
        {

        }

        private void IQFeed_SystemMessage(object sender, _DIQFeedYEvents_SystemMessageEvent e)
        {
        }

        private void m_iqfeedHistory_MinuteCompleted(int lMinutesLoaded, object Time, object Open, object Close, object High, object Low, object Volume, object IntVolume)
        {
            try
            {
                m_priceData.BeginCachedAdd();

                for (int i = 0; i < lMinutesLoaded; i++)
                {
                    m_priceData.AddCachedPrice((float)((double[])High)[i], (float)((double[])Low)[i],
                        (float)((double[])Open)[i], (float)((double[])Close)[i], ((DateTime[])Time)[i].Ticks, (long)((int[])IntVolume)[i]);
                }

                m_priceData.EndCachedAdd();
                m_priceData.save(m_masterConfig.masterHome);
            }
            catch (Exception)
            {
            }
            // Signalling outside the try ensures the wait loop ends whether or not the copy and
            // save succeeded.
            m_resetEvent.Set();
        }

        private void m_iqfeedHistoryTick_TickCompleted(int lTicksLoaded, object Time, object Ask, object Bid, object Volume, object TradePrice, object TradeSize)
        {
            try
            {
                m_priceData.BeginCachedAdd();

                for (int i = 0; i < lTicksLoaded; i++)
                {
                    // Each tick becomes one record: ask fills the high and close slots, bid fills
                    // the low and open slots, and trade size is the volume.
                    DateTime tickTime = ((DateTime[])Time)[i];
                    m_priceData.AddCachedPrice((float)((double[])Ask)[i], (float)((double[])Bid)[i],
                        (float)((double[])Bid)[i], (float)((double[])Ask)[i], new DateTime(tickTime.Year, tickTime.Month, tickTime.Day, tickTime.Hour, tickTime.Minute, tickTime.Second).Ticks, (long)((int[])TradeSize)[i]);
                }

                m_priceData.EndCachedAdd();
                m_priceData.save(m_masterConfig.masterHome);
            }
            catch (Exception)
            {
            }
            // As in the other handlers, the event is set even when the copy or save throws.
            m_resetEvent.Set();
        }
     }
}
