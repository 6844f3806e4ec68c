/*
 * Declares the event interface a store collection raises when stores are added, changed or
 * removed, plus delegates for three of its events.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OBTAFEN.Integration
{
	/// <summary>
	/// Dispatch-only, so events arrive through IDispatch.Invoke and are matched to sink methods by
	/// DispId, not by position.
	/// </summary>
	[ComImport]
	[Guid("002DACC3-FE8F-44CE-A877-24BA0CEB9057")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IRDOStoresEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StoreChange([In] [MarshalAs(UnmanagedType.Interface)] RDOStore Store);
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StoreAdd([In] [MarshalAs(UnmanagedType.Interface)] RDOStore Store);
		/// <summary>
		/// Unlike add and change, removal passes only the store's instance key as a string.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StoreRemove([In] [MarshalAs(UnmanagedType.BStr)] string InstanceKey);
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void CollectionModified();
	}

	[ComVisible(false)]
	public delegate void IRDOStoresEvents_CollectionModifiedEventHandler();

	[ComVisible(false)]
	public delegate void IRDOStoresEvents_StoreAddEventHandler([In] [MarshalAs(UnmanagedType.Interface)] RDOStore Store);

	[ComVisible(false)]
	public delegate void IRDOStoresEvents_StoreChangeEventHandler([In] [MarshalAs(UnmanagedType.Interface)] RDOStore Store);
}
