// Stand-in for Infragistics' UltraWinSchedule: the event arguments of the calendar info and look, the
// Office 2007 colour schemes, the owner-header and activity appearances of UltraCalendarLook and the
// design-time time editor/converter, as UltraWinSchedule's callers use them.
// Written from the callers: values are kept and handed back, appearances are merged in order.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class CalendarInfoChangedEventArgs
	{
		private PropChangeInfo propChangeInfo;

		public CalendarInfoChangedEventArgs( PropChangeInfo propChangeInfo ) { this.propChangeInfo = propChangeInfo; }

		/// <summary>What changed.</summary>
		public PropChangeInfo PropChangeInfo { get { return this.propChangeInfo; } }
	}

	public partial class CalendarLookChangedEventArgs
	{
		private PropChangeInfo propChangeInfo;

		public CalendarLookChangedEventArgs( PropChangeInfo propChangeInfo ) { this.propChangeInfo = propChangeInfo; }

		/// <summary>What changed.</summary>
		public PropChangeInfo PropChangeInfo { get { return this.propChangeInfo; } }
	}

	public partial class InitializeWeekEventArgs
	{
		private Week week;

		public InitializeWeekEventArgs( Week week ) { this.week = week; }

		public Week Week { get { return this.week; } }
	}

	public partial class Outlook2007ColorScheme
	{
		private Color baseColor;

		/// <summary>A scheme whose colours are shades of the base colour.</summary>
		public Outlook2007ColorScheme( Color baseColor ) { this.baseColor = baseColor; }

		public Color BaseColor { get { return this.baseColor; } }

		private Color Blend( Color other, double amountOfBase )
		{
			return Color.FromArgb(
				(int)( this.baseColor.R * amountOfBase + other.R * ( 1 - amountOfBase ) ),
				(int)( this.baseColor.G * amountOfBase + other.G * ( 1 - amountOfBase ) ),
				(int)( this.baseColor.B * amountOfBase + other.B * ( 1 - amountOfBase ) ) );
		}

		public Color ControlBackColor { get { return this.Blend( Color.White, 0.15 ); } }
		public Color ControlBorderColor { get { return this.Blend( Color.Black, 0.8 ); } }
		public Color DayBackColor { get { return Color.White; } }
		public Color AlternateMonthDayBackColor { get { return this.Blend( Color.White, 0.1 ); } }
		public Color SelectedDayBackColorMonthViewSingle { get { return this.Blend( Color.White, 0.4 ); } }
		public Color AppointmentBackColor { get { return this.Blend( Color.White, 0.25 ); } }
		public Color AppointmentBorderColor { get { return this.Blend( Color.Black, 0.7 ); } }
		public Color HolidayBackColor { get { return this.Blend( Color.White, 0.3 ); } }
		public Color HolidayBorderColor { get { return this.Blend( Color.Black, 0.7 ); } }
		public Color OwnerBorderColor { get { return this.Blend( Color.Black, 0.8 ); } }
		public Color OwnerForeColor { get { return this.Blend( Color.Black, 0.3 ); } }
	}

	public partial class Outlook2007ColorSchemeCollection
	{
		private ArrayList schemes = new ArrayList();

		/// <summary>The schemes handed to owners in turn; the first is the default.</summary>
		public Outlook2007ColorSchemeCollection()
		{
			foreach ( Color color in new Color[] { Color.FromArgb( 141, 174, 217 ), Color.FromArgb( 205, 146, 146 ),
				Color.FromArgb( 160, 198, 132 ), Color.FromArgb( 184, 158, 210 ), Color.FromArgb( 226, 185, 114 ) } )
				this.schemes.Add( new Outlook2007ColorScheme( color ) );
		}

		public int Count { get { return this.schemes.Count; } }

		public Outlook2007ColorScheme this[ int index ] { get { return (Outlook2007ColorScheme)this.schemes[ index ]; } }

		public Outlook2007ColorScheme DefaultScheme { get { return this[ 0 ]; } }

		public void Add( Outlook2007ColorScheme scheme ) { this.schemes.Add( scheme ); }

		public IEnumerator GetEnumerator() { return this.schemes.GetEnumerator(); }
	}

	public partial class UltraCalendarLook
	{
		private Outlook2007ColorSchemeCollection outlook2007ColorSchemes;

		public Outlook2007ColorSchemeCollection Outlook2007ColorSchemes
		{
			get
			{
				if ( this.outlook2007ColorSchemes == null )
					this.outlook2007ColorSchemes = new Outlook2007ColorSchemeCollection();
				return this.outlook2007ColorSchemes;
			}
		}

		/// <summary>The appearance of the owner headers.</summary>
		public AppearanceBase OwnerHeaderAppearance
		{
			get { return this.GetAppearance( CalendarLookAppearanceIndex.OwnerHeader ); }
			set { this.SetAppearance( CalendarLookAppearanceIndex.OwnerHeader, value ); }
		}

		public bool HasOwnerHeaderAppearance { get { return this.HasAppearance( CalendarLookAppearanceIndex.OwnerHeader ); } }

		private void MergeAppearance( CalendarLookAppearanceIndex index, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.HasAppearance( index ) )
				this.GetAppearance( index ).MergeData( ref appData, ref requestedProps );
		}

		/// <summary>Merges the look's appearances of an appointment (the selected one first when selected).</summary>
		internal void ResolveAppointmentAppearance( UltraScheduleControlRoleBase role, Appointment appointment, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isSelected )
		{
			if ( isSelected )
				this.MergeAppearance( CalendarLookAppearanceIndex.SelectedAppointment, ref appData, ref requestedProps );
			if ( appointment != null && appointment.AllDayEvent )
				this.MergeAppearance( CalendarLookAppearanceIndex.AllDayEvent, ref appData, ref requestedProps );
			this.MergeAppearance( CalendarLookAppearanceIndex.Appointment, ref appData, ref requestedProps );
		}

		internal void ResolveNoteAppearance( UltraScheduleControlRoleBase role, Note note, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isSelected )
		{
			if ( isSelected )
				this.MergeAppearance( CalendarLookAppearanceIndex.SelectedAppointment, ref appData, ref requestedProps );
			this.MergeAppearance( CalendarLookAppearanceIndex.Note, ref appData, ref requestedProps );
		}

		internal void ResolveHolidayAppearance( UltraScheduleControlRoleBase role, Holiday holiday, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isSelected )
		{
			if ( isSelected )
				this.MergeAppearance( CalendarLookAppearanceIndex.SelectedAppointment, ref appData, ref requestedProps );
			this.MergeAppearance( CalendarLookAppearanceIndex.Holiday, ref appData, ref requestedProps );
		}
	}

	public partial class TimeTypeConverter
	{
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			return sourceType == typeof( string ) || base.CanConvertFrom( context, sourceType );
		}

		/// <summary>Reads a time of day ("9:30", "17:00") onto the first day of the calendar.</summary>
		public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
		{
			string text = value as string;
			if ( text != null )
				return DateTime.MinValue.Add( DateTime.Parse( text.Trim(), culture ).TimeOfDay );
			return base.ConvertFrom( context, culture, value );
		}

		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			if ( destinationType == typeof( string ) && value is DateTime )
				return ( (DateTime)value ).ToString( "t", culture );
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	public partial class TimeUIEditorDropdown
	{
		/// <summary>Edited as text through TimeTypeConverter; no drop-down is shown.</summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.None;
		}
	}
}
