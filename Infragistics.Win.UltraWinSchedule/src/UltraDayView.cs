/*
 * Drives the day-view control's editing, appearance, scrolling and accessibility behaviour. It
 * ends in-place edits, forwards editor and silent text box key events to the control's handlers,
 * and resolves default border colors, tooltips and fonts from the view style. Appearance and fonts
 * are resolved in layers: application-style role before, control appearance, then role after, as
 * the component role's resolution order allows. Time-slot helpers check work hours, slot alignment
 * and first-hour slot counts; click handlers create click-to-add appointments or scroll to hidden
 * ones. A nested accessible object exposes children by virtual index: active day, then groups or
 * heading and day area, then scroll bars.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Win.UltraWinSchedule.AppStyling;
using Infragistics.Win.UltraWinScrollBar;

using DayInfo = Infragistics.Win.UltraWinSchedule.DayOfWeek;
namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Represents a control that visually displays days, Appointments and TimeSlots on a Day-by-Day view.
    /// </summary>
    public partial class UltraDayView : UltraScheduleControlBase, IUltraLicensedComponent, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner

	{
        #region Constants

        internal static readonly int MAX_ALL_DAY_EVENT_ROWS = 16;
		internal static readonly int DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT = 25;

		private static readonly ShowEditorButtons defaultShowEditorButtons = ShowEditorButtons.EditModeOnly;

		#endregion Constants

		#region Methods

		#region Private Methods

		#region Editor Events

		/// <summary>
		/// Reads the activity type before the activity is cleared, because every later step depends
		/// on editModeActivity being null afterward. Editor_OnKeyDown uses that null to tell that
		/// no edit is running.
		/// </summary>
		private void Editor_OnAfterExitEditMode(object sender, EventArgs e)
		{
			// An appointment edit unhooks the editor events here (the second argument true
			// means unhook), before the edit activity is cleared.
			if (this.editModeActivity.ActivityType == ActivityTypeEnum.Appointment)
				this.HookEditorEvents(this.AppointmentEditorResolved, true);

			// Clears the control reference on the activity object first and then drops the field,
			// so neither still points at the editor once edit mode is over.
			this.editModeActivity.EditModeControl = null;			
			this.editModeActivity = null;									

			// Marks the control element's children dirty so they are regenerated without the
			// editor. It is skipped when no control element has been created yet.
			if (this.ControlUIElement != null)
				this.ControlUIElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Passes editor key presses to the control element only while an edit is active. Once
		/// Editor_OnAfterExitEditMode has nulled editModeActivity, late key events are dropped.
		/// </summary>
		private void Editor_OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.editModeActivity == null)
				return;
			
			if (this.ControlUIElement != null)
				this.ControlUIElement.ProcessKeyDown(e);
		}

		#endregion // Editor Events

		#region ISilentTextBoxOwner

		#region OnKeyDown

		/// <summary>
		/// Key events from the silent text box go through the control's own handlers, so keys are
		/// handled the same way whether the text box or the control has focus.
		/// </summary>
		void ISilentTextBoxOwner.OnKeyDown(KeyEventArgs e)
		{
			this.OnKeyDown(e);
		}

		#endregion // OnKeyDown

		#region OnKeyPress

		void ISilentTextBoxOwner.OnKeyPress(KeyPressEventArgs e)
		{
			this.OnKeyPress(e);
		}

		#endregion // OnKeyPress

		#region OnKeyUp

		void ISilentTextBoxOwner.OnKeyUp(KeyEventArgs e)
		{
			this.OnKeyUp(e);
		}

		#endregion // OnKeyUp

		#region ShouldProcessDialogKey

		/// <summary>
		/// A key counts as a dialog key for the text box only when the control's IsInputKey rejects
		/// it. Any key the control claims as input is kept away from dialog processing.
		/// </summary>
		bool ISilentTextBoxOwner.ShouldProcessDialogKey(Keys keyData)
		{
			return false == this.IsInputKey(keyData);
		}

		#endregion // ShouldProcessDialogKey

		#endregion // ISilentTextBoxOwner

		#region UI-Related
		#region DefaultWorkingHourTimeSlotBorderColor

		/// <summary>
		/// Under VisualStudio2005 it falls back to SystemColors.ControlDark when the theme name is
		/// not yet known or is "Metallic", and otherwise uses a color-table value. Office2003 uses
		/// a fixed table color, and every other view style gets Color.Empty.
		/// </summary>
		internal virtual Color DefaultWorkingHourTimeSlotBorderColor
		{
			get
			{
				UltraCalendarLook look = this.CalendarLook;

				ViewStyle viewStyle = this.ViewStyleResolved;
				switch (viewStyle)
				{
					case ViewStyle.VisualStudio2005:
						{
							// If it is XPThemeName hasn't been computed yet, settle for the
							// SystemColors since this might only need to be set once anyway
							if (XPThemes.CurrentThemeName == null)
								return SystemColors.ControlDark;

							if (XPThemes.CurrentThemeName.Equals("Metallic"))
								return SystemColors.ControlDark;

							return VisualStudio2005ColorTable.Colors.ToolboxGroupHeaderBackColor;
						}
					case ViewStyle.Office2003:
						return Outlook2003Colors.WorkingHourTimeSlotBorderColor;
				}

				return Color.Empty;
			}
		}

		#endregion //DefaultWorkingHourTimeSlotBorderColor

		#region DefaultNonWorkingHourTimeSlotBorderColor

		/// <summary>
		/// Mirrors DefaultWorkingHourTimeSlotBorderColor but falls back to ControlDarkDark. For the
		/// VisualStudio2005 style outside the fallback cases, both properties return the same table
		/// color, so working and non-working borders differ there only under the fallback.
		/// </summary>
		internal virtual Color DefaultNonWorkingHourTimeSlotBorderColor
		{
			get
			{
				UltraCalendarLook look = this.CalendarLook;

				ViewStyle viewStyle = this.ViewStyleResolved;
				switch (viewStyle)
				{
					case ViewStyle.VisualStudio2005:
						{
							// If it is XPThemeName hasn't been computed yet, settle for the
							// SystemColors since this might only need to be set once anyway
							if (XPThemes.CurrentThemeName == null)
								return SystemColors.ControlDarkDark;

							if (XPThemes.CurrentThemeName.Equals("Metallic"))
								return SystemColors.ControlDarkDark;

							return VisualStudio2005ColorTable.Colors.ToolboxGroupHeaderBackColor;
						}
					case ViewStyle.Office2003:
						return Outlook2003Colors.NonWorkingHourTimeSlotBorderColor;
				}

				return Color.Empty;
			}
		}

		#endregion //DefaultNonWorkingHourTimeSlotBorderColor

		#region ApplyAdditionalTimeZoneOffset

		/// <summary>
		/// Converts the local date to UTC and then subtracts AdditionalTimeZoneUtcOffset. Example:
		/// local 10:00 at UTC+2 becomes 08:00 UTC; with an offset of 5 hours the result is 03:00.
		/// </summary>
		internal void ApplyAdditionalTimeZoneOffset(ref DateTime date)
		{
			DateTime universalTime = TimeZone.CurrentTimeZone.ToUniversalTime(date);
			date = universalTime.Subtract(this.AdditionalTimeZoneUtcOffset);
		}

		#endregion //ApplyAdditionalTimeZoneOffset

		#region TimeSlotsAdditionalTimeZone

		/// <summary>
		/// Created lazily on first access, using the control's current time-slot interval and true
		/// as the third constructor argument. After creation, the main element (if one exists) is
		/// asked to verify its child elements so they can pick up the new collection.
		/// </summary>
		internal TimeSlotsCollection TimeSlotsAdditionalTimeZone
		{
			get
			{
				if (this.timeSlotsAdditionalTimeZone == null)
				{
					this.timeSlotsAdditionalTimeZone = new TimeSlotsCollection(this, this.timeSlotInterval, true);

					if (this.mainElement != null)
						this.mainElement.VerifyChildElements(true);
				}

				return this.timeSlotsAdditionalTimeZone;
			}
		}

		#endregion //TimeSlotsAdditionalTimeZone

		#region TimeSlotsInFirstHour

		/// <summary>
		/// Returns the number of time slots in the hour of the first displayed time slot. For example, a DayView with an interval of 1 hour 
		/// starting at 12 am has 1 time slot in its first hour. Starting at 9:30, it has 2 time slots that will be displayed in its first hour.
		/// This is important as the first time slot may not fill an entire normal width row
		/// </summary>
		internal int TimeSlotsInFirstHour { get { return this.GetTimeSlotsInFirstHour(false); } }

		/// <summary>
		/// Returns TimeSlotsPerDescriptor when there is no logical day offset or when the
		/// additional time zone is asked for. Otherwise it counts the slots between the offset's
		/// minute and the next hour, rounding up. Example: offset 9:10 with 20-minute slots gives
		/// 50 minutes, and 50/20 = 2.5 rounds up to 3. An offset on the hour gives 60/interval.
		/// </summary>
		internal int GetTimeSlotsInFirstHour(bool additionalTimeZone)
		{
			UltraCalendarInfo calendarInfo = this.CalendarInfo;

			// Applying the additional time zone to the beginning of the table 
			// doesn't matter here because we need the initial number of time slots for the first table
			if (calendarInfo.LogicalDayOffset == TimeSpan.Zero || additionalTimeZone)
				return this.TimeSlotsPerDescriptor;
			
			// Today's date only carries the offset. Only its Minute is read, so an offset of 1:45
			// yields 45 whatever the date is.
			DateTime todayStart = DateTime.Today;
			todayStart = todayStart.Add(calendarInfo.LogicalDayOffset);

			// Determine number of minutes left to hour
			int minutesToHour = ( 60 - todayStart.Minute );

			// Determine how many time slots this will result in
			int interval = (int)this.TimeSlotInterval;
			int result = (int)Math.Ceiling( (double)minutesToHour / (double)interval );

			return result;
		}

		#endregion //TimeSlotsInFirstHour

		#region DoesAppointmentFillTimeSlotsCompletely
		/// <summary>
		/// Returns true when the start minute is a multiple of the interval and the duration,
		/// truncated to whole minutes, is also a multiple. With 30-minute slots: 9:30–10:30 gives
		/// true, a 9:15 start gives false, and 9:00–9:45 gives false because 45 % 30 = 15. A
		/// zero-length appointment on a boundary gives true. A null appointment gives false.
		/// </summary>
		internal bool DoesAppointmentFillTimeSlotsCompletely(Appointment appointment)
		{
			if (appointment == null)
				return false;

			int timeSlotInterval = (int)this.TimeSlotInterval;
			if (appointment.StartDateTime.Minute % timeSlotInterval != 0)
				return false;

			TimeSpan time = appointment.EndDateTime.Subtract(appointment.StartDateTime);
			int totalMinutes = (int)time.TotalMinutes;
			return totalMinutes % timeSlotInterval == 0;
		}
		#endregion DoesAppointmentFillTimeSlotsCompletely

		#region CreateComponentRole
		/// <summary>
		/// Creates a performs the first part of creating a UIRole instance.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new UltraDayViewRole(this);
		}

		#endregion //CreateComponentRole

		#region OnApplicationStyleChanged

		/// <summary>
		/// Called when a application style has changed. The plan is to eventually expose this publically as an overridable method but since there
		/// will be significant ramifications to this method being invoked, it will be internal initially for the feature.
		/// </summary>
		protected internal override void OnApplicationStyleChanged()
		{
			// Everything derived from the resolved appearance is marked dirty before the base
			// class handles the style change: cached heights, the column-group scrollbar and the
			// time slots. The more-items image flag is set as well.
			this.DirtyCachedHeights();
			this.DirtyColumnGroupScrollbar();

			this.DirtyTimeSlots(false);

			// Mark the cached range dirty when the theme changes, in case
			// we need to re-create the resources
			this.moreItemsImagesDirty = true;

			base.OnApplicationStyleChanged();
		}

		#endregion //OnApplicationStyleChanged

		#region IsTimeSlotInWorkingHour

		/// <summary>
		/// Only the hour and minute of the slot's start time count, and any day the calendar does
		/// not resolve as a work day for the owner returns false. The work-day start and end times
		/// are resolved per day of week and owner, and replace the defaults assigned just before
		/// the call.
		/// </summary>
		internal bool IsTimeSlotInWorkingHour(TimeSlot timeSlot, Owner owner, DateTime date)
		{
			DateTime time = new DateTime(1, 1, 1,
				timeSlot.StartTime.Hour, timeSlot.StartTime.Minute, 0);

			UltraCalendarInfo info = this.CalendarInfo;

			System.DayOfWeek dow = date.DayOfWeek;
			DayInfo dayInfo = info.DaysOfWeek[dow];
			bool isWorkDay = info.GetResolvedIsWorkDay(dow, owner);
			if (false == isWorkDay)
				return false;

			DateTime workDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
			DateTime workDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;

			info.GetResolvedWorkDayTimes(dow, owner, true, out workDayStartTime, out workDayEndTime);

			// Remove date from time so greater than or less than comparisons work correctly
			time = UltraCalendarInfo.RemoveDate(time);

			// When the start time is later than the end time, the working period wraps past
			// midnight and everything outside [end, start) is working time. For 22:00–06:00, a
			// 23:00 slot gives true, 05:30 gives true and 12:00 gives false. Otherwise the range
			// is half-open: for 9:00–17:00, a 17:00 slot gives false.
			if (workDayStartTime > workDayEndTime) // Meaning, if more than 12:00 am, day spans 2 dates
				return time >= workDayEndTime && time < workDayStartTime ? false : true;
			else
                return time >= workDayStartTime && time < workDayEndTime ? true : false;
		}
		#endregion IsTimeSlotInWorkingHour

		#region ResolveControlAppearanceHelper

		/// <summary>
		/// Each layer fills only the properties still flagged in requestedProps; a property that
		/// has been resolved has its flag cleared, as the Office2007 block below does. When there
		/// is no component role, there is no style layer and the default resolution order applies.
		/// </summary>
		internal void ResolveControlAppearanceHelper(
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			UltraDayViewRole componentRole)
		{
			// Order of each level is
			// ApplicationStyle: Role, State
			// ControlAppearance
			// ApplicationStyle: Role, State
			//
			// After that if we are still missing anything we must fall back onto
			// several tiers. Depending on view style. Only a few viewstyles will work with 
			// this currently. 
			UIRole role = componentRole != null ? componentRole.GetRole(DayViewApplicationStylingRole.DayViewControlArea) : null;
			// Control-area appearance is always resolved for the Normal role state; no hot-tracked
			// or pressed state is considered here.
			Infragistics.Win.AppStyling.RoleState state = RoleState.Normal;
			ResolutionOrderInfo resolutionOrder = componentRole != null ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.Default);

			if (role != null && resolutionOrder.UseStyleBefore)
				ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

			if (resolutionOrder.UseControlInfo && this.HasAppearance && this.appearanceHolder != null)
				this.appearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);

			if (role != null && resolutionOrder.UseStyleAfter)
				ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

			// If this is office2007, we have special behaviors for certain back and border colors
			bool isOffice2007 = this.ViewStyleResolved == ViewStyle.Office2007;

			// The color scheme is fetched only for the Office2007 view style. Otherwise scheme
			// stays null and is never read.
			Outlook2007ColorSchemeCollection schemes = isOffice2007 ? this.CalendarLook.Outlook2007ColorSchemes : null;

			Outlook2007ColorScheme scheme = isOffice2007 ? schemes.DefaultScheme : null;

			if (isOffice2007)
			{
				// The scheme colors apply only when BackColor is still requested and no earlier
				// layer has set it. In high-contrast mode, system colors are used instead.
				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
                    if (Infragistics.Win.Utilities.IsHighContrast)
						appData.BackColor = SystemColors.Window;
					else
						appData.BackColor = scheme.ControlBackColor;

						// Clearing the flag tells any later resolver that the back color is
						// settled, so it is not overwritten.
						requestedProps &= ~AppearancePropFlags.BackColor;

				}

				if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
				{
                    if (Infragistics.Win.Utilities.IsHighContrast)
						appData.BorderColor = SystemColors.ControlDark;

					else
						appData.BorderColor = scheme.ControlBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}

			
		}

		#endregion //ResolveControlAppearanceHelper

		#region ControlAreaRole

		/// <summary>
		/// Returns the control-area role taken from the day view's component role.
		/// ResolveControlAppearanceHelper and the font resolvers read that same role.
		/// </summary>
		protected internal override UIRole ControlAreaRole
		{
			get
			{
				UltraDayViewRole componentRole = this.ComponentRole as UltraDayViewRole;

				return componentRole.GetRole(DayViewApplicationStylingRole.DayViewControlArea);	
			}
		}

		#endregion //ControlAreaRole

		#region ResolveAppointmentFontProperties
		/// <summary>
		/// Runs two passes. The first uses the look's appointment appearance with the
		/// ScheduleAppointment role; the second uses the control appearance with the control-area
		/// role. The name stays with the first source that supplies one, and the size becomes the
		/// largest found in any layer. When printing with a positive printTimeSlotFontSize, that
		/// value replaces the size.
		/// </summary>
		internal void ResolveAppointmentFontProperties(ref string name, ref float largestSizeInPoints)
		{
			UltraDayViewRole componentRole = this.ComponentRole as UltraDayViewRole;
			ResolutionOrderInfo resolutionOrder = componentRole != null ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.Default);

			UIRole role = null;
			AppearanceBase controlAppearance = null;

			UltraCalendarLook look = this.CalendarLook;
			if (look.HasAppointmentAppearance)
				controlAppearance = look.AppointmentAppearance;

			role = componentRole!= null ? componentRole.GetRole(ScheduleControlBaseApplicationStylingRole.ScheduleAppointment) : null;
			ResolveFontPropertiesHelper(role, resolutionOrder, controlAppearance, ref name, ref largestSizeInPoints);

			// We also need to resolve the control level font details.
			controlAppearance = null;
			if (this.HasAppearance)
				controlAppearance = this.Appearance;

			role = componentRole != null ? componentRole.GetRole(DayViewApplicationStylingRole.DayViewControlArea) : null;
			ResolveFontPropertiesHelper(role, resolutionOrder, controlAppearance, ref name, ref largestSizeInPoints);

			if (this.IsPrint && this.printTimeSlotFontSize > 0f)
				largestSizeInPoints = this.printTimeSlotFontSize;
		}
		#endregion ResolveAppointmentFontProperties

		#region ResolveDayHeaderFontProperties
		/// <summary>
		/// Works like ResolveAppointmentFontProperties but uses the day-header appearance and the
		/// ScheduleDayHeader role for the first pass, and it has no print override.
		/// </summary>
		internal void ResolveDayHeaderFontProperties(ref string name, ref float largestSizeInPoints)
		{
			UltraDayViewRole componentRole = this.ComponentRole as UltraDayViewRole;
			ResolutionOrderInfo resolutionOrder = componentRole != null ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.Default);

			UIRole role = null;
			AppearanceBase controlAppearance = null;

			UltraCalendarLook look = this.CalendarLook;
			if (look.HasDayHeaderAppearance)
				controlAppearance = look.DayHeaderAppearance;

			role = componentRole != null ? componentRole.GetRole(ScheduleControlBaseApplicationStylingRole.ScheduleDayHeader) : null;
			ResolveFontPropertiesHelper(role, resolutionOrder, controlAppearance, ref name, ref largestSizeInPoints);

			// We also need to resolve the control level font details.
			controlAppearance = null;
			if (this.HasAppearance)
				controlAppearance = this.Appearance;

			role = componentRole != null ? componentRole.GetRole(DayViewApplicationStylingRole.DayViewControlArea) : null;
			ResolveFontPropertiesHelper(role, resolutionOrder, controlAppearance, ref name, ref largestSizeInPoints);
		}
		#endregion ResolveDayHeaderFontProperties

		#region ResolveFontPropertiesHelper
		/// <summary>
		/// Each enabled layer starts from a fresh AppearanceData with a full FontThemes request, so
		/// every layer contributes a size to the maximum and no earlier layer can block a later
		/// one. Control appearance is merged only when it has at least one font property set.
		/// </summary>
		private void ResolveFontPropertiesHelper(UIRole role, ResolutionOrderInfo resolutionOrder, AppearanceBase controlAppearance, ref string name, ref float largestSizeInPoints)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontThemes;

			if (resolutionOrder.UseStyleBefore)
			{
				ApplicationStylingUtilities.ResolveAppearance(role, Infragistics.Win.AppStyling.RoleState.Normal, ref appData, ref requestedProps);
				UltraDayView.ResolveFontPropertiesForMaxHeight(ref appData, ref requestedProps, ref name, ref largestSizeInPoints);
			}

			if (resolutionOrder.UseControlInfo)
			{
				appData = new AppearanceData();
				requestedProps = AppearancePropFlags.FontThemes;

				if (controlAppearance != null && controlAppearance.HavePropertiesBeenSet(requestedProps))
					controlAppearance.MergeData(ref appData, ref requestedProps);

				UltraDayView.ResolveFontPropertiesForMaxHeight(ref appData, ref requestedProps, ref name, ref largestSizeInPoints);
			}

			if (resolutionOrder.UseStyleAfter)
			{
				appData = new AppearanceData();
				requestedProps = AppearancePropFlags.FontThemes;

				ApplicationStylingUtilities.ResolveAppearance(role, Infragistics.Win.AppStyling.RoleState.Normal, ref appData, ref requestedProps);
				UltraDayView.ResolveFontPropertiesForMaxHeight(ref appData, ref requestedProps, ref name, ref largestSizeInPoints);
			}
		}
		/// <summary>
		/// Replaces the name only when it is null, or when it is empty and the FontName request
		/// flag has been cleared, meaning a layer resolved a name. The size can only grow, and only
		/// after FontForceResolution has been cleared. Example: layer sizes 8, 10 and 9 leave 10.
		/// </summary>
		private static void ResolveFontPropertiesForMaxHeight(ref AppearanceData appData, ref AppearancePropFlags requestedProps, ref string name, ref float largestSizeInPoints)
		{
            if (name == null || (name.Length == 0 && (((long)requestedProps & (long)AppearancePropFlags.FontName) == 0)))
				name = appData.FontData.Name;

			if (((long)requestedProps & (long)AppearancePropFlags.FontForceResolution) == 0)
				largestSizeInPoints = Math.Max(largestSizeInPoints, appData.FontData.SizeInPoints);
		}
		#endregion ResolveFontPropertiesHelper

		#region SpansMultipleTimeSlots
		/// <summary>
		/// Returns true only when the whole-minute duration is strictly longer than one interval.
		/// With 30-minute slots, a 30-minute appointment gives false and a 31-minute one gives
		/// true. Alignment is not considered: 9:15–9:45 gives false. A null appointment gives
		/// false.
		/// </summary>
		internal static bool SpansMultipleTimeSlots(Appointment appointment, TimeSlotInterval timeSlotInterval)
		{
			if (appointment == null)
				return false;

			TimeSpan time = appointment.EndDateTime.Subtract(appointment.StartDateTime);
            bool isGreater = (int)time.TotalMinutes > (int)timeSlotInterval;
			return isGreater;
		}
		#endregion SpansMultipleTimeSlots

		#region ConfigureToolTip
		/// <summary>
		/// Every view style gets AutoPopDelay 0. Office2007 uses a balloon tip with a 250 ms delay.
		/// All other styles use a standard tooltip with system Info colors, a single-line border
		/// and a 750 ms delay.
		/// </summary>
		protected internal override void ConfigureToolTip()
		{
			Infragistics.Win.ToolTip toolTip = this.ToolTip;
			ViewStyle viewStyle = this.ViewStyleResolved;

			toolTip.InitialDelay = 750;
			toolTip.AutoPopDelay = 0;

			switch (viewStyle)
			{
				case ViewStyle.Office2007:
					toolTip.DisplayStyle = ToolTipDisplayStyle.BalloonTip;
					toolTip.InitialDelay = 250;
					break;
				default:
					toolTip.DisplayStyle = ToolTipDisplayStyle.StandardTooltip;
					toolTip.BackColor = SystemColors.Info;
					toolTip.ForeColor = SystemColors.InfoText;
					toolTip.BorderStyle = ToolTipBorderStyle.FixedSingle;
					toolTip.InitialDelay = 750;
					break;
			}
		}
		#endregion ConfigureToolTip

		#region ToolTipComponent

		protected internal override Infragistics.Win.ToolTip ToolTipComponent
		{
			get
			{
				return this.ToolTip;
			}
		}
		#endregion //ToolTipComponent

		#region ResolveGeneralAppearance

		/// <summary>
		/// Passes the schedule control role to the shared helper. If the role is not an
		/// UltraDayViewRole, the cast yields null and the helper falls back to the default order
		/// with no style role.
		/// </summary>
		protected internal override void ResolveGeneralAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			this.ResolveControlAppearanceHelper(
				ref appData,
				ref requestedProps,
				this.ScheduleControlRole as UltraDayViewRole);
		}

		#endregion //ResolveGeneralAppearance

		#endregion UI-Related

		#region OnClickToAddAppointmentUIElementClick

		/// <summary>
		/// Returns without doing anything unless the element carries a DateTime context, and it
		/// also stops if the ActiveOwner setter does not accept the clicked owner. Inside a time
		/// slot, it adds an appointment one interval long to the calendar: clicking the 10:00 slot
		/// with 30-minute slots gives 10:00–10:30. Outside a time slot, the base class handles the
		/// click.
		/// </summary>
		protected internal override void OnClickToAddAppointmentUIElementClick(ClickToAddAppointmentUIElement element)
		{
			Owner owner = element.GetContext(typeof(Owner)) as Owner;
			object dateContext = element.GetContext(typeof(DateTime));
			DateTime date = DateTime.Today;

			if (dateContext is DateTime)
				date = (DateTime)dateContext;
			else
				return;

			if (owner != this.ActiveOwner)
			{
				this.ActiveOwner = owner;

				// The owner could not be activated
				if (owner != this.ActiveOwner)
					return;
			}

			TimeSlotUIElement timeSlotElement = element.GetAncestor(typeof(TimeSlotUIElement)) as TimeSlotUIElement;
			if (timeSlotElement != null)
			{
				DateTime startDateTime = timeSlotElement.StartDateTime;
				DateTime endDateTime = startDateTime.AddMinutes((int)this.TimeSlotInterval);

				Appointment appointment = new Appointment(startDateTime, endDateTime);
				appointment.Subject = string.Empty;
				appointment.AllDayEvent = false;
				appointment.Owner = owner;

				UltraCalendarInfo calendarInfo = this.CalendarInfo;
				this.clickToAddAppointment = calendarInfo.Appointments.Add(appointment);
			}
			else
				base.OnClickToAddAppointmentUIElementClick(element);

			// Starts in-place editing of whatever appointment clickToAddAppointment holds, for the
			// clicked date. The click-to-add element is then removed; early returns leave it in
			// place.
			if (this.clickToAddAppointment != null)
				this.InPlaceApptEditManager.StartEdit(this.clickToAddAppointment, date, false, true, true);

			UltraScheduleControlBase.RemoveClickToAddAppointmentUIElement(UltraScheduleControlBase.clickToAddAppointmentElementParent, true);
		}

		#endregion //OnClickToAddAppointmentUIElementClick

		#region OnOffice2007MoreItemsIndicatorClick

		/// <summary>
		/// Scrolls so that hidden timed appointments of the indicator's logical day and owner come
		/// into view. Going up, the first visible non-all-day appointment's start slot becomes the
		/// first visible slot. Going down, the last one's end slot is brought to the bottom of the
		/// view.
		/// </summary>
		protected internal override void OnOffice2007MoreItemsIndicatorClick(Office2007MoreItemsIndicatorUIElement element)
		{
			if (element == null)
				return;

			UltraCalendarInfo calendarInfo = this.CalendarInfo;
			DateTime date = element.Date;
			bool up = element.Up;
			Owner owner = element.Owner;

			DateTime logicalDayStart = date.Date;
			DateTime logicalDayEnd = date.Date;
			calendarInfo.GetLogicalDayExtent(date, out logicalDayStart, out logicalDayEnd);

			AppointmentsSubsetCollection appointments = calendarInfo.GetAppointmentsInRange(logicalDayStart, logicalDayEnd, owner);
			int count = appointments.Count;
			// Nothing is scrolled when the day has no appointments. If every appointment is hidden
			// or all-day, timeSlot stays null and the view is also left unchanged.
			if (count == 0)
				return;

			TimeSlot timeSlot = null;

			if (up)
			{
				// Find the first visible appointment that is not an all day event
				for (int i = 0; i < count; i++)
				{
					Appointment appointment = appointments[i];
					if (appointment.VisibleResolved && !appointment.AllDayEvent)
					{
						// An appointment that started on an earlier date is taken to start at the
						// first slot. Likewise, going down, one that ends on a later date is taken
						// to end at the last slot.
						if (appointment.StartDateTime.Date < date)
							timeSlot = this.TimeSlots[0];
						else
							timeSlot = this.GetTimeSlotFromTime(appointment.StartDateTime);

						break;
					}
				}
			}
			else
			{
				// Find the last visible appointment that is not an all day event
				for (int i = count - 1; i >= 0; i--)
				{
					Appointment appointment = appointments[i];
					if (appointment.VisibleResolved && !appointment.AllDayEvent)
					{
						if (appointment.EndDateTime.Date > date)
							timeSlot = this.TimeSlots[this.TimeSlots.Count - 1];
						else
							timeSlot = this.GetTimeSlotFromTime(appointment.EndDateTime);

						break;
					}
				}
			}

			if (timeSlot != null)
			{
				if (up)
				{
					this.FirstVisibleTimeSlot = timeSlot;
					return;
				}

				// Places the end slot just below the view. Example: with 20 visible slots and end
				// slot 40, the first visible slot is 20, showing 20–39. If the end slot is the
				// last of 48 (index 47), 27 is bumped to 28 so that slots 28–47 show the final
				// slot; Math.Min keeps the result at or before the end slot.
				int visibleTimeSlots = this.TotalVisibleTimeSlots;
				int firstIndex = Math.Max(0, timeSlot.Index - visibleTimeSlots);

				if (timeSlot.Index == this.TimeSlots.Count - 1)
					firstIndex = Math.Min(timeSlot.Index, firstIndex + 1);

				this.FirstVisibleTimeSlot = this.TimeSlots[firstIndex];
			}
		}

		#endregion //OnOffice2007MoreItemsIndicatorClick

		#endregion //Private Methods

		#endregion //Methods
        
		#region Events

		#endregion

		#region Properties
	
		#region Public Properties

		#region Behavior

		#region ShowClickToAddIndicator

		/// <summary>
		/// This property allows users to show a visual indicator signifying that a Time Slot provides an indicator for 
		/// clicking to add an appointment. If the ViewStyle properpty is set to a value of Office2007, the indicator will be visible for the selected date by default, otherwise
		/// it will default to false.
		/// </summary>
		[LocalizedDescription("UltraMonthViewSingleBase_P_ShowClickToAddIndicator")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean ShowClickToAddIndicator
		{
			get { return this.showClickToAddIndicator; }
			set
			{
				// The property change is announced only when the value actually changes.
				if (value != this.showClickToAddIndicator)
				{
					this.showClickToAddIndicator = value;

					this.NotifyPropChange(PropertyIds.ShowClickToAddIndicator);
				}
			}
		}

		/// <summary>
		/// Retruns a bool indicating whether the ShowClickToAddIndicator property should be serialized
		/// </summary>
		/// <returns>True if the ShowClickToAddIndicator property should be serialized</returns>
		protected bool ShouldSerializeShowClickToAddIndicator()
		{			
			// Only a non-Default value is written out by the designer.
			return this.ShowClickToAddIndicator != Infragistics.Win.DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the ShowClickToAddIndicator to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowClickToAddIndicator()
		{
            this.ShowClickToAddIndicator = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns a bool indicating whether or not the ShowClickToAddIndicator should be drawn.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool ShowClickToAddIndicatorResolved
		{
			// Default resolves to true only under the Office2007 view style. Explicit True or
			// False are returned as set.
			get
			{
				switch (this.ShowClickToAddIndicator)
				{
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.Default:
						return this.ViewStyleResolved == ViewStyle.Office2007;
					case DefaultableBoolean.False:
						return false;
				}
				return false;
			}
			
		}

		#endregion //ShowClickToAddIndicator

		#endregion Behavior

		#endregion //Public Properties		
	
		#region Internal Properties	

		#region IsDraggingOrResizingActivity

		/// <summary>
		/// A drag counts whenever drag data exists. Resize data counts only while its Resizing flag
		/// is set, because the object can exist when no resize is in progress.
		/// </summary>
		protected internal override bool IsDraggingOrResizingActivity
		{
			get
			{
				if (this.appointmentDragData != null)
					return true;

				if (this.AppointmentResizeData != null && this.AppointmentResizeData.Resizing)
					return true;

				return false;
			}
		}

		#endregion IsDraggingOrResizingActivity

        /// <summary>
        /// Grouping counts as in effect for any GroupingStyle other than NoGrouping. The accessible
        /// object uses this to choose between group children and the heading and day-area pair.
        /// </summary>
        internal bool IsAppointmentGroupingInEffect
        {
            get
            {
                DayViewGroupingStyle groupingStyle = this.GroupingStyle;

                return groupingStyle != DayViewGroupingStyle.NoGrouping;
            }
        }

		#endregion //Internal Properties
        
		#region CreateAccessibilityInstance
		/// <summary>
		/// Creates a new instance of the class that implements the AccessibleObject that will be used for this control.
		/// </summary>
		protected override AccessibleObject CreateAccessibilityInstance() 
		{
			return new DayViewAccessibleObject( this );
		}
		#endregion //CreateAccessibilityInstance

		#endregion //Properties	
    
		#region IFocusableItemProvider Members

		/// <summary>
		/// Returns the pivot object stored for the requested kind of item. Any other enum value
		/// returns null.
		/// </summary>
		internal object GetFocusableItem(DayViewFocusableItem focusableItem)
		{
			switch (focusableItem)
			{
				case DayViewFocusableItem.SelectableTimeSlot:
					return this.timeSlotPivot;
				case DayViewFocusableItem.Appointment:
					return this.appointmentPivot;
				case DayViewFocusableItem.Holiday:
					return this.holidayPivot;
				case DayViewFocusableItem.VisibleDay:
					return this.visibleDayPivot;

			}

			return null;
		}

		#endregion
    
        #region DayViewAccessibleObject
        internal partial class DayViewAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            #region Member Variables

            /// <summary>
            /// The day view whose state and elements this accessible object reports on.
            /// </summary>
            private UltraDayView dayView;

            #endregion //Member Variables

            #region Constructor
            public DayViewAccessibleObject(UltraDayView dayView)
                : base(dayView)
            {
                this.dayView = dayView;
            }
            #endregion //Constructor

            #region Methods

            #region GetChild

            /// <summary>
            /// Children follow a fixed virtual order. Example with no grouping and a vertical bar:
            /// 0 active day, 1 heading, 2 day area, 3 vertical bar, 4 horizontal bar. With
            /// grouping, the groups take the indexes after 0. Index 0 is null unless the control
            /// contains focus.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                if (index == 0)
                    return this.ActiveDayAccessibleInstance;

                int virtualIndex = index - 1;
                bool groupingInEffect = this.dayView.IsAppointmentGroupingInEffect;

                if (groupingInEffect)
                {
                    int groupCount = this.dayView.InViewGroupCount;

                    if (virtualIndex >= 0 && virtualIndex < groupCount)
                    {
                        MainUIElement main = this.MainElement;
                        GroupUIElement indexGroupElement = GetChildUIElement(main, typeof(GroupUIElement), virtualIndex) as GroupUIElement;

                        if (indexGroupElement == null)
                            return null;

                        return indexGroupElement.AccessibilityInstance;
                    }
                    virtualIndex -= groupCount;
                }
                else
                {
                    if (virtualIndex == 0)
                    {
                        HeadingAreaUIElement headerElement = this.HeadingAreaElement;

                        if (null == headerElement)
                            return null;

                        return headerElement.AccessibilityInstance;
                    }

                    if (virtualIndex == 1)
                    {
                        DayAreaUIElement areaElement = this.DayAreaElement;

                        if (null == areaElement)
                            return null;

                        return areaElement.AccessibilityInstance;
                    }
                    virtualIndex -= 2;
                }

                // A shown vertical scroll bar takes the first slot and lowers virtualIndex, so the
                // second check only matches the slot after it.
                if (this.dayView.NeedTimeSlotScrollBar)
                {
                    if (virtualIndex == 0)
                    {
                        ScrollBarUIElement vsb = this.VerticalScrollBarElement;
                        if (null == vsb)
                            return null;
                        return vsb.AccessibilityInstance;
                    }
                    virtualIndex--;
                }

                // The horizontal slot is returned whenever it is the next index, without checking
                // NeedColumnGroupScrollBar. A missing element yields null.
                if (virtualIndex == 0)
                {
                    virtualIndex--;
                    ScrollBarUIElement hsb = this.HorizontalScrollBarElement;
                    if (null == hsb)
                        return null;
                    return hsb.AccessibilityInstance;
                }

                return null;
            }

            #endregion //GetChild

            #region GetChildCount

            /// <summary>
            /// Counts 1 for the active-day slot, plus the in-view groups (or 2 without grouping),
            /// plus one for each scroll bar that is needed. Example: 3 groups with both bars gives
            /// 1 + 3 + 2 = 6, so indexes 0–5 are valid.
            /// </summary>
            public override int GetChildCount()
            {
                int count = 1;
                bool groupingInEffect = this.dayView.IsAppointmentGroupingInEffect;

                //Groups
                int areaCount = groupingInEffect ? this.dayView.InViewGroupCount : 2;

                bool needVSB = this.dayView.NeedTimeSlotScrollBar;
                bool needHSB = this.dayView.NeedColumnGroupScrollBar;
                int scrollBarCount = needVSB && needHSB ? 2 : (needVSB || needHSB ? 1 : 0);

                return count + areaCount + scrollBarCount;
            }

            #endregion //GetChildCount

            #region GetFocused

            /// <summary>
            /// While the control has focus, the active day's accessible object decides what is
            /// focused. If there is no such object, or the control is not focused, the focused
            /// child control is reported instead.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if (this.dayView.Focused)
                {
                    AccessibleObject dayAccessibility = this.ActiveDayAccessibleInstance;

                    if (null != dayAccessibility)
                        return dayAccessibility.GetFocused();
                }

                return this.GetFocusedChildControl();
            }

            #endregion //GetFocused

            #region GetSelected

            /// <summary>
            /// Follows the same path as GetFocused, but asks the active day for its selected
            /// object.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                if (this.dayView.Focused)
                {
                    AccessibleObject dayAccessibility = this.ActiveDayAccessibleInstance;

                    if (null != dayAccessibility)
                        return dayAccessibility.GetSelected();
                }

                return this.GetFocusedChildControl();
            }

            #endregion //GetSelected

            #region HitTest

            /// <summary>
            /// Checks child controls first, then the base element hit test. The main element is
            /// tested only when the base returns this object itself, that is, when no more specific
            /// element was found.
            /// </summary>
            public override AccessibleObject HitTest(int x, int y)
            {
                //First check if a child control of this one contains the passed in coordinates
                AccessibleObject child = this.GetChildControlAccessibleObject(x, y);
                if (null != child)
                    return child;

                //Next, check the elements
                AccessibleObject retVal = base.HitTest(x, y);
                if (retVal != this)
                    return retVal;

                UltraDayView owner = this.Owner as UltraDayView;
                if (owner == null)
                    return null;

                UIElement mainElement = owner.UIElement;

                if (mainElement == null)
                    return null;

                return mainElement.HitTest(x, y);
            }

            #endregion //HitTest

            #region Navigate

            /// <summary>
            /// FirstChild returns index 1, skipping the active-day slot at index 0. LastChild uses
            /// GetChildCount() - 1, so it follows whichever scroll bars are counted.
            /// </summary>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(1);
                    case AccessibleNavigation.LastChild:
                        int childCount = this.GetChildCount();
                        return this.GetChild(childCount - 1);
                    default:
                        return base.Navigate(navdir);
                }
            }

            #endregion //Navigate

            #region GetChildUIElement
            /// <summary>
            /// The index counts only the direct children that match. A child matches when its type
            /// equals the requested type or when the requested type derives from the child's type.
            /// Example: asking for a GroupUIElement at index 1 returns the second matching child. A
            /// null parent or an index past the matches gives null.
            /// </summary>
            internal static UIElement GetChildUIElement(UIElement parentElement, Type typeofChild, int index)
            {
                if (parentElement == null)
                    return null;

                UIElementsCollection childElements = parentElement != null ? parentElement.ChildElements : null;

                int count = childElements != null ? childElements.Count : 0;

                int idx = -1;

                for (int i = 0; i < count; i++)
                {
                    UIElement child = childElements[i];

                    if (child.GetType() == typeofChild || typeofChild.IsSubclassOf(child.GetType()))
                    {
                        idx++;

                        if (idx == index)
                            return child;
                    }
                }

                return null;
            }
            #endregion //GetChildUIElement

            #region GetChildUIElements
            /// <summary>
            /// Collects the matching elements into a new list through GetDescendantUIElements,
            /// passing false as its last argument.
            /// </summary>
            internal static System.Collections.ArrayList GetChildUIElements(UIElement parentElement, Type typeofChild)
            {
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                UltraDayView.DayViewAccessibleObject.GetDescendantUIElements(parentElement, typeofChild, ref list, false);

                return list;

            }
            #endregion //GetChildUIElements

            #endregion //Methods

            #region Properties

            #region ActiveDayAccessibleInstance

            /// <summary>
            /// Null unless the control contains focus, the calendar has an active day and the
            /// control element exists. For the DateWithinOwner and OwnerWithinDate grouping styles,
            /// the active owner is added to the search context, because the date alone would fit
            /// several day elements.
            /// </summary>
            private AccessibleObject ActiveDayAccessibleInstance
            {
                get
                {

                    if (false == this.dayView.ContainsFocus)
                        return null;

                    UltraCalendarInfo calendarInfo = this.dayView.CalendarInfo;

                    Day activeDay = calendarInfo.ActiveDay;
                    if (activeDay == null)
                        return null;

                    UIElement controlElement = this.dayView.ControlUIElement;
                    if (controlElement == null)
                        return null;

                    bool useOwner = this.dayView.GroupingStyle == DayViewGroupingStyle.DateWithinOwner || this.dayView.GroupingStyle == DayViewGroupingStyle.OwnerWithinDate;

                    Owner owner = useOwner ? this.dayView.ActiveOwner : null;
                    object[] context = useOwner && owner != null ? new object[] { activeDay.Date, owner } : new object[] { activeDay.Date };

                    DayUIElement dayElement = controlElement.GetDescendant(typeof(DayUIElement), context) as DayUIElement;
                    if (null == dayElement)
                        return null;

                    return dayElement.AccessibilityInstance;
                }
            }

            #endregion //ActiveDayAccessibleInstance

            #region Description
            /// <summary>
            /// Combines the localized display name with this object's Name in the format "display
            /// (name)".
            /// </summary>
            public override string Description
            {
                get
                {
                    string declaringType = SR.GetString("DayViewAccessibleObject_DisplayName");

                    string desc = string.Format("{0} ({1})", declaringType, this.Name);

                    return desc;

                }
            }
            #endregion //Description

            #region Name
            /// <summary>
            /// Uses the name set on the accessible object when it is non-empty, and otherwise the
            /// control's Name.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (null != name && name.Length > 0)
                        return name;

                    return this.dayView.Name;
                }
                set
                {
                    base.Name = value;
                }
            }
            #endregion //Name

            #region Role
            /// <summary>
            /// Reports Grouping unless the control's AccessibleRole has been set to a non-default
            /// value, in which case the base role is used.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return this.dayView.AccessibleRole != AccessibleRole.Default ? base.Role : AccessibleRole.Grouping;
                }
            }
            #endregion //Role

            #region State
            /// <summary>
            /// A disabled control is only Unavailable. An enabled, visible control is Focusable,
            /// plus Focused when it has focus. An enabled, hidden control is Invisible. Empty
            /// bounds add Offscreen in every case.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    if (false == this.dayView.Enabled)
                        state |= AccessibleStates.Unavailable;
                    else if (this.dayView.Visible)
                    {
                        state |= AccessibleStates.Focusable;

                        if (this.dayView.Focused)
                            state |= AccessibleStates.Focused;
                    }
                    else
                        state |= AccessibleStates.Invisible;

                    if (this.Bounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }
            #endregion //State

            #endregion //Properties
        }
        #endregion //DayViewAccessibleObject
    }
}
