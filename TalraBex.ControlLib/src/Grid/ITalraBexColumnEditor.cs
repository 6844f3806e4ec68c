using Infragistics.Win;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// An editor control that a grid column hosts. The grid hands it the grid's appearance when
    /// that changes and switches it between the colour and the greyscale scheme.
    /// </summary>
    public interface ITalraBexColumnEditor
    {
        /// <summary>
        /// Set fonts etc from xiAppearance
        /// </summary>
        void RefreshAppearance(AppearanceBase xiAppearance, bool xiForceRefresh);

        /// <summary>
        /// Set the colours of the editor to greyscale
        /// </summary>
        void SetGreyscales();

        /// <summary>
        /// Set the colours of the editor to the normal colour scheme
        /// </summary>
        void SetColours();
    }
}
