using System;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.Common;

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// Implements <see cref="TimeScaleRow"/> for displaying the year.
	/// </summary>
	public class TalraBexYearRow : TimeScaleRow
	{
		#region Constructors and Finalizers

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xiWeekFormat">The format for the week number.</param>
		/// <param name="xiDatePrefix">The date prefix to use.</param>
		/// <param name="xiWeekOneDate">The start date of week 1.</param>
		public TalraBexYearRow( TalraBexDateFormat xiWeekFormat, DatePrefix xiDatePrefix, DateTime xiWeekOneDate ) : base( TimeUnit.Year, 1 )
		{
			// The year row is built on one-year steps by the base constructor call, so each cell
			// covers exactly one year.
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: TalraBexYearRow.TalraBexYearRow()" );
			
			mWeekFormat = xiWeekFormat;
			mDatePrefix = xiDatePrefix;
			// The week-one date is stored for later use; ComputeDateText does not read it.
			mWeekOneDate = xiWeekOneDate;

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: TalraBexYearRow.TalraBexYearRow()" );
		}
		#endregion

		#region ILOG.Views.Gantt.Windows.Forms.TimeScaleRow Overrides

		/// <summary>
		/// Returns the text for the given time scale date.
		/// </summary>
		/// <param name="xiTime">The time for which the text should be computed.</param>
		/// <returns>The given timescale date in text form.</returns>
		protected override string ComputeDateText( DateTime xiTime )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: TalraBexYearRow.ComputeDateText()" );

			string lDateText = null;
			
			// The cell text depends only on the date, the prefix and the week format, so two rows
			// built with equal arguments label the same years alike.
			lDateText = DateFormat.GetFormattedDate( xiTime, mDatePrefix, mWeekFormat );

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: TalraBexYearRow.ComputeDateText()" );
			return lDateText;
		}

		#endregion

		#region Data Members

		/// <summary>
		/// The format for the week number.
		/// </summary>
		protected TalraBexDateFormat mWeekFormat;

		/// <summary>
		/// The date prefix to use.
		/// </summary>
		protected DatePrefix mDatePrefix;

		/// <summary>
		/// The start date of week 1.
		/// </summary>
		protected DateTime mWeekOneDate;

		#endregion

	}
}
