using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// UIElement used to contain the area that is drawn when a <see cref="ApplicationMenu"/> is 'popped' down.
    /// </summary>
    public partial class ApplicationMenuControlUIElement : ControlUIElementBase
    {
        #region Private Members

        private ApplicationMenuButtonUIElement buttonElement;
        private ApplicationMenu fileMenu;
        private ApplicationMenuHeaderUIElement headerElement;
        private ApplicationMenuMainAreaUIElement mainElement;
        private ApplicationMenuSideBarUIElement sideBarLeftElement;
        private ApplicationMenuSideBarUIElement sideBarRightElement;

        #endregion // Private Members

        #region Overrides

        /// <summary>
        /// Gets the border style of the control portion of the  element. <seealso cref="BorderSides"/>
        /// </summary>
        public override Border3DSide BorderSides
        {
            get { return this.fileMenu.MenuAgent.DropDownBorderSides; }
        }
        /// <summary>
        /// Gets the border style of the control portion of the element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return this.fileMenu.MenuAgent.DropDownBorderStyle; }
        }

        /// <summary>
        /// Draws the child elements of the parent element. Elements may get clipped if one overlaps another and the later one clips the earlier one.
        /// </summary>
        /// <param name="drawParams">An <see cref="UIElementDrawParams"/> object containing information needed for drawing the element.</param>
        protected override void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            base.DrawChildElements(ref drawParams);

            // The inner rounded border is drawn after the children so it stays on top of their
            // edges.
            using (Pen pen = new Pen(Office2007ColorTable.Colors.ApplicationMenuBorderColor2))
            {
                DrawUtility.DrawRounded1Border(
                    drawParams.Graphics,
                    Border3DSide.All,
                    pen, 
                    Rectangle.Inflate(this.Rect, -1, -1),
                    drawParams.InvalidRect, 
                    Corners.All,
                    true);
            }

            // Draw the button element on top of the border and back color, but before the images on the main
            // element.
            //
            this.ButtonElement.DrawElement( ref drawParams );
        }

        /// <summary>
        /// Returns an object (Control) associated with the element by searching up the element tree.
        /// </summary>
        /// <param name="type">The Type of object to be returned. If null is passed, an object of Control type is returned if found.</param>
        /// <param name="checkParentElementContexts">If true, parent elements will also be searched for a valid context.</param>
        /// <returns>The right context object.</returns>
        /// <remarks>
        /// <p class="body">If the <b>checkParentElementContexts</b> property is set to true, element context is searched up the ui element parent hierarchy until the object of specified type (or Control type if Type is null) is found, 
        /// otherwise, search is restricted to the only the current element. Since element context must be available for most element features to operate, checking up the 
        /// UI element hierarchy is the safest.</p>
        /// </remarks>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // Any type that the ApplicationMenu can be assigned to returns the menu itself, which
            // is how child elements such as the button find it.
            if (type != null && type.IsAssignableFrom(this.fileMenu.GetType()))
                return this.fileMenu;

            return base.GetContext(type, checkParentElementContexts);
        }

        /// <summary>
        /// Initializes an AppearanceData.
        /// </summary>
        /// <param name="appearance">An AppearanceData object to be initialized.</param>
        /// <param name="requestedProps">An AppearancePropFlags object.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
            {
                appearance.BorderColor = Office2007ColorTable.Colors.ApplicationMenuBorderColor;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Handles the positioning of the child elements. Override this to position elements in the ChildElements collection.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Children are rebuilt on every layout. A closed menu that is not opening has no
            // children.
            this.ChildElements.Clear();

            if (!this.fileMenu.IsOpen && !this.fileMenu.IsOpening)
                return;

            Rectangle insideBordersRect = this.RectInsideBorders;
            Rectangle templateRect = insideBordersRect;

            // Position the header at the top
            //
            templateRect.Height = 14;
            this.HeaderElement.Rect = templateRect;
            this.ChildElements.Add( this.HeaderElement );

            // Create the control for the images and recent file list
            //
            templateRect = insideBordersRect;
            templateRect.X += 2;
            templateRect.Width -= 4;
            templateRect.Y += 14;
            // The main area fills what remains below the header and above the footer dock area,
            // with 2 pixels trimmed on each side for the side bars.
            templateRect.Height -= this.fileMenu.FooterDockArea.Height + 14;
            this.MainElement.Rect = templateRect;
            this.ChildElements.Add(this.MainElement);

            Rectangle sideBarRect = templateRect;
            sideBarRect.X -= 2;
            sideBarRect.Width = 2;
            this.SideBarLeftElement.Rect = sideBarRect;
            this.ChildElements.Add( this.SideBarLeftElement );

            sideBarRect = templateRect;
            sideBarRect.X = templateRect.Right;
            sideBarRect.Width = 2;
            this.SideBarRightElement.Rect = sideBarRect;
            this.ChildElements.Add( this.SideBarRightElement );

            UIElement applicationMenuButton
                = this.fileMenu.Ribbon.ToolbarsManager.GetUIElement( typeof( ApplicationMenuButtonUIElement ), null ) as ApplicationMenuButtonUIElement;

            if ( applicationMenuButton == null )
                return;

            // Get the rect of the ApplicationButton in this control's space
            //
            Rectangle globabButtonRect
                = this.Control.RectangleToClient(
                    applicationMenuButton.Control.RectangleToScreen( applicationMenuButton.Rect ) );

            // If both menus can't fit in the window at the same time
            // the globe button shouldn't be displayed
            if (!this.Rect.IntersectsWith( globabButtonRect ) )
                return;

            this.ButtonElement.Rect = globabButtonRect;

            this.ChildElements.Add( this.ButtonElement );
        }

        #endregion Overrides

        #region Private Properties

        private ApplicationMenuButtonUIElement ButtonElement
        {
            get
            {
                if ( this.buttonElement == null )
                    this.buttonElement = new ApplicationMenuButtonUIElement( this );

                return this.buttonElement;
            }
        }

        private ApplicationMenuHeaderUIElement HeaderElement
        {
            get
            {
                if ( this.headerElement == null )
                    this.headerElement = new ApplicationMenuHeaderUIElement( this );

                return this.headerElement;
            }
        }

        private ApplicationMenuMainAreaUIElement MainElement
        {
            get
            {
                if ( this.mainElement == null )
                    this.mainElement = new ApplicationMenuMainAreaUIElement( this, this.fileMenu );

                return this.mainElement;
            }
        }

        private ApplicationMenuSideBarUIElement SideBarLeftElement
        {
            get
            {
                return
                    this.sideBarLeftElement
                    ?? (this.sideBarLeftElement = new ApplicationMenuSideBarUIElement( this ));
            }
        }

        private ApplicationMenuSideBarUIElement SideBarRightElement
        {
            get
            {
                return
                    this.sideBarRightElement
                    ?? (this.sideBarRightElement = new ApplicationMenuSideBarUIElement( this ));
            }
        }

        #endregion Private Properties
    }
}
