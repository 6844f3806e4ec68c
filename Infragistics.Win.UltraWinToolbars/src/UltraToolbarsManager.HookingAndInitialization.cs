using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars.Design;

using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.Security.Permissions;
using System.Security;

using System.Resources;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabs;

using Microsoft.Win32;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Provides toolbars(a container for different tools), menus, dockable and floating palettes, and more, all with a multitude 
	/// of configurable settings and options.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, System.Windows.Forms.IMessageFilter, IImageListProvider, IPopupItemProvider, IToolsCollectionOwner, IToolbarsManager, IExtenderProvider, ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region Private Vars

		#region Editor-Related Vars

		/// <summary>
		/// Each call adds one more set of handlers. Dropdown-related events are hooked only for
		/// editors that support a dropdown.
		/// </summary>
		internal void HookEditorEvents( EmbeddableEditorBase editor )
		{
			editor.AfterEnterEditMode	+= new EventHandler(this.OnEditor_AfterEnterEditMode);
			editor.AfterExitEditMode	+= new EventHandler(this.OnEditor_AfterExitEditMode);
			editor.BeforeEnterEditMode	+= new CancelEventHandler(this.OnEditor_BeforeEnterEditMode);
			editor.KeyDown				+= new KeyEventHandler(this.OnEditor_KeyDown);
			editor.KeyPress				+= new KeyPressEventHandler(this.OnEditor_KeyPress);
			editor.KeyUp				+= new KeyEventHandler(this.OnEditor_KeyUp);
			editor.ValueChanged			+= new EventHandler(this.OnEditor_ValueChanged);
            editor.BeforeExitEditMode   += new BeforeExitEditModeEventHandler(this.OnEditor_BeforeExitEditMode);

			if ( editor.SupportsDropDown )
			{
				editor.BeforeDropDown		+= new CancelEventHandler(this.OnEditor_BeforeDropDown);
				editor.AfterDropDown		+= new EventHandler(this.OnEditor_AfterDropdown);
				editor.AfterCloseUp			+= new EventHandler(this.OnEditor_AfterCloseup);
				editor.SelectionChanged		+= new EventHandler(this.OnEditor_SelectionChanged);
			}
		}

		#endregion // Editor-Related Vars

		#region Form-Related Vars

		/// <summary>
		/// Does nothing during initialization. Old handlers are always unhooked first, so calling
		/// this again never attaches the same handler twice.
		/// </summary>
		private void HookFormEvents()
		{
			if ( this.initializing )
				return;

			ContainerControl newFormParent = this.FindContainer();

			this.UnhookFormEvents();

			hookedContainerControl = newFormParent;

			if ( this.dockWithinContainer != null )
				this.dockWithinContainer.Resize += new EventHandler(this.OnDockWithinContainerResized);

			if ( newFormParent != null )
			{
				newFormParent.Layout		+= new LayoutEventHandler(this.OnFormLayout);
				newFormParent.Move			+= new EventHandler(this.OnFormMove);
				newFormParent.Resize		+= new EventHandler( this.OnFormResize );
				newFormParent.Paint			+= new PaintEventHandler( this.OnFormPaint );
				newFormParent.ParentChanged += new EventHandler(this.OnFormParentChanged);
			}

			if ( newFormParent is Form )
			{
				Form newForm = newFormParent as Form;

				newForm.Activated			+= new EventHandler(this.OnFormActivated);
				newForm.Closed				+= new EventHandler(this.OnFormClosed);
				newForm.Deactivate			+= new EventHandler(this.OnFormDeactivate);
				newForm.MdiChildActivate	+= new EventHandler( this.OnFormMdiChildActivated );
				newForm.MenuStart			+= new EventHandler( this.OnFormMenuStart );
				newForm.SizeChanged			+= new EventHandler( this.OnFormSizeChanged );
				newForm.LocationChanged     += new EventHandler( this.OnFormLocationChanged );
				newForm.Disposed			+= new EventHandler( this.OnFormDisposed );
				newForm.Load				+= new EventHandler( this.OnModalFormLoad );
				newForm.TextChanged			+= new EventHandler( this.OnFormTextChanged );

				// The assert is needed to read MdiParent. If a SecurityException is thrown, MDI
				// parent events are not hooked and the rest of the setup stands.
				try
				{
					UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
					permission.Assert();				
				
					if ( newForm.MdiParent != null )
						this.HookMdiParentEvents( newForm.MdiParent );
				
					// OK to revert assert.
					System.Security.CodeAccessPermission.RevertAssert();									
				}
				catch (System.Security.SecurityException)
				{
				}

				// The starting window state is cached so later resize handling can tell when the
				// state changes.
				this.cachedFormWindowState	= newForm.WindowState;
			}
		}

		/// <summary>
		/// Unhooks the previous child before hooking the new one. Passing null only unhooks it.
		/// </summary>
		private void HookActiveMdiChildEvents( Form activeMdiChild )
		{
			this.UnhookActiveMdiChildEvents();

			if ( activeMdiChild != null )
			{
				activeMdiChild.Resize += new EventHandler(this.OnActiveMdiChildResize);
				activeMdiChild.Disposed += new EventHandler(this.OnActiveMdiChildDisposed);
                activeMdiChild.Closed += new EventHandler(this.OnActiveMdiChildClosed);

				this.hookedActiveMdiChild = activeMdiChild;
			}
		}

		/// <summary>
		/// The field is assigned even when form is null, so unhooking later always matches what was
		/// hooked.
		/// </summary>
		private void HookEndInitForm( Form form )
		{
			this.UnhookEndInitForm();

			this.hookedEndInitForm = form;

			if ( form != null )
			{
				form.Load += new EventHandler(this.OnFormLoad);
				form.HandleCreated += new EventHandler(this.OnFormHandleCreated);
				form.MdiChildActivate += new EventHandler( this.OnFormMdiChildActivated );

				try
				{
                    UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
					permission.Assert();				

					this.HookMdiParentEvents( form.MdiParent );
				}
				catch (System.Security.SecurityException)
				{
				}
			}
		}

		private void HookEndInitUserControl( UserControl userControl )
		{
			this.UnhookEndInitUserControl();

			this.hookedUserControl = userControl;

			if ( userControl != null )
				userControl.Load += new EventHandler(this.OnFormLoad);
		}

		/// <summary>
		/// Activation, deactivation and child activation of the MDI parent all go to the same
		/// handler.
		/// </summary>
		private void HookMdiParentEvents( Form mdiParent )
		{
			this.UnhookMdiParentEvents();

			if ( mdiParent != null )
			{
				this.hookedMdiParent = mdiParent;
				this.hookedMdiParent.MdiChildActivate += new EventHandler(this.OnMdiParentFormActivationChanged);
				this.hookedMdiParent.Activated += new EventHandler(this.OnMdiParentFormActivationChanged);
				this.hookedMdiParent.Deactivate += new EventHandler(this.OnMdiParentFormActivationChanged);
			}
		}

		/// <summary>
		/// Only one owned form is tracked at a time. Its Deactivate handler is removed before
		/// another form takes its place, and the manager's own form is never tracked.
		/// </summary>
		private void HookOwnedFormDeactivateEvent()
		{
			if ( this.IsFormActiveInternal )
			{    
				try
				{
					Form activeForm = ToolbarsManagerUtilities.ActiveForm;

					if ( activeForm != null && 
						activeForm != this.activeOwnedForm &&
						activeForm != this.FindForm() )
					{
						if ( this.activeOwnedForm != null )
							this.activeOwnedForm.Deactivate -= new EventHandler( this.OnOwnedFormDeactivate );

						this.activeOwnedForm = activeForm;
						this.activeOwnedForm.Deactivate += new EventHandler( this.OnOwnedFormDeactivate );
					}
				}
				catch (System.Security.SecurityException)
				{
				}
			}
		}

		
		#endregion // Form-Related Vars


		#endregion // Private Vars
		

		#region methods

		#region Private Methods

		#region HookupAllSubObjects

		/// <summary>
		/// Each tool becomes the root of its shared properties before the toolbars hook up their
		/// tool instances. The mini toolbar and the ribbon are outside the Toolbars collection and
		/// are hooked separately.
		/// </summary>
		private void HookupAllSubObjects()
		{
			ToolEnumerator toolEnumerator = this.Tools.GetEnumerator( );
			
			while ( toolEnumerator.MoveNext() )
			{
				// each tool is set up as the root of its shared properties
				//
				ToolBase tool = toolEnumerator.Current;
				
				tool.SharedProps.InternalSetRootTool(tool);

				// notify the tool that the toolbarmanager it belongs to has finished initialization.  
				//
				tool.OnToolbarsManagerInitialized();
			}

			// loop through all the toolbars and hook them up.
			Infragistics.Win.UltraWinToolbars.ToolbarsCollection.ToolbarEnumerator toolbarEnumerator = this.Toolbars.GetEnumerator();
			while (toolbarEnumerator.MoveNext())
			{
				UltraToolbar toolbar = toolbarEnumerator.Current;
				toolbar.HookupTools();
			}

            // the mini toolbar is not contained within the Toolbars collection.
            if (this.HasMiniToolbar)
                this.MiniToolbar.HookupTools();

			if (this.HasRibbon)
				this.Ribbon.HookupAllSubObjects();
		}

		#endregion HookupAllSubObjects

		#region HookupDeserializedObjects

		/// <summary>
		/// Deserialized appearance holders need the Appearances collection and the change handler
		/// before anything else resolves appearances. Option sets, tools, merged tools and toolbars
		/// are then initialized in that order.
		/// </summary>
		private void HookupDeserializedObjects()
		{
			if (this.appearanceHolder != null)
			{
				this.appearanceHolder.Collection = this.Appearances;
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.dockAreaAppearanceHolder != null)
			{
				this.dockAreaAppearanceHolder.Collection = this.Appearances;
				this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.dockAreaVerticalAppearanceHolder != null)
			{
				this.dockAreaVerticalAppearanceHolder.Collection = this.Appearances;
				this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.horizontalToolbarGrabHandleAppearanceHolder != null)
			{
				this.horizontalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
				this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.verticalToolbarGrabHandleAppearanceHolder != null)
			{
				this.verticalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
				this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if ( this.menuSettings != null )
				this.menuSettings.Initialize(this);

			if ( this.toolbarSettings != null )
				this.toolbarSettings.Initialize(this);

			// Popup menus in the merged tools hook their child tools' shared properties before the
			// menu itself becomes a root.
			if ( this.mergedTools != null )
			{
				ToolEnumerator toolEnumerator = mergedTools.GetEnumerator();
			
				while ( toolEnumerator.MoveNext() )
				{
					// each tool is set up as the root of its shared properties
					//
					ToolBase tool = toolEnumerator.Current;

					PopupMenuTool menu = tool as PopupMenuTool;
					if ( menu != null )
						menu.HookupToolsSharedProps();

					tool.SharedProps.InternalSetRootTool(tool);
				}

			}
			
			// hookup the option sets
			this.OptionSets.Initialize(this);

			// hookup the tools
			this.Tools.Initialize(this);

			this.MergedTools.Initialize(this);

			// hookup the toolbars
			this.Toolbars.Initialize(this);

			if ( this.ribbon != null )
				this.ribbon.Initialize(this);

			this.HookupAllSubObjects();
			
			// if mdimerge is enabled...
			//
			if ( null != this.ActiveMdiChildManager && this.IsMdiMerged )
				this.MergeMdiChild( this.ActiveMdiChildManager );

			this.Toolbars.AddToolbarsToDockAreas();
		}

		#endregion HookupDeserializedObjects

		#region Initialize

		/// <summary>
		/// Failures while subscribing to system preference changes are ignored so construction can
		/// go on.
		/// </summary>
		private void Initialize()
		{
			try
			{
				InitUserPreferenceChanged();
			}
			catch
			{
			}
		}

		#endregion Initialize

		#region InitializeDockWithinContainer

		/// <summary>
		/// Assigning the same container again does nothing, so the container is not registered
		/// twice and its events are not rehooked.
		/// </summary>
		private void InitializeDockWithinContainer( Control newDockWithinContainer )
		{
			if ( this.dockWithinContainer == newDockWithinContainer )
				return;

			// When the DockWithinContainer is set, the dock area parent is registered
			// with the docking area manager.
			this.dockWithinContainer = newDockWithinContainer;

			// In design mode the container's type is stored, or null when there is no container.
			if ( this.IsDesignMode )
				dockWithinContainerBaseType = newDockWithinContainer == null ? null : newDockWithinContainer.GetType();

			DockingAreaManager.RegisterDockingAreaParent( dockWithinContainer );
			this.HookComponentChangeService();
			this.HookFormEvents();

			if ( this.IsDesignMode )
				this.VerifyDesignerDesignModeState();
		}

		#endregion InitializeDockWithinContainer

		#region InitializeDockAreaToolbars

		/// <summary>
		/// The flag is set before toolbars are added. Graphics caching is always ended in finally,
		/// even if adding a toolbar throws.
		/// </summary>
		private void InitializeDockAreaToolbars()
		{
			try
			{
				Infragistics.Win.DrawUtility.BeginGraphicsCaching( );
				
				this.dockAreaToolbarsInitialized = true;

				// Walks DockedPosition values 0 to 4 by casting the loop index.
				for ( int i = 0; i < 5; i++ )
					this.AddToolbarsToDockArea( ( DockedPosition )i );

				// We need to reparent all the hosted toolbars in the task panes.
				// 
				foreach ( FloatingToolbarWindowBase floatingWindow in this.FloatingWindows )
				{
					// Task pane toolbars host controls, which must be reparented into their
					// floating window's dock area.
					if ( floatingWindow.Toolbar is UltraTaskPaneToolbar )
						floatingWindow.DockArea.ReparentContainedControls( true );
				}
			}
			finally
			{
				Infragistics.Win.DrawUtility.EndGraphicsCaching( );
			}
		}

		#endregion InitializeDockAreaToolbars

		#region InitializeFrom

		/// <summary>
		/// For each sub-object, the handler is removed from the old object before the new one is
		/// assigned, and added only when the new one is not null. A replaced object then no longer
		/// raises change notifications here.
		/// </summary>
		private void InitializeFrom( UltraToolbarsStreamer uts )
		{
			if ( null != this.appearances )
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.appearances = uts.appearances;

			if ( null != uts.appearances )
			{
				this.appearances.Initialize( this );
				this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if ( null != this.appearanceHolder )
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.appearanceHolder = uts.appearanceHolder;
			if ( null != uts.appearanceHolder )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.dockAreaAppearanceHolder )
				this.dockAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.dockAreaAppearanceHolder = uts.dockAreaAppearanceHolder;
			if ( null != uts.dockAreaAppearanceHolder )
				this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.dockAreaVerticalAppearanceHolder )
				this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.dockAreaVerticalAppearanceHolder = uts.dockAreaVerticalAppearanceHolder;
			if ( null != uts.dockAreaVerticalAppearanceHolder )
				this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.horizontalToolbarGrabHandleAppearanceHolder )
				this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.horizontalToolbarGrabHandleAppearanceHolder = uts.horizontalToolbarGrabHandleAppearanceHolder;
			if ( null != uts.horizontalToolbarGrabHandleAppearanceHolder )
				this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.horizontalToolbarGrabHandleWidth	= uts.horizontalToolbarGrabHandleWidth;
			this.verticalToolbarGrabHandleHeight	= uts.verticalToolbarGrabHandleHeight;

			if ( null != this.verticalToolbarGrabHandleAppearanceHolder )
				this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.verticalToolbarGrabHandleAppearanceHolder = uts.verticalToolbarGrabHandleAppearanceHolder;
			if ( null != uts.verticalToolbarGrabHandleAppearanceHolder )
				this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.alwaysShowMenusExpanded = uts.alwaysShowMenusExpanded;

			this.floatingToolbarFadeDelay = uts.floatingToolbarFadeDelay;
			this.imageTransparentColor = uts.imageTransparentColor;
			this.lockToolbars = uts.lockToolbars;
			this.mdiMergeable = uts.mdiMergeable;
			this.menuAnimationStyle = uts.menuAnimationStyle;

			if ( null != this.menuSettings )
				this.menuSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.menuSettings = uts.menuSettings;
			if ( null != uts.menuSettings )
				this.menuSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.mergedTools )
				this.mergedTools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.mergedTools = uts.mergedTools;
			if ( null != uts.mergedTools )
				this.mergedTools.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.optionSets )
				this.optionSets.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.optionSets = uts.optionSets;
			if ( null != uts.optionSets )
				this.optionSets.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.rightAlignedMenus = uts.rightAlignedMenus;
			this.showFontNamesInFont = uts.showFontNamesInFont;
			this.showFullMenusDelay = uts.showFullMenusDelay;
			this.showMenuShadows = uts.showMenuShadows;
			this.showQuickCustomizeButton = uts.showQuickCustomizeButton;
			this.showShortcutsInToolTips = uts.showShortcutsInToolTips;
			this.showToolTips = uts.showToolTips;
			this.office2007UICompatibility = uts.office2007UICompatibility;
			this.style = uts.style;
			// Style was replaced, so the cached resolved style must be recomputed.
			this.ResetCachedResolvedStyle();

			if ( null != this.toolbars )
				this.toolbars.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.toolbars = uts.toolbars;
			if ( null != uts.toolbars )
				this.toolbars.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.toolbarSettings )
				this.toolbarSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.toolbarSettings = uts.toolbarSettings;
			if ( null != uts.toolbarSettings )
				this.toolbarSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.tools )
				this.tools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.tools = uts.tools;
			if ( null != uts.tools )
				this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.useLargeImagesOnMenu = uts.useLargeImagesOnMenu;
			this.useLargeImagesOnToolbar = uts.useLargeImagesOnToolbar;
			this.runtimeCustomizationOptions = uts.runtimeCustomizationOptions;
			this.toolTipDisplayStyle = uts.toolTipDisplayStyle;
			this.transitionAreas = uts.transitionAreas;
			this.autoGenerateKeyTips = uts.autoGenerateKeyTips;

			if ( null != this.ribbon )
				this.ribbon.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.ribbon = uts.ribbon;
			if ( null != uts.ribbon )
				this.ribbon.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.formDisplayStyle = uts.formDisplayStyle;

			if ( null != this.miniToolbar )
				this.miniToolbar.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.miniToolbar = uts.miniToolbar;
			if ( null != uts.miniToolbar )
				this.miniToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion InitializeFrom

		#region InitializeSystemMenu

		internal void InitializeSystemMenu( IntPtr hMenu )
		{
			this.InitializeSystemMenu( hMenu, 
								this.ActiveMdiChildForm, 
								 ref this.systemMenu, 
								 ref this.systemMenuImage, 
								 ref this.systemMenuImageStream,
								 this.SystemMenuToolbar,
								 SystemMenuSource.ActiveMdiChild );

		}

		/// <summary>
		/// Every call disposes the previous image and closes its stream, even when there is no
		/// system menu toolbar. The ref parameters let the caller's fields be rebuilt in place.
		/// </summary>
		private void InitializeSystemMenu( IntPtr hMenu, System.Windows.Forms.Form form, 
										ref SystemMenuTool systemMenu, 
										ref Image systemMenuImage, 
										ref Stream systemMenuImageStream,
										UltraToolbarBase systemMenuToolbar,
										SystemMenuSource menuSource )
		{
			// Dispose and re-create everything each time this is called.
			if ( null != systemMenuImage )
			{
				systemMenuImage.Dispose();
				systemMenuImage = null;
			}
			if ( null != systemMenuImageStream )
			{
				systemMenuImageStream.Close();
				systemMenuImageStream = null;
			}

			if ( null == systemMenuToolbar )
				return;
				
			Icon icon = form.Icon;

			if ( icon != null )
			{
				// determine the size of the image to use
				//
				Size iconSize;

				if ( systemMenuToolbar != null )
					iconSize = systemMenuToolbar.UseLargeImagesResolved ? ImageSizeLarge : ImageSizeSmall;
				else
					iconSize = this.ImageSizeToolbarResolved;

				try
				{
					bool success = true;

					// Icons already at the toolbar's image size (ImageSizeLarge or ImageSizeSmall)
					// skip scaling and go straight to the stream path below.
					if ( icon.Size != iconSize )
					{
						// Catch the exception that occurs when we try to scale
						// the icon and fallback on other methods.
						//
						try
						{
							Icon toolbarIcon = new Icon(icon, iconSize);

							// If the resized icon really has a different size, its bitmap is used
							// and the stream path is skipped. If the constructor returned the same
							// size, success stays true and the icon goes through the stream.
							if ( toolbarIcon.Size != icon.Size )
							{
								systemMenuImage = toolbarIcon.ToBitmap( );
								success = false;
							}

							// don't dispose the original icon
							//
							if (toolbarIcon != icon)
								toolbarIcon.Dispose();

						}
						catch{}
					}

					// The memory stream is kept in a field and not closed here because an Image
					// made by Image.FromStream needs its stream open for as long as the image is
					// used.
					if ( success == true )
					{
						// create the output stream
						systemMenuImageStream = new MemoryStream();

						// write the icon to the stream
						icon.Save(systemMenuImageStream);

						// rewind the stream so it can be read
						systemMenuImageStream.Position = 0;

						try
						{
							// create the bitmap from the input stream
							systemMenuImage = Image.FromStream( systemMenuImageStream );
						}
						catch (Exception)
						{
							// the stream could not be read, so close it
							systemMenuImageStream.Close();
							systemMenuImageStream = null;

							Icon iconToUse = null;
							
							// If the icon size is larger than 16px wide, try to extract a 16x16 image from the icon.
							//
							if ( icon.Size.Width > 16 )
							{
								try
								{
									iconToUse = new Icon( icon, new Size( 16, 16 ) );
								}
								catch{}
							}

							if ( iconToUse != null )
							{
								systemMenuImage = iconToUse.ToBitmap();
								iconToUse.Dispose();
							}
							else
							{
								systemMenuImage = icon.ToBitmap();
							}
						}
					}
				}
				catch{}
			}

			// The existing tool is kept when it already belongs to this toolbar and wraps the same
			// menu handle. The finally block still assigns the new image and dirties the elements
			// on that early return.
			try
			{
				// Only replace the system menu if we need to.
				//
				if( null != systemMenu &&
					systemMenu.OwnerInternal == systemMenuToolbar &&
					systemMenu.Handle == hMenu )
					return;

				// create tool
				//
				systemMenu = new SystemMenuTool( systemMenuToolbar, hMenu, menuSource );
				systemMenu.PopuplateMenu( false );
			}
			finally
			{
				// The image is set regardless in case the existing system menu tool is kept.
				//
				if ( systemMenu != null )
				{
					// With no icon image, the cached default form bitmap is shown instead, so the
					// menu tool always has a small image.
					if ( systemMenuImage != null )
					{
						systemMenu.SharedProps.AppearancesSmall.Appearance.Image = systemMenuImage;
					}
					else
					{
						// set the small system menu icon to the default system
						// menu icon.
						//
						systemMenu.SharedProps.AppearancesSmall.Appearance.Image = this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.DefaultForm );
					}
				}

				this.DirtyChildElements();
			}
		}

		#endregion InitializeSystemMenu

		#region InitUserPreferenceChanged

		/// <summary>
		/// The handler is kept in a field so the same delegate can be removed later. SystemEvents
		/// is static and holds a reference to this manager until the handler is removed.
		/// </summary>
		private void InitUserPreferenceChanged( )
		{
			this.userPreferenceChangedHandler = new UserPreferenceChangedEventHandler( this.OnUserPreferenceChanged );
			SystemEvents.UserPreferenceChanged += this.userPreferenceChangedHandler;
		}

		#endregion InitUserPreferenceChanged

		#region InternalSetActiveMdiChildManager

		private void InternalSetActiveMdiChildManager(UltraToolbarsManager newActiveMdiChildManager, bool calledFromMdiChildActivate)
		{
			// Pass along a default value.
			//
			this.InternalSetActiveMdiChildManager(newActiveMdiChildManager, calledFromMdiChildActivate, false);
		}

		/// <summary>
		/// Switches the merged MDI child manager. Edit mode and popups end first, the old child's
		/// tools are disconnected, and the new child's tools are merged. hasBeenMergedAtLeastOnce
		/// is set up front and restored in finally when no manager is active before or after.
		/// </summary>
		private void InternalSetActiveMdiChildManager(UltraToolbarsManager newActiveMdiChildManager, bool calledFromMdiChildActivate, bool remergeIfUnchanged)
		{
			UltraToolbarsManager prevActiveManager = this.activeMdiChildManager;
			bool wasChanged = false;

			bool prevHasBeenMerged = this.hasBeenMergedAtLeastOnce;

			this.hasBeenMergedAtLeastOnce = true;

			Form dockWithinForm = this.FindForm( );
			Form activeMdiChild = null;

			if ( dockWithinForm != null && dockWithinForm.IsMdiContainer )
			{
				activeMdiChild = dockWithinForm.ActiveMdiChild;

				// The MDI parent's load processing is run now if the Load event hasn't done it
				// yet, so merging never starts on an unloaded parent.
				if ( false == this.formLoadProcessingDone )
					this.OnFormLoad( dockWithinForm, EventArgs.Empty );
			}

			try
			{
				// Edit mode ends and popups close before any merged tools are removed, so no
				// editor or dropdown stays open on a tool that is about to be disconnected.
				ForceExitEditMode();

				// close popups
				PopupManager.CloseAllPopups( );

				{
					this.toolOwnerWithCapture = null;

					// if there's a current MdiChildToolbar already registered...
					//
					if ( null != this.activeMdiChildManager )
					{
						// If this method is called not from MdiChildActivate, then
						// the way it was called was either from ctor or Initialization
						// of the MdiChildManager or because we're disconnecting or removing
						// the mdi child manager. If this method was not called from MdiChildActivate
						// then we should disconnect the merged tools becaues one of the before-mentioned
						// things was done. Otherwise, if it was MdiChildActivate and MdiMergeable was
						// true, then remove the merged tools too.
						//
						if ( false == calledFromMdiChildActivate || this.mdiMergeable )
						{
							// Disconnect the currently merged mditoolbars from the current tools
							//
							this.DisconnectMergedTools();

							// The old child's layout was suspended while it was merged, so it is
							// resumed here to keep the suspend and resume calls paired.
							Form mdiChildForm = activeMdiChildManager.FindForm();

							if ( mdiChildForm != null )
							{
								// Since we're suspending the layout on the mdi form we need to
								// resume it
								mdiChildForm.ResumeLayout( true );
							}

							// The child-to-parent link is cleared only when the old child form is
							// gone or is no longer an MDI child.
							if ( null == mdiChildForm || null == mdiChildForm.MdiParent )
							{
								// clear the link from us to the old mdi parent
								activeMdiChildManager.InternalSetMdiParentManager( null );
							}


							// When merging is off on either side, the old child's floating
							// toolbars are shown only if this manager's form is not an MDI
							// container.
							if ( !this.MdiMergeable || !activeMdiChildManager.MdiMergeable )
							{
								// hide the floating toolbars
								activeMdiChildManager.ShowFloatingWindows( dockWithinForm == null || false == dockWithinForm.IsMdiContainer );
							}


							if ( null != activeMdiChildManager.DockWithinContainer )
								activeMdiChildManager.DirtyAllElements();

							this.activeMdiChildManager = null;

							wasChanged = true;
						}
					}

					// When not called from MdiChildActivate, the passed manager is taken as is. On
					// activation it is looked up from the active child form and dropped if that
					// manager isn't mergeable.
					if ( false == calledFromMdiChildActivate )
					{
						// alwats use the new one when calling this method because this method would only
						// be called directly from the Ctor or Control.set_MdiChildToolbarManager which means
						// we can use that value
						//
						activeMdiChildManager = newActiveMdiChildManager;
					}
					else
					{
						// If this method was called from OndockWithinFormMDIChildActivate, then the value to assign
						// to this.MdiChildToolbar is completely dependent on whether the active mdi child
						// form has a manager assocaited with it. It could be null or it could be a new manager.
						//
						if ( null != activeMdiChild )
						{
							if ( true == this.MdiMergeableResolved )
							{
								activeMdiChildManager = UltraToolbarsManager.FromForm( activeMdiChild );

								// because the form may have a manager but it is the same
								// manager was the parent then don't connect it
								//
								if ( null != activeMdiChildManager && 
									false == activeMdiChildManager.MdiMergeableResolved )
								{
									activeMdiChildManager = null;
								}
							}
						}
						else
						{
							// No active MDI child remains, so the menus are restored and the
							// system menu toolbar is rebuilt. The finally block still runs and
							// dirties the elements if a manager was disconnected above.
							this.SetNonManagedActiveMdiChildForm( null );

							this.RestoreMenus();

							UltraToolbarBase systemMenuToolbarInner = this.SystemMenuToolbar;

							if ( null != systemMenuToolbarInner )
							{
								UIElement toolbarUIElement = systemMenuToolbarInner.UIElement;

								if ( null != toolbarUIElement )
									toolbarUIElement.DirtyChildElements( true );
							}
							return;
						}
					}

					// if there's no mditoolbarsmanager set the NonManagedActiveMdiChild
					//
					if ( null == this.activeMdiChildManager )
					{
						this.SetNonManagedActiveMdiChildForm( activeMdiChild );
						this.CheckMdiChildWindowState( );
						return;
					}

					// We still need to check when we are directed not to 
					// merge because one or both forms are not supposed to merge.
					//
					if ( calledFromMdiChildActivate && this.activeMdiChildManager.MdiMergeable == false )
					{
						// If we can't merge the forms because of mergeable setting, then
						// associated the mdi child form with a "fake" manager just for the
						// sake of getting a mditoolbarsmanager so we can listen to the
						// form deactivate and update the menus if needed.
						//
						this.SetNonManagedActiveMdiChildForm( activeMdiChild );
					}
					else
						this.HookActiveMdiChildEvents( activeMdiChild );

					// If the same manager is still active, no remerge happens unless
					// remergeIfUnchanged is true.
					if (prevActiveManager == this.activeMdiChildManager &&
						// If remergeIfUnchanged is set to true,
						// then remerge the existing activeMdiChildManager.
						//
						false == remergeIfUnchanged)
					{
						this.CheckMdiChildWindowState( );
						return;
					}

					// The parent link is set before the window state check and the merge, so both
					// see this manager as the parent.
					this.activeMdiChildManager.InternalSetMdiParentManager( this );					
					
					this.CheckMdiChildWindowState( );

					this.MergeMdiChild(this.activeMdiChildManager);

					if ( calledFromMdiChildActivate )
					{
						// toolbars of forms that are not merged float on their own
						//
						if ( !this.MdiMergeable || !this.activeMdiChildManager.MdiMergeable )
						{
							// show the floating toolbars
							this.activeMdiChildManager.ShowFloatingWindows( true );
						}
					}
					else
						this.activeMdiChildManager.ShowFloatingWindows( false );

					// This will cause the UI Elements to be rebuilt
					//
					this.activeMdiChildManager.DirtyChildElements( false );

					// Visible floating toolbars that have no floating window yet, for example ones
					// brought in by the merge, get one now.
					ToolbarsCollection.ToolbarEnumerator toolbarEnumerator = this.Toolbars.GetEnumerator();
					while (toolbarEnumerator.MoveNext())
					{
						UltraToolbar toolbar = toolbarEnumerator.Current;
						if ( toolbar.VisibleResolved && toolbar.DockedPosition == DockedPosition.Floating && null == this.GetFloatingWindow(toolbar) )
							this.AddToolbarToDockArea(toolbar);
					}

					wasChanged = true;
				}
			}
			finally
			{
				if ( wasChanged )
				{
					this.DirtyChildElements( );

					// We resumed the layout on the new mdi child form when
					// it became active. We now need to resume layout on
					// the mdi parent frame since we know the old manager was
					// dealing with that
					//
					if ( null != this.newMdiChildInitializing &&
						 null != newMdiChildInitializing.DockWithinContainer )
					{
						newMdiChildInitializing.DockWithinContainer.ResumeLayout( true );

						// The above call won't actually result in a layout if any of
						// the toolbars in the container were merged and all the toolbars
						// in the container are floating because the DockWithinContainer
						// isn't reponsible for sizing the floating windows.
						//
						// If the new dock container's active mdi child (if it's an mdi container)
						// or itself (if not an mdi container) is maximized then toggle the width/height
						// of the container to see if layout is needed.
						//
						if ( null == this.DockWithinContainer ||
							 null == activeMdiChild ||
							activeMdiChild.WindowState != FormWindowState.Maximized )
						{
							this.ToggleContainerWidth();
						}

						System.Windows.Forms.Form containerForm = this.DockWithinContainer as Form;

                        ITabbedMdiManager tsmdm = null == containerForm ? null : MdiParentManager.GetTabbedMdiManager(containerForm);

                        // With an enabled tabbed MDI manager, redraw is turned back on through
                        // BeginInvoke, after pending messages. Otherwise it is turned on at once.
                        if (null == tsmdm || false == tsmdm.Enabled)
                            this.SetRedraw(true);
                        else
                            this.DockWithinContainer.BeginInvoke(new MethodInvoker(ResetDockContainerRedrawState));
					}

					// When the active mdi child is maximized, the container width is toggled
					// once pending windows messages have been processed.
					// 
					if ( null != this.DockWithinContainer &&
						 null != activeMdiChild && 
						 activeMdiChild.WindowState == FormWindowState.Maximized )
						this.DockWithinContainer.BeginInvoke( new MethodInvoker( this.ToggleContainerWidth ) );
				}

				this.newMdiChildInitializing = null;

				// If this instance has been merged (e.g. inherits merged tools), it's prevMergedState
				// will always be true.  So we need to reset it back to what it was prior to this block
				// if we haven't changed anything.
				//
				if ( null == this.activeMdiChildManager &&
					null == prevActiveManager)
				{
					this.hasBeenMergedAtLeastOnce = prevHasBeenMerged;
				}
			}
		}

		#endregion //InternalSetActiveMdiChildManager

		#region InvalidateActiveTaskPaneToolbar
		
		private void InvalidateActiveTaskPaneToolbar()
		{
			// Only a manager with no MDI parent manager repaints its last active task pane header.
			if ( this.mdiParentManager == null && this.lastActiveTaskPane != null )
				this.InvalidateToolbar(this.lastActiveTaskPane.HeaderToolbar);
		}

		#endregion //InvalidateActiveTaskPaneToolbar

		#region InvalidateNonClientAreas

		internal void InvalidateNonClientAreas()
		{
			// In ribbon form display style the caption element is dirtied instead of the dock
			// areas' non-client areas.
			if ( FormDisplayStyle.Ribbon != this.currentFormDisplayStyle )
			{
				if ( this.dockAreas != null )
				{
					for ( int i = 0; i < this.dockAreas.Length; i++ )
						this.dockAreas[i].InvalidateNonClientAreas();
				}
			}
			else
			{
				if ( this.HasRibbon )
					this.Ribbon.DirtyRibbonCaptionElement( );
			}
		}

		#endregion InvalidateNonClientAreas

		#region InvalidateOverlayControl

		/// <summary>
		/// Only in design mode, the designer's selection service is found by type name through
		/// reflection and told to sync its selection. Any failure leaves the overlay as it is.
		/// </summary>
		private void InvalidateOverlayControl()
		{
			// don't worry about invalidating the overlay if we're not in designmode
			if ( false == this.IsDesignMode )
				return;

			try
			{
				Type type = Type.GetType("System.Windows.Forms.Design.ISelectionUIService, System.Design"); 

				if ( null == type )
					return;

				object serviceInstance = this.GetService( type );

				if ( null == serviceInstance )
					return;

				try
				{
					MethodInfo methodInfo = type.GetMethod( "SyncSelection" );
					
					if ( null != methodInfo )
						methodInfo.Invoke( serviceInstance, new object[0] );
				}
				catch
				{
				}
			}
			finally
			{
			}
		}

		#endregion InvalidateOverlayControl

		#region InvalidateToolbar

		internal void InvalidateToolbar( UltraToolbar toolbar )
		{
			if ( toolbar == null )
				return;

			// A toolbar inside a task pane has no dock area of its own, so the owning task pane
			// toolbar's dock area is searched for its element.
			UltraToolbar ownerToolbar = toolbar.OwningTaskPaneToolbar == null ? toolbar : toolbar.OwningTaskPaneToolbar;

			UltraToolbarsDockArea dockArea = this.GetToolbarDockArea( ownerToolbar );

			// Nothing is invalidated when the dock area is hidden or has no window handle yet.
			if ( dockArea == null || !dockArea.Visible || !dockArea.IsHandleCreated )
				return;

			UIElement dockAreaUIElement = dockArea.MainUIElement;

			if ( dockAreaUIElement == null )
				return;

			dockAreaUIElement = dockAreaUIElement.GetDescendant(toolbar.UIElementType, toolbar);

			if ( dockAreaUIElement != null )
				dockAreaUIElement.Invalidate(false);
		}
		#endregion //InvalidateToolbar
		
		#region IsEditorOnActiveForm
		/// <summary>
		/// True only when this manager's form is active, the editor is in edit mode, and the edited
		/// element's control belongs to the active form.
		/// </summary>
		private bool IsEditorOnActiveForm( EmbeddableEditorBase editor )
		{
			if ( ! this.IsFormActiveInternal )
				return false;

			if ( ! editor.IsInEditMode )
				return false;

			EmbeddableUIElementBase elem = editor.ElementBeingEdited ;
			Control control = elem == null ? null : elem.Control;

			if ( control == null )
				return false;

			return Utilities.IsActiveFormRelated( control );
		}
		#endregion // IsEditorOnActiveForm
		#endregion	// Private Methods

		#endregion // methods
	}
}
