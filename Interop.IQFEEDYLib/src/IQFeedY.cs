namespace IQFEEDYLib
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Coclass interface of the feed component, as the type library declares it: the dispatch
	/// interface joined with the event interface.
	/// </summary>
	[ComImport, Guid("2436E9DC-9F12-45B3-BD0A-D2F2290EC46A"), CoClass(typeof(IQFeedYClass))]
	public interface IQFeedY : _DIQFeedY, _DIQFeedYEvents_Event
	{
	}

	/// <summary>
	/// Event interface of the feed component; its subscriptions are made through the add_ and
	/// remove_ methods of _DIQFeedYEvents_EventProvider.
	/// </summary>
	[ComEventInterface(typeof(_DIQFeedYEvents), typeof(_DIQFeedYEvents_EventProvider)), ComVisible(false)]
	public interface _DIQFeedYEvents_Event
	{
	}
}
