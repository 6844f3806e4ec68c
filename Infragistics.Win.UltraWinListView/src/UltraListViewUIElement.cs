using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewUIElement
	/// <summary>
	/// A UIElement derived representation of an UltraListView 
	/// </summary>	
	public class UltraListViewUIElement : ControlUIElementBase
	{
		/// <summary>
		/// The listview instance
		/// </summary>
		private UltraListView listView = null;

		/// <summary>
		/// Creates an instance of the UI element
		/// </summary>
		/// <param name="listView">The associated UltraListView control</param>
		internal UltraListViewUIElement ( UltraListView listView ) : base( listView, listView )
		{
			this.listView = listView;
		}

		/// <summary>
		/// Resolves the BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// A themed border always draws as Solid unless the style is None. Otherwise the
				// control's resolved style applies.
				UIElementBorderStyle borderStyle = this.listView.BorderStyleResolved;

                if ( this.IsBorderThemed && UIElementBorderStyle.None != borderStyle )
					return UIElementBorderStyle.Solid;

				return this.listView.BorderStyleResolved;
			}
		}

        /// <summary>
        /// True only when the control uses OS themes and a theme is active, unless the client area
        /// appearance resolves the themed element alpha to Transparent.
        /// </summary>
        private bool IsBorderThemed
		{
			get
			{
				UltraListView listView = this.listView;

                if ( !listView.UseOsThemesResolved || !XPThemes.IsThemeActive )
					return false;

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags requestedProps = AppearancePropFlags.ThemedElementAlpha;
				listView.ResolveClientAreaAppearance( ref appData, ref requestedProps );
				// A requestedProps of zero means the alpha was actually resolved. Only then does a
				// Transparent alpha turn theming off.
				if ( 0 == requestedProps && Alpha.Transparent == appData.ThemedElementAlpha )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Draws the ThemedElement
		/// </summary>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// With no border, nothing is drawn through the theme and false is returned.
			if ( UIElementBorderStyle.None == this.BorderStyle )
				return false;

			// Back color and background image are painted first, then the TreeView theme
			// background on top.
			this.DrawBackColor( ref drawParams );

			this.DrawImageBackground( ref drawParams );

			// The list view borrows the TreeView theme part for its background. The result reports
			// whether the theme drew.
			return XPThemes.TreeView.DrawBackground( true, ref drawParams, this.Rect, drawParams.InvalidRect );
		}
		/// <summary>
		/// Returns the CurrentState. This is used to support state related calls in derived elements.
		/// </summary>
		protected override long CurrentState
		{
			get
			{
				return (long)this.listView.CurrentState;
			}
		}

		/// <summary>
		/// Returns the ability for the control to Clip Children.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

        #region UIRole

		/// <summary>
		/// Returns the ui role for this ui element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{
				Infragistics.Win.UltraWinListView.UltraListView listView = this.Control as Infragistics.Win.UltraWinListView.UltraListView;
				UltraListViewRole role = null != listView ? listView.ComponentRole as UltraListViewRole : null;

				// Null when the control is not an UltraListView or has no UltraListViewRole.
				return null != role ? role.GetRole( UltraListViewRoleInfo.ToInteger( UltraListViewApplicationStylingRole.ListViewControlArea ) ) : null;
			}
		}

        #endregion // UIRole
        
        /// <summary>
		/// Initializes the appearance for this element.
		/// </summary>		
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.listView.ResolveClientAreaAppearance( ref appearance, ref requestedProps );
		}
		/// <summary>
		/// Positions any child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Keep the previous children so ExtractExistingElement can reuse them instead of
			// creating new elements.
			UIElementsCollection elements = this.ChildElements;

			// Clearing the field makes ChildElements start a new collection. Anything not re-added
			// from the old one is dropped.
			this.childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;

			bool showGroups = listView.ShowGroupsResolved;    

			ControlMetrics metrics = this.listView.Metrics;

            bool needsScrollbarH = metrics.NeedsScrollbarHorizontal;
            bool needsScrollbarV = metrics.NeedsScrollbarVertical;
			bool isViewIconic = this.listView.IsViewIconic;
			bool isViewDetails = UltraListViewStyle.Details == this.listView.View;
			// Zero outside Details view, so the Y offsets below need no separate view checks.
			int columnHeaderAreaHeight = isViewDetails ? this.listView.Metrics.ColumnHeaderAreaHeight : 0;
			bool isViewList = this.listView.View == UltraListViewStyle.List;

            
            // Here we are putting the Details view mode header area.
			if ( columnHeaderAreaHeight > 0 )
			{
				Rectangle r = rect;
				r.Height = columnHeaderAreaHeight;
				// The header width comes from the columns, not the visible area, and can exceed
				// it.
				r.Width = this.listView.Metrics.ColumnHeaderAreaWidth;

				UltraListViewColumnHeaderAreaUIElement element = null;

				element = UltraListViewColumnHeaderAreaUIElement.ExtractExistingElement( elements, typeof( UltraListViewColumnHeaderAreaUIElement ), true ) as UltraListViewColumnHeaderAreaUIElement;

				if ( null == element )				
					element = new UltraListViewColumnHeaderAreaUIElement( this );

				// The header scrolls horizontally with the items. For example, a scroll X of 120
				// places the header at rect.X - 120.
				Point pt = this.listView.ScrollManager.ScrollPosition;

                // always apply the position of the columns to the x coordinate of this element,
                // the element is based on the scroll position within the scrollmanager.
                r.X -= pt.X;

				element.Rect = r;

				this.ChildElements.Add( element );
			}
			
			// We need to have the Item Container dimensions stretch past the boundaries of this element, with no clipping
			Size sizeViewableArea = metrics.ItemViewableAreaSize; // how much area the items have to paint
            // When the ultralistview is in icon or list view an item can go beyond the
            // columns but if the ultralistview is in details view, the items cannot go
            // beyond the columns and should be clipped.
            int containerWidth = isViewIconic || isViewList ? sizeViewableArea.Width : metrics.ItemContainerSize.Width;

			// In Details view items are clipped to the column width. In Icons and List views they
			// use the whole viewable width.
			Size itemContainerSize = 
				new Size( containerWidth, 
				sizeViewableArea.Height );

			// With FullRowSelect the container is at least the viewable width, so selection spans
			// the row. For example, columns 300 wide in a 500 wide area give 500.
			if ( this.listView.ItemSettingsResolved.FullRowSelect )
			{
				itemContainerSize.Width = Math.Max( itemContainerSize.Width, sizeViewableArea.Width );
			}

			if( showGroups )
			{
				UltraListViewGroupContainerUIElement groupContainer = null;

				groupContainer = (UltraListViewGroupContainerUIElement)UltraListViewGroupContainerUIElement.ExtractExistingElement( elements, typeof( UltraListViewGroupContainerUIElement ), true );

				if ( null == groupContainer )				
					groupContainer = new UltraListViewGroupContainerUIElement( this );
              
				Rectangle grpContainerRect =
					new Rectangle( 
					rect.Location, 
					itemContainerSize );

				// The group container is always at least the viewable width, in every view.
				grpContainerRect.Width = Math.Max( itemContainerSize.Width, sizeViewableArea.Width );
                
                // Placed under the column header, which is zero high outside Details view.
                grpContainerRect.Y += columnHeaderAreaHeight;

				groupContainer.Rect = grpContainerRect;

				this.ChildElements.Add( groupContainer );
			}
			else
			{
				UltraListViewItemContainerUIElement itemContainer = null;

				itemContainer = (UltraListViewItemContainerUIElement)UltraListViewItemContainerUIElement.ExtractExistingElement( elements, typeof( UltraListViewItemContainerUIElement ), true );

				if ( null == itemContainer )				
					itemContainer = new UltraListViewItemContainerUIElement( this );

				Rectangle itemContainerRect =
					new Rectangle( 
					rect.Location, 
					itemContainerSize );

                // Placed under the column header, which is zero high outside Details view.
                itemContainerRect.Y += columnHeaderAreaHeight;

				itemContainer.Rect = itemContainerRect;

				this.ChildElements.Add( itemContainer );
			}

			// Create the scrollbar element for the horizontal scrollbar
			if ( needsScrollbarH )
			{
				ScrollBarInfo scrollbarInfo = this.listView.ScrollManager.HScrollBarInfo;

				ScrollBarUIElement element = 
					(ScrollBarUIElement)UltraListViewUIElement.ExtractExistingElement( elements, typeof( ScrollBarUIElement ), true );

				// The first extracted scrollbar may be the vertical one. A wrong orientation is
				// dropped and a new element created.
				if ( null == element || element.Orientation != Orientation.Horizontal )
					element = new ScrollBarUIElement( this, scrollbarInfo );

				// Sits under the header and item area. For example, a header of 20 and items 300
				// high put the bar at rect.Y + 320.
				Rectangle temp = rect;
				temp.Height = SystemInformation.HorizontalScrollBarHeight;
                // Always add the column header height to the y coordinate of this element
                // no matter if in details view or not, this element will always be zero when
                // outside of details view.
				temp.Y += itemContainerSize.Height + columnHeaderAreaHeight;

				if ( needsScrollbarV )
				{
					// Leave the bottom-right corner for the vertical scrollbar.
					temp.Width -= SystemInformation.VerticalScrollBarWidth;
				}

				element.Rect = temp;

				this.ChildElements.Add( element );
				
			}

			// Create the scrollbar element for the vertical scrollbar
			if ( needsScrollbarV )
			{
				ScrollBarInfo scrollbarInfo = this.listView.ScrollManager.VScrollBarInfo;

				ScrollBarUIElement element = 
					(ScrollBarUIElement)ScrollBarUIElement.ExtractExistingElement( elements, typeof( ScrollBarUIElement ), true );

                
				// Same reuse rule as the horizontal bar. If the horizontal branch consumed the
				// only existing bar, a new one is created.
				if ( null == element || element.Orientation != Orientation.Vertical )
					element = new ScrollBarUIElement( this, scrollbarInfo );

				Rectangle temp = rect;
				temp.Width = SystemInformation.VerticalScrollBarWidth;
				// The bar sits at the right edge of the viewable item area.
				temp.X += sizeViewableArea.Width;

				// Stop above the horizontal bar so the two do not overlap.
				if ( needsScrollbarH )
					temp.Height -= SystemInformation.HorizontalScrollBarHeight;

				element.Rect = temp;

				this.ChildElements.Add( element );
				
			}
                        
           
        }
        /// <summary>
		/// Returns true if this ui element supports horizontal mouse panning
		/// </summary>
		protected override bool SupportsHorizontalMousePanning
		{
			get
			{
				// Panning is offered only when the matching scrollbar is present.
				return this.listView.Metrics.NeedsScrollbarHorizontal;
            }
		}


		/// <summary>
		/// Called when scrolling horizontally
		/// </summary>
		protected override void OnMousePanHorizontal( int delta )
		{
			// A zero delta does not scroll.
			if ( 0 != delta )
			{
				// Explorer seems to keep track of how fast
				// you are moving the mouse wheel and scrolls
				// by different amounts based on that. The following
				// seems to be the logic Explorer uses ... we'll just
				// try to imitate close enough.
				//
				bool scrollByLargeAmount = Math.Abs( delta ) > 50;

				// A magnitude over 50 gives a large step. For example, 80 gives LargeIncrement,
				// -30 gives SmallDecrement, and exactly 50 is still small.
				ScrollEventType scrollType = 
					scrollByLargeAmount 
					? (delta > 0 ? ScrollEventType.LargeIncrement : ScrollEventType.LargeDecrement)
					: (delta > 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement);

				this.listView.ScrollManager.Scroll( Orientation.Horizontal, scrollType );
			}
		}


		/// <summary>
		/// Returns true if this ui element supports verical mouse panning
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				// Panning is offered only when the matching scrollbar is present.
				return this.listView.Metrics.NeedsScrollbarVertical;
            }
		}


		/// <summary>
		/// Called when scrolling vertically
		/// </summary>
		protected override void OnMousePanVertical( int delta )
		{
			// A zero delta does not scroll.
			if ( 0 != delta )
			{
				// Explorer seems to keep track of how fast
				// you are moving the mouse wheel and scrolls
				// by different amounts based on that. The following
				// seems to be the logic Explorer uses ... we'll just
				// try to imitate close enough.
				//
				bool scrollByLargeAmount = Math.Abs( delta ) > 50;

				// Same thresholds as horizontal panning: above 50 is a large step, 50 or less a
				// small one.
				ScrollEventType scrollType = 
					scrollByLargeAmount 
					? (delta > 0 ? ScrollEventType.LargeIncrement : ScrollEventType.LargeDecrement)
					: (delta > 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement);

				this.listView.ScrollManager.Scroll( Orientation.Vertical, scrollType );
			}
		}

		/// <summary>
		/// Performs the KeyAction defined by the passed in ActionCode.
		/// </summary>
		/// <param name="actionCode">The action that is to be performed</param>
		/// <param name="shiftKeyDown">Indicates whether the shift key is down</param>
		/// <param name="ctlKeyDown">Indicates whether the control key is down</param>
		/// <returns>True if the action was performed</returns>
		/// <remarks>
		/// This is an abstract method that derived classes override to do the specific operations for the particular control.
		/// </remarks>
		protected override bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			return this.listView.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown );
		}

		/// <summary>
		/// Returns the action mappings collection.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get
			{
				return this.listView.KeyActionMappings;
			}
		}

		/// <summary>
		/// Allows the element right before the mouse down event is fired to intercept the msg.
		/// </summary>
		/// <param name="msgInfo">The msg info.</param>
		/// <returns>Returning true will cause the Msg to be 'eaten' and so not passed on to the UltraControl or scrollbars etc</returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			UltraListView listView = this.listView;

			// ContainsFocus includes child controls, so focus is not moved when a child already
			// has it.
			if ( listView.Enabled && ! listView.ContainsFocus )
			{
				// Focus failures are swallowed so the mouse down still proceeds.
				try
				{
					// Use the shared focusing helper only when the control's type
					// has the same public key as this assembly.
					// 
					// ------------------------------------------------------------
					if ( Shared.DisposableObject.HasSamePublicKey( listView.GetType( ) ) )
						ListViewUtilities.FocusControl( listView );
					else
						listView.Focus( );
					// ------------------------------------------------------------
				}
				catch(Exception)
				{
				}
			}
		

			// False so the message is never eaten and normal mouse handling continues.
			return false;
		}



		/// <summary>
		/// Returns true if any affected item container reported dirtying. Returns false for null or
		/// empty items, or when there is no listView.
		/// </summary>
		internal bool DirtyAssociatedItemElements( UltraListViewItem[] items, bool invalidate )
		{
			if ( null == items || 0 == items.Length || null == this.listView )
				return false;

			bool showGroups = this.listView.ShowGroupsResolved;
			UltraListViewItemContainerUIElement[] itemContainers = null;

			if ( showGroups ) 
			{
				// Each group appears once. Null items and items without a group are skipped.
				ArrayList resolvedGroups = new ArrayList( this.listView.VisibleGroups.Count );
				
				for ( int i = 0; i < items.Length; i++ )
				{
					UltraListViewItem item = items[i];
					UltraListViewGroup group = null != item ? item.Group : null;

					if ( null != group && !resolvedGroups.Contains( group ) )
						resolvedGroups.Add( group );
				}

				itemContainers = new UltraListViewItemContainerUIElement[resolvedGroups.Count];

				for ( int i = 0; i < resolvedGroups.Count; i++ )
				{
					UltraListViewGroup grp = resolvedGroups[i] as UltraListViewGroup;

					// A group without a laid-out container yields null, which is skipped below.
					itemContainers[i] = 
						this.GetDescendant(
							typeof( UltraListViewItemContainerUIElement ), grp ) 
						as UltraListViewItemContainerUIElement;
				}
			}
			else
			{
				itemContainers = new UltraListViewItemContainerUIElement[1] { 
					this.GetDescendant( typeof( UltraListViewItemContainerUIElement ) )
						as UltraListViewItemContainerUIElement };
			}
			
			bool ret = false;

			if ( null != itemContainers )
			{
				for ( int i = 0; i < itemContainers.Length; i++ )
				{
					UltraListViewItemContainerUIElement container = itemContainers[i];

					if ( null != container )
					{
						bool temp = container.DirtyAssociatedItemElements( items, invalidate );
						// Every container is still called after one returns true. ret only keeps
						// any true result.
						ret = ret ? true : temp;
					}
				}
			}

			return ret;
		}

	}
	#endregion // UltraListViewUIElement
}
