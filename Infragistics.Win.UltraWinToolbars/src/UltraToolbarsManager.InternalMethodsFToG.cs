/*
 * Collects lookup helpers of the toolbars manager: finding the hosting form or container control
 * and named controls under it, resolving dock areas, floating windows, tools and image lists, and
 * picking cached bitmaps for caption buttons, chevrons, quick-customize and ribbon glyphs. It also
 * routes keyboard events to an embedded editor that is in edit mode but lacks focus, using the
 * editorWantedLastKeyDown field to pair each forwarded KeyUp with an accepted KeyDown. The
 * accessibility lookups check editor, menu, ribbon and tool state in a fixed order of precedence.
 * A small cache keeps one Region keyed by a top-left location and disposes it when it is replaced
 * or cleared.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager
    {
        /// <summary>
        /// Resolves the ContainerControl that hosts the manager, trying in turn the form found from
        /// dockWithinContainer, dockWithinContainer itself, and the nearest ContainerControl
        /// ancestor; null when dockWithinContainer is unset or nothing matches.
        /// </summary>
        internal ContainerControl FindContainer()
        {
            // A Form is itself a ContainerControl, so a found form wins over every other
            // candidate.
            Form form = FindForm();
            if (form != null)
                return form;

            if (dockWithinContainer == null)
                return null;

            if (dockWithinContainer is ContainerControl)
                return dockWithinContainer as ContainerControl;

            // At design time the designer host's components are scanned for the first
            // ContainerControl.
            if (IsDesignMode)
            {
                ContainerControl designContainer = null;
                IDesignerHost host = DesignerHost;
                for (int i = 0; i < host.Container.Components.Count; i++)
                {
                    designContainer = host.Container.Components[i] as ContainerControl;
                    if (designContainer != null)
                        break;
                }

                // The scan only decides whether to go on: with no ContainerControl among the
                // components the method returns null, otherwise it falls through to the parent
                // walk below.
                if (designContainer == null)
                    return designContainer;
            }

            try
            {
                // Asserting UIPermission for all windows stops the code-access stack walk here, so
                // reading Parent up the chain is not refused because of callers lacking the
                // permission; any exception from the walk is swallowed and the method returns
                // null.
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                permission.Assert();
                // Starts at the parent, since dockWithinContainer itself was already ruled out as
                // a ContainerControl above.
                for (Control parent = dockWithinContainer.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is ContainerControl)
                        return parent as ContainerControl;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        internal Form FindForm()
        {
            return FindFormHelper(dockWithinContainer);
        }

        /// <summary>
        /// Returns the Form that holds controlOnForm, or the control itself when it is a Form; null
        /// for null input, for a control not on a form, or when the lookup throws.
        /// </summary>
        internal static Form FindFormHelper(Control controlOnForm)
        {
            if (controlOnForm == null)
                return null;

            if (controlOnForm is Form)
                return controlOnForm as Form;

            try
            {
                // Same assertion as in FindContainer, letting Control.FindForm climb the parent
                // chain; failures become null instead of propagating.
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                permission.Assert();
                return controlOnForm.FindForm();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Exits edit mode whatever form is active.
        /// </summary>
        internal void ForceExitEditMode()
        {
            ForceExitEditMode(false);
        }

        /// <summary>
        /// Leaves edit mode either on the active tool's editor or, only when there is no active
        /// tool, on editors of tools bumped into an open quick-customize menu. With
        /// onlyIfFormIsInActive true an editor is left only when it is not on the active form.
        /// </summary>
        internal void ForceExitEditMode(bool onlyIfFormIsInActive)
        {
            if (activeTool != null)
            {
                if (activeTool.Editor != null &&
                    activeTool.Editor.IsInEditMode &&
                    (!onlyIfFormIsInActive || !IsEditorOnActiveForm(activeTool.Editor)))
                {
                    // Only this one editor is left; the quick-customize branch is not consulted
                    // while an active tool exists, even when this editor is skipped.
                    activeTool.ExitEditMode(true, false);
                    return;
                }
            }
            else if (ToolbarWithCapture != null &&
                     ToolbarWithCapture.QuickCustomizeTool != null &&
                     ToolbarWithCapture.QuickCustomizeTool.IsOpen)
            {
                // The bumped-tools toolbar holds tools shown inside the quick-customize dropdown;
                // every one of them with an editor in edit mode is exited, not just the first.
                QuickCustomizeAgentBase agent = ToolbarWithCapture.QuickCustomizeTool.MenuAgent as QuickCustomizeAgentBase;
                if (agent != null && agent.BumpedToolsToolbar != null)
                {
                    foreach (ToolBase tool in agent.BumpedToolsToolbar.Tools)
                    {
                        if (tool.Editor != null && tool.Editor.IsInEditMode)
                        {
                            if (!onlyIfFormIsInActive || !IsEditorOnActiveForm(tool.Editor))
                                tool.ExitEditMode(true, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes a KeyDown to the edited tool's editor when it is in edit mode but does not own
        /// keyboard focus, so the editor still reacts to keys arriving at the manager.
        /// </summary>
        internal void ForwardKeyDownToEditor(KeyEventArgs e)
        {
            // Reset on each KeyDown so a stale value cannot make ForwardKeyUpToEditor forward a
            // KeyUp whose KeyDown was refused.
            editorWantedLastKeyDown = false;

            if (ToolBeingEdited != null &&
                ToolBeingEdited.Editor != null &&
                ToolBeingEdited.Editor.IsInEditMode &&
                !ToolBeingEdited.Editor.Focused &&
                !e.Handled)
            {
                EmbeddableEditorBase editor = ToolBeingEdited.Editor;
                // The manager's own editor KeyDown handling runs first; if it handles the key, the
                // editor owner never sees it and the flag stays false.
                OnEditor_KeyDown(editor, e);
                if (e.Handled)
                    return;

                // Only keys the editor reports as input keys go to the editor owner; other keys
                // stay unhandled for the caller and leave the flag false, so their KeyUp is not
                // forwarded either.
                if (editor.IsInputKey(e.KeyData))
                {
                    // Remembered so the matching KeyUp is forwarded too; Handled is set so the
                    // caller stops processing the key.
                    editorWantedLastKeyDown = true;
                    editorOwner.RaiseKeyDown(e);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Forwards key presses under the same edit-mode and focus conditions as KeyDown, but with
        /// no input-key filter: every character not handled by OnEditor_KeyPress reaches the editor
        /// owner and is marked handled.
        /// </summary>
        internal void ForwardKeyPressToEditor(KeyPressEventArgs e)
        {
            if (ToolBeingEdited != null &&
                ToolBeingEdited.Editor != null &&
                ToolBeingEdited.Editor.IsInEditMode &&
                !ToolBeingEdited.Editor.Focused &&
                !e.Handled)
            {
                OnEditor_KeyPress(ToolBeingEdited.Editor, e);
                if (e.Handled)
                    return;

                editorOwner.RaiseKeyPress(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Forwards a KeyUp only when the preceding KeyDown was accepted by the editor, keeping
        /// down/up pairs consistent for the editor owner.
        /// </summary>
        internal void ForwardKeyUpToEditor(KeyEventArgs e)
        {
            if (editorWantedLastKeyDown)
            {
                if (ToolBeingEdited != null &&
                    ToolBeingEdited.Editor != null &&
                    ToolBeingEdited.Editor.IsInEditMode &&
                    !ToolBeingEdited.Editor.Focused &&
                    !e.Handled)
                {
                    OnEditor_KeyUp(ToolBeingEdited.Editor, e);
                    if (!e.Handled)
                    {
                        editorOwner.RaiseKeyUp(e);
                        e.Handled = true;
                    }
                }

                // Cleared whether or not the KeyUp was forwarded, so one accepted KeyDown permits
                // at most one forwarded KeyUp.
                editorWantedLastKeyDown = false;
            }
        }

        internal Image GetDialogBoxLauncherGlyph()
        {
            return GetCachedBitmap(CachedBitmapIndex.RibbonGroupDialogBoxLauncher);
        }

        /// <summary>
        /// Picks the east-west resize cursor when the point lies on the element's left or right
        /// edge; any other result, including top, bottom or no edge, gives the north-south cursor.
        /// </summary>
        internal Cursor GetAppropriateResizeCursor(Infragistics.Win.UIElement element, Point point)
        {
            if (ElementEdgeContainingPoint(element, point) == ToolResizeEdges.Left ||
                ElementEdgeContainingPoint(element, point) == ToolResizeEdges.Right)
                return CustomizeToolResizeCursorEW;

            return CustomizeToolResizeCursorNS;
        }

        /// <summary>
        /// Maps a caption button to its cached bitmap. Under the Office2007 style without high
        /// contrast the image depends on the resolved color scheme and on whether it is for an MDI
        /// child; other styles, or high contrast, use one generic image per button.
        /// </summary>
        internal Image GetCaptionButtonImage(SystemButtonId button, bool isMdiChild)
        {
            switch (button)
            {
                case SystemButtonId.Close:
                    if (StyleResolved == ToolbarStyle.Office2007 && !Infragistics.Win.Utilities.IsHighContrast)
                    {
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.CloseMdiChildBlue2007 : CachedBitmapIndex.CloseWindowBlue2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.CloseMdiChildBlack2007 : CachedBitmapIndex.CloseWindowBlack2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.CloseMdiChildSilver2007 : CachedBitmapIndex.CloseWindowSilver2007);
                    }
                    else
                    {
                        return GetCachedBitmap(CachedBitmapIndex.CloseWindow);
                    }
                    // Reached only for the Office2007 style with a color scheme other than Blue,
                    // Black or Silver; the method then returns null. The three cases below follow
                    // the same pattern.
                    break;

                case SystemButtonId.Restore:
                    if (StyleResolved == ToolbarStyle.Office2007 && !Infragistics.Win.Utilities.IsHighContrast)
                    {
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.RestoreMdiChildBlue2007 : CachedBitmapIndex.RestoreWindowBlue2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.RestoreMdiChildBlack2007 : CachedBitmapIndex.RestoreWindowBlack2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.RestoreMdiChildSilver2007 : CachedBitmapIndex.RestoreWindowSilver2007);
                    }
                    else
                    {
                        return GetCachedBitmap(CachedBitmapIndex.RestoreWindow);
                    }
                    break;

                case SystemButtonId.Minimize:
                    if (StyleResolved == ToolbarStyle.Office2007 && !Infragistics.Win.Utilities.IsHighContrast)
                    {
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MinimizeMdiChildBlue2007 : CachedBitmapIndex.MinimizeWindowBlue2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MinimizeMdiChildBlack2007 : CachedBitmapIndex.MinimizeWindowBlack2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MinimizeMdiChildSilver2007 : CachedBitmapIndex.MinimizeWindowSilver2007);
                    }
                    else
                    {
                        return GetCachedBitmap(CachedBitmapIndex.MinimizeWindow);
                    }
                    break;

                case SystemButtonId.Maximize:
                    if (StyleResolved == ToolbarStyle.Office2007 && !Infragistics.Win.Utilities.IsHighContrast)
                    {
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MaximizeMdiChildBlue2007 : CachedBitmapIndex.MaximizeWindowBlue2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MaximizeMdiChildBlack2007 : CachedBitmapIndex.MaximizeWindowBlack2007);
                        if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                            return GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MaximizeMdiChildSilver2007 : CachedBitmapIndex.MaximizeWindowSilver2007);
                    }
                    else
                    {
                        return GetCachedBitmap(CachedBitmapIndex.MaximizeWindow);
                    }
                    break;
            }

            // Also the result for SystemButtonId values not listed in the switch.
            return null;
        }

        /// <summary>
        /// Toolbar chevrons point down on vertical toolbars and right on horizontal ones; chevrons
        /// not on a toolbar point down. useLargeToolbarImages picks the large or small variant in
        /// every case, e.g. (true, false, true) gives ChevronRightLarge.
        /// </summary>
        internal Image GetChevronBitmap(bool forUseOnToolbar, bool toolBarIsVertical, bool useLargeToolbarImages)
        {
            CachedBitmapIndex index = CachedBitmapIndex.ChevronRightSmall;

            if (forUseOnToolbar)
            {
                if (toolBarIsVertical)
                {
                    if (useLargeToolbarImages)
                        index = CachedBitmapIndex.ChevronDownLarge;
                    else
                        index = CachedBitmapIndex.ChevronDownSmall;
                }
                else if (useLargeToolbarImages)
                    index = CachedBitmapIndex.ChevronRightLarge;
                else
                    index = CachedBitmapIndex.ChevronRightSmall;
            }
            else if (useLargeToolbarImages)
                index = CachedBitmapIndex.ChevronDownLarge;
            else
                index = CachedBitmapIndex.ChevronDownSmall;

            return GetCachedBitmap(index);
        }

        /// <summary>
        /// Finds the tool whose contained control is containedControl. A control-container tool is
        /// matched directly first; when its control is not shared among instances, each instance is
        /// checked too and the matching instance, not the root tool, is returned.
        /// </summary>
        internal ToolBase GetControlContainerTool(Control containedControl)
        {
            if (containedControl == null)
                return null;

            foreach (ToolBase tool in Tools)
            {
                if (!tool.IsControlContainer)
                    continue;

                if (tool.Control == containedControl)
                    return tool;

                if (!tool.IsContainedControlShared)
                {
                    foreach (ToolBase instance in tool.SharedProps.ToolInstances)
                    {
                        if (instance.Control == containedControl)
                            return instance;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the hosting container's control tree for a control with the given name; null
        /// when there is no container or no match.
        /// </summary>
        internal Control GetControlFromName(string name)
        {
            Control container = FindContainer();
            if (container == null)
                return null;

            return GetControlFromNameHelper(name, container);
        }

        /// <summary>
        /// Depth-first, parent before children, returning the first match, so when two controls
        /// share a name the one reached earlier in this order wins. Names come from
        /// ToolbarsManagerUtilities.GetName rather than Control.Name.
        /// </summary>
        private Control GetControlFromNameHelper(string name, Control parentControl)
        {
            if (name == ToolbarsManagerUtilities.GetName(parentControl))
                return parentControl;

            foreach (Control child in parentControl.Controls)
            {
                Control found = GetControlFromNameHelper(name, child);
                if (found != null)
                    return found;
            }

            return null;
        }

        /// <summary>
        /// Returns the array field itself, so writes to its elements change the manager's dock
        /// areas; entries may be null.
        /// </summary>
        internal UltraToolbarsDockArea[] GetDockAreas()
        {
            return dockAreas;
        }

        /// <summary>
        /// Pressed takes precedence over hot-tracked, and both use one image regardless of color
        /// scheme. The normal image depends on the color scheme, with Silver sharing the Black
        /// image and any other scheme giving null.
        /// </summary>
        internal Image GetApplicationMenuButtonImage(bool isHotTracked, bool isPressed)
        {
            CachedBitmapIndex index;

            if (isPressed)
                index = CachedBitmapIndex.ApplicationMenuPressed;
            else if (isHotTracked)
                index = CachedBitmapIndex.ApplicationMenuHotTrack;
            else
            {
                switch (Office2007ColorTable.ColorSchemeResolved)
                {
                    case Office2007ColorScheme.Black:
                    case Office2007ColorScheme.Silver:
                        index = CachedBitmapIndex.ApplicationMenuNormalBlack;
                        break;
                    case Office2007ColorScheme.Blue:
                        index = CachedBitmapIndex.ApplicationMenuNormalBlue;
                        break;
                    default:
                        return null;
                }
            }

            return GetCachedBitmap(index);
        }

        /// <summary>
        /// Prefers the list for the requested size but falls back to the other when the preferred
        /// one is null or empty. The fallback is returned as is, so the result may be null or empty
        /// too; e.g. largeImages true with an empty large list and a null small list gives null.
        /// </summary>
        internal ImageList GetImageList(bool largeImages)
        {
            ImageList preferred, fallback;

            if (largeImages)
            {
                preferred = ImageListLarge;
                fallback = ImageListSmall;
            }
            else
            {
                preferred = ImageListSmall;
                fallback = ImageListLarge;
            }

            if (preferred != null && preferred.Images.Count > 0)
                return preferred;

            return fallback;
        }

        internal Image GetNewRibbonTabImage()
        {
            return GetCachedBitmap(CachedBitmapIndex.NewRibbonTab);
        }

        /// <summary>
        /// A non-null MSColors selects the 2003-styled variant of each navigation glyph; tool types
        /// not listed give null.
        /// </summary>
        internal Image GetTaskPaneNavigationBitmap(TaskPaneNavigationToolType toolType)
        {
            switch (toolType)
            {
                case TaskPaneNavigationToolType.Home:
                    if (MSColors != null)
                        return GetCachedBitmap(CachedBitmapIndex.TaskPaneNavigationHome2003);
                    return GetCachedBitmap(CachedBitmapIndex.TaskPaneNavigationHome);

                case TaskPaneNavigationToolType.Back:
                    if (MSColors != null)
                        return GetCachedBitmap(CachedBitmapIndex.TaskPaneNavigationBack2003);
                    return GetCachedBitmap(CachedBitmapIndex.TaskPaneNavigationBack);

                case TaskPaneNavigationToolType.Forward:
                    if (MSColors != null)
                        return GetCachedBitmap(CachedBitmapIndex.TaskPaneNavigationForward2003);
                    return GetCachedBitmap(CachedBitmapIndex.TaskPaneNavigationForward);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Searches rather than indexing, returning the first non-null dock area whose
        /// DockedPosition matches, or null.
        /// </summary>
        internal UltraToolbarsDockArea GetValidDockArea(DockedPosition dockedPosition)
        {
            foreach (UltraToolbarsDockArea dockArea in GetDockAreas())
            {
                if (dockArea != null && dockArea.DockedPosition == dockedPosition)
                    return dockArea;
            }

            return null;
        }

        /// <summary>
        /// Any dock area's control element will do: the first non-null among the first four slots,
        /// or null when all are null.
        /// </summary>
        internal ControlUIElementBase GetDockAreaControlElement()
        {
            for (int i = 0; i < 4; i++)
            {
                if (dockAreas[i] != null)
                    return dockAreas[i].ControlElement;
            }

            return null;
        }

        /// <summary>
        /// Random.Next treats max as exclusive, so (0, 3) yields 0, 1 or 2; min greater than max
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal int GetNextRandomNumber(int min, int max)
        {
            return randomNumber.Next(min, max);
        }

        /// <summary>
        /// Resolves the dock area displaying a toolbar. Application-menu footer toolbars, mini
        /// toolbars and ribbon tab toolbars are checked first since each has its own area; for
        /// other UltraToolbars the area follows from the docked position, and any other toolbar
        /// type gives null.
        /// </summary>
        internal UltraToolbarsDockArea GetToolbarDockArea(UltraToolbarBase toolbarBase)
        {
            ApplicationMenuFooterToolbar footerToolbar = toolbarBase as ApplicationMenuFooterToolbar;
            if (footerToolbar != null)
                return footerToolbar.ApplicationMenu.FooterDockArea;

            MiniToolbar miniToolbar = toolbarBase as MiniToolbar;
            if (miniToolbar != null)
                return miniToolbar.DockArea;

            RibbonTabItemToolbar tabItemToolbar = toolbarBase as RibbonTabItemToolbar;
            if (tabItemToolbar != null)
                return this.Ribbon.RibbonContainer;

            UltraToolbar toolbar = toolbarBase as UltraToolbar;
            if (toolbar == null)
                return null;

            // A toolbar inside a task pane is placed by its owning task-pane toolbar, so that
            // toolbar's position decides.
            if (toolbar.OwningTaskPaneToolbar != null)
                toolbar = toolbar.OwningTaskPaneToolbar;

            if (toolbar.DockedPosition == DockedPosition.Floating)
            {
                // A floating toolbar's dock area belongs to its floating window; with no window
                // there is no area and null is returned.
                FloatingToolbarWindowBase floatingWindow = GetFloatingWindow(toolbar);
                if (floatingWindow == null)
                    return null;

                return floatingWindow.DockArea;
            }

            // Indexes the dock area array directly by the DockedPosition value, so the array order
            // must match the enum; Floating never reaches here.
            return dockAreas[(int)toolbar.DockedPosition];
        }

        /// <summary>
        /// Menu-owned tools use the menu image size; tools in an application menu area follow that
        /// area's large-image setting; all others use the toolbar size. Null gives Size.Empty.
        /// </summary>
        internal Size GetToolImageSize(ToolBase tool)
        {
            if (tool == null)
                return Size.Empty;

            if (tool.OwnerIsMenuInternal)
                return ImageSizeMenuResolved;

            if (tool.OwnerIsApplicationMenuArea)
            {
                if (tool.OwningApplicationMenuArea.SettingsResolved.UseLargeImagesResolved)
                    return ImageSizeLarge;

                return ImageSizeSmall;
            }

            return ImageSizeToolbarResolved;
        }

        /// <summary>
        /// Passes Default so the image list is chosen by the toolbar flag.
        /// </summary>
        internal ColorMap GetTransparentColorMap(object image, bool toolbar)
        {
            return GetTransparentColorMap(image, toolbar, DefaultableBoolean.Default);
        }

        /// <summary>
        /// Builds a ColorMap remapping the transparent color to Color.Transparent, or null when
        /// there is nothing to remap. A non-Image value may take its image list's TransparentColor
        /// in place of ImageTransparentColorResolved, with the list chosen by smallImageList and
        /// falling back to the other size when the requested one is null or empty.
        /// </summary>
        internal ColorMap GetTransparentColorMap(object image, bool toolbar, DefaultableBoolean smallImageList)
        {
            if (image == null)
                return null;

            Color transparentColor = ImageTransparentColorResolved;

            if (!(image is Image))
            {
                ImageList imageList = null;

                switch (smallImageList)
                {
                    case DefaultableBoolean.True:
                        if (imageListSmall != null && imageListSmall.Images.Count > 0)
                            imageList = imageListSmall;
                        else
                            imageList = imageListLarge;
                        break;

                    case DefaultableBoolean.False:
                        if (imageListLarge != null && imageListLarge.Images.Count > 0)
                            imageList = imageListLarge;
                        else
                            imageList = imageListSmall;
                        break;

                    // Default defers to the resolved toolbar or menu image list according to the
                    // toolbar flag.
                    default:
                        if (toolbar)
                            imageList = ImageListToolbarResolved;
                        else
                            imageList = ImageListMenuResolved;
                        break;
                }

                // The list's own color overrides only when it is set; a list whose
                // TransparentColor is Transparent keeps the manager-wide color.
                if (imageList != null && imageList.TransparentColor != Color.Transparent)
                    transparentColor = imageList.TransparentColor;
            }

            // Mapping Transparent to itself would change nothing, so no map is built; e.g. with
            // both colors Transparent the caller gets null.
            if (transparentColor == Color.Transparent)
                return null;

            ColorMap colorMap = new ColorMap();
            colorMap.NewColor = Color.Transparent;
            colorMap.OldColor = transparentColor;
            return colorMap;
        }

        internal ColorMap[] GetTransparentColorMapTable(object image, bool toolbar)
        {
            return GetTransparentColorMapTable(image, toolbar, DefaultableBoolean.Default);
        }

        /// <summary>
        /// Wraps the single map in a one-element array, the form ImageAttributes.SetRemapTable
        /// takes; null passes through so callers can skip remapping.
        /// </summary>
        internal ColorMap[] GetTransparentColorMapTable(object image, bool toolbar, DefaultableBoolean smallImageList)
        {
            ColorMap colorMap = GetTransparentColorMap(image, toolbar, smallImageList);
            if (colorMap == null)
                return null;

            ColorMap[] table = new ColorMap[1];
            table[0] = colorMap;
            return table;
        }

        /// <summary>
        /// Finds the accessible object for the focused item, trying in order: the focused part of
        /// an editing tool's editor, the active item of an open toolbar list menu, the active item
        /// or focused ribbon item of the current popup, the ribbon's focused item, and finally the
        /// active tool when a tool owner holds capture and the tool has focus. Null when the form
        /// is inactive or nothing applies.
        /// </summary>
        internal AccessibleObject GetFocusedAccessibleObject()
        {
            if (!IsFormActiveInternal)
                return null;

            ToolBase tool = ActiveTool;
            if (tool != null &&
                tool.Editor != null &&
                tool.Editor.IsInEditMode &&
                tool.AccessibilityObject.GetChildCount() > 0)
            {
                // Child 0 of the tool's accessible object is taken as the editor's; when it
                // reports no focused child the search moves on to the menus.
                AccessibleObject editorAccessible = tool.AccessibilityObject.GetChild(0);
                if (editorAccessible != null)
                {
                    editorAccessible = editorAccessible.GetFocused();
                    if (editorAccessible != null)
                        return editorAccessible;
                }
            }

            if (IsToolbarListMenuAgentOpen)
            {
                MenuItemBase listMenuItem = this.ToolbarListMenuAgent.ActiveMenuItem;
                if (listMenuItem != null)
                    return listMenuItem.AccessibilityObject;
            }

            PopupControlBase popupControl = CurrentPopupControl;
            if (popupControl != null)
            {
                MenuAgentBase menuAgent = popupControl.MenuAgent;
                if (menuAgent != null)
                {
                    MenuItemBase activeMenuItem = menuAgent.ActiveMenuItem;
                    if (activeMenuItem != null)
                    {
                        if (activeMenuItem is GalleryToolMenuItem)
                            return activeMenuItem.AccessibilityObject.GetFocused();

                        return activeMenuItem.AccessibilityObject;
                    }

                    // Reached only when the popup has no active menu item; a ribbon-style menu
                    // then answers with its focused item, and null there ends the search without
                    // checking the ribbon or tools.
                    RibbonMenuAgentBase ribbonMenuAgent = menuAgent as RibbonMenuAgentBase;
                    if (ribbonMenuAgent != null)
                    {
                        if (ribbonMenuAgent.ItemWithFocus == null)
                            return null;

                        return ribbonMenuAgent.ItemWithFocus.AccessibleObject;
                    }
                }
            }

            if (ObjectWithFocus is Ribbon)
            {
                if (this.Ribbon.ItemWithFocus == null)
                    return null;

                return this.Ribbon.ItemWithFocus.AccessibleObject;
            }

            if (ToolOwnerWithCapture == null)
                return null;

            tool = ActiveTool;
            if (tool != null && tool.HasFocus)
                return tool.AccessibilityObject;

            return null;
        }

        /// <summary>
        /// Linear search of the floating windows for the one showing toolbar; null when none
        /// matches or the list was never created.
        /// </summary>
        internal FloatingToolbarWindowBase GetFloatingWindow(UltraToolbar toolbar)
        {
            if (floatingWindows != null)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in FloatingWindows)
                {
                    if (floatingWindow.Toolbar == toolbar)
                        return floatingWindow;
                }
            }

            return null;
        }

        /// <summary>
        /// Screen location for a toolbar's floating window. While the toolbar is dragged it follows
        /// the mouse minus the drag offset; otherwise its stored FloatingLocation is used, where
        /// Point.Empty means none is stored and a default is computed.
        /// </summary>
        internal Point GetFloatingWindowLocation(UltraToolbar toolbar)
        {
            Point location = Point.Empty;

            if (toolbarBeingDragged == toolbar)
            {
                location = Control.MousePosition;
                // Records the current mouse position as the capture point as a side effect of the
                // lookup.
                toolbarCapturePoint = location;
                location.Offset(-toolbarDragOffset.X, -toolbarDragOffset.Y);
            }
            else
            {
                location = toolbar.FloatingLocation;
                if (location == Point.Empty)
                {
                    ContainerControl container = FindContainer();
                    // The container must be alive with a handle, since PointToScreen needs a
                    // window handle; otherwise Point.Empty is returned.
                    if (container != null &&
                        !container.IsDisposed &&
                        !container.Disposing &&
                        container.IsHandleCreated)
                    {
                        // Starts one third into the container and cascades by one caption height
                        // plus 2 pixels per existing floating window. E.g. origin (100, 50), size
                        // 600x300, two windows and a caption height of 20 give (300, 150) + (44,
                        // 44) = (344, 194).
                        Point defaultLocation = container.PointToScreen(Point.Empty);
                        defaultLocation.X = defaultLocation.X + container.Size.Width / 3;
                        defaultLocation.Y = defaultLocation.Y + container.Size.Height / 3;

                        int floatingCount = FloatingWindows.Count;
                        defaultLocation.X += floatingCount * (FloatingToolbarCaptionHeight + 2);
                        defaultLocation.Y += floatingCount * (FloatingToolbarCaptionHeight + 2);

                        location = defaultLocation;
                    }
                }
            }

            return location;
        }

        /// <summary>
        /// Like GetFocusedAccessibleObject but asks for the selected object and considers only an
        /// editing tool's editor; null otherwise.
        /// </summary>
        internal AccessibleObject GetSelectedAccessibleObject()
        {
            if (!IsFormActiveInternal)
                return null;

            ToolBase tool = ActiveTool;
            if (tool != null &&
                tool.Editor != null &&
                tool.Editor.IsInEditMode &&
                tool.AccessibilityObject.GetChildCount() > 0)
            {
                AccessibleObject editorAccessible = tool.AccessibilityObject.GetChild(0);
                if (editorAccessible != null)
                {
                    editorAccessible = editorAccessible.GetSelected();
                    if (editorAccessible != null)
                        return editorAccessible;
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses the 2003-style quick-customize glyph by the toolbar's orientation and by the
        /// manager-wide useLargeImagesOnToolbar setting.
        /// </summary>
        internal Image GetQuickCustomize2003Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex index = CachedBitmapIndex.QuickCustomizeHorzSmall2003;

            if (toolbar.IsVertical)
            {
                if (useLargeImagesOnToolbar)
                    index = CachedBitmapIndex.QuickCustomizeVertLarge2003;
                else
                    index = CachedBitmapIndex.QuickCustomizeVertSmall2003;
            }
            else if (useLargeImagesOnToolbar)
                index = CachedBitmapIndex.QuickCustomizeHorzLarge2003;
            else
                index = CachedBitmapIndex.QuickCustomizeHorzSmall2003;

            return GetCachedBitmap(index);
        }

        /// <summary>
        /// Same selection as GetQuickCustomize2003Bitmap, for the bumped variant.
        /// </summary>
        internal Image GetQuickCustomizeBumped2003Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex index = CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003;

            if (toolbar.IsVertical)
            {
                if (useLargeImagesOnToolbar)
                    index = CachedBitmapIndex.QuickCustomizeVertBumpedLarge2003;
                else
                    index = CachedBitmapIndex.QuickCustomizeVertBumpedSmall2003;
            }
            else if (useLargeImagesOnToolbar)
                index = CachedBitmapIndex.QuickCustomizeHorzBumpedLarge2003;
            else
                index = CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003;

            return GetCachedBitmap(index);
        }

        internal Image GetCustomize2007Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex index = CachedBitmapIndex.CustomizeHorzSmall2007;
            return GetCachedBitmap(index);
        }

        internal Image GetCustomizeBumped2007Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex index = CachedBitmapIndex.CustomizeHorzBumpedSmall2007;
            return GetCachedBitmap(index);
        }

        /// <summary>
        /// Maps a tool instance to its root definition. MDI merge tools resolve through MergedTools
        /// by lowercase key and underlying type, except popup menus replaced by an MDI child menu,
        /// which fall through to a lookup by key in Tools; null when the key is absent there.
        /// </summary>
        internal ToolBase GetRootTool(ToolBase tool)
        {
            if (tool.IsMdiMergeTool)
            {
                PopupMenuTool popupMenuTool = tool as PopupMenuTool;
                if (popupMenuTool == null || !popupMenuTool.IsReplacedByMdiChildMenu)
                    return MergedTools[((Infragistics.Shared.IKeyedSubObjectEx)tool).KeyLowercaseInterned, tool.UnderlyingToolTypeID];
            }

            int index = Tools.IndexOf(tool.Key);
            if (index >= 0)
                return Tools[index];

            return null;
        }

        /// <summary>
        /// Returns the pager content control recorded for toolbar, or null when no list exists or
        /// the entry is not an UltraPagerContentControl.
        /// </summary>
        internal Infragistics.Win.Pager.UltraPagerContentControl GetToolbarPagerControl(UltraToolbar toolbar)
        {
            if (toolbarPagerControlsList == null)
                return null;

            return toolbarPagerControlsList[toolbar] as Infragistics.Win.Pager.UltraPagerContentControl;
        }

        /// <summary>
        /// The cache owns its Region and disposes it on clearing, so a region handed out by
        /// GetTopLeftCornerRegionCache must not be used after a clear or set.
        /// </summary>
        internal void ClearTopLeftCornerRegionCache()
        {
            if (topLeftCornerRegionCache != null)
            {
                topLeftCornerRegionCache.Dispose();
                topLeftCornerRegionCache = null;
            }
        }

        /// <summary>
        /// Returns the cached region only for the exact location it was stored with; any other
        /// location is a miss and gives null.
        /// </summary>
        internal Region GetTopLeftCornerRegionCache(Point newLocation)
        {
            if (newLocation == topLeftCornerLocationCache)
                return topLeftCornerRegionCache;

            return null;
        }

        internal void SetTopLeftCornerRegionCache(Point newLocation, Region newRegion)
        {
            // Disposes the previous region before replacing it; from here on the manager owns
            // newRegion.
            ClearTopLeftCornerRegionCache();
            topLeftCornerLocationCache = newLocation;
            topLeftCornerRegionCache = newRegion;
        }
    }
}
