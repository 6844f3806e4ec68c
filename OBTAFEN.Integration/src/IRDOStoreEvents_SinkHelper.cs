/*
 * Implements the IRDOStoreEvents callback interface by passing each call on to a delegate held in
 * a public field. The constructor is internal, so only this assembly can create the helper. Every
 * delegate field starts out null, and a callback whose field is still null returns without doing
 * anything. The arguments of each callback go to the handler unchanged and in the same order. The
 * int m_dwCookie sits beside the delegates and is only given its starting value here.
 */
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    /// <summary>
    /// ClassInterfaceType.None keeps the runtime from generating a class interface, so COM sees the
    /// helper through IRDOStoreEvents.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public sealed class IRDOStoreEvents_SinkHelper : IRDOStoreEvents
    {
        /// <summary>
        /// There is one public delegate per callback method. The Ex variants take two or three
        /// strings and the others take one, matching the parameters of the method that invokes
        /// them.
        /// </summary>
        public IRDOStoreEvents_OnMessageModifiedExEventHandler m_OnMessageModifiedExDelegate;
        public IRDOStoreEvents_OnMessageDeletedExEventHandler m_OnMessageDeletedExDelegate;
        public IRDOStoreEvents_OnMessageCreatedExEventHandler m_OnMessageCreatedExDelegate;
        public IRDOStoreEvents_OnMessageMovedExEventHandler m_OnMessageMovedExDelegate;
        public IRDOStoreEvents_OnFolderMovedExEventHandler m_OnFolderMovedExDelegate;
        public IRDOStoreEvents_OnSearchCompleteEventHandler m_OnSearchCompleteDelegate;
        public IRDOStoreEvents_OnFolderMovedEventHandler m_OnFolderMovedDelegate;
        public IRDOStoreEvents_OnMessageMovedEventHandler m_OnMessageMovedDelegate;
        public IRDOStoreEvents_OnFolderModifiedEventHandler m_OnFolderModifiedDelegate;
        public IRDOStoreEvents_OnMessageModifiedEventHandler m_OnMessageModifiedDelegate;
        public IRDOStoreEvents_OnFolderDeletedEventHandler m_OnFolderDeletedDelegate;
        public IRDOStoreEvents_OnMessageDeletedEventHandler m_OnMessageDeletedDelegate;
        public IRDOStoreEvents_OnFolderCopiedEventHandler m_OnFolderCopiedDelegate;
        public IRDOStoreEvents_OnMessageCopiedEventHandler m_OnMessageCopiedDelegate;
        public IRDOStoreEvents_OnFolderCreatedEventHandler m_OnFolderCreatedDelegate;
        public IRDOStoreEvents_OnMessageCreatedEventHandler m_OnMessageCreatedDelegate;
        public IRDOStoreEvents_OnNewMailEventHandler m_OnNewMailDelegate;

        public int m_dwCookie;

        /// <summary>
        /// Clears the cookie and every delegate, so each callback does nothing until a handler is
        /// assigned to its field.
        /// </summary>
        internal IRDOStoreEvents_SinkHelper ()
        {
            m_dwCookie = 0;
            m_OnMessageModifiedExDelegate = null;
            m_OnMessageDeletedExDelegate = null;
            m_OnMessageCreatedExDelegate = null;
            m_OnMessageMovedExDelegate = null;
            m_OnFolderMovedExDelegate = null;
            m_OnSearchCompleteDelegate = null;
            m_OnFolderMovedDelegate = null;
            m_OnMessageMovedDelegate = null;
            m_OnFolderModifiedDelegate = null;
            m_OnMessageModifiedDelegate = null;
            m_OnFolderDeletedDelegate = null;
            m_OnMessageDeletedDelegate = null;
            m_OnFolderCopiedDelegate = null;
            m_OnMessageCopiedDelegate = null;
            m_OnFolderCreatedDelegate = null;
            m_OnMessageCreatedDelegate = null;
            m_OnNewMailDelegate = null;
        }

        /// <summary>
        /// The handler is invoked only when one is set; otherwise the call has no effect. A
        /// delegate holding several handlers runs them in order, and an exception from one stops
        /// the rest and propagates back to the caller of this method.
        /// </summary>
        public void OnMessageModifiedEx (string d, string e)
        {
            if (m_OnMessageModifiedExDelegate != null)
            {
                m_OnMessageModifiedExDelegate (d, e);
                return;
            }
        }

        /// <summary>
        /// Forwards the two strings d and e to the handler exactly as received.
        /// </summary>
        public void OnMessageDeletedEx (string d, string e)
        {
            if (m_OnMessageDeletedExDelegate != null)
            {
                m_OnMessageDeletedExDelegate (d, e);
                return;
            }
        }

        public void OnMessageCreatedEx (string d, string e)
        {
            if (m_OnMessageCreatedExDelegate != null)
            {
                m_OnMessageCreatedExDelegate (d, e);
                return;
            }
        }

        /// <summary>
        /// The three-argument form passes d, e and f on in the order it received them.
        /// </summary>
        public void OnMessageMovedEx (string d, string e, string f)
        {
            if (m_OnMessageMovedExDelegate != null)
            {
                m_OnMessageMovedExDelegate (d, e, f);
                return;
            }
        }

        public void OnFolderMovedEx (string d, string e, string f)
        {
            if (m_OnFolderMovedExDelegate != null)
            {
                m_OnFolderMovedExDelegate (d, e, f);
                return;
            }
        }

        /// <summary>
        /// OnSearchComplete reaches its handler only when m_OnSearchCompleteDelegate is set.
        /// Assigning any other field has no effect on it.
        /// </summary>
        public void OnSearchComplete (string d)
        {
            if (m_OnSearchCompleteDelegate != null)
            {
                m_OnSearchCompleteDelegate (d);
                return;
            }
        }

        /// <summary>
        /// The one-string OnFolderMoved and the three-string OnFolderMovedEx are separate callbacks
        /// with separate fields, so a handler set for one never fires for the other.
        /// </summary>
        public void OnFolderMoved (string d)
        {
            if (m_OnFolderMovedDelegate != null)
            {
                m_OnFolderMovedDelegate (d);
                return;
            }
        }

        /// <summary>
        /// OnMessageMoved and OnMessageMovedEx are likewise independent. To see both, a handler has
        /// to be assigned to each field.
        /// </summary>
        public void OnMessageMoved (string d)
        {
            if (m_OnMessageMovedDelegate != null)
            {
                m_OnMessageMovedDelegate (d);
                return;
            }
        }

        public void OnFolderModified (string d)
        {
            if (m_OnFolderModifiedDelegate != null)
            {
                m_OnFolderModifiedDelegate (d);
                return;
            }
        }

        /// <summary>
        /// OnMessageModified is separate from OnMessageModifiedEx in the same way. Only the field
        /// matching the callback that actually arrives is consulted.
        /// </summary>
        public void OnMessageModified (string d)
        {
            if (m_OnMessageModifiedDelegate != null)
            {
                m_OnMessageModifiedDelegate (d);
                return;
            }
        }

        public void OnFolderDeleted (string d)
        {
            if (m_OnFolderDeletedDelegate != null)
            {
                m_OnFolderDeletedDelegate (d);
                return;
            }
        }

        public void OnMessageDeleted (string d)
        {
            if (m_OnMessageDeletedDelegate != null)
            {
                m_OnMessageDeletedDelegate (d);
                return;
            }
        }

        /// <summary>
        /// The folder and message copy callbacks each forward a single string, and they use
        /// separate fields.
        /// </summary>
        public void OnFolderCopied (string d)
        {
            if (m_OnFolderCopiedDelegate != null)
            {
                m_OnFolderCopiedDelegate (d);
                return;
            }
        }

        public void OnMessageCopied (string d)
        {
            if (m_OnMessageCopiedDelegate != null)
            {
                m_OnMessageCopiedDelegate (d);
                return;
            }
        }

        public void OnFolderCreated (string d)
        {
            if (m_OnFolderCreatedDelegate != null)
            {
                m_OnFolderCreatedDelegate (d);
                return;
            }
        }

        public void OnMessageCreated (string d)
        {
            if (m_OnMessageCreatedDelegate != null)
            {
                m_OnMessageCreatedDelegate (d);
                return;
            }
        }

        /// <summary>
        /// OnNewMail follows the same null check as every other callback. With no handler assigned,
        /// the event is discarded and nothing is kept.
        /// </summary>
        public void OnNewMail (string d)
        {
            if (m_OnNewMailDelegate != null)
            {
                m_OnNewMailDelegate (d);
                return;
            }
        }

    }
}
