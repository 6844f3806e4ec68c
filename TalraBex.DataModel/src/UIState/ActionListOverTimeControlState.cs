using System;
using System.Xml.Serialization;

using System.Drawing;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// ALoT Control State
	/// </summary>
	[Serializable, XmlType("ActionListOverTimeControlState")]
	public class ActionListOverTimeControlState : ControlState
	{
        // Names of the properties, for the callers that change them by reflection.
        public const string cstrGroupBy = "GroupBy";
        public const string cstrTimeScale = "TimeScaleType";
        public const string cstrShowAGArrows = "ShowActivityGroupArrows";
        public const string cstrUseTimelineColours = "UseTimelineColours";
        public const string cstrSortOrder = "SortOrderType";
        public const string cstrWeekendStartDay = "WeekendStartDay";
        public const string EVENT_DATE_FORMAT_PROPERTY = "EventDateFormat";
        public const string PROPERTY_PeriodTimeRange = "TimeScaleType";
        public const string PROPERTY_TimescaleStartDate = "TimescaleStartDate";
        public const string PROPERTY_TimescaleEndDate = "TimescaleEndDate";
        // The grid's share of the page height (ControlState.HeightRatio).
        public const string PROPERTY_RatioSplit = "HeightRatio";

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="xiControlType">The type of control that it is for</param>
        public ActionListOverTimeControlState(eControlType xiControlType)
        {
            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(372)/*"ActionListOverTimeControlState.ActionListOverTimeControlState"*/);

            this.mControlType = xiControlType;

            mActivityGroupMinText = 8.0F;
            mActivityGroupMaxText = 12.0F;

            this.mTimescaleStartDate = System.DateTime.Today;
            mTimescaleEndDate = mTimescaleStartDate.AddDays(55);

            mEventFont = new Font(_garrovel_EncryptedStringManager.GetString(373)/*"Arial"*/, 10F);
            mRowHeaderFont = new Font(_garrovel_EncryptedStringManager.GetString(373)/*"Arial"*/, 12F);

            Trace.Write(eTraceLevel.METHODS, _garrovel_EncryptedStringManager.GetString(374)/*"ActionListOverTimeControlState.ActionListOverTimeControlState - END"*/);
        }

        /// <summary>
        /// The group type
        /// </summary>
        public eColumn GroupBy
        {
            get
            {
                return mGroupBy;
            }
            set
            {
                eColumn old = mGroupBy;
                mGroupBy = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(375)/*"GroupBy"*/, old, value);
            }
        }

        /// <summary>
        /// The Maximum Text Size to use
        /// </summary>
        public float ActivityGroupMaxText
        {
            get
            {
                Trace.Write(eTraceLevel.METHODS_VERBOSE, _garrovel_EncryptedStringManager.GetString(301)/*"ActionListOverTimeControlState.ActivityGroupMaxText - GET"*/);
                return mActivityGroupMaxText;
            }
            set
            {
                Trace.Write(eTraceLevel.PROPERTIES, _garrovel_EncryptedStringManager.GetString(302)/*"ActionListOverTimeControlState.ActivityGroupMaxText - SET"*/);
                float old = mActivityGroupMaxText;
                mActivityGroupMaxText = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(303)/*"ActivityGroupMaxText"*/, old, value);
            }
        }

        /// <summary>
        /// The Minimum Text Size to use
        /// </summary>
        public float ActivityGroupMinText
        {
            get
            {
                Trace.Write(eTraceLevel.METHODS_VERBOSE, _garrovel_EncryptedStringManager.GetString(298)/*"ActionListOverTimeControlState.ActivityGroupMinText - GET"*/);
                return mActivityGroupMinText;
            }
            set
            {
                Trace.Write(eTraceLevel.PROPERTIES, _garrovel_EncryptedStringManager.GetString(299)/*"ActionListOverTimeControlState.ActivityGroupMinText - SET"*/);
                float old = mActivityGroupMinText;
                mActivityGroupMinText = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(300)/*"ActivityGroupMinText"*/, old, value);
            }
        }

        /// <summary>
        /// Is the time scale to be 4 week view or 1 week view
        /// </summary>
        public eTimeScaleType TimeScaleType
        {
            get
            {
                return this.mTimescaleType;
            }
            set
            {
                eTimeScaleType old = this.mTimescaleType;
                this.mTimescaleType = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(376)/*"ViewType"*/, old, value);
            }
        }

        /// <summary>
        /// This truncates the dates into useful chunks for display based upon the event date
        /// </summary>
        /// <param name="xiStartDate">Start Date</param>
        /// <param name="xiEndDate">End Date</param>
        /// <param name="xiTimescaleType">Time Scale Type</param>
        /// <param name="xiWeekendStartDay">Day the weekend starts on</param>
        /// <param name="xiWorkingWeekStart">Day the working week starts on</param>
        public static void TruncateDates(ref DateTime xiStartDate, ref DateTime xiEndDate, eTimeScaleType xiTimescaleType, DayOfWeek xiWeekendStartDay, DayOfWeek xiWorkingWeekStart)
        {

            DateTime start = xiStartDate;
            DateTime end = xiEndDate;
            DayOfWeek workingWeekStart = xiWorkingWeekStart;

            if (xiTimescaleType == eTimeScaleType.OneWeek)
            {

                if (xiWeekendStartDay == System.DayOfWeek.Friday)
                {
                    workingWeekStart = System.DayOfWeek.Sunday;
                }
                else
                {
                    workingWeekStart = System.DayOfWeek.Monday;
                }
            }


            int startWeek;
            if (start.DayOfWeek != workingWeekStart)
            {
                startWeek = (int)workingWeekStart - (int)start.DayOfWeek;
                start = start.AddDays(startWeek);


                if (start > xiStartDate)
                {
                    start = start.AddDays(-7);
                }
            }

            DayOfWeek workingWeekEnd = (DayOfWeek)(((int)workingWeekStart - 1) % 7);
            int finishWeek;
            if (end.DayOfWeek != workingWeekEnd)
            {
                finishWeek = (int)workingWeekEnd - (int)end.DayOfWeek;
                if (finishWeek < 0)
                {
                    finishWeek += 7;
                }
                end = end.AddDays(finishWeek);
            }


            // This check is required so that the start date is on
            // a dispay date, rather than always the earliest event
            // date because it has to start on a display boundary

            DateTime todayWeekBoundary = System.DateTime.Today;
            if (todayWeekBoundary.DayOfWeek != workingWeekStart)
            {
                int weekResult = (int)workingWeekStart - (int)todayWeekBoundary.DayOfWeek;

                todayWeekBoundary = todayWeekBoundary.AddDays(weekResult);

                if (todayWeekBoundary > System.DateTime.Today)
                {
                    todayWeekBoundary = todayWeekBoundary.AddDays(-7);
                }
            }

            if (xiTimescaleType == eTimeScaleType.OneWeek || xiTimescaleType == eTimeScaleType.SevenDayWeek)
            {

                if (end > start.AddDays(84))
                {
                    if (todayWeekBoundary < start)
                    {
                        end = start.AddDays(83);
                    }
                    else if (todayWeekBoundary < end.AddDays(-84))
                    {
                        start = todayWeekBoundary;
                        end = start.AddDays(83);
                    }
                    else
                    {
                        start = end.AddDays(-83);
                    }
                }
            }
            else if (xiTimescaleType == eTimeScaleType.FourWeek)
            {
                if (end > start.AddDays(364))
                {
                    end = start.AddDays(363);
                }
            }

            xiStartDate = start;
            xiEndDate = end;
        }

        /// <summary>
        /// The font that is used for events
        /// </summary>
        public Font EventFont
        {
            get
            {
                if (UseProjectDefaultFontForEventFont || mEventFont == null)
                {
                    mEventFont = new Font(CustomSettings.Font.DefaultFontName, 10);
                }
                return mEventFont;
            }
            set
            {
                mUseProjectDefaultFontForEventFont = (mEventFont == null || TalraBexFont.DeepEquals(new TalraBexFont(mEventFont), new TalraBexFont(value)));
                Font old = mEventFont;
                mEventFont = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(377)/*"EventFont"*/, old, value);
            }
        }

        private bool mUseProjectDefaultFontForEventFont = true;
        /// <summary>
        /// Flag indicating whether the project default font is to be used
        /// </summary>
        public bool UseProjectDefaultFontForEventFont
        {
            get
            {
                return mUseProjectDefaultFontForEventFont;
            }
            set
            {
                mUseProjectDefaultFontForEventFont = value;
            }
        }

        private bool mShowActivityGroupArrows = true;
        /// <summary>
        /// Should the Arrows showing dependencies between actions be displayed?
        /// </summary>
        public bool ShowActivityGroupArrows
        {
            get
            {
                return this.mShowActivityGroupArrows;
            }
            set
            {
                bool old = this.mShowActivityGroupArrows;
                this.mShowActivityGroupArrows = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(378)/*"ShowActivityGroupArrows"*/, old, value);
            }
        }

        private bool mUseTimelineColours;
        /// <summary>
        /// Flag indicating whether to use the event colours assigned to an activity
        /// </summary>
        public bool UseTimelineColours
        {
            get
            {
                return this.mUseTimelineColours;
            }
            set
            {
                bool old = this.mUseTimelineColours;
                this.mUseTimelineColours = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(174)/*"UseTimelineColours"*/, old, value);
            }
        }

        private eALoTSortOrder mCurrentSort = eALoTSortOrder.Timeline;
        /// <summary>
        /// 	The sort order used for the actions
        /// </summary>
        public eALoTSortOrder SortOrderType
        {
            get
            {
                return this.mCurrentSort;
            }
            set
            {
                eALoTSortOrder old = this.mCurrentSort;
                this.mCurrentSort = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(379)/*"SortOrderType"*/, old, value);
            }
        }

        private DateTime mTimescaleStartDate;
        private DateTime mTimescaleEndDate;

        /// <summary>
        /// The Start Date of the displayed date range
        /// </summary>
        [XmlIgnore()]
        public System.DateTime TimescaleStartDate
        {
            get
            {
                if (this.mTimescaleType == eTimeScaleType.OneWeek)
                {
                    DayOfWeek workingWeekStart;
                    if (mWeekendStartDay == System.DayOfWeek.Friday)
                    {
                        workingWeekStart = System.DayOfWeek.Sunday;
                    }
                    else
                    {
                        workingWeekStart = System.DayOfWeek.Monday;
                    }
                    return Interface.Instance.CurrentProject.StartDateOfWeek(mTimescaleStartDate, workingWeekStart);
                }
                return mTimescaleStartDate;
            }
            set
            {
                System.DateTime old = mTimescaleStartDate;

                if (value <= DateFormat.GlobalMinDate)
                {
                    // When keyboard entering a date and the date is less than
                    // the start of the calendars (1st Jan 1753) we get an exception
                    this.mTimescaleStartDate = DateFormat.GlobalMinDate;
                }
                else
                {
                    this.mTimescaleStartDate = value;
                }
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(380)/*"TimescaleStartDate"*/, old, value);
            }
        }

        /// <summary>
        /// The End Date of the displayed date range
        /// </summary>
        [XmlIgnore()]
        public System.DateTime TimescaleEndDate
        {
            get
            {
                if (this.mTimescaleType == eTimeScaleType.FourWeek)
                {
                    DateTime retval = mTimescaleEndDate;
                    if (retval.Subtract(TimescaleStartDate).Days % 28 < 27)
                    {
                        if (retval.Subtract(this.TimescaleStartDate).Days > 0 && retval.Subtract(this.TimescaleStartDate).Days % 28 == 0)
                        {
                            return retval.AddDays(-1);
                        }
                        else
                        {
                            return retval.AddDays(27 - ((retval.Subtract(this.TimescaleStartDate)).Days % 28));
                        }
                    }
                    return retval;
                }
                else if (this.mTimescaleType == eTimeScaleType.OneWeek)
                {
                    DayOfWeek workingWeekStart;
                    if (mWeekendStartDay == System.DayOfWeek.Friday)
                    {
                        workingWeekStart = System.DayOfWeek.Sunday;
                    }
                    else
                    {
                        workingWeekStart = System.DayOfWeek.Monday;
                    }

                    return Interface.Instance.CurrentProject.StartDateOfWeek(mTimescaleEndDate, workingWeekStart).AddDays(6);
                }
                return mTimescaleEndDate;
            }
            set
            {
                System.DateTime old = mTimescaleEndDate;

                if (value <= DateFormat.GlobalMinDate)
                {
                    // When keyboard entering a date and the date is less than
                    // the start of the calendars (1st Jan 1753) we get an exception
                    this.mTimescaleEndDate = DateFormat.GlobalMinDate;
                }
                else
                {
                    this.mTimescaleEndDate = value;
                }
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(381)/*"TimeScaleEndDate"*/, old, value);
            }
        }

        /// <summary>
        /// The Start Date of the displayed date range (stored field - for serialization purposes)
        /// </summary>
        public System.DateTime TimescaleStartDateStored
        {
            get
            {
                return mTimescaleStartDate;
            }
            set
            {
                System.DateTime old = mTimescaleStartDate;

                if (value <= DateFormat.GlobalMinDate)
                {
                    // When keyboard entering a date and the date is less than
                    // the start of the calendars (1st Jan 1753) we get an exception
                    this.mTimescaleStartDate = DateFormat.GlobalMinDate;
                }
                else
                {
                    this.mTimescaleStartDate = value;
                }
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(380)/*"TimescaleStartDate"*/, old, value);
            }
        }

        /// <summary>
        /// The End Date of the displayed date range (stored field - for serialization purposes)
        /// </summary>
        public System.DateTime TimescaleEndDateStored
        {
            get
            {
                return mTimescaleEndDate;
            }
            set
            {
                System.DateTime old = mTimescaleEndDate;

                if (value <= DateFormat.GlobalMinDate)
                {
                    // When keyboard entering a date and the date is less than
                    // the start of the calendars (1st Jan 1753) we get an exception
                    this.mTimescaleEndDate = DateFormat.GlobalMinDate;
                }
                else
                {
                    this.mTimescaleEndDate = value;
                }
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(381)/*"TimeScaleEndDate"*/, old, value);
            }
        }


        /// <summary>
        /// Flag indicating whether ALoT is to be synchronised with the timeline
        /// </summary>
        [XmlIgnore()]
        public bool SyncTimescaleWithTimeline
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        private TalraBexDateFormat mEventDateFormat;

        /// <summary>
        /// The format that is used to display the event dates
        /// </summary>
        public TalraBexDateFormat EventDateFormat
        {
            get
            {
                return mEventDateFormat;
            }
            set
            {
                TalraBexDateFormat old = mEventDateFormat;
                this.mEventDateFormat = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(382)/*"EventDateFormat"*/, old, value);
            }
        }

        private TalraBexDateFormat mTimescale1WeekDateFormat;

        /// <summary>
        /// The format that is used to display the time scale if the 1 week scale is used.
        /// </summary>
        public TalraBexDateFormat Timescale1WeekDateFormat
        {
            get
            {
                return mTimescale1WeekDateFormat;
            }
            set
            {
                TalraBexDateFormat old = mTimescale1WeekDateFormat;
                this.mTimescale1WeekDateFormat = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(383)/*"Timescale1WeekDateFormat"*/, old, value);
            }
        }

        private DatePrefix mTimescale1WeekDatePrefix;

        /// <summary>
        /// Placement of the 1 week time scale
        /// </summary>
        public DatePrefix Timescale1WeekDatePrefix
        {
            get
            {
                return mTimescale1WeekDatePrefix;
            }
            set
            {
                DatePrefix old = mTimescale1WeekDatePrefix;
                this.mTimescale1WeekDatePrefix = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(384)/*"Timescale1WeekDatePrefix"*/, old, value);
            }
        }

        private TalraBexDateFormat mTimescale4WeekDateFormat;

        /// <summary>
        /// The date format for the 4 week timescale
        /// </summary>
        public TalraBexDateFormat Timescale4WeekDateFormat
        {
            get
            {
                return mTimescale4WeekDateFormat;
            }
            set
            {
                TalraBexDateFormat old = mTimescale4WeekDateFormat;
                this.mTimescale4WeekDateFormat = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(385)/*"Timescale4WeekDateFormat"*/, old, value);
            }
        }

        private DatePrefix mTimescale4WeekDatePrefix;

        ///<summary>
        /// The Date Prefix position for a for timescale
        /// </summary>
        public DatePrefix Timescale4WeekDatePrefix
        {
            get
            {
                return mTimescale4WeekDatePrefix;
            }
            set
            {
                DatePrefix old = mTimescale4WeekDatePrefix;
                this.mTimescale4WeekDatePrefix = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(386)/*"Timescale4WeekDatePrefix"*/, old, value);
            }
        }
        private DayOfWeek mWeekendStartDay = System.DayOfWeek.Saturday;

        /// <summary>
        /// When does the weekend start
        /// </summary>
        public System.DayOfWeek WeekendStartDay
        {
            get
            {
                return this.mWeekendStartDay;
            }
            set
            {
                System.DayOfWeek old = this.mWeekendStartDay;
                this.mWeekendStartDay = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(387)/*"WeekendStartDay"*/, old, value);
            }
        }
        private bool mShadeNonWorkingDay = false;

        /// <summary>
        /// Should the Non-Working day be shaded in
        /// </summary>
        public bool ShadeNonWorkingDay
        {
            get
            {
                return this.mShadeNonWorkingDay;
            }
            set
            {
                bool old = this.mShadeNonWorkingDay;
                this.mShadeNonWorkingDay = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(388)/*"ShadeNonWorkingDay"*/, old, value);
            }
        }

        /// <summary>
        /// Retrieve the timeline start date
        /// </summary>
        /// <returns>The start date of the project timeline</returns>
        private DateTime GetTimelineStartDate()
        {
            if (Interface.Instance.CurrentProject != null)
            {
                TimelineViewState vs = Interface.Instance.CurrentProject.ViewState(eViewType.Timeline) as TimelineViewState;
                TimelineControlState tcs = (TimelineControlState)vs.GetControlState(eControlType.TimelineViewTimeline);
                return tcs.StartDate;
            }
            else
            {
                return mTimescaleStartDate;
            }
        }

        /// <summary>
        /// Retrieve the timeline end date
        /// </summary>
        /// <returns>The end date of the project timeline</returns>
        private DateTime GetTimelineEndDate()
        {
            if (Interface.Instance.CurrentProject != null)
            {
                TimelineViewState vs = Interface.Instance.CurrentProject.ViewState(eViewType.Timeline) as TimelineViewState;
                TimelineControlState tcs = (TimelineControlState)vs.GetControlState(eControlType.TimelineViewTimeline);
                return tcs.EndDate;
            }
            else
            {
                return mTimescaleEndDate;
            }
        }

        /// <summary>
        /// How many pages wide is the ALoT and Timeline control when switched to 4 week view
        /// </summary>
        public int WidthInPages
        {
            get
            {
                double days = (TimescaleEndDate - TimescaleStartDate).Days;

                if (this.mTimescaleType == eTimeScaleType.FourWeek)
                {
                    return (int)Math.Ceiling(days / 28.0);
                }

                return (int)Math.Ceiling(days / 7.0);
            }
        }

        private Font mRowHeaderFont;
        /// <summary>
        /// The font of the left hand column in ALoT
        /// </summary>
        public Font RowHeaderFont
        {
            get
            {
                if (UseProjectDefaultFontForRowHeaderFont || mRowHeaderFont == null)
                {
                    mRowHeaderFont = new Font(CustomSettings.Font.DefaultFontName, 12);
                }
                return mRowHeaderFont;
            }
            set
            {
                mUseProjectDefaultFontForRowHeaderFont = (mRowHeaderFont == null || TalraBexFont.DeepEquals(new TalraBexFont(mRowHeaderFont), new TalraBexFont(value)));
                Font old = mRowHeaderFont;
                mRowHeaderFont = value;
                ChangeEventFire(_garrovel_EncryptedStringManager.GetString(389)/*"RowHeaderFont"*/, old, value);
            }
        }

        private bool mUseProjectDefaultFontForRowHeaderFont = true;
        /// <summary>
        /// Flag indicating whether the project default font is used for the row header font
        /// </summary>
        public bool UseProjectDefaultFontForRowHeaderFont
        {
            get
            {
                return mUseProjectDefaultFontForRowHeaderFont;
            }
            set
            {
                mUseProjectDefaultFontForRowHeaderFont = value;
            }
        }

	    private bool mSyncTimescaleWithTimeline = false;
        private eColumn mGroupBy;
        private Font mEventFont;
        private eTimeScaleType mTimescaleType = eTimeScaleType.FourWeek;
        protected float mActivityGroupMinText;
        protected float mActivityGroupMaxText;
	}
}
