#region Using directives

using System;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.Resources;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.Printing;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// A self-positioning dropdown button for an embeddable editor
	/// </summary>
	public class CalendarDropDownButtonUIElement : EditorWithTextBaseDropDownButtonUIElement
	{
        /// <summary>
        /// Constructor for the CalendarDropDownButtonUIElement class
        /// </summary>
        /// <param name="parent">The parent to the UIElement (EmbeddableEditorBase.ValueAreaUIElement).</param>
		public CalendarDropDownButtonUIElement( EmbeddableUIElementBase parent) : base(parent)
		{
		}


        /// <summary>
        /// Called to initialize the AppearanceData struct. 
        /// May be overridden by derived classes to override appearance properties.
        /// </summary>
        /// <param name="appearance">An AppearanceData struct</param>
        /// <param name="requestedProps">Flags indiciating which properties are being requested</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraCalendarCombo combo = this.Control as UltraCalendarCombo;
            // Without an UltraCalendarCombo host the view style is treated as Standard, so the
            // image handling below is skipped.
            ViewStyle viewStyle = combo != null ? combo.ViewStyleResolved : ViewStyle.Standard;

            bool isThemed = viewStyle != ViewStyle.Standard;

            // Applies only to themed view styles, when an image is requested and none is set
            // explicitly; an image set by the user is resolved normally.
            if (combo != null && isThemed && (requestedProps & AppearancePropFlags.Image) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                // since we are using the calendar's glyph, don't use the themed element alpha
                // since that will use a transperancy mask and the glpyh will have a black background
                appearance.ThemedElementAlpha = Alpha.Transparent;

                // we are providing our own images.. make sure the regular property is not resolved.
                requestedProps &=~AppearancePropFlags.Image;
            }

            // call base.InitAppearance so that the appearance from the owning control is actually resolved
            base.InitAppearance(ref appearance, ref requestedProps);
        }
 	}
}
