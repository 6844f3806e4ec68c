using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
	#region IDispEvent custom event helper

	/// <summary>
	///		This class helps in sinking COM coclass events on interface IRDOSessionEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IRDOSessionEvents_SinkHelper : IRDOSessionEvents
	{
		/// <summary>
		/// Cookie is 0 until advise sets it; unadvise needs it to detach this sink.
		/// </summary>
		public int m_dwCookie;
		public IRDOSessionEvents_OnNewMailEventHandler m_OnNewMailDelegate;

		internal IRDOSessionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnNewMailDelegate = null;
		}
		
		/// <summary>
		/// With no handler attached, the new-mail notification is discarded.
		/// </summary>
		public void OnNewMail(string d)
		{
			if(m_OnNewMailDelegate != null)
				m_OnNewMailDelegate(d);
		}
	}

	#endregion
}
