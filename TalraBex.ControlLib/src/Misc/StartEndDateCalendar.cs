using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;

using TalraBex.Common;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Misc
{
	/// <summary>
	/// A pair of calendars used to choose a start date and an end date.
	/// </summary>
	public class StartEndDateCalendar : System.Windows.Forms.UserControl
	{
		#region UI members
		private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarStartLook;
		private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarEndLook;
		private CalendarAndDate calendarAndDateStart;
		private CalendarAndDate calendarAndDateEnd;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		public event System.EventHandler DateChanged;

		#region Business logic members
		private string mDateFormat = TalraBex.Common.DateFormat.GetSystemDateFormat().Format;
		private bool mUpdatingDates = false;
		private int mMinimumDurationDays = 0;
		private int mMaximumDurationDays = CustomSettings.Timeline.MaximumTimelineDuration;
		private Color mSelectedColour = new Color();
		private Color mMonthTextColour = new Color();
		private Color mMonthHeaderColour = new Color();
		private Color mWeekLetterColour = new Color();
		private Color mTodayAppearance = new Color();
		private bool mShowBorder = false;
		#endregion

		#region External accessors
		/// <summary>
		/// A date format string defining the way the dates should be shown
		/// </summary>
		public string DateFormat
		{
			get{return mDateFormat;}
			set 
			{
				// An empty string keeps the current format.
				mDateFormat = (value != "") ? value : mDateFormat;
				this.calendarAndDateEnd.DateFormat = this.mDateFormat;
				this.calendarAndDateStart.DateFormat = this.mDateFormat;
			}
		}

		/// <summary>
		/// Whether the calendar has a border or not
		/// </summary>
		public bool ShowBorder
		{
			get{return mShowBorder;}
			set
			{
				this.calendarAndDateEnd.ShowBorder = value;
				this.calendarAndDateStart.ShowBorder = value;
				this.mShowBorder = value;
			}
		}

		/// <summary>
		/// A colour used in the calendar colour scheme.
		/// </summary>
		public Color MonthTextColour
		{
			get{return mMonthTextColour;}
			set
			{
				// Any colour with the same ARGB value as Color.Empty is ignored, and the calendars
				// keep their current colour.
				if (value.ToArgb() != Color.Empty.ToArgb())
				{
					this.calendarAndDateEnd.MonthTextColour = value;
					this.calendarAndDateStart.MonthTextColour = value;
					this.mMonthTextColour = value;
				}
			}
		}

		/// <summary>
		/// A colour used in the calendar colour scheme.
		/// </summary>
		public Color MonthHeaderColour
		{
			get{return mMonthHeaderColour;}
			set
			{
				if (value.ToArgb() != Color.Empty.ToArgb())
				{
					this.calendarAndDateEnd.MonthHeaderColour = value;
					this.calendarAndDateStart.MonthHeaderColour = value;
					this.mMonthHeaderColour = value;
				}
			}
		}

		/// <summary>
		/// A colour used in the calendar colour scheme.
		/// </summary>
		public Color WeekLetterColour
		{
			get{return mWeekLetterColour;}
			set
			{
				if (value.ToArgb() != Color.Empty.ToArgb())
				{
					this.calendarAndDateEnd.WeekLetterColour = value;
					this.calendarAndDateStart.WeekLetterColour = value;
					this.mWeekLetterColour = value;
				}
			}
		}

		/// <summary>
		/// A colour used in the calendar colour scheme.
		/// </summary>
		public Color TodayAppearance
		{
			get{return mTodayAppearance;}
			set
			{
				if (value.ToArgb() != Color.Empty.ToArgb())
				{
					this.calendarAndDateEnd.TodayAppearance = value;
					this.calendarAndDateStart.TodayAppearance = value;
					this.mTodayAppearance = value;
				}
			}
		}

		/// <summary>
		/// A colour used in the calendar colour scheme.
		/// </summary>
		public Color SelectedColour
		{
			get{return mSelectedColour;}
			set
			{
				if (value.ToArgb() != Color.Empty.ToArgb())
				{
					this.calendarAndDateEnd.SelectedColour = value;
					this.calendarAndDateStart.SelectedColour = value;
					this.mSelectedColour = value;
				}
			}
		}

		/// <summary>
		/// The number of days that must exist between the start date and the end date.  Accessor
		/// also changes the end date to be the minimum value, if necessary.  Cannot be negative.
		/// </summary>
		public int MinimumDuration
		{
			get{return mMinimumDurationDays;}
			set
			{
				// Negative values are stored as 0.
				mMinimumDurationDays = (value >= 0) ? value : 0;
				// While the flag is set, any change this causes to the end date skips
				// EndDate_Changed. So no DateChanged is raised and the start limits are not
				// recomputed.
				this.mUpdatingDates = true;
				this.calendarAndDateEnd.MinimumDate = this.calendarAndDateStart.CurrentDate.AddDays(mMinimumDurationDays);
				this.mUpdatingDates = false;
			}
		}

		/// <summary>
		/// The maximum number of days that can exist between the start date and the end date, or
		/// the maximum and minimum global dates.  Cannot be negative.  If you try to set a value 
		/// that takes out of legal boundaries, the MaximumDate value is resized as appropriate.
		/// </summary>
		public int MaximumDuration
		{
			get{return mMaximumDurationDays;}
			set
			{
				// Negative values are stored as 0. The end limit is then recomputed from the
				// current start date.
				mMaximumDurationDays = (value >= 0) ? value : 0;
				this.calendarAndDateEnd.MaximumDate = this.calendarAndDateStart.CurrentDate.AddDays(mMaximumDurationDays);
				
				// The limit never goes past the global maximum date, even when the start date plus
				// the duration would.
				if (this.calendarAndDateEnd.MaximumDate > TalraBex.Common.DateFormat.GlobalMaxDate)
				{
					this.calendarAndDateEnd.MaximumDate = TalraBex.Common.DateFormat.GlobalMaxDate;
				}
			}
		}

		/// <summary>
		/// Turns on or off the 'date:' labels
		/// </summary>
		public bool ShowDateLabels
		{
			// This property is write-only. Both labels are always shown or hidden together.
			set
			{
				this.calendarAndDateEnd.ShowDateLabel = value;
				this.calendarAndDateStart.ShowDateLabel = value;
			}
		}

		/// <summary>
		/// The horizontal gap, in pixels, between the two calendars
		/// </summary>
		public int Separation
		{
			get{return this.calendarAndDateEnd.Left - this.calendarAndDateStart.Right;}
			set
			{
				// The start calendar sits at the left edge, so the total width is both calendar
				// widths plus the gap. For example, 142 + 142 + 10 gives 294.
				this.calendarAndDateEnd.Left = this.calendarAndDateStart.Right + value;
				this.Width = this.calendarAndDateEnd.Width + this.calendarAndDateStart.Width + value;
			}
		}
		
		/// <summary>
		/// The current start date
		/// </summary>
		public DateTime StartDate
		{
			get{return calendarAndDateStart.CurrentDate;}
			set{calendarAndDateStart.CurrentDate= value;}
		}

		/// <summary>
		/// The current end date
		/// </summary>
		public DateTime EndDate
		{
			get{return calendarAndDateEnd.CurrentDate;}
			set{calendarAndDateEnd.CurrentDate= value;}
		}

		/// <summary>
		/// The text for the start date label
		/// </summary>
		public string StartDateLabelText
		{
			get{return calendarAndDateStart.DateLabelText;}
			set{calendarAndDateStart.DateLabelText = value;}
		}

		/// <summary>
		/// The text for the end date label
		/// </summary>
		public string EndDateLabelText
		{
			get{return calendarAndDateEnd.DateLabelText;}
			set{calendarAndDateEnd.DateLabelText = value;}
		}
		#endregion

		#region Constructors and destructors
		public StartEndDateCalendar() : this(TalraBex.Common.DateFormat.GetSystemDateFormat().Format)
		{}

		public StartEndDateCalendar(string xiDateFormat)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// These handlers keep each calendar's limits in step with the other's date.
			this.calendarAndDateStart.DateChanged += new EventHandler(StartDate_Changed);
			this.calendarAndDateEnd.DateChanged += new EventHandler(EndDate_Changed);

			this.calendarAndDateEnd.DateLabelText = StringCache.Instance["&End Date:Tag"];
			this.calendarAndDateStart.DateLabelText = StringCache.Instance["&Start Date:Tag"];

			// An empty format leaves the calendars with whatever format the designer code gave
			// them.
			if (xiDateFormat != "")
			{
				this.calendarAndDateEnd.DateFormat = xiDateFormat;
				this.calendarAndDateStart.DateFormat = xiDateFormat;
			}
			
			//set the colours of both calendars
			this.calendarAndDateEnd.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
			this.calendarAndDateEnd.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
			this.calendarAndDateEnd.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
			this.calendarAndDateEnd.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
			this.calendarAndDateEnd.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;

			this.calendarAndDateStart.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
			this.calendarAndDateStart.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
			this.calendarAndDateStart.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
			this.calendarAndDateStart.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
			this.calendarAndDateStart.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;
		}

		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ultraCalendarStartLook = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
			this.ultraCalendarEndLook = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
			this.calendarAndDateStart = new TalraBex.ControlLib.Misc.CalendarAndDate();
			this.calendarAndDateEnd = new TalraBex.ControlLib.Misc.CalendarAndDate();
			this.SuspendLayout();
			// 
			// ultraCalendarStartLook
			// 
			this.ultraCalendarStartLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
			// 
			// ultraCalendarEndLook
			// 
			this.ultraCalendarEndLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
			// 
			// calendarAndDateStart
			// 
			this.calendarAndDateStart.DateFormat = null;
			this.calendarAndDateStart.DateLabelText = "Date";
			this.calendarAndDateStart.EditableDateEditor = true;
			this.calendarAndDateStart.Location = new System.Drawing.Point(0, 0);
			this.calendarAndDateStart.Name = "calendarAndDateStart";
			this.calendarAndDateStart.ShowDateLabel = true;
			this.calendarAndDateStart.Size = new System.Drawing.Size(142, 164);
			this.calendarAndDateStart.TabIndex = 0;
			// 
			// calendarAndDateEnd
			// 
			this.calendarAndDateEnd.DateFormat = null;
			this.calendarAndDateEnd.DateLabelText = "Date";
			this.calendarAndDateEnd.EditableDateEditor = true;
			this.calendarAndDateEnd.Location = new System.Drawing.Point(142, 0);
			this.calendarAndDateEnd.Name = "calendarAndDateEnd";
			this.calendarAndDateEnd.ShowDateLabel = true;
			this.calendarAndDateEnd.Size = new System.Drawing.Size(142, 164);
			this.calendarAndDateEnd.TabIndex = 1;
			// 
			// StartEndDateCalendar
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.calendarAndDateEnd);
			this.Controls.Add(this.calendarAndDateStart);
			this.Name = "StartEndDateCalendar";
			this.Size = new System.Drawing.Size(284, 164);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void EndDate_Changed(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.eVerbose, "Entering StartEndCalendar.EndDate_Changed()");
	
			if (!this.mUpdatingDates)
			{
				// Only an outermost change reaches here, because nested changes see the flag
				// already set.
				this.mUpdatingDates = true;

				// The start must lie between (end - maximum) and (end - minimum) days. With end 20
				// Jan, minimum 2 and maximum 30, the start is limited to 21 Dec to 18 Jan.
				this.calendarAndDateStart.MaximumDate = calendarAndDateEnd.CurrentDate.AddDays(- this.mMinimumDurationDays);
				this.calendarAndDateStart.MinimumDate = calendarAndDateEnd.CurrentDate.AddDays(- this.mMaximumDurationDays);

				if (this.DateChanged != null)
				{
					// The sender passed on is the child calendar that changed, not this control.
					this.DateChanged(sender, new EventArgs());
				}
				
				this.mUpdatingDates = false;
			}

			Trace.Write(eTraceLevel.eVerbose, "Exiting StartEndCalendar.EndDate_Changed()");
		}
				
		private void StartDate_Changed(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.eVerbose, "Entering StartEndCalendar.StartDate_Changed()");
	
			if (!this.mUpdatingDates)
			{
				// Holding the flag while limits and subscribers run means that if either calendar
				// raises DateChanged again during this update, its handler does nothing. That
				// avoids limit ping-pong between the two calendars and a second DateChanged for
				// one edit.
				this.mUpdatingDates = true;
				// The end must lie between (start + minimum) and (start + maximum) days. With
				// start 1 Mar, minimum 3 and maximum 10, the end is limited to 4 Mar to 11 Mar.
				this.calendarAndDateEnd.MinimumDate = calendarAndDateStart.CurrentDate.AddDays(this.mMinimumDurationDays);
				this.calendarAndDateEnd.MaximumDate = calendarAndDateStart.CurrentDate.AddDays(this.mMaximumDurationDays);

				if (this.DateChanged != null)
				{
					this.DateChanged(sender, new EventArgs());
				}
				this.mUpdatingDates = false;
			}

			Trace.Write(eTraceLevel.eVerbose, "Exiting StartEndCalendar.StartDate_Changed()");
		}
		#endregion
	}
}
