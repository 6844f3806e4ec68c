// Stand-in for the absent parts of the Infragistics schedule's day view: the types of the day view
// that the day view's own files name (time slots, grouping, focusable items, the day view's UI
// elements), written from those callers. Each does the plain work its callers ask of it.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: how the day view groups its columns by date and owner.</summary>
	public enum DayViewGroupingStyle
	{
		NoGrouping = 0,
		DateWithinOwner = 1,
		OwnerWithinDate = 2,
		None = NoGrouping,
	}

	/// <summary>Stand-in: which time slots get a label in the time slot descriptor.</summary>
	public enum TimeSlotDescriptorLabelStyle
	{
		Default = 0,
		HourOnly = 1,
		EveryTimeSlot = 2,
		Alternating = 3,
	}

	/// <summary>Stand-in: the kinds of item the day view keeps a pivot (focus) for.</summary>
	public enum DayViewFocusableItem
	{
		SelectableTimeSlot = 0,
		Appointment = 1,
		Holiday = 2,
		VisibleDay = 3,
	}

	/// <summary>Stand-in: the side an all day event is being resized from.</summary>
	public enum ResizeDirection
	{
		Undefined = 0,
		Left = 1,
		Right = 2,
	}

	/// <summary>Stand-in: the states of the day view that the key mappings test.</summary>
	[Flags]
	public enum UltraDayViewState : long
	{
		None = 0,
		AppointmentInEdit = 0x1,
		AppointmentsSelected = 0x2,
		TimeSlotSelected = 0x4,
		VisibleDaySelected = 0x8,
		DraggingAppointments = 0x10,
		ResizingAppointment = 0x20,
		SelectingTimeSlots = 0x40,
		NextDayIsInMinMaxRange = 0x80,
		PreviousDayIsInMinMaxRange = 0x100,
		Grouping = 0x200,
		ActiveOwnerLocked = 0x400,
		AutoAppointmentCreate = 0x800,
	}

	/// <summary>Stand-in: the actions that keys perform on the day view.</summary>
	public enum UltraDayViewAction
	{
		SameTimeSlotsNextDayForSelectedAppointments,
		SameTimeSlotsPreviousDayForSelectedAppointments,
		PreviousTimeSlotForFirstSelectedAppointment,
		NextTimeSlotForLastSelectedAppointment,
		SameTimeSlotNextDay,
		SameTimeSlotPreviousDay,
		SameTimeSlotNextColumn,
		SameTimeSlotPreviousColumn,
		PreviousTimeSlot,
		NextTimeSlot,
		FirstWorkingHourTimeSlot,
		LastWorkingHourTimeSlot,
		PageUp,
		PageDown,
		NextVisibleDay,
		PreviousVisibleDay,
		NextColumn,
		PreviousColumn,
		DeleteSelectedAppointments,
		EndCurrentEditSaveChanges,
		EndCurrentEditDiscardChanges,
		EnterEditMode,
		CreateAppointmentAndEnterEditMode,
	}

	/// <summary>Stand-in: the day view's events, as FireEvent names them.</summary>
	public enum DayViewEventIds
	{
		BeforeAppointmentResized,
		AfterAppointmentResized,
	}

	/// <summary>Stand-in: how the column scroll bar scrolls when grouping is in effect.</summary>
	public enum DayViewColumnScrolling
	{
		Default = 0,
		ColumnsWithinGroups = 1,
		ColumnsAcrossGroups = 2,
	}

	/// <summary>Stand-in: why a selectable time slot was made.</summary>
	public enum SelectableTimeSlotType
	{
		TimeSlotSelection = 0,
		AppointmentResizing = 1,
	}

	/// <summary>Stand-in: one mapping of a key to an UltraDayView action.</summary>
	public partial class UltraDayViewKeyActionMapping : KeyActionMappingBase
	{
		public UltraDayViewKeyActionMapping(Keys keyCode, UltraDayViewAction actionCode)
			: this(keyCode, actionCode, UltraDayViewState.None, UltraDayViewState.None, SpecialKeys.None, SpecialKeys.None) { }

		public UltraDayViewKeyActionMapping(Keys keyCode, UltraDayViewAction actionCode, UltraDayViewState stateDisallowed)
			: this(keyCode, actionCode, stateDisallowed, UltraDayViewState.None, SpecialKeys.None, SpecialKeys.None) { }

		public UltraDayViewKeyActionMapping(Keys keyCode, UltraDayViewAction actionCode, UltraDayViewState stateDisallowed, UltraDayViewState stateRequired)
			: this(keyCode, actionCode, stateDisallowed, stateRequired, SpecialKeys.None, SpecialKeys.None) { }

		public UltraDayViewKeyActionMapping(Keys keyCode, UltraDayViewAction actionCode, UltraDayViewState stateDisallowed, UltraDayViewState stateRequired, SpecialKeys specialKeysDisallowed)
			: this(keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, SpecialKeys.None) { }

		public UltraDayViewKeyActionMapping(Keys keyCode, UltraDayViewAction actionCode, UltraDayViewState stateDisallowed, UltraDayViewState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
			: base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired) { }
	}

	/// <summary>Stand-in: sets of appearance flags that the day view asks for.</summary>
	internal static class AppearanceConstants
	{
		/// <summary>Every rendering property except the image ones.</summary>
		internal const AppearancePropFlags NoDataOrImageFlags = AppearancePropFlags.AllRender &
			~(AppearancePropFlags.Image | AppearancePropFlags.ImageAlpha | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |
			AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundAlpha | AppearancePropFlags.ImageBackgroundStyle |
			AppearancePropFlags.ImageBackgroundOrigin | AppearancePropFlags.ImageBackgroundStretchMargins | AppearancePropFlags.ImageBackgroundDisabled);
	}

	/// <summary>Stand-in: the Outlook 2003 colours the day view falls back on.</summary>
	internal static class Outlook2003Colors
	{
		internal static readonly Color WorkingHourTimeSlotBorderColor = Color.FromArgb(255, 244, 188);
		internal static readonly Color NonWorkingHourTimeSlotBorderColor = Color.FromArgb(243, 228, 177);
	}

	/// <summary>Stand-in: a time slot of the day view (a span of the logical day).</summary>
	public partial class TimeSlot
	{
	}

	/// <summary>Stand-in: the time slots of the day view.</summary>
	public partial class TimeSlotsCollection
	{
	}

	/// <summary>Stand-in: a time slot on a given date and owner, as a selectable item.</summary>
	public partial class SelectableTimeSlot
	{
	}

	/// <summary>Stand-in: draws a clock face for a time.</summary>
	public partial class Clock
	{
	}

	/// <summary>Stand-in: the symbol glyphs (recurrence, reminder) of an appointment.</summary>
	public partial class SymbolCharactersUIElement : UIElement
	{
	}
}

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>Stand-in: the control's root element for the day view.</summary>
	public partial class UltraDayViewUIElement : ControlUIElementBase
	{
	}

	/// <summary>Stand-in: a group of columns (one date or one owner) when grouping is in effect.</summary>
	public partial class GroupUIElement : UIElement
	{
	}

	/// <summary>Stand-in: the area that holds the day columns.</summary>
	public partial class DayAreaUIElement : UIElement
	{
	}

	/// <summary>Stand-in: the area that holds the day headers.</summary>
	public partial class HeadingAreaUIElement : UIElement
	{
	}

	/// <summary>Stand-in: the header of one visible day.</summary>
	public partial class DayHeaderUIElement : UIElement
	{
	}

	/// <summary>Stand-in: one column in view (a date, and an owner when grouping).</summary>
	public partial class InViewColumn
	{
	}

	/// <summary>Stand-in: the columns in view.</summary>
	public partial class InViewColumnsCollection
	{
	}

	/// <summary>Stand-in: shows the location text of an appointment.</summary>
	public partial class AppointmentLocationTextUIElement : TextUIElement
	{
	}

	/// <summary>Stand-in: shows that an all day event continues before or after the visible days.</summary>
	public partial class DateContinuationUIElement : UIElement
	{
	}

	/// <summary>Stand-in: the hour label of a time slot descriptor.</summary>
	public partial class HourUIElement : TextUIElement
	{
	}

	/// <summary>Stand-in: the column of time slot descriptors.</summary>
	public partial class TimeSlotDescriptorAreaUIElement : UIElement
	{
	}

	/// <summary>Stand-in: holds the time slot descriptor areas (main and additional time zone).</summary>
	public partial class TimeSlotDescriptorAreaContainerUIElement : UIElement
	{
	}
}
