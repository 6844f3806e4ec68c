namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Handles the event raised after a mini toolbar is hidden.
	/// </summary>
	public delegate void AfterMiniToolbarHiddenEventHandler(object sender, AfterMiniToolbarHiddenEventArgs e);

	/// <summary>
	/// Handles the event raised after a mini toolbar is shown.
	/// </summary>
	public delegate void AfterMiniToolbarShownEventHandler(object sender, AfterMiniToolbarShownEventArgs e);

	/// <summary>
	/// Handles the event raised after a tool is dragged.
	/// </summary>
	public delegate void AfterToolDragEventHandler(object sender, AfterToolDragEventArgs e);

	/// <summary>
	/// Handles the event raised after a tool enters edit mode.
	/// </summary>
	public delegate void AfterToolEnterEditModeEventHandler(object sender, AfterToolEnterEditModeEventArgs e);

	/// <summary>
	/// Handles the event raised after a tool exits edit mode.
	/// </summary>
	public delegate void AfterToolExitEditModeEventHandler(object sender, AfterToolExitEditModeEventArgs e);

	/// <summary>
	/// Handles the event raised before the customize dialog is displayed.
	/// </summary>
	public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);

	/// <summary>
	/// Handles the event raised before a mini toolbar is shown.
	/// </summary>
	public delegate void BeforeMiniToolbarShownEventHandler(object sender, BeforeMiniToolbarShownEventArgs e);

	/// <summary>
	/// Handles the event raised before a ribbon group drops down.
	/// </summary>
	public delegate void BeforeRibbonGroupDropDownEventHandler(object sender, BeforeRibbonGroupDropDownEventArgs e);

	/// <summary>
	/// Handles the event raised before a ribbon tab drops down.
	/// </summary>
	public delegate void BeforeRibbonTabDropDownEventHandler(object sender, BeforeRibbonTabDropDownEventArgs e);

	/// <summary>
	/// Handles the event raised before a ribbon tab is selected.
	/// </summary>
	public delegate void BeforeRibbonTabSelectedEventHandler(object sender, BeforeRibbonTabSelectedEventArgs e);

	/// <summary>
	/// Handles the event raised before a shortcut key is processed.
	/// </summary>
	public delegate void BeforeShortcutKeyProcessedEventHandler(object sender, BeforeShortcutKeyProcessedEventArgs e);

	/// <summary>
	/// Handles the event raised before a task pane tool is selected.
	/// </summary>
	public delegate void BeforeTaskPaneToolSelectedEventHandler(object sender, BeforeTaskPaneToolSelectedEventArgs e);

	/// <summary>
	/// Handles the event raised before a tool drops down.
	/// </summary>
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	/// <summary>
	/// Handles the event raised before a tool enters edit mode.
	/// </summary>
	public delegate void BeforeToolEnterEditModeEventHandler(object sender, BeforeToolEnterEditModeEventArgs e);

	/// <summary>
	/// Handles the event raised before a tool exits edit mode.
	/// </summary>
	public delegate void BeforeToolExitEditModeEventHandler(object sender, BeforeToolExitEditModeEventArgs e);

	/// <summary>
	/// Handles the event raised before the toolbar list drops down.
	/// </summary>
	public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

	/// <summary>
	/// Handles a cancelable ribbon group event.
	/// </summary>
	public delegate void CancelableRibbonGroupEventHandler(object sender, CancelableRibbonGroupEventArgs e);

	/// <summary>
	/// Handles a cancelable ribbon tab event.
	/// </summary>
	public delegate void CancelableRibbonTabEventHandler(object sender, CancelableRibbonTabEventArgs e);

	/// <summary>
	/// Handles a cancelable tool event.
	/// </summary>
	public delegate void CancelableToolEventHandler(object sender, CancelableToolEventArgs e);

	/// <summary>
	/// Handles a cancelable toolbar event.
	/// </summary>
	public delegate void CancelableToolbarEventHandler(object sender, CancelableToolbarEventArgs e);

	/// <summary>
	/// Handles a change of the filter of a gallery tool.
	/// </summary>
	public delegate void GalleryToolFilterChangeEventHandler(object sender, GalleryToolFilterChangeEventArgs e);

	/// <summary>
	/// Handles an event of a gallery tool item.
	/// </summary>
	public delegate void GalleryToolItemEventHandler(object sender, GalleryToolItemEventArgs e);
}
