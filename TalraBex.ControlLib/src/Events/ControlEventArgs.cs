using System;

using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel;

namespace TalraBex.ControlLib.Events
{
	#region Event helper classes
	/// <summary>
	/// This event argument is sent as part of the UDSO import process
	/// and is used to pass the current view state across to the Dashboard view
	/// </summary>
	public class UDSOImportRequestArgs : EventArgs
	{
		/// <summary>
		/// The source and target views plus the activity group are fixed at construction and can
		/// only be read.
		/// </summary>
		private DataModel.UIState.eViewType mSourceView;
		private DataModel.UIState.eViewType mTargetView;
		private IActivityGroupRO mActivityGroup;

		public UDSOImportRequestArgs(DataModel.UIState.eViewType xiSourceView, DataModel.UIState.eViewType xiTargetView,
			IActivityGroupRO xiActivityGroup)
		{
			mSourceView = xiSourceView;
			mTargetView = xiTargetView;
			mActivityGroup = xiActivityGroup;
		}
		public DataModel.UIState.eViewType SourceView
		{
			get
			{
				return mSourceView;
			}
		}

		public DataModel.UIState.eViewType TargetView
		{
			get
			{
				return mTargetView;
			}
		}

		public IActivityGroupRO ActivityGroup
		{
			get
			{
				return mActivityGroup;
			}
		}
	}

	/// <summary>
	/// Event argument class for when timeline bullet editing has
	/// been completed.
	/// </summary>
	public class TimelineBulletEditCompletedEventArgs : EventArgs
	{
		/// <summary>
		/// Tells handlers whether any bullet was changed during the edit that has just finished.
		/// </summary>
		private bool mBulletsChanged;

		public TimelineBulletEditCompletedEventArgs( bool xiBulletsChanged )
		{
			Utils.Trace.Trace.Write( Utils.Trace.eTraceLevel.STACK1, "Entry: TimelineBulletEditCompletedEventArgs.TimelineBulletEditCompletedEventArgs()" );
			mBulletsChanged = xiBulletsChanged;
			Utils.Trace.Trace.Write( Utils.Trace.eTraceLevel.STACK1, "Exit: TimelineBulletEditCompletedEventArgs.TimelineBulletEditCompletedEventArgs()" );
		}

		public bool BulletsChanged
		{
			get
			{
				return mBulletsChanged;
			}
		}
	}

	/// <summary>
	/// Event argument class for when the format of a bullet
	/// has changed.
	/// </summary>
	public class BulletFormatChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Bullet whose format changed, passed to handlers as a read-only view.
		/// </summary>
		private IBulletRO mBullet;

		public BulletFormatChangedEventArgs( IBulletRO xiBullet )
		{
			Utils.Trace.Trace.Write( Utils.Trace.eTraceLevel.STACK1, "Entry: BulletFormatChangedEventArgs.BulletFormatChangedEventArgs()" );

			mBullet = xiBullet;

			Utils.Trace.Trace.Write( Utils.Trace.eTraceLevel.STACK1, "Exit : BulletFormatChangedEventArgs.BulletFormatChangedEventArgs()" );
		}

		public IBulletRO Bullet
		{
			get
			{
				return mBullet;
			}
		}
	}
	#endregion
}
