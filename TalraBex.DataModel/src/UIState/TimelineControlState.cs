/*
 * Holds the saved and runtime settings of a timeline control: the visible date range, the
 * timescale rows and their date formats, the row heights and text size limits, the event display
 * switches, the grid line styling and the legend. Most setters store the value and then pass the
 * property name, old value and new value to ChangeEventFire in the base class, so listeners hear
 * about every user change. The constructor fills in defaults: an eight-week range that starts on
 * the current working week, 2-row event limits, fixed text sizes and a two-row timescale. A few
 * members derive values on demand: the view period and the step to extend or shrink by come from
 * the date range, and fresh fonts are built from stored sizes. Colours are saved as ARGB integers,
 * because the Color properties are excluded from XML serialization.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Common;
using TalraBex.ResizeLib;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// Serialized both by the runtime and by XmlSerializer under the element type name
	/// TimelineControlState. For XmlSerializer, only public read/write properties without XmlIgnore
	/// are written, so the computed read-only members such as ViewPeriod, LabelRowFont and
	/// TimelineDuration are never stored.
	/// </summary>
	[Serializable]
    [XmlType("TimelineControlState")]
	public class TimelineControlState : ControlState
	{
		// Names of the timescale properties, for the callers that change them by reflection.
		public const string cTIMESCALE_ROWS_PROPERTY = "TimescaleRows";
		/// <summary>
		/// Each string is the exact name of a property declared below and the same name its setter
		/// passes to ChangeEventFire, so these constants and the property names must be kept
		/// identical.
		/// </summary>
		public const string cUSE_DEFAULT_TIMESCALE = "UseDefaultTimescale";
		public const string cTIMESCALE_FONT_SIZE = "TimescaleFontSize";
		public const string cTIMESCALE_DAYS_DATEPREFIX = "TimescaleDayDatePrefix";
		public const string cTIMESCALE_DAYS_DATEFORMAT = "TimescaleDayDateFormat";
		public const string cTIMESCALE_WEEKS_DATEPREFIX = "TimescaleWeekDatePrefix";
		public const string cTIMESCALE_WEEKS_DATEFORMAT = "TimescaleWeekDateFormat";
		public const string cTIMESCALE_MONTHS_DATEPREFIX = "TimescaleMonthDatePrefix";
		public const string cTIMESCALE_MONTHS_DATEFORMAT = "TimescaleMonthDateFormat";
		public const string cTIMESCALE_QUARTERS_DATEPREFIX = "TimescaleQuarterDatePrefix";
		public const string cTIMESCALE_QUARTERS_DATEFORMAT = "TimescaleQuarterDateFormat";
		public const string cTIMESCALE_YEARS_DATEPREFIX = "TimescaleYearDatePrefix";
		public const string cTIMESCALE_YEARS_DATEFORMAT = "TimescaleYearDateFormat";

		// user defined values
		protected eTimelineViewMode mTimelineViewMode;
		/// <summary>
		/// The TimescaleRows setter keeps this array sorted in descending order of enum value, so
		/// the code that reads it can rely on that order.
		/// </summary>
		protected eTimeScaleRowType[] mTimescaleRows;
		protected DatePrefix mTimescaleDayDatePrefix;
		protected TalraBexDateFormat mTimescaleDayDateFormat;
		protected DatePrefix mTimescaleWeekDatePrefix;
		protected TalraBexDateFormat mTimescaleWeekDateFormat;
		protected DatePrefix mTimescaleMonthDatePrefix;
		protected TalraBexDateFormat mTimescaleMonthDateFormat;
		protected DatePrefix mTimescaleQuarterDatePrefix;
		protected TalraBexDateFormat mTimescaleQuarterDateFormat;
		protected DatePrefix mTimescaleYearDatePrefix;
		protected TalraBexDateFormat mTimescaleYearDateFormat;
		protected bool mUseDefaultTimescale;
		protected int mRows;
		/// <summary>
		/// These initializers run before the constructor body, which does not assign them again, so
		/// new instances start with process rows on the first page only and with meetings and
		/// milestones shown.
		/// </summary>
		protected eShowProjectProcess mShowProjectProcess = eShowProjectProcess.FirstPageOnly;
		/// <summary>
		/// Exposed through a property marked XmlIgnore, so it is not saved and resets to false on
		/// every load.
		/// </summary>
		protected bool mProjectProcessSuppressPromptShown = false;
		protected bool mShowProjectMeetings = true;
		protected bool mShowProjectMilestones = true;
		protected bool mShowMeetingDates;
		protected bool mShowMilestoneDates;
		protected int mMaximumInterlacedMeetingRows;
		protected int mMaximumInterlacedMilestoneRows;
		protected int mMaximumMeetingRows;
		protected float mMeetingRowHeight;
		protected int mMaximumMilestoneRows;
		protected float mMilestoneRowHeight;
		protected float mGutterRowHeight;
		protected float mLabelRowHeight;
		protected float mInterlacedBulletTextHeight;
		protected float mEventWidthRatio;
		protected float mBulletRowHeight;
		protected float mMinBulletHeight;
		protected float mMinActivityGroupRowHeight;
		protected float mMinActivityGroupRowHeightInterlaced;
		protected float mLastStandardActivityGroupRowHeight;
		protected eExtendPage mExtendAllPagesToBottom;
		protected bool mHighlightNonWorkingDays;
		protected Color mShadeTodayColour;
		protected Color mVerticalGridLineColour;
		protected Color mHorizontalGridLineColour;
		protected eTimelineGridLineStyle mVerticalGridLineStyle;
		protected eTimelineGridLineStyle mHorizontalGridLineStyle;
		/// <summary>
		/// Set to 6 both here and in the constructor, so a change to the default has to be made in
		/// both places.
		/// </summary>
		protected int mActivityGroupRowsOnFirstPage = 6;
		protected float mActivityGroupMinText;
		protected float mActivityGroupMaxText;
		protected float mMeetingMinText;
		protected float mMeetingMaxText;
		protected float mMilestoneMinText;
		protected float mMilestoneMaxText;
		protected float mLabelRowMaxText;
		protected float mLabelRowMinText;
		protected bool mShowBaselineEventText;
		protected bool mShowBaselineAGText;
		protected bool mProgressBallsEnabled;
		protected bool mProgressBallsColourByPerformance;
		/// <summary>
		/// Defaults to true, and its property setter raises no change event.
		/// </summary>
		private bool mShowReviewModeDatesBox = true;

		// UIState values (non saved equiv to above)
		protected Font mTimescaleRowFont;
		/// <summary>
		/// Created here so LegendData is never null on a new instance, although its setter will
		/// accept null.
		/// </summary>
		protected LegendData mLegendData = new LegendData();
		protected DateTime mStartDate;
		protected DateTime mEndDate;
		protected bool mShowTimelineLegend;

		/// <summary>
		/// Initialized before the constructor runs, so the RefreshTimescaleFont call inside the
		/// constructor builds a 10-point font.
		/// </summary>
		protected float mTimescaleFontSize = 10;

		/// <summary>
		/// Assigns fields directly rather than through the properties, so the defaults set here
		/// raise no change events.
		/// </summary>
		public TimelineControlState(eControlType xiControlType)
		{
            Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(233));
			// Fields of the base class: the control fills the full width from the top-left corner
			// and takes 0.83 of the height.
			mControlType = xiControlType;
			mHeightRatio = 0.83F;
			mWidthRatio = 1.0F;
			mLeftRatio = 0.0F;
			mTopRatio = 0.0F;
			
			// The start date is moved back to the first day of the current week. If a project is
			// open, it supplies the first working day, and otherwise Monday is used.
			mStartDate = DateTime.Today;

            if (Interface.Instance.CurrentProject != null)
            {
                // The integer value of the project's FirstDayInWorkingWeek is used as a day number
                // on the same scale as DayOfWeek, where Sunday is 0. The offset is that number
                // minus today's number.
                mStartDate = mStartDate.AddDays((int)Interface.Instance.CurrentProject.FirstDayInWorkingWeek - (int)mStartDate.DayOfWeek);
            }
            else
            {
                // Offset to Monday (1). Worked example: on a Wednesday (3) the offset is 1 - 3 =
                // -2, which gives the Monday two days earlier.
                mStartDate = mStartDate.AddDays(1 - (int)mStartDate.DayOfWeek);
            }

			// When the computed day is still ahead, it steps back one week. Worked example: on a
			// Sunday (0) the Monday offset is +1, which gives tomorrow, so 7 days are taken off
			// and the previous Monday is used.
			if (mStartDate > DateTime.Today)
			{
				mStartDate = mStartDate.AddDays(-7);
			}
			// 56 days is eight weeks, which ViewPeriod classes as FirstTimePeriod (8 < 13 weeks),
			// so the default extension step is 7 days.
			mEndDate = mStartDate.AddDays(56);

            mShowMeetingDates = true;
			mShowMilestoneDates	= true;

			// Builds mTimescaleRowFont from the size already initialized to 10. It has to run
			// before the font is read.
			RefreshTimescaleFont();
			// Minimum and maximum text sizes per row type. Meetings, milestones and label rows get
			// equal minimum and maximum, which fixes their size. For example, LabelRowFont always
			// clamps to the scaled 11-point size.
			mActivityGroupMinText = 8.0F;
			mActivityGroupMaxText = 12.0F;

			mMeetingMaxText = 9.0F;
			mMeetingMinText = 9.0F;

			mMilestoneMaxText = 9.0F;
			mMilestoneMinText = 9.0F;

			mLabelRowMaxText = 11.0F;
			mLabelRowMinText = 11.0F;

			mInterlacedBulletTextHeight = 9F;

			// Every maximum count of meeting and milestone rows, interlaced or not, starts at 2.
			mMaximumInterlacedMeetingRows = 2;
			mMaximumInterlacedMilestoneRows = 2;
			mMaximumMeetingRows = 2;
			mMaximumMilestoneRows = 2;
			// The heights below are fractions. LabelRowFont multiplies LabelRowHeight by the slide
			// height, so 0.03 gives 3% of the slide.
			mGutterRowHeight = 0.15F;
			mLabelRowHeight = 0.03F;
			mMeetingRowHeight = 0.062F;
			mMilestoneRowHeight = 0.062F;
            mEventWidthRatio = 0.075F;
            mBulletRowHeight = 0.12F;
			mMinActivityGroupRowHeight = 0.034F;
            mMinActivityGroupRowHeightInterlaced = 0.034F;
            // The control font takes its face and size from CustomSettings at construction time.
            // Later changes to those settings do not reach an existing instance.
            string fontName = CustomSettings.Font.DefaultFontName;
            float fontSize = CustomSettings.Font.TimelineFontSize;
            mControlFont = new Font(fontName, fontSize, TalraBex.Common.FontHelper.Style(fontName, FontStyle.Regular));
			mActivityGroupRowsOnFirstPage	= 6;
			// Everything above is stored without events. The TimescaleRows assignment that follows
			// goes through the sorting setter, so it raises one change event whose old value is
			// null.
			mTimelineViewMode = eTimelineViewMode.Standard;

			//set up timescale
			TimescaleRows = new eTimeScaleRowType[2] {eTimeScaleRowType.Weekly,eTimeScaleRowType.Monthly};
            Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(234));
		}

		/// <summary>
		/// Rebuilds mTimescaleRowFont from mTimescaleFontSize using the default font face from
		/// CustomSettings in its regular style. Call it after TimescaleFontSize changes, because
		/// that setter does not rebuild the font.
		/// </summary>
		public void RefreshTimescaleFont()
		{
			// A size of zero, such as a never-set or zero value loaded from a saved file, falls
			// back to 10 and is written back into the field.
			if (mTimescaleFontSize == 0)
				mTimescaleFontSize = 10;

            // A new Font replaces the previous reference each time without raising a change event.
            mTimescaleRowFont = new Font(CustomSettings.Font.DefaultFontName, mTimescaleFontSize, TalraBex.Common.FontHelper.Style(CustomSettings.Font.DefaultFontName, FontStyle.Regular));
		}

		//this is the range of the timeline displayed before any changes are made 
		public eTimelineViewPeriodTimeChange ViewPeriod
		{
			// Sorts the current range into one of four bands by whole weeks. The number of weeks
			// is found by integer division of the span's whole days.
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(235));

				eTimelineViewPeriodTimeChange periodToReturn;
				
				// Worked examples: 90 days gives 12 weeks (first band), 91 days gives 13 (second),
				// 182 gives 26 (third) and 364 gives 52 (fourth). Any part day is dropped by
				// TimeSpan.Days.
				TimeSpan period = mEndDate - mStartDate;
				//duration is < 13 weeks
				if (period.Days/7 < 13)
					periodToReturn = eTimelineViewPeriodTimeChange.FirstTimePeriod;
				//duration is >= 13 and < 26 weeks
				else if (period.Days/7 < 26)
					periodToReturn = eTimelineViewPeriodTimeChange.SecondTimePeriod;
				//duration is >= 26 and < 52 weeks
				else if (period.Days/7 < 52)
					periodToReturn = eTimelineViewPeriodTimeChange.ThirdTimePeriod;
				else
					periodToReturn = eTimelineViewPeriodTimeChange.FourthTimePeriod;

				return periodToReturn;
			}
		}

		
		//use this to get the time period to extend or minus for each duration
		public TimeSpan ExtensionPeriod
		{
			// Maps the band from ViewPeriod to a step of 7, 14, 28 or 56 days, doubling per band.
			// ViewPeriod only returns these four values, so the Zero start value is always
			// replaced.
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(236));
				TimeSpan span = TimeSpan.Zero;
			
				switch (ViewPeriod)
				{
					case eTimelineViewPeriodTimeChange.FirstTimePeriod:
						{
							span = new TimeSpan(7, 0 ,0, 0);
							break;
						}
					case eTimelineViewPeriodTimeChange.SecondTimePeriod:
						{
							span = new TimeSpan(14, 0 ,0, 0);
							break;
						}
					case eTimelineViewPeriodTimeChange.ThirdTimePeriod:
						{
							span = new TimeSpan(28, 0 ,0, 0);
							break;
						}
					case eTimelineViewPeriodTimeChange.FourthTimePeriod:
						{
							span = new TimeSpan(56, 0 ,0, 0);
							break;
						}
				}
				return span;

			}
		}
	
		/// <summary>
		/// Stores the new start and then keeps the range ordered. Only the EndDate setter applies
		/// the maximum-duration cap.
		/// </summary>
		public DateTime StartDate
		{
			get { return mStartDate; }
			set
			{
                DateTime oldStartDate = mStartDate;

				// Any value at or before DateFormat.GlobalMinDate is replaced with GlobalMinDate
				// itself, so the start never goes below that floor.
				if (value <= DateFormat.GlobalMinDate )
                    mStartDate = DateFormat.GlobalMinDate;
				else
					mStartDate = value;

				//ensure start date is not after end date
				if (mStartDate > mEndDate)
					mEndDate = mStartDate.AddDays(1).AddMilliseconds(-1);

				// The event carries the start date as stored after clamping, not the raw value
				// that was passed in.
				ChangeEventFire("StartDate",oldStartDate, mStartDate);
			}
		}

		/// <summary>
		/// Applies three steps in order: the GlobalMinDate floor, then the rule that the end is not
		/// before the start, then the maximum-duration cap. Each step works on the result of the
		/// one before.
		/// </summary>
		public DateTime EndDate
		{
			get { return mEndDate; }
			set
			{
                DateTime oldEndDate = mEndDate;

				// Values at or before GlobalMinDate become GlobalMinDate.
				if (value <= DateFormat.GlobalMinDate)
					mEndDate = DateFormat.GlobalMinDate;
				else
					mEndDate = value;

				//ensure end date is not before start date
				if (mStartDate > mEndDate)
					mEndDate = mStartDate.AddDays(1).AddMilliseconds(-1);

                // The cap is skipped while either date still sits at the GlobalMinDate floor.
                if (mStartDate > DateFormat.GlobalMinDate && mEndDate > DateFormat.GlobalMinDate)
                {
                    // Days counts whole days only. Worked example with a cap of 100: a span of 100
                    // days and 23 hours has Days = 100, which is not above 100, so it is left
                    // alone.
                    if (mEndDate.Subtract(mStartDate).Days > CustomSettings.Timeline.MaximumTimelineDuration)
                    {
                        // Trims the span so that it stays under the cap. Worked example with a cap
                        // of 100: the end becomes the start plus 100 days minus 1 ms, which gives
                        // 99 whole Days.
                        mEndDate = mStartDate.AddDays((double)CustomSettings.Timeline.MaximumTimelineDuration).AddMilliseconds(-1);
                    }
                } 


				ChangeEventFire("EndDate", oldEndDate, mEndDate);
			}
		}

		/// <summary>
		/// The setter requires a non-null array. A null value throws at the Length check, after the
		/// field has already been replaced.
		/// </summary>
		public eTimeScaleRowType[] TimescaleRows
		{
			get
			{
				return mTimescaleRows;
			}
			set
			{
                eTimeScaleRowType[] oldTimescaleRows = mTimescaleRows;

				// The caller's array is stored by reference and sorted in place, so the caller
				// sees its own array reordered.
				mTimescaleRows = value;
				// Sorts in descending order of enum value. Whenever an adjacent pair is in
				// ascending order, the two are swapped and the scan starts over. Worked example:
				// {1, 3} swaps to {3, 1}, then a rescan finds no pair to swap. Arrays of zero or
				// one elements skip the loop.
				for (int i=0;i < mTimescaleRows.Length-1 ; ++i)
				{
					if (mTimescaleRows[i] < mTimescaleRows[i+1])
					{
						eTimeScaleRowType temp = mTimescaleRows[i];
						mTimescaleRows[i] = mTimescaleRows[i+1];
						mTimescaleRows[i+1] = temp;
						// Setting i to -1 lets the ++i that follows restart the scan at index 0.
						i = -1;
					}
				}

				// The new value passed here is the same array that was just sorted.
				ChangeEventFire("TimescaleRows", oldTimescaleRows, value);
			}
		}
		
		/// <summary>
		/// This and the nine prefix and format properties that follow work the same way: they store
		/// the value unchecked and raise a change event named after the property. Nothing in this
		/// class reads them.
		/// </summary>
		public DatePrefix TimescaleDayDatePrefix
		{
			get { return mTimescaleDayDatePrefix; }
			set
			{
                DatePrefix oldTimescaleDayDatePrefix = mTimescaleDayDatePrefix;

				mTimescaleDayDatePrefix = value;

				ChangeEventFire("TimescaleDayDatePrefix", oldTimescaleDayDatePrefix, value);
			}
		}

		public TalraBexDateFormat TimescaleDayDateFormat
		{
			get { return mTimescaleDayDateFormat; }
			set
			{
                TalraBexDateFormat oldTimescaleDayDateFormat = mTimescaleDayDateFormat;

				mTimescaleDayDateFormat = value;

				ChangeEventFire("TimescaleDayDateFormat", oldTimescaleDayDateFormat, value);
			}
		}

		public DatePrefix TimescaleWeekDatePrefix
		{
			get { return mTimescaleWeekDatePrefix; }
			set
			{
                DatePrefix oldTimescaleWeekDatePrefix = mTimescaleWeekDatePrefix;

				mTimescaleWeekDatePrefix = value;

				ChangeEventFire("TimescaleWeekDatePrefix", oldTimescaleWeekDatePrefix, value);
			}
		}

		public TalraBexDateFormat TimescaleWeekDateFormat
		{
			get { return mTimescaleWeekDateFormat; }
			set
			{
                TalraBexDateFormat oldTimescaleWeekDateFormat = mTimescaleWeekDateFormat;

				mTimescaleWeekDateFormat = value;

				ChangeEventFire("TimescaleWeekDateFormat", oldTimescaleWeekDateFormat, value);
			}
		}

		public DatePrefix TimescaleMonthDatePrefix
		{
			get { return mTimescaleMonthDatePrefix; }
			set
			{
                DatePrefix oldTimescaleMonthDatePrefix = mTimescaleMonthDatePrefix;

				mTimescaleMonthDatePrefix = value;

				ChangeEventFire("TimescaleMonthDatePrefix", oldTimescaleMonthDatePrefix, value);
			}
		}

		public TalraBexDateFormat TimescaleMonthDateFormat
		{
			get { return mTimescaleMonthDateFormat; }
			set
			{
                TalraBexDateFormat oldTimescaleMonthDateFormat = mTimescaleMonthDateFormat;

				mTimescaleMonthDateFormat = value;

				ChangeEventFire("TimescaleMonthDateFormat", oldTimescaleMonthDateFormat, value);
			}
		}

		public DatePrefix TimescaleQuarterDatePrefix
		{
			get { return mTimescaleQuarterDatePrefix; }
			set
			{
                DatePrefix oldTimescaleQuarterDatePrefix = mTimescaleQuarterDatePrefix;

				mTimescaleQuarterDatePrefix = value;

				ChangeEventFire("TimescaleQuarterDatePrefix", oldTimescaleQuarterDatePrefix, value);
			}
		}

		public TalraBexDateFormat TimescaleQuarterDateFormat
		{
			get { return mTimescaleQuarterDateFormat; }
			set
			{
                TalraBexDateFormat oldTimescaleQuarterDateFormat = mTimescaleQuarterDateFormat;

				mTimescaleQuarterDateFormat = value;

				ChangeEventFire("TimescaleQuarterDateFormat", oldTimescaleQuarterDateFormat, value);
			}
		}

		public DatePrefix TimescaleYearDatePrefix
		{
			get { return mTimescaleYearDatePrefix; }
			set
			{
                DatePrefix oldTimescaleYearDatePrefix = mTimescaleYearDatePrefix;

				mTimescaleYearDatePrefix = value;

				ChangeEventFire("TimescaleYearDatePrefix", oldTimescaleYearDatePrefix, value);
			}
		}

		public TalraBexDateFormat TimescaleYearDateFormat
		{
			get { return mTimescaleYearDateFormat; }
			set
			{
                TalraBexDateFormat oldTimescaleYearDateFormat = mTimescaleYearDateFormat;

				mTimescaleYearDateFormat = value;

				ChangeEventFire("TimescaleYearDateFormat", oldTimescaleYearDateFormat, value);
			}
		}

		/// <summary>
		/// Declared virtual so a derived state can override it. In this class it only stores the
		/// flag, and DefaultTimescale does not read it.
		/// </summary>
		public virtual bool UseDefaultTimescale
		{
			get { return mUseDefaultTimescale; }
			set
			{
                bool oldUseDefaultTimescale = mUseDefaultTimescale;

				mUseDefaultTimescale = value;

				ChangeEventFire("UseDefaultTimescale", oldUseDefaultTimescale, value);
			}
		}

		/// <summary>
		/// Stores the size and raises an event but does not rebuild TimescaleRowFont, so
		/// RefreshTimescaleFont has to be called afterwards for the size to take effect.
		/// </summary>
		public float TimescaleFontSize
		{
			get { return mTimescaleFontSize; }
			set
			{
                float oldTimescaleFontSize = mTimescaleFontSize;

				mTimescaleFontSize = value;

                ChangeEventFire("TimescaleFontSize", oldTimescaleFontSize, mTimescaleFontSize);
			}
		}

		/// <summary>
		/// Has no change event, so writing it does not notify listeners.
		/// </summary>
		public float LastStandardActivityGroupRowHeight
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(251));
				return this.mLastStandardActivityGroupRowHeight;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(252));
				this.mLastStandardActivityGroupRowHeight = value;
			}
		}
		/// <summary>
		/// The event name sent to listeners is "ActivityGroupsOnFirstPage", which is not this
		/// property's name.
		/// </summary>
		public int ActivityGroupRowsOnFirstPage
		{
			get
			{
				return mActivityGroupRowsOnFirstPage;
			}
			set
			{
                int oldActivityGroupRowsOnFirstPage = mActivityGroupRowsOnFirstPage;

				mActivityGroupRowsOnFirstPage = value;

                ChangeEventFire("ActivityGroupsOnFirstPage", oldActivityGroupRowsOnFirstPage, mActivityGroupRowsOnFirstPage);
			}
		}

		/// <summary>
		/// The public name differs from the backing field mExtendAllPagesToBottom. The property
		/// name is used both for XML and for the event.
		/// </summary>
		public eExtendPage PagesToExtend
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(254));
				return mExtendAllPagesToBottom;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(255));
                eExtendPage oldPagesToExtend = mExtendAllPagesToBottom;

				mExtendAllPagesToBottom = value;

                ChangeEventFire("PagesToExtend", oldPagesToExtend, value);
			}

		}

		public bool ShowProjectMeetings
		{
			get { return mShowProjectMeetings; }
			set
			{
				bool oldShowProjectMeetings = mShowProjectMeetings;
				mShowProjectMeetings = value;

				ChangeEventFire("ShowProjectMeetings", oldShowProjectMeetings, value);
			}
		}

		public bool ShowProjectMilestones
		{
			get { return mShowProjectMilestones; }
			set
			{
				bool oldShowProjectMilestones = mShowProjectMilestones;
				mShowProjectMilestones = value;

				ChangeEventFire("ShowProjectMilestones", oldShowProjectMilestones, value);
			}
		}

        /// <summary>
        /// Starts at FirstPageOnly, set by the field initializer.
        /// </summary>
        public eShowProjectProcess ShowProjectProcess
        {
            get { return mShowProjectProcess; }
            set
            {
                eShowProjectProcess oldShowProjectProcess = mShowProjectProcess;
                mShowProjectProcess = value;

                ChangeEventFire("ShowProjectProcess", oldShowProjectProcess, value);
            }
        }

        /// <summary>
        /// Excluded from XML and set without an event, so it only lasts for the current session.
        /// </summary>
        [XmlIgnore]
        public bool ProjectProcessSuppressPromptShown
        {
            get { return mProjectProcessSuppressPromptShown; }
            set { mProjectProcessSuppressPromptShown = value; }
        }
        /// <summary>
        /// Both date-display switches are turned on in the constructor.
        /// </summary>
        public bool ShowMeetingDates
		{
			get { return mShowMeetingDates; }
			set
			{
                bool oldShowMeetingDates = mShowMeetingDates;

				mShowMeetingDates = value;

                ChangeEventFire("ShowMeetingDates", oldShowMeetingDates, value);
			}
		}

		public bool ShowMilestoneDates
		{
			get { return mShowMilestoneDates; }
			set
			{
                bool oldShowMilestoneDates = mShowMilestoneDates;

				mShowMilestoneDates = value;

                ChangeEventFire("ShowMilestoneDates", oldShowMilestoneDates, value);
			}
		}

		/// <summary>
		/// The four maximum-row counts default to 2 and are not checked for range. Zero or negative
		/// values are stored as given.
		/// </summary>
		public int MaximumInterlacedMeetingRows
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(262));
				return mMaximumInterlacedMeetingRows;
			}	
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(263));
                int oldMaximumInterlacedMeetingRows = mMaximumInterlacedMeetingRows;
				mMaximumInterlacedMeetingRows = value;
				ChangeEventFire("MaximumInterlacedMeetingRows", oldMaximumInterlacedMeetingRows, value);
			}
		}

		public int MaximumInterlacedMilestoneRows
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(265));
				return mMaximumInterlacedMilestoneRows;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(266));
                int oldMaximumInterlacedMilestoneRows = mMaximumInterlacedMilestoneRows;
				mMaximumInterlacedMilestoneRows = value;
                ChangeEventFire("MaximumInterlacedMilestoneRows", oldMaximumInterlacedMilestoneRows, value);
			}
		}

		public int MaximumMeetingRows
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(268));
				return mMaximumMeetingRows;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(269));
                int oldMaximumMeetingRows = mMaximumMeetingRows;
				mMaximumMeetingRows = value;
                ChangeEventFire("MaximumMeetingRows", oldMaximumMeetingRows, mMaximumMeetingRows);
			}
		}

		public int MaximumMilestoneRows
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(271));
				return mMaximumMilestoneRows;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(272));
                int oldMaximumMilestoneRows = mMaximumMilestoneRows;
				mMaximumMilestoneRows = value;
                ChangeEventFire("MaximumMilestoneRows", oldMaximumMilestoneRows, mMaximumMilestoneRows);
			}
		}

		/// <summary>
		/// Defaults to 0.062, the same as MilestoneRowHeight.
		/// </summary>
		public float MeetingRowHeight
		{
			get
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(274));
				return mMeetingRowHeight;
			}
			set
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(275));
                float oldMeetingRowHeight = mMeetingRowHeight;
				mMeetingRowHeight = value;
                ChangeEventFire("MeetingRowHeight", oldMeetingRowHeight, mMeetingRowHeight);
			}
		}

		public float MilestoneRowHeight
		{
			get { return mMilestoneRowHeight; }
			set
			{
                float oldMilestoneRowHeight = mMilestoneRowHeight;

				mMilestoneRowHeight = value;

				ChangeEventFire("MilestoneRowHeight", oldMilestoneRowHeight, mMilestoneRowHeight);
			}
		}

		public float LabelRowHeight
		{
			get { return mLabelRowHeight; }
			set
			{
                float oldLabelRowHeight = mLabelRowHeight;

				mLabelRowHeight = value;

				ChangeEventFire("LabelRowHeight", oldLabelRowHeight, mLabelRowHeight);
			}
		}

		/// <summary>
		/// Returns a new Font on each read, built from the default face and
		/// mInterlacedBulletTextHeight in points, so a change to the height shows on the next read.
		/// </summary>
		public Font InterlacedBulletFont
		{
			get
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(279));
                string fontName = CustomSettings.Font.DefaultFontName;
                return new Font(fontName, mInterlacedBulletTextHeight, TalraBex.Common.FontHelper.Style(fontName, FontStyle.Regular));
			}
		}

        /// <summary>
        /// Starts at 9. This is the size InterlacedBulletFont uses.
        /// </summary>
        public float InterlacedBulletTextHeight
        {
            get
            {
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(280));
                return mInterlacedBulletTextHeight;
            }
            set
            {
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(281));
                float oldInterlacedBulletTextHeight = mInterlacedBulletTextHeight;
                mInterlacedBulletTextHeight = value;
                ChangeEventFire("InterlacedBulletTextHeight", oldInterlacedBulletTextHeight, mInterlacedBulletTextHeight);
            }
        }

		/// <summary>
		/// Defaults to 0.15, five times the label row fraction.
		/// </summary>
		public float GutterRowHeight
		{
			get { return mGutterRowHeight; }
			set
			{
                float oldGutterRowHeight = mGutterRowHeight;

				mGutterRowHeight = value;

                ChangeEventFire("GutterRowHeight", oldGutterRowHeight, mGutterRowHeight);
			}
		}

		/// <summary>
		/// Both minimum activity group heights default to 0.034 and can be set independently.
		/// </summary>
		public float MinActivityGroupRowHeight
		{
			get { return mMinActivityGroupRowHeight; }
			set
			{
                float oldMinActivityGroupRowHeight = mMinActivityGroupRowHeight;

				mMinActivityGroupRowHeight = value;

				ChangeEventFire("MinActivityGroupRowHeight", oldMinActivityGroupRowHeight, mMinActivityGroupRowHeight);
			}
		}

		public float MinActivityGroupRowHeightInterlaced
		{
			get { return mMinActivityGroupRowHeightInterlaced; }
			set
			{
                float oldMinActivityGroupRowHeightInterlaced = mMinActivityGroupRowHeightInterlaced;

				mMinActivityGroupRowHeightInterlaced = value;

				ChangeEventFire("MinActivityGroupRowHeightInterlaced", oldMinActivityGroupRowHeightInterlaced, mMinActivityGroupRowHeightInterlaced);
			}
		}

		public float BulletRowHeight
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(286));
				return mBulletRowHeight;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(287));
                float oldBulletRowHeight = mBulletRowHeight;
				mBulletRowHeight = value;
				ChangeEventFire("BulletRowHeight", oldBulletRowHeight, mBulletRowHeight);
			}
		}

		/// <summary>
		/// Defaults to 0.075.
		/// </summary>
		public float EventWidthRatio
		{
			get { return mEventWidthRatio; }
			set
			{
                float oldEventWidthRatio = mEventWidthRatio;

				mEventWidthRatio = value;

				ChangeEventFire("EventWidthRatio", oldEventWidthRatio, mEventWidthRatio);
			}
		}
		
		public eTimelineViewMode TimelineMode
		{
			get { return mTimelineViewMode; }
			set
			{
                eTimelineViewMode oldTimelineViewMode = mTimelineViewMode;

				mTimelineViewMode = value;

				ChangeEventFire("TimelineMode", oldTimelineViewMode, value);
			}
		}

		/// <summary>
		/// Stores the flag without raising a change event, but it is still written to XML because
		/// it is public and read/write.
		/// </summary>
		public bool ShowReviewModeDatesBox
		{
			get { return this.mShowReviewModeDatesBox; }
			set { this.mShowReviewModeDatesBox = value; }
		}

		/// <summary>
		/// Defaults to false, the field's default value.
		/// </summary>
		public bool HighlightNonWorkingDays
		{
			get { return mHighlightNonWorkingDays; }
			set
			{
                bool oldHighlightNonWorkingDays = mHighlightNonWorkingDays;

				mHighlightNonWorkingDays = value;

                ChangeEventFire("HightlightNonWorkingDays", oldHighlightNonWorkingDays, mHighlightNonWorkingDays);
			}
		}

        /// <summary>
        /// Marked XmlIgnore, so this value is saved and loaded only through ShadeTodayColourArgb.
        /// </summary>
        [XmlIgnore]
		public Color ShadeTodayColour
		{
			get { return mShadeTodayColour; }
			set
			{
                Color oldShadeTodayColour = mShadeTodayColour;

				mShadeTodayColour = value;

				ChangeEventFire("ShadeTodayColour", oldShadeTodayColour, mShadeTodayColour);
			}
		}

        /// <summary>
        /// The form of the colour that gets serialized. The setter writes the field directly, so
        /// loading raises no change event. A named colour comes back from FromArgb with the same
        /// ARGB value but without its name.
        /// </summary>
        public int ShadeTodayColourArgb
        {
            get { return mShadeTodayColour.ToArgb(); }
            set { mShadeTodayColour = System.Drawing.Color.FromArgb(value); }
        }

        [XmlIgnore]
		public Color VerticalGridLineColour
		{
			get { return mVerticalGridLineColour; }
			set
			{
                Color oldVerticalGridLineColour = mVerticalGridLineColour;

				mVerticalGridLineColour = value;

				ChangeEventFire("VerticalGridLineColour", oldVerticalGridLineColour, mVerticalGridLineColour);
			}
		}

        /// <summary>
        /// Same round trip as ShadeTodayColourArgb, for the vertical grid line colour.
        /// </summary>
        public int VerticalGridLineColourArgb
        {
            get { return mVerticalGridLineColour.ToArgb(); }
            set { mVerticalGridLineColour = System.Drawing.Color.FromArgb(value); }
        }

        [XmlIgnore]
		public Color HorizontalGridLineColour
		{
			get { return mHorizontalGridLineColour; }
			set
			{
                Color oldHorizontalGridLineColour = mHorizontalGridLineColour;
				
				mHorizontalGridLineColour = value;

				ChangeEventFire("HorizontalGridLineColour", oldHorizontalGridLineColour, mHorizontalGridLineColour);
			}
		}

        /// <summary>
        /// Same round trip as ShadeTodayColourArgb, for the horizontal grid line colour.
        /// </summary>
        public int HorizontalGridLineColourArgb
        {
            get { return mHorizontalGridLineColour.ToArgb(); }
            set { mHorizontalGridLineColour = System.Drawing.Color.FromArgb(value); }
        }

		public eTimelineGridLineStyle VerticalGridLineStyle
		{
			get { return mVerticalGridLineStyle; }
			set
			{
                eTimelineGridLineStyle oldVerticalGridLineStyle = mVerticalGridLineStyle;

				mVerticalGridLineStyle = value;

				ChangeEventFire("VerticalGridLineStyle", oldVerticalGridLineStyle, mVerticalGridLineStyle);
			}
		}

		public eTimelineGridLineStyle HorizontalGridLineStyle
		{
			get { return mHorizontalGridLineStyle; }
			set
			{
                eTimelineGridLineStyle oldHorizontalGridLineStyle = mHorizontalGridLineStyle;

				mHorizontalGridLineStyle = value;

				ChangeEventFire("HorizontalGridLineStyle", oldHorizontalGridLineStyle, mHorizontalGridLineStyle);
			}
		}
		
		/// <summary>
		/// Derives a bold font from the label row height: 60% of the row's share of the slide
		/// height, clamped between the scaled maximum and minimum, then raised to at least 6. Each
		/// read returns a new Font.
		/// </summary>
		public Font LabelRowFont
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(297));
				// LabelRowHeight is a fraction, so this gives the row's height in slide units.
				float roundedHeight = ResizeManager.SlideSize.Height * this.LabelRowHeight;
				// Worked example: a slide height of 500 times 0.03 gives 15, and 60% of that gives
				// 9.
				float fontHeight = roundedHeight * 0.6F;

				// Caps the height at the maximum scaled by ResizeManager.GetSize.
				fontHeight = Math.Min(fontHeight, ResizeManager.GetSize(mLabelRowMaxText));
				// Max is applied after Min, so if the scaled minimum is larger than the scaled
				// maximum, the minimum wins. With the default 11/11 limits, the result is always
				// the scaled 11.
				fontHeight = Math.Max(fontHeight, ResizeManager.GetSize(mLabelRowMinText));

				// A floor of 6 regardless of the configured limits.
				if (fontHeight < 6.0F)
					fontHeight = 6.0F;

                string fontName = CustomSettings.Font.DefaultFontName;
                return new Font(fontName, fontHeight, TalraBex.Common.FontHelper.Style(fontName, FontStyle.Bold));
			}
		}
	
		/// <summary>
		/// The minimum and maximum text properties that follow are not checked against each other.
		/// A minimum above the maximum is stored as given.
		/// </summary>
		public float ActivityGroupMinText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(298));
				return mActivityGroupMinText;
			}
			set
			{
                Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(299));
                float oldActivityGroupMinText = mActivityGroupMinText;
				mActivityGroupMinText = value;
				ChangeEventFire("ActivityGroupMinText", oldActivityGroupMinText, mActivityGroupMinText);
			}
		}

		public float ActivityGroupMaxText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(301));
				return mActivityGroupMaxText;
			}
			set
			{
                Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(302));
                float oldActivityGroupMaxText = mActivityGroupMaxText;
				mActivityGroupMaxText = value;
				ChangeEventFire("ActivityGroupMaxText", oldActivityGroupMaxText, mActivityGroupMaxText);
			}
		}

		public float MeetingMinText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(304));
				return mMeetingMinText;
			}
			set
			{
                Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(305));
                float oldMeetingMinText = mMeetingMinText;
				mMeetingMinText = value;
				ChangeEventFire("MeetingMinText", oldMeetingMinText, mMeetingMinText);
			}
		}

		public float MeetingMaxText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(307));
				return mMeetingMaxText;
			}
			set
			{
                Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(308));
                float oldMeetingMaxText = mMeetingMaxText;
				mMeetingMaxText = value;
				ChangeEventFire("MeetingMaxText", oldMeetingMaxText, mMeetingMaxText);
			}
		}

		public float MilestoneMaxText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(310));
				return mMilestoneMaxText;
			}
			set
			{
                Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(311));
                float oldMilestoneMaxText = mMilestoneMaxText;
				mMilestoneMaxText = value;
				ChangeEventFire("MilestoneMaxText", oldMilestoneMaxText, mMilestoneMaxText);
			}
		}

		public float MilestoneMinText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(313));
				return mMilestoneMinText;
			}
			set
			{
                Trace.Write(eTraceLevel.LOW, _garrovel_EncryptedStringManager.GetString(314));
                float oldMilestoneMinText = mMilestoneMinText;
				mMilestoneMinText = value;
				ChangeEventFire("MilestoneMinText", oldMilestoneMinText, mMilestoneMinText);
			}
		}

		public float LabelRowMaxText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(316));
				return mLabelRowMaxText;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(317));
                float oldLabelRowMaxText = mLabelRowMaxText;
				mLabelRowMaxText = value;
				ChangeEventFire("LabelRowMaxText", oldLabelRowMaxText, mLabelRowMaxText);
			}
		}

		public float LabelRowMinText
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(319));
				return mLabelRowMinText;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(320));
                float oldLabelRowMinText = mLabelRowMinText;
                mLabelRowMinText = value;
                ChangeEventFire("LabelRowMinText", oldLabelRowMinText, mLabelRowMinText);
			}
		}

		/// <summary>
		/// Both this setter and RefreshTimescaleFont can replace the font, and only this setter
		/// raises an event.
		/// </summary>
		public Font TimescaleRowFont
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(322));
				return mTimescaleRowFont;
			}
			set 
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(323));
                Font oldTimescaleRowFont = mTimescaleRowFont;
				mTimescaleRowFont = value;
				ChangeEventFire("TimescaleRowFont", oldTimescaleRowFont, mTimescaleRowFont);
			}
		}

		/// <summary>
		/// Read-only and read from CustomSettings on each access, so it is not stored or serialized
		/// with this state.
		/// </summary>
		public Color LabelTextColour
		{
            get
            {
                return CustomSettings.Colours.TimelineLabelText;
            }
		}

		/// <summary>
		/// Starts as an empty LegendData created at construction. The setter replaces the reference
		/// and reports the previous one.
		/// </summary>
		public LegendData LegendData
		{
			get 
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(325));
				return mLegendData;
			}
			set
			{
                Trace.Write(eTraceLevel.MEDIUM, _garrovel_EncryptedStringManager.GetString(326));
                LegendData oldLegendData = mLegendData;
				mLegendData = value;
				ChangeEventFire("LegendData", oldLegendData, mLegendData);
			}
		}
  
		public bool ShowTimelineLegend
		{
            get
            {
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(328));
                return mShowTimelineLegend;
            }
			set
			{
                Trace.Write(eTraceLevel.HIGH, _garrovel_EncryptedStringManager.GetString(329));
                bool oldShowTimelineLegend = mShowTimelineLegend;
                mShowTimelineLegend = value;
                // The event name sent to listeners is "LegendVisible", not the property name.
                ChangeEventFire("LegendVisible", oldShowTimelineLegend, mShowTimelineLegend);
			}
		}

		public bool ShowBaselineEventText
		{
			get { return mShowBaselineEventText; }
			set
			{
                bool oldShowBaselineEventText = mShowBaselineEventText; 
				mShowBaselineEventText = value;
                ChangeEventFire("ShowBaselineEventText", oldShowBaselineEventText, mShowBaselineEventText);
			}
		}
		public bool ShowBaselineAGText
		{
			get { return mShowBaselineAGText; }
			set
			{
                bool oldShowBaselineAGText = mShowBaselineAGText;
				mShowBaselineAGText = value;
                ChangeEventFire("ShowBaselineAGText", oldShowBaselineAGText, mShowBaselineAGText);
			}
		}
		/// <summary>
		/// Both progress-ball switches default to false and are independent. This class does not
		/// make one depend on the other.
		/// </summary>
		public bool ProgressBallsEnabled
		{
			get { return mProgressBallsEnabled; }
			set
			{
                bool oldProgressBallsEnabled = mProgressBallsEnabled;
				mProgressBallsEnabled = value;
                ChangeEventFire("ProgressBallsEnabled", oldProgressBallsEnabled, mProgressBallsEnabled);
			}
		}

        public bool ProgressBallsColourByPerformance
        {
            get { return mProgressBallsColourByPerformance; }
            set
            {
                bool oldProgressBallsColourByPerformance = mProgressBallsColourByPerformance;
                mProgressBallsColourByPerformance = value;
                ChangeEventFire("ProgressBallsColourByPerformance", oldProgressBallsColourByPerformance, mProgressBallsColourByPerformance);
            }
        }
		/// <summary>
		/// Whole days between start and end, with part days dropped. The constructor's default
		/// gives 56. A range that the setters clamped to end one day minus 1 ms after its start
		/// gives 0.
		/// </summary>
		public int TimelineDuration
		{ get { return mEndDate.Subtract(mStartDate).Days; } }

        /// <summary>
        /// Picks a two-row timescale from the length of the range and returns a new array without
        /// assigning it to TimescaleRows. The larger unit comes first. Assigning the result through
        /// TimescaleRows reorders it by enum value.
        /// </summary>
        public eTimeScaleRowType[] DefaultTimescale()
        {           

            TimeSpan ts;

            // Reads through the properties, so the dates used are the same clamped values that
            // callers see.
            DateTime changeEndDate = this.EndDate;
            ts = changeEndDate.Subtract(this.StartDate);

            // More than 3650 days (about ten years) uses years over quarters. The thresholds are
            // checked from the longest down, so the first match wins.
            if (ts.Days > 3650)
                return new eTimeScaleRowType[] {eTimeScaleRowType.Yearly,eTimeScaleRowType.Quarterly};
            
            if (ts.Days > 365)
                return new eTimeScaleRowType[] {eTimeScaleRowType.Yearly,eTimeScaleRowType.Monthly};

            if (ts.Days > 90)
                return new eTimeScaleRowType[] {eTimeScaleRowType.Quarterly,eTimeScaleRowType.Monthly};

            // Worked example: the default 56-day range is not above 90 but is above 30, so it gets
            // Monthly over Weekly.
            if (ts.Days > 30)
                return new eTimeScaleRowType[] {eTimeScaleRowType.Monthly,eTimeScaleRowType.Weekly};

            // Ranges of 30 days or less, and ranges of zero days, get Weekly over Daily.
            return new eTimeScaleRowType[] {eTimeScaleRowType.Weekly,eTimeScaleRowType.Daily};

        }
    }
}
