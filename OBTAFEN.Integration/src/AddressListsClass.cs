/*
 * Wraps a COM collection of address lists that exposes a single indexed Item lookup.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace OBTAFEN.Integration
{
    /// <summary>
    /// DefaultMember("Item") together with dispatch ID 0 on Item makes Item the default member, so
    /// late-bound callers can index the object directly. FCanCreate marks the class as creatable in
    /// the type library.
    /// </summary>
    [ComImport, Guid("37587889-FC28-4507-B6D3-8557305F7511"), TypeLibType(TypeLibTypeFlags.FCanCreate), DefaultMember("Item"), ClassInterface(ClassInterfaceType.None)]
    public class AddressListsClass : IAddressLists, AddressLists
    {
        /// <summary>
        /// コレクションに含まれている AddressList オブジェクト (Address Book) を返します。
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressList Item([MarshalAs(UnmanagedType.Struct), In] object Index);
    }
}
