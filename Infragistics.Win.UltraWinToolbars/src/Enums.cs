using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The item being edited in the customize dialog.
	/// </summary>
	internal enum ActiveEditType
	{
		None = 0,
		Category = 1,
		Caption = 2,
		Key = 3,
		Shortcut = 4,
	}

	/// <summary>
	/// Whether a tools collection accepts duplicate keys.
	/// </summary>
	internal enum AllowDuplicates
	{
		/// <summary>
		/// AllowMergePlaceholderDuplicates is the middle ground between Always and Never: only
		/// merge placeholders may share a key.
		/// </summary>
		Always = 0,
		AllowMergePlaceholderDuplicates = 1,
		Never = 2,
	}

	/// <summary>
	/// The kind of a tool category.
	/// </summary>
	internal enum CategoryType
	{
		UserDefined = 0,
		UnassignedCommands = 1,
		AllCommands = 2,
		Custom = UserDefined,
	}

	/// <summary>
	/// The position where a toolbar is docked.
	/// </summary>
	public enum DockedPosition
	{
		Top = 0,
		Bottom = 1,
		Left = 2,
		Right = 3,
		Floating = 4,
	}

	/// <summary>
	/// The kind of item being dragged.
	/// </summary>
	internal enum DragItemType
	{
		TearawayToolbar = 0,
		Tool = 1,
		Toolbar = 2,
	}

	/// <summary>
	/// The style of a tool's drop down arrow.
	/// </summary>
	public enum DropDownArrowStyle
	{
		Default = 0,
		None = 1,
		Standard = 2,
		SingleColumn = Standard,
		Segmented = 3,
		SegmentedStateButton = 4,
	}

	/// <summary>
	/// Where a drop down is shown relative to its owner.
	/// </summary>
	internal enum DropDownLocation
	{
		Above = 0,
		Below = 1,
		Left = 2,
		Right = 3,
	}

	/// <summary>
	/// What caused a tool to enter edit mode.
	/// </summary>
	internal enum EnterEditModeSource
	{
		Unspecified = 0,
		Keyboard = 1,
		ClickOnEditor = 2,
		ClickOnLabel = 3,
	}

	/// <summary>
	/// Groups of events.
	/// </summary>
	public enum EventGroups
	{
		AllEvents = 0,
		BeforeEvents = 1,
		AfterEvents = 2,
	}

	/// <summary>
	/// The caption buttons of a form.
	/// </summary>
	[Flags]
	internal enum FormCaptionButtons
	{
		/// <summary>
		/// Values are powers of two so buttons can be combined with bitwise OR, e.g. Close |
		/// Minimize is 3; None is no buttons.
		/// </summary>
		None = 0,
		Close = 1,
		Minimize = 2,
		Maximize = 4,
		Restore = 8,
	}

	/// <summary>
	/// An area of a gallery.
	/// </summary>
	public enum GalleryArea
	{
		DropDown = 0,
		Preview = 1,
	}

	/// <summary>
	/// Identifies the properties of a gallery preview info object.
	/// </summary>
	internal enum GalleryPreviewInfoPropertyIds
	{
		AvailableHeight = 0,
		CurrentRow = 1,
	}

	/// <summary>
	/// The style of a toolbar's grab handle.
	/// </summary>
	public enum GrabHandleStyle
	{
		Default = 0,
		None = 1,
		OfficeXP = 2,
		Office2000 = 3,
		Office2003 = 4,
		NoGlyph = 5,
	}

	/// <summary>
	/// The style of an item.
	/// </summary>
	public enum ItemStyle
	{
		Button = 0,
		StateButton = 1,
	}

	/// <summary>
	/// How a label is displayed on a menu.
	/// </summary>
	public enum LabelMenuDisplayStyle
	{
		Default = 0,
		Standard = 1,
		Header = 2,
	}

	/// <summary>
	/// Where the commands of an MDI window list are displayed.
	/// </summary>
	public enum MdiWindowListCommandDisplayStyle
	{
		Hide = 0,
		DisplayOnMenu = 1,
		DisplayOnDialog = 2,
		DisplayOnMenuAndDialog = 3,
	}

	/// <summary>
	/// The animation used when showing menus.
	/// </summary>
	public enum MenuAnimationStyle
	{
		None = 0,
		Random = 1,
		Unfold = 2,
		Slide = 3,
		Fade = 4,
	}

	/// <summary>
	/// How a menu is merged.
	/// </summary>
	public enum MenuMergeType
	{
		Default = 0,
		Add = 1,
		MergeItems = 2,
		Remove = 3,
		Replace = 4,
	}

	/// <summary>
	/// When a mini toolbar is shown automatically.
	/// </summary>
	public enum MiniToolbarAutoShow
	{
		Never = 0,
		OnContextMenuClick = 1,
	}

	/// <summary>
	/// A keyboard navigation action.
	/// </summary>
	internal enum NavigationAction
	{
		Up = 0,
		Down = 1,
		Left = 2,
		Right = 3,
		PageDown = 4,
		PageUp = 5,
		Home = 6,
		End = 7,
	}

	/// <summary>
	/// The style of the navigation buttons.
	/// </summary>
	public enum NavigationButtonStyle
	{
		Default = 0,
		None = 1,
		Linear = 2,
		History = 3,
	}

	/// <summary>
	/// The style of a popup.
	/// </summary>
	public enum PopupStyle
	{
		Default = 0,
		Menu = 1,
		Toolbar = 2,
	}

	/// <summary>
	/// The style of a progress bar tool.
	/// </summary>
	public enum ProgressBarToolStyle
	{
		/// <summary>
		/// Default is -1 so that System can keep the value 0.
		/// </summary>
		Default = -1,
		System = 0,
		Continuous = 1,
		Segmented = 2,
		SegmentedPartial = 3,
	}
}
