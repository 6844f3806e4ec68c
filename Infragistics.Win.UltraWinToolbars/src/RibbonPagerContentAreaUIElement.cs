using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Class that represents the content area within the Ribbon Pager Area element.
	/// </summary>
	/// <seealso cref="RibbonPagerAreaUIElement"/>
	public partial class RibbonPagerContentAreaUIElement : UIElement
	{
		/// <summary>
		/// Clips the ribbon content to the space between the pager buttons and shifts it by the
		/// pager's position.
		/// </summary>
		internal RibbonPagerContentAreaUIElement( RibbonPagerAreaUIElement parent ) 
			: base ( parent )
		{
		}

		/// <summary>
		/// Specifies whether to clip the children upon draw.
		/// </summary>
		/// <value>
		/// Returns true - this will prevent content items from being drawn outside the content are
		/// </value>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Overloaded and doesn't do anything - the frame element will do this
		/// </summary>
		/// <param name="drawParams">DrawParams object</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Overridden to cancel any popups that may be open when clicking content that extends beyond our content area.
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Popups are closed only for a docked ribbon. Inside a popup area, closing the tab
			// popup would close the surface being clicked.
			UltraToolbarsDockAreaUIElement reballArea = (UltraToolbarsDockAreaUIElement)this.GetAncestor( typeof(UltraToolbarsDockAreaUIElement) );
			
			if (reballArea != null && !reballArea.IsPopupArea )
			{
				Ribbon ribbon = (Ribbon)this.GetContext(typeof(Ribbon));

				// Abort any tab popups that may be open
				//
				if ( ribbon != null && ribbon.IsTabPopupOpen )
					ribbon.TabMenuAgent.CloseDropDown(false);
			}

			return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
		}

		// Adjusts the position of the content element upon change of
		// rect or orientation
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			// The parent is always the pager area, because the constructor only accepts one.
			RibbonPagerAreaUIElement pagerArea = (RibbonPagerAreaUIElement)this.parentElement;

			// If we don't have an element to show then abort
			// 
			UIElement contentElement = pagerArea.ContentElement;
			if ( null == contentElement  )
				return;

			bool isVertical = pagerArea.Orientation == Orientation.Vertical;
		
			// Establish the region available for positioning the content (the border's
			// areas have already been handled by the parent UIElement so we are
			// dealing with 'internal' space left over from the parent requirements).
			//
			Rectangle rect = this.RectInsideBorders;
			Size availableSize = rect.Size;
			
			// Grab our content's natural size into a local variable
			// for comparison below 
			//
			Size contentSize = contentElement.Rect.Size;
			
			// get the val to use
			int posValue = pagerArea.Position;

			// calculate the content size either by width or height
			// depending on the orientation
			int contentExtent = isVertical 
				? contentSize.Height
				: contentSize.Width; 

			// Calculate the natural location based on the height/width of the region
			// versus the content's height/width
			//
			Rectangle newContentRect = new Rectangle(rect.Location, contentSize);

			// Add the diff between our height and the content height, NOTE
			// this diff CAN be a negative number which will represent the fact
			// that the content scrolls outside of the contraint of the region
			// NOTE:
			// Also constrain the offset to values potentially sliced off
			// by the constraint of the region's natural height/width (avoid an
			// empty display whenever possible) 
			// .
			if ( isVertical == true )
				newContentRect.Y -= Math.Max(0, Math.Min(posValue, (contentExtent - availableSize.Height)));
			else
				newContentRect.X -= Math.Max(0, Math.Min(posValue, (contentExtent - availableSize.Width)));
			
			// Position the element using the DrawUtility methods
			//
			if ( isVertical == true )
				DrawUtility.AdjustHAlign(HAlign.Center, ref newContentRect, this.RectInsideBorders); 
			else
				DrawUtility.AdjustVAlign(VAlign.Middle, ref newContentRect, this.RectInsideBorders);
			
			contentElement.Rect = newContentRect;

			// Add the content element to the childElement collection
			//
			this.ChildElements.Add(contentElement);
		}
	}
}
