/*
 * Receives IRDOFolderEvents callbacks and forwards each one to a matching public delegate field,
 * so callers subscribe by assigning those fields. All delegates start null and the cookie starts
 * at zero. A callback with no delegate assigned does nothing.
 */
namespace OBTAFEN.Integration
{
using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so COM sees the object
    /// only through IRDOFolderEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IRDOFolderEvents_SinkHelper : IRDOFolderEvents
    {
        public IRDOFolderEvents_OnMovedExEventHandler m_OnMovedExDelegate;

        public IRDOFolderEvents_OnSearchCompleteEventHandler m_OnSearchCompleteDelegate;

        public IRDOFolderEvents_OnMovedEventHandler m_OnMovedDelegate;

        public IRDOFolderEvents_OnDeletedEventHandler m_OnDeletedDelegate;

        public IRDOFolderEvents_OnModifiedEventHandler m_OnModifiedDelegate;

        /// <summary>
        /// Holds an integer cookie. The constructor sets it to zero, and nothing in this class
        /// reads or changes it.
        /// </summary>
        public int m_dwCookie;

        internal IRDOFolderEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnMovedExDelegate = null;
            m_OnSearchCompleteDelegate = null;
            m_OnMovedDelegate = null;
            m_OnDeletedDelegate = null;
            m_OnModifiedDelegate = null;
        }

        /// <summary>
        /// Passes both strings, unchanged and in the same order, to the assigned delegate.
        /// </summary>
        public void OnMovedEx(string d, string e)
        {
            if (m_OnMovedExDelegate != null)
            {
                m_OnMovedExDelegate(d, e);
                return;
            }
        }

        public void OnSearchComplete()
        {
            if (m_OnSearchCompleteDelegate != null)
            {
                m_OnSearchCompleteDelegate();
                return;
            }
        }

        public void OnMoved()
        {
            if (m_OnMovedDelegate != null)
            {
                m_OnMovedDelegate();
                return;
            }
        }

        public void OnDeleted()
        {
            if (m_OnDeletedDelegate != null)
            {
                m_OnDeletedDelegate();
                return;
            }
        }

        public void OnModified()
        {
            if (m_OnModifiedDelegate != null)
            {
                m_OnModifiedDelegate();
                return;
            }
        }
    }
}
