using System;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Shared;
using ContentAlignment = System.Drawing.ContentAlignment;
using Infragistics.Win.AppStyling;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class for all tools
	/// </summary>
	public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IKeyTipProvider
	{
		#region Navigate

		/// <summary>
		/// Navigates to the specified AccessibleObject.
		/// </summary>
		/// <param name="navdir">The AccessibleNavigation.</param>
		/// <returns>The AccessibleObject.</returns>
		protected virtual AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			// An attached instance defers to its parent tool, so owner, index, collection and
			// layout are all read from the parent; the QuickCustomize check and the menu-area
			// index still use this instance.
			ToolBase targetTool;

			if (this.attachedParentTool != null)
				targetTool = this.attachedParentTool;
			else
				targetTool = this;

			if (targetTool.Owner is RibbonGroup)
			{
				RibbonGroup ownerGroup = targetTool.Owner as RibbonGroup;

				if (navdir == AccessibleNavigation.Left || navdir == AccessibleNavigation.Right ||
					navdir == AccessibleNavigation.Up || navdir == AccessibleNavigation.Down)
				{
					// Nullable so only the four arrow directions get a ribbon direction; this
					// block is entered only for those four, so direction.Value always holds a
					// value below.
					RibbonLayoutItemDirection? direction = null;

					switch (navdir)
					{
						case AccessibleNavigation.Left:
							direction = RibbonLayoutItemDirection.Left;
							break;
						case AccessibleNavigation.Right:
							direction = RibbonLayoutItemDirection.Right;
							break;
						case AccessibleNavigation.Up:
							direction = RibbonLayoutItemDirection.Above;
							break;
						case AccessibleNavigation.Down:
							direction = RibbonLayoutItemDirection.Below;
							break;
					}

					// Neighbours are looked up in the group's current layout, so the arrow target
					// follows how the group is arranged now rather than collection order.
					RibbonGroupLayoutItem layout = ownerGroup.GetCurrentToolLayout(true);
					RibbonItem toolItem = new RibbonItem(RibbonItemType.RibbonTool, targetTool);
					RibbonItem relatedItem = RibbonGroupMenuAgent.GetRelatedRibbonItem(ownerGroup, layout, toolItem, direction.Value, false, false);

					if (relatedItem == null)
						return null;

					// A non-tool neighbour in a ribbon group is taken to be the dialog box
					// launcher, so its accessible object is returned instead of a tool's.
					if (relatedItem.ItemType == RibbonItemType.RibbonTool)
					{
						ToolBase tool = relatedItem.Context as ToolBase;
						return tool.AccessibilityObject;
					}
					else
					{
						return ownerGroup.DialogBoxLauncherAccessiblilityObject;
					}
				}
			}
			else if (targetTool.Owner is ApplicationMenuArea)
			{
				// Stays -1 for directions without a case here, which fails the range check below
				// and falls through to the generic handling.
				int newToolIndex = -1;

				switch (navdir)
				{
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						// Uses this.Index, not targetTool.Index, so an attached instance moves by
						// its own position in the menu area.
						newToolIndex = this.Index + 1;
						break;
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Previous:
						newToolIndex = this.Index - 1;
						break;
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						return null;
				}

				ApplicationMenuArea menuArea = targetTool.Owner as ApplicationMenuArea;

				// Out-of-range moves at either end of the menu area do not wrap; they fall through
				// to the generic switch.
				if (newToolIndex >= 0 && newToolIndex < menuArea.Tools.Count)
					return menuArea.Tools[newToolIndex].AccessibilityObject;
			}

			// Child navigation is answered directly; arrow keys are mapped to Next/Previous
			// according to orientation, so on a horizontal toolbar Up/Down and on a vertical
			// toolbar or menu Left/Right stay unmapped and end up returning null.
			switch (navdir)
			{
				case AccessibleNavigation.FirstChild:
					return targetTool.AccessibleChildCount > 0 ? targetTool.GetAccessibleChild(0) : null;
				case AccessibleNavigation.LastChild:
					int numChildren = targetTool.AccessibleChildCount;
					return numChildren > 0 ? targetTool.GetAccessibleChild(numChildren - 1) : null;


				case AccessibleNavigation.Down:
					if (targetTool.IsArrangedVertically || targetTool.OwnerIsMenuInternal || targetTool.OwnerIsApplicationMenuArea)
						navdir = AccessibleNavigation.Next;
					break;
				case AccessibleNavigation.Left:
					if (!targetTool.IsArrangedVertically && !targetTool.OwnerIsMenuInternal && !targetTool.OwnerIsApplicationMenuArea)
						navdir = AccessibleNavigation.Previous;
					break;
				case AccessibleNavigation.Right:
					if (!targetTool.IsArrangedVertically && !targetTool.OwnerIsMenuInternal && !targetTool.OwnerIsApplicationMenuArea)
						navdir = AccessibleNavigation.Next;
					break;
				case AccessibleNavigation.Up:
					if (targetTool.IsArrangedVertically || targetTool.OwnerIsMenuInternal || targetTool.OwnerIsApplicationMenuArea)
						navdir = AccessibleNavigation.Previous;
					break;
			}

			bool isQCV = this is QuickCustomizeToolBase;

			switch (navdir)
			{
				// Next and Previous walk the parent collection skipping tools on the other side of
				// the bumped-from-toolbar split and tools with no element or an empty element
				// rectangle, which are not currently displayed.
				case AccessibleNavigation.Next:
				{
					// The QuickCustomize tool is treated as last in line, so nothing follows it.
					if (isQCV)
						return null;

					int index = targetTool.Index;

					for (int i = index + 1; i < targetTool.parentCollection.Count; i++)
					{
						ToolBase tool = targetTool.parentCollection[i];

						if (tool.bumpedFromToolbar != targetTool.bumpedFromToolbar)
							continue;

						UIElement ele = tool.UIElement;
						if (ele == null)
							continue;

						Rectangle eleRect = ele.Rect;
						if (eleRect.IsEmpty)
							continue;

						return tool.AccessibilityObject;
					}

					// After the last visible tool on a docked toolbar, focus moves to the
					// QuickCustomize tool when the toolbar shows one; floating toolbars and bumped
					// tools stop here.
					if (!targetTool.bumpedFromToolbar)
					{
						if (targetTool.OwnerIsToolbarInternal)
						{
							if (targetTool.OwningToolbarInternal.ShowQuickCustomizeTool)
							{
								if (!targetTool.OwningToolbarInternal.IsFloating)
								return targetTool.OwningToolbarInternal.QuickCustomizeTool.AccessibilityObject;
							}
						}
					}

					break;
				}
				case AccessibleNavigation.Previous:
				{
					int index = targetTool.Index;
					ToolsCollectionBase tools = targetTool.parentCollection;

					// Starting from Count makes the QuickCustomize tool step back to the last
					// visible tool in the collection, the reverse of the Next step above.
					if ( isQCV )
						index = tools.Count;
					else
						index = targetTool.Index;

					for (int i = index - 1; i >= 0; i--)
					{
						ToolBase tool = tools[i];

						if (tool.bumpedFromToolbar != targetTool.bumpedFromToolbar)
							continue;

						UIElement ele = tool.UIElement;
						if (ele == null)
							continue;

						Rectangle eleRect = ele.Rect;
						if (eleRect.IsEmpty)
							continue;

						return tool.AccessibilityObject;
					}
					break;
				}
			}

			return null;
		}

		internal AccessibleObject NavigateInternal(AccessibleNavigation navdir)
		{
			return this.Navigate(navdir);
		}
		#endregion //Navigate

		#region Base Class Overrides

		#region OnCreateSharedProps

		/// <summary>
		/// Override this method to provide the means of creating instances 
		/// of the shared props class. This allows for greater customization.
		/// </summary>
		protected internal virtual void OnCreateSharedProps() { }

		#endregion //OnCreateSharedProps

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property has changed on one of the objects contained within this collection.
		/// This gives this class (and any class that is derived from it) the opportunity to 'listen'  
		/// to changes in the child objects and override this method so that they may take
		/// appropriate action when a property has been changed.
		/// </summary>
		/// <param name="propChange">A PropChangeInfo which contains information about the change including
		/// the object that originated the change, the property that was changed, the new value and the old
		/// value.</param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange )
		{				
			// since we are going to be cloning/copying the change info and propagating
			// up the tree, it is important to get at the originator of the change first
			// so that we don't make unnecessary copies
			PropChangeInfo root = propChange.FindTrigger( null );

			// first check to see if the property is one of our properties defined in the enum
			if ( root.PropId is PropertyIds )
				switch ( (PropertyIds)root.PropId )
				{
					// Each of these changes how much space the tool takes or whether it is shown,
					// so cached metrics are invalidated; the check uses the root trigger so nested
					// changes count too.
					case PropertyIds.DisplayStyle:
					case PropertyIds.IsFirstInGroup:
					case PropertyIds.Width:
					case PropertyIds.MinWidth:
					case PropertyIds.MaxWidth:
					case PropertyIds.Spring:	
					case PropertyIds.ButtonGroup:
					case PropertyIds.DescriptionOnMenu:
					case PropertyIds.MinimumSizeOnRibbon:
					case PropertyIds.PreferredSizeOnRibbon:
					case PropertyIds.Caption:
					case PropertyIds.Visible:

						this.DirtyMetrics( );
						break;
				}

			
			UltraToolbarsManager manager = this.ToolbarsManager;

			// check to see if the change is a notification that virtual properties on a property object
			// changed. 
			// the properties we are concerned with are (1) the sharedprop.visible change and
			// the (2) sharedprop.enabled change.
			if ( propChange.Source == this.sharedProps )
			{
				// Disabling or hiding the shared props affects every instance, so the active tool
				// is cleared if it is any instance of the same logical tool.
				if ( propChange.PropId is PropertyIds && null != manager )
				{
					// ensure that the active tool assigned is not disabled or invisible
					bool requiresActiveToolUnset = false;

					switch ( (PropertyIds) propChange.PropId )
					{
						case PropertyIds.Enabled:
							
							if ( !this.sharedProps.Enabled )
								requiresActiveToolUnset = true;
							break;

						case PropertyIds.Visible:
							
							if ( !this.sharedProps.Visible )
								requiresActiveToolUnset = true;
							break;
					}

					if ( requiresActiveToolUnset && null != manager )
					{
						ToolBase activeTool = manager.ActiveTool;

						if ( null != activeTool && null != activeTool.UnderlyingTool
							&& activeTool.UnderlyingTool.IsSameLogicalTool( this.sharedProps.RootTool )  )
						{
							manager.ActiveTool = null;
						}
					}
				}

				 // Re-raised under SharedProps so listeners see the change as coming from this
				 // tool.
				 base.NotifyPropChange( PropertyIds.SharedProps, propChange );
			}
			else if ( propChange.Source == this.instanceProps )
			{
				if ( propChange.PropId is PropertyIds && null != manager )
				{
					// ensure that the active tool assigned is not disabled or invisible
					bool requiresActiveToolUnset = false;

					switch ( (PropertyIds) propChange.PropId )
					{
						case PropertyIds.Visible:

							// Uses VisibleResolved rather than the instance flag, because a tool
							// can remain visible through other settings even after its instance
							// value changes.
							if ( ! this.VisibleResolved )
								requiresActiveToolUnset = true;

							// Changing the visibility of an instance of a tool on a menu requires the
							// root menu's tools to be rebuilt.
							//
							if ( this.OwnerIsMenu )
							{
								// For an attached instance the menu is found through the parent
								// tool's menu; otherwise through the owning menu's attached
								// parent. The root popup's tool version is bumped so the menu
								// rebuilds its tools.
								PopupMenuTool parentTool = null != this.AttachedParentTool
									? this.AttachedParentTool.OwningMenu
									: this.OwningMenu.AttachedParentTool as PopupMenuTool;

								if ( null != parentTool && null != parentTool.SharedProps && parentTool.SharedProps.RootTool is PopupMenuTool )
									((PopupMenuTool)parentTool.SharedProps.RootTool).Tools.BumpVersion( );
							}

							break;
					}

					if ( requiresActiveToolUnset && null != manager )
					{
						ToolBase activeTool = manager.ActiveTool;

						// Unlike the shared case, only an active tool with the same underlying
						// tool is cleared, since an instance setting applies to this instance
						// alone.
						if ( null != activeTool && activeTool.UnderlyingTool == this.UnderlyingTool  )
							manager.ActiveTool = null;
					}
				}

				base.NotifyPropChange( PropertyIds.InstanceProps, propChange );
			}
		}

		#endregion //OnSubObjectPropChanged

		#region OnVisibleChanged

		/// <summary>
		/// Called when VisibleResolved has changed for a specific tool. Note that this method is not called
		/// until after an actual layout is performed.
		/// </summary>
		protected internal virtual void OnVisibleChanged()
		{
		}

		#endregion //OnVisibleChanged

		#region ToolBase

		#region ResolveAppearancePhase

		/// <summary>
		/// Resolves the appearance of the element in a particular phase.
		/// </summary>
		protected virtual void ResolveAppearancePhase( ref ResolveAppearancePhaseInfo phaseInfo,
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The application menu area resolves like a menu even without menu settings;
			// ribbon-group handling applies only to tools that are not treated as menus.
			bool isMenu = null != phaseInfo.MenuSettings || this.OwnerIsApplicationMenuArea;
			bool isRibbonGroup = ! isMenu && this.OwnerIsRibbonGroup;

			ResolutionOrderInfo resOrder = phaseInfo.ResolutionOrder;
			UIRole uiRole = phaseInfo.UIRole;
			UltraToolbarsManager manager = phaseInfo.Manager;
			SettingsBase ownerSettings = phaseInfo.OwnerSettings;
			SettingsBase managerSettings = phaseInfo.ManagerSettings;
			SettingsBase ownerParentSettings = phaseInfo.OwnerParentSettings;
			SettingsBase ownerGrandparentSettings = phaseInfo.OwnerGrandparentSettings;

			switch ( phaseInfo.Phase )
			{
				case AppearanceResolutionPhase.Initial:
				{
					// A customized image takes precedence over every layer and is removed from the
					// request so later layers cannot replace it.
					if ( ( 0 != ( AppearancePropFlags.Image & requestedProps ) )
						&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.Image )
						&& this.ShouldSerializeCustomizedImage( true ) )
					{
						appearance.Image = this.CustomizedImage;
						requestedProps &= ~AppearancePropFlags.Image;
					}

					AppearancePropFlags flags2Exclude = AppearancePropFlags.None;
					if ( phaseInfo.EditArea )
					{
						if ( resOrder.UseStyleBefore )
							phaseInfo.UIRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

						this.InitializeEditAreaAppearance( ref phaseInfo, ref appearance, ref requestedProps );

						if ( resOrder.UseStyleAfter )
							phaseInfo.UIRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

						// Image and text alignment are held back while defaults run, so the
						// defaults cannot fill them before later phases resolve them; they are
						// requested again afterwards.
						flags2Exclude = requestedProps & ( AppearancePropFlags.Image | AppearancePropFlags.TextHAlign );
						requestedProps &= ~flags2Exclude;

						// Buttons in the edit area display their associated image to the left of the
						// button caption since no layout is done when the text/image is painted in edit
						// areas. So default the image to left unless it has been explicitly set.
						//
						if ( 0 != ( AppearancePropFlags.ImageHAlign & requestedProps ) 
							&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
						{
							appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
							requestedProps &= ~AppearancePropFlags.ImageHAlign;
						}

						// Tool in edit-area would never return settings for certain appearance props
						// via ResolveToolLevelAppearance.
						//
						if ( resOrder.UseControlInfo )
							this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.Tool,
								ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup );
					}

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					// Only image, image alignment and text alignment props of edit area appearance
					// are resolved.
					//
					requestedProps |= flags2Exclude;
					break;
				}
				case AppearanceResolutionPhase.HotTrack:
				{
					// Each appearance layer only fills props still in requestedProps, so the order
					// here sets precedence: style before, tool level, owner, owner's parent,
					// grandparent, manager, style after, then defaults.
					if ( resOrder.UseStyleBefore )
						uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.ItemHotTracked );

					if ( resOrder.UseControlInfo )
					{
						this.ResolveToolLevelAppearanceHelper( phaseInfo.Phase,
							ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup );

						if ( null != ownerSettings && ownerSettings.HasHotTrackAppearance )
							ownerSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
						
						if ( null != ownerParentSettings && ownerParentSettings.HasHotTrackAppearance )
							ownerParentSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );

						if ( null != ownerGrandparentSettings && ownerGrandparentSettings.HasHotTrackAppearance )
							ownerGrandparentSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );

						if ( null != managerSettings && managerSettings.HasHotTrackAppearance )
							managerSettings.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );
					}

					if ( resOrder.UseStyleAfter )
						uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.ItemHotTracked );

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
					break;
				}
				case AppearanceResolutionPhase.Pressed:
				{
					if ( resOrder.UseStyleBefore )
						uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.ItemPressed );

					if ( resOrder.UseControlInfo )
					{
						this.ResolveToolLevelAppearanceHelper( phaseInfo.Phase,
							ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup );

						if ( null != ownerSettings && ownerSettings.HasPressedAppearance )
							ownerSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );

						if ( null != ownerParentSettings && ownerParentSettings.HasPressedAppearance )
							ownerParentSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );

						if ( null != ownerGrandparentSettings && ownerGrandparentSettings.HasPressedAppearance )
							ownerGrandparentSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );

						if ( null != managerSettings && managerSettings.HasPressedAppearance )
							managerSettings.PressedAppearance.MergeData( ref appearance, ref requestedProps );
						
					}
					
					if ( resOrder.UseStyleAfter )
						uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.ItemPressed );

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
					break;
				}
				case AppearanceResolutionPhase.Tool:
				{
					// The draw-as-active role state is merged before the normal state and
					// defaults, so it wins over both.
					if ( phaseInfo.DrawAsActive )
					{
						if ( resOrder.UseStyleBefore || resOrder.UseStyleAfter )
							uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.MenuTrackDrawAsActive );
					}

					if ( resOrder.UseStyleBefore )
						uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

					if ( resOrder.UseControlInfo )
					{
						this.ResolveToolLevelAppearanceHelper( phaseInfo.Phase,
							ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup );
					}

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
					break;
				}
				case AppearanceResolutionPhase.ToolOwner:
				{
					if ( resOrder.UseControlInfo )
					{
						// In ribbon groups, the text and image alignment appearance props of the 
						// dialog box launcher are kept out of the tool level resolution.
						//
						AppearancePropFlags dlgLnchrPropsToCheck = AppearancePropFlags.None;
						if ( isRibbonGroup )
						{
							// These dialog-box-launcher flags are removed during tool-level
							// resolution and requested again afterwards, so owner-level settings
							// resolve them later.
							dlgLnchrPropsToCheck = requestedProps & AppearancePropFlags.DialogBoxLauncherToolSettingsTextImageHAlign;
							requestedProps &= ~dlgLnchrPropsToCheck;
						}

						this.ResolveToolAppearance( phaseInfo.Phase,
							ref appearance, ref requestedProps );

						// Only toolbar settings contribute tool-level appearance here; ribbon,
						// menu and other settings types are skipped.
						if ( ownerSettings is ToolbarSettings )
							ownerSettings.ResolveAppearance( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps );
						if ( ownerParentSettings is ToolbarSettings )
							ownerParentSettings.ResolveAppearance( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps );
						if ( ownerGrandparentSettings is ToolbarSettings )
							ownerGrandparentSettings.ResolveAppearance( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps );
						if( managerSettings is ToolbarsManagerSettings )
							managerSettings.ResolveAppearance( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps );

						requestedProps |= dlgLnchrPropsToCheck;
					}

					if ( resOrder.UseStyleAfter )
						uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

					if ( null != phaseInfo.ToolbarSettingsBase || phaseInfo.OwnerSettings is RibbonGroupSettings )
						this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
					
					// We don't want to default appearance to resolve these props after this phase. Only
					// ok to do if after this phase all the appearances have been resolved.
					//
					AppearancePropFlags flags2Exclude = requestedProps & 
						(
						AppearancePropFlags.Image 
						| AppearancePropFlags.ImageHAlign 
						| AppearancePropFlags.ImageVAlign
						| AppearancePropFlags.ImageTextEdgeAlign 
						| AppearancePropFlags.ImageTextOrientation 
						| AppearancePropFlags.ImageTextSpacing 
						| AppearancePropFlags.TextHAlign 
						| AppearancePropFlags.TextVAlign 
						| AppearancePropFlags.TextOrientation
						);
					// These image and text layout props are withheld from the owner style and
					// toolbar appearance merge, so the owner's look cannot set a tool's image or
					// alignment; they are restored before menu defaults run.
					requestedProps &= ~flags2Exclude;

					if ( resOrder.UseStyleBefore && null != phaseInfo.OwnerUIRole )
						phaseInfo.OwnerUIRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

					if ( resOrder.UseControlInfo )
					{
						if ( null != phaseInfo.ToolbarSettingsBase && phaseInfo.ToolbarSettingsBase.HasAppearance )
							phaseInfo.ToolbarSettingsBase.Appearance.MergeData( ref appearance, ref requestedProps, resOrder.AcceptAll );
					}

					if ( resOrder.UseStyleAfter && null != phaseInfo.OwnerUIRole )
						phaseInfo.OwnerUIRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

					requestedProps |= flags2Exclude;

					// If resolving appearance for a menu then invoke ResolveAppearancePhaseDefaults
					// to resolve any props that are not already resolved.
					//
					if ( null != phaseInfo.MenuSettings || this.OwnerIsApplicationMenuArea )
						this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );

					break;
				}
				case AppearanceResolutionPhase.Final:
				{
					if ( resOrder.UseControlInfo )
					{
						if ( ownerSettings is ToolbarSettings )
							ownerSettings.ResolveAppearance( AppearanceResolutionPhase.Final, ref appearance, ref requestedProps );

						if ( ownerParentSettings is ToolbarSettings )
							ownerParentSettings.ResolveAppearance( AppearanceResolutionPhase.Final, ref appearance, ref requestedProps );

						if  ( ownerGrandparentSettings is ToolbarSettings )
							ownerGrandparentSettings.ResolveAppearance( AppearanceResolutionPhase.Final, ref appearance, ref requestedProps );

						if( managerSettings is ToolbarsManagerSettings )
							managerSettings.ResolveAppearance( AppearanceResolutionPhase.Final, ref appearance, ref requestedProps );
						
						// manager is dereferenced without a null check, so this phase requires
						// phaseInfo.Manager to be set whenever control info is used.
						if ( manager.HasAppearance )
							manager.Appearance.MergeData( ref appearance, ref requestedProps );
					}

					this.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
					break;
				}
			}
		}

		#endregion // ResolveAppearancePhase

		#region InitializeEditAreaAppearance

		/// <summary>
		/// Edit appearances merge from the closest settings out to the manager, so the owner's
		/// value wins over the parent's, grandparent's and manager's.
		/// </summary>
		internal virtual void InitializeEditAreaAppearance( ref ResolveAppearancePhaseInfo phaseInfo,
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( phaseInfo.ResolutionOrder.UseControlInfo )
			{
				SettingsBase ownerSettings = phaseInfo.OwnerSettings;
				SettingsBase managerSettings = phaseInfo.ManagerSettings;
				SettingsBase ownerParentSettings = phaseInfo.OwnerParentSettings;
				SettingsBase ownerGrandparentSettings = phaseInfo.OwnerGrandparentSettings;

				if ( null != ownerSettings && ownerSettings.HasEditAppearance )
					ownerSettings.EditAppearance.MergeData( ref appearance, ref requestedProps );

				if ( null != ownerParentSettings && ownerParentSettings.HasEditAppearance )
					ownerParentSettings.EditAppearance.MergeData( ref appearance, ref requestedProps );

				if ( null != ownerGrandparentSettings && ownerGrandparentSettings.HasEditAppearance )
					ownerGrandparentSettings.EditAppearance.MergeData( ref appearance, ref requestedProps );

				if ( null != managerSettings && managerSettings.HasEditAppearance )
					managerSettings.EditAppearance.MergeData( ref appearance, ref requestedProps );
			}
		}

		#endregion // InitializeEditAreaAppearance

		#endregion // ToolBase

		#endregion // Base Class Overrides
	}
}
