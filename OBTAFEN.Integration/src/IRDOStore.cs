/*
 * Declares the COM interface through which managed code calls a message store object: opening
 * default folders, messages and folders by entry ID, comparing entry IDs, aborting a submitted
 * message, and copying, saving or removing the store. The type is dual, so the runtime binds each
 * method to the native object either through the vtable, in declaration order, or late-bound
 * through IDispatch by its DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OBTAFEN.Integration
{
	/// <summary>
	/// The Guid must equal the interface ID the native object answers to in QueryInterface, or
	/// casting a store object to this type fails.
	/// </summary>
	[ComImport]
	[Guid("1EDC0526-2A75-4DBC-B532-B3402B699B1B")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IRDOStore : _MAPIProp
	{
		/// <summary>
		/// DispIds here do not follow declaration order (2, 4, 1, 5, ...). Vtable calls depend on
		/// member order and late-bound calls on these numbers, so moving a member or changing a
		/// number breaks one of the two paths.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetIDsFromNames([In] [MarshalAs(UnmanagedType.BStr)] string GUID, [In] [MarshalAs(UnmanagedType.Struct)] object ID);
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PropList GetPropList([In] int Flags, [Optional][MarshalAs(UnmanagedType.Struct)][In] object UseUnicode);
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		NamedProperty GetNamesFromIDs([In] [MarshalAs(UnmanagedType.IUnknown)] object MAPIProp, [In] int PropTag);
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void CopyTo([In] [MarshalAs(UnmanagedType.Struct)] object DestObj);
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save();
		[DispId(105)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOFolder GetDefaultFolder([In] rdoDefaultFolders FolderType);
		[DispId(106)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AbortSubmit([In] [MarshalAs(UnmanagedType.BStr)] string MessageEntryID);
		[DispId(108)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool CompareEntryIDs([In] [MarshalAs(UnmanagedType.BStr)] string EntryID1, [In] [MarshalAs(UnmanagedType.BStr)] string EntryID2);
		/// <summary>
		/// Flags is optional; a C# caller may leave it out, and Type.Missing is passed in its
		/// place.
		/// </summary>
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail GetMessageFromID([In] [MarshalAs(UnmanagedType.BStr)] string EntryID, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Flags);
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOFolder GetFolderFromID([In] [MarshalAs(UnmanagedType.BStr)] string EntryID, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Flags);
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Remove();
	}
}
