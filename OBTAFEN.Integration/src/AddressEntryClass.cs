/*
 * Wraps a single COM address-book entry. Every member is an extern dispatch call with no managed
 * body, so the entry's data and behavior live entirely in the COM object.
 */
using System;
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    /// <summary>
    /// The Guid is the class ID used when the type is created with new. The class keeps no managed
    /// state of its own.
    /// </summary>
    [ComImport, Guid("65CFBFC8-2A9A-4FA6-8AAC-9E71ED326C4E"), ClassInterface(ClassInterfaceType.None)]
	public class AddressEntryClass : IAddressEntry, AddressEntry
	{
        /// <summary>
        /// アドレス帳からアイテムを削除します。
        /// </summary>
        [DispId(770)]
        public virtual extern void Delete();

        /// <summary>
        /// このアドレス帳エントリの詳細を表示します。
        /// </summary>
        [DispId(769)]
        public virtual extern void Details([Optional, MarshalAs(UnmanagedType.Struct), In] object HWnd);

        /// <summary>
        /// このアドレス帳エントリの空き時間情報を取得します。
        /// </summary>
        [DispId(774)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFreeBusy([In] DateTime Start, [In] int MinPerChar, [Optional, MarshalAs(UnmanagedType.Struct), In] object CompleteFormat);

        /// <summary>
        /// MakePermanent and Refresh are both optional VARIANTs, so Update can be called with none,
        /// one or both of them.
        /// </summary>
        [DispId(768)]
        public virtual extern void Update([Optional, MarshalAs(UnmanagedType.Struct), In] object MakePermanent, [Optional, MarshalAs(UnmanagedType.Struct), In] object Refresh);

        /// <summary>
        /// このアドレス帳エントリの空き時間情報を更新します。
        /// </summary>
        [DispId(775)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void UpdateFreeBusy();

        /// <summary>
        /// Cleanup uses dispatch ID 2, the same number Item uses on AddressEntriesClass. Dispatch
        /// IDs only need to be unique within one interface, so the two do not clash.
        /// </summary>
        [DispId(2)]
        public virtual extern void Cleanup();
    }
}
