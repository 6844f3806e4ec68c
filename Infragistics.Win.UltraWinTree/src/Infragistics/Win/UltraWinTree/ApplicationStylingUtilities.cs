using System;

namespace Infragistics.Win.UltraWinTree
{
    #region ApplicationStylingUtilities Class

    /// <summary>
    /// Helper methods and appearance property flags used for application styling.
    /// </summary>
    internal sealed class ApplicationStylingUtilities
    {
        // not instantiable
        private ApplicationStylingUtilities() {}

        #region ResolveAppearance

        /// <summary>
        /// A null role leaves appData and flags unchanged, so callers can pass a role that was not
        /// found.
        /// </summary>
        internal static void ResolveAppearance( Infragistics.Win.AppStyling.UIRole role, Infragistics.Win.AppStyling.RoleState state, ref Infragistics.Win.AppearanceData appData, ref AppearancePropFlags flags )
        {
            if ( null != role )
                role.ResolveAppearance( ref appData, ref flags, state );
        }

        #endregion // ResolveAppearance

        #region HasAppearance

        /// <summary>
        /// A null role counts as having no appearance for any state.
        /// </summary>
        internal static bool HasAppearance(Infragistics.Win.AppStyling.UIRole role, Infragistics.Win.AppStyling.RoleState state)
        {
            return (null != role && role.HasAppearance(state));
        }

        #endregion // HasAppearance
    
        #region AppearanceProp Flags

        /// <summary>
        /// Returns a flag that indicates all the background related properties.
        /// </summary>
        /// <remarks>
        /// <seealso cref="AppearancePropFlags"/>
        /// </remarks>
        public static AppearancePropFlags BackgroundPropFlags
        {
            get
            {
                // AlphaLevel is in every group below because it affects every part of the drawing,
                // so each group carries it.
                return AppearancePropFlags.BackColor | 
                    AppearancePropFlags.BackColor2 | 
                    AppearancePropFlags.BackColorDisabled | 
                    AppearancePropFlags.BackColorDisabled2 | 
                    AppearancePropFlags.BackColorAlpha | 
                    AppearancePropFlags.BackGradientStyle | 
                    AppearancePropFlags.BackGradientAlignment | 
                    AppearancePropFlags.BackHatchStyle | 
                    AppearancePropFlags.AlphaLevel;
            }
        }
    
        /// <summary>
        /// Returns a flag that indicates all the foreground related properties.
        /// </summary>
        /// <remarks>
        /// <seealso cref="AppearancePropFlags"/>
        /// </remarks>
        public static AppearancePropFlags ForegroundPropFlags
        {
            get
            {
                // Covers the text colours only; alignment and trimming are in TextPropFlags.
                return AppearancePropFlags.ForeColor | 
                    AppearancePropFlags.ForeColorDisabled | 
                    AppearancePropFlags.ForegroundAlpha | 
                    AppearancePropFlags.AlphaLevel;
            }
        }


        /// <summary>
        /// Returns a flag that indicates all the image background related properties.
        /// </summary>
        /// <remarks>
        /// <seealso cref="AppearancePropFlags"/>
        /// </remarks>
        public static AppearancePropFlags ImageBackgroundPropFlags
        {
            get
            {
                // Separate from BackgroundPropFlags so a background image can be resolved without
                // touching back colours.
                return AppearancePropFlags.ImageBackground | 
                    AppearancePropFlags.ImageBackgroundAlpha | 
                    AppearancePropFlags.ImageBackgroundStyle | 
                    AppearancePropFlags.ImageBackgroundOrigin | 
                    AppearancePropFlags.ImageBackgroundStretchMargins | 
                    AppearancePropFlags.ImageBackgroundDisabled | 
                    AppearancePropFlags.AlphaLevel;
            }
        }
    
        /// <summary>
        /// Returns a flag that indicates all the image related properties.
        /// </summary>
        /// <remarks>
        /// <seealso cref="AppearancePropFlags"/>
        /// </remarks>
        public static AppearancePropFlags ImagePropFlags
        {
            get
            {
                // Covers the foreground image; the background image is in
                // ImageBackgroundPropFlags.
                return 
                    AppearancePropFlags.Image | 
                    AppearancePropFlags.ImageAlpha | 
                    AppearancePropFlags.ImageHAlign | 
                    AppearancePropFlags.ImageVAlign | 
                    AppearancePropFlags.AlphaLevel;
            }
        }
    
        /// <summary>
        /// Returns a flag that indicates all the text related properties.
        /// </summary>
        /// <remarks>
        /// <seealso cref="AppearancePropFlags"/>
        /// </remarks>
        public static AppearancePropFlags TextPropFlags
        {
            get
            {
                // Layout of the text only; its colours are in ForegroundPropFlags.
                return AppearancePropFlags.TextHAlign | 
                    AppearancePropFlags.TextVAlign | 
                    AppearancePropFlags.TextTrimming | 
                    AppearancePropFlags.AlphaLevel;
            }
        }
    
        /// <summary>
        /// Returns a flag that indicates all the border related properties.
        /// </summary>
        /// <remarks>
        /// <seealso cref="AppearancePropFlags"/>
        /// </remarks>
        public static AppearancePropFlags BorderPropFlags
        {
            get
            {
                // Border colour settings only; border style is not part of this group.
                return AppearancePropFlags.BorderColor |
                    AppearancePropFlags.BorderColor3DBase |
                    AppearancePropFlags.BorderAlpha |
                    AppearancePropFlags.AlphaLevel;
            }
        }
        #endregion // AppearanceProp Flags

    }

    #endregion // ApplicationStylingUtilities Class
}
