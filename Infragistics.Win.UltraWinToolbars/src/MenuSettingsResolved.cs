/*
 * Works out the menu settings a popup menu tool actually uses. Each property checks the tool's own
 * Settings first, then the toolbars manager's MenuSettings, and finally falls back to a fixed
 * value. A setting counts as unset when it is a Default enum value, a negative or non-positive
 * number, or a null or empty string. Nothing is cached, so every read reflects the current values
 * at both levels. The owning tool must be non-null before any property is read, because each
 * getter dereferences it.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Win;

    
    
    
    /// <summary>
    /// Resolved view of one PopupMenuTool; its only state is the reference to that tool.
    /// </summary>
    public class MenuSettingsResolved
    {

		
		
		internal MenuSettingsResolved(PopupMenuTool popupMenuTool)
		{
			this.popupMenuTool = popupMenuTool;
		}

		
		
		public bool IsSideStripVisibleResolved
		{
			get
			{
				// Only Default at the tool level defers to the manager. When both levels are
				// Default the result is false, and a tool-level False stays false even if the
				// manager says True.
				return MenuSettingsResolved.ResolveDefaultableBoolean(
					this.popupMenuTool.Settings.IsSideStripVisible,
					this.popupMenuTool.ToolbarsManager.MenuSettings.IsSideStripVisible,
					false);
			}
		}

		
		
		public LabelMenuDisplayStyle LabelDisplayStyleResolved
		{
			get
			{
				// When both levels are Default, the result is Standard.
				if (LabelMenuDisplayStyle.Default != this.popupMenuTool.Settings.LabelDisplayStyle)
					return this.popupMenuTool.Settings.LabelDisplayStyle;
				else if (LabelMenuDisplayStyle.Default != this.popupMenuTool.ToolbarsManager.MenuSettings.LabelDisplayStyle)
					return this.popupMenuTool.ToolbarsManager.MenuSettings.LabelDisplayStyle;
				else
					return LabelMenuDisplayStyle.Standard;
			}
		}

		
		
		public PopupStyle PopupStyleResolved
		{
			get
			{
				PopupStyle popupStyle;

				// A TaskPaneToolbarMenuTool ignores both settings levels and starts from Menu.
				if (this.popupMenuTool is TaskPaneToolbarMenuTool)
					popupStyle = PopupStyle.Menu;
				else if (PopupStyle.Default != this.popupMenuTool.Settings.PopupStyle)
					popupStyle = this.popupMenuTool.Settings.PopupStyle;
				else if (PopupStyle.Default != this.popupMenuTool.ToolbarsManager.MenuSettings.PopupStyle)
					popupStyle = this.popupMenuTool.ToolbarsManager.MenuSettings.PopupStyle;
				else
					popupStyle = PopupStyle.Menu;

				// The chosen style still goes through the tool's own check, so a style refused
				// here is swapped for the one ResolvePopupStyle returns, even for a task pane
				// menu.
				if (!this.popupMenuTool.AllowPopupStyle(popupStyle))
					popupStyle = this.popupMenuTool.ResolvePopupStyle(popupStyle);

				return popupStyle;
			}
		}

		
		
		public bool ShowToolTipsResolved
		{
			get
			{
				// A tool-level False ends the lookup. If the tool is Default, only a manager-level
				// True yields true.
				if (Infragistics.Win.DefaultableBoolean.Default != this.popupMenuTool.Settings.ShowToolTips)
					return Infragistics.Win.DefaultableBoolean.True == this.popupMenuTool.Settings.ShowToolTips;
				else 
					return (Infragistics.Win.DefaultableBoolean.Default != this.popupMenuTool.ToolbarsManager.MenuSettings.ShowToolTips &&
					       Infragistics.Win.DefaultableBoolean.True == this.popupMenuTool.ToolbarsManager.MenuSettings.ShowToolTips);
			}
		}

		
		
		public int SideStripImagePaddingResolved
		{
			get
			{
				// Zero is a valid padding and only a negative value counts as unset. For example,
				// tool -1 and manager 0 give 0, while both -1 give 2.
				if (this.popupMenuTool.Settings.SideStripImagePadding >= 0)
					return this.popupMenuTool.Settings.SideStripImagePadding;
				else if (this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripImagePadding >= 0)
					return this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripImagePadding;
				else
					return 2;
			}
		}

		
		
		public string SideStripTextResolved
		{
			get
			{
				// Null and empty both count as unset, so the result is never null.
				if (null != this.popupMenuTool.Settings.SideStripText && this.popupMenuTool.Settings.SideStripText.Length > 0)
					return this.popupMenuTool.Settings.SideStripText;
				else if (null != this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripText && this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripText.Length > 0)
					return this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripText;
				else
					return string.Empty;
			}
		}

		
		
		public int SideStripWidthResolved
		{
			get
			{
				// Unlike padding, zero counts as unset here, so tool 0 and manager 0 give 24.
				if (this.popupMenuTool.Settings.SideStripWidth > 0)
					return this.popupMenuTool.Settings.SideStripWidth;
				else if (this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripWidth > 0)
					return this.popupMenuTool.ToolbarsManager.MenuSettings.SideStripWidth;
				else
					return 24;
			}
		}

		
		
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				// The DefaultForToolType fallback leaves the final display choice to each tool
				// type.
				if (ToolDisplayStyle.Default != this.popupMenuTool.Settings.ToolDisplayStyle)
					return this.popupMenuTool.Settings.ToolDisplayStyle;
				else if (ToolDisplayStyle.Default != this.popupMenuTool.ToolbarsManager.MenuSettings.ToolDisplayStyle)
					return this.popupMenuTool.ToolbarsManager.MenuSettings.ToolDisplayStyle;
				else
					return ToolDisplayStyle.DefaultForToolType;
			}
		}

		
		
		public bool UseLargeImagesResolved
		{
			get
			{
				if (Infragistics.Win.DefaultableBoolean.Default != this.popupMenuTool.Settings.UseLargeImages)
					return Infragistics.Win.DefaultableBoolean.True == this.popupMenuTool.Settings.UseLargeImages;

				if (Infragistics.Win.DefaultableBoolean.Default != this.popupMenuTool.ToolbarsManager.MenuSettings.UseLargeImages)
					return Infragistics.Win.DefaultableBoolean.True == this.popupMenuTool.ToolbarsManager.MenuSettings.UseLargeImages;

				// When both levels are Default, the manager's UseLargeImagesOnMenuResolved
				// decides.
				return (null != this.popupMenuTool.ToolbarsManager &&
					this.popupMenuTool.ToolbarsManager.UseLargeImagesOnMenuResolved);
			}
		}


		
		
		
		
		internal PopupMenuTool OwningTool { get { return this.popupMenuTool; } }
		/// <summary>
		/// Rebinds this object to another tool, and later reads resolve against that tool's
		/// settings.
		/// </summary>
		internal void InitializeOwningTool(PopupMenuTool menu)
		{
			this.popupMenuTool = menu;
		}

		
		
		
		/// <summary>
		/// A primary True or False is final, and only Default falls through to the secondary value.
		/// Any value other than True or Default at either level gives false.
		/// </summary>
		private static bool ResolveDefaultableBoolean(Infragistics.Win.DefaultableBoolean primaryBool, Infragistics.Win.DefaultableBoolean secondaryBool, bool defaultBool)
		{
			switch (primaryBool)
			{
				case Infragistics.Win.DefaultableBoolean.True:
					return true;
				case Infragistics.Win.DefaultableBoolean.Default:
					switch (secondaryBool)
					{
						case Infragistics.Win.DefaultableBoolean.True:
							return true;
						case Infragistics.Win.DefaultableBoolean.Default:
							return defaultBool;
						default:
							return false;
					}
				default:
					return false;
			}
		}

		private PopupMenuTool		popupMenuTool = null;
	}
}
