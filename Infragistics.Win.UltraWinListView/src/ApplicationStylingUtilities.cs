#region Using directives
using System;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
#endregion // Using directives

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// A class containing various application-styling utility methods and properties.
	/// </summary>
	internal sealed class ApplicationStylingUtilities
	{
		#region Constructor

		private ApplicationStylingUtilities()
		{
		}

		#endregion // Constructor
	
		#region Methods

		/// <summary>
		/// Helper method for resolving appearances off of a UIRole.
		/// </summary>
		/// <param name="role">The UIRole instance off of which to resolve the appearance.</param>
		/// <param name="state">The RoleState to for which to resolve the appearance.</param>
		/// <param name="appData">The AppearanceData instance to which to apply the resolved appearance.</param>
		/// <param name="flags">The AppearancePropFlag instance indicating which properties to resolve.</param>
		internal static void ResolveAppearance( UIRole role, RoleState state, 
			ref AppearanceData appData, 
			ref AppearancePropFlags flags )
		{
			// A null role is skipped, leaving appData and flags as they were, so callers can pass
			// a role that has not been created yet.
			if ( role != null)
                role.ResolveAppearance( 
					ref appData, 
					ref flags,
					state); 
		}    

		/// <summary>
		/// Determines whether there is an appearance defined for a RoleState
		/// </summary>
		/// <param name="role"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		internal static bool HasAppearance( UIRole role, RoleState state )
		{
			// A null role counts as having no appearance for any state.
			return role != null && role.HasAppearance( state );  
		} 
   
		#endregion // Methods

		#region StaticProperties

		/// <summary>
		/// Flags Enumeration for Background color all supported flags for ListView Item.
		/// </summary>
		public static AppearancePropFlags BackgroundPropFlags
		{
			 get
			 {
				 // Each item flag set adds the same high bit, 0x80000000, to its base properties;
				 // TextPropFlags sets it too, inside 0xA0000030.
				 return UltraListViewItemAppearanceManager.BackgroundProperties | (AppearancePropFlags)0x80000000L;
			 }
		} 
    
		/// <summary>
		/// Flags Enumeration for Fore color all supported flags for ListView Item.
		/// </summary>
		public static AppearancePropFlags ForegroundPropFlags
		{
			get
			{
				// A fixed value is used here in place of a manager constant; it carries the same
				// high bit as the other sets.
				return (AppearancePropFlags)0x800A0002L;
			}
		} 
    
		/// <summary>
		/// Flags Enumeration for Image Background Color all supported flags for ListView Item.
		/// </summary>
		public static AppearancePropFlags ImageBackgroundPropFlags
		{
			 get
			 {
				 return UltraListViewItemAppearanceManager.ImageBackgroundProperties | (AppearancePropFlags)0x80000000L;
			 }
		} 
    
		/// <summary>
		/// Flags Enumeration for Image Color all supported flags for ListView Item.
		/// </summary>
		public static AppearancePropFlags ImagePropFlags
		{
			get
			{
				return UltraListViewItemAppearanceManager.ImageProperties | (AppearancePropFlags)0x80000000L;
			}
		} 
    
		/// <summary>
		/// Flags Enumeration for Text Appearance all supported flags for ListView Item.
		/// </summary>
		public static AppearancePropFlags TextPropFlags
		{
			 get
			 {
				return (AppearancePropFlags)0xA0000030L;
			 }
		}

        /// <summary>
        /// AppearancePropFlags enum for border styles.
        /// </summary>
        public static AppearancePropFlags BorderPropFlags
        {
            get
            {
                return UltraListViewItemAppearanceManager.BorderProperties | (AppearancePropFlags)0x80000000L;
            }
        }

		#endregion
	}
}
