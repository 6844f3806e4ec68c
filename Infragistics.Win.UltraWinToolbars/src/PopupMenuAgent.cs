#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;


#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupMenuAgent Class

	// Added new class to encapsulate popup menu specific logic
	//
	/// <summary>
	/// Class that is private to the design-time and run-time dlls v
	/// ersions of the control represents the agent (logic component)
	/// of an UltraWinToolbars PopupMenu control.
	/// </summary>
	internal partial class PopupMenuAgent : PopupToolAgentBase
	{
		
		#region Constants

		internal const int POPUP_TOOLBAR_DEFAULT_WIDTH = 150;

		#endregion Constants
		
		#region Private Members

		private PopupMenuTool popupMenuTool = null;
		
		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="popupMenuTool">The PopupMenu tool that this object represents</param>
		public PopupMenuAgent( PopupMenuTool popupMenuTool ) : base( popupMenuTool )
		{ 
			this.popupMenuTool = popupMenuTool;
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region AfterDropdown

		// Override Handler so we can fire AfterToolDropdown event 
		/// <summary>
		/// Called once the dropdown has been shown
		/// </summary>
		protected internal override void AfterDropDown()
		{
			// Fire AfterToolDropdown event
			//
			ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolDropdown,
										new ToolDropdownEventArgs( this.PopupMenuTool, this.SourceControl ) );

			base.AfterDropDown();
		}

		#endregion AfterDropdown	
	
		#region AllowTearaway

		// Added AllowTearaway property to disable the tearaway functionality for
		// the derived classes like PopupMenu tool where necessary.
		//
		protected internal override bool AllowTearaway 
		{
			get 
			{
				// Tearaway needs both the tool's setting and a tearaway tool. TearawayTool here
				// returns the same PopupMenuTool, so this is false when that tool is null.
				return this.PopupMenuTool.AllowTearaway && null != this.TearawayTool;
			}
		}

		#endregion // AllowTearaway


		#region BeforeDropDown

		// Overrode BeforeDropdown so we can fire BeforeToolDropdown event 
		//
		
		/// <summary>
		/// Called before a drop down is about to show. Set cancel
		/// to <b>true</b> to cancel the dropdown.
		/// </summary>
		/// <param name="cancel">Boolean value indicating whether to cancel the dropdown</param>
		protected internal override void BeforeDropDown( ref bool cancel )
		{
			// Fire BeforeToolDropdown event
			//
			BeforeToolDropdownEventArgs dropdownArgs = new BeforeToolDropdownEventArgs( this.PopupTool, this.SourceControl );
			this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeToolDropdown, dropdownArgs );

			// In the application menu area under Office 2007 resolution, a handler's Cancel is
			// ignored and the drop-down always opens. Everywhere else the event's Cancel value
			// replaces the incoming one.
			if ( this.PopupTool.OwnerIsApplicationMenuArea && this.ToolbarsManager.EnforceOffice2007Resolution )
			{
				// Ignore the cancel if popup tool is the left application menu item in the 
				// office 2007 style ribbon area.
				// 
			}
			else
			{
				cancel = dropdownArgs.Cancel;
			}

			// The tools are refreshed only when the drop-down will really open, and before the
			// base call, so the base sees the current item set.
			if ( !cancel )
                this.popupMenuTool.RefreshDropDownIfToolsWereChanged( );

			base.BeforeDropDown(ref cancel);
		}

		/// <summary>
		/// Returns size needed to show all the items.
		/// </summary>
		/// <param name="minSize">Minimum size to size the dropdown to if the AutoDropDownResizeHandles etc. is true</param>
		/// <param name="preferredMinSize">Minimum size to size the dropdown to initially.</param>
		/// <param name="preferredSize">Size preferred to show the dropdown with all the items displayed.</param>
		/// <param name="maxSize">Maximum size to size the dropdown to if the AutoDropDownResizeHandles etc. is true</param>
		internal override void CalculateRequiredDropDownSize( out System.Drawing.Size minSize, out System.Drawing.Size preferredMinSize, out System.Drawing.Size preferredSize, out System.Drawing.Size maxSize )
		{
			// Toolbar-style popups report the already-built control size for all four bounds, so
			// the drop-down cannot be resized away from the hosted toolbar's layout. The base
			// calculation is used when there is no control yet or the style is Menu.
			if ( PopupStyle.Toolbar == this.PopupMenuTool.SettingsResolved.PopupStyleResolved
			     && null != this.PopupControl )
			{
				minSize = preferredMinSize = preferredSize = maxSize = this.PopupControl.Size;
			}
			else
				base.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredSize, out maxSize );
		}

		#endregion //BeforeDropdown	

		#region CanResize

		// Override to return false if toolbar style
		/// <summary>
		/// Indicates if the popup menu can be resized
		/// </summary>
		protected internal override bool CanResize
		{
			get 	
			{ 
				return this.PopupMenuTool.SettingsResolved.PopupStyleResolved != PopupStyle.Toolbar;
			}
		}

		#endregion // CanResize	

		#region GetImageBaseSize

		/// <summary>
		/// Returns the base size for the tool's images
		/// </summary>
		/// <param name="context">The context for which the size is requested</param>
		/// <returns>Returns the base size for the tool's images</returns>
		protected internal override System.Drawing.Size GetImageBaseSize( object context )
		{
            // System menu tools always use a fixed 10 by 12 image size, ahead of any image or
            // style setting.
            if ( this.PopupTool is SystemMenuTool )
                return new Size( 10, 12 );

			// Check for ShouldShowImages first
			if ( this.ShouldShowImages( context ) && null != this.PopupMenuTool )
			{
				// Check for isParentLeftApplicationMenu first
				if ( this.IsParentLeftApplicationMenu )
					return this.PopupMenuTool.OwningApplicationMenuArea.ApplicationMenu.MenuAgent.GetImageBaseSize( this.PopupTool );
                
                if ( this.PopupMenuTool.SettingsResolved.UseLargeImagesResolved )
					return ToolbarsManager.ImageSizeLarge;
				else
					return ToolbarsManager.ImageSizeSmall;
			}

			// Reached when images are not shown or there is no tool.
			return base.GetImageBaseSize( context );
		}

		#endregion GetImageBaseSize	
	
		#region GetPopupControl

		/// <summary>
		/// Called to create a new PopupMenuControl
		/// </summary>
		/// <returns>Returns the PopupMenuControl that was created.</returns>
		protected internal override PopupControlBase GetPopupControl()
		{
			PopupMenuControl control = null;

			if ( this.PopupMenuTool.SettingsResolved.PopupStyleResolved == PopupStyle.Toolbar )
			{
				// Reshbar's calculate metrics are normally based on the items that are docked to it.
				// Since the popupMenuTool.popupToolbar is not docked to a dock area at this point we
				// need to get its metrics first so that we can then set the width of the popupMenuTool's
				// popupToolbar.
				//
				
				System.Drawing.Size size = this.PopupMenuTool.PopupToolbar.GetMetrics( 
					new Size( POPUP_TOOLBAR_DEFAULT_WIDTH, 0 ), Size.Empty ).Size;

				// The dock area must have its size and manager set before the toolbar is added,
				// because AddToolbar positions it at row 0, column 0 inside these bounds.
				UltraToolbarsDockArea dockArea = new UltraToolbarsDockArea( DockStyle.None );
				dockArea.Size = size;
				dockArea.ToolbarsManager = this.ToolbarsManager;

				dockArea.AddToolbar( this.PopupMenuTool.PopupToolbar, 0, 0 );
                this.PopupMenuTool.PopupToolbar.InternalSetFloatingSize(size);
				control = PopupMenuControl.Create( this, dockArea );

				// This sets the control's size and moves the dock area inside it to make room for
				// the borders and, when tearaway is allowed, the tearaway strip.
				this.SetControlSizeForPopupStyleToolbar( control, dockArea );

				// Now add the popupToolbar dockArea as a child of the menu.
				//
				control.Controls.Add( dockArea );
			}
			else
			{
                control = PopupMenuControl.Create(this);
				// Menu-style popups are sized from their items rather than from a hosted toolbar.
				control.Size = this.CalculateRequiredDropDownSize();
			}

			return control;
		}

		#endregion GetPopupControl

		#region IsSideStripVisible
		
		/// <summary>
		/// Indicates whether the side strip is visible. may be overridden to return
		/// a false to keep the side strip hidden under certain conditions
		/// </summary>
		protected internal override bool IsSideStripVisible
		{
			get { return this.PopupMenuTool.SettingsResolved.IsSideStripVisibleResolved; }
		}														  
		
		#endregion IsSideStripVisible	
		
		#region OkToDropDown

		// Overrode OkToDropDown.
		//
		

		/// <summary>
		/// Returns a boolean value indicating if it is ok to drop down
		/// </summary>
		protected internal override bool OkToDropDown
		{
			get
			{
                // Menu style defers to the base rules. Toolbar style can open only when a popup
                // toolbar exists, because GetPopupControl would have nothing to host otherwise.
                if ( this.PopupMenuTool.SettingsResolved.PopupStyleResolved == PopupStyle.Menu )
                    return base.OkToDropDown;

                if ( null != this.PopupMenuTool.PopupToolbar )
                    return true;

				return false;
			}
		}

		#endregion // OkToDropDown

		#region OnPopupClosed

		// Overrode OnPopupClosed to remove the popupMenuTool.popupToolbar
		// and the docking area from the PopupMenuControl 
		/// <summary>
		/// Called when the dropdown has been closed up
		/// </summary>
		/// <param name="sender">The popup control being closed up</param>
		/// <param name="e">EventArgs object</param>
		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			// If the tool has a popup toolbar then remove it from the
			// PopupMenuControl's docking area
			if ( null != this.PopupMenuTool )
			{
				// The toolbar is detached from the dock area that GetPopupControl placed at
				// Controls[0]. This lets the same PopupToolbar be added to a new dock area the
				// next time the menu opens.
				if ( this.PopupMenuTool.HasPopupToolbar 
					&& null != this.PopupControl && this.PopupControl.Controls.Count > 0 )
				{
					UltraToolbarsDockArea dockArea = this.PopupControl.Controls[0] as UltraToolbarsDockArea;
				
					if ( null != dockArea )
						dockArea.RemoveToolbar( this.PopupMenuTool.PopupToolbar );
				}
			}

			// Fire AfterToolCloseup event
			//
			this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolCloseup,
											new ToolDropdownEventArgs( this.PopupMenuTool, this.SourceControl ) );

			base.OnPopupClosed( sender, e);
		}

		#endregion // OnPopupClosed

		#region OnPopupWidthChanged

		// Added a new OnPopupWidthChanged method to allow this class
		// to offset the size of the PopupControl with the padding
		// around the menu items
		/// <summary>
		/// Called when the drop down is resized outside of the recalc logic, either by the client or
		/// by the user having resized the dropdown by dragging the handles at runtime
		/// </summary>
		/// <param name="newWidth">The new width of the popup</param>
		internal override void OnPopupWidthChanged( int newWidth )
		{
            // The width is reduced by the padding on both sides of the menu items. For example, a
            // padding of 3 turns a 200 pixel popup into 194 pixels for the items.
            newWidth = newWidth - 2 * this.Metrics.PaddingAroundMenuitem;

			base.OnPopupWidthChanged( newWidth );
		}
	
		#endregion OnPopupWidthChanged

		#region PopupStyle

		// Added PopupStyle property
		/// <summary>
		/// Indicates whether the popup is Menu or Toolbar style.
		/// </summary>
		protected internal override PopupStyle PopupStyle
		{
			get	{ return this.PopupMenuTool.SettingsResolved.PopupStyleResolved; }
		}		
	
		#endregion PopupStyle	
	
		#region ProcessLeftArrowKey


        /// <summary>
        /// Allows the derived control to handle the arrow keys. Return true
        /// to indicate the key was handled or false to allow the processing to continue.
        /// </summary>
		protected internal override bool ProcessLeftArrowKey()
		{
			PopupMenuTool tool = this.PopupMenuTool;

			if (tool != null)
			{
				// If the tool is owned by a menu that is open, then we need to
				// close the dropdown for the current menu and activate the parent.
				// 
				if (tool.OwnerIsMenuInternal)
				{
					// The drop-down is closed first. The tool's entry in the still-open parent
					// menu is then activated, so keyboard focus goes back one level.
					this.CloseDropDown(false);

					PopupMenuTool owningMenu = tool.OwningMenuInternal;
					if (owningMenu.IsOpen && owningMenu.MenuAgent != null)
					{
                        MenuItemsCollection.MenuItemEnumerator enumerator = owningMenu.MenuAgent.MenuItems.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            MenuItemBase item = enumerator.Current;

                            // Only the first matching item that can be activated takes focus. If
                            // none matches, the key is still treated as handled.
                            if (item.Tool == tool && item.CanActivate)
                            {
                                item.Activate();
                                break;
                            }
                        }
					}

					// The key counts as handled even when the parent menu is closed or has no
					// agent.
					return true;
				}
				// If the tool is owned by an application menu, then we need to
				// close the dropdown for the current menu and activate the parent
				// menu if possible.
				//
				else if (tool.OwnerIsApplicationMenuArea)
				{
					this.CloseDropDown(false);

					ApplicationMenu menu = tool.OwningApplicationMenuArea.ApplicationMenu;

					// If the menu is open and the current item can be found in its list of
					// non-split items, then activate it.
					//
					if (menu.IsOpen)
					{
						// GetMenuItemFromTool may return null. In that case nothing is activated,
						// but the key is still handled.
						MenuItemBase menuItem = menu.MenuAgent.GetMenuItemFromTool(tool);

						if (menuItem != null)
							menuItem.Activate();
					}

					return true;
				}
			}

			// Tools owned by neither a menu nor the application menu area fall back to the base
			// handling.
			return base.ProcessLeftArrowKey();
        }

        /// <summary>
        /// Called to resolve the appearance of the side strip. This is derived from the
        /// toolbars manager's appearance unless a derived control overrides this method
        /// </summary>
        protected internal override void ResolveSideStripAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // let the toolbars manager resolve the appearance. that way there is just
            // one place where the appearance is resolved.
            this.ToolbarsManager.ResolveSideStripAppearance( this.PopupMenuTool,
                                                                ref appearance, 
                                                                ref requestedProps );
        }	

		#endregion //ProcessLeftArrowKey	
			
		#region ShowDropShadows

		// Overrode ShowSupplementalDropShadows
		//
		/// <summary>
		/// Indicates whether drop shadows should be draw
		/// </summary>
		protected override bool ShowSupplementalDropShadows
		{
			get	
			{
				// Don't draw the shadow if if its for the SystemMenu.
				if ( this.PopupTool is SystemMenuTool )
					return false;

				// This returns the base ShowDropShadows value, not the base
				// ShowSupplementalDropShadows value.
				return base.ShowDropShadows; 
			}
		}
			
		#endregion //ShowDropShadows	
	
        #region ShowToolbarList

		internal override bool ShowToolbarList(Point screenPt, ToolBase tool)
		{
			if ( null != tool )
			{
				// The toolbar list is shown whenever a tool is given, with the popup control as
				// its owner.
				this.ToolbarsManager.ShowToolbarListPopup(screenPt, tool, this.PopupControl);
				return true;
			}

			return base.ShowToolbarList(screenPt, tool);
		}

		#endregion //ShowToolbarList	
			
		#region SideStripImagePadding

		/// <summary>
		/// Indicates how much (in pixels) to offset the images and check boxes in the side strip
		/// </summary>
		protected internal override int SideStripImagePadding 
		{
			get 
			{ 
				return this.PopupMenuTool.SettingsResolved.SideStripImagePaddingResolved; 
			}
		}

		#endregion SideStripImagePadding	
	
		#region SideStripWidth

		/// <summary>
		/// Returns the width of the SideStrip
		/// </summary>
		protected internal override int SideStripWidth
		{
			get
			{ 
				return this.PopupMenuTool.SettingsResolved.SideStripWidthResolved; 
			}
		}

		#endregion SideStripWidth	

		#region SideStripText

		// Overrode SideStripText
		//
		/// <summary>
		/// The text to be displayed in the SideStrip
		/// </summary>
		protected internal override string SideStripText
		{
			get
			{ 
				return this.PopupMenuTool.SettingsResolved.SideStripTextResolved; 
			}
		}
			
		#endregion SideStripText	

		#region TearawayTool

        /// <summary>
        /// Returns a reference to the actual tool that will be the used in the moving stage
        /// (OnMouseMove) of the tearaway process. 
        /// </summary>
        protected internal override TearawayToolBase TearawayTool
		{
			get
			{
				return this.PopupMenuTool;
			}
		}
		#endregion // TearawayTool

		#region UIRole

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The tool's own menu role is used first. Next comes the manager's PopupMenu role,
				// and null is returned when there is neither.
				if (null != this.popupMenuTool)
					return this.popupMenuTool.MenuUIRole;

				UltraToolbarsManager tm = this.ToolbarsManager;

				if (null != tm)
					return StyleUtils.GetRole(tm, StyleUtils.Role.PopupMenu);

				return null;
			}
		}
		#endregion UIRole

		#endregion Base Class Overrides	
	
		#region PopupMenuTool	

		/// <summary>
		/// Returns the PopupMenuTool
		/// </summary>
		internal PopupMenuTool PopupMenuTool { get { return this.popupMenuTool; } }

		#endregion PopupMenuTool	

        #region ResolveColumnAreaAppearance

        internal protected override void ResolveIconAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded)
        {
            // Icon area appearances on the tool are merged only for styles other than Office 2000.
            // For Office 2000 the base resolution is skipped entirely.
            if (!this.ToolbarsManager.IsNonOffice2000Style)
                return;
                
            // Only one of the expanded or normal icon area appearances is merged, picked by
            // isExpanded. It is merged ahead of the base, so the tool's values take precedence.
            if (isExpanded)
            {
                if (this.popupMenuTool.Settings.HasIconAreaExpandedAppearance)
                    this.popupMenuTool.Settings.IconAreaExpandedAppearance.MergeData(ref appearance, ref requestedProps);
            }
            else if (this.popupMenuTool.Settings.HasIconAreaAppearance)
                this.popupMenuTool.Settings.IconAreaAppearance.MergeData(ref appearance, ref requestedProps);            

            base.ResolveIconAreaAppearance(ref appearance, ref requestedProps, isExpanded);
        }

        #endregion //ResolveColumnAreaAppearance

        #region RefreshContentsForPopupStyleToolbar

        /// <summary>
        /// Refreshes the popup control when the popup menu is being
        /// displayed as a toolbar.
        /// </summary>
        internal void RefreshContentsForPopupStyleToolbar()
        {
            // This does nothing unless a toolbar-style popup is currently open with a live
            // control. Controls[0] is expected to be the dock area added in GetPopupControl.
            if (this.PopupMenuTool.SettingsResolved.PopupStyleResolved != PopupStyle.Toolbar)
                return;

            if (!this.IsOpen)
                return;

            if (this.PopupControl == null)
                return;

            UltraToolbarsDockArea toolbarDockArea = this.PopupControl.Controls[0] as UltraToolbarsDockArea;

            if (toolbarDockArea == null)
                return;

            // Get the metrics and set the area to its preffered size before calling SetControlSizeForPopupStyleToolbar.
            System.Drawing.Size size = this.PopupMenuTool.PopupToolbar.GetMetrics(
                                                                new System.Drawing.Size(POPUP_TOOLBAR_DEFAULT_WIDTH, 0),
                                                                System.Drawing.Size.Empty).Size;
            // The toolbar and dock area are re-measured with the same 150 pixel constraint used at
            // creation, so that changed tools lay out the way a fresh popup would.
            this.PopupMenuTool.PopupToolbar.InternalSetFloatingSize(size);
            toolbarDockArea.Size = size;

            // Finally set the size for the popup window/control and update the locations of elements.
            size = this.SetControlSizeForPopupStyleToolbar(this.PopupControl, toolbarDockArea);
            // The drop-down window is resized to match before the element trees are dirtied and
            // repainted synchronously.
            this.ResizeDropDown(size);

            this.PopupControl.ControlElement.DirtyChildElements(true);
            toolbarDockArea.ControlElement.DirtyChildElements(true);
            this.PopupControl.Update();
        }

        #endregion // RefreshContentsForPopupStyleToolbar

        #region SetControlSizeForPopupStyleToolbar

        /// <summary>
        /// Helper function that calculates the size of the PopupMenuControl when the popupstyle is toolbar.
        /// </summary>
        /// <param name="popupMenuControl">The PopupMenuControl that is containing the toolbar.</param>
        /// <param name="dockArea">The dock area that contains the toolbar.</param>
        /// <returns>Returns the size of the control required to display the toolbar.</returns>
        internal System.Drawing.Size SetControlSizeForPopupStyleToolbar(PopupControlBase popupMenuControl,
                                                                         UltraToolbarsDockArea dockArea )
        {
            System.Drawing.Size size = dockArea.Size;
            // A border is added on each side. For example, a 120 by 40 dock area with a border
            // thickness of 1 gives a 122 by 42 control before any tearaway strip.
            size.Height += 2 * this.ToolbarsManager.Metrics.MenuBorderThickness;
            size.Width += 2 * this.ToolbarsManager.Metrics.MenuBorderThickness;

            if (this.AllowTearaway)
            {
                // The tearaway strip and its padding sit above the toolbar. The dock area is
                // therefore pushed down by strip height plus padding plus border.
                size.Height += this.ToolbarsManager.Metrics.TearawayStripHeight + this.ToolbarsManager.Metrics.PaddingAroundMenuitem;

                popupMenuControl.Size = size;
                dockArea.Location = new System.Drawing.Point(
                    this.ToolbarsManager.Metrics.MenuBorderThickness,
                    this.ToolbarsManager.Metrics.TearawayStripHeight + this.ToolbarsManager.Metrics.PaddingAroundMenuitem
                    + this.ToolbarsManager.Metrics.MenuBorderThickness);
            }
            else
            {
                popupMenuControl.Size = size;
                dockArea.Location = new System.Drawing.Point(
                    this.ToolbarsManager.Metrics.MenuBorderThickness,
                    this.ToolbarsManager.Metrics.MenuBorderThickness);
            }
            return size;
		}

		#endregion // SetControlSizeForToolPopup
    }

	#endregion PopupMenuAgent Class
}
