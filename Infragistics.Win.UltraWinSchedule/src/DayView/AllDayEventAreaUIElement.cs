using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.DayView 
{
	#region AllDayEventAreaUIElement

	/// <summary>
	/// The AllDayEventAreaUIElement is used to display the all day events in the day view.
	/// </summary>
	/// <remarks>We use a UIElement of our own to do this because an all day event
	/// can span several day columns, so its element is positioned across all of the
	/// day cells at once rather than on a per day basis.</remarks>
	public class AllDayEventAreaUIElement : UIElement 
	{
		/// <summary>
		/// Inset in pixels for event bars and the click-to-add strip, on each side.
		/// </summary>
		internal static readonly int ALLDAYEVENT_SIDE_PADDING = 4;
		internal static readonly int ALLDAYEVENT_VERTICAL_PADDING = 2;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent"></param>
		public AllDayEventAreaUIElement( UIElement parent ) : base( parent )
		{
		}



		#region DrawBorders

		/// <summary>
		/// Draws the element's borders.
		/// <seealso cref="DrawBorders"/>
		/// </summary>
		/// <param name="drawParams">An initialized UIElemenDrawParams structure.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{

		}

		#endregion // DrawBorders	
    
		#region InitAppearance

		/// <summary>
		/// Called to resolve appearance. 
		/// </summary>
		/// <param name="appearance">The appearance structure to resolve.</param>
		/// <param name="requestedProps">Flags that specify which properties need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.DayView.ResolveAllDayEventAreaAppearance(ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region DrawForeground

		/// <summary>
		/// Draws the foreground part of the element.
		/// <seealso cref="DrawParams"/>
		/// </summary>
		/// <param name="drawParams">An initialized UIElemenDrawParams structure.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}
		#endregion // DrawForeground

		#region PositionChildElements

		/// <summary>
		/// Used to position the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			Infragistics.Win.UltraWinSchedule.UltraDayView dayView = this.DayView;
			UIElementsCollection oldElements = this.ChildElements;
			bool isOffice2007 = dayView.ViewStyleResolved == ViewStyle.Office2007;

			// clear out the child collection
			// We can avoid disposing the elements this way
			//
			this.childElementsCollection = null;

			Rectangle r = this.Rect;
			Rectangle rTemp;
			Rectangle inRect = this.RectInsideBorders;
			
			// At design time with no grouping, only a prompt is shown and no cells or bars are
			// laid out.
			if ( dayView.IsDesignMode && 
				DayViewGroupingStyle.None == dayView.GroupingStyle )
			{
				string text = Shared.SR.GetString("DayView_DesignTime_Grouping_Prompt");

				TextUIElement textElement = new TextUIElement( this, text );
				Rectangle textRect = inRect;
				textRect.Inflate( -1, 0 );
				textElement.Rect = textRect;
				textElement.TextVAlign = VAlign.Middle;
				textElement.TextHAlign = HAlign.Center;

				this.ChildElements.Add(textElement);
				return;
			}

			int cumWidth = 0;

			InViewColumnsCollection columns = dayView.InViewColumns;
			int cnt = columns.Count;

            InViewColumn firstColumn = null;
            InViewColumn column;
			int firstColumnPos = 0;
			DateTime firstColumnDate = DateTime.MinValue;
			Owner firstColumnOwner = null;

			GroupUIElement groupElementParent = this.GetAncestor ( typeof(GroupUIElement) ) as GroupUIElement;
			if ( groupElementParent != null )
			{
				firstColumnDate = groupElementParent.FirstColumnDate;
				firstColumnOwner = groupElementParent.FirstColumnOwner;
                firstColumn = groupElementParent.FirstColumn;

                // A group with no first column lays out nothing.
                if ( null == firstColumn )
                    return;

                // Starting at the group's first column skips columns that belong to groups further
                // to the left.
                firstColumnPos = firstColumn.Index;
			}

            // The loop avoids creating AllDayEventAreaDayUIElement elements not related to the
            // group element being rendered. This is more efficient as it prevents unnecessary traversing
            // of objects during drawing.
            //
            for ( int ii = firstColumnPos; ii < cnt; ii++ )
            {
                column = columns[ ii ];

                if ( null != firstColumn )
                {
                    // Columns are contiguous per group, so the first column outside the group ends
                    // the loop.
                    if ( column != firstColumn && ! column.IsInSameGroup( firstColumnDate, firstColumnOwner ) )
                        break;
                }

                AllDayEventAreaDayUIElement dayElement = (AllDayEventAreaDayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AllDayEventAreaDayUIElement), true );

                if ( null == dayElement )
                    dayElement = new AllDayEventAreaDayUIElement(this, dayView.VisibleDays.IndexOf( column.Date ), column.Owner, ii == 0, ii == cnt - 1 );
                else
                    dayElement.Initialize(dayView.VisibleDays.IndexOf( column.Date ), column.Owner, ii == 0, ii == cnt - 1 );

                rTemp = inRect;
                // X accumulates from this element's left edge. Widths come from GetColumnWidth, so
                // cells follow the per-column widths.
                rTemp.X = r.Left + cumWidth;
                rTemp.Width = dayView.GetColumnWidth( ii );

                cumWidth += rTemp.Width;

                // Outside Office2007 the cell is inset 1 pixel at the top and bottom, leaving room
                // for the area's border lines.
                rTemp.Y = rTemp.Y + ( isOffice2007 ? 0 : 1 );
                rTemp.Height = rTemp.Height - ( isOffice2007 ? 0 : 2 );

                rTemp.Intersect( inRect );
                dayElement.Rect = rTemp;
                this.ChildElements.Add( dayElement );
            }



            // draw the all day events that start from a column which is part of
            // this group. note that the events should only be offset based on the
            // column that they start in and not the column on the left of this non-grouped
            // group.
            //
            foreach ( AllDayEvent allDayEvent in dayView.AllDayEventManager.Events )
            {
                // Events with a negative row were not assigned a row and are not drawn.
                if ( allDayEvent.Row < 0 )
                    continue;

				rTemp = Rectangle.Empty;
				int offsetX = 0;
				int width2;

				int rowOffset = dayView.AllDayEventManager.GetHeightOfPreceedingRows( allDayEvent.Row );
				int eventHeight = allDayEvent.Height;

                // The inner loop builds one rectangle covering the run of consecutive columns that
                // hold the event. offsetX tracks the X of the next column relative to inRect.
                for ( int ii = firstColumnPos; ii < cnt; ii++ )
                {
                    column = columns[ ii ];

                    // Needed to break if the column is not part of this group.
                    if ( null != firstColumn )
                    {
                        if ( column != firstColumn && ! column.IsInSameGroup( firstColumnDate, firstColumnOwner ) )
                            break;
                    }
					
					//Calculate the width here

					bool inRange = column.IsAllDayEventInColumn( allDayEvent );

					#region Rework

					// The first column outside the event after a run ends the bar, so each event
					// yields at most one bar per group.
					if ( rTemp.IsEmpty == false && inRange == false )
					{
						AddAllDayEventElement( oldElements, allDayEvent, rTemp, groupElementParent, isOffice2007 );
						rTemp = Rectangle.Empty;

						// we have found a day that is not part of our visible
						// day range, so we can break out now
						break;
					}

					width2 = dayView.GetColumnWidth( ii );

					if ( inRange == false )
					{
						//Right here, apply the width difference to the width
						offsetX += width2;
					}
					else
					{
						// The first matching column fixes X and Y. For example, with columns of
						// width 100 and an event in columns 2 and 3, X is inRect.X + 100 and the
						// width is 200.
						if ( rTemp.IsEmpty )
						{
							rTemp = inRect;
							rTemp.X += offsetX;
							rTemp.Width = width2;
							rTemp.Y += rowOffset;
							rTemp.Height = eventHeight;
						}
						else
						{
							rTemp.Width += width2;
						}

						offsetX += width2;
					}

					#endregion Rework
				}

				// Adds the bar that is still open when the event runs to the end of the group's
				// columns.
				if ( rTemp.IsEmpty == false )
				{
					AddAllDayEventElement( oldElements, allDayEvent, rTemp, groupElementParent, isOffice2007 );
				}
			}

		}

		#endregion // PositionChildElements

		#region DayView

		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

		#endregion // DayView

		#region AddAllDayEventElement

		private void AddAllDayEventElement( UIElementsCollection oldElements, AllDayEvent allDayEvent, Rectangle rect, GroupUIElement groupElementParent, bool isOffice2007 )
		{
			UltraDayView dayView = this.DayView;
			// Reuses any old event element regardless of which event it showed before, so
			// Initialize must fully rebind it.
			AllDayEventUIElement allDayEventElement = (AllDayEventUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AllDayEventUIElement), true );
			
			if ( null == allDayEventElement )
				allDayEventElement = new AllDayEventUIElement( this, allDayEvent.EventReference, allDayEvent.StartDay, allDayEvent.EndDay );
			else
				allDayEventElement.Initialize ( allDayEvent.EventReference, allDayEvent.StartDay, allDayEvent.EndDay );

			Appointment appt = allDayEvent.EventReference as Appointment;
			// A reference that is neither an appointment nor a holiday makes holiday null and
			// throws below.
			Holiday holiday = appt == null ? allDayEvent.EventReference as Holiday : null;
			DateTime apptStartDate = appt != null ? appt.StartDateTime.Date : holiday.StartDate;
			DateTime apptEndDate = appt != null ? appt.EndDateTime.Date : holiday.EndDate;
			// These flags mark whether the event truly starts or ends on the visible edge day. A
			// bar clipped by the view is not padded or given a handle on that side.
			bool isFirstVisibleDay = apptStartDate == dayView.VisibleDays[allDayEvent.StartDay].Date;
			bool isLastVisibleDay = apptEndDate == dayView.VisibleDays[allDayEvent.EndDay].Date;

			// With OwnerWithinDate grouping, each group covers a single date, so appointments are
			// padded only on the side where they start or end that day.
			if ( null != groupElementParent && dayView.GroupingStyle == DayViewGroupingStyle.OwnerWithinDate &&
				appt != null )
			{
				DateTime day = groupElementParent.FirstColumnDate;

				if ( apptStartDate == day )
				{
					rect.X += ALLDAYEVENT_SIDE_PADDING;
					rect.Width -= ALLDAYEVENT_SIDE_PADDING;
				}

				if ( apptEndDate == day )
				{
					rect.Width -= ALLDAYEVENT_SIDE_PADDING;
				}
			}
			else if ( isOffice2007 )
			{
				// In Office2007, a true start or end is inset by 4 pixels and a clipped side by 1.
				// For example, a width of 200 becomes 192 when both sides are true edges.
				rect.X = rect.X + ( isFirstVisibleDay ? ALLDAYEVENT_SIDE_PADDING : 1 );
				rect.Width = rect.Width - ( isFirstVisibleDay ? ALLDAYEVENT_SIDE_PADDING : 1 );
				rect.Width = rect.Width - ( isLastVisibleDay ? ALLDAYEVENT_SIDE_PADDING : 1 );
			}
			else
			{
				// Classic style always insets 4 pixels each side, then 1 more at a true start or
				// end.
				rect.X += ALLDAYEVENT_SIDE_PADDING;
				rect.Width -= ALLDAYEVENT_SIDE_PADDING * 2;

				if (isFirstVisibleDay)
				{
					rect.X++;
					rect.Width--;
                }

				if (isLastVisibleDay)
					rect.Width--;
			}

			int commandHeight = dayView.AllDayEventManager.ClickToAddIndicatorHeight;

			// The appointment being added through click-to-add is drawn in the indicator strip,
			// not in its own row.
			if ( dayView.clickToAddAppointment != null && dayView.clickToAddAppointment == appt )
				rect.Y = this.RectInsideBorders.Bottom - commandHeight - 1;

			allDayEventElement.Rect = rect;
			this.ChildElements.Add( allDayEventElement );

			// Place resizing handles if the appointment is selected.
			//
			if (isOffice2007 && appt != null && appt.Selected && !appt.LockedResolved)
			{
				Rectangle r = Rectangle.Empty;
				int xy = ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE;

				if ( isFirstVisibleDay )
				{
					AppointmentSelectedUIElement beginHandle = UIElement.ExtractExistingElement(oldElements, typeof(AppointmentSelectedUIElement), true) as AppointmentSelectedUIElement;

					if (beginHandle == null)
						beginHandle = new AppointmentSelectedUIElement(this, appt);
					else
						beginHandle.Appointment = appt;

					// center the element at the top left.
					r = allDayEventElement.Rect;
					// The handle is centred on the left edge at mid-height. For example, with a
					// size of 6, X moves back by 3 and the top sits at mid-height minus 3.
					r.X -= xy / 2;
					r.Y += r.Height / 2;
					r.Y -= xy / 2;
					r.Size = new Size(xy,xy);
					beginHandle.Rect = r;
					this.ChildElements.Add(beginHandle);
				}

				if (isLastVisibleDay)
				{
					AppointmentSelectedUIElement endHandle = UIElement.ExtractExistingElement(oldElements, typeof(AppointmentSelectedUIElement), true) as AppointmentSelectedUIElement;

					if (endHandle == null)
						endHandle = new AppointmentSelectedUIElement(this, appt);
					else
						endHandle.Appointment = appt;

					// center the element at the bottom right.
					r = allDayEventElement.Rect;
					// Right - 1 is the last pixel column of the bar; the handle is centred on it.
					r.X = allDayEventElement.Rect.Right - 1 - (xy / 2);
					r.Y += r.Height / 2;
					r.Y -= xy / 2;
					r.Size = new Size(xy, xy);
					endHandle.Rect = r;
					this.ChildElements.Add(endHandle);
				}
			}

		}

		#endregion // AddAllDayEventElement
    
        #region UIRole

        /// <summary>
        /// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/>
        /// to which this element applies styling.
        /// </summary>
        /// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
        /// <seealso cref="Infragistics.Win.AppStyling.StyleUtils"/>
        /// <seealso cref="Infragistics.Win.AppStyling.UIElementRoleResolver"/>
        /// <seealso cref="Infragistics.Win.AppStyling.UIElementPropertyResolver{T}"/>
        /// <seealso cref="Infragistics.Win.AppStyling.IUIElementRole"/>
        /// <seealso cref="Infragistics.Win.AppStyling.UIRoleResolvedEventArgs"/>
        /// <seealso cref="Infragistics.Win.AppStyling.ElementStyleResolvedEventArgs"/>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraDayView dayView = this.DayView;

                if (dayView != null)
                {
                    UltraDayViewRole role = dayView.ComponentRole as UltraDayViewRole;
                    // Assumes ComponentRole is an UltraDayViewRole; any other type gives a null
                    // role here.
                    return role.GetRole(DayViewApplicationStylingRole.DayViewAllDayEventArea);
                }

                return null;
            }
        }

        #endregion UIRole
    }

	#endregion // AllDayEventAreaUIElement
}
