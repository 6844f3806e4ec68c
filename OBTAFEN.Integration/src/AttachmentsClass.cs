/*
 * Wraps a COM attachment collection that can be added to, removed from, indexed and enumerated.
 * All four operations are extern dispatch calls carried out by the COM object.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace OBTAFEN.Integration
{
    /// <summary>
    /// Only Source is required by Add; Type, Position and DisplayName may be omitted. Remove takes
    /// an int, while Item takes a VARIANT, so Item passes whatever index value the caller gives
    /// straight to the COM side. GetEnumerator uses dispatch ID -4, the standard new-enum ID, which
    /// lets foreach and late-bound For Each walk the collection.
    /// </summary>
    [ComImport, Guid("3A21A2BF-2A1C-4F83-9F59-26EC1D0C5511"), ClassInterface(ClassInterfaceType.None)]
    public class AttachmentsClass : IEnumerable, IAttachments, Attachments
	{
		/// <summary>
		/// 新しいファイルを添付するための添付ファイルを新たに作成します。
		/// </summary>
		[DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Attachment Add([ MarshalAs(UnmanagedType.Struct), In] object Source, [ Optional,  MarshalAs(UnmanagedType.Struct), In] object Type, [ Optional,  MarshalAs(UnmanagedType.Struct), In] object Position, [ Optional,  MarshalAs(UnmanagedType.Struct), In] object DisplayName);

		/// <summary>
		/// Remove メソッドは、Attachments オブジェクトから Attachment オブジェクトを削除します。
		/// </summary>
		[DispId(84)]
        public virtual extern void Remove([In] int Index);
	
		/// <summary>
		/// コレクションに含まれている Attachment オブジェクト添付ファイルを返します。
		/// </summary>
		[DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Attachment Item([ MarshalAs(UnmanagedType.Struct), In] object Index);
	
		/// <summary>
		/// コレクションを列挙する列挙子を返します。
		/// </summary>
		[DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
	}
}
