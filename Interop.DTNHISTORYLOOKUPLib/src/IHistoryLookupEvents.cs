/*
 * Declares the managed view of a COM dispatch event interface for history loads, plus one delegate
 * per event. The interface has progress callbacks that carry a running count of loaded ticks,
 * minutes, days, weeks or months. It has completion callbacks that carry that count and the loaded
 * values. It also has an abort callback that carries a reason string. The delegates repeat each
 * event's parameter list, so a handler can be written or forwarded argument for argument.
 */
namespace DTNHISTORYLOOKUPLib
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because the interface is IDispatch-only, calls arrive through IDispatch::Invoke and are
    /// matched by DispId, not by method order or name. Changing a DispId, or the Guid, breaks the
    /// match with the COM event source, so no callback would reach the matching managed method.
    /// </summary>
    [ComImport()]
    [Guid("BACFF179-16D6-11D5-B6B3-000103BB5BFF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IHistoryLookupEvents
    {
        
        /// <summary>
        /// Each progress event gets only the count loaded so far. Handlers must not expect any data
        /// values here; those come with the matching Completed event.
        /// </summary>
        [DispId(1)]
        void TickProgress(int lTicksLoaded);
        
        [DispId(2)]
        void MinuteProgress(int lMinutesLoaded);
        
        [DispId(3)]
        void DayProgress(int lDaysLoaded);
        
        [DispId(4)]
        void WeekProgress(int lWeeksLoaded);
        
        /// <summary>
        /// Each object parameter is marshaled as a VARIANT, so the handler receives a boxed value
        /// whose runtime type follows the VARIANT's type. An empty VARIANT arrives as null, so cast
        /// only after checking the type.
        /// </summary>
        [DispId(5)]
        void TickCompleted(
                    int lTicksLoaded, 
                    [MarshalAs(UnmanagedType.Struct)] object Time, 
                    [MarshalAs(UnmanagedType.Struct)] object Ask, 
                    [MarshalAs(UnmanagedType.Struct)] object Bid, 
                    [MarshalAs(UnmanagedType.Struct)] object Volume, 
                    [MarshalAs(UnmanagedType.Struct)] object TradePrice, 
                    [MarshalAs(UnmanagedType.Struct)] object TradeSize);
        
        /// <summary>
        /// The minute event is the only completion event with an eighth parameter, IntVolume. A
        /// handler or delegate shared with the day, week or month events would therefore not fit
        /// this signature.
        /// </summary>
        [DispId(6)]
        void MinuteCompleted(
                    int lMinutesLoaded, 
                    [MarshalAs(UnmanagedType.Struct)] object Time, 
                    [MarshalAs(UnmanagedType.Struct)] object Open, 
                    [MarshalAs(UnmanagedType.Struct)] object Close, 
                    [MarshalAs(UnmanagedType.Struct)] object High, 
                    [MarshalAs(UnmanagedType.Struct)] object Low, 
                    [MarshalAs(UnmanagedType.Struct)] object Volume, 
                    [MarshalAs(UnmanagedType.Struct)] object IntVolume);
        
        [DispId(7)]
        void DayCompleted(
                    int lDaysLoaded, 
                    [MarshalAs(UnmanagedType.Struct)] object Time, 
                    [MarshalAs(UnmanagedType.Struct)] object Open, 
                    [MarshalAs(UnmanagedType.Struct)] object Close, 
                    [MarshalAs(UnmanagedType.Struct)] object High, 
                    [MarshalAs(UnmanagedType.Struct)] object Low, 
                    [MarshalAs(UnmanagedType.Struct)] object Volume);
        
        [DispId(8)]
        void WeekCompleted(
                    int lWeeksLoaded, 
                    [MarshalAs(UnmanagedType.Struct)] object Time, 
                    [MarshalAs(UnmanagedType.Struct)] object Open, 
                    [MarshalAs(UnmanagedType.Struct)] object Close, 
                    [MarshalAs(UnmanagedType.Struct)] object High, 
                    [MarshalAs(UnmanagedType.Struct)] object Low, 
                    [MarshalAs(UnmanagedType.Struct)] object Volume);
        
        /// <summary>
        /// The reason is marshaled as a BSTR and surfaces as a managed string, which may be null if
        /// the source passes a null BSTR.
        /// </summary>
        [DispId(9)]
        void AbortedLoad([MarshalAs(UnmanagedType.BStr)] string bsReason);
        
        /// <summary>
        /// DispIds 10 and 11 follow AbortedLoad, although month events sit with the other period
        /// events. Keep these numbers as they are and do not renumber to match the declaration
        /// order.
        /// </summary>
        [DispId(10)]
        void MonthProgress(int lMonthsLoaded);
        
        [DispId(11)]
        void MonthCompleted(
                    int lMonthsLoaded, 
                    [MarshalAs(UnmanagedType.Struct)] object Time, 
                    [MarshalAs(UnmanagedType.Struct)] object Open, 
                    [MarshalAs(UnmanagedType.Struct)] object Close, 
                    [MarshalAs(UnmanagedType.Struct)] object High, 
                    [MarshalAs(UnmanagedType.Struct)] object Low, 
                    [MarshalAs(UnmanagedType.Struct)] object Volume);
    }
    
    /// <summary>
    /// These delegates are hidden from COM and used only on the managed side. Each one shares its
    /// name suffix and parameter list with one interface method, so an event handler can be
    /// attached without reshaping arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_TickProgressEventHandler(int lTicksLoaded);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_MinuteProgressEventHandler(int lMinutesLoaded);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_DayProgressEventHandler(int lDaysLoaded);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_WeekProgressEventHandler(int lWeeksLoaded);
    
    /// <summary>
    /// The MarshalAs attributes match the interface method. A delegate marshaled to native code
    /// would pass these as VARIANTs in the same way.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_TickCompletedEventHandler(
                int lTicksLoaded, 
                [MarshalAs(UnmanagedType.Struct)] object Time, 
                [MarshalAs(UnmanagedType.Struct)] object Ask, 
                [MarshalAs(UnmanagedType.Struct)] object Bid, 
                [MarshalAs(UnmanagedType.Struct)] object Volume, 
                [MarshalAs(UnmanagedType.Struct)] object TradePrice, 
                [MarshalAs(UnmanagedType.Struct)] object TradeSize);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_MinuteCompletedEventHandler(
                int lMinutesLoaded, 
                [MarshalAs(UnmanagedType.Struct)] object Time, 
                [MarshalAs(UnmanagedType.Struct)] object Open, 
                [MarshalAs(UnmanagedType.Struct)] object Close, 
                [MarshalAs(UnmanagedType.Struct)] object High, 
                [MarshalAs(UnmanagedType.Struct)] object Low, 
                [MarshalAs(UnmanagedType.Struct)] object Volume, 
                [MarshalAs(UnmanagedType.Struct)] object IntVolume);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_DayCompletedEventHandler(
                int lDaysLoaded, 
                [MarshalAs(UnmanagedType.Struct)] object Time, 
                [MarshalAs(UnmanagedType.Struct)] object Open, 
                [MarshalAs(UnmanagedType.Struct)] object Close, 
                [MarshalAs(UnmanagedType.Struct)] object High, 
                [MarshalAs(UnmanagedType.Struct)] object Low, 
                [MarshalAs(UnmanagedType.Struct)] object Volume);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_WeekCompletedEventHandler(
                int lWeeksLoaded, 
                [MarshalAs(UnmanagedType.Struct)] object Time, 
                [MarshalAs(UnmanagedType.Struct)] object Open, 
                [MarshalAs(UnmanagedType.Struct)] object Close, 
                [MarshalAs(UnmanagedType.Struct)] object High, 
                [MarshalAs(UnmanagedType.Struct)] object Low, 
                [MarshalAs(UnmanagedType.Struct)] object Volume);
    
    /// <summary>
    /// The reason string is declared as BStr here, as on AbortedLoad, so both sides of the event
    /// marshal text alike.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_AbortedLoadEventHandler([MarshalAs(UnmanagedType.BStr)] string bsReason);
    
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_MonthProgressEventHandler(int lMonthsLoaded);
    
    /// <summary>
    /// This delegate mirrors MonthCompleted and takes seven values, without the IntVolume that the
    /// minute form carries.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IHistoryLookupEvents_MonthCompletedEventHandler(
                int lMonthsLoaded, 
                [MarshalAs(UnmanagedType.Struct)] object Time, 
                [MarshalAs(UnmanagedType.Struct)] object Open, 
                [MarshalAs(UnmanagedType.Struct)] object Close, 
                [MarshalAs(UnmanagedType.Struct)] object High, 
                [MarshalAs(UnmanagedType.Struct)] object Low, 
                [MarshalAs(UnmanagedType.Struct)] object Volume);
}
