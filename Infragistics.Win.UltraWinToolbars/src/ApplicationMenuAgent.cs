/*
 * Drives an application menu popup that has two menu item areas side by side plus a footer toolbar
 * along the bottom. The left area reuses the base agent's menu item collection, first-item index
 * and scrolling, while the right area keeps its own collection, first-item index, scroll timer and
 * scroll direction in this class. Most context-taking overrides call IsOnLeftSide to decide which
 * area's state or settings apply. Keyboard navigation cycles focus from the left area to the right
 * area to the footer and back, using spatial searches for left/right moves. DropDown refreshes the
 * menu contents, fires the before/after drop-down events and opens the popup below the application
 * menu button, while BeforeDropDown resets the right area to its first item.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design; 

using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    internal class ApplicationMenuAgent : MenuItemMenuAgentBase
    {
        /// <summary>
        /// The application menu whose tool areas, footer toolbar and ribbon this agent reads; it is
        /// assigned only in the constructor.
        /// </summary>
        private ApplicationMenu				fileMenu		= null;

        /// <summary>
        /// Created on first use by the MenuItemsRight property; while it is still null,
        /// HasMenuItemsRight reports the right area as empty.
        /// </summary>
        private MenuItemsCollection			menuItemsRight	= null;   
	
        /// <summary>
        /// Index of the first right-area item shown when that area is scrolled; BeforeDropDown and
        /// ReInitialize set it back to 0 so each drop-down starts at the top.
        /// </summary>
        private int							firstItemIndexRight = 0;
        /// <summary>
        /// Created on first use by ScrollTimerRight; IsOnLeftSide also compares timer contexts
        /// against this instance to route scroll ticks to the right area.
        /// </summary>
        private System.Windows.Forms.Timer	scrollTimerRight= null;
        private ScrollDirection				scrollDirectionRight = ScrollDirection.ScrollNone;

        /// <summary>
        /// Both width limits are written only by OnPopupWidthChanged and stay 0 until it has run.
        /// </summary>
        private int							widthConstraintLeft  = 0;
        private int							widthConstraintRight  = 0;

        internal ApplicationMenuAgent( ApplicationMenu fileMenu )
            : base( fileMenu.Ribbon.ToolbarsManager )
        {
            this.fileMenu = fileMenu;            
        }

        /// <summary>
        /// The timer is disabled and its Tick handler detached before disposal so no tick reaches
        /// this agent afterwards; nulling the field lets the lazy property build a new timer if one
        /// is asked for again.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            if ( this.scrollTimerRight != null )
            {
                this.scrollTimerRight.Enabled = false;
                this.scrollTimerRight.Tick -= new System.EventHandler(this.ScrollTimerRightExpired);
                this.scrollTimerRight.Dispose( );
                this.scrollTimerRight = null;
            }
        }

		internal ApplicationMenu ApplicationMenu
		{
			get { return this.fileMenu; }
		}

        /// <summary>
        /// Membership is decided by the owner's type, so a tool owned by any ApplicationMenuArea or
        /// ApplicationMenuFooterToolbar counts, not only tools listed in this menu's collections.
        /// </summary>
        internal override bool ContainsTool( ToolBase tool ) {
			
            if (tool == null) {
                return false;
            }

            object owner = tool.Owner;

            return ( owner is ApplicationMenuArea ) || ( owner is ApplicationMenuFooterToolbar );
        }

        /// <summary>
        /// No single role fits the whole popup, so this returns null; the per-area roles come from
        /// GetUIRole(context).
        /// </summary>
        internal override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return null;
            }
        }

		#region OnPopupClosed

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			this.InvalidateApplicationMenuButton( );

			if (this.ToolbarsManager != null)
			{
				// Update forces an immediate repaint of the container's invalidated region, so the
				// area the popup covered is redrawn before the after-close-up event fires.
				Control surrogate = this.ToolbarsManager.DockWithinContainer;

				if (surrogate != null)
					surrogate.Update();
			}

			if ( null != this.ToolbarsManager )
				this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterApplicationMenuCloseUp, EventArgs.Empty);

			base.OnPopupClosed( sender, e );
		}

        internal void InvalidateApplicationMenuButton( )
        {
			if ( null != this.ApplicationMenu.Ribbon )
				this.ApplicationMenu.Ribbon.InvalidateApplicationMenuButton( );
        }

		#endregion // OnPopupClosed

		#region AfterDropDown

		protected internal override void AfterDropDown( )
		{
			this.InvalidateApplicationMenuButton( );

			base.AfterDropDown( );
		}

		#endregion // AfterDropDown 

		#region BeforeDropDown

		protected internal override void BeforeDropDown( ref bool cancel )
		{
			// Leave edit mode before dropping down; cancel if that fails.
			//
			if ( !cancel && null != this.ToolbarsManager && this.ToolbarsManager.IsInEditMode )
				cancel = !this.ToolbarsManager.ExitEditMode( );

			// Changed tools are reflected in the menu items before the base class shows them.
			this.ApplicationMenu.RefreshDropDownIfToolsWereChanged( );

			this.firstItemIndexRight = 0;

			base.BeforeDropDown( ref cancel );
		}

		#endregion // BeforeDropDown

		#region CancelPendingSubmenuDropDowns

		/// <summary>
		/// Pending submenu drop-downs are cancelled in both areas, because the right area's items
		/// are not in the base collection.
		/// </summary>
		internal override void CancelPendingSubmenuDropDowns( )
		{
			MenuAgentBase.CancelPendingDropDowns( this.MenuItemsLeft );
			MenuAgentBase.CancelPendingDropDowns( this.MenuItemsRight );
		}

		#endregion // CancelPendingSubmenuDropDowns

		#region CloseOpenSubmenuTools

		internal override void CloseOpenSubmenuTools( MenuItemBase excludeMenuItem, bool delay )
		{
            // The right-area items live in a collection this class owns, so they are closed here;
            // the excluded item, when given, is left open.
            foreach( MenuItemBase menuItem in this.MenuItemsRight )
			{
				if ( null == excludeMenuItem || !menuItem.Equals( excludeMenuItem ) )
					menuItem.CloseDropDown( delay );
			}

            base.CloseOpenSubmenuTools( excludeMenuItem, delay );
		}

		#endregion // CloseOpenSubmenuTools

		#region ExclusionRect

		/// <summary>
		/// The getter moves the top edge down by 4 and shrinks the height by 4, and the setter does
		/// the opposite, so a value read back equals the value set: setting Y=100, H=20 stores
		/// Y=96, H=24 and reads Y=100, H=20.
		/// </summary>
		protected internal override Rectangle ExclusionRect
		{
			get
			{
				Rectangle rect = base.ExclusionRect;
				rect.Y += 4;
				rect.Height -= 4;
				return rect;
			}
			set
			{
				value.Y -= 4;
				value.Height += 4;
				base.ExclusionRect = value;
			}
		}

		#endregion // ExclusionRect

		#region PositionChildrenInControl

		/// <summary>
		/// Does nothing when the menu has no footer dock area; otherwise it places the footer and
		/// dirties its child elements so they are laid out again at the new bounds.
		/// </summary>
		internal void PositionChildrenInControl( Size size )
		{
            if ( null == this.ApplicationMenu.FooterDockArea )
                return;

			this.ApplicationMenu.FooterDockArea.Bounds = this.GetFooterDockAreaBounds( size );

			this.ApplicationMenu.FooterDockArea.DirtyChildElements( );
		}

		#endregion // PositionChildrenInControl

		#region GetFooterDockAreaBounds

		/// <summary>
		/// Puts the footer along the bottom with a 2-pixel inset on the left, right and bottom; a
		/// 300x400 control with a 30-pixel footer gives (2, 368, 296, 30).
		/// </summary>
		private Rectangle GetFooterDockAreaBounds( Size owningControlSize )
		{
			int footerDockAreaHeight = this.ApplicationMenu.FooterToolbar.Height;

			return new Rectangle( 2, owningControlSize.Height - footerDockAreaHeight - 2, owningControlSize.Width - 4, footerDockAreaHeight );
		}

		#endregion // GetFooterDockAreaBounds

		#region DoScroll

		/// <summary>
		/// On the right side, the shared helper receives the right timer and firstItemIndexRight by
		/// reference, so it advances the right area's scroll position directly.
		/// </summary>
		internal override void DoScroll( bool scrollDown, bool selectableItemsOnly, object context )
		{
			// for the left area use the base implementation
            // 
			if ( this.IsOnLeftSide( context ) )
				base.DoScroll( scrollDown, selectableItemsOnly, context );
			else
			{
				// for right area, use our own implementation                
				// 
				MenuAgentBase.DoScrollHelper( scrollDown, selectableItemsOnly, this.MenuItemsRight, 
					this.ScrollTimerRight, this.HideNonRecentlyUsedItems, ref this.firstItemIndexRight );
			}
		}

		#endregion // DoScroll

		#region GetFirstItemIndex

		protected internal override int GetFirstItemIndex( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return base.GetFirstItemIndex( context );
			else
				return this.firstItemIndexRight;
		}

		#endregion // GetFirstItemIndex 

		#region GetImageBaseSize

		/// <summary>
		/// The image size follows the UseLargeImages setting of whichever area the context belongs
		/// to, picking the manager's large or small size.
		/// </summary>
		protected internal override Size GetImageBaseSize( object context )
		{
			bool useLargeImages = false;

			if ( this.IsOnLeftSide( context ) )
				useLargeImages = this.ApplicationMenu.ToolAreaLeft.SettingsResolved.UseLargeImagesResolved;
			else
				useLargeImages = this.ApplicationMenu.ToolAreaRight.SettingsResolved.UseLargeImagesResolved;

            if( useLargeImages )
				return this.ApplicationMenu.Ribbon.ToolbarsManager.ImageSizeLarge;
			else
				return  this.ApplicationMenu.Ribbon.ToolbarsManager.ImageSizeSmall;
		}

		#endregion // GetImageBaseSize

		#region GetMenuItems

		internal override MenuItemsCollection GetMenuItems( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return this.MenuItemsLeft;
			else
				return this.MenuItemsRight;
		}

		#endregion // GetMenuItems 

		#region GetPopupControl

		/// <summary>
		/// The popup is sized first and the footer dock area is added as its child; the footer
		/// tools are then fitted to that dock area's current width.
		/// </summary>
		protected internal override PopupControlBase GetPopupControl()
		{
			ApplicationMenuControl popupControl = ApplicationMenuControl.Create( this );

			popupControl.Size = this.CalculateRequiredDropDownSize( ); 
			popupControl.Controls.Add( this.fileMenu.FooterDockArea );

			this.fileMenu.FooterToolbar.AdjustToolWidths( this.fileMenu.FooterDockArea.Width );

			return popupControl;
		}

		#endregion // GetPopupControl

		#region GetScrollDirection

		internal override ScrollDirection GetScrollDirection( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return base.GetScrollDirection( context );
			else
				return this.scrollDirectionRight;
		}

		#endregion // GetScrollDirection 

		#region GetUIRole

		internal override UIRole GetUIRole(object context)
		{
			if ( this.IsOnLeftSide( context ) )
				return this.ApplicationMenu.ToolAreaLeft.UIRole;
			else
				return this.ApplicationMenu.ToolAreaRight.UIRole;
		}

		#endregion // GetUIRole

		#region GetVisibleMenuItemCount

		/// <summary>
		/// In this class HideNonRecentlyUsedItems returns false, so for the right area every item
		/// is counted and the result equals MenuItemsRight.Count.
		/// </summary>
		internal override int GetVisibleMenuItemCount( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return base.GetVisibleMenuItemCount( context );
			else
			{
				int result = 0;

				foreach( MenuItemBase menuItem in this.MenuItemsRight )
				{
					if (	!this.HideNonRecentlyUsedItems ||
						menuItem.RecentlyUsed )
						result++;
				}

				return result;
			}
		}

		#endregion // GetVisibleMenuItemCount 

		#region GetWidthConstraint

		internal override int GetWidthConstraint( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return this.widthConstraintLeft;
			else
				return this.widthConstraintRight;
		}

		#endregion // GetWidthConstraint

		#region HasMenuItems

		/// <summary>
		/// HasMenuItemsRight does not create the right collection, so asking about an empty right
		/// area allocates nothing.
		/// </summary>
		internal override bool HasMenuItems( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return this.HasMenuItemsLeft;
			else
				return this.HasMenuItemsRight;
		}

		#endregion // HasMenuItems

		#region IsOnLeftSide

		/// <summary>
		/// Routes a context to an area by testing it in order: the default context, a menu item, a
		/// tool, a timer, and finally a UI element. Anything that fails the left-side test for its
		/// kind is treated as the right side, including a menu item that is in neither collection.
		/// </summary>
		private bool IsOnLeftSide( object context )
		{
			// the default context represents
			// the left side
			if ( object.ReferenceEquals( context, this.DefaultContext ) )
				return true;

			MenuItemBase menuItem = context as MenuItemBase;

			if ( null != menuItem )
				return
					this.HasMenuItemsLeft &&
					this.MenuItemsLeft.Contains( menuItem );

			ToolBase tool = context as ToolBase;

			if ( null != tool )
			{
				return this.ApplicationMenu.ToolAreaLeft.Tools.Contains( tool );
			}

			System.Windows.Forms.Timer timer = context as System.Windows.Forms.Timer;
			if ( null != timer )
			{
				// if it isn't the right scroll timer then it
				// is the left scroll timer or some other timer
				return timer != this.scrollTimerRight;
			}

			// Any other context is treated as a UI element; one not contained in the left tool
			// area counts as right.
			return this.ApplicationMenu.ToolAreaLeft.ContainsElement( context as UIElement );
		}

		#endregion // IsOnLeftSide

		#region OnPopupWidthChanged

		/// <summary>
		/// Splits the requested popup width between the two areas. With newWidth 500, border widths
		/// 1+1 and a padding of 2, the offsets total 4+4+2+4=14, leaving 486; with minLeft 100,
		/// maxLeft 300, minRight 150 and maxRight 250, the left gets min(300, 336)=300 and the
		/// right min(250, 186)=186.
		/// </summary>
		internal override void OnPopupWidthChanged( int newWidth )
		{
			// this is a request to expand the width of the popup (though it may be ignored)
			int totalOffsets = 0;

			// borders
			totalOffsets += 4;
			totalOffsets += 4;

            Infragistics.Win.UIElementBorderWidths borderWidths =
                this.ToolbarsManager.CalculateBorderWidths(this.DropDownBorderStyle, this.DropDownBorderSides);
            totalOffsets += borderWidths.Left + borderWidths.Right;
			
			totalOffsets += 2 * Metrics.PaddingAroundMenuitem;

			int availableWidth = newWidth - totalOffsets;

			int minLeft = this.ApplicationMenu.ToolAreaLeft.MinWidthResolved;
			int maxLeft = this.ApplicationMenu.ToolAreaLeft.MaxWidthResolved;

			int minRight = this.ApplicationMenu.ToolAreaRight.MinWidthResolved;
			int maxRight = this.ApplicationMenu.ToolAreaRight.MaxWidthResolved;

			int allottedLeft, allottedRight;

			// When both minimums do not fit, the left area gets its minimum, capped at the
			// available width, and the right takes what remains: available 200, minLeft 150,
			// minRight 100 gives left 150 and right at most 50.
			if ( minLeft + minRight >= availableWidth )
				allottedLeft = Math.Min( minLeft, availableWidth );                  
			else
				allottedLeft = Math.Min( maxLeft, availableWidth - minRight );

			// The right area gets the remainder capped at its maximum, so it can end up below its
			// own minimum, or at 0 when the left has taken all the width.
			allottedRight = Math.Min( maxRight, availableWidth - allottedLeft );

			this.widthConstraintLeft = allottedLeft;
			this.widthConstraintRight = allottedRight;			
		}

		#endregion // OnPopupWidthChanged 

		#region ProcessMnemonic

		/// <summary>
		/// Mnemonic matches from the left area, the right area and the footer are gathered into one
		/// list, so the manager resolves a mnemonic across all three regions together.
		/// </summary>
		protected internal override bool ProcessMnemonic( char charCode )
		{
			ArrayList list = new ArrayList( );

			ApplicationMenuArea areaLeft = this.ApplicationMenu.ToolAreaLeft;
			ApplicationMenuArea areaRight = this.ApplicationMenu.ToolAreaRight;

			areaLeft.GetToolsThatMatchMnemonic( charCode, list );
			areaRight.GetToolsThatMatchMnemonic( charCode, list );
			this.ApplicationMenu.FooterToolbar.GetToolsThatMatchMnemonic( charCode, list );

			return this.ToolbarsManager.ProcessMnemonicForTools( list, list.Count );
		}

		#endregion // ProcessMnemonic

		#region ProcessNavigationKey

		/// <summary>
		/// Picks the region that handles a navigation key. An active footer tool takes precedence;
		/// otherwise the active menu item, or the default context when none is active, decides
		/// between the left and right areas.
		/// </summary>
		protected internal override bool ProcessNavigationKey( Keys keyCode )
		{
			// determine the provider of this request
			object provider = null != this.ActiveMenuItem 
				? this.ActiveMenuItem 
				: this.DefaultContext;

			ToolBase activeTool = this.ToolbarsManager.ActiveTool;

			// The footer is considered active only when the manager's active tool belongs to this
			// menu's footer toolbar.
			bool isFooterToolsActive = null != activeTool && activeTool.OwningToolbarInternal == this.ApplicationMenu.FooterToolbar;
			bool isMenuItemAreaOnLeftSideActive = !isFooterToolsActive && this.IsOnLeftSide( provider );

			switch ( keyCode )
			{
				case Keys.Tab:
                    // Ignore key strokes with the alt modifier.
                    // 
                    Keys modifierKeys = Control.ModifierKeys;

                    if ( ( modifierKeys & Keys.Alt ) != 0 )
                        return false;

                    // Convert the tab navigation into the down key. If shift key is pressed, treat it like up key.
                    //
                    keyCode = ( modifierKeys & Keys.Shift ) != 0 ? Keys.Up : Keys.Down;
					
					// The Tab key, now converted to Up or Down, falls through to the region
					// dispatch below.
					break;
				case Keys.End:
				case Keys.Home:
                    // End and Home keys in the right area would affect the left area so
                    // they are ignored there. In the left area, we pass the keys off to
                    // the base class for further processing.
                    // 
					if ( isMenuItemAreaOnLeftSideActive )
						return base.ProcessNavigationKey( keyCode );
					else
						return true;
				// Page keys are consumed without moving anything.
				case Keys.PageDown:
				case Keys.PageUp:
					return true;
			}

			// Keys not handled by the switch above go to the handler for the region that currently
			// has focus.
			if ( isFooterToolsActive )
				return this.ProcessNavigationKeyOnFooterToolbar( keyCode );
			else if ( isMenuItemAreaOnLeftSideActive )
				return this.ProcessNavigationOnLeftArea( keyCode );
			else
				return this.ProcessNavigationOnRightArea( keyCode );
		}

		#endregion // ProcessNavigationKey

		#region ProcessRightNavigationKeyOnLeftArea

		/// <summary>
		/// The base handling comes first, then a spatial search to the right; if both fail, focus
		/// moves to whatever item GetPreviousMenuItem returns for the right collection when started
		/// from no item.
		/// </summary>
		private bool ProcessRightNavigationKeyOnLeftArea( Keys keyCode )
		{
            // Uses the base implementation for the left menu items and adds
            // right arrow key navigation to it.
            // 
			if ( base.ProcessNavigationKey( keyCode ) )
				return true;

			if ( this.NavigateToMenuItemInDirection( FindDirection.Right ) )
				return true;

			MenuItemBase menuItem = this.MenuItemsRight.GetPreviousMenuItem( null, true, this.HideNonRecentlyUsedItems, false );

			if ( null != menuItem )
			{
				this.ActivateMenuItem( menuItem );
				return true;
			}

			return false;
		}

		#endregion // ProcessRightNavigationKeyOnLeftArea

		#region ProcessNavigationOnLeftArea

		/// <summary>
		/// From the left area, Up wraps to the footer and falls back to the right area, while Down
		/// moves to the right area and falls back to the footer, following the left, right, footer
		/// cycle. Left tries a spatial move, and anything unhandled goes to the base class.
		/// </summary>
		private bool ProcessNavigationOnLeftArea( Keys keyCode )
		{
            // NavigateToMenuItemInDirection is used because the base class's implementation doesn't
            // recognize the left and right menu item areas.
            // 
			switch ( keyCode )
			{
				case Keys.Left:

					if ( this.NavigateToMenuItemInDirection( FindDirection.Left ) )
						return true;

					break;
                
				case Keys.Right:
					return this.ProcessRightNavigationKeyOnLeftArea( keyCode );

				case Keys.Up:
					if ( this.ForwardNavigationToFooterToolbar( keyCode, this.MenuItemsLeft ) )
						return true;
					else if ( this.ForwardNavigationToMenuItemArea( keyCode, this.MenuItemsLeft, this.MenuItemsRight ) )
						return true;

					break;

				case Keys.Down:
					if ( this.ForwardNavigationToMenuItemArea( keyCode, this.MenuItemsLeft, this.MenuItemsRight ) )
						return true;
					else if ( this.ForwardNavigationToFooterToolbar( keyCode, this.MenuItemsLeft ) )
						return true;

					break;
			}

			return base.ProcessNavigationKey( keyCode );
		}

		#endregion // ProcessNavigationOnLeftArea

		#region ForwardNavigationToFooterToolbar

        // Up/down navigation from a menu item area to the footer toolbar.
        // 
		private bool ForwardNavigationToFooterToolbar( Keys keyCode, MenuItemsCollection sourceAreaMenuItems )
		{
			// An empty footer never takes focus, so the caller can try its next option.
			if ( this.ApplicationMenu.FooterToolbar.Tools.Count > 0 )
			{
				ToolBase tool = null;

				if ( keyCode == Keys.Up && ( null == this.ActiveMenuItem ||
					null == sourceAreaMenuItems.GetPreviousMenuItem( this.ActiveMenuItem, true, this.HideNonRecentlyUsedItems, false ) ) )
					tool = this.ApplicationMenu.FooterToolbar.Tools.GetPreviousTool( null, true, true, false, false );
				else if ( keyCode == Keys.Down && null == sourceAreaMenuItems.GetNextMenuItem( this.ActiveMenuItem, true, this.HideNonRecentlyUsedItems, false ) )
					tool = this.ApplicationMenu.FooterToolbar.Tools.GetNextTool( null, true, true, false, false );

				if ( null != tool )
				{
					// The manager's tool owner with capture is cleared before the footer tool is
					// activated, as in every cross-region jump in this class.
					this.ToolbarsManager.ToolOwnerWithCapture = null;
					this.ApplicationMenu.FooterToolbar.ActivateToolViaKey( null, tool );
					return true;
				}
			}

			return false;
		}

		#endregion // ForwardNavigationToFooterToolbar

		#region ForwardNavigationToMenuItemArea

        // Up/down navigation from one menu item area to the other.
        // 
		private bool ForwardNavigationToMenuItemArea( Keys keyCode, MenuItemsCollection sourceAreaMenuItems, MenuItemsCollection destinationAreaMenuItems )
		{
			if ( destinationAreaMenuItems.Count > 0 )
			{
				MenuItemBase menuItem = null;

				if ( keyCode == Keys.Up && null == sourceAreaMenuItems.GetPreviousMenuItem( this.ActiveMenuItem, true, this.HideNonRecentlyUsedItems, false ) )
					menuItem = destinationAreaMenuItems.GetPreviousMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
				else if ( keyCode == Keys.Down && null == sourceAreaMenuItems.GetNextMenuItem( this.ActiveMenuItem, true, this.HideNonRecentlyUsedItems, false ) )
					menuItem = destinationAreaMenuItems.GetNextMenuItem( null, true, this.HideNonRecentlyUsedItems, false );

				if ( null != menuItem )
				{
					this.ToolbarsManager.ToolOwnerWithCapture = null;
					this.ActivateMenuItem( menuItem );
					return true;
				}
			}

			return false;
		}

		#endregion // ForwardNavigationToMenuItemArea

		#region NavigateToMenuItemInDirection

		/// <summary>
		/// Searches the UI element tree in the given direction from the active item's element; it
		/// returns false when no item is active or no activatable item is found.
		/// </summary>
		private bool NavigateToMenuItemInDirection( FindDirection direction )
		{
			if ( null == this.ActiveMenuItem )
				return false;

			// The cast relies on the evaluator accepting only PopupMenuItemUIElement instances.
			PopupMenuItemUIElement element =  (PopupMenuItemUIElement)UIElement.FindElementInDirection( direction,
				new FindPopupMenuItemElementEvaluator( this.ActiveMenuItem.UIElement ) );

			if ( null != element )
			{
				this.ToolbarsManager.ToolOwnerWithCapture = null;
				this.ActivateMenuItem( element.MenuItem );
				return true;
			}

			return false;
		}

		/// <summary>
		/// Accepts only popup menu item elements whose item can be activated, and lets the
		/// directional search wrap past the edge.
		/// </summary>
		private class FindPopupMenuItemElementEvaluator : FindElementEvaluator
		{
			public FindPopupMenuItemElementEvaluator( UIElement startingElement ) : base( startingElement ) { }

			public override bool IsFindCandidate( UIElement element )
			{
				PopupMenuItemUIElement popupMenuItemUIElement = element as PopupMenuItemUIElement;

				if ( null == popupMenuItemUIElement )
					return false;

				return popupMenuItemUIElement.MenuItem.CanActivate;
			}

			public override bool WrapAround { get { return true; } }
		}

		#endregion // NavigateToMenuItemInDirection

		#region ProcessNavigationOnRightArea
		
		/// <summary>
		/// From the right area, Up moves to the left area and falls back to the footer, while Down
		/// moves to the footer and falls back to the left area. Right is tried spatially only after
		/// the base class has declined the key.
		/// </summary>
		private bool ProcessNavigationOnRightArea( Keys keyCode )
		{
			switch ( keyCode )
			{
				case Keys.Left:

					if ( this.NavigateToMenuItemInDirection( FindDirection.Left ) )
						return true;

					break;

				case Keys.Up:
					
					if ( this.ForwardNavigationToMenuItemArea( keyCode, this.MenuItemsRight, this.MenuItemsLeft ) )
						return true;
					else if ( this.ForwardNavigationToFooterToolbar( keyCode, this.MenuItemsRight ) )
						return true;

					break;

				case Keys.Down:
					
					if ( this.ForwardNavigationToFooterToolbar( keyCode, this.MenuItemsRight ) )
						return true;
					else if ( this.ForwardNavigationToMenuItemArea( keyCode, this.MenuItemsRight, this.MenuItemsLeft ) )
						return true;

					break;
			}

			if ( base.ProcessNavigationKey( keyCode ) )
				return true;

			if ( keyCode == Keys.Right && this.NavigateToMenuItemInDirection( FindDirection.Right ) )
				return true;

			return false;
		}

		#endregion // ProcessNavigationOnRightArea

		#region ProcessNavigationKeyOnFooterToolbar

		/// <summary>
		/// Up and Down become Left and Right within the footer toolbar. When the footer cannot move
		/// further, Up enters the right area and then the left, and Down enters the left area and
		/// then the right, closing the navigation cycle; other keys go straight to the footer
		/// toolbar.
		/// </summary>
		private bool ProcessNavigationKeyOnFooterToolbar( Keys keyCode )
		{
			ToolBase activeTool = this.ToolbarsManager.ActiveTool;

			if ( keyCode == Keys.Up || keyCode == Keys.Down )
			{
				Keys convertedKeyCode = keyCode == Keys.Up ? Keys.Left : Keys.Right;

				if ( this.ApplicationMenu.FooterToolbar.ProcessNavigationKey( activeTool, convertedKeyCode, false ) )
					return true;

				MenuItemBase menuItem = null;

				if ( keyCode == Keys.Up )
				{
					menuItem = this.MenuItemsRight.GetPreviousMenuItem( null, true, this.HideNonRecentlyUsedItems, false );

					if ( null == menuItem )
						menuItem = this.MenuItemsLeft.GetPreviousMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
				}
				else
				{
					menuItem = this.MenuItemsLeft.GetNextMenuItem( null, true, this.HideNonRecentlyUsedItems, false );

					if ( null == menuItem )
						menuItem = this.MenuItemsRight.GetNextMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
				}

				if ( null != menuItem )
				{
					this.ToolbarsManager.ToolOwnerWithCapture = null;
					this.ActivateMenuItem( menuItem );
					return true;
				}

			}

			return this.ApplicationMenu.FooterToolbar.ProcessNavigationKey( activeTool, keyCode );
		}

		#endregion // ProcessNavigationKeyOnFooterToolbar
 
		#region ReInitialize

		/// <summary>
		/// The right area's items, timer and index are reset here, because the base class
		/// reinitializes only the state it owns.
		/// </summary>
		protected internal override void ReInitialize()
		{
			if ( null != this.menuItemsRight )
				this.menuItemsRight.Clear( );

			// Stop the scroll timer.
			//
			if ( null != this.scrollTimerRight )
				this.scrollTimerRight.Enabled = false;
			
			this.firstItemIndexRight = 0;

			base.ReInitialize();
		}

		#endregion // ReInitialize

		#region ResolvedIconAreaAppearance

		/// <summary>
		/// A requested back color is always made transparent and its bit is cleared, so nothing
		/// later resolves a different icon-area back color.
		/// </summary>
		protected internal override void ResolveIconAreaAppearance( ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps, bool isExpanded )
		{
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = Color.Transparent;

				// Turn off the requested prop bit
				//
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}
		}

		#endregion // ResolvedIconAreaAppearance

		#region ResolveMenuAppearance

		/// <summary>
		/// Resolves the appearance from sources applied in order: the area's style role when the
		/// style goes first, then the area, menu and manager appearances when control settings are
		/// used, then the role again when the style goes last. Each default after that fills only a
		/// requested property that is still unset.
		/// </summary>
		protected internal override void ResolveMenuAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context )
		{
			ApplicationMenuArea area;
			if ( this.IsOnLeftSide( context ) )
				area = this.ApplicationMenu.ToolAreaLeft;
			else
				area = this.ApplicationMenu.ToolAreaRight;

			Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
			Infragistics.Win.AppStyling.UIRole role = area.UIRole;

			if ( resOrder.UseStyleBefore && null != role ) 
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Enabled );

			if ( resOrder.UseControlInfo )
			{
				// Merge in the ApplicationMenu's Appearance object
				if ( area.Settings.HasAppearance )
					area.Settings.Appearance.MergeData( ref appearance, ref requestedProps );

				if ( this.ToolbarsManager.MenuSettings.HasAppearance )
					this.ToolbarsManager.MenuSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				// Merge in the ToolbarsManager appearance
				//
				if ( null != this.ToolbarsManager && this.ToolbarsManager.HasAppearance )
					this.ToolbarsManager.Appearance.MergeData( ref appearance, ref requestedProps );
			}

			if ( resOrder.UseStyleAfter && null != role ) 
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Enabled );				

			//Set the background color to transparent to let 
			// our "background" element get painted
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = Color.Transparent;

				// Turn off the requested prop bit
				//
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			// set defaults
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.MenuText;

				// Turn off the requested prop bit
				//
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
                // The default border color follows the manager's resolved style: the XP menu
                // border in OfficeXP, otherwise the manager's popup border color, or its default
                // fore color when no such colors exist.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP)
                    appearance.BorderColor = XPItemColor.MenuDroppedBorder;
                else
                {

                    if (null != this.ToolbarsManager.MSColors)
                        appearance.BorderColor = this.ToolbarsManager.MSColors.PopupMenuBorder;
                    else
                        appearance.BorderColor = this.ToolbarsManager.DefaultForeColor;
                }

				// Turn off the requested prop bit
				//
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}

			// Default values for the alignments.
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.ImageHAlign ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				// Default to centered horizontal alignment.
				// 
				appearance.ImageHAlign = HAlign.Center;

				// Turn off the requested prop bit
				//
				requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ImageVAlign ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				// Default to centered vertical alignment.
				// 
				appearance.ImageVAlign = VAlign.Middle;

				// Turn off the requested prop bit
				//
				requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
			}

			// use text horizontal and vertical alignments
			// if requested
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				// Default to left horizontal alignment.
				// 
				appearance.TextHAlign = HAlign.Left;

				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				// Default to centered vertical alignment.
				// 
				appearance.TextVAlign = VAlign.Middle;

				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}
		}

		#endregion // ResolveMenuAppearance

		#region SetFirstItemIndex

		protected internal override void SetFirstItemIndex( object context, int value )
		{
			if ( this.IsOnLeftSide( context ) )
				base.SetFirstItemIndex( context, value );
			else
				this.firstItemIndexRight = value;
		}

		#endregion // SetFirstItemIndex

		#region SetScrollDirection

		internal override void SetScrollDirection(ScrollDirection value, object context )
		{
			if ( this.IsOnLeftSide( context ) )
				base.SetScrollDirection( value, context );

			this.scrollDirectionRight = value;
		}

		#endregion // SetScrollDirection 

		#region ShouldShowAddRemoveCheckColumn

		/// <summary>
		/// A check column is needed only when the area hides its icon area and at least one of its
		/// tools can show a checked state: a state button, a list tool displaying a checkmark, or a
		/// popup tool with a segmented state button arrow. The first such tool found returns true.
		/// </summary>
		protected internal override bool ShouldShowAddRemoveCheckColumn( object context )
		{
			bool onTheLeftSide = this.IsOnLeftSide( context );

			ApplicationMenuArea toolArea;
			if ( onTheLeftSide )
				toolArea = this.ApplicationMenu.ToolAreaLeft;
			else
				toolArea = this.ApplicationMenu.ToolAreaRight;

			if ( toolArea.SettingsResolved.ShowIconAreaResolved )
				// If the icon area is shown then we always reserve some space
				// on the left hand side for the image for every tool so we don't
				// need to
				return false;

			foreach ( ToolBase tool in toolArea.Tools )
			{
				if ( ( tool is StateButtonTool ) ||
					( tool is ListTool && ( (ListTool)tool ).DisplayCheckmark ) )
					return true;

				PopupToolBase popupTool = tool as PopupToolBase;
				if ( null != popupTool && 
					DropDownArrowStyle.SegmentedStateButton == popupTool.DropDownArrowStyleResolved )
					return true;
			}

			return false;
		}

		#endregion // ShouldShowAddRemoveCheckColumn

		#region ShouldShowImages

		protected internal override bool ShouldShowImages( object context )
		{
			if ( this.IsOnLeftSide( context ) )
				return this.ApplicationMenu.ToolAreaLeft.SettingsResolved.ShowIconAreaResolved;
			else
				return this.ApplicationMenu.ToolAreaRight.SettingsResolved.ShowIconAreaResolved;
		}

		#endregion // ShouldShowImages

		#region ShowSupplementalDropShadows

		protected override bool ShowSupplementalDropShadows
		{
			// Supplemental drop shadows are not used by the application menu.
			//
			get
			{
                return false;
			}
		}

		#endregion // ShowSupplementalDropShadows

		#region ShowToolbarList

		/// <summary>
		/// When a tool is given, the manager shows the toolbar list with this popup as its owner
		/// and the call reports it handled; the base class is reached only with a null tool.
		/// </summary>
		internal override bool ShowToolbarList( Point screenPt, ToolBase tool )
		{
			// give the tool a chance to show it first
			if ( null != tool )
			{
				this.ToolbarsManager.ShowToolbarListPopup( screenPt, tool, this.PopupControl );
				return true;
			}

			// and if it was not handled then show it ourself.
			return base.ShowToolbarList( screenPt, tool );
		}

		#endregion // ShowToolbarList

		#region StartScroll

		internal override void StartScroll( ScrollDirection scrollDirection, object context )
		{
			// for the left area use the base implementation
            // 
			if ( this.IsOnLeftSide( context ) )
				base.StartScroll( scrollDirection, context );
			else
			{
				// The helper receives the right timer and scrollDirectionRight by reference, so
				// the right area's direction is recorded before the timer starts ticking.
				MenuAgentBase.StartScrollHelper( scrollDirection, 
					this.ToolbarsManager, this.ScrollTimerRight, ref this.scrollDirectionRight );
			}
		}

		#endregion // StartScroll 

		#region StopScroll

		internal override void StopScroll( object context )
		{
			// for the left area use the base implementation
            // 
			if ( this.IsOnLeftSide( context ) )
				base.StopScroll( context );
			else
			{
				// Stopping the timer and clearing the direction together keeps a late tick from
				// scrolling again.
				this.ScrollTimerRight.Enabled = false;
				this.scrollDirectionRight = ScrollDirection.ScrollNone;
			}
		}

		#endregion // StopScroll

		#region ScrollTimerRightExpired

		/// <summary>
		/// Each tick scrolls the right area one step. Because the right timer itself is passed as
		/// the context, IsOnLeftSide routes DoScroll to the right area.
		/// </summary>
		private void ScrollTimerRightExpired( object source, System.EventArgs e )
		{
			// A tick that is still queued after the timer was disabled is ignored.
			if ( false == this.scrollTimerRight.Enabled )
				return;

			if ( this.scrollDirectionRight == ScrollDirection.ScrollNone )
			{
				this.ScrollTimerRight.Enabled = false;
				return;
			}

			// From the first tick on, the timer repeats every 50 ms.
			this.ScrollTimerRight.Interval = 50;
			this.DoScroll( this.scrollDirectionRight == ScrollDirection.ScrollDown, false, this.ScrollTimerRight );

			// After scrolling, an item is no longer under a keytip that was shown
			// for it, so dirty the child elements of the popup and update the keytips.
			// 
			this.PopupControl.ControlElement.DirtyChildElements( true );
			if ( this.ToolbarsManager != null && this.ToolbarsManager.AreKeyTipsShown )
			{
				// The child elements are rebuilt before the key tips are updated, so the tips are
				// placed against the scrolled items.
				this.PopupControl.ControlElement.VerifyChildElements( );
				this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
			}
		}

		#endregion // ScrollTimerRightExpired

		#region Properties

			#region FirstItemIndexLeft

		/// <summary>
		/// The left index lives in the base class and is read through the default context, which
		/// always maps to the left side.
		/// </summary>
		internal int FirstItemIndexLeft { get { return this.GetFirstItemIndex( this.DefaultContext ); } }

			#endregion // FirstItemIndexLeft 

			#region FirstItemIndexRight

		internal int FirstItemIndexRight { get { return this.firstItemIndexRight; } }

			#endregion // FirstItemIndexRight

			#region MenuItemsLeft

		internal MenuItemsCollection MenuItemsLeft { get { return this.MenuItems; } }

			#endregion // MenuItemsLeft 

			#region MenuItemsRight

		/// <summary>
		/// Created on first access with this agent as owner; its property changes are routed to the
		/// shared SubObjectPropChangeHandler.
		/// </summary>
		internal MenuItemsCollection MenuItemsRight
		{
			get
			{
				if ( null == this.menuItemsRight )
				{
					this.menuItemsRight = new MenuItemsCollection( this );

					((SubObjectBase)this.menuItemsRight).SubObjectPropChanged +=
						this.SubObjectPropChangeHandler;
				}

				return this.menuItemsRight;
			}
		}

			#endregion // MenuItemsRight

			#region ScrollTimerRight

		private System.Windows.Forms.Timer ScrollTimerRight
		{
			get
			{
				if ( null == this.scrollTimerRight )
				{                                      
					this.scrollTimerRight = Utilities.CreateTimer( );
					this.scrollTimerRight.Enabled = false;
					this.scrollTimerRight.Tick += new EventHandler( this.ScrollTimerRightExpired );
				}

				return this.scrollTimerRight;
			}	
		}

			#endregion // ScrollTimerRight 

			#region HasMenuItemsLeft

		internal bool HasMenuItemsLeft { get { return base.HasMenuItems( this.DefaultContext ); } }

			#endregion // HasMenuItemsLeft 

			#region HasMenuItemsRight

		/// <summary>
		/// Reads the field directly so that checking the right area does not create its collection.
		/// </summary>
		internal bool HasMenuItemsRight { get { return null != this.menuItemsRight && this.menuItemsRight.Count > 0; } }

			#endregion // HasMenuItemsRight

			#region HideNonRecentlyUsedItems

		protected internal override bool HideNonRecentlyUsedItems
		{
			// For the new menu system, the recently used tools option does not apply.
			//
			get { return false; }
		}
		#endregion // HideNonRecentlyUsedItems

			#region OkToDropDown

		/// <summary>
		/// The menu drops down when any of its three regions has content; reading MenuItemsRight
		/// here creates the right collection if needed.
		/// </summary>
		protected internal override bool OkToDropDown
		{
			get 
			{
				return this.MenuItemsLeft.Count > 0 ||
					this.MenuItemsRight.Count > 0 ||
					this.ApplicationMenu.FooterToolbar.Tools.Count > 0;
			}
		}


			#endregion // OkToDropDown

			#region AllowCreatePopupToolbar

		internal override bool AllowCreatePopupToolbar
		{
			get { return false; }
		}

			#endregion // AllowCreatePopupToolbar 

		#endregion // Properties
		
		#region DropDown

		/// <summary>
		/// When no application menu button element is found, an empty rectangle is used, so the
		/// popup is placed from the ribbon container's origin.
		/// </summary>
		internal void DropDown( )
		{
			UIElement applicationMenuButtonElement = this.ToolbarsManager.GetUIElement( typeof( ApplicationMenuButtonUIElement ), null );

			Rectangle applicationMenuButtonRectScreen = Rectangle.Empty;

			if ( null != applicationMenuButtonElement )
				applicationMenuButtonRectScreen = applicationMenuButtonElement.Rect;

			this.DropDown( applicationMenuButtonRectScreen );
		}

		/// <summary>
		/// Calling this while the menu is open or opening closes it instead, so repeated clicks on
		/// the button toggle the menu.
		/// </summary>
		internal void DropDown( Rectangle fileMenuButtonRect )
		{
			if ( this.IsOpen || this.IsOpening )
			{
				this.CloseDropDown( false );
				return;
			}

			this.ApplicationMenu.RefreshDropDownContents( );

			Control control = this.fileMenu.Ribbon.RibbonContainer;

			Rectangle screenRect = control.RectangleToScreen( fileMenuButtonRect );
			
			// The popup's anchor is the button's bottom-left corner in screen coordinates plus the
			// menu's offset; a button at screen (100, 50) and 30 high with offset (0, -2) gives
			// (100, 78).
			Point pt = new Point( screenRect.Left, screenRect.Bottom );
			Point ptOffsetFromButton = this.fileMenu.OffsetFromButton;
			
			pt.Offset( ptOffsetFromButton.X, ptOffsetFromButton.Y );

            // Fire the event before the application menu drops down.
			//
			CancelEventArgs cancelEventArgs = new CancelEventArgs( );
			if ( null != this.ToolbarsManager )
				this.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeApplicationMenuDropDown, cancelEventArgs);

            // When the Office 2007 resolution is enforced, the Cancel property is ignored.
            // 
			if ( cancelEventArgs.Cancel && !this.ToolbarsManager.EnforceOffice2007Resolution )
                return;

			this.DropDown( control, pt, screenRect, DropDownPosition.AdjustToFitScreen, false, true, false, !this.ToolbarsManager.Customizing );

			if ( null != this.ToolbarsManager )
				this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterApplicationMenuDropDown, EventArgs.Empty);
		}

		#endregion // DropDown
    }


}
