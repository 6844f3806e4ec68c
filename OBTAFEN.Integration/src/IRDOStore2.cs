/*
 * Declares a second store interface that extends the first and repeats each of its members with
 * the same DispIds and signatures. COM interop does not place inherited members in a derived
 * interface's vtable. The members are therefore redeclared, and marked new to hide the base
 * versions. They fill the leading slots in the order the base declares them, so calls through this
 * type reach the right native slots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OBTAFEN.Integration
{
	/// <summary>
	/// With its own Guid, a cast to this type asks the native object for this interface rather than
	/// the base one, and fails if the object does not expose it.
	/// </summary>
	[ComImport]
	[Guid("3E2E78E8-14D0-424D-93EE-CC2C658E8EA6")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IRDOStore2 : IRDOStore
	{
		#region IRDOStore Members
		/// <summary>
		/// The member order must match the base interface one for one; inserting or reordering a
		/// member shifts every later vtable slot.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new int GetIDsFromNames([In] [MarshalAs(UnmanagedType.BStr)] string GUID, [In] [MarshalAs(UnmanagedType.Struct)] object ID);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new PropList GetPropList([In] int Flags, [Optional][MarshalAs(UnmanagedType.Struct)][In] object UseUnicode);

		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new NamedProperty GetNamesFromIDs([In] [MarshalAs(UnmanagedType.IUnknown)] object MAPIProp, [In] int PropTag);
		
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void CopyTo([In] [MarshalAs(UnmanagedType.Struct)] object DestObj);
		
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Save();
		
		[DispId(105)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new RDOFolder GetDefaultFolder([In] rdoDefaultFolders FolderType);
		
		[DispId(106)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void AbortSubmit([In] [MarshalAs(UnmanagedType.BStr)] string MessageEntryID);
		
		[DispId(108)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new bool CompareEntryIDs([In] [MarshalAs(UnmanagedType.BStr)] string EntryID1, [In] [MarshalAs(UnmanagedType.BStr)] string EntryID2);
		
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new RDOMail GetMessageFromID([In] [MarshalAs(UnmanagedType.BStr)] string EntryID, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Flags);
		
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new RDOFolder GetFolderFromID([In] [MarshalAs(UnmanagedType.BStr)] string EntryID, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Flags);
		
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Remove();
		#endregion
	}
}
