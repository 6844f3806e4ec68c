/*
 * Declares the COM interop wrappers for quick steps, their actions, recipients, recurrence
 * patterns and reminders. Each interface names its class through CoClass, so `new RDOQuickStep()`
 * in C# makes the runtime create the COM object registered under that class's Guid. Every member
 * is `extern` with InternalCall, so the runtime forwards each call to the wrapped COM object, and
 * all behaviour and state live there. The collection classes implement IEnumerable through a
 * GetEnumerator bound to dispatch id -4, the COM enumerator slot, so `foreach` can walk them.
 * Parameters typed `object` are marshaled as VARIANT and strings as BSTR, so a single argument can
 * carry either an index or a name.
 */
namespace OBTAFEN.Integration
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;
    
    
    ///RDOQuickStepActionCategorizeMessageClass
    [CoClass(typeof(RDOQuickStepActionCategorizeMessageClass))]
    [Guid("E30C9868-949A-4BE5-8DD5-BE34B1FDFDF4")]
    [ComImport()]
    public interface RDOQuickStepActionCategorizeMessage : IRDOQuickStepActionCategorizeMessage
    {
    }
    
    ///RDOQuickStepActionClass
    [CoClass(typeof(RDOQuickStepActionClass))]
    [Guid("AE9CED1F-0718-4AF2-BAF3-3511E45FC7FE")]
    [ComImport()]
    public interface RDOQuickStepAction : IRDOQuickStepAction
    {
    }
    
    ///RDOQuickStepActionClearCategoriesClass
    [CoClass(typeof(RDOQuickStepActionClearCategoriesClass))]
    [Guid("70A6F563-6852-403E-A663-9B49A903EC07")]
    [ComImport()]
    public interface RDOQuickStepActionClearCategories : IRDOQuickStepActionClearCategories
    {
    }
    
    ///RDOQuickStepActionClearFlagsClass
    [CoClass(typeof(RDOQuickStepActionClearFlagsClass))]
    [Guid("199C81C1-B9BD-4842-95F7-2ED8DF804B39")]
    [ComImport()]
    public interface RDOQuickStepActionClearFlags : IRDOQuickStepActionClearFlags
    {
    }
    
    ///RDOQuickStepActionCopyToFolderClass
    [CoClass(typeof(RDOQuickStepActionCopyToFolderClass))]
    [Guid("606FBEEC-2B6C-479A-8120-7774C9945788")]
    [ComImport()]
    public interface RDOQuickStepActionCopyToFolder : IRDOQuickStepActionCopyToFolder
    {
    }
    
    ///RDOQuickStepActionCreateAppointmentWithAttachmentClass
    [CoClass(typeof(RDOQuickStepActionCreateAppointmentWithAttachmentClass))]
    [Guid("60790F59-60A8-495E-BF6C-762D2F3CB16C")]
    [ComImport()]
    public interface RDOQuickStepActionCreateAppointmentWithAttachment : IRDOQuickStepActionCreateAppointmentWithAttachment
    {
    }
    
    ///RDOQuickStepActionCreateAppointmentWithTextOfMessageClass
    [CoClass(typeof(RDOQuickStepActionCreateAppointmentWithTextOfMessageClass))]
    [Guid("918E04A9-74AA-4432-8C67-CD0826A26CCF")]
    [ComImport()]
    public interface RDOQuickStepActionCreateAppointmentWithTextOfMessage : IRDOQuickStepActionCreateAppointmentWithTextOfMessage
    {
    }
    
    ///RDOQuickStepActionCreateTaskWithAttachmentClass
    [CoClass(typeof(RDOQuickStepActionCreateTaskWithAttachmentClass))]
    [Guid("9304C718-313F-4C90-8F31-145A0C9AD4E3")]
    [ComImport()]
    public interface RDOQuickStepActionCreateTaskWithAttachment : IRDOQuickStepActionCreateTaskWithAttachment
    {
    }
    
    ///RDOQuickStepActionCreateTaskWithTextOfMessageClass
    [CoClass(typeof(RDOQuickStepActionCreateTaskWithTextOfMessageClass))]
    [Guid("350AFD01-6ADC-49C9-81B0-FBF1FA3D586A")]
    [ComImport()]
    public interface RDOQuickStepActionCreateTaskWithTextOfMessage : IRDOQuickStepActionCreateTaskWithTextOfMessage
    {
    }
    
    ///RDOQuickStepActionDeleteMessageClass
    [CoClass(typeof(RDOQuickStepActionDeleteMessageClass))]
    [Guid("9BAA94A4-96AF-43C8-B31B-C747C66DB75C")]
    [ComImport()]
    public interface RDOQuickStepActionDeleteMessage : IRDOQuickStepActionDeleteMessage
    {
    }
    
    ///RDOQuickStepActionFlagMessageClass
    [CoClass(typeof(RDOQuickStepActionFlagMessageClass))]
    [Guid("5EA85B48-80F1-4F93-BDC7-68C2BC3BE200")]
    [ComImport()]
    public interface RDOQuickStepActionFlagMessage : IRDOQuickStepActionFlagMessage
    {
    }
    
    ///RDOQuickStepActionForwardAsAttachmentClass
    [CoClass(typeof(RDOQuickStepActionForwardAsAttachmentClass))]
    [Guid("86E20715-FE8E-4E6A-B6C3-96649932AE4A")]
    [ComImport()]
    public interface RDOQuickStepActionForwardAsAttachment : IRDOQuickStepActionForwardAsAttachment
    {
    }
    
    ///RDOQuickStepActionForwardClass
    [CoClass(typeof(RDOQuickStepActionForwardClass))]
    [Guid("5CA60195-9B43-40ED-B770-9688BDB08507")]
    [ComImport()]
    public interface RDOQuickStepActionForward : IRDOQuickStepActionForward
    {
    }
    
    ///RDOQuickStepActionIgnoreMessagesInThisConversationClass
    [CoClass(typeof(RDOQuickStepActionIgnoreMessagesInThisConversationClass))]
    [Guid("C61BCE23-0959-4812-B5E3-C479590E19A8")]
    [ComImport()]
    public interface RDOQuickStepActionIgnoreMessagesInThisConversation : IRDOQuickStepActionIgnoreMessagesInThisConversation
    {
    }
    
    ///RDOQuickStepActionMarkAsReadClass
    [CoClass(typeof(RDOQuickStepActionMarkAsReadClass))]
    [Guid("57833896-7096-45FF-919C-BC3D0C77846B")]
    [ComImport()]
    public interface RDOQuickStepActionMarkAsRead : IRDOQuickStepActionMarkAsRead
    {
    }
    
    ///RDOQuickStepActionMarkAsUnreadClass
    [CoClass(typeof(RDOQuickStepActionMarkAsUnreadClass))]
    [Guid("371E2B3E-5644-4750-9F5B-8266B16283E9")]
    [ComImport()]
    public interface RDOQuickStepActionMarkAsUnread : IRDOQuickStepActionMarkAsUnread
    {
    }
    
    ///RDOQuickStepActionMarkCompleteClass
    [CoClass(typeof(RDOQuickStepActionMarkCompleteClass))]
    [Guid("5B9E0BE3-BD6A-448D-B1F6-4BD243EEDA50")]
    [ComImport()]
    public interface RDOQuickStepActionMarkComplete : IRDOQuickStepActionMarkComplete
    {
    }
    
    ///RDOQuickStepActionMoveToFolderClass
    [CoClass(typeof(RDOQuickStepActionMoveToFolderClass))]
    [Guid("4CD95EE3-41A1-4BBD-82C8-A7BAF2FF34CB")]
    [ComImport()]
    public interface RDOQuickStepActionMoveToFolder : IRDOQuickStepActionMoveToFolder
    {
    }
    
    ///RDOQuickStepActionNewMeetingClass
    [CoClass(typeof(RDOQuickStepActionNewMeetingClass))]
    [Guid("CF74807D-7A7E-4E5F-A204-32C3A3E9B42D")]
    [ComImport()]
    public interface RDOQuickStepActionNewMeeting : IRDOQuickStepActionNewMeeting
    {
    }
    
    ///RDOQuickStepActionNewMessageClass
    [CoClass(typeof(RDOQuickStepActionNewMessageClass))]
    [Guid("E3266D40-3664-44FA-8258-838551F4E5FC")]
    [ComImport()]
    public interface RDOQuickStepActionNewMessage : IRDOQuickStepActionNewMessage
    {
    }
    
    ///RDOQuickStepActionPermanentlyDeleteMessageClass
    [CoClass(typeof(RDOQuickStepActionPermanentlyDeleteMessageClass))]
    [Guid("A092732F-142B-4E3D-B8BA-8A620ADDA9F9")]
    [ComImport()]
    public interface RDOQuickStepActionPermanentlyDeleteMessage : IRDOQuickStepActionPermanentlyDeleteMessage
    {
    }
    
    ///RDOQuickStepActionReplyAllClass
    [CoClass(typeof(RDOQuickStepActionReplyAllClass))]
    [Guid("24FA7557-59BE-46DE-B290-4A9455CA2813")]
    [ComImport()]
    public interface RDOQuickStepActionReplyAll : IRDOQuickStepActionReplyAll
    {
    }
    
    ///RDOQuickStepActionReplyClass
    [CoClass(typeof(RDOQuickStepActionReplyClass))]
    [Guid("35114C2B-389C-4762-ADA1-9FB9B8422F8A")]
    [ComImport()]
    public interface RDOQuickStepActionReply : IRDOQuickStepActionReply
    {
    }
    
    ///RDOQuickStepActionReplyWithMeetingClass
    [CoClass(typeof(RDOQuickStepActionReplyWithMeetingClass))]
    [Guid("CCF281F8-1545-4A9F-AB30-1F222EBCF814")]
    [ComImport()]
    public interface RDOQuickStepActionReplyWithMeeting : IRDOQuickStepActionReplyWithMeeting
    {
    }
    
    ///RDOQuickStepActionSetImportanceClass
    [CoClass(typeof(RDOQuickStepActionSetImportanceClass))]
    [Guid("21097B4C-5589-42E8-9B8F-244DE64F2AC1")]
    [ComImport()]
    public interface RDOQuickStepActionSetImportance : IRDOQuickStepActionSetImportance
    {
    }
    
    ///RDOQuickStepActionsClass
    [CoClass(typeof(RDOQuickStepActionsClass))]
    [Guid("9EA33819-6E5D-47FF-978B-B90740FB15AE")]
    [ComImport()]
    public interface RDOQuickStepActions : IRDOQuickStepActions
    {
    }
    
    ///RDOQuickStepClass
    [CoClass(typeof(RDOQuickStepClass))]
    [Guid("4FD6CB21-DE1A-4511-A6CA-A60FAF89C8F2")]
    [ComImport()]
    public interface RDOQuickStep : IRDOQuickStep
    {
    }
    
    ///RDOQuickStepsClass
    [CoClass(typeof(RDOQuickStepsClass))]
    [Guid("3C460767-7941-42F2-B778-60C998430482")]
    [ComImport()]
    public interface RDOQuickSteps : IRDOQuickSteps
    {
    }
    
    ///RDORecipientClass
    [CoClass(typeof(RDORecipientClass))]
    [Guid("85DF5E8D-E157-49B0-ABCE-8783903BF44F")]
    [ComImport()]
    public interface RDORecipient : IRDORecipient
    {
    }
    
    ///RDORecipientsClass
    [CoClass(typeof(RDORecipientsClass))]
    [Guid("B32BED47-05E6-402A-9B58-01CA29EA8A83")]
    [ComImport()]
    public interface RDORecipients : IRDORecipients
    {
    }
    
    ///RDORecurrencePatternClass
    [CoClass(typeof(RDORecurrencePatternClass))]
    [Guid("B82F3915-0BB0-44F2-BD3B-E038D7B50864")]
    [ComImport()]
    public interface RDORecurrencePattern : IRDORecurrencePattern
    {
    }
    
    ///RDOReminderClass
    [CoClass(typeof(RDOReminderClass))]
    [Guid("F9BE3B14-ECB2-4C36-A19C-298D2E4330C8")]
    [ComImport()]
    public interface RDOReminder : IRDOReminder
    {
    }
    
    /// <summary>
    /// The Guid on a ComImport class serves as the CLSID used for creation. ClassInterfaceType.None
    /// means no class interface is generated, so callers reach members only through the interfaces
    /// listed.
    /// </summary>
    [ComImport()]
    [Guid("E30C9868-949A-4BE5-8DD5-BE34B1FDFDF4")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionCategorizeMessageClass : IRDOQuickStepActionCategorizeMessage, RDOQuickStepActionCategorizeMessage
    {
        /// <summary>
        /// An extern InternalCall member has no managed body. The call goes to the COM object, and
        /// a failing HRESULT surfaces as a COMException or a mapped .NET exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// RDOQuickStepActionsClass.Item and Add both return IRDOQuickStepAction, the interface this
    /// class implements. Code reading actions from that collection therefore works through this
    /// interface without knowing each action's kind.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AE9CED1F-0718-4AF2-BAF3-3511E45FC7FE")]
    public class RDOQuickStepActionClass : IRDOQuickStepAction, RDOQuickStepAction
    {
        /// <summary>
        /// Delete carries dispatch id 1610743821 in every action class here, so a late-bound call
        /// by that id reaches Delete whichever action class the object is. Changing an id breaks
        /// IDispatch callers that bind by number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// Converting an IRDOQuickStepAction to IRDOQuickStepActionClearCategories makes the runtime
    /// call QueryInterface on the COM object. If the object lacks that interface, a direct cast
    /// throws InvalidCastException, while `as` yields null and `is` yields false.
    /// </summary>
    [ComImport()]
    [Guid("70A6F563-6852-403E-A663-9B49A903EC07")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionClearCategoriesClass : IRDOQuickStepActionClearCategories, RDOQuickStepActionClearCategories
    {
        /// <summary>
        /// The managed wrapper keeps its COM reference after Delete returns, until it is finalized
        /// or released with Marshal.ReleaseComObject. Delete is only a call on the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// If no COM server is registered for this class's Guid, creating the object with `new` on its
    /// CoClass interface throws a COMException. This happens at construction, before any member is
    /// called.
    /// </summary>
    [ComImport()]
    [Guid("199C81C1-B9BD-4842-95F7-2ED8DF804B39")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionClearFlagsClass : IRDOQuickStepActionClearFlags, RDOQuickStepActionClearFlags
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// The class body holds no fields, so any rule about this action's settings is kept by the COM
    /// object rather than by managed code.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("606FBEEC-2B6C-479A-8120-7774C9945788")]
    public class RDOQuickStepActionCopyToFolderClass : IRDOQuickStepActionCopyToFolder, RDOQuickStepActionCopyToFolder
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// The pairing runs both ways: the interface's CoClass attribute names this class, and this
    /// class lists that interface among those it implements. Renaming either one means updating the
    /// other.
    /// </summary>
    [ComImport()]
    [Guid("60790F59-60A8-495E-BF6C-762D2F3CB16C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionCreateAppointmentWithAttachmentClass : IRDOQuickStepActionCreateAppointmentWithAttachment, RDOQuickStepActionCreateAppointmentWithAttachment
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// Like the other action classes, this class declares only Delete at class level.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("918E04A9-74AA-4432-8C67-CD0826A26CCF")]
    public class RDOQuickStepActionCreateAppointmentWithTextOfMessageClass : IRDOQuickStepActionCreateAppointmentWithTextOfMessage, RDOQuickStepActionCreateAppointmentWithTextOfMessage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// The COM object behind this wrapper is created only through the CoClass interface or reached
    /// through the actions collection; the wrapper adds no construction logic.
    /// </summary>
    [ComImport()]
    [Guid("9304C718-313F-4C90-8F31-145A0C9AD4E3")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionCreateTaskWithAttachmentClass : IRDOQuickStepActionCreateTaskWithAttachment, RDOQuickStepActionCreateTaskWithAttachment
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [Guid("350AFD01-6ADC-49C9-81B0-FBF1FA3D586A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionCreateTaskWithTextOfMessageClass : IRDOQuickStepActionCreateTaskWithTextOfMessage, RDOQuickStepActionCreateTaskWithTextOfMessage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// A Delete-named action class still follows the same pattern. Its own Delete call acts on the
    /// action object itself, through the shared dispatch id.
    /// </summary>
    [ComImport()]
    [Guid("9BAA94A4-96AF-43C8-B31B-C747C66DB75C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionDeleteMessageClass : IRDOQuickStepActionDeleteMessage, RDOQuickStepActionDeleteMessage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5EA85B48-80F1-4F93-BDC7-68C2BC3BE200")]
    public class RDOQuickStepActionFlagMessageClass : IRDOQuickStepActionFlagMessage, RDOQuickStepActionFlagMessage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// The class Guid, the wrapper interface Guid and the COM registration must stay aligned, or
    /// creation and QueryInterface fail at run time rather than at compile time.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("86E20715-FE8E-4E6A-B6C3-96649932AE4A")]
    public class RDOQuickStepActionForwardAsAttachmentClass : IRDOQuickStepActionForwardAsAttachment, RDOQuickStepActionForwardAsAttachment
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [Guid("5CA60195-9B43-40ED-B770-9688BDB08507")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionForwardClass : IRDOQuickStepActionForward, RDOQuickStepActionForward
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// This class follows the same shape as the other action classes: no state, one extern Delete.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C61BCE23-0959-4812-B5E3-C479590E19A8")]
    public class RDOQuickStepActionIgnoreMessagesInThisConversationClass : IRDOQuickStepActionIgnoreMessagesInThisConversation, RDOQuickStepActionIgnoreMessagesInThisConversation
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("57833896-7096-45FF-919C-BC3D0C77846B")]
    public class RDOQuickStepActionMarkAsReadClass : IRDOQuickStepActionMarkAsRead, RDOQuickStepActionMarkAsRead
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// `is` and `as` tests against this class or its interfaces each make a QueryInterface round
    /// trip to the COM object. Repeated tests in a loop repeat that call.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("371E2B3E-5644-4750-9F5B-8266B16283E9")]
    public class RDOQuickStepActionMarkAsUnreadClass : IRDOQuickStepActionMarkAsUnread, RDOQuickStepActionMarkAsUnread
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5B9E0BE3-BD6A-448D-B1F6-4BD243EEDA50")]
    public class RDOQuickStepActionMarkCompleteClass : IRDOQuickStepActionMarkComplete, RDOQuickStepActionMarkComplete
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// This action wrapper carries no managed state, so two wrappers for the same COM action see
    /// the same data.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4CD95EE3-41A1-4BBD-82C8-A7BAF2FF34CB")]
    public class RDOQuickStepActionMoveToFolderClass : IRDOQuickStepActionMoveToFolder, RDOQuickStepActionMoveToFolder
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CF74807D-7A7E-4E5F-A204-32C3A3E9B42D")]
    public class RDOQuickStepActionNewMeetingClass : IRDOQuickStepActionNewMeeting, RDOQuickStepActionNewMeeting
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// The class name ends in Class, while the plain interface RDOQuickStepActionNewMessage is the
    /// type intended for `new` through CoClass.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E3266D40-3664-44FA-8258-838551F4E5FC")]
    public class RDOQuickStepActionNewMessageClass : IRDOQuickStepActionNewMessage, RDOQuickStepActionNewMessage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// This class follows the same extern-only pattern, with the shared Delete dispatch id.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A092732F-142B-4E3D-B8BA-8A620ADDA9F9")]
    public class RDOQuickStepActionPermanentlyDeleteMessageClass : IRDOQuickStepActionPermanentlyDeleteMessage, RDOQuickStepActionPermanentlyDeleteMessage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// This is the ReplyAll wrapper, with the same single-member shape as the other action classes.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("24FA7557-59BE-46DE-B290-4A9455CA2813")]
    public class RDOQuickStepActionReplyAllClass : IRDOQuickStepActionReplyAll, RDOQuickStepActionReplyAll
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("35114C2B-389C-4762-ADA1-9FB9B8422F8A")]
    public class RDOQuickStepActionReplyClass : IRDOQuickStepActionReply, RDOQuickStepActionReply
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// This class follows the same pattern, and objects of it can be obtained from the actions
    /// collection by cast after Item or Add.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CCF281F8-1545-4A9F-AB30-1F222EBCF814")]
    public class RDOQuickStepActionReplyWithMeetingClass : IRDOQuickStepActionReplyWithMeeting, RDOQuickStepActionReplyWithMeeting
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// SetImportance is the last specific action wrapper in this file. The collection class that
    /// hands out these actions follows.
    /// </summary>
    [ComImport()]
    [Guid("21097B4C-5589-42E8-9B8F-244DE64F2AC1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOQuickStepActionSetImportanceClass : IRDOQuickStepActionSetImportance, RDOQuickStepActionSetImportance
    {
        /// <summary>
        /// As in each action class, failures in Delete reach the caller only as exceptions from the
        /// COM call, since nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        public virtual extern void Delete();
    }
    
    /// <summary>
    /// Implementing IEnumerable lets `foreach` walk the actions. The runtime adapts the COM
    /// enumerator returned by GetEnumerator to IEnumerator, and items arrive as `object`, so they
    /// need a cast.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9EA33819-6E5D-47FF-978B-B90740FB15AE")]
    public class RDOQuickStepActionsClass : IEnumerable, IRDOQuickStepActions, RDOQuickStepActions
    {
        /// <summary>
        /// Item takes a plain int, unlike RDOQuickStepsClass.Item, which takes a VARIANT. The
        /// result is marshaled as an interface pointer and wrapped as IRDOQuickStepAction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IRDOQuickStepAction Item([In] int Index);
        
        /// <summary>
        /// FHidden marks the enumerator as hidden in the type library, so browsers omit it.
        /// Dispatch id -4 is the standard COM _NewEnum id that enumeration relies on.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// ActionKind passes as its underlying integer value. The return type is
        /// IRDOQuickStepAction whatever kind is passed, so reaching a kind-specific interface takes
        /// a cast, which triggers QueryInterface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IRDOQuickStepAction Add([In] rdoQuickStepActionKind ActionKind);
        
        /// <summary>
        /// Remove identifies the action only by integer index, the same argument type Item takes in
        /// this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        public virtual extern void Remove([In] int Index);
    }
    
    /// <summary>
    /// DefaultMember("Name") makes Name the default member. Reflection calls such as InvokeMember
    /// with an empty member name, and late-bound callers, use it when no member is named.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4FD6CB21-DE1A-4511-A6CA-A60FAF89C8F2")]
    [DefaultMember("Name")]
    public class RDOQuickStepClass : IRDOQuickStep, RDOQuickStep
    {
        /// <summary>
        /// Delete on a quick step uses its own dispatch id, not the one the action classes use.
        /// Dispatch ids belong to each interface, so late-bound callers cannot assume one id for
        /// Delete across types.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Save takes no arguments and returns nothing; a failure shows up only as an exception
        /// from the COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743815)]
        public virtual extern void Save();
    }
    
    /// <summary>
    /// Like the actions collection, this class enumerates through a COM enumerator. Its Item and
    /// Add, however, return the RDOQuickStep wrapper interface rather than an IRDO interface.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3C460767-7941-42F2-B778-60C998430482")]
    public class RDOQuickStepsClass : IEnumerable, IRDOQuickSteps, RDOQuickSteps
    {
        /// <summary>
        /// IndexOrName is marshaled as a VARIANT: a C# int arrives as VT_I4 and a string as
        /// VT_BSTR. Both therefore reach the same COM method, which decides how to read them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOQuickStep Item([In] [MarshalAs(UnmanagedType.Struct)] object IndexOrName);
        
        /// <summary>
        /// Name crosses as a BSTR, and a null C# string is passed as a null BSTR. The new quick
        /// step comes back wrapped as RDOQuickStep.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOQuickStep Add([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// This enumerator follows the same pattern as in RDOQuickStepActionsClass: dispatch id -4,
        /// hidden from browsers, with items returned as `object`.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// Item accepts a name or an index, but Remove accepts only an int. Removing a quick step
        /// known by name therefore requires its index first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        public virtual extern void Remove([In] int Index);
        
        /// <summary>
        /// RestoreDefaults has no parameters and no result, so its outcome can only be seen by
        /// reading the collection afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        public virtual extern void RestoreDefaults();
    }
    
    [ComImport()]
    [Guid("85DF5E8D-E157-49B0-ABCE-8783903BF44F")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class RDORecipientClass : IRDORecipient, RDORecipient
    {
        /// <summary>
        /// Recipient members use small dispatch ids such as 110, unrelated to the large ids on the
        /// quick-step types. Each interface numbers its own members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(110)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Both arguments are optional VARIANTs that C# callers may omit. The bool result is
        /// marshaled from the COM method's VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        public virtual extern bool Resolve([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ShowDialog, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ParentWndHandle);
        
        /// <summary>
        /// Start is marshaled as an OLE Automation DATE. MinPerChar is a plain int, CompleteFormat
        /// is an optional VARIANT, and the result string comes back as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string FreeBusy([In] DateTime Start, [In] int MinPerChar, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object CompleteFormat);
    }
    
    /// <summary>
    /// Besides IEnumerable, this recipient collection exposes GetFirst, GetNext, GetPrevious and
    /// GetLast, each returning an RDORecipient wrapper.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B32BED47-05E6-402A-9B58-01CA29EA8A83")]
    public class RDORecipientsClass : IEnumerable, IRDORecipients, RDORecipients
    {
        /// <summary>
        /// Source is a VARIANT, so it can carry a string or a COM object reference. The COM side
        /// decides how to interpret it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient Add([In] [MarshalAs(UnmanagedType.Struct)] object Source);
        
        /// <summary>
        /// Remove takes an int while Item takes a VARIANT, so only Item can be called with a
        /// non-numeric key.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(84)]
        public virtual extern void Remove([In] int Index);
        
        /// <summary>
        /// Index is a VARIANT despite its name, so the COM object receives whatever type the caller
        /// passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient Item([In] [MarshalAs(UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Unlike the quick-step collections, this GetEnumerator is not flagged hidden, but it uses
        /// the same dispatch id -4, so `foreach` works the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// Only Name is required. Address, AddressType and Type are optional VARIANTs that may be
        /// omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient AddEx([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Address, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object AddressType, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Type);
        
        /// <summary>
        /// ResolveAll takes the same two optional VARIANT arguments and returns the same bool as
        /// RDORecipientClass.Resolve, but is called on the whole collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern bool ResolveAll([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ShowDialog, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ParentWndHandle);
        
        /// <summary>
        /// Clear takes no arguments and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void Clear();
        
        /// <summary>
        /// GetFirst's dispatch id equals the one the action classes use for Delete. Since dispatch
        /// ids only have meaning within one interface, the two do not clash.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient GetFirst();
        
        /// <summary>
        /// GetLast's dispatch id follows GetFirst's. Late-bound callers depend on each of these
        /// four ids staying as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743822)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient GetLast();
        
        /// <summary>
        /// GetNext and GetPrevious take no arguments and the class holds no fields, so the position
        /// they move from is kept inside the COM object, not in this wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743823)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient GetNext();
        
        /// <summary>
        /// Each of the four walking methods returns an interface pointer wrapped as RDORecipient.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743824)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDORecipient GetPrevious();
    }
    
    /// <summary>
    /// This class is the recurrence pattern wrapper and declares one extern method at class level.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B82F3915-0BB0-44F2-BD3B-E038D7B50864")]
    public class RDORecurrencePatternClass : IRDORecurrencePattern, RDORecurrencePattern
    {
        /// <summary>
        /// StartDateOrIndex is a VARIANT: a C# DateTime arrives as VT_DATE and an int as VT_I4. The
        /// result is wrapped as RDOMail.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743837)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOMail GetOccurence([In] [MarshalAs(UnmanagedType.Struct)] object StartDateOrIndex);
    }
    
    /// <summary>
    /// This class is the reminder wrapper, with two extern actions and no managed state.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F9BE3B14-ECB2-4C36-A19C-298D2E4330C8")]
    public class RDOReminderClass : IRDOReminder, RDOReminder
    {
        /// <summary>
        /// Dismiss takes no input; failures reach the caller only as exceptions from the COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void Dismiss();
        
        /// <summary>
        /// SnoozeTime is a VARIANT, so whatever C# value is passed is converted by the default
        /// object-to-VARIANT rules before the COM object sees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void Snooze([In] [MarshalAs(UnmanagedType.Struct)] object SnoozeTime);
    }
}
