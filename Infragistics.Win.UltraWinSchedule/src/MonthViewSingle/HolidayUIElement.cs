using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// A UIElement derived from the ActivityUIElement to represent a Holiday.
	/// </summary>
	public class HolidayUIElement : ActivityUIElement
	{
		/// <summary>
		/// Intializes a new <see cref="HolidayUIElement"/>
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="holiday"></param>
		public HolidayUIElement( UIElement parent, Holiday holiday ) : base(parent)
		{
			this.Initialize( holiday );
		}

		/// <summary>
		/// Initializes the <see cref="HolidayUIElement"/>
		/// </summary>
		/// <param name="holiday"></param>
		public void Initialize( Holiday holiday )
		{
			// Re-initializing only replaces the context, so a reused element then shows the new
			// holiday.
			this.PrimaryContext = holiday;
		}

		/// <summary>
		/// Returns the holiday represented by the element.
		/// </summary>
		public Holiday Holiday
		{
			get
			{
				// This is null if the primary context is not a Holiday; Selected would then throw.
				return this.PrimaryContext as Holiday;
			}
		}

		/// <summary>
		/// <see cref="UIElement.SelectableItem"/>
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				return this.Holiday;
			}
		}
		
		/// <summary>
		/// Returns true if child element clipping should be done.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Called to initialize the appearance for the element
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase ctl = this.ScheduleControl;
			// The appearance is fully resolved by the control for this particular holiday.
			ctl.ResolveHolidayAppearance( this.Holiday, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// <see cref="ActivityUIElement.Selected"/>
		/// </summary>
		protected internal override bool Selected
		{
			get
			{
				return this.Holiday.Selected;
			}
		}
	}
}
