/*
 * Supplies the toolbars manager's private helpers: an embeddable-editor owner, a tool comparer, a
 * key-and-menu holder, a thread mouse hook and three native window subclassers. The editor owner
 * answers each editor query by turning the owner context into a tool with GetTool and reading that
 * tool's settings. When no tool of the matching kind is found, it defers to the base owner. The
 * mouse hook hands every hooked mouse message to a static manager event, which can consume it. The
 * subclassers share one pattern: attach to a handle when built, intercept only while active,
 * re-attach through HandleCreated when the control has no handle yet, and stop on Deactivate.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Component that manages the toolbars and menus of a form
    /// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
    {
        private partial class EditorOwner : EmbeddableEditorOwnerBase
        {
            /// <summary>
            /// Editor images use the manager's resolved transparent color whenever a manager is
            /// present, so every editor tool shares one color. Without a manager the base default
            /// applies.
            /// </summary>
            public override Color GetImageTransparentColor(object ownerContext)
            {
                if (this.toolbarsManager != null)
                    return this.toolbarsManager.ImageTransparentColorResolved;
                return base.GetImageTransparentColor(ownerContext);
            }

            /// <summary>
            /// Mask data is supplied only when the underlying tool is a masked-edit tool. Such
            /// tools always get MaskMode.Raw as the data mode, while the display and clip modes
            /// come from the tool. Returning true tells the editor the mask values were filled in.
            /// </summary>
            public override bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
            {
                ToolBase tool = GetTool(ownerContext);
                MaskedEditToolBase maskedTool = tool == null ? null : tool.UnderlyingTool as MaskedEditToolBase;
                if (maskedTool != null)
                {
                    mask = maskedTool.MaskInputResolved;
                    dataMode = MaskMode.Raw;
                    displayMode = maskedTool.MaskDisplayMode;
                    clipMode = maskedTool.MaskClipMode;
                    return true;
                }
                return base.GetMaskInfo(ownerContext, out mask, out dataMode, out displayMode, out clipMode);
            }

            /// <summary>
            /// The MaxLength is read from a text box tool, but the method reports success only when
            /// it is positive. So a MaxLength of 0 returns false with maxLength set to 0, and the
            /// length counts as not limited.
            /// </summary>
            public override bool GetMaxLength(object ownerContext, out int maxLength)
            {
                ToolBase tool = GetTool(ownerContext);
                TextBoxTool textBoxTool = tool.UnderlyingTool as TextBoxTool;
                if (textBoxTool != null)
                {
                    maxLength = textBoxTool.MaxLength;
                    return maxLength > 0;
                }
                return base.GetMaxLength(ownerContext, out maxLength);
            }

            /// <summary>
            /// Only the first character of the tool's PasswordChar string is used; for example "*"
            /// gives '*'. A null or empty string falls through to the base owner, as does any tool
            /// that is not a text box.
            /// </summary>
            public override bool GetPasswordChar(object ownerContext, out char passwordChar)
            {
                ToolBase tool = GetTool(ownerContext);
                TextBoxTool textBoxTool = tool.UnderlyingTool as TextBoxTool;
                if (textBoxTool != null)
                {
                    string password = textBoxTool.PasswordChar;
                    if (password != null && password.Length > 0)
                    {
                        passwordChar = password[0];
                        return true;
                    }
                }
                return base.GetPasswordChar(ownerContext, out passwordChar);
            }

            /// <summary>
            /// Masked-edit tools always report their own prompt character; other tools defer to the
            /// base owner.
            /// </summary>
            public override bool GetPromptChar(object ownerContext, out char promptChar)
            {
                ToolBase tool = GetTool(ownerContext);
                MaskedEditToolBase maskedTool = tool == null ? null : tool.UnderlyingTool as MaskedEditToolBase;
                if (maskedTool != null)
                {
                    promptChar = maskedTool.PromptChar;
                    return true;
                }
                return base.GetPromptChar(ownerContext, out promptChar);
            }

            /// <summary>
            /// Always returns true. A context that resolves to no tool reports Size.Empty rather
            /// than deferring to the base owner.
            /// </summary>
            public override bool GetSizeOfImages(object ownerContext, out Size sizeOfImages)
            {
                ToolBase tool = GetTool(ownerContext);
                if (tool != null)
                    sizeOfImages = tool.ImageSizeResolved;
                else
                    sizeOfImages = Size.Empty;
                return true;
            }

            /// <summary>
            /// Returns the tool's EditValue, with type-based fallbacks when that value is null. A
            /// context with no tool yields null.
            /// </summary>
            public override object GetValue(object ownerContext)
            {
                ToolBase tool = GetTool(ownerContext);
                if (tool == null)
                    return null;

                object value = tool.EditValue;
                // A combo box tool with no edit value shows its Text instead. A tool whose type is
                // exactly TextBoxTool (not a derived type, since GetType is compared) shows an
                // empty string. Any other tool returns the null as is.
                if (value == null && tool.UnderlyingTool != null)
                {
                    if (tool.UnderlyingTool is ComboBoxTool)
                    {
                        ComboBoxTool comboBoxTool = tool.UnderlyingTool as ComboBoxTool;
                        value = comboBoxTool.Text;
                    }
                    else if (tool.UnderlyingTool.GetType() == typeof(TextBoxTool))
                    {
                        value = string.Empty;
                    }
                }
                return value;
            }

            public override IValueList GetValueList(object ownerContext)
            {
                ToolBase tool = GetTool(ownerContext);
                // Combo box tools supply their own value list; every other tool uses the base
                // owner's list.
                if (tool != null && tool.UnderlyingTool is ComboBoxTool)
                    return ((ComboBoxTool)tool.UnderlyingTool).ValueList;
                return base.GetValueList(ownerContext);
            }

            /// <summary>
            /// While the manager is customizing, every editor is disabled, whatever the tool's own
            /// state. Otherwise the tool must be enabled and so must the manager; with no tool, the
            /// manager's state alone decides.
            /// </summary>
            public override bool IsEnabled(object ownerContext)
            {
                if (this.toolbarsManager.Customizing)
                    return false;

                ToolBase tool = GetTool(ownerContext);
                if (tool != null)
                    return this.toolbarsManager.Enabled && tool.EnabledResolved;
                return this.toolbarsManager.Enabled;
            }

            /// <summary>
            /// Hot tracking is refused in layers. It is refused while customizing. It is refused
            /// for tools outside the toolbar that holds capture. If no toolbar holds capture, it is
            /// refused for tools outside the tool owner that holds capture. Finally it is refused
            /// for any tool other than the one being edited. The toolbar check takes priority over
            /// the owner check.
            /// </summary>
            public override bool IsHotTrackingEnabled(object ownerContext)
            {
                if (this.toolbarsManager.Customizing)
                    return false;

                ToolBase tool = GetTool(ownerContext);
                if (this.toolbarsManager.ToolbarWithCapture != null)
                {
                    if (tool == null || !tool.OwnerIsToolbarInternal || tool.OwningToolbarInternal != this.toolbarsManager.ToolbarWithCapture)
                        return false;
                }
                else if (this.toolbarsManager.ToolOwnerWithCapture != null)
                {
                    if (tool == null || !tool.IsWithinOwner(this.toolbarsManager.ToolOwnerWithCapture))
                        return false;
                }

                // A null ToolBeingEdited lets every tool pass this step. A non-null one blocks all
                // other tools, including a null tool.
                if (this.toolbarsManager.ToolBeingEdited != null && this.toolbarsManager.ToolBeingEdited != tool)
                    return false;

                return true;
            }

            /// <summary>
            /// Escape counts as mapped for any element, so the editor treats it as one of its own
            /// keys. Every other key is left to the base owner.
            /// </summary>
            public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
            {
                if (keyData == Keys.Escape)
                    return true;
                return base.IsKeyMapped(keyData, element);
            }

            public override bool IsNullable(object ownerContext)
            {
                // A resolved tool decides nullability from IsEditValueNullable; without a tool the
                // base owner decides.
                ToolBase tool = GetTool(ownerContext);
                if (tool != null)
                    return tool.IsEditValueNullable;
                return base.IsNullable(ownerContext);
            }

            public override bool IsReadOnly(object ownerContext)
            {
                // Only text box tools can report a locked, read-only state; other tools defer to
                // the base owner.
                ToolBase tool = GetTool(ownerContext);
                TextEditorToolBase textEditorTool = tool.UnderlyingTool as TextBoxTool;
                if (textEditorTool != null)
                    return textEditorTool.Locked;
                return base.IsReadOnly(ownerContext);
            }

            public override bool IsVertical(object ownerContext)
            {
                // The editor's orientation follows the tool's IsVertical, so editors on vertical
                // toolbars are laid out vertically.
                ToolBase tool = GetTool(ownerContext);
                if (tool != null)
                    return tool.IsVertical;
                return base.IsVertical(ownerContext);
            }

            /// <summary>
            /// The user is forced to pick from the list only when a combo box tool uses the
            /// DropDownList style. The DropDown style and all other tools defer to the base owner.
            /// </summary>
            public override bool MustSelectFromList(object ownerContext)
            {
                ToolBase tool = GetTool(ownerContext);
                if (tool != null && tool.UnderlyingTool is ComboBoxTool)
                {
                    ComboBoxTool comboBoxTool = tool.UnderlyingTool as ComboBoxTool;
                    if (comboBoxTool != null && comboBoxTool.DropDownStyle == DropDownStyle.DropDownList)
                        return true;
                }
                return base.MustSelectFromList(ownerContext);
            }

            /// <summary>
            /// Here the owner context is used as a ToolEditorAreaUIElement. The ToolDoubleClick
            /// event is raised only for editor tools that allow it, and never while customizing.
            /// </summary>
            public override void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
            {
                object context = embeddableElem.OwnerContext;
                ToolEditorAreaUIElement editorArea = context as ToolEditorAreaUIElement;
                ToolBase tool = editorArea.Tool;
                EditorToolBase editorTool = tool as EditorToolBase;
                if (editorTool != null && editorTool.CanRaiseToolDoubleClick && !this.toolbarsManager.Customizing)
                    this.toolbarsManager.FireEvent(ToolbarEventIds.ToolDoubleClick, new ToolEventArgs(tool));
            }

            /// <summary>
            /// The checks run in a fixed order: clicks on text nested inside another embeddable
            /// element, then drop-down button clicks, then edit-mode handling for the tool.
            /// </summary>
            public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
            {
                object context = embeddableElem.OwnerContext;
                // A click on text whose parent has an embeddable element ancestor is handed to the
                // parent unconsumed. The outer editor therefore handles it, and edit mode is not
                // entered here.
                if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Text && embeddableElem.Parent != null && embeddableElem.Parent.GetAncestor(typeof(EmbeddableUIElementBase)) != null)
                {
                    e.NotifyParentElement = true;
                    e.EatMessage = false;
                    return;
                }

                // Drop-down button clicks are consumed without entering edit mode or notifying the
                // parent.
                if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.DropDownButton)
                {
                    e.EatMessage = true;
                    return;
                }

                ToolEditorAreaUIElement editorArea = context as ToolEditorAreaUIElement;
                ToolBase tool = editorArea.Tool;
                if (tool != null)
                {
                    // Only a left click enters edit mode, and only when the tool allows it and is
                    // not already editing. The click is reported to EnterEditMode as a click on
                    // the editor.
                    if (e.MouseArgs.Button == MouseButtons.Left && tool.CanEnterEditMode && !tool.IsToolInEditMode)
                        tool.EnterEditMode(EnterEditModeSource.ClickOnEditor, false, true);

                    // A tool in edit mode keeps the click for the editor. A tool that could not
                    // enter edit mode lets the message pass and notifies the parent element
                    // instead.
                    if (tool.IsToolInEditMode)
                    {
                        e.EatMessage = true;
                        e.NotifyParentElement = false;
                        return;
                    }

                    e.EatMessage = false;
                    e.NotifyParentElement = true;
                }
            }

            /// <summary>
            /// The tool gets first chance to resolve the appearance. The base owner is used only
            /// when no tool is found or the tool reports that it resolved nothing.
            /// </summary>
            public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
            {
                ToolBase tool = GetTool(ownerContext);
                if (tool != null && tool.ResolveEditorAppearance(ref appearance, ref requestedProps, area, hotTracking, customArea))
                    return true;
                return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
            }

            /// <summary>
            /// The editor's context object is stored on the underlying editor tool. Tools that are
            /// not editor tools ignore it.
            /// </summary>
            public override void SetEditorContext(object ownerContext, object editorContext)
            {
                ToolBase tool = GetTool(ownerContext);
                EditorToolBase editorTool = tool.UnderlyingTool as EditorToolBase;
                if (editorTool != null)
                    editorTool.EditorContext = editorContext;
            }

            /// <summary>
            /// Focus rectangles are never drawn for editors hosted by tools.
            /// </summary>
            public override bool ShouldDrawFocus(object ownerContext)
            {
                return false;
            }

            /// <summary>
            /// Hotkey prefix characters are never shown in editor text.
            /// </summary>
            public override bool ShowHotkeyPrefix(object ownerContext)
            {
                return false;
            }

            /// <summary>
            /// Leaving any editor forces the whole manager out of edit mode.
            /// </summary>
            public override void OnLeaveEditor(EmbeddableEditorBase editor)
            {
                this.toolbarsManager.ForceExitEditMode();
            }

            /// <summary>
            /// Accepts either a tool or the editor area element that hosts one. Any other context,
            /// including null, yields null, which most callers treat as a reason to defer to the
            /// base owner.
            /// </summary>
            private static ToolBase GetTool(object ownerContext)
            {
                if (ownerContext is ToolBase)
                    return (ToolBase)ownerContext;

                ToolEditorAreaUIElement editorArea = ownerContext as ToolEditorAreaUIElement;
                if (editorArea == null)
                    return null;

                return editorArea.Tool;
            }
        }

        /// <summary>
        /// Orders tools by lowercase key and breaks ties by tool type, so tools sharing a key stay
        /// grouped in a stable order.
        /// </summary>
        private class ToolListComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                ToolBase firstTool = x as ToolBase;
                ToolBase secondTool = y as ToolBase;
                string firstKey = ((IKeyedSubObjectEx)firstTool).KeyLowercaseInterned;
                string secondKey = ((IKeyedSubObjectEx)secondTool).KeyLowercaseInterned;

                // Keys that are the same string instance take the type tie-break. Every other pair
                // is ordered by a case-sensitive, current-culture string comparison of the
                // lowercase keys; for example "open" sorts before "save".
                if (object.ReferenceEquals(firstKey, secondKey))
                {
                    ToolTypeID firstType = firstTool.UnderlyingToolTypeID;
                    ToolTypeID secondType = secondTool.UnderlyingToolTypeID;
                    if (object.ReferenceEquals(firstType, secondType))
                        return 0;

                    // A null type ID sorts before any non-null one, and two null IDs count as
                    // equal.
                    if (object.ReferenceEquals(firstType, null))
                    {
                        if (object.ReferenceEquals(secondType, null))
                            return 0;
                        return -1;
                    }

                    if (object.ReferenceEquals(secondType, null))
                        return 1;

                    // Type IDs are then ordered by Index; for example indexes 2 and 5 give -1.
                    if (firstType.Index < secondType.Index)
                        return -1;
                    if (firstType.Index > secondType.Index)
                        return 1;
                    return 0;
                }

                return string.Compare(firstKey, secondKey, false, CultureInfo.CurrentCulture);
            }

            public ToolListComparer()
            {
            }
        }

        /// <summary>
        /// Pairs a key with a ContextMenu. The key can be replaced later, but the menu is fixed at
        /// construction.
        /// </summary>
        private class ContextMenuUltraData
        {
            private string key;
            private ContextMenu menu;

            internal ContextMenuUltraData(string key, ContextMenu menu)
            {
                this.key = key;
                this.menu = menu;
            }

            internal string Key
            {
                get { return this.key; }
                set { this.key = value; }
            }

            internal ContextMenu Menu
            {
                get { return this.menu; }
            }
        }

        /// <summary>
        /// Installs a WH_MOUSE hook on the calling thread and forwards each hooked message to the
        /// manager's static mouse hook event.
        /// </summary>
        private class MouseHookManager
        {
            private const int WH_MOUSE = 7;

            /// <summary>
            /// The delegate is kept in a field so it stays alive while native code holds a pointer
            /// to it; a collected delegate would break the hook.
            /// </summary>
            private NativeWindowMethods.HookProc hookProc;
            private bool hookfailed = false;
            private IntPtr hookHandle = IntPtr.Zero;

            internal MouseHookManager()
            {
                this.hookProc = new NativeWindowMethods.HookProc(this.HookProc);
            }

            /// <summary>
            /// Does nothing while a hook is held or after an earlier attempt threw; a thrown
            /// exception blocks all later attempts. A call that returns a zero handle without
            /// throwing leaves hookfailed false, so the next call tries again.
            /// </summary>
            internal void SetHook()
            {
                if (this.hookfailed || this.hookHandle != IntPtr.Zero)
                    return;

                try
                {
                    this.hookHandle = NativeWindowMethods.SetWindowsHookExApi(WH_MOUSE, this.hookProc, IntPtr.Zero, NativeWindowMethods.GetCurrentThreadIdApi());
                }
                catch
                {
                    this.hookfailed = true;
                }
            }

            /// <summary>
            /// Clears the handle after unhooking, so SetHook can install a new hook. If unhooking
            /// throws, the exception is swallowed and the handle is kept.
            /// </summary>
            internal void ReleaseHook()
            {
                if (this.hookfailed || this.hookHandle == IntPtr.Zero)
                    return;

                try
                {
                    NativeWindowMethods.UnhookWindowsHookExApi(this.hookHandle);
                    this.hookHandle = IntPtr.Zero;
                }
                catch
                {
                }
            }

            /// <summary>
            /// Reads the point and window from MOUSEHOOKSTRUCT and raises the event. A message is
            /// consumed (result 1) only when a handler set EatMessage and nCode is non-negative.
            /// Negative codes must always be passed on to the next hook.
            /// </summary>
            private IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
            {
                NativeWindowMethods.MOUSEHOOKSTRUCT hookStruct = (NativeWindowMethods.MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeWindowMethods.MOUSEHOOKSTRUCT));
                UltraToolbarsManager.MouseHookEventArgs args = new UltraToolbarsManager.MouseHookEventArgs(nCode, wParam.ToInt32(), hookStruct.pt.Point, hookStruct.hwnd);
                UltraToolbarsManager.RaiseMouseHookEvent(args);

                if (args.EatMessage && nCode >= 0)
                    return (IntPtr)1;

                return NativeWindowMethods.CallNextHookExApi(this.hookHandle, nCode, wParam, lParam);
            }
        }

        /// <summary>
        /// Subclasses the MDI client window to step in when MDI children are activated or
        /// destroyed, and when the MDI menu is set.
        /// </summary>
        [ComVisible(false)]
        [SuppressUnmanagedCodeSecurity]
        private class MdiClientSubClasser : System.Windows.Forms.NativeWindow
        {
            private const int WM_SETREDRAW = 0x000B;
            private const int WM_MDIDESTROY = 0x0221;
            private const int WM_MDIACTIVATE = 0x0222;
            private const int WM_MDISETMENU = 0x0230;
            private const uint RedrawFlags = 0x0687;

            private UltraToolbarsManager toolbarsManager;
            private bool active;
            private System.Windows.Forms.MdiClient mdiClient;
            private bool isInMdiDestroy = false;

            internal MdiClientSubClasser(UltraToolbarsManager toolbarsManager, System.Windows.Forms.MdiClient mdiClient)
            {
                this.toolbarsManager = toolbarsManager;
                this.mdiClient = mdiClient;
                this.AssignHandle(mdiClient.Handle);
                this.active = true;
            }

            internal void Deactivate()
            {
                this.active = false;
                this.UnhookControlEvents();
            }

            /// <summary>
            /// Intercepts messages only while active. Messages not handled below, and every message
            /// after Deactivate, reach the default processing at the end.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (this.active)
                {
                    switch (m.Msg)
                    {
                        case WM_MDIDESTROY:
                        case WM_MDIACTIVATE:
                            // Activate and destroy messages are left alone when a system command
                            // is already being processed, or when there is no system menu or dock
                            // container.
                            if (this.toolbarsManager.ProcessingSysCommand || this.toolbarsManager.systemMenu == null || this.toolbarsManager.dockWithinContainer == null)
                                break;

                            try
                            {
                                try
                                {
                                    IntPtr parent = NativeWindowMethods.GetParentApi(m.HWnd);
                                    // A message is skipped when it activates the child that is
                                    // already active, or destroys a child other than the active
                                    // one. Both cases fall through to the default processing
                                    // below.
                                    bool skip =
                                        (m.Msg == WM_MDIACTIVATE && this.toolbarsManager.ActiveMdiChildForm != null && this.toolbarsManager.ActiveMdiChildForm.Handle == m.WParam) ||
                                        (m.Msg == WM_MDIDESTROY && this.toolbarsManager.ActiveMdiChildForm != null && this.toolbarsManager.ActiveMdiChildForm.Handle != m.WParam);

                                    if (!skip)
                                    {
                                        // With ProcessingSysCommand set, the manager first
                                        // restores the menus and then runs the default processing
                                        // itself. It then re-enables redraw on the parent and
                                        // redraws it, and returns early so the default processing
                                        // does not run twice.
                                        this.toolbarsManager.ProcessingSysCommand = true;
                                        this.toolbarsManager.RestoreMenus();

                                        // The previous flag value is saved and restored, so the
                                        // flag stays set only while this destroy is being handled
                                        // and nested calls leave the outer value intact.
                                        bool wasInMdiDestroy = this.isInMdiDestroy;
                                        if (m.Msg == WM_MDIDESTROY)
                                            this.isInMdiDestroy = true;

                                        try
                                        {
                                            base.WndProc(ref m);
                                        }
                                        finally
                                        {
                                            this.isInMdiDestroy = wasInMdiDestroy;
                                        }

                                        this.toolbarsManager.ProcessingSysCommand = false;
                                        NativeWindowMethods.SendMessageApi(parent, WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero);
                                        NativeWindowMethods.RedrawWindowApi(parent, IntPtr.Zero, IntPtr.Zero, RedrawFlags);
                                        return;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            finally
                            {
                                // Clears ProcessingSysCommand on every path, including the early
                                // return and a swallowed exception.
                                this.toolbarsManager.ProcessingSysCommand = false;
                            }
                            break;

                        case WM_MDISETMENU:
                            // During an MDI destroy, the menu passed in WParam is kept when it is
                            // the last restored parent menu. In every other case a non-zero menu
                            // handle is destroyed when a system menu toolbar and a dock container
                            // exist. The message still goes on to the default processing.
                            if (!this.isInMdiDestroy || m.WParam != this.toolbarsManager.lastRestoredParentMenu)
                            {
                                if (m.WParam != IntPtr.Zero && this.toolbarsManager.SystemMenuToolbar != null && this.toolbarsManager.dockWithinContainer != null)
                                    NativeWindowMethods.DestroyMenuApi(m.WParam);
                            }
                            break;
                    }
                }

                base.WndProc(ref m);
            }

            /// <summary>
            /// The handle has changed while the control has no handle yet, so the subclasser waits
            /// for HandleCreated to re-attach and for Disposed to stop waiting.
            /// </summary>
            protected override void OnHandleChange()
            {
                if (this.active && this.mdiClient != null && !this.mdiClient.IsDisposed && !this.mdiClient.IsHandleCreated)
                {
                    this.mdiClient.HandleCreated += new EventHandler(this.OnControlHandleCreated);
                    this.mdiClient.Disposed += new EventHandler(this.OnControlDisposed);
                }
                base.OnHandleChange();
            }

            private void UnhookControlEvents()
            {
                // A new delegate instance still unsubscribes, because delegates compare equal by
                // target and method.
                this.mdiClient.HandleCreated -= new EventHandler(this.OnControlHandleCreated);
                this.mdiClient.Disposed -= new EventHandler(this.OnControlDisposed);
            }

            private void OnControlDisposed(object sender, EventArgs e)
            {
                this.UnhookControlEvents();
            }

            /// <summary>
            /// Attaches to the newly created handle and drops both subscriptions, so this runs only
            /// once per wait.
            /// </summary>
            private void OnControlHandleCreated(object sender, EventArgs e)
            {
                this.UnhookControlEvents();
                this.AssignHandle(this.mdiClient.Handle);
            }
        }

        /// <summary>
        /// Subclasses the MDI parent form to hold back painting while the manager sets
        /// PreventMdiParentPaintProcessing.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [ComVisible(false)]
        private class MdiParentSubClasser : System.Windows.Forms.NativeWindow
        {
            private const int WM_PAINT = 0x000F;
            private const int WM_ERASEBKGND = 0x0014;
            private const int WM_NCPAINT = 0x0085;

            private UltraToolbarsManager toolbarsManager;
            private bool active;
            private Form form;

            internal MdiParentSubClasser(UltraToolbarsManager toolbarsManager, Form form)
            {
                // Reading Handle first makes sure the form has a handle before this window
                // attaches to it.
                IntPtr handle = form.Handle;
                this.form = form;
                this.toolbarsManager = toolbarsManager;
                this.AssignHandle(handle);
                this.active = true;
            }

            /// <summary>
            /// Clearing the form means no later handle change can subscribe again.
            /// </summary>
            internal void Deactivate()
            {
                this.active = false;
                this.UnhookControlEvents();
                this.form = null;
            }

            protected override void WndProc(ref Message m)
            {
                // Paint, erase-background and non-client paint messages are swallowed only while
                // active and while the manager asks for it. All other messages pass through.
                if (this.active &&
                    (m.Msg == WM_PAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_NCPAINT) &&
                    this.toolbarsManager.PreventMdiParentPaintProcessing)
                {
                    if (m.Msg == WM_PAINT)
                    {
                        // A WM_PAINT with a zero WParam is validated through BeginPaint and
                        // EndPaint, so Windows stops resending it. A WM_PAINT that carries a
                        // non-zero WParam is returned unpainted.
                        if (m.WParam == IntPtr.Zero)
                        {
                            NativeWindowMethods.PAINTSTRUCT paintStruct = default(NativeWindowMethods.PAINTSTRUCT);
                            NativeWindowMethods.BeginPaint(m.HWnd, out paintStruct);
                            NativeWindowMethods.EndPaint(m.HWnd, ref paintStruct);
                        }
                    }
                    else if (m.Msg == WM_NCPAINT)
                    {
                        // The skipped non-client paint is recorded for the manager. It is still
                        // processed by default when DWM composition is on.
                        this.toolbarsManager.UpdateMdiParentInvalidationFlags(WmPaintEvents.WM_NCPAINT);
                        if (NativeWindowMethods.IsDWMCompositionEnabled)
                            base.WndProc(ref m);
                    }
                    else
                    {
                        // The skipped background erase is recorded through the manager's
                        // invalidation flags.
                        this.toolbarsManager.UpdateMdiParentInvalidationFlags(WmPaintEvents.WM_ERASEBKGND);
                    }

                    // Every swallowed message returns zero.
                    m.Result = IntPtr.Zero;
                    return;
                }

                base.WndProc(ref m);
            }

            protected override void OnHandleChange()
            {
                // Same re-attach pattern as the MDI client subclasser: wait for HandleCreated
                // while the form has no handle.
                if (this.active && this.form != null && !this.form.IsDisposed && !this.form.IsHandleCreated)
                {
                    this.form.HandleCreated += new EventHandler(this.OnControlHandleCreated);
                    this.form.Disposed += new EventHandler(this.OnControlDisposed);
                }
                base.OnHandleChange();
            }

            private void UnhookControlEvents()
            {
                this.form.HandleCreated -= new EventHandler(this.OnControlHandleCreated);
                this.form.Disposed -= new EventHandler(this.OnControlDisposed);
            }

            private void OnControlDisposed(object sender, EventArgs e)
            {
                this.UnhookControlEvents();
            }

            private void OnControlHandleCreated(object sender, EventArgs e)
            {
                this.UnhookControlEvents();
                this.AssignHandle(this.form.Handle);
            }
        }

        [SuppressUnmanagedCodeSecurity]
        [ComVisible(false)]
        private partial class FormSubClasser : System.Windows.Forms.NativeWindow
        {
            /// <summary>
            /// Flags for the SetWindowPos call in UpdateWindowFrame, which moves and sizes nothing.
            /// </summary>
            private const int SWP_UPDATEFRAME = 0x0237;

            private UltraToolbarsManager toolbarsManager;
            private Form form;
            private bool active;
            /// <summary>
            /// Set when the form starts out minimized.
            /// </summary>
            private bool needsLayoutWhenRestored;
            private int performAutoScaleBaseSizeCheckCount;
            private int correctFormSizeInWindowPosChangingCount;
            internal bool suspendWindowHeightCorrection;
            private bool assignHandleNeeded = false;
            private bool correctFormSizeInNCCalcSize = true;
            private bool correctFormSizeInWindowPosChanging = false;
            private int windowHeightCorrection = 0;
            internal bool ignoreWindowHeightCorrectionOnRestore = false;

            /// <summary>
            /// At design time, when a component change service is available, the subclasser
            /// subscribes to ComponentChanging.
            /// </summary>
            internal FormSubClasser(UltraToolbarsManager toolbarsManager, Form form, IntPtr handle)
            {
                this.toolbarsManager = toolbarsManager;
                this.form = form;
                this.AssignHandle(handle);
                this.active = true;
                this.needsLayoutWhenRestored = form.WindowState == FormWindowState.Minimized;

                IComponentChangeService changeService = this.ComponentChangeService;
                if (changeService != null)
                    changeService.ComponentChanging += new ComponentChangingEventHandler(this.OnComponentChanging);
            }

            /// <summary>
            /// Re-attaches to the form's current handle when assignHandleNeeded is set and a handle
            /// exists, then refreshes the frame.
            /// </summary>
            internal void Activate()
            {
                this.active = true;
                if (this.assignHandleNeeded && this.form.IsHandleCreated)
                {
                    this.assignHandleNeeded = false;
                    this.AssignHandle(this.form.Handle);
                }
                this.UpdateWindowFrame();
            }

            internal void Deactivate()
            {
                this.active = false;
                this.UpdateWindowFrame();
            }

            private void UpdateWindowFrame()
            {
                // Skipped while the form or the manager is being disposed, or before the form has
                // a handle, so no native call is made on a missing window.
                if (this.form == null || this.form.Disposing || this.toolbarsManager.isDisposing || !this.form.IsHandleCreated)
                    return;

                NativeWindowMethods.SetWindowPosApi(this.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_UPDATEFRAME);
            }

            /// <summary>
            /// Every message is routed to WndProcImpl.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                this.WndProcImpl(ref m);
            }
        }
    }
}
