/*
 * Edits the start and end dates of the action-list-over-time timescale with a start/end date
 * picker. Initialise limits the range to 14–364 days, and single- and two-week timescale types cut
 * the maximum to 84 days. Initialise loads the dates from the control state and then listens for
 * picker changes. ALOTTypeChanged, driven by the Display page, supplies the timescale type and
 * weekend start that the other methods rely on. The sync button copies the range of the project's
 * timeline control, aligning and padding it by type. SaveChanges truncates the chosen range using
 * the Working Week page's week start and returns an UpdateCommand for any date that differs, or
 * null when neither does.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Common;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for ActionListOverTimeTimescalePage.
	/// </summary>
	public class ActionListOverTimeTimescalePage : ControlFormat.ControlFormatDialoguePageBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label lblDates;
		/// <summary>
		/// Start/end picker whose minimum and maximum duration, in days, the page adjusts according
		/// to the timescale type.
		/// </summary>
		private TalraBex.ControlLib.Misc.StartEndDateCalendar usrStartEndDate;
		private TalraBex.DataModel.UIState.ActionListOverTimeControlState mState;
		/// <summary>
		/// Fallback dates used when no project is open; Initialise replaces them with the loaded
		/// dates, and the sync handler replaces them with the picker's dates before it changes
		/// anything.
		/// </summary>
		private DateTime mStartDate = DateFormat.GlobalMinDate;
		private DateTime mEndDate = DateFormat.GlobalMaxDate;
		/// <summary>
		/// Set only through ALOTTypeChanged and keeps its default value until that call arrives;
		/// both the truncation in SaveChanges and the sync rules depend on it.
		/// </summary>
		private DataModel.UIState.eTimeScaleType mTimescaleType;
		/// <summary>
		/// Weekend start passed along with the type; until it is set it holds default(DayOfWeek),
		/// which is Sunday.
		/// </summary>
		private DayOfWeek mWeekendStartDay;
		private System.Windows.Forms.Button btnSyncToTimeline;
		/// <summary>
		/// Supplies the working-week start day at save time; it may be null, in which case Monday
		/// is used.
		/// </summary>
		private ActionListOverTimeWorkingWeekPage mWorkingWeekPage;

		private System.Windows.Forms.Label lblImport;
		private System.Windows.Forms.Label lblImportCaption;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Stores the sibling Working Week page and wires the sync button; no state is read until
		/// Initialise.
		/// </summary>
		public ActionListOverTimeTimescalePage( ActionListOverTimeWorkingWeekPage xiWorkingWeekPage )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			btnSyncToTimeline.Text = TalraBex.Language.StringCache.Instance["$$DialoguesEventsList_SyncStartAndEndDatesToTimeline"];
			lblDates.Text = TalraBex.Language.StringCache.Instance.GetString( "$$DialoguesActionListOverTime_TimescaleDatesLabel" );
			lblImportCaption.Text = TalraBex.Language.StringCache.Instance["$$General_PressImportToReferSomethingInView"];
			lblImport.Text = TalraBex.Language.StringCache.Instance["$$DialoguesControlFormat_Label_Import"];

			mWorkingWeekPage = xiWorkingWeekPage;

			btnSyncToTimeline.Click+=new EventHandler(btnSyncToTimeline_Click);
			DialoguePageBase.FormatSubsectionLabel( lblDates );
			DialoguePageBase.FormatSubsectionLabel( lblImport );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.lblDates = new System.Windows.Forms.Label();
			this.usrStartEndDate = new TalraBex.ControlLib.Misc.StartEndDateCalendar();
			this.btnSyncToTimeline = new System.Windows.Forms.Button();
			this.lblImport = new System.Windows.Forms.Label();
			this.lblImportCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(0, 0);
			this.button1.Name = "button1";
			this.button1.TabIndex = 0;
			// 
			// lblDates
			// 
			this.lblDates.Location = new System.Drawing.Point(8, 0);
			this.lblDates.Name = "lblDates";
			this.lblDates.Size = new System.Drawing.Size(528, 16);
			this.lblDates.TabIndex = 21;
			this.lblDates.Text = "$$LabelTest";
			// 
			// usrStartEndDate
			// 
			this.usrStartEndDate.BackColor = System.Drawing.Color.White;
			this.usrStartEndDate.DateFormat = "dd-MM-yyyy ddd";
			this.usrStartEndDate.Location = new System.Drawing.Point(16, 24);
			this.usrStartEndDate.MinimumDuration = 0;
			this.usrStartEndDate.Name = "usrStartEndDate";
			this.usrStartEndDate.Separation = 39;
			this.usrStartEndDate.TabIndex = 23;
			// 
			// btnSyncToTimeline
			// 
			this.btnSyncToTimeline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSyncToTimeline.Location = new System.Drawing.Point(370, 220);
			this.btnSyncToTimeline.Name = "btnSyncToTimeline";
			this.btnSyncToTimeline.TabIndex = 22;
			// 
			// lblImport
			// 
			this.lblImport.Location = new System.Drawing.Point(8, 196);
			this.lblImport.Name = "lblImport";
			this.lblImport.Size = new System.Drawing.Size(528, 16);
			this.lblImport.TabIndex = 27;
			this.lblImport.Text = "$$LabelTest";
			// 
			// lblImportCaption
			// 
			this.lblImportCaption.Location = new System.Drawing.Point(16, 216);
			this.lblImportCaption.Name = "lblImportCaption";
			this.lblImportCaption.Size = new System.Drawing.Size(322, 28);
			this.lblImportCaption.TabIndex = 28;
			this.lblImportCaption.Text = "$$LabelTest3";
			this.lblImportCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ActionListOverTimeTimescalePage
			// 
			this.Controls.Add(this.lblImportCaption);
			this.Controls.Add(this.lblImport);
			this.Controls.Add(this.usrStartEndDate);
			this.Controls.Add(this.btnSyncToTimeline);
			this.Controls.Add(this.lblDates);
			this.Name = "ActionListOverTimeTimescalePage";
			this.Size = new System.Drawing.Size(560, 348);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides

		public override TalraBex.Commands.CommandBase SaveChanges()
		{
			base.SaveChanges();
			TalraBex.Commands.CommandBase lReturn = null;
			System.Collections.Specialized.ListDictionary lUpdates = new System.Collections.Specialized.ListDictionary();

			// Dates are taken from the picker, and TruncateDates then adjusts both in place for
			// the timescale type, weekend start and week start before they are compared.
			DateTime lStart = usrStartEndDate.StartDate;
			DateTime lEnd = usrStartEndDate.EndDate;

			DayOfWeek lStartDay = System.DayOfWeek.Monday;
			if( mWorkingWeekPage != null )
			{
				lStartDay = mWorkingWeekPage.WorkingWeekStart;
			}
			TalraBex.DataModel.UIState.ActionListOverTimeControlState.TruncateDates( ref lStart, ref lEnd, mTimescaleType, mWeekendStartDay, lStartDay  );

			// Compared against the stored values so only changed dates go into the update; when
			// neither has changed, the method returns null.
			if( mState.TimescaleStartDateStored != lStart )
			{
				lUpdates.Add( typeof( TalraBex.DataModel.UIState.ActionListOverTimeControlState ).GetProperty( "TimescaleStartDate" ), lStart );
			}
			if( mState.TimescaleEndDateStored != lEnd )
			{
				lUpdates.Add( typeof( TalraBex.DataModel.UIState.ActionListOverTimeControlState ).GetProperty( "TimescaleEndDate" ), lEnd );
			}

			if( lUpdates.Count > 0 )
			{
				lReturn = new TalraBex.Commands.UpdateCommand( mState, lUpdates );
			}

			return lReturn;
		}

		public override void Initialise(TalraBex.DataModel.UIState.ControlState xiState)
		{
			base.Initialise(xiState);
			mState = xiState as TalraBex.DataModel.UIState.ActionListOverTimeControlState;

			// Duration limits are set before the dates are loaded; ALOTTypeChanged or a later date
			// change may lower the maximum to 84.
			usrStartEndDate.MinimumDuration = 14;
			usrStartEndDate.MaximumDuration = 364;
			usrStartEndDate.StartDate = mState.TimescaleStartDate;
			usrStartEndDate.EndDate = mState.TimescaleEndDate;

			// Keeps the loaded range as the fallback returned by GetTimelineStartDate and
			// GetTimelineEndDate when no project is open.
			mEndDate = usrStartEndDate.EndDate;
			mStartDate = usrStartEndDate.StartDate;
			
			// Subscribed only after the dates are loaded, so loading them does not run
			// usrStartEndDate_DateChanged.
			usrStartEndDate.DateChanged+=new EventHandler(usrStartEndDate_DateChanged);
		
			TalraBexDateFormat lFormat = DateFormat.GetSystemDateFormat();
			// The page is marked dirty straight after loading, without waiting for an edit.
			Dirty = true;

		}

		/// <summary>
		/// Replaces the picker's range with the timeline control's range from the current project
		/// and aligns the start to a week boundary; with no project open the captured current dates
		/// are put back, so only the four-week padding can change them.
		/// </summary>
		private void btnSyncToTimeline_Click(object sender, EventArgs e)
		{
			usrStartEndDate.Enabled = true;
			// Captured before any change so that the no-project path restores the same range.
			mEndDate = usrStartEndDate.EndDate;
			mStartDate = usrStartEndDate.StartDate;

			if (TalraBex.DataModel.Interface.Instance.CurrentProject == null)
			{
				usrStartEndDate.StartDate = GetTimelineStartDate();
			}
			else if (mTimescaleType == DataModel.UIState.eTimeScaleType.SINGLE_WEEK)
			{
				// Single-week scales start the week on Monday, or on Sunday when the weekend
				// starts on Friday; other types use the StartDateOfWeek overload without a day.
				DayOfWeek lStartDay = DayOfWeek.Monday;
				if (mWeekendStartDay == DayOfWeek.Friday)
					lStartDay = DayOfWeek.Sunday;

				usrStartEndDate.StartDate = TalraBex.DataModel.Interface.Instance.CurrentProject.StartDateOfWeek( GetTimelineStartDate(), lStartDay );
			}
			else
			{
				usrStartEndDate.StartDate = TalraBex.DataModel.Interface.Instance.CurrentProject.StartDateOfWeek( GetTimelineStartDate() );
			}
				
			usrStartEndDate.EndDate = GetTimelineEndDate();

			if (mTimescaleType == DataModel.UIState.eTimeScaleType.FOUR_WEEKS)
			{
				// Pads a four-week range so that end minus start is 27 more than a multiple of 28.
				// A difference of 40 gives 12 extra days, so the end moves 15 days to a difference
				// of 55; exactly 56 gives 0 and moves the end back one day to 55; 0 moves the end
				// to 27; 27 extra is left alone.
				int lExtraDays = usrStartEndDate.EndDate.Subtract(usrStartEndDate.StartDate).Days % 28;
				// The else below belongs to the inner if, because neither if has braces.
				if (lExtraDays < 27)
				if (lExtraDays == 0 && usrStartEndDate.EndDate.Subtract(usrStartEndDate.StartDate).Days > 0)
					usrStartEndDate.EndDate = usrStartEndDate.EndDate.AddDays(-1);
				else
					usrStartEndDate.EndDate = usrStartEndDate.EndDate.AddDays(27 - lExtraDays);
			}

			OnChanged();
		}

		/// <summary>
		/// Called through the Display page's TypeChanged event. Stores the type and weekend start
		/// for later sync and save, and sets the maximum range to 84 days for single- and two-week
		/// types and to 364 days otherwise.
		/// </summary>
		public void ALOTTypeChanged(DataModel.UIState.eTimeScaleType xiTimescaleType, DayOfWeek xiWeekendStartDay)
		{
			mTimescaleType = xiTimescaleType;
			mWeekendStartDay = xiWeekendStartDay;

			if (mTimescaleType == DataModel.UIState.eTimeScaleType.SINGLE_WEEK || mTimescaleType == DataModel.UIState.eTimeScaleType.TWO_WEEKS)
			{
				usrStartEndDate.MaximumDuration = 84;
			}
			else
			{
				usrStartEndDate.MaximumDuration = 364;
			}
		}

		/// <summary>
		/// Reads the start date of the timeline control in the current project's timeline view, or
		/// returns mStartDate when no project is open.
		/// </summary>
		private DateTime GetTimelineStartDate()
		{
			if (TalraBex.DataModel.Interface.Instance.CurrentProject != null)
			{
				DataModel.UIState.TimelineViewState lViewState = TalraBex.DataModel.Interface.Instance.CurrentProject.ViewState(DataModel.UIState.eViewType.TIMELINE) as DataModel.UIState.TimelineViewState;
				// The control state is cast directly, so a TIMELINE control state of any other
				// type throws InvalidCastException.
				DataModel.UIState.TimelineControlState lState = (DataModel.UIState.TimelineControlState)(((DataModel.UIState.ViewState)lViewState).GetControlState(DataModel.UIState.eControlType.TIMELINE));
				return lState.StartDate;
			}
			else
				return mStartDate;
		}

		/// <summary>
		/// Same lookup as GetTimelineStartDate but for the end date, falling back to mEndDate.
		/// </summary>
		private DateTime GetTimelineEndDate()
		{
			if (TalraBex.DataModel.Interface.Instance.CurrentProject != null)
			{
				DataModel.UIState.TimelineViewState lViewState = TalraBex.DataModel.Interface.Instance.CurrentProject.ViewState(DataModel.UIState.eViewType.TIMELINE) as DataModel.UIState.TimelineViewState;
				DataModel.UIState.TimelineControlState lState = (DataModel.UIState.TimelineControlState)(((DataModel.UIState.ViewState)lViewState).GetControlState(DataModel.UIState.eControlType.TIMELINE));
				return lState.EndDate;
			}
			else
				return mEndDate;
		}
		/// <summary>
		/// Applies the same maximum-duration rule as ALOTTypeChanged again on every date change,
		/// repaints the picker and marks the page as changed.
		/// </summary>
		private void usrStartEndDate_DateChanged(object sender, EventArgs e)
		{
			TalraBexDateFormat lFormat = DateFormat.GetSystemDateFormat();

			if (mTimescaleType == DataModel.UIState.eTimeScaleType.SINGLE_WEEK || mTimescaleType == DataModel.UIState.eTimeScaleType.TWO_WEEKS)
			{
				usrStartEndDate.MaximumDuration = 84;
			}
			else
			{
				usrStartEndDate.MaximumDuration = 364;
			}

			usrStartEndDate.Refresh();
			OnChanged();
		}
		#endregion

	}
}
