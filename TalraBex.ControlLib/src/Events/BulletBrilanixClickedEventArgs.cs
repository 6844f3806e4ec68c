/*
 * Event arguments that pass one read-only bullet object to handlers. The bullet comes from the
 * constructor or the Bullet setter, and each access writes a trace line.
 */
using System;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	public class BulletBrilanixClickedEventArgs : EventArgs
	{
		#region Attributes
		/// <summary>
		/// Stays null after the parameterless constructor until Bullet is set.
		/// </summary>
		protected IBulletRO mBullet;
		#endregion

		#region Constructors
		public BulletBrilanixClickedEventArgs() : base()
		{
			Trace.Write(eTraceLevel.Details, "Entry: BulletBrilanixClickedEventArgs.BulletBrilanixClickedEventArgs()");
			Trace.Write(eTraceLevel.Details, "Entry: BulletBrilanixClickedEventArgs.BulletBrilanixClickedEventArgs()");
		}
		/// <summary>
		/// Stores the given bullet as it is; a null argument is kept and later returned by Bullet.
		/// </summary>
		public BulletBrilanixClickedEventArgs(IBulletRO xiBullet) : base()
		{
			Trace.Write(eTraceLevel.Details, "Entry: BulletBrilanixClickedEventArgs.BulletBrilanixClickedEventArgs()");

			mBullet = xiBullet;

			Trace.Write(eTraceLevel.Details, "Entry: BulletBrilanixClickedEventArgs.BulletBrilanixClickedEventArgs()");
		}
		#endregion

		#region Properties
		public IBulletRO Bullet
		{
			get
			{
				Trace.Write(eTraceLevel.Internals, "Get the property Bullet");
				return mBullet;
			}
			set
			{
				Trace.Write(eTraceLevel.Method, "Set the property Bullet");
				mBullet = value;
			}
		}

		#endregion
	}
}
