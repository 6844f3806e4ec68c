/*
 * Supplies the toolbars manager's vertical grab handle appearance and height properties, with
 * their designer serialization and reset helpers, plus many internal properties that the rest of
 * the manager reads for state, resources and resolved settings. Most internal getters do one of
 * three things: return a backing field, create and cache an object on first access (editors,
 * cursors, timers, helper managers), or derive a value from the container form, its MDI parent or
 * the ribbon. Some getters have side effects, such as refreshing the caption system menu or
 * re-hooking tabbed MDI events, so reading them can change state. Changes to the public properties
 * are reported through NotifyPropChange with the matching PropertyIds value.
 */
using System;
using System.Runtime;
using System.IO;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Soap;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarsManager Class

    /// <summary>
    /// Provides toolbars and menus for the form that contains it,
    /// as well as dockable areas for the toolbars. The dockable
    /// areas can be returned from the toolbars manager's 
    /// DockAreas property.
    /// </summary>
    public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase,
        Infragistics.Shared.IUltraLicensedComponent,
        System.ComponentModel.ISupportInitialize,
        IToolsCollectionOwner,
        System.ComponentModel.IExtenderProvider,
        System.Windows.Forms.IMessageFilter,
        Infragistics.Win.IImageListProvider,
        Infragistics.Win.IPopupItemProvider,
        IToolbarsManager,
        Infragistics.Shared.Serialization.ICodeDomSerializableEX,
        Infragistics.Shared.Serialization.ICodeDomSerializable
    {
        /// <summary>
        /// Returns or sets how the toolbar draws the grab handle of vertical toolbars. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase VerticalToolbarGrabHandleAppearance
        {
            // Creates the holder on first read, wires its SubObjectPropChanged to the shared
            // handler and ties it to the manager's Appearances collection, so the returned
            // appearance always lives inside that collection. Creating the holder here raises no
            // property change notification.
            get
            {
                if (null == this.verticalToolbarGrabHandleAppearanceHolder)
                { // CUSTOM LOAD
                    this.verticalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();

                    this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.verticalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
                }

                return this.verticalToolbarGrabHandleAppearanceHolder.Appearance;
            }

            // The holder is created the same way as in the getter when it is missing, so assigning
            // a value before any read still gets the event hookup and collection link.
            set
            {
                // The value is assigned when there is no holder yet, when the holder holds no
                // appearance, or when the value differs from the current one. Assigning the same
                // appearance again therefore raises no notification.
                if (null == this.verticalToolbarGrabHandleAppearanceHolder ||
                    false == this.verticalToolbarGrabHandleAppearanceHolder.HasAppearance ||
                    value != this.verticalToolbarGrabHandleAppearanceHolder.Appearance
                    )
                {
                    // CUSTOM LOAD
                    if (null == this.verticalToolbarGrabHandleAppearanceHolder)
                    {
                        this.verticalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
                        this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        this.verticalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
                    }

                    // The notification is raised only after the holder has the new appearance, so
                    // listeners reading the property see the updated value.
                    this.verticalToolbarGrabHandleAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleAppearance);
                }
            }
        }

        /// <summary>
        /// Indicates whether the object has an appearance associated with it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasVerticalToolbarGrabHandleAppearance
        {
            // Unlike the property getter, this check never creates the holder, so callers can test
            // for an appearance without side effects.
            get
            {
                // CUSTOM LOAD
                return null != this.verticalToolbarGrabHandleAppearanceHolder &&
                    this.verticalToolbarGrabHandleAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Returns true if the property value has changed from its default.
        /// </summary>
        protected bool ShouldSerializeVerticalToolbarGrabHandleAppearance()
        {
            // Both conditions must hold: an appearance must exist, and the holder itself must
            // report something worth serializing. Without the first check, the holder field could
            // be null at this point.
            return this.HasVerticalToolbarGrabHandleAppearance &&
                this.verticalToolbarGrabHandleAppearanceHolder.ShouldSerialize();
        } //ShouldSerializeVerticalToolbarGrabHandleAppearance 

        /// <summary>
        /// Resets the VerticalToolbarGrabHandleAppearance to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVerticalToolbarGrabHandleAppearance()
        {
            // Resets and notifies only when an appearance exists. Calling this on a manager that
            // never had one does nothing and raises no change.
            if (this.HasVerticalToolbarGrabHandleAppearance)
            {
                this.verticalToolbarGrabHandleAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleAppearance);
            }

        } //ResetVerticalToolbarGrabHandleAppearance		        
        
        /// <summary>
        /// Returns or sets the height of the grab handle of vertical toolbars.
        /// </summary>
        [LocalizedDescription("LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleHeight")]
        [LocalizedCategory("LC_Appearance")]
        public int VerticalToolbarGrabHandleHeight
        {
            get
            {
                return this.verticalToolbarGrabHandleHeight;
            }

            set
            {
                // Setting the current value again is a no-op with no notification. The negative
                // check sits inside this branch, so it runs only for new values.
                if (value != this.verticalToolbarGrabHandleHeight)
                {
                    // Zero is allowed and is the default value. Any value below zero throws before
                    // the field is touched.
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("VerticalToolbarGrabHandleHeight can not be negative");

                    this.verticalToolbarGrabHandleHeight = value;
                    this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleHeight);
                }
            }
        }		        

        /// <summary>
        /// Returns true if the property value has changed from its default.
        /// </summary>
        protected bool ShouldSerializeVerticalToolbarGrabHandleHeight()
        {
            // Zero is treated as the default, so only a non-zero height is written by the
            // designer.
            return this.verticalToolbarGrabHandleHeight != 0;
        } //ShouldSerializeVerticalToolbarGrabHandleHeight
        
        /// <summary>
        /// Resets the VerticalToolbarGrabHandleHeight property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVerticalToolbarGrabHandleHeight()
        {
            // Goes through the property setter, so a change from a non-zero height raises the
            // VerticalToolbarGrabHandleHeight notification.
            this.VerticalToolbarGrabHandleHeight = 0;
        }

        /// <summary>
        /// Returns the resolved <see cref="VerticalToolbarGrabHandleHeight"/>.
        /// </summary>
        [ Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public int VerticalToolbarGrabHandleHeightResolved
        {
            get
            {
                object val;

                // Reads the value from the style cache first. On a miss,
                // StyleUtils.CachePropertyValue computes it from the stored height plus its other
                // arguments and caches it, so later reads skip the computation until that cache is
                // cleared.
                if ( !StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.VerticalToolbarGrabHandleHeight, out val) )                
                    val = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.VerticalToolbarGrabHandleHeight,
						this.verticalToolbarGrabHandleHeight, 0, 3);

                return (int)val;
            }
        }

        /// <summary>
        /// Returns the <see cref="Control"/> on the active form, if applicable.
        /// </summary>
        protected virtual Control ActiveControlOfActiveForm
        {
            get
            {
                // Looks up the active control of whatever form ToolbarsManagerUtilities reports as
                // active, so the result need not belong to this manager's own form.
                return GetActiveControl( ToolbarsManagerUtilities.ActiveForm );
            }
        }

        /// <summary>
        /// Returns true if we should show all the built-in tools in the customizer without 
        /// hiding them.
        /// </summary>
        protected internal virtual bool ShowBuiltInToolTypesInCustomizer
        {
            get
            {
                // Derived managers can override this to hide built-in tool types in the
                // customizer. The base class always shows them.
                return true;
            }
        }

		internal Form ActiveMdiChildForm
		{
			get
			{
				// Only a Form container can have an active MDI child. Any other container, or no
				// container, yields null.
				Form form = this.DockWithinContainer as Form;
				return null != form ? form.ActiveMdiChild : null;
			}
		}

        internal bool AllowToolbarCaptureRelease
        {
            get
            {
                return this.allowToolbarCaptureRelease;
            }
            set
            {
                this.allowToolbarCaptureRelease = value;
            }
        }

        internal bool AreKeyTipsShown
        {
            get
            {
                // Each part is checked in order, from ribbon presence and visibility to the key
                // tip manager's existence, before IsActive is read, so no ribbon or key tip
                // manager ever gets dereferenced while missing.
                return this.HasRibbon && this.Ribbon.VisibleResolved && this.Ribbon.HasKeyTipManager && this.Ribbon.KeyTipManager.IsActive;
            }
        }

        internal bool CanCustomizerAffectRibbon
        {
            get
            {
                // The customizer may change the ribbon only at design time.
                return this.DesignMode;
            }
        }

        internal SystemMenuTool CaptionSystemMenu
        {
            get
            {
                // By operator precedence, this refreshes when no menu is cached and the container
                // is a Form, or whenever the dirty flag is set. The flag is cleared before
                // CheckFormSystemMenu runs, and the field that method leaves behind is returned,
                // which can still be null.
                if (null == captionSystemMenu && this.dockWithinContainer is Form || isCaptionSystemMenuDirty)
                {
                    isCaptionSystemMenuDirty = false;
                    this.CheckFormSystemMenu();
                }


                return captionSystemMenu;
            }
        }


        internal Image CheckMarkBitmap
        {
            get
            {
                // Every style other than Office2007 uses the classic check mark bitmap.
                if (this.StyleResolved != ToolbarStyle.Office2007)
                    return this.GetCachedBitmap(UltraToolbarsManager.CachedBitmapIndex.CheckMark);

                return this.GetCachedBitmap(UltraToolbarsManager.CachedBitmapIndex.CheckMarkOffice2007);
            }
        }

        internal Size CheckMarkElementSize
        {
            get
            {
                // A fixed size in pixels that does not depend on style, font or DPI.
                int width = 21;
                int height = 20;
                return new Size(width, height);
            }
        }

        internal Image CloseWindowBitmap
        {
            get
            {
                return this.GetCachedBitmap(UltraToolbarsManager.CachedBitmapIndex.CloseWindow);
            }
        }

        internal string CloseWindowTooltip
        {
            get
            {
                // A tooltip already cached on SystemActionTool is returned at once, with no native
                // system menu query.
                string closeWindowTooltip = SystemActionTool.CachedCloseWindowTooltip;
                if (closeWindowTooltip != null)
                    return closeWindowTooltip;

                IntPtr hSystemMenu;

                try
                {
                    // Reads the native system menu of this manager's form without resetting it.
                    // When the form is missing, has no handle or the call fails, the exception is
                    // swallowed below.
                    hSystemMenu = NativeWindowMethods.GetSystemMenuApi(this.FindForm().Handle, false);

                    if (hSystemMenu != IntPtr.Zero)
                    {
                        // Builds a temporary system menu tool over the native menu, using the
                        // first toolbar as owner, and populates it. The tool object itself is not
                        // kept.
                        SystemMenuTool systemMenu = new SystemMenuTool(this.Toolbars[0], hSystemMenu, SystemMenuSource.ActiveMdiChild);

                        systemMenu.PopuplateMenu(false);
                    }
                }
                catch
                {
                    // do nothing
                }

                // Reads the static cache again after the attempt, so the result depends on whether
                // populating the menu filled it. It can still be null, for example when the
                // attempt threw.
                return SystemActionTool.CachedCloseWindowTooltip;
            }
        }

        internal EditorWithCombo ComboEditor
        {
            get
            {
                // Created once and hooked to the manager's editor events at creation, so every
                // tool that uses the shared combo editor gets the same event wiring.
                if (null == this.editorWithCombo)
                { // CUSTOM LOAD
                    this.editorWithCombo = new EditorWithCombo();

                    this.HookEditorEvents(this.editorWithCombo);
                }

                return this.editorWithCombo;
            }
        }

        internal UltraToolbarsManager ContainersMdiParentFormManager
        {
            // Returns null unless the container is a Form whose handle exists and that has an MDI
            // parent. In that case, FromForm supplies the parent form's manager.
            get
            {
                Form parentForm;

                // only form containers support mdi parents
                if (null == this.dockWithinContainer as Form ||
                    false == ((System.Windows.Forms.Control)this.dockWithinContainer).IsHandleCreated)
                    return null;

                // get the form's mdiparent so we can check the style there...
                parentForm = ToolbarsManagerUtilities.GetMdiParent(this.dockWithinContainer as Form);

                if (null == parentForm)
                    return null;

                return FromForm(parentForm);
            }
        }

        internal FormDisplayStyle CurrentFormDisplayStyle
        {
            get
            {
                return this.currentFormDisplayStyle;
            }
        }

        internal PopupControlBase CurrentPopupControl
        {
            get
            {
                // Popup controls are kept in opening order, so the last entry is the most recently
                // opened one. The as-cast yields null if that entry is not a PopupControlBase.
                if (this.popupControls == null || this.popupControls.Count < 1)
                    return null;

                return this.popupControls[this.popupControls.Count - 1] as PopupControlBase;
            }
        }

        internal IToolbarCustomizer CustomizeDialog
        {
            get
            {
                return this.customizeDialog;
            }
        }


        internal bool CustomizeDialogHasCapture
        {
            get
            {
                return this.customizeDialogHasCapture;
            }
        }

        internal ToolDragPointInfo ToolDragPointInfo
        {
            get
            {
                // Created on first access and then reused, so drag state persists across reads
                // until the field is replaced elsewhere.
                if (null == this.toolDragPointInfo)
                    this.toolDragPointInfo = new ToolDragPointInfo();

                return this.toolDragPointInfo;
            }
        }

        internal Cursor CustomizeToolCopyCursor
        {
            get
            {
                // The cursor is loaded once from an embedded resource. If the resource is missing,
                // the field stays null and the lookup is retried on every read.
                if (null == this.customizeToolCopyCursor)
                {
                    Type type = typeof(UltraToolbarsManager);
                    // The Type overload of GetManifestResourceStream scopes the resource name by
                    // the type's namespace, so the .cur file must be embedded under
                    // UltraToolbarsManager's namespace.
                    Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "CustomizeToolCopy.cur");
                    if (null != stream)
                    {
                        this.customizeToolCopyCursor = new Cursor(stream);
                        // The stream is closed once the Cursor has been built from it, and the
                        // cursor is kept for later use.
                        stream.Close();
                    }
                }
                    
    

                return this.customizeToolCopyCursor;
            }
        }

        internal Cursor CustomizeToolMoveCursor
        {
            get
            {
                // Loaded from its embedded resource the same way as the copy cursor, and stays
                // null if that resource is missing.
                if (null == this.customizeToolMoveCursor)
                {
                    Type type = typeof(UltraToolbarsManager);
                    Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "CustomizeToolMove.cur");
                    if (null != stream)
                    {
                        this.customizeToolMoveCursor = new Cursor(stream);
                        stream.Close();
                    }
                }
                    

                return this.customizeToolMoveCursor;
            }
        }

        internal Cursor CustomizeToolNoDropCursor
        {
            get
            {
                // Loaded lazily from its embedded resource, like the other customize cursors.
                if (null == this.customizeToolNoDropCursor)
                {
                    Type type = typeof(UltraToolbarsManager);
                    Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "CustomizeToolNoDrop.cur");
                    if (null != stream)
                    {
                        this.customizeToolNoDropCursor = new Cursor(stream);
                        stream.Close();
                    }
                }

                return this.customizeToolNoDropCursor;
            }
        }

        internal Cursor CustomizeToolResizeCursorEW
        {
            get
            {
                // Loaded lazily from its embedded resource, like the other customize cursors, for
                // east-west resizing.
                if (null == this.customizeToolResizeCursorEW)
                {
                    Type type = typeof(UltraToolbarsManager);
                    Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "CustomizeToolResizeEW.cur");
                    if (null != stream)
                    {
                        this.customizeToolResizeCursorEW = new Cursor(stream);
                        stream.Close();
                    }
                }

                return this.customizeToolResizeCursorEW;
            }
        }

        internal Cursor CustomizeToolResizeCursorNS
        {
            get
            {
                // Loaded lazily from its embedded resource, like the other customize cursors, for
                // north-south resizing.
                if (null == this.customizeToolResizeCursorNS)
                {
                    Type type = typeof(UltraToolbarsManager);
                    Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "CustomizeToolResizeNS.cur");
                    if (null != stream)
                    {
                        this.customizeToolResizeCursorNS = new Cursor(stream);
                        stream.Close();
                    }
                }

                return this.customizeToolResizeCursorNS;
            }
        }

        internal bool Customizing
        {
            get
            {
                return this.customizing;
            }
            set
            {
                this.customizing = value;
            }
        }

        internal Color DefaultBackColor
        {
            get
            {
                // Follows the container's current back color, so the default changes along with
                // the form. System control colors apply only when there is no container.
                if (null != this.dockWithinContainer)
                    return this.dockWithinContainer.BackColor;

                return System.Drawing.SystemColors.Control;
            }
        }

        internal Color DefaultForeColor
        {
            get
            {
                // Same fallback rule as DefaultBackColor, using the container's fore color or the
                // system control text color.
                if (null != this.dockWithinContainer)
                    return this.dockWithinContainer.ForeColor;

                return System.Drawing.SystemColors.ControlText;
            }
        }

        internal int DefaultToolBarPadding
        {
            get
            {
                // Office2000, Office2003, VisualStudio2005 and Office2007 resolve to 1 pixel of
                // padding. OfficeXP and any other style resolve to 0.
                switch (this.StyleResolved)
                {
                    case ToolbarStyle.Office2000:
                        return 1;
                    case ToolbarStyle.OfficeXP:
                        return 0;
                    case ToolbarStyle.Office2003:
                    case ToolbarStyle.VisualStudio2005:
                    case ToolbarStyle.Office2007:
                        return 1;
                    default:
                        return 0;
                }

                    
                
            }
        }

        internal static TransitionSettings DefaultTransitionSettings
        {
            get
            {
                // A single static instance is shared by all managers.
                return UltraToolbarsManager.defaultTransitionSettings;
            }
        }

        internal int DefaultFloatingToolBarPadding
        {
            get
            {
                return 0;
            }
        }

        internal IDesignerHost DesignerHost
        {
            get
            {
                // Resolved through the component's site on each access, so it is null whenever no
                // designer host service is available, as at run time.
                return this.GetService(typeof(IDesignerHost)) as IDesignerHost;
            }
        }

        internal Size DesignMiniToolbarButtonSize
        {
            get
            {
                // Size.Empty marks a size not yet computed. The size is measured from the
                // localized designer string once, unless the calculation itself returns an empty
                // size.
                if (designMiniToolbarButtonSize.IsEmpty)
                    designMiniToolbarButtonSize = this.CalculateDesignerButtonSize(SR.GetString("DesignMiniToolbar"));

                return designMiniToolbarButtonSize;
            }
        }

        internal bool DesignModeBeginInitCalled
        {
            get
            {
                return this.designModeBeginInitCalled;
            }
            set
            {
                // Only the first assignment has any effect, and the assigned value is never read:
                // any set marks the flag true and flags existing items as inherited.
                if (this.designModeBeginInitCalled == true)
                    return;

                // The flag is set before the collections are walked, so a nested assignment made
                // during the walk returns immediately.
                this.designModeBeginInitCalled = true;

                // Toolbars
                //
                if (toolbars != null && ((DisposableObjectCollectionBase)toolbars).Count > 0)
                {
                    // Each existing toolbar belongs to the ancestor form. Floating ones are taken
                    // out of their dock area.
                    this.hasInheritedToolbars = true;
                    
                    foreach (UltraToolbar toolbar in toolbars)
                    {
                        toolbar.Inherited = true;

                        // if the item is dockable then we have to remove it from its 
                        // current dock and make it floating
                        //
                        if (toolbar.DockedPosition == DockedPosition.Floating)
                            this.RemoveToolbarFromDockArea(toolbar);
                    } //end-for
                }

                // Ribbon
                //
                if (this.ribbon != null)
                    this.ribbon.MarkInheritedItems();

                // MiniToolbar
                //
                if (this.miniToolbar != null)
                    this.miniToolbar.Inherited = true;

                // Tools
                //
                if (tools != null && ((DisposableObjectCollectionBase)tools).Count > 0)
                {
                    // Tools are flagged both as inherited and as instance-inherited.
                    this.hasInheritedTools = true;

                    foreach (ToolBase tool in tools)
                    {
                        tool.Inherited = true;
                        tool.IsInstanceInherited = true;
                    }
                } // end-if

                // OptionSets
                //
                if (optionSets != null && ((DisposableObjectCollectionBase)optionSets).Count > 0)
                {
                    // Option sets only get the Inherited flag.
                    this.hasInheritedOptionSets = true;

                    foreach (OptionSet optionSet in optionSets)
                        optionSet.Inherited = true;
                }


                // A container that was already assigned at this point came from the ancestor form.
                if (this.dockWithinContainer != null)
                {
                    this.containerSetOnAncestorForm = true;
                }
            }
        }

        internal IDesignerEventService DesignerEventService
        {
            get
            {
                return this.GetService(typeof(IDesignerEventService)) as IDesignerEventService;
            }
        }

        internal bool DrawInsertionPointAtFarEnd
        {
            get
            {
                // Returns false whenever no tool is being dragged, even if the drag info object
                // still holds a stale value.
                if (false == IsToolBeingDragged())
                    return false;

                return this.ToolDragPointInfo.DrawInsertionPointAtFarEnd;
            }
        }

        internal bool DrawCaptionAsActive
        {
            get
            {
                // The force flag wins regardless of form activation. Otherwise the caption is
                // active exactly when IsFormActiveInternal is true.
                if (false != this.forceDrawCaptionAsActive)
                    return true;

                if (false == this.IsFormActiveInternal)
                    return false;

                return true;
            }
        }

        internal DropdownCloseupManager DropdownCloseupManager
        {
            get
            {
                // Created once with this manager as owner and reused for every later dropdown
                // close-up request.
                if (dropdownCloseupManager == null)
                    dropdownCloseupManager = new DropdownCloseupManager(this);

                return dropdownCloseupManager;
            }
        }


        /// <summary>
        /// Returns the instance of the <see cref="EmbeddableEditorOwnerBase"/> used
        /// to create valueobjects.
        /// </summary>
        internal EmbeddableEditorOwnerBase EmbeddableEditorOwner
        {
            get
            {
				// A single EditorOwner instance wrapping this manager is shared by every value
				// object created through it.
				if (null == this.editorOwner)
                    this.editorOwner = new UltraToolbarsManager.EditorOwner(this);
                return this.editorOwner;
            }
        }


        /// <summary>
        /// Determines whether office2007 toolbars and tools will actually be displayed in ribbon
        /// </summary>
        internal bool EnforceOffice2007Resolution
        {
            get
            {
                // True only when Office2007 UI compatibility is on and a ribbon exists and its
                // Visible property is set. Without a visible ribbon, Office2007 resolution is not
                // enforced.
                return
                    office2007UICompatibility &&
                    this.ribbon != null &&
                    this.ribbon.Visible;
            }
        }

        /// <summary>
        /// Returns the floating toolbar's border width
        /// </summary>
        internal int FloatingToolbarBorderWidthOuter
        {
            get
            {
                // used for the outer border
                return 2;
            }
        }

        /// <summary>
        /// Returns the floating toolbar's border width
        /// </summary>
        internal int FloatingToolbarBorderWidthInner
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns the floating toolbar's caption height
        /// </summary>
        internal int FloatingToolbarCaptionHeight
        {
            get
            {
                // cache the text height since we only need to check it once
                // each time the font changes
                if (this.floatingCaptionFontTextHeight < 1)
                {
                    // Values below 1 mean the height is not yet measured. "Wy" contains both a
                    // tall letter and a descender, so the measured height covers the full line,
                    // and it is reused while the field stays at 1 or more.
                    AppearanceData appData = new AppearanceData();
                    Size size = this.MeasureString(ref appData, this.FloatingCaptionFont, "Wy");

                    this.floatingCaptionFontTextHeight = size.Height;
                }

                // add some padding
                int height = this.floatingCaptionFontTextHeight;

                // Example: a text height of 13 gives a caption height of 17 for non-Office2000
                // styles and 14 for Office2000.
                if (this.IsNonOffice2000Style == true)
                    height += 4;
                else
                    height += 1;

                return height;
            }
        }

        /// <summary>
        /// Returns the bitmap to use when drawing the close button on the floating caption
        /// </summary>
        internal Image FloatingToolbarCloseButtonBitmap
        {
            get
            {
                return this.GetCachedBitmap(UltraToolbarsManager.CachedBitmapIndex.CloseWindow);
            }
        }

        /// <summary>
        /// Returns the timer used to fade in/out the floating toolbars caption
        /// </summary>
        internal System.Windows.Forms.Timer FloatingToolbarFadeTimer
        {
            get
            {
                // the fade timer 
                if (floatingToolbarFadeTimer == null)
                {
					// Created disabled, with its Tick handler attached once, so callers must
					// enable it explicitly to start fading.
					floatingToolbarFadeTimer = Infragistics.Win.Utilities.CreateTimer();
                    floatingToolbarFadeTimer.Tick += new EventHandler(this.OnFloatingToolbarFadeTimer);
                    floatingToolbarFadeTimer.Enabled = false;
                }

                // The interval is refreshed on every read and never drops below 250 ms. A fade
                // delay of 100 gives 250, and 400 stays 400.
                floatingToolbarFadeTimer.Interval = Math.Max(250, floatingToolbarFadeDelay);

                return floatingToolbarFadeTimer;
            }
        }

        internal FloatingToolbarWindowBase FloatingWindowBeingDragged
        {
            get
            {
                return this.floatingWindowBeingDragged;
            }
        }

        internal System.Collections.ArrayList FloatingWindows
        {
            get
            {
                if (this.floatingWindows == null)
                {
                    // Created on first access with room for ten windows. The list grows past that
                    // as needed.
                    this.floatingWindows = new ArrayList(10);
                }

                return this.floatingWindows;
            }
        }

        internal FontNameEditor FontEditor
        {
            get
            {
                if (null == this.fontEditor)
                { // CUSTOM LOAD
                    // ShowFontNamesInFont is copied only when the editor is created, so later
                    // changes to the manager's setting do not reach this instance through this
                    // getter.
                    this.fontEditor = new FontNameEditor();

                    this.HookEditorEvents(this.fontEditor);

                    // Set the ShowFontNamesInFont on the font name editor instance we
                    // just created.
                    //
                    this.fontEditor.ShowFontNamesInFont = this.ShowFontNamesInFont;
                }

                return this.fontEditor;
            }
        }


        /// <summary>
        /// Returns/sets whether DrawCaptionAsActive property always returns true
        /// </summary>
        internal bool ForceDrawCaptionAsActive
        {
            get
            {
                return this.forceDrawCaptionAsActive;
            }
            set
            {
                this.forceDrawCaptionAsActive = value;
            }
        }

        internal FormDisplayStyle FormDisplayStyleResolved
        {
            get
            {
                // Any of these conditions forces Standard: the rounded form cannot be initialized,
                // the manager is hidden, disposing or disposed, standard display is forced,
                // Standard was chosen explicitly, or the container is not a Form.
                if (this.CanInitializeRoundedForm == false ||
                    this.Visible == false ||
                    this.isDisposing == true ||
                    this.isDisposed == true ||
                    this.forceStandardDisplayStyle == true ||
                    this.formDisplayStyle == FormDisplayStyle.Standard ||
                    false == (this.dockWithinContainer is Form))
                    return FormDisplayStyle.Standard;

                // The MDI parent's manager is looked up before the branch below. It is null unless
                // the form has a handle and an MDI parent with its own manager.
                UltraToolbarsManager manager = this.ContainersMdiParentFormManager;

				// Visible is already known to be true here because of the early return above, so
				// this block always runs.
				if (this.Visible)
                {
                    // an explicitly set display style is used as it is
                    if (this.formDisplayStyle != FormDisplayStyle.Auto)
                        return this.formDisplayStyle;

                    // if the resolved mdi parent forms properties were changed we should use those
                    if (manager != null && manager.Visible)
                        return manager.FormDisplayStyleResolved;

                    // In Auto mode, with no visible parent manager, a visible ribbon decides the
                    // style from the form border. Example: a Sizable form gives RoundedResizing,
                    // and a FixedDialog form gives RoundedFixed.
                    if (this.ribbon != null && this.ribbon.VisibleResolved)
                    {
                        Form form = this.dockWithinContainer as Form;

                        // The dockWithinContainer is Form check above ensures that form is not
                        // null here.
                        switch (form.FormBorderStyle)
                        {
                            case FormBorderStyle.None:
                            case FormBorderStyle.FixedSingle:
                            case FormBorderStyle.Fixed3D:
                            case FormBorderStyle.FixedDialog:
                            case FormBorderStyle.FixedToolWindow:
                                return FormDisplayStyle.RoundedFixed;

                            case FormBorderStyle.Sizable:
                            case FormBorderStyle.SizableToolWindow:
                                return FormDisplayStyle.RoundedResizing;

                            default:
                                return FormDisplayStyle.RoundedFixed;
                        }
                    }
                }

                // Reached when the style is Auto and neither a visible parent manager nor a
                // visible ribbon applies.
                return FormDisplayStyle.Standard;
            }
        }

        internal MainMenu FormMainMenu
        {
            get
            {
                // Return the first main menu among the container's components.
                // 
                MainMenu menu, val = null;
                // Scans the component container in order and returns the first MainMenu found.
                try
                {
                    menu = null;
                    foreach (object component in Container.Components)
                    {
                        menu = component as MainMenu;

                        if (menu != null)
                        {
                            val = menu;
                            break;
                        }
                    }
                }
                catch
                {
                    // Any failure, including a missing Container, is reported as no menu rather
                    // than rethrown.
                    val = null;
                }
                return val;
            }
        }

        internal ToolBar[] FormToolbarControls
        {
            get
            {
                try
                {
                    // Returns null when there is no form, when no ToolBar controls are found, or
                    // when any exception occurs.
                    Form form = this.FindForm();

                    if (form == null)
                        return null;

                    // get all of the toolbar controls
                    ArrayList tbList = new ArrayList(5);

                    // Collects ToolBar controls starting from the form's top-level controls into
                    // tbList.
                    this.GetToolbarControls(tbList, form.Controls);

                    if (tbList.Count > 0)
                        return (ToolBar[])tbList.ToArray(typeof(ToolBar)) as ToolBar[];
                }
                catch
                {
                    // just bail on any errors
                    return null;
                }

                // An empty result is null, never a zero-length array.
                return null;
            }
        }

        internal System.Windows.Forms.FormWindowState CurrentFormWindowState
        {
            get
            {
                return this.cachedFormWindowState;
            }
        }

        internal bool HasBeenMergedAtLeastOnce
        {
            get
            {
                return this.hasBeenMergedAtLeastOnce;
            }
        }

        internal bool HasMdiParentManagerBeenSet
        {
            get
            {
                return this.hasMdiParentManagerBeenSet;
            }
        }

        internal bool HideNonRecentlyUsedItems
        {
            get
            {
                // Always-expanded menus and customize mode both show every item, regardless of the
                // stored flag. The setter stores the flag without these checks.
                if (this.AlwaysShowMenusExpandedResolved || this.Customizing)
                    return false;

                return hideNonRecentlyUsedItems;
            }

            set
            {
                hideNonRecentlyUsedItems = value;
            }
        }

        internal bool HideToolbarsResolved
        {
            get
            {
                // At design time the HideToolbars setting is used as set, so the MDI merge rule
                // below never hides toolbars in the designer.
                if (this.DesignMode)
                    return this.HideToolbars;

                Form form = FindForm();

                // if the child is being displayed in the mdi parent we're no longer
                // displaying toolbars from the child's manager
                if (form != null && form == this.DockWithinContainer)
                {
                    try
                    {
                        // MdiParent is read under an asserted UIPermission for all windows. If
                        // that raises a SecurityException, the catch falls through and the
                        // toolbars are not hidden.
                        new UIPermission( UIPermissionWindow.AllWindows ).Assert();

                        // Toolbars are hidden only for an MDI child form with a parent manager
                        // whose mergeable setting matches this one, because the parent then shows
                        // the merged toolbars.
                        if (form.MdiParent != null && null != this.MdiParentManagerInternal && this.IsMdiMerged)
                            return true;

                        return false;
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                }

                // Reached when the manager's form is not the dock container or the permission
                // check failed.
                return false;
            }
        }

        internal bool ImmediateToolTipDisplayMode
        {
            get
            {
                return this.immediateToolTipDisplayMode;
            }
            set
            {
                // Assigning false does not change the field here. It only starts
                // ToolTipDisplayModeDelayTimer with a 10 ms interval and returns.
                if (false == value)
                {
                    this.ToolTipDisplayModeDelayTimer.Interval = 10;
                    this.ToolTipDisplayModeDelayTimer.Enabled = true;
                    return;
                }

                // Turning immediate mode on re-displays the active tool's tooltip at once, if
                // there is an active tool.
                this.immediateToolTipDisplayMode = value;
                if (this.ActiveTool != null)
                    this.ActiveTool.DisplayToolTip();
            }
        }

        internal Rectangle InnerDockedControlsBounds
        {
            get
            {
                if ( this.DockWithinContainer == null )
                    return Rectangle.Empty;

                //the bounds of the container's client area
                System.Windows.Forms.Control parent = this.DockWithinContainer;

                // DisplayRectangle supplies fallback edges for every side that has no visible
                // docked control.
                Rectangle containerClientBounds = parent.DisplayRectangle;

                int left, top, right, bottom;

                // -1 means no docked control has set that edge yet. Only visible controls docked
                // Left, Right, Top or Bottom count, and Fill or undocked ones are ignored.
                left = right = top = bottom = -1;

                foreach ( System.Windows.Forms.Control ctl in parent.Controls )
                {
                    // we don't care about invisible controls
                    if ( ctl.Visible == false )
                        continue;

                    // For each side, the edge closest to the center wins. Example: Top controls
                    // ending at 25 and 30 give a top of 30, and Right controls starting at 480 and
                    // 460 give a right of 460.
                    switch ( ctl.Dock )
                    {
                        case DockStyle.Left:
                            if ( left == -1 || ctl.Right > left )
                                left = ctl.Right;
                            break;
                        case DockStyle.Right:
                            if ( right == -1 || ctl.Left < right )
                                right = ctl.Left;
                            break;
                        case DockStyle.Top:
                            if ( top == -1 || ctl.Bottom > top )
                                top = ctl.Bottom;
                            break;
                        case DockStyle.Bottom:
                            if ( bottom == -1 || ctl.Top < bottom )
                                bottom = ctl.Top;
                            break;
                    }
                }

                // Example: a 500x400 display area with only a top control ending at 30 and a left
                // control ending at 120 gives the rectangle from (120,30) to (500,400).
                if ( left == -1 )
                    left = containerClientBounds.Left;

                if ( right == -1 )
                    right = containerClientBounds.Right;

                if ( top == -1 )
                    top = containerClientBounds.Top;

                if ( bottom == -1 )
                    bottom = containerClientBounds.Bottom;

                return Rectangle.FromLTRB( left, top, right, bottom );
            }
        }

        internal bool Initialized
        {
            get
            {
                // Simply the inverse of Initializing, so both are false or true together only if
                // initializing changes between the two reads.
                return this.initializing == false;
            }
        }

        internal bool Initializing
        {
            get
            {
                return this.initializing;
            }
        }

        internal bool IsApplicationActive
        {
            get
            {
                return isApplicationActive;
            }
            set
            {
                // Only an actual change repaints the controls and marks the ribbon caption element
                // dirty, so repeated assignments of the same value cost nothing.
                if ( value != isApplicationActive)
                {
                    isApplicationActive = value;

                    this.InvalidateControls();

                    this.Ribbon.DirtyRibbonCaptionElement();
                }


            }
        }


        internal bool IsCustomizerToolbarManager
        {
            get
            {
                return this.isCustomizerToolbarManager;
            }
            set
            {
                this.isCustomizerToolbarManager = value;
            }
        }

        internal bool IsDisposed
        {
            get
            {
                return this.isDisposed;
            }
        }

        internal bool IsForceExitRequested
        {
            get
            {
                return this.isForceExitRequested;
            }
            set
            {
                this.isForceExitRequested = value;
            }
        }

        internal bool IsFormRounded
        {
            get
            {
                // Reads the cached CurrentFormDisplayStyle rather than FormDisplayStyleResolved. A
                // tabbed MDI child is never rounded, even with a rounded style.
                if ( this.CurrentFormDisplayStyle == FormDisplayStyle.Standard )
                    return false;

                if ( this.IsTabbedMdiChild )
                    return false;

                return true;
            }
        }

        internal bool IsInBeforeExitEditMode
        {
            get { return this.isInBeforeExitEditMode; }
        }

		internal bool IsInEditMode
		{
			get
            {
                ToolBase activeTool = this.ActiveTool;
				// True only when there is an active tool, it has an editor, and that editor
				// reports edit mode.
				return null != activeTool && null != activeTool.Editor && activeTool.Editor.IsInEditMode;
			}
		}

        internal bool IsInherited
        {
            get
            {
                // Without a site or an IInheritanceService, the manager is treated as not
                // inherited, which is the usual case at run time.
                if (null != this.Site)
                {
                    ISite site = this.Site;
                    IInheritanceService serv = (IInheritanceService)site.GetService(typeof(IInheritanceService));

                    if (null != serv)
                    {
                        InheritanceAttribute inheritAtt = (InheritanceAttribute)serv.GetInheritanceAttribute(this);

                        if (null != inheritAtt)
                        {
                            // Only InheritanceAttribute.Inherited counts. Other attribute values,
                            // such as read-only inheritance, return false.
                            if (inheritAtt.Equals(InheritanceAttribute.Inherited))
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

		internal bool IsInResize
		{
			get
			{
				return this.isInResize;
			}
		}

        internal bool IsMdiMerged
        {
            get
            {
                // A parent manager takes precedence over an active child manager. Merging is
                // considered in effect when both sides have the same MdiMergeable value, and with
                // neither manager present the result is false.
                if (this.mdiParentManager != null)
                    return this.mdiParentManager.MdiMergeable == this.mdiMergeable;
                else if (this.activeMdiChildManager != null)
                    return this.activeMdiChildManager.MdiMergeable == this.mdiMergeable;

                return false;
            }
        }


        internal bool IsMergingMdiChild
        {
            get
            {
                return this.isMergingMdiChild;
            }
        }


        internal bool IsNonOffice2000Style
        {
            get
            {
                return this.StyleResolved != ToolbarStyle.Office2000;
            }
        }


        internal bool IsTabbedMdi
        {
            get
            {
                // A child with a known parent manager defers entirely to that manager's answer.
                if ( null != this.mdiParentManager )
                    return this.mdiParentManager.IsTabbedMdi;

                // when the container is a form, check its mdi parent form for a
                // tabbed mdi manager
                Infragistics.Win.UltraWinTabs.ITabbedMdiManager tabbedMdiManager = null;

                if ( null != this.dockWithinContainer )
                {
                    // Starts from this manager's form. For an MDI child it moves up to the MDI
                    // parent, and the tabbed MDI manager is looked up only on an MDI container.
                    Form form = this.FindForm();
                
                    if ( form != null && form.IsMdiChild )
                        form = form.MdiParent;
    
                    if ( form != null && form.IsMdiContainer )
                        tabbedMdiManager = Infragistics.Win.UltraWinTabs.MdiParentManager.GetTabbedMdiManager( form );
                }

                // cache the reference for future queries
                if ( tabbedMdiManager != this.tabbedMdiManager )
                {
                    // When the found manager differs from the cached one, the EnabledChanging and
                    // EnabledChanged handlers move from the old manager to the new one, so events
                    // never arrive from a stale manager. Removal with a new delegate works because
                    // delegates compare equal by target and method.
                    if ( this.tabbedMdiManager != null )
                    {
                        this.tabbedMdiManager.EnabledChanging -= new EventHandler(this.OnTabbedMdiManagerEnabledChanging );
                        this.tabbedMdiManager.EnabledChanged -= new EventHandler(this.OnTabbedMdiManagerEnabledChanged );
                    }

                    this.tabbedMdiManager = tabbedMdiManager;

                    if ( this.tabbedMdiManager != null )
                    {
                        this.tabbedMdiManager.EnabledChanging += new EventHandler(this.OnTabbedMdiManagerEnabledChanging );
                        this.tabbedMdiManager.EnabledChanged += new EventHandler(this.OnTabbedMdiManagerEnabledChanged );
					}
                }

                // Tabbed MDI is in effect only when a tabbed MDI manager was found and is enabled.
                return this.tabbedMdiManager != null && this.tabbedMdiManager.Enabled;
            }
        }


        internal bool IsTabbedMdiChild
        {
            get
            {
                Form form = this.dockWithinContainer as Form;

                if ( null == form )
                    return false;

                // Needs both a Form container that is an MDI child and an active tabbed MDI setup,
                // as resolved by IsTabbedMdi.
                return form.IsMdiChild && this.IsTabbedMdi;
            }
        }


        internal bool IsToolbarListMenuAgentOpen
        {
            // False when no toolbar list menu agent has been created.
            get { return null != toolbarListMenuAgent && this.toolbarListMenuAgent.IsOpen; }
        }


        internal int LastNCHitTestCode
        {
            get
            {
                return this.lastNCHitTestCode;
            }
            set
            {
                this.lastNCHitTestCode = value;
            }
        }


        internal bool LeftButtonDownOnMenuItem
        {
            get
            {
                return this.leftButtonDownOnMenuItem;
            }
            set
            {
                this.leftButtonDownOnMenuItem = value;
            }
        }
        

        /// <summary>
        /// Returns true while loading settings.
        /// </summary>
        internal bool Loading
        {
            get
            {
                // Returns the loading flag as stored, without checking any other state.
                return this.loading;
            }
        }

		internal int LoadVersion
		{
			get
			{
				// Returns the stored load version field unchanged.
				return this.loadVersion;
			}
		}


    }

    #endregion //UltraToolbarsManager Class
}
