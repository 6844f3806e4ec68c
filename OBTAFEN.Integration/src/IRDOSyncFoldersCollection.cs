/*
 * Declares an enumerable COM collection of sync folder items, read by index or with foreach.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
namespace OBTAFEN.Integration
{
	[ComImport]
	[Guid("F716093B-B625-48D8-A22A-924A0341DFC1")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IRDOSyncFoldersCollection : IEnumerable
	{
		[DispId(1610743809)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOSyncFolderItem Item([In] int Index);
		/// <summary>
		/// DispId -4 marks this as the enumerator member that foreach uses on the native
		/// collection; new hides the inherited IEnumerable method.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new IEnumerator GetEnumerator();
	}
}
