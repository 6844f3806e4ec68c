/*
 * Declares a managed wrapper for a COM collection of address entries. Each method is extern and
 * carries a dispatch ID, so the runtime forwards every call to the COM object instead of running
 * C# code. Entries are reached in three ways: by index through Item, by the parameterless
 * GetFirst, GetNext, GetLast and GetPrevious walk, or by foreach through GetEnumerator. The class
 * has no fields, so any current position used by that walk is kept by the COM object, not here.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace OBTAFEN.Integration
{
    /// <summary>
    /// ComImport with this Guid makes new AddressEntriesClass() create the COM object registered
    /// under that class ID. ClassInterfaceType.None stops a class interface from being generated,
    /// so callers go through the interfaces listed after the colon.
    /// </summary>
    [ComImport, Guid("47127D67-4DDD-4563-A3C3-AD16D0ADF17A"), ClassInterface(ClassInterfaceType.None)]
    public class AddressEntriesClass : IEnumerable, IAddressEntries, AddressEntries
	{
        /// <summary>
        /// Type is marshaled as a BSTR and must be supplied. Name and Address are optional
        /// VARIANTs; when left out, the COM side receives them as missing arguments rather than as
        /// null strings.
        /// </summary>
        [DispId(95)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry Add([MarshalAs(UnmanagedType.BStr), In] string Type, [Optional, MarshalAs(UnmanagedType.Struct), In] object Name, [Optional, MarshalAs(UnmanagedType.Struct), In] object Address);

        /// <summary>
        /// コレクションで最初の AddressEntry オブジェクトを返します。
        /// </summary>
        [DispId(86)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry GetFirst();

        /// <summary>
        /// コレクションで最後の AddressEntry オブジェクトを返します。
        /// </summary>
        [DispId(88)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry GetLast();

        /// <summary>
        /// コレクションで次の AddressEntry オブジェクトを返します。
        /// </summary>
        [DispId(87)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry GetNext();

        /// <summary>
        /// コレクションで前の AddressEntry オブジェクトを返します。
        /// </summary>
        [DispId(89)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry GetPrevious();

        /// <summary>
        /// 指定したプロパティに基づいて、AddressEntries コレクションを並べ替えます。
        /// </summary>
        [DispId(97)]
        public virtual extern void Sort([Optional, MarshalAs(UnmanagedType.Struct), In] object Property, [Optional, MarshalAs(UnmanagedType.Struct), In] object Order);

        /// <summary>
        /// コレクションに含まれている AddressEntry オブジェクトを返します。
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressEntry Item([MarshalAs(UnmanagedType.Struct), In] object Index);

        /// <summary>
        /// コレクションを列挙する列挙子を返します。
        /// </summary>
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
    }
}
