using System;

using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewScrollManager Class 
	// Supports scrolling in UltraListView. 
	//
	internal partial class UltraListViewScrollManager
	{
		#region Private Vars
		
		/// <summary>
		/// Owner control whose metrics, settings and UI element supply every range and position
		/// computed here.
		/// </summary>
		private UltraListView listView = null;
		private ScrollBarInfo vScrollBar = null;
		private ScrollBarInfo hScrollBar = null;
		/// <summary>
		/// Pixel offset of the item area; X follows the horizontal bar and Y the vertical bar.
		/// </summary>
		private Point scrollPosition = Point.Empty;
		/// <summary>
		/// Starts true so the first access to either scrollbar computes its range and steps.
		/// </summary>
		private bool isDirty = true;

		#endregion // Private Vars

		#region Constructor

		internal UltraListViewScrollManager( UltraListView listView )
		{
			this.listView = listView;			
		}

		#endregion // Constructor

		#region Properties

		#region VScrollBarInfo
		internal ScrollBarInfo VScrollBarInfo
		{
			get
			{
				if ( null == this.vScrollBar )
				{
					// Both scrollbars are created lazily on first access and stay wired to the
					// same two handlers.
					this.vScrollBar = new ScrollBarInfo( this.listView, Orientation.Vertical, this.listView.Appearances );
					this.vScrollBar.Scroll   += new ScrollEventHandler(this.OnScroll);
					this.vScrollBar.ValueChanged += new EventHandler(this.OnScrollValueChanged);
				}

				// Reading either bar recalculates both bars when dirty, so a caller never sees
				// stale ranges.
				if ( this.isDirty )
					this.RecalculateMetrics( );

				return this.vScrollBar;
			}
		}
		#endregion //VScrollBarInfo

		#region HScrollBarInfo
		internal ScrollBarInfo HScrollBarInfo
		{
			get
			{
				if ( null == this.hScrollBar )
				{
					this.hScrollBar = new ScrollBarInfo( this.listView, Orientation.Horizontal, this.listView.Appearances );
					this.hScrollBar.Scroll += new ScrollEventHandler(this.OnScroll);
					this.hScrollBar.ValueChanged += new EventHandler(this.OnScrollValueChanged);
				}

				if ( this.isDirty )
					this.RecalculateMetrics( );

				return this.hScrollBar;
			}
		}
		#endregion //HScrollBarInfo

		#region ScrollPosition

		internal Point ScrollPosition		
		{ 
			get
			{
				this.VerifyScrollPosition( );
				return this.scrollPosition;
			}		
		}
		#endregion //ScrollPosition

		#region CanScroll
		/// <summary>
		/// Details view can always scroll both ways; iconic layouts cannot scroll along the axis
		/// the items flow in.
		/// </summary>
		private bool CanScroll( Orientation orientation )
		{
			if ( this.listView.View == UltraListViewStyle.Details )
				return true;

			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

			switch( orientation )
			{
				case Orientation.Horizontal:
				{
					// Left-to-right items wrap into rows, so there is no horizontal extent to
					// scroll.
					if ( settings.Alignment == ItemAlignment.LeftToRight )
						return false;

					return true;
				}
				case Orientation.Vertical:
				{
					if ( settings.Alignment == ItemAlignment.TopToBottom )
						return false;

					return true;
				}
				default:
					return false;
			}
		}

		#endregion //CanScroll

		#region OnScroll
		private void OnScroll(object sender, ScrollEventArgs e)
		{
			if (sender == this.hScrollBar)
			{
				this.OnHorizontalScroll( e );
				return;
			}
			else if (sender == this.vScrollBar)
			{
				this.OnVerticalScroll( e );
				return;
			}
		}
		#endregion //OnScroll

		#region OnHorizontalScroll
		/// <summary>
		/// Clamps to MaximumDragValue so the thumb cannot drag past the last full page.
		/// </summary>
		private void OnHorizontalScroll( ScrollEventArgs args )
		{						
			int newValue = Math.Min( args.NewValue, this.HScrollBarInfo.MaximumDragValue );

			// If the thumb is positioned horizontally, snap the new value to the nearest multiple of 
			// the column width if the list view is in multi-column mode.
			// 
			if ( ScrollEventType.ThumbPosition == args.Type && this.listView.ItemSettingsResolved.IsMultiColumnList &&
				newValue > 0 )
			{
				int columnWidth = this.listView.ItemSettingsResolved.ColumnWidthList;
				// Integer division rounds down, e.g. 250 with a column width of 100 becomes 200,
				// so a column edge lines up with the left side.
				newValue = ( newValue / columnWidth ) * columnWidth;
				// Writes the snapped value back into the args so the scrollbar thumb lands on the
				// same position.
				args.NewValue = newValue;
			}

			this.scrollPosition.X = newValue;

			// ignore the vertical scrolling, if the items can't scroll vertically
			bool ignoreVertical = this.scrollPosition.Y > 0 && !this.CanScroll( Orientation.Vertical );
			if ( ignoreVertical )
				this.scrollPosition.Y = 0;
 
			// Child elements must be repositioned after every position change.
			this.listView.UIElement.DirtyChildElements( true );
		}
		#endregion //OnHorizontalScroll

		#region OnVerticalScroll
		private void OnVerticalScroll( ScrollEventArgs args )
		{						
			int newValue = Math.Min( args.NewValue, this.VScrollBarInfo.MaximumDragValue );

			this.scrollPosition.Y = newValue;

			// ignore the horizontal scrolling, if the items can't scroll horizontally
			bool ignoreHorizontal = this.scrollPosition.X > 0 && !this.CanScroll( Orientation.Horizontal );
			if ( ignoreHorizontal )
				this.scrollPosition.X = 0;

			this.listView.UIElement.DirtyChildElements( true );
		}
		#endregion //OnVerticalScroll

		#region OnScrollValueChanged
		/// <summary>
		/// Called when the ScrollBar Value property changes. This method updates the 
		/// scroll position and repositions all child elements
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private  void OnScrollValueChanged(object sender, EventArgs args)
		{
			// verify that the scrollbar value is legal
			this.VerifyScrollValue();    
    
			// determined orientation based on the scrollbar that was changed
			if (sender == this.HScrollBarInfo)
				this.scrollPosition.X = this.HScrollBarInfo.Value;
			else if ( sender == this.VScrollBarInfo )
				this.scrollPosition.Y = this.VScrollBarInfo.Value;

			this.listView.UIElement.DirtyChildElements();
		}
		
		#endregion OnScrollValueChanged

		#region VerifyScrollValue
		/// <summary>
		/// Verifies that the value of the scrollbars is within the range of the scrollbar
		/// </summary>
		private void VerifyScrollValue()
		{
			// horizontal scroll position
			ScrollBarInfo hScrollBar = this.HScrollBarInfo;
			if ( hScrollBar.Value > hScrollBar.MaximumDragValue ) 
				hScrollBar.Value = hScrollBar.MaximumDragValue;

			// vertical scroll position
			ScrollBarInfo vScrollBar = this.VScrollBarInfo;
			if ( vScrollBar.Value > vScrollBar.MaximumDragValue )
				vScrollBar.Value = vScrollBar.MaximumDragValue;
		}
		#endregion VerifyScrollValue

		#endregion // Properties

		#region Scroll
		internal void Scroll(Orientation orientation, ScrollEventType scrollEventType)
		{
			// If the active item is in edit mode then we shouldn't respond to scroll
			// request at all.
			//
			UltraListViewItem activeItem = this.listView.ActiveItem;
			// Scrolling while an editor is open would move the item away from its editor.
			if ( null != activeItem && activeItem.IsInEditMode )
				return;
	
			// setup our scrolling variables
			int amountToIncrement = 0;
			ScrollBarInfo scrollBar = orientation == Orientation.Horizontal ? this.HScrollBarInfo : this.VScrollBarInfo;

			// Other event types leave the increment at 0, so the value is only re-clamped.
			switch (scrollEventType)
			{
				case ScrollEventType.SmallIncrement:
					amountToIncrement = scrollBar.SmallChange;	
					break;
				case ScrollEventType.SmallDecrement:
					amountToIncrement = scrollBar.SmallChange * -1;
					break;
				case ScrollEventType.LargeIncrement:
					amountToIncrement = scrollBar.LargeChange;
					break;
				case ScrollEventType.LargeDecrement:
					amountToIncrement = scrollBar.LargeChange * -1;
					break;
			}
									
			int scrollVal = scrollBar.Value + amountToIncrement;
			// Clamped above first and then below, so the result always stays within Minimum and
			// MaximumDragValue.
			scrollVal = Math.Min( scrollVal, scrollBar.MaximumDragValue );
			scrollVal = Math.Max( scrollVal, scrollBar.Minimum );
			scrollBar.Value = scrollVal;			
		}

		#endregion // Scroll

		#region Dirty Routines

		#region IsDirty
		internal bool IsDirty
		{
			set
			{
				this.isDirty = value;
			}
			get
			{
				return this.isDirty;
			}
		}
		#endregion IsDirty

		#region RecalculateMetrics
		/// <summary>
		/// Sets steps and ranges of both bars from the current metrics. Non-positive user small
		/// changes fall back to built-in defaults.
		/// </summary>
		private void RecalculateMetrics( )
		{
			int smallChangeHorz = this.listView.ScrollbarSmallChangeHorizontal;
			int smallChangeVert = this.listView.ScrollbarSmallChangeVertical;

			if ( this.isDirty )
			{
				// Cleared before the bars are touched, because reading HScrollBarInfo or
				// VScrollBarInfo below would call back into this method.
				this.isDirty = false;

				ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

				Size containerSize = this.listView.Metrics.ItemContainerSize;
				Size viewableSize = this.listView.Metrics.ItemViewableAreaSize;

				// Icon Based Views
				//
				if ( this.listView.IsViewIconic )
				{
					Size itemSize = Size.Empty;

					// get the sizes once
					itemSize = settings.GetItemSizeIconic( false );

					// A small change of 16 is used unless the user specified one.
					//
					this.HScrollBarInfo.SmallChange = smallChangeHorz > 0 ? smallChangeHorz : 16;
					// A zero item width would divide by zero, so one item per page is assumed.
					int itemHorzCount = itemSize.Width > 0 ? viewableSize.Width / itemSize.Width : 1;
					itemHorzCount = Math.Max( itemHorzCount, 1 );
					
					this.HScrollBarInfo.LargeChange	= itemSize.Width;
					this.VScrollBarInfo.SmallChange = smallChangeVert > 0 ? smallChangeVert : 16;

					int itemVertCount = itemSize.Height > 0 ? viewableSize.Height / itemSize.Height : 1;
					itemVertCount = Math.Max( itemVertCount, 1 );

					this.VScrollBarInfo.LargeChange = itemSize.Height;

					this.HScrollBarInfo.Minimum = 0;
					this.VScrollBarInfo.Minimum = 0;
                
					// calculate the max based on the ContainerSize first					
					int actualSize = containerSize.Width - itemSize.Width * ( itemHorzCount - 1 ); 
					int maximum = Math.Max( actualSize, 1 );

					// Maximum never drops below 1, even for an empty container.
					this.HScrollBarInfo.Maximum = Math.Max( maximum, 1 );

					actualSize = containerSize.Height - itemSize.Height * ( itemVertCount - 1 );
					maximum = Math.Max( actualSize, 1 );

					this.VScrollBarInfo.Maximum = Math.Max( maximum, 1 );

				}else
				{
					// For multi-column list views the horizontal scrollbar's small change is the
					// column width if the user didn't specify a value for the scrollbar small change.
					// 
					bool isMultiColumn = this.listView.ItemSettingsResolved.IsMultiColumnList;
					int columnWidth = isMultiColumn ? settings.ColumnWidthList : 0;

					int itemHeight	= this.listView.ItemMetrics.ItemHeightList;
					// Guarded so the modulo further down never divides by zero.
					itemHeight = Math.Max( itemHeight, 1 );

					if ( smallChangeHorz > 0 )
						this.HScrollBarInfo.SmallChange = smallChangeHorz;
					else
						this.HScrollBarInfo.SmallChange = isMultiColumn ? columnWidth : 4;

					this.HScrollBarInfo.LargeChange = viewableSize.Width;
					// A page narrower than one column still scrolls by a whole column.
					if ( isMultiColumn && viewableSize.Width < columnWidth )
						this.hScrollBar.SmallChange = this.hScrollBar.LargeChange = columnWidth;

					this.VScrollBarInfo.SmallChange	= smallChangeVert > 0 ? smallChangeVert : itemHeight;
					this.VScrollBarInfo.LargeChange = viewableSize.Height;

					this.HScrollBarInfo.Minimum = 0;
					this.VScrollBarInfo.Minimum = 0;

					int actualSize;

					actualSize = containerSize.Width;

					// If the list view is in multi-column mode then increase the max value
					// by whatever value is remaining of the viewable width.
					// 
					if ( columnWidth > 0 )
					{
						// Padding by the partial column lets the last column scroll fully into
						// view, e.g. width 250 and column 100 add 50.
						int remainder = viewableSize.Width < columnWidth
							? 0 : viewableSize.Width % columnWidth;

						actualSize += remainder;
					}

					int maximum = Math.Max( actualSize, 1 );
					this.HScrollBarInfo.Maximum = maximum;

					actualSize = containerSize.Height;
					// The same padding applied to the partial last row of the vertical range.
					actualSize += (viewableSize.Height % itemHeight);

					maximum = Math.Max( actualSize, 1 );
					this.VScrollBarInfo.Maximum = maximum;
				}
			}
		}
		#endregion RecalculateMetrics

		#endregion // Dirty Routines
	}
	#endregion // UltraListViewScrollManager class
}
