/*
 * Declares late-bound COM interfaces for a folder of feeds, a feed, a feed item and an enumerable
 * collection. Each interface carries a type identifier for type equivalence. The folder, feed and
 * item interfaces are IDispatch-only, so every call is resolved through its DispId rather than its
 * place in the declaration. The enumerator interface has no InterfaceType attribute and so
 * defaults to dual. Members that return other feed objects marshal them as plain IDispatch
 * objects, so the caller must cast each result to the interface it uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

namespace Microsoft.Feeds.Interop
{
    /// <summary>
    /// Because the interface is IDispatch-only, the order of its members does not matter. Each
    /// member must keep the DispId the COM object expects, and gaps such as 12291 to 12294 just
    /// skip unused ids.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("81F04AD1-4194-4D7D-86D6-11813CEC163C")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IFeedFolder
    {

        /// <summary>
        /// The result is exposed only as an object with no static interface type, so it must be
        /// cast before any member is used.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12288)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Feeds { get; }

        [System.Runtime.InteropServices.DispIdAttribute(12289)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Subfolders { get; }

        /// <summary>
        /// Both strings are marshalled as BSTRs. The new feed comes back only as a dispatch object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12290)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object CreateFeed(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string feedName,
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string feedUrl);

        [System.Runtime.InteropServices.DispIdAttribute(12291)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object CreateSubfolder([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string folderName);

        /// <summary>
        /// Over IDispatch the marshaller converts the COM VARIANT_BOOL result into a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12294)]
        bool ExistsSubfolder([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string folderName);

        [System.Runtime.InteropServices.DispIdAttribute(12297)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Name
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(12299)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Path
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(12303)]
        int TotalUnreadItemCount
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(12304)]
        int TotalItemCount
        {
            get;
        }

        /// <summary>
        /// The scope and mask use the enums in the feed enumeration declarations. Mask values are
        /// single bits, so FEM_FOLDEREVENTS | FEM_FEEDEVENTS gives 0x3, which asks for both kinds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12305)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetWatcher(
                    [System.Runtime.InteropServices.InAttribute()] FEEDS_EVENTS_SCOPE scope,
                    [System.Runtime.InteropServices.InAttribute()] FEEDS_EVENTS_MASK mask);

    }

    /// <summary>
    /// This interface's DispIds start at 16385, the folder's at 12288 and the item's at 20481. A
    /// DispId is only meaningful together with the interface it is called through.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F7F915D8-2EDE-42BC-98E7-A5D05063A757")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IFeed
    {
        [System.Runtime.InteropServices.DispIdAttribute(16385)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Name
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(16387)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Url
        {
            get;
            // The setter repeats the getter's DispId 16387. IDispatch tells a property get from a
            // put by invoke flags, not by id, so the two must keep the same value.
            [System.Runtime.InteropServices.DispIdAttribute(16387)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(16389)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Path
        {
            get;
        }

        /// <summary>
        /// Declared void, so a failing call reaches the caller as an exception rather than as a
        /// return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16393)]
        void Delete();

        [System.Runtime.InteropServices.DispIdAttribute(16394)]
        void Download();

        /// <summary>
        /// Like the folder's Feeds and Subfolders, this property is exposed only as an object and
        /// needs a cast before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16401)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Items
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(16403)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Title
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(16404)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Description
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(16405)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Link
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(16421)]
        int ItemCount
        {
            get;
        }
    }


    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0A1E6CAD-0A47-4DA2-A13D-5BAAA5C8BD4F")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IFeedItem
    {
        [System.Runtime.InteropServices.DispIdAttribute(20481)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Title
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(20482)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Link
        {
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(20484)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Description
        {
            get;
        }

        /// <summary>
        /// Over IDispatch the COM DATE value, a day-count double, is converted to a DateTime by the
        /// marshaller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20485)]
        System.DateTime PubDate
        {
            get;
        }

        /// <summary>
        /// The result is again returned as an untyped dispatch object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20491)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Parent
        {
            get;
        }
    }

    /// <summary>
    /// Deriving from IEnumerable lets foreach walk the COM collection directly through the
    /// GetEnumerator below.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E3CD0028-2EED-4C60-8FAE-A3225309A836")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IFeedsEnum : IEnumerable
    {
        #region Members
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the COM
        /// IEnumVARIANT as a .NET IEnumerator, so the assembly named in the marshaler string must
        /// be loadable at run time.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        #endregion
    }
}
