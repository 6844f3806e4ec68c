using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A UI element that displays the application menu button associated with the Ribbon
	/// </summary>
	public partial class ApplicationMenuButtonUIElement : ButtonUIElementBase
	{
		internal ApplicationMenuButtonUIElement(RibbonAreaUIElement parent) : base (parent)
		{ 
		}

		internal ApplicationMenuButtonUIElement(ApplicationMenuControlUIElement parent) : base(parent)
		{ 
		}

		/// <summary>
		/// Active means hot tracked with no competing capture or other popup, or, when not hot
		/// tracked, the ribbon's keyboard focus on the application menu item.
		/// </summary>
		private bool DrawAsActive
		{ 
			get
			{
				bool drawAsActive = this.IsHotTracked;
					
				Ribbon ribbon = this.Ribbon;

				if (drawAsActive)
				{
					// These suppression checks apply only while the menu is closed; with the menu
					// open, hot tracking alone draws the button as active.
					if (ribbon != null &&
						false == ribbon.ApplicationMenu.IsOpen)
					{
						UltraToolbarsManager mgr = ribbon != null ? ribbon.ToolbarsManager : null;

						if (mgr == null ||
							mgr.IsDesignMode ||
							mgr.ToolOwnerWithCapture != null)
						{
							drawAsActive = false;
						}
						else if (mgr.CurrentPopupControl != null &&
							(!(mgr.CurrentPopupControl is ApplicationMenuControl)))
						{
							drawAsActive = false;
						}
					}
				}
				else if (ribbon != null &&
					ribbon.ItemWithFocus != null &&
					ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu)
				{
					drawAsActive = true;
				}

				return drawAsActive;
			}
		}

		private ApplicationMenu ApplicationMenu
		{
			get
			{
				Ribbon ribbon = this.Ribbon;

				if (ribbon == null)
					return null;

				return ribbon.ApplicationMenu;
			}
		}

		private Ribbon Ribbon
		{
			get 
			{ 
				// The element can sit on the ribbon area or inside the menu popup, so both
				// contexts are tried.
				Ribbon ribbon = this.GetContext(typeof(Ribbon)) as Ribbon;
				if (ribbon != null)
					return ribbon;

				ApplicationMenu fileMenu = this.GetContext(typeof(ApplicationMenu)) as ApplicationMenu;
				if (fileMenu != null)
					return fileMenu.Ribbon;

				return null;
			}
		}

		private UltraToolbarsManager ToolbarsManager
		{
			get 
			{ 
				Ribbon ribbon = this.Ribbon;
				if (ribbon == null)
					return null;

				return ribbon.ToolbarsManager;
			}
		}

		/// <summary>
		/// The button style that the button ui element should draw and behave as
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.WindowsVistaButton; }
		}

		/// <summary>
		/// Called when the button is pressed down and released without the mouse being moved off of the button's rectangle
		/// </summary>
		/// <returns>If true is returned, the click was handled</returns>
		protected override bool ButtonClick()
		{
			// In customize mode the click is reported as handled without opening the menu.
			if (this.ToolbarsManager == null ||
				this.ToolbarsManager.Customizing)
			{
				return true;
			}

            // Pass the rectangle of the button, and not its exact mouse position
            this.Ribbon.OnApplicationMenuButtonClick(this.Rect);

			return true;
		}

		/// <summary>
		/// Gets a value indicating if this element should clip the region 
		/// under any overlapping element drawn after it. Base implementation 
		/// returns false.
		/// </summary>
		protected override bool ClipSelf
		{ 
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Draws the background of the element.
		/// </summary>
		/// <param name="drawParams">An <see cref="UIElementDrawParams"/> object containing information needed for drawing the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// If high contrast theming is used, draw a circular gradient with a high contrast color in the center of the button.
			//
			if (Utilities.IsHighContrast)
			{
				Rectangle rect = drawParams.Element.Rect;
				// Shrinking by 5 on each side keeps the high contrast fill inside the circular
				// borders drawn by DrawBorders.
				rect.Inflate(-5, -5);

				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddEllipse(rect);
					drawParams.Graphics.FillPath(drawParams.BackBrush, path);
				}
			}
			else
			{
				// Do the default drawing, which is to fill the backcolor using the
				// solid backcolor and the gradient backcolor
				//
				base.DrawBackColor(ref drawParams);
			}
		}

		/// <summary>
		/// Draws the border of the element.
		/// </summary>
		/// <param name="drawParams">An <see cref="UIElementDrawParams"/> object containing information needed for drawing the element.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// If high contrast theming is used, draw a circular border with two passes around the circular backcolor.
			//
			if (Utilities.IsHighContrast)
			{
				Rectangle borderRect = drawParams.Element.Rect;
				int penWidth = 4;
				// With a pen width of 4, a 100 by 100 rect becomes 94 by 94. Each later ring steps
				// in by 1 more.
				borderRect.Inflate(-(penWidth - 1), -(penWidth - 1));

				// Draw the outside dark border
				Pen borderPen = drawParams.GetPen(Infragistics.Win.DrawCache.PenType.Border, drawParams.AppearanceData.BorderColor);
				drawParams.Graphics.DrawEllipse(borderPen, borderRect);

				// Draw the middle dashed border
				//
				borderRect.Inflate(-1, -1);
				Pen pen = drawParams.GetPen(Infragistics.Win.DrawCache.PenType.DashedBorder, drawParams.AppearanceData.BorderColor2);
				drawParams.Graphics.DrawEllipse(pen, borderRect);

				// Draw the inside dark border
				//
				borderRect.Inflate(-1, -1);
				drawParams.Graphics.DrawEllipse(borderPen, borderRect);
			}
			else
			{
				base.DrawBorders(ref drawParams);
			}
		}

		/// <summary>
		/// Draws the image of the element.
		/// </summary>
		/// <param name="drawParams">An <see cref="UIElementDrawParams"/> object containing information needed for drawing the element.</param>
		/// <remarks>
		/// <p class="body">This method is responsible for drawing the image of this element. It has access to all context information including properties of the associated <see cref="AppearanceData"/> object 
		/// which contains constitutent data such as color, border style, image used etc. This method can be overridden by a derived class in order to 
		/// customize the default drawing behavior. Note that the base element class does not perform any drawing in the draw phase.</p>
		/// </remarks>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image image = drawParams.AppearanceData.GetImage(null);

			if (image != null)
			{
				// The image is always drawn at 32 by 32, whatever its own size, centered in the
				// full element rect.
				Rectangle destR = new Rectangle(Point.Empty, new Size(32, 32));
                // We need to center the top figure in the top area. Since there is no area above this, we need to use the
                // rectValue instead of the rectInsideBorders.
                DrawUtility.AdjustHAlign(HAlign.Center, ref destR, this.rectValue);
				DrawUtility.AdjustVAlign(VAlign.Middle, ref destR, this.rectValue);

				drawParams.DrawImage(image, destR, true, null, true);
			}
		}

		/// <summary>
		/// Draws the this element using the Theme engine.  Note that not all elements use the theme.
		/// An element can return true or false from this method at any time to specify which drawing
		/// technique should be used to draw the element.
		/// </summary>
		/// <param name="drawParams">An <see cref="UIElementDrawParams"/> object containing information needed for drawing the element.</param>
		/// <returns>True if the element wasn't drawn; otherwise, false</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Always false, so the theme engine is never used and the overridden draw methods
			// always run.
			return false;
		}

		/// <summary>
		/// Initialize the given appearance with the image and set the requestedProps 
		/// accordingly.
		/// </summary>
		/// <param name="appearanceData">The appearance that needs to be modified</param>
		/// <param name="requestedProps">Appearance properties being requested</param>
		protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			Ribbon ribbon = this.Ribbon;

            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				if (Utilities.IsHighContrast)
				{
					if (this.IsHotTracked || this.IsPressed)
						appearanceData.BackColor = System.Drawing.SystemColors.Highlight;
					else
						appearanceData.BackColor = System.Drawing.SystemColors.Control;
				}
				else
				{
					appearanceData.BackColor = Color.Transparent;
				}

				// The back color is settled here, so the role and the base class cannot override
				// it.
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			Infragistics.Win.AppStyling.UIRole role = this.UIRole;

			bool drawAsActive = this.DrawAsActive;
			bool pressed = this.IsPressed;

			Infragistics.Win.AppStyling.RoleState state;

			if (pressed)
				state = Infragistics.Win.AppStyling.RoleState.Pressed;
			else if (drawAsActive)
				state = Infragistics.Win.AppStyling.RoleState.Selected;
			else
				state = Infragistics.Win.AppStyling.RoleState.Normal;

			// The role is applied before or after the ribbon's image, as set by the resolution
			// order, so whichever runs first takes precedence.
			if (resolutionOrder.UseStyleBefore && role != null)
				role.ResolveAppearance(ref appearanceData, ref requestedProps, state);

			if (resolutionOrder.UseControlInfo)
			{
				// Image
				//
				if ((requestedProps & AppearancePropFlags.Image) != 0)
				{
					if (ribbon != null && ribbon.ApplicationMenuButtonImage != null)
					{
						appearanceData.Image = ribbon.ApplicationMenuButtonImage;
						requestedProps &= ~AppearancePropFlags.Image;
					}
				}
			}

			if (resolutionOrder.UseStyleAfter && role != null)
				role.ResolveAppearance(ref appearanceData, ref requestedProps, state);

			if ((requestedProps & AppearancePropFlags.ImageBackground) != 0 &&
				Utilities.IsHighContrast == false)
			{
				// Uses ribbon without a null check. The background image follows the active and
				// pressed state.
				appearanceData.ImageBackground = ribbon.ToolbarsManager.GetApplicationMenuButtonImage(drawAsActive, pressed);

				requestedProps &= ~AppearancePropFlags.ImageBackground;
			}

			if (Utilities.IsHighContrast)
			{
				// BorderColor
				//
				if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
				{
					if (this.IsMouseDownAndOver || this.IsPressed)
						appearanceData.BorderColor = System.Drawing.SystemColors.ControlDark;
					else if (this.IsMouseOver)
						appearanceData.BorderColor = System.Drawing.SystemColors.HighlightText;
					else
						appearanceData.BorderColor = System.Drawing.SystemColors.ControlLightLight;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				// BorderColor2
				//
				if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
				{
					appearanceData.BorderColor2 = System.Drawing.SystemColors.WindowFrame;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}
			}

			// Initialize the rest of the appearance data from the base class
			//
			base.InitAppearance(ref appearanceData, ref requestedProps);
			// Every remaining flag is cleared, so no later step fills in further properties.
			requestedProps = (AppearancePropFlags)0;
		}

		/// <summary>
		/// Determines whether this element depends on its button code for its button like behavior.  
		/// This overrides the behavior that is determined by the <see cref="UIElementButtonStyle" /> 
		/// method.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value determining whether the element is pressed or not.
		/// </summary>
		/// <returns>Returns <b>true</b> if the element is pressed; <b>false</b> otherwise</returns>
		public override bool IsPressed
		{
			get
			{
				// When the overall element is pressed, we always want to return true
				if (this.Parent is ApplicationMenuControlUIElement)
					return true;

				// While the menu is open, the ribbon's button also draws pressed.
				return base.IsPressed || this.Ribbon.ApplicationMenu.IsOpen;
			}
		}

		/// <summary>
		/// Called after the element has been drawn.
		/// </summary>
		/// <param name="drawParams">An <see cref="UIElementDrawParams"/> object containing information needed for drawing the element.</param>
		/// <remarks>
		/// <p class="body">This method is called after the element has been drawn. It is useful for derived classes that need to draw additional intricate details after this element has been drawn. For instance, drawing a shadow effect. 
		/// Note that this method is not called for clipped out elements.</p>
		/// </remarks>
		protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			ApplicationMenu applicationMenu = this.ApplicationMenu;
			// Outlines the button while it is the object selected in the customize dialog.
			if (toolbarsManager != null && applicationMenu != null && toolbarsManager.Customizing && toolbarsManager.CustomizeDialog != null && toolbarsManager.CustomizeDialog.SelectedObject == applicationMenu)
			{
				using (Pen pen = Utilities.CreatePen(SystemColors.ControlText, DefaultThickness.Normal))
				{
					Rectangle rect = Rectangle.Inflate(this.RectInsideBorders, -DefaultThickness.Normal, -DefaultThickness.Normal);
					// Takes 1 off the width and height so the ellipse's right and bottom edges
					// stay inside the rect.
					rect.Width--;
					rect.Height--;
					drawParams.Graphics.DrawEllipse(pen, rect);
				}
			}

			base.OnAfterDraw(ref drawParams);
		}

        // Handle double clicks in the non-adjustable parts of the element.
        #region OnDoubleClick

        /// <summary>
        /// Called when the element is double clicked.
        /// </summary>
        /// <param name="adjustableArea">Indicates whether the client point falls in the adjustable area of the element. True if the case it falls in the adjustable area; otherwise, false.</param>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            // If double click occured in a non-adjustable area and there was a left mouse down, fire
            // the click event as well.
            //
            if (!adjustableArea && this.leftButtonDown)
            {
                // Clearing the flag stops a second double click from firing the event again
                // without a fresh mouse down.
                this.leftButtonDown = false;
                Ribbon ribbon = this.Ribbon;
                if (ribbon != null)
                {
                    ribbon.OnApplicationMenuButtonDoubleClick();
                }

                return;
            }

            base.OnDoubleClick(adjustableArea);
        }

        #endregion OnDoubleClick

        /// <summary>
		/// Handles the mouse hover notification
		/// </summary>
		protected override void OnMouseHover()
		{
			if (this.ToolbarsManager != null && this.ToolbarsManager.Customizing == false)
			{
				Point tooltipPoint = Control.MousePosition;
				// Puts the tooltip 20 pixels below the cursor so the pointer does not cover it.
				tooltipPoint.Offset(0, 20);
				// Immediate mode stays on until OnMouseLeave turns it off.
				this.ToolbarsManager.ImmediateToolTipDisplayMode = true;
				string toolTipText = this.ApplicationMenu.ToolTipText;
				string toolTipTitle = this.ApplicationMenu.ToolTipTitle;
                string toolTipTextFormatted = this.ApplicationMenu.ToolTipTextFormatted;
                
                // Call the DisplayToolTipHelper overload which includes ToolTipTextFormatted
                this.ToolbarsManager.DisplayToolTipHelper(toolTipText, toolTipTitle, toolTipTextFormatted, string.Empty, true, Rectangle.Empty, tooltipPoint); 	
			}

			base.OnMouseHover();
		}

		/// <summary>
		/// Called when the mouse leaves the UIElement
		/// </summary>
		protected override void OnMouseLeave()
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if (toolbarsManager != null)
			{
				toolbarsManager.ImmediateToolTipDisplayMode = false;
				toolbarsManager.HideToolTip();

				// Create the Transition
				//
				if (toolbarsManager.Ribbon.AreTransitionsEnabled)
					this.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.FadeIn);
			}

			base.OnMouseLeave();
		}

		/// <summary>
		/// Returns a new Drawing.Region object that describes the this area of the element.  
		/// </summary>
		/// <returns>A new Drawing.Region object that describes the this area of the element.</returns>
		/// <remarks>
		/// <p class="body">Derived classes can override this method to alter the default behavior such as to exclude borders from the returned region. The returned 
		/// region is reframed in control's coordinates.</p>
		/// </remarks>
		public override System.Drawing.Region Region
		{
			get
			{
				using (GraphicsPath path = new GraphicsPath())
				{
					// A circular region keeps hit testing and clipping inside the round button,
					// not its square corners.
					path.AddEllipse(this.Rect);

					return new System.Drawing.Region(path);
				}
			}
		}

		/// <summary>
		/// Gets the resolved role
		/// </summary>
		/// <value>Returns the resolved <see cref="UIRole"/> object with <see cref="Appearance"/> properties that should be used to draw the element</value>
		/// <remarks>
		/// <p class="body">The method attempts to resolve the role object by checking the UIRole property of the element first, if it's null it checks the UIRole objects 
		/// defined for the the element by the control and returns the first non-null UIRole object, if not object is found it returns null.</p>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (toolbarsManager == null)
					return null;

				return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.ApplicationMenuButton);
			}
		}

		/// <summary>
		/// Determines whether the element wants to receive notification of mouse hovering event.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				// No hover tooltip while the button is pressed or the menu is open.
				if (this.IsPressed)
					return false;

				if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing)
					return false;

				return true;
			}
		}
	}
}
