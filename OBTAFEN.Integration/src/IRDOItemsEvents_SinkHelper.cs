/*
 * Receives COM callbacks for the items collection event interface and passes each one to its
 * matching public delegate field. An item add, change or removal, or a whole collection change,
 * reaches whatever handler was assigned. Every field starts null and the cookie starts at zero,
 * and with no handler assigned the callback is dropped.
 */
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
	#region IDispEvent custom event helper

	/// <summary>
	///		This class helps in sinking COM coclass events on interface IRDOItemsEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IRDOItemsEvents_SinkHelper : IRDOItemsEvents
	{
		public int m_dwCookie;
		public IRDOItemsEvents_CollectionModifiedEventHandler m_CollectionModifiedDelegate;
		public IRDOItemsEvents_ItemRemoveEventHandler m_ItemRemoveDelegate;
		public IRDOItemsEvents_ItemAddEventHandler m_ItemAddDelegate;
		public IRDOItemsEvents_ItemChangeEventHandler m_ItemChangeDelegate;

		/// <summary>
		/// The constructor is internal, so only code in this assembly can create the helper.
		/// </summary>
		internal IRDOItemsEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_CollectionModifiedDelegate = null;
			m_ItemRemoveDelegate = null;
			m_ItemAddDelegate = null;
			m_ItemChangeDelegate = null;
		}
		
		public void CollectionModified()
		{
			if(m_CollectionModifiedDelegate != null)
				m_CollectionModifiedDelegate();
		}

		public void ItemRemove(string d)
		{
			if(m_ItemRemoveDelegate != null)
				m_ItemRemoveDelegate(d);
		}

		public void ItemAdd(RDOMail d)
		{
			if(m_ItemAddDelegate != null)
				m_ItemAddDelegate(d);
		}

		public void ItemChange(RDOMail d)
		{
			if(m_ItemChangeDelegate != null)
				m_ItemChangeDelegate(d);
		}
	}

	#endregion
}
