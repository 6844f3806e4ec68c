/*
 * Receives COM callbacks for the mail event interface and relays each one (moved, moved with two
 * strings, closed, deleted or modified) to its own public delegate field. The fields start null
 * and the cookie starts at zero. A callback whose delegate is still null is ignored, so a handler
 * only sees events raised after it is assigned.
 */
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
	#region IDispEvent custom event helper

	/// <summary>
	///		This class helps in sinking COM coclass events on interface IRDOMailEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IRDOMailEvents_SinkHelper : IRDOMailEvents
	{
		public int m_dwCookie;
		public IRDOMailEvents_OnMovedExEventHandler m_OnMovedExDelegate;
		public IRDOMailEvents_OnCloseEventHandler m_OnCloseDelegate;
		public IRDOMailEvents_OnMovedEventHandler m_OnMovedDelegate;
		public IRDOMailEvents_OnDeletedEventHandler m_OnDeletedDelegate;
		public IRDOMailEvents_OnModifiedEventHandler m_OnModifiedDelegate;

		internal IRDOMailEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnMovedExDelegate = null;
			m_OnCloseDelegate = null;
			m_OnMovedDelegate = null;
			m_OnDeletedDelegate = null;
			m_OnModifiedDelegate = null;
		}
		
		/// <summary>
		/// Both strings go to the handler unchanged and in the same order.
		/// </summary>
		public void OnMovedEx(string d, string e)
		{
			if(m_OnMovedExDelegate != null)
				m_OnMovedExDelegate(d, e);
		}

		public void OnClose()
		{
			if(m_OnCloseDelegate != null)
				m_OnCloseDelegate();
		}

		public void OnMoved()
		{
			if(m_OnMovedDelegate != null)
				m_OnMovedDelegate();
		}

		public void OnDeleted()
		{
			if(m_OnDeletedDelegate != null)
				m_OnDeletedDelegate();
		}

		public void OnModified()
		{
			if(m_OnModifiedDelegate != null)
				m_OnModifiedDelegate();
		}
	}

	#endregion
}
