/*
 * Draws a popup tool as a single state button and drives its dropdown and tooltip from mouse
 * events. The element keeps the tool it was initialized with, makes it the primary context, and
 * reaches the toolbars manager through it. ButtonState, derived from whether the tool is open,
 * opening or active, feeds appearance resolution, the rounded-border choice, the clip region and
 * border drawing, so all of them work from one state. Mouse enter makes the tool active and closes
 * other open menus on its toolbar; a left click toggles the dropdown below the element.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base UIElement for special popup tools that are drawn as a single button.
	/// </summary>
	public abstract class SpecialPopupToolUIElement : UIElement
	{
		#region Private Vars

		/// <summary>
		/// Set only through Initialize; while null, ToolbarsManager, ButtonState and UIRole return
		/// their empty results.
		/// </summary>
		private PopupToolBase tool;

		#endregion //Private Vars

		#region Constructor

		internal SpecialPopupToolUIElement(UIElement parent, PopupToolBase tool)
			: base(parent)
		{
			// Initialize is also called on an existing element to reuse it for a tool without
			// constructing a new one.
			this.Initialize(tool);
		}

		#endregion //Constructor

		#region Properties

		#region ActiveBorders

		internal virtual bool ActiveBorders
		{
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;

				// Borders react to the mouse only when no tool is being edited and either no owner
				// holds capture or this tool lies within the capturing owner.
				return null != mgr &&
					null == mgr.ToolBeingEdited &&
					(null == mgr.ToolOwnerWithCapture || (null != this.tool && this.tool.IsWithinOwner(mgr.ToolOwnerWithCapture)));
			}
		}

		#endregion //ActiveBorders

		#region ButtonState

		private UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState state = 0;

				if (null != this.tool)
				{
					// Open or opening yields pressed plus hover; merely active yields hover;
					// otherwise the state stays zero.
					if (this.tool.IsOpen || this.tool.IsOpening)
						state |= UIElementButtonState.StateButtonDown | UIElementButtonState.MouseOver;
					else if (this.tool.DrawAsActive)
						state |= UIElementButtonState.MouseOver;
				}

				return state;
			}
		}

		#endregion //ButtonState

		#region ButtonStyle

		private UIElementButtonStyle ButtonStyle
		{
			get { return this.Tool.ButtonStyle; }
		}

		#endregion //ButtonStyle

		#region ButtonType

		private UIElementButtonType ButtonType
		{
			get { return UIElementButtonType.StateButton; }
		}

		#endregion //ButtonType

		#region ShouldDrawRoundedBorders

		private bool ShouldDrawRoundedBorders
		{
			get
			{
				ToolBase currentTool = this.Tool;
				if (null == currentTool)
					return false;

				// Rounded borders apply only to the Office2007 ribbon button style, and then only
				// while hovered, pressed, or in high-contrast mode.
				if (this.Tool.ButtonStyle != UIElementButtonStyle.Office2007RibbonButton)
					return false;

				UIElementButtonState state = this.ButtonState;

				if ((this.tool.DrawAsActive && (state & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown) ||
					(state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver ||
					Utilities.IsHighContrast)
					return true;

				return false;
			}
		}

		#endregion //ShouldDrawRoundedBorders

		#region Tool

		internal PopupToolBase Tool
		{
			get { return this.tool; }
		}

		#endregion //Tool

		#region ToolbarsManager

		/// <summary>
		/// Returns the <see cref="UltraToolbarsManager"/> that owns the tool.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				if (null == this.tool)
					return null;

				return this.tool.ToolbarsManager;
			}
		}

		#endregion //ToolbarsManager

		#endregion //Properties

		#region Methods

		#region Initialize

		internal void Initialize(PopupToolBase tool)
		{
			this.tool = tool;
			this.PrimaryContext = tool;
		}

		#endregion //Initialize

		#endregion //Methods

		#region Base Class Overrides

		#region ClipSelf

		/// <summary>
		/// Returns true if the element should clip its drawing to its region.
		/// </summary>
		protected override bool ClipSelf
		{
			// Clipping follows the same rule as the rounded Region, so drawing stays inside the
			// rounded shape.
			get { return this.ShouldDrawRoundedBorders; }
		}

		#endregion //ClipSelf

		#region GetNonClientHitTestCode

		/// <summary>
		/// Returns the hit test code for the specified point.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override int GetNonClientHitTestCode(Point point)
		{
			// HTCLIENT
			return 1;
		}

		#endregion //GetNonClientHitTestCode

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse is pressed over the element.
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Only a left click on an enabled tool is handled here; other buttons, a disabled or
			// missing tool, or customize mode fall through to the base handler.
			if (e.Button == MouseButtons.Left && null != this.tool && this.tool.EnabledResolved)
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;

				if (null != mgr && !mgr.Customizing)
				{
					// A click on an open tool closes its dropdown instead of reopening it.
					if (this.tool.IsOpen)
					{
						this.tool.CloseDropDown();
					}
					else
					{
						ControlUIElementBase controlElement = this.ControlElement;
						Control control = null != controlElement ? controlElement.Control : null;

						// Without a created handle there is no screen position to drop down from,
						// so nothing opens, though the click is still reported as handled.
						if (null != control && control.IsHandleCreated)
						{
							// The element's rectangle in screen coordinates is the exclusion area,
							// and the dropdown is placed below it.
							Rectangle exclusionRect = control.RectangleToScreen(this.Rect);
							Point dropDownPoint = this.tool.GetDropDownPoint(exclusionRect);

							this.tool.DropDown(control, dropDownPoint, exclusionRect, DropDownPosition.BelowExclusionRect, false, true, this.tool.ToolbarsManager.RightAlignedMenusResolved, true, null);
							this.Invalidate();
						}
					}

					return true;
				}
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion //OnMouseDown

		#region OnMouseHover

		/// <summary>
		/// Called when the mouse hovers over the element.
		/// </summary>
		protected override void OnMouseHover()
		{
			if (null != this.Tool && this.Tool.ShouldDisplayToolTip)
			{
				// Immediate display mode is forced on only for this call and put back afterward
				// only if this call changed it.
				bool wasImmediate = this.ToolbarsManager.ImmediateToolTipDisplayMode;

				if (!wasImmediate)
					this.ToolbarsManager.ImmediateToolTipDisplayMode = true;

				this.Tool.DisplayToolTip();

				if (!wasImmediate)
					this.ToolbarsManager.ImmediateToolTipDisplayMode = false;
			}
		}

		#endregion //OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;

			if (null != mgr && !mgr.Customizing)
			{
				this.Tool.HideToolTip();

				if (this.ActiveBorders)
				{
					// Re-sets the active tool with both flags false, only when this tool is still
					// the active one; the enter handler sets it with both flags true.
					if (mgr.ActiveTool == this.tool)
						mgr.InternalSetActiveTool(this.tool, false, false);

					this.Invalidate();
				}
			}

			base.OnMouseLeave();
		}

		#endregion //OnMouseLeave

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected override void OnMouseEnter()
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;

			// Customize mode, edit mode, or inactive borders skip activation entirely.
			if (null != mgr && !mgr.Customizing && !mgr.IsInEditMode && this.ActiveBorders)
			{
				mgr.InternalSetActiveTool(this.tool, true, true);
				this.Invalidate();

				// The menu cleanup runs only when, after activation, no tool is active or this
				// tool is the active one.
				if (null == mgr.ActiveTool || mgr.ActiveTool == this.tool)
				{
					// Capture release is turned off while menus close and turned back on in
					// finally, so an exception in the close calls cannot leave it off.
					this.ToolbarsManager.AllowToolbarCaptureRelease = false;

					try
					{
						if (this.Tool.OwnerIsToolbarInternal)
						{
							// If the toolbar's quick customize menu is open, it is closed unless
							// this element's tool is that menu; otherwise the toolbar closes its
							// other open submenus, given this tool.
							if (null != this.Tool.OwningToolbarInternal.QuickCustomizeTool &&
								this.Tool.OwningToolbarInternal.QuickCustomizeTool.IsOpen)
							{
								if (this.Tool != this.Tool.OwningToolbarInternal.QuickCustomizeTool)
									this.Tool.OwningToolbarInternal.QuickCustomizeTool.MenuAgent.CloseDropDown(true);
							}
							else
							{
								this.Tool.OwningToolbarInternal.CloseOpenSubmenuTools(this.Tool, true);
							}
						}
					}
					finally
					{
						this.ToolbarsManager.AllowToolbarCaptureRelease = true;
					}
				}
			}

			base.OnMouseEnter();
		}

		#endregion //OnMouseEnter

		#region OnMouseMove

		/// <summary>
		/// Called when the mouse moves over the element.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;

			if (null != mgr && !mgr.Customizing)
				this.Tool.DisplayToolTip();

			base.OnMouseMove(e);
		}

		#endregion //OnMouseMove

		#region DrawBorders

		/// <summary>
		/// Draws the borders of the element.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// With the ribbon button style nothing is drawn unless rounded borders apply; other
			// styles use the base borders.
			if (this.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton)
			{
				if (this.ShouldDrawRoundedBorders)
				{
					UIElementButtonState state = this.ButtonState;
					Corners corners = Corners.All;

					DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, state, this.Tool.EnabledResolved, corners);
					return;
				}
			}
			else
			{
				base.DrawBorders(ref drawParams);
			}
		}

		#endregion //DrawBorders

		#region InitAppearance

		/// <summary>
		/// Overridden. Called to allow derived elements to provide default appearance.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;

			if (null != mgr)
			{
				object buttonInfo;

				// Only the Office2007 style passes button type and state to the tool's appearance
				// resolution; other styles pass null.
				if (mgr.StyleResolved == ToolbarStyle.Office2007)
					buttonInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo(this.ButtonType, this.ButtonState);
				else
					buttonInfo = null;

				this.Tool.ResolveAppearance(false, ref appearance, ref requestedProps, this.Tool.DrawAsActive, this.Tool.IsPressed, buttonInfo);
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion //InitAppearance

		#region Region

		/// <summary>
		/// Returns the region of the element.
		/// </summary>
		public override Region Region
		{
			get
			{
				if (this.ShouldDrawRoundedBorders)
					return DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded4, Corners.All);

				return base.Region;
			}
		}

		#endregion //Region

		#region UIRole

		/// <summary>
		/// Gets the <see cref="UIRole"/> of this element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				ToolBase currentTool = this.Tool;

				if (null != currentTool)
				{
					// Tools in a ribbon group take the ribbon group role; all others take the
					// toolbar role.
					if (currentTool.OwnerIsRibbonGroup)
						return currentTool.UIRoleOnRibbonGroups;

					return currentTool.UIRoleOnToolbars;
				}

				return null;
			}
		}

		#endregion //UIRole

		#region WantsMouseHoverNotification

		/// <summary>
		/// Returns true if the element wants to be notified when the mouse hovers over it.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			// Hover notification is off while customizing and when there is no manager.
			get { return null != this.ToolbarsManager && !this.ToolbarsManager.Customizing; }
		}

		#endregion //WantsMouseHoverNotification

		#endregion //Base Class Overrides
	}
}
