using System;


namespace TalraBex.ControlLib.Events
{
    using TalraBex.DataModel.Objects;
    using TalraBex.DataModel.Objects.ReadOnly;
    using TalraBex.Utils.Trace;
    using TalraBex.DataModel;
    using TalraBex.DataModel.Collections;

    /// <summary>
    /// This class has a set of properties to explain and hold data about
    /// BulletAppended events of this bulleteditor.
    /// </summary>
    public class MergeBulletEventArgs : EventArgs
	{
		#region private members

		/// <summary>
		/// private member which refers to the bullet which is being appended
		/// </summary>
		private IBulletRO mBulletToAppend;

		/// <summary>
		/// private member which refers to the bullet which is being deleted
		/// </summary>
		private IBulletRO mBulletToDelete;
        
		/// <summary>
		/// Text of the bullet to be appended
		/// </summary>
		private string mTextToAppend;

		/// <summary>
		/// Text of the current active bullet
		/// </summary>
		private string mCurrentBulletText;


		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the MergeBulletEventArgs class.
		/// </summary>
		public MergeBulletEventArgs()
		{
            // Both the entry trace and the exit trace use the "Entry:" prefix.
            Trace.Write(eTraceLevel.INFORMATION, "Entry: MergeBulletEventArgs.MergeBulletEventArgs()");

            Trace.Write(eTraceLevel.INFORMATION, "Entry: MergeBulletEventArgs.MergeBulletEventArgs()");
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the bullet with which active bullet has been merged
		/// </summary>
		public IBulletRO BulletToAppend
		{
			// Reads are traced at VERY_SPAMMY and writes at VERBOSE, so reads only show up at the
			// most detailed trace level.
			get
			{
                Trace.Write(eTraceLevel.VERY_SPAMMY, "Get the property BulletToAppend");
				return this.mBulletToAppend;
			}
			set
			{
                Trace.Write(eTraceLevel.VERBOSE, "Set the property BulletToAppend");
				// The value is stored as given, with no null check.
				this.mBulletToAppend = value;
			}
		}

		/// <summary>
		/// Gets or sets the text to be appended to active bullet
		/// </summary>
		public string TextToAppend
		{   
			get
			{
                // The getter's trace says "Set" and the setter's trace says "Get", so trace output
                // shows these two operations swapped.
                Trace.Write(eTraceLevel.VERY_SPAMMY, "Set the property TextToAppend");
				return this.mTextToAppend;
			}
			set
			{   
                Trace.Write(eTraceLevel.VERBOSE, "Get the property TextToAppend");
				this.mTextToAppend = value;
			}

		}
		/// <summary>
		/// Gets or sets the Current bullet text
		/// </summary>
		public string CurrentBulletText
		{
			get
			{
                Trace.Write(eTraceLevel.VERY_SPAMMY, "Get the property CurrentBulletText");
				return this.mCurrentBulletText;
			}

			set
			{
                Trace.Write(eTraceLevel.VERBOSE, "Set the property CurrentBulletText");
				// The value is stored as given; null is accepted.
				this.mCurrentBulletText = value;
			}

		}
		/// <summary>
		/// Gets or sets the bullet to be deleted
		/// </summary>
		public IBulletRO BulletToDelete
		{
			get
			{
                Trace.Write(eTraceLevel.VERY_SPAMMY, "Get the property BulletToDelete");
				return this.mBulletToDelete;
			}
			set
			{
                Trace.Write(eTraceLevel.VERBOSE, "Set the property BulletToDelete");
				// The value is stored as given; null is accepted.
				this.mBulletToDelete = value;
			}
		}

		#endregion
	}
}
