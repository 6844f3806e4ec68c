using System;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	/// <summary>
	/// This class inherits EventArgs so that the user controls can return next AG's as they pass through the mouse scroll events...
	/// </summary>
	public class AGRequestedEventArgs : EventArgs
	{
		/// <summary>
		/// The group is stored as given, and may be null. Handlers read it through
		/// RequestedActivityGroup.
		/// </summary>
		protected IActivityGroupRO mRequestedActivityGroup;

        /// <summary>
        /// The EventArgs parameters passed when the AG is determined in the user controls
        /// </summary>
        public AGRequestedEventArgs(IActivityGroupRO xiRequestedActivityGroup)
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: AGRequestedEventArgs.NextAGRequestedEventArgs()");
			mRequestedActivityGroup = xiRequestedActivityGroup;
			Trace.Write(eTraceLevel.ENTRY, "Exit: AGRequestedEventArgs.NextAGRequestedEventArgs()");
		}

		public IActivityGroupRO RequestedActivityGroup
		{
			get
			{
				Trace.Write(eTraceLevel.VERBOSE, "Get the property RequestedActivityGroup");
				return mRequestedActivityGroup;
			}
		}
	}
}
