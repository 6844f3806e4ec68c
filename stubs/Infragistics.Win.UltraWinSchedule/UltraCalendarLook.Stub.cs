// Stand-in for Infragistics' UltraWinSchedule: the half of UltraCalendarLook that UltraWinSchedule lacks (its
// constructors, the appearance store behind the Get/Set/Has/Reset helpers that UltraWinSchedule's
// UltraCalendarLook.cs calls, ViewStyle, the Today and WeekHeader appearances and the
// CalendarLookChanged event) plus the types these name. Written from the callers (UltraWinSchedule's
// UltraCalendarLook.cs and TalraBex.ControlLib CalendarAndDate / StartEndDateCalendar): appearances keep their values
// and a change of any of them is reported through CalendarLookChanged.
using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: handles UltraCalendarLook.CalendarLookChanged.</summary>
	public delegate void CalendarLookChangedEventHandler(object sender, CalendarLookChangedEventArgs e);

	public partial class UltraCalendarLook
	{
		private AppearancesCollection appearances;
		private AppearanceBase[] appearanceHolders = new AppearanceBase[Enum.GetValues(typeof(CalendarLookAppearanceIndex)).Length];
		private ViewStyle viewStyle = ViewStyle.Standard;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		// No licence is held: no code of this class validates one (UltraWinSchedule's half has no constructor), and
		// UltraLicenseProvider grants none.
		private UltraLicense license = null;

		public UltraCalendarLook()
		{
		}

		public UltraCalendarLook(IContainer container) : this()
		{
			this.container = container;
			if (container != null)
				container.Add(this);
		}

		[Browsable(false)]
		public UltraLicense License { get { return this.license; } }

		/// <summary>Occurs when a property of the look, or of one of its appearances, changes.</summary>
		public event CalendarLookChangedEventHandler CalendarLookChanged
		{
			add { this.calendarLookChangedHandler += value; }
			remove { this.calendarLookChangedHandler -= value; }
		}

		/// <summary>The drawing style of the calendars that use this look.</summary>
		[DefaultValue(ViewStyle.Standard)]
		public ViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set
			{
				if (this.viewStyle == value)
					return;
				this.viewStyle = value;
				this.FireCalendarLookChangedHelper(null, PropertyIds.ViewStyle);
			}
		}

		/// <summary>The appearance of the day-of-week captions above the days.</summary>
		public AppearanceBase WeekHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.WeekHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.WeekHeader, value); }
		}

		/// <summary>The appearance of today's date.</summary>
		public AppearanceBase TodayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Today); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Today, value); }
		}

		/// <summary>The handler hooked into the SubObjectPropChanged event of the look's appearances.</summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				return this.subObjectPropChangeHandler;
			}
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.FireCalendarLookChangedHelper(propChange, propChange.Source == this.appearances ? PropertyIds.Appearances : PropertyIds.Appearance);
		}

		internal void FireCalendarLookChangedHelper(PropChangeInfo trigger, PropertyIds propId)
		{
			CalendarLookChangedEventHandler handler = this.calendarLookChangedHandler;
			if (handler != null)
				handler(this, new CalendarLookChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		/// <summary>Returns the appearance of the element, creating it on first use.</summary>
		internal AppearanceBase GetAppearance(CalendarLookAppearanceIndex index)
		{
			if (this.appearanceHolders[(int)index] == null)
				this.SetAppearance(index, new Appearance());
			return this.appearanceHolders[(int)index];
		}

		internal void SetAppearance(CalendarLookAppearanceIndex index, AppearanceBase appearance)
		{
			AppearanceBase old = this.appearanceHolders[(int)index];
			if (old == appearance)
				return;
			if (old != null)
				old.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.appearanceHolders[(int)index] = appearance;
			if (appearance != null)
				appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.FireCalendarLookChangedHelper(null, PropertyIds.Appearance);
		}

		internal bool HasAppearance(CalendarLookAppearanceIndex index)
		{
			return this.appearanceHolders[(int)index] != null;
		}

		internal bool ShouldSerializeAppearance(CalendarLookAppearanceIndex index)
		{
			AppearanceBase appearance = this.appearanceHolders[(int)index];
			return appearance != null && appearance.ShouldSerialize();
		}

		internal void ResetAppearance(CalendarLookAppearanceIndex index)
		{
			if (this.appearanceHolders[(int)index] != null)
				this.SetAppearance(index, null);
		}
	}
}
