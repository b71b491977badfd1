/*
 * Lets .NET code drive a COM component and receive its events. IQFeedYClass sends each call, by
 * dispatch ID, to the component behind the _DIQFeedY dispatch interface. Events run the other way:
 * _DIQFeedYEvents_EventProvider looks up the connection point for _DIQFeedYEvents on first
 * subscription, then creates and advises one _DIQFeedYEvents_SinkHelper per added handler, keeping
 * its cookie in the helper. When the component fires an event, every advised helper is called, and
 * only the helper holding a delegate for that event passes the string on. Removing a handler
 * unadvises its helper and, once the last helper goes, releases the connection point so the next
 * subscription starts over.
 */
namespace IQFEEDYLib
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Because of ComImport and the Guid, creating this class with new creates the COM object with
	/// that class ID rather than a managed object. ComSourceInterfaces names _DIQFeedYEvents as the
	/// interface whose events the object raises.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("1B9733BD-52EB-475C-B9ED-5DE650FFE8A6"), ComSourceInterfaces(typeof(_DIQFeedYEvents)), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	public class IQFeedYClass : _DIQFeedY, IQFeedY, _DIQFeedYEvents_Event
	{
		/// <summary>
		/// The runtime supplies the body of each extern member here and routes the call to the COM
		/// object by its dispatch ID. Each string goes over as a BSTR by reference, so the
		/// component can write a new value back into the caller's variable. The bool result is the
		/// value the component returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern bool RegisterClientApp([MarshalAs(UnmanagedType.BStr)] ref string strName, [MarshalAs(UnmanagedType.BStr)] ref string strVersion, [MarshalAs(UnmanagedType.BStr)] ref string strKey);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern bool RemoveClientApp();
		/// <summary>
		/// Both credentials are passed by reference as BSTRs, the same way as the strings of
		/// RegisterClientApp.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern bool SetAutoLogin([MarshalAs(UnmanagedType.BStr)] ref string strLogin, [MarshalAs(UnmanagedType.BStr)] ref string strPassword);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern bool ClearAutoLogin();
		/// <summary>
		/// The dispatch IDs 4 through 16 on this class are the same as those on _DIQFeedY, member
		/// for member.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern bool WatchSymbol([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern bool WatchRegionals([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		/// <summary>
		/// Pairs with WatchSymbol (dispatch ID 8), taking a symbol string in the same ref BSTR
		/// form.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern bool RemoveSymbol([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		public virtual extern bool RemoveRegionals([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		/// <summary>
		/// Takes no arguments; the only output is the bool the component returns, as for the other
		/// parameterless members below.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern bool TurnOnNews();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(13)]
		public virtual extern bool TurnOffNews();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(14)]
		public virtual extern bool RequestEcho();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern bool RequestDisconnect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(16)]
		public virtual extern bool RequestReconnect();
	}
	
	/// <summary>
	/// Is the object handed to the connection point's Advise, so the component calls these methods
	/// when it raises events. The provider fills exactly one delegate field per instance, so each
	/// helper carries one handler for one event.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _DIQFeedYEvents_SinkHelper : _DIQFeedYEvents
	{
		/// <summary>
		/// The fields are public so the provider can assign a delegate and read the cookie
		/// directly.
		/// </summary>
		public _DIQFeedYEvents_FundamentalMessageEventHandler m_FundamentalMessageDelegate;
		
		public _DIQFeedYEvents_RegionalMessageEventHandler m_RegionalMessageDelegate;
		
		public _DIQFeedYEvents_SummaryMessageEventHandler m_SummaryMessageDelegate;
		
		public _DIQFeedYEvents_QuoteMessageEventHandler m_QuoteMessageDelegate;
		
		public _DIQFeedYEvents_TimeStampMessageEventHandler m_TimeStampMessageDelegate;
		
		public _DIQFeedYEvents_SystemMessageEventHandler m_SystemMessageDelegate;
		
		public _DIQFeedYEvents_NewsMessageEventHandler m_NewsMessageDelegate;
		
		public _DIQFeedYEvents_IQConnectStatusEventHandler m_IQConnectStatusDelegate;
		
		/// <summary>
		/// The cookie that Advise returns for this helper; remove_ methods pass it to Unadvise to
		/// end this helper's registration.
		/// </summary>
		public int m_dwCookie;
		
		/// <summary>
		/// Every helper is advised on the whole event interface, so a helper created for another
		/// event also gets this call. The null check drops it in that case.
		/// </summary>
		public void FundamentalMessage(ref string strFundamentalData)
		{
			if (this.m_FundamentalMessageDelegate != null)
			{
				// The string is passed on by reference, so a value the handler assigns goes back
				// to the caller of this method.
				this.m_FundamentalMessageDelegate(ref strFundamentalData);
			}
		}
		
		/// <summary>
		/// Same forwarding as FundamentalMessage, for regional data.
		/// </summary>
		public void RegionalMessage(ref string strRegionalData)
		{
			if (this.m_RegionalMessageDelegate != null)
			{
				this.m_RegionalMessageDelegate(ref strRegionalData);
			}
		}
		
		public void SummaryMessage(ref string strSummaryData)
		{
			if (this.m_SummaryMessageDelegate != null)
			{
				this.m_SummaryMessageDelegate(ref strSummaryData);
			}
		}
		
		/// <summary>
		/// Same pattern; a helper created through add_QuoteMessage is the only kind that forwards
		/// here.
		/// </summary>
		public void QuoteMessage(ref string strQuoteData)
		{
			if (this.m_QuoteMessageDelegate != null)
			{
				this.m_QuoteMessageDelegate(ref strQuoteData);
			}
		}
		
		public void TimeStampMessage(ref string strTimeStampData)
		{
			if (this.m_TimeStampMessageDelegate != null)
			{
				this.m_TimeStampMessageDelegate(ref strTimeStampData);
			}
		}
		
		public void SystemMessage(ref string strSystemData)
		{
			if (this.m_SystemMessageDelegate != null)
			{
				this.m_SystemMessageDelegate(ref strSystemData);
			}
		}
		
		/// <summary>
		/// Same pattern for news data.
		/// </summary>
		public void NewsMessage(ref string strNewsData)
		{
			if (this.m_NewsMessageDelegate != null)
			{
				this.m_NewsMessageDelegate(ref strNewsData);
			}
		}
		
		/// <summary>
		/// Same pattern for the connect status string.
		/// </summary>
		public void IQConnectStatus(ref string strStatus)
		{
			if (this.m_IQConnectStatusDelegate != null)
			{
				this.m_IQConnectStatusDelegate(ref strStatus);
			}
		}
		/// <summary>
		/// Internal, so helpers are made only by code in this assembly such as the provider. All
		/// delegates start null and the cookie at zero until the provider advises the helper and
		/// sets one delegate.
		/// </summary>
		internal _DIQFeedYEvents_SinkHelper()
			: base()
		{
			this.m_dwCookie = 0;
			this.m_FundamentalMessageDelegate = null;
			this.m_RegionalMessageDelegate = null;
			this.m_SummaryMessageDelegate = null;
			this.m_QuoteMessageDelegate = null;
			this.m_TimeStampMessageDelegate = null;
			this.m_SystemMessageDelegate = null;
			this.m_NewsMessageDelegate = null;
			this.m_IQConnectStatusDelegate = null;
		}
	}
	
	internal sealed partial class _DIQFeedYEvents_EventProvider : _DIQFeedYEvents_Event, IDisposable
	{
		/// <summary>
		/// The component's connection point container, taken from the constructor argument and used
		/// only by Init.
		/// </summary>
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		
		/// <summary>
		/// Holds every advised helper. It is null before Init and again after the last helper is
		/// removed, and remove_ methods treat null as empty.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		
		/// <summary>
		/// A null value means no subscription is live, and every add_ method checks it to decide
		/// whether Init must run first.
		/// </summary>
		private UCOMIConnectionPoint m_ConnectionPoint;
		
		/// <summary>
		/// Asks the container for the connection point whose interface ID is the GUID of
		/// _DIQFeedYEvents and starts an empty helper list. Add methods call it only while holding
		/// the lock and only when m_ConnectionPoint is null.
		/// </summary>
		private void Init()
		{
			Guid eventsIid = typeof(_DIQFeedYEvents).GUID;
			this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out this.m_ConnectionPoint);
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		
		/// <summary>
		/// Locks on the provider itself, so adds and removes for all events run one at a time. Each
		/// call advises a new helper, so adding the same handler twice makes two helpers and the
		/// handler runs twice per event.
		/// </summary>
		public void add_FundamentalMessage(_DIQFeedYEvents_FundamentalMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				// Advise writes the cookie straight into the helper's field, which ties that
				// cookie to this helper for the later Unadvise.
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_FundamentalMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Scans from the front for the first helper whose fundamental-message delegate equals the
		/// handler. Only that one is removed, so a handler added twice needs two removes.
		/// </summary>
		public void remove_FundamentalMessage(_DIQFeedYEvents_FundamentalMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// With no list the count is 0, so removing a handler that was never added, or
				// removing after everything was released, does nothing.
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						// Delegate equality compares target and method, so a new delegate built
						// from the same method on the same object matches.
						if (sinkHelper.m_FundamentalMessageDelegate != null && sinkHelper.m_FundamentalMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							// count is the size before RemoveAt. With one helper, count is 1: the
							// list is now empty, the connection point is released and both fields
							// are nulled so the next add runs Init again. With three helpers,
							// count is 3 and nothing is released.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same lazy init, advise and store steps as add_FundamentalMessage, with the delegate
		/// going into m_RegionalMessageDelegate.
		/// </summary>
		public void add_RegionalMessage(_DIQFeedYEvents_RegionalMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_RegionalMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same search and release rules as remove_FundamentalMessage, matching on
		/// m_RegionalMessageDelegate.
		/// </summary>
		public void remove_RegionalMessage(_DIQFeedYEvents_RegionalMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_RegionalMessageDelegate != null && sinkHelper.m_RegionalMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same pattern as the other add_ methods, for summary messages.
		/// </summary>
		public void add_SummaryMessage(_DIQFeedYEvents_SummaryMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_SummaryMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Matches on m_SummaryMessageDelegate; the connection point is released only when this was
		/// the last helper of any event type.
		/// </summary>
		public void remove_SummaryMessage(_DIQFeedYEvents_SummaryMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_SummaryMessageDelegate != null && sinkHelper.m_SummaryMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same pattern as the other add_ methods, for quote messages.
		/// </summary>
		public void add_QuoteMessage(_DIQFeedYEvents_QuoteMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_QuoteMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Because all event types share one list and one connection point, removing the last quote
		/// handler keeps the point alive while handlers for other events remain.
		/// </summary>
		public void remove_QuoteMessage(_DIQFeedYEvents_QuoteMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_QuoteMessageDelegate != null && sinkHelper.m_QuoteMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same pattern as the other add_ methods, for time stamp messages.
		/// </summary>
		public void add_TimeStampMessage(_DIQFeedYEvents_TimeStampMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_TimeStampMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Matches on m_TimeStampMessageDelegate and skips helpers whose time stamp delegate is
		/// null.
		/// </summary>
		public void remove_TimeStampMessage(_DIQFeedYEvents_TimeStampMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_TimeStampMessageDelegate != null && sinkHelper.m_TimeStampMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same pattern as the other add_ methods, for system messages.
		/// </summary>
		public void add_SystemMessage(_DIQFeedYEvents_SystemMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_SystemMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same search and release rules, matching on m_SystemMessageDelegate.
		/// </summary>
		public void remove_SystemMessage(_DIQFeedYEvents_SystemMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_SystemMessageDelegate != null && sinkHelper.m_SystemMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same pattern as the other add_ methods, for news messages.
		/// </summary>
		public void add_NewsMessage(_DIQFeedYEvents_NewsMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_NewsMessageDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same search and release rules, matching on m_NewsMessageDelegate.
		/// </summary>
		public void remove_NewsMessage(_DIQFeedYEvents_NewsMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_NewsMessageDelegate != null && sinkHelper.m_NewsMessageDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same pattern as the other add_ methods, for connect status events.
		/// </summary>
		public void add_IQConnectStatus(_DIQFeedYEvents_IQConnectStatusEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DIQFeedYEvents_SinkHelper sinkHelper = new _DIQFeedYEvents_SinkHelper();
				this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_IQConnectStatusDelegate = handler;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same search and release rules, matching on m_IQConnectStatusDelegate.
		/// </summary>
		public void remove_IQConnectStatus(_DIQFeedYEvents_IQConnectStatusEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int i = 0;
				if (0 < count)
				{
					do
					{
						_DIQFeedYEvents_SinkHelper sinkHelper = (_DIQFeedYEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						if (sinkHelper.m_IQConnectStatusDelegate != null && sinkHelper.m_IQConnectStatusDelegate.Equals(handler))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						i++;
					}
					while (i < count);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		/// <summary>
		/// The argument must implement UCOMIConnectionPointContainer, or the cast throws
		/// InvalidCastException. No connection point is looked up until the first add.
		/// </summary>
		public _DIQFeedYEvents_EventProvider(object ConnectionContainer)
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)ConnectionContainer;
		}
		
		/// <summary>
		/// Only suppresses finalization. It leaves m_aEventSinkHelpers and m_ConnectionPoint as
		/// they are.
		/// </summary>
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	}
	
	/// <summary>
	/// A pure IDispatch interface, so calls are made late-bound by the DispId on each member rather
	/// than through a vtable slot. IQFeedYClass declares the same members with the same IDs.
	/// </summary>
	[ComImport, Guid("2436E9DC-9F12-45B3-BD0A-D2F2290EC46A"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DIQFeedY
	{
		/// <summary>
		/// The three strings go by reference as BSTRs, and the component's bool result is returned
		/// as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		bool RegisterClientApp([MarshalAs(UnmanagedType.BStr)] ref string strName, [MarshalAs(UnmanagedType.BStr)] ref string strVersion, [MarshalAs(UnmanagedType.BStr)] ref string strKey);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		bool RemoveClientApp();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		bool SetAutoLogin([MarshalAs(UnmanagedType.BStr)] ref string strLogin, [MarshalAs(UnmanagedType.BStr)] ref string strPassword);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		bool ClearAutoLogin();
		/// <summary>
		/// The symbol is passed by reference as a BSTR, as it is for the other symbol members (IDs
		/// 9 to 11).
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		bool WatchSymbol([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(9)]
		bool WatchRegionals([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		bool RemoveSymbol([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		bool RemoveRegionals([MarshalAs(UnmanagedType.BStr)] ref string strSymbol);
		/// <summary>
		/// The parameterless members from ID 12 to 16 return only the bool the component reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(12)]
		bool TurnOnNews();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(13)]
		bool TurnOffNews();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(14)]
		bool RequestEcho();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(15)]
		bool RequestDisconnect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(16)]
		bool RequestReconnect();
	}
}
