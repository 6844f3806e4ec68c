/*
 * Settings page for a timeline's timescale. It lets the user choose which date rows the scale
 * shows (day, week, month, quarter, year) or the default set, edit each row's date format and
 * prefix through a sub-dialogue, and, on timeline pages with a current project, set the timescale
 * font size. Initialise copies formats and prefixes from a TimelineControlState into two
 * hashtables keyed by eDateFormatConsumer and ticks the row boxes. Check box and button handlers
 * edit that working copy and call OnChanged, while TimescaleCheckboxChanged limits the user to one
 * to three ticked rows. SaveChanges turns the working copy into a property map carried by an
 * UpdateCommand inside a CommandGroup.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.DataModel.UIState;
using System.Collections.Specialized;
using TalraBex.Language;
using Infragistics.Win.UltraWinTree;
using TalraBex.Commands;

using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.ControlFormat
{
    /// <summary>
    /// Page for the control format dialogue; the base class supplies Initialise, SaveChanges,
    /// Dirty, OnChanged and FormatSubsectionLabel, which this page uses.
    /// </summary>
    public class TimescaleFormatRowsPage : ControlFormatDialoguePageBase
    {
        /// <summary>
        /// Upper bound for the font picker, applied both as the picker's Maximum and by the clamp
        /// in updFontSizePicker_ValueChanged.
        /// </summary>
        protected const Decimal MAX_TIMESCALE_FONT_SIZE = 10;
        /// <summary>
        /// Lower bound for the font picker, used the same way as the maximum.
        /// </summary>
        protected const Decimal MIN_TIMESCALE_FONT_SIZE = 7;

        private System.Windows.Forms.CheckBox chkDefaultRows;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Timeline state being edited, set by Initialise; it stays null when Initialise gets an
        /// unsupported state, and SaveChanges then returns null.
        /// </summary>
        protected TalraBex.DataModel.UIState.TimelineControlState mState;
        /// <summary>
        /// Working copy of the date format for each eDateFormatConsumer row, holding one entry per
        /// consumer, edited by the sub-dialogue and compared with mState on save.
        /// </summary>
        protected Hashtable mCurrentFormats;
        /// <summary>
        /// Working copy of the date prefix for each row, in the same form as mCurrentFormats; it is
        /// created lazily by SetCurrentPrefix, so it is null until Initialise has run.
        /// </summary>
        protected Hashtable mCurrentPrefixes;
        /// <summary>
        /// Font size chosen on the page, held as a float and compared on save with the current
        /// project's timeline font size.
        /// </summary>
        protected float mTimescaleFontSize;
        private System.Windows.Forms.Label lblRowLayoutHeader;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Button cmdChangeDayFormat;
        private System.Windows.Forms.Button cmdChangeWeekFormat;
        private System.Windows.Forms.Button cmdChangeMonthFormat;
        private System.Windows.Forms.Button cmdChangeQuarterFormat;
        private System.Windows.Forms.Button cmdChangeYearFormat;
        private System.Windows.Forms.Label lblChange;
        private System.Windows.Forms.CheckBox chkDay;
        private System.Windows.Forms.CheckBox chkYear;
        private System.Windows.Forms.CheckBox chkWeek;
        private System.Windows.Forms.Label lblMonthFormatSample;
        private System.Windows.Forms.CheckBox chkMonth;
        private System.Windows.Forms.CheckBox chkQuarter;
        private System.Windows.Forms.Label lblDayFormat;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.Label lblDateFormat;
        private System.Windows.Forms.Label lblYearFormatSample;
        private System.Windows.Forms.Label lblQuarterFormatSample;
        private System.Windows.Forms.Label lblWeekFormatSample;
        private System.Windows.Forms.Panel pnlFormats;
        private System.Windows.Forms.Label lblRowFontHeader;
        private System.Windows.Forms.Label lblFontSizeDescription;
        private System.Windows.Forms.NumericUpDown updFontSizePicker;


        /// <summary>
        /// Builds the controls, fills their text from the string cache and picks the instruction
        /// text for the control type; the font size section is shown only for a timeline with a
        /// current project.
        /// </summary>
        public TimescaleFormatRowsPage(eControlType xiControlType)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Initialising UI");
            InitializeComponent();
            //
            mCurrentFormats = new Hashtable();

            //
            // Fill labels and check boxes with localised text
            //
            this.lblRows.Text = StringCache.Instance["LBL_ROWS"];
            this.lblDateFormat.Text = StringCache.Instance["LBL_DATE_FORMATS"];
            this.chkYear.Text = StringCache.Instance["LBL_YEAR"];
            this.chkQuarter.Text = StringCache.Instance["LBL_QUARTER"];
            this.chkMonth.Text = StringCache.Instance["LBL_MONTH"];
            this.chkWeek.Text = StringCache.Instance["LBL_WEEK"];
            this.chkDay.Text = StringCache.Instance["LBL_DAY"];
            this.lblChange.Text = StringCache.Instance["LBL_CHANGE"];
            // Control types other than these two leave the instruction label without text.
            switch (xiControlType)
            {
                case eControlType.eTimeline:
                    this.lblInstructions.Text = StringCache.Instance["LBL_SELECT_ONE_OR_MORE_DATE_FORMATS_TIMELINE"];
                    break;
                case eControlType.eActivityGroupDetail:
                    this.lblInstructions.Text = StringCache.Instance["LBL_SELECT_ONE_OR_MORE_DATE_FORMATS_DETAIL"];
                    break;
            }

            this.chkDefaultRows.Text = StringCache.Instance["LBL_DEFAULT_SETTINGS"];
            this.chkDefaultRows.CheckedChanged += new EventHandler(this.chkDefaultRows_CheckedChanged);
            lblRowLayoutHeader.Text = StringCache.Instance["LBL_ROW_LAYOUT_HEADER"];
            FormatSubsectionLabel(lblRowLayoutHeader);

            // == IE_TImeline only stuff! ==
            // The new project wizard may open with no project current: it then offers no font size.
            if(xiControlType == eControlType.eTimeline && DataModel.Interface.Instance.CurrentProject != null)
            {
                // The starting size is read from the current project's project view timeline
                // state, not from the state later passed to Initialise; SaveChanges compares
                // against this same source.
                mTimescaleFontSize = ((TimelineControlState)DataModel.Interface.Instance.CurrentProject.ViewState( eViewType.eProject ).GetControlState( eControlType.eTimeline )).TimescaleFontSize;
                // The value is assigned before the bounds below are set, so the bounds apply to
                // later edits and to the clamp in the ValueChanged handler.
                this.updFontSizePicker.Value = (decimal)mTimescaleFontSize;
                updFontSizePicker.Maximum = MAX_TIMESCALE_FONT_SIZE;
                updFontSizePicker.Minimum = MIN_TIMESCALE_FONT_SIZE;
                lblRowFontHeader.Text = StringCache.Instance["LBL_ROW_FONT_HEADER"];
                lblFontSizeDescription.Text = StringCache.Instance["LBL_FORMAT_FONT_DESCRIPTION"];
                FormatSubsectionLabel(lblRowFontHeader);

            }
            else
            {
                // SaveChanges uses the picker's Visible flag to decide whether to send a font
                // size, so hiding it here also keeps the size out of the update.
                updFontSizePicker.Visible = false;
                lblRowFontHeader.Visible = false;
                lblFontSizeDescription.Visible = false;
            }

            // == IE_GroupDetail only stuff! ==
            if(xiControlType == eControlType.eActivityGroupDetail)
            {
                // hide TimescaleFont stuff.
                lblRowFontHeader.Visible = false;
                lblFontSizeDescription.Visible = false;
                updFontSizePicker.Visible = false;
            }
            
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::UI done");
        }

        
        /// <summary>
        /// Hides the default rows box and makes the row boxes read-only, then moves the formats
        /// panel up into the freed space; the format buttons stay usable. A later row box change
        /// runs TimescaleCheckboxChanged, which sets Enabled again, so call this after Initialise.
        /// </summary>
        public void DisableRowCheckBoxes()
        {
            chkDefaultRows.Visible = false;
            chkDefaultRows.Enabled = false;
            chkDay.Enabled = false;
            chkYear.Enabled = false;
            chkQuarter.Enabled = false;
            chkMonth.Enabled = false;
            chkWeek.Enabled = false;
            pnlFormats.Top = chkDefaultRows.Top;
        }

		/// <summary>
		/// Stores the prefix for one row, creating the table on first use and overwriting any
		/// existing entry, so each consumer has at most one prefix.
		/// </summary>
		protected void SetCurrentPrefix(eDateFormatConsumer xiConsumer, DatePrefix xiPrefix)
		{
			if( mCurrentPrefixes == null )
			{
				mCurrentPrefixes = new Hashtable();
			}
			if( mCurrentPrefixes.ContainsKey( xiConsumer ) )
			{
				mCurrentPrefixes[ xiConsumer ] = xiPrefix;
			}
			else
			{
				mCurrentPrefixes.Add( xiConsumer, xiPrefix );
			}
		}
		/// <summary>
		/// Same upsert as SetCurrentPrefix, for formats; the table is also created in the
		/// constructor, so the null check matters only if a subclass clears it.
		/// </summary>
		protected void SetCurrentFormat( eDateFormatConsumer xiConsumer, TalraBexDateFormat xiFormat )
		{
			if( mCurrentFormats == null )
			{
				mCurrentFormats = new Hashtable();
			}
			if( mCurrentFormats.ContainsKey( xiConsumer ) )
			{
				mCurrentFormats[ xiConsumer ] = xiFormat;
			}
			else
			{
				mCurrentFormats.Add( xiConsumer, xiFormat );
			}
		}

        /// <summary>
        /// Accepts either a TimelineControlState or an ActivityGroupDetailControlState, using the
        /// timeline state that the latter holds; any other type, or a detail state without one,
        /// returns early with the page left unfilled.
        /// </summary>
        public override void Initialise(TalraBex.DataModel.UIState.ControlState xiState)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Initialising State");

            base.Initialise( xiState );

            TimelineControlState lTimelineControlState = xiState as TimelineControlState;
            if (null == lTimelineControlState)
            {
                ActivityGroupDetailControlState lActivityGroupDetailControlState = xiState as ActivityGroupDetailControlState;
                if (null == lActivityGroupDetailControlState)
                {
                    return;
                }

                lTimelineControlState = lActivityGroupDetailControlState.TimelineControlState;
            }

            mState = lTimelineControlState;
            if(null == mState)
            {
                return;
            }

            // Copies all five formats and prefixes into the working tables; SetExampleLabelText
            // and ShowDateFormatDialogue read these tables, so they must be filled before either
            // runs.
            SetCurrentFormat(eDateFormatConsumer.TIMELINE_DAYS, mState.TimescaleDayDateFormat);
            SetCurrentFormat(eDateFormatConsumer.TIMELINE_WEEKS, mState.TimescaleWeekDateFormat);
            SetCurrentFormat(eDateFormatConsumer.TIMELINE_MONTHS, mState.TimescaleMonthDateFormat);
            SetCurrentFormat(eDateFormatConsumer.TIMELINE_QUARTERS, mState.TimescaleQuarterDateFormat);
            SetCurrentFormat(eDateFormatConsumer.TIMELINE_YEARS, mState.TimescaleYearDateFormat);

            SetCurrentPrefix(eDateFormatConsumer.TIMELINE_DAYS, mState.TimescaleDayDatePrefix);
            SetCurrentPrefix(eDateFormatConsumer.TIMELINE_WEEKS, mState.TimescaleWeekDatePrefix);
            SetCurrentPrefix(eDateFormatConsumer.TIMELINE_MONTHS, mState.TimescaleMonthDatePrefix);
            SetCurrentPrefix(eDateFormatConsumer.TIMELINE_QUARTERS, mState.TimescaleQuarterDatePrefix);
            SetCurrentPrefix(eDateFormatConsumer.TIMELINE_YEARS, mState.TimescaleYearDatePrefix);

            // When defaults are in use the boxes show the default rows rather than the stored
            // TimescaleRows.
            eTimeScaleRowType[] lRows = mState.TimescaleRows;
            if(mState.UseDefaultTimescale)
                lRows = mState.DefaultTimescale();

            // Ticking boxes raises their CheckedChanged handlers, which run
            // TimescaleCheckboxChanged and OnChanged and set Dirty to true.
            CheckRowBoxes( lRows );

            // Setting this after the row boxes lets its handler disable them when defaults are on;
            // if the value changes, the handler also re-ticks the default rows.
            chkDefaultRows.Checked = mState.UseDefaultTimescale;

            SetExampleLabelText();

            // Reset last, because every check box change above set Dirty to true; freshly loaded
            // values must not count as user edits.
            Dirty = false;

            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Initialised");
        }

        /// <summary>
        /// Clears all five boxes, then ticks one box per recognised row type, so duplicates tick
        /// the same box. If the array is null or empty, or none of its entries is one of the five
        /// row types, Week is ticked so that at least one row is shown. For example, [eMonths,
        /// eYears] ticks Month and Year only.
        /// </summary>
        void CheckRowBoxes( eTimeScaleRowType[] lRows )
        {
            bool lAnyRowBoxesChecked = false;
            // The boxes are cleared only when there are rows to apply; otherwise the existing
            // ticks stay and Week is added.
            if (lRows != null && lRows.Length > 0)
            {
                chkDay.Checked = false;
                chkWeek.Checked = false;
                chkMonth.Checked = false;
                chkQuarter.Checked = false;
                chkYear.Checked = false;
                foreach (eTimeScaleRowType lRowType in lRows)
                {
                    switch (lRowType)
                    {
                        case eTimeScaleRowType.eDays:
                            chkDay.Checked = true;
                            lAnyRowBoxesChecked = true;
                            break;
                        case eTimeScaleRowType.eWeeks:
                            chkWeek.Checked = true;
                            lAnyRowBoxesChecked = true;
                            break;
                        case eTimeScaleRowType.eMonths:
                            chkMonth.Checked = true;
                            lAnyRowBoxesChecked = true;
                            break;
                        case eTimeScaleRowType.eQuarters:
                            chkQuarter.Checked = true;
                            lAnyRowBoxesChecked = true;
                            break;
                        case eTimeScaleRowType.eYears:
                            chkYear.Checked = true;
                            lAnyRowBoxesChecked = true;
                            break;
                        default:
                            break;
                    }
                }
            }

            if (!lAnyRowBoxesChecked)
            {
                chkWeek.Checked = true;
            }
        }

        /// <summary>
        /// Builds the update for the edited state and returns it as a CommandGroup, or null when
        /// Initialise set no state. The row list and the use-default flag come from the boxes, and
        /// each format, prefix and font size is added only when it differs from the stored value.
        /// </summary>
        public override Commands.CommandBase SaveChanges()
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Saving Changes");

            //
            // Plonk new values into mState object and send off command ot perform updates
            //
            Commands.CommandBase lCommand = null;
            // Without a state there is nothing to update, and returning null signals no command.
            if (mState == null)
            {
                return lCommand;
            }

            ArrayList lCommands = new ArrayList();
            //
            // Update the row settings
            //
            ArrayList lRows = new ArrayList(3);
            // Rows are added in day, week, month, quarter, year order whatever order they were
            // ticked in.
            if (chkDay.Checked)
            {
                lRows.Add(eTimeScaleRowType.eDays);
            }

            if (chkWeek.Checked)
            {
                lRows.Add(eTimeScaleRowType.eWeeks);
            }

            if (chkMonth.Checked)
            {
                lRows.Add(eTimeScaleRowType.eMonths);
            }
        
            if (chkQuarter.Checked)
            {
                lRows.Add(eTimeScaleRowType.eQuarters);
            }

            if (chkYear.Checked)
            {
                lRows.Add(eTimeScaleRowType.eYears);
            }

            //
            // Now update the use default settings and all the affected rows in
            // one go...
            //
            if (chkDefaultRows.Checked)
            {
                // With defaults on, the ticked rows are discarded and the row list stored is two
                // eScaleImpossible entries.
                lRows.Clear();
                lRows.Add(eTimeScaleRowType.eScaleImpossible);
                lRows.Add(eTimeScaleRowType.eScaleImpossible);
                
            }

            // Everything under here will only be changed anyway if something
            // has changed
            
            ListDictionary lPropertiesToChange = new ListDictionary();
            // The use-default flag goes into the map only when it changed, unlike the row list on
            // the next line, which is always included.
            if (chkDefaultRows.Checked != mState.UseDefaultTimescale)
            {
                lPropertiesToChange.Add(typeof(TimelineControlState).GetProperty(TimelineControlState.cUSE_DEFAULT_TIMESCALE), chkDefaultRows.Checked);
            }
            
            // The ArrayList is converted to a typed eTimeScaleRowType array because the property
            // is set by reflection and needs that array type.
            lPropertiesToChange.Add(typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_ROWS_PROPERTY), lRows.ToArray(typeof(eTimeScaleRowType)));
            // The command receives the same dictionary instance that the format, prefix and font
            // entries below are added to.
            lCommands.Add(new UpdateCommand(mState, lPropertiesToChange));

            // A consumer missing from the table gives null through the as cast, and the row's
            // format is then left out of the update.
            TalraBexDateFormat lYearFormat  = mCurrentFormats[eDateFormatConsumer.TIMELINE_YEARS] as TalraBexDateFormat;
            if (null != lYearFormat && lYearFormat != mState.TimescaleYearDateFormat)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_YEARS_DATEFORMAT), lYearFormat);
            }
            // Prefixes follow the same pattern: null or unchanged values are skipped, so only real
            // edits reach the command.
            DatePrefix lYearPrefix = mCurrentPrefixes[eDateFormatConsumer.TIMELINE_YEARS] as DatePrefix;
            if (null != lYearPrefix && lYearPrefix != mState.TimescaleYearDatePrefix)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_YEARS_DATEPREFIX), lYearPrefix);
            }
            
            // The quarter row repeats the year row's format and prefix checks.
            TalraBexDateFormat lQuarterFormat = mCurrentFormats[eDateFormatConsumer.TIMELINE_QUARTERS] as TalraBexDateFormat;
            if (null != lQuarterFormat && lQuarterFormat != mState.TimescaleQuarterDateFormat)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_QUARTERS_DATEFORMAT), lQuarterFormat);
            }
            DatePrefix lQuarterPrefix = mCurrentPrefixes[eDateFormatConsumer.TIMELINE_QUARTERS] as DatePrefix;
            if (null != lQuarterPrefix && lQuarterPrefix != mState.TimescaleQuarterDatePrefix)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_QUARTERS_DATEPREFIX), lQuarterPrefix);
            }
            

            // The month row repeats the same format and prefix checks.
            TalraBexDateFormat lMonthFormat = mCurrentFormats[eDateFormatConsumer.TIMELINE_MONTHS] as TalraBexDateFormat;
            if (null != lMonthFormat && lMonthFormat != mState.TimescaleMonthDateFormat)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_MONTHS_DATEFORMAT), lMonthFormat);
            }
            DatePrefix lMonthPrefix = mCurrentPrefixes[eDateFormatConsumer.TIMELINE_MONTHS] as DatePrefix;
            if (null != lMonthPrefix && lMonthPrefix != mState.TimescaleMonthDatePrefix)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_MONTHS_DATEPREFIX), lMonthPrefix);
            }

            // The week row repeats the same format and prefix checks.
            TalraBexDateFormat lWeekFormat = mCurrentFormats[eDateFormatConsumer.TIMELINE_WEEKS] as TalraBexDateFormat;
            if (null != lWeekFormat && lWeekFormat != mState.TimescaleWeekDateFormat)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_WEEKS_DATEFORMAT), lWeekFormat);
            }
            DatePrefix lWeekPrefix = mCurrentPrefixes[eDateFormatConsumer.TIMELINE_WEEKS] as DatePrefix;
            if (null != lWeekPrefix && lWeekPrefix != mState.TimescaleWeekDatePrefix)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_WEEKS_DATEPREFIX), lWeekPrefix);
            }

            // The day row repeats the same format and prefix checks.
            TalraBexDateFormat lDayFormat = mCurrentFormats[eDateFormatConsumer.TIMELINE_DAYS] as TalraBexDateFormat;
            if (null != lDayFormat && lDayFormat != mState.TimescaleDayDateFormat)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_DAYS_DATEFORMAT), lDayFormat);
            }
            DatePrefix lDayPrefix = mCurrentPrefixes[eDateFormatConsumer.TIMELINE_DAYS] as DatePrefix;
            if (null != lDayPrefix && lDayPrefix != mState.TimescaleDayDatePrefix)
            {
                lPropertiesToChange.Add(
                    typeof(TimelineControlState).GetProperty(TimelineControlState.cTIMESCALE_DAYS_DATEPREFIX), lDayPrefix);
            }

            // TimelineFontsize custom
            // only update if on IE_TImeline
            if( updFontSizePicker.Visible && mTimescaleFontSize != ((TimelineControlState)DataModel.Interface.Instance.CurrentProject.ViewState( eViewType.eProject ).GetControlState( eControlType.eTimeline )).TimescaleFontSize )
            {
                // The size is added only when the picker is visible and the chosen size differs
                // from the current project's timeline value, so hidden pickers never send a size.
                lPropertiesToChange.Add( typeof( TimelineControlState ).GetProperty( TimelineControlState.cTIMESCALE_FONT_SIZE ), mTimescaleFontSize );
            }



            // The group holds the single UpdateCommand built above.
            lCommand = new CommandGroup(lCommands);
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Done saving changes");
            return lCommand; 
        }



        #region Event Handlers
        /// <summary>
        /// Each row box handler re-applies the enable rules, then reports a change to the base
        /// page.
        /// </summary>
        private void chkDay_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Entering CheckChanged");
            TimescaleCheckboxChanged();
            OnChanged();
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting CheckChanged");
        }

        private void chkWeek_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Entering CheckChanged");
            TimescaleCheckboxChanged();
            OnChanged();
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting CheckChanged");
        }

        private void chkMonth_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Entering CheckChanged");
            TimescaleCheckboxChanged();
            OnChanged();
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting CheckChanged");
        }

        private void chkQuarter_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Entering CheckChanged");
            TimescaleCheckboxChanged();
            OnChanged();
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting CheckChanged");
        }

        private void chkYear_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Entering CheckChanged");
            TimescaleCheckboxChanged();
            OnChanged();
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting CheckChanged");
        }
            
        /// <summary>
        /// TimescaleCheckboxChanged runs first, so with defaults on the row boxes are disabled
        /// before CheckRowBoxes ticks the default rows. Unticking defaults keeps the current ticks
        /// and re-enables the boxes by count. This relies on mState, so it must not fire before
        /// Initialise has set it.
        /// </summary>
        private void chkDefaultRows_CheckedChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Entering CheckChanged");
            TimescaleCheckboxChanged();
            OnChanged();
            if (chkDefaultRows.Checked)
            {
                CheckRowBoxes(mState.DefaultTimescale());
            }
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting CheckChanged");
        }
        #endregion

        #region private functions
        /// <summary>
        /// Shows each row's format applied to the current date and time, using the working prefix
        /// and format rather than the stored ones, so the samples reflect unsaved edits; both
        /// tables must already be filled.
        /// </summary>
        private void SetExampleLabelText()
        {
            lblDayFormat.Text = DateFormat.GetFormattedDate(DateTime.Now, mCurrentPrefixes[eDateFormatConsumer.TIMELINE_DAYS] as DatePrefix, mCurrentFormats[eDateFormatConsumer.TIMELINE_DAYS] as TalraBexDateFormat);
            lblWeekFormatSample.Text = DateFormat.GetFormattedDate(DateTime.Now, mCurrentPrefixes[eDateFormatConsumer.TIMELINE_WEEKS] as DatePrefix, mCurrentFormats[eDateFormatConsumer.TIMELINE_WEEKS] as TalraBexDateFormat);
            lblMonthFormatSample.Text = DateFormat.GetFormattedDate(DateTime.Now, mCurrentPrefixes[eDateFormatConsumer.TIMELINE_MONTHS] as DatePrefix, mCurrentFormats[eDateFormatConsumer.TIMELINE_MONTHS] as TalraBexDateFormat);
            lblQuarterFormatSample.Text = DateFormat.GetFormattedDate(DateTime.Now, mCurrentPrefixes[eDateFormatConsumer.TIMELINE_QUARTERS] as DatePrefix, mCurrentFormats[eDateFormatConsumer.TIMELINE_QUARTERS] as TalraBexDateFormat);
            lblYearFormatSample.Text = DateFormat.GetFormattedDate(DateTime.Now, mCurrentPrefixes[eDateFormatConsumer.TIMELINE_YEARS] as DatePrefix, mCurrentFormats[eDateFormatConsumer.TIMELINE_YEARS] as TalraBexDateFormat);
        }

        /// <summary>
        /// Disables all row boxes when defaults are on; otherwise it limits the user to one to
        /// three ticked rows by enabling boxes according to how many are ticked, and marks the page
        /// dirty.
        /// </summary>
        private void TimescaleCheckboxChanged()
        {
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Checkboxes Changed");
            if (chkDefaultRows.Checked)
            {
                chkDay.Enabled = false;
                chkWeek.Enabled = false;
                chkMonth.Enabled = false;
                chkQuarter.Enabled = false;
                chkYear.Enabled = false;
            }
            else
            {
                int lCheckedRows = 0;
                if (chkDay.Checked)
                {
                    lCheckedRows++;
                }
                if (chkWeek.Checked)
                {
                    lCheckedRows++;
                }
                if (chkMonth.Checked)
                {
                    lCheckedRows++;
                }
                if (chkQuarter.Checked)
                {
                    lCheckedRows++;
                }
                if (chkYear.Checked)
                {
                    lCheckedRows++;
                }

                // Worked example: with Day, Week and Month ticked the count is 3, the test value
                // is true, so the ticked boxes stay enabled and Quarter and Year become disabled.
                // With only Week ticked the count is 1, the test value is false, so Week is
                // disabled and the others are enabled. With 0 or 2 ticked, every box is enabled.
                if (lCheckedRows >= 3 || lCheckedRows == 1)
                {
                    // With three or more rows checked the unchecked boxes are disabled,
                    // with a single row checked that box is disabled
                    chkDay.Enabled = (chkDay.Checked == (lCheckedRows != 1));
                    chkWeek.Enabled = (chkWeek.Checked == (lCheckedRows != 1));
                    chkMonth.Enabled = (chkMonth.Checked == (lCheckedRows != 1));
                    chkQuarter.Enabled = (chkQuarter.Checked == (lCheckedRows != 1));
                    chkYear.Enabled = (chkYear.Checked == (lCheckedRows != 1));
                }
                else
                {
                    chkDay.Enabled = true;
                    chkWeek.Enabled = true;
                    chkMonth.Enabled = true;
                    chkQuarter.Enabled = true;
                    chkYear.Enabled = true;
                }
            }

            // Set on every call, including calls caused by code ticking boxes, which is why
            // Initialise clears Dirty afterwards.
            Dirty = true;
            Trace.Write(eTraceLevel.DEBUG, "TimescaleFormatRowsPage::Exiting Checkboxes");
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit dispose, not when called
            // from a finaliser.
            if( disposing )
            {
                if (components != null) 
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
            this.chkDefaultRows = new System.Windows.Forms.CheckBox();
            this.lblRowLayoutHeader = new System.Windows.Forms.Label();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.pnlFormats = new System.Windows.Forms.Panel();
            this.cmdChangeDayFormat = new System.Windows.Forms.Button();
            this.cmdChangeWeekFormat = new System.Windows.Forms.Button();
            this.cmdChangeMonthFormat = new System.Windows.Forms.Button();
            this.cmdChangeQuarterFormat = new System.Windows.Forms.Button();
            this.cmdChangeYearFormat = new System.Windows.Forms.Button();
            this.lblChange = new System.Windows.Forms.Label();
            this.chkDay = new System.Windows.Forms.CheckBox();
            this.chkYear = new System.Windows.Forms.CheckBox();
            this.chkWeek = new System.Windows.Forms.CheckBox();
            this.lblMonthFormatSample = new System.Windows.Forms.Label();
            this.chkMonth = new System.Windows.Forms.CheckBox();
            this.chkQuarter = new System.Windows.Forms.CheckBox();
            this.lblDayFormat = new System.Windows.Forms.Label();
            this.lblRows = new System.Windows.Forms.Label();
            this.lblDateFormat = new System.Windows.Forms.Label();
            this.lblYearFormatSample = new System.Windows.Forms.Label();
            this.lblQuarterFormatSample = new System.Windows.Forms.Label();
            this.lblWeekFormatSample = new System.Windows.Forms.Label();
            this.lblRowFontHeader = new System.Windows.Forms.Label();
            this.lblFontSizeDescription = new System.Windows.Forms.Label();
            this.updFontSizePicker = new System.Windows.Forms.NumericUpDown();
            this.pnlFormats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updFontSizePicker)).BeginInit();
            this.SuspendLayout();
            // 
            // chkDefaultRows
            // 
            this.chkDefaultRows.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDefaultRows.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkDefaultRows.Location = new System.Drawing.Point(18, 48);
            this.chkDefaultRows.Name = "chkDefaultRows";
            this.chkDefaultRows.Size = new System.Drawing.Size(218, 20);
            this.chkDefaultRows.TabIndex = 38;
            this.chkDefaultRows.Text = "Default settings";
            this.chkDefaultRows.CheckedChanged += new System.EventHandler(this.chkDefaultRows_CheckedChanged);
            // 
            // lblRowLayoutHeader
            // 
            this.lblRowLayoutHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRowLayoutHeader.Location = new System.Drawing.Point(8, 0);
            this.lblRowLayoutHeader.Name = "lblRowLayoutHeader";
            this.lblRowLayoutHeader.Size = new System.Drawing.Size(464, 16);
            this.lblRowLayoutHeader.TabIndex = 51;
            // 
            // lblInstructions
            // 
            this.lblInstructions.Location = new System.Drawing.Point(17, 24);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(446, 16);
            this.lblInstructions.TabIndex = 58;
            // 
            // pnlFormats
            // 
            this.pnlFormats.Controls.Add(this.cmdChangeDayFormat);
            this.pnlFormats.Controls.Add(this.cmdChangeWeekFormat);
            this.pnlFormats.Controls.Add(this.cmdChangeMonthFormat);
            this.pnlFormats.Controls.Add(this.cmdChangeQuarterFormat);
            this.pnlFormats.Controls.Add(this.cmdChangeYearFormat);
            this.pnlFormats.Controls.Add(this.lblChange);
            this.pnlFormats.Controls.Add(this.chkDay);
            this.pnlFormats.Controls.Add(this.chkYear);
            this.pnlFormats.Controls.Add(this.chkWeek);
            this.pnlFormats.Controls.Add(this.lblMonthFormatSample);
            this.pnlFormats.Controls.Add(this.chkMonth);
            this.pnlFormats.Controls.Add(this.chkQuarter);
            this.pnlFormats.Controls.Add(this.lblDayFormat);
            this.pnlFormats.Controls.Add(this.lblRows);
            this.pnlFormats.Controls.Add(this.lblDateFormat);
            this.pnlFormats.Controls.Add(this.lblYearFormatSample);
            this.pnlFormats.Controls.Add(this.lblQuarterFormatSample);
            this.pnlFormats.Controls.Add(this.lblWeekFormatSample);
            this.pnlFormats.Location = new System.Drawing.Point(18, 76);
            this.pnlFormats.Name = "pnlFormats";
            this.pnlFormats.Size = new System.Drawing.Size(450, 140);
            this.pnlFormats.TabIndex = 59;
            // 
            // cmdChangeDayFormat
            // 
            this.cmdChangeDayFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdChangeDayFormat.Location = new System.Drawing.Point(356, 116);
            this.cmdChangeDayFormat.Name = "cmdChangeDayFormat";
            this.cmdChangeDayFormat.Size = new System.Drawing.Size(26, 20);
            this.cmdChangeDayFormat.TabIndex = 75;
            this.cmdChangeDayFormat.Text = "...";
            this.cmdChangeDayFormat.Click += new System.EventHandler(this.cmdChangeDayFormat_Click);
            // 
            // cmdChangeWeekFormat
            // 
            this.cmdChangeWeekFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdChangeWeekFormat.Location = new System.Drawing.Point(356, 92);
            this.cmdChangeWeekFormat.Name = "cmdChangeWeekFormat";
            this.cmdChangeWeekFormat.Size = new System.Drawing.Size(26, 20);
            this.cmdChangeWeekFormat.TabIndex = 74;
            this.cmdChangeWeekFormat.Text = "...";
            this.cmdChangeWeekFormat.Click += new System.EventHandler(this.cmdChangeWeekFormat_Click);
            // 
            // cmdChangeMonthFormat
            // 
            this.cmdChangeMonthFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdChangeMonthFormat.Location = new System.Drawing.Point(356, 68);
            this.cmdChangeMonthFormat.Name = "cmdChangeMonthFormat";
            this.cmdChangeMonthFormat.Size = new System.Drawing.Size(26, 20);
            this.cmdChangeMonthFormat.TabIndex = 73;
            this.cmdChangeMonthFormat.Text = "...";
            this.cmdChangeMonthFormat.Click += new System.EventHandler(this.cmdChangeMonthFormat_Click);
            // 
            // cmdChangeQuarterFormat
            // 
            this.cmdChangeQuarterFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdChangeQuarterFormat.Location = new System.Drawing.Point(356, 44);
            this.cmdChangeQuarterFormat.Name = "cmdChangeQuarterFormat";
            this.cmdChangeQuarterFormat.Size = new System.Drawing.Size(26, 20);
            this.cmdChangeQuarterFormat.TabIndex = 72;
            this.cmdChangeQuarterFormat.Text = "...";
            this.cmdChangeQuarterFormat.Click += new System.EventHandler(this.cmdChangeQuarterFormat_Click);
            // 
            // cmdChangeYearFormat
            // 
            this.cmdChangeYearFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdChangeYearFormat.Location = new System.Drawing.Point(356, 20);
            this.cmdChangeYearFormat.Name = "cmdChangeYearFormat";
            this.cmdChangeYearFormat.Size = new System.Drawing.Size(26, 20);
            this.cmdChangeYearFormat.TabIndex = 71;
            this.cmdChangeYearFormat.Text = "...";
            this.cmdChangeYearFormat.Click += new System.EventHandler(this.cmdChangeYearFormat_Click);
            // 
            // lblChange
            // 
            this.lblChange.Location = new System.Drawing.Point(356, 0);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new System.Drawing.Size(90, 22);
            this.lblChange.TabIndex = 70;
            // 
            // chkDay
            // 
            this.chkDay.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDay.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkDay.Location = new System.Drawing.Point(0, 116);
            this.chkDay.Name = "chkDay";
            this.chkDay.Size = new System.Drawing.Size(134, 20);
            this.chkDay.TabIndex = 62;
            this.chkDay.Text = "Day:";
            this.chkDay.CheckedChanged += new System.EventHandler(this.chkDay_CheckedChanged);
            // 
            // chkYear
            // 
            this.chkYear.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkYear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkYear.Location = new System.Drawing.Point(0, 20);
            this.chkYear.Name = "chkYear";
            this.chkYear.Size = new System.Drawing.Size(134, 20);
            this.chkYear.TabIndex = 58;
            this.chkYear.Text = "Year:";
            this.chkYear.CheckedChanged += new System.EventHandler(this.chkYear_CheckedChanged);
            // 
            // chkWeek
            // 
            this.chkWeek.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWeek.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkWeek.Location = new System.Drawing.Point(0, 92);
            this.chkWeek.Name = "chkWeek";
            this.chkWeek.Size = new System.Drawing.Size(134, 20);
            this.chkWeek.TabIndex = 61;
            this.chkWeek.Text = "Week:";
            this.chkWeek.CheckedChanged += new System.EventHandler(this.chkWeek_CheckedChanged);
            // 
            // lblMonthFormatSample
            // 
            this.lblMonthFormatSample.Location = new System.Drawing.Point(156, 68);
            this.lblMonthFormatSample.Name = "lblMonthFormatSample";
            this.lblMonthFormatSample.Size = new System.Drawing.Size(192, 20);
            this.lblMonthFormatSample.TabIndex = 68;
            this.lblMonthFormatSample.Text = "MMM-yyyy";
            this.lblMonthFormatSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkMonth
            // 
            this.chkMonth.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMonth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMonth.Location = new System.Drawing.Point(0, 68);
            this.chkMonth.Name = "chkMonth";
            this.chkMonth.Size = new System.Drawing.Size(134, 20);
            this.chkMonth.TabIndex = 60;
            this.chkMonth.Text = "Month:";
            this.chkMonth.CheckedChanged += new System.EventHandler(this.chkMonth_CheckedChanged);
            // 
            // chkQuarter
            // 
            this.chkQuarter.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkQuarter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkQuarter.Location = new System.Drawing.Point(0, 44);
            this.chkQuarter.Name = "chkQuarter";
            this.chkQuarter.Size = new System.Drawing.Size(134, 20);
            this.chkQuarter.TabIndex = 59;
            this.chkQuarter.Text = "Quarter:";
            this.chkQuarter.CheckedChanged += new System.EventHandler(this.chkQuarter_CheckedChanged);
            // 
            // lblDayFormat
            // 
            this.lblDayFormat.Location = new System.Drawing.Point(156, 116);
            this.lblDayFormat.Name = "lblDayFormat";
            this.lblDayFormat.Size = new System.Drawing.Size(192, 20);
            this.lblDayFormat.TabIndex = 65;
            this.lblDayFormat.Text = "HH:mm ddd dd-MMM";
            this.lblDayFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRows
            // 
            this.lblRows.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblRows.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblRows.Location = new System.Drawing.Point(0, 0);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new System.Drawing.Size(130, 12);
            this.lblRows.TabIndex = 63;
            this.lblRows.Text = "Rows";
            this.lblRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDateFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDateFormat.Location = new System.Drawing.Point(156, 0);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(190, 14);
            this.lblDateFormat.TabIndex = 64;
            this.lblDateFormat.Text = "Date format";
            this.lblDateFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblYearFormatSample
            // 
            this.lblYearFormatSample.Location = new System.Drawing.Point(156, 20);
            this.lblYearFormatSample.Name = "lblYearFormatSample";
            this.lblYearFormatSample.Size = new System.Drawing.Size(192, 20);
            this.lblYearFormatSample.TabIndex = 66;
            this.lblYearFormatSample.Text = "yyyy";
            this.lblYearFormatSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblQuarterFormatSample
            // 
            this.lblQuarterFormatSample.Location = new System.Drawing.Point(156, 44);
            this.lblQuarterFormatSample.Name = "lblQuarterFormatSample";
            this.lblQuarterFormatSample.Size = new System.Drawing.Size(192, 20);
            this.lblQuarterFormatSample.TabIndex = 67;
            this.lblQuarterFormatSample.Text = "q-yy";
            this.lblQuarterFormatSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWeekFormatSample
            // 
            this.lblWeekFormatSample.Location = new System.Drawing.Point(156, 92);
            this.lblWeekFormatSample.Name = "lblWeekFormatSample";
            this.lblWeekFormatSample.Size = new System.Drawing.Size(192, 20);
            this.lblWeekFormatSample.TabIndex = 69;
            this.lblWeekFormatSample.Text = "ww/yyyy";
            this.lblWeekFormatSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRowFontHeader
            // 
            this.lblRowFontHeader.Location = new System.Drawing.Point(8, 248);
            this.lblRowFontHeader.Name = "lblRowFontHeader";
            this.lblRowFontHeader.Size = new System.Drawing.Size(464, 16);
            this.lblRowFontHeader.TabIndex = 60;
            this.lblRowFontHeader.Text = "Heading";
            // 
            // lblFontSizeDescription
            // 
            this.lblFontSizeDescription.Location = new System.Drawing.Point(12, 278);
            this.lblFontSizeDescription.Name = "lblFontSizeDescription";
            this.lblFontSizeDescription.Size = new System.Drawing.Size(260, 30);
            this.lblFontSizeDescription.TabIndex = 58;
            // 
            // updFontSizePicker
            // 
            this.updFontSizePicker.Location = new System.Drawing.Point(308, 284);
            this.updFontSizePicker.Name = "updFontSizePicker";
            this.updFontSizePicker.Size = new System.Drawing.Size(60, 20);
            this.updFontSizePicker.TabIndex = 61;
            this.updFontSizePicker.ValueChanged += new System.EventHandler(this.updFontSizePicker_ValueChanged);
            this.updFontSizePicker.Leave += new System.EventHandler(this.updFontSizePicker_Leave);
            // 
            // TimescaleFormatRowsPage
            // 
            this.Controls.Add(this.updFontSizePicker);
            this.Controls.Add(this.lblRowFontHeader);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblRowLayoutHeader);
            this.Controls.Add(this.chkDefaultRows);
            this.Controls.Add(this.pnlFormats);
            this.Controls.Add(this.lblFontSizeDescription);
            this.Name = "TimescaleFormatRowsPage";
            this.Size = new System.Drawing.Size(484, 456);
            this.pnlFormats.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updFontSizePicker)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Each format button opens the sub-dialogue for its own row consumer.
        /// </summary>
        private void cmdChangeYearFormat_Click(object sender, System.EventArgs e)
        {
            ShowDateFormatDialogue(eDateFormatConsumer.TIMELINE_YEARS);
        }

        /// <summary>
        /// Opens the date format sub-dialogue seeded with the row's working format and prefix. On
        /// OK both results are stored back, the sample labels are refreshed and a change is
        /// reported; any other result leaves the working copy untouched.
        /// </summary>
        private void ShowDateFormatDialogue(eDateFormatConsumer xiDateFormatConsumer)
        {
            // Both tables must exist here, which holds only after Initialise has filled them.
            TalraBexDateFormat lCurDateFormat = mCurrentFormats[xiDateFormatConsumer] as TalraBexDateFormat;
            DatePrefix lCurDatePrefix = mCurrentPrefixes[xiDateFormatConsumer] as DatePrefix;

            TalraBex.Dialogues.ControlFormat.TimescaleDateFormatSubDialogue lSubDialogue = new TalraBex.Dialogues.ControlFormat.TimescaleDateFormatSubDialogue();
            lSubDialogue.DateFormatConsumer = xiDateFormatConsumer;

            lSubDialogue.DateFormat = lCurDateFormat;
            lSubDialogue.DatePrefix = lCurDatePrefix;

            if (DialogResult.OK == lSubDialogue.ShowDialog())
            {
                SetCurrentFormat(xiDateFormatConsumer, lSubDialogue.DateFormat);
                SetCurrentPrefix(xiDateFormatConsumer, lSubDialogue.DatePrefix);
                
                SetExampleLabelText();
                OnChanged();
            }
        }

        private void cmdChangeQuarterFormat_Click(object sender, System.EventArgs e)
        {
            ShowDateFormatDialogue(eDateFormatConsumer.TIMELINE_QUARTERS);
        }

        private void cmdChangeMonthFormat_Click(object sender, System.EventArgs e)
        {
            ShowDateFormatDialogue(eDateFormatConsumer.TIMELINE_MONTHS);
        }

        private void cmdChangeWeekFormat_Click(object sender, System.EventArgs e)
        {
            ShowDateFormatDialogue(eDateFormatConsumer.TIMELINE_WEEKS);
        }

        private void cmdChangeDayFormat_Click(object sender, System.EventArgs e)
        {
            ShowDateFormatDialogue(eDateFormatConsumer.TIMELINE_DAYS);
        }
    

        /// <summary>
        /// Clamps the picker to the 7 to 10 range, writes the clamped value back to the control,
        /// stores it and reports a change. For example, 12 becomes 10. Writing Value raises this
        /// handler again, and that second pass finds the value in range and just stores it.
        /// </summary>
        private void updFontSizePicker_ValueChanged( object sender, System.EventArgs e )
        {
            // The sender is cast rather than using the field, so the Leave handler can pass the
            // same control through.
            Decimal lValue = ( sender as System.Windows.Forms.NumericUpDown ).Value;
            if( lValue > MAX_TIMESCALE_FONT_SIZE )
            {
                lValue = MAX_TIMESCALE_FONT_SIZE;
                ( sender as System.Windows.Forms.NumericUpDown ).Value = lValue;
            }
            if( lValue < MIN_TIMESCALE_FONT_SIZE )
            {
                lValue = MIN_TIMESCALE_FONT_SIZE;
                ( sender as System.Windows.Forms.NumericUpDown ).Value = lValue;
            }
            // The clamped value is what SaveChanges later compares with the project's stored font
            // size.
            mTimescaleFontSize = (float)lValue;
            OnChanged();
        }
        /// <summary>
        /// Running the value logic on Leave stores and clamps a typed size before any button click
        /// that saves the page.
        /// </summary>
        private void updFontSizePicker_Leave( object sender, System.EventArgs e )
        {
            // Using this is akin to a Lostfocus event, only it fires
            // BEFORE the click events etc are fired. Lostfocus events
            // happen too late!!
            updFontSizePicker_ValueChanged( sender, e );
        }




    }
}
