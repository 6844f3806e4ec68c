using System.Collections;
using TalraBex.DataModel.Objects;

using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;
namespace TalraBex.ControlLib.TimelineDetails
{
	/// <summary>
	/// A row of information for displaying the timeline in a interlaced form
	/// </summary>
	public class InterlacedRow
	{
		#region Constructors and Finalizers

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xiRow">The pattern row for the given task</param> 
		/// <param name="xiRowHeight">The height of the loade row</param>
		/// <param name="xiMeetingRowHeight">The height of the meeting row</param>
		/// <param name="xiMilestoneRowHeight">The height of the milestone row before this one</param>
		/// <param name="xiTextRowHeight">The height of the loade text row at the top of the interlaced display</param>

		public InterlacedRow( ITimelineRowRO xiRow, float xiRowHeight, float xiMeetingRowHeight, float xiMilestoneRowHeight, float xiTextRowHeight )
		{
            Trace.Write(eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: InterlacedRow.InterlacedRow()" );
			// All heights are copied once and have no setters, so a change in row layout means
			// building a new InterlacedRow.
			mRow = xiRow;
			mRowHeight = xiRowHeight;
			mMeetingRowHeight = xiMeetingRowHeight;
			mMilestoneRowHeight = xiMilestoneRowHeight;
			// No check is made that the heights are positive or that they add up to the complete
			// row height.
			mTextRowHeight = xiTextRowHeight;

			Trace.Write(eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit : InterlacedRow.InterlacedRow()" );
		}
		#endregion

		#region Public properties
		/// <summary>
		/// The height of the complete row
		/// </summary>
		public float RowHeight
		{
			get
			{
				return mRowHeight;
			}
		}

		/// <summary>
		/// The height of the meeting row
		/// </summary>
		public float MeetingRowHeight
		{
			get
			{
				return mMeetingRowHeight;
			}
		}

		/// <summary>
		/// The height of the milestone row
		/// </summary>
		public float MilestoneRowHeight
		{
			get
			{
				return mMilestoneRowHeight;
			}
		}

		/// <summary>
		/// The height of the loade text
		/// </summary>
		public float TextRowHeight
		{
			get	
			{
				return mTextRowHeight;
			}
		}

		/// <summary>
		/// The data for the row
		/// </summary>
		public ITimelineRowRO Row
		{
			get
			{
				return mRow;
			}
		}

		/// <summary>
		/// The details for the task
		/// </summary>
		public ArrayList RowDetails
		{
			get
			{
				// This is null until a caller assigns it, so readers must allow for a missing
				// details list.
				return mRowDetails;
			}

            set
            {
                // The list is held by reference, so changes the caller makes to it later show
                // through this property.
                mRowDetails = value;
            }
		}
		#endregion

		#region Data Members

		/// <summary>
		/// The height of the interlaced row
		/// </summary>
		private float mRowHeight;

		/// <summary>
		/// The height of the meeting row
		/// </summary>
		private float mMeetingRowHeight;

		/// <summary>
		/// The height of the milestone row
		/// </summary>
		private float mMilestoneRowHeight;
		
		/// <summary>
		/// The height of the loade text row.
		/// </summary>
		private float mTextRowHeight;

		/// <summary>
		/// The pattern row for the task
		/// </summary>
		private ITimelineRowRO mRow;

		/// <summary>
		/// All the details loaded down this row
		/// </summary>
		private ArrayList mRowDetails;
		#endregion

	}
}
