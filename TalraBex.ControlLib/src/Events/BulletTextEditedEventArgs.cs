/*
 * Carries a read-only bullet and its current text to handlers of a bullet text edit. Both values
 * start null and are set through the properties after construction, with each get and set written
 * to the trace log.
 */
using System;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Events
{
	public class BulletTextEditedEventArgs : EventArgs
	{
		private IBulletRO mBullet;
		private string mCurrentBulletText;
		/// <summary>
		/// The constructor only traces entry and exit, leaving both fields null until they are
		/// assigned.
		/// </summary>
		public BulletTextEditedEventArgs()
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletTextEditedEventArgs.BulletTextEditedEventArgs()");
			
			Trace.Write(eTraceLevel.Exit, "Exit: BulletTextEditedEventArgs.BulletTextEditedEventArgs()");			
		}

		public IBulletRO Bullet
		{
			get
			{
				Trace.Write(eTraceLevel.Entry, "Get the property Bullet");
				
				return mBullet;
			}

			set
			{
				Trace.Write(eTraceLevel.Debug, "Set the property Bullet");
				
				mBullet = value;
			}
		}

		public string CurrentBulletText
		{
			get
			{
				Trace.Write(eTraceLevel.Entry, "Get the CurrentBulletText property");
				return mCurrentBulletText;
			}

			set
			{
				Trace.Write(eTraceLevel.Debug, "Set the CurrentBulletText property");
				mCurrentBulletText = value;
			}
		}
	}
}
