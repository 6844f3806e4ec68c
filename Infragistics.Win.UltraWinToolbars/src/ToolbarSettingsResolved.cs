#region Using directives

using System;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarSettingsResolved class

	/// <summary>
	/// Encapsulates resolved properties of a <see cref="ToolbarSettings"/> object.
	/// </summary>
	public class ToolbarSettingsResolved
	{
		#region Member Variables

		private UltraToolbar toolbar = null;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// The toolbar must have a non-null ToolbarsManager for most resolved properties below,
		/// since they read it without a check.
		/// </summary>
		internal ToolbarSettingsResolved( UltraToolbar toolbar )
		{
			this.toolbar = toolbar;
		}

		#endregion // Constructor

		#region Resolution Properties

		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowCustomize"/> property.
		/// </summary>
		public bool AllowCustomizeResolved
		{
			get
			{
				// At design time inherited toolbars cannot be customized.
				//
				if ( toolbar.ToolbarsManager.IsDesignMode )
				{
					if ( toolbar.Inherited )
						return false;

					// While the toolbars manager is customizing, the toolbar is always customizable.
					//
					if( toolbar.ToolbarsManager.Customizing )
						return true;
				}

				// Task pane toolbars and toolbars owned by one default to not customizable, but
				// either settings object can still override this.
				bool defaultValue = true;

				// AllowCustomize = false on a task pane toolbar or a popup toolbar
				if ( toolbar is UltraTaskPaneToolbar || null != toolbar.OwningTaskPaneToolbar )
					defaultValue = false;

				// The toolbar's own setting wins, then the manager's, then the default chosen
				// above.
				return ResolveDefaultableBoolean( toolbar.Settings.AllowCustomize, toolbar.ToolbarsManager.ToolbarSettings.AllowCustomize, defaultValue );
			}
		}

		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowDockTop"/> property.
		/// </summary>
		public bool AllowDockTopResolved
		{
			get 
			{
				// A toolbar torn away from a popup control container tool can never be docked on
				// any edge, whatever the settings say.
				if ( toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase )
					return false;

				return ResolveDefaultableBoolean( toolbar.Settings.AllowDockTop, toolbar.ToolbarsManager.ToolbarSettings.AllowDockTop, true ); 
			}
		}

		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowDockBottom"/> property.
		/// </summary>
		public bool AllowDockBottomResolved
		{
			get 
			{ 
				if ( toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase )
					return false;

				return ResolveDefaultableBoolean( toolbar.Settings.AllowDockBottom, toolbar.ToolbarsManager.ToolbarSettings.AllowDockBottom, true ); 
			}
		}

		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowDockLeft"/> property.
		/// </summary>
		public bool AllowDockLeftResolved
		{
			get 
			{ 
				if ( toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase )
					return false;
				
				return ResolveDefaultableBoolean( toolbar.Settings.AllowDockLeft, toolbar.ToolbarsManager.ToolbarSettings.AllowDockLeft, true ); 
			}
		}
		
		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowDockRight"/> property.
		/// </summary>
		public bool AllowDockRightResolved
		{
			get 
			{ 
				if ( toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase )
					return false;

				return ResolveDefaultableBoolean( toolbar.Settings.AllowDockRight, toolbar.ToolbarsManager.ToolbarSettings.AllowDockRight, true ); 
			}
		}
		
		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowFloating"/> property.
		/// </summary>
		public bool AllowFloatingResolved
		{
			get 
			{
				// When in design mode, inherited toolbars cannot be floated.
				//
				if ( toolbar.ToolbarsManager.IsDesignMode && toolbar.Inherited)
					return false;
				
				return ResolveDefaultableBoolean( toolbar.Settings.AllowFloating, toolbar.ToolbarsManager.ToolbarSettings.AllowFloating, true ); 
			}
		}
		
		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.AllowHiding"/> property.
		/// </summary>
		public bool AllowHidingResolved
		{
			get 
			{
				// At design time the settings are ignored: only non-inherited toolbars can be
				// hidden.
				if ( toolbar.ToolbarsManager.IsDesignMode )
					return ! toolbar.Inherited;
	
				return ResolveDefaultableBoolean( toolbar.Settings.AllowHiding, toolbar.ToolbarsManager.ToolbarSettings.AllowHiding, true );
			}
		}
		
		/// <summary>
		/// Returns an <see cref="Infragistics.Win.UIElementBorderStyle"/> value resolved from the <see cref="ToolbarSettings.BorderStyleDocked"/> property.
		/// </summary>
		public UIElementBorderStyle BorderStyleDockedResolved
		{
			get
			{
				// Default falls through to the manager setting, then to a style-based value: None
				// for non-Office2000 styles, RaisedSoft otherwise.
				if ( UIElementBorderStyle.Default != toolbar.Settings.BorderStyleDocked )
					return toolbar.Settings.BorderStyleDocked;
				else if ( UIElementBorderStyle.Default != this.toolbar.ToolbarsManager.ToolbarSettings.BorderStyleDocked )
					return this.toolbar.ToolbarsManager.ToolbarSettings.BorderStyleDocked;
				else if ( this.toolbar.ToolbarsManager.IsNonOffice2000Style )
					return  UIElementBorderStyle.None;
				else
					return  UIElementBorderStyle.RaisedSoft;
			}
		}
		
		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.FillEntireRow"/> property.
		/// </summary>
		public bool FillEntireRowResolved
		{
			get
			{
				// The main menu bar always fills its row, and the settings cannot turn this off.
				if ( toolbar.IsMainMenuBarInternal )
					return true;

				// FillEntireRow = true on a task pane toolbar or a popup toolbar
				if ( toolbar is UltraTaskPaneToolbar || null != toolbar.OwningTaskPaneToolbar )
					return true;

				return ResolveDefaultableBoolean( toolbar.Settings.FillEntireRow, toolbar.ToolbarsManager.ToolbarSettings.FillEntireRow, false );
			}
		}
		
		/// <summary>
		/// Returns a <see cref="GrabHandleStyle"/> value resolved from the <see cref="ToolbarSettings.GrabHandleStyle"/> property.
		/// </summary>
		public GrabHandleStyle GrabHandleStyleResolved
		{
			get 
			{ 
				UltraToolbarsManager tm = this.toolbar.ToolbarsManager;

				// Just belt and suspenders that the toolbars manager isn't null.
				//
				if ( null == tm )
					return GrabHandleStyle.None;

				// The style value is read once and used either before or after the control
				// settings, depending on the resolution order.
				GrabHandleStyle grabHandleStyleRes = (GrabHandleStyle)StyleUtils.GetCachedPropertyVal( tm, StyleUtils.CustomProperty.GrabHandleStyle, GrabHandleStyle.Default, GrabHandleStyle.Default, GrabHandleStyle.Default );
					
				Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( tm );
			
				if ( resolutionOrder.UseStyleBefore && grabHandleStyleRes != GrabHandleStyle.Default )
					return grabHandleStyleRes;
			
				if ( resolutionOrder.UseControlInfo )
				{
					if ( GrabHandleStyle.Default != this.toolbar.Settings.GrabHandleStyle )
						return this.toolbar.Settings.GrabHandleStyle;
					else if ( GrabHandleStyle.Default != tm.ToolbarSettings.GrabHandleStyle )
						return tm.ToolbarSettings.GrabHandleStyle;
				}			

				if ( resolutionOrder.UseStyleAfter && grabHandleStyleRes != GrabHandleStyle.Default )
					return grabHandleStyleRes;
	
				// A toolbar owned by a task pane toolbar shows no grab handle
				// when no MS colors are available.
				//
				if (this.toolbar.OwningTaskPaneToolbar != null && tm.MSColors == null)
					return GrabHandleStyle.None;

                // Style fallbacks apply only when neither the style nor the settings gave a value.
                // OfficeXP is checked first, so it wins even when MS colors exist.
                if (tm.StyleResolved == ToolbarStyle.OfficeXP)
                    return GrabHandleStyle.OfficeXP;
                if (tm.MSColors != null)
                {
                    if (tm.StyleResolved == ToolbarStyle.Office2003 ||
                        tm.StyleResolved == ToolbarStyle.Office2007)
                        return GrabHandleStyle.Office2003;
                    // With MS colors but another style, only the main menu bar drops its grab
                    // handle.
                    if (!this.toolbar.IsMainMenuBarInternal)
                        return GrabHandleStyle.Office2003;

                    return GrabHandleStyle.None;
                }
                return GrabHandleStyle.Office2000;
            }
		}

		/// <summary>
		/// Returns an Int32  value resolved from the <see cref="ToolbarSettings.PaddingBottom"/> property.
		/// </summary>
		public int PaddingBottomResolved
		{
			get 
			{ 
				// A padding of -1 means unset. With MS colors a docked toolbar gets one extra
				// pixel, or two when vertical; for example a default of 2 becomes 3, or 4.
				if ( -1 != toolbar.Settings.PaddingBottom )
					return toolbar.Settings.PaddingBottom;

				if ( -1 != this.toolbar.ToolbarsManager.ToolbarSettings.PaddingBottom )
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingBottom;

				if ( toolbar.IsFloating )
					return this.toolbar.ToolbarsManager.DefaultFloatingToolBarPadding;

				// The main menu bar has no bottom padding when MS colors are in use.
				if ( this.toolbar.ToolbarsManager.MSColors != null 
					&& toolbar.IsMainMenuBarInternal )
					return 0;
			
				if ( this.toolbar.ToolbarsManager.MSColors != null && !toolbar.IsFloating  )
				{
					if( toolbar.IsVertical )
						return this.toolbar.ToolbarsManager.DefaultToolBarPadding + 2;

					return this.toolbar.ToolbarsManager.DefaultToolBarPadding + 1;
				}

				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;

			}
		}

		/// <summary>
		/// Returns an Int32  value resolved from the <see cref="ToolbarSettings.PaddingTop"/> property.
		/// </summary>
		public int PaddingTopResolved
		{
			get
			{ 
				if ( -1 != toolbar.Settings.PaddingTop )
					return toolbar.Settings.PaddingTop;

				if ( -1 != this.toolbar.ToolbarsManager.ToolbarSettings.PaddingTop )
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingTop;
	
				if ( toolbar.IsFloating )
					return this.toolbar.ToolbarsManager.DefaultFloatingToolBarPadding;
				
				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		/// <summary>
		/// Returns an Int32  value resolved from the <see cref="ToolbarSettings.PaddingLeft"/> property.
		/// </summary>
		public int PaddingLeftResolved
		{
			get 
			{ 
				if ( -1 != toolbar.Settings.PaddingLeft )
					return toolbar.Settings.PaddingLeft;

				if ( -1 != this.toolbar.ToolbarsManager.ToolbarSettings.PaddingLeft )
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingLeft;

				if ( toolbar.IsFloating )
					return this.toolbar.ToolbarsManager.DefaultFloatingToolBarPadding;
				
				if ( this.toolbar.ToolbarsManager.MSColors != null )
				{
					// A docked, non-menu toolbar that is not in a task pane and has no grab handle
					// gets a fixed left padding of 2. Other toolbars get one less than the
					// default.
					if( ! this.toolbar.IsMainMenuBarInternal && ! toolbar.IsFloating	
						&& toolbar.OwningTaskPaneToolbar == null	
						&& 0 == this.toolbar.GrabHandleWidth  )
						return 2;

					return this.toolbar.ToolbarsManager.DefaultToolBarPadding - 1;
				}
				
				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		/// <summary>
		/// Returns an Int32  value resolved from the <see cref="ToolbarSettings.PaddingRight"/> property.
		/// </summary>
		public int PaddingRightResolved
		{
			get 
			{
				if ( -1 != toolbar.Settings.PaddingRight )
					return toolbar.Settings.PaddingRight;

				if ( -1 != this.toolbar.ToolbarsManager.ToolbarSettings.PaddingRight )
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingRight;

				if ( toolbar.IsFloating )
					return this.toolbar.ToolbarsManager.DefaultFloatingToolBarPadding;
				
				if ( this.toolbar.ToolbarsManager.MSColors != null )
					return this.toolbar.ToolbarsManager.DefaultToolBarPadding - 1;
				

				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		/// <summary>
		/// Returns a <see cref="Infragistics.Win.TextPlacement"/> value resolved from the <see cref="ToolbarSettings.CaptionPlacement"/> property.
		/// </summary>
		public TextPlacement CaptionPlacementResolved
		{
			get 
			{ 
				if ( TextPlacement.Default != this.toolbar.Settings.CaptionPlacement )
					return this.toolbar.Settings.CaptionPlacement;
				if ( TextPlacement.Default != this.toolbar.ToolbarsManager.ToolbarSettings.CaptionPlacement )
					return this.toolbar.ToolbarsManager.ToolbarSettings.CaptionPlacement;

				return TextPlacement.TextOnRight;
			}
		}
		
		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.ShowToolTips"/> property.
		/// </summary>
		public bool ShowToolTipsResolved
		{
			get 
			{ 
				if ( DefaultableBoolean.Default != this.toolbar.Settings.ShowToolTips )
					return DefaultableBoolean.True == this.toolbar.Settings.ShowToolTips;
				if ( DefaultableBoolean.Default != this.toolbar.ToolbarsManager.ToolbarSettings.ShowToolTips )
					return DefaultableBoolean.True == this.toolbar.ToolbarsManager.ToolbarSettings.ShowToolTips;

				// Check to make sure tool manager is not null. We shouldn't be getting called
				// when toolbar manager is null but just in case.
				//
				if ( null != this.toolbar.ToolbarsManager )
				{
					// If the ToolbarsManager is not showing ToolTips, the tools on the toolbar should not be showing
					// ToolTips either. It doesn't make sense that the ToolbarsManager would show ToolTips and the tools
					// not show ToolTips.
					if (this.toolbar.ToolbarsManager.ShowToolTips == false)
						return false;
				}

				return true;
			}
		}
		
		/// <summary>
		/// Returns a <see cref="ToolDisplayStyle"/> value resolved from the <see cref="ToolbarSettings.ToolDisplayStyle"/> property.
		/// </summary>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get 
			{ 
				if ( ToolDisplayStyle.Default != this.toolbar.Settings.ToolDisplayStyle )
					return this.toolbar.Settings.ToolDisplayStyle;
				if ( ToolDisplayStyle.Default != this.toolbar.ToolbarsManager.ToolbarSettings.ToolDisplayStyle )
					return this.toolbar.ToolbarsManager.ToolbarSettings.ToolDisplayStyle;

				return ToolDisplayStyle.DefaultForToolType;
			}
		}
		
		/// <summary>
		/// Returns an Int32 value resolved from the <see cref="ToolbarSettings.ToolSpacing"/> property.
		/// </summary>
		public int ToolSpacingResolved
		{
			get 
			{ 
				if ( -1 != toolbar.Settings.ToolSpacing )
					return toolbar.Settings.ToolSpacing;

				if ( -1 != this.toolbar.ToolbarsManager.ToolbarSettings.ToolSpacing )
					return this.toolbar.ToolbarsManager.ToolbarSettings.ToolSpacing;

				return 0;
			}
		}
		
		/// <summary>
		/// Returns a <see cref="ToolOrientation"/> value resolved from the <see cref="ToolbarSettings.ToolOrientation"/> property.
		/// </summary>
		public ToolOrientation ToolOrientationResolved
		{
			get 
			{ 
				if ( this.toolbar.Settings.ToolOrientation != ToolOrientation.Default )
					return this.toolbar.Settings.ToolOrientation;

				if ( this.toolbar.ToolbarsManager.ToolbarSettings.ToolOrientation != ToolOrientation.Default )
					return this.toolbar.ToolbarsManager.ToolbarSettings.ToolOrientation;

				return ToolOrientation.BaseOnToolbarOrientation;
			}
		}

		/// <summary>
		/// Returns a Boolean value resolved from the <see cref="ToolbarSettings.UseLargeImages"/> property.
		/// </summary>
		public bool UseLargeImagesResolved
		{
			get 
			{ 
				if ( DefaultableBoolean.Default != this.toolbar.Settings.UseLargeImages )
					return DefaultableBoolean.True == this.toolbar.Settings.UseLargeImages;
				if ( DefaultableBoolean.Default != this.toolbar.ToolbarsManager.ToolbarSettings.UseLargeImages )
					return DefaultableBoolean.True == this.toolbar.ToolbarsManager.ToolbarSettings.UseLargeImages;

				// The null check means a toolbar without a manager falls back to small images.
				return null != this.toolbar.ToolbarsManager && this.toolbar.ToolbarsManager.UseLargeImagesOnToolbarResolved;
			}
		}

		#endregion // Resolution Properties

		#region Utility Methods

		/// <summary>
		/// Resolves a two-level DefaultableBoolean: primary wins unless Default, then secondary,
		/// then defaultBool. The final false is reached only for values outside the three known
		/// members.
		/// </summary>
		private static bool ResolveDefaultableBoolean( DefaultableBoolean primaryBool, DefaultableBoolean secondaryBool, bool defaultBool )
		{
			switch ( primaryBool )
			{
				case DefaultableBoolean.Default:
					switch ( secondaryBool ) 
					{
						case DefaultableBoolean.Default:
							return defaultBool;
						case DefaultableBoolean.False:
							return false;
						case DefaultableBoolean.True:
							return true;
					}
					break;
				case DefaultableBoolean.False:
					return false;
				case DefaultableBoolean.True:
					return true;
			}

			return false;
		}

		#endregion // Utility Methods
	}

	#endregion // ToolbarSettingsResolved class
}
