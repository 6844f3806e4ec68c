// Stand-in: the enums of the toolbars component that its partial source uses but does not hold.
// Each holds the members that its callers in the toolbars source and TalraBex.GUI name, nothing more.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum AppearanceResolutionPhase
	{
		Final = 0,
		ControlInfo = 1,
		Initial = 2,
		Tool = 3,
		HotTrack = 4,
		Pressed = 5,
		ToolOwner = 6,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum FormDisplayStyle
	{
		Default = 0,
		Standard = 1,
		Auto = 2,
		RoundedFixed = 3,
		RoundedResizing = 4,
		Office2003Style = 5,
		Office2003ColorTable = 6,
		RoundedMdiCaption = 7,
		RoundedSizable = 8,
		Ribbon = 9,
		MdiChildFormAndMinimizedSDIApplicationMenu = 10,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum QuickAccessToolbarLocation
	{
		AboveRibbon = 0,
		BelowRibbon = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonAccessibleChildItem
	{
		ApplicationMenu = 0,
		QAT = 1,
		RibbonCaption = 2,
		MinimizeButton = 3,
		MaximizeButton = 4,
		CloseButton = 5,
		RibbonTabItemArea = 6,
		LowerRibbon = 7,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonGroupLayoutAlignment
	{
		Default = 0,
		Near = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonGroupToolLayoutDirection
	{
		Vertical = 0,
		Horizontal = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonItemType
	{
		TabItemToolbarTool = 0,
		QatTool = 1,
		RibbonTool = 2,
		TabItem = 3,
		ApplicationMenu = 4,
		RibbonGroupDialogBoxLauncher = 5,
		RibbonGroupDropDownButton = 6,
		SystemMenu = 7,
		Tab = TabItem,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonLayoutItemDirection
	{
		Default = 0,
		None = 1,
		Below = 2,
		Above = 3,
		Left = 4,
		Right = 5,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonLayoutPhase
	{
		PreferredSize = 0,
		CollapseRibbonGroup = 1,
		RemovingToolCaptions = 2,
		CollapsingExpandingLargeTools2 = 3,
		CollapsingExpandingGallery = 4,
		CollapsingExpandingLargeTools = 5,
		ReducingPreviewItems = 6,
		IncreasingPreviewItems = 7,
		ReduceRowCount = 8,
		MinimumSize = 9,
		RemoveSeparators = 10,
		MaximumSize = 11,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum RibbonToolSize
	{
		Default = 0,
		ImageOnly = 1,
		Large = 2,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	[Flags]
	public enum RuntimeCustomizationOptions
	{
		None = 0,
		All = 3,
		AllowCustomizeDialog = 1,
		AllowToolbarLocking = 2,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum SelectionDisplayStyle
	{
		Default = 0,
		HighlightEntireItem = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ShowGalleryItemText
	{
		Default = 0,
		OnlyInDropDown = 1,
		Always = 2,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum SystemButtonId
	{
		Close = 0,
		Maximize = 1,
		Minimize = 2,
		Restore = 3,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum SystemMenuSource
	{
		ActiveMdiChild = 0,
		DockWithinContainerForm = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum TaskPaneNavigationToolType
	{
		Home = 0,
		Back = 1,
		Forward = 2,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ToolDisplayStyle
	{
		Default = 0,
		DefaultForToolType = 1,
		TextOnlyAlways = 2,
		ImageOnlyOnToolbars = 3,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ToolOrientation
	{
		Default = 0,
		BaseOnToolbarOrientation = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	[Flags]
	public enum ToolResizeEdges
	{
		None = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ToolbarEventIds
	{
		MouseEnterElement = 0,
		MouseLeaveElement = 1,
		BeforeRibbonTabSelected = 2,
		AfterRibbonTabSelected = 3,
		AfterApplicationMenuCloseUp = 4,
		BeforeApplicationMenuDropDown = 5,
		AfterApplicationMenuDropDown = 6,
		AfterToolDropdown = 7,
		BeforeToolDropdown = 8,
		AfterToolCloseup = 9,
		AfterRibbonTabCloseUp = 10,
		AfterRibbonTabDropDown = 11,
		BeforeRibbonTabDropDown = 12,
		ToolValueChanged = 13,
		ToolClick = 14,
		AfterToolDragEnd = 15,
		AfterComponentReset = 16,
		AfterCustomizeDialogClosed = 17,
		AfterToolActivate = 18,
		AfterToolDeactivate = 19,
		AfterToolbarReset = 20,
		BeforeComponentReset = 21,
		BeforeDisplayCustomizeDialog = 22,
		BeforeDisplayMoreItemsDialog = 23,
		BeforeToolActivate = 24,
		BeforeToolbarListDropdown = 25,
		BeforeToolbarReset = 26,
		TearawayToolbarCreated = 27,
		ToolbarModified = 28,
		ToolDoubleClick = 29,
		ToolKeyDown = 30,
		ToolKeyPress = 31,
		ToolKeyUp = 32,
		BeforeTaskPaneToolSelected = 33,
		AfterTaskPaneToolSelected = 34,
		TaskPaneToolResize = 35,
		BeforeToolDragBegin = 36,
		BeforeShortcutKeyProcessed = 37,
		BeforeToolExitEditMode = 38,
		BeforeToolEnterEditMode = 39,
		AfterToolExitEditMode = 40,
		AfterToolEnterEditMode = 41,
		ToolEditError = 42,
		GalleryToolActiveItemChange = 43,
		GalleryToolFilterChange = 44,
		GalleryToolItemClick = 45,
		QuickAccessToolbarModified = 46,
		AfterRibbonGroupCloseUp = 47,
		AfterRibbonGroupDropDown = 48,
		BeforeRibbonGroupDropDown = 49,
		AfterMiniToolbarHidden = 50,
		AfterMiniToolbarShown = 51,
		BeforeMiniToolbarShown = 52,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ToolbarFormBorderStyle
	{
		NoBorders = 0,
		NonThemed = 1,
		ThemedThin = 2,
		ThemedThick = 3,
		Office2007 = 4,
		Rounded = 5,
		Standard = 6,
		RoundedThemed = 7,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ToolbarStyle
	{
		Default = 0,
		Office2007 = 1,
		Office2000 = 2,
		OfficeXP = 3,
		Office2003 = 4,
		VisualStudio2005 = 5,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	[Flags]
	public enum ToolbarTransitionAreas
	{
		Default = 0,
		None = 0x40000000,
		MenuItems = 1,
		Ribbon = 2,
		All = 127,
		RibbonTools = 4,
		ToolbarTools = 8,
		ToolbarShowHide = 16,
		Toolbars = 32,
		QuickAccessToolbar = 64,
		RibbonGroupTools = RibbonTools,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum ToolbarType
	{
		ApplicationMenuFooterToolbar = 0,
		Popup = 1,
		QuickAccessToolbar = 2,
		TaskPaneHeader = 3,
		Standard = 4,
		Tearaway = 5,
		MiniToolbar = 6,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum VerticalDisplayStyle
	{
		ShowAsButton = 0,
		Hide = 1,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	[Flags]
	public enum WmPaintEvents
	{
		None = 0,
		WM_NCPAINT = 1,
		WM_ERASEBKGND = 2,
	}

	/// <summary>Stand-in enum: the members its callers name.</summary>
	public enum PropertyIds
	{
		Appearance = 0,
		Enabled = 1,
		GrabHandleStyle = 2,
		LockToolbars = 3,
		Style = 4,
		ShowQuickCustomizeButton = 5,
		UseLargeImagesOnToolbar = 6,
		ImageTransparentColor = 7,
		ToolbarSettings = 8,
		DockAreaAppearance = 9,
		DockAreaVerticalAppearance = 10,
		HorizontalToolbarGrabHandleWidth = 11,
		VerticalToolbarGrabHandleHeight = 12,
		ImageSizeSmall = 13,
		ImageSizeLarge = 14,
		HorizontalToolbarGrabHandleAppearance = 15,
		VerticalToolbarGrabHandleAppearance = 16,
		AlwaysShowFullMenus = 17,
		Office2007UICompatibility = 18,
		SelectedTab = 19,
		Settings = 20,
		PaddingTop = 21,
		PaddingBottom = 22,
		PaddingLeft = 23,
		PaddingRight = 24,
		ToolSpacing = 25,
		LabelDisplayStyle = 26,
		ShowIconArea = 27,
		Tabs = 28,
		TabSettings = 29,
		GroupSettings = 30,
		CaptionAppearance = 31,
		Visible = 32,
		Caption = 33,
		CanCollapse = 34,
		SelectedItem = 35,
		SelectedGroupFilter = 36,
		AllowCustomize = 37,
		AllowDockTop = 38,
		AllowDockBottom = 39,
		AllowDockLeft = 40,
		AllowDockRight = 41,
		AllowFloating = 42,
		AllowHiding = 43,
		BorderStyleDocked = 44,
		DockedAppearance = 45,
		FillEntireRow = 46,
		FloatingAppearance = 47,
		CaptionPlacement = 48,
		ToolOrientation = 49,
		ReservedKeyTipToolTipText = 50,
		ReservedKeyTipToolTipTitle = 51,
		ReserveMenuBarKeyTips = 52,
		RibbonAreaAppearance = 53,
		TabAreaAppearance = 54,
		CaptionAreaAppearance = 55,
		CaptionAreaActiveAppearance = 56,
		Control = 57,
		ProgressFillAppearance = 58,
		ProgressAppearance = 59,
		Maximum = 60,
		Minimum = 61,
		ProgressBorderStyle = 62,
		ProgressFormat = 63,
		ProgressText = 64,
		Category = 65,
		Text = 66,
		CustomizerCaption = 67,
		Key = 68,
		IsMainMenuBar = 69,
		DropDownArrowStyle = 70,
		DialogBoxLauncherKey = 71,
		KeyTip = 72,
		LayoutDirection = 73,
		LayoutAlignment = 74,
		MergeOrder = 75,
		PreferredToolSize = 76,
		Checked = 77,
		Tools = 78,
		MaxWidth = 79,
		MinWidth = 80,
		Tool = 81,
		Location = 82,
		ToolAppearance = 83,
		UseLargeImages = 84,
		TabItemAppearance = 85,
		ContextualTabGroup = 86,
		AccessibleName = 87,
		AllowMultipleInstances = 88,
		CustomizerDescription = 89,
		DescriptionOnMenu = 90,
		MergeType = 91,
		Priority = 92,
		Shortcut = 93,
		ShowInCustomizer = 94,
		Spring = 95,
		StatusText = 96,
		ToolTipText = 97,
		ToolTipTextFormatted = 98,
		ToolTipTitle = 99,
		FooterToolbar = 100,
		ToolAreaLeft = 101,
		ToolAreaRight = 102,
		TopAreaAppearance = 103,
		BottomAreaAppearance = 104,
		DisplayStyle = 105,
		IsFirstInGroup = 106,
		Width = 107,
		ButtonGroup = 108,
		MinimumSizeOnRibbon = 109,
		PreferredSizeOnRibbon = 110,
		SharedProps = 111,
		InstanceProps = 112,
		ContextMenuTools = 113,
		MaskInput = 114,
		MaskDisplayMode = 115,
		MaskClipMode = 116,
		PromptChar = 117,
		SpinButtonDisplayStyle = 118,
		ImagePadding = 119,
		HotTrackAppearance = 120,
		HotTrackSelectedAppearance = 121,
		ImageHighlightAppearance = 122,
		PressedAppearance = 123,
		SelectedAppearance = 124,
		ImageAreaSize = 125,
		SelectionDisplayStyle = 126,
		TextPlacement = 127,
		Items = 128,
		Groups = 129,
		GroupFilters = 130,
		ItemSettings = 131,
		ItemPadding = 132,
		GroupItemAreaPadding = 133,
		FilterBarAppearance = 134,
		HotTrackFilterBarAppearance = 135,
		PreviewItemAreaAppearance = 136,
		HotTrackPreviewItemAreaAppearance = 137,
		ActivationActionDelay = 138,
		ActivationInitialActionDelay = 139,
		AllowResizeDropDown = 140,
		ItemSizeInDropDown = 141,
		ItemSizeInPreview = 142,
		ItemStyle = 143,
		MaxDropDownColumns = 144,
		MaxPreviewColumns = 145,
		MinDropDownColumns = 146,
		MinPreviewColumns = 147,
		PreferredDropDownColumns = 148,
		ShowFilterBar = 149,
		ShowItemText = 150,
		ShowPreviewInRibbon = 151,
		UseLargeImagesInItems = 152,
		DockedColumn = 153,
		DockedRow = 154,
		FloatingLocation = 155,
		FloatingSize = 156,
		IsStockToolbar = 157,
		ShowInToolbarList = 158,
		AutoCollapseThresholdHorizontal = 159,
		AutoCollapseThresholdVertical = 160,
		CaptionInactive = 161,
		ApplicationMenuButtonImage = 162,
		GroupBorderStyle = 163,
		IsMinimized = 164,
		Filters = 165,
		DockWithinContainer = 166,
		HotTrackTabItemAppearance = 167,
		SelectedTabItemAppearance = 168,
		ActiveTabItemAppearance = 169,
		IconAreaAppearance = 170,
		IconAreaExpandedAppearance = 171,
		IsSideStripVisible = 172,
		PopupStyle = 173,
		SideStripAppearance = 174,
		SideStripImagePadding = 175,
		SideStripText = 176,
		SideStripWidth = 177,
		AllowTearaway = 178,
		AutoShow = 179,
		ToolRowCount = 180,
		ApplicationMenu = 181,
		QuickAccessToolbar = 182,
		ContextualTabGroups = 183,
		TabItemToolbar = 184,
		MenuAnimationStyle = 185,
		RightAlignedMenus = 186,
		RuntimeCustomizationOptions = 187,
		ShowFontNamesInFont = 188,
		ShowFullMenusDelay = 189,
		ShowMenuShadows = 190,
		ShowShortcutsInToolTips = 191,
		ShowToolTips = 192,
		TransitionAreas = 193,
		ToolTipDisplayStyle = 194,
		UseLargeImagesOnMenu = 195,
		RibbonGroup = 196,
		RibbonTab = 197,
		MenuItems = 198,
		HeaderAppearance = 199,
		ItemAreaAppearance = 200,
		ShowHeader = 201,
		CanSetWidth = 202,
		VerticalDisplayStyle = 203,
		AutoGenerateKeyTips = 204,
		FormDisplayStyle = 205,
		FloatingToolbarFadeDelay = 206,
		ImageListSmall = 207,
		ImageListLarge = 208,
		MdiMergeable = 209,
		DockedPosition = 210,
		MenuSettings = 211,
		Appearances = 212,
		Toolbars = 213,
		OptionSets = 214,
		MergedTools = 215,
		Ribbon = 216,
		MiniToolbar = 217,
		Value = 218,
		AppearanceOnMenu = 219,
		AppearanceOnToolbar = 220,
		HotTrackAppearanceOnMenu = 221,
		HotTrackAppearanceOnToolbar = 222,
		PressedAppearanceOnMenu = 223,
		PressedAppearanceOnToolbar = 224,
		AppearanceOnRibbonGroup = 225,
		HotTrackAppearanceOnRibbonGroup = 226,
		PressedAppearanceOnRibbonGroup = 227,
		GalleryToolItem = 228,
		ClientAreaAppearance = 229,
		HotTrackSelectedTabItemAppearance = 230,
	}

}
