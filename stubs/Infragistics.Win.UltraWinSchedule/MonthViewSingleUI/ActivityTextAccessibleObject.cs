// Stand-in (part of the schedule's missing MonthViewSingle elements): the accessible object shared by the
// elements that show one activity's text in a day of the month view (notes, single-day holidays); written
// from the callers of their accessible objects in the UltraWinSchedule source (UltraMonthViewSingleBase.CreateAccessibilityInstance).
using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The accessible object of an element that shows one activity: a cell named by the activity's text.
	/// </summary>
	public abstract class ActivityTextAccessibleObject : UIElementAccessibleObject
	{
		protected ActivityTextAccessibleObject( UIElement element ) : base( element, AccessibleRole.Cell )
		{
			if ( element == null )
				throw new ArgumentNullException( "element" );
		}

		/// <summary>The text of the activity shown; null when the element shows none.</summary>
		protected abstract string ActivityText { get; }

		public override string Name
		{
			get { return this.ActivityText != null ? this.ActivityText : base.Name; }
			set { base.Name = value; }
		}
	}
}
