using System;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a RibbonArea user interface element.
	/// </summary>
	public class RibbonAreaUIElement : UIElement
	{
        #region Member Variables
        private RibbonTabAreaUIElement tabAreaElement;
        private RibbonCaptionAreaUIElement captionAreaElement;
        private ApplicationMenuButtonUIElement fileMenuElement;
		/// <summary>
		/// The dock area is taken from the parent element's control at construction and is never
		/// reassigned afterward.
		/// </summary>
		private UltraToolbarsDockArea dockArea = null;
        private QatBottomAreaUIElement qatAreaElement;

        #endregion //Member Variables

        #region Constructor
        internal RibbonAreaUIElement(UltraToolbarsDockAreaUIElement parent) :
			base(parent)
		{
			this.dockArea = parent.Control as UltraToolbarsDockArea;
        }
        #endregion //Constructor

        #region Properties

            #region CaptionAreaElement
            /// <summary>
            /// Child elements are created lazily and reused on every layout pass, so they keep
            /// their state between PositionChildElements calls.
            /// </summary>
            private RibbonCaptionAreaUIElement CaptionAreaElement
        {
            get
            {
                if (this.captionAreaElement == null)
                {
                    this.captionAreaElement = new RibbonCaptionAreaUIElement(this);
                }
                return this.captionAreaElement;
            }
        }
            #endregion //CaptionAreaElement

            #region ApplicationMenuElement
            private ApplicationMenuButtonUIElement ApplicationMenuElement
        {
            get
            {
                if (this.fileMenuElement == null)
                {
                    this.fileMenuElement = new ApplicationMenuButtonUIElement(this);
                }
                return this.fileMenuElement;
            }
        }
            #endregion //ApplicationMenuElement

            #region QatAreaElement
            private QatBottomAreaUIElement QatAreaElement
        {
            get
            {
                if (this.qatAreaElement == null)
                {
                    this.qatAreaElement = new QatBottomAreaUIElement(this);
                }
                return this.qatAreaElement;
            }
        }
        #endregion //QatAreaElement

            #region Ribbon
            internal Ribbon Ribbon
		{
			get
			{
				// Bulletproofing
				if (this.dockArea.ToolbarsManager == null)
					return null;

				return this.dockArea.ToolbarsManager.Ribbon;
            }
        }
            #endregion //Ribbon

            #region TabAreaElement
            private RibbonTabAreaUIElement TabAreaElement
        {
            get
            {
                if ( null == this.tabAreaElement )
                    this.tabAreaElement = new RibbonTabAreaUIElement( this, this.Ribbon );
                return this.tabAreaElement;
            }
        }
        #endregion //TabAreaElement

        #endregion //Properties

        #region Methods

        #region GetContext

        /// <summary>
        /// Returns the UIElement's context.
        /// </summary>
        /// <param name="type">Type of context desired.</param>
        /// <param name="checkParentElementContexts">Whether to check the context of the parent element where this element doesn't provide a context of the type specified.</param>
        /// <returns>An object providing context to this element and its child elements.</returns>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // The check is IsAssignableFrom(typeof(Ribbon)), so requests for any base type of
            // Ribbon, including object, return the ribbon and bypass the base lookup.
            if (type != null && type.IsAssignableFrom(typeof(Ribbon)))
            {
                return this.Ribbon;
            }

            return base.GetContext(type, checkParentElementContexts);
        }
        #endregion //GetContext	

        #region InitAppearance
        /// <summary>
        /// Initializes the appearance of the UIElement
        /// </summary>
        /// <param name="appearance">The appearance to initialize</param>
        /// <param name="requestedProps">Before this call,these are the properties which are currently requested to be resolved. After this method returns, you should remove any properties that this method resolves so that the method the called you will know that it should still attempt to resolve them. This is CRUTIAL for performance.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Ribbon ribbon = this.Ribbon;
            if (ribbon != null)
                ribbon.ResolveRibbonAreaAppearance( ref appearance, ref requestedProps );

            base.InitAppearance(ref appearance, ref requestedProps);

            // since an element in another area uses the type properties, remove those
            // properties from the requestedProps reference variable to signify we've resolved
            // them all
            requestedProps = requestedProps & ~((AppearancePropFlags)0x03E00008L);
        }
        #endregion //InitAppearance

        #region OnMouseDown

        /// <summary>
        /// Called when the left mouse button is clicked (mouse capture determined by the value returned).
        /// </summary>
        /// <param name="e">Provides data about the mouse event.</param>
        /// <param name="adjustableArea">Indicates if the mouse was clicked in a resize area vs. the center of the element.</param>
        /// <param name="captureMouseForElement">A variable whose value will be the element which should receive all mouse events (captured) for the duration the mouse is down. The value will only be used when the mouse is initially clicked in an element and has no effect if this method does not return true.</param>
        /// <returns>A boolean value indicating if the caller should expect this element to receive all mouse messages (two values possible, only the first accounts for this parameter being set true by an element, as otherwise it is ignored):
        ///     <br/>True - Capture applies to all events, this element and its composing sub-elements will receive all mouse events, allowing for operations such as press and drag.
        ///     <br/>False - Capture limited to mouse up and down in this element (translated into click if up occurs in same element), no mouse move events will be given to this element, operation terminates once mouse button is released.
        /// </returns>
        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Exit edit mode if the left button is clicked anywhere on the ribbon.
            // 
            if (0 != (e.Button & MouseButtons.Left) && null != this.dockArea && null != this.dockArea.ToolbarsManager)
                this.dockArea.ToolbarsManager.ExitEditMode();

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown

        #region PositionChildElements
        /// <summary>
        /// Positions child elements owned by this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            Rectangle rect = this.RectInsideBorders;
            // The child list is rebuilt on each pass, so an area that has become hidden, such as
            // the tab area or the bottom QAT, simply is not added again.
            this.ChildElements.Clear();

            // Layout is skipped only when both dimensions are non-positive. A zero-height but wide
            // rectangle is still laid out.
            if (rect.Height <= 0 && rect.Width <= 0)
                return;

            Ribbon ribbon = this.Ribbon;
            if (ribbon == null)
                return;

            Rectangle fileMenuRectangle = Rectangle.Empty;

			if (ribbon.IsApplicationMenuVisible)
			{
				fileMenuRectangle = new Rectangle(rect.Location, Ribbon.RibbonMetrics.ApplicationMenuButtonSize);
				// The application menu button is placed 4 pixels below the top of the inner
				// rectangle.
				fileMenuRectangle.Y += 4;
			}

            // loosly calculate what positions would be needed for the
            // caption area element
            Rectangle captionRect = rect;
            captionRect.Height = ribbon.Metrics.CaptionAreaHeight;
            // The caption spans the full element width, ignoring the rounded-border inset that
            // RectInsideBorders applies to the other children.
            captionRect.X = this.Rect.Left;
            captionRect.Width = this.Rect.Width;
            this.CaptionAreaElement.Rect = captionRect;

            rect.Y += captionRect.Height;
            rect.Height -= captionRect.Height;

            if (ribbon.IsTabAreaVisible)
            {
                Rectangle tabAreaRect = rect;
                tabAreaRect.Height = ribbon.Metrics.TabAreaHeight;
                this.TabAreaElement.Rect = tabAreaRect;

                // Need to initialize the tab manager.
                //
                this.TabAreaElement.Initialize( ribbon );

                // The tab area is added before the caption, and the menu button is added after
                // both, so the order matches the intended z-order and hit-test order.
                this.ChildElements.Add(this.TabAreaElement);

                rect.Height -= tabAreaRect.Height;
                rect.Y += tabAreaRect.Height;
            }

            this.ChildElements.Add(this.CaptionAreaElement);

            if ( !fileMenuRectangle.IsEmpty )
            {
                ((UIElement)this.ApplicationMenuElement).Rect = fileMenuRectangle;
                this.ChildElements.Add(this.ApplicationMenuElement);
            }

            if ( ribbon.IsQatBelowRibbon )
            {
                // The bottom QAT takes everything left after the caption and tab area, minus a
                // 1-pixel gap at its top.
                rect.Y += 1;
                rect.Height -= 1;
				this.QatAreaElement.Rect = rect;
				this.ChildElements.Add(this.QatAreaElement);
			}
        }
        #endregion //PositionChildElements

        #endregion //Methods	

        #region RectInsideBorders
        /// <summary>
        /// ReadOnly Property which returns a Rectangle representing the area inside the UIElement's borders. Accounts for any borders and/or caption area.
        /// </summary>
        public override System.Drawing.Rectangle RectInsideBorders
        {
            get
            {
                Rectangle rect = this.Rect;

                // Incase of RoundedFormCorners style, dockArea takes up the whole width
                // of the ribbon and the draws the rounded edges on the left and right sides.
                // Therefore if the ribbon is using round corners style, then adjust the
                // rect.
                // 
                if (null != this.dockArea && this.dockArea.ContainsResizingArea(true))
                {
                    // With rounded form corners, the dock area draws the border on both sides. The
                    // inner rectangle is therefore narrowed by twice the border width and shifted
                    // right by one border width.
                    rect.X += this.dockArea.ToolbarsManager.RoundedFormBorderWidth;
                    rect.Width -= this.dockArea.ToolbarsManager.RoundedFormBorderWidth * 2;
                }

                return rect;
            }
        }
        #endregion //RectInsideBorders

        #region UIRole 

        /// <summary>
        /// Provides the UIR-1.0 UltraWinUIRoleResolving event and UIR-2.0 ResolveUIRole on a UIElement.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                if (ribbon == null)
                    return null;

                return ribbon.UIRole;
            }
        }
        #endregion //UIRole

        #region WantsInputNotification

        /// <summary>
        /// Can be overriden to disable input notifications like mouse events.
        /// </summary>
        /// <param name="inputType"></param>
        /// <param name="point"></param>
        /// <returns>Returns true if the element wants input notification in which case the UI replays the input to the element. Returning 
        /// false will prevent the input notification from being replayed on the element.</returns>
        protected override bool WantsInputNotification(UIElementInputType inputType, Point point )
        {
            // Input is refused when there is no ribbon, or when the ribbon asks to suppress
            // notifications of this input type.
            return null != this.Ribbon && !this.Ribbon.PreventMouseInputNotification(inputType);
        }
        #endregion // WantsInputNotification
	}
}
