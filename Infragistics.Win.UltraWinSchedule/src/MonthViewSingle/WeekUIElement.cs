/*
 * Lays out one week row of a month view. It first builds the day cells across the row's width,
 * stacking Saturday over Sunday in one column when weekends are compressed. It then gathers the
 * week's appointments, holidays and notes into a sorted list that is cached on the element and
 * reused between layouts. Multi-day appointments and holidays are placed as bars spanning the day
 * cells, one row of bars per pass. Each placed bar shrinks the multi-day area of the cells it
 * covers, and "more activity" indicators are added where an item no longer fits. Child elements
 * from the previous layout are pulled out of the old collection and reinitialized rather than
 * recreated. The nested WeekAccessibleObject maps bounds, focus, selection and hit testing onto
 * this element, its day cells and the matching week number element.
 */
using System;
using System.Collections;
using System.Drawing;
using Infragistics.Win.UltraWinSchedule;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    using DayOfWeek = System.DayOfWeek;

    /// <summary>
    /// UIElement representing a Week row in the UltraMonthViewSingle.
    /// </summary>
	public partial class WeekUIElement : UIElement
	{
        /// <summary>
        /// Key for the Week lookup and the date from which AddDayUIElements starts stepping through
        /// visible days; a new value here drops week and cachedActivities in InitElement.
        /// </summary>
        private System.DateTime firstVisibleDayInWeek;
        /// <summary>
        /// Stays -1 only until InitElement runs, which the constructor always calls.
        /// </summary>
        private int visiblePosition = -1;
        /// <summary>
        /// Resolved lazily by the Week property; null means not looked up yet or cleared because
        /// the first visible day changed.
        /// </summary>
        private Week week = null;
        /// <summary>
        /// Sorted week activities kept across layouts; GetActivitiesArrayList rebuilds it when it
        /// is null or when CanReuse reports it stale.
        /// </summary>
        private ActivitiesArrayList cachedActivities = null;
        /// <summary>
        /// Created on the first read of AccessibilityInstance and returned on every later read.
        /// </summary>
        private AccessibleObject accessibleObject = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="visiblePosition">VisiblePosition of Week</param>
        /// <param name="firstVisibleDayInWeek">First visible day in the week</param>
        public WeekUIElement(UIElement parent, int visiblePosition, System.DateTime firstVisibleDayInWeek)
            : base(parent)
        {
            // Setup goes through InitElement so a newly built element and a recycled one end up in
            // the same state.
            this.InitElement(visiblePosition, firstVisibleDayInWeek);
        }

        /// <summary>
        /// Also called directly when an existing element is reused for another position or week.
        /// Only a change of the first visible day drops the cached Week and activity list; the same
        /// date with a new position keeps both, so the next layout can reuse the activities.
        /// </summary>
        internal void InitElement(int visiblePosition, System.DateTime firstVisibleDayInWeek)
        {
            // Compared before the field is overwritten below, so this is old value against new.
            bool sameWeek = this.firstVisibleDayInWeek == firstVisibleDayInWeek;

            if (this.week != null)
            { // invalidate cache and see if it's still valid when creating child collection

                if (!sameWeek)
                {
                    this.week = null;
                    this.cachedActivities = null;
                }

            }

            this.visiblePosition = visiblePosition;
            this.firstVisibleDayInWeek = firstVisibleDayInWeek;
            // Reading Week here performs the lazy lookup, so the element carries its Week as
            // PrimaryContext from the start of each initialization.
            this.PrimaryContext = this.Week;

        }

        /// <summary>
        /// VisiblePosition of Week
        /// </summary>
        public int VisiblePosition
        {
            get
            {
                return this.visiblePosition ;
            }
        }
        
        /// <summary>
        /// Week referenced by this WeekUIElement.
        /// </summary>
        public Week Week 
        { 
            get 
            {
                // The cast assumes the hosting control is an UltraMonthViewSingle; the result
                // stays cached until InitElement receives a different first day.
                if (this.week == null)
                    this.week = ((UltraMonthViewSingle)this.Control).CalendarInfo.GetWeek(this.firstVisibleDayInWeek);

                return this.week;
            }     
        }

        internal DateTime FirstVisibleDayInWeek
        {
            get
            {
                return this.firstVisibleDayInWeek;
            }
        }

		/// <summary>
		/// Since WeekUIElement represents a selectable item, it has its own Appearance.
		/// </summary>
		/// <param name="appearance">The AppearanceData to resolve from</param>
		/// <param name="requestedProps">Which property to resolve</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The week's own appearance is resolved through the control's CalendarLook using the
            // week number and year number, so a selected or styled week can look different from
            // its neighbours.
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;

            // get object from role
            monthViewSingle.CalendarLook.ResolveWeekAppearance(
                monthViewSingle.ScheduleControlRole
                , this.Week.WeekNumber
                , this.Week.Year.YearNumber
                , ref appearance
                , ref requestedProps);
		}

        /// <summary>
        /// Returns the week's sorted activities for the given range, building a new list only when
        /// there is no cached one or CanReuse rejects the cached one for the current info, day
        /// elements and owner.
        /// </summary>
        private ActivitiesArrayList GetActivitiesArrayList(UltraMonthViewSingle control, DateTime startDate, DateTime endDate, DayUIElement[] dayElements)
        {
            UltraCalendarInfo info = control.CalendarInfo;
            // A stale list is discarded here so the build below runs.
            if (this.cachedActivities != null && !this.cachedActivities.CanReuse(info, dayElements, this.Owner))
                this.cachedActivities = null;

			if (this.cachedActivities == null)
			{
                #region establish range for week

                // The appointment range is widened to whole logical days: the first out value of
                // GetLogicalDayExtent is taken as the start of startDate's logical day and the
                // second as the end of endDate's logical day.
                DateTime realStart = startDate; // same as start date if logical day is not larger than a day
                DateTime realEnd   = endDate;
                DateTime unusedExtent;

                // Same object as info; all queries and the recorded settings below go through this
                // one reference.
                UltraCalendarInfo infoToUse = info;

                // add/remove logical day hours
                infoToUse.GetLogicalDayExtent(realStart, out realStart, out unusedExtent);
                infoToUse.GetLogicalDayExtent(realEnd,   out unusedExtent, out realEnd);

                #endregion

                #region get appointments

                var appointments = null as AppointmentsSubsetCollection;
                var holidays     = null as HolidaysSubsetCollection;
                var notes        = null as NotesSubsetCollection;

                var owner = this.Owner;

                // Only appointments use the widened logical-day range; holidays and notes are
                // queried with the plain start and end dates.
                appointments = infoToUse.GetAppointmentsInRange(realStart, realEnd, owner);
                holidays     = infoToUse.GetHolidaysInRange(startDate, endDate);     // don't adjust holidays by logical day
                notes        = infoToUse.GetNotesInRange(startDate, endDate, owner);

                // build collection of items in month and bulk sort together
                var activityCount = appointments.Count + holidays.Count + notes.Count;

                this.cachedActivities = new ActivitiesArrayList(activityCount, infoToUse, startDate, endDate);
                this.cachedActivities.DayUIElements = dayElements;
                // Collection versions, logical day settings, day elements and owner are stored on
                // the list together with its date range, the same kinds of inputs that CanReuse is
                // handed on the next layout.
                this.cachedActivities.SetActivityVersionNumbers(infoToUse.Appointments.Version, infoToUse.Notes.Version, infoToUse.Holidays.Version);
                this.cachedActivities.SetLogicalDayInfo(infoToUse.LogicalDayDuration, infoToUse.LogicalDayOffset);
                this.cachedActivities.Owner = owner;

                // Each kind is added only when its flag is set in the display style, so a style of
                // Appointments alone yields a list with no holidays or notes.
                ActivityDisplayStyleEnum style = control.ActivityDisplayStyle;

                if (0 != (style & ActivityDisplayStyleEnum.Appointments))
                    this.cachedActivities.AddAppointments(appointments);

                if (0 != (style & ActivityDisplayStyleEnum.Holidays))
                    this.cachedActivities.AddHolidays(holidays);

                if (0 != (style & ActivityDisplayStyleEnum.Notes))
                    this.cachedActivities.AddNotes(notes);

                // The list is passed as its own comparer; an empty list skips sorting.
                if (this.cachedActivities.Count > 0)
                    this.cachedActivities.Sort(this.cachedActivities);

                #endregion

            }

            return this.cachedActivities;
        }

        /// <summary>
        /// Creates and positions the DayUIElements and Appointment UIElements
        /// </summary>
        protected override void PositionChildElements()
        {
            int startTicks = Environment.TickCount;
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
            UltraCalendarInfo info = control.CalendarInfo;

            // The Office2007 style changes bar padding at continued edges and adds selection grab
            // elements for selected appointments.
            bool officeViewStyle = control.ViewStyleResolved == Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;

            // oldElements keeps the previous children so day cells, bars and selection elements
            // can be extracted and reused; the field is cleared so the adds below do not go into
            // that same collection.
            UIElementsCollection oldElements = this.ChildElements;

            if (this.childElementsCollection != null)
                this.childElementsCollection = null;

            // add day elements in appropriate visible position order
            this.AddDayUIElements(oldElements);
        
            // don't build activities collection if no style is on
            if (control.ActivityDisplayStyle == ActivityDisplayStyleEnum.None)
                return;

            UIElementsCollection dayCells = this.ChildElements;

            int count = dayCells.Count;
            // dayElements holds the day cells by child index; dayElementsCompleted marks cells
            // that have no room or nothing left to place, and the layout ends when no slot is
            // null.
            DayUIElement[] dayElements = new DayUIElement[count];
            DayUIElement[] dayElementsCompleted = new DayUIElement[count];

            // get date range of week
            DateTime startDate = this.Week.FirstDate;
            DateTime endDate = this.Week.LastDate;

            for (int i = 0; i < count; i++)
            {
                if (dayCells[i] is DayUIElement)
                {

                    // pass logical day intervals if logical day setting is active
                    if (i == 0)
                        startDate = UltraCalendarInfo.ForceEarliestTimeOfDay(((DayUIElement)dayCells[i]).Date);
                    else if (i == this.ChildElements.Count - 1)
                        endDate = UltraCalendarInfo.ForceLatestTimeOfDay(((DayUIElement)dayCells[i]).Date);

                    dayElements[i] = (DayUIElement)dayCells[i];
                }
            }

            // only adjust date range against printer template if being used for print
            if (control.IsPrint)
                control.AdjustActivityDateRange(ref startDate, ref endDate);

            // 7/27/07 object pooling - moved cache logic to private method. also
            // pass in the dayelements so that some information about items in this
            // week can be cached for the resulting array list
            ActivitiesArrayList sortedWeekActivities = this.GetActivitiesArrayList(control, startDate, endDate, dayElements);

            // If no child elements, we don't want to unnecessarily generate UIElements
            // because we'll try to access the first one below which would be null.
            int dayUIHeight = this.ChildElements.Count > 0 && this.ChildElements[0] is DayUIElement
                              ? this.ChildElements[0].Rect.Width : 0;
            if ( dayUIHeight == 0 )
                return ;

            // the order of the day elements is different in the CalendarInfo and this class
            // for around-end-of-week printing day placement in this class should be ascending
            // however this DayUIElement array is in-order of the CalendarInfo's days.
            // e.g. if the end of week is a Thursday its array will be ordered:
            // Fri. Sat. Sun. Mon. Tue. Wed. Thu.
            Rectangle clientRect = this.RectInsideBorders;
            // Bars start at the top of the first cell's multi-day area; each pass that placed a
            // bar moves this down by one row.
            int topPosition = dayElements[0].MultiDayActivityArea.Top;
            // Tallest activity seen so far in the week; it only grows and is used as the row pitch
            // for moving down and shrinking day areas.
            int maxHolidayHeight = 0;
            int activityCount = sortedWeekActivities.Count;
            // Activities already placed or already given up on for lack of space; each is
            // processed at most once across all passes and days.
            ArrayList includedActivities = new ArrayList(activityCount);
            // Cursor for the next date on which a bar may start; it moves past a bar's span so
            // covered days get no second bar in the same row.
            DateTime currentDate = dayElements[0].Date.Date;
            int horizontalPadding = control.HorizontalActivityPadding;
            int verticalPadding = control.VerticalActivityPadding;
            // In compressed mode Saturday and Sunday are half-height cells that this loop skips;
            // they are filled by the region after it.
            bool isCompressed = control.WeekendDisplayStyleResolved == WeekendDisplayStyleEnum.Compressed;
            bool showMoreActivityIndicator = !control.HideMoreActivityIndicator;

            bool isMultiDayActivityInWeek = false;

            // Each pass lays out at most one row of bars across the week; it stops when every
            // activity is included or a pass adds nothing.
            while (includedActivities.Count < activityCount)
            {
                int activitiesInLastPass = includedActivities.Count;

                // The row moves down only when the previous pass placed a bar, by the tallest
                // height so far plus vertical padding.
                if (isMultiDayActivityInWeek)
                    topPosition += maxHolidayHeight + verticalPadding;

                isMultiDayActivityInWeek = false;

                // Scans the cells in array order, which follows the calendar's day order rather
                // than strictly ascending dates.
                for (int i = 0; i < dayElements.GetLength(0); i++)
                {
                    DayUIElement da = dayElements[i];

                    if (dayElementsCompleted[i] == null)
                    {
                        // Cells before the cursor are covered by a bar already placed in this row
                        // and are skipped.
                        if (da.Date.Date >= currentDate)
                        {
                            currentDate = da.Date.Date;

                            // True for Saturday and Sunday; with compression on these cells are
                            // marked completed here and handled after the main loop.
                            bool isDayOfWeekToShow = currentDate.DayOfWeek == DayOfWeek.Saturday || currentDate.DayOfWeek == DayOfWeek.Sunday;

                            if (isCompressed && isDayOfWeekToShow)
                            {
                                dayElementsCompleted[i] = da;
                                continue;
                            }

                            // 10/22/07 PERF - skip overload which builds array
                            ArrayList activities = sortedWeekActivities.GetActivitiesForDate(currentDate, i > 0, false);
                            // An empty day is finished; the cursor moves to the next cell, or at
                            // the last cell wraps to the first and ends this scan.
                            if (activities == null)
                            {
                                dayElementsCompleted[i] = da;

                                if (i == dayElements.GetUpperBound(0))
                                {
                                    currentDate = dayElements[0].Date.Date;
                                    break;
                                }

                                currentDate = dayElements[i + 1].Date.Date;
                                continue;
                            }

                            int previousTopPosition = 0;
                            int numberOfCompactedActivities = 0;
                            bool needsExpanding = false;

                            // Items already included in an earlier pass or day are skipped so none
                            // is placed twice.
                            for (int j = 0; j < activities.Count; j++)
                            {
                                if (includedActivities.Contains(activities[j])) 
                                    continue;

                                // Counts items newly handled on this day; the day is marked
                                // completed only when this count reaches the full number of items
                                // the day returned.
                                numberOfCompactedActivities++;

                                if (numberOfCompactedActivities == activities.Count)
                                    dayElementsCompleted[i] = da;

                                // Once anything is handled on this day the cursor is not advanced
                                // at the end of the day; see the check after this loop.
                                needsExpanding = true;
                                    
                                Appointment app = activities[j] as Appointment;
                                Holiday hol = activities[j] as Holiday;
                                Note note = activities[j] as Note;

                                // Added before the fit check so an item that does not fit is still
                                // treated as handled and is not retried in later passes.
                                includedActivities.Add(activities[j]);

                                // determine if the activitiy is a multi-day activity
                                bool activityHasStartDate = sortedWeekActivities.IsStartDate(activities[j], da.Date);
                                int multiDayActivityDaySpan = sortedWeekActivities.GetNumberOfVisibleDaysActivitySpans(activities[j], currentDate);

                                int activityHeight = sortedWeekActivities.GetActivityHeight(control, activities[j]);
                                // Because the maximum only grows, one tall item makes every later
                                // row in this week use its height as pitch.
                                maxHolidayHeight = Math.Max(maxHolidayHeight, activityHeight);

                                // per vs0003333 do not display more indicator if we are already past
                                // the clientrectangle while calculating the positions - NOTE however
                                // that activities that are added but don't fit in the bounding rect
                                // can result in some days with more activities without an indicator
                                // and some days with one even when no more activities can be added
                                if (maxHolidayHeight + verticalPadding > da.MultiDayActivityArea.Height)
                                {
                                        for (int dayIndex = i; dayIndex < i + multiDayActivityDaySpan; dayIndex++)
                                        {
                                            if (dayIndex <= dayElements.GetUpperBound(0))
                                            {
                                                // 5/22/07 - do not decrement the height of Months HTML templates for day views
                                                if (null == app ||
                                                    app != control.clickToAddAppointment)
                                                    dayElements[dayIndex].DecreaseMultiDayActivityAreaHeight(maxHolidayHeight + verticalPadding);

                                                if (showMoreActivityIndicator)
                                                    this.AddMoreActivityUIElement(dayElements[dayIndex]);

                                                if (dayElements[dayIndex].MultiDayActivityArea.Height == 0)
                                                    dayElementsCompleted[dayIndex] = dayElements[dayIndex];
                                            }
                                        }

                                    continue;
                                }

                                // Single-day items get no bar here; they only move the cursor to
                                // the next cell and use up vertical space in previousTopPosition.
                                if (!sortedWeekActivities.IsMultiDay(activities[j]))
                                {
                                    if (i == dayElements.GetUpperBound(0))
                                        currentDate = dayElements[0].Date.Date;
                                    else
                                        currentDate = dayElements[i + 1].Date.Date;

                                    // Example: pitch 22 and area height 50 give 22, 44, then 66 >
                                    // 50 on the third single-day item, so the day is completed and
                                    // its list loop stops.
                                    previousTopPosition += maxHolidayHeight + verticalPadding;

                                    if (previousTopPosition > da.MultiDayActivityArea.Height)
                                    {
                                        dayElementsCompleted[i] = da;
                                        break;
                                    }

                                    continue;
                                }

                                // Example: cursor on a Thursday with a span of 3 gives Saturday;
                                // if that is after endDate the bar runs to the right edge of the
                                // row and has no end cap.
                                bool endsInWeek = currentDate.AddDays(multiDayActivityDaySpan - 1).Date <= endDate;
                                bool hasEndDate = endsInWeek;

                                Rectangle actArea = da.RectInsideBorders;
                                int width;

                                // in the office 2007 style a continued activity extends to the beginning of the cell
                                int left = !officeViewStyle || activityHasStartDate
                                           ? actArea.Left + horizontalPadding :
                                            actArea.Left;

                                // Example: first cell width 100, span 3, padding 2 and an end in
                                // the week give 299 - 4 = 295; a bar with no end instead runs to
                                // the client rectangle's right edge and loses one padding in the
                                // Office2007 style.
                                width = width = hasEndDate ? dayUIHeight * multiDayActivityDaySpan - 1 : clientRect.Right - actArea.Left - 1;
                                width -= !officeViewStyle || hasEndDate ? horizontalPadding * 2 : horizontalPadding;

                                Rectangle activityRect = new Rectangle(left, topPosition, width, activityHeight);

                                bool adjusted = false;

                                #region adjust activity rectangle width - compressed mode

                                // Scans cells from the last back to the first for a Saturday the
                                // bar reaches into; such a bar is cut off just before that
                                // Saturday, and its weekend part is drawn one day at a time in the
                                // compressed region below.
                                if (isCompressed)
                                {
                                    // if this is a compressed multi-day display adjust the 
                                    // rectangle for multiple days if they are ahead of us
                                    for (int loopIndex = dayElements.Length - 1; loopIndex >= 0; loopIndex--)
                                    {
                                        DateTime date = dayElements[loopIndex].Date;

                                        if (date.DayOfWeek == DayOfWeek.Saturday)
                                        {
                                            if (activityRect.Right > dayElements[loopIndex].Rect.Left && loopIndex > 0)
                                            {
                                                // Special case implemented per the following scenario.
                                                // vs0008222 - Begin
                                                // First of all it should be noted that for the above issue,
                                                // the UltraMonthViewSingle needs to be in Day Count week display mode. 
                                                // In this mode the multi-day appointment is the first one & an
                                                // appointment occurring later overlaps it. Now at the point of the
                                                // multiday event, two parameters are in consideration for drawing it---
                                                // the multiday event rectangle & the Compressed mode's Week Start portion's rectangle.
                                                // 
                                                // Whenever it is found that the multiday event rectangle Bottom is above the
                                                // Week Start portion's Bottom, this special case is programmed to bypass the decrement 
                                                // process for that portion of the multiday event. As an extension of the same special case,
                                                // the calculation of activityRect width is also overridden for the adjusted=false scenario.
                                                // vs0008222 - End

                                                if (dayElements[loopIndex].MultiDayActivityArea.Height >= (activityRect.Height + verticalPadding))
                                                    if (activityRect.Bottom <= dayElements[loopIndex].MultiDayActivityArea.Bottom)
                                                        continue;

                                                if (null == app || app != control.clickToAddAppointment)
                                                    dayElements[loopIndex].DecreaseMultiDayActivityAreaHeight(activityRect.Height + verticalPadding);

                                                // loopIndex > 0 guarantees the previous cell exists;
                                                // the bar now ends at that cell's right edge minus
                                                // padding.
                                                activityRect = new Rectangle(activityRect.Left, activityRect.Top, dayElements[loopIndex - 1].Rect.Right - activityRect.Left - horizontalPadding, activityRect.Height);

                                                if (showMoreActivityIndicator)
                                                    this.AddMoreActivityUIElement(dayElements[loopIndex]);

                                                // A cut bar is drawn as continued, so it gets no end
                                                // cap and no end selection element.
                                                hasEndDate = false;
                                                adjusted = true;
                                            }
                                        }
                                    }
                                }

                                #endregion

                                // Bars cut in compressed mode keep their rectangle; other
                                // appointment and holiday bars go through AdjustActivityRect with
                                // the padding, style and start and end flags.
                                if (!adjusted && (app != null || hol != null))
                                    this.AdjustActivityRect(ref activityRect, horizontalPadding, officeViewStyle, activityHasStartDate, hasEndDate);

                                #region add ui element

                                // A note reaching here gets no element, but it is already included
                                // and keeps the cursor, the fit checks and the row pitch moving.
                                if (app != null)
                                {
                                    // An element bound to the same appointment is reused from the
                                    // previous layout when one exists.
                                    MultiDayAppointmentUIElement multiDayApp = this.GetMultiDayAppointmentUIElement(oldElements, app, activityHasStartDate, hasEndDate);
                                    multiDayApp.startDate = currentDate;
                                    multiDayApp.daysSpanned = multiDayActivityDaySpan;
                                    multiDayApp.Rect = activityRect;
                                    this.ChildElements.Add(multiDayApp);

                                    // if we are using office2007 style and the appointment is
                                    // not locked then create appointment selected uielements for this appt
                                    if (officeViewStyle &&
                                        !app.LockedResolved &&
                                        app.Selected)
                                    {
                                        if (activityHasStartDate)
                                        {
                                            // Grab elements are taken from the old collection by
                                            // type only, so any leftover
                                            // AppointmentSelectedUIElement is reinitialized for
                                            // this appointment.
                                            AppointmentSelectedUIElement selectedStart = UIElement.ExtractExistingElement(oldElements,typeof(AppointmentSelectedUIElement),true) as AppointmentSelectedUIElement;

                                            if (selectedStart == null)
                                                selectedStart = new AppointmentSelectedUIElement(this, app);
                                            else
                                                selectedStart.Initialize(app);

                                            selectedStart.Rect = AppointmentSelectedUIElement.GetRect(multiDayApp, true);
                                            this.ChildElements.Add(selectedStart);
                                        }

                                        if (hasEndDate)
                                        {
                                            AppointmentSelectedUIElement selectedEnd = UIElement.ExtractExistingElement(oldElements,typeof(AppointmentSelectedUIElement),true) as AppointmentSelectedUIElement;

                                            if (selectedEnd == null)
                                                selectedEnd = new AppointmentSelectedUIElement(this, app);
                                            else
                                                selectedEnd.Initialize(app);

                                            selectedEnd.Rect = AppointmentSelectedUIElement.GetRect(multiDayApp, false);
                                            this.ChildElements.Add(selectedEnd);
                                        }
                                    }

                                    // Setting this ends the current day's loop below and makes the
                                    // next pass move down one row.
                                    isMultiDayActivityInWeek = true;

                                } 
                                else
                                    if (hol != null)
                                    {
                                        MultiDayHolidayUIElement multiDayHol = this.GetMultiDayHolidayUIElement(oldElements, hol, activityHasStartDate, hasEndDate);
                                        multiDayHol.startDate = currentDate;
                                        multiDayHol.daysSpanned = multiDayActivityDaySpan;
                                        multiDayHol.Rect = activityRect;
                                        this.ChildElements.Add(multiDayHol);
                                        isMultiDayActivityInWeek = true;
                                    }
                                #endregion add ui element

                                // Example: span 4 starting at index 5 of 7 cells shrinks only
                                // cells 5 and 6; in compressed mode Sunday cells are skipped.
                                for (int count1 = i; count1 < i + multiDayActivityDaySpan; count1++)
                                {
                                    if (count1 <= dayElements.GetUpperBound(0))
                                    {
                                        if (isCompressed)
                                        {
                                            bool isSunday = dayElements[count1].Date.DayOfWeek == DayOfWeek.Sunday;
                                            if (isSunday)
                                                continue;
                                        }

                                        // 5/22/07 - do not decrement the height of Months HTML templates for day views
                                        if (null == app ||
                                            app != control.clickToAddAppointment)
                                            dayElements[count1].DecreaseMultiDayActivityAreaHeight(maxHolidayHeight + verticalPadding);
                                    }
                                }

                                // The cursor jumps past the bar; past the last cell it wraps to
                                // the first cell's date.
                                currentDate = currentDate.AddDays(multiDayActivityDaySpan).Date;

                                if (currentDate > dayElements[dayElements.GetUpperBound(0)].Date.Date)
                                    currentDate = dayElements[0].Date.Date;

                                // if we added an activit that was part of a week
                                // wrap we need to break so that the
                                // version numbers for the week wont' match
                                if (isMultiDayActivityInWeek ||
                                    !endsInWeek )
                                    break;

                            }

                            // Every cell completed means no further placement is possible, so the
                            // day scan stops.
                            if (!HasNullElement(dayElementsCompleted))
                                break;

                            // A day that handled nothing moves the cursor to the next cell, or
                            // wraps at the last; a day that placed something ends the scan once
                            // the cursor has wrapped to the first cell.
                            if (!needsExpanding)
                            {
                                if (i == dayElements.GetUpperBound(0))
                                    currentDate = dayElements[0].Date.Date;
                                else
                                    currentDate = dayElements[i + 1].Date.Date;
                            }
                            else if (currentDate == dayElements[0].Date.Date)
                                break;
                        }
                    }
                }

                // Every pass starts scanning from the first cell again.
                currentDate = dayElements[0].Date.Date;

                // A pass that includes nothing ends the layout, so items that can never be reached
                // cannot keep the loop running.
                if (includedActivities.Count == activitiesInLastPass)
                    break;
            }

            #region Process days with more than one activity

            // Compressed weekends get their multi-day items as one-day bars stacked inside the
            // Saturday or Sunday half cell.
            if (isCompressed)
            {
                for (int i = 0; i < dayElements.GetLength(0); i++)
                {
                    DayUIElement dayElement = dayElements[i];
                    topPosition = dayElement.MultiDayActivityArea.Top;

                    if (dayElement.Date.DayOfWeek != DayOfWeek.Saturday && dayElement.Date.DayOfWeek != DayOfWeek.Sunday)
                        continue;

                    bool isSaturday = dayElement.Date.DayOfWeek == DayOfWeek.Saturday;
                    // The second argument is true for Saturday and the third for Sunday, so each
                    // half cell asks for its own day's items.
                    ArrayList activities = sortedWeekActivities.GetActivitiesForDate(dayElement.Date, isSaturday, (dayElement.Date.DayOfWeek == DayOfWeek.Sunday));

                    if (activities != null)
                        for (int i2 = 0; i2 < activities.Count; i2++)
                        {
                            Appointment app = activities[i2] as Appointment;
                            Holiday hol = activities[i2] as Holiday;
                            Note note = activities[i2] as Note;

                            int activityHeight = sortedWeekActivities.GetActivityHeight(control, activities[i2]);

                            // per vs0003333 do not display more indicator if we are already past
                            // the clientrectangle while calculating the positions - NOTE however
                            // that activities that are added but don't fit in the bounding rect
                            // can result in some days with more activities without an indicator
                            // and some days with one even when no more activities can be added
                            if (activityHeight + verticalPadding > dayElement.MultiDayActivityArea.Height)
                            {
                                #region check activity placement

                                Rectangle nextRect = dayElement.GetNextSingleDayActivityArea(activityHeight + verticalPadding);

                                if (nextRect.Height < activityHeight + verticalPadding)
                                {
                                    // 5/22/07 - do not decrement the height of Months HTML templates for day views
                                    if (null == app || app != control.clickToAddAppointment)
                                        dayElement.DecreaseMultiDayActivityAreaHeight(maxHolidayHeight + verticalPadding);

                                    if (showMoreActivityIndicator)
                                        this.AddMoreActivityUIElement(dayElement);

                                    break;
                                }

                                topPosition = nextRect.Top;

                                #endregion
                            }

                            // Only multi-day items get an element here; single-day items are left
                            // to the day cell.
                            if (sortedWeekActivities.IsMultiDay(activities[i2]))
                            {
                                // startDate and endDate are reused here for the item's own dates;
                                // the week range is no longer needed at this point.
                                startDate = null == app ? hol.StartDate : app.StartDateTime;
                                endDate = null == app ? hol.EndDate : app.EndDateTime;

                                // Start and end flags are per half cell, so a holiday running
                                // Friday to Sunday shows its end only on the Sunday cell.
                                bool isStartDate = sortedWeekActivities.IsStartDate(activities[i2], dayElement.Date);
                                bool isEndDate = sortedWeekActivities.IsEndDate(activities[i2], dayElement.Date);

                                Rectangle bounds = dayElement.RectInsideBorders;
                                // Each bar fills the cell width less padding on both sides, and
                                // the next bar goes below it.
                                Rectangle rect = new Rectangle(bounds.Left + horizontalPadding, topPosition, bounds.Width - (horizontalPadding * 2), activityHeight);
                                topPosition += activityHeight + verticalPadding;

                                #region add ui element
                                bool elementAdded = false;
                                if (app != null)
                                {
                                    MultiDayAppointmentUIElement multiDayApp = this.GetMultiDayAppointmentUIElement(oldElements, app, isStartDate, isEndDate);
                                    // Weekend pieces always cover exactly one day starting on this
                                    // cell's date.
                                    multiDayApp.startDate = dayElement.Date;
                                    multiDayApp.daysSpanned = 1;
                                    multiDayApp.Rect = rect;
                                    this.ChildElements.Add(multiDayApp);
                                    elementAdded = true;
                                }
                                else
                                    if (hol != null)
                                    {
                                        MultiDayHolidayUIElement multiDayHol = this.GetMultiDayHolidayUIElement(oldElements, hol, isStartDate, isEndDate);
                                        multiDayHol.startDate = dayElement.Date;
                                        multiDayHol.daysSpanned = 1;
                                        multiDayHol.Rect = rect;
                                        this.ChildElements.Add(multiDayHol);
                                        elementAdded = true;
                                    }

                                #endregion add ui element

                                // The half cell shrinks by this bar's own height plus padding, not
                                // by the week's tallest height.
                                if (elementAdded)
                                {
                                    // 5/22/07 - do not decrement the height of Months HTML templates for day views
                                    if (null == app || app != control.clickToAddAppointment)
                                        dayElement.DecreaseMultiDayActivityAreaHeight(activityHeight + verticalPadding);
                                }

                            }
                        }
                }
            }

            #endregion

            startTicks = Environment.TickCount - startTicks;
        }

        /// <summary>
        /// Used to tell whether any cell still needs processing; an empty array gives false.
        /// </summary>
        private static bool HasNullElement(UIElement[] elements)
        {
            bool hasNullElement = false;

            for (int i = 0; i < elements.Length; i++)
                if (null == elements[i])
                {
                    hasNullElement = true;
                    break;
                }

            return hasNullElement ;
        }
        
        /// <summary>
        /// Creates one day cell per visible column for the days starting at firstVisibleDayInWeek,
        /// splitting the row width across the columns that the week display mode shows.
        /// </summary>
        private void AddDayUIElements(UIElementsCollection oldElements)
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            int visibleDayColumns = control.GetNumberOfVisibleHeaders();

            // No visible columns means no day cells, which makes PositionChildElements return
            // before placing activities.
            if (visibleDayColumns < 1)
                return;

            bool isCompressed = control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed;

            // get first visible day in week
            DateTime dateTime = this.firstVisibleDayInWeek;

            Rectangle rect = this.RectInsideBorders;

            int height;
            int top = rect.Top;
            int left = rect.Left;

            Rectangle rectDay;

            int visibleCount = visibleDayColumns;

            // 1/16/06 Support the various weekday display modes
            WeekDisplayMode weekDisplayMode = control.WeekDisplayMode;
            int firstVisibleDayPosition = 0;
            int lastVisibleDayPosition = visibleCount - 1;

            // Can reduce visibleDayColumns and set the first and last shown positions;
            // visibleCount keeps the full count so hidden positions still advance the date.
            DayOfWeekHeaderAreaUIElement.GetVisibleHeaderInfo(weekDisplayMode,
                                                                ref visibleDayColumns,
                                                                out firstVisibleDayPosition,
                                                                out lastVisibleDayPosition);
            // Example: width 703 over 7 columns gives 100 per column, and the last shown column
            // takes what is left of weekWidth, 703 - 600 = 103.
            int weekWidth = rect.Width;
            int dayWidth = weekWidth / visibleDayColumns;

            int remainder = weekWidth - (dayWidth * visibleDayColumns);
            remainder /= visibleDayColumns;
            dayWidth += remainder;

            for (int i = 0; i < visibleCount; i++)
            {
                bool isVisibleInWeekDisplayMode = i >= firstVisibleDayPosition &&
                                                    i <= lastVisibleDayPosition;

                // The last shown column absorbs the leftover width so the cells reach exactly the
                // row's right edge.
                if (i == lastVisibleDayPosition)
                    dayWidth = weekWidth;

                // if we are displaying compressed days - places on the day the sat and sunday
                // side by side - we need create different rects always
                // create a rect ( for this day )
                if (isCompressed &&
                    control.IsWeekendDay(dateTime) )
                {
                    height = rect.Height / 2;

                    // create sat
                    if (dateTime.DayOfWeek == DayOfWeek.Saturday)
                    {
                        top = rect.Top;

                        if (isVisibleInWeekDisplayMode)
                        {
                            rectDay = new Rectangle(left, top, dayWidth, height);

                            // Create the DayUIElement for this date
                            this.CreateDayUIElement(oldElements, rectDay, i, dateTime);
                        }

                        dateTime = control.GetNextVisibleDay(dateTime);
                    }

                    // create sun
                    if (dateTime.DayOfWeek == DayOfWeek.Sunday)
                    {
                        // Example: row height 51 gives Saturday 25 pixels and Sunday 26 pixels
                        // starting 25 below the top, so the odd pixel goes to Sunday.
                        top = rect.Top + height;

                        // if the height * 2 is less than the rect height then adjust it
                        if (height * 2 < rect.Height)
                            height = rect.Height - height;

                        if (isVisibleInWeekDisplayMode)
                        {
                            rectDay = new Rectangle(left, top, dayWidth, height);

                            // Create the DayUIElement for this date
                            this.CreateDayUIElement(oldElements, rectDay, i, dateTime);
                        }

                        dateTime = control.GetNextVisibleDay(dateTime);
                    }
                }
                else
                {
                    height = rect.Height;
                    top = rect.Top;

                    // Create a rect
                    if (isVisibleInWeekDisplayMode)
                    {
                        rectDay = new Rectangle(left, top, dayWidth, height);

                        // Create the DayUIElement for this date
                        this.CreateDayUIElement(oldElements, rectDay, i, dateTime);
                    }

                    dateTime = control.GetNextVisibleDay(dateTime);
                }

                // Hidden positions use no width, so shown columns stay side by side.
                if (isVisibleInWeekDisplayMode)
                {
                    left += dayWidth;
                    weekWidth -= dayWidth;
                }
            }
        }

        /// <summary>
        /// Scans from the end for the last day cell among the children, or null if there is none.
        /// </summary>
        private DayUIElement GetLastDayUIElement()
        {
            for (int i = this.ChildElements.Count - 1; i >= 0; i--)
            {
                if ( this.ChildElements[i] is DayUIElement )
                    return (DayUIElement) this.ChildElements[i];
            }
            return null;
        }

        /// <summary>
        /// Scans from the start for the first day cell among the children, or null if there is
        /// none.
        /// </summary>
        private DayUIElement GetFirstDayUIElement()
        {
            for (int i = 0; i < this.ChildElements.Count; i++)
            {
                if (this.ChildElements[i] is DayUIElement)
                    return (DayUIElement)this.ChildElements[i];
            }
            return null;
        }

        private void CreateDayUIElement(UIElementsCollection oldElements, Rectangle rect, int visiblePosition, DateTime date)
        {
            // Any leftover day cell is reused and given the new date and position rather than
            // allocating a new one.
            DayUIElement newElement = (DayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayUIElement), true);

            if (null == newElement)
            {
                newElement = new DayUIElement(this, visiblePosition, date);
            }
            else
                newElement.InitDate(visiblePosition, date);

            newElement.Rect = rect;

            this.ChildElements.Add(newElement);
        }

        /// <summary>
        /// At most one indicator per day, matched on the date without its time; it sits in the
        /// cell's bottom right corner.
        /// </summary>
        internal void AddMoreActivityUIElement(DayUIElement dayUIElement)
        {
            if (this.HasMoreActivityUIElement(dayUIElement))
                return;

            UltraMonthViewSingle control = this.Control as UltraMonthViewSingle;

            bool officeViewStyle = control.ViewStyleResolved == Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;

            UIElement indicator = null;
            
            if ( officeViewStyle )
				indicator = new Office2007MoreActivityIndicatorUIElement(this, dayUIElement.Date);
            else
				indicator = new MoreActivityIndicatorUIElement(this, dayUIElement.Date );

            // Example: inner right 200, bottom 100, size 16 by 16 and padding 2 by 2 give an
            // indicator at 182, 82; the other style uses the image size with no padding.
            Size size = officeViewStyle ? Infragistics.Win.UltraWinSchedule.DayView.Office2007MoreItemsIndicatorUIElement.elementSize : MoreActivityIndicator.imageSize;

            Rectangle ac = dayUIElement.RectInsideBorders;
            Rectangle rect = ac;
            rect.Size = size;
            Size padding = officeViewStyle ? Infragistics.Win.UltraWinSchedule.DayView.Office2007MoreItemsIndicatorUIElement.defaultPadding : Size.Empty;
            rect.X = ac.Right - (size.Width + padding.Width);
            rect.Y = ac.Bottom - (size.Height + padding.Height);

            indicator.Rect = rect;
            this.ChildElements.Add(indicator);

            dayUIElement.MoreActivityIndicatorVisible = true;
        }

        /// <summary>
        /// Removes the first indicator whose date matches the cell's date without time and clears
        /// the cell's flag; nothing happens if none matches.
        /// </summary>
        private void RemoveMoreActivityUIElement(DayUIElement dayUIElement)
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            for (int i = 0; i < this.ChildElements.Count; i++)
            {            
                if (this.ChildElements[i] is MoreActivityIndicatorUIElement)
                {
                    MoreActivityIndicatorUIElement indicator = (MoreActivityIndicatorUIElement)this.ChildElements[i];

                    if (control.RemoveTime(dayUIElement.Date) == control.RemoveTime(indicator.Date))
                    {
                        this.ChildElements.RemoveAt(i);
                        dayUIElement.MoreActivityIndicatorVisible = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Compares dates without time, so a cell and an indicator for the same calendar day match
        /// whatever their times are.
        /// </summary>
        private bool HasMoreActivityUIElement(DayUIElement dayUI)
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            for (int i = 0; i < this.ChildElements.Count; i++)
            {
                if (this.ChildElements[i] is MoreActivityIndicatorUIElement)
                {
                    MoreActivityIndicatorUIElement indicator = (MoreActivityIndicatorUIElement)this.ChildElements[i];

                    if (control.RemoveTime(indicator.Date) == control.RemoveTime(dayUI.Date))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Both overloads strip the times and mark every cell whose date falls in the inclusive
        /// range.
        /// </summary>
        private void ShowMoreActivityIndicatorForDayUIElements(Appointment appointment)
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            DateTime startDate = control.RemoveTime(appointment.StartDateTime);
            DateTime endDate = control.RemoveTime(appointment.EndDateTime);

            this.ShowMoreActivityIndicatorForDayUIElements(startDate, endDate);
        }
        
        private void ShowMoreActivityIndicatorForDayUIElements(Holiday holiday)
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            DateTime startDate = control.RemoveTime(holiday.StartDate);
            DateTime endDate = control.RemoveTime(holiday.EndDate);

            this.ShowMoreActivityIndicatorForDayUIElements(startDate, endDate);
        }

        private void ShowMoreActivityIndicatorForDayUIElements(DateTime startDate, DateTime endDate)
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            // Nothing is marked when the control hides the indicators.
            if (control.HideMoreActivityIndicator)
                return;

            for (int i = 0; i < this.ChildElements.Count; i++)
            {
                if (this.ChildElements[i] is DayUIElement)
                {
                    DayUIElement dayUIElement = (DayUIElement)this.ChildElements[i];

                    if ((control.RemoveTime(dayUIElement.Date) >= startDate) &&
                        (control.RemoveTime(dayUIElement.Date) <= endDate))
                    {
                        dayUIElement.MoreActivityIndicatorVisible = true;
                        this.AddMoreActivityUIElement(dayUIElement);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the day cells in child order and, at the first cell with a visible activity and a
        /// covering multi-day item, returns that item, or null if none is found.
        /// </summary>
        private object GetEarliestVisibleMultidayActivityInThisWeek()
        {
            // Initialize earlyAppMultiDayDate to bigger than max date for appointment
            DateTime earlyAppMultiDayDate = new System.DateTime(9999, 12, 31);
            // Initialize earlyHolMultiDayDate to bigger than max date for holiday
            DateTime earlyHolMultiDayDate = new System.DateTime(9999, 12, 31);

            Appointment multiDayAppointment = null;
            Holiday multiDayHoliday = null;

            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            foreach (UIElement item in this.ChildElements)
            {
                if (item is DayUIElement)
                {
                    DayUIElement dayUI = (DayUIElement)item;

                    if (control.CalendarInfo.DoesDateRangeHaveVisibleActivity(dayUI.Date))
                    {
                        foreach (Holiday hol in control.CalendarInfo.Holidays)
                        {
                            // Holidays count as multi-day only at two or more days; the first one
                            // covering this cell is taken.
                            if ((hol.NumberOfDays >= 2) &&
                                (control.RemoveTime(dayUI.Date) >= control.RemoveTime(hol.StartDate)) &&
                                (control.RemoveTime(dayUI.Date) <= control.RemoveTime(hol.EndDate)))
                            {
                                earlyHolMultiDayDate = dayUI.Date;
                                multiDayHoliday = hol;
                                break;
                            }
                        }

                        AppointmentsSubsetCollection appointments = this.Week.Appointments;

                        for (int i = 0; i < appointments.Count; i++)
                        {
                            Appointment appointment = appointments[i];

                            if (appointment.IsMultiDay && (control.RemoveTime(dayUI.Date) >= control.RemoveTime(appointment.StartDateTime)) &&
                                (control.RemoveTime(dayUI.Date) <= control.RemoveTime(appointment.EndDateTime)))
                            {
                                earlyAppMultiDayDate = dayUI.Date;
                                multiDayAppointment = appointment;
                                break;
                            }
                        }

                        if ((multiDayAppointment != null) || (multiDayHoliday != null))
                        {
                            // If both kinds cover the same cell their dates are equal, so the
                            // holiday is returned.
                            return earlyAppMultiDayDate < earlyHolMultiDayDate ?
                                (object)multiDayAppointment : (object)multiDayHoliday;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True only for the Dashed, Dotted and Solid day border styles; every other style returns
        /// false.
        /// </summary>
        internal bool CanMergeAdjacentBorders()
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
            UIElementBorderStyle borderStyle = control.BorderStyleDayResolved;

            switch (borderStyle)
            {
                case UIElementBorderStyle.Dashed:
                case UIElementBorderStyle.Dotted:
                case UIElementBorderStyle.Solid:
                    return true;
            }

            return false;
        }

        private MultiDayAppointmentUIElement GetMultiDayAppointmentUIElement(UIElementsCollection oldElements, Appointment appointment, bool hasStartDate, bool hasEndDate)
        {
            // Lookup also matches on the appointment as context, so a bar is reused only for the
            // same appointment.
            MultiDayAppointmentUIElement multiDayApp = UIElement.ExtractExistingElement(oldElements, typeof(MultiDayAppointmentUIElement), true, appointment) as MultiDayAppointmentUIElement;

            if (null == multiDayApp)
                return new MultiDayAppointmentUIElement(this, appointment, hasStartDate, hasEndDate);

            multiDayApp.Initialize(appointment, hasStartDate, hasEndDate);

            return multiDayApp;
        }

        private MultiDayHolidayUIElement GetMultiDayHolidayUIElement(UIElementsCollection oldElements, Holiday holiday, bool hasStartDate, bool hasEndDate)
        {
            // Lookup also matches on the holiday as context, so a bar is reused only for the same
            // holiday.
            MultiDayHolidayUIElement multiDayHoliday = UIElement.ExtractExistingElement(oldElements, typeof(MultiDayHolidayUIElement), true, holiday) as MultiDayHolidayUIElement;

            if (null == multiDayHoliday)
                return new MultiDayHolidayUIElement(this, holiday, hasStartDate, hasEndDate);

            multiDayHoliday.Initialize(holiday, hasStartDate, hasEndDate);

            return multiDayHoliday;
        }

        internal Owner Owner
        {
            get
            {
                // Taken from the nearest OwnerUIElement ancestor; without one the activity queries
                // receive a null owner.
                OwnerUIElement owner = this.GetAncestor(typeof(OwnerUIElement)) as OwnerUIElement;

                if ( owner == null )
                    return null;

                return owner.Owner;
            }
        }

        /// <summary>
        /// Overridden. Returns true
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
		/// Overridden. Returns the <see cref="WeekAccessibleObject"/> for this week ui element
		/// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                if (this.accessibleObject == null)
                {
                    UltraMonthViewSingle monthView = this.Control as UltraMonthViewSingle;

                    // The control builds the object when it is a month view; any other host gets a
                    // plain WeekAccessibleObject.
                    if (monthView != null)
                        this.accessibleObject = monthView.CreateAccessibilityInstance(this);
                    else
                        this.accessibleObject = new WeekAccessibleObject(this).AccessibleObject;
                }

                return this.accessibleObject;
            }
        }

		private WeekNumberUIElement GetWeekNumberUIElement()
		{
			// Searches under the owner element when there is one, otherwise under the whole month
			// view element, matching on the cached week field.
			UIElement owner = this.GetAncestor(typeof(OwnerUIElement));

			if (owner == null)
				owner = this.GetAncestor(typeof(UltraMonthViewSingleUIElement));

			if (owner == null)
				return null;

			return owner.GetDescendant(typeof(WeekNumberUIElement), this.week) as WeekNumberUIElement;
		}

        /// <summary>
        /// The role used to resolve this instance.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The role is looked up as ScheduleWeek on the control's schedule role.
                UltraScheduleControlBase scheduleBase = this.Control as UltraScheduleControlBase;
                UltraScheduleControlRoleBase controlRole = null == scheduleBase ? null : scheduleBase.ScheduleControlRole;
                ScheduleControlBaseApplicationStylingRole role = ScheduleControlBaseApplicationStylingRole.ScheduleWeek;
                return controlRole.GetRole(role);
            }
        }

            /// <summary>
		/// A class that represents the AccessibleObject for <see cref="WeekUIElement"/>
		/// </summary>
		public class WeekAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// The element this object describes; the constructor refuses null.
			/// </summary>
			private WeekUIElement weekUIElement;

			/// <summary>
			/// Initializes a new <see cref="WeekAccessibleObject"/>
			/// </summary>
			/// <param name="weekUIElement">The week element this object represents</param>
            public WeekAccessibleObject(WeekUIElement weekUIElement)
				: base(weekUIElement, AccessibleRole.Grouping)
			{
				if (weekUIElement == null)
					throw new ArgumentNullException("weekUIElement");

				this.weekUIElement = weekUIElement;
			}

			/// <summary>
			/// Returns the location of the element as it is on the screen.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					// An empty rectangle is returned until the control has a window handle, since
					// there is no screen position yet.
					System.Windows.Forms.Control c = this.weekUIElement.Control;

					if (c == null || !c.IsHandleCreated)
						return Rectangle.Empty;

					// Screen bounds include the week number element when one is found, so the row
					// and its number read as one area.
					Rectangle cr = c.RectangleToScreen(this.weekUIElement.ClipRect);
					Rectangle wnRect = Rectangle.Empty;
					WeekNumberUIElement wnuie = this.weekUIElement.GetWeekNumberUIElement();

					if (wnuie != null)
					{
						wnRect = c.RectangleToScreen(wnuie.ClipRect);
						cr = Rectangle.Union(cr, wnRect);
					}

					return cr;
				}
			}

			/// <summary>
			/// Returns the desription of the default action for the element (if any)
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return Infragistics.Shared.SR.GetString("DefaultAction_Select");
				}
			}

			/// <summary>
			/// Performs the element's default action
			/// </summary>
			public override void DoDefaultAction()
			{
				// The default action only runs when the week is selectable. It then selects
				// it without extending the selection.
				if ((this.State & AccessibleStates.Selectable) != AccessibleStates.Selectable)
					return;

				// Reached only when State reports Selectable; the week is selected without
				// extending the current selection.
				ISelectionManager selectionManager = this.weekUIElement.Control as ISelectionManager;
				selectionManager.SelectItem(this.weekUIElement.SelectableItem, false);
			}

			/// <summary>
			/// Returns the number of children that this object has
			/// </summary>
			public override int GetChildCount()
			{
				// Reports one child per visible day of the week, or zero when the host is not a
				// month view.
				UltraMonthViewSingle monthViewSingle = this.weekUIElement.Control as UltraMonthViewSingle;

				return monthViewSingle == null ? 0 : monthViewSingle.GetVisibleDayOfWeekCount();
			}

			/// <summary>
			/// Gets the object that has the keyboard focus. Returns the focused child or itself if the object itself has the focus.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> representing the object that has the keyboard focus; or null if it is not supported</returns>
			public override AccessibleObject GetFocused()
			{
				UltraMonthViewSingle monthViewSingle = this.weekUIElement.Control as UltraMonthViewSingle;

				if (monthViewSingle == null)
					return null;

				// Focus is delegated to the active day's cell in this week; if the active day is
				// not in this week the result is null.
				Day focusedDay = monthViewSingle.CalendarInfo.ActiveDay;
				DayUIElement element = this.weekUIElement.GetDescendant(typeof(DayUIElement), focusedDay) as DayUIElement;

				if (element != null)
					return element.AccessibilityInstance.GetFocused();

				return null;
			}

			/// <summary>
			/// Returns the selected child.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> representing the object that has the keyboard focus; or null if it is not supported</returns>
			public override AccessibleObject GetSelected()
			{
				UltraMonthViewSingle monthViewSingle = this.weekUIElement.Control as UltraMonthViewSingle;

				if (monthViewSingle == null)
					return null;

				// Selection is read from the active day's cell, as in GetFocused, and gives null
				// when that day is not in this week.
				Day focusedDay = monthViewSingle.CalendarInfo.ActiveDay;
				DayUIElement element = this.weekUIElement.GetDescendant(typeof(DayUIElement), focusedDay) as DayUIElement;

				if (element != null)
					return element.AccessibilityInstance.GetSelected();

				return null;
			}

			/// <summary>
			/// Overridden.
			/// </summary>
			public override AccessibleObject HitTest(int x, int y)
			{
                // Hit testing tries the week element, then the week number element, and falls back
                // to the base implementation.
                AccessibleObject accessibleObject = this.weekUIElement.HitTest(x, y);

                if (accessibleObject != null)
                    return accessibleObject;

				WeekNumberUIElement weekNumberUIElement = this.weekUIElement.GetWeekNumberUIElement();

				if (weekNumberUIElement != null)
					accessibleObject = weekNumberUIElement.HitTest(x, y);

                if (accessibleObject != null)
                    return accessibleObject;

                return base.HitTest(x, y);
			}


			/// <summary>
			/// Returns the name of the object. Not meant for user consumption but available to a developer when debugging
			/// the application.
			/// </summary>
			public override string Name
			{
				get
				{
					string baseName = base.Name;

					if (baseName != null && baseName.Length > 0)
						return baseName;

					// Without an explicit name the object is named from the week number, such as
					// "Week 12".
					return "Week " + this.weekUIElement.Week.WeekNumber.ToString();
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to another object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>An AccessibleObject that represents one of the <see cref="AccessibleNavigation"/> values</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Navigation is done by the element, restricted to WeekUIElement siblings.
				return this.weekUIElement.Navigate(navdir, typeof(WeekUIElement));
			}

			/// <summary>
			/// Returns an object that represents the parent of the item.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					if (this.weekUIElement.parentElement == null)
						return null;

					return this.weekUIElement.parentElement.AccessibilityInstance;
				}
			}

			/// <summary>
			/// Modifies the selection or moves the keyboard focus of this object.
			/// </summary>
			/// <param name="flags">One of the <see cref="AccessibleSelection"/> values.</param>
			public override void Select(AccessibleSelection flags)
			{
				ISelectionManager selectionManager = this.weekUIElement.Control as ISelectionManager;

				if (selectionManager == null)
					return;

				// Each flag is checked on its own: remove and take call UnselectItem and
				// SelectItem, then AddSelection sets the third and ExtendSelection the second
				// argument of the control's SelectItem.
				bool remove = AccessibleSelection.RemoveSelection == (AccessibleSelection.RemoveSelection & flags);

				if (remove)
					selectionManager.UnselectItem(this.weekUIElement.SelectableItem, false);

				bool add = AccessibleSelection.TakeSelection == (AccessibleSelection.TakeSelection & flags);

				if (add)
					selectionManager.SelectItem(this.weekUIElement.SelectableItem, false);

				bool extend = AccessibleSelection.AddSelection == (AccessibleSelection.AddSelection & flags);
				bool reset = AccessibleSelection.ExtendSelection == (AccessibleSelection.ExtendSelection & flags);

				if (extend || reset)
				{
					UltraMonthViewSingle instance = this.weekUIElement.Control as UltraMonthViewSingle;

					if (instance == null)
						return;

					instance.SelectItem(this.weekUIElement.SelectableItem, reset, extend);
				}
			}

			/// <summary>
			/// Returns the state of this object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					// Starts with no flags; disabled wins over invisible, and the selectable and
					// selected flags are added only when the control is enabled and visible.
					AccessibleStates state = 0;

					UltraMonthViewSingleBase instance = this.weekUIElement.Control as UltraMonthViewSingleBase;

					if (instance == null)
						return state;

					if (instance.Enabled == false)
						state |= AccessibleStates.Unavailable;
					else if (instance.Visible == false)
						state |= AccessibleStates.Invisible;
					else
					{
						if (this.weekUIElement.SelectableItem.IsSelectable)
							state |= AccessibleStates.Selectable;

						if (this.weekUIElement.SelectableItem.IsSelected)
							state |= AccessibleStates.Selected;
					}

					// Empty screen bounds, such as before the handle exists, add the Offscreen
					// flag.
					if (this.Bounds.IsEmpty)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

		}
	}
}
