// Stand-in for Infragistics' UltraWinSchedule: the members of UltraScheduleControlBase, the base control
// of the schedule views, that the views and their UI elements call. Written from UltraWinSchedule's callers: the
// calendar info and look it shows (changes are passed on to the views), its styling role, the
// click-to-add prompt shared by all views, tool tips, in-place editing state, and the plain string
// helpers the views format dates and times with.
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule
{
	public abstract partial class UltraScheduleControlBase
	{
		#region Member Variables

		/// <summary>The width a activity's tool tip is given at the least.</summary>
		internal const int MINIMUM_ACTIVITY_TOOLTIP_WIDTH = 150;

		/// <summary>The styling properties that every schedule control supports.</summary>
		internal static readonly Infragistics.Win.AppStyling.SupportedComponentProperties SupportedAppStylingProperties =
			Infragistics.Win.AppStyling.SupportedComponentProperties.UseFlatMode | Infragistics.Win.AppStyling.SupportedComponentProperties.UseOsThemes;

		// The click-to-add prompt: one at a time across all schedule controls, shown in the element the mouse is over.
		private static ClickToAddAppointmentUIElement clickToAddAppointmentElement;
		internal static UIElement clickToAddAppointmentElementParent;
		private static bool clickToAddAllDayEvent;

		private static Bitmap measureBitmap;

		private UltraCalendarInfo calendarInfo;
		private UltraCalendarLook calendarLook;
		private CalendarInfoChangedEventHandler calendarInfoChangedEventHandler;
		private CalendarLookChangedEventHandler calendarLookChangedEventHandler;
		private ViewStyle lastViewStyle;
		private object lastSelectedActivityToReceiveMouseDown;
		private bool isPrint;

		/// <summary>The activity whose editor is being brought up (between the request and the editor's entering edit mode).</summary>
		internal IEditableActivity activityEnteringEditMode;

		/// <summary>The activity being edited in place.</summary>
		internal IEditableActivity editModeActivity;

		/// <summary>The appointment made by a click on the click-to-add prompt, until its editing ends.</summary>
		internal Appointment clickToAddAppointment;

		/// <summary>Set when the more-items images have to be built again (after a style change).</summary>
		internal bool moreItemsImagesDirty = true;

		#endregion //Member Variables

		#region CalendarInfo / CalendarLook

		/// <summary>The calendar (appointments, owners, dates, selection) the control shows. One is made on first use if none was set.</summary>
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				if (this.calendarInfo == null)
					this.CalendarInfo = new UltraCalendarInfo();

				return this.calendarInfo;
			}
			set
			{
				if (this.calendarInfo == value)
					return;

				if (this.calendarInfo != null)
					this.calendarInfo.CalendarInfoChanged -= this.CalendarInfoChangedEventHandler;

				this.calendarInfo = value;

				if (this.calendarInfo != null)
					this.calendarInfo.CalendarInfoChanged += this.CalendarInfoChangedEventHandler;

				this.DirtyControlElement();
			}
		}

		/// <summary>The look (appearances, view style) the control draws with. One is made on first use if none was set.</summary>
		public UltraCalendarLook CalendarLook
		{
			get
			{
				if (this.calendarLook == null)
					this.CalendarLook = new UltraCalendarLook();

				return this.calendarLook;
			}
			set
			{
				if (this.calendarLook == value)
					return;

				if (this.calendarLook != null)
					this.calendarLook.CalendarLookChanged -= this.CalendarLookChangedEventHandler;

				this.calendarLook = value;

				if (this.calendarLook != null)
					this.calendarLook.CalendarLookChanged += this.CalendarLookChangedEventHandler;

				this.CheckViewStyleChanged();
				this.DirtyControlElement();
			}
		}

		private CalendarInfoChangedEventHandler CalendarInfoChangedEventHandler
		{
			get
			{
				if (this.calendarInfoChangedEventHandler == null)
					this.calendarInfoChangedEventHandler = new CalendarInfoChangedEventHandler(this.OnCalendarInfoChangedHandler);

				return this.calendarInfoChangedEventHandler;
			}
		}

		private CalendarLookChangedEventHandler CalendarLookChangedEventHandler
		{
			get
			{
				if (this.calendarLookChangedEventHandler == null)
					this.calendarLookChangedEventHandler = new CalendarLookChangedEventHandler(this.OnCalendarLookChangedHandler);

				return this.calendarLookChangedEventHandler;
			}
		}

		private void OnCalendarInfoChangedHandler(object sender, CalendarInfoChangedEventArgs e)
		{
			this.OnCalendarInfoChanged(e);
		}

		private void OnCalendarLookChangedHandler(object sender, EventArgs e)
		{
			CalendarLookChangedEventArgs args = e as CalendarLookChangedEventArgs;

			if (args != null)
				this.OnCalendarLookChanged(args);
			else
				this.DirtyControlElement();

			this.CheckViewStyleChanged();
		}

		/// <summary>Called when something of the calendar info changed; the control is drawn again.</summary>
		protected virtual void OnCalendarInfoChanged(CalendarInfoChangedEventArgs args)
		{
			this.DirtyControlElement();
		}

		/// <summary>Called when something of the calendar look changed; the control is drawn again.</summary>
		protected virtual void OnCalendarLookChanged(CalendarLookChangedEventArgs args)
		{
			this.moreItemsImagesDirty = true;
			this.DirtyControlElement();
		}

		private void CheckViewStyleChanged()
		{
			ViewStyle viewStyle = this.ViewStyleResolved;

			if (viewStyle != this.lastViewStyle)
			{
				this.lastViewStyle = viewStyle;
				this.OnViewStyleChanged(viewStyle);
			}
		}

		/// <summary>Called when the resolved view style changed: the tool tip is set up for it and the control is drawn again.</summary>
		protected internal virtual void OnViewStyleChanged(ViewStyle newValue)
		{
			this.moreItemsImagesDirty = true;

			if (this.ToolTipComponent != null)
				this.ConfigureToolTip();

			this.DirtyControlElement();
		}

		/// <summary>The view style the control draws in: that of its calendar look.</summary>
		internal ViewStyle ViewStyleResolved
		{
			get { return this.calendarLook != null ? this.calendarLook.ViewStyle : ViewStyle.Standard; }
		}

		/// <summary>Stops listening to the calendar info and look when the control goes away.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.calendarInfo != null)
					this.calendarInfo.CalendarInfoChanged -= this.CalendarInfoChangedEventHandler;

				if (this.calendarLook != null)
					this.calendarLook.CalendarLookChanged -= this.CalendarLookChangedEventHandler;

				if (clickToAddAppointmentElementParent != null && clickToAddAppointmentElementParent.Control == this)
					RemoveClickToAddAppointmentUIElement(clickToAddAppointmentElementParent, false);
			}

			base.Dispose(disposing);
		}

		private void DirtyControlElement()
		{
			ControlUIElementBase element = this.ControlUIElement;

			if (element != null)
				element.DirtyChildElements(true);
			else
				this.Invalidate();
		}

		#endregion //CalendarInfo / CalendarLook

		#region Styling and appearances

		/// <summary>The styling role of the control.</summary>
		internal UltraScheduleControlRoleBase ScheduleControlRole
		{
			get { return this.ComponentRole as UltraScheduleControlRoleBase; }
		}

		/// <summary>The role of the control's area; the views return theirs.</summary>
		protected internal virtual UIRole ControlAreaRole
		{
			get { return null; }
		}

		/// <summary>Called when the application style of the control changed: images are built again and the control drawn again.</summary>
		protected internal new virtual void OnApplicationStyleChanged()
		{
			this.moreItemsImagesDirty = true;
			base.OnApplicationStyleChanged();
			this.DirtyControlElement();
		}

		/// <summary>Resolves the control's general appearance: its own colours and font where the request still lacks them.</summary>
		protected internal virtual void ResolveGeneralAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && appData.BackColor.IsEmpty)
			{
				appData.BackColor = this.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && appData.ForeColor.IsEmpty)
			{
				appData.ForeColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>Resolves an appointment's appearance (or, with isClickToAddIndicator, that of the click-to-add
		/// prompt, which has no appointment) through the calendar look.</summary>
		protected internal virtual void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isClickToAddIndicator)
		{
			bool isSelected = appointment != null && !isClickToAddIndicator && appointment.IsSelected;

			this.CalendarLook.ResolveAppointmentAppearance(this.ScheduleControlRole, appointment, ref appData, ref requestedProps, isSelected);
		}

		/// <summary>Resolves an appointment's appearance.</summary>
		internal void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			this.ResolveAppointmentAppearance(appointment, ref appData, ref requestedProps, false);
		}

		#endregion //Styling and appearances

		#region State

		/// <summary>Whether the control is being drawn for printing.</summary>
		internal bool IsPrint
		{
			get { return this.isPrint; }
			set { this.isPrint = value; }
		}

		/// <summary>Whether the control is on a design surface.</summary>
		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		/// <summary>The control as the owner of its activities' in-place editing.</summary>
		internal IEmbeddableEditorOwner EditorInfoProvider
		{
			get { return this as IEmbeddableEditorOwner; }
		}

		/// <summary>The selected activity that last got a mouse down.</summary>
		internal object LastSelectedActivityToReceiveMouseDown
		{
			get { return this.lastSelectedActivityToReceiveMouseDown; }
			set { this.lastSelectedActivityToReceiveMouseDown = value; }
		}

		/// <summary>Whether an activity is being dragged or resized; the base control drags nothing.</summary>
		protected internal virtual bool IsDraggingOrResizingActivity
		{
			get { return false; }
		}

		/// <summary>Whether the control selects into the calendar's alternate selected date ranges; the base control uses the main ones.</summary>
		internal virtual bool UseAlternateSelectedDateRanges
		{
			get { return false; }
		}

		/// <summary>A graphics to measure with; give it back with ReleaseCachedGraphics.</summary>
		internal Graphics GetCachedGraphics()
		{
			if (this.IsHandleCreated)
				return this.CreateGraphics();

			if (measureBitmap == null)
				measureBitmap = new Bitmap(1, 1);

			return Graphics.FromImage(measureBitmap);
		}

		internal void ReleaseCachedGraphics(Graphics g)
		{
			if (g != null)
				g.Dispose();
		}

		#endregion //State

		#region Tool tips

		/// <summary>The tool tip the control shows its tips in; the views return theirs.</summary>
		protected internal virtual Infragistics.Win.ToolTip ToolTipComponent
		{
			get { return null; }
		}

		/// <summary>Sets the tool tip up for the view style; the views set theirs up.</summary>
		protected internal virtual void ConfigureToolTip()
		{
		}

		/// <summary>Returns the text of an activity's tool tip (Office2007 style) and gives the bounds the size of that text.</summary>
		internal string GetActivityToolTipTextOffice2007(object activity, ref AppearanceData appearance, ref Rectangle bounds)
		{
			string text;

			if (activity is Appointment)
				text = UltraScheduleControlBase.GetAppointmentToolTipText((Appointment)activity, true);
			else if (activity is Note)
				text = ((Note)activity).Description;
			else if (activity is Holiday)
				text = ((Holiday)activity).Name;
			else
				text = activity != null ? activity.ToString() : string.Empty;

			if (text == null)
				text = string.Empty;

			Size size = TextRenderer.MeasureText(text, this.Font);
			bounds.Width = Math.Max(size.Width, MINIMUM_ACTIVITY_TOOLTIP_WIDTH);
			bounds.Height = size.Height;

			return text;
		}

		/// <summary>Shows the text in the control's tool tip at the bounds (client coordinates).</summary>
		internal void ShowToolTip(string text, Rectangle bounds)
		{
			Infragistics.Win.ToolTip toolTip = this.ToolTipComponent;

			if (toolTip == null || string.IsNullOrEmpty(text))
				return;

			toolTip.ToolTipText = text;
			toolTip.Show(this.PointToScreen(bounds.Location));
		}

		/// <summary>The text of an appointment's tool tip: optionally its times, then its subject and location.</summary>
		internal static string GetAppointmentToolTipText(Appointment appointment, bool includeTime)
		{
			if (appointment == null)
				return string.Empty;

			StringBuilder sb = new StringBuilder();

			if (includeTime && !appointment.AllDayEvent)
			{
				sb.Append(GetFormattedAppointmentTime(appointment, false));
				sb.Append("-");
				sb.Append(GetFormattedAppointmentTime(appointment, true));
				sb.Append(" ");
			}

			sb.Append(appointment.Subject);

			if (appointment.Location != null && appointment.Location.Length > 0)
				sb.Append(" (").Append(appointment.Location).Append(")");

			return sb.ToString();
		}

		/// <summary>An appointment's start or end time in the system's short time format.</summary>
		internal static string GetFormattedAppointmentTime(Appointment appointment, bool endTime)
		{
			DateTime time = endTime ? appointment.EndDateTime : appointment.StartDateTime;

			return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
		}

		#endregion //Tool tips

		#region Click to add appointment

		/// <summary>Shows the click-to-add prompt at the rectangle in the parent element (taking it from wherever it was).</summary>
		internal static void AddClickToAddAppointmentUIElement(UIElement parentElement, Rectangle rect, bool allDayEvent, bool invalidate)
		{
			if (parentElement == null)
				return;

			if (clickToAddAppointmentElementParent != parentElement)
				RemoveClickToAddAppointmentUIElement(clickToAddAppointmentElementParent, true);

			if (clickToAddAppointmentElement == null || clickToAddAppointmentElement.Parent != parentElement)
				clickToAddAppointmentElement = new ClickToAddAppointmentUIElement(parentElement);

			clickToAddAppointmentElement.Rect = rect;
			clickToAddAllDayEvent = allDayEvent;

			if (!parentElement.ChildElements.Contains(clickToAddAppointmentElement))
				parentElement.ChildElements.Add(clickToAddAppointmentElement);

			clickToAddAppointmentElementParent = parentElement;

			if (invalidate)
				parentElement.Invalidate();
		}

		/// <summary>Takes the click-to-add prompt away from wherever it is shown.</summary>
		internal static void RemoveClickToAddAppointmentUIElement()
		{
			RemoveClickToAddAppointmentUIElement(clickToAddAppointmentElementParent, true);
		}

		/// <summary>Takes the click-to-add prompt away if the element shows it.</summary>
		internal static void RemoveClickToAddAppointmentUIElement(UIElement parentElement, bool invalidate)
		{
			if (parentElement == null || parentElement != clickToAddAppointmentElementParent)
				return;

			if (clickToAddAppointmentElement != null && !parentElement.Disposed)
				parentElement.ChildElements.Remove(clickToAddAppointmentElement);

			clickToAddAppointmentElement = null;
			clickToAddAppointmentElementParent = null;

			if (invalidate && !parentElement.Disposed)
				parentElement.Invalidate();
		}

		/// <summary>Called when the click-to-add prompt is clicked: makes an appointment on the prompt's date
		/// (an all-day event where the prompt was shown for a whole day) for the prompt's owner.</summary>
		protected internal virtual void OnClickToAddAppointmentUIElementClick(ClickToAddAppointmentUIElement element)
		{
			object dateContext = element.GetContext(typeof(DateTime));
			DateTime date;

			if (dateContext is DateTime)
				date = (DateTime)dateContext;
			else
			{
				Day day = element.GetContext(typeof(Day)) as Day;

				if (day == null)
					return;

				date = day.Date;
			}

			DateTime start = clickToAddAllDayEvent ? date.Date : date;
			DateTime end = clickToAddAllDayEvent ? date.Date.AddDays(1) : date.AddMinutes(30);

			Appointment appointment = new Appointment(start, end);
			appointment.Subject = string.Empty;
			appointment.AllDayEvent = clickToAddAllDayEvent;

			Owner owner = element.GetContext(typeof(Owner)) as Owner;
			if (owner != null)
				appointment.Owner = owner;

			this.clickToAddAppointment = this.CalendarInfo.Appointments.Add(appointment);
		}

		/// <summary>Called when the more-items indicator (Office2007) of a day is clicked; the views act on it.</summary>
		protected internal virtual void OnOffice2007MoreItemsIndicatorClick(DayView.Office2007MoreItemsIndicatorUIElement element)
		{
		}

		#endregion //Click to add appointment

		#region String helpers

		/// <summary>The text up to its first line break.</summary>
		internal static string GetFirstLineOfString(string text)
		{
			if (text == null)
				return string.Empty;

			int index = text.IndexOfAny(new char[] { '\r', '\n' });

			return index < 0 ? text : text.Substring(0, index);
		}

		/// <summary>Whether the position of a format string is inside a quoted literal or escaped.</summary>
		private static bool[] GetLiteralMap(string format)
		{
			bool[] literal = new bool[format.Length];
			char quote = '\0';

			for (int i = 0; i < format.Length; i++)
			{
				char c = format[i];

				if (quote != '\0')
				{
					literal[i] = true;
					if (c == quote)
						quote = '\0';
				}
				else if (c == '\'' || c == '"')
				{
					literal[i] = true;
					quote = c;
				}
				else if (c == '\\' && i + 1 < format.Length)
				{
					literal[i] = true;
					literal[++i] = true;
				}
			}

			return literal;
		}

		/// <summary>Replaces the text wherever it stands in the format string outside quoted or escaped literals.</summary>
		internal static void ReplaceIfNotInsideLiteralString(string find, string replace, ref string format)
		{
			if (format == null || find == null || find.Length == 0)
				return;

			bool[] literal = GetLiteralMap(format);
			StringBuilder sb = new StringBuilder(format.Length);
			int i = 0;

			while (i < format.Length)
			{
				if (!literal[i] && string.CompareOrdinal(format, i, find, 0, find.Length) == 0)
				{
					bool inside = false;
					for (int j = i; j < i + find.Length; j++)
						inside |= literal[j];

					if (!inside)
					{
						sb.Append(replace);
						i += find.Length;
						continue;
					}
				}

				sb.Append(format[i]);
				i++;
			}

			format = sb.ToString();
		}

		/// <summary>Takes the year (y) out of a date format string, outside literals.</summary>
		internal static void StripYearPortionFromFormatString(ref string format)
		{
			if (format == null)
				return;

			bool[] literal = GetLiteralMap(format);
			StringBuilder sb = new StringBuilder(format.Length);

			for (int i = 0; i < format.Length; i++)
			{
				if (literal[i] || format[i] != 'y')
					sb.Append(format[i]);
			}

			format = sb.ToString();
		}

		/// <summary>Tidies a format string that parts were taken out of: runs of white space become one,
		/// and a separator that stands twice in a row (with only white space between) stands once.</summary>
		internal static void CleanFormatString(ref string format)
		{
			if (format == null)
				return;

			bool[] literal = GetLiteralMap(format);
			StringBuilder sb = new StringBuilder(format.Length);
			char lastSeparator = '\0';

			for (int i = 0; i < format.Length; i++)
			{
				char c = format[i];

				if (literal[i] || char.IsLetterOrDigit(c))
				{
					sb.Append(c);
					lastSeparator = '\0';
				}
				else if (char.IsWhiteSpace(c))
				{
					if (sb.Length == 0 || !char.IsWhiteSpace(sb[sb.Length - 1]))
						sb.Append(c);
				}
				else
				{
					if (c == lastSeparator)
						continue;

					sb.Append(c);
					lastSeparator = c;
				}
			}

			format = sb.ToString();
		}

		/// <summary>Takes off the start and end of a format string whatever is not a format letter of the set (separators, spaces, literals).</summary>
		private static void StripLiteralsOffEnds(ref string format, string formatLetters)
		{
			if (format == null)
				return;

			bool[] literal = GetLiteralMap(format);
			int start = 0;
			int end = format.Length - 1;

			while (start <= end && (literal[start] || formatLetters.IndexOf(format[start]) < 0))
				start++;

			while (end >= start && (literal[end] || formatLetters.IndexOf(format[end]) < 0))
				end--;

			format = start > end ? string.Empty : format.Substring(start, end - start + 1);
		}

		/// <summary>Takes separators and literals off the start and end of a date format string.</summary>
		internal static void StripLiteralsOffEndsOfDateFormatString(ref string format)
		{
			StripLiteralsOffEnds(ref format, "dMyg");
		}

		/// <summary>Takes separators and literals off the start and end of a time format string.</summary>
		internal static void StripLiteralsOffEndsOfTimeFormatString(ref string format)
		{
			StripLiteralsOffEnds(ref format, "hHmstfFzK");
		}

		#endregion //String helpers
	}
}
