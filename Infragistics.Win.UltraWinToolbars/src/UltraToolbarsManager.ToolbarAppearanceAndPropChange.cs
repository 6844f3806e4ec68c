/*
 * Works out how toolbars and the form border look, and keeps the manager in step when its
 * settings, collections and tools change. ResolveToolbarAppearance builds a toolbar's look in
 * layers: application-style role states, task pane active-caption appearances, per-toolbar and
 * manager ToolbarSettings appearances, and finally ResolveToolbarAppearanceDefaults, which falls
 * back to color-table colors. Each layer works on the same AppearanceData and requestedProps, and
 * the shown steps clear a flag once they fill that property, so the order of calls sets
 * precedence. OnSubObjectPropChanged turns change notifications from owned sub-objects into
 * manager-level property ids. The rest covers the context-menu extender, the IToolbarsManager
 * form-border members and the IToolsCollectionOwner callbacks.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
		/// <summary>
		/// The resolution order from StyleUtils decides whether the style role is applied before
		/// the control's own appearances (UseStyleBefore), after them (UseStyleAfter), and whether
		/// control appearances are used at all (UseControlInfo). With no toolbar, only the role,
		/// the manager settings and the defaults take part.
		/// </summary>
		public void ResolveToolbarAppearance(UltraToolbarBase toolbar, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ToolbarType toolbarType = ToolbarType.Standard;
			UIRole role;
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);

			if (toolbar == null)
			{
				role = StyleUtils.GetRole(this, StyleUtils.Role.ToolbarBase);
				if (order.UseStyleBefore)
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}
			else
			{
				role = toolbar.UIRole;
			}

			if (toolbar != null)
			{
				toolbarType = toolbar.ToolbarType;

				// An active task pane's header resolves its Active-state layers first, so they
				// take precedence over the Normal-state layers applied further down. The
				// underlying toolbar's active caption appearance is merged before the owning
				// toolbar's.
				if (toolbarType == ToolbarType.TaskPaneHeader && toolbar.OwningTaskPaneToolbar != null && this.IsTaskPaneToolbarActive(toolbar.OwningTaskPaneToolbar))
				{
					if (order.UseStyleBefore)
						role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

					if (order.UseControlInfo)
					{
						if (toolbar.OwningTaskPaneToolbar.UnderlyingTaskPaneToolbar != null && toolbar.OwningTaskPaneToolbar.UnderlyingTaskPaneToolbar.HasActiveCaptionAppearance)
							toolbar.OwningTaskPaneToolbar.UnderlyingTaskPaneToolbar.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);

						if (toolbar.OwningTaskPaneToolbar.HasActiveCaptionAppearance)
							toolbar.OwningTaskPaneToolbar.ActiveCaptionAppearance.MergeData(ref appearance, ref requestedProps);
					}

					if (order.UseStyleAfter)
						role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

					MicrosoftColorTable colors = this.MSColors;

					// Clearing the BackColor flag here keeps the Normal-state layers below from
					// replacing the active caption color. With Office2000 this block is skipped,
					// so BackColor comes from the normal chain.
					if (this.StyleResolved != ToolbarStyle.Office2000 && ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
					{
						if (colors != null)
							appearance.BackColor = colors.TaskPaneActiveCaptionLight;
						else if (this.StyleResolved == ToolbarStyle.OfficeXP)
							appearance.BackColor = XPItemColor.HighlightMouseOver;

						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					// With a color table, the active caption becomes a vertical gradient from
					// TaskPaneActiveCaptionLight to TaskPaneActiveCaptionDark, unless an earlier
					// layer already supplied those values.
					if (colors != null)
					{
						if (ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2))
						{
							appearance.BackColor2 = colors.TaskPaneActiveCaptionDark;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

						if (ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackGradientStyle))
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}
					}
				}

				if (order.UseStyleBefore)
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

				// Mini toolbars skip the docked and floating appearances, both per toolbar and
				// from the manager settings.
				if (!(toolbar is MiniToolbar))
				{
					if (toolbar.IsFloating)
					{
						// A floating popup toolbar that has a tearaway owner or root toolbars
						// resolves through ResolvePopupAppearance and returns early. It never
						// reaches the toolbar settings, the manager appearance or
						// ResolveToolbarAppearanceDefaults.
						if (toolbarType == ToolbarType.Popup)
						{
							if (toolbar.TearawayToolOwnerInternal != null || toolbar.RootToolbars != null)
							{
								this.ResolvePopupAppearance(toolbar.TearawayToolOwnerInternal, role, ref appearance, ref requestedProps);

								if (order.UseStyleAfter)
									role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

								return;
							}
						}

						if (order.UseControlInfo && toolbar.FloatingAppearance != null)
							toolbar.FloatingAppearance.MergeData(ref appearance, ref requestedProps);
					}
					else if (order.UseControlInfo && toolbar.DockedAppearance != null)
					{
						toolbar.DockedAppearance.MergeData(ref appearance, ref requestedProps);
					}
				}

				// The toolbar's own settings appearance is merged before the manager-wide
				// ToolbarSettings floating or docked appearance, so per-toolbar values win.
				if (order.UseControlInfo)
				{
					if (toolbar.SettingsInternal != null && toolbar.SettingsInternal.HasAppearance)
						toolbar.SettingsInternal.Appearance.MergeData(ref appearance, ref requestedProps);

					if (!(toolbar is MiniToolbar))
					{
						if (toolbar.IsFloating)
						{
							if (this.ToolbarSettings.HasFloatingAppearance)
								this.ToolbarSettings.FloatingAppearance.MergeData(ref appearance, ref requestedProps);
						}
						else if (this.ToolbarSettings.HasDockedAppearance)
						{
							this.ToolbarSettings.DockedAppearance.MergeData(ref appearance, ref requestedProps);
						}
					}
				}
			}

			if (!(toolbar is MiniToolbar) && order.UseControlInfo)
				this.ResolveToolbarAppearanceManagerSettings(ref appearance, ref requestedProps);

			if (order.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// Defaults always run last and only fill properties that are still requested.
			this.ResolveToolbarAppearanceDefaults(toolbar, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Merges the manager-wide ToolbarSettings.Appearance, when one exists, into the appearance
		/// being resolved.
		/// </summary>
		internal void ResolveToolbarAppearanceManagerSettings(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.ToolbarSettings.HasAppearance)
				this.ToolbarSettings.Appearance.MergeData(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Fills whatever is still requested after the explicit layers. It merges the manager's
		/// Appearance first, then lets the toolbar add its own defaults, and last applies fixed
		/// colors that depend on the toolbar kind and the color table. For example, a horizontal
		/// main menu bar with a color table gets BackColor MainMenuBarGradientDark, BackColor2
		/// MainMenuBarGradientLight, a Horizontal gradient and Form alignment. An ordinary
		/// horizontal toolbar gets ToolbarGradientLight to ToolbarGradientDark, a Vertical gradient
		/// and Element alignment.
		/// </summary>
		internal void ResolveToolbarAppearanceDefaults(UltraToolbarBase toolbar, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ToolbarType toolbarType = ToolbarType.Standard;
			bool isMainMenuBar = false;
			ToolBase tearawayOwner = null;

			if (toolbar != null)
			{
				toolbarType = toolbar.ToolbarType;
				isMainMenuBar = toolbar.IsMainMenuBarInternal;
				tearawayOwner = toolbar.TearawayToolOwnerInternal;
			}

			if (StyleUtils.GetResolutionOrder(this).UseControlInfo && this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);

			if (toolbar != null)
				toolbar.ResolveDefaultAppearance(ref appearance, ref requestedProps);

			// Each fixed default applies only when the property is still requested and no earlier
			// layer has set it.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				// Popup menus in non-Office2000 styles take the dropped-menu background color.
				// Otherwise the color-table colors are used, then a lightened control color for
				// OfficeXP, then the plain default color.
				if (this.IsNonOffice2000Style && toolbarType == ToolbarType.Popup)
				{
					if (this.StyleResolved == ToolbarStyle.OfficeXP)
						appearance.BackColor = XPItemColor.MenuDroppedBackColor;
					else
						appearance.BackColor = this.MSColors.MenuDroppedBackColor;
				}
				else if (this.MSColors != null)
				{
					if (isMainMenuBar)
						appearance.BackColor = this.MSColors.MainMenuBarGradientDark;
					else if (toolbarType == ToolbarType.Tearaway && tearawayOwner is PopupControlContainerToolBase)
						appearance.BackColor = this.MSColors.FloatingControlContainerToolbar;
					else
						appearance.BackColor = this.MSColors.ToolbarGradientLight;
				}
				else if (this.StyleResolved == ToolbarStyle.OfficeXP && !isMainMenuBar)
				{
					appearance.BackColor = LightenColor(this.DefaultBackColor);
				}
				else
				{
					appearance.BackColor = this.DefaultBackColor;
				}

				requestedProps &= ~AppearancePropFlags.BackColor;

				// BorderColor3DBase gets its default only inside this block, that is, only when
				// BackColor also needed a default.
				if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
				{
					appearance.BorderColor3DBase = this.DefaultBackColor;
					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && this.MSColors != null)
			{
				// A tearaway whose owner is a popup control container tool gets a flat
				// FloatingControlContainerToolbar color and no gradient settings.
				if (!(toolbarType == ToolbarType.Tearaway && tearawayOwner is PopupControlContainerToolBase))
				{
					// isMainMenuBar can only be true when toolbar is non-null, so reading
					// toolbar.IsVertical here is guarded. A vertical main menu bar leaves
					// BackColor2, the gradient style and the alignment requested for the caller.
					if (isMainMenuBar)
					{
						if (!toolbar.IsVertical)
						{
							appearance.BackColor2 = this.MSColors.MainMenuBarGradientLight;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}
					}
					else
					{
						appearance.BackColor2 = this.MSColors.ToolbarGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}
				}
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && this.MSColors != null)
			{
				if (!(toolbarType == ToolbarType.Tearaway && tearawayOwner is PopupControlContainerToolBase))
				{
					if (isMainMenuBar)
					{
						if (!toolbar.IsVertical)
						{
							appearance.BackGradientStyle = GradientStyle.Horizontal;
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}
					}
					else if (toolbar != null && toolbar.IsVertical)
					{
						appearance.BackGradientStyle = GradientStyle.Horizontal;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
					else
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
				}
			}

			if ((requestedProps & AppearancePropFlags.BackGradientAlignment) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientAlignment) && this.MSColors != null)
			{
				if (!(toolbarType == ToolbarType.Tearaway && tearawayOwner is PopupControlContainerToolBase))
				{
					if (isMainMenuBar)
					{
						if (!toolbar.IsVertical)
						{
							appearance.BackGradientAlignment = GradientAlignment.Form;
							requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
						}
					}
					else
					{
						appearance.BackGradientAlignment = GradientAlignment.Element;
						requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
					}
				}
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = this.DefaultForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Created on first use and then cached, so every subscription uses the same delegate
		/// instance.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Cached the same way as SubObjectPropChangeHandler. The handler it wraps is an empty
		/// virtual hook.
		/// </summary>
		protected internal SubObjectPropChangeEventHandler ChildToolbarPropChangeHandler
		{
			get
			{
				if (this.childToolbarPropChangeHandler == null)
					this.childToolbarPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnChildToolbarPropChanged);

				return this.childToolbarPropChangeHandler;
			}
		}

		/// <summary>
		/// Ignores notifications until the manager is initialized. Otherwise it dirties the child
		/// UI elements and re-raises the change under the property id of the sub-object that sent
		/// it. The first matching source wins, and the method returns.
		/// </summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			if (!this.Initialized)
				return;

			this.DirtyChildElements();

			if (propChangeInfo.Source == this.toolbarSettings)
			{
				base.NotifyPropChange(PropertyIds.ToolbarSettings, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.menuSettings)
			{
				base.NotifyPropChange(PropertyIds.MenuSettings, propChangeInfo);
				return;
			}

			// Each appearance source is compared only when its Has... flag is set, so the holder's
			// RootAppearance is read only when an appearance exists.
			if (this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.Appearance, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.appearances)
			{
				base.NotifyPropChange(PropertyIds.Appearances, propChangeInfo);
				return;
			}

			if (this.HasDockAreaAppearance && propChangeInfo.Source == this.dockAreaAppearanceHolder.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.DockAreaAppearance, propChangeInfo);
				return;
			}

			if (this.HasDockAreaVerticalAppearance && propChangeInfo.Source == this.dockAreaVerticalAppearanceHolder.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.DockAreaVerticalAppearance, propChangeInfo);
				return;
			}

			if (this.HasHorizontalToolbarGrabHandleAppearance && propChangeInfo.Source == this.horizontalToolbarGrabHandleAppearanceHolder.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.HorizontalToolbarGrabHandleAppearance, propChangeInfo);
				return;
			}

			if (this.HasVerticalToolbarGrabHandleAppearance && propChangeInfo.Source == this.verticalToolbarGrabHandleAppearanceHolder.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleAppearance, propChangeInfo);
				return;
			}

			// A toolbar change also moves the matching floating window when the change chain
			// contains a FloatingLocation change. Only the first window whose Toolbar is that
			// toolbar is moved.
			if (propChangeInfo.Source == this.toolbars)
			{
				base.NotifyPropChange(PropertyIds.Toolbars, propChangeInfo);

				if (this.floatingWindows != null)
				{
					PropChangeInfo locationChange = propChangeInfo.FindPropId(PropertyIds.FloatingLocation);
					if (locationChange != null)
					{
						UltraToolbar changedToolbar = locationChange.Source as UltraToolbar;
						if (changedToolbar != null)
						{
							foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
							{
								if (floatingWindow.Toolbar == changedToolbar)
								{
									floatingWindow.Location = changedToolbar.FloatingLocation;
									break;
								}
							}
						}
					}
				}
				return;
			}

			if (propChangeInfo.Source == this.tools)
			{
				base.NotifyPropChange(PropertyIds.Tools, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.optionSets)
			{
				base.NotifyPropChange(PropertyIds.OptionSets, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.mergedTools)
			{
				base.NotifyPropChange(PropertyIds.MergedTools, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.ribbon)
			{
				base.NotifyPropChange(PropertyIds.Ribbon, propChangeInfo);
				return;
			}

			if (propChangeInfo.Source == this.miniToolbar)
			{
				base.NotifyPropChange(PropertyIds.MiniToolbar, propChangeInfo);
				return;
			}
		}

		protected internal virtual void OnChildToolbarPropChanged(PropChangeInfo propChangeInfo)
		{
		}

		/// <summary>
		/// After designer deserialization, each ControlContainerTool or PopupControlContainerTool
		/// in Tools is re-bound to its control by name, because the controls may be deserialized
		/// separately from the tools.
		/// </summary>
		void ICodeDomSerializableEX.AfterDeserializationCompleted(IDesignerSerializationManager manager)
		{
			foreach (ToolBase tool in this.Tools)
			{
				ControlContainerTool controlContainerTool = tool as ControlContainerTool;
				if (controlContainerTool != null)
				{
					controlContainerTool.SyncControlWithName();
				}
				else
				{
					PopupControlContainerTool popupControlContainerTool = tool as PopupControlContainerTool;
					if (popupControlContainerTool != null)
						popupControlContainerTool.SyncControlWithName();
				}
			}
		}

		void ICodeDomSerializableEX.AfterSerializationCompleted(IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializable.AfterDeserialize(IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializable.AfterSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}

		void ICodeDomSerializable.BeforeSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}

		/// <summary>
		/// Context menus can be attached to any Control and to a NotifyIcon. Every other object is
		/// refused.
		/// </summary>
		bool IExtenderProvider.CanExtend(object extendee)
		{
			if (extendee is NotifyIcon)
				return true;

			if (!(extendee is Control))
				return false;

			return true;
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolbarsManager_M_GetContextMenuUltra")]
		[DefaultValue((string)null)]
		[TypeConverter(typeof(Infragistics.Win.UltraWinToolbars.Design.ContextMenuUltraConverter))]
		public string GetContextMenuUltra(Component component)
		{
			if (!this.ContextMenuUltras.Contains(component))
				return null;

			return ((ContextMenuUltraData)this.ContextMenuUltras[component]).Key;
		}

		/// <summary>
		/// Throws for a null component or one that CanExtend refuses. A null, empty or NoneLiteral
		/// key clears the entry: the entry is removed and its menu is unhooked and disposed. A new
		/// key on an existing entry only replaces the key and keeps the same menu. For example, a
		/// set with "Edit" then a set with "" first adds and then removes the entry.
		/// </summary>
		public void SetContextMenuUltra(Component component, string menuKey)
		{
			if (component == null)
				throw new ArgumentNullException();

			if (!((IExtenderProvider)this).CanExtend(component))
				throw new ArgumentException("component");

			bool clearMenu = menuKey == null || menuKey.Length == 0 || menuKey == NoneLiteral;

			ContextMenuUltraData data = null;
			if (this.ContextMenuUltras.Contains(component))
				data = (ContextMenuUltraData)this.ContextMenuUltras[component];

			if (data != null)
			{
				if (clearMenu)
				{
					this.ContextMenuUltras.Remove(component);

					if (data.Menu != null)
					{
						data.Menu.Popup -= new EventHandler(this.OnContextMenuPopup);
						data.Menu.Dispose();
					}
				}
				else
				{
					data.Key = menuKey;
				}
			}
			else if (!clearMenu)
			{
				ContextMenu menu = null;
				// At design time no ContextMenu is created, so only the key is stored and the
				// component's ContextMenu is set to null.
				if (!this.IsDesignMode)
				{
					menu = new ContextMenu();
					menu.Popup += new EventHandler(this.OnContextMenuPopup);
				}

				this.ContextMenuUltras.Add(component, new ContextMenuUltraData(menuKey, menu));

				// Any exception from assigning ContextMenu is swallowed, and the entry stays in
				// ContextMenuUltras.
				try
				{
					Control control = component as Control;
					if (control != null)
					{
						control.ContextMenu = menu;
					}
					else
					{
						NotifyIcon notifyIcon = component as NotifyIcon;
						if (notifyIcon != null)
							notifyIcon.ContextMenu = menu;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Prefers the small image list when it holds at least one image. Otherwise it returns the
		/// large list, which may be null.
		/// </summary>
		ImageList IImageListProvider.ImageList
		{
			get
			{
				if (this.imageListSmall != null && this.imageListSmall.Images.Count > 0)
					return this.imageListSmall;

				return this.imageListLarge;
			}
		}

		FormDisplayStyle IToolbarsManager.FormDisplayStyle
		{
			get { return this.CurrentFormDisplayStyle; }
		}

		bool IToolbarsManager.IsFormActive
		{
			get { return this.DrawCaptionAsActive; }
		}

		/// <summary>
		/// Looks up the manager on the given form and returns Standard when none is found.
		/// </summary>
		FormDisplayStyle IToolbarsManager.GetFormDisplayStyle(Form mdiCildForm)
		{
			UltraToolbarsManager manager = FromForm(mdiCildForm);
			if (manager == null)
				return FormDisplayStyle.Standard;

			return manager.FormDisplayStyleResolved;
		}

		event EventHandler IToolbarsManager.Disposed
		{
			add { base.Events.AddHandler(EVENT_DISPOSED, value); }
			remove { base.Events.RemoveHandler(EVENT_DISPOSED, value); }
		}

		event EventHandler IToolbarsManager.FormDisplayStyleChanged
		{
			add { base.Events.AddHandler(EVENT_FORMDISPLAYSTYLECHANGED, value); }
			remove { base.Events.RemoveHandler(EVENT_FORMDISPLAYSTYLECHANGED, value); }
		}

		event EventHandler IToolbarsManager.FormActivationChanged
		{
			add { base.Events.AddHandler(EVENT_FORMACTIVATIONCHANGED, value); }
			remove { base.Events.RemoveHandler(EVENT_FORMACTIVATIONCHANGED, value); }
		}

		/// <summary>
		/// A style pass is made when either style-order flag is set, before any other values. When
		/// the caption is drawn active, the Active state resolves first and Normal fills what is
		/// left. Flags are cleared with XOR, and this is only done after checking that the bit is
		/// set.
		/// </summary>
		void IToolbarsManager.ResolveFormBorderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order;
			UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.ToolbarFormBorder, out order);

			if (role != null)
			{
				if (order.UseStyleBefore || order.UseStyleAfter)
				{
					if (this.DrawCaptionAsActive)
						role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
				}
			}

			// Office2007 borders use four color-table colors, from outer to innermost, with a
			// separate set for an inactive form.
			if (this.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2007)
			{
				bool isActive = this.DrawCaptionAsActive;

				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
				{
					if (isActive)
						appearance.BackColor = Office2007ColorTable.Colors.RoundedFormBorderInnermost;
					else
						appearance.BackColor = Office2007ColorTable.Colors.RoundedFormBorderInnermostInactive;

					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
				{
					if (isActive)
						appearance.BorderColor = Office2007ColorTable.Colors.RoundedFormBorderOuter;
					else
						appearance.BorderColor = Office2007ColorTable.Colors.RoundedFormBorderOuterInactive;

					requestedProps ^= AppearancePropFlags.BorderColor;
				}

				if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
				{
					if (isActive)
						appearance.BorderColor2 = Office2007ColorTable.Colors.RoundedFormBorderMiddle;
					else
						appearance.BorderColor2 = Office2007ColorTable.Colors.RoundedFormBorderMiddleInactive;

					requestedProps ^= AppearancePropFlags.BorderColor2;
				}

				if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
				{
					if (isActive)
						appearance.BorderColor3DBase = Office2007ColorTable.Colors.RoundedFormBorderInner;
					else
						appearance.BorderColor3DBase = Office2007ColorTable.Colors.RoundedFormBorderInnerInactive;

					requestedProps ^= AppearancePropFlags.BorderColor3DBase;
				}
			}
			else if (this.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Rounded && (requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
			{
				appearance.BorderColor3DBase = this.DockWithinContainer.BackColor;
				requestedProps ^= AppearancePropFlags.BorderColor3DBase;
			}
		}

		ToolbarFormBorderStyle IToolbarsManager.ToolbarFormBorderStyle
		{
			get { return this.CurrentToolbarFormBorderStyle; }
		}

		event EventHandler IToolbarsManager.ToolbarFormBorderStyleChanged
		{
			add { base.Events.AddHandler(EVENT_TOOLBARFORMBORDERSTYLECHANGED, value); }
			remove { base.Events.RemoveHandler(EVENT_TOOLBARFORMBORDERSTYLECHANGED, value); }
		}

		protected virtual void OnToolbarFormBorderStyleChanged()
		{
			EventHandler handler = (EventHandler)base.Events[EVENT_TOOLBARFORMBORDERSTYLECHANGED];
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Does nothing until the container is a Form with a handle, or when the resolved style is
		/// unchanged. The region is updated before ToolbarFormBorderStyleChanged is raised, so
		/// handlers see the new shape.
		/// </summary>
		internal void SynchronizeToolbarFormBorderStyle()
		{
			Form form = this.DockWithinContainer as Form;
			if (form == null || !form.IsHandleCreated)
				return;

			ToolbarFormBorderStyle borderStyle = this.GetResolvedToolbarFormBorderStyle();
			if (this.currentToolbarFormBorderStyle == borderStyle)
				return;

			this.currentToolbarFormBorderStyle = borderStyle;
			this.UpdateFormRegion();
			this.OnToolbarFormBorderStyleChanged();
		}

		internal ToolbarFormBorderStyle CurrentToolbarFormBorderStyle
		{
			get { return this.currentToolbarFormBorderStyle; }
		}

		/// <summary>
		/// A ribbon on the glass area forces the Office2007 border whatever the style. Otherwise
		/// Office2007 style maps to Office2007, a form that is not rounded maps to Standard, and a
		/// rounded form maps to RoundedThemed or Rounded depending on whether themes are active.
		/// </summary>
		internal ToolbarFormBorderStyle GetResolvedToolbarFormBorderStyle()
		{
			if (this.ribbon != null && this.ribbon.IsOnGlassArea)
				return ToolbarFormBorderStyle.Office2007;

			switch (this.StyleResolved)
			{
				case ToolbarStyle.Office2007:
					return ToolbarFormBorderStyle.Office2007;

				default:
					if (!this.IsFormRounded)
						return ToolbarFormBorderStyle.Standard;

					if (ThemesActive)
						return ToolbarFormBorderStyle.RoundedThemed;

					return ToolbarFormBorderStyle.Rounded;
			}
		}

		/// <summary>
		/// Only MergedToolsCollection allows duplicate keys. No collection accepts empty keys or
		/// clones tools when they are added.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			if (toolsCollection is MergedToolsCollection)
				return AllowDuplicates.Always;

			return AllowDuplicates.Never;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection)
		{
			return false;
		}

		/// <summary>
		/// The exact type is compared, so only RootToolsCollection itself is writable. Subclasses
		/// of it and all other tool collections report read-only.
		/// </summary>
		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection)
		{
			if (toolsCollection.GetType() == typeof(RootToolsCollection))
				return false;

			return true;
		}

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get { return this; }
		}

		object IToolsCollectionOwner.Object
		{
			get { return this; }
		}

		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
		}

		/// <summary>
		/// Before a tool leaves the root tools collection, its underlying popup is closed, so no
		/// open dropdown stays behind for a removed tool.
		/// </summary>
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			if (toolsCollection == this.tools)
			{
				PopupToolBase popupTool = tool.UnderlyingTool as PopupToolBase;
				if (popupTool != null)
					popupTool.ClosePopup();
			}
		}

		/// <summary>
		/// A removed state button tool is also removed from its option set, when that set exists.
		/// Its key is dropped from the quick access toolbar's context menu tools, where only the
		/// first match is removed.
		/// </summary>
		void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			StateButtonTool stateButtonTool = tool as StateButtonTool;
			if (stateButtonTool != null && !ToolbarsManagerUtilities.IsNullOrEmpty(stateButtonTool.OptionSetKey) && this.OptionSets.Exists(stateButtonTool.OptionSetKey))
				this.OptionSets[stateButtonTool.OptionSetKey].Tools.Remove(stateButtonTool);

			if (this.ribbon != null && tool != null)
			{
				int index = this.ribbon.QuickAccessToolbar.ContextMenuTools.IndexOf(tool.Key);
				if (index >= 0)
					this.ribbon.QuickAccessToolbar.ContextMenuTools.RemoveAt(index);
			}
		}
	}
}
