/*
 * Wraps a COM address list whose one member here, GetIDsFromNames, is forwarded by dispatch ID
 * with a BSTR GUID and a VARIANT ID.
 */
using System;

using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    [ComImport, Guid("05399290-4D82-4023-9F99-EA711220896C"), ClassInterface(ClassInterfaceType.None)]
	public class AddressListClass : IAddressList, AddressList
	{
        [DispId(12245933)]
        public virtual extern int GetIDsFromNames([MarshalAs(UnmanagedType.BStr), In] string GUID, [MarshalAs(UnmanagedType.Struct), In] object ID);
    }
}
