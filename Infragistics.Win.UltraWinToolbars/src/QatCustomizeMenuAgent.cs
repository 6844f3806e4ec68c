using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars;
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region QatCustomizeMenuAgent class

	/// <summary>
	/// Special menu agent for the QuickAccessToolbar.QuickCustomizeTool.
	/// </summary>
	internal class QatCustomizeMenuAgent : PopupToolAgentBase
	{
		#region Private Vars

		private QatCustomizeMenuTool customizeTool;

		#endregion //Private Vars

		#region Constructor

		internal QatCustomizeMenuAgent(QatCustomizeMenuTool customizeTool)
			: base(customizeTool)
		{
			this.customizeTool = customizeTool;
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region BeforeDropDown

		protected internal override void BeforeDropDown(ref bool cancel)
		{
			// dismiss any popup tooltip
			this.customizeTool.HideToolTip();

			// When the items collection is empty, a tools popup will set the
			// toolman.ActiveTool to null. This wasn't happening here, so it
			// would show a tooltip or a pressed state when it shouldn't.
			//
			UltraToolbarsManager mgr = this.ToolbarsManager;			
			// The owner takes capture and the active tool is cleared before the base drop-down
			// runs, so the button shows neither a tooltip nor a hot state while the menu opens.
			mgr.ToolOwnerWithCapture = this.customizeTool.Owner;
			mgr.InternalSetActiveTool(null, false, true);

			base.BeforeDropDown(ref cancel);
		}

		#endregion //BeforeDropDown

		#region CanResize

		protected internal override bool CanResize
		{
			// The popup cannot be resized, so GetPopupControl sizes it once from
			// CalculateRequiredDropDownSize.
			get { return false; }
		}

		#endregion //CanResize

		#region GetPopupControl

		/// <summary>
		/// Called during dropdown to return a new instance of the popup control.
		/// </summary>
		protected internal override PopupControlBase GetPopupControl()
		{
			QatCustomizeMenuControl menuControl = QatCustomizeMenuControl.Create(this);

			menuControl.Size = this.CalculateRequiredDropDownSize();

			return menuControl;
		}

		#endregion //GetPopupControl

		#region HideNonRecentlyUsedItems

		protected internal override bool HideNonRecentlyUsedItems
		{
			get { return false; }
		}

		#endregion //HideNonRecentlyUsedItems

		#region OkToDropDown

		protected internal override bool OkToDropDown
		{
			get
			{
				// Don't allow dropping down if there are no visible items
				//
				return 0 != this.VisibleMenuItemCount;
			}
		}

		#endregion //OkToDropDown

		#region OnPopupClosed

		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			// The button is invalidated so it repaints without the pressed state that ButtonState
			// derives from IsOpen.
			UIElement uiElement = this.customizeTool == null ? null : this.customizeTool.UIElement;

			if (null != uiElement)
				uiElement.Invalidate();

			base.OnPopupClosed(sender, e);
		}

		#endregion //OnPopupClosed

		#region ResolveMenuAppearance

		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
		{
			// The context argument is ignored; every menu item resolves against this agent's
			// QatCustomizeMenu role.
			this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole, ref appearance, ref requestedProps);
		}

		#endregion //ResolveMenuAppearance

		#region ShouldShowAddRemoveCheckColumn

		/// <summary>
		/// <see cref="MenuAgentBase.ShouldShowAddRemoveCheckColumn"/>
		/// </summary>
		protected internal override bool ShouldShowAddRemoveCheckColumn(object context)
		{
			// The add/remove check column is shown for every context, and images never are.
			return true;
		}

		#endregion //ShouldShowAddRemoveCheckColumn

		#region ShouldShowImages

		protected internal override bool ShouldShowImages(object context)
		{
			return false;
		}

		#endregion //ShouldShowImages

		#region ShowSupplementalDropShadows

		// We don't want a shadow on this menu because the shadow
		// obscures the arrows at the bottom of the menu.
		//
		protected override bool ShowSupplementalDropShadows
		{
			get { return false; }
		}

		#endregion //ShowSupplementalDropShadows

		#region UIRole

		internal override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;
				if (null == mgr)
					return null;

				// Null when there is no manager, in which case no AppStyling role applies.
				return StyleUtils.GetRole(mgr, StyleUtils.Role.QatCustomizeMenu);
			}
		}

		#endregion //UIRole

		#endregion //Base Class Overrides
	}

	#endregion //QatCustomizeMenuAgent class

	#region QatCustomizeMenuControl class

	/// <summary>
	/// Popup control for the QuickAccessToolbar.QuickCustomizeTool.
	/// </summary>
	internal class QatCustomizeMenuControl : PopupControlBase
	{
		#region Private Vars

		private QatCustomizeMenuControlUIElement controlElement;

		#endregion //Private Vars

		#region Constructor

		internal QatCustomizeMenuControl(QatCustomizeMenuAgent agent)
			: base(agent)
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region GetControlUIElement

		/// <summary>
		/// Gets the top level control element for this popup control.
		/// </summary>
		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// Created once on first request and reused for the life of the popup control.
			if (null == this.controlElement)
				this.controlElement = new QatCustomizeMenuControlUIElement(this);

			return this.controlElement;
		}


		#endregion //GetControlUIElement

		#endregion //Base Class Overrides

		#region Methods

		#region Create

		internal static QatCustomizeMenuControl Create(QatCustomizeMenuAgent agent)
		{
			try
			{
				// Construction sits in its own method so that a SecurityException raised while
				// preparing the trusted subclass is caught here. The fallback then becomes the
				// plain control, which has no dialog-key override.
				return CreateTrusted(agent);
			}
			catch (SecurityException)
			{
				return new QatCustomizeMenuControl(agent);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static QatCustomizeMenuControl CreateTrusted(QatCustomizeMenuAgent agent)
		{
			return new QatCustomizeMenuControlTrusted(agent);
		}
		#endregion //Create

		#endregion //Methods	
	}

	#endregion //QatCustomizeMenuControl class

	#region QatCustomizeMenuControlTrusted class

	/// <summary>
	/// <see cref="QatCustomizeMenuControl"/> when the assembly is trusted
	/// </summary>
	internal class QatCustomizeMenuControlTrusted : QatCustomizeMenuControl
	{
		internal QatCustomizeMenuControlTrusted(QatCustomizeMenuAgent agent)
			: base(agent)
		{
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Modifiers are removed, so Shift+Tab and Ctrl+arrows reach the manager as plain Tab
			// or arrow keys.
			Keys keyCode = keyData & ~(Keys.Shift | Keys.Alt | Keys.Control);

			switch (keyCode)
			{
				case Keys.Tab:
				case Keys.Return:
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return MenuAgent.ToolbarsManager.ProcessNavigationKey(keyCode, false);

				case Keys.Escape:
					// Escape is only consumed while the menu is open; otherwise it goes to the
					// base handling.
					if (this.MenuAgent.IsOpen)
					{
						return this.MenuAgent.ToolbarsManager.ProcessEscapeKey(false);
					}
					break;
			}

			return base.ProcessDialogKey(keyData);
		}
	}

	#endregion //QatCustomizeMenuControlTrusted class

	#region QatCustomizeMenuControlUIElement class

	/// <summary>
	/// UI element class for <see cref="QatCustomizeMenuControl"/>.
	/// </summary>
	public class QatCustomizeMenuControlUIElement : PopupMenuControlUIElement
	{
		internal QatCustomizeMenuControlUIElement(QatCustomizeMenuControl popupControl)
			: base(popupControl)
		{	
		}
	}

	#endregion //QatCustomizeMenuControlUIElement class
}
