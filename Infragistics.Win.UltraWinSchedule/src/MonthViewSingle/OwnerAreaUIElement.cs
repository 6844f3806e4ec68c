/*
 * Lays out one owner column per visible owner, beginning at the owner index given by the control's
 * horizontal scroll position and stopping after the resolved visible-owner count. Columns sit side
 * by side with the inter-owner spacing between them, and the last one stretches to the right edge.
 * When the horizontal scroll bar is shown, each column loses the bar's height and a scroll bar
 * element is placed in the strip underneath. Child elements from the previous layout are recycled
 * by type rather than rebuilt.
 */
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Element used by UIManager to store and display OwnerUIElements.
	/// </summary>
	public class OwnerAreaUIElement : UIElement
	{
		/// <summary>
		/// Constructor.  Initializes a new instance of the OwnerAreaUIElement class.
		/// </summary>
		/// <param name="parent">The parent of this UIElement.</param>
		public OwnerAreaUIElement(UIElement parent) : base(parent)
		{
		}

		#region HorizontalScrollPos

		internal int HorizontalScrollPos
		{
			get
			{
				return this.UltraMonthViewSingleBase.HorizontalScrollPos;
			}
		}
		#endregion // HorizontalScrollPos

		#region UltraMonthViewSingleBase

		private UltraMonthViewSingleBase ultraMonthViewSingleBase = null;

		/// <summary>
		/// Returns the control as a UltraMonthViewSingleBase.
		/// </summary>
		public UltraMonthViewSingleBase UltraMonthViewSingleBase
		{
			get
			{
				if (null == this.ultraMonthViewSingleBase)
					this.ultraMonthViewSingleBase = this.Control as UltraMonthViewSingleBase;

				return this.ultraMonthViewSingleBase;
			}
		}
		#endregion // UltraMonthViewSingleBase

		#region PositionChildElements
		
		/// <summary>
		/// Positions child elements by calculating and setting their Rect properties.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Detaching the previous children lets the layout below rebuild the list while pulling
			// reusable elements out of oldElements.
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;
			UltraMonthViewSingleBase control = this.UltraMonthViewSingleBase;
			UltraCalendarInfo calendarInfo = control.CalendarInfo;

			// Reads the cached field directly, which is filled by the UltraMonthViewSingleBase
			// property read just above, so those two statements must keep this order.
			bool shouldDisplayHorizontalScrollBar = this.ultraMonthViewSingleBase.ShouldDisplayHorizontalScrollBar;
			int horizontalScrollHeight = shouldDisplayHorizontalScrollBar ? SystemInformation.HorizontalScrollBarHeight : 0;

			int horzScrollPos = this.HorizontalScrollPos;
			int oldWidth = 0;

			for (int index = horzScrollPos; index < this.UltraMonthViewSingleBase.CalendarInfo.VisibleOwners.Count; index++)
			{
				// position is the on-screen column slot; with a scroll position of 2, owner index
				// 2 lands in slot 0.
				int position = index - horzScrollPos;

				if (position == control.VisibleOwnerCountResolved)
					return;

				Owner owner = calendarInfo.VisibleOwners[index];
				OwnerUIElement ownerUIElement = UIElement.ExtractExistingElement( oldElements, typeof( OwnerUIElement ), true ) as OwnerUIElement;

				if (null == ownerUIElement)
					ownerUIElement = new OwnerUIElement(this, owner, position);
				else
					ownerUIElement.Initialize(owner, position);

				Rectangle itemRect = rect;
				itemRect.Width = this.UltraMonthViewSingleBase.GetOwnerColumnWidth(position);
				// Example with rect.X 0, rect.Right 300, widths of 95 and a spacing of 5: columns
				// start at 0, 100 and 200, and the third is widened to 300 - 200 = 100.
				itemRect.X += oldWidth;
				oldWidth += itemRect.Width;
				if (position == this.UltraMonthViewSingleBase.VisibleOwnerCountResolved - 1)
				{
					itemRect.Width = rect.Right - itemRect.X;
				}
				else
				{
					// space between columns as being taken care of
					oldWidth += UltraMonthViewSingleBase.INTER_OWNER_HORIZONTAL_SPACING;
				}
                
				// Leaves a strip at the bottom for the scroll bar, whose top is then placed at
				// this column's bottom edge.
				itemRect.Height -= horizontalScrollHeight;
                
				ownerUIElement.Rect = itemRect;
				this.ChildElements.Add(ownerUIElement);

				if (shouldDisplayHorizontalScrollBar)
				{
					Rectangle scrollBarRect = rect;
					scrollBarRect.Y = itemRect.Bottom;
					scrollBarRect.Height = horizontalScrollHeight;
                    
					this.AddHorizontalScrollbarUIElement(oldElements, scrollBarRect);
				}
			}
		}
		#endregion // PositionChildElements

		#region AddHorizontalScrollbarUIElement
		
		private void AddHorizontalScrollbarUIElement(UIElementsCollection oldElements, Rectangle rect)
		{
			ScrollBarUIElement scrollBarUIElement = UIElement.ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true) as ScrollBarUIElement;
			if (null == scrollBarUIElement)
				scrollBarUIElement = new ScrollBarUIElement(this, this.UltraMonthViewSingleBase.HorizontalScrollbar);

			scrollBarUIElement.Rect = rect;
			this.ChildElements.Add(scrollBarUIElement);
		}
		#endregion // AddHorizontalScrollbarUIElement
	}
}
