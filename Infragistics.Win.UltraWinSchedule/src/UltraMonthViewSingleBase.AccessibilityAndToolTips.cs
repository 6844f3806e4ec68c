/*
 * Supplies the month view's appearance resolution, owner-related helpers, accessibility support,
 * tool tip setup and the click-to-add appointment indicator. Appearance is merged from the
 * application style role and the control's own Appearance in an order chosen by a role. Owner
 * helpers keep a swap drop-down list of visible owners, cache the owner header height against the
 * visible owners' version, and find the element that holds one owner's calendar. Accessibility
 * code builds accessible objects by argument shape and walks a day's activity elements in a fixed
 * order: holidays, then appointments, then notes. Lazily built state (swap list, header height,
 * activities accessible object, more-items image, first scroll date) is kept in fields and rebuilt
 * on first read or when marked stale.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule
{
	public abstract partial class UltraMonthViewSingleBase : Infragistics.Win.UltraWinSchedule.UltraScheduleControlBase,
		ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
	{
		#region Properties/Methods related to Appearance

        /// <summary>
        /// Merges appearance in up to three passes: the control-area style role before the control
        /// settings, the control's Appearance, then the role again after them. Which passes run
        /// comes from the ResolutionOrderInfo of componentRole, or the default order when
        /// componentRole is null. componentRole only picks the order; the style values themselves
        /// always come from ControlAreaRole.
        /// </summary>
        internal void ResolveControlAppearanceHelper(ref AppearanceData appData, ref AppearancePropFlags requestedProps, 
            UltraScheduleControlRoleBase componentRole)
        {
            UIRole controlUIRole = this.ControlAreaRole;
            
            // The role is always resolved in its Normal state, so hot-tracked or pressed role
            // states never take part here.
            RoleState roleState = RoleState.Normal;
            ResolutionOrderInfo info = null != componentRole ? componentRole.GetResolutionOrderInfo() :
                new ResolutionOrderInfo(ResolutionOrder.Default);

            // First apply the settings from the role if we are supposed
            // to use the role before the control settings
            //
            if ( controlUIRole != null && info.UseStyleBefore )
            {
                ApplicationStylingUtilities.ResolveAppearance(
                    controlUIRole, 
                    roleState, 
                    ref appData, 
                    ref requestedProps);
            }

            // Get settings from our appearance
            //
            if ( info.UseControlInfo && this.HasAppearance )
            {
                this.Appearance.MergeData(ref appData, ref requestedProps);
            }

            // Finally, if we are using the same role settings after the
            // control settings, apply them last (which might undo some
            // of the values we got from the control settings)
            //
            if ( controlUIRole != null && info.UseStyleAfter )
            {
                ApplicationStylingUtilities.ResolveAppearance(
                    controlUIRole, 
                    roleState, 
                    ref appData, 
                    ref requestedProps);
            }
        }

		#endregion //Properties/Methods related to Appearance

		#region Owners
       
		#region Private/Internal Methods

		#region SwapDropDownList

        /// <summary>
        /// Builds the list on first read and fills it at once; later reads return the same
        /// instance, whose items are refreshed only by calling VerifySwapDropDownList.
        /// </summary>
        internal ValueList SwapDropDownList
        {
            get
            {
                if (null == this.swapDropDownList)
                {
                    // The field must be set before VerifySwapDropDownList runs, because that
                    // method reads this property; if the field were still null, the getter would
                    // call itself again without end.
                    this.swapDropDownList = new ValueList();

                    this.VerifySwapDropDownList();
                }

                return this.swapDropDownList;
            }
        }

        /// <summary>
        /// Rebuilds the items from scratch, so calling it repeatedly never leaves duplicates. Each
        /// visible owner becomes one item, in VisibleOwners order, with the Owner object as data
        /// value and NameResolved as display text. With no visible owners the list ends up empty.
        /// </summary>
        internal void VerifySwapDropDownList()
        {
            ValueListItemsCollection items = this.SwapDropDownList.ValueListItems;
            items.Clear();

            for (int i = 0; i < this.CalendarInfo.VisibleOwners.Count; i++)
            {
                Owner owner = this.CalendarInfo.VisibleOwners[i];
                ValueListItem item = items.Add(owner, owner.NameResolved);
                
                // The image is copied only when the owner has its own header appearance and that
                // appearance's Image holds an actual Image object; other values are not carried
                // over to the item.
                if ( owner.HasHeaderAppearance && owner.HeaderAppearance.Image is Image )
                {
                    item.Appearance.Image = owner.HeaderAppearance.Image;
                    item.Appearance.ImageHAlign = HAlign.Left;
                    item.Appearance.ImageVAlign = VAlign.Middle;
                }
            }
        }
		
		#endregion //SwapDropDownList
        
		#region GetCalendarContainerElement

        internal UIElement GetCalendarContainerElement(int x, int y)
        {
            return this.GetCalendarContainerElement( new Point(x,y));
        }

        /// <summary>
        /// Hit-tests the point and climbs to the nearest OwnerUIElement ancestor. The control's
        /// main element is returned when nothing is hit or the hit element is not inside an owner
        /// area.
        /// </summary>
        internal UIElement GetCalendarContainerElement(Point point)
        {
            UIElement mainUIElement = this.ControlUIElement;

            UIElement elem = mainUIElement.ElementFromPoint(point);

            if (null == elem)
                return mainUIElement;

            MonthViewSingle.OwnerUIElement ownerElem = 
                elem.GetAncestor(typeof(MonthViewSingle.OwnerUIElement)) as MonthViewSingle.OwnerUIElement;

            if (null == ownerElem)
                return mainUIElement;

            return ownerElem;
        }

        /// <summary>
        /// Uses the activeOwner field; when it is null, the overload below falls back to the first
        /// owner element it finds.
        /// </summary>
        internal UIElement GetCalendarContainerElement()
        {
            return this.GetCalendarContainerElement(this.activeOwner);
        }

        /// <summary>
        /// When appointments are not grouped, the whole control is treated as one calendar
        /// container. Otherwise the owner element is looked up by its Owner context, or the first
        /// owner element is taken for a null owner. The main element is returned if no match
        /// exists, so the result is not null while ControlUIElement is not null.
        /// </summary>
        internal UIElement GetCalendarContainerElement(Owner owner)
        {
            UIElement mainUIElement = this.ControlUIElement;

            if (!this.IsAppointmentGroupingInEffect)
                return mainUIElement;

            MonthViewSingle.OwnerUIElement ownerElement = null;
            if (null == owner)
            {
                ownerElement = mainUIElement.GetDescendant(typeof(MonthViewSingle.OwnerUIElement)) as MonthViewSingle.OwnerUIElement;

                if (null == ownerElement)
                    return mainUIElement;

                return ownerElement;
            }

            ownerElement = mainUIElement.GetDescendant(typeof(MonthViewSingle.OwnerUIElement), owner) as MonthViewSingle.OwnerUIElement;
            if (null == ownerElement)
                return mainUIElement;

            return ownerElement;
        }
		
        #endregion //GetCalendarContainerElement

       #region ClearAllSelectedItems

		/// <summary>
		/// Date-range selection is always cleared, but Clear is called only when the collection is
		/// non-empty. Activity selections are cleared only on request.
		/// </summary>
		private void ClearAllSelectedItems(bool clearSelectedActivities)
		{
            if (this.SelectedDateRanges.Count > 0)
            {
                this.SelectedDateRanges.Clear();
            }

			if ( clearSelectedActivities )
			{
				this.ClearAllSelectedActivityCollections();
			}
		}
		
        #endregion //ClearAllSelectedItems

       #region ModifyOwnerForSelectedActivities

        /// <summary>
        /// Moves every selected appointment and note to the given owner. Items whose LockedResolved
        /// is true are skipped, so they stay selected under their previous owner.
        /// </summary>
        private void ModifyOwnerForSelectedActivities(Owner owner)
        {
            SelectedAppointmentsCollection selAppts = this.CalendarInfo.SelectedAppointments;
			int cnt;
			Appointment appointment;

			for (cnt = 0; cnt < selAppts.Count; cnt++)
			{
				appointment = selAppts[cnt];

				if (appointment.LockedResolved == false)
				{
					appointment.Owner = owner;
				}
			}

            SelectedNotesCollection selNotes = this.CalendarInfo.SelectedNotes;				
			for ( cnt = 0; cnt < selNotes.Count; cnt++ )
			{
				Note note = selNotes[cnt];
				if ( false == note.LockedResolved )
					note.Owner = owner;
			}
        }
		
        #endregion //ModifyOwnerForSelectedActivities

        #endregion //Private/Internal Methods

        #region Properties

        #region OwnerHeaderHeight
        /// <summary>
        /// Returns 0 whenever owner headers are hidden. Otherwise the value is computed once and
        /// cached until VisibleOwners.Version differs from the stored version; -1 marks that
        /// nothing has been computed yet. Height is the taller of the tallest header image (global
        /// or per owner) and the measured text height, plus padding above and below. For example,
        /// images of 16 and 20 pixels, text of 15 and padding 2 give max(20, 15) + 4 = 24.
        /// </summary>
        internal int OwnerHeaderHeight
		{
			get
			{
                if ( !this.ShowOwnerHeaderResolved )
					return 0;

				if ( this.ownerHeaderHeightVersion == -1 ||
					this.ownerHeaderHeightVersion != this.CalendarInfo.VisibleOwners.Version )
				{
					// Resolve just the global owner header appearance, including
					// the Image and FontData appearance props.
					//
					AppearanceData ad = new AppearanceData();
					// Only the global header appearance is resolved (null owner), asking for font,
					// image and horizontal text alignment.
					AppearancePropFlags apFlags = 
						AppearancePropFlags.FontData | 
						AppearancePropFlags.Image |
						AppearancePropFlags.TextHAlign;
					this.ResolveOwnerHeaderAppearance(null, ref ad, ref apFlags);

					int height = 0;
					Image image = ad.Image as Image;
					if ( null != image )
						height = image.Size.Height;

					foreach ( Owner owner in this.CalendarInfo.VisibleOwners )
					{
						if ( owner.HasHeaderAppearance )
						{
							// Owner-specific header appearances can raise the font size and image
							// height above the global values; owners without their own header
							// appearance add nothing.
							if ( owner.HeaderAppearance.FontData.SizeInPoints > ad.FontData.SizeInPoints )
								ad.FontData.SizeInPoints = owner.HeaderAppearance.FontData.SizeInPoints;

							image = owner.HeaderAppearance.Image as Image;
							if ( null != image )
							{
								if ( image.Size.Height > height )
									height = image.Size.Height;
							}
						}
					}

					// The sample text holds a capital and a letter with a descender, so the
					// measured height spans the full line rather than just lowercase letters.
					Size measuredSize = this.MeasureString("Wy", "OwnerHeaderHeight");
					// The padding constant is doubled because it is applied both above and below
					// the content.
					int verticalPadding = UltraMonthViewSingleBase.OWNER_HEADER_VERTICAL_PADDING * 2;

					this.ownerHeaderHeight = Math.Max( height, measuredSize.Height ) + verticalPadding;

					this.ownerHeaderHeightVersion = this.CalendarInfo.VisibleOwners.Version;
				}
				return this.ownerHeaderHeight;
			}
		}
		#endregion //OwnerHeaderHeight
        
		#endregion //Properties

		#endregion //Owners

		#region Accessibility

		/// <summary>
		/// Drops notifications while the control is disposed, disposing or has no window handle.
		/// Focus events are also dropped unless the control itself has focus; every other event
		/// passes through to AccessibilityNotifyClients.
		/// </summary>
		internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID) 
		{
            if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
				return;

			// If we are notifying focus changes, only do so when we have the focus
			// otherwise they may confuse some accessible clients
			//
			if ( accEvent == AccessibleEvents.Focus && this.Focused == false )
				return;

			this.AccessibilityNotifyClients(accEvent, childID);
		}

        /// <summary>
        /// Wraps the single object in a one-item array so it follows the one-argument path of the
        /// params overload.
        /// </summary>
        protected internal virtual AccessibleObject CreateAccessibilityInstance(object relatedObject)
        {
            object[] relatedObjects = { relatedObject };
            return this.CreateAccessibilityInstance(relatedObjects);
        }

        /// <summary>
        /// Picks the accessible object by how many related objects are passed. One object: a UI
        /// element or control is mapped to its matching accessible wrapper, and the wrapper's
        /// AccessibleObject is returned. Four objects: an activity plus its parent control, parent
        /// accessible object and an int. Two objects, any other count, or types that match no case
        /// give null.
        /// </summary>
        protected internal virtual AccessibleObject CreateAccessibilityInstance(params object[] relatedObjects)
        {
            AccessibleObject obj = null;

            switch (relatedObjects.Length)
            {
                case 1:
                    // The type checks run in sequence and the first one that matches decides, so
                    // the order of these branches decides which wrapper is built.
                    object o = relatedObjects[0];
                    if (o is MonthViewSingle.DayUIElement)
                        obj = new MonthViewSingle.DayUIElement.DayAccessibleObject(o as MonthViewSingle.DayUIElement).AccessibleObject;
                    else if (o is MonthViewSingle.SingleDayAppointmentUIElement)
                        obj = new MonthViewSingle.SingleDayAppointmentUIElement.SingleDayAppointmentAccessibleObject(o as MonthViewSingle.SingleDayAppointmentUIElement).AccessibleObject;
                    else if (o is MonthViewSingle.OwnerUIElement)
                        obj = new MonthViewSingle.OwnerUIElement.OwnerAccessibleObject(o as MonthViewSingle.OwnerUIElement).AccessibleObject;
                    else if (o is MonthViewSingle.OwnerHeaderScrollButtonUIElement)
                        obj = new MonthViewSingle.OwnerHeaderScrollButtonUIElement.OwnerHeaderScrollButtonAccessibleObject(o as MonthViewSingle.OwnerHeaderScrollButtonUIElement).AccessibleObject;
                    else if (o is MonthViewSingle.OwnerHeaderDropDownButtonUIElement)
                        obj = new MonthViewSingle.OwnerHeaderDropDownButtonUIElement.OwnerHeaderDropDownButtonAccessibleObject(o as MonthViewSingle.OwnerHeaderDropDownButtonUIElement).AccessibleObject;
                    else if (o is MonthViewSingle.MonthAreaUIElement)
                        obj = new MonthViewSingle.MonthAreaUIElement.MonthAreaAccessibleObject(o as MonthViewSingle.MonthAreaUIElement).AccessibleObject;
                    else if (o is WeekView.WeekAreaUIElement)
                        obj = new WeekView.WeekAreaUIElement.WeekAreaAccessibleObject(o as WeekView.WeekAreaUIElement).AccessibleObject;
                    else if (o is MonthViewSingle.WeekUIElement)
                        obj = new MonthViewSingle.WeekUIElement.WeekAccessibleObject(o as MonthViewSingle.WeekUIElement).AccessibleObject;
					else if( o is MonthViewSingle.SingleDayHolidayUIElement )
						obj = new MonthViewSingle.SingleDayHolidayUIElement.SingleDayHolidayAccessibleObject(o as MonthViewSingle.SingleDayHolidayUIElement).AccessibleObject;
					else if( o is MonthViewSingle.NoteUIElement )
						obj = new MonthViewSingle.NoteUIElement.NoteAccessibleObject(o as MonthViewSingle.NoteUIElement).AccessibleObject;
                    else if (o is UltraWeekView)
                        obj = new UltraWeekView.WeekViewActivitiesAccessibleObject(o as UltraWeekView).AccessibleObject;
                    else if (o is UltraMonthViewSingle)
                        obj = new UltraMonthViewSingle.MonthViewSingleActivitiesAccessibleObject(o as UltraMonthViewSingle).AccessibleObject;

                    break;

                case 2:
                    break;

				case 4:
					// All three trailing arguments must have the expected types before the
					// activity type is looked at; if any does not, the result is null.
					if( relatedObjects[1] is System.Windows.Forms.Control && 
						relatedObjects[2] is AccessibleObject &&
						relatedObjects[3] is int )
					{
						if( relatedObjects[0] is Appointment )
							return 
								new Appointment.AppointmentAccessibleObject(
									relatedObjects[0] as Appointment, 
									relatedObjects[1] as System.Windows.Forms.Control, 
									relatedObjects[2] as AccessibleObject,
									(int)relatedObjects[3] ).AccessibleObject;
						else if( relatedObjects[0] is Holiday )
							return
								new Holiday.HolidayAccessibleObject(
									relatedObjects[0] as Holiday, 
									relatedObjects[1] as System.Windows.Forms.Control,
									relatedObjects[2] as AccessibleObject,
									(int)relatedObjects[3] ).AccessibleObject;
						else if( relatedObjects[0] is Note )
							return
								new Note.NoteAccessibleObject(
									relatedObjects[0] as Note, 
									relatedObjects[1] as System.Windows.Forms.Control,
									relatedObjects[2] as AccessibleObject,
									(int)relatedObjects[3] ).AccessibleObject;

					}
					break;
            }
            return obj;
        }
        
		/// <summary>
		/// Collects the visible activity elements of one day in a fixed order: holidays, then
		/// appointments, then notes. This order is the one NavigateActivities steps through. Each
		/// kind is included only when its flag is set in ActivityDisplayStyle. Activities with no
		/// element under the day are skipped, so the list can be empty. Null is returned only when
		/// the day element's control is not an UltraMonthViewSingleBase.
		/// </summary>
		internal static ArrayList GetAccessibleActivityUIElements( IAccessibleDayUIElement accessibleDayUIElement )
		{
			ArrayList elements = new ArrayList();

			UltraMonthViewSingleBase component = accessibleDayUIElement.DayUIElement.Control as UltraMonthViewSingleBase;
			if( null == component )
				return null;

			// Get the day
			Day day = accessibleDayUIElement.Day;
			// Use the display types to determinate which activities to get 
			bool displayApts = false;
			bool displayNotes = false;
			bool displayHols = false;
			// Each flag is tested on its own; for example, a style of Appointments | Notes turns
			// on appointments and notes and leaves holidays off.
			if( 0 != ( component.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) )
				displayApts = true;
			if( 0 != ( component.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes ) )
				displayNotes = true;
			if( 0 != ( component.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) )
				displayHols = true;		

			// Get holiday elements
			if( displayHols )
			{
				foreach( Holiday holiday in day.Holidays )
				{
					UIElement uiElement = GetAccesibleActivityUIElement( accessibleDayUIElement, holiday );

                    if (uiElement != null)
						elements.Add( uiElement );
				}
			}
			// Get appointment elements
			if( displayApts )
			{
				foreach( Appointment appointment in day.Appointments )
				{
					UIElement uiElement = GetAccesibleActivityUIElement( accessibleDayUIElement, appointment );

					if (uiElement != null)
						elements.Add( uiElement );
				}
			}

			// Get notes
			if( displayNotes )
			{
				foreach( Note note in day.Notes )
				{
					UIElement uiElement = GetAccesibleActivityUIElement( accessibleDayUIElement, note );

					if (uiElement != null)
						elements.Add( uiElement );
				}
			}

			return elements;
		}

		#region GetAccesibleActivityUIElement

		/// <summary>
		/// A holiday shorter than two days is drawn inside the day element and is found there by
		/// its context. Longer holidays are searched for in the multi-day container.
		/// </summary>
		internal static UIElement GetAccesibleActivityUIElement( IAccessibleDayUIElement accessibleDayUIElement, Holiday holiday )
		{
			if ( holiday.NumberOfDays < 2 )
				return accessibleDayUIElement.DayUIElement.GetDescendant(typeof(MonthViewSingle.SingleDayHolidayUIElement), holiday) as MonthViewSingle.SingleDayHolidayUIElement;

			return UltraMonthViewSingleBase.GetMultiDayUIElement( accessibleDayUIElement, holiday );
		}

		/// <summary>
		/// Single-day appointments are searched for under the day element; multi-day ones under the
		/// shared multi-day container.
		/// </summary>
		internal static UIElement GetAccesibleActivityUIElement( IAccessibleDayUIElement accessibleDayUIElement, Appointment appointment )
		{
			if ( ! appointment.IsMultiDay )
				return accessibleDayUIElement.DayUIElement.GetDescendant(typeof(MonthViewSingle.SingleDayAppointmentUIElement), appointment) as MonthViewSingle.SingleDayAppointmentUIElement;

			return UltraMonthViewSingleBase.GetMultiDayUIElement( accessibleDayUIElement, appointment );
		}

		/// <summary>
		/// Notes are looked up under the day grouping element rather than the day element. The
		/// result is null when no grouping element exists.
		/// </summary>
		internal static UIElement GetAccesibleActivityUIElement( IAccessibleDayUIElement accessibleDayUIElement, Note note )
		{
			UIElement parentElement = accessibleDayUIElement.DayGroupingUIElement;
			return null != parentElement ? 
				parentElement.GetDescendant( typeof( MonthViewSingle.NoteUIElement ), note ) as MonthViewSingle.NoteUIElement : null;
		}

		#endregion // GetAccesibleActivityUIElement

		#region GetAccessibileObjectForActivity

		/// <summary>
		/// Multi-day elements span several days, so each gives a partial accessible object tied to
		/// this day. Any other element returns its own AccessibilityInstance.
		/// </summary>
		internal static AccessibleObject GetAccessibileObjectForActivity( IAccessibleDayUIElement accessibleDayUIElement, UIElement element )
		{
			MonthViewSingle.MultiDayAppointmentUIElement appElement = element as MonthViewSingle.MultiDayAppointmentUIElement;
			if ( null != appElement )
				return appElement.GetPartialMultiDayAppointmentAccessibleObject( accessibleDayUIElement );

			MonthViewSingle.MultiDayHolidayUIElement holElement = element as MonthViewSingle.MultiDayHolidayUIElement;
			if ( null != holElement )
				return holElement.GetPartialMultiDayHolidayAccessibleObject( accessibleDayUIElement );

			return element.AccessibilityInstance;
		}

		#endregion // GetAccessibileObjectForActivity

		#region GetFirstVisibleOwner

        /// <summary>
        /// Takes the first entry of the owners currently in view.
        /// </summary>
        internal Owner GetFirstVisibleOwner()
        {
            Owner owner = this.GetOwnersInView()[0];
            if (null == owner)
                return null;

            return owner;
        }
		
		#endregion //GetFirstVisibleOwner

		#region GetFirstVisibleOwnerAccessibleObject

        /// <summary>
        /// Returns null when there is no first owner or when that owner has no element in the
        /// display.
        /// </summary>
        internal AccessibleObject GetFirstVisibleOwnerAccessibleObject()
        {
            Owner owner = this.GetFirstVisibleOwner();
            if (null == owner)
                return null;

            return this.GetOwnerAccessibleObject(owner);
        }
		
		#endregion //GetFirstVisibleOwnerAccessibleObject

		#region GetLastVisibleOwner

        /// <summary>
        /// Indexes the in-view owners with VisibleOwnerCountResolved - 1, so the result depends on
        /// that count matching the list returned by GetOwnersInView.
        /// </summary>
        internal Owner GetLastVisibleOwner()
        {
            Owner owner = this.GetOwnersInView()[this.VisibleOwnerCountResolved - 1];
            if (null == owner)
                return null;

            return owner;
        }
		
		#endregion //GetLastVisibleOwner

		#region GetLastVisibleOwnerAccessibleObject

        internal AccessibleObject GetLastVisibleOwnerAccessibleObject()
        {
            Owner owner = this.GetLastVisibleOwner();
            if (null == owner)
                return null;

            return this.GetOwnerAccessibleObject(owner);
        }
		
		#endregion //GetLastVisibleOwnerAccessibleObject

		#region GetMultiDayUIElement

		/// <summary>
		/// Null is returned at once when the day has no multi-day container element to search.
		/// </summary>
		internal static UIElement GetMultiDayUIElement(IAccessibleDayUIElement accessibleDayUIElement, Holiday holiday )
		{
			UIElement parentElement = accessibleDayUIElement.MultiDayActivityContainingUIElement;
			if ( null == parentElement )
				return null;

			return GetMultiDayUIElement( accessibleDayUIElement, holiday, parentElement );
		}
	
		/// <summary>
		/// Depth-first search from parentElement, returning the first element in pre-order that is
		/// a MultiDayHolidayUIElement for this holiday and whose rectangle overlaps the day's
		/// rectangle. An element for the same holiday that does not overlap this day is passed
		/// over, so the piece covering this day is found. The result is null when nothing matches.
		/// </summary>
		internal static UIElement GetMultiDayUIElement(IAccessibleDayUIElement accessibleDayUIElement, Holiday holiday, UIElement parentElement)
		{
			MonthViewSingle.MultiDayHolidayUIElement element = parentElement as MonthViewSingle.MultiDayHolidayUIElement;
			if (null != element && element.Holiday == holiday
				&& Rectangle.Intersect(element.Rect, accessibleDayUIElement.DayUIElement.Rect) != Rectangle.Empty)
				return element;
			else
			{
				foreach ( UIElement childElement in parentElement.ChildElements )
				{
					UIElement uiElement = GetMultiDayUIElement(accessibleDayUIElement, holiday, childElement);
					if (uiElement != null)
						return uiElement;
				}
			}
			return null;
		}

		internal static UIElement GetMultiDayUIElement(IAccessibleDayUIElement accessibleDayUIElement, Appointment appointment )
		{
			UIElement parentElement = accessibleDayUIElement.MultiDayActivityContainingUIElement;
			if ( null == parentElement )
				return null;

			return GetMultiDayUIElement( accessibleDayUIElement, appointment, parentElement );
		}
	
		/// <summary>
		/// Same search as the holiday overload, for a MultiDayAppointmentUIElement of the given
		/// appointment that overlaps this day's rectangle.
		/// </summary>
		internal static UIElement GetMultiDayUIElement(IAccessibleDayUIElement accessibleDayUIElement, Appointment appointment, UIElement parentElement)
		{
			MonthViewSingle.MultiDayAppointmentUIElement element = parentElement as MonthViewSingle.MultiDayAppointmentUIElement;
			if (null != element && element.Appointment == appointment
				&& Rectangle.Intersect(element.Rect, accessibleDayUIElement.DayUIElement.Rect) != Rectangle.Empty)
				return element;
			else
			{
				foreach ( UIElement childElement in parentElement.ChildElements )
				{
					UIElement uiElement = GetMultiDayUIElement(accessibleDayUIElement, appointment, childElement);
					if (uiElement != null)
						return uiElement;
				}
			}
			return null;
		}
			
		#endregion //GetMultiDayUIElement

		#region GetOwnerAccessibleObject

        /// <summary>
        /// Searches the whole main element for the owner's element by its Owner context. The result
        /// is null when that owner is not displayed.
        /// </summary>
        internal AccessibleObject GetOwnerAccessibleObject(Owner owner)
        {
            UIElement ownerElem = this.UIElement.GetDescendant(typeof(MonthViewSingle.OwnerUIElement), owner);
            if (null == ownerElem)
                return null;

            return ownerElem.AccessibilityInstance;
        }
		
		#endregion //GetOwnerAccessibleObject

		#region GetOwnerHeaderScrollButtonAccessibleObject

		/// <summary>
		/// previous selects the first owner in view and otherwise the last. The scroll button is
		/// then searched for only under that owner's element, and null is returned at any step that
		/// finds nothing.
		/// </summary>
		internal AccessibleObject GetOwnerHeaderScrollButtonAccessibleObject(bool previous)
		{
			Owner owner = null;
			if (previous)
				owner = this.GetFirstVisibleOwner();
			else
				owner = this.GetLastVisibleOwner();

			if (null == owner)
				return null;

            UIElement elem = this.UIElement.GetDescendant(typeof(MonthViewSingle.OwnerUIElement), owner);
			if (null == elem)
				return null;

			// Search for the Owner Header Scroll Button using Get Descendant.  If there is any child element below the column,
			// it will find it.
            
            elem = elem.GetDescendant(typeof(MonthViewSingle.OwnerHeaderScrollButtonUIElement));
            
            return elem == null ? null : elem.AccessibilityInstance;
		}
		
		#endregion //GetOwnerHeaderScrollButtonAccessibleObject

		#region GetRelativeDayAccessibleObject

		/// <summary>
		/// Adds dayOffset to start. If the resulting weekday is hidden, it moves on in the same
		/// direction: backward for a negative offset, forward for zero or a positive one. For
		/// example, start Friday, offset +1 and hidden Saturday give the next visible day after
		/// Saturday. The day element is then found by its date context, and null is returned if
		/// that date is not displayed.
		/// </summary>
		internal AccessibleObject GetRelativeDayAccessibleObject(UIElement dayContainingElement, DateTime start, int dayOffset)
		{
			DateTime relativeDate = start.AddDays(dayOffset);
			if (false == this.CalendarInfo.DaysOfWeek[relativeDate.DayOfWeek].Visible)
			{
				if (dayOffset < 0)
					relativeDate = this.GetPreviousVisibleDay(relativeDate);
				else
					relativeDate = this.GetNextVisibleDay(relativeDate);
			}

			IAccessibleDayUIElement element = dayContainingElement.GetDescendant(typeof(IAccessibleDayUIElement), relativeDate) as IAccessibleDayUIElement;

			return element == null ? null : element.AccessibilityInstance;
        }
		
		#endregion //GetRelativeDayAccessibleObject

		#region GetVisibleDayOfWeekCount

		/// <summary>
		/// Counts the days of week marked Visible; with Saturday and Sunday hidden the result is 5.
		/// </summary>
		internal int GetVisibleDayOfWeekCount()
		{
			int count = 0;
			UltraCalendarInfo ci = this.CalendarInfo;
			foreach (DayOfWeek dayOfWeek in ci.DaysOfWeek)
			{
				if (dayOfWeek.Visible)
					count++;
			}
			return count;
		}
		
		#endregion //GetVisibleDayOfWeekCount

		#region NavigateActivities

		/// <summary>
		/// Moves between activities within a single day only. FirstChild, LastChild, Left and Right
		/// give null. Down/Next step forward and Up/Previous step back through the list from
		/// GetAccessibleActivityUIElements, without wrapping. Example: for [holiday, appt1, appt2],
		/// Next from appt1 gives appt2, and Next from appt2 gives null.
		/// </summary>
		internal static AccessibleObject NavigateActivities( IAccessibleDayUIElement accessibleDayUIElement, UIElement activityUIElement, AccessibleNavigation navdir )
		{
			// Check to see if we have an invalid Navigation Direction object
			if ( navdir == AccessibleNavigation.FirstChild || navdir == AccessibleNavigation.LastChild  ||
                navdir == AccessibleNavigation.Right || navdir == AccessibleNavigation.Left )
				return null;

			// Get all the elements for the current day
			ArrayList elements = GetAccessibleActivityUIElements( accessibleDayUIElement );

			// Find the element
			int ROIndex = elements.IndexOf( activityUIElement );

			// An element that is not among this day's collected activity elements (for example,
			// one whose kind is turned off in ActivityDisplayStyle) cannot be navigated from.
			if ( ROIndex == -1 )
				return null;

			// The list runs from 0 to n, so the index is incremented for Next/Down
			// and decremented for Previous/Up.
			switch( navdir )
			{
				case AccessibleNavigation.Down:
				case AccessibleNavigation.Next:
					ROIndex++;
					break;
				case AccessibleNavigation.Up:
				case AccessibleNavigation.Previous:
					ROIndex--;
					break;
				default:
					// Any direction not rejected above and not handled here stops in debug builds
					// and returns null.
					System.Diagnostics.Debug.Assert( false, "This block of code should have never been reached" );
					return null;
			}

			// Check limits
			if ( ROIndex < 0 || ROIndex >= elements.Count )
				return null;

			// Return the AccessibleObject
			return GetAccessibileObjectForActivity( accessibleDayUIElement, elements[ROIndex] as UIElement );
		}

		#endregion //NavigateActivities

		#region UIElement

		/// <summary>
		/// Gives the control's main element through the explicit IUltraControlElement
		/// implementation.
		/// </summary>
		internal UIElement UIElement
		{
			get
			{
                return ((IUltraControlElement)this).MainUIElement;
			}
		}
        		
		#endregion //UIElement

		#region ActivitiesAccessibleObject

		// Store instance of ActivitiesAccessibleObject so we can access it after controls are
		// released.
		//
		internal AccessibleObject ActivitiesAccessibleObject
		{
			// Created once through the single-argument factory path, which maps UltraWeekView and
			// UltraMonthViewSingle to their activities accessible objects. If the factory returns
			// null, the field stays null and the next read tries again.
			get
			{
				if ( null == this.activitiesAccessibleObject )
					this.activitiesAccessibleObject = this.CreateAccessibilityInstance( this );
				return this.activitiesAccessibleObject;
			}
		}
		
		#endregion //ActivitiesAccessibleObject

		#endregion //Accessibility

		#region FirstScrollDate

		internal DateTime FirstScrollDate
		{
			get
			{
				// DateTime.MinValue means no date has been set. The first read replaces it with
				// today's date and keeps that, so later reads return the same date even after
				// midnight. Setting MinValue makes the next read use the current day.
				if ( DateTime.MinValue == this.firstScrollDate )
				{
					this.firstScrollDate = DateTime.Today;
				}
				
				return this.firstScrollDate;
			}
			set
			{
				this.firstScrollDate = value;
			}
		}

		#endregion // FirstScrollDate

        #region MoreItemsDownImage

        /// <summary>
        /// Returns a cached indicator image and builds a new one when there is none or when the
        /// images are marked dirty.
        /// </summary>
        internal Image MoreItemsDownImage
        {
            get
            {
                Image oldImage = null;

                // A stale image is detached here but disposed only after the new one is built, so
                // the old one is released only once its replacement exists.
                if (null != this.moreItemsDownImage && this.moreItemsImagesDirty)
                {
                    // We actually want to dispose the old then after getting the
                    // new. If we just grab new then we need to dispose it before
                    // setting since it will still be null if a reference exists
                    // (for the life of the drawing thread). Otherwise you'll have
                    // old system theme icons.
                    //
                    oldImage = this.moreItemsDownImage;
                    this.moreItemsDownImage = null;
                }

                if (null == this.moreItemsDownImage)
                {
                    this.moreItemsDownImage = MoreActivityIndicator.GetMoreActivityIndicator(this.ScheduleControlRole, true);
                }

                // Do clean up after getting the new icon.
                //
                if (null != oldImage)
                    oldImage.Dispose();

                return this.moreItemsDownImage;
            }
        }
		#endregion //MoreItemsDownImage

		#region OnApplicationStyleChanged
        /// <summary>
        /// Called when the application style changes
        /// </summary>
        protected internal override void OnApplicationStyleChanged()
        {
            // Reset the border style cache since the application
            // role has changed.
            //
            this.moreItemsImagesDirty = true;
            // A style change can alter borders and the more-items image, so both caches are marked
            // stale before the base handling runs.
            this.BorderStyleCache.Reset();
            base.OnApplicationStyleChanged();
        }
		#endregion // OnApplicationStyleChanged

		#region Header Clicks and DoubleClicks

		#region FireWeekHeaderClickedEvent
        /// <summary>
        /// Called when WeekHeader is clicked to determine whether to fire the event
        /// </summary>
        /// <param name="week">specifies the <see cref="Week"/></param>
        /// <returns>Returns true if the event is fired to cancel the drop down action</returns>
        /// <seealso cref="Week"/>
        protected internal virtual bool FireWeekHeaderClickedEvent(Week week)
        {
            // The base behavior fires nothing and returns false, so the drop-down action is not
            // cancelled unless an override says so.
            return false;
        }
		#endregion //FireWeekHeaderClickedEvent

		#region OnOffice2007MoreItemsIndicatorClick

        /// <summary>
        /// Called when more items button is clicked.
        /// </summary>
        /// <param name="element">The more items indicator element that was clicked.</param>
        protected internal override void OnOffice2007MoreItemsIndicatorClick(DayView.Office2007MoreItemsIndicatorUIElement element)
        {
            // Turns a click on the Office 2007 more-items indicator into the standard
            // MoreActivityIndicatorClicked event for the indicator's date.
            MoreActivityIndicatorClickedEventArgs ev = new MoreActivityIndicatorClickedEventArgs(this, element.Date);
            this.OnMoreActivityIndicatorClicked(ev);
        }

        #endregion //OnOffice2007MoreItemsIndicatorClick

		#endregion //Header Clicks and DoubleClicks

        #region ToolTips

        /// <summary>
        /// Called to update tool tip settings.
        /// </summary>
        protected internal override void ConfigureToolTip()
        {
            // Nothing is configured until a tool tip instance exists.
            ToolTip toolTip = this.toolTip;
            if (toolTip == null) return;

            ViewStyle vs = this.ViewStyleResolved;
            switch (vs)
            {
                case ViewStyle.Office2007:                
                    // The Office 2007 view uses its own tool tip look with a 250 ms initial delay;
                    // every other view style uses the system look with the Info background and no
                    // border.
                    toolTip.DisplayStyle = ToolTipDisplayStyle.Office2007;
                    toolTip.InitialDelay = 250;
                    toolTip.AutoPopDelay = 0;
                    break;
                default:
                    toolTip.DisplayStyle = ToolTipDisplayStyle.System;
                    toolTip.BackColor = SystemColors.Info;
                    toolTip.BorderStyle = Infragistics.Win.ToolTipBorderStyle.None;
                    break;
            }
        }

        /// <summary>
        /// Called to get a reference to the tool tip.
        /// </summary>
        protected internal override ToolTip ToolTipComponent
        {
            get { return this.toolTip; }
        }

        #endregion //ToolTips

		#region ResolveAppearances
        /// <summary>
        /// This method is called to resolve and sets the default
        /// values - which are applied for all inheritance levels.
        /// </summary>		
        protected internal override void ResolveGeneralAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // Passes ScheduleControlRole only to choose the merge order; the values come from the
            // control-area role and the control's Appearance.
            this.ResolveControlAppearanceHelper(ref appData, ref requestedProps, this.ScheduleControlRole);
        }
		#endregion //ResolveAppearances
        
		#region DayUIElement MouseHover/Leave
        /// <summary>
        /// Called when cursor enters DayUIElement to determine whether to display a ClickToAddUIElement
        /// </summary>
        /// <param name="element">The day element under the cursor.</param>
        /// <param name="cursorPos">The cursor position.</param>
        protected internal virtual void OnDayUIElementMouseHover(UIElement element, Point cursorPos)
        { 
            // The date comes from the element's context, and DateTime.MinValue is used when it
            // carries none. The owner also comes from context and may be null.
            object contextObject = element.GetContext(typeof(System.DateTime));
            DateTime date = contextObject != null ? (DateTime)contextObject : DateTime.MinValue;
            // Use the context instead of hardcoding the owner.
            //
            Owner owner = element.GetContext(typeof(Owner)) as Owner;

            if (ShouldDisplayClickToAddAppointmentUIElement(this.ShowClickToAddIndicatorResolved, date, owner))
            {
                // The indicator is added only when the element directly under the cursor is the
                // day element type itself or a subclass of it. Hovering over a child, such as an
                // appointment inside the day, therefore adds nothing.
                UIElement elementFromPoint = ((UIElement)ControlUIElement).ElementFromPoint(cursorPos);
                if (elementFromPoint != null &&
                    (elementFromPoint.GetType() == this.DayUIElementType ||
                    elementFromPoint.GetType().IsSubclassOf(this.DayUIElementType)))
                {
                    this.AddClickToAddAppointmentUIElement(element, true);
                }
            }
        }

        /// <summary>
        /// Called when cursor leaves DayUIElement
        /// </summary>
        /// <param name="element">specifies the <see cref="DayUIElement"/>.</param>
        protected internal virtual void OnDayUIElementMouseLeave(UIElement element)
        {
            // Removal is skipped for a null or already disposed element and when the indicator
            // feature is off.
            if ( null != element && !element.Disposed && this.ShowClickToAddIndicatorResolved)
            {
                UltraScheduleControlBase.RemoveClickToAddAppointmentUIElement(element, true);
           }
        }

        /// <summary>
        /// Called when a clickToAdd UIElement is clicked
        /// </summary>
        /// <param name="element">The <see cref="ClickToAddAppointmentUIElement"/> that was clicked.</param>
        protected internal override void OnClickToAddAppointmentUIElementClick(ClickToAddAppointmentUIElement element) 
        {
            // The base call runs first; if it leaves clickToAddAppointment null, there is nothing
            // to edit and the method stops. Otherwise the indicator is removed before the
            // appointment is opened for editing.
            base.OnClickToAddAppointmentUIElementClick(element);

            if (this.clickToAddAppointment == null)
            {
                return;
            }
            else
                RemoveClickToAddAppointmentUIElement();

            // Editing starts only when a day ancestor exists. The week element is re-verified when
            // there is one; otherwise the day element itself is.
            UIElement dayElement = element.GetAncestor(this.DayUIElementType);

            if (null != dayElement)
            {
                MonthViewSingle.WeekUIElement weekElement = dayElement.GetAncestor(typeof(MonthViewSingle.WeekUIElement)) as MonthViewSingle.WeekUIElement;

                if (weekElement != null) // most typical
                {
                    // The clickToAdd appointment elements are discarded when removed, so
                    // dirty the child elements without verifying and trigger the verify
                    // manually here.
                    //
                    weekElement.DirtyChildElements( false );
                    weekElement.VerifyChildElements();
                }
                else
                {
                    dayElement.DirtyChildElements( false );                    
                    dayElement.VerifyChildElements();
                }

                this.EditActivity(this.clickToAddAppointment, false);
            }
        }

        /// <summary>
        /// Places the indicator along the bottom of the area inside borders: one appointment row
        /// high, ending 1 pixel above the bottom and inset by the horizontal padding on both sides.
        /// Example: Y=100, Height=80, X=10, Width=100, row height 20 and padding 2 give X=12,
        /// Y=159, Width=96, Height=20.
        /// </summary>
        internal Rectangle GetClickToAddIndicatorRect(Rectangle rectInsideBorders)
        {
            int height =  GetAppointmentRectHeight(this.clickToAddAppointment);

            Rectangle innerRect = rectInsideBorders;

            innerRect.Height = height;

            // at the bottom of the rectInsideBorders
            innerRect.Y = rectInsideBorders.Bottom - height - 1;

            innerRect.Inflate(HorizontalActivityPadding * -1, 0);

            return innerRect;
        }

        /// <summary>
        /// Sizes the indicator from the parent's inner rectangle and hands it to the shared base
        /// helper, which adds it to parentElement.
        /// </summary>
        internal void AddClickToAddAppointmentUIElement(UIElement parentElement, bool invalidate)
        {
            System.Drawing.Rectangle innerRect = this.GetClickToAddIndicatorRect(parentElement.RectInsideBorders);
            UltraScheduleControlBase.AddClickToAddAppointmentUIElement(parentElement, innerRect, true, true);
        }
        #endregion //DayUIElement MouseHover/Leave
        
		#region IsResizingActivity

        internal bool IsResizingActivity
        {
            get
            {
                return this.isResizingActivity;
            }
            // Setting true also removes any click-to-add indicator and hides the tool tip so they
            // do not cover the resize; setting false changes only the flag.
            set
            {
                this.isResizingActivity = value;

                if (this.isResizingActivity)
                {
                    // hide the tooltip if we're resizing since it would get in the way
                    // of resizing
                    //
                    UltraScheduleControlBase.RemoveClickToAddAppointmentUIElement();

                    if (this.toolTip != null)
                        this.toolTip.Hide();
                }
            }
        }
		#endregion //IsResizingActivity

        #region IsDraggingOrResizingActivity

        /// <summary>
        /// returns a bool to determine whether the component is currentling resizing
        /// or dragging an activity.
        /// </summary>
        /// <returns>returns a bool to determine whether the component is currentling resizing
        /// or dragging an activity.</returns>
        protected internal override bool IsDraggingOrResizingActivity
        {
            get
            {
                // Reports true while an activity drag is in progress or while resizing is flagged;
                // false only when neither is active.
                if (this.activityDragInfo != null &&
                    this.activityDragInfo.DragInProgress)
                    return true;

                if (this.IsResizingActivity)
                    return true;

                return false;
            }
        }

        #endregion //IsDraggingOrResizingActivity
	}
}
