using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Object that resolves the settings of a QAT and returns their resolved values.
	/// </summary>
	public class QuickAccessToolbarSettingsResolved
	{
		#region Private Members

		private QuickAccessToolbar toolbar;

		#endregion // private members.

		#region Constructor

		internal QuickAccessToolbarSettingsResolved( QuickAccessToolbar toolbar )
		{
			this.toolbar = toolbar;
		}

		#endregion // Constructor

		#region PropertiesResolved

		#region PaddingBottomResolved

		/// <summary>
		/// Resolves the Group <see cref="QuickAccessToolbarSettings.PaddingBottom"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public int PaddingBottomResolved
		{
			get
			{
				// -1 marks an unset padding; any other value, including 0, is used as is, and an
				// unset value resolves to 0.
				if ( this.toolbar.Settings.PaddingBottom   != ( -1 ) )
					return this.toolbar.Settings.PaddingBottom;
				
				return 0;
			}
		}

		#endregion // PaddingBottomResolved

		#region PaddingTopResolved

		/// <summary>
		/// Resolves the Group <see cref="QuickAccessToolbarSettings.PaddingTop"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public int PaddingTopResolved
		{
			get
			{
				if ( this.toolbar.Settings.PaddingTop   != ( -1 ) )
					return this.toolbar.Settings.PaddingTop;
				
				return 0;
			}
		}

		#endregion PaddingTopResolved		
	
		#region PaddingLeftResolved

		/// <summary>
		/// Resolves the Group <see cref="QuickAccessToolbarSettings.PaddingLeft"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public int PaddingLeftResolved
		{
			get
			{
				if ( this.toolbar.Settings.PaddingLeft   != ( -1 ) )
					return this.toolbar.Settings.PaddingLeft;
				
				return 0;
			}
		}

		#endregion // PaddingLeftResolved

		#region PaddingRightResolved

		/// <summary>
		/// Resolves the Group <see cref="QuickAccessToolbarSettings.PaddingRight"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public int PaddingRightResolved
		{
			get
			{
				if ( this.toolbar.Settings.PaddingRight   != ( -1 ) )
					return this.toolbar.Settings.PaddingRight;
				
				return 0;
			}
		}

		#endregion // PaddingRightResolved
	
		#region ShowToolTipsResolved

		/// <summary>
		/// Resolves the Group <see cref="UltraToolbarsSettings.ShowToolTips"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public bool ShowToolTipsResolved
		{
			get
			{
				DefaultableBoolean showToolTips = this.toolbar.Settings.ShowToolTips;

				// An explicit True or False on the settings wins over the manager setting.
				if ( DefaultableBoolean.Default != showToolTips )
					return ( DefaultableBoolean.True == showToolTips );

				UltraToolbarsManager manager = this.toolbar.ToolbarsManager;
				// With Default and no manager tooltips resolve to true; only a manager whose
				// ShowToolTips is false turns them off.
				if ( null != manager && false == manager.ShowToolTips )
					return false;

				return true;
			}
		}

		#endregion // ShowToolTipsResolved
	
		#region ToolDisplayStyleResolved

		/// <summary>
		/// Resolves the Group <see cref="UltraToolbarsSettings.ToolDisplayStyle"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				if ( ToolDisplayStyle.Default != this.toolbar.Settings.ToolDisplayStyle )
					return this.toolbar.Settings.ToolDisplayStyle;
				
				// Default is never returned; it resolves to DefaultForToolType.
				return ToolDisplayStyle.DefaultForToolType;
			}
		}

		#endregion // ToolDisplayStyleResolved
	
		#region ToolSpacingResolved

		/// <summary>
		/// Resolves the Group <see cref="QuickAccessToolbarSettings.ToolSpacing"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public int ToolSpacingResolved
		{
			get
			{
				// -1 means unset and resolves to 0 spacing, as with the padding values.
				if ( this.toolbar.Settings.ToolSpacing   != ( -1 ) )
					return this.toolbar.Settings.ToolSpacing;
				
				return 0;
			}
		}

		#endregion // ToolSpacingResolved
	
		#region UseLargeImagesResolved

		/// <summary>
		/// Resolves the Group <see cref="UltraToolbarsSettings.UseLargeImages"/> setting based on the proper hierarchy of objects.
		/// </summary>
		public bool UseLargeImagesResolved
		{
			get
			{
				DefaultableBoolean useLargeImages = this.toolbar.Settings.UseLargeImages;

				// If the property is set then use it. Otherwise refer to the
				// manager UseLargeImagesOnToolbar property since it defaults to Default.
				//
				if ( DefaultableBoolean.Default != useLargeImages )
					return ( DefaultableBoolean.True == useLargeImages );

				UltraToolbarsManager manager = this.toolbar.ToolbarsManager;
				// Without a manager an unset value resolves to small images.
				return null != manager && manager.UseLargeImagesOnToolbarResolved;
			}
			
		}

		#endregion // UseLargeImagesResolved

		#endregion // PropertiesResolved
	}
}
