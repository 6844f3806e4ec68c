/*
 * Declares COM interop interfaces through which managed code calls into a native messaging
 * library. They cover a family of quick-step action interfaces, a quick step, a post item built on
 * the mail interface, a profile list and a PST store built on the store interface. Nothing here
 * runs on its own. Each ComImport interface is matched to a native object by its Guid, and each
 * method call is routed by the runtime using its DispId and the marshalling attributes on its
 * parameters. Quick-step actions form a hierarchy rooted at IRDOQuickStepAction, with the
 * move-to-folder and new-message interfaces acting as intermediate bases.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
	/// <summary>
	/// The flag value 0x1040 combines TYPEFLAG_FDISPATCHABLE (0x1000) and TYPEFLAG_FDUAL (0x40),
	/// the pair used by most interfaces here. The Guid is the interface ID the runtime queries for
	/// when a COM object is cast to this type.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1040), Guid("73D034E7-AD07-4BAD-986F-813E758DDDB6")]
	public interface IRDOQuickStepAction
	{
		/// <summary>
		/// Every action interface below declares Delete with this same DispId 0x6002000D, so a
		/// late-bound call by id reaches the same member whichever action type holds the object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("93CE860A-51E9-4634-93F4-CEE6D29C99CB"), DefaultMember("Name")]
	public interface IRDOQuickStep
	{
		/// <summary>
		/// The quick step's own Delete carries a different DispId from the actions' Delete, so the
		/// two are distinct members even though their signatures match.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
		void Delete();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)]
		void Save();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("72AB7065-E267-46FD-AAC3-D301D49C1685")]
	public interface IRDOQuickStepActionCreateAppointmentWithAttachment : IRDOQuickStepAction
	{
		/// <summary>
		/// COM interop builds each imported interface's slot layout from its own declared members
		/// rather than appending the base interface's. That is why the inherited Delete is declared
		/// again here with the same DispId; C# treats it as hiding the base member.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// This interface uses a different TypeLibType flag value than its siblings.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1080), Guid("0CBA7529-325F-4C3C-84D0-F58891C3B48D")]
	public interface IRDOQuickStepActionCreateAppointmentWithTextOfMessage : IRDOQuickStepAction
	{
		/// <summary>
		/// The 0x1080 flags on this interface decode as TYPEFLAG_FDISPATCHABLE plus
		/// TYPEFLAG_FNONEXTENSIBLE (0x80), without the FDUAL bit its siblings carry. The Delete
		/// declaration itself matches theirs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// This action derives from the move-to-folder action rather than directly from
	/// IRDOQuickStepAction, so an object of this type can also be used through
	/// IRDOQuickStepActionMoveToFolder.
	/// </summary>
	[ComImport, Guid("F275D2A9-881D-4073-A330-4835B9B6E3A5"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionAlwaysMoveMessagesInThisConversation : IRDOQuickStepActionMoveToFolder
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("84A8920B-484B-4D81-990A-A11961A410B5")]
	public interface IRDOQuickStepActionCategorizeMessage : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("E4430F23-21E8-4256-8704-FDB1A05F2AC0")]
	public interface IRDOQuickStepActionClearCategories : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("5E88152C-57BF-4917-9E36-F038E40C9E10")]
	public interface IRDOQuickStepActionClearFlags : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// The copy action also sits under the move-to-folder interface, sharing that intermediate base
	/// with the always-move action.
	/// </summary>
	[ComImport, Guid("AC578E6F-98C8-4B38-A586-1F6E27AFA2FD"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionCopyToFolder : IRDOQuickStepActionMoveToFolder
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("B89D9324-6B2B-4695-A854-5497CB889615")]
	public interface IRDOQuickStepActionCreateTaskWithAttachment : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("E3FFFE8B-EE1E-4B7B-A268-D7E860FBC5B5"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionCreateTaskWithTextOfMessage : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("757C8E45-50D8-4DF2-ACB0-5C5EE2A2991E")]
	public interface IRDOQuickStepActionDeleteMessage : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("4E2BC29A-F6B8-4642-A97F-61EA84C536C4")]
	public interface IRDOQuickStepActionFlagMessage : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// Forward is one of the four actions that derive from IRDOQuickStepActionNewMessage; the
	/// others are forward-as-attachment, reply and reply-all.
	/// </summary>
	[ComImport, Guid("AA154C98-9411-4E51-99E7-114373E7F21A"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionForward : IRDOQuickStepActionNewMessage
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("676A330B-BF7D-4F95-A0CB-D0F9F670BCCA"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionForwardAsAttachment : IRDOQuickStepActionNewMessage
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("5DF59EEE-F2FB-41CB-94CF-072A227A3C41"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionIgnoreMessagesInThisConversation : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, TypeLibType((short) 0x1040), Guid("8A61CC64-C9A1-4EF3-A4E1-FF091582878C")]
	public interface IRDOQuickStepActionMarkAsRead : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// Like the appointment-with-text action, this one has a different TypeLibType value.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1100), Guid("8E975BD1-F2D9-4197-A519-F8A1A4243AFC")]
	public interface IRDOQuickStepActionMarkAsUnread : IRDOQuickStepAction
	{
		/// <summary>
		/// The 0x1100 flags decode as TYPEFLAG_FDISPATCHABLE plus TYPEFLAG_FOLEAUTOMATION (0x100),
		/// again without the FDUAL bit.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("5BBBB4DD-BD5B-49C6-9337-CF638B329B76"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionMarkComplete : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// This interface is the shared base of the copy-to-folder and always-move actions declared
	/// above.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1040), Guid("AF76A26C-8E63-4E4E-8E76-35A0E82AEF0C")]
	public interface IRDOQuickStepActionMoveToFolder : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("4C6BD645-469B-4647-8E1F-EFE3E57AEFCD"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionNewMeeting : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	/// <summary>
	/// This interface is the shared base of the forward, forward-as-attachment, reply and reply-all
	/// actions.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1040), Guid("43E549AD-EB1F-4429-A5DD-DEAF6BFECBC5")]
	public interface IRDOQuickStepActionNewMessage : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("1F7AE8C8-569F-460E-93DD-BDB47A9FEA2E"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionPermanentlyDeleteMessage : IRDOQuickStepAction
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000D)]
		void Delete();
	}
	[ComImport, Guid("8D883DE2-20EC-42B4-9AC7-950043A4A099"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionReply : IRDOQuickStepActionNewMessage
	{
		/// <summary>
		/// The order of attributes has no effect, so this declaration is equivalent to its
		/// siblings' Delete.
		/// </summary>
		[DispId(0x6002000D), MethodImpl(MethodImplOptions.InternalCall)]
		void Delete();
	}
	[ComImport, Guid("F646F369-E96B-45DE-9059-1E3134C93BD1"), TypeLibType((short) 0x1040)]
	public interface IRDOQuickStepActionReplyAll : IRDOQuickStepActionNewMessage
	{
		[DispId(0x6002000D), MethodImpl(MethodImplOptions.InternalCall)]
		void Delete();
	}
	/// <summary>
	/// The post item interface redeclares the members it exposes from IRDOMail with their own
	/// DispIds, since the runtime does not pull base members into this interface.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1040), Guid("64B69367-C437-4F24-ADBE-0A22CF0EA1FE")]
	public interface IRDOPostItem : IRDOMail
	{
		/// <summary>
		/// GUID is passed as a BSTR and ID as a VARIANT, so whatever boxed value the caller
		/// supplies is converted by the runtime. The int result comes back directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		int GetIDsFromNames([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
		/// <summary>
		/// UseUnicode is an optional VARIANT. A C# caller may omit it, and the compiler then passes
		/// Type.Missing, which the COM side receives as a missing parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PropList GetPropList([In] int Flags, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UseUnicode);
		/// <summary>
		/// MAPIProp is marshalled as a raw IUnknown pointer rather than as a typed interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		NamedProperty GetNamesFromIDs([In, MarshalAs(UnmanagedType.IUnknown)] object MAPIProp, [In] int PropTag);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
		void CopyTo([In, MarshalAs(UnmanagedType.Struct)] object DestObj);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		void Save();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(70)]
		void Send();
		[DispId(0x47), MethodImpl(MethodImplOptions.InternalCall)]
		void Import([In, MarshalAs(UnmanagedType.BStr)] string Path, [Optional, MarshalAs(UnmanagedType.Struct), In] object Type);
		[DispId(0x48), MethodImpl(MethodImplOptions.InternalCall)]
		void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Type);
		/// <summary>
		/// Unlike the quick-step action Delete, this Delete accepts optional flags as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)]
		void Delete([In, MarshalAs(UnmanagedType.Struct), Optional] object DeleteFlags);
		/// <summary>
		/// The RDOMail returned here arrives as an interface pointer, which the runtime wraps in a
		/// runtime callable wrapper.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x44)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail Move([In, MarshalAs(UnmanagedType.Interface)] RDOFolder DestFolder);
		[DispId(0x4a), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail Reply();
		[DispId(0x4b), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail ReplyAll();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x4c)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail Forward();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)]
		void AbortSubmit();
		/// <summary>
		/// Modal and ParentWnd are independent optional VARIANTs, so either may be left out.
		/// </summary>
		[DispId(0x54), MethodImpl(MethodImplOptions.InternalCall)]
		void Display([Optional, MarshalAs(UnmanagedType.Struct), In] object Modal, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ParentWnd);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)]
		void PrintOut([Optional, MarshalAs(UnmanagedType.Struct), In] object ParentWnd);
		/// <summary>
		/// The rdoMessageAction enum is passed by value as its underlying integer; only ParentWnd
		/// may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)]
		void DoAction([In] rdoMessageAction Action, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ParentWnd);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x57)]
		void DesignForm([Optional, MarshalAs(UnmanagedType.Struct), In] object ParentWnd);
		/// <summary>
		/// The SAFEARRAY of VARIANTs returned by the native side is converted into an object[] of
		/// boxed values. Tags is passed as a single VARIANT.
		/// </summary>
		[DispId(0x600300A2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetProps([In, MarshalAs(UnmanagedType.Struct)] object Tags);
		/// <summary>
		/// ParentMessage is required and passed as an interface pointer, while SubjectPrefix may be
		/// omitted.
		/// </summary>
		[DispId(0x600300A1), MethodImpl(MethodImplOptions.InternalCall)]
		void CreateConversationIndex([In, MarshalAs(UnmanagedType.Interface)] RDOMail ParentMessage, [In, MarshalAs(UnmanagedType.Struct), Optional] object SubjectPrefix);
		[DispId(0x6003009A), MethodImpl(MethodImplOptions.InternalCall)]
		void MarkRead([In] bool SuppressReceipt);
	}
	[ComImport, Guid("C561C41C-31CE-43CD-9115-6BDFD8FB5849"), TypeLibType((short) 0x1040)]
	public interface IRDOProfiles : IEnumerable
	{
		/// <summary>
		/// Item takes an integer index and returns the entry as a BSTR converted to a managed
		/// string.
		/// </summary>
		[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Item([In] int Index);
		/// <summary>
		/// DispId -4 is DISPID_NEWENUM. The runtime maps GetEnumerator to the enumerator the object
		/// returns for that id, which is what lets foreach walk an IRDOProfiles.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
		IEnumerator GetEnumerator();
	}
	/// <summary>
	/// The PST store interface redeclares the store members it exposes, again because inherited COM
	/// members are not carried over.
	/// </summary>
	[ComImport, TypeLibType((short) 0x1040), Guid("B78DFF17-ABA1-4DC6-8FBD-F9C17E82033F")]
	public interface IRDOPstStore : IRDOStore
	{
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		int GetIDsFromNames([In, MarshalAs(UnmanagedType.BStr)] string GUID, [MarshalAs(UnmanagedType.Struct), In] object ID);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PropList GetPropList([In] int Flags, [Optional, MarshalAs(UnmanagedType.Struct), In] object UseUnicode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		NamedProperty GetNamesFromIDs([In, MarshalAs(UnmanagedType.IUnknown)] object MAPIProp, [In] int PropTag);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void CopyTo([In, MarshalAs(UnmanagedType.Struct)] object DestObj);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		void Save();
		/// <summary>
		/// FolderType is an rdoDefaultFolders value passed as its underlying integer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOFolder GetDefaultFolder([In] rdoDefaultFolders FolderType);
		[DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)]
		void AbortSubmit([In, MarshalAs(UnmanagedType.BStr)] string MessageEntryID);
		/// <summary>
		/// The two entry IDs are passed as BSTRs. The bool result has no MarshalAs, so it uses the
		/// COM interop default of VARIANT_BOOL.
		/// </summary>
		[DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall)]
		bool CompareEntryIDs([In, MarshalAs(UnmanagedType.BStr)] string EntryID1, [MarshalAs(UnmanagedType.BStr), In] string EntryID2);
		/// <summary>
		/// Flags may be omitted, in which case Type.Missing is passed for it.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail GetMessageFromID([In, MarshalAs(UnmanagedType.BStr)] string EntryID, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Flags);
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOFolder GetFolderFromID([In, MarshalAs(UnmanagedType.BStr)] string EntryID, [MarshalAs(UnmanagedType.Struct), Optional, In] object Flags);
		/// <summary>
		/// Remove takes no arguments and returns nothing, so a failure can only surface as an
		/// exception raised from the native HRESULT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
		void Remove();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040001)]
		void ValidateIPMTree();
		/// <summary>
		/// GetNicknames has a high DispId in the same 0x6004 range as ValidateIPMTree, apart from
		/// the small ids used for the other store members.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040004)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDONicknames GetNicknames();
	}
}
