// Stand-in (the schedule's missing MonthViewSingle.UltraMonthViewSingleUIElement): the main element of the
// month and week views; written from its callers in the UltraWinSchedule source (it holds the owner area).
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The main element of a month or week view: the owner area fills the inside of its borders.
	/// </summary>
	public partial class UltraMonthViewSingleUIElement : ControlUIElementBase
	{
		public UltraMonthViewSingleUIElement( UltraMonthViewSingleBase control ) : base( control )
		{
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			OwnerAreaUIElement ownerArea = UIElement.ExtractExistingElement( oldElements, typeof( OwnerAreaUIElement ), true ) as OwnerAreaUIElement;
			if ( ownerArea == null )
				ownerArea = new OwnerAreaUIElement( this );

			ownerArea.Rect = this.RectInsideBorders;
			this.ChildElements.Add( ownerArea );
		}

		/// <summary>The whole view is laid out again: the weeks and days lay out from the view's current dates and selection.</summary>
		public override void DirtyChildElements( bool invalidate )
		{
			Utilities.DirtyDescendants( this );
			base.DirtyChildElements( invalidate );
		}

		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		public override AccessibleObject AccessibilityInstance
		{
			get { return this.Control != null ? this.Control.AccessibilityObject : null; }
		}
	}
}
