/*
 * Declares the managed side of a COM outgoing event interface, so .NET code can receive callbacks
 * from the feed's connection point. A sink implements _DIQFeedYEvents and is advised on the
 * source. The feed then invokes one of eight methods by dispatch ID. Each call passes a single
 * string, marshaled as a BSTR by reference. The eight delegates repeat those signatures one for
 * one, so each callback can be handed to a handler of the matching delegate type.
 */
namespace IQFEEDYLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FDispatchable marks this interface as dispatchable, and InterfaceIsIDispatch makes it a pure
    /// IDispatch source interface. The feed therefore calls these methods through Invoke by
    /// dispatch ID, not by their position in the list. Member order here carries no meaning, but
    /// each DispId must keep matching the ID the feed sends. The GUID must stay equal to the source
    /// interface ID the feed advertises, or no connection point will be found for it.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("8BFB318B-FFCB-4502-9EDA-709114D95F19")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _DIQFeedYEvents {
        
        /// <summary>
        /// PreserveSig keeps the declared void signature as it is, so no HRESULT is mapped to or
        /// from an exception for these calls. DispId 1 carries the connection status text, which
        /// the marshaler turns from a BSTR into a managed string before the sink sees it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void IQConnectStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strStatus);
        
        /// <summary>
        /// Because the parameter is ref, the string is marshaled both in and out. Whatever the sink
        /// leaves in strNewsData is converted back into a BSTR when the call returns. Leaving it
        /// unchanged hands back the same text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void NewsMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strNewsData);
        
        /// <summary>
        /// Changing this DispId breaks routing without any compile error. Invoke would send system
        /// data to whichever member carries 3, or fail with an unknown member ID if no member does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void SystemMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strSystemData);
        
        /// <summary>
        /// Renaming this member does not affect dispatch, since the feed looks it up by number
        /// rather than by name. The matching delegate below is kept parallel to it by name only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void TimeStampMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strTimeStampData);
        
        /// <summary>
        /// Invoke is synchronous, so the feed's call does not return until this method returns. The
        /// interface adds no buffering, so a slow quote handler delays the caller for as long as it
        /// runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void QuoteMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strQuoteData);
        
        /// <summary>
        /// A null BSTR from the caller marshals to a null managed string. A sink should therefore
        /// not assume that strSummaryData is non-null or non-empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void SummaryMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strSummaryData);
        
        /// <summary>
        /// RegionalMessage, DispId 7, has the same shape as the other members: one by-reference
        /// BSTR and no return value. The sink passes nothing back to the feed except through
        /// changes to strRegionalData.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void RegionalMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strRegionalData);
        
        /// <summary>
        /// DispId 8 is the highest in use. Each delegate below mirrors one of these signatures,
        /// including the by-reference BSTR parameter. ComVisible(false) keeps them from being
        /// exposed to COM.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void FundamentalMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strFundamentalData);
    }
    
    /// <summary>_DIQFeedYEvents_IQConnectStatusEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_IQConnectStatusEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strStatus);
    
    /// <summary>_DIQFeedYEvents_NewsMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_NewsMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strNewsData);
    
    /// <summary>_DIQFeedYEvents_SystemMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_SystemMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strSystemData);
    
    /// <summary>_DIQFeedYEvents_TimeStampMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_TimeStampMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strTimeStampData);
    
    /// <summary>_DIQFeedYEvents_QuoteMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_QuoteMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strQuoteData);
    
    /// <summary>_DIQFeedYEvents_SummaryMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_SummaryMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strSummaryData);
    
    /// <summary>_DIQFeedYEvents_RegionalMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_RegionalMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strRegionalData);
    
    /// <summary>_DIQFeedYEvents_FundamentalMessageEventHandler delegate</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DIQFeedYEvents_FundamentalMessageEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strFundamentalData);
}
