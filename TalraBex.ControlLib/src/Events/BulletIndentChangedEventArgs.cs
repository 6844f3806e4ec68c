/*
 * Event data that pairs a read-only bullet with an indent level; both are set once in the
 * constructor and only exposed through getters.
 */
using System;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Events
{
	public class BulletIndentChangedEventArgs : System.EventArgs
	{
		private int mIndentLevel;
		private IBulletRO mBullet;

		public BulletIndentChangedEventArgs(IBulletRO xiBullet, int xiIndentLevel)
		{
			// Entry and exit trace lines bracket the two assignments.
			Trace.Write(eTraceLevel.ENTRY, "Entry: BulletIndentChangedEventArgs.BulletIndentChangedEventArgs()");
			mIndentLevel = xiIndentLevel;
			mBullet = xiBullet;
			Trace.Write(eTraceLevel.ENTRY, "Exit : BulletIndentChangedEventArgs.BulletIndentChangedEventArgs()");
		}

		public int IndentLevel
		{
			get {return mIndentLevel;}
		}

		public IBulletRO Bullet
		{
			get {return mBullet;}
		}
	}
}
