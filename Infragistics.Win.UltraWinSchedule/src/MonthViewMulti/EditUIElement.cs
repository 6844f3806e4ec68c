#region Using directives

using System;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;
#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// A self-positioning text editor for an embeddable editor
	/// </summary>
	public class EditUIElement : DependentTextUIElement 
	{
        // Combo, so we do not have to cast the Control every time
        private UltraCalendarCombo combo = null;

		/// <summary>
		/// Constructor for the EditUIElement class
		/// </summary>
		/// <param name="parent">The parent to the UIElement (EmbeddableEditorBase.ValueAreaUIElement).</param>
		public EditUIElement( UIElement parent ) : base(parent, parent.ControlElement.UltraControl as IUIElementTextProvider)
		{
			// Null when the host is not an UltraCalendarCombo, because the "as" cast does not
			// throw.
			this.combo = this.Control as UltraCalendarCombo;
		}

		/// <summary>
		/// Positions the child elements of this element
		/// </summary>
		protected override void PositionChildElements()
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
            // The editor element is found by walking up the ancestors rather than assumed to be
            // the direct parent.
            Infragistics.Win.UltraWinSchedule.CalendarCombo.CalendarComboEditorUIElement parent =
                this.GetAncestor(typeof(Infragistics.Win.UltraWinSchedule.CalendarCombo.CalendarComboEditorUIElement)) as Infragistics.Win.UltraWinSchedule.CalendarCombo.CalendarComboEditorUIElement;

            // Outside a calendar combo editor, normal base resolution applies.
            if (parent == null)
            {
                base.InitAppearance(ref appearance, ref requestedProps);
                return;
            }

        		bool fResolvedEditorAppearance = 
					parent.Owner.ResolveAppearance(
						parent.OwnerContext, 
						ref appearance, 
						ref requestedProps, 
						EmbeddableEditorArea.ValueArea,
						parent.IsHotTracking);
            // The base defaults fill in only when the editor owner resolved nothing.
            if ( !fResolvedEditorAppearance )
                base.InitAppearance(ref appearance, ref requestedProps);
		}
	}
}
