// Stand-in: the overridable members of the toolbars component's bases (ToolBase and the stand-in
// bases) that its subclasses override but that no file declares. Each gives the plain default; the
// subclasses supply the behaviour.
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
		internal virtual SettingsBase Clone(object newOwner) { return default(SettingsBase); }
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
		protected internal virtual void Initialize( object owner ) { }
		internal virtual void InitializeFrom(SettingsBase settings ) { }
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
		internal virtual void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID) { }
		internal virtual AccessibleObject AccessibleParent { get { return default(AccessibleObject); } }
		internal virtual bool AllowCustomizeResolved { get { return default(bool); } }
		internal virtual bool AreTransitionsEnabled { get { return default(bool); } }
		internal virtual UIElementBorderStyle BorderStyleDockedResolved { get { return default(UIElementBorderStyle); } }
		internal virtual bool BumpToolsWhenCustomizing { get { return default(bool); } }
		internal virtual bool BumpedToolsOnly { get { return default(bool); } }
		internal virtual bool CanBeDragged { get { return default(bool); } }
		internal virtual bool CanBeModified { get { return default(bool); } }
		internal virtual TextPlacement CaptionPlacementResolved { get { return default(TextPlacement); } }
		internal virtual UltraToolbarBase Clone( ) { return default(UltraToolbarBase); }
		internal virtual void CloseOpenSubmenuTools( ToolBase excludeTool, bool delay) { }
		/// <summary>Closes the open submenus at once.</summary>
		internal void CloseOpenSubmenuTools( ToolBase excludeTool ) { this.CloseOpenSubmenuTools( excludeTool, false ); }
		internal virtual SystemActionTool CloseWindowTool { get { return default(SystemActionTool); } }
		internal virtual QuickCustomizeToolBase CreateQuickCustomizeTool( ) { return default(QuickCustomizeToolBase); }
		internal virtual IComparer DefaultToolComparer { get { return default(IComparer); } }
		internal virtual AppearanceBase DockedAppearance { get { return default(AppearanceBase); } set { } }
		internal virtual int DockedColumnInternal { get { return default(int); } }
		internal virtual int DockedRowInternal { get { return default(int); } }
		internal virtual ToolBase[] ExtraTools { get { return default(ToolBase[]); } }
		internal virtual bool FillEntireRowResolved { get { return default(bool); } }
		internal virtual AppearanceBase FloatingAppearance { get { return default(AppearanceBase); } }
		internal virtual UltraToolbarBase[] GetToolbarPickerRootToolbars( ) { return default(UltraToolbarBase[]); }
		internal virtual void GetToolsThatMatchMnemonic( char charCode, ArrayList toolsForThisMnemonic ) { }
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
		internal virtual void InitializeFrom( UltraToolbarBase toolbarBase ) { }
		internal virtual void InternalSetDockedColumn( int dockedColumn, bool clearSnapShotValues ) { }
		internal virtual void InternalSetDockedRow( int dockedRow, bool clearSnapShotValues ) { }
		/// <summary>Sets the docked row and column; the saved position snapshot no longer applies.</summary>
		internal void InternalSetDockedRow( int dockedRow ) { this.InternalSetDockedRow( dockedRow, true ); }
		internal void InternalSetDockedColumn( int dockedColumn ) { this.InternalSetDockedColumn( dockedColumn, true ); }
		internal virtual bool IsBumpedToolsToolbar { get { return default(bool); } }
		internal virtual bool IsFloating { get { return default(bool); } }
		internal virtual bool IsMainMenuBarInternal { get { return default(bool); } }
		internal virtual bool IsVertical { get { return default(bool); } }
		protected virtual bool IsVisible { get { return default(bool); } }
		internal virtual UltraToolbarBase MainRootToolbar { get { return default(UltraToolbarBase); } }
		internal virtual SystemActionTool MinimizeWindowTool { get { return default(SystemActionTool); } }
		internal virtual int MinimumToolWidth { get { return default(int); } }
		internal virtual AccessibleObject Navigate(AccessibleNavigation navdir) { return default(AccessibleObject); }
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
		internal virtual UltraToolbarBase[] RootToolbars { get { return default(UltraToolbarBase[]); } }
		internal virtual void SaveDockedPosition( ) { }
		internal virtual void SetDockedPosition( DockedPosition newDockedPosition, bool calledFromDockAreaAddToolbar ) { }
		internal virtual ToolbarSettingsBase SettingsInternal { get { return default(ToolbarSettingsBase); } }
		internal virtual bool ShowAddRemoveButtonsInQuickCustomize { get { return default(bool); } }
		internal virtual bool ShowFloatingWindowCaption { get { return default(bool); } }
		internal virtual bool ShowQuickCustomizeTool { get { return default(bool); } }
		internal virtual bool ShowSystemMenu { get { return default(bool); } }
		internal virtual bool ShowToolTipsResolved { get { return default(bool); } }
		internal virtual bool SortToolsByIndex { get { return default(bool); } }
		internal virtual Size SystemMenuToolSize { get { return default(Size); } }
		internal virtual int TargetPositionInDockedRow { get { return default(int); } set { } }
		internal virtual ToolBase TearawayToolOwnerInternal { get { return default(ToolBase); } }
		internal virtual ToolDisplayStyle ToolDisplayStyleResolved { get { return default(ToolDisplayStyle); } }
		internal virtual ToolOrientation ToolOrientationResolved { get { return default(ToolOrientation); } }
		internal virtual int ToolSpacingResolved { get { return default(int); } }
		internal virtual ToolbarType ToolbarType { get { return default(ToolbarType); } }
		public virtual UltraToolbarsManager ToolbarsManager { get { return default(UltraToolbarsManager); } }
		internal virtual Type UIElementType { get { return default(Type); } }
		public virtual Infragistics.Win.AppStyling.UIRole UIRole { get { return default(Infragistics.Win.AppStyling.UIRole); } }
		public virtual UltraToolbar UnderlyingToolbar { get { return default(UltraToolbar); } }
		internal virtual bool UseLargeImagesResolved { get { return default(bool); } }
		internal virtual bool VisibleResolvedInternal { get { return default(bool); } }
		internal virtual bool WrapTools { get { return default(bool); } }
	}

	partial class ToolBase
	{
		protected internal virtual int AccessibleChildCount { get { return default(int); } }
		/// <summary>The value accessibility clients read and set (kept as given).</summary>
		protected internal virtual string AccessibleValue { get { return this.accessibleValue; } set { this.accessibleValue = value; } }
		protected internal virtual bool AllowPopupStyle(PopupStyle popupStyle) { return default(bool); }
		protected internal virtual ArrowUIElement.ArrowSize ArrowSize { get { return default(ArrowUIElement.ArrowSize); } }
		internal virtual bool CalculateDropDownInfo(out System.Windows.Forms.Control dropDownOwner, out System.Drawing.Point dropDownPoint, out Rectangle rectInScreenCoordinates, out DropDownPosition dropDownPosition, out bool rightAligned) { dropDownOwner = default; dropDownPoint = default; rectInScreenCoordinates = default; dropDownPosition = default; rightAligned = default; return default(bool); }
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
		public virtual bool CanActivate { get { return default(bool); } }
		protected virtual bool CanEditorDisplayVertical { get { return default(bool); } }
		protected internal virtual bool CanSetDisplayStyle { get { return default(bool); } }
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
		protected virtual AccessibleRole DefaultAccessibleRole { get { return default(AccessibleRole); } }
		protected virtual string DefaultAction { get { return default(string); } }
		protected internal virtual bool DefaultAllowMultipleInstances { get { return default(bool); } }
		protected virtual DropDownArrowStyle DefaultDropDownArrowStyle { get { return default(DropDownArrowStyle); } }
		protected internal virtual System.Drawing.Image DefaultImage { get { return default(System.Drawing.Image); } }
		/// <summary>Button-like tools show their image on toolbars and their caption only when they have no image.</summary>
		protected internal virtual bool DefaultInstanceDisplaysImageOnToolbars { get { return true; } }
		protected internal virtual bool DefaultInstanceDisplaysTextOnToolbars { get { return false; } }
		protected internal virtual RibbonToolSize DefaultMinimumSizeOnRibbon { get { return default(RibbonToolSize); } }
		protected internal virtual RibbonToolSize DefaultPreferredSizeOnRibbon { get { return default(RibbonToolSize); } }
		public virtual Size DefaultSize { get { return default(Size); } }
		internal virtual SplitMonitorAction DefaultSplitMonitorAction { get { return default(SplitMonitorAction); } }
		internal virtual string DefaultToolTipText { get { return default(string); } }
		internal protected virtual Type EditType { get { return default(Type); } }
		internal protected virtual object EditValue { get { return default(object); } set { } }
		internal protected virtual EmbeddableEditorBase Editor { get { return default(EmbeddableEditorBase); } }
		protected virtual int ExtraSharedPropsCount { get { return default(int); } }
		protected internal virtual AccessibleObject GetAccessibleChild(int index) { return default(AccessibleObject); }
		protected internal virtual Rectangle GetImageRect() { return default(Rectangle); }
		internal virtual IKeyTipProvider[] GetKeyTipProviders() { return default(IKeyTipProvider[]); }
		internal protected virtual UIElement GetRibbonToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed) { return default(UIElement); }
		internal protected virtual System.Type GetRibbonToolUIElementType() { return default(System.Type); }
		protected internal virtual UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed) { return default(UIElement); }
		protected internal virtual Type GetToolbarUIElementType() { return default(Type); }
		internal protected virtual void Initialize(ToolsCollectionBase parentCollection) { }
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
		protected internal virtual bool IsVisibleOnMenus { get { return default(bool); } }
		protected internal virtual bool IsVisibleOnRibbonGroup { get { return default(bool); } }
		internal virtual bool IsVisibleOnToolbar( UltraToolbarBase toolbar ) { return default(bool); }
		protected internal virtual bool IsVisibleOnToolbars { get { return default(bool); } }
		protected internal virtual bool IsVisibleOnVerticalToolbars { get { return default(bool); } }
		internal virtual UIRole MenuUIRole { get { return default(UIRole); } }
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
		internal protected virtual PopupStyle ResolvePopupStyle(PopupStyle popupStyle) { return default(PopupStyle); }
		public virtual bool ShouldDisplayToolTip { get { return default(bool); } }
		protected internal virtual bool ShouldSerializeWidthProperties { get { return default(bool); } }
		internal virtual void SyncAppearances(Infragistics.Win.AppearancesCollection appearances) { }
		internal protected virtual ToolBase ToolWithContainedControl { get { return default(ToolBase); } }
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleOnMenus { get { return default(Infragistics.Win.AppStyling.UIRole); } }
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups { get { return default(Infragistics.Win.AppStyling.UIRole); } }
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars { get { return default(Infragistics.Win.AppStyling.UIRole); } }
	}

	partial class MenuItemBase
	{
		protected internal virtual bool CanActivate { get { return default(bool); } }
		protected internal virtual bool CanDisplayToolTip { get { return default(bool); } }
		internal virtual bool CanSetToolWidth { get { return default(bool); } }
		protected internal virtual void DisplayToolTip() { }
		protected internal virtual void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown ) { }
		protected internal virtual bool Enabled { get { return default(bool); } }
		protected virtual UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement) { return default(UIElement); }
		protected internal virtual Type GetMenuUIElementType() { return default(Type); }
		protected internal virtual Size GetTextSize( ref AppearanceData appearance ) { return default(Size); }
		protected internal virtual bool IsCheckedAsVisible { get { return default(bool); } }
		internal virtual bool IsLabelHeader { get { return default(bool); } }
		internal virtual bool IsSameMenuItem(MenuItemBase menuItem) { return default(bool); }
		protected internal virtual void OnClick() { }
		protected internal virtual void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive ) { }
		protected internal virtual string ShortcutText { get { return default(string); } }
		protected internal virtual string Text { get { return default(string); } }
		public virtual UIRole UIRole { get { return default(UIRole); } }
	}

	partial class PopupToolAgentBase
	{
		internal virtual UltraToolbarBase[] RootToolbars { get { return default(UltraToolbarBase[]); } }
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
		protected internal virtual void Initialize(ToolBase tool) { }
		protected internal virtual ToolBase Tool { get { return default(ToolBase); } }
		protected internal virtual UltraToolbarsManager ToolbarsManager { get { return default(UltraToolbarsManager); } }
	}

}
