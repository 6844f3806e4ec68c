#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;


#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupGalleryAgent Class

	// Added new class to encapsulate popup gallery specific logic
	//
	/// <summary>
	/// Class that is private to the design-time and run-time dlls v
	/// ersions of the control represents the agent (logic component)
	/// of an UltraWinToolbars PopupGallery control.
	/// </summary>
	internal class PopupGalleryAgent : PopupMenuAgent
	{

		#region Private Members

        /// <summary>
        /// This holds the same tool passed to the base as the popup menu tool, typed for gallery
        /// access.
        /// </summary>
        private PopupGalleryTool popupGalleryTool;       

        // Added logic to support keyboard navigation in the gallery within the popup.
        // 
        private NavigationAction currentNavigationAction;
        /// <summary>
        /// This is true only while ProcessNavigationKey runs. TryNavigate refuses to move the
        /// gallery selection outside that window.
        /// </summary>
        private bool isInNavigation = false;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="popupGalleryTool">The PopupGallery tool that this object represents</param>
		public PopupGalleryAgent( PopupGalleryTool popupGalleryTool ) : base( popupGalleryTool )
		{ 
			this.popupGalleryTool = popupGalleryTool;			
		}

		#endregion //Constructor

		#region Base Class Overrides

        #region AllowResize

        /// <summary>
        /// Indicates if the popup menu can be resized
        /// </summary>
        protected internal override bool AllowResize
        {
            get { return this.popupGalleryTool.AllowResizeDropDown; }
        }
        #endregion // AllowResize

        #region AllowTearaway

        // Added AllowTearaway property to turn off the tearaway functionality for
        // the derived classes as necessary.
        //
        protected internal override bool AllowTearaway
        {
            get
            {
                // Gallery tools should not support tearaway
                return false; 
            }
        }
        #endregion // AllowTearaway

        #region CalculateRequiredDropDownSize

        /// <summary>
        /// Returns size needed to show all the items.
        /// </summary>
		/// <param name="minSize">Minimum size to size the dropdown to if the AutoDropDownResizeHandles etc. is true</param>
		/// <param name="preferredMinSize">Minimum size to size the dropdown to initially.</param>
        /// <param name="preferredSize">Size preferred to show the dropdown with all the items displayed.</param>
		/// <param name="maxSize">Maximum size to size the dropdown to if the AutoDropDownResizeHandles etc. is true</param>
		internal override void CalculateRequiredDropDownSize( out System.Drawing.Size minSize, out System.Drawing.Size preferredMinSize, out System.Drawing.Size preferredSize, out System.Drawing.Size maxSize )
        {
			// The base sizes come first. The preview can only grow them, and the screen limit
			// below can then only shrink them, so the limit wins when the two conflict.
			base.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredSize, out maxSize );

			// If preview is visible, increase the size so it can show the preview.
			// 
            if (this.ToolbarsManager.EnforceOffice2007Resolution && this.PopupGalleryTool.IsPreviewVisible)
            {
                UIElement previewElement = this.PopupGalleryTool.PreviewUIElement;
                if (null != previewElement)
                {
					int previewHeight = previewElement.Rect.Height;

                    minSize.Height = Math.Max( minSize.Height, previewHeight );
					preferredMinSize.Height = Math.Max( preferredMinSize.Height, previewHeight );
					preferredSize.Height = Math.Max( preferredSize.Height, previewHeight );
					maxSize.Height = Math.Max( maxSize.Height, previewHeight );
				}
            }

			// Limit the height to two thirds of the screen in order to avoid the galleries
			// popping out scrollbars every time when it pops up.
			//
			if ( this.ToolbarsManager.EnforceOffice2007Resolution && !this.IsParentLeftApplicationMenu )
			{
				// The cap is two thirds of the working area height. For example, a working area
				// 900 pixels tall gives a maximum height of 600 pixels. Galleries under the left
				// application menu are not capped.
				int maxHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height * 2 / 3;

                minSize.Height = Math.Min( minSize.Height, maxHeight );
				preferredMinSize.Height = Math.Min( preferredMinSize.Height, maxHeight );
				preferredSize.Height = Math.Min( preferredSize.Height, maxHeight );
				maxSize.Height = Math.Min( maxSize.Height, maxHeight );
			}
		}


        #endregion CalculateRequiredDropDownSize	
	
        #region GetPopupControl

        /// <summary>
        /// Called to create a new PopupMenuControl
        /// </summary>
        /// <returns>Returns the PopupMenuControl that was created.</returns>
        protected override internal PopupControlBase GetPopupControl()
        {
            PopupMenuControl control = PopupGalleryControl.Create(this);

            Size prefferedSize, minSize, localPreferredSize, maxSize;
            // The preferred size is what the control opens at. The preferred minimum size is
            // computed but not used here.
            this.CalculateRequiredDropDownSize(
                out minSize,
                out localPreferredSize,
                out prefferedSize,
                out maxSize);

            control.Size = prefferedSize;
            control.MinimumDropDownSize = minSize;
            control.MaximumDropDownSize = maxSize;

            return control;
        }

        #endregion // GetPopupControl

        #region OnPopupClosed
        /// <summary>
        /// Called when the dropdown has been closed up
        /// </summary>
        /// <param name="sender">The popup control being closed up</param>
        /// <param name="e">EventArgs object</param>
        protected override internal void OnPopupClosed(object sender, EventArgs e)
        {
            // Reset the ActiveItem if the popup gets closed.
            // 
            this.PopupGalleryTool.ClearActiveItem(true, GalleryArea.DropDown);

            // If we don't do this, then the popup will not be closed appropriatedly and the DropDown will
            // be left in open state even though it isn't.
            // 
			this.PopupGalleryTool.ItemAreaMenuItem = null;

            base.OnPopupClosed(sender, e);
        }
        #endregion OnPopupClosed	
        
        // Added logic to support keyboard navigation to activate/navigate items in the gallery.
        // 
        #region ProcessNavigationKey

        /// <summary>
        /// Processes the specified key. Returns true if handled, false otherwise.
        /// </summary>
        /// <param name="keyCode">The key to process</param>
        /// <returns>True if the key was handled, false otherwise.</returns>
        protected internal override bool ProcessNavigationKey(Keys keyCode)
        {
            try
            {
                // This flag must be reset in the finally block on every path. TryNavigate checks
                // it to tell key navigation apart from other calls.
                isInNavigation = true;

                switch ( keyCode )
                {
                    case Keys.Return:
                    case Keys.Space:
                        // Consider the following scenario:
                        // 1. User navigates to the center image list and scliks on it showing the
                        //    image list filter list.
                        // 2. User then navigates down and the active item then shows the previously
                        //    selected image in the image list in the center.
                        // 3. User then attempts to get back to the image list filter area by navigating
                        //    up and hitting Return. This however doesn't work because navigating down
                        //    sets the ActiveItem to be the selected image causing the scenario 3 to fail. 
                        // 
                        if ( this.PopupGalleryTool.IsFilterBarActive )
                        {
                            this.PopupGalleryTool.ShowFilterListPopup( this.PopupControl, this.PopupGalleryTool.FilterBarUIElement.Rect, true );
                            return true;
                        }
                        else if ( null != this.PopupGalleryTool.ActiveItem )
                        {
                            this.PopupGalleryTool.ClickItem( this.PopupGalleryTool.ActiveItem, this.PopupGalleryTool.GroupWithActiveItem, GalleryArea.DropDown );
                            return true;
                        }
                        // With no filter bar and no active item, Return or Space falls through to
                        // the menu item and base handling below.
                        break;
                    case Keys.Up:
                        this.currentNavigationAction = NavigationAction.Up;
                        break;
                    case Keys.Down:
                        this.currentNavigationAction = NavigationAction.Down;
                        break;
                    case Keys.Left:
                        PopupGalleryTool tool = this.PopupGalleryTool;
                        if ( tool.OwnerIsMenuInternal || tool.OwnerIsApplicationMenuArea )
                        {
                            GalleryToolItemGroup group = tool.GroupWithActiveItem;
                            if ( null != group )
                            {
                                // If the currently active item is the first item then close the gallery.
                                // 
                                Point point = group.GetVirtualLocation( tool.ActiveItem );

                                // On the first column of a menu-owned gallery, Left first goes to
                                // the base handler, which may close the gallery and return to the
                                // parent. Only when the base does not handle it does Left move
                                // within the gallery.
                                if ( 0 == point.X )
                                {
                                    if ( base.ProcessNavigationKey( keyCode ) )
                                        return true;
                                }
                            }
                        }

                        this.currentNavigationAction = NavigationAction.Left;
                        break;
                    case Keys.Right:
                        this.currentNavigationAction = NavigationAction.Right;
                        break;
                    case Keys.Home:
                        this.currentNavigationAction = NavigationAction.Home;
                        // Home, End, PageUp and PageDown first activate the gallery's first menu
                        // item when it is not already active, and that keypress is consumed. They
                        // navigate within the gallery only once it is active.
                        if ( ActivateGallery( ) )
                            return true;
                        break;
                    case Keys.End:
                        this.currentNavigationAction = NavigationAction.End;
                        if ( ActivateGallery( ) )
                            return true;
                        break;
                    case Keys.PageUp:
                        this.currentNavigationAction = NavigationAction.PageUp;
                        if ( ActivateGallery( ) )
                            return true;
                        break;
                    case Keys.PageDown:
                        this.currentNavigationAction = NavigationAction.PageDown;
                        if ( ActivateGallery( ) )
                            return true;
                        break;
                    default:
                        return base.ProcessNavigationKey( keyCode );
                }

                // Gallery navigation is tried only when the active menu item is a gallery item.
                // Otherwise the key goes straight to the base.
                MenuItemBase activeMenuItem = this.ActiveMenuItem;
                if ( null != activeMenuItem as GalleryToolMenuItem )
                {
                    // Try the gallery logic first.
                    // 
                    if ( this.TryNavigate( ) )
                    {
                        activeMenuItem.UIElement.Invalidate( );
                        return true;
                    }
                    else
                    {
                        // In office 2007 galleries, if it's the last item and the user attempts to
                        // navigate down what actually happens is that no item gets navigated to,
                        // however the last item does get highlighted. Similarly in first item, when
                        // the user navigates up instead of highlighting the first item, it just
                        // highlights the item right above the first row.
                        // Added code to close the popup if an item cannot be navigated to in a certain direction.
                        // 
                        GalleryToolMenuItem galleryMenuItem = activeMenuItem as GalleryToolMenuItem;
                        // At the last menu item, moving Down deactivates the gallery item, and at
                        // the first, moving Up does the same. The base then handles the key.
                        if ( this.currentNavigationAction == NavigationAction.Down && null == this.MenuItems.GetNextMenuItem( galleryMenuItem, true, this.HideNonRecentlyUsedItems, false ) )
                        {
                            galleryMenuItem.Deactivate( );
                        }
                        else if ( this.currentNavigationAction == NavigationAction.Up && null == this.MenuItems.GetPreviousMenuItem( galleryMenuItem, true, this.HideNonRecentlyUsedItems, false ) )
                        {
                            galleryMenuItem.Deactivate( );
                        }
                    }
                }

                // The base handler is also reached when gallery navigation fails, so the key can
                // move between ordinary menu items.
                return base.ProcessNavigationKey( keyCode );
            }
            finally
            {
                isInNavigation = false;
            }
        }

        #endregion // ProcessNavigationKey

        #region UIRole

        internal override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                if (null != this.popupGalleryTool)
                    return this.popupGalleryTool.MenuUIRole;

                UltraToolbarsManager tm = this.ToolbarsManager;

                if (null != tm)
                    return StyleUtils.GetRole(tm, StyleUtils.Role.PopupGallery);

                return null;
            }
        }
        #endregion UIRole

		#endregion Base Class Overrides	

        #region TryNavigate

        // Added logic to support keyboard navigation to activate/navigate items in the gallery.
        // 
        internal bool TryNavigate( )
        {
            // Navigation works only when the active menu item is the gallery's item-area menu item
            // and a navigation key is being processed.
            if ( !object.ReferenceEquals( this.ActiveMenuItem, this.PopupGalleryTool.ItemAreaMenuItem ) )
                return false;

            if ( !this.isInNavigation )
                return false;

            object retVal = this.popupGalleryTool.TryNavigateInDropDown( new GalleryToolItem.ItemLocationInfo(
                this.PopupGalleryTool.ActiveItem,
                this.PopupGalleryTool,
                this.PopupGalleryTool.GroupWithActiveItem,
                GalleryArea.DropDown),
                this.currentNavigationAction, true );

            if ( null == retVal )
                return false;

            // When TryNavigate returns a filter result, focus moves to the filter bar and no item
            // is activated.
            if ( retVal is GalleryToolItemGroupFilter )
            {
                this.PopupGalleryTool.IsFilterBarActive = true;
                return true;
            }

            GalleryToolItem.ItemLocationInfo itemLocationInfo = retVal as GalleryToolItem.ItemLocationInfo;
            if ( null != itemLocationInfo )
            {
                // The new item is activated before it is scrolled into view. The group area is
                // then repainted right away, so the highlight follows the keypress.
                itemLocationInfo.Group.SetActiveItem( itemLocationInfo.Item, itemLocationInfo.GalleryInstance, itemLocationInfo.ItemLocation );
                itemLocationInfo.Item.BringIntoView( itemLocationInfo.GalleryInstance, itemLocationInfo.Group, itemLocationInfo.ItemLocation );

                PopupGalleryGroupAreaUIElement galleryArea =
                    (PopupGalleryGroupAreaUIElement)this.PopupGalleryTool.DropDownItemAreaUIElement.GetDescendant( typeof( PopupGalleryGroupAreaUIElement ) );
                if ( null != galleryArea )
                    galleryArea.Update( );

                return true;
            }

            return false;
        }

        #endregion // TryNavigate

        #region ActivateGallery

        private bool ActivateGallery( )
        {
            // The first menu item is used whether it is the gallery or not. The call returns false
            // when that item is already active or when there are no items.
            MenuItemBase item = this.MenuItems.GetFirstMenuItem( false, false );

            if ( null != item && !object.ReferenceEquals( this.ActiveMenuItem, item ) )
            {
                this.ActivateMenuItem( item );
                return true;
            }

            return false;
        }

        #endregion // ActivateGallery

        #region PopupGalleryTool

        internal PopupGalleryTool PopupGalleryTool { get { return this.popupGalleryTool; } }

        #endregion // PopupGalleryTool
    }

    #endregion PopupGalleryAgent Class
}
