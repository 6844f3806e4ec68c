// Stand-in (the schedule's missing ScheduleDrawUtility): the Office 2007 drawing metrics and helpers
// that the month view and day view elements of the UltraWinSchedule source name; written from those callers, plain values.
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Shared Office 2007 drawing metrics of the schedule's activity elements.
	/// </summary>
	internal static partial class ScheduleDrawUtility
	{
		/// <summary>Inflation applied to an activity's rect to keep content clear of its rounded corners (negative: shrinks).</summary>
		internal static readonly Size OFFICE2007_ROUNDED_CORNER_PADDING = new Size( -2, -2 );

		/// <summary>The side of the square grab handles drawn on a selected appointment.</summary>
		internal const int OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE = 6;

		/// <summary>Horizontal spacing between activities of a month view day.</summary>
		internal const int OFFICE2007_MONTHVIEWSINGLE_HORIZONTAL_ACTIVITY_SPACING = 2;

		/// <summary>Vertical padding around the day view's all day events.</summary>
		internal const int OFFICE2007_DAYVIEW_ALLDAYEVENT_HEIGHT_PADDING = 2;

		/// <summary>Width kept free to the right of the day view's appointments.</summary>
		internal const int OFFICE2007_DAYVIEW_APPOINTMENT_WIDTH_PADDING = 8;

		/// <summary>Alpha levels of the appointment shadows.</summary>
		internal const int OFFICE2007_SHADOW_OPACITY_LIGHT = 32;
		internal const int OFFICE2007_SHADOW_OPACITY_DARK = 64;
		internal const int OFFICE2007_SHADOW_OPACITY_DARKDARK = 96;

		/// <summary>
		/// A constituent element of an activity (its text, time, image) takes the appearance of the
		/// activity element it sits in.
		/// </summary>
		internal static void InitAppearanceForConstituentActivityElement_Office2007( UIElement activityElement, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( activityElement != null )
				activityElement.ResolveAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// The Office 2007 defaults of an owner header: the scheme's base colour behind the owner's
		/// fore and border colours.
		/// </summary>
		internal static void SetOwnerHeaderAppearancePropertyDefaultValuesOffice2007( Outlook2007ColorScheme colorScheme, ref AppearanceData appData )
		{
			if ( colorScheme == null )
				return;

			appData.BackColor = colorScheme.BaseColor;
			appData.ForeColor = colorScheme.OwnerForeColor;
			appData.BorderColor = colorScheme.OwnerBorderColor;
		}
	}
}
