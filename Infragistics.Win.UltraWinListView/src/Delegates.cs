/*
 * Declares the handler signatures for the list view's events. Every delegate returns void and
 * takes the raising object plus its own event-args type, so any result a handler produces must
 * travel back through that args object.
 */
namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Column move, resize and sort handlers come in pairs, one delegate per args type for each
	/// stage.
	/// </summary>
	public delegate void ColumnMovedEventHandler(object sender, ColumnMovedEventArgs e);
	public delegate void ColumnMovingEventHandler(object sender, ColumnMovingEventArgs e);
	public delegate void ColumnResizedEventHandler(object sender, ColumnResizedEventArgs e);
	public delegate void ColumnResizingEventHandler(object sender, ColumnResizingEventArgs e);
	public delegate void ColumnSortedEventHandler(object sender, ColumnSortedEventArgs e);
	public delegate void ColumnSortingEventHandler(object sender, ColumnSortingEventArgs e);
	/// <summary>
	/// EditError, ItemDoubleClick and ToolTipDisplaying are the only handlers here without a paired
	/// counterpart.
	/// </summary>
	public delegate void EditErrorEventHandler(object sender, EditErrorEventArgs e);
	/// <summary>
	/// Item handlers cover activation, check state, edit mode and selection, each pair with
	/// distinct args types.
	/// </summary>
	public delegate void ItemActivatedEventHandler(object sender, ItemActivatedEventArgs e);
	public delegate void ItemActivatingEventHandler(object sender, ItemActivatingEventArgs e);
	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);
	public delegate void ItemCheckStateChangingEventHandler(object sender, ItemCheckStateChangingEventArgs e);
	public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);
	public delegate void ItemEnteredEditModeEventHandler(object sender, ItemEnteredEditModeEventArgs e);
	public delegate void ItemEnteringEditModeEventHandler(object sender, ItemEnteringEditModeEventArgs e);
	public delegate void ItemExitedEditModeEventHandler(object sender, ItemExitedEditModeEventArgs e);
	public delegate void ItemExitingEditModeEventHandler(object sender, ItemExitingEditModeEventArgs e);
	public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);
	public delegate void ItemSelectionChangingEventHandler(object sender, ItemSelectionChangingEventArgs e);
	public delegate void ToolTipDisplayingEventHandler(object sender, ToolTipDisplayingEventArgs e);
}
