/*
 * Drives the drop-down of a single ribbon group, either a collapsed group on the ribbon or a group
 * hosted by an owning popup tool. PopupTool, which is the group's OwningPopupTool, picks the
 * branch throughout: when it is null the ribbon-group events fire, and otherwise the tool
 * drop-down events fire and the group layout is borrowed from the PopupRibbonGroupTool's group.
 * The popup is sized from a lazily created tab-page layout item. PerformCleanup empties that item
 * and the group layout once the popup is gone. Keyboard input moves a focused RibbonItem among the
 * group's tools and dialog box launcher through GetRelatedRibbonItem, and hands keys it does not
 * consume to the ribbon or the base agent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;
using System.Collections;

namespace Infragistics.Win.UltraWinToolbars
{
    #region RibbonGroupMenuAgent

    /// <summary>
    /// A helper class to provide standardized drop down functionality for the <see cref="RibbonGroup"/>
    /// </summary>
    internal partial class RibbonGroupMenuAgent : RibbonMenuAgentBase
    {
		#region Private Data

        /// <summary>
        /// Set once by the constructor. Every other member reaches the ribbon, tab, layout and
        /// popup tool through this group.
        /// </summary>
        private RibbonGroup group;

        /// <summary>
        /// Cached by GroupLayout. It is either a layout item built here or the layout of the popup
        /// tool's group, so clearing it in PerformCleanup also clears that shared layout.
        /// </summary>
        private RibbonGroupLayoutItem groupLayout;
        /// <summary>
        /// Cached by TabLayout and used only to measure the popup. PerformCleanup empties its items
        /// but keeps the instance for the next drop-down.
        /// </summary>
        private RibbonTabPageLayoutItem tabLayout;

		#endregion // Private Data

		#region Constructor

        /// <summary>
        /// The group must not be null, because its ToolbarsManager is read before the body runs.
        /// </summary>
        internal RibbonGroupMenuAgent( RibbonGroup group ) : base( group.ToolbarsManager )
        {
            this.group = group;
        }

		#endregion // Constructor

		#region Base Class Overrides

			#region AfterDropDown

        protected internal override void AfterDropDown()
        {
            // Invalidates the group's drawn elements before either event fires.
            this.group.InvalidateElements();

            // A group without an owning popup tool raises the ribbon-group event. A group inside a
            // popup tool reports the drop-down as that tool's.
            if ( null == this.PopupTool )
                this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonGroupDropDown, new RibbonGroupEventArgs( this.Group ) );
            else
                this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolDropdown, new ToolDropdownEventArgs( this.PopupTool, null ) );

            base.AfterDropDown();
        }

            #region AllowCreatePopupToolbar
        internal override bool AllowCreatePopupToolbar
        {
            get
            {
                return false;
            }
        }
            #endregion AllowCreatePopupToolbar

			#endregion // AfterDropDown

			#region BeforeDropDown

        protected internal override void BeforeDropDown( ref bool cancel )
        {
            // When EnforceOffice2007Resolution is set, a collapsed group ignores the handler's
            // Cancel. A popup tool ignores Cancel only if it is also owned by the application menu
            // area; otherwise the handler's choice stands.
            if ( null == this.PopupTool )
            {
                BeforeRibbonGroupDropDownEventArgs beforeDropDown = new BeforeRibbonGroupDropDownEventArgs( this.Group );
                this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeRibbonGroupDropDown, beforeDropDown );

                // Enforcing Office2007 Resolution
                // 
                if ( ! this.ToolbarsManager.EnforceOffice2007Resolution )
                    cancel = beforeDropDown.Cancel;
            }
            else
            {
                BeforeToolDropdownEventArgs beforeDropDown = new BeforeToolDropdownEventArgs( this.PopupTool, null );
                this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeToolDropdown, beforeDropDown );
                
                // to make sure the popup gallery is not cancelled for this  - not giving the user a chance to cancel the event
                if (!this.PopupTool.OwnerIsApplicationMenuArea || !ToolbarsManager.EnforceOffice2007Resolution)
                    cancel = beforeDropDown.Cancel;
            }

            // The base receives the cancel value as settled by the event handling above.
            base.BeforeDropDown( ref cancel );
        }

			#endregion // BeforeDropDown

			#region BorderStyleRegion

        protected internal override UIElementBorderStyle BorderStyleRegion
        {
            get
            {
                // The border style resolved for the ribbon's groups; RibbonMenuControl uses
                // BorderStyleRegion to shape the drop-down form's region when the style is
                // rounded.
                return this.Group.Ribbon.GroupBorderStyleResolved;
            }
        }

			#endregion // BorderStyleRegion

			#region ContainsTool

        internal override bool ContainsTool( ToolBase tool )
        {            
            // The dialog box launcher tool is a root tool rather than one owned by the group, so
            // it is matched by identity first. Any other tool must be owned by a ribbon group and
            // lie within this group.
            if ( tool != null && tool.IsRootTool &&
               this.Group.DialogBoxLauncherTool == tool )
                return true;

            return null != tool && tool.OwnerIsRibbonGroup && tool.IsWithinOwner( this.Group );
        }
			#endregion // ContainsTool

			#region OkToDropDown

        /// <summary>
        /// Returns true if it is ok to drop down the group. This does not take into account events that are fired.
        /// </summary>
        protected internal override bool OkToDropDown
        {
            get
            {
                // A group hosted by a popup tool may drop down whenever both the tool and the
                // group resolve as visible, whether or not the group is collapsed. Otherwise the
                // group must be collapsed and attached to both a ribbon and a tab.
                if (null != this.PopupTool && this.PopupTool.VisibleResolved && this.group.VisibleResolved)
                    return true;

                return  null != this.group && 
                        this.group.Layout.IsCollapsed &&
                        null != this.group.Ribbon &&  
                        null != this.group.Tab;
            }
        }
			#endregion // OkToDropDown

            #region OnPopupClosed

            /// <summary>
            /// Invoked when the popup control has been closed.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            protected internal override void OnPopupClosed(object sender, EventArgs e)
            {
                base.OnPopupClosed(sender, e);

            // Runs after the base has finished its own close handling, so the group repaints once
            // the popup is gone.
            group.InvalidateElements();

            if ( null != this.ToolbarsManager )
            {
                if ( null == this.PopupTool )
                    this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonGroupCloseUp, new RibbonGroupEventArgs( this.Group ) );
                else
                    this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs( this.PopupTool, null ) );
            }
        }

            #endregion OnPopupClosed

			#region PerformCleanup

        internal override void PerformCleanup()
        {
            base.PerformCleanup();

            if ( null != this.PopupTool )
            {
                // Only a popup-tool drop-down puts controls back into the ribbon's container; a
                // null group or ribbon skips this step.
                UltraToolbarsDockArea dockArea = (null != this.Group && null != this.Group.Ribbon) ? this.Group.Ribbon.RibbonContainer : null;
                if ( null != dockArea )
                {
                    // Restore the controls' parents while still in the UIElements because that code uses
                    // UIElements.
                    // 
                    dockArea.ReparentContainedControls( true );

                    // Marks the container's child elements dirty so they are rebuilt around the
                    // restored controls.
                    dockArea.DirtyChildElements();
                }
            }
            
			// Clear any layout items in build and assure they are cleared during the cleanup
			this.TabLayout.InvalidateLayoutItems();
			// Both layouts are emptied on every cleanup. Reading TabLayout or GroupLayout here
			// creates the item if no drop-down has built it yet.
			this.TabLayout.Items.Clear();
			this.GroupLayout.InvalidateLayoutItems();
			this.GroupLayout.Items.Clear();
        }

			#endregion // PerformCleanup

			#region PopupTool

        protected internal override Infragistics.Win.UltraWinToolbars.PopupToolBase PopupTool
        {
            get
            {
                // A null value here is what switches every method in this agent to the
                // collapsed-group path.
                return this.Group.OwningPopupTool;
            }
        }

			#endregion // PopupTool

			#region ProcessMnemonic

        /// <summary>
        /// Processes a mnemonic on the item.
        /// </summary>
        /// <param name="charCode"></param>
        /// <returns>True if the mnemonic was processed; false otherwise.</returns>
        protected internal override bool ProcessMnemonic(char charCode)
        {
            // Only tools in this group are searched, so the tool count alone is passed as the
            // total number of matches.
            System.Collections.ArrayList matchingTools = new System.Collections.ArrayList( );
            this.Group.GetToolsThatMatchMnemonic(charCode, matchingTools);

            return this.ToolbarsManager.ProcessMnemonicForTools(matchingTools, matchingTools.Count);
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
            // Arrow and Tab keys move focus and are always reported as handled once focus has been
            // updated.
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
                        
                        // With nothing focused, Tab or Down enters the group at its first
                        // activatable item. Left, Right and Up leave the group's own handling.
                        if ( keyCode == Keys.Tab || keyCode == Keys.Down )
                        {
                            newItemWithFocus = this.GroupLayout.GetFirstActivatableItem( true );

						}							
                        else
                        {
                            Ribbon ownerRibbon = this.Group.Ribbon;

                            if ( null != ownerRibbon )
                            {
								// A ribbon that is not minimized handles the key itself. A
								// minimized ribbon with its tab popup open passes the key to the
								// tab agent; otherwise false leaves focus untouched.
								if (!ownerRibbon.IsMinimized)
								{
									return ownerRibbon.ProcessNavigationKey(keyCode);									
								}

                                if ( ownerRibbon.IsTabPopupOpen)
                                {
									// Propagate navigation key processing to the Ribbon
                                    return ownerRibbon.TabMenuAgent.ProcessNavigationKey( keyCode );									
								}
							}

							return  false;
                        }
                    }
                    else
                    {
                        // A key that maps to no direction is treated as tab order. The ribbon
                        // walks it within this group through ProcessTabKey.
                        RibbonLayoutItemDirection direction = Ribbon.GetDirection( keyCode );

                        if ( RibbonLayoutItemDirection.None == direction )
                        {
                            newItemWithFocus = this.Group.Ribbon.ProcessTabKey( itemWithFocus, this.Group );
                        }
                        else
                        {
                            // Arrow moves require a selectable target and wrap at the edges of the
                            // group.
                            newItemWithFocus = GetRelatedRibbonItem( this.Group, this.GroupLayout, itemWithFocus, direction, true, true );
                        }
                    }

                    // The result may be null, for example when a Default-direction search in
                    // GetRelatedRibbonItem finds nothing, which clears the focus.
                    this.ItemWithFocus = newItemWithFocus;

                    return true;
                }

                // Enter or Space triggers the focused tool or dialog box launcher only when it is
                // enabled.
                case Keys.Enter:
                case Keys.Space:
                    if ( this.ItemWithFocus != null )
                    {
                        switch ( this.ItemWithFocus.ItemType )
                        {
                            case RibbonItemType.RibbonTool:
                            case RibbonItemType.RibbonGroupDialogBoxLauncher:
                            {
                                ToolBase tool = this.ItemWithFocus.Context as ToolBase;
                                if ( tool != null && tool.EnabledResolved )
                                    return tool.OnEnterKeyPressed( );
                            }
                            break;
                        }
                    }
                    // Any other focused item, a disabled tool, or no focus at all falls through to
                    // the base handling.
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
			// The group itself, not a tool, owns the popup.
			get { return this.group; }
		}

			#endregion // RootToolOwner

			#region UIRole

        internal override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbm = this.group.ToolbarsManager;
                // With no toolbars manager no role is resolved and null is returned.
                return null != tbm ? StyleUtils.GetRole(tbm, StyleUtils.Role.RibbonGroupDropDown) : null;
            }
        }

			#endregion // UIRole

		#endregion // Base Class Overrides
    
		#region Properties

			#region Public Properties

				#region Group

        internal RibbonGroup Group { get { return this.group; } }

				#endregion // Group

				#region GroupLayout

        internal RibbonGroupLayoutItem GroupLayout
        {
            get
            {
                // Built only on first use. If an owning popup tool exists it must be a
                // PopupRibbonGroupTool, otherwise the cast throws.
                if ( null == this.groupLayout )
                {
                    if ( null == this.PopupTool )
                        this.groupLayout = new RibbonGroupLayoutItem( this.group );
                    else
                        this.groupLayout = ( (PopupRibbonGroupTool)this.PopupTool ).Group.Layout;
                }

                return this.groupLayout;
            }
        }

				#endregion // GroupLayout

				#region TabLayout

        internal RibbonTabPageLayoutItem TabLayout
        {
            get
            {
                if ( null == this.tabLayout )
                {
                    // Created in the PreferredSize phase, because it is only read for measuring.
                    this.tabLayout = new RibbonTabPageLayoutItem( this.group.Tab, this );
                    this.tabLayout.LayoutPhase = RibbonLayoutPhase.PreferredSize;
                }

                return this.tabLayout;
            }
        }

				#endregion // TabLayout

		    #endregion // Public Properties

			#region Private/Internal Properties

            #endregion // Private/Internal Properties

        #endregion // Properties

        #region Methods

			#region Private/Internal Methods
				#region CalculateRequiredDropDownSize

				/// <summary>
				/// Calculate the minimum, maximum, preferred and actual size for the popup window.
				/// </summary>
				/// <param name="minSize"></param>
				/// <param name="preferredMinSize"></param>
				/// <param name="preferredSize"></param>
				/// <param name="maxSize"></param>
        internal override void CalculateRequiredDropDownSize( out System.Drawing.Size minSize, out System.Drawing.Size preferredMinSize, out System.Drawing.Size preferredSize, out System.Drawing.Size maxSize )
        {
            // The width constraint is applied first so the preferred size is computed within it.
            this.TabLayout.SetCurrentExtent( this.GetWidthConstraint( this.DefaultContext ) );

            Size size = ( (ILayoutItem)this.TabLayout ).PreferredSize;

            // One measured size fills three outputs, so the popup cannot grow past it. For
            // example, a preferred 300×120 gives preferred, preferred-minimum and maximum sizes of
            // 300×120, and a minimum of 0×0.
            preferredSize =
            preferredMinSize =
            maxSize = size;

            minSize = Size.Empty;
        }
				#endregion // CalculateRequiredDropDownSize

            #endregion // Private/Internal Methods
		#endregion // Methods

		#region Navigation Key Processing

			#region GetRelatedRibbonItem

        /// <summary>
        /// ribbonItem must not be null, because its ItemType is read at once. When a search finds
        /// nothing, a Default move returns null and every other direction returns the item
        /// unchanged.
        /// </summary>
        internal static RibbonItem GetRelatedRibbonItem( RibbonGroup ribbonGroup, RibbonGroupLayoutItem ribbonGroupLayoutItem, RibbonItem ribbonItem, RibbonLayoutItemDirection direction , bool requireSelectable, bool wrap )
        {
            
            if (ribbonItem.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
            {
                // From the launcher, Default (tab order) and Above move on to a tool; any
                // other direction keeps the launcher focused.
                if (direction == RibbonLayoutItemDirection.Default || direction == RibbonLayoutItemDirection.Above)
                {
                    // The search has no starting tool and does not wrap. Finding nothing keeps the
                    // launcher for Above and yields null for Default.
                    RibbonToolLayoutItem nextToolLayoutItemDown = ribbonGroupLayoutItem.FindClosestToolLayoutItem(null, direction, requireSelectable, false );
                    
                    if (null != nextToolLayoutItemDown )
                        ribbonItem = new RibbonItem(RibbonItemType.RibbonTool, nextToolLayoutItemDown.Tool );
                    else if (direction == RibbonLayoutItemDirection.Default)
                        ribbonItem = null;
                }

				return ribbonItem;
            }

            // An item whose context is not a ToolBase is returned as it was passed.
            ToolBase tool = ribbonItem.Context as ToolBase;
            if (tool != null)
            {
                RibbonToolLayoutItem toolLayoutItem = ribbonGroupLayoutItem.FindToolLayoutItem( tool);
                RibbonToolLayoutItem relatedToolLayoutItem = ribbonGroupLayoutItem.FindClosestToolLayoutItem(toolLayoutItem, direction, requireSelectable, wrap);

                // The launcher is reached only by moving Below from a tool that has no closer tool
                // in that direction. It must also be activatable unless selectability is not
                // required.
                if (null == relatedToolLayoutItem && 
                    ( false == requireSelectable || ribbonGroup.IsDialogBoxLauncherActivatable) )
                {
                    if (direction == RibbonLayoutItemDirection.Below)
                    {
                        ribbonItem = new RibbonItem( RibbonItemType.RibbonGroupDialogBoxLauncher, ribbonGroup );

                        return ribbonItem;
                    }            
                }
                
                // When a related tool exists, focus moves to it as a new RibbonTool item.
                if ( relatedToolLayoutItem != null )
                    ribbonItem = new RibbonItem(RibbonItemType.RibbonTool, relatedToolLayoutItem.Tool );
                else if ( direction == RibbonLayoutItemDirection.Default )
                    ribbonItem = null;

            }

            return ribbonItem;
        }
			#endregion // GetRelatedRibbonItem

		#endregion //Navigation Key Processing 
    
    }
    #endregion // RibbonGroupMenuAgent
}
