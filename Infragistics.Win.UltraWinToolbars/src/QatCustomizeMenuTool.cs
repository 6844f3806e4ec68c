using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Special PopupTool for the Quick Customize menu in the QuickAccessToolbar,
	/// when using the Ribbon.
	/// </summary>
	internal partial class QatCustomizeMenuTool : PopupToolBase
	{
		#region Private Vars

		// the customizable toolbar that owns this tool
		private UltraToolbarBase toolbar;

		#endregion //Private Vars

		#region Constructor

		internal QatCustomizeMenuTool(UltraToolbarBase toolbar)
			: base("")
		{
			// The toolbar is kept so the customize glyph and menu items can be resolved for this
			// particular toolbar.
			this.toolbar = toolbar;

			// We need to add the tool to the tools collection so if we have to serialize the collection
			// we will
			this.OnAddedToCollection( toolbar.Tools );

			// The tool is its own root tool, so its shared props are not tied to an instance in
			// the manager's Tools collection.
			this.SharedProps.InternalSetRootTool( this );
		}

		#endregion //Constructor

		#region Properties

		#region Public

		#region Toolbar

		internal UltraToolbarBase Toolbar
		{
			get
			{
				return this.toolbar;
			}
		}

		#endregion //Toolbar

		#endregion //Public

		#region Protected

		#region AccessibleChildCount

		protected internal override int AccessibleChildCount
		{
			get
			{
				// A closed menu exposes no accessible children, and the indexes of an open one
				// follow MenuItems.
				if (this.IsOpen)
				{
					QatCustomizeMenuAgent menuAgent = this.MenuAgent as QatCustomizeMenuAgent;

					if (null != menuAgent)
						return menuAgent.MenuItems.Count;
				}

				return 0;
			}
		}

		#endregion //AccessibleChildCount

		#region ArrowSize

		protected internal override ArrowUIElement.ArrowSize ArrowSize
		{
			get { return ArrowUIElement.ArrowSize.Small; }
		}

		#endregion //ArrowSize

		#region DefaultAccessibleRole

		protected override AccessibleRole DefaultAccessibleRole
		{
			get { return AccessibleRole.ButtonMenu; }
		}

		#endregion //DefaultAccessibleRole

		#region DefaultDropDownArrowStyle

		protected override DropDownArrowStyle DefaultDropDownArrowStyle
		{
			get { return DropDownArrowStyle.Standard; }
		}

		#endregion //DefaultDropDownArrowStyle

		#region DefaultToolTipText

		internal override string DefaultToolTipText
		{
			get { return Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.QatQuickCustomizeToolTip; }
		}

		#endregion //DefaultToolTipText

		#region GetAccessibleChild

		protected internal override AccessibleObject GetAccessibleChild(int index)
		{
			if (!this.IsOpen)
				return null;

			QatCustomizeMenuAgent menuAgent = this.MenuAgent as QatCustomizeMenuAgent;

			// Out-of-range indexes return null instead of throwing.
			if (null != menuAgent && index >= 0 && index < menuAgent.MenuItems.Count)
			{
				MenuItemBase menuItem = menuAgent.MenuItems[index];

				return menuItem.AccessibilityObject;
			}

			return null;
		}

		#endregion //GetAccessibleChild

		#region GetToolbarUIElement

		protected internal override UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			QatCustomizeMenuToolUIElement menuToolElement = null;

			// A previous element is reused only when it is exactly this type and still under the
			// same parent; otherwise a new one is created.
			if (null != previousElement && previousElement.GetType() == typeof(QatCustomizeMenuToolUIElement))
				menuToolElement = previousElement as QatCustomizeMenuToolUIElement;

			if (null == menuToolElement || menuToolElement.Parent != parentElement)
				menuToolElement = new QatCustomizeMenuToolUIElement(parentElement, this);
			else
				menuToolElement.Initialize(this);

			return menuToolElement;
		}

		protected internal override Type GetToolbarUIElementType()
		{
			return typeof(QatCustomizeMenuToolUIElement);
		}

		#endregion //GetToolbarUIElement

		#region IsVisibleOnVerticalToolbars

		protected internal override bool IsVisibleOnVerticalToolbars
		{
			get { return false; }
		}

		#endregion //IsVisibleOnVerticalToolbars

		#region OnDeactivate

		protected internal override void OnDeactivate()
		{
			// The owner elements are dirtied so the button repaints without its active look.
			this.DirtyOwnerElements();
		}

		#endregion //OnDeactivate

		#region RefreshDropDownContents

		protected internal override void RefreshDropDownContents()
		{
			// We should reinsert the active menu item after re-creating the menu agent items collection
			MenuItemBase activeMenuItem = this.MenuAgent.ActiveMenuItem;

			this.MenuAgent.ReInitialize();
			this.AddMenuItemsToAgent(this.MenuAgent);

			if (this.IsOpen)
			{
				// We should reinsert the active menu item after re-creating the menu agent items collection
				if (null != activeMenuItem && this.MenuAgent.ActiveMenuItem == null)
				{
					// The rebuilt items are new instances, so the old active item is found with
					// IsSameMenuItem rather than by reference.
					foreach (MenuItemBase menuItem in this.MenuAgent.MenuItems)
					{
						if (menuItem.IsSameMenuItem(activeMenuItem))
						{
							menuItem.Activate();
							break;
						}
					}
				}

				// Layout and repaint are only needed while the popup is shown; a closed menu just
				// keeps the rebuilt items for its next drop-down.
				this.MenuAgent.RecalculateDropdownSize();
				this.MenuAgent.PopupControl.ControlElement.DirtyChildElements(true);
				this.MenuAgent.PopupControl.Update();
			}
		}

		#endregion //RefreshDropDownContents

		#region UIRoleOnMenus

		/// <summary>
		/// Returns the <see cref="AppRoleAppearance"/> for <see cref="MenuTool"/>s instances.		
		/// </summary>
		/// <returns>A <see cref="AppRoleAppearance"/> instance associated with <b>MenuTool</b> instances or null if there is no associated AppStyling UIRole.</returns>
		/// <seealso cref="UltraToolbarsManager.UIRoleResolving"/>
		/// <seealso cref="UltraToolbarsManager.UIRoleResolved"/>
		/// <seealso cref="ToolBase.UIRole"/>
		/// <seealso cref="ToolBase.UIRoleOnMenus"/>
		/// <seealso cref="ToolBase.UIRoleOnToolbars"/>
		/// <seealso cref="ToolBase.UIRoleOnRibbonGroups"/>
		/// <seealso cref="AppStyling.ComponentRole"/>
		/// <seealso cref="AppStyling.AppRoleAppearance"/>
		public override UIRole UIRoleOnMenus
		{
			// This tool provides no role on menus or ribbon groups, only on toolbars.
			get { return null; }
		}

		#endregion //UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Returns the <see cref="AppRoleAppearance"/> for <see cref="MenuTool"/>s instances.
		/// </summary>
		/// <returns>A <see cref="AppRoleAppearance"/> instance associated with <b>MenuTool</b> instances or null if there is no associated AppStyling UIRole.</returns>
		/// <seealso cref="UltraToolbarsManager.UIRoleResolving"/>
		/// <seealso cref="UltraToolbarsManager.UIRoleResolved"/>
		/// <seealso cref="ToolBase.UIRole"/>
		/// <seealso cref="ToolBase.UIRoleOnMenus"/>
		/// <seealso cref="ToolBase.UIRoleOnToolbars"/>
		/// <seealso cref="ToolBase.UIRoleOnRibbonGroups"/>
		/// <seealso cref="AppStyling.ComponentRole"/>
		/// <seealso cref="AppStyling.AppRoleAppearance"/>
		public override UIRole UIRoleOnRibbonGroups
		{
			get { return null; }
		}

		#endregion //UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// Returns the <see cref="AppRoleAppearance"/> for <see cref="MenuTool"/>s instances.
		/// </summary>
		/// <returns>A <see cref="AppRoleAppearance"/> instance associated with <b>MenuTool</b> instances or null if there is no associated AppStyling UIRole.</returns>
		/// <seealso cref="UltraToolbarsManager.UIRoleResolving"/>
		/// <seealso cref="UltraToolbarsManager.UIRoleResolved"/>
		/// <seealso cref="ToolBase.UIRole"/>
		/// <seealso cref="ToolBase.UIRoleOnMenus"/>
		/// <seealso cref="ToolBase.UIRoleOnToolbars"/>
		/// <seealso cref="ToolBase.UIRoleOnRibbonGroups"/>
		/// <seealso cref="AppStyling.ComponentRole"/>
		/// <seealso cref="AppStyling.AppRoleAppearance"/>
		public override UIRole UIRoleOnToolbars
		{
			get 
			{
				UltraToolbarsManager mgr = this.ToolbarsManagerInControl;
				if (null == mgr)
					return null;

				return StyleUtils.GetRole(mgr, StyleUtils.Role.QatCustomizeMenu);
			}
		}
		#endregion //UIRoleOnToolbars

		#endregion //Protected

		#region Internal

		#region CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Calculates the logical size of the tool instance.
		/// </summary>
		/// <returns>A size indicating the width and height of the image and borders of this tool instance.</returns>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			// For example, a glyph 8 wide and 4 high with a resolved image height of 16 gives a
			// size of 12 x 20, or 14 x 20 when MSColors is set.
			Image customizeGlyph = this.ToolbarsManager.GetCustomize2007Bitmap(this.Toolbar);

			int width = customizeGlyph.Width;
			int height = Math.Max(customizeGlyph.Height, this.ImageSizeResolved.Height);

			int totalWidth = width + 2 + 2; // for the border around the image
			int totalHeight = height + 2 + 2; // for the border around the image

			if (null != this.ToolbarsManager.MSColors)
				totalWidth += 2;

			return new Size(totalWidth, totalHeight);
		}

		#endregion //CalculateLogicalSizeOfToolInstance

		#region Clone

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			// The constructor also registers the clone with the same toolbar's Tools collection.
			QatCustomizeMenuTool clonedTool = new QatCustomizeMenuTool(this.toolbar);

			clonedTool.InitializeFrom(this, cloneNewInstance);

			return clonedTool;
		}

		#endregion //Clone

		#region CreateMenuAgent

		internal override MenuAgentBase CreateMenuAgent()
		{
			QatCustomizeMenuAgent menuAgent = new QatCustomizeMenuAgent(this);

			this.AddMenuItemsToAgent(menuAgent);

			return menuAgent;
		}

		#endregion //CreateMenuAgent

		#endregion //Internal

		#region Private

		private void AddMenuItemsToAgent(MenuAgentBase menuAgent)
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;
			// mgr.Ribbon must be non-null; the QAT decides which items the menu contains.
			Ribbon ribbon = mgr.Ribbon;

			ribbon.QuickAccessToolbar.AddQatMenuItems(menuAgent, this);
		}

		#endregion //Private

		#endregion //Properties
	}
}
