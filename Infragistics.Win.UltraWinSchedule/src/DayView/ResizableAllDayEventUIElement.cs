using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// Event UI element for the day all day event area.
	/// </summary>
	public class ResizableAllDayEventUIElement : AdjustableUIElement
	{
		#region Private Members

		private object allDayEvent = null;

		/// <summary>
		/// Static because the capture hand-off happens between element instances. It is true only
		/// inside Initialize's try block and is reset in finally even if the capture throws.
		/// </summary>
		private static bool isTransitioningCapture = false;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="allDayEvent">Event UI element's event</param>
		public ResizableAllDayEventUIElement(UIElement parent, object allDayEvent) 
			: base(parent, true, false)
		{
			this.Initialize(allDayEvent);
		}

		#endregion //Constructor

		#region PointInAdjustableArea

		/// <summary>
		/// Determines if a point is in an adjustable area
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public override bool PointInAdjustableArea(Point point)
		{
			// Holidays can never be resized, so they have no adjustable edges.
			if (this.allDayEvent is Holiday)
				return false;

			return this.PointInLeftAdjustableArea(point) || this.PointInRightAdjustableArea(point);
		}

		/// <summary>
		/// Determines if a point is within the left adjustable area
		/// </summary>
		/// <param name="point">Point to test</param>
		/// <returns></returns>
		protected bool PointInLeftAdjustableArea(Point point)
		{
			if (this.allDayEvent is Holiday)
				return false;

			// An edge can be dragged only when its border is drawn. This excludes the sides of an
			// entry that continues past the visible days.
			bool showBorders = (this.BorderSides & Border3DSide.Left) == Border3DSide.Left;

			if (showBorders == false)
				return false;

			// The grab zone extends 3 pixels on either side of the left border, giving a
			// 7-pixel-wide band.
			if (point.X >= this.Rect.Left - 3 && point.X <= this.Rect.Left + 3)
			{
				if (point.Y >= this.Rect.Top && point.Y <= this.Rect.Bottom)
					return true;	
			}		

			return false;
		}

		/// <summary>
		/// Determines if a point is within the right adjustable area
		/// </summary>
		/// <param name="point">Point to test</param>
		/// <returns></returns>
		protected bool PointInRightAdjustableArea(Point point)
		{
			if (this.allDayEvent is Holiday)
				return false;

			bool showBorders = (this.BorderSides & Border3DSide.Right) == Border3DSide.Right;

			if (showBorders == false)
				return false;

			// The grab zone is the same 7-pixel band as the left edge, centred on the right
			// border.
			if (point.X >= this.Rect.Right - 3 && point.X <= this.Rect.Right + 3)
			{
				if (point.Y >= this.Rect.Top && point.Y <= this.Rect.Bottom)
					return true;
			}		

			return false;			
		}

		#endregion PointInAdjustableArea

		#region Adjustable

		/// <summary>
		/// Gets a value indicating if the element can be adjusted (width only)
		/// </summary>
		/// <value>Returns <b>true</b> if the element can be resized (width only)</value>
		public override bool Adjustable
		{
			get { return true; }
		}

		#endregion Adjustable
		
		#region GetAdjustableCursor

		/// <summary>
		/// Returns the <see cref="System.Windows.Forms.Cursor"/> for the element at a given point.
		/// </summary>
		/// <param name="point">Point to test</param>
		/// <returns>The cursor for the adjustable element to display</returns>
		public override Cursor GetAdjustableCursor(Point point)
		{			
			return System.Windows.Forms.Cursors.SizeWE;	
		}

		#endregion GetAdjustableCursor

		#region OnCaptureAborted

		/// <summary>
		/// Called when the mouse capture has been aborted from outside the mouse message handler due to an outside event such as Escape being pressed.
		/// </summary>
		protected override void OnCaptureAborted()
		{
			// A capture transfer from Initialize is not a user abort, so the original appointment
			// times must not be restored here. Otherwise every element rebuild during a drag would
			// undo the resize.
			if (isTransitioningCapture)
				return;

			UltraDayView dayView = this.Control as UltraDayView;

			if (dayView == null || dayView.allDayEventResizeInfo == null)
				return;

			// Escape or any other outside abort puts the appointment back to the times it had when
			// the resize started.
			dayView.allDayEventResizeInfo.RestoreOriginalAppointmentInfo();
		}

		#endregion OnCaptureAborted

		#region CancelCaptureOnEscape

		/// <summary>
		/// Gets a value indicating whether the Capture should be aborted when the escape key is pressed
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				return true;
			}
		}

		#endregion CancelCaptureOnEscape

		#region IsRightResize

		/// <summary>
		/// Indicates if the ui element is resizing the end date/time
		/// </summary>
		public bool IsRightResize
		{
			get
			{
				return (this.DayView != null &&
						this.DayView.allDayEventResizeInfo != null &&
						this.DayView.allDayEventResizeInfo.IsRightResize);
			}
		}

		#endregion //IsRightResize

		#region IsLeftResize

		/// <summary>
		/// Indicates if the ui element is resizing the start date/time
		/// </summary>
		public bool IsLeftResize
		{
			get
			{
				return (this.DayView != null &&
						this.DayView.allDayEventResizeInfo != null &&
						this.DayView.allDayEventResizeInfo.IsLeftResize);
			}
		}

		#endregion //IsLeftResize

		#region IsResizing

		/// <summary>
		/// Indicates if the ui element is in the process of resizing the event
		/// </summary>
		public bool IsResizing
		{
			get 
			{ 
				return (this.DayView != null &&
						this.DayView.allDayEventResizeInfo != null &&
						this.DayView.allDayEventResizeInfo.AppointmentBeingResized == this.Appointment);
			}
		}

		#endregion //IsResizing

		#region Appointment

		/// <summary>
		/// Gets the appointment that the UIElement represents
		/// </summary>
		/// <returns>Returns an Appointment</returns>
		internal Appointment Appointment
		{
			get
			{
				return this.allDayEvent as Appointment;
			}
		}

		#endregion Appointment

		#region DayView

		/// <summary>
		/// Returns the main UltraDayView control
		/// </summary>
		internal UltraDayView DayView
		{
			get
			{
				return this.Control as UltraDayView;
			}
		}

		#endregion //DayView

		#region OnMouseDown

		/// <summary>
		/// Called before a windows mouse down message is processed. Return true to cancel the message.
		/// </summary>
		/// <param name="args">A <see cref="System.Windows.Forms.MouseEventArgs"/></param>
		/// <param name="adjustableArea">Indicates that the WM_LBUTTONDOWN message is directed to an area of the element that may be adjusted by capturing the mouse and providing feedback during a mouse move message (Added in 2002 Volume 2)</param>
		/// <param name="captureMouseForElement"><p class="body">This parameter is passed by reference. Assign this parameter to the element 
		/// whose <see cref="Infragistics.Win.UIElement.OnMouseMove"/>, <see cref="Infragistics.Win.UIElement.OnMouseDown"/>, or <see cref="Infragistics.Win.UIElement.OnMouseUp"/>
		/// you want to direct the mouse messages to.</p></param>
		/// <returns><b>true</b> to cancel sending the message on to the control. If you return true the <b>OnMouseDown, OnMouseMove, OnMouseUp, and OnContextMenu</b> methods will not be called!</returns>
		protected override bool OnMouseDown(MouseEventArgs args, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (allDayEvent is Holiday)
				return base.OnMouseDown (args, adjustableArea, ref captureMouseForElement);

			UltraDayView dayView = this.Control as UltraDayView;

			// Leaving edit mode is forced before a resize starts. If the editor refuses to exit,
			// the mouse down is not handled here and no resize begins.
			if (dayView != null && adjustableArea && dayView.EditorInfoProvider.IsActivityInEditMode(this.Appointment))
			{
				dayView.EditorInfoProvider.ExitEditMode(false, true);
				if (dayView.EditorInfoProvider.IsInEditMode)
					return false;
			}

			if (args.Button == MouseButtons.Left)
			{					
				if (adjustableArea)
				{
					Appointment appointment = this.Appointment;
			
					if (appointment == null)
						return base.OnMouseDown(args, adjustableArea, ref captureMouseForElement);
					
					captureMouseForElement = this;
					DateTime resizeDateTime = DateTime.MinValue;
					ResizeDirection nextResizeDir = ResizeDirection.Undefined;
					Point mousePoint = new Point(args.X, args.Y);

					// Anything in the adjustable area that is not the right edge is treated as a
					// left-edge resize.
					if (PointInRightAdjustableArea(mousePoint))
					{
						nextResizeDir = ResizeDirection.Right;												
						resizeDateTime = this.Appointment.EndDateTime.Date;						
					}
					else
					{
						nextResizeDir = ResizeDirection.Left;
						resizeDateTime = this.Appointment.StartDateTime.Date;
					}
							
					VisibleDay visibleDay = dayView.GetVisibleDayFromPoint(args.X, args.Y);

					// Without a day under the pointer no resize state is created, so the capture
					// set above does not drive a resize in OnMouseMove.
					if (visibleDay == null)
						return base.OnMouseDown(args, adjustableArea, ref captureMouseForElement);
						
					this.DayView.allDayEventResizeInfo = new AllDayEventResizeInfo(appointment, nextResizeDir);
					// Seeded with the day under the pointer, so the first move within that same
					// day changes nothing.
					this.DayView.allDayEventResizeInfo.LastResizeDate = visibleDay.Date.Date;						
					return true;
				}					
			}

			return base.OnMouseDown(args, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown

		#region OnMouseMove

		/// <summary>
		/// Called when a WM_MOUSEMOVE message is processed.
		/// </summary>
		/// <param name="args">A <see cref="System.Windows.Forms.MouseEventArgs"/></param>
		protected override void OnMouseMove(MouseEventArgs args)
		{
			// Moves are handled only by the element whose appointment is being resized.
			if (allDayEvent is Holiday || IsResizing == false)
			{
				base.OnMouseMove(args);
				return;
			}

			UltraDayView dayView = this.Control as UltraDayView;

			VisibleDay visibleDay = dayView.GetVisibleDayFromPoint(args.X, args.Y);

			if (visibleDay == null)
				return;

			DateTime currDate = visibleDay.Date.Date;

			if (dayView.GroupingStyle != DayViewGroupingStyle.None)
			{
				Owner owner = dayView.GetOwnerFromPoint(args.X, args.Y);

				// In grouped views, dragging over another owner's column is ignored, so the resize
				// stays within the appointment's own owner.
				if (owner != null && owner != this.Appointment.Owner)
					return;
			}

			// Events fire and times change only when the pointer enters a different day than the
			// last one handled. Moving within the same day does nothing, so a drag across three
			// days raises three Before/After pairs.
			if (currDate.Date != this.DayView.allDayEventResizeInfo.LastResizeDate)
			{
				Appointment appointment = this.Appointment;

				// Only the edge being dragged takes the new date. The other edge keeps the
				// appointment's current value, and only that edge is assigned below.
				DateTime startDateTime = IsLeftResize ? currDate.Date : appointment.StartDateTime;
				DateTime endDateTime = IsRightResize ? currDate.Date : appointment.EndDateTime;

				UltraCalendarInfo calendarInfo = this.DayView.CalendarInfo;
				// When the logical day does not start at midnight, the new edge snaps to that
				// logical day's extent instead of to the calendar date. A left drag takes the
				// extent's start and a right drag takes its end.
				if (calendarInfo.IsLogicalDayDifferent)
				{
					DateTime temp;
					if (IsLeftResize)
						calendarInfo.GetLogicalDayExtent(currDate, out startDateTime, out temp, false);
					else
						calendarInfo.GetLogicalDayExtent(currDate, out temp, out endDateTime, false);
				}

				BeforeAppointmentResizedEventArgs beforeAppointmentResizedEventArgs
					= new BeforeAppointmentResizedEventArgs(appointment, startDateTime, endDateTime);

				dayView.FireEvent(DayViewEventIds.BeforeAppointmentResized, beforeAppointmentResizedEventArgs);

				if (!beforeAppointmentResizedEventArgs.Cancel)
				{
					if (IsRightResize)
						appointment.EndDateTime = endDateTime; 
					else 
						appointment.StartDateTime = startDateTime; 

					AppointmentEventArgs afterAppointmentResizedEventArgs                    
						= new AppointmentEventArgs(appointment);

					dayView.FireEvent(DayViewEventIds.AfterAppointmentResized, afterAppointmentResizedEventArgs);
					dayView.UIElement.DirtyChildElements(true);
				}	            									
			}
			
			// Updated even when the Before event was cancelled, so a cancelled day is not offered
			// again until the pointer leaves it and returns.
			this.DayView.allDayEventResizeInfo.LastResizeDate = visibleDay.Date.Date;
		}

		#endregion OnMouseMove

		#region OnMouseUp

		/// <summary>
		/// Called before a windows mouse up message is processed.
		/// </summary>
		/// <param name="args">A <see cref="System.Windows.Forms.MouseEventArgs"/></param>
		/// <returns><b>true</b> to cancel sending the message on to the control. If you return true the <b>OnMouseDown, OnMouseMove, OnMouseUp, and OnContextMenu</b> methods will not be called!</returns>
		protected override bool OnMouseUp(MouseEventArgs args)
		{
			if (allDayEvent is Holiday)
			{
				base.OnMouseUp (args);
				return false;
			}

			UltraDayView dayView = this.Control as UltraDayView;

			if (	dayView != null &&
					dayView.allDayEventResizeInfo != null)
			{
				Appointment app = this.Appointment;

				// After a drag, an appointment whose start and end both fall exactly at midnight
				// spans whole days, so it is flagged all-day. For example, 3 Mar 00:00 to 5 Mar
				// 00:00 qualifies, but 3 Mar 09:00 does not.
				if (app.StartDateTime == app.StartDateTime.Date && 
					app.EndDateTime == app.EndDateTime.Date &&
					app.AllDayEvent == false)
					app.AllDayEvent = true;

				// Clearing the resize state ends IsResizing for every element, and the all-day
				// area is rebuilt.
				dayView.allDayEventResizeInfo = null;
				dayView.AllDayEventManager.Dirty = true;
				dayView.UIElement.DirtyChildElements(true);
			}

			return base.OnMouseUp(args);
		}

		#endregion OnMouseUp

		#region Initialize

		/// <summary>
		/// Initializes the all day event UI element.
		/// </summary>
		/// <param name="allDayEvent"></param>
		public void Initialize(object allDayEvent)
		{			
			this.allDayEvent = allDayEvent;

			try
			{
				isTransitioningCapture = true;

				// Re-capturing the mouse for a rebuilt element while a resize is in progress lets
				// the drag continue after the element tree is recreated. The static flag is set
				// for the duration so that the capture change this causes is not treated as an
				// abort.
				if (this.IsResizing)
					this.ControlElement.CaptureMouseForElement(this);				
			}
			finally
			{
				isTransitioningCapture = false;
			}
		}

		#endregion Initialize

		#region Selected

		internal bool Selected
		{
			get
			{
				Appointment appointment = this.Appointment;

				if (appointment != null)
					return appointment.Selected;
				else
				{
					Holiday holiday = this.allDayEvent as Holiday;

					if (holiday == null)
						return false;
					else
						return holiday.Selected;
				}
			}
		}

		#endregion
	}
}
