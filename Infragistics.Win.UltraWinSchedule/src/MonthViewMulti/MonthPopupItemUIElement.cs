using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.Misc;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Element that represents the month popup item on the <see cref="UltraMonthViewMulti"/> control.
	/// </summary>
	public class MonthPopupItemUIElement : DependentTextUIElement
	{
		/// <summary>
		/// Starts as true so that the first CheckIfMouseOverElement call compares against a known
		/// value; the constructor and Reset both overwrite it right away with the real hit test.
		/// </summary>
		private bool isMouseOver = true;
        private int index = 0;

        /// <summary>
		/// Reurns a new instance of <see cref="MonthPopupItemUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="monthPopupControl"><see cref="UltraMonthPopupControl" /> associated with this element.</param>
		/// <param name="index">Item's Index.</param>
		public MonthPopupItemUIElement(UIElement parent, UltraMonthPopupControl monthPopupControl, int index) : base(parent, monthPopupControl)
		{
            this.index = index;
            // Passes false because the element has not been drawn yet, so there is nothing to
            // invalidate; this only seeds the hover state from the current pointer position.
            this.CheckIfMouseOverElement(false);
		}

        /// <summary>
        /// Gets the index of this element.
        /// </summary>
        /// <remarks>Used by the element's ui controller to perform various calculations and operations.</remarks>
        public int Index
        {
            get { return this.index; }
        }

        /// <summary>
        /// Resets and reinitializes the internal values of this element.
        /// </summary>
        /// <param name="index">New index for this elements as the associated instance from the parent collection has been modified.</param>
        /// <remarks>Used by the element's ui controller to perform various calculations and operations.</remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Reset(int index)
        {
            this.index = index;
            // Reset first forces the flag to true, then recomputes it from the pointer, so a
            // recycled element never keeps the hover state of the item it showed before.
            this.isMouseOver = true;
            this.CheckIfMouseOverElement(false);
        }

		/// <summary>
		/// Invoked when the mouse enters the element. Marks the element as being under the mouse and invalidates it.
		/// </summary>
		protected override void OnMouseEnter()    
		{
			isMouseOver = true;
			Invalidate();
		}

		/// <summary>
		/// Invoked when the mouse leaves the element. Clears the mouse over state and invalidates the element.
		/// </summary>
		protected override void OnMouseLeave()    
		{
			isMouseOver = false;
			Invalidate();
		}

		/// <summary>
		/// Overridden to draw the background of the element inside its borders.
		/// </summary>
		/// <param name="drawParams">Params that are used for drawing.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams) 
		{
            Rectangle rect = this.RectInsideBorders;

			drawParams.DrawBackColor(rect);
		}


        /// <summary>
        /// Returns true if the mouse is currently over the element.
        /// </summary>
        public bool IsMouseOver
        {
            get 
            { 
                // We'll check if the mouse is over the element upon asking for the IsMouseOver property.
                // While this is a less than ideal way of checking if the mouse is over a certain part 
                // of the control, it allows us to rid of a mouse hook which could be a bottleneck
                // for the application.
                //
                this.CheckIfMouseOverElement(false);

                return this.isMouseOver; 
            }
        }

        /// <summary>
        /// Checks if the mouse pointer is over the element.
        /// </summary>
        /// <param name="invalidate">States if a dirty region has to be invokes if the element state changes.</param>
        public void CheckIfMouseOverElement(bool invalidate)
        {
            Point p = Control.MousePosition;
            // Control.MousePosition is in screen coordinates, while PointInElement expects client
            // coordinates of the owning control.
            p = this.Control.PointToClient(p);

            bool oldMouseOverState = this.isMouseOver;
            this.isMouseOver = this.PointInElement(p);

            // Repaints only when asked to and only when the state actually flipped, so repeated
            // checks with the pointer standing still cause no redraw.
            if (invalidate && this.isMouseOver != oldMouseOverState)
                this.Invalidate();
        }

		/// <summary>
		/// Returns the ui role for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                IUIElementTextProvider provider = this.Provider;

                UltraMonthPopupControl monthPopupCtrl = provider as UltraMonthPopupControl;

                // If the provider is not an UltraMonthPopupControl, or it has no owning control,
                // the chain yields null and the element gets no style role.
                UltraMonthViewMultiBase monthViewMulti = monthPopupCtrl != null ? monthPopupCtrl.MonthViewMulti : null;

                // get the role associated with this element
				UltraMonthViewMultiBaseRole role = monthViewMulti != null ? (monthViewMulti.ComponentRole as UltraMonthViewMultiBaseRole) : null;

				const MonthViewMultiBaseApplicationStylingRole appStylingRole = MonthViewMultiBaseApplicationStylingRole.MonthViewMultiMonthPopupItem;
				return role == null ? null : role.GetRole(appStylingRole);
			}
		}
	}
}
