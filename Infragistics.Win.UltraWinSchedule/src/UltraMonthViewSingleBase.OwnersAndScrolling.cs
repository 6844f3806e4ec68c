#region Using directives

using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.AppStyling;

using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

#endregion

#region Base class UltraMonthViewSingleBase

namespace Infragistics.Win.UltraWinSchedule
{
public abstract partial class UltraMonthViewSingleBase : UltraScheduleControlBase, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
{
    /// <summary>
    /// Event when an appointment or a day is selected.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="clearExistingSelection"></param>
    bool ISelectionManager.SelectRange(Infragistics.Shared.ISelectableItem item, bool clearExistingSelection)
    {
        // Days and weeks may arrive wrapped in selectable proxies. Unwrapping them lets the same
        // date logic serve both forms.
        DaySelectableItemProxy proxy = item as DaySelectableItemProxy;
        WeekSelectableItemProxy weekProxy = item as WeekSelectableItemProxy;
        Day itemDay = (proxy != null) ? proxy.Day : item as Day;
        Week itemWeek = (weekProxy != null) ? weekProxy.Week : item as Week;

        if (itemWeek != null)
        {
            Week pivotWeek = pivotItem as Week;
            Week _itemWeek = itemWeek;
            bool suppressNotification = false;

            if (pivotWeek == null)
                return false;
            DateTime pivotDate = pivotWeek.FirstDate;
            DateTime itemDate = _itemWeek.LastDate;
            // Keeps the range running forward whichever way the drag went. If the pivot week
            // covers days 8 to 14 and the item week days 1 to 7, the pivot start 8 is after the
            // item end 7, so the range becomes days 1 to 14.
            if (pivotDate > itemDate)
            {
                pivotDate = _itemWeek.FirstDate;
                itemDate = pivotWeek.LastDate;
            }

            // true selects the dates; UnselectRange passes false to the same call.
            return this.SelectedDateRanges.ApplySelectionChange(initialSelection,
                pivotDate, itemDate, true, clearExistingSelection, ref suppressNotification);
        }

        if (itemDay != null)
        {
            bool suppressNotification = false;

            Day pivotDay = pivotItem as Day;
            Day _itemDay = itemDay;
            // A day range needs a day as pivot. When the drag began on an activity or a week, no
            // dates are selected.
            if (pivotDay == null)
                return false;
            DateTime pivotDate = pivotDay.Date;
            DateTime itemDate = _itemDay.Date;
            return this.SelectedDateRanges.ApplySelectionChange(initialSelection,
                pivotDate, itemDate, true, clearExistingSelection, ref suppressNotification);
        }

        // Each kind of activity is selected in its own collection, and clearing affects only that
        // kind's collection. These branches always return false.
        if (item is Appointment)
        {
            // Clear any selected items if told to do so.
            if (clearExistingSelection)
            {
                CalendarInfo.SelectedAppointments.Clear();
            }

            // Then do actual selection.
            Appointment selectedAppt = item as Appointment;
            SelectAppointmentsInRange(selectedAppt);

            // Update any item-type-specific actual selection collection.
            this.UpdateActualSelection(item);

            return false;
        }
        else if (item is Holiday)
        {
            // Clear any selected items if told to do so.
            if (clearExistingSelection)
            {
                CalendarInfo.SelectedHolidays.Clear();
            }

            // Then do actual selection.
            Holiday selectedHoliday = item as Holiday;
            SelectHolidaysInRange(selectedHoliday);

            // Update any item-type-specific actual selection collection.
            this.UpdateActualSelection(item);

            return false;
        }
        else if (item is Note)
        {
            // Clear any selected items if told to do so.
            if (clearExistingSelection)
            {
                CalendarInfo.SelectedNotes.Clear();
            }

            // Then do actual selection.
            Note selectedNotes = item as Note;
            SelectNotesInRange(selectedNotes);

            // Update any item-type-specific actual selection collection.
            this.UpdateActualSelection(item);

            return false;
        }
        return false;
    }

    void ISelectionManager.OnMouseUp(ref MouseMessageInfo msgInfo)
    {
        // We got here after the mouseup, so reset the flag so we won't try to
        // edit the appointment clicked on next.
        if (this.justCompletedDrag == true)
        {
            // This check comes first so that the mouse up ending a drag never starts editing. The
            // flag is cleared so the next click behaves normally.
            this.justCompletedDrag = false;
            return;
        }

        // Days are not edited on mouse up.
        if (this.pivotItem is Day)
            return;

        // We only want to trigger editing for a left mouse button up.
        if (msgInfo.Buttons != MouseButtons.Left)
            return;

        if (this.pivotItem is Note)
        {
            // A locked note is never edited from a click. Editing needs at most one selected note
            // and no selected appointments or holidays.
            if ((this.pivotItem as Note).LockedResolved)
                return;

            // Don't allow editing if there are multiple selected items
            if (CalendarInfo.SelectedAppointments.Count > 0 ||
                CalendarInfo.SelectedHolidays.Count > 0 ||
                CalendarInfo.SelectedNotes.Count > 1)
                return;

            // SHIFT or CTRL keys are pressed This signifies adding to / removing from the 
            // current set of  selected items, so we don't need to do our 'edit within 
            // click-drag' stuff.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.None)
            {
                // Notes are edited at once on the mouse up, while other items wait for the edit
                // timer below.
                this.EditActivity(this.pivotItem);
            }

            return;
        }

        if (System.Windows.Forms.Control.ModifierKeys == Keys.None)
        {
            // Editing of other items is deferred to OnEditTimerTick after editTimerInterval. The
            // timer and its Tick handler are created once and then only re-enabled, so the handler
            // is never attached twice.
            if (this.editTimer == null)
            {
                this.editTimer = Utilities.CreateTimer();
                this.editTimer.Enabled = false;
                this.editTimer.Interval = UltraMonthViewSingleBase.editTimerInterval;
                this.editTimerTickHandler = new EventHandler(this.OnEditTimerTick);
                this.editTimer.Tick += this.editTimerTickHandler;

                this.editTimer.Enabled = true;
            }
            else
                this.editTimer.Enabled = true;
        }
    }

    /// <summary>
    /// Called when an item gets deselected.  Removes the given item 
    /// and any other items from the selected items collection within a given range.
    /// </summary>
    /// <param name="item">Item to use for initial selection</param>
    /// <param name="clearExistingSelection">Clears any existing selected items.</param>
    /// <returns>True if the pointed item gets deselected</returns>
    bool ISelectionManager.UnselectRange(Infragistics.Shared.ISelectableItem item,
        bool clearExistingSelection)
    {
        DaySelectableItemProxy proxy = item as DaySelectableItemProxy;
        WeekSelectableItemProxy weekProxy = item as WeekSelectableItemProxy;
        Day itemDay = (proxy != null) ? proxy.Day : item as Day;
        Week itemWeek = (weekProxy != null) ? weekProxy.Week : item as Week;

        if (itemWeek != null)
        {
            Week pivotWeek = pivotItem as Week;
            Week _itemWeek = itemWeek;
            bool suppressNotification = false;

            if (pivotWeek == null)
                return false;
            // Removes the dates spanned by the pivot week and the item week, in forward order.
            DateTime pivotDate = pivotWeek.FirstDate;
            DateTime itemDate = _itemWeek.LastDate;
            if (pivotDate > itemDate)
            {
                pivotDate = _itemWeek.FirstDate;
                itemDate = pivotWeek.LastDate;
            }
            return this.SelectedDateRanges.ApplySelectionChange(initialSelection,
                pivotDate, itemDate, false, clearExistingSelection, ref suppressNotification);
        }

        if (itemDay != null)
        {
            bool suppressNotification = false;

            Day pivotDay = pivotItem as Day;
            Day _itemDay = itemDay;
            // Without a day as pivot nothing is unselected.
            if (pivotDay == null)
                return false;
            DateTime pivotDate = pivotDay.Date;
            DateTime itemDate = _itemDay.Date;
            return this.SelectedDateRanges.ApplySelectionChange(initialSelection,
                pivotDate, itemDate, false, clearExistingSelection, ref suppressNotification);
        }

        return false;
    }

    /// <summary>
    /// Translates the item during drag selection.
    /// </summary>
    /// <param name="item"></param>
    void ISelectionManager.TranslateItem(ref Infragistics.Shared.ISelectableItem item)
    {
    }

    /// <summary>
    /// Returns an item from the point argument or null if none found.
    /// </summary>
    /// <param name="point"></param>
    /// <param name="lastItem"></param>
    /// <returns>Item at the point or null.</returns>
    Infragistics.Shared.ISelectableItem ISelectionManager.ItemNearestPoint(System.Drawing.Point point,
        Infragistics.Shared.ISelectableItem lastItem)
    {
        // Only look for activities when the last item was an activity and only
        // look for days when the last item was a day, week or month.
        //
        DaySelectableItemProxy proxy = lastItem as DaySelectableItemProxy;
        WeekSelectableItemProxy weekProxy = lastItem as WeekSelectableItemProxy;
        Day lastDay = (proxy != null) ? proxy.Day : lastItem as Day;
        Week lastWeek = (weekProxy != null) ? weekProxy.Week : lastItem as Week;
        MonthSelectableItemProxy monthProxy = lastItem as MonthSelectableItemProxy;
        Month lastMonth = (monthProxy != null) ? monthProxy.Month : lastItem as Month;

        if (lastItem == null || lastItem is Appointment || lastItem is Note || lastItem is Holiday)
        {
            // Check the appointments first so that appts that overlay the dates
            // are selected instead of the dates underneath them.
            Appointment appt = this.GetAppointmentFromPoint(point.X, point.Y);
            if (appt != null)
                return appt;

            Holiday holiday = this.GetHolidayFromPoint(point.X, point.Y);
            if (holiday != null)
                return holiday;

            Note note = this.GetNoteFromPoint(point.X, point.Y);
            if (note != null)
                return note;
        }

        // If the last item was a Day then
        // Check if you have moved into another DayUIElement?
        if (lastItem == null || lastDay != null || lastWeek != null || lastMonth != null)
        {
            Day day = this.GetDayFromPoint(point.X, point.Y);
            if (day != null)
                return day;
        }

        // Reached when the point holds no item of the kind being dragged, for example an activity
        // drag over an empty part of a day.
        return null;
    }

    #region DragMove Cursor.

    /// <summary>
    /// Sroll the up/down during drag moving.
    /// </summary>
    /// <param name="timerInterval"></param>
    void ISelectionManager.DoDragScrollVertical(int timerInterval)
    {
        // We are no longer supporting scrolling during drag and 
        // drop in month view.
    }

    /// <summary>
    /// Sroll the left/right during drag moving.
    /// </summary>
    /// <param name="timerInterval"></param>
    void ISelectionManager.DoDragScrollHorizontal(int timerInterval)
    {
        // We are no longer supporting scrolling during drag and 
        // drop in month view.
    }

    /// <summary>
    /// Useful for overriding during drag moving - should return true if drag needs
    /// to scroll vertically at the current mouse point.
    /// </summary>
    /// <param name="MouseLoc">Mouse location</param>
    /// <param name="nTimerInterval">Throttle the timer interval.</param>
    /// <returns></returns>
    bool ISelectionManager.DoesDragNeedScrollVertical(System.Drawing.Point MouseLoc, ref int nTimerInterval)
    {
        // We are no longer supporting scrolling during drag and 
        // drop in month view.
        return false;
    }

    /// <summary>
    /// Useful for overriding during drag moving - should return true if drag needs
    /// to scroll horizontally at the current mouse point.
    /// </summary>
    /// <param name="MouseLoc">Mouse location</param>
    /// <param name="nTimerInterval">Throttle the timer interval.</param>
    bool ISelectionManager.DoesDragNeedScrollHorizontal(System.Drawing.Point MouseLoc, ref int nTimerInterval)
    {
        // We are no longer supporting scrolling during drag and 
        // drop in month view.
        return false;
    }

    /// <summary>
    /// Called during Drag & Drop.  Returns the Drag Cursor to be used.
    /// </summary>
    /// <returns>Cursor to use.</returns>
    internal System.Windows.Forms.Cursor DragCursor
    {
        get
        {
            // Loaded from the embedded resource on first use and cached. The stream is closed once
            // the Cursor has been built from it.
            if (this.dragCursor == null)
            {
                Type type = typeof(UltraMonthViewSingleBase);
                Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "DRAGMOVE.CUR");
                this.dragCursor = new System.Windows.Forms.Cursor(stream);
                stream.Close();
            }
            return this.dragCursor;
        }
    }

    /// <summary>
    /// Called during Drag & Drop.  Returns the Drag Cursor with the "plus" sign to be
    /// used for copying.
    /// </summary>
    /// <returns>Cursor to use for copying.</returns>
    internal System.Windows.Forms.Cursor DragPlusCursor
    {
        get
        {
            // Same lazy, cached load as DragCursor, from its own resource.
            if (this.dragPlusCursor == null)
            {
                Type type = typeof(UltraMonthViewSingleBase);
                Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "DragMovePlus.cur");
                this.dragPlusCursor = new System.Windows.Forms.Cursor(stream);
                stream.Close();
            }

            return this.dragPlusCursor;
        }
    }

    #endregion // DragMove Cursor.

    #region ISilentTextBoxOwner Implementation

    /// <summary>
    /// Called when the control has a key down event
    /// </summary>
    /// <param name="e">Arguments for the key event</param>
    void ISilentTextBoxOwner.OnKeyDown(KeyEventArgs e)
    {
        this.OnKeyDown(e);
    }

    /// <summary>
    /// Called when the control has a key press.
    /// </summary>
    /// <param name="e">Arguments for the key event</param>
    void ISilentTextBoxOwner.OnKeyPress(KeyPressEventArgs e)
    {
        this.OnKeyPress(e);
    }

    /// <summary>
    /// Called when the control has a key up event.
    /// </summary>
    /// <param name="e">Arguments for the key event</param>
    void ISilentTextBoxOwner.OnKeyUp(KeyEventArgs e)
    {
        this.OnKeyUp(e);
    }

    /// <summary>
    /// Called to see if the remote text box should prcoess the key
    /// </summary>
    /// <param name="keyData">Key data up for verification</param>
    /// <returns>The keydata that should be processed by the remote text box.</returns>
    bool ISilentTextBoxOwner.ShouldProcessDialogKey(Keys keyData)
    {
        // Dialog key processing is skipped for keys the control accepts as input keys.
        return !this.IsInputKey(keyData);
    }

    #endregion // ISilentTextBoxOwner Implementation

    #region WeekDisplayMode (Internal)

    internal WeekDisplayMode WeekDisplayMode
    {
        get
        {
            return this.weekDisplayMode;
        }
        set
        {
            // Setting the same value does nothing; a change rebuilds the child elements.
            if (value == this.weekDisplayMode)
                return;

            this.weekDisplayMode = value;
            this.DirtyControlChildElements(false);
        }
    }

    #endregion // WeekDisplayMode (Internal)

	#region Owners

    #region ActiveOwner

    /// <summary>Gets and sets the <see cref="Owner"/> for which the appointments will be displayed.</summary>
    /// <value>Default is null.</value>
    /// <seealso cref="Owner"/>
	[Browsable(false)]
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
	public Owner ActiveOwner
	{
		get { return this.activeOwner; }
		set
		{
			// Check for same value to prevent unwanted app behavior.
			if (this.activeOwner != value)
			{
				// Fire event before change to give subscribers a chance to do special processing.
				BeforeActiveOwnerChangedEventArgs e = new BeforeActiveOwnerChangedEventArgs(value);
				// Raised before the field changes, so a handler can cancel. The event args also
				// decide whether selected activities are cleared.
				this.OnBeforeActiveOwnerChanged(e);

				if (e.Cancel == true)
					return;

				// Set before the selection is cleared, the owner is scrolled into view and
				// AfterActiveOwnerChanged is raised, so all of these see the new owner. A null
				// owner skips the scrolling.
				this.activeOwner = value;

				// Clear any selected items if told to do so
				this.ClearAllSelectedItems(e.ClearSelectedActivities);

				if (this.ControlUIElement != null)
					this.ControlUIElement.DirtyChildElements(true);

				// Verify that the active owner is in view
				//
				if (this.activeOwner != null && !this.IsOwnerInView(this.activeOwner))
					this.EnsureOwnerInView(this.activeOwner, false); 

				// Notify, that active person changed
				this.OnAfterActiveOwnerChanged(new AfterActiveOwnerChangedEventArgs(this.activeOwner));

				NotifyPropChange(PropertyIds.ActiveOwner);
			}
		}
	}

    #endregion //ActiveOwner

    #region MaximumOwnersInView

    /// <summary>
    /// Returns/sets the maximum number of <see cref="Owner">Owners</see> visible at any time in the <i>appointment column</i> 
    /// area of this control.
    /// </summary>
	/// <seealso cref="OwnerDisplayStyle"/>
    [LocalizedCategory("LC_Appearance")]
    [LocalizedDescription("LD_UltraMonthViewSingleBase_P_MaximumOwnersInView")]  
    public int MaximumOwnersInView
    {
        get { return this.maximumOwnersInView; }
        set
        {
            if (value != maximumOwnersInView)
            {
                // Values below maximumOwnersInView_MinValue throw, and the stored value is left
                // unchanged.
                if (value < UltraMonthViewSingleBase.maximumOwnersInView_MinValue)
                    throw (new Exception(SR.GetString("LD_UltraMonthViewSingleBase_Exception_MaximumOwnersInView")));
                this.maximumOwnersInView = value;

                // When the maximum owners in view changes, we need to trigger verification of
                // the horizontal scrollbar.
                //
                this.VerifyHorizontalScrollBar();

                if (this.ControlUIElement != null)
                    this.ControlUIElement.DirtyChildElements(true);

                this.NotifyPropChange(PropertyIds.MaximumOwnersInView);

                // Send the accessible reorder event on the next paint since so many
                // properties were just changed.
                this.sendAccessibilityReorderEventOnPaint = true;
            }
        }
    }

    /// <summary>
    /// Returns true if the property is set to a non-default value.
    /// </summary>
    protected bool ShouldSerializeMaximumOwnersInView()
    {
        return (this.MaximumOwnersInView != UltraMonthViewSingleBase.defaultMaximumOwnersInView);
    }
    /// <summary>
    /// Resets the property to its default.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
	public void ResetMaximumOwnersInView()
    {
        this.MaximumOwnersInView = UltraMonthViewSingleBase.defaultMaximumOwnersInView;
    }

	#endregion //MaximumOwnersInView
		
	#region OwnerDisplayStyle

    /// <summary>
    /// Gets or sets one of the OwnersDisplayStyle values specifying how to display a <see cref="Owner"/>&apos;s <see cref="Appointment">Appointments</see>.
    /// </summary>
    [LocalizedCategory("LC_Appearance")]
    [LocalizedDescription("LD_UltraMonthViewSingleBase_P_OwnerDisplayStyle")]
    public OwnerDisplayStyle OwnerDisplayStyle
    {
        get
        {
            return this.ownerDisplayStyle;
        }
        set
        {
            if (value != this.ownerDisplayStyle)
            {
                this.ownerDisplayStyle = value;

                if (this.ControlUIElement != null)
                    this.ControlUIElement.DirtyChildElements(true);

                this.BorderStyleCache.Reset();
                this.NotifyPropChange(PropertyIds.OwnerDisplayStyle);

                // Send the accessible reorder event on the next paint since so many
                // properties were just changed.
                this.sendAccessibilityReorderEventOnPaint = true;
            }
        }
    }

    /// <summary>
    /// Returns true if the property is set to a non-default value.
    /// </summary>
    protected bool ShouldSerializeOwnerDisplayStyle()
    {
        return (this.OwnerDisplayStyle != UltraMonthViewSingleBase.defaultOwnerDisplayStyle);
    }
    /// <summary>
    /// Resets the property to its default.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
	public void ResetOwnerDisplayStyle()
    {
        this.OwnerDisplayStyle = UltraMonthViewSingleBase.defaultOwnerDisplayStyle;
    }

	#endregion //OwnerDisplayStyle

	#region OwnerNavigationStyle

    /// <summary>Gets and sets a value indicating what type of owner navigation is supported at design and/or run time.</summary>
    /// <seealso cref="OwnerDisplayStyle" />
    [LocalizedCategory("LC_Appearance")]
    [LocalizedDescription("LD_UltraMonthViewSingleBase_P_OwnerNavigationStyle")]
    public OwnerNavigationStyle OwnerNavigationStyle
	{
		get 
		{
			return this.ownerNavigationStyle; 
		}
		set
        {
            if (value != this.ownerNavigationStyle)
            {
                this.ownerNavigationStyle = value;

                // When the owner navigation style changes, we need to trigger verification of
                // the horizontal scrollbar.
                //
                this.VerifyHorizontalScrollBar();

                if (this.ControlUIElement != null)
                    this.ControlUIElement.DirtyChildElements(true);

                this.NotifyPropChange(PropertyIds.OwnerNavigationStyle);

                // Send the accessible reorder event on the next paint since so many
                // properties were just changed.
                this.sendAccessibilityReorderEventOnPaint = true;
            }
        }
	}

    /// <summary>
    /// Returns true if the property is set to a non-default value.
    /// </summary>
    protected bool ShouldSerializeOwnerNavigationStyle()
    {
		return (this.OwnerNavigationStyle != UltraMonthViewSingleBase.defaultOwnerNavigationStyle);
    }

    /// <summary>
    /// Resets the property to its default.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
	public void ResetOwnerNavigationStyle()
    {
        this.OwnerNavigationStyle = UltraMonthViewSingleBase.defaultOwnerNavigationStyle;
    }

	#endregion //OwnerNavigationStyle 

	#region ShowOwnerHeader / ShowOwnerHeaderResolved

    /// <summary>
    /// [Get/set] Controls whether the owner header area is visible
    /// </summary>
    [LocalizedCategory("LC_Appearance")]
    [LocalizedDescription("LD_P_ShowOwnerHeader")]
	public DefaultableBoolean ShowOwnerHeader
	{
		get
		{
            return this.showOwnerHeader;
		}
		set
		{
            if (value == this.showOwnerHeader)
                return;
            
            // Rejects integers cast to DefaultableBoolean that name no member.
            if ( false == Enum.IsDefined(typeof(DefaultableBoolean), value) )
                throw new ArgumentOutOfRangeException("ShowOwnerHeader");

            this.showOwnerHeader = value;
            
            if (this.ControlUIElement != null)
			this.ControlUIElement.DirtyChildElements();

            this.NotifyPropChange(PropertyIds.ShowOwnerHeader);
		}
	}

    /// <summary>
    /// Returns true if the property is set to a non-default value.
    /// </summary>
    protected bool ShouldSerializeShowOwnerHeader()
    {
        return DefaultableBoolean.Default != this.showOwnerHeader;
    }

    /// <summary>
    /// Resets the property to its default.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
	public void ResetShowOwnerHeader()
    {
        this.ShowOwnerHeader = DefaultableBoolean.Default;
    }

    /// <summary>
    /// [Get] Returns a boolean indicating whether the owner header area will be displayed
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
    [Browsable(false)]
    public bool ShowOwnerHeaderResolved
    {
        get
        {
            if (this.ownerDisplayStyle == OwnerDisplayStyle.Merged)
                return false;

            switch (this.showOwnerHeader)
            {
                case DefaultableBoolean.True:
                    return true;
                case DefaultableBoolean.False:
                    return false;
            }

            // Merged style never shows owner headers, even when set to True. With Default they
            // appear only when there is more than one owner column.
            return this.LogicalOwnerCount > 1;
        }
    }

	#endregion // ShowOwnerHeader / ShowOwnerHeaderResolved

	#region EnsureOwnerInView

	/// <summary>
	/// Ensures an owner's columns are fully visible
	/// </summary>
    /// <param name="owner">The owner to bring into view</param>
    /// <param name="forceFirst">If true, the owner will be shown in the first column</param>
	public void EnsureOwnerInView(Owner owner, bool forceFirst)
	{
		// A hidden owner has no column, so there is nothing to scroll to.
		if (owner == null || !owner.Visible)
			return;

		bool resultAlreadyInView = this.IsOwnerInView(owner);

		if (resultAlreadyInView && !forceFirst)
			return;

        int ownerIndex = this.CalendarInfo.VisibleOwners.IndexOf(owner);

		if (forceFirst)
		{
            // forceFirst makes the owner the first column. Near the end of the list the setter
            // clamps the position, so the owner may land further right.
            this.HorizontalScrollPos = ownerIndex;		
			return;
		}

        int firstOwnerIndex = this.HorizontalScrollPos;

        // ScrollPos / lastOwnerIndex is such that the owner is fully visible
        if (ownerIndex < firstOwnerIndex) // bring into view to the left
		{
			this.HorizontalScrollPos = ownerIndex;
			return;
		}

		// Figure out the # of visible owners
        int ownersInView = this.VisibleOwnerCountResolved;
        // Scrolling right places the owner in the last visible column. With 3 owners in view and
        // the owner at index 7, the position becomes 5 and columns 5, 6 and 7 show. The setter
        // clamps the result to the valid range.
        this.HorizontalScrollPos = ownerIndex - ownersInView + 1;
	}

	#endregion // EnsureOwnerInView

	#region GetOwnersInView

	/// <summary>
	/// Gets the current set of owners being displayed
	/// </summary>
	/// <returns>An array of <see cref="Owner"/> objects</returns>
	public Owner[] GetOwnersInView()
	{
		int ownersInView = this.VisibleOwnerCountResolved;
		int scrollPos = this.HorizontalScrollPos;

		Owner[] retVal = new Owner[ownersInView];

		if (ownersInView == 0)
			return retVal;

		// Copies ownersInView consecutive owners starting at the scroll position. Indexes stay
		// inside VisibleOwners while HorizontalScrollPos does not exceed MaxHorzScrollPos, which
		// is VisibleOwners.Count minus this count.
		for (int i = scrollPos; i < ownersInView + scrollPos; i++)
		{
			retVal[i - scrollPos] = this.CalendarInfo.VisibleOwners[i];
		}

		return retVal;
	}

	#endregion //GetOwnersInView

	#region IsOwnerInView

	/// <summary>
	/// Determines whether a given owner is fully visible.
	/// </summary>
	/// <param name="owner">The owner to check</param>
	/// <returns><b>True</b> if the owner is fully visible</returns>
	public bool IsOwnerInView(Owner owner)
	{
        if (!owner.Visible)
            return false;

        int firstOwner = this.HorizontalScrollPos;
        int ownersInView = this.VisibleOwnerCountResolved;
        int lastOwner = firstOwner + ownersInView - 1;

        int targetOwner = this.CalendarInfo.VisibleOwners.IndexOf(owner);

        // The owner is in view when its index lies between first and first + count - 1. With
        // position 2 and 3 owners in view, that is indexes 2 to 4. An owner missing from
        // VisibleOwners gets index -1 and is never in view.
        return targetOwner >= firstOwner && !(targetOwner > lastOwner);
	}

	#endregion // IsOwnerInView

	#region GetOwnerFromPoint

	/// <summary>
	/// Retrieves the owner corresponding to the column header within which the specified coordinates fall.
	/// </summary>
	/// <param name="x">X-Coordinate in client coordinates</param>
	/// <param name="y">Y-Coordinate in client coordinates</param>
	/// <returns>An <see cref="Owner"/> object corresponding to the x,y coordinates specified, or null if the point is not over a column header</returns>
	public Owner GetOwnerFromPoint(int x, int y)
	{
		return this.GetOwnerFromPoint(new Point(x, y));
	}

	/// <summary>
	/// Retrieves the owner corresponding to the column header within which the specified point falls.
	/// </summary>
	/// <param name="point">X,Y Coordinates in client coordinates</param>
	/// <returns>An <see cref="Owner"/> object corresponding to the x,y coordinates specified, or null if the point is not over a column header</returns>
	public Owner GetOwnerFromPoint(Point point)
	{
		// Merged style has no owner columns, so no point maps to an owner.
		if (!this.IsAppointmentGroupingInEffect)
			return null;

		UIElement result = this.ControlUIElement.ElementFromPoint(point);

		if (result != null)
		{
			// The hit element may be any descendant of an owner column. Walking up to the
			// OwnerUIElement finds the column it lies in.
			OwnerUIElement col = result.GetAncestor(typeof(OwnerUIElement)) as OwnerUIElement;

			if (col == null)
				return null;

			return col.Owner;
		}

		return null;
	}

	#endregion // GetOwnerFromPoint

	#endregion // Owners

	#region Appearance Resolution

	#region Private/Internal Methods

	#region LogicalOwnerCount

	internal int LogicalOwnerCount
	{
		// Merged style draws all owners in a single column, so it counts as one owner whatever
		// VisibleOwners holds.
		get { return this.ownerDisplayStyle == OwnerDisplayStyle.Merged ? 1 : this.CalendarInfo.VisibleOwners.Count; }
	}

	#endregion // LogicalOwnerCount LogicalOwnerCount

	#region VisibleOwnerCountResolved

	internal int VisibleOwnerCountResolved
	{
		// The number of owner columns actually shown. With 5 visible owners and
		// MaximumOwnersInView 3 this is 3; with 2 owners it is 2.
		get { return Math.Min(this.LogicalOwnerCount, this.MaximumOwnersInView); }
	}

	#endregion //VisibleOwnerCountResolved 

	#region GetOwnerColumnWidth

	/// <summary>
	/// Returns the pixel width of the owner column at the given position among the columns in view.
	/// In Merged style there is one column spanning the whole client area, without the pre-week
	/// adjustment.
	/// </summary>
	internal int GetOwnerColumnWidth(int index)
	{
		// Support for merged display style
		if (this.OwnerDisplayStyle == OwnerDisplayStyle.Merged)
			return this.ClientAreaWidth;

        if (index > this.LogicalOwnerCount)
            return 0;

		int actualOwnersInView = this.VisibleOwnerCountResolved;
		
		int totalW =  this.ClientAreaWidth;

        // The columns in view share one gap fewer than their number. With one owner in view there
        // is no gap and the column gets the whole width.
        int totalSpace		= (actualOwnersInView - 1) * INTER_OWNER_HORIZONTAL_SPACING;

		totalW -= totalSpace;

		if (actualOwnersInView < 2)
			return totalW;

		// We need to account for pixels lost as a result of the integer division of the 
		// data area width by the number of columns. In order to account for that, the width
		// is computed as the difference between the width up to and including this column
		// and the width up to the previous column.
		int width = totalW * ( index + 1 ) / actualOwnersInView;

		// Only the first column also takes the pre-week area width, and not in the Office2007 view
		// style. That column is wider than the others by that amount.
		if ( index > 0  )
			width -= totalW * index / actualOwnersInView;
        else if (index == 0 && ViewStyleResolved != ViewStyle.Office2007)
			width += GetPreWeekAreaWidth();

		return width;
	}

	#endregion // GetOwnerColumnWidth

	#region ClientAreaWidth

	internal int ClientAreaWidth
	{
		get 
		{
            // Before the UI element exists there is no width. Afterwards, the scrollbar width is
            // taken off the area inside the borders.
            if (null == this.ControlUIElement)
				return 0;

            return ((UIElement)this.ControlUIElement).RectInsideBorders.Width - this.GetScrollbarWidth();
		}
	}

	#endregion // ClientAreaWidth

	#region ResolveOwnerAppearance

	/// <summary>
	/// Fills only the back and border colour of an owner column from the owner's resolved Outlook
	/// 2007 colour scheme. A null owner uses the collection's default scheme. Each value is set
	/// only when requested and not already set, and its flag is then cleared so later resolution
	/// skips it.
	/// </summary>
	internal void ResolveOwnerAppearance(Owner owner, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
	{
		UltraCalendarLook look = this.CalendarLook;
        Outlook2007ColorSchemeCollection schemeCollection = look.Outlook2007ColorSchemes;
        Outlook2007ColorScheme colorScheme = owner != null ? owner.GetResolvedOutlook2007ColorScheme(schemeCollection) : schemeCollection.DefaultScheme;

		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & AppearancePropFlags.BackColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
		{
			appearance.BackColor = colorScheme.BaseColor;

			requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
        }

		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
		{
			appearance.BorderColor = colorScheme.OwnerBorderColor;

			requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
		}
	}

	#endregion // ResolveOwnerAppearance

	#region ResolveOwnerHeaderAppearance

	internal void ResolveOwnerHeaderAppearance(
		Owner owner, ref AppearanceData appearance, 
		ref AppearancePropFlags requestedProps)
	{
        this.ResolveOwnerHeaderAppearance(owner, ref appearance, ref requestedProps, false);
    }
	
    internal void ResolveOwnerHeaderAppearance(
        Owner owner, ref AppearanceData appearance,
        ref AppearancePropFlags requestedProps,
        bool isButton)
        {
        UltraScheduleControlRoleBase scheduleControlBaseRole =
            this.ComponentRole as UltraScheduleControlRoleBase;

        bool useStyleBefore = false;
        bool useStyleAfter = false;
        bool useControlInfo = true;
        UIRole role = null;
        RoleState roleState = RoleState.Normal;

        if (scheduleControlBaseRole != null)
        {
            ResolutionOrderInfo resolutionOrderInfo = scheduleControlBaseRole.GetResolutionOrderInfo();
            useStyleBefore = resolutionOrderInfo.UseStyleBefore;
            useControlInfo = resolutionOrderInfo.UseControlInfo;
            useStyleAfter = resolutionOrderInfo.UseStyleAfter;

            role = scheduleControlBaseRole.GetRole(ScheduleControlBaseApplicationStylingRole.ScheduleOwnerHeader);
        }

        // Application styling is applied before or after the control's own settings, depending on
        // the role's resolution order. Without a role, only the control settings are used.
        if (useStyleBefore)
            ApplicationStylingUtilities.ResolveAppearance(role, roleState, ref appearance, ref requestedProps);

        UltraCalendarLook look = this.CalendarLook;

        if (useControlInfo)
        {
            // Apply owner appearance settings.
            if (owner != null && owner.HasHeaderAppearance)
                owner.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

            // The owner's own header appearance is merged before the look's OwnerHeaderAppearance,
            // so it is offered the requested props first.
            if (look.HasOwnerHeaderAppearance)
                look.OwnerHeaderAppearance.MergeData(ref appearance, ref requestedProps);
        }

        if (useStyleAfter)
            ApplicationStylingUtilities.ResolveAppearance(role, roleState, ref appearance, ref requestedProps);

		// Set default appearance values for owner header. If the owner
		// is the active owner then display the text bold
        if (this.ViewStyleResolved == ViewStyle.Office2007)
        {
        	// Office2007 defaults are merged after styles and control settings, so they fill only
        	// what those left unset. The active owner's header is bold and every other header is
        	// explicitly not bold.
        	AppearanceData appData = new AppearanceData();

            Outlook2007ColorSchemeCollection schemeCollection = look.Outlook2007ColorSchemes;
            Outlook2007ColorScheme colorScheme = owner != null ? owner.GetResolvedOutlook2007ColorScheme(schemeCollection) : look.Outlook2007ColorSchemes.DefaultScheme;
            
			ScheduleDrawUtility.SetOwnerHeaderAppearancePropertyDefaultValuesOffice2007(colorScheme, ref appData);

            //	For this control, we're using the ActiveOwner
            //	property to determine whether it shows up as bold.
            if (this.ActiveOwner == owner)
            {
				appData.FontData.Bold = DefaultableBoolean.True; 
			}			
			else
			{
				appData.FontData.Bold = DefaultableBoolean.False; 
        }

            // Header buttons also get the scheme's owner fore colour and a transparent disabled
            // back colour.
            if (isButton)
            {
                appData.ForeColor = colorScheme.OwnerForeColor;
                appData.BackColorDisabled = Color.Transparent;
            }

            AppearanceData.Merge(ref appearance, ref appData, ref requestedProps);
        }

        // We need to resolve the TextVAlign and ImagVAlign only for the owner header element
        // We need to do it after the style based appearance is applied so that it doesn't cause
        // the vAlign to be set for all the items overwriding their smart cell defaults
        //
		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & AppearancePropFlags.TextHAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
		{
					// These alignment defaults come before the DayHeaderAppearance merge and clear
					// their flags, so the day header appearance cannot change the header
					// alignment.
					appearance.TextHAlign = HAlign.Center;
					requestedProps	= requestedProps & ~AppearancePropFlags.TextHAlign;
		}

		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & AppearancePropFlags.TextVAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) )
             {
					appearance.TextVAlign = VAlign.Middle;
					requestedProps	= requestedProps & ~AppearancePropFlags.TextVAlign;
		}

		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & AppearancePropFlags.ImageHAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) )
		{
					appearance.ImageHAlign = HAlign.Center;
					requestedProps	= requestedProps & ~AppearancePropFlags.ImageHAlign;
		}

		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & AppearancePropFlags.ImageVAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) )
		{
					appearance.ImageVAlign = VAlign.Middle;
					requestedProps	= requestedProps & ~AppearancePropFlags.ImageVAlign;
		}

		// Use bit wise and instead of enum.HasFlag
		if ( (requestedProps & (AppearancePropFlags)0x200000) != 0 && false == appearance.HasPropertyBeenSet((AppearancePropFlags)0x200000) )
        {
            appearance.FontData.Bold = DefaultableBoolean.True;
            requestedProps = requestedProps & ~(AppearancePropFlags)0x200000;
        }

        // Remove the props that are not resolved any further for the owner header.
        // Those props shouldn't be considered anymore by it's
        // parent elements for appearance resolution.
        requestedProps = requestedProps & ~(AppearancePropFlags)0x800003DC0L;

        // Now merge it with the day header appearance
        // unless it has been explicitly set for backward compatibility
        //
        if (this.CalendarLook.HasDayHeaderAppearance)
        {
            // DayHeaderAppearance only supplies what the owner-specific sources above left
            // unresolved.
            this.CalendarLook.DayHeaderAppearance.MergeData(ref appearance, ref requestedProps);
        }

		// Use bit wise and instead of enum.HasFlag
		if (((requestedProps & AppearancePropFlags.BackColor) != 0) &&
		    (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor)))
        {
            appearance.BackColor = SystemColors.Control;
            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }

		// Use bit wise and instead of enum.HasFlag
        if (((requestedProps & AppearancePropFlags.BackColorDisabled) != 0) &&
            (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled)))
        {
            appearance.BackColorDisabled = SystemColors.Control;
            requestedProps = requestedProps & ~AppearancePropFlags.BackColorDisabled;
        }

		// Use bit wise and instead of enum.HasFlag
		if (((requestedProps & AppearancePropFlags.BackColorAlpha) != 0) && 
		    (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha)))
        {
            appearance.BackColorAlpha = Alpha.Transparent;
            requestedProps = requestedProps & ~AppearancePropFlags.BackColorAlpha;
        }

		// Use bit wise and instead of enum.HasFlag
		if (((requestedProps & AppearancePropFlags.BackGradientStyle) != 0) &&
		    (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle)))
        {
            appearance.BackGradientStyle = GradientStyle.None;
            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
        }

        // Merged after the back colour fallbacks above, so the control's Appearance cannot change
        // the header back colour but can still supply fore and border colours.
        if (this.HasAppearance)
        {
            this.Appearance.MergeData(ref appearance, ref requestedProps);
        }

		// Use bit wise and instead of enum.HasFlag
		if (((requestedProps & AppearancePropFlags.ForeColor) != 0) &&
		  (false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor)))
        {
			// Use the control text color, the same as for the week view text color.
            appearance.ForeColor = SystemColors.ControlText;
            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
        }

		// Use bit wise and instead of enum.HasFlag
		if (((requestedProps & AppearancePropFlags.ForeColorDisabled) != 0) &&
		   (false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled)))
        {
            appearance.ForeColorDisabled = SystemColors.ControlDark;
            requestedProps = requestedProps & ~AppearancePropFlags.ForeColorDisabled;
            }

		// Use bit wise and instead of enum.HasFlag
		if (((requestedProps & AppearancePropFlags.BorderColor) != 0) &&
		   (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor)))
        {
			// Use the control text color for the border.
			appearance.BorderColor = SystemColors.ControlText;
			requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
        }
    }

	#endregion // ResolveOwnerHeaderAppearance

	#endregion // Private/Internal Methods

	#endregion // Appearance Resolution 

	#region IsAppointmentGroupingInEffect

	internal bool IsAppointmentGroupingInEffect
	{
		get { return this.OwnerDisplayStyle != OwnerDisplayStyle.Merged; }
	}

	#endregion // IsAppointmentGroupingInEffect

	#region Scrolling Owners

	#region DoOwnerScroll

	internal void DoOwnerScroll(int scrollValue)
	{
		// A zero step is ignored. Any other step is relative to the current position and is
		// clamped by HorizontalScrollPos.
		if (scrollValue != 0)
		{
			int		newStartOwner = this.HorizontalScrollPos + scrollValue;
			this.HorizontalScrollPos = newStartOwner;
		}
	}

	#endregion // DoOwnerScroll

	#region MinHorzScrollPos

	internal int MinHorzScrollPos
	{
		get
		{
			return 0;
		}
	}

	#endregion //MinHorzScrollPos

	#region MaxHorzScrollPos

	internal int MaxHorzScrollPos
	{
		get
		{
            int count = this.CalendarInfo.VisibleOwners.Count;
			// This is the last scroll position that still fills every column. For example, 5
			// owners with 3 in view give 2, showing owners 2 to 4. With fewer owners than columns
			// the result is clamped to 0.
			int val = count - this.VisibleOwnerCountResolved;

			if (val < 0)
				val = 0;

			return val;
		}
	}
	#endregion //MaxHorzScrollPos

	#region HorizontalScrollPos

	/// <summary>
	/// Gets or sets the current scroll position of the data area horizontal scrollbar.  
	/// </summary>
	internal int HorizontalScrollPos
	{
		get { return this.horizontalScrollPosition; }
		set
		{
			if (value != this.horizontalScrollPosition)
			{
				// The request is stored first and then clamped to the range MinHorzScrollPos to
				// MaxHorzScrollPos. The equality test above compares the unclamped request.
				this.horizontalScrollPosition = value;

				if (this.horizontalScrollPosition < this.MinHorzScrollPos)
					this.horizontalScrollPosition = this.MinHorzScrollPos;

				if (this.horizontalScrollPosition > this.MaxHorzScrollPos)
					this.horizontalScrollPosition = this.MaxHorzScrollPos;

				// The field already holds the new position when the scrollbar value is set. A
				// ValueChanged raised here reaches OnHorizontalScrollValueChanged with equal
				// values and does not scroll a second time.
				if (this.ShouldDisplayHorizontalScrollBar)
                this.HorizontalScrollbar.Value = this.horizontalScrollPosition;

				if (this.ControlUIElement != null)
					this.ControlUIElement.DirtyChildElements(true);

				// Send the accessible reorder event on the next paint since so many
				// properties were just changed.
				//
				this.sendAccessibilityReorderEventOnPaint = true;
			}
		}
	}

	#endregion //HorizontalScrollPos 

	#region VerticalScrollBar

	internal Infragistics.Win.UltraWinScrollBar.ScrollBarInfo VerticalScrollBar
	{
        get
        {
            // Created on first access. The scroll handlers are attached only here, so they are
            // never added twice.
            if (this.vScrollBar == null)
			{
				this.vScrollBar = new Infragistics.Win.UltraWinScrollBar.ScrollBarInfo(this, Orientation.Vertical, this.Appearances);
				this.vScrollBar.Scroll += this.InternalScrollHandler;
				this.vScrollBar.ValueChanged += this.InternalScrollValueChangedHandler;

                // Initialize the scrollbar look from the calendar look.
                //
                this.vScrollBar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
			}

			return this.vScrollBar;
		}
	}
	#endregion //VerticalScrollBar

	#region HorizontalScrollbar

    internal Infragistics.Win.UltraWinScrollBar.ScrollBarInfo HorizontalScrollbar
	{
        get
        {
            // Created on first access. The handlers are attached only here, and the look is copied
            // from CalendarLook at that point.
            if (this.hScrollbar == null)
			{
                this.hScrollbar = new Infragistics.Win.UltraWinScrollBar.ScrollBarInfo(this, Orientation.Horizontal, this.Appearances);

                this.hScrollbar.Scroll += new ScrollEventHandler(this.OnHorizontalScroll);
                this.hScrollbar.ValueChanged += new EventHandler(this.OnHorizontalScrollValueChanged);

                // Initialize the scrollbar look from the calendar look.
                //
                this.hScrollbar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
			}

            return this.hScrollbar;
		}
	}

	#endregion //HorizontalScrollbar

	#region ResetHorizontalScrollInfo

	private void ResetHorizontalScrollInfo()
	{
        Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollInfo = this.HorizontalScrollbar;
        int resolvedOwnerCount = this.CalendarInfo.VisibleOwners.Count;

		scrollInfo.Minimum = 0;
        // Under the usual scrollbar rule, the highest reachable value is Maximum - LargeChange +
        // 1. With Maximum = count - 1 and LargeChange = owners in view, the thumb reaches exactly
        // MaxHorzScrollPos. For example, 5 owners with 3 in view give Maximum 4, LargeChange 3 and
        // a top value of 2. With no owners, Maximum stays 0 rather than -1.
        scrollInfo.Maximum = resolvedOwnerCount == 0
			? 0
			: resolvedOwnerCount - 1;
		scrollInfo.SmallChange = 1;
		scrollInfo.LargeChange = this.VisibleOwnerCountResolved;
        // The scrollbar is enabled only when there are more visible owners than can be shown at
        // once. hScrollbar is set here because the HorizontalScrollbar getter above has created
        // it.
        hScrollbar.Enabled = resolvedOwnerCount > this.MaximumOwnersInView;
	}

	#endregion // ResetHorizontalScrollInfo

	#region VerifyHorizontalScrollBar

	internal void VerifyHorizontalScrollBar()
	{
		// The range is reset before the position is checked, because MaxHorzScrollPos may have
		// dropped after owners were removed or MaximumOwnersInView was raised. Only then is the
		// clamped position pushed to the scrollbar.
		this.ResetHorizontalScrollInfo();
        this.VerifyHorizontalScrollPosition();
        this.HorizontalScrollbar.Value = this.HorizontalScrollPos;
        this.HorizontalScrollbar.Visible = this.ShouldDisplayHorizontalScrollBar;
	}

    #region VerifyHorizontalScrollPosition

    private void VerifyHorizontalScrollPosition()
    {
        int scrollPos = this.HorizontalScrollPos;

        // Pulls a position past the new maximum back. With 5 owners at position 2, raising
        // MaximumOwnersInView to 5 makes the maximum 0.
        if (scrollPos > this.MaxHorzScrollPos)
            this.HorizontalScrollPos = this.MaxHorzScrollPos;
        else
            this.HorizontalScrollPos = scrollPos;

        this.HorizontalScrollbar.Value = this.HorizontalScrollPos;
        this.HorizontalScrollbar.Visible = this.ShouldDisplayHorizontalScrollBar;
    }

	#endregion // VerifyHorizontalScrollPosition

	#endregion // VerifyHorizontalScrollBar

	#region ShouldDisplayHorizontalScrollBar

	internal bool ShouldDisplayHorizontalScrollBar
	{
		get 
        {
            return this.IsAppointmentGroupingInEffect &&
                   (this.OwnerNavigationStyle == OwnerNavigationStyle.DropDownAndScrollbar ||
                     this.OwnerNavigationStyle == OwnerNavigationStyle.Scrollbar);
        }
    }

    #endregion // ShouldDisplayHorizontalScrollBar

    #region OnHorizontalScroll

    private void OnHorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs args )
    {
        this.OnHorizontalScroll( args );
    }

    /// <summary>
    /// Called when the scrollbar is scrolled
    /// </summary>
    protected virtual void OnHorizontalScroll(System.Windows.Forms.ScrollEventArgs args)
    {
        // Only these scroll types raise BeforeScroll. EndScroll and any other type pass without an
        // event.
        switch ( args.Type )
        {
			case ScrollEventType.First:
			case ScrollEventType.Last:
			case ScrollEventType.LargeDecrement:
			case ScrollEventType.LargeIncrement:
			case ScrollEventType.SmallDecrement:
			case ScrollEventType.SmallIncrement:
			case ScrollEventType.ThumbPosition:
			case ScrollEventType.ThumbTrack:
			{
				BeforeScrollEventArgs e = new BeforeScrollEventArgs(this, args.Type, true);
				this.OnBeforeScroll(e);

				// If cancelled, reset the value to hide any changes
				if (e.Cancel)
					args.NewValue = this.HorizontalScrollPos;
                break;
			}
        }
    }

    #endregion // OnHorizontalScroll

    #region OnHorizontalScrollValueChanged

    private void OnHorizontalScrollValueChanged( object sender, System.EventArgs args )
    {
        this.OnHorizontalScrollValueChanged( );
    }

    /// <summary>
    /// Called when the value of the scrollbar is changed
    /// </summary>
    protected virtual void OnHorizontalScrollValueChanged()
    {
		// The scrollbar reports an absolute value while DoOwnerScroll takes a relative step, so
		// the difference is passed. DoOwnerScroll adds it back to the current position, and the
		// setter clamps the result.
		int nOldOwner = this.HorizontalScrollPos;
		int nNewOwner = this.HorizontalScrollbar.Value;

		if (nNewOwner != nOldOwner)
			this.DoOwnerScroll( nNewOwner - nOldOwner );
	}
    #endregion // OnHorizontalScrollValueChanged

	#endregion // Scrolling Owners
}
}

#endregion // UltraMonthViewSingleBase
