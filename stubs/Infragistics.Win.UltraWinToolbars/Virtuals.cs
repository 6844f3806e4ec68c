// Stand-in: the overridable members of the toolbars component's bases (ToolBase, UltraToolbarBase,
// MenuItemBase, SettingsBase and the other stand-in bases) that its subclasses override but that no
// file declares. Where the base member is reached for a real object (no override, or an override
// that calls base) it does the plain work its name and callers ask for: a tool can take the focus when
// it is shown and enabled, shows on toolbars, menus and groups, keeps the popup style asked for, finds
// its drop-down's place below its element; a toolbar lists its tools that match a mnemonic, takes
// another toolbar's key and tools, closes its open drop-downs, navigates through its dock area;
// settings are cloned and copy their appearances; a tool's menu item shows its tool's caption,
// shortcut and check and runs the tool when clicked.
//
// Still giving the plain "none / no / zero" answer (about 115 members), and why:
//  - the truth for the base kind: a plain tool has no control, contained control, editor, edit type or
//    value, menu agent, MDI merge menu, default action, image, size, tooltip or ribbon sizes, no
//    accessible children, image rect, editor extent or extra shared props, cannot set its width and
//    needs no Office 2007 support; a plain menu item drops nothing down, runs nothing and adds nothing
//    to the appearance (ToolMenuItem overrides these);
//  - notifications with nothing to do in the base: OnActivate/OnDeactivate, customize mode begin/end,
//    the MDI merge steps, resize begin/end, tool added/removed, manager initialized/disposing,
//    PopulateMenuItems, RefreshDropDownContents, SyncAppearances, ResolveAppearancePhaseDefaults,
//    ResolveDefaultAppearance, ResolveEditorAppearance, SettingsBase.GetObjectData (each settings kind
//    writes its own values), ToolPropsBase.Initialize (SharedProps keeps its tool before calling it);
//  - UltraToolbarBase's docking, padding, spacing, display style, appearance, system tools and quick
//    customize members: UltraToolbar (the only toolbar kind the program uses) overrides every one of
//    them; the base answers only for the ribbon's toolbar kinds, which the program does not show;
//  - the ribbon's layout items, menu agents and phase actions (RibbonLayoutItemBase sizes,
//    RibbonMenuAgentBase, RibbonPhaseAction.CanPerform): the stand-in has no ribbon layout engine and
//    the program shows no ribbon;
//  - PopupControlBase.GetControlUIElement (every popup control kind overrides it) and SupportsAnimation
//    (the stand-in animates no popup).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class SettingsBase
	{
		/// <summary>New settings of the same kind for the new owner, with these settings' values (each settings kind
		/// copies its own values in InitializeFrom).</summary>
		internal virtual SettingsBase Clone(object newOwner)
		{
			SettingsBase clone = (SettingsBase)Activator.CreateInstance( this.GetType( ),
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
				null, new object[] { newOwner }, null );
			clone.InitializeFrom( this );
			return clone;
		}
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
		/// <summary>Attaches the settings to their owner (after deserialization or cloning).</summary>
		protected internal virtual void Initialize( object owner ) { this.owner = owner; }
		/// <summary>Takes the appearances of the other settings (copies of them).</summary>
		internal virtual void InitializeFrom(SettingsBase settings )
		{
			this.editAppearance = null == settings.editAppearance ? null : settings.editAppearance.Clone( );
			this.toolAppearance = null == settings.toolAppearance ? null : settings.toolAppearance.Clone( );
		}
		internal virtual void SyncAppearances( AppearancesCollection appearances ) { }
	}

	partial class PopupControlBase
	{
		protected internal virtual Infragistics.Win.ControlUIElementBase GetControlUIElement() { return default(Infragistics.Win.ControlUIElementBase); }
		protected internal virtual bool SupportsAnimation { get { return default(bool); } }
	}

	partial class UltraToolbarBase
	{
		/// <summary>Writes the toolbar's key and its tools.</summary>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Key", this.Key );
			ToolBase[] tools = new ToolBase[ this.Tools.Count ];
			for ( int i = 0; i < tools.Length; i++ )
				tools[ i ] = this.Tools[ i ];
			info.AddValue( "Tools", tools );
		}
		/// <summary>Tells accessibility clients of a change, through the dock area that shows the toolbar.</summary>
		internal virtual void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			UltraToolbarsDockArea dockArea = null == this.ToolbarsManager ? null : this.ToolbarsManager.GetToolbarDockArea( this );
			if ( null != dockArea )
				dockArea.AccessibilityNotifyClientsInternal( accEvent, childID );
		}
		/// <summary>The accessible object of the dock area that shows the toolbar.</summary>
		internal virtual AccessibleObject AccessibleParent
		{
			get
			{
				UltraToolbarsDockArea dockArea = null == this.ToolbarsManager ? null : this.ToolbarsManager.GetToolbarDockArea( this );
				return null == dockArea ? null : dockArea.AccessibilityObject;
			}
		}
		internal virtual bool AllowCustomizeResolved { get { return default(bool); } }
		internal virtual bool AreTransitionsEnabled { get { return default(bool); } }
		internal virtual UIElementBorderStyle BorderStyleDockedResolved { get { return default(UIElementBorderStyle); } }
		internal virtual bool BumpToolsWhenCustomizing { get { return default(bool); } }
		internal virtual bool BumpedToolsOnly { get { return default(bool); } }
		internal virtual bool CanBeDragged { get { return default(bool); } }
		/// <summary>A toolbar can be changed unless its kind says otherwise.</summary>
		internal virtual bool CanBeModified { get { return true; } }
		internal virtual TextPlacement CaptionPlacementResolved { get { return default(TextPlacement); } }
		internal virtual UltraToolbarBase Clone( ) { return default(UltraToolbarBase); }
		/// <summary>Closes the drop-downs of the toolbar's popup tools, except the given tool's.</summary>
		internal virtual void CloseOpenSubmenuTools( ToolBase excludeTool, bool delay)
		{
			foreach ( ToolBase tool in this.Tools )
			{
				PopupToolBase popupTool = tool as PopupToolBase;
				if ( null != popupTool && tool != excludeTool )
					popupTool.CloseDropDown( );
			}
		}
		/// <summary>Closes the open submenus at once.</summary>
		internal void CloseOpenSubmenuTools( ToolBase excludeTool ) { this.CloseOpenSubmenuTools( excludeTool, false ); }
		internal virtual SystemActionTool CloseWindowTool { get { return default(SystemActionTool); } }
		internal virtual QuickCustomizeToolBase CreateQuickCustomizeTool( ) { return default(QuickCustomizeToolBase); }
		internal virtual IComparer DefaultToolComparer { get { return default(IComparer); } }
		internal virtual AppearanceBase DockedAppearance { get { return default(AppearanceBase); } set { } }
		internal virtual int DockedColumnInternal { get { return default(int); } }
		internal virtual int DockedRowInternal { get { return default(int); } }
		/// <summary>Tools the toolbar shows besides its own (a plain toolbar none).</summary>
		internal virtual ToolBase[] ExtraTools { get { return new ToolBase[0]; } }
		internal virtual bool FillEntireRowResolved { get { return default(bool); } }
		internal virtual AppearanceBase FloatingAppearance { get { return default(AppearanceBase); } }
		internal virtual UltraToolbarBase[] GetToolbarPickerRootToolbars( ) { return this.RootToolbars; }
		/// <summary>Adds the toolbar's tools whose caption has the mnemonic (and are shown) to the list.</summary>
		internal virtual void GetToolsThatMatchMnemonic( char charCode, ArrayList toolsForThisMnemonic )
		{
			foreach ( ToolBase tool in this.Tools )
			{
				if ( tool.IsMnemonic( charCode ) )
					toolsForThisMnemonic.Add( tool );
			}
		}
		internal virtual int GrabHandleWidth { get { return default(int); } }
		/// <summary>Joins each tool instance on the toolbar to the manager's root tool of the same key (they share its
		/// shared properties), as the designer adds instances and root tools separately.</summary>
		internal virtual void HookupTools( )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null == manager )
				return;
			foreach ( ToolBase tool in this.Tools )
			{
				if ( manager.Tools.Exists( tool.Key ) )
				{
					ToolBase rootTool = manager.Tools[ tool.Key ];
					if ( rootTool != tool )
						tool.InternalSetSharedProps( rootTool.SharedProps );
				}
			}
		}
		/// <summary>Attaches the toolbar's tools to it (after deserialization); the manager comes from the collection.</summary>
		internal virtual void Initialize( object owner )
		{
			this.Tools.InitializeOwner( this );
			if ( null != this.deserializedTools )
			{
				foreach ( ToolBase tool in this.deserializedTools )
					this.Tools.Add( tool );
				this.deserializedTools = null;
			}
		}
		/// <summary>Takes the other toolbar's key and a new instance of each of its tools.</summary>
		internal virtual void InitializeFrom( UltraToolbarBase toolbarBase )
		{
			this.Key = toolbarBase.Key;
			foreach ( ToolBase tool in toolbarBase.Tools )
				this.Tools.Add( tool.Clone( true ) );
		}
		internal virtual void InternalSetDockedColumn( int dockedColumn, bool clearSnapShotValues ) { }
		internal virtual void InternalSetDockedRow( int dockedRow, bool clearSnapShotValues ) { }
		/// <summary>Sets the docked row and column; the saved position snapshot no longer applies.</summary>
		internal void InternalSetDockedRow( int dockedRow ) { this.InternalSetDockedRow( dockedRow, true ); }
		internal void InternalSetDockedColumn( int dockedColumn ) { this.InternalSetDockedColumn( dockedColumn, true ); }
		internal virtual bool IsBumpedToolsToolbar { get { return default(bool); } }
		internal virtual bool IsFloating { get { return default(bool); } }
		internal virtual bool IsMainMenuBarInternal { get { return default(bool); } }
		internal virtual bool IsVertical { get { return default(bool); } }
		/// <summary>A toolbar is shown unless its kind says otherwise.</summary>
		protected virtual bool IsVisible { get { return true; } }
		/// <summary>The toolbar that this one stands for: itself.</summary>
		internal virtual UltraToolbarBase MainRootToolbar { get { return this; } }
		internal virtual SystemActionTool MinimizeWindowTool { get { return default(SystemActionTool); } }
		internal virtual int MinimumToolWidth { get { return default(int); } }
		/// <summary>The accessible object of the toolbar before or after this one in its dock area.</summary>
		internal virtual AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			UltraToolbarsDockArea dockArea = null == this.ToolbarsManager ? null : this.ToolbarsManager.GetToolbarDockArea( this );
			return null == dockArea ? null : dockArea.NavigateToolbar( this, navdir );
		}
		internal virtual void OnAfterMdiMergeChildTools( ) { }
		internal virtual void OnAfterMdiMergeDisconnect( ) { }
		internal virtual void OnBeforeMdiMerge( ) { }
		internal virtual void OnBeforeMdiMergeDisconnect( ) { }
		internal virtual void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection ) { }
		internal virtual void OnCustomizeModeBegin( ) { }
		internal virtual void OnCustomizeModeEnd( ) { }
		internal virtual void OnResizeBegin( ) { }
		internal virtual void OnResizeEnd( ) { }
		internal virtual void OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection ) { }
		internal virtual UltraTaskPaneToolbar OwningTaskPaneToolbar { get { return default(UltraTaskPaneToolbar); } }
		internal virtual int PaddingBottomResolved { get { return default(int); } }
		internal virtual int PaddingLeftResolved { get { return default(int); } }
		internal virtual int PaddingRightResolved { get { return default(int); } }
		internal virtual int PaddingTopResolved { get { return default(int); } }
		internal virtual int QuickCustomizeToolMinHeight { get { return default(int); } }
		internal virtual void RefreshDockAreaContents() { }
		internal virtual void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }
		internal virtual SystemActionTool RestoreWindowTool { get { return default(SystemActionTool); } }
		internal virtual bool RestrictToolToToolbarWidth { get { return default(bool); } }
		/// <summary>The toolbars this one stands for: itself.</summary>
		internal virtual UltraToolbarBase[] RootToolbars { get { return new UltraToolbarBase[] { this }; } }
		internal virtual void SaveDockedPosition( ) { }
		internal virtual void SetDockedPosition( DockedPosition newDockedPosition, bool calledFromDockAreaAddToolbar ) { }
		internal virtual ToolbarSettingsBase SettingsInternal { get { return default(ToolbarSettingsBase); } }
		internal virtual bool ShowAddRemoveButtonsInQuickCustomize { get { return default(bool); } }
		internal virtual bool ShowFloatingWindowCaption { get { return default(bool); } }
		internal virtual bool ShowQuickCustomizeTool { get { return default(bool); } }
		internal virtual bool ShowSystemMenu { get { return default(bool); } }
		/// <summary>Whether the toolbar's tools show tooltips: as the manager says.</summary>
		internal virtual bool ShowToolTipsResolved { get { return null == this.ToolbarsManager || this.ToolbarsManager.ShowToolTips; } }
		internal virtual bool SortToolsByIndex { get { return default(bool); } }
		internal virtual Size SystemMenuToolSize { get { return default(Size); } }
		internal virtual int TargetPositionInDockedRow { get { return default(int); } set { } }
		internal virtual ToolBase TearawayToolOwnerInternal { get { return default(ToolBase); } }
		internal virtual ToolDisplayStyle ToolDisplayStyleResolved { get { return default(ToolDisplayStyle); } }
		internal virtual ToolOrientation ToolOrientationResolved { get { return default(ToolOrientation); } }
		internal virtual int ToolSpacingResolved { get { return default(int); } }
		internal virtual ToolbarType ToolbarType { get { return default(ToolbarType); } }
		public virtual UltraToolbarsManager ToolbarsManager { get { return default(UltraToolbarsManager); } }
		internal virtual Type UIElementType { get { return typeof( ToolbarUIElement ); } }
		/// <summary>The role the toolbar is styled by: the manager's toolbar role.</summary>
		public virtual Infragistics.Win.AppStyling.UIRole UIRole { get { return StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.ToolbarBase ); } }
		public virtual UltraToolbar UnderlyingToolbar { get { return this as UltraToolbar; } }
		internal virtual bool UseLargeImagesResolved { get { return default(bool); } }
		internal virtual bool VisibleResolvedInternal { get { return this.IsVisible; } }
		internal virtual bool WrapTools { get { return default(bool); } }
	}

	partial class ToolBase
	{
		/// <summary>A plain tool has no accessible children (tools that hold items say how many).</summary>
		protected internal virtual int AccessibleChildCount { get { return 0; } }
		/// <summary>The value accessibility clients read and set (kept as given).</summary>
		protected internal virtual string AccessibleValue { get { return this.accessibleValue; } set { this.accessibleValue = value; } }
		/// <summary>A tool allows every popup style (a gallery refuses some).</summary>
		protected internal virtual bool AllowPopupStyle(PopupStyle popupStyle) { return true; }
		/// <summary>The size of the tool's drop-down arrow.</summary>
		protected internal virtual ArrowUIElement.ArrowSize ArrowSize { get { return ArrowUIElement.ArrowSize.Medium; } }
		/// <summary>Where the tool's drop-down opens: below the tool's element in the dock area that shows it (aligned
		/// as the manager's menus are). False when no element shows the tool.</summary>
		internal virtual bool CalculateDropDownInfo(out System.Windows.Forms.Control dropDownOwner, out System.Drawing.Point dropDownPoint, out Rectangle rectInScreenCoordinates, out DropDownPosition dropDownPosition, out bool rightAligned)
		{
			dropDownOwner = null;
			dropDownPoint = Point.Empty;
			rectInScreenCoordinates = Rectangle.Empty;
			dropDownPosition = DropDownPosition.BelowExclusionRect;
			UltraToolbarsManager manager = this.ToolbarsManager;
			rightAligned = null != manager ? manager.RightAlignedMenusResolved : SystemInformation.RightAlignedMenus;
			UltraToolbarsDockArea dockArea = null == manager || null == this.OwningToolbarInternal ? null : manager.GetToolbarDockArea( this.OwningToolbarInternal );
			UIElement element = null == dockArea ? null : dockArea.MainUIElement.GetDescendant( typeof( ButtonToolUIElement ), this );
			if ( null == element || !dockArea.IsHandleCreated )
				return false;
			dropDownOwner = dockArea;
			rectInScreenCoordinates = dockArea.RectangleToScreen( element.Rect );
			dropDownPoint = new Point( rightAligned ? rectInScreenCoordinates.Right : rectInScreenCoordinates.Left, rectInScreenCoordinates.Bottom );
			return true;
		}
		/// <summary>The tool's size on a toolbar: its image (when shown) and its caption (when shown) side by side.</summary>
		protected internal virtual Size CalculateLogicalSizeOfToolInstance()
		{
			Size textSize = Size.Empty;
			string caption = ButtonToolUIElement.TextOf( this );
			if ( !string.IsNullOrEmpty( caption ) )
				textSize = TextRenderer.MeasureText( caption, ButtonToolUIElement.ToolFont, new Size( int.MaxValue, int.MaxValue ), ButtonToolUIElement.CaptionFormat );
			Size imageSize = this.InstanceDisplaysImage ? this.ImageSizeResolved : Size.Empty;
			return ButtonTool.CalculateLogicalSizeOfToolInstanceHelper( imageSize, textSize, TextPlacement.AfterImage, Size.Empty );
		}
		/// <summary>A tool can take the keyboard focus when it is shown and enabled.</summary>
		public virtual bool CanActivate { get { return this.VisibleResolved && this.EnabledResolved; } }
		protected virtual bool CanEditorDisplayVertical { get { return default(bool); } }
		/// <summary>Whether the display style of the tool may be changed (by the customizer).</summary>
		protected internal virtual bool CanSetDisplayStyle { get { return true; } }
		protected internal virtual bool CanSetToolWidth { get { return default(bool); } }
		/// <summary>A tool of the same type and key: a new instance of this tool (sharing its shared properties) or,
		/// when cloneNewInstance is false, a separate copy.</summary>
		protected internal virtual ToolBase Clone( bool cloneNewInstance )
		{
			ToolBase tool = (ToolBase)Activator.CreateInstance( this.GetType( ),
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
				null, new object[] { this.Key }, null );
			tool.InitializeFrom( this, cloneNewInstance );
			return tool;
		}
		internal virtual bool ContainsAllDisabledItems { get { return default(bool); } }
		public virtual System.Windows.Forms.Control Control { get { return default(System.Windows.Forms.Control); } set { } }
		internal virtual MenuAgentBase CreateMenuAgent() { return default(MenuAgentBase); }
		protected internal virtual PopupMenuTool CreateMenuForMdiMerge() { return default(PopupMenuTool); }
		/// <summary>A tool is a push button to accessibility clients (other kinds say what they are).</summary>
		protected virtual AccessibleRole DefaultAccessibleRole { get { return AccessibleRole.PushButton; } }
		protected virtual string DefaultAction { get { return default(string); } }
		/// <summary>A tool may be placed more than once (a tool holding one control may not).</summary>
		protected internal virtual bool DefaultAllowMultipleInstances { get { return true; } }
		protected virtual DropDownArrowStyle DefaultDropDownArrowStyle { get { return default(DropDownArrowStyle); } }
		protected internal virtual System.Drawing.Image DefaultImage { get { return default(System.Drawing.Image); } }
		/// <summary>Button-like tools show their image on toolbars and their caption only when they have no image.</summary>
		protected internal virtual bool DefaultInstanceDisplaysImageOnToolbars { get { return true; } }
		protected internal virtual bool DefaultInstanceDisplaysTextOnToolbars { get { return false; } }
		protected internal virtual RibbonToolSize DefaultMinimumSizeOnRibbon { get { return default(RibbonToolSize); } }
		protected internal virtual RibbonToolSize DefaultPreferredSizeOnRibbon { get { return default(RibbonToolSize); } }
		public virtual Size DefaultSize { get { return default(Size); } }
		/// <summary>A drop-down may open on any monitor.</summary>
		internal virtual SplitMonitorAction DefaultSplitMonitorAction { get { return SplitMonitorAction.AllowShowPopup; } }
		internal virtual string DefaultToolTipText { get { return default(string); } }
		internal protected virtual Type EditType { get { return default(Type); } }
		internal protected virtual object EditValue { get { return default(object); } set { } }
		internal protected virtual EmbeddableEditorBase Editor { get { return default(EmbeddableEditorBase); } }
		protected virtual int ExtraSharedPropsCount { get { return default(int); } }
		protected internal virtual AccessibleObject GetAccessibleChild(int index) { return default(AccessibleObject); }
		protected internal virtual Rectangle GetImageRect() { return default(Rectangle); }
		/// <summary>A plain tool offers no key tips of its own items (tools holding items list theirs).</summary>
		internal virtual IKeyTipProvider[] GetKeyTipProviders() { return new IKeyTipProvider[0]; }
		internal protected virtual UIElement GetRibbonToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed) { return default(UIElement); }
		internal protected virtual System.Type GetRibbonToolUIElementType() { return default(System.Type); }
		/// <summary>The element that shows the tool on a toolbar: the previous one when it is a button element, else a new one.</summary>
		protected internal virtual UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			ButtonToolUIElement element = previousElement as ButtonToolUIElement ?? new ButtonToolUIElement( parentElement );
			element.ToolInternal = tool;
			return element;
		}
		protected internal virtual Type GetToolbarUIElementType() { return typeof( ButtonToolUIElement ); }
		/// <summary>Attaches the tool to the collection that holds it (after deserialization).</summary>
		internal protected virtual void Initialize(ToolsCollectionBase parentCollection) { this.InternalSetParentCollection( parentCollection ); }
		/// <summary>Takes the source tool's shared properties: the same object for a new instance, a copy otherwise.</summary>
		protected internal virtual void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			if ( sourceTool.SharedProps == null )
				return;
			this.InternalSetSharedProps( cloneNewInstance ? sourceTool.SharedProps : sourceTool.SharedProps.Clone( this ) );
		}
		internal protected virtual void InternalSetToolWithContainedControl( ToolBase tool ) { }
		protected internal virtual bool IsContainedControlShared { get { return default(bool); } }
		public virtual bool IsControlContainer { get { return default(bool); } }
		/// <summary>A tool shows on menus, ribbon groups and toolbars of either orientation; the kinds that do not say so.</summary>
		protected internal virtual bool IsVisibleOnMenus { get { return true; } }
		protected internal virtual bool IsVisibleOnRibbonGroup { get { return true; } }
		/// <summary>Whether the tool shows on the toolbar: on a vertical one when it shows on vertical toolbars.</summary>
		internal virtual bool IsVisibleOnToolbar( UltraToolbarBase toolbar ) { return toolbar.IsVertical ? this.IsVisibleOnVerticalToolbars : this.IsVisibleOnToolbars; }
		protected internal virtual bool IsVisibleOnToolbars { get { return true; } }
		protected internal virtual bool IsVisibleOnVerticalToolbars { get { return true; } }
		/// <summary>The role of the menu the tool drops down: the manager's popup menu role.</summary>
		internal virtual UIRole MenuUIRole { get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.PopupMenu ); } }
		protected virtual int MinimumEditorExtent { get { return default(int); } }
		protected internal virtual void OnActivate() { }
		protected internal virtual void OnCustomizeModeBegin() { }
		protected internal virtual void OnCustomizeModeEnd( ) { }
		protected internal virtual void OnDeactivate() { }
		internal virtual void OnToolbarManagerDisposing() { }
		internal virtual void OnToolbarsManagerInitialized() { }
		internal virtual void PopulateMenuItems(MenuAgentBase menuAgent, MenuItemBase[] oldMenuItems) { }
		internal protected virtual ToolSizeInfo PreferredRibbonToolSizeInfo { get { return default(ToolSizeInfo); } }
		protected internal virtual void RefreshDropDownContents() { }
		internal virtual bool RequiresOffice2007Support { get { return default(bool); } }
		internal virtual void ResolveAppearancePhaseDefaults( ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }
		protected internal virtual bool ResolveEditorAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea ) { return default(bool); }
		/// <summary>The popup style the tool uses for the style asked for: that style (a gallery changes some).</summary>
		internal protected virtual PopupStyle ResolvePopupStyle(PopupStyle popupStyle) { return popupStyle; }
		/// <summary>A tool shows its tooltip (a gallery not while its preview is open).</summary>
		public virtual bool ShouldDisplayToolTip { get { return true; } }
		/// <summary>Whether a width, least width or greatest width was set on the tool.</summary>
		protected internal virtual bool ShouldSerializeWidthProperties { get { return null != this.SharedProps && ( 0 != this.SharedProps.Width || 0 != this.SharedProps.MinWidth || 0 != this.SharedProps.MaxWidth ); } }
		internal virtual void SyncAppearances(Infragistics.Win.AppearancesCollection appearances) { }
		internal protected virtual ToolBase ToolWithContainedControl { get { return default(ToolBase); } }
		/// <summary>The roles the tool is styled by where it shows: a plain tool takes its menu's, group's or toolbar's
		/// (null); tools with a role of their own (editors, containers) say which.</summary>
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleOnMenus { get { return null; } }
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups { get { return null; } }
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars { get { return null; } }
	}

	partial class MenuItemBase
	{
		/// <summary>An item can take the highlight (a header item cannot).</summary>
		protected internal virtual bool CanActivate { get { return true; } }
		/// <summary>An item shows no tooltip unless its kind has one (a tool's item shows its tool's).</summary>
		protected internal virtual bool CanDisplayToolTip { get { return false; } }
		internal virtual bool CanSetToolWidth { get { return false; } }
		/// <summary>Shows the item's tooltip: nothing to show for an item without one (see CanDisplayToolTip).</summary>
		protected internal virtual void DisplayToolTip() { }
		/// <summary>An item that is not a popup drops nothing down; popup items override.</summary>
		protected internal virtual void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown ) { }
		/// <summary>An item is enabled unless its kind says otherwise.</summary>
		protected internal virtual bool Enabled { get { return true; } }
		/// <summary>The element that shows the item on the menu: the previous one when it shows this item, else a new one.</summary>
		protected virtual UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			PopupMenuItemUIElement element = previousElement as PopupMenuItemUIElement;
			if ( null != element && element.MenuItem == this )
				return element;
			return new PopupMenuItemUIElement( parentElement, this );
		}
		protected internal virtual Type GetMenuUIElementType() { return typeof( PopupMenuItemUIElement ); }
		/// <summary>The size of the item's text in the menu's font.</summary>
		protected internal virtual Size GetTextSize( ref AppearanceData appearance )
		{
			string text = this.Text;
			if ( string.IsNullOrEmpty( text ) )
				return Size.Empty;
			return TextRenderer.MeasureText( text.Replace( "&&", "\u0001" ).Replace( "&", "" ).Replace( "\u0001", "&" ), SystemInformation.MenuFont );
		}
		protected internal virtual bool IsCheckedAsVisible { get { return false; } }
		internal virtual bool IsLabelHeader { get { return false; } }
		/// <summary>Whether the item stands for the same thing as another item: the same item.</summary>
		internal virtual bool IsSameMenuItem(MenuItemBase menuItem) { return menuItem == this; }
		/// <summary>A click on an item that runs nothing of its own (see the kinds that override).</summary>
		protected internal virtual void OnClick() { }
		/// <summary>An item adds nothing to the menu's appearance unless its kind has an appearance.</summary>
		protected internal virtual void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive ) { }
		protected internal virtual string ShortcutText { get { return null; } }
		protected internal virtual string Text { get { return string.Empty; } }
		/// <summary>The role the item is styled by: its menu agent's.</summary>
		public virtual UIRole UIRole { get { return null == this.MenuAgent ? null : this.MenuAgent.UIRole; } }
	}

	partial class PopupToolAgentBase
	{
		/// <summary>The toolbar the agent's popup tool sits on (none when it sits elsewhere).</summary>
		internal virtual UltraToolbarBase[] RootToolbars
		{
			get
			{
				UltraToolbarBase toolbar = null == this.PopupTool ? null : this.PopupTool.OwningToolbarInternal;
				return null == toolbar ? new UltraToolbarBase[0] : new UltraToolbarBase[] { toolbar };
			}
		}
	}

	partial class RibbonLayoutItemBase
	{
		protected virtual Size MinimumSize { get { return default(Size); } }
		protected virtual Size PreferredSize { get { return default(Size); } }
		protected internal virtual void ResetCachedSizes() { }
	}

	partial class RibbonMenuAgentBase
	{
		protected internal virtual UIElementBorderStyle BorderStyleRegion { get { return default(UIElementBorderStyle); } }
		internal virtual void PerformCleanup() { }
		protected virtual object RootToolOwner { get { return default(object); } }
	}

	partial class RibbonPhaseAction
	{
		internal virtual bool CanPerform( object context ) { return default(bool); }
	}

	partial class ToolPropsBase
	{
		/// <summary>Attaches the props to their tool; the props kinds (SharedProps) keep the tool and call this after.</summary>
		protected internal virtual void Initialize(ToolBase tool) { }
		/// <summary>The tool the props belong to, and its manager: each props kind says.</summary>
		protected internal abstract ToolBase Tool { get; }
		protected internal abstract UltraToolbarsManager ToolbarsManager { get; }
	}

}
