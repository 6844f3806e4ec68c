using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Provides read-only access to resolved values from the containing FileMenuArea's <b>Settings</b> object.
	/// </summary>
    /// <remarks>
    /// <p class="body">This class provides properties that return resolved values of the containing <see cref="ApplicationMenuArea"/>'s <see cref="ApplicationMenuArea.Settings"/> object. 
    /// It resolves values based on the settings specified on the <see cref="ApplicationMenuArea"/>'s <see cref="ApplicationMenuArea.Settings"/> object as well as the <see cref="ApplicationMenuArea"/>'s parent's (i.e. the <see cref="UltraToolbarsManager"/>'s) <see cref="ApplicationMenuArea.Settings"/> object    
    /// according to the order in which the <b>StyleResolutionOrder</b> specifies.</p>
    /// </remarks>
	public class ApplicationMenuAreaSettingsResolved
	{
		private ApplicationMenuArea fileMenuArea;
		
		internal ApplicationMenuAreaSettingsResolved(ApplicationMenuArea fileMenuArea)
		{
			this.fileMenuArea = fileMenuArea;
		}

		/// <summary>
		/// Returns a resolved value indicating the label style to be used when displaying tools on menus associated with the Application Menu.
		/// </summary>
		/// <seealso cref="LabelMenuDisplayStyle"/>
		/// <seealso cref="ApplicationMenuAreaSettings.LabelDisplayStyle"/>
		/// <seealso cref="MenuSettings.LabelDisplayStyle"/>
		public LabelMenuDisplayStyle LabelDisplayStyleResolved
		{
			get 
			{
                // Resolution order: the area's own setting, then the manager's MenuSettings, then
                // Standard when both are Default.
                if (this.fileMenuArea.Settings.LabelDisplayStyle != LabelMenuDisplayStyle.Default)
                    return this.fileMenuArea.Settings.LabelDisplayStyle;

                if (this.fileMenuArea.ToolbarsManager.MenuSettings.LabelDisplayStyle != LabelMenuDisplayStyle.Default)
                    return this.fileMenuArea.ToolbarsManager.MenuSettings.LabelDisplayStyle;

                return LabelMenuDisplayStyle.Standard;
			}
		}

		/// <summary>
		/// Returns a resolved value indicating whether the File Menu Area displays space for icons.
		/// </summary>
		/// <seealso cref="ApplicationMenuAreaSettings.ShowIconArea"/>
		public bool ShowIconAreaResolved
		{
			get
			{
                // An explicit True or False wins; Default defers to the area's own default.
                if (this.fileMenuArea.Settings.ShowIconArea != DefaultableBoolean.Default)
                    return this.fileMenuArea.Settings.ShowIconArea == DefaultableBoolean.True;

                return this.fileMenuArea.DefaultShowIconArea;
			}
		}

		/// <summary>
		/// Returns a resolved value indicating whether ToolTips will be diplayed for tools in the File Menu Area.
		/// </summary>
		/// <seealso cref="MenuSettings.ShowToolTips"/>
		/// <seealso cref="ApplicationMenuArea.HasSettings"/>
		public bool ShowToolTipsResolved
		{
			get
			{
                // HasSettings is checked first, so reading the tooltip setting here does not
                // require the area's settings to be read when none exist.
                if (this.fileMenuArea.HasSettings &&
                    this.fileMenuArea.Settings.ShowToolTips != DefaultableBoolean.Default)
                {
                    return this.fileMenuArea.Settings.ShowToolTips == DefaultableBoolean.True;
                }

                // Any value other than False, including Default, shows tooltips, so the fallback
                // is to show them.
                return this.fileMenuArea.ToolbarsManager.MenuSettings.ShowToolTips != DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// Returns a resolved value indicating the display style to be used when drawing the tools in the File Menu Area.
		/// </summary>
		/// <seealso cref="ToolDisplayStyle"/>
		/// <seealso cref="ApplicationMenuAreaSettings.ToolDisplayStyle"/>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
                if (this.fileMenuArea.Settings.ToolDisplayStyle != ToolDisplayStyle.Default)
                    return this.fileMenuArea.Settings.ToolDisplayStyle;

                if (this.fileMenuArea.ToolbarsManager.MenuSettings.ToolDisplayStyle != ToolDisplayStyle.Default)
                    return this.fileMenuArea.ToolbarsManager.MenuSettings.ToolDisplayStyle;

                // When neither level sets a style, each tool uses the style for its own type.
                return ToolDisplayStyle.DefaultForToolType;
			}
		}

		/// <summary>
		/// Indicates whether to use the large size images or small size images for tools in the File Menu Area that have images.
		/// </summary>
		/// <seealso cref="ApplicationMenuAreaSettings.UseLargeImages"/>
		public bool UseLargeImagesResolved
		{
			get
			{
                if (this.fileMenuArea.Settings.UseLargeImages != DefaultableBoolean.Default)
                    return this.fileMenuArea.Settings.UseLargeImages == DefaultableBoolean.True;

                return this.fileMenuArea.DefaultUseLargeImages;
			}
		}
	}
}
