/*
 * Receives COM callbacks for the folder synchronizer event interface and forwards each to its
 * matching public delegate field. A callback whose delegate is null returns at once and leaves its
 * ref arguments as the caller passed them. Handlers are attached by assigning the fields, which
 * start null, while the cookie starts at zero.
 */
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
	#region IDispEvent custom event helper

	/// <summary>
	///		This class helps in sinking COM coclass events on interface IRDOFolderSynchronizerEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IRDOFolderSynchronizerEvents_SinkHelper : IRDOFolderSynchronizerEvents
	{
		public int m_dwCookie;
		public IRDOFolderSynchronizerEvents_OnProgressEventHandler m_OnProgressDelegate;
		public IRDOFolderSynchronizerEvents_OnSyncFolderEventHandler m_OnSyncFolderDelegate;
		public IRDOFolderSynchronizerEvents_OnSyncHiddenItemEventHandler m_OnSyncHiddenItemDelegate;
		public IRDOFolderSynchronizerEvents_OnSyncItemEventHandler m_OnSyncItemDelegate;

		internal IRDOFolderSynchronizerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnProgressDelegate = null;
			m_OnSyncFolderDelegate = null;
			m_OnSyncHiddenItemDelegate = null;
			m_OnSyncItemDelegate = null;
		}
		
		/// <summary>
		/// Any change a handler makes to f reaches the COM caller through the ref parameter.
		/// </summary>
		public void OnProgress(int d, int e, ref bool f)
		{
			if(m_OnProgressDelegate != null)
				m_OnProgressDelegate(d, e, ref f);
		}

		public void OnSyncFolder(RDOSyncFolderItem d, ref bool e)
		{
			if(m_OnSyncFolderDelegate != null)
				m_OnSyncFolderDelegate(d, ref e);
		}

		public void OnSyncHiddenItem(RDOSyncMessageItem d, ref RDOMail e, ref bool f)
		{
			// The handler's out parameter makes it assign e, and that value replaces the caller's.
			if(m_OnSyncHiddenItemDelegate != null)
				m_OnSyncHiddenItemDelegate(d, out e, ref f);
		}

		public void OnSyncItem(RDOSyncMessageItem d, ref RDOMail e, ref bool f)
		{
			if(m_OnSyncItemDelegate != null)
				m_OnSyncItemDelegate(d, out e, ref f);
		}
	}

	#endregion
}
