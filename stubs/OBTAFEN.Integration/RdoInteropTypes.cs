// Stand-in for the RDO interop types that the OBTAFEN.Integration wrapper files name but no file
// holds (the library's interfaces, enums and event delegates). There is no COM library behind
// them here; they carry only the members that the wrapper classes and TalraBex.Common use.
namespace OBTAFEN.Integration
{
    using System.Collections;

    public interface _MAPIProp { }
    public interface _Restriction { }
    public interface PropList { }
    public interface NamedProperty { }

    public interface IAddressEntries : IEnumerable { }
    public interface AddressEntries : IAddressEntries { }
    public interface IAddressEntry { }
    public interface AddressEntry : IAddressEntry { }
    public interface IAddressList { }
    public interface AddressList : IAddressList { }
    public interface IAddressLists { }
    public interface AddressLists : IAddressLists { }
    public interface IAttachment { }
    public interface Attachment : IAttachment { }
    public interface IAttachments : IEnumerable { }
    public interface Attachments : IAttachments { }

    /// <summary>A folder: TalraBex.Common compares its name.</summary>
    public interface IRDOFolder
    {
        string Name { get; }
    }
    public interface RDOFolder : IRDOFolder { }
    public interface IRDOFolder2 { }
    public interface RDOFolder2 : IRDOFolder2 { }
    public interface IRDOFolders : IEnumerable { }
    public interface RDOFolders : IRDOFolders { }
    public interface IRDOFolderField { }
    public interface RDOFolderField : IRDOFolderField { }
    public interface IRDOFolderFields : IEnumerable { }
    public interface RDOFolderFields : IRDOFolderFields { }
    public interface IRDOFolderSearchCriteria { }
    public interface RDOFolderSearchCriteria : IRDOFolderSearchCriteria { }
    public interface IRDOFolderSynchronizer { }
    public interface RDOFolderSynchronizer : IRDOFolderSynchronizer { }
    public interface RDOSearchFolder { }
    public interface IRDOExchangeStore { }
    public interface RDOExchangeStore : IRDOExchangeStore { }
    public interface RDOStore : IRDOStore { }
    public interface IRDOFreeBusyRange : IEnumerable { }
    public interface RDOFreeBusyRange : IRDOFreeBusyRange { }
    public interface RDOFreeBusySlot { }
    public interface IRDOHTTPAccount { }
    public interface RDOHTTPAccount : IRDOHTTPAccount { }
    public interface IRDOIMAPAccount { }
    public interface RDOIMAPAccount : IRDOIMAPAccount { }
    public interface IRDOMail { }
    public interface RDOItems : IEnumerable { }
    public interface RDONicknames { }
    public interface RDOSyncFolderItem { }
    public interface RDOSyncMessageItem { }
    public interface RDOSyncFoldersCollection : IRDOSyncFoldersCollection { }
    public interface RDOSyncMessagesCollection : IEnumerable { }
    public interface IRDOQuickStepActionReplyWithMeeting : IRDOQuickStepAction { }
    public interface IRDOQuickStepActionSetImportance : IRDOQuickStepAction { }
    public interface IRDOQuickStepActions : IEnumerable { }
    public interface IRDOQuickSteps : IEnumerable { }

    /// <summary>A recipient: TalraBex.Common reads its address and address book entry.</summary>
    public interface IRDORecipient
    {
        string Address { get; }
        RDOAddressEntry AddressEntry { get; }
    }
    public interface IRDORecipients : IEnumerable { }
    public interface IRDORecurrencePattern { }
    public interface IRDOReminder { }

    public interface IRDOFolderEvents { }
    public interface IRDOFolderEvents_Event { }
    public interface IRDOFoldersEvents { }
    public interface IRDOFoldersEvents_Event { }
    public interface IRDOFolderSynchronizerEvents { }
    public interface IRDOFolderSynchronizerEvents_Event { }
    public interface IRDOItemsEvents { }
    public interface IRDOMailEvents { }
    public interface IRDOSessionEvents { }
    public interface IRDOStoreEvents { }
    public interface IRDOStoreEvents_Event { }

    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderTasks = 13
    }

    public enum RestrictionKind { }
    public enum rdoMessageAction { }
    public enum rdoQuickStepActionKind { }

    public delegate void IRDOFolderEvents_OnMovedExEventHandler(string OldParentEntryID, string NewParentEntryID);
    public delegate void IRDOFolderEvents_OnSearchCompleteEventHandler();
    public delegate void IRDOFolderEvents_OnMovedEventHandler();
    public delegate void IRDOFolderEvents_OnDeletedEventHandler();
    public delegate void IRDOFolderEvents_OnModifiedEventHandler();
    public delegate void IRDOFolderSynchronizerEvents_OnProgressEventHandler(int Current, int Total, ref bool Cancel);
    public delegate void IRDOFolderSynchronizerEvents_OnSyncFolderEventHandler(RDOSyncFolderItem Item, ref bool Cancel);
    public delegate void IRDOFolderSynchronizerEvents_OnSyncHiddenItemEventHandler(RDOSyncMessageItem Item, out RDOMail Message, ref bool Cancel);
    public delegate void IRDOFolderSynchronizerEvents_OnSyncItemEventHandler(RDOSyncMessageItem Item, out RDOMail Message, ref bool Cancel);
    public delegate void IRDOFoldersEvents_CollectionModifiedEventHandler();
    public delegate void IRDOFoldersEvents_FolderRemoveEventHandler(string InstanceKey);
    public delegate void IRDOFoldersEvents_FolderAddEventHandler(RDOFolder Folder);
    public delegate void IRDOFoldersEvents_FolderChangeEventHandler(RDOFolder Folder);
    public delegate void IRDOItemsEvents_CollectionModifiedEventHandler();
    public delegate void IRDOItemsEvents_ItemRemoveEventHandler(string InstanceKey);
    public delegate void IRDOItemsEvents_ItemAddEventHandler(RDOMail Item);
    public delegate void IRDOItemsEvents_ItemChangeEventHandler(RDOMail Item);
    public delegate void IRDOMailEvents_OnMovedExEventHandler(string OldParentEntryID, string NewParentEntryID);
    public delegate void IRDOMailEvents_OnCloseEventHandler();
    public delegate void IRDOMailEvents_OnMovedEventHandler();
    public delegate void IRDOMailEvents_OnDeletedEventHandler();
    public delegate void IRDOMailEvents_OnModifiedEventHandler();
    public delegate void IRDOSessionEvents_OnNewMailEventHandler(string EntryID);
    public delegate void IRDOStoresEvents_StoreRemoveEventHandler(string InstanceKey);
    public delegate void IRDOStoreEvents_OnMessageModifiedExEventHandler(string EntryID, string ParentEntryID);
    public delegate void IRDOStoreEvents_OnMessageDeletedExEventHandler(string InstanceKey, string ParentEntryID);
    public delegate void IRDOStoreEvents_OnMessageCreatedExEventHandler(string EntryID, string ParentEntryID);
    public delegate void IRDOStoreEvents_OnMessageMovedExEventHandler(string EntryID, string OldParentEntryID, string NewParentEntryID);
    public delegate void IRDOStoreEvents_OnFolderMovedExEventHandler(string EntryID, string OldParentEntryID, string NewParentEntryID);
    public delegate void IRDOStoreEvents_OnSearchCompleteEventHandler(string FolderEntryID);
    public delegate void IRDOStoreEvents_OnFolderMovedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnMessageMovedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnFolderModifiedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnMessageModifiedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnFolderDeletedEventHandler(string InstanceKey);
    public delegate void IRDOStoreEvents_OnMessageDeletedEventHandler(string InstanceKey);
    public delegate void IRDOStoreEvents_OnFolderCopiedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnMessageCopiedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnFolderCreatedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnMessageCreatedEventHandler(string EntryID);
    public delegate void IRDOStoreEvents_OnNewMailEventHandler(string EntryID);
}
