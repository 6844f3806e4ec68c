/*
 * Resolves the effective underline style from app styling and the component's own setting, and
 * supplies the delegate that receives property changes from sub-objects such as SpellOptions.
 */
namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinSpellChecker.Design;
    using Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    public partial class UltraSpellChecker
    {
        [Browsable(false)]
        public UnderlineErrorsStyle UnderlineSpellingErrorStyleResolved
        {
            get
            {
                // Same precedence as the resolved color: a non-Default style value ordered before
                // the control, then a non-Default UnderlineSpellingErrorStyle, then a style value
                // ordered after. When every source is Default, Squiggle is returned.
                ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
                UnderlineErrorsStyle style = UnderlineErrorsStyle.Default;
                if (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
                {
                    style = (UnderlineErrorsStyle)StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.UnderlineSpellingErrorStyle, UnderlineErrorsStyle.Default, UnderlineErrorsStyle.Default, UnderlineErrorsStyle.Default);
                    if (resolutionOrder.UseStyleBefore && (style != UnderlineErrorsStyle.Default))
                    {
                        return style;
                    }
                }
                if (resolutionOrder.UseControlInfo && (this.UnderlineSpellingErrorStyle != UnderlineErrorsStyle.Default))
                {
                    return this.UnderlineSpellingErrorStyle;
                }
                if (resolutionOrder.UseStyleAfter && (style != UnderlineErrorsStyle.Default))
                {
                    return style;
                }
                return UnderlineErrorsStyle.Squiggle;
            }
        }

        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // One delegate instance is kept, so the same object can be subscribed and later
                // unsubscribed.
                if (this.subObjectPropChangeHandler == null)
                {
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }
                return this.subObjectPropChangeHandler;
            }
        }
    }
}
