#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Microsoft.Win32;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager class
	public partial class UltraToolbarsManager :	Infragistics.Win.UltraComponentControlManagerBase,
											Infragistics.Shared.IUltraLicensedComponent, 
											System.ComponentModel.ISupportInitialize, 
											IToolsCollectionOwner,
											System.ComponentModel.IExtenderProvider,
											System.Windows.Forms.IMessageFilter,
											Infragistics.Win.IImageListProvider,
											IPopupItemProvider,
											IToolbarsManager,
											Infragistics.Shared.Serialization.ICodeDomSerializableEX,
											Infragistics.Shared.Serialization.ICodeDomSerializable
	{
		#region Internal Methods

		#region ReparentControl

		/// <summary>
		/// Moves a hosted control into a docked parent when newParent is non-null, or back under
		/// the container form when it is null. Tab stops prepared for the MDI form are restored in
		/// the finally block, including on the early returns.
		/// </summary>
		internal void ReparentControl(Control control, Control newParent, ToolBase rootTool)
		{
			if ( this.DesignMode )
				return;

			// While disposing, a call is dropped only when there is no dock container and no
			// target; any other move still runs.
			if ( this.IsDisposed || isDisposing )
			{
				if ( this.dockWithinContainer == null && newParent == null )
					return; // nothing to do with the dispose
			}

			// Under the mdi scenario for win xp, we would occasionally 
			// run into a thread safety exception when the app was forced to shutdown.
			//
			if ( control != null && control.IsDisposed )
				return;

			// We need to know if we are docking so we can set the parent directly.
			//
			bool docking = newParent != null;

			// Set only when undocking, so the finally block restores tab stops only for calls that
			// prepared them.
			MdiTabStopHelper tabStopHelper = null;

			try
			{
				Control curParent = ToolbarsManagerUtilities.GetParent(control);

				// if the parent is already what we are targeting then
				// exit - nothing to do
				if ( curParent == newParent )
					return;
			
				// We should set the visible to false before removing the
				// control from the parent since if the SetParent triggers 
				// the removal of the tool container then we won't know where
				// to move it.
				//
				if ( docking == false )
				{
					// Prepare the tab stops of the mdi form; they are restored
					// once we are done.
					//
					tabStopHelper = MdiTabStopHelper.PrepareTabStops(this.DockWithinContainer as Form);

					// we need to first make the control invisible for
					// performance reasons
					control.Visible = false;

					// Skip the whole process of reparenting tool controls while
					// the tool areas are being resized.
					//
					if ( this.IsInResize 
						&& rootTool != null
						&& rootTool.Control == control	)
						return;
				}

				// Focus is handed to the old parent before the control is detached; otherwise
				// removing it would move focus to some other sibling.
				if ( curParent != null )
				{ 
					// Before removing the control from its current parent, set the active
					// control on the parent's container control. Otherwise, when the control
					// is moved from its current parent, focus moves to the next child control
					// of the parent and some other control may end up getting activated.
					//
					Control parentParentCtl = ToolbarsManagerUtilities.GetParent( curParent );
					if ( parentParentCtl != null )
					{
						IContainerControl containerCtl = ToolbarsManagerUtilities.GetContainerControl( parentParentCtl );
						if ( containerCtl != null )
						{
							if ( ( containerCtl.ActiveControl == control )
								|| control.Contains( containerCtl.ActiveControl ) )
							{
								// Fail gracefully if we don't have permission
								// to set the ActiveControl.
								//
								try
								{
									// Setting ActiveControl can throw SecurityException under
									// partial trust; the reparent continues without it.
									containerCtl.ActiveControl = curParent;
								}
								catch ( System.Security.SecurityException )
								{
								}
							}
						}
					}

					// The control is detached before the disposal check below, because detaching
					// can dispose it.
					ToolbarsManagerUtilities.SetParent( control, null );
				}

				// Under the mdi scenario for win xp, we would occasionally 
				// run into a thread safety exception when the app was forced to shutdown.
				//
				if ( control != null && control.IsDisposed )
					return;

				// When undocking, the target is recomputed here and any passed parent is ignored.
				// A root tool's own manager supplies the container, which may differ from this
				// manager.
				if ( docking == false )
				{
					control.Visible = false;

					// get the new parent (which will be the windows form
					// if the RootTool is null)
					if ( rootTool == null )
						newParent = this.FindContainer();
					else
						newParent = rootTool.UnderlyingTool.ToolbarsManager.FindContainer();
				}
				
				if ( newParent != null )
				{
					// Layout is suspended only when docking. Every suspend here has a matching
					// ResumeLayout in the docking branch below.
					if ( docking )
						newParent.SuspendLayout();

					// Get the hosting form here so we can call SuspendLayout on it and prevent
					// flicker that can happen on layout occurred in Form.ActivateMdiChild.
					//
					Form hostingForm = FindFormHelper( newParent );

					if ( docking && hostingForm != null )
						((Control)hostingForm).SuspendLayout( );

					// Dock is reset before the move so the old dock style doesn't lay out the
					// control in its new parent.
					control.Dock = DockStyle.None;

					if ( false == control.IsHandleCreated )
					{
						// Need to create the handle first because we may
						// get a layout changing event in createcontrol which
						// may change the parent of the form.
						IntPtr handle = control.Handle;

						control.CreateControl();
					}

					ToolbarsManagerUtilities.SetParent( control, newParent );

					if ( docking )
						control.Visible = true;

					if ( control is TreeView )
						NativeWindowMethods.ResetTreeTooltips( control as TreeView );

					if ( control is TreeView )
						NativeWindowMethods.ResetTreeTooltips( control as TreeView );

					if ( docking )
					{
						// The new parent is laid out on resume only for a pager content control;
						// other parents resume without a layout pass.
						bool performLayout = newParent is Infragistics.Win.Pager.UltraPagerContentControl;

						if ( null != hostingForm )
						{
							newParent.ResumeLayout( performLayout );

							// The OnLayout method in Form.cs is also manipulating focus, so call ResumeLayout before
							// the hosting form's ResumeLayout. Otherwise, for example, you'll get flicker when 
							// you dock a toolbar in an MDI form.
							hostingForm.ResumeLayout( false );

							// The hosting form is activated only when no toolbar is being dragged,
							// no MDI child activation is in progress, and
							// ShouldActivateToolControlAndForm allows it.
							if ( null == toolbarBeingDragged 
								&& false == isInMdiChildActivate
								&& ShouldActivateToolControlAndForm( rootTool )
								)
							{
								// When we reparent a window we shouldn't activate its PARENT. This
								// can cause us to be in an infinite loop if the parent is a UltraPanel
								// or ControlContainer which causes a topmost invalidate when a RibbonTabFormManager
								// is visible which will cause the UltraToolbarsManager to reparent the control again.
								//
								bool wasActivatingForReparent = this.activatingFormInReparent;
								// The previous value is saved and restored rather than reset to
								// false, so nested reparents keep an outer call's flag set.
								this.activatingFormInReparent = true;

								// if we are not currently moving then activate our form
								try
								{
									ToolbarsManagerUtilities.ActivateForm( hostingForm );
								}
								finally
								{
									this.activatingFormInReparent = wasActivatingForReparent;
								}
							}
						}
						else
						{
							newParent.ResumeLayout( performLayout );
						}
					}
				}
				else
				{
					// Reached when no container form could be found; the control is left with no
					// parent.
					control.Parent = null;
				}
			}
			finally
			{
				if ( null != tabStopHelper )
					tabStopHelper.Restore();
			}
		}

		#endregion //ReparentControl

		#region RepositionToolbar

		/// <summary>
		/// A change of docked position is handed to the toolbar. Otherwise, the toolbar is
		/// repositioned within its current dock area.
		/// </summary>
		internal void RepositionToolbar( UltraToolbar toolbar, DockedPosition newDockPosition, int newDockRow, int newDockColumn, bool exclusiveOnRow )
		{
			// if the docked position is being changed then let the
			// toolbar move itself
			if ( newDockPosition != toolbar.DockedPosition )
			{
				// Row and column are stored before DockedPosition is assigned. Assigning the
				// position makes the toolbar move itself, and it reads these values when it does.
				toolbar.InternalSetDockedRow( newDockRow );
				toolbar.InternalSetDockedColumn( newDockColumn );
				toolbar.DockedPosition = newDockPosition;
			}
			else
			{
				// Before the dock areas' toolbars are initialized, a same-position reposition does
				// nothing.
				if ( this.dockAreaToolbarsInitialized )
				{
					if ( toolbar.DockedPosition != DockedPosition.Floating )
					{ 
						// dockAreas is indexed by the DockedPosition value. Floating is excluded
						// above, so it is never used as an index here.
						UltraToolbarsDockArea da = this.dockAreas[ (int)toolbar.DockedPosition ] as UltraToolbarsDockArea;

						if ( da != null )
						{
							da.RepositionToolbar( toolbar, newDockRow, newDockColumn, exclusiveOnRow );
							// The dock area's elements are dirtied so they are rebuilt for the new
							// row and column.
							da.ControlElement.DirtyChildElements();
						}
					}
				}
			}
		}

		#endregion //RepositionToolbar

		#region ResolveMergeType

		/// <summary>
		/// The first non-Default value wins, in this order: the child's MergeType, then the
		/// parent's, then the child's DefaultMergeType. For example, child Default and parent
		/// Replace gives Replace.
		/// </summary>
		internal static MenuMergeType ResolveMergeType( ToolBase parentTool, ToolBase childTool )
		{
			MenuMergeType mergeType = childTool.SharedProps.MergeType;
			if ( mergeType == MenuMergeType.Default )
				mergeType = parentTool.SharedProps.MergeType;
			if ( mergeType == MenuMergeType.Default )
				mergeType = childTool.DefaultMergeType;

			return mergeType;
		}

		#endregion //ResolveMergeType

		#region ResolveDockAreaAppearance

		// Sets the resolved appearance values for the specified dock area.
		//
		internal void ResolveDockAreaAppearance(UltraToolbarsDockArea dockArea, ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps ) 
		{
			UIRole role = dockArea.UIRole;
			
			// A floating dock area holds at most one toolbar, so its appearance comes from that
			// toolbar or from popup settings. Docked areas use the dock-area appearances.
			if ( DockedPosition.Floating == dockArea.DockedPosition )
			{
				ResolutionOrderInfo orderInfo =
					StyleUtils.GetResolutionOrder(this);

				// The app style role is applied before or after the control's own settings,
				// depending on the resolution order.
				if ( orderInfo.UseStyleBefore )
					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
		
				UltraToolbarBase toolbar = null;

				// this area is guaranteed to only have one toolbar in it
				if ( dockArea.DockRows.Count > 0 && ((DockRow)dockArea.DockRows[0]).Toolbars.Count > 0 )
					toolbar = ((DockRow)dockArea.DockRows[0]).Toolbars[0] as UltraToolbarBase;
		
				// With no toolbar in the area yet, popup appearance is resolved with no owning
				// tool.
				if ( null == toolbar )
				{
					// get the settings for a popup
					this.ResolvePopupAppearance( null, role, ref appearance, ref requestedProps );
				}
				else if (toolbar.ToolbarType == ToolbarType.Popup && toolbar is UltraToolbar )
				{
					// A floating popup toolbar takes its appearance from the tool it was torn away
					// from.
					this.ResolvePopupAppearance( ((UltraToolbar)toolbar).TearawayToolOwner, role, ref appearance, ref requestedProps );
				}
				else
					this.ResolveToolbarAppearance( toolbar, ref appearance, ref requestedProps );

				if ( orderInfo.UseStyleAfter )
					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
			}
			else
			{
				this.ResolveDockAreaAppearanceHelper(role, dockArea.DockedPosition, ref appearance, ref requestedProps);
			}
		}

		#endregion //ResolveDockAreaAppearance
		
		#region ResolveDockAreaAppearanceHelper

		/// <summary>
		/// Fills the requested appearance properties for a docked area. Each value comes from the
		/// first source that sets it: style, control appearances, then built-in gradient defaults,
		/// then the general ResolveAppearance.
		/// </summary>
		private void ResolveDockAreaAppearanceHelper( UIRole role, DockedPosition dockedPosition, ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			ResolutionOrderInfo orderInfo =
				StyleUtils.GetResolutionOrder(this);

			if ( orderInfo.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

			if ( orderInfo.UseControlInfo )
			{
				// now let's apply properties set by the user - we need to place
				// this over-ride the global settings but not what the app may wish
				// to set at runtime - so we have to be careful how and when we
				// use those values
				
				// only apply these for the left and right
				switch ( dockedPosition )
				{
					// DockAreaVerticalAppearance is merged before DockAreaAppearance, so left and
					// right areas prefer the vertical settings.
					case DockedPosition.Left:
					case DockedPosition.Right:
						if ( this.HasDockAreaVerticalAppearance )
							this.DockAreaVerticalAppearance.MergeData( ref appearance, ref requestedProps );

						break;
				}
				
				// if not set then grab the value from the toolbar manager
				if ( this.HasDockAreaAppearance )
					this.DockAreaAppearance.MergeData( ref appearance, ref requestedProps );
			}

			if ( orderInfo.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

			// Each default gradient value is applied only when requested, not already set, and
			// MSColors is available. Its flag is then cleared so the final ResolveAppearance does
			// not set it again.
			if ( 0 != (requestedProps & AppearancePropFlags.BackColor)
				&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
				&& null != MSColors )
			{
				appearance.BackColor = MSColors.DockAreaGradientDark;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.BackColor2)
				&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
				&& null != MSColors )
			{
				appearance.BackColor2 = MSColors.DockAreaGradientLight;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.BackGradientStyle)
				&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle )
				&& null != MSColors )
			{
				appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
				requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.BackGradientAlignment)
				&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment )
				&& null != MSColors )
			{
				appearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Client;
				requestedProps = requestedProps & ~AppearancePropFlags.BackGradientAlignment;
			}

			// This call resolves whatever properties are still requested after the steps above.
			this.ResolveAppearance( role, ref appearance, ref requestedProps );
		}

		#endregion //ResolveDockAreaAppearanceHelper

		#region RestoreMenus

		/// <summary>
		/// Restores the cached menu of the containing form and releases the cached system menu.
		/// </summary>
		internal void RestoreMenus( )
		{
			// Restores the form menu cached when the manager took over the menu bar.
			if ( IntPtr.Zero != this.cachedParentMenu ) 
			{
				try
				{
					// The handle is recorded as the last restored menu before the API call, so it
					// is recorded even if the call throws.
					this.lastRestoredParentMenu = this.cachedParentMenu;
					NativeWindowMethods.SetMenuApi( this.FindContainer( ).Handle, this.cachedParentMenu );
					this.DirtyChildElements( );
				}
				catch
				{
				}

				// The cache is cleared even when restoring failed, so a later call will not try to
				// restore the same handle again.
				this.cachedParentMenu = IntPtr.Zero;
			}

			cachedMdiChildWindowState = FormWindowState.Normal;

			if ( this.systemMenu != null )
			{
				systemMenu = null;

				// An active tool that came from the released system menu is cleared as well.
				if ( ActiveTool != null && ActiveTool.UnderlyingTool is SystemActionTool )
					ActiveTool = null;
			}

			// Dispose of the system menu icon image.
			//
			if ( null != this.systemMenuImage )
			{
				// The image is disposed before its stream is closed.
				this.systemMenuImage.Dispose( );
				this.systemMenuImage = null;
			}

			if ( null != this.systemMenuImageStream )
			{
				this.systemMenuImageStream.Close( );
				this.systemMenuImageStream = null;
			}
		}

		#endregion //RestoreMenus

		#region SerializationHelper

		/// <summary>
		/// Serializes the properties of the component that differ from their defaults.
		/// </summary>
		/// <param name="info">The serialization info to populate.</param>
		/// <param name="context">The streaming context.</param>
		protected internal virtual void SerializationHelper( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty(info, "Appearance", appearanceHolder);

			if (ShouldSerializeAppearances())
				Utils.SerializeProperty(info, "Appearances", this.appearances);

			if (ShouldSerializeDockAreaAppearance())
				Utils.SerializeProperty(info, "DockAreaAppearance", dockAreaAppearanceHolder);

			if (ShouldSerializeDockAreaVerticalAppearance())
				Utils.SerializeProperty(info, "DockAreaVerticalAppearance", dockAreaVerticalAppearanceHolder);

			if (ShouldSerializeHorizontalToolbarGrabHandleAppearance())
				Utils.SerializeProperty(info, "HorizontalToolbarGrabHandleAppearance", horizontalToolbarGrabHandleAppearanceHolder);

			if (ShouldSerializeVerticalToolbarGrabHandleAppearance())
				Utils.SerializeProperty(info, "VerticalToolbarGrabHandleAppearance", verticalToolbarGrabHandleAppearanceHolder);

			if (ShouldSerializeHorizontalToolbarGrabHandleWidth())
				Utils.SerializeProperty(info, "HorizontalToolbarGrabHandleWidth", horizontalToolbarGrabHandleWidth);

			if (ShouldSerializeVerticalToolbarGrabHandleHeight())
				Utils.SerializeProperty(info, "VerticalToolbarGrabHandleHeight", verticalToolbarGrabHandleHeight);

			if (ShouldSerializeAlwaysShowMenusExpanded())
				Utils.SerializeProperty(info, "AlwaysShowMenusExpanded", alwaysShowMenusExpanded);

			if (ShouldSerializeFloatingToolbarFadeDelay())
				Utils.SerializeProperty(info, "FloatingToolbarFadeDelay", floatingToolbarFadeDelay);

			if (ShouldSerializeFormDisplayStyle())
				Utils.SerializeProperty(info, "FormDisplayStyle", formDisplayStyle);

			if (ShouldSerializeImageTransparentColor())
				Utils.SerializeProperty(info, "ImageTransparentColor", imageTransparentColor);

			if (ShouldSerializeLockToolbars())
				Utils.SerializeProperty(info, "LockToolbars", lockToolbars);

			if (ShouldSerializeMdiMergeable())
				Utils.SerializeProperty(info, "MdiMergeable", mdiMergeable);

			if (ShouldSerializeMenuAnimationStyle())
				Utils.SerializeProperty(info, "MenuAnimationStyle", menuAnimationStyle);

			if (ShouldSerializeMenuSettings())
				Utils.SerializeProperty(info, "MenuSettings", menuSettings);

			if (ShouldSerializeMergedTools())
				Utils.SerializeProperty(info, "MergedTools", mergedTools);

			if (ShouldSerializeOptionSets())
				Utils.SerializeProperty(info, "OptionSets", optionSets);

			if (this.ShouldSerializeRibbon())
				Utils.SerializeProperty(info, "Ribbon", this.ribbon);

			// Properties without a ShouldSerialize check are written only when they differ from
			// their defaults: Default, All, Default and true respectively.
			if (this.rightAlignedMenus != DefaultableBoolean.Default)
				Utils.SerializeProperty(info, "RightAlignedMenus", rightAlignedMenus);

			if (ShouldSerializeShowFontNamesInFont())
				Utils.SerializeProperty(info, "ShowFontNamesInFont", showFontNamesInFont);

			if (ShouldSerializeShowFullMenusDelay())
				Utils.SerializeProperty(info, "ShowFullMenusDelay", showFullMenusDelay);

			if (ShouldSerializeShowMenuShadows())
				Utils.SerializeProperty(info, "ShowMenuShadows", showMenuShadows);

			if (ShouldSerializeShowQuickCustomizeButton())
				Utils.SerializeProperty(info, "ShowQuickCustomizeButton", showQuickCustomizeButton);

			if (ShouldSerializeShowShortcutsInToolTips())
				Utils.SerializeProperty(info, "ShowShortcutsInToolTips", showShortcutsInToolTips);

			if (ShouldSerializeShowToolTips())
				Utils.SerializeProperty(info, "ShowToolTips", showToolTips);

			if (ShouldSerializeStyle())
				Utils.SerializeProperty(info, "Style", style);

			if (ShouldSerializeToolbars())
				Utils.SerializeProperty(info, "Toolbars", toolbars);

			if (ShouldSerializeTools())
				Utils.SerializeProperty(info, "Tools", tools);

			if (ShouldSerializeToolbarSettings())
				Utils.SerializeProperty(info, "ToolbarSettings", toolbarSettings);

			if (ShouldSerializeUseLargeImagesOnMenu())
				Utils.SerializeProperty(info, "UseLargeImagesOnMenu", useLargeImagesOnMenu);

			if (ShouldSerializeUseLargeImagesOnToolbar())
				Utils.SerializeProperty(info, "UseLargeImagesOnToolbar", useLargeImagesOnToolbar);

			if (this.RuntimeCustomizationOptions != RuntimeCustomizationOptions.All)
				Utils.SerializeProperty(info, "RuntimeCustomizationOptions", this.runtimeCustomizationOptions);

			if (ShouldSerializeToolTipDisplayStyle())
				Utils.SerializeProperty(info, "ToolTipDisplayStyle", toolTipDisplayStyle);

			if (ToolbarTransitionAreas.Default != this.transitionAreas)
				Utils.SerializeProperty(info, "TransitionAreas", this.transitionAreas);

			// Default is true
			if (true != this.autoGenerateKeyTips)
				Utils.SerializeProperty(info, "AutoGenerateKeyTips", this.autoGenerateKeyTips);

			// Default is true
			if (true != this.office2007UICompatibility)
				Utils.SerializeProperty(info, "Office2007UICompatibility", this.office2007UICompatibility);

			if ( ShouldSerializeMiniToolbar() )
				Utils.SerializeProperty( info, "MiniToolbar", this.miniToolbar );
		}

		#endregion // SerializationHelper

		#region ShouldSetAppearanceProperty

		/// <summary>
		/// Returns true only if the property is unset and every bit of appearanceProperty is in
		/// requestedProps. For example, with requestedProps holding only BackColor, a combined
		/// BackColor | BackColor2 query returns false.
		/// </summary>
		internal static bool ShouldSetAppearanceProperty( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags appearanceProperty )
		{
			// if the appearance property has been set then there's
			// no reason to set it
			if ( appearance.HasPropertyBeenSet( appearanceProperty ) )
				return false;

			// otherwise return to the caller with a flag indicating
			// whether we should set the specified property
			return ( requestedProps & appearanceProperty ) == appearanceProperty;
		}

		#endregion //ShouldSetAppearanceProperty

		#region ShouldDisplayInsertionPoint

		/// <summary>
		/// An insertion point is shown if the customize dialog asks for one, or if a tool drag is
		/// over a drop zone and this element hosts the drag's insertion point.
		/// </summary>
		internal bool ShouldDisplayInsertionPoint( ToolBase tool, UIElement element )
		{
			// if we are in the middle of customizing, ask the customize
			// dialog if we should provide the insertion point
			if ( this.Customizing && this.CustomizeDialog.ShouldDisplayInsertionPoint( tool, element ) )
				return true;

			// if the tool in question is not the one being dragged and we have
			// a dragged tool then we have the possibility of displaying an 
			// insertion point
			if ( IsToolBeingDragged( ) )
			{ 
				// A null tool still qualifies; only the dragged tool itself is excluded.
				if ( tool == null || ToolBeingDragged != tool )
				{
					// if the tool is over a no drop zone - no reason
					// to show the insertion point
					if ( false == this.ToolDragPointInfo.IsOverNoDropZone )
					{
						// and we have an insert point to display in a 
						// a visible toolbar
						if ( this.ToolDragPointInfo.VToolContainingInsertionPoint != null )
							return this.ToolDragPointInfo.VToolContainingInsertionPoint.UIElement == element;
					}
				}
			}

			return false;
		}

		#endregion //ShouldDisplayInsertionPoint

		#region ShouldScaleImage
		/// <summary>
		/// Returns true when the sizes match, when the image is larger in both dimensions, or when
		/// the large size is required and the image fits within the small size. For example, with
		/// small 16x16 and large 32x32, a 16x16 image at 32x32 gives true and a 24x24 image gives
		/// false.
		/// </summary>
		internal bool ShouldScaleImage( Size imageSize, Size requiredSize )
		{
			// if the sizes are the same then we don't need to scale
			if ( imageSize == requiredSize )
				return true;

			// if the imageSize is greater than the requiredSize then we always
			// scale down
			if ( imageSize.Width > requiredSize.Width && imageSize.Height > requiredSize.Height )
				return true;
				
			// if the image is less than the larger size and the size is 
			// equal to the larger size then we don't want the image to
			// be scaled down
			if ( requiredSize == this.ImageSizeLarge && imageSize.Width <= this.ImageSizeSmall.Width &&
				imageSize.Height <= this.ImageSizeSmall.Height )
				return true;

			return false;
		}
		#endregion //ShouldScaleImage

		#region ShowSystemMenu

		/// <summary>
		/// Returns true only if a menu was dropped down. Without a ribbon it always returns false.
		/// </summary>
		internal bool ShowSystemMenu( bool showApplicationMenuIfVisible, Form form )
		{
			if ( this.HasRibbon )
			{
				// A minimized form has no ribbon caption to anchor to, so the system menu drops
				// down against the form's screen bounds.
				if ( null != form && FormWindowState.Minimized == form.WindowState )
				{
					Rectangle caption = form.RectangleToScreen( new Rectangle( Point.Empty, form.Size ) );
					CaptionSystemMenu.DropDown( form, caption.Location, caption, DropDownPosition.TopLeftBottomRight, false, true, this.RightAlignedMenusResolved, true, null ); 
					return true;
				}

				// Either show the app menu or the system menu.
				//
				if ( showApplicationMenuIfVisible && this.Ribbon.IsApplicationMenuVisible )
				{
					this.Ribbon.ApplicationMenu.MenuAgent.DropDown( );
					return true;
				}

				// The system menu is shown when it is visible in the caption, or when the caption
				// area is visible and the application menu was not offered.
				if ( this.Ribbon.IsSystemMenuVisibleInCaption( true ) || ( !showApplicationMenuIfVisible && this.Ribbon.IsCaptionAreaVisible ) )
				{
					SystemMenuTool systemMenuTool = CaptionSystemMenu;
					UIElement uiElement = null != systemMenuTool ? systemMenuTool.UIElement : null;
					Control control = null;
					Rectangle rect = Rectangle.Empty;

					if ( null != uiElement )
					{
						control = uiElement.Control;
						rect = uiElement.Rect;
					}
					else
					{
						// With no system menu tool element, the menu is anchored to the left edge
						// of the caption area.
						UIElement captionAreaUIElement = this.Ribbon.GetRibbonElement( typeof( RibbonCaptionAreaUIElement ) );
						if ( null != captionAreaUIElement )
						{
							control = captionAreaUIElement.Control;
							rect = captionAreaUIElement.RectInsideBorders;
							// The width is narrowed to one system menu icon, so the drop-down
							// anchors to the icon slot rather than the whole caption.
							rect.Width = Ribbon.RibbonMetrics.SystemMenuIconSize.Width;
						}
					}

					// RectangleToScreen needs a window handle, so without one the method falls
					// through and returns false.
					if ( null != control && control.IsHandleCreated )
					{
						Rectangle captionRect = control.RectangleToScreen( rect );
						
						Point point = systemMenuTool.GetDropDownPoint( captionRect );

						systemMenuTool.DropDown( control, point, captionRect, DropDownPosition.BottomLeftTopRight, false, true, this.RightAlignedMenusResolved, true, null );
						return true;
					}
				}
			}
			return false;
		}

		#endregion //ShowSystemMenu

		#region VerifyActiveMdiChildHasChanged

		/// <summary>
		/// Only re-checks the MDI child window state, and only when the active child is unchanged
		/// or there is none.
		/// </summary>
		internal void VerifyActiveMdiChildHasChanged( Form previousActiveMdiChild )
		{
			// don't check for mdi stuff if this is not a mdi form
			if ( this.DockWithinContainer is Form && ( (Form)this.DockWithinContainer ).IsMdiContainer )
			{
				Form activeMdiChild = ( (Form)this.DockWithinContainer ).ActiveMdiChild;

				// A disposed or disposing previous child is never treated as the same as the
				// current child.
				if ( previousActiveMdiChild != null && false == previousActiveMdiChild.IsDisposed 
					&& false == previousActiveMdiChild.Disposing
					&& activeMdiChild == previousActiveMdiChild )
				{
					CheckMdiChildWindowState( );

					return; // Don't need to go through the whole routine if the mdi child window hasn't changed
				}

				if ( activeMdiChild == null )
				{
					CheckMdiChildWindowState( );
				}
			}
		}

		#endregion //VerifyActiveMdiChildHasChanged

		#region VerifyFloatingWindowVisibility
		internal void VerifyFloatingWindowVisibility( bool show )
		{
			this.ShowFloatingWindows( show );
		}
		#endregion //VerifyFloatingWindowVisibility

		#endregion //Internal Methods

		#region Protected Methods

		#region ActivateForm

		/// <summary>
		/// Activates the form containing the component.
		/// </summary>
		/// <returns>True if a form was found and activated, otherwise false.</returns>
		protected virtual bool ActivateForm( )
		{
			Form form = this.FindForm();

			if (form == null)
				return false;

			ToolbarsManagerUtilities.ActivateForm( form );

			return true;
		}
		#endregion //ActivateForm

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates a new accessibility object for the control or tool.
		/// </summary>
		/// <param name="relatedObject">The object for which the accessible object is created.</param>
		/// <returns>An AccessibleObject for the control.</returns>
		protected internal virtual System.Windows.Forms.AccessibleObject CreateAccessibilityInstance( object relatedObject )
		{
			// The first matching type wins. Any type that is also an UltraToolbar must be tested
			// above the UltraToolbar case to get its own accessible object.
			if ( relatedObject is ToolBase )
				return ((ToolBase)relatedObject).CreateAccessibilityInstance();
			else if (relatedObject is QuickAccessToolbar)
				return new QuickAccessToolbar.QuickAccessToolbarAccessibleObject((QuickAccessToolbar)relatedObject).AccessibleObject;
			else if ( relatedObject is RibbonTabItemToolbar )
				return new RibbonTabItemToolbar.RibbonTabItemToolbarAccessibleObject( (RibbonTabItemToolbar)relatedObject ).AccessibleObject;			
			else if ( relatedObject is UltraToolbar )
				return new UltraToolbarBase.ToolbarAccessibleObject( (UltraToolbar)relatedObject ).AccessibleObject;
			else if ( relatedObject is UltraToolbarsDockArea )
				return new DockAreaAccessibleObject( (UltraToolbarsDockArea)relatedObject );
			else if ( relatedObject is ApplicationMenuControl )
				return new ApplicationMenuControl.ApplicationMenuControlAccessibleObject( (ApplicationMenuControl)relatedObject );
			else if ( relatedObject is ApplicationMenuFooterToolbar )
				return new ApplicationMenuFooterToolbar.ApplicationMenuFooterToolbarAccessibleObject( (ApplicationMenuFooterToolbar)relatedObject ).AccessibleObject;
			else if ( relatedObject is Ribbon ) 
				return new Ribbon.RibbonAccessibleObject( (Ribbon)relatedObject ).AccessibleObject;
			else if ( relatedObject is ApplicationMenuLeftArea )
				return new ApplicationMenuLeftArea.ApplicationMenuLeftAreaAccessibleObject( (ApplicationMenuLeftArea)relatedObject ).AccessibleObject;
			else if ( relatedObject is ApplicationMenuRightArea )
				return new ApplicationMenuRightArea.ApplicationMenuRightAreaAccessibleObject( (ApplicationMenuRightArea)relatedObject ).AccessibleObject;
			else if ( relatedObject is object[] )
			{
				// The array holds: [0] a RibbonAccessibleObjectContext, [1] the Ribbon or
				// RibbonGroup, and for caption and pager buttons [2] an int or a ScrollButton.
				object[] objects = relatedObject as object[];

				// its the context
				if ( objects[0] is Ribbon.RibbonAccessibleObjectContext )
				{
					Ribbon.RibbonAccessibleObjectContext context = (Ribbon.RibbonAccessibleObjectContext)objects[0];

					switch ( context )
					{
						case Ribbon.RibbonAccessibleObjectContext.CaptionArea:
							return new Ribbon.RibbonCaptionAreaAccessibleObject( objects[1] as Ribbon ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.CaptionButton:
							return new Ribbon.RibbonCaptionButtonAccessibleObject( objects[1] as Ribbon, (int)objects[2] ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.TabItemArea:
							return new Ribbon.RibbonTabItemAreaAccessibleObject( objects[1] as Ribbon ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.GroupArea:
							return new Ribbon.RibbonGroupAreaAccessibleObject( objects[1] as Ribbon ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.TabItemAreaPagerButton:
							return new Ribbon.RibbonTabPagerButtonAccessibleObject( objects[1] as Ribbon, (System.Windows.Forms.ScrollButton)objects[2] ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.GroupAreaPagerButton:
							return new Ribbon.RibbonGroupAreaPagerButtonAccessibleObject( objects[1] as Ribbon, (System.Windows.Forms.ScrollButton)objects[2] ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.DialogBoxLauncher:
							return new RibbonGroup.DialogBoxLauncherAccessibleObject( objects[1] as RibbonGroup ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.RibbonGroup:
							return new RibbonGroup.RibbonGroupAccessibleObject( objects[1] as RibbonGroup ).AccessibleObject;
						case Ribbon.RibbonAccessibleObjectContext.RibbonGroupButton:
							return new RibbonGroup.RibbonGroupButtonAccessibleObject( objects[1] as RibbonGroup ).AccessibleObject;
					}
				}
			}

			// Unrecognised objects and context values get null.
			return null;
		}

		#endregion //CreateAccessibilityInstance

		#region FormWindowState

		/// <summary>
		/// Returns the window state of the containing form.
		/// </summary>
		/// <remarks>
		///	<p class="body">Called to get the state of the form in which the <see cref="UltraToolbarsManager"/> is being used.  This returned value is not relative to any MDI child windows.</p>
		/// </remarks>
		protected internal virtual System.Windows.Forms.FormWindowState FormWindowState
		{
			get
			{
				Form form = this.FindForm();

				// With no containing form, the state reads as Normal.
				if ( form == null )
					return FormWindowState.Normal;

				return form.WindowState;
			}
		}

		#endregion //FormWindowState

		#region IsControlOnActiveForm

		/// <summary>
		/// Returns true if the form containing the control is active.
		/// </summary>
		/// <param name="control">The associated control</param>
		/// <returns>True  if form containing the control is active, otherwise false.</returns>
		protected virtual bool IsControlOnActiveForm(Control control)
		{
			if ( null == control )
				return false;

			return IsFormActiveHelper( FindFormHelper( control ) );			
		}

		#endregion //IsControlOnActiveForm

		#region OnBeginInit
		/// <summary>
		/// Occurs when component initialization begins.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}
		#endregion //OnBeginInit

		#region OnEndInit
		/// <summary>
		/// Occurs when component initialization ends.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}
		#endregion //OnEndInit

		#region OnFloatingToolbarWindowShown

		/// <summary>
		/// Invoked after the floating toolbar window is shown.
		/// </summary>
		/// <param name="floatingToolbarWindow">The floating window instance.</param>
		protected internal virtual void OnFloatingToolbarWindowShown( FloatingToolbarWindowBase floatingToolbarWindow )
		{
		}

		#endregion // OnFloatingToolbarWindowShown

		#region OnFormActivated

		/// <summary>
		/// Invoked when the containing form has been activated.
		/// </summary>
		protected void OnFormActivated( )
		{
			// Passes null sender and event args to the event-handler overload.
			this.OnFormActivated( null, null );
		}

		#endregion // OnFormActivated

		#region OnFormDeactivate

		/// <summary>
		/// Invoked when the containing form has been deactivated.
		/// </summary>
		protected void OnFormDeactivate( )
		{
			this.OnFormDeactivate( null, null );
		}

		#endregion // OnFormDeactivate

		#endregion //Protected Methods

		#region INTERNAL MEMBERS
		
		#region AddMessageFilter

		/// <summary>
		/// Registers this manager with the shared message filter once. This is skipped at design
		/// time and during initialization.
		/// </summary>
		internal void AddMessageFilter()
		{
			// only add a message filter if we are not in design mode and don't already have one
			if ( !messageFilterActive && false == this.DesignMode && false == Initializing )
			{
				try
				{
					UltraToolbarsManager.MessageFilterManager.AddManager( this );

					// The flag is set only after AddManager succeeds. A failure is swallowed and
					// leaves it false, so a later call tries again.
					messageFilterActive = true;
				}
				catch
				{
				}
			}
		}

		#endregion //AddMessageFilter

		#endregion //INTERNAL MEMBERS
	}
	#endregion //UltraToolbarManager class
}
