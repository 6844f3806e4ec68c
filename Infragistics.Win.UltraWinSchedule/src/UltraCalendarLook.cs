using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.CalendarInfoInternal;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The UltraCalendarLook component allows you to customize the appearance of cells, headers and other elements of the UltraCalendarInfo component.
	/// </summary>
	[ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
	[ToolboxBitmap(typeof(UltraCalendarInfo), "ToolboxBitmaps.CLR1.UltraCalendarLook.bmp")]
	[DefaultProperty("DayAppearance")]
	[Designer(typeof(Infragistics.Shared.UltraComponentDesigner))]
	[DefaultEvent("CalendarLookChanged")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[Infragistics.Shared.UltraLicense("UltraCalendarLook")]
	[LocalizedDescription("LD_UltraCalendarLook")]
    public partial class UltraCalendarLook : System.ComponentModel.Component, Infragistics.Shared.IUltraLicensedComponent
	{
		#region Private Variables

		/// <summary>
		/// These internal keys name the pieces of state this component stores. Code in this
		/// assembly compiles the literals in, so changing a value changes what every user of the
		/// constant reads and writes.
		/// </summary>
		internal const string serializeAppearances					= "Appearances";
		internal const string serializeCalendarLookStreamer					= "CalendarLookStreamer";
		internal const string serializeTag							= "Tag";
		internal const string serializeScrollBarLook					= "ScrollBarLook";
		internal const string serializeDaysOfWeekLook					= "DaysOfWeekLook";
		internal const string serializeDaysOfMonthLook				= "DaysOfMonthLook";
		internal const string serializeDaysOfYearLook					= "DaysOfYearLook";
		internal const string serializeMonthsOfYearLook				= "MonthsOfYearLook";
		internal const string serializeWeeksOfYearLook				= "WeeksOfYearLook";

		/// <summary>
		/// Stays null here. Nothing in this part of the class assigns it.
		/// </summary>
		private System.ComponentModel.IContainer container = null;

		/// <summary>
		/// Backing delegate for the CalendarLookChanged event, which is named as the default event
		/// in the class attributes.
		/// </summary>
		private CalendarLookChangedEventHandler calendarLookChangedHandler;

		#endregion //Private Variables

		#region Properties

		#region Appearances

		/// <summary>
		/// A collection of objects that define the appearance of a header, cell or other display element.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraCalendarLook_P_Appearances")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances 
		{
			get 
			{
				// The collection is created lazily on first read, so a look that never touches
				// Appearances keeps the field null. ShouldSerializeAppearances and
				// ResetAppearances both rely on that null state.
				if (this.appearances == null)
				{
					// The collection gets a null owner. Change notices from it reach this
					// component only through the SubObjectPropChanged subscription on the next
					// line.
					this.appearances = new AppearancesCollection(null);
					// Subscribe once, when the collection is created. ResetAppearances removes
					// this same handler before it drops the reference, and that pairing keeps each
					// collection subscribed at most once.
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearances;
			}
		}

		/// <summary>
		/// Returns true if Appearances is not empty.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			// An existing but empty collection is not written to designer code. Reading the
			// Appearances property alone therefore never adds serialized output.
			return this.appearances != null && this.appearances.Count > 0;
		}

		/// <summary>
		/// Clears the Appearances collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearances()
		{
			// If the collection was never created, there is nothing to clear, and no change event
			// is raised.
			if (this.appearances != null)
			{
				// Unhook before discarding. Otherwise the dropped collection would still call
				// SubObjectPropChangeHandler whenever someone who holds a reference to it edits
				// it.
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// The next read of Appearances builds a fresh, empty collection with a new
				// subscription, so callers never see null from the property.
				this.appearances = null;
				// The change is reported against the Appearances property id only, with null as
				// the first argument. Listeners that refresh on this id see the whole collection
				// replaced.
				this.FireCalendarLookChangedHelper(null, PropertyIds.Appearances);
			}
		}

		#endregion // Appearances
						
		#region ActiveDayAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the indicated  day of the week and month in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>ActiveDay</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_ActiveDayAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ActiveDayAppearance
		{
			// Every per-element appearance property is a thin wrapper over GetAppearance and
			// SetAppearance, keyed by a CalendarLookAppearanceIndex value. Storage, defaults and
			// change notices all live in those helpers, so the pattern below is the same for each
			// element.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.ActiveDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.ActiveDay, value); }
		}

		/// <summary>
		/// Returns true if ActiveDayAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasActiveDayAppearance
		{
			// Has* lets code test whether an appearance is set without reading the property. It is
			// hidden from the property grid and from designer serialization.
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.ActiveDay );
			}
		}

		/// <summary>
		/// Returns true if ActiveDayAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeActiveDayAppearance()
		{
			// The designer finds ShouldSerialize<Property> and Reset<Property> by name through
			// reflection. Renaming either method, or the property, silently breaks code generation
			// and the grid's Reset command.
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.ActiveDay );
		}

		/// <summary>
		/// Resets the ActiveDayAppearance to empty.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetActiveDayAppearance()
		{
			// Reset goes through the shared helper so the same index is cleared and reported as in
			// every other element. Pass the same index used by the getter and setter.
			this.ResetAppearance( CalendarLookAppearanceIndex.ActiveDay );
		}

		#endregion // ActiveDayAppearance

		#region AllDayEventAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the all day events in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>AllDayEvent</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_AllDayEventAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AllDayEventAppearance
		{
			// Same index-based pattern as ActiveDayAppearance. Each region must use one
			// CalendarLookAppearanceIndex value consistently across its getter, setter, Has*,
			// ShouldSerialize* and Reset*, or the designer would save one element and reset
			// another.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AllDayEvent); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AllDayEvent, value); }
		}

		/// <summary>
		/// Returns true if AllDayEventAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAllDayEventAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.AllDayEvent );
			}
		}

		/// <summary>
		/// Returns true if AllDayEventAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeAllDayEventAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AllDayEvent );
		}

		/// <summary>
		/// Resets the AllDayEventAppearance to empty.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllDayEventAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.AllDayEvent );
		}

		#endregion // AllDayEventAppearance

		#region AlternateMonthAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the both of the headers of the alternate months dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>AlternateMonth</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AlternateMonthAppearance
		{
			// AlternateMonth covers both headers of alternate months. AlternateMonthHeader and
			// AlternateMonthDayHeader are separate indexes with their own storage.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonth); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonth, value); }
		}

		/// <summary>
		/// Returns true if AlternateMonthAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAlternateMonthAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.AlternateMonth );
			}
		}

		/// <summary>
		/// Returns true if AlternateMonthAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeAlternateMonthAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonth );
		}

		/// <summary>
		/// Resets the AlternateMonthAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetAlternateMonthAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.AlternateMonth );
		}

		#endregion // AlternateMonthAppearance

		#region AlternateMonthDayAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the the days of the week and alternate months within the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>AlternateMonthDay</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthDayAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AlternateMonthDayAppearance
		{
			// AlternateMonthDay is distinct from Day. Setting one does not change the other
			// through this class.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonthDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonthDay, value); }
		}

		/// <summary>
		/// Returns true if AlternateMonthDayAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAlternateMonthDayAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.AlternateMonthDay );
			}
		}

		/// <summary>
		/// Returns true if AlternateMonthDayAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeAlternateMonthDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonthDay );
		}

		/// <summary>
		/// Resets the AlternateMonthDayAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetAlternateMonthDayAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.AlternateMonthDay );
		}

		#endregion // AlternateMonthDayAppearance

		#region AlternateMonthHeaderAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the headers of the alternate months of the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>AlternateMonthHeader</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AlternateMonthHeaderAppearance
		{
			// This is the header-only counterpart of AlternateMonthAppearance, stored under its
			// own index.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader, value); }
		}

		/// <summary>
		/// Returns true if AlternateMonthHeaderAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAlternateMonthHeaderAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.AlternateMonthHeader );
			}
		}

		/// <summary>
		/// Returns true if AlternateMonthHeaderAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeAlternateMonthHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonthHeader );
		}

		/// <summary>
		/// Resets the AlternateMonthHeaderAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetAlternateMonthHeaderAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.AlternateMonthHeader );
		}

		#endregion // AlternateMonthHeaderAppearance

		#region AppointmentAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the appointments dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>Appointment</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_AppointmentAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AppointmentAppearance
		{
			// Appointment and SelectedAppointment are separate indexes. The selected look is not
			// derived here from the plain one.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Appointment); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Appointment, value); }
		}

		/// <summary>
		/// Returns true if AppointmentAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppointmentAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.Appointment );
			}
		}

		/// <summary>
		/// Returns true if AppointmentAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeAppointmentAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Appointment );
		}

		/// <summary>
		/// Resets the AppointmentAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetAppointmentAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.Appointment  );
		}

		#endregion // AppointmentAppearance

		#region DayAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the days in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>Day</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_DayAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase DayAppearance
		{
			// DayAppearance is the DefaultProperty in the class attributes, so the property grid
			// focuses on it first. Renaming it requires updating that attribute's string.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Day); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Day, value); }
		}

		/// <summary>
		/// Returns true if DayAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDayAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.Day );
			}
		}

		/// <summary>
		/// Returns true if DayAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Day );
		}

		/// <summary>
		/// Resets the DayAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetDayAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.Day );
		}

		#endregion // DayAppearance

		#region DayHeaderAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the day headers dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>DayHeader</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_DayHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase DayHeaderAppearance
		{
			// DayHeader and AlternateMonthDayHeader are stored independently, even though the
			// regions sit next to each other.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayHeader, value); }
		}

		/// <summary>
		/// Returns true if DayHeaderAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDayHeaderAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.DayHeader );
			}
		}

		/// <summary>
		/// Returns true if DayHeaderAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeDayHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayHeader );
		}

		/// <summary>
		/// Resets the DayHeaderAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetDayHeaderAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.DayHeader );
		}

		#endregion // DayHeaderAppearance

		#region AlternateMonthDayHeaderAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the day headers of the alternate months dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>AlternateMonthDayHeader</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthDayHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AlternateMonthDayHeaderAppearance
		{
			// This region sits out of alphabetical order. That placement has no effect on
			// behaviour, since the designer orders properties itself.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader, value); }
		}

		/// <summary>
		/// Returns true if AlternateMonthDayHeaderAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAlternateMonthDayHeaderAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.AlternateMonthDayHeader );
			}
		}

		/// <summary>
		/// Returns true if AlternateMonthDayHeaderAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeAlternateMonthDayHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonthDayHeader );
		}

		/// <summary>
		/// Resets the AlternateMonthDayHeaderAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetAlternateMonthDayHeaderAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.AlternateMonthDayHeader );
		}

		#endregion // AlternateMonthDayHeaderAppearance

		#region DayHeaderHotTrackingAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the day headers of the UltraCalendarInfo when the mouse is hovering over them. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>DayHeaderHotTracking</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_DayHeaderHotTrackingAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase DayHeaderHotTrackingAppearance
		{
			// The hot-tracking look has its own index, separate from DayHeader.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayHeaderHotTracking); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayHeaderHotTracking, value); }
		}

		/// <summary>
		/// Returns true if DayHeaderHotTrackingAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDayHeaderHotTrackingAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.DayHeaderHotTracking );
			}
		}

		/// <summary>
		/// Returns true if DayHeaderHotTrackingAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeDayHeaderHotTrackingAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayHeaderHotTracking );
		}

		/// <summary>
		/// Resets the DayHeaderHotTrackingAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetDayHeaderHotTrackingAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.DayHeaderHotTracking );
		}

		#endregion // DayHeaderHotTrackingAppearance

		#region WeekHeaderHotTrackingAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the week number column in the UltraCalendarInfo when the mouse is hovering over them. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>week Header</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_WeekHeaderHotTrackingAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase WeekHeaderHotTrackingAppearance
		{
			// Despite the region name, the summary ties this index to the week number column while
			// the mouse hovers over it.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.WeekHeaderHotTracking); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.WeekHeaderHotTracking, value); }
		}

		/// <summary>
		/// Returns true if WeekHeaderHotTrackingAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasWeekHeaderHotTrackingAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.WeekHeaderHotTracking );
			}
		}

		/// <summary>
		/// Returns true if WeekHeaderHotTrackingAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeWeekHeaderHotTrackingAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.WeekHeaderHotTracking );
		}

		/// <summary>
		/// Resets the WeekHeaderHotTrackingAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetWeekHeaderHotTrackingAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.WeekHeaderHotTracking );
		}

		#endregion // WeekHeaderHotTrackingAppearance

		#region DayOfWeekHeaderAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the headers of the days of the week in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>DayOfWeekHeader</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_DayOfWeekHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase DayOfWeekHeaderAppearance
		{
			// The header for days of the week is stored apart from DayHeader.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader, value); }
		}

		/// <summary>
		/// Returns true if DayOfWeekHeaderAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDayOfWeekHeaderAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.DayOfWeekHeader );
			}
		}

		/// <summary>
		/// Returns true if DayOfWeekHeaderAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeDayOfWeekHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayOfWeekHeader );
		}

		/// <summary>
		/// Resets the DayOfWeekHeaderAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetDayOfWeekHeaderAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.DayOfWeekHeader );
		}

		#endregion // DayOfWeekHeaderAppearance

		#region DayWithActivityAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the days that have activity dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>DayWithActivity</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_DayWithActivityAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase DayWithActivityAppearance
		{
			// DayWithActivity has its own index, separate from Day.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayWithActivity); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayWithActivity, value); }
		}

		/// <summary>
		/// Returns true if DayWithActivityAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDayWithActivityAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.DayWithActivity );
			}
		}

		/// <summary>
		/// Returns true if DayWithActivityAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeDayWithActivityAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayWithActivity );
		}

		/// <summary>
		/// Resets the DayWithActivityAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetDayWithActivityAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.DayWithActivity );
		}

		#endregion // DayWithActivityAppearance

		#region HolidayAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the holidays dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>Holiday</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_HolidayAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HolidayAppearance
		{
			// Holiday uses the same wrapper pattern and has its own index.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Holiday); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Holiday, value); }
		}

		/// <summary>
		/// Returns true if HolidayAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasHolidayAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.Holiday );
			}
		}

		/// <summary>
		/// Returns true if HolidayAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeHolidayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Holiday );
		}

		/// <summary>
		/// Resets the HolidayAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetHolidayAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.Holiday );
		}

		#endregion // HolidayAppearance

		#region MonthAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the months in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>Month</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_MonthAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase MonthAppearance
		{
			// Month is stored separately from MonthHeader and from the AlternateMonth entries.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Month); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Month, value); }
		}

		/// <summary>
		/// Returns true if MonthAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasMonthAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.Month );
			}
		}

		/// <summary>
		/// Returns true if MonthAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeMonthAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Month );
		}

		/// <summary>
		/// Resets the MonthAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetMonthAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.Month );
		}

		#endregion // MonthAppearance

		#region MonthHeaderAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the headers of the months dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>MonthHeader</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_MonthHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase MonthHeaderAppearance
		{
			// MonthHeader uses its own index.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.MonthHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.MonthHeader, value); }
		}

		/// <summary>
		/// Returns true if MonthHeaderAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasMonthHeaderAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.MonthHeader );
			}
		}

		/// <summary>
		/// Returns true if MonthHeaderAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeMonthHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.MonthHeader );
		}

		/// <summary>
		/// Resets the MonthHeaderAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetMonthHeaderAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.MonthHeader );
		}

		#endregion // MonthHeaderAppearance

		#region NoteAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the notes dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>Note</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_NoteAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NoteAppearance
		{
			// Note uses its own index.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Note); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Note, value); }
		}

		/// <summary>
		/// Returns true if NoteAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasNoteAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.Note );
			}
		}

		/// <summary>
		/// Returns true if NoteAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeNoteAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Note );
		}

		/// <summary>
		/// Resets the NoteAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetNoteAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.Note );
		}

		#endregion // NoteAppearance

		#region SelectedAppointmentAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the selected appointments dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>SelectedAppointment</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_SelectedAppointmentAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase SelectedAppointmentAppearance
		{
			// The selected-appointment look is kept apart from AppointmentAppearance.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.SelectedAppointment); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.SelectedAppointment, value); }
		}

		/// <summary>
		/// Returns true if SelectedAppointmentAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSelectedAppointmentAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.SelectedAppointment );
			}
		}

		/// <summary>
		/// Returns true if SelectedAppointmentAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeSelectedAppointmentAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.SelectedAppointment );
		}

		/// <summary>
		/// Resets the SelectedAppointmentAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetSelectedAppointmentAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.SelectedAppointment );
		}

		#endregion // SelectedAppointmentAppearance

		#region SelectedDayAppearance

		/// <summary>
		/// Returns or sets the appearance object associated with the selected days dislayed in the UltraCalendarInfo. 
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note :</b> Using this property provides a convenient mechanism for setting/getting the object that defines the <i>SelectedDay</i> display element.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraCalendarLook_P_SelectedDayAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase SelectedDayAppearance
		{
			// SelectedDay has its own index. ShouldSerializeSelectedDayAppearance and
			// ResetSelectedDayAppearance must keep using the same index.
			get { return this.GetAppearance(CalendarLookAppearanceIndex.SelectedDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.SelectedDay, value); }
		}

		/// <summary>
		/// Returns true if SelectedDayAppearance is not empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSelectedDayAppearance
		{
			get
			{
				return this.HasAppearance( CalendarLookAppearanceIndex.SelectedDay );
			}
		}

		/// <summary>
		/// Returns true if SelectedDayAppearance is not empty.
		/// </summary>
		protected bool ShouldSerializeSelectedDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.SelectedDay );
		}

		/// <summary>
		/// Resets the SelectedDayAppearance to empty.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ResetSelectedDayAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.SelectedDay );
		}

		#endregion // SelectedDayAppearance

		#endregion // Properties
	}
}
