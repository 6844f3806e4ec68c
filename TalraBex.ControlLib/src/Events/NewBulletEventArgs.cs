using System;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	/// <summary>
	/// Arguments for newbullet events. a newbullet event is received when the cursor is at the end of a bullet and a keypress for INSERT is received
	/// </summary>
	public class NewBulletEventArgs : System.EventArgs
	{
        private IBulletRO mBulletRequestingNew;
        private int mCursorPosition;
        private string mCurrentBulletText;

		/// <summary>
		/// All three properties keep their defaults (null, 0, null) until the raiser sets them, so
		/// handlers cannot assume they are filled in.
		/// </summary>
		public NewBulletEventArgs()
		{
            Trace.Write(eTraceLevel.INFORMATION, "Entry: NewBulletEventArgs.NewBulletEventArgs()");

            Trace.Write(eTraceLevel.INFORMATION, "Exit: NewBulletEventArgs.NewBulletEventArgs()");
		}

        /// <summary>
        /// The bullet that needs a new bullet created after it
        /// </summary>
        public IBulletRO BulletRequestingNew
        {
            get 
            {
                Trace.Write(eTraceLevel.DEBUG, "Get the BulletRequestNew property");

                return mBulletRequestingNew; 
            }

            set
            {
                Trace.Write(eTraceLevel.VERBOSE, "Set the BulletRequestingNew property");

                mBulletRequestingNew = value;
            }
        }

        /// <summary>
        /// Where we need to split this bullet
        /// </summary>
        public int CursorPosition
        {
            get 
            {
                Trace.Write(eTraceLevel.DEBUG, "Get the CursorPosition property");

                return mCursorPosition; 
            }

            set
            {
                Trace.Write(eTraceLevel.VERBOSE, "Set the CursorPosition property");

                // No range check is made; a position past the end of CurrentBulletText is accepted
                // as it stands.
                mCursorPosition = value;
            }
        }

        /// <summary>
        /// The bullet's text as it was when the key was pressed, which may differ from the text
        /// stored on BulletRequestingNew.
        /// </summary>
        public string CurrentBulletText
        {
            get
            {
                Trace.Write(eTraceLevel.DEBUG, "Get the property CurrentBulletText");

                return mCurrentBulletText;
            }
            set
            {
                Trace.Write(eTraceLevel.VERBOSE, "Set the property CurrentBulletText");

                mCurrentBulletText = value; 
            }
        }
        

	}
}
