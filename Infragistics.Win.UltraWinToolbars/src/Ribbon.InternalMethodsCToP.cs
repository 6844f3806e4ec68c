namespace Infragistics.Win.UltraWinToolbars
{
	#region Using



    #region Infragistics Source Cleanup (Region)

    using System; 
    using System.ComponentModel;
    using System.Collections;
    using System.Reflection;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Text;
    using System.Windows.Forms;
	using System.Diagnostics;	 
	using System.Runtime.InteropServices;
	using Infragistics.Shared;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Soap;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinTabControl;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinStatusBar;
	using Infragistics.Shared.Serialization;
	using System.Security.Permissions;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinTabs;
    #endregion // Infragistics Source Cleanup (Region)	



	#endregion //Using
	

	/// <summary>
	/// The object that encapsulates all the metadata for the Ribbon
	/// </summary>
	/// <remarks>There is no public constructor for this object, but an instance
	/// of this type is available off the <see cref="UltraToolbarsManager.Ribbon">UltraToolbarsManager.Ribbon</see>
	/// property.</remarks>
	/// <seealso cref="UltraToolbarsManager.Ribbon"/>
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer
	{
		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			this.Caption = null;
			this.ResetContextualTabGroups();
			this.ResetTag();
			this.ResetApplicationMenu();
			this.ResetGroupSettings();
			this.ResetIsMinimized();
			this.ResetQuickAccessToolbar();
			this.ResetTabs();
			this.Visible = false;
			this.ResetTabSettings();
			this.GroupBorderStyle = UIElementBorderStyle.Default;
			this.AutoCollapseThresholdHorizontal = -1;
			this.AutoCollapseThresholdVertical = -1;
			this.ApplicationMenuButtonImage = null;

			if (this.appearances != null)
				this.appearances.Reset();


			ReservedKeyTipToolTipText = null;
			ReservedKeyTipToolTipTitle = null;
			ReserveMenuBarKeyTips = true;
			ResetTabItemToolbar();
		}

		#region CalculateBorderWidths
		internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style )
		{
			return this.CalculateBorderWidths( style, Border3DSide.All );
		}
		
		/// <summary>
		/// Delegates to the toolbars manager when one is attached so its own border metrics are
		/// used; a detached ribbon falls back to the shared drawing utility.
		/// </summary>
		internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, System.Windows.Forms.Border3DSide sides )
		{
			if (this.ToolbarsManager != null)
				return this.ToolbarsManager.CalculateBorderWidths( style, sides );

			return DrawUtility.CalculateBorderWidths( style, sides );
		}
		#endregion CalculateBorderWidths

		/// <summary>
		/// Returns the space a group caption needs: text and image laid out with the resolved
		/// caption appearance, plus the dialog box launcher when it shows. A null group measures
		/// the sample text "Wj" and always counts the launcher, giving a caption size that does not
		/// depend on any one group.
		/// </summary>
		internal Size CalculateGroupCaptionSize(RibbonGroup group)
		{
			AppearanceData captionAppData = new AppearanceData();
			// make sure all the props are resolved
			AppearancePropFlags captionPropsToResolve = AppearancePropFlags.All;

			// use the resolve method to resolve the caption app
			this.ResolveGroupCaptionAppearance(group, ref captionAppData, ref captionPropsToResolve);

			// The caption's alignment is taken from the image alignment of the resolved
			// appearance, not from the text alignment.
			ContentAlignment captionTextAlign = AppearanceData.ContentAlignmentFromHVAlign(captionAppData.ImageHAlign, captionAppData.ImageVAlign);

			// determine the text
			string text = group != null ? group.Caption : "Wj";

			// get size we'll need from fonts, etc...
			Size captionAreaSize = ImageAndTextUIElement.CalculateTextSize(text, HotkeyPrefix.None, false, this.RibbonContainer, ref captionAppData);

			// get the size of the image
			Size image = this.ImageSize;

			// calculate the area needed by the image and text
			Size captionAreaAndTextSize = ImageAndTextUIElement.CalculateImageAndTextSize(
				image, 
				captionAreaSize, 
				Size.Empty, 
				Size.Empty, 
				Size.Empty, 
				false, 
				UIElementBorderStyle.None, 
				0, 
				captionTextAlign);

			Size launcherSize = this.Metrics.DialogBoxLauncherSize;

			// For example, a 60x14 text-and-image area with a 12x15 launcher becomes 60 + 12 + 2 =
			// 74 wide and max(14, 15) = 15 high; the 2 pixels separate the launcher from the
			// caption.
			if ((null == group || group.IsDialogBoxLauncherVisible) )
			{
				captionAreaAndTextSize.Width += (launcherSize.Width + 2);
				captionAreaAndTextSize.Height = Math.Max(captionAreaAndTextSize.Height, launcherSize.Height );
			}

			return captionAreaAndTextSize;
		}
		
		/// <summary>
		/// Hot tracking is off in design mode or when there is no manager. While a popup is open,
		/// it is allowed only when the popup is a tab menu, or a group menu for this same group;
		/// any other popup blocks it.
		/// </summary>
		internal bool CanHotTrack(RibbonGroup group)
		{
			// no if we're in design mode
			UltraToolbarsManager manager = this.ToolbarsManager;

			if (null == manager || manager.IsDesignMode)
				return false;

			if (null != manager.CurrentPopupControl)
			{
				if (manager.CurrentPopupControl.MenuAgent is RibbonTabMenuAgent)
					return true;

				if (manager.CurrentPopupControl.MenuAgent is RibbonGroupMenuAgent &&
					((RibbonGroupMenuAgent)manager.CurrentPopupControl.MenuAgent).Group == group)
					return true;  

				return false;
			}

			return true;
		}


		/// <summary>
		/// Clearing focus also hides any key tips that are showing, so they never stay visible
		/// without a focused item.
		/// </summary>
		internal void ClearItemWithFocus()
		{
			this.SetItemWithFocus(null);

			// Deactivate any keytips while we're at it
			if (this.HasKeyTipManager &&
				this.KeyTipManager.IsActive)
				this.KeyTipManager.HideKeyTips();
		}

		internal void CloseAllOpenSubmenus()
		{
			for (int i = 0; i < this.Tabs.Count; i++)
				this.Tabs[i].CloseAllOpenSubmenus();
		}

		/// <summary>
		/// Closes the tab popup, application menu, submenus of the quick access toolbar and the tab
		/// item toolbar, and finally each tab's submenus. Sub-objects that were never created are
		/// skipped instead of being built just to be closed.
		/// </summary>
		internal void CloseAllPopups()
		{
			if (this.IsTabPopupOpen)
				this.TabMenuAgent.CloseDropDown( false );

			if (null != this.applicationMenu)
				this.applicationMenu.CloseDropDown();

			if (null != this.quickAccessToolbar)
				this.quickAccessToolbar.CloseOpenSubmenuTools(null);

			if (null != this.tabItemToolbar)
				this.tabItemToolbar.CloseOpenSubmenuTools(null);

			this.CloseAllOpenSubmenus();
		}

        /// <summary>
        /// Marks every layout measurement as stale: tab manager metrics and font, ribbon metrics,
        /// and every tab in turn.
        /// </summary>
        internal void DirtyAllMetrics()
		{
            this.DirtyTabManager(TabManagerChangeType.AllMetrics | TabManagerChangeType.Font);
			this.Metrics.Dirty( RibbonMetricsFlags.AllMetrics );
			
			for (int i = 0; i < this.Tabs.Count; i++)
				this.Tabs[i].DirtyAllMetrics();
		}

		internal void DirtyCaptionArea()
		{
            this.Metrics.Dirty(RibbonMetricsFlags.QatTopAreaWidthAvailable);
		}

		internal void DirtyRibbonCaptionElement()
		{
			UIElement captionElement = this.GetRibbonElement(typeof(RibbonCaptionAreaUIElement));

			if (null != captionElement)
				captionElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Undoes an MDI merge for every merged part, then dirties all metrics because the visible
		/// content has changed.
		/// </summary>
		internal void DisconnectMergedItems()
		{
			this.DisconnectMergedContextualTabGroups();
			this.DisconnectMergedTabs();

			if (this.HasApplicationMenu)
				this.ApplicationMenu.DisconnectMergedItems();

			if (this.HasQuickAccessToolbar)
				this.QuickAccessToolbar.DisconnectMergedItems();
            
			if (this.HasTabItemToolbar && this.TabItemToolbar.HasTools)
				this.TabItemToolbar.Tools.DisconnectMergedTools();

			this.DirtyAllMetrics();
		}

		/// <summary>
		/// Shows the system menu's own text for a caption button as its tooltip, so the wording
		/// follows the form's system menu.
		/// </summary>
		internal void DisplayFormCaptionToolTip(SystemButtonId id)
		{
			if ( this.ToolbarsManager == null || this.ToolbarsManager.ToolTipDisplayStyle == ToolTipDisplayStyle.None )
				return;

			Form form = this.ToolbarsManager != null ? this.ToolbarsManager.DockWithinContainer as Form : null;

			// The handle is created lazily. There is no need to create it (and its parent windows) for this scenario.
			if (form == null || !form.IsHandleCreated)
				return;

			string sysMenuString = null;

			try
			{
				IntPtr hMenu = NativeWindowMethods.GetSystemMenuApi(form.Handle, false );
				
				if ( hMenu != IntPtr.Zero )
				{
					// The menu text is read into a buffer of 100 characters; only the count
					// returned is used.
					StringBuilder sb = new StringBuilder(100);

					int menuStringLen = NativeWindowMethods.GetMenuStringApi(hMenu, (uint)id, ref sb, sb.Capacity, 0 );

					if ( 0 < menuStringLen )
					{
						sysMenuString = sb.ToString(0, menuStringLen);
						
						// System menu text may hold a tab followed by a shortcut, e.g.
						// "Close\tAlt+F4"; only the part before the tab is kept, and mnemonic
						// markers are stripped.
						int tabIndex = sysMenuString.IndexOf( '\t' );

						if ( 0 <= tabIndex )
							sysMenuString = sysMenuString.Substring( 0, tabIndex );

						sysMenuString = Utilities.StripMnemonics( sysMenuString );
					}
				}
			}
			catch
			{
			}

			if ( null != sysMenuString )
				this.toolbarsManager.DisplayToolTip( sysMenuString );
		}

		/// <summary>
		/// Maps an arrow key to a layout direction. Every other key yields the out-of-range value
		/// -1 cast to the enum, so callers must check for it.
		/// </summary>
		internal static RibbonLayoutItemDirection GetDirection( Keys keyCode )
		{
			RibbonLayoutItemDirection arrowDirection = (RibbonLayoutItemDirection)(-1);
			switch ( keyCode )
			{
				case Keys.Left:
					arrowDirection = RibbonLayoutItemDirection.Left;
					break;
				case Keys.Right:
					arrowDirection = RibbonLayoutItemDirection.Right;
					break;
				case Keys.Up:
					arrowDirection = RibbonLayoutItemDirection.Above;
					break;
				case Keys.Down:
					arrowDirection = RibbonLayoutItemDirection.Below;
					break;
			}
			
			return arrowDirection;
		}
		

		internal UIElement GetRibbonElement( System.Type elementType )
		{
			return this.GetRibbonElement( elementType, null );
		}

		/// <summary>
		/// Searches the element tree of the ribbon container for the first descendant of the given
		/// type, narrowed by context when one is supplied. Returns null while the container or its
		/// main element is missing.
		/// </summary>
		internal UIElement GetRibbonElement( System.Type elementType, object context )
		{
			// get the root tabbed group			
			IUltraControlElement container = this.RibbonContainer;
			ControlUIElementBase groupCtlUIElem = null != container ? container.MainUIElement : null; 

			if ( null == groupCtlUIElem )
				return null;

			// see if it was the tab area
			if ( null != context )
				return groupCtlUIElem.GetDescendant( elementType, context );
			else
				return groupCtlUIElem.GetDescendant( elementType );
		}

		/// <summary>
		/// Adds an extra pixel to the left and right of the group border widths; the rounded etched
		/// style outside flat mode gets one more on the right.
		/// </summary>
		internal UIElementBorderWidths GetGroupBorderWidths()
		{
			UIElementBorderStyle groupStyle = this.GroupBorderStyleResolved;
			UIElementBorderWidths widths = this.CalculateBorderWidths( groupStyle );
			
			// For example, this branch turns widths of left 2 and right 2 into left 3 and right 4.
			if ( groupStyle == UIElementBorderStyle.Rounded1Etched && this.ToolbarsManager != null && false == ToolbarsManager.UseFlatModeResolved )
			{
				widths.Left += 1;
				widths.Right += 2;
			}
			else
			{
				widths.Left += 1;
				widths.Right += 1;
			}

			return widths;
		}

        internal void DrawVS2005Tab(ref UIElementDrawParams drawParams, Color baseColor, ITabItem tab )
		{
			RibbonTabManager ribbonTabManager = this.TabManager as RibbonTabManager;

			if ( null != ribbonTabManager )
				ribbonTabManager.DrawVS2005Tab( ref drawParams, baseColor, tab );
		}		

		/// <summary>
		/// Brings a specific group into view and dirties the parent tab's scroll position.
		/// </summary>
		/// <remarks>Brings a specific group into view and dirties the parent tab's scroll position. If group is null no tabs will be resized.</remarks>
		/// <param name="group">Brings the group into view and dirties the parent tab's scroll position.</param>
		internal void BringIntoView( RibbonGroup group )
		{
			this.BringIntoView( group, true );
		}

		/// <summary>
		/// Brings a specific tool into view and dirties the parent tab's scroll position.
		/// </summary>
		/// <remarks>Brings a specific tool into view and dirties the parent tab's scroll position. If tool is null no groups will be resized.</remarks>
		/// <param name="tool">Brings the tool into view and dirties the parent tab's scroll position.</param>
		internal void BringIntoView( ToolBase tool )
		{
			this.BringIntoView( tool, true );
		}

		/// <summary>
		/// Brings a specific tab into view.
		/// </summary>
		/// <remarks>Brings a specific tab into view.</remarks>
		/// <param name="tab">The tab to bring into view.</param>
		internal void BringIntoView( RibbonTab tab )
		{
			this.BringIntoView( tab, true );
		}

		/// <summary>
		/// Exposed for internal use only. Returns the FormCaptionButtons that are visible.
		/// </summary>
		internal FormCaptionButtons GetCaptionAreaButtons( bool honorMdiChildActivation )
		{
			Form baseForm = this.ToolbarsManager.DockWithinContainer as Form;
			FormCaptionButtons buttons = 0;

			// Use the ToolbarsManagerUtilities method instead of calling FindForm off of the form, since that function does not work 
			// when called from the constructor.
			Form parent = (baseForm == null) ? null : ToolbarsManagerUtilities.GetMdiParent(baseForm);

			if (null != baseForm 
				// don't show the buttons if the form is maximized as they already are added to the menu
				// so this is really just for MDI childs
				&& (null == parent || baseForm.WindowState != FormWindowState.Maximized)
				// don't draw buttons if the form isn't a rounded title bar form
				&& this.ToolbarsManager.IsFormRounded
				// Don't give the impression we can draw on glass.
				&& !this.IsOnGlassArea)
			{
				// A form with no control box returns before Close is added, so it gets no buttons
				// at all.
				if (!baseForm.ControlBox)
					// no buttons at all
					return buttons;

				// Since we have an MDI management toolbar we won't allow the
				// close/restore/minimize buttons for the mdi child when its not the
				// active child.
				if (honorMdiChildActivation &&
					baseForm.IsMdiChild && parent != null && parent.ActiveMdiChild != baseForm)
					// no buttons allowed
					return FormCaptionButtons.None;


				// Enable/Disable FormCaptionButtons based on the form's properties.
				//
				buttons |= FormCaptionButtons.Close;

				// Restore replaces Maximize on a maximized form and Minimize on a minimized form,
				// so the pair of buttons always matches the current window state.
				if (baseForm.MaximizeBox || baseForm.MinimizeBox)
				{
					// if the form is maximized, we want to display the restore button
					if (FormWindowState.Maximized == baseForm.WindowState)
						buttons |= FormCaptionButtons.Restore;
					else
						// we only support restore over maximize
						buttons |= FormCaptionButtons.Maximize;

					// right hand side buttons
					if (FormWindowState.Minimized == baseForm.WindowState)
						buttons |= FormCaptionButtons.Restore;
					else
						buttons |= FormCaptionButtons.Minimize;
				}
			}

			return buttons;
		}
        
        internal void GetGroupsThatMatchMnemonic(char charCode, ArrayList groupsForThisMnemonic )
		{
			// Groups and tools are matched only on the selected tab, and only while its page is in
			// view; a minimized ribbon with its page hidden matches none.
			if ( this.VisibleResolved && this.IsTabPageInView && null != this.SelectedTab )
				this.SelectedTab.GetGroupsThatMatchMnemonic( charCode, groupsForThisMnemonic );
		}

		internal void GetTabsThatMatchMnemonic(char charCode, ArrayList tabsForThisMnemonic )
		{	
			if ( this.VisibleResolved && null != this.tabs )
			{
				foreach ( RibbonTab tab in this.tabs.VisibleTabs )
				{
					if ( tab.IsMnemonic( charCode ) )
						tabsForThisMnemonic.Add( tab );
				}
			}
		}

		internal void GetToolsThatMatchMnemonic(char charCode, ArrayList toolsForThisMnemonic )
		{	
			if ( this.VisibleResolved && this.IsTabPageInView && null != this.SelectedTab )
				this.SelectedTab.GetToolsThatMatchMnemonic( charCode, toolsForThisMnemonic );
		}

		/// <summary>
		/// Reconnects sub-objects after loading: tabs, application menu, quick access toolbar and
		/// tab item toolbar first, then popup group tools with their groups, and last the
		/// contextual tabs, metrics and selected tab.
		/// </summary>
		internal void HookupAllSubObjects()
		{
			int i;
            
			for (i = 0; i < this.Tabs.Count; i++)
				this.Tabs[i].HookupAllSubObjects();

			if (null != this.applicationMenu)
				this.applicationMenu.HookupAllSubObjects();

			if (null != this.quickAccessToolbar)
			{
				this.quickAccessToolbar.HookupAllSubObjects();
			}

			if ( null != this.tabItemToolbar )
				this.tabItemToolbar.HookupTools();

			// now hookup the popup ribbon group tools
			UltraToolbarsManager manager = this.ToolbarsManager;

			if (null != manager)
			{
				ToolsCollectionBase tools = manager.Tools;

				// Only popup group tools with no underlying group are matched, by key, to the
				// groups of the loaded tabs.
				for (i = tools.Count - 1; i >= 0; i--)
				{
					PopupRibbonGroupTool popupRibbonGroupTool = tools[i] as PopupRibbonGroupTool;

					if (null != popupRibbonGroupTool && null == popupRibbonGroupTool.UnderlyingGroup)
					{
						// only loop through the tabs that were loaded from serialization. Any that were created
						// within the code shouldn't have the underlying group set.
						for (int j = 0,
							loop = this.Tabs.Count;
							j < loop; j++)
						{
							RibbonTab tab = this.Tabs[j];

							for (int k = 0,
								tabCount = tab.Groups.Count;
								k < tabCount; k++)
							{
								RibbonGroup group = tab.Groups[k];

								// if we got a match then tell the popup tool about this
								// group.
								if (group.GetPopupGroupKey() == popupRibbonGroupTool.Key)
								{
									group.HookUpDeserializedPopupGroup(popupRibbonGroupTool);
								}
							}
						}
					}
				}
			}

			this.VerifyContextualTabs();
			this.DirtyAllMetrics();
			this.VerifySelectedTab();
		}

		/// <summary>
		/// Sub-objects are told about their owner only when a manager is given; a null manager is
		/// stored but nothing else is set up.
		/// </summary>
		internal void Initialize( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;

			// only if we have a toolbars manager can we get down the path of 
			// initializing so there is no need to continue
			if (null != this.toolbarsManager)
			{
				if (null != this.quickAccessToolbar)
					this.quickAccessToolbar.Initialize(this);

				if (null != this.contextualTabGroups)
					this.contextualTabGroups.Initialize(this);

				if (null != this.applicationMenu)
					this.applicationMenu.Initialize(this);

				if (null != this.tabItemToolbar)
					this.tabItemToolbar.Initialize(this);

				if (null != this.groupSettings)
					this.groupSettings.Initialize(this);

				if (null != this.tabs)
					this.tabs.Initialize(this);

				if (null != this.tabSettings)
					this.tabSettings.Initialize(this);

				if ( null != this.appearances && null != this.toolbarsManager)
					this.appearances.Appearances = this.toolbarsManager.Appearances;

				this.VerifyContextualTabs();
				this.VerifySelectedTab();

				this.Metrics.Dirty( RibbonMetricsFlags.AllMetrics );
			}
		}

		/// <summary>
		/// The system menu shows in the caption on a rounded form, but never on an inactive MDI
		/// child. It shows when the ribbon is hidden, or when the caption area is visible without
		/// an application menu.
		/// </summary>
		internal bool IsSystemMenuVisibleInCaption( bool honorMdiChildActivation )
		{				
			UltraToolbarsManager manager = this.toolbarsManager;
			
			if (null != manager && manager.IsFormRounded)
			{
				if (this.IsOnInactiveMdiChild)
					return false;

				if (!this.visible)
					return true;

				if (!this.IsApplicationMenuVisible && this.IsCaptionAreaVisible)
					return true;
			}

			return false;
		}
		
		internal void InvalidateApplicationMenuButton()
		{
			ApplicationMenuButtonUIElement appMenuButtonElem = this.GetRibbonElement( typeof( ApplicationMenuButtonUIElement ) ) as ApplicationMenuButtonUIElement;

			if ( null != appMenuButtonElem )
				appMenuButtonElem.Invalidate();

			// While the application menu is open, its popup holds its own copy of the button, so
			// that one is redrawn too.
			if ( null != this.applicationMenu && this.applicationMenu.IsOpen )
			{
				UIElement popupUIElement = this.applicationMenu.MenuAgent.PopupControl.GetControlUIElement();
                
				UIElement fileMenuButtonElement = popupUIElement.GetDescendant( typeof( ApplicationMenuButtonUIElement ) );

				if ( null != fileMenuButtonElement )
					fileMenuButtonElement.Invalidate();
			}
		}

		internal void InvalidateGroupLayouts( bool invalidateItems )
		{
			for (int i = 0, count = this.Tabs.Count; i < count; i++)
			{
				this.tabs[i].InvalidateGroupLayouts( invalidateItems );
			}
		}

		/// <summary>
		/// Flags existing tabs, contextual tab groups and the quick access toolbar as inherited,
		/// and records that tabs and contextual tab groups exist, so later changes can be told
		/// apart from what was inherited.
		/// </summary>
		internal void MarkInheritedItems()
		{
			if ( null != this.tabs && this.tabs.Count > 0 )
			{
				this.hasInheritedTabs = true;

				for ( int i = 0; i < this.tabs.Count; i++ )
				{
					this.tabs[i].Inherited = true;
				}
			}

			if ( null != this.contextualTabGroups && this.contextualTabGroups.Count > 0 )
			{
				this.hasInheritedContextualTabGroups = true;

				for ( int i = 0; i < this.contextualTabGroups.Count; i++ )
				{
					this.contextualTabGroups[i].Inherited = true;
				}
			}

			if ( null != this.quickAccessToolbar && this.quickAccessToolbar.ShouldSerialize() )
				this.quickAccessToolbar.Inherited = true;

			if ( null != this.applicationMenu )
				this.applicationMenu.MarkInheritedItems();
		}

		/// <summary>
		/// Merges the ribbon on an MdiChild form with the ribbon on an MdiParent form. Tabs from the child are added into our tab collecton.
		/// </summary>
		/// <param name="childRibbon">The ribbon whos tabs will be merged into ours.</param>
		internal void MergeMdiChild( Ribbon childRibbon )
		{
			UltraToolbarsDockArea dockControl = this.RibbonContainer;

			this.MergeMdiChildTabs( childRibbon );

			if ( null != dockControl )
				dockControl.ReparentContainedControls( this.SelectedTab, true );

			if (this.HasApplicationMenu ||
				childRibbon.HasApplicationMenu)
				this.ApplicationMenu.MergeMdiChild( childRibbon.ApplicationMenu );


			if (this.HasQuickAccessToolbar ||
				childRibbon.HasQuickAccessToolbar)
				this.QuickAccessToolbar.MergeMdiChild( childRibbon.QuickAccessToolbar );

			if (this.HasTabItemToolbar&&
				this.TabItemToolbar.HasTools ||
				childRibbon.HasTabItemToolbar&&
				childRibbon.TabItemToolbar.HasTools)
			{
				// Merged tool controls land in the tab item toolbar's dock area; moving them to
				// the ribbon's container places them after the tabs.
				this.TabItemToolbar.Tools.MergeMdiChildTools( childRibbon.TabItemToolbar.Tools );

				// Since the MergeMdiChildTools call will have added to controls to the DockArea of the RibbonTabItemToolbar,
				// move them to the DockArea of the RibbonHost so they will be displayed after the tabs.
				if ( null != dockControl )
					dockControl.ReparentContainedControls( this.TabItemToolbar, true );
			}

			this.DirtyAllMetrics();
		}

		/// <summary>
		/// A minimized ribbon shows no selected tab once its popup closes, matching the null passed
		/// here; the tab is set again before each drop-down.
		/// </summary>
		internal void OnAfterTabMenuCloseUp() 
		{
			if (this.IsMinimized)
				this.InitializeTabManagerSelectedTab(null, true);
		}

		internal void OnBeforeTabMenuDropDown()
		{
			this.InitializeTabManagerSelectedTab(this.selectedTab, true);
		}

		internal void OnCustomizeModeBegin()
		{
			if (null != this.quickAccessToolbar)
				this.quickAccessToolbar.OnCustomizeModeBegin();

			if (null != this.tabItemToolbar)
				this.tabItemToolbar.OnCustomizeModeBegin();
            
			for (int i = 0; i < this.Tabs.Count; i++)
				this.Tabs[i].OnCustomizeModeBegin();

			if (this.IsDesignMode)
			{
				this.Metrics.Dirty(RibbonMetricsFlags.QatSizeChanged);
				this.Metrics.Dirty(RibbonMetricsFlags.TabItemAreaHeight);

				this.DirtyTabManager( TabManagerChangeType.Collection | TabManagerChangeType.AllMetrics );
				this.Tabs.DirtyVisibleTabs();
			}
		}

		/// <summary>
		/// Runs the begin steps in reverse: metrics and the tab manager first, then tabs, tab item
		/// toolbar and quick access toolbar.
		/// </summary>
		internal void OnCustomizeModeEnd()
		{
			if (this.IsDesignMode)
			{
				this.Metrics.Dirty(RibbonMetricsFlags.QatSizeChanged);
				this.Tabs.DirtyVisibleTabs();

				this.Metrics.Dirty(RibbonMetricsFlags.TabItemAreaHeight);
                
				this.DirtyTabManager( TabManagerChangeType.Collection | TabManagerChangeType.AllMetrics );
			}

			for (int i = 0; i < this.Tabs.Count; i++)
				this.Tabs[i].OnCustomizeModeEnd();

			if (null != this.tabItemToolbar)
				this.tabItemToolbar.OnCustomizeModeEnd();

			if (null != this.quickAccessToolbar)
				this.quickAccessToolbar.OnCustomizeModeEnd();
		}

		/// <summary>
		/// Called when the container is resized.
		/// Dirties the ribbon container size so invalidate is called when we're painted.
		/// 
		/// </summary>
		internal void OnDockWithinContainerResized( Size newSize )
		{
			// Acts only when the hidden state of the ribbon area flips as the container size
			// changes; popups close then, so none stays open over a hidden or re-shown area.
			if (this.wasHiddenOnLastContainerExtentChange != this.Metrics.ShouldHideRibbonArea( newSize ))
			{
				this.CloseAllOpenSubmenus();

				if ( this.IsTabPopupOpen )
					this.TabMenuAgent.CloseDropDown( false );

				this.Metrics.Dirty(RibbonMetricsFlags.RibbonContainerResized);
				this.wasHiddenOnLastContainerExtentChange = !this.wasHiddenOnLastContainerExtentChange;

				this.RefreshDockAreaSize();
			}

		}

		/// <summary>
		/// Exposed for internal use only. Gets called when the application menu button is clicked.
		/// </summary>
		internal void OnApplicationMenuButtonClick(Rectangle fileMenuButtonRect)
		{
			// bring up the menu for the application.
			this.ApplicationMenu.MenuAgent.DropDown( fileMenuButtonRect );
		}        

		/// <summary>
		/// Exposed for internal use only. Gets called when the application menu button is double-clicked. 
		/// </summary>
		internal void OnApplicationMenuButtonDoubleClick()
		{
			// Double-clicking the application menu button closes the form, like a system menu
			// icon.
			this.OnFormCaptionButtonClicked( SystemButtonId.Close );
		}

		internal void OnFormCaptionButtonClicked( SystemButtonId id )
		{
			Form baseForm = this.ToolbarsManager.DockWithinContainer as Form;

			// Only top-level forms or MDI children with a handle get the command.
			if ( null == baseForm || (!baseForm.TopLevel && baseForm.MdiParent == null) || !baseForm.IsHandleCreated )
				return;

			if ( id == SystemButtonId.Close )
				this.ToolbarsManager.PopupManager.CloseAllPopups();

			// The button is sent as WM_SYSCOMMAND so the form handles it like its own caption
			// buttons. If posting fails, the window state is set directly instead.
			try
			{
				NativeWindowMethods.PostMessageApi( 
					new HandleRef(baseForm, baseForm.Handle), 
					274, // WM_SYSCOMMAND
					(IntPtr)(int)id,
					IntPtr.Zero);
			}
			catch (Exception)
			{
				// PostMessage can throw a Win32Exception (but I'm catching Exception to make sure we don't throw), 
				// so just do the window state change.
				switch (id)
				{
					case SystemButtonId.Close:
						baseForm.Close();
						break;
					case SystemButtonId.Maximize:
						baseForm.WindowState = FormWindowState.Maximized;
						break;
					case SystemButtonId.Minimize:
						baseForm.WindowState = FormWindowState.Minimized;
						break;
					case SystemButtonId.Restore:
						baseForm.WindowState = FormWindowState.Normal;
						break;
				}
			}
		}

		internal void OnFormCaptionChanged()
		{
			// set the dirty so that we reposition the elements according to the new
			// caption.
			this.Metrics.Dirty( RibbonMetricsFlags.RibbonCaptionChanged );

			// kinda do a drastic measure and dirty the caption element. this will
			// ensure that we redo its arrangement.
			this.DirtyRibbonCaptionElement();
		}

		internal void OnFormWindowStateChanged()
		{
            this.Metrics.Dirty(RibbonMetricsFlags.QatTopAreaWidthAvailable);
		}

		/// <summary>
		/// The caption check is posted with BeginInvoke so it runs after this change has been
		/// handled and not during it.
		/// </summary>
		internal void OnMdiChildMaximizedStateChanged()
		{
			this.Metrics.Dirty( RibbonMetricsFlags.RibbonCaptionChanged | RibbonMetricsFlags.MdiChildMaximizedState );

			// When the mdi parent is maximized, the child becomes maximized and the tab height
			// changes but the tabs don't get invalidated since the same tabs are visible and the
			// height of the tabcontrol didn't change. So we'll just dirty the tab area.
			//
			UIElement tabAreaElement = this.GetRibbonElement(typeof(RibbonTabAreaUIElement));

			if (null != tabAreaElement)
				tabAreaElement.DirtyChildElements(true);

			this.DirtyRibbonCaptionElement();
			// We need to verify the form caption when the mdi child is maximized as
			// the application is drawing the caption and it was not redrawing when
			// merged mdi buttons portions of the toolbar where touched. It will get
			// drawn erronously after an mdi child is maximized and is getting part
			// of the tab painted over it. The redraws then correct it but there does
			// not seem to be a better way to address the synch.
			//
			// Try and have it updated after this change has been processed
			Control ctrl = this.RibbonContainer;

			if (null != ctrl && ctrl.IsHandleCreated)
			{
				try
				{
					ctrl.BeginInvoke(new MethodInvoker(this.VerifyFormCaption));
				}
				catch
				{
					// invoke can fail if invoked on a different thread
				}
			}
		}

		internal void OnMdiParentManagerDetached()
		{
			foreach (RibbonTab tab in this.Tabs)
			{
				tab.OnMdiParentManagerDetached();
			}
		}
		


		/// <summary>
		/// Only top-level forms and MDI children can have an enabled button. Restore follows
		/// Minimize on a minimized form and Maximize on a maximized one; in any other state it
		/// stays disabled.
		/// </summary>
		internal bool IsFormCaptionButtonEnabled(SystemButtonId id)
		{
			bool enabled = false;
            Form baseForm = this.ToolbarsManager.DockWithinContainer as Form;

			if ( null != baseForm )
			{
                // Buttons should only be enabled if the form is a top-level form, or an MDI child
                if ( baseForm.TopLevel || baseForm.IsMdiChild)
                {
                    switch ( id )
                    {
                        case SystemButtonId.Close:					
                            enabled = baseForm.ControlBox;
                            break;
                        case SystemButtonId.Minimize:
                            enabled = baseForm.MinimizeBox;
                            break;
                        case SystemButtonId.Maximize:
                            enabled = baseForm.MaximizeBox;
                            break;
                        case SystemButtonId.Restore:
                            if ( baseForm.WindowState == FormWindowState.Minimized )
                                enabled = baseForm.MinimizeBox;
                            else if ( baseForm.WindowState == FormWindowState.Maximized )
                                enabled = baseForm.MaximizeBox;
                            else
                                Debug.Assert( false );
                            break;
                    }
                }
			}

			return enabled;
		}

		internal void OnRibbonContainerResized()
		{	
			// we don't need to do anything in the eventhandler as the DirtyHeader takes care of everything.
			// we only need the eventhandler to set the necessary scrollposition to 0. the scrollposition was kept
			// only for the selectedTab and we want to show all cells of the tab when the user alt tabs back the 
			// application with the ribbon tab control being clipped.
			if ( this.refreshingDockAreaSize )
				return;

			int currentRibbonContainerExtent = this.RibbonContainerExtent;
            
			if ( currentRibbonContainerExtent != this.lastRibbonContainerExtent )
			{
				this.lastRibbonContainerExtent = currentRibbonContainerExtent;
			
                this.Metrics.Dirty( RibbonMetricsFlags.RibbonContainerResized );
				this.Metrics.Dirty( RibbonMetricsFlags.CaptionAreaHeight );    

				foreach (RibbonTab tab in this.Tabs)
				{
					if (tab != this.SelectedTab)
						tab.ScrollPosition = 0;
				}
			}
		}

		/// <summary>
		/// Blocks mouse enter, hover and leave while transitions run and hot tracking is not
		/// allowed, outside design mode and outside a resize.
		/// </summary>
		internal bool PreventMouseInputNotification( UIElementInputType inputType )
		{
			switch (inputType)
			{
				case UIElementInputType.MouseEnter:
				case UIElementInputType.MouseHover:
				case UIElementInputType.MouseLeave:
					if ( !this.IsDesignMode &&
						this.AreTransitionsEnabled &&
						!this.ToolbarsManager.IsInResize &&
						!this.CanHotTrack( null ) )
						return true;
					break;
			}

			return false;
		}

		/// <summary>
		/// Skips Ribbon property ids and ids of any other type, and skips everything during batch
		/// updates; the batch caller must verify later.
		/// </summary>
		internal void ProcessManagerPropertyChange( PropChangeInfo pci )
		{
			if ( null == this.toolbarsManager )
				return;

			if ( pci.PropId.Equals( PropertyIds.Ribbon ) || 
				!(pci.PropId is PropertyIds) )
				return;

			// don't verify the selected tab if we are batching a set of changes for multiple properties
			// so return at this point. Make sure to call the verifySelectedTab after handling the changes.
			if (this.toolbarsManager.IsUpdating)
				return;

			PropertyIds ribbonProps = (PropertyIds)pci.PropId;

			switch ( ribbonProps )
			{
				// An appearance change with a trigger re-measures only when the font changed;
				// without a trigger it always re-measures.
				case PropertyIds.Appearance:
					if ( null == pci.Trigger || IsFontDataChange( pci.Trigger ) )
					{
						this.DirtyAllMetrics();
						break;
					}
					break;
				case PropertyIds.Style:
				case PropertyIds.ImageSizeSmall:
				case PropertyIds.ImageSizeLarge:
					this.DirtyAllMetrics();
					break;
				case PropertyIds.UseLargeImagesOnToolbar :
					this.Metrics.Dirty(RibbonMetricsFlags.QatSizeChanged);
					break;
				case PropertyIds.Tools:
					this.Metrics.OnToolsChanged( pci );
					break;
			}
		}
		
		/// <summary>
		/// Needs an item with focus. Arrow and Tab keys are always consumed, even when no new item
		/// is found. Enter and Space act on the focused item by type and return false when it has
		/// no matching context.
		/// </summary>
		internal bool ProcessNavigationKey( Keys keyCode )
		{
			if ( null == this.itemWithFocus )
				return false;

			switch ( keyCode )
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Tab:
					RibbonItem newItemWithFocus = keyCode == Keys.Tab
						? ProcessTabKey( this.itemWithFocus, this )
						: ProcessArrowKey( keyCode, this.itemWithFocus );

					if ( null != newItemWithFocus )
						this.SetItemWithFocus( newItemWithFocus );

					return true;
				case Keys.Enter:
				case Keys.Space:
				{
					if ( null == this.itemWithFocus )
						break;

					switch ( this.itemWithFocus.ItemType )
					{
						case RibbonItemType.ApplicationMenu:
							this.ApplicationMenu.MenuAgent.DropDown();
							return true;
						case RibbonItemType.SystemMenu:
							this.ToolbarsManager.ShowSystemMenu( false, null );
							return true;
						case RibbonItemType.RibbonGroupDropDownButton:
						{
							RibbonGroup group = this.itemWithFocus.Context as RibbonGroup;

							if (null == group)
								break;

							group.DropDown();

							// Focus should move to first item.
							if (group.IsGroupPopupOpen)
								group.GroupMenuAgent.ItemWithFocus = group.GroupMenuAgent.GroupLayout.GetFirstActivatableItem(true);

							return true;
						}
						case RibbonItemType.TabItemToolbarTool:
						case RibbonItemType.QatTool:
						case RibbonItemType.RibbonTool:
						case RibbonItemType.RibbonGroupDialogBoxLauncher:
						{
							ToolBase tool = this.itemWithFocus.Context as ToolBase;
							
							if (null == tool)
								break;

							if (tool.EnabledResolved)
								return tool.OnEnterKeyPressed();

                            break;
						}
						case RibbonItemType.TabItem:
						{
							RibbonTab tab = this.itemWithFocus.Context as RibbonTab;
							
							if (null == tab)
								break;

							// If the ribbon is not minimized, just clear the item with focus
							if ( this.IsMinimized == false )
							{
								this.ClearItemWithFocus();
								return true;
							}
							
							this.SelectedTab = tab;

							// Focus should move to first item.
							if (this.IsMinimized && this.SelectedTab == tab)
							{
								this.DropDown();

							
								if (this.IsTabPopupOpen && null == this.TabMenuAgent.ItemWithFocus)
									this.TabMenuAgent.ItemWithFocus = this.SelectedTab.GetFirstActivatableItem(true);
							}
							
							return true;
						}	
					}
				}
					break;
			}

			return false;
		}

	}

}
