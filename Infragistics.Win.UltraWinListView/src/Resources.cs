namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Provides strongly typed access to the application resources.
	/// </summary>
	public class Resources
	{
		/// <summary>
		/// Private constructor; all members are static.
		/// </summary>
		private Resources()
		{
		}

		/// <summary>Provides access to resource assembly customization functionality. Calling any of the resource accessors <see cref="GetString"/>, <see cref="GetObject"/> or inherently via any of the control license properties, will cause the customizer to lock. You must call the methods on the customizer or set its properties before accessing any resource.</summary>
		public static Infragistics.Shared.ResourceCustomizer Customizer
		{
            // Shared with ResourceCustomizerLocator, so customizing it in either place affects
            // both.
            get { return ResourceCustomizerLocator.Customizer; }
		}

        /// <summary>
        /// Returns a localized string value which is applicable to the current culture.
        /// </summary>
        /// <param name="name">The resource name.</param>
        /// <param name="args">Optional list of arguments to be passed as the value substitution parameters.</param>
        /// <exception cref="Infragistics.WinClipMask.ResourceNotFoundException">The resource was not found.</exception>
        /// <returns>A localized string.</returns>
        public static string GetString(string name, params object[] args)
    	{
    		// Arguments are passed straight through as substitution values; lookup failure
    		// behavior is left to SR.
    		return Infragistics.Shared.SR.GetString(name, args);
    	}
        /// <summary>
        /// Returns a localized string value which is applicable to the current culture.
        /// </summary>
        /// <param name="name">The resource name.</param>
        /// <exception cref="Infragistics.WinClipMask.ResourceNotFoundException">The resource was not found.</exception>
        /// <returns>A localized string.</returns>
        public static string GetString(string name)
        {
            return Infragistics.Shared.SR.GetString(name);
        }

        /// <summary>
        /// Returns a localized resource which is applicable to the current culture.
        /// </summary>
        /// <param name="name">The resource name.</param>
        /// <exception cref="Infragistics.WinClipMask.ResourceNotFoundException">The resource was not found.</exception>
        /// <returns>An object which type depends on the resource type.</returns>
    	public static object GetObject(string name)
    	{
    		// The returned object's type depends on the resource; callers must cast it themselves.
    		return Infragistics.Shared.SR.GetObject(name);
    	}
	}
}
