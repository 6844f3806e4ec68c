/*
 * Receives IRDOFoldersEvents callbacks and relays each one to its own public delegate field. An
 * unassigned delegate makes that callback a no-op. All four delegates start null and the cookie
 * starts at zero, so nothing is forwarded until a caller assigns a handler.
 */
namespace OBTAFEN.Integration
{
using System.Runtime.InteropServices;

    /// <summary>
    /// No class interface is generated, so COM reaches this object only through IRDOFoldersEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IRDOFoldersEvents_SinkHelper : IRDOFoldersEvents
    {
        public IRDOFoldersEvents_CollectionModifiedEventHandler m_CollectionModifiedDelegate;

        public IRDOFoldersEvents_FolderRemoveEventHandler m_FolderRemoveDelegate;

        public IRDOFoldersEvents_FolderAddEventHandler m_FolderAddDelegate;

        public IRDOFoldersEvents_FolderChangeEventHandler m_FolderChangeDelegate;

        public int m_dwCookie;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the sink.
        /// </summary>
        internal IRDOFoldersEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_CollectionModifiedDelegate = null;
            m_FolderRemoveDelegate = null;
            m_FolderAddDelegate = null;
            m_FolderChangeDelegate = null;
        }

        public void CollectionModified()
        {
            if (m_CollectionModifiedDelegate != null)
            {
                m_CollectionModifiedDelegate();
                return;
            }
        }

        /// <summary>
        /// The removed folder arrives as a string, while FolderAdd and FolderChange pass an
        /// RDOFolder object straight through.
        /// </summary>
        public void FolderRemove(string d)
        {
            if (m_FolderRemoveDelegate != null)
            {
                m_FolderRemoveDelegate(d);
                return;
            }
        }

        public void FolderAdd(RDOFolder d)
        {
            if (m_FolderAddDelegate != null)
            {
                m_FolderAddDelegate(d);
                return;
            }
        }

        public void FolderChange(RDOFolder d)
        {
            if (m_FolderChangeDelegate != null)
            {
                m_FolderChangeDelegate(d);
                return;
            }
        }
    }
}
