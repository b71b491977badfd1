namespace GALVEFEN
{
	using System.Windows.Forms;
	using AxIQFEEDYLib;
	using DTNHISTORYLOOKUPLib;
	using DTNSYMBOLLOOKUPLib;

	public partial class IQFeedHelper
	{
		/// <summary>
		/// Creates the feed control, the day, minute and tick history look-ups and the symbol
		/// look-up, and joins their events to the handlers of this class.
		/// </summary>
		private IQFeedHelper(Form parentForm)
		{
			m_parentForm = parentForm;
			m_masterConfig = new MasterConfig().load();

			IQFeed = new AxIQFeedY();
			IQFeed.FundamentalMessage += new _DIQFeedYEvents_FundamentalMessageEventHandler(IQFeed_FundamentalMessage);
			IQFeed.SummaryMessage += new _DIQFeedYEvents_SummaryMessageEventHandler(IQFeed_SummaryMessage);
			IQFeed.QuoteMessage += new _DIQFeedYEvents_QuoteMessageEventHandler(IQFeed_QuoteMessage);
			IQFeed.SystemMessage += new _DIQFeedYEvents_SystemMessageEventHandler(IQFeed_SystemMessage);

			m_iqfeedHistoryDay = new HistoryLookupClass();
			m_iqfeedHistoryDay.DayCompleted += new _IHistoryLookupEvents_DayCompletedEventHandler(iqfeedHistory_DayCompleted);
			m_iqfeedHistoryMinute = new HistoryLookupClass();
			m_iqfeedHistoryMinute.MinuteCompleted += new _IHistoryLookupEvents_MinuteCompletedEventHandler(m_iqfeedHistory_MinuteCompleted);
			m_iqfeedHistoryTick = new HistoryLookupClass();
			m_iqfeedHistoryTick.TickCompleted += new _IHistoryLookupEvents_TickCompletedEventHandler(m_iqfeedHistoryTick_TickCompleted);

			m_iqfeedSymbolLookup = new SymbolLookup();
		}
	}
}
