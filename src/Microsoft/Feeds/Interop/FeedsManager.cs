namespace Microsoft.Feeds.Interop
{
    /// <summary>
    /// Dispatch-only view of the Windows RSS Platform feed store's manager; the DispIds bind calls
    /// to the platform's implementation.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A74029CC-1F1A-4906-88F0-810638D86591")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IFeedsManager
    {
        /// <summary>
        /// Returns the store's root folder as IDispatch, to be cast to IFeedFolder.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4096)]
        object RootFolder
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Whether any feed in the store is subscribed to this URL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4097)]
        bool IsSubscribed([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string feedUrl);
    }

    /// <summary>
    /// The coclass interface: new FeedsManager() creates the platform's COM object.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A74029CC-1F1A-4906-88F0-810638D86591")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(FeedsManagerClass))]
    public interface FeedsManager : IFeedsManager
    {
    }

    /// <summary>
    /// The store's COM class, activated by its CLSID.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FAEB54C4-F66F-4806-83A0-805299F5E3AD")]
    public class FeedsManagerClass
    {
    }
}
