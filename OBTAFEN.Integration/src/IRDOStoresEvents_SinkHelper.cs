/*
 * Implements IRDOStoresEvents by forwarding each of its four callbacks to a matching public
 * delegate field. A callback whose field is null is dropped. Like the store-level helper, it can
 * only be built inside this assembly, and it starts with every field cleared.
 */
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public sealed class IRDOStoresEvents_SinkHelper : IRDOStoresEvents
    {
        public IRDOStoresEvents_CollectionModifiedEventHandler m_CollectionModifiedDelegate;
        public IRDOStoresEvents_StoreRemoveEventHandler m_StoreRemoveDelegate;
        public IRDOStoresEvents_StoreAddEventHandler m_StoreAddDelegate;
        public IRDOStoresEvents_StoreChangeEventHandler m_StoreChangeDelegate;

        public int m_dwCookie;

        internal IRDOStoresEvents_SinkHelper ()
        {
            m_dwCookie = 0;
            m_CollectionModifiedDelegate = null;
            m_StoreRemoveDelegate = null;
            m_StoreAddDelegate = null;
            m_StoreChangeDelegate = null;
        }

        /// <summary>
        /// CollectionModified carries no arguments, so its handler is invoked with none.
        /// </summary>
        public void CollectionModified ()
        {
            if (m_CollectionModifiedDelegate != null)
            {
                m_CollectionModifiedDelegate ();
                return;
            }
        }

        public void StoreRemove (string d)
        {
            if (m_StoreRemoveDelegate != null)
            {
                m_StoreRemoveDelegate (d);
                return;
            }
        }

        /// <summary>
        /// StoreAdd and StoreChange pass an RDOStore object through as received, while StoreRemove
        /// passes only a string.
        /// </summary>
        public void StoreAdd (RDOStore d)
        {
            if (m_StoreAddDelegate != null)
            {
                m_StoreAddDelegate (d);
                return;
            }
        }

        public void StoreChange (RDOStore d)
        {
            if (m_StoreChangeDelegate != null)
            {
                m_StoreChangeDelegate (d);
                return;
            }
        }

    }
}
