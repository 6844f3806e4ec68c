using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Determines the style of the checkbox displayed for an item.
	/// </summary>
	public enum CheckBoxStyle
	{
		/// <summary>
		/// None is the zero value, which unset fields take by default.
		/// </summary>
		None = 0,
		CheckBox = 1,
		TriState = 2,
	}

	/// <summary>
	/// Direction in which a dragged column is dropped relative to another column.
	/// </summary>
	internal enum ColumnDragDirection
	{
		None = 0,
		Before = 1,
		After = 2,
	}

	/// <summary>
	/// Phase of the edit mode of an item.
	/// </summary>
	internal enum EditModePhase
	{
		NotInEditMode = 0,
		EnteringEditMode = 1,
		InEditMode = 2,
		ExitingEditMode = 3,
	}

	/// <summary>
	/// Groups of events.
	/// </summary>
	public enum EventGroups
	{
		/// <summary>
		/// AllEvents is the zero value, which unset fields take by default.
		/// </summary>
		AllEvents = 0,
		BeforeEvents = 1,
		AfterEvents = 2,
	}

	/// <summary>
	/// Determines the order in which items are arranged.
	/// </summary>
	public enum ItemAlignment
	{
		LeftToRight = 0,
		TopToBottom = 1,
	}

	/// <summary>
	/// Part of an item for which an appearance is resolved.
	/// </summary>
	internal enum ItemAppearanceResolutionContext
	{
		ItemArea = 0,
		TextArea = 1,
		EmbeddableEditor = 2,
		Image = 3,
	}

	/// <summary>
	/// Phase of the appearance resolution of an item.
	/// </summary>
	internal enum ItemAppearanceResolutionPhase
	{
		/// <summary>
		/// Values follow the listed order from state-based phases to Final, so renumbering changes
		/// any numeric comparison between phases.
		/// </summary>
		HotTracking = 0,
		Active = 1,
		Selected = 2,
		ItemIndividual = 3,
		MainColumn = 4,
		ItemGeneral = 5,
		Control = 6,
		Final = 7,
	}

	/// <summary>
	/// States of an item.
	/// </summary>
	internal enum ItemStates
	{
		/// <summary>
		/// The values are powers of two so states can be combined with bitwise or. None means no
		/// state.
		/// </summary>
		None = 0,
		InEditMode = 1,
		HotTracking = 2,
		Active = 4,
		Selected = 8,
	}

	/// <summary>
	/// Determines when the tooltip of an item is displayed.
	/// </summary>
	public enum ItemTipStyle
	{
		/// <summary>
		/// Automatic is the zero value, which unset fields take by default.
		/// </summary>
		Automatic = 0,
		Hide = 1,
		ShowIfNeeded = 2,
		ShowAlways = 3,
	}

	/// <summary>
	/// Direction of keyboard navigation between items.
	/// </summary>
	internal enum NavigationDirection
	{
		None = 0,
		Right = 1,
		Left = 2,
		Above = 3,
		Below = 4,
		First = 5,
		Last = 6,
	}

	/// <summary>
	/// Identifies the properties of the control and its objects.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>
		/// The zero id is hidden from the editor and property grid, so no real property uses 0. New
		/// ids go at the end to keep existing numbers unchanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		Unused = 0,
		Appearance = 1,
		Visible = 2,
		Items = 3,
		Value = 4,
		SubItems = 5,
		Enabled = 6,
		MaxLines = 7,
		AllowMoving = 8,
		AllowSizing = 9,
		AllowSorting = 10,
		DataType = 11,
		Editor = 12,
		EditorControl = 13,
		Format = 14,
		FormatProvider = 15,
		HeaderAppearance = 16,
		NullText = 17,
		ShowSortIndicators = 18,
		SortComparer = 19,
		Sorting = 20,
		ItemAppearance = 21,
		SubItemAppearance = 22,
		SubItemTipStyle = 23,
		Text = 24,
		ValueList = 25,
		VisibleInDetailsView = 26,
		VisiblePositionInDetailsView = 27,
		VisiblePositionInTilesView = 28,
		VisibleInTilesView = 29,
		Width = 30,
		SubItemColumns = 31,
		ActiveAppearance = 32,
		Alignment = 33,
		AllowEdit = 34,
		DefaultImage = 35,
		HideSelection = 36,
		HotTrackingAppearance = 37,
		SelectedAppearance = 38,
		SelectionType = 39,
		TipStyle = 40,
		ImageList = 41,
		ImageSize = 42,
		ItemSize = 43,
		Spacing = 44,
		CheckBoxStyle = 45,
		MultiColumn = 46,
		SubItemsVisibleByDefault = 47,
		AllowColumnMoving = 48,
		AllowColumnSizing = 49,
		AllowColumnSorting = 50,
		ColumnHeaderAppearance = 51,
		ColumnHeaderImageList = 52,
		ColumnHeaderImageSize = 53,
		ColumnHeaderStyle = 54,
		ColumnsShowSortIndicators = 55,
		SubItemColumnsVisibleByDefault = 56,
		FullRowSelect = 57,
		Group = 58,
		Groups = 59,
		View = 60,
		CheckState = 61,
		ActiveItem = 62,
		BorderStyle = 63,
		GroupAppearance = 64,
		ShowGroups = 65,
		ItemSettings = 66,
		ViewSettingsDetails = 67,
		ViewSettingsIcons = 68,
		ViewSettingsList = 69,
		ViewSettingsTiles = 70,
		ViewSettingsThumbnails = 71,
		MainColumn = 72,
		ItemAdded = 73,
		ItemRemoved = 74,
		ItemsCollectionCleared = 75,
		SubItemColumnAdded = 76,
		SubItemColumnRemoved = 77,
		SubItemColumnsCollectionCleared = 78,
		TextAreaAlignment = 79,
		ImageTransparentColor = 80,
		HotTracking = 81,
		GroupAdded = 82,
		GroupRemoved = 83,
		GroupsCollectionCleared = 84,
		ColumnWidth = 85,
		SelectedItems = 86,
		ItemSelectionStrategyFilter = 87,
		ColumnHeaderBorderStyle = 88,
		VisibleInToolTip = 89,
		VisiblePositionInToolTip = 90,
		SubItemsVisibleInToolTipByDefault = 91,
		AutoKeyboardSearch = 92,
		ScrollbarSmallChangeVertical = 93,
		ScrollbarSmallChangeHorizontal = 94,
		ScrollBarLook = 95,
		HeaderVisible = 96,
		HeaderMargins = 97,
		GroupHeadersVisible = 98,
		GroupHeaderMargins = 99,
	}

	/// <summary>
	/// Determines the type of selection allowed.
	/// </summary>
	public enum SelectionType
	{
		/// <summary>
		/// Default is the zero value for unset fields and is hidden from the editor and property
		/// grid.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		Default = 0,
		None = 1,
		Single = 2,
		Extended = 3,
	}

	/// <summary>
	/// Determines the sort order.
	/// </summary>
	public enum Sorting
	{
		None = 0,
		Ascending = 1,
		Descending = 2,
	}

	/// <summary>
	/// Determines when the tooltip of a sub-item is displayed.
	/// </summary>
	public enum SubItemTipStyle
	{
		/// <summary>
		/// Default is the zero value, which unset fields take by default.
		/// </summary>
		Default = 0,
		Hide = 1,
		ShowIfNeeded = 2,
		ShowAlways = 3,
	}

	/// <summary>
	/// Determines the position of the text area relative to the image.
	/// </summary>
	public enum TextAreaAlignment
	{
		/// <summary>
		/// Default is the zero value, which unset fields take by default.
		/// </summary>
		Default = 0,
		Left = 1,
		Right = 2,
		Top = 3,
		Bottom = 4,
	}

	/// <summary>
	/// Actions that can be performed on the control.
	/// </summary>
	public enum UltraListViewAction
	{
		/// <summary>
		/// The values are public and numbered in sequence. New actions go at the end to keep
		/// existing numbers unchanged.
		/// </summary>
		ActivateFirst = 0,
		ActivateLast = 1,
		ActivateFirstNoSelect = 2,
		ActivateLastNoSelect = 3,
		ActivateFirstRangeSelect = 4,
		ActivateLastRangeSelect = 5,
		ActivateNext = 6,
		ActivatePrevious = 7,
		ActivateNextNoSelect = 8,
		ActivatePreviousNoSelect = 9,
		ActivateNextRangeSelect = 10,
		ActivatePreviousRangeSelect = 11,
		ActivateAbove = 12,
		ActivateBelow = 13,
		ActivateAboveNoSelect = 14,
		ActivateBelowNoSelect = 15,
		ActivateAboveRangeSelect = 16,
		ActivateBelowRangeSelect = 17,
		ActivateFirstInIconRow = 18,
		ActivateLastInIconRow = 19,
		ActivateFirstInIconColumn = 20,
		ActivateLastInIconColumn = 21,
		PageUp = 22,
		PageDown = 23,
		PageUpNoSelect = 24,
		PageDownNoSelect = 25,
		PageUpRangeSelect = 26,
		PageDownRangeSelect = 27,
		EnterEditMode = 28,
		ExitEditModeSaveChanges = 29,
		ExitEditModeDiscardChanges = 30,
		SelectItem = 31,
		SelectAllItems = 32,
		ToggleItemSelectedState = 33,
		SetNextCheckStateForSelectedItems = 34,
		ScrollVerticalBySmallDecrement = 35,
		ScrollVerticalBySmallIncrement = 36,
		ScrollVerticalByLargeDecrement = 37,
		ScrollVerticalByLargeIncrement = 38,
		ScrollHorizontalBySmallDecrement = 39,
		ScrollHorizontalBySmallIncrement = 40,
		ScrollHorizontalByLargeDecrement = 41,
		ScrollHorizontalByLargeIncrement = 42,
	}

	/// <summary>
	/// Custom properties used with application styling.
	/// </summary>
	internal enum UltraListViewApplicationStylingCustomProperty
	{
		DefaultImage = 0,
		ImageTransparentColor = 1,
	}

	/// <summary>
	/// Roles used with application styling.
	/// </summary>
	internal enum UltraListViewApplicationStylingRole
	{
		ListViewItem = 0,
		ListViewSubItem = 1,
		ListViewColumnHeader = 2,
		ListViewGroupHeader = 3,
		ListViewGroupItemArea = 4,
		ListViewControlArea = 5,
	}

	/// <summary>
	/// Identifies the events of the control.
	/// </summary>
	public enum UltraListViewEventIds
	{
		MouseEnterElement = 0,
		MouseLeaveElement = 1,
		ItemActivated = 2,
		ItemActivating = 3,
		ItemSelectionChanging = 4,
		ItemSelectionChanged = 5,
		ItemDoubleClick = 6,
		ItemEnteredEditMode = 7,
		ItemEnteringEditMode = 8,
		ItemExitedEditMode = 9,
		ItemExitingEditMode = 10,
		ItemCheckStateChanged = 11,
		ItemCheckStateChanging = 12,
		ToolTipDisplaying = 13,
		ViewChanged = 14,
		ColumnMoving = 15,
		ColumnMoved = 16,
		ColumnResizing = 17,
		ColumnResized = 18,
		EditError = 19,
		ColumnSorting = 20,
		ColumnSorted = 21,
		/// <summary>
		/// LastEventId equals ColumnSorted (21) and marks the highest id. A new event needs the
		/// next number, and this entry must be raised to match.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		LastEventId = 21,
	}

	/// <summary>
	/// States of the control.
	/// </summary>
	[Flags]
	public enum UltraListViewStates : long
	{
		/// <summary>
		/// Each state is a single bit of a long, so states combine with bitwise or. Bits above 128
		/// are free for new states.
		/// </summary>
		None = 0L,
		ItemInEditMode = 1L,
		ItemActive = 2L,
		HasCheckboxes = 4L,
		SupportsSelection = 8L,
		SupportsExtendedSelection = 16L,
		NeedsHorizontalScrollbar = 32L,
		NeedsVerticalScrollbar = 64L,
		SupportsHorizontalItemNavigation = 128L,
	}

	/// <summary>
	/// Determines the view of the control.
	/// </summary>
	public enum UltraListViewStyle
	{
		/// <summary>
		/// Details and List are the only views whose visible column lists include the main column.
		/// </summary>
		Details = 0,
		Icons = 1,
		List = 2,
		Tiles = 3,
		Thumbnails = 4,
	}
}
