using System;
using System.Windows.Forms;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;
using System.Collections;

namespace Infragistics.Win.UltraWinToolbars
{
    #region RibbonTabMenuAgent

    /// <summary>
    /// A helper class to provide standardized drop down functionality for the <see cref="RibbonTab"/>
    /// </summary>
    internal partial class RibbonTabMenuAgent : RibbonMenuAgentBase
    {
		#region Private Data

        private Ribbon ribbon;

		#endregion // Private Data

		#region Constructor

        /// <summary>
        /// Builds the drop-down that shows the selected tab's page while the ribbon is minimized.
        /// Only the ribbon is stored; the tab is read from SelectedTab each time, so it follows tab
        /// changes.
        /// </summary>
        internal RibbonTabMenuAgent( Ribbon ribbon ) : base( ribbon.ToolbarsManager )
        {
            this.ribbon = ribbon;
        }

		#endregion // Constructor

		#region Base Class Overrides

			#region ContainsTool

        /// <summary>
        /// A tab owns its groups' dialog box launchers even though they are root tools rather than
        /// tools inside a group, so those are matched by reference first.
        /// </summary>
        internal override bool ContainsTool( ToolBase tool )
        {
            if ( tool != null && tool.IsRootTool )
            {
                for ( int i = 0, count = this.Tab.Groups.Count; i < count; ++i )
                {
                    if ( this.Tab.Groups[ i ].DialogBoxLauncherTool == tool )
                        return true;
                }
            }

            // Every other tool counts only when a ribbon group owns it and that group sits within
            // the selected tab.
            return null != tool && tool.OwnerIsRibbonGroup && tool.IsWithinOwner( this.Tab );
        }

			#endregion // ContainsTool

			#region OkToDropDown

        /// <summary>
        /// Returns true if it is ok to drop down the tab. This does not take into account events that are fired.
        /// </summary>
        protected internal override bool OkToDropDown
        {
            get
            {
                // The tab page drops down only while the ribbon is minimized and a tab is
                // selected; otherwise the page is already shown in place.
                return null != this.Tab &&
                       ribbon.IsMinimized;
            }
        }
			#endregion // OkToDropDown

			#region OnPopupClosed

        /// <summary>
        /// Invoked when the popup control has been closed.
        /// </summary>
        protected internal override void OnPopupClosed( object sender, EventArgs e )
        {
            base.OnPopupClosed( sender, e );

            // The tab area's child elements are rebuilt so the tab header stops drawing as dropped
            // down.
            UIElement ribbonTabAreaElem = this.Ribbon.GetRibbonElement( typeof( RibbonTabAreaUIElement ) );
            if ( null != ribbonTabAreaElem )
                ribbonTabAreaElem.DirtyChildElements( true );

            // The close-up event fires only after the base close and the repaint, so handlers see
            // the final state.
            if ( null != this.ToolbarsManager )
                this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonTabCloseUp, new RibbonTabEventArgs( this.Tab ) );
        }

			#endregion OnPopupClosed

			#region PerformCleanup

        internal override void PerformCleanup()
        {
            base.PerformCleanup();

			// We are now setting the ToolOwnerWithCapture to the 
			// popup tool when its primary tool is activated but leaving it set to 
			// the tab. If the ribbon tab wasn't still in view when the popup was
			// dismissed, we're getting it cleaned up but not resetting the owner
			// with capture.
			//
			if (ToolbarsManager.ToolOwnerWithCapture == this.Tab)
				ToolbarsManager.ToolOwnerWithCapture = null;

			// Call helper method to perform additional Cleanup
            this.Ribbon.OnAfterTabMenuCloseUp();
        }

			#endregion // PerformCleanup

			#region ProcessMnemonic

        /// <summary>
        /// Processes a mnemonic on the item.
        /// </summary>
        /// <param name="charCode"></param>
        /// <returns>True if the mnemonic was processed; false otherwise.</returns>
        protected internal override bool ProcessMnemonic(char charCode)
        {
            // Tools, groups and tabs are all collected first so that the tools step gets the
            // combined count. That lets it see whether the character is shared with a group or
            // tab: three tools plus one tab gives a count of four.
            System.Collections.ArrayList matchingTools = new System.Collections.ArrayList( );
            this.ribbon.GetToolsThatMatchMnemonic( charCode, matchingTools );

            System.Collections.ArrayList matchingGroups = new System.Collections.ArrayList();
            this.ribbon.GetGroupsThatMatchMnemonic(charCode, matchingGroups);

            System.Collections.ArrayList matchingTabs = new System.Collections.ArrayList( );
            this.ribbon.GetTabsThatMatchMnemonic( charCode, matchingTabs );

            int combinedCount = matchingTools.Count + matchingGroups.Count + matchingTabs.Count;

            // The order is fixed: tools win over groups, and groups win over tabs.
            if (this.ToolbarsManager.ProcessMnemonicForTools(matchingTools, combinedCount))
                return true;
            if (this.ToolbarsManager.ProcessMnemonicForGroups(matchingGroups))
                return true;
            if (this.ToolbarsManager.ProcessMnemonicForTabs(matchingTabs))
                return true;

            return false;
        }

			#endregion // ProcessMnemonic

			#region ProcessNavigationKey

        /// <summary>
        /// Processes a navigational key on the item.
        /// </summary>
        /// <param name="keyCode">Key code to process.</param>
        /// <returns>True if the key was processed; false otherwise.</returns>
        protected internal override bool ProcessNavigationKey( Keys keyCode )
        {
            switch ( keyCode )
            {
                case Keys.Tab:
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                {
                    RibbonItem itemWithFocus = this.ItemWithFocus;
                    RibbonItem newItemWithFocus = itemWithFocus;

                    // If no item currently has focus, then set focus to the first activatable tool
                    if ( null == itemWithFocus )
                    {

                        // With nothing focused, only Tab and Down enter the page. Left, Right and
                        // Up go to the ribbon so they can move between tabs.
                        if ( keyCode == Keys.Tab || keyCode == Keys.Down )
                        {
                            newItemWithFocus = this.Tab.GetFirstActivatableItem( true );
                        }
                        else
                        {
                            return this.ribbon.ProcessNavigationKey( keyCode );
                        }
                    }
                    else
                    {
                        RibbonLayoutItemDirection direction = Ribbon.GetDirection( keyCode );

                        if ( RibbonLayoutItemDirection.None == direction )
                        {
                            // A key with no direction is Tab or Shift+Tab, so focus moves in tab
                            // order within this tab.
                            newItemWithFocus = this.ribbon.ProcessTabKey( itemWithFocus, this.Tab );

                            // Wanted to differentiate between when our shift-tab has wrapped
                            // to the beginning - Previously we were setting the ItemWithFocus to null, which was a bug
                            if (newItemWithFocus == null && (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                                newItemWithFocus = itemWithFocus;
                        }
                        else
                        {
                            newItemWithFocus = RibbonTab.ProcessArrowKey( keyCode, itemWithFocus );

                            // If there is no Ribbon Item to the above the tab or popup item within the tab is located at the top there is no need to return at this point.
                            if ( newItemWithFocus == null && keyCode == Keys.Up)
                                newItemWithFocus =null;
                        }
                    }

                    // This may set focus to null, for example with Up at the top edge, which hands
                    // focus back out of the page.
                    this.ItemWithFocus = newItemWithFocus;

                    // Every handled direction key is consumed, even when focus does not move.
                    return true;
                }

                case Keys.Enter:
                case Keys.Space:
                    // Enter and Space on a collapsed group's button open that group's popup. Any
                    // other item falls through to the base handling.
                    if ( this.ItemWithFocus != null &&
                         this.ItemWithFocus.ItemType == RibbonItemType.RibbonGroupDropDownButton &&
                         this.ItemWithFocus.Context is RibbonGroup)
                    {
                        // Call helper method to instantiate and drop down popup tool that 
                        // will display tool's Group.
                        ((RibbonGroup)this.ItemWithFocus.Context).DropDown();
                        return true;
                    }
                    goto default;

                default:
                    return base.ProcessNavigationKey( keyCode );
            }
        }

			#endregion // ProcessNavigationKey

			#region RootToolOwner

        /// <summary>
        /// Returns the object associated with this popup. This is typically the tool that cause the
        /// popup to be displayed (e.g. PopupMenuTool etc...).
        /// </summary>
        protected override object RootToolOwner
        {
            get { return this.Tab; }
        }

			#endregion // RootToolOwner

			#region UIRole

        /// <summary>
        /// Returns the UIRole used for drawing the popup area.
        /// </summary>
		internal override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbm = this.ToolbarsManager;
                return null != tbm ? StyleUtils.GetRole(tbm, StyleUtils.Role.RibbonTabPageDropDown) : null;
            }
        }

			#endregion // UIRole

		#endregion // Base Class Overrides
    
		#region Properties

			#region Public Properties

				#region Ribbon

        internal Ribbon Ribbon { get { return this.ribbon; } }

				#endregion // Ribbon

				#region Tab

        internal RibbonTab Tab { get { return this.Ribbon.SelectedTab; } }

				#endregion // Tab

		    #endregion // Public Properties

			#region Private/Internal Properties

				#region BorderStyleRegion

            /// <summary>
			/// Returns the UIElementBorderStyle to use when resizing the UIElementBorderStyle to the same
			/// border style as what is drawn
			/// </summary>
			protected internal override UIElementBorderStyle BorderStyleRegion
			{
				get 
				{
					return ribbon.Metrics.TabPageBorderStyle;
				}
			}

				#endregion // BorderStyleRegion

			#endregion // Private/Internal Properties

		#endregion // Properties

		#region Methods

			#region Public Methods

			


			#endregion // Public Methods

			#region Private/Internal Methods

				#region AfterDropDown

        protected internal override void AfterDropDown()
        {
            // The event is fired before the base call, so handlers run before the base finishes
            // dropping down.
            this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonTabDropDown, new RibbonTabEventArgs( this.Tab ) );

            base.AfterDropDown();
        }

				#endregion // AfterDropDown

				#region BeforeDropDown

        protected internal override void BeforeDropDown( ref bool cancel )
        {
            BeforeRibbonTabDropDownEventArgs beforeDropDown = new BeforeRibbonTabDropDownEventArgs( this.Tab );
            // The event always fires, but its Cancel is honoured only when Office 2007 resolution
            // is not enforced.
            this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeRibbonTabDropDown, beforeDropDown );

            // Enforcing Office2007 Resolution
            // 
            if ( ! this.ToolbarsManager.EnforceOffice2007Resolution )
                cancel = beforeDropDown.Cancel;

            if ( ! cancel )
            {
                // The ribbon is prepared only while minimized; the tab is scrolled into view in
                // either case.
                if ( ribbon.IsMinimized )
                {
                    this.Ribbon.OnBeforeTabMenuDropDown();
                }

                if (this.Tab != null)
                    this.Tab.BringIntoView();                    
            }

            // The base call always runs, even when the drop-down is cancelled, and receives the
            // final cancel value.
            base.BeforeDropDown( ref cancel );
        }

				#endregion // BeforeDropDown

            #endregion // Private/Internal Methods

		#endregion // Methods
    
    }
    #endregion // RibbonTabMenuAgent
}
