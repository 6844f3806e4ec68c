using System;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// Writes an entry trace line when made and an exit trace line when disposed, so a using
	/// block traces the entry and exit of the code it wraps.
	/// </summary>
	public sealed class EntryExitTrace : IDisposable
	{
		private eTraceLevel mLevel;
		private string mName;

		public EntryExitTrace(eTraceLevel xiLevel, string xiName)
		{
			mLevel = xiLevel;
			mName = xiName;
			Trace.Write(mLevel, "Entry: " + mName);
		}

		public void Dispose()
		{
			Trace.Write(mLevel, "Exit: " + mName);
		}
	}
}
