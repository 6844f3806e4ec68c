/*
 * Runs the life cycle of one drop-down menu: DropDown sizes the menu from MenuItems, gets a popup
 * from the abstract GetPopupControl and hands it to DropDownManager, and the close-up handler
 * registered there (OnPopupClosed) disposes the popup and resets state. While the menu is open,
 * keyboard input goes through ProcessNavigationKey and ProcessMnemonicHelper to ActivateMenuItem,
 * which scrolls through DoScroll by moving firstItemIndex. Two lazily created timers drive
 * repeated scrolling and the delayed expansion of menus that hide non-recently-used items. Sizing
 * depends on call order: OnPopupWidthChanged sets widthConstraint before
 * CalculateRequiredDropDownSize runs, and that calculation writes displayMoreItemsChevron, which
 * GetNonMenuItemHeight reads.
 */
#region Using directives

using System;
using System.Text;
using System.Collections;
using System.Diagnostics;

using System.Drawing;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Abstract base class from which all menu agents are derived.
	/// </summary>
	internal abstract class MenuAgentBase : SubObjectBase
	{
		/// <summary>
		/// Special delay value for ShowFullMenu. A delay of 0 and this value both show the full
		/// menu at once, but only this value also resizes the drop-down when no item has been
		/// activated yet.
		/// </summary>
		internal const int ShowFullMenusImmediately = -1;

		/// <summary>
		/// Auto drop-down delays in milliseconds, returned by AutoDropDownDelay: 500 for ordinary
		/// menus and 300 for submenus of the left application menu area under Office 2007
		/// resolution.
		/// </summary>
		internal const int AUTODROPDOWN_DELAY = 500;
		internal const int AUTODROPDOWN_APPLICATION_MENU_DELAY = 300;
		internal const int AUTODROPDOWN_APPLICATION_SPLIT_MENU_DELAY = 300;

		/// <summary>
		/// The scroll timer first fires after 100 ms. ScrollTimerExpired then drops the interval to
		/// 50 ms, so holding a scroll area scrolls faster after the first step.
		/// </summary>
		internal const int SCROLL_DELAY_INITIAL = 100;
		internal const int SCROLL_DELAY_SUBSEQUENT = 50;
		private UltraToolbarsManager toolbarsManager = null;
		private Control owningControlForDropDown = null;
		private PopupControlBase popupControl = null;
		private MenuItemsCollection menuItems = null;
		/// <summary>
		/// Kept in step with item activation by OnMenuItemActivated and OnMenuItemDeactivated. Null
		/// when no item is active.
		/// </summary>
		private MenuItemBase activeMenuItem = null;
		/// <summary>
		/// Created once and cached so that every drop-down registers, and can later unregister, the
		/// same delegate instance.
		/// </summary>
		private EventHandler closeUpEventHandler = null;
		/// <summary>
		/// The main shadow is created by CreateDropShadows. The supplemental shadow, placed by
		/// PositionSupplementalShadows, uses the exclusion rectangle and is only shown when the
		/// main one exists.
		/// </summary>
		private ShadowManager shadowManager = null;
		private ShadowManager shadowManagerSupplemental = null;
		private Timer scrollTimer = null;
		private Timer showFullMenusTimer = null;
		/// <summary>
		/// While this is ScrollNone, the next scroll timer tick stops the timer instead of
		/// scrolling.
		/// </summary>
		private ScrollDirection scrollDirection = ScrollDirection.ScrollNone;
		/// <summary>
		/// Index into MenuItems of the topmost item shown. It is reset to 0 by BeforeDropDown,
		/// ReInitialize and OnPopupClosed. Any nonzero value adds a scroll item's height in
		/// GetNonMenuItemHeight.
		/// </summary>
		private int firstItemIndex = 0; // first visible item
		/// <summary>
		/// Written as an out argument by CalculateSizeRequiredForMenuItems. It is true when a
		/// hidden, non-recently-used item lies at or after firstItemIndex.
		/// </summary>
		private bool displayMoreItemsChevron = false;
		/// <summary>
		/// Set once the full menu has been shown, either immediately or by the timer. It is cleared
		/// when the timer is restarted and when the popup closes.
		/// </summary>
		private bool showFullMenuTimerExpired = false;
		/// <summary>
		/// Set when an item is activated and cleared before each drop-down. When full menus are
		/// shown, false means the drop-down is resized, while true means its elements are only
		/// repainted.
		/// </summary>
		private bool menuItemsActivated = false;
		private bool dropDownHidden = false;
		/// <summary>
		/// True only during the synchronous part of a non-delayed DropDown. The previous value is
		/// restored in a finally block, so nested calls keep the outer state.
		/// </summary>
		private bool isOpening = false;
		private GrabHandleLocation grabHandleLocation;
		/// <summary>
		/// Zero means no constraint, and GetWidthConstraint then returns int.MaxValue. Otherwise it
		/// holds the popup width minus the side strip and the left and right borders.
		/// </summary>
		private int widthConstraint;
		private DropDownManager.AutoCloseUpDelegate autoCloseUpHandler;
		/// <summary>
		/// Created in DropDown when a mini toolbar is requested, and unlinked from the popup in
		/// OnPopupClosed.
		/// </summary>
		private MiniToolbarWindow associatedMiniToolbarWindow;

		/// <summary>
		/// Only stores the manager. MenuItems, the timers and the popup are all created on demand
		/// later.
		/// </summary>
		internal MenuAgentBase( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;
		}

		#region Abstract members

		internal abstract Infragistics.Win.AppStyling.UIRole UIRole
		{
			get;
		}

		/// <summary>
		/// Called once per immediate DropDown, after the first width constraint is set. The result
		/// is stored in PopupControl and disposed in OnPopupClosed.
		/// </summary>
		protected internal abstract PopupControlBase GetPopupControl();

		protected internal abstract void ResolveMenuAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context );

		#endregion // Abstract members

		/// <summary>
		/// virtual method to dispose all owned objects.  Instead of attempting to override the 
		/// Dispose() method.
		/// </summary>
		protected override void OnDispose()
		{
			// Shadows are destroyed first. Each timer is disabled and its Tick handler detached
			// before disposal, so no further tick reaches this agent. Detaching with a new
			// delegate works because delegates compare equal by target and method.
			base.OnDispose();

			// dispose dropdown shadows
			this.DestroyDropShadows( );
			
			if ( null != scrollTimer )
			{
				scrollTimer.Enabled = false;
				scrollTimer.Tick -= new System.EventHandler( this.ScrollTimerExpired );
				scrollTimer.Dispose();
				scrollTimer = null;
			}

			if ( null != showFullMenusTimer )
			{
				showFullMenusTimer.Enabled = false;
				showFullMenusTimer.Tick -= new System.EventHandler( this.ShowFullMenusTimerExpired );
				showFullMenusTimer.Dispose();
				showFullMenusTimer = null;
			}
		}


		#region ActiveMenuItem

		internal MenuItemBase ActiveMenuItem
		{
			get
			{
				return this.activeMenuItem;
			}
		}

		#endregion // ActiveMenuItem

		#region AllowCreatePopupToolbar

		internal virtual bool AllowCreatePopupToolbar
		{
			get
			{
				return true;
			}
		}

		#endregion // AllowCreatePopupToolbar

		#region AllowResizeResolved

		internal bool AllowResizeResolved
		{
			get
			{
				// A menu in the left application menu area is never resizable, even when a
				// subclass allows resizing.
				return this.AllowResize && !this.IsParentLeftApplicationMenu;
			}
		}

		#endregion // AllowResizeResolved

		#region AutoDropDownDelay

		internal int AutoDropDownDelay
		{
			get
			{
				// Shorter delays apply only under Office 2007 resolution, and only for a popup
				// tool in the left application menu area. A segmented drop-down arrow picks the
				// split-menu delay. Every other case gets 500 ms.
				if ( this.ToolbarsManager.EnforceOffice2007Resolution )
				{
					if ( null != this.PopupTool && this.IsParentLeftApplicationMenu )
					{
						return this.PopupTool.DisplayDropDownArrowSegmented
							? MenuAgentBase.AUTODROPDOWN_APPLICATION_SPLIT_MENU_DELAY
							: MenuAgentBase.AUTODROPDOWN_APPLICATION_MENU_DELAY;
					}
				}

				return AUTODROPDOWN_DELAY;
			}
		}
		#endregion AutoDropDownDelay

		#region DefaultContext

		internal object DefaultContext
		{
			get
			{
				// Passed as the context in ProcessNavigationKey when no item is active, so
				// context-based overrides can tell that case apart from an item context.
				return this;
			}
		}

		#endregion // DefaultContext

		#region DropDownRect

		internal Rectangle DropDownRect
		{
			get
			{
				// DropDownManager keeps drop-down state keyed by the owning control, so this needs
				// OwningControlForDropDown to have been set by DropDown.
				return DropDownManager.GetDropDownScreenRect( this.OwningControlForDropDown );
			}
		}

		#endregion // DropDownRect

		#region DropDownBorderSides

		internal virtual Border3DSide DropDownBorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}

		#endregion // DropDownBorderSides

		#region DropDownBorderStyle

		internal virtual UIElementBorderStyle DropDownBorderStyle
		{
			get
			{
				// Office 2007 uses rounded borders, the other non-Office 2000 styles use solid
				// borders, and Office 2000 uses raised borders. The result feeds
				// CalculateBorderWidths in every size calculation.
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 )
					return UIElementBorderStyle.Rounded1;

				return this.ToolbarsManager.IsNonOffice2000Style ? UIElementBorderStyle.Solid : UIElementBorderStyle.Raised;
			}
		}

		#endregion // DropDownBorderStyle

		#region GrabHandleLocation

		internal GrabHandleLocation GrabHandleLocation
		{
			get
			{
				return this.grabHandleLocation;
			}
		}

		#endregion // GrabHandleLocation

		#region IsCloseUpPending

		internal bool IsCloseUpPending
		{
			get
			{
				// Closing is left pending when CloseDropDown is called with a delay. Without a
				// manager this reports false.
				return null != this.ToolbarsManager && this.ToolbarsManager.DropdownCloseupManager.IsCloseUpPending( this );
			}
		}

		#endregion // IsCloseUpPending

		#region IsDropDownHidden

		internal bool IsDropDownHidden
		{
			get
			{
				return this.dropDownHidden;
			}
		}

		#endregion // IsDropDownHidden

		#region IsDropdownPending

		internal bool IsDropdownPending
		{
			get
			{
				return null != this.ToolbarsManager && this.ToolbarsManager.DropdownCloseupManager.IsDropdownPending( this );
			}
		}

		#endregion // IsDropdownPending

		#region IsOpen

		internal bool IsOpen
		{
			get
			{
				// A null popup means the menu has never opened, has closed (OnPopupClosed clears
				// the popup) or failed to open. This check comes before DropDownManager is
				// queried.
				if ( null == this.popupControl )
					return false;

				return DropDownManager.IsDroppedDown( this.OwningControlForDropDown );
			}
		}

		#endregion // IsOpen

		#region IsParentLeftApplicationMenu

		internal bool IsParentLeftApplicationMenu
		{
			get
			{
				// True only for a popup tool whose owning application menu area is the left area.
				// This one test switches sizing, resizing, delays and icon area colours to fixed
				// behaviour.
				return null != this.PopupTool && this.PopupTool.OwningApplicationMenuArea is ApplicationMenuLeftArea;
			}
		}

		#endregion // IsParentLeftApplicationMenu

		#region IsOpening

		internal bool IsOpening
		{
			get
			{
				return this.isOpening;
			}
		}

		#endregion // IsOpening

		#region IsShowFullMenuTimerExpired

		internal bool IsShowFullMenuTimerExpired
		{
			get
			{
				return this.showFullMenuTimerExpired;
			}
		}

		#endregion // IsShowFullMenuTimerExpired

		#region MenuItems

		internal MenuItemsCollection MenuItems
		{
			get
			{
				// Created on first access, and the agent subscribes to the collection's
				// property-change notifications at that moment. HasMenuItems reads the field
				// directly so it does not create the collection.
				if ( null == this.menuItems )
				{
					this.menuItems = new MenuItemsCollection( this );
					this.menuItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.menuItems;
			}
		}

		#endregion // MenuItems

		#region MenuItemsActivated

		internal bool MenuItemsActivated
		{
			get
			{
				return this.menuItemsActivated;
			}
			set
			{
				this.menuItemsActivated = value;
			}
		}

		#endregion // MenuItemsActivated

		#region Metrics

		internal PopupMenuMetrics Metrics
		{
			get
			{
				return this.ToolbarsManager.Metrics;
			}
		}

		#endregion // Metrics

		#region OwningControlForDropDown

		internal Control OwningControlForDropDown
		{
			get
			{
				return this.owningControlForDropDown;
			}
			set
			{
				this.owningControlForDropDown = value;
			}
		}

		#endregion // OwningControlForDropDown

		#region PopupControl

		protected internal PopupControlBase PopupControl
		{
			get
			{
				return this.popupControl;
			}
			set
			{
				this.popupControl = value;
			}
		}

		#endregion // PopupControl

		#region ShowFullMenuDelayShort

		internal int ShowFullMenuDelayShort
		{
			get
			{
				// The long delay is ten times the manager's delay. For example, 500 gives 5000 ms.
				// The long delay is used after a drop-down shows the chevron and when keys are
				// pressed while menus are not yet full.
				return this.ToolbarsManager.ShowFullMenusDelay;
			}
		}

		#endregion // ShowFullMenuDelayShort

		#region ShowFullMenuDelayLong

		internal int ShowFullMenuDelayLong
		{
			get
			{
				return this.ShowFullMenuDelayShort * 10;
			}
		}

		#endregion // ShowFullMenuDelayLong

		#region ShowFullMenusTimer

		private Timer ShowFullMenusTimer
		{
			get
			{
				// Created disabled on first access. CancelPendingFullMenuDisplay and
				// DeactivateTimers test the field instead, so they never create a timer just to
				// stop it.
				if ( this.showFullMenusTimer == null )
				{
					this.showFullMenusTimer = Utilities.CreateTimer( );
					this.showFullMenusTimer.Enabled = false;
					this.showFullMenusTimer.Tick += new System.EventHandler( this.ShowFullMenusTimerExpired );
				}

				return this.showFullMenusTimer;
			}
		}

		#endregion // ShowFullMenusTimer

		#region ScrollTimer

		private Timer ScrollTimer
		{
			get
			{
				// Created on first access, disabled, with ScrollTimerExpired attached.
				// StartScrollHelper enables it.
				if ( this.scrollTimer == null )
				{
					this.scrollTimer = Utilities.CreateTimer( );
					this.scrollTimer.Enabled = false;
					this.scrollTimer.Tick += new System.EventHandler( this.ScrollTimerExpired );
				}

				return this.scrollTimer;
			}
		}

		#endregion // ScrollTimer

		#region ToolbarsManager

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.toolbarsManager;
			}
		}

		#endregion // ToolbarsManager

		#region VisibleMenuItemCount

		internal int VisibleMenuItemCount
		{
			get
			{
				// Counts the items a hiding menu shows. When hiding is off this equals
				// MenuItems.Count. For example, 5 items of which 2 are recently used give 2 while
				// hiding is on.
				int count = 0;

				foreach ( MenuItemBase item in this.MenuItems )
				{
					if ( !this.HideNonRecentlyUsedItems || item.RecentlyUsed )
						count++;
				}

				return count;
			}
		}

		#endregion // VisibleMenuItemCount

		#region AllowResize

		protected internal virtual bool AllowResize
		{
			get
			{
				return false;
			}
		}

		#endregion // AllowResize

		#region AllowTearaway

		protected internal virtual bool AllowTearaway
		{
			get
			{
				return false;
			}
		}

		#endregion // AllowTearaway

		#region AreTransitionsEnabled

		internal virtual bool AreTransitionsEnabled
		{
			get
			{
				// True only when the manager's resolved transition areas include the MenuItems
				// flag. It is false without a manager.
				return this.toolbarsManager != null &&
					( this.toolbarsManager.TransitionAreasResolved &
					ToolbarTransitionAreas.MenuItems ) != 0;
			}
		}

		#endregion // AreTransitionsEnabled

		#region BumpedToolsToolbar

		protected internal virtual UltraToolbar BumpedToolsToolbar
		{
			get
			{
				return null;
			}
		}

		#endregion // BumpedToolsToolbar

		#region CanResize

		protected internal virtual bool CanResize
		{
			get
			{
				return true;
			}
		}

		#endregion // CanResize

		#region ContainedControl

		protected internal virtual Control ContainedControl
		{
			get
			{
				return null;
			}
		}

		#endregion // ContainedControl

		#region DrawInterruptedBorders

		protected internal virtual bool DrawInterruptedBorders
		{
			get
			{
				return false;
			}
		}

		#endregion // DrawInterruptedBorders

		#region DropDownRoundedCorners

		internal virtual Corners DropDownRoundedCorners
		{
			get
			{
				// Returns no rounded corners (0) for every style except Office 2007.
				bool isStyle2007 = ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 );

				if ( !isStyle2007 )
					return 0;

				return Corners.All;
			}
		}

		#endregion // DropDownRoundedCorners

		#region EnforceIsVisibleOnMenus

		protected internal virtual bool EnforceIsVisibleOnMenus
		{
			get
			{
				return true;
			}
		}

		#endregion // EnforceIsVisibleOnMenus

		#region ExclusionRect

		protected internal virtual Rectangle ExclusionRect
		{
			get
			{
				// Both accessors go through DropDownManager, keyed by the owning control, so they
				// describe the currently shown drop-down.
				return DropDownManager.GetExclusionScreenRect( this.OwningControlForDropDown );
			}
			set
			{
				DropDownManager.SetExclusionScreenRect( this.OwningControlForDropDown, value );
			}
		}

		#endregion // ExclusionRect

		#region HideNonRecentlyUsedItems

		protected internal virtual bool HideNonRecentlyUsedItems
		{
			get
			{
				return this.ToolbarsManager.HideNonRecentlyUsedItems;
			}
		}

		#endregion // HideNonRecentlyUsedItems

		#region IsControlContainer

		protected internal virtual bool IsControlContainer
		{
			get
			{
				return false;
			}
		}

		#endregion // IsControlContainer

		#region IsMenuAnimationActive

		protected internal virtual bool IsMenuAnimationActive
		{
			get
			{
				return true;
			}
			// In this class the getter always reports true and the setter discards its value.
			set
			{
			}
		}

		#endregion // IsMenuAnimationActive

		#region IsSideStripVisible

		protected internal virtual bool IsSideStripVisible
		{
			get
			{
				return false;
			}
		}

		#endregion // IsSideStripVisible

		#region OkToDropDown

		protected internal virtual bool OkToDropDown
		{
			get
			{
				// A menu with no items never opens. DropDown returns without doing anything.
				return this.MenuItems.Count > 0;
			}
		}

		#endregion // OkToDropDown

		#region PopupStyle

		protected internal virtual PopupStyle PopupStyle
		{
			get
			{
				return PopupStyle.Menu;
			}
		}

		#endregion // PopupStyle

		#region PopupTool

		protected internal virtual PopupToolBase PopupTool
		{
			get
			{
				return null;
			}
		}

		#endregion // PopupTool

		#region SideStripImagePadding

		protected internal virtual int SideStripImagePadding
		{
			get
			{
				return 0;
			}
		}

		#endregion // SideStripImagePadding

		#region SideStripText

		protected internal virtual string SideStripText
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion // SideStripText

		#region SideStripWidth

		protected internal virtual int SideStripWidth
		{
			get
			{
				return 0;
			}
		}

		#endregion // SideStripWidth

		#region ShowDropShadows

		protected virtual bool ShowDropShadows
		{
			get
			{
				return this.ToolbarsManager.ShowMenuShadowsResolved;
			}
		}

		#endregion // ShowDropShadows

		#region ShowSupplementalDropShadows

		protected virtual bool ShowSupplementalDropShadows
		{
			get
			{
				return this.ShowDropShadows;
			}
		}

		#endregion // ShowSupplementalDropShadows

		#region TearawayTool

		protected internal virtual TearawayToolBase TearawayTool
		{
			get
			{
				return null;
			}
		}

		#endregion // TearawayTool


		#region ActivateMenuItem

		/// <summary>
		/// The previous item is deactivated only when it is still in a collection and differs from
		/// the new item. After activating, the view scrolls until the item is visible. Scrolling up
		/// only moves firstItemIndex, so the elements are dirtied once after the loop. Scrolling
		/// down depends on element positions read by GetLastItemIndex, so the layout is rebuilt
		/// after every step. The loop stops when a step leaves the first index unchanged. Key tips
		/// are refreshed because items have moved.
		/// </summary>
		internal void ActivateMenuItem( MenuItemBase item )
		{
			if ( null != this.activeMenuItem && null != this.activeMenuItem.ParentCollection && this.activeMenuItem != item )
				this.activeMenuItem.Deactivate( );

			if ( null != item.ParentCollection )
			{
				item.Activate( );

				//if not visible, then scroll approriately and force an IsVisible 
				if ( item.Index < this.GetFirstItemIndex( item ) )
				{
					// Example: with firstItemIndex 3, activating item 1 scrolls to 2 (item 1 still
					// lies above), then to 1, and the loop ends when 1 is no longer below the
					// first index.
					while ( item.Index < this.GetFirstItemIndex( item ) )
					{
						this.DoScroll( false, true, item );
					}

					this.PopupControl.ControlElement.DirtyChildElements( true );

					if ( null != this.ToolbarsManager && this.ToolbarsManager.AreKeyTipsShown )
					{
						this.PopupControl.ControlElement.VerifyChildElements( );
						this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
					}				
				}
				else
				{
					int lastItemIndex = this.GetLastItemIndex( item );
					if ( item.Index > lastItemIndex )
					{
						for ( ; item.Index > lastItemIndex; lastItemIndex = this.GetLastItemIndex( item ) )
						{
							int firstItemIndex = this.GetFirstItemIndex( item );
							this.DoScroll( true, true, item );

							if ( firstItemIndex == this.GetFirstItemIndex( item ) )
								break;

							this.PopupControl.ControlElement.DirtyChildElements( true );
							this.PopupControl.ControlElement.VerifyChildElements( true );
						}

						if ( null != this.ToolbarsManager && this.ToolbarsManager.AreKeyTipsShown )
							this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
					}
				}
			}

		}

		#endregion // ActivateMenuItem

		#region CalculateRequiredDropDownSize

		/// <summary>
		/// Convenience overload that returns only the preferred size.
		/// </summary>
		internal Size CalculateRequiredDropDownSize()
		{
			Size actualMinSize, preferredMinSize, preferredSize, maxSize;
			this.CalculateRequiredDropDownSize( out actualMinSize, out preferredMinSize, out preferredSize, out maxSize );

			return preferredSize;
		}

		/// <summary>
		/// For the left application menu area all four sizes are the same fixed size. It is the
		/// right tool area minus 5 by 3 pixels, grown in height to fit the tallest visible item
		/// plus non-item chrome. For example, a 300x400 area, a tallest item of 420 and chrome of
		/// 10 give 297x430. Any other menu measures its items, then adds side strip, border and
		/// padding widths plus padding and non-item heights to each of the four sizes.
		/// </summary>
		internal virtual void CalculateRequiredDropDownSize( out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{
			if ( this.IsParentLeftApplicationMenu )
			{
				Rectangle displayRect = this.ToolbarsManager.Ribbon.ApplicationMenu.ToolAreaRight.DisplayRect;
				Size menuItemSize = displayRect.Size;
				menuItemSize.Height	-= 5;
				menuItemSize.Width	-= 3;

                // Although the list of MRUs is not displayed in Office2007 style,
                // we still need to compute the max height based on the height of the MenuItems
                //
                int desiredHeight = 0;
                foreach (MenuItemBase item in this.MenuItems)
                    if ( !this.HideNonRecentlyUsedItems || item.RecentlyUsed )
                        desiredHeight = Math.Max(desiredHeight, item.AllowResize ? item.MinimumSize.Height : item.Size.Height);

                desiredHeight += this.GetNonMenuItemHeight();

                menuItemSize.Height = Math.Max(menuItemSize.Height, desiredHeight);

				maxSize = 
				preferredSize = 
				preferredMinSize = 
				minSize = 
					menuItemSize;

				return;
			}

			Debug.Assert( this.MenuItems != null );

			// BeginGraphicsCaching is paired with EndGraphicsCaching in a finally block, so the
			// cache is released even if measuring throws.
			try
			{
				DrawUtility.BeginGraphicsCaching( );

				// This call must run before GetNonMenuItemHeight below, because it writes the
				// displayMoreItemsChevron field that the height calculation reads.
				this.CalculateSizeRequiredForMenuItems( this.MenuItems, this.firstItemIndex,
					out this.displayMoreItemsChevron, out minSize, out preferredMinSize, out preferredSize, out maxSize );

				Size dropDownBorderSize = new Size( );
				dropDownBorderSize.Height += 2 * this.Metrics.PaddingAroundMenuitem;

				UIElementBorderWidths widths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );

				if ( this.IsSideStripVisible )
					dropDownBorderSize.Width += this.SideStripWidth;              // back panel

				dropDownBorderSize.Width += ( widths.Left + widths.Right );      // border
				dropDownBorderSize.Width += 2 * this.Metrics.PaddingAroundMenuitem;  // min padding

				dropDownBorderSize.Height += this.GetNonMenuItemHeight();

				minSize = ToolbarsManagerUtilities.AddSizesWithoutOverflow( minSize, dropDownBorderSize );
				preferredMinSize = ToolbarsManagerUtilities.AddSizesWithoutOverflow( preferredMinSize, dropDownBorderSize );
				preferredSize = ToolbarsManagerUtilities.AddSizesWithoutOverflow( preferredSize, dropDownBorderSize );
				maxSize = ToolbarsManagerUtilities.AddSizesWithoutOverflow( maxSize, dropDownBorderSize );
			}
			finally
			{
				DrawUtility.EndGraphicsCaching( );
			}
		}

		/// <summary>
		/// Width is measured over all visible items from index 0, so scrolling does not change the
		/// width. The first resizable item is left out of the maximum width because its width is
		/// applied separately. Height is summed only from firstItemIndex on, plus separator
		/// heights. Hidden items are skipped there and turn on the chevron. For a resizable item,
		/// each size swaps the item's cached height for its height at that size. For example, a sum
		/// of 100 with a cached height of 40 and a minimum of 20 gives a minimum height of 80.
		/// </summary>
		internal void CalculateSizeRequiredForMenuItems( MenuItemsCollection menuItems, int firstItemIndex,
			out bool displayMoreItemsChevron, out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{

			// calculate width needed for tools
			int maxRequiredMenuItemWidth = 0;
			int visibleMenuItemCount = 0;
			MenuItemBase resizableMenuItem = null;
			Size resizableMenuItemCachedSize = Size.Empty;

			for ( int index = 0; index < menuItems.Count; ++index )
			{
				MenuItemBase item = menuItems[index];

				if ( this.HideNonRecentlyUsedItems && !item.RecentlyUsed )
				{
					continue;
				}

				++visibleMenuItemCount;
				Size cachedSize = item.CachedSize;
                cachedSize.Width += 2 * item.Padding.Width;
                
                // Only the first resizable visible item is tracked, and only when the agent itself
                // allows resizing. Any further resizable items count as ordinary widths.
                if ( null == resizableMenuItem && item.AllowResize && this.AllowResizeResolved )
				{
					resizableMenuItem = item;
					resizableMenuItemCachedSize = cachedSize;
				}
				else
					maxRequiredMenuItemWidth = Math.Max( maxRequiredMenuItemWidth, cachedSize.Width );
			}

			// if no visible items, then width reverts to max preferred width
			if ( 0 == visibleMenuItemCount )
			{
				for ( int index = 0; index < menuItems.Count; ++index )
				{
					MenuItemBase item = menuItems[index];
					Size cachedSize = item.CachedSize;
					cachedSize.Width += 2 * item.Padding.Width;

					maxRequiredMenuItemWidth = Math.Max( maxRequiredMenuItemWidth, cachedSize.Width );
				}

			}

			// calculate height needed for menu items
			displayMoreItemsChevron = false;
			Size menuItemSize = new Size( );

			for ( int index = firstItemIndex; index < menuItems.Count; ++index )
			{
				MenuItemBase item = menuItems[index];

				if ( this.HideNonRecentlyUsedItems && !item.RecentlyUsed )
				{
					displayMoreItemsChevron = true;
					continue;
				}

				Size cachedSize = item.CachedSize;
				cachedSize.Height += 2 * item.Padding.Height;
				menuItemSize.Height += cachedSize.Height;

				if ( item.IsFirstInGroupResolved )
					menuItemSize.Height += this.Metrics.MenuitemSeparatorHeight;
			}

			menuItemSize.Width = maxRequiredMenuItemWidth;

			if ( this.AllowResizeResolved && null != resizableMenuItem )
			{
				preferredMinSize = minSize = maxSize = preferredSize = menuItemSize;

				Size max = resizableMenuItem.MaximumSize;
				Size min = resizableMenuItem.MinimumSize;
				Size actualMin = resizableMenuItem.PreferredMinimumSize;
				Size sz = resizableMenuItem.PreferredSize;

				preferredSize.Width = Math.Max( preferredSize.Width, sz.Width );
				// The preferred height uses the item's required height at the preferred width, so
				// a wider preferred size can lower the height.
				preferredSize.Height += resizableMenuItem.GetRequiredHeight( preferredSize.Width ) - resizableMenuItemCachedSize.Height;

				maxSize.Width = Math.Max( preferredSize.Width, max.Width );
				maxSize.Height += max.Height - resizableMenuItemCachedSize.Height;

				minSize.Width = Math.Max( menuItemSize.Width, min.Width );
				minSize.Height += min.Height - resizableMenuItemCachedSize.Height;

				preferredMinSize.Width = Math.Max( menuItemSize.Width, actualMin.Width );
				preferredMinSize.Height += actualMin.Height - resizableMenuItemCachedSize.Height;

			}
			else
				preferredMinSize = minSize = maxSize = preferredSize = menuItemSize;

		}


		#endregion // CalculateRequiredDropDownSize

		#region CancelPendingDropDown

		internal void CancelPendingDropDown()
		{
			this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this );
		}

		#endregion // CancelPendingDropDown

		#region CancelPendingDropDowns

		/// <summary>
		/// Cancels queued drop-downs of every popup tool in the collection. MenuAgent is read only
		/// after IsMenuAgentCreated reports true, so no agent is created just to cancel it.
		/// </summary>
		internal static void CancelPendingDropDowns( MenuItemsCollection menuItems )
		{
			foreach ( MenuItemBase item in menuItems )
			{
				PopupToolBase popupTool = null;

				if ( null != item.Tool )
					popupTool = item.Tool as PopupToolBase;

				if ( null != popupTool && popupTool.IsMenuAgentCreated )
					popupTool.MenuAgent.CancelPendingDropDown( );
			}
		}

		#endregion // CancelPendingDropDowns	
    
		#region CancelPendingFullMenuDisplay

		internal void CancelPendingFullMenuDisplay()
		{
			// Tests the field so that cancelling never creates the timer.
			if ( null != this.showFullMenusTimer )
				this.ShowFullMenusTimer.Enabled = false;
		}

		#endregion // CancelPendingFullMenuDisplay

		#region CancelPendingSubmenuDropDowns

		internal virtual void CancelPendingSubmenuDropDowns()
		{
			CancelPendingDropDowns( this.MenuItems );

		}

		#endregion // CancelPendingSubmenuDropDowns

		#region CloseOpenSubmenuTools

		/// <summary>
		/// Closes the drop-downs of all items except the excluded one, using Equals to compare. A
		/// null exclusion closes every item.
		/// </summary>
		internal virtual void CloseOpenSubmenuTools( MenuItemBase excludeMenuItem, bool delay )
		{
			foreach ( MenuItemBase item in this.MenuItems )
			{
				if ( null == excludeMenuItem ||
					!item.Equals( excludeMenuItem ) )
				{
					item.CloseDropDown( delay );
				}
			}
		}

		#endregion // CloseOpenSubmenuTools

		#region CloseDropDown

		/// <summary>
		/// Does nothing unless open. While the manager is in edit mode, editing is force-exited and
		/// the close is always queued through DropdownCloseupManager instead of happening at once.
		/// An immediate close needs an owning control.
		/// </summary>
		internal void CloseDropDown( bool delay )
		{
			if ( !this.IsOpen )
				return;

			// We don't want to close the mouse capture while we're editing
			// an ultracombo within the dropdown, however we do want to close
			// the dropdown to ensure at run-time that no combo dropdowns
			// remain visible.
			//
			if (null != this.toolbarsManager && this.ToolbarsManager.IsInEditMode)
			{
				this.ToolbarsManager.ForceExitEditMode(false);
				delay = true;
			}

			if ( delay )
			{
				this.ToolbarsManager.DropdownCloseupManager.AddCloseupRequest(this);
			}
			else
			{
				if ( null != this.OwningControlForDropDown )
					DropDownManager.CloseDropDown( this.OwningControlForDropDown );
			}
		}

		#endregion // CloseDropDown

		#region DoScroll

		/// <summary>
		/// Reads the first index for the context, scrolls one step and writes the index back, so
		/// overrides of Get/SetFirstItemIndex keep separate positions per context.
		/// </summary>
		internal virtual void DoScroll( bool scrollDown, bool selectableItemsOnly, object context )
		{
			int firstItemIndex = this.GetFirstItemIndex( context );

			DoScrollHelper( scrollDown, selectableItemsOnly, this.GetMenuItems(context), this.ScrollTimer, this.HideNonRecentlyUsedItems, ref firstItemIndex );
			
			this.SetFirstItemIndex( context, firstItemIndex );
		}

		/// <summary>
		/// Moves the first visible index one step. Down moves to the next visible item, or the next
		/// selectable one when requested. If there is no next item the index stays the same, which
		/// ActivateMenuItem uses to stop. Up moves to the previous item only if another item still
		/// lies before it. Otherwise it jumps to 0, so a single hidden item is never left above.
		/// Reaching 0 stops the scroll timer.
		/// </summary>
		internal static void DoScrollHelper( bool scrollDown, bool selectableItemsOnly, 
			MenuItemsCollection menuItems, Timer scrollTimer, bool hideNonRecentlyUsedItems, ref int firstItemIndex )
		{
			MenuItemBase current = menuItems[firstItemIndex];

			// If the collection yields no item at the current index, the index is left unchanged.
			if ( null == current )
				return;

			if ( scrollDown )
			{
				MenuItemBase visibleOrSelectableItem =
					menuItems.GetNextMenuItem( current, selectableItemsOnly,
					hideNonRecentlyUsedItems,
					false );
				if ( null != visibleOrSelectableItem )
					firstItemIndex = visibleOrSelectableItem.Index;
			}
			else
			{
				MenuItemBase visibleOrSelectableItem =
					menuItems.GetPreviousMenuItem( current, selectableItemsOnly,
					hideNonRecentlyUsedItems,
					false );
				firstItemIndex = 0;
				if ( ( null != visibleOrSelectableItem ) &&
					( null != menuItems.GetPreviousMenuItem( visibleOrSelectableItem, selectableItemsOnly, hideNonRecentlyUsedItems, false ) ) )
				{
					firstItemIndex = visibleOrSelectableItem.Index;
				}

				if ( firstItemIndex < 1 )
					scrollTimer.Enabled = false;
			}
		}


		#endregion // DoScroll

		#region DropDown

		/// <summary>
		/// Overload with an undefined split-monitor action and no mini toolbar.
		/// </summary>
		internal void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
			this.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, SplitMonitorAction.Undefined );
		}

		internal void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, SplitMonitorAction splitMonitorAction )
		{
			this.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, splitMonitorAction, false);
		}

		/// <summary>
		/// Checks come first: a disabled manager or a disposed control returns silently, and a null
		/// control throws. An already open menu is never reopened; it is only closed when
		/// closeIfAlreadyOpen asks for it. A delayed call queues every argument as a request. An
		/// immediate call cancels this agent's queued request so it cannot reopen the menu later.
		/// Sizing then runs in this order: width constraint, popup creation, constraint from the
		/// real popup width, required sizes, placement, and finally the actual drop.
		/// </summary>
		internal void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, SplitMonitorAction splitMonitorAction, bool showMiniToolbar )
		{
			if ( !this.ToolbarsManager.Enabled )
				return;

			if ( null == owningControl )
				throw new NullReferenceException( SR.GetString( "LE_V2_Exception_28" ) );

			if ( owningControl.Disposing || owningControl.IsDisposed )
				return;

            // Close the popup if the agent is open and the 'closeIfAlreadyOpen' parameter is true.
            if ( this.IsOpen )
            {
                if (closeIfAlreadyOpen)
                    DropDownManager.CloseDropDown(owningControl);
                
                return;
            }

			if ( !this.OkToDropDown )
				return;

            DropDownRequest dropDownRequest;

			if ( delay )
			{
                dropDownRequest = new DropDownRequest( this, owningControl, point, exclusionRect, dropDownPosition, closeIfAlreadyOpen, alignRight, autocloseDropdown, splitMonitorAction, showMiniToolbar);
				this.ToolbarsManager.DropdownCloseupManager.AddDropdownRequest( dropDownRequest );
			}
			else
			{
				this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this );
				
				bool cancel = false;
				// BeforeDropDown runs before any sizing because it resets firstItemIndex and the
				// activation flag, and an override may cancel the drop-down here.
				this.BeforeDropDown( ref cancel );

				if ( cancel )
					return;

				#region Calculate MiniToolbar Width

				// Calculate the width of the minitoolbar window if one is to be
				// displayed
				//
				int minitoolbarWidth = 0;
				// The mini toolbar window is created before sizing, because its width becomes the
				// lower bound for all four popup widths.
				this.associatedMiniToolbarWindow = null;

				if ( showMiniToolbar )
				{
					// To allow the active tool to be a popuptoolbase and have it popup a minitoolbar
					// we need to determine the source control from which to get the context
					// Since the control could be null (meaning it's a main menutool), default to null.
					//
					Control sourceControl = null;
					PopupToolAgentBase popupAgent = this as PopupToolAgentBase;

					if (popupAgent != null)
						sourceControl = popupAgent.SourceControl;

					this.associatedMiniToolbarWindow = this.ToolbarsManager.MiniToolbar.CreateMiniToolbarWindow(Point.Empty, false, true, this.PopupTool, sourceControl);
					if ( this.associatedMiniToolbarWindow != null )
						minitoolbarWidth = this.associatedMiniToolbarWindow.Width;
						
				}

				#endregion // Calculate MiniToolbar Width

				bool wasOpening = this.isOpening;
				this.isOpening = true;
				// Restore the isOpening flag if any exceptions are thrown at any
				// point during the execution and we are returning back from
				// the method.
				// 
				try
				{
					// Stored before the popup is created, so IsOpen, ExclusionRect and
					// DropDownRect, which are keyed by this control, refer to it from here on.
					this.owningControlForDropDown = owningControl;

					DropDownRepositionInfo repositionInfo = new DropDownRepositionInfo( splitMonitorAction );
					// Shadow space is reserved only when drop shadows will be shown.
					repositionInfo.LeaveRoomForShadows = this.ShowDropShadows;

					// calculate popup width
					int width = DropDownManager.CalculateDropRect(
						exclusionRect,
						new Rectangle( point.X, point.Y, short.MaxValue, short.MaxValue ),
						owningControl,
						alignRight,
						dropDownPosition,
						repositionInfo ).Width;

					this.OnPopupWidthChanged( width );

					this.PopupControl = this.GetPopupControl();
					PopupControlBase popupControl = this.PopupControl;
					// The constraint is reset to the real popup's width, which may differ from the
					// space available.
					this.OnPopupWidthChanged( popupControl.Width );

					Size actualMinSize, preferredMinSize, size, maxSize;
					this.CalculateRequiredDropDownSize( out actualMinSize, out preferredMinSize, out size, out maxSize );

					// The popup must be at least as wide as the mini toolbar.
					// 
					actualMinSize.Width = Math.Max( minitoolbarWidth, actualMinSize.Width );
					preferredMinSize.Width = Math.Max( minitoolbarWidth, preferredMinSize.Width );
					size.Width = Math.Max( minitoolbarWidth, size.Width );
					maxSize.Width = Math.Max( minitoolbarWidth, maxSize.Width );

					popupControl.Size = size;
					repositionInfo.MinimumSize = actualMinSize;
					Rectangle actualPopupRect = DropDownManager.CalculateDropRect(
						exclusionRect,
						new Rectangle( point, size ),
						owningControl,
						alignRight,
						dropDownPosition,
						repositionInfo );

					// The preferred minimum is capped at the rectangle that actually fits. For
					// example, a 200x600 minimum and a 220x400 fit give 200x400.
					repositionInfo.MinimumSize = GetActualMinimumSize( preferredMinSize, actualPopupRect.Size );
					
					popupControl.MinimumDropDownSize = repositionInfo.MinimumSize;
                    popupControl.MaximumDropDownSize = maxSize;

					// Tell the deriving class that the dropdown is about to open.
					//
					this.DropDownBegin();

					// open the popup
					try
					{
						// Computed from the same inputs as the drop itself, so the grab handle
						// matches where the popup will appear.
						this.grabHandleLocation = DropDownManager.GetRequiredGrabHandleLocation(
							exclusionRect,
							new Rectangle( point, popupControl.InitialSize ),
							owningControl,
							alignRight,
							dropDownPosition,
							repositionInfo );

						// ClearExisting is false, so popups that are already open, such as parent
						// menus, stay open. Close-up is reported through CloseUpEventHandler, and
						// auto close-up clicks go to OnAutoCloseUpCallback.
						DropDownManager.DropDown( new DropDownManagerParameters(
							owningControl, popupControl,
							null, this.CloseUpEventHandler,
							exclusionRect, popupControl.InitialSize, point, alignRight )
							{
								ClearExisting = false,
								AutoCloseUp = autocloseDropdown, // dropDown
								IgnoreClicksInExclusionArea = true,
								DropDownPosition = dropDownPosition,
								EatMouseMessageOnAutoCloseup = false,
								RoundedCorners = this.DropDownRoundedCorners,
								AutoCloseUpHandler = this.AutoCloseUpHandler,
								RepositionInfo = repositionInfo
							} );

						// Also open up the minitoolbar if applicable
						if ( this.associatedMiniToolbarWindow != null )
						{
							// This should also set the parent of the window
							//
							this.associatedMiniToolbarWindow.AssociatedPopup = popupControl;
							
							// The mini toolbar is left-aligned with the popup as it was actually
							// placed.
							this.associatedMiniToolbarWindow.Left = actualPopupRect.X;

							// Compute the resolved drop-position based on the context, and NOT the popup
							//	Since the popup could flip above if not enough room on bottom and the 
							//	minitoolbar would look strange flipped below
							//
							Infragistics.Win.DropDownPosition resolvedDropPosition = DropDownManager.GetActualDropDownPosition( owningControl );
							Rectangle restrictRect = DropDownManager.CalculateRestrictToRect( exclusionRect,
								new Rectangle( point, popupControl.InitialSize ),
								owningControl,
								alignRight,
								dropDownPosition,
								repositionInfo );

							// Example: a popup from 300 to 500 with a toolbar 40 high and an
							// offset of 5 gives 505 below and 255 above. When the popup did not
							// open above, the toolbar goes above unless 255 is above the
							// restricting rectangle's top.
							int offsetY = this.associatedMiniToolbarWindow.MiniToolbar.OffsetFromContextMenu;
							int yBelow = actualPopupRect.Bottom + offsetY;
							int yAbove = actualPopupRect.Y - this.associatedMiniToolbarWindow.Height - offsetY;

							if ( resolvedDropPosition == DropDownPosition.Above )
							{
								// Use the restrictRect to ensure that even the miniToolbar (which can be
								// positioned to the right of the popup) is entirely onscreen.
								// 
								if ( yBelow + this.associatedMiniToolbarWindow.Height > restrictRect.Bottom )
									this.associatedMiniToolbarWindow.Top = yAbove;
								else
									this.associatedMiniToolbarWindow.Top = yBelow;
							}
							else
							{
								if ( yAbove < restrictRect.Top )
									this.associatedMiniToolbarWindow.Top = yBelow;
								else
									this.associatedMiniToolbarWindow.Top = yAbove;
							}							
							
							this.ToolbarsManager.MiniToolbar.ShowMiniToolbarWindow( this.associatedMiniToolbarWindow, false );
						}

						// mark as open
						this.dropDownHidden = false;

						// Repopulate the drop-down which will get it resized based
						// on the wrapable lines and max wrap limit.
						//
						popupControl.Update( );

						// Invoke AfterDropDown method after drop down has been displayed.
						//
						this.AfterDropDown();
					}
					catch
					{
						this.DropDownFailed();

						// Clear the popup control.
						//
						this.PopupControl = null;
					}
				}
				finally
				{
                    this.isOpening = wasOpening;
				}
			}
		}

		#region GetActualMinimumSize

		/// <summary>
		/// Takes the smaller of each dimension separately, so the minimum never exceeds the size
		/// the popup really got.
		/// </summary>
		private static Size GetActualMinimumSize( Size preferredMinimumSize, Size actualPopupSize )
		{
			Size actualMinimumSize = preferredMinimumSize;
			actualMinimumSize.Width = Math.Min( actualMinimumSize.Width, actualPopupSize.Width );
			actualMinimumSize.Height = Math.Min( actualMinimumSize.Height, actualPopupSize.Height );

			return actualMinimumSize;
		}

		#endregion // GetActualMinimumSize

		#region DropDownBegin

		/// <summary>
		/// Tells the popup manager the popup is opening. DropDownFailed reports the matching close
		/// if showing fails.
		/// </summary>
		protected virtual void DropDownBegin()
		{
			this.ToolbarsManager.PopupManager.PopupOpened( this, null );
		}

		#endregion // DropDownBegin

		#endregion // DropDown

		#region ExtractExistingMenuItem

		/// <summary>
		/// Finds the first old ToolMenuItem for the tool and nulls its slot, so it cannot be
		/// returned twice. Entries still non-null afterwards are the ones that were not reused.
		/// Returns null for a null array or when nothing matches.
		/// </summary>
		internal static MenuItemBase ExtractExistingMenuItem( ToolBase tool, MenuItemBase [] oldItems )
		{
			if ( null != oldItems )
			{
				for ( int i = 0; i < oldItems.Length; i++ )
				{
					ToolMenuItem oldItem = oldItems[i] as ToolMenuItem;
					if ( null != oldItem && tool == oldItem.Tool )
					{
						oldItems[i] = null;
						return oldItem;
					}
				}
			}

			return null;
		}

		#endregion // ExtractExistingMenuItem

		#region HideDropDown

		/// <summary>
		/// Hides the popup without closing it, so IsOpen stays true. The hidden flag blocks
		/// full-menu expansion, and shadows and timers are stopped. UnHideDropDown recreates the
		/// shadows but does not restart the timers.
		/// </summary>
		internal void HideDropDown()
		{
			if ( !this.IsOpen )
				return;

			if ( null != this.OwningControlForDropDown )
			{
				DropDownManager.HideDropDown( this.OwningControlForDropDown );
				this.dropDownHidden = true;

				this.DestroyDropShadows();
				this.DeactivateTimers();
			}
		}

		#endregion // HideDropDown

		#region GetImageRect

		/// <summary>
		/// Returns an empty rectangle when neither images nor the check column are shown. The
		/// rectangle is centred vertically using GetImageSize, shifted by the left padding, and
		/// sized from the base size. Active Office 2000 items grow by one pixel on each side.
		/// Non-Office 2000 styles add 2 to the image size. The check column adds its width plus 1,
		/// and 1 more in non-Office 2000 styles. For example, 16x16 images and a 13x13 check mark
		/// in a non-Office 2000 style give 33x18.
		/// </summary>
		internal Rectangle GetImageRect( UIElement element, bool drawAsActive )
		{
			if ( !this.ShouldShowImages( element ) && !this.ShouldShowAddRemoveCheckColumn( element ) )
				return Rectangle.Empty;

			Rectangle imageRect = drawAsActive ?
				element.Rect : element.RectInsideBorders;

			Rectangle rect = imageRect;

			// vertically center the image
			Size imageSize = this.GetImageSize( element );
			rect.Y += ( imageRect.Height - imageSize.Height ) / 2;

			rect.X += this.Metrics.MenuitemImagePaddingLeftRight;
			
			// set proposed height and width (this may be modified later)
            rect.Size = this.GetImageBaseSize(element);

			if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
			{
				if ( drawAsActive && !ShouldShowAddRemoveCheckColumn( element ) )
					rect.Inflate( 1, 1 );
			}

			// Without images the rectangle keeps no image width, so only the check column, if
			// shown, takes space.
			if ( !this.ShouldShowImages( element ) )
				rect.Width = 0;
			else if ( this.ToolbarsManager.IsNonOffice2000Style )
			{
				rect.Height += 2;
				rect.Width += 2;
			}

			if ( this.ShouldShowAddRemoveCheckColumn( element ) )
			{
				Size checkSize = this.ToolbarsManager.CheckMarkElementSize;

				// Added 1 to width to add a padding.
				rect.Width += checkSize.Width + 1;

				if ( this.ToolbarsManager.IsNonOffice2000Style )
					rect.Width += 1;

				rect.Height = Math.Max( rect.Height, checkSize.Height );
			}

			return rect;
		}

		#endregion // GetImageRect

		#region GetMenuItemFromTool

		/// <summary>
		/// Returns the first item whose tool equals the given one, or null. The tool itself is the
		/// context passed to GetMenuItems.
		/// </summary>
		internal MenuItemBase GetMenuItemFromTool( ToolBase item )
		{
			foreach ( MenuItemBase menuItem in this.GetMenuItems( item ) )
			{
				ToolBase tool = menuItem.Tool;
				if ( null != tool && tool.Equals( item ) )
					return menuItem;
			}

			return null;
		}

		#endregion // GetMenuItemFromTool

		#region GetMenuItemWidthDelta

		/// <summary>
		/// Widest cached width in the item's collection, hidden items included, minus this item's
		/// cached width. For example, 120 and 90 give 30, and the widest item gets 0.
		/// </summary>
		internal int GetMenuItemWidthDelta( MenuItemBase menuItem )
		{
			MenuItemsCollection items = this.GetMenuItems( menuItem );

			int maxWidth = 0;
			for ( int i = 0; i < items.Count; i++ )
				maxWidth = Math.Max( maxWidth, items[i].CachedSize.Width );

			return maxWidth - menuItem.CachedSize.Width;
		}

		#endregion // GetMenuItemWidthDelta

		#region OnMenuItemActivated

		/// <summary>
		/// Activating the already active item does nothing, so accessibility focus events are not
		/// repeated. The previous item is deactivated before the new one is recorded.
		/// </summary>
		protected internal virtual void OnMenuItemActivated( MenuItemBase item )
		{
			if ( this.activeMenuItem == item )
				return;

			// deactivate previous active item
			if ( null != this.activeMenuItem )
				activeMenuItem.Deactivate();

			this.activeMenuItem = item;
			this.menuItemsActivated = true;
			this.toolbarsManager.NotifyAccessibilityFocusChange();
		}

		#endregion // OnMenuItemActivated

		#region OnMenuItemDeactivated

		/// <summary>
		/// Clears the active item only if it is the one being deactivated, so a late deactivation
		/// cannot clear a newer active item.
		/// </summary>
		protected internal virtual void OnMenuItemDeactivated( MenuItemBase item )
		{
			if ( item == this.activeMenuItem )
				this.activeMenuItem = null;
		}

		#endregion // OnMenuItemDeactivated

		#region OnPendingDropDownCancelled

		protected internal virtual void OnPendingDropDownCancelled()
		{
		}

		#endregion // OnPendingDropDownCancelled

		#region PositionSupplementalShadows

		/// <summary>
		/// Adds a shadow around the exclusion rectangle next to the popup. It is skipped for popup
		/// tools not owned by a toolbar, or owned by a quick access toolbar. It also needs the main
		/// shadow and the popup, and an empty exclusion hides it. When menu borders overlap, the
		/// exclusion grows by one pixel along the shared edge. For example, an exclusion of
		/// 0,0,100,20 and a drop rectangle starting at y 19 intersect in a strip 100 wide and 1
		/// high, so the height becomes 21.
		/// </summary>
		internal void PositionSupplementalShadows()
		{
			if ( null != this.PopupTool && !this.PopupTool.OwnerIsToolbarInternal )
				return;
			else if ( this.PopupTool != null && this.PopupTool.OwningToolbarInternal is QuickAccessToolbar )
				return;
			else if ( this.PopupTool != null && this.PopupTool.OwningToolbarInternal is QuickAccessToolbar )
				return;

			if ( !this.ShowSupplementalDropShadows )
				return;

			if ( null == this.shadowManager )
				return;

			if ( null == this.popupControl )
				return;

			Rectangle excl = this.ExclusionRect;
			
			if ( excl.IsEmpty )
			{
				if ( null != this.shadowManagerSupplemental )
					this.shadowManagerSupplemental.Hide();

				return;
			}

			try
			{
				Form frm = UltraToolbarsManager.FindFormHelper( this.popupControl );
				
				if ( null == frm )
					return;

				Rectangle dropRect = this.DropDownRect;

				if ( null != this.PopupTool && 
					this.PopupTool.OverlapMenuBorders )
				{
					Rectangle inter = Rectangle.Intersect( excl, dropRect );

					if ( inter.Width < inter.Height )
					{
						if ( inter.Right == excl.Right )
							excl.Width += 1;
					}
					else
					{
						if ( inter.Bottom == excl.Bottom )
							excl.Height += 1;
					}
				}

				// Created once, then repositioned by every Show call with the current rectangles.
				if ( null == this.shadowManagerSupplemental )
					this.shadowManagerSupplemental = new ShadowManager(
						frm, excl, dropRect, true, true );

				this.shadowManagerSupplemental.Show( dropRect, excl );
			}
			catch 
			{
				// Sometimes the popupControl is disposed
				// and we want it to be ok if an exc gets thrown
				// here as a result of that because throwing an
				// exc will mess up the processing of the mouse.
			}
		}

		#endregion // PositionSupplementalShadows

		#region ProcessMnemonic

		/// <summary>
		/// In a hiding menu that is not yet full, each mnemonic restarts the long full-menu timer.
		/// A single match is activated and executed. If activation did not take, false is returned.
		/// Several matches cycle activation without executing. For example, with matches A, B and
		/// C, an active B moves to C, an active C wraps to A, and no active item picks A. No match,
		/// or a null or empty collection, returns false.
		/// </summary>
		internal bool ProcessMnemonicHelper( char charCode, MenuItemsCollection menuItems )
		{
            if (this.HideNonRecentlyUsedItems && !this.IsShowFullMenuTimerExpired)
			{
				this.CancelPendingFullMenuDisplay();
				this.ShowFullMenu( this.ShowFullMenuDelayLong );
			}

			if ( null != menuItems && menuItems.Count > 0 )
			{
				ArrayList menuItemsWithMatchingMnemonics = new ArrayList();

				foreach ( MenuItemBase item in menuItems )
				{
					if ( item.IsMnemonic( charCode ) )
						menuItemsWithMatchingMnemonics.Add( item );
				}

				if ( menuItemsWithMatchingMnemonics.Count > 0 )
				{
					if ( menuItemsWithMatchingMnemonics.Count == 1 )
					{
						if ( this.activeMenuItem != (MenuItemBase)menuItemsWithMatchingMnemonics[0] )
						{
							if ( null != this.activeMenuItem )
							{
								this.activeMenuItem.Deactivate();
							}
							((MenuItemBase)menuItemsWithMatchingMnemonics[0]).Activate();

							// Activate can sometimes fail if row layout functionality is on and windowless combos/editors
							// are activated.
							//
							if ( this.activeMenuItem != (MenuItemBase)menuItemsWithMatchingMnemonics[0] )
								return false;
						}

						((MenuItemBase)menuItemsWithMatchingMnemonics[0]).ProcessEnterKey();

						return true;
					}
					else
					{
						// Find the next item in the order, past the current activeMenuItem.
						// 
						int index = 0;
						if ( null != this.activeMenuItem )
						{
							// The loop stops before the last match, so when the last match is
							// active the index stays 0 and selection wraps to the first match.
							for ( int i = 0; i < menuItemsWithMatchingMnemonics.Count - 1; i++ )
							{
								if ( menuItemsWithMatchingMnemonics[i] == this.activeMenuItem )
								{
									index = i + 1;
									break;
								}
							}
						}

						MenuItemBase nextActiveItem = ((MenuItemBase)menuItemsWithMatchingMnemonics[index]);
						
						if ( this.activeMenuItem != nextActiveItem )
						{
							if ( null != this.activeMenuItem )
							{
								this.activeMenuItem.Deactivate();
							}
							nextActiveItem.Activate();
						}

						return true;
					}

				}
			}

			return false;
		}

		#endregion // ProcessMnemonic

		#region RecalculateDropdownSize
	
		/// <summary>
		/// Reuses the split-monitor action stored with the current drop-down.
		/// </summary>
		internal void RecalculateDropdownSize()
		{
			if ( !this.IsOpen || null == this.OwningControlForDropDown )
				return;

			if ( !this.CanResize )
				return;

			this.RecalculateDropdownSize( DropDownManager.GetRepositionInfo( this.OwningControlForDropDown ).SplitMonitorAction );
		}

		/// <summary>
		/// Re-sizes an open, resizable drop-down from its stored geometry. The width allowed by an
		/// unbounded request becomes the constraint. When the preferred width comes out narrower,
		/// for example 250 against 400, sizes are recomputed at 250 so the layout matches the width
		/// really used. The minimum is capped at what fits, and the popup is only resized when the
		/// preferred size differs from the originally requested size.
		/// </summary>
		internal void RecalculateDropdownSize( SplitMonitorAction splitMonitorAction )
		{
			if ( !this.IsOpen || null == this.OwningControlForDropDown )
				return;

			if ( !this.CanResize )
				return;

			Rectangle originalRequestedRect = DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown );
			Rectangle exclRect = DropDownManager.GetExclusionScreenRect( this.OwningControlForDropDown );
			Rectangle ddRect = DropDownManager.GetDropDownScreenRect( this.OwningControlForDropDown );
			bool alignRight = DropDownManager.GetAlignRight( this.OwningControlForDropDown );
			DropDownPosition dropDownPosition = DropDownManager.GetDropDownPosition( this.OwningControlForDropDown );
			DropDownRepositionInfo repositionInfo = DropDownManager.GetRepositionInfo( this.OwningControlForDropDown );
			repositionInfo.SplitMonitorAction = splitMonitorAction;

			// determine how wide the dropdown will be
			int dropDownWidth =  DropDownManager.CalculateDropRect(
				exclRect, new Rectangle( ddRect.Location, new Size( short.MaxValue, short.MaxValue ) ),
				this.OwningControlForDropDown, alignRight, dropDownPosition, repositionInfo ).Width;

			this.OnPopupWidthChanged( dropDownWidth );

			// get new sizes now based on constrained width
			Size preferredDropDownSize, preferredMinSize, minSize, maxSize;
			this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredDropDownSize, out maxSize );

			// since the new size will not be deterministic--and it won't consider stuff like
			// image space and the min tool sizes--for certain initial sizes our constrained
			// width may be smaller than the computed size. Since this would
			// make the guarantee that the width is deterministic untrue, we will need to  
			// reset the min size width to our width.
			if ( preferredDropDownSize.Width < dropDownWidth )
			{
				this.OnPopupWidthChanged( preferredDropDownSize.Width );

				this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredDropDownSize, out maxSize );
			}

			// update min and max size of popup control; since minsize will be changed later
			// as part of repositioning, we must temporarily fix the minsize
			// to the height of the lines as calculated by the drawing
			PopupControlBase popupControl = this.PopupControl;

			if ( null != popupControl )
			{
				repositionInfo.MinimumSize = minSize;
				Size actualPopupSize = DropDownManager.CalculateDropRect(
					exclRect, new Rectangle( originalRequestedRect.Location, preferredDropDownSize ),
					this.OwningControlForDropDown, alignRight, dropDownPosition, repositionInfo ).Size;

				repositionInfo.MinimumSize = GetActualMinimumSize( preferredMinSize, actualPopupSize );
				popupControl.MaximumDropDownSize = maxSize;
				popupControl.MinimumDropDownSize = repositionInfo.MinimumSize;
			}

			// resize and reposition
			if ( originalRequestedRect.Size != preferredDropDownSize )
			{
				// The original requested location is kept, and only the size changes. Supplemental
				// shadows are then moved to match.
				Rectangle ddRectAfterReposition = new Rectangle( originalRequestedRect.Location, preferredDropDownSize );

				DropDownManager.ResetDropDownPositionAndSize( this.OwningControlForDropDown, ddRectAfterReposition,
					System.Drawing.Rectangle.Empty, true, repositionInfo );

				this.PositionSupplementalShadows();
			}
		}
    
		#endregion // RecalculateDropdownSize
	
		#region RefreshDropShadows

		internal void RefreshDropShadows()
		{
		}

		#endregion RefreshDropShadows

		#region ResizeDropDown

		/// <summary>
		/// Keeps the originally requested location and applies the new size with no new exclusion
		/// rectangle.
		/// </summary>
		internal void ResizeDropDown( Size newSize )
		{
			this.ResizeAndRepositionDropDown( DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown ).Location,
				newSize, Rectangle.Empty );
		}

		#endregion // ResizeDropDown
	
		#region ResolveIconAreaAppearance

		/// <summary>
		/// Styles other than non-Office 2000 styles resolve nothing here. The left application menu
		/// area gets a transparent back colour, and the flag is cleared so no later step overrides
		/// it. Otherwise the resolution order runs style, control settings, then style again. The
		/// expanded appearance is merged ahead of the plain icon area appearance. Built-in colours
		/// then fill only properties still requested and not yet set, clearing each flag as it is
		/// filled.
		/// </summary>
		protected internal virtual void ResolveIconAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded )
		{
			if ( !this.ToolbarsManager.IsNonOffice2000Style )
				return;

			if ( this.IsParentLeftApplicationMenu )
			{
				if ( 0 != (requestedProps & AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = System.Drawing.Color.Transparent;
					requestedProps = requestedProps & unchecked( ~AppearancePropFlags.BackColor );
				}

				return;
			}

			Infragistics.Win.AppStyling.ResolutionOrderInfo resOrderInfo = StyleUtils.GetResolutionOrder(this.ToolbarsManager);
			Infragistics.Win.AppStyling.UIRole rIconAreaAppToUse = StyleUtils.GetRole(this.ToolbarsManager, (isExpanded ? StyleUtils.Role.MenuIconAreaExpanded : StyleUtils.Role.MenuIconArea));

			if (resOrderInfo.UseStyleBefore)
				rIconAreaAppToUse.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			if (resOrderInfo.UseControlInfo)
			{
				if ( isExpanded )
				{
					if ( this.ToolbarsManager.MenuSettings.HasIconAreaExpandedAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaExpandedAppearance.MergeData(ref appearance, ref requestedProps );

					if ( this.ToolbarsManager.MenuSettings.HasIconAreaAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaAppearance.MergeData(ref appearance, ref requestedProps );
				}
				else
				{
					if ( this.ToolbarsManager.MenuSettings.HasIconAreaAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaAppearance.MergeData(ref appearance, ref requestedProps );
				}
			}


			if (resOrderInfo.UseStyleAfter)
				rIconAreaAppToUse.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);


			// With MSColors, a horizontal gradient is built from the light and dark colours, and
			// Office 2007 also gets a border colour. Without MSColors only a solid back colour is
			// supplied.
			if ( this.ToolbarsManager.MSColors != null )
			{
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					appearance.BorderColor = Infragistics.Win.Office2007ColorTable.Colors.ColorBoxBorder;
					requestedProps = requestedProps & unchecked( ~AppearancePropFlags.BorderColor );
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					if ( isExpanded )
						appearance.BackColor = this.toolbarsManager.MSColors.MenuIconAreaExpandedGradientLight;
					else
						appearance.BackColor = this.toolbarsManager.MSColors.MenuIconAreaGradientLight;

					requestedProps = requestedProps & unchecked( ~AppearancePropFlags.BackColor );
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					if ( isExpanded )
						appearance.BackColor2 = this.toolbarsManager.MSColors.MenuIconAreaExpandedGradientDark;
					else
						appearance.BackColor2 = this.toolbarsManager.MSColors.MenuIconAreaGradientDark;

					requestedProps = requestedProps & unchecked( ~AppearancePropFlags.BackColor2 );
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.Horizontal;
					requestedProps = requestedProps & unchecked( ~AppearancePropFlags.BackGradientStyle );
				}
			}
			else
			{
				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					if ( isExpanded )
						appearance.BackColor = XPItemColor.MenuIconAreaExpanded;
					else
						appearance.BackColor = XPItemColor.MenuIconArea;

					requestedProps = requestedProps & unchecked( ~AppearancePropFlags.BackColor );
				}
			}
		}

		#endregion ResolveIconAreaAppearance

		#region RepositionDropDown

		/// <summary>
		/// Keeps the originally requested size and moves the drop-down to the new location and
		/// exclusion rectangle.
		/// </summary>
		internal void RepositionDropDown( Point newLocation, Rectangle newExclusionRect )
		{
            this.ResizeAndRepositionDropDown( newLocation, DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown ).Size, newExclusionRect );
		}

		#endregion // RepositionDropDown

		#region ResizeAndRepositionDropDown

		/// <summary>
		/// Works only while open and after a drop-down has recorded its original rectangle. IsOpen
		/// ensures PopupControl is set. After the reset, the minimum size is recomputed and capped
		/// at the popup's new size.
		/// </summary>
		internal void ResizeAndRepositionDropDown( Point newLocation, Size newSize, Rectangle newExclusionRect )
		{
			if ( !this.IsOpen  || null == this.OwningControlForDropDown )
				return;

			Rectangle origRect = DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown );
			if ( origRect != Rectangle.Empty )
			{
				Rectangle ddRectAfterReposition = new Rectangle( newLocation, newSize );

				DropDownManager.ResetDropDownPositionAndSize( this.OwningControlForDropDown, ddRectAfterReposition,
					newExclusionRect,
					true );

				Size minSize, preferredMinSize, preferredSize, maxSize;
				this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredSize, out maxSize );
				this.PopupControl.MinimumDropDownSize = GetActualMinimumSize( preferredMinSize, this.PopupControl.Size );

				this.PositionSupplementalShadows();
			}
		}

		#endregion // ResizeAndRepositionDropDown
	
		#region ShowFullMenu

		/// <summary>
		/// Ignored while the drop-down is hidden. A delay of 0 only marks the full menu as shown.
		/// ShowFullMenusImmediately also resizes the drop-down when no item was activated, or
		/// otherwise repaints it. Any other delay starts the timer, or retimes it if it is already
		/// running. For example, a call with 5000 while it runs at 500 switches the interval to
		/// 5000.
		/// </summary>
		internal void ShowFullMenu( int delay )
		{
			if ( this.dropDownHidden )
				return;

			//SHOW IMMEDIATELY
			if ( ( delay == 0 ) || ( delay == MenuAgentBase.ShowFullMenusImmediately ) )
			{
				this.showFullMenuTimerExpired = true;

				if ( delay == MenuAgentBase.ShowFullMenusImmediately )
				{
					if ( !this.MenuItemsActivated )
					{
						this.ResizeDropdownAndShowFullMenu();
						return;
					}
					else
					{
						if ( null != this.PopupControl )
						{
							this.PopupControl.ControlElement.DirtyChildElements( true );
						}
					}

				}
				return;
			}

			// Start Timer
			if ( !this.ShowFullMenusTimer.Enabled )
			{
				this.showFullMenuTimerExpired = false;
				this.ShowFullMenusTimer.Enabled = true;
				this.ShowFullMenusTimer.Interval = delay;
			}
			else
			{
				if ( this.ShowFullMenusTimer.Interval != delay )
					this.ShowFullMenusTimer.Interval = delay;
			}
		}
		#endregion // ShowFullMenu
	
		#region StartScroll

		internal virtual void StartScroll( ScrollDirection scrollDirection, object context )
		{
			// The base class ignores the context and uses its own timer and direction.
			StartScrollHelper( scrollDirection, this.ToolbarsManager, this.ScrollTimer, ref this.scrollDirection );
		}


		/// <summary>
		/// Scrolling is refused if edit mode cannot be exited. The direction is updated on every
		/// call, but the timer is started with the initial delay only when it is not already
		/// running, so repeated calls do not reset the timing.
		/// </summary>
		internal static void StartScrollHelper( ScrollDirection newScrollDirection, 
			UltraToolbarsManager toolbarsManager, Timer scrollTimer, 
			ref ScrollDirection scrollDirection )
		{
			if ( toolbarsManager.IsInEditMode &&
				!toolbarsManager.ExitEditMode() )
				return;

			scrollDirection = newScrollDirection;

			if ( !scrollTimer.Enabled )
			{
				scrollTimer.Enabled = true;
				scrollTimer.Interval = SCROLL_DELAY_INITIAL;
			}
		}

		#endregion // StartScroll

		#region StopScroll

		/// <summary>
		/// Stops the timer and clears the direction, so a tick already queued also does nothing.
		/// </summary>
		internal virtual void StopScroll( object context )
		{
			this.ScrollTimer.Enabled = false;
			this.scrollDirection = ScrollDirection.ScrollNone;
		}


		#endregion // StopScroll

		#region UnHideDropDown

		/// <summary>
		/// Shows a hidden drop-down again and recreates its shadows. Timers stopped by HideDropDown
		/// stay off.
		/// </summary>
		internal void UnHideDropDown()
		{
			if ( !this.IsOpen )
				return;

			if ( null != this.OwningControlForDropDown )
			{
				DropDownManager.UnHideDropDown( this.OwningControlForDropDown );
				this.dropDownHidden = false;

				this.CreateDropShadows();
			}
		}

		#endregion // UnHideDropDown

		#region GetNonMenuItemHeight

		/// <summary>
		/// Height beyond the items: top and bottom borders, one scroll item when scrolled, the
		/// tearaway strip with padding, the chevron with two item borders, and 11 for a grip when
		/// any visible item is resizable. For example, borders of 1 and 1, a scroll item of 8 and a
		/// chevron of 10 with 1-pixel borders give 22. The chevron part depends on
		/// displayMoreItemsChevron as last written.
		/// </summary>
		private int GetNonMenuItemHeight()
		{
			UIElementBorderWidths widths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );

			int height = widths.Top + widths.Bottom;

			if ( this.firstItemIndex != 0 )
				height += this.Metrics.MinimumScrollItemHeight;

			if ( this.AllowTearaway )
				height += this.Metrics.TearawayStripHeight + this.Metrics.PaddingAroundMenuitem;

			if ( this.displayMoreItemsChevron )
				height += this.Metrics.MoreItemsChevronHeight + 2 * this.Metrics.MenuItemBorderThickness;

			if ( this.AllowResizeResolved )
			{
				foreach ( MenuItemBase item in this.MenuItems )
				{
					if ( this.HideNonRecentlyUsedItems && !item.RecentlyUsed )
					{
						continue;
					}

					if ( item.AllowResize )
					{
						height += 11;	// Velcro is 10 tall + a pixel either side
						break;
					}
				}
			}

			return height;
		}

		#endregion // GetNonMenuItemHeight

		#region DeactivateTimers

		/// <summary>
		/// Reads the fields rather than the properties, so no timer is created just to be disabled.
		/// </summary>
		private void DeactivateTimers()
		{
			if ( null != scrollTimer )
				scrollTimer.Enabled = false;

			if ( null != showFullMenusTimer )
				showFullMenusTimer.Enabled = false;
		}

		#endregion //DeactivateTimers

		#region DestroyShadowManager

		/// <summary>
		/// The field is cleared before Hide and Dispose, so it never keeps a manager that is being
		/// torn down, even if those calls throw.
		/// </summary>
		private static void DestroyShadowManager( ref ShadowManager shadowManager )
		{
			if ( null != shadowManager )
			{
				ShadowManager localVar = shadowManager;
				shadowManager = null;

				localVar.Hide();
				localVar.Dispose();
			}
		}

		#endregion // DestroyShadowManager

		#region ForwardNavigateToToolbarTool

		/// <summary>
		/// Picks the tool behind this menu, climbs to the topmost menu tool, and lets its owning
		/// toolbar handle the key as if pressed on that tool. For example, Left or Right moves to a
		/// neighbouring top-level menu. Returns false when there is no tool or the root is not on a
		/// toolbar.
		/// </summary>
		private bool ForwardNavigateToToolbarTool( Keys keyCode )
		{
			ToolBase tool = null;

			if ( this is PopupMenuAgent )
				tool = ((PopupMenuAgent)this).PopupMenuTool;
			else if ( this is QuickCustomizeAgentBase )
				tool = ((QuickCustomizeAgentBase)this).QuickCustomizeTool;
			else
				tool = this.TearawayTool;

			if ( null != tool )
			{
				// navigate to top parent menutool
				while ( tool.OwnerIsMenuInternal )
					tool = tool.OwningMenuInternal;

				if ( tool.OwnerIsToolbarInternal )
					return tool.OwningToolbarInternal.ProcessNavigationKey( tool, keyCode );

			}

			return false;
		}

		#endregion // ForwardNavigateToToolbarTool

		#region ResizeDropdownAndShowFullMenu

		/// <summary>
		/// Clears HideNonRecentlyUsedItems on the manager itself, so every menu of that manager
		/// shows full menus afterwards. The active tool is reset so an older tool is not
		/// reactivated. Sizing then uses the same two-pass width constraint as
		/// RecalculateDropdownSize, and the drop-down is resized in place and repainted.
		/// </summary>
		private void ResizeDropdownAndShowFullMenu()
		{
			if ( !this.CanResize )
				return;

			// clear the hidenonrecentlyused property
			this.ToolbarsManager.HideNonRecentlyUsedItems = false;

			// This prevents old Active tool from being activated back when new tools are
			// displayed in this method here.
			// 
			this.ToolbarsManager.InternalSetActiveTool( this.ToolbarsManager.ActiveTool, false, false );

			Rectangle exclRect = DropDownManager.GetExclusionScreenRect( this.OwningControlForDropDown );

			// determine how wide the dropdown will be
			int dropDownWidth = DropDownManager.CalculateDropRect(
				exclRect, new Rectangle( DropDownManager.GetDropDownScreenRect( this.OwningControlForDropDown ).Location, new Size( short.MaxValue, short.MaxValue ) ),
				this.OwningControlForDropDown, DropDownManager.GetAlignRight( this.OwningControlForDropDown ),
				DropDownManager.GetDropDownPosition( this.OwningControlForDropDown ), DropDownManager.GetRepositionInfo( this.OwningControlForDropDown ) ).Width;

			this.OnPopupWidthChanged( dropDownWidth );

			// get new sizes now based on constrained width
			Size preferredDropDownSize, preferredMinSize, minSize, maxSize;
			this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredDropDownSize, out maxSize );

			// since the new size will not be deterministic--and it won't consider stuff like
			// image space and the min tool sizes--for certain initial sizes our constrained
			// width may be smaller than the computed size. Since this would
			// make the guarantee that the width is deterministic untrue, we will need to  
			// reset the min size width to our width.
			if ( preferredDropDownSize.Width < dropDownWidth )
			{
				this.OnPopupWidthChanged( preferredDropDownSize.Width );

				this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredDropDownSize, out maxSize );
			}

			// update sizes
			if ( null != this.PopupControl )
			{
				this.PopupControl.MaximumDropDownSize = maxSize;
				this.PopupControl.MinimumDropDownSize = minSize;
			}
			// resize the control
			this.ResizeDropDown( preferredDropDownSize );

			this.PopupControl.ControlElement.DirtyChildElements( true );
		}

		#endregion ResizeDropdownAndShowFullMenu

		#region ShowFullMenusTimerExpired

		/// <summary>
		/// Acts as a one-shot timer. It disables itself and marks the full menu as shown, even
		/// while the drop-down is hidden. With no activated item it resizes the drop-down to show
		/// every item; otherwise it only repaints.
		/// </summary>
		private void ShowFullMenusTimerExpired( object source, EventArgs e )
		{
			// It seems that the timer can fire twice even after being disabled. Checking for the enabled state
			// alleviates this issue.
			if ( !ShowFullMenusTimer.Enabled )
				return;

			this.ShowFullMenusTimer.Enabled = false;
			this.showFullMenuTimerExpired = true;

			if ( this.dropDownHidden )
				return;

			if ( !this.MenuItemsActivated )
			{
				this.ResizeDropdownAndShowFullMenu();
				return;
			}
			else
			{
				if ( null != this.PopupControl )
					this.PopupControl.ControlElement.DirtyChildElements( true );
			}
		}

		#endregion ShowFullMenusTimerExpired

		#region ScrollTimerExpired

		/// <summary>
		/// With no direction set, the timer stops. Otherwise every tick after the first runs at the
		/// faster interval and scrolls one item, including unselectable ones, with the timer as the
		/// context. The popup is repainted, and key tips are moved when shown.
		/// </summary>
		private void ScrollTimerExpired(object source, EventArgs e)
		{
			// It seems that the timer can fire twice even after being disabled. Checking for the enabled state
			// alleviates this issue.
			if ( !ScrollTimer.Enabled )
				return;

			if ( ScrollDirection.ScrollNone == this.scrollDirection )
			{
				this.ScrollTimer.Enabled = false;
				return;
			}

			this.ScrollTimer.Interval = SCROLL_DELAY_SUBSEQUENT;

			this.DoScroll( this.scrollDirection == ScrollDirection.ScrollDown, false, this.ScrollTimer );

			this.PopupControl.ControlElement.DirtyChildElements( true );

			if ( null != this.ToolbarsManager && this.ToolbarsManager.AreKeyTipsShown )
			{
				this.PopupControl.ControlElement.VerifyChildElements( );
				this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips( );
			}
		}

		#endregion ScrollTimerExpired

		#region AfterDropDown

		/// <summary>
		/// Subscribes to popup size changes so widthConstraint follows user resizing; OnPopupClosed
		/// unsubscribes. A visible chevron schedules full-menu expansion with the long delay. Popup
		/// menu tools raise the popup-start accessibility event. The menu-start event is raised
		/// only when no toolbar holds capture and this popup is the current or only popup.
		/// </summary>
		protected internal virtual void AfterDropDown()
		{				
			if ( null != this.PopupControl )
				this.PopupControl.SizeChanged += new EventHandler( this.OnPopupSizeChanged );

			// determine if chevron needed
			if ( this.displayMoreItemsChevron )
				this.ShowFullMenu( this.ShowFullMenuDelayLong );

            PopupControlBase popupControl = this.PopupControl;
			if ( null != popupControl && this.PopupTool is PopupMenuTool )
			{
                popupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.SystemMenuPopupStart, -1 );

                if ( this.toolbarsManager.ToolOwnerWithCapture == null )
                {
                    if ( this.toolbarsManager.CurrentPopupControl == null || this.toolbarsManager.CurrentPopupControl == popupControl )
                        popupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.SystemMenuStart, -1 );
                }
            }

            this.toolbarsManager.NotifyAccessibilityFocusChange();
        }

		#endregion // AfterDropDown

		#region BeforeDropDown

		/// <summary>
		/// Resets scrolling and activation for a fresh drop-down. Overrides may set cancel to stop
		/// DropDown before any sizing.
		/// </summary>
		protected internal virtual void BeforeDropDown( ref bool cancel )
		{
			// initialize first visible item
			this.firstItemIndex = 0;

			// clear the MenuItemsActivated flag
			this.MenuItemsActivated = false;
		}

		#endregion // BeforeDropDown



		#region ContainsTool

		/// <summary>
		/// A popup that has a popup toolbar checks ownership within that toolbar. Otherwise the
		/// tool must map to one of the menu items.
		/// </summary>
		internal virtual bool ContainsTool( ToolBase tool )
		{
			if ( null != tool && null != this.PopupTool && this.PopupTool.HasPopupToolbar )
				return tool.IsWithinOwner( this.PopupTool.PopupToolbar );

			return null != this.GetMenuItemFromTool( tool );
		}

		#endregion // ContainsTool

		#region CreateDropShadows

		/// <summary>
		/// Creates at most one main shadow. It needs the popup and a form found from it. The
		/// supplemental shadow is placed afterwards because it requires the main one.
		/// </summary>
		protected internal virtual void CreateDropShadows()
		{
			if ( !this.ShowDropShadows || null != this.shadowManager )
				return;

			if ( null == this.popupControl )
				return;

			try
			{
				Form frm = UltraToolbarsManager.FindFormHelper( this.popupControl );
				
				if ( null == frm )
					return;

				Rectangle excl = this.ExclusionRect;

				this.shadowManager = new ShadowManager( frm, excl );
				this.shadowManager.Show();

				this.PositionSupplementalShadows();
			}
			catch 
			{
				// Sometimes the popupControl is disposed
				// and we want it to be ok if an exc gets thrown
				// here as a result of that because throwing an
				// exc will mess up the processing of the mouse.
			}
		}

		#endregion // CreateDropShadows

		#region DestroyDropShadows

		/// <summary>
		/// Both shadows are released, supplemental first, and each field is left null.
		/// </summary>
		protected virtual void DestroyDropShadows( )
		{
			DestroyShadowManager( ref this.shadowManagerSupplemental );
			DestroyShadowManager( ref this.shadowManager );
		}

		#endregion // DestroyDropShadows

		#region DropDownFailed

		/// <summary>
		/// Balances the PopupOpened call made in DropDownBegin when showing the drop-down throws.
		/// </summary>
		protected virtual void DropDownFailed( )
		{
			this.ToolbarsManager.PopupManager.PopupClosed( this, null );
		}

		#endregion // DropDownFailed

		#region GetFirstItemIndex

		/// <summary>
		/// The base class keeps one first index and ignores the context.
		/// </summary>
		protected internal virtual int GetFirstItemIndex( object context )
		{
			return this.firstItemIndex;
		}

		#endregion // GetFirstItemIndex

		#region GetImageBaseSize

		/// <summary>
		/// Menu image size when images are shown. Otherwise the small image size, which
		/// GetImageRect still uses to size the check column.
		/// </summary>
		protected internal virtual Size GetImageBaseSize( object context )
		{
			if ( this.ShouldShowImages( context ) )
				return this.ToolbarsManager.ImageSizeMenuResolved;

			return this.ToolbarsManager.ImageSizeSmall;
		}			

		#endregion // GetImageBaseSize

		#region GetImageList

		protected internal virtual ImageList GetImageList( object context )
		{
			return null;
		}

		#endregion // GetImageList

		#region GetImageSize

		/// <summary>
		/// Adds 2 in non-Office 2000 styles. For example, 16x16 becomes 18x18.
		/// </summary>
		internal virtual Size GetImageSize( object context )
		{
			Size rSize = this.GetImageBaseSize( context );
			if ( this.ToolbarsManager.IsNonOffice2000Style )
			{
				rSize.Width += 2;
				rSize.Height += 2;
			}

			return rSize;
		}

		#endregion // GetImageSize

		#region GetLastItemIndex

		/// <summary>
		/// Finds the last menu item whose element is fully visible. Without laid-out elements it
		/// assumes every visible item fits. Walking child elements from the end, it remembers the
		/// bottom scroll element and matches each item element to a menu item at or after the first
		/// index. An item reaching below the top of the scroll element is passed over for the one
		/// before it. For example, with a scroll element at 300, an item ending at 310 is skipped
		/// and one ending at 290 is returned.
		/// </summary>
		internal virtual int GetLastItemIndex( object context )
		{
			MenuItemsCollection menuItemCollection = this.GetMenuItems( context );

			int firstVisibleIndex = this.GetFirstItemIndex( context );
			MenuItemBase menuItem = menuItemCollection[firstVisibleIndex];

			if ( menuItem == null || menuItem.UIElement == null )
			{
				return this.GetVisibleMenuItemCount( context ) - 1;
			}

			UIElementsCollection childElements = menuItem.UIElement.Parent.ChildElements;
			if ( childElements != null )
			{
				PopupMenuScrollItemUIElement popupMenuScrollItemUIElement = null;

				// The first menu item will not be at index 0 or 1 in the child elements collection so count down instead.
				for ( int i = childElements.Count - 1; i >= 0 ; i-- )
				{
					if ( childElements[i] is PopupMenuScrollItemUIElement )
					{
						popupMenuScrollItemUIElement = childElements[i] as PopupMenuScrollItemUIElement;
					}
					else if ( !( childElements[i] is PopupMenuChevronItemUIElement ) && !( childElements[i] is PopupMenuSeparatorItemUIElement ) )
					{
						for ( int visibleIndex = menuItemCollection.Count - 1 ; visibleIndex >= firstVisibleIndex ; visibleIndex-- )
						{
							// There may not be a 1 in 1 relationship between child elements and menu items (e.g. scroll elements), so we need to check each one.
							if ( childElements[i] == menuItemCollection[visibleIndex].UIElement )
							{
								// The first visible item counts as last even when it is clipped,
								// so scrolling always has an item to return.
								if ( visibleIndex == firstVisibleIndex )
									return visibleIndex;

								// This check protects us from the condition in which all MenuItems will fit inside the display area with
								// no bottom clipping.  In that case, we don't care about any hidden tools.
								if ( popupMenuScrollItemUIElement != null )
								{
									if ( childElements[i].Rect.Bottom > popupMenuScrollItemUIElement.Rect.Top )
										break;
								}

								return visibleIndex;
							}
						}
					}
				}
			}

			return menuItemCollection.Count - 1;
		}

		#endregion // GetLastItemIndex

		#region GetMenuItems

		/// <summary>
		/// The base class has one collection and ignores the context.
		/// </summary>
		internal virtual MenuItemsCollection GetMenuItems( object context )
		{
			return this.MenuItems;
		}

		#endregion // GetMenuItems

		#region GetScrollDirection
		
		internal virtual ScrollDirection GetScrollDirection( object context )
		{
			return this.scrollDirection;
		}

		#endregion // GetScrollDirection

		#region GetUIRole

		internal virtual Infragistics.Win.AppStyling.UIRole GetUIRole( object context )
		{
			return this.UIRole;
		}

		#endregion // GetUIRole

		#region GetVisibleMenuItemCount

		internal virtual int GetVisibleMenuItemCount( object context )
		{
			return this.VisibleMenuItemCount;
		}

		#endregion // GetVisibleMenuItemCount

		#region GetWidthConstraint

		internal virtual int GetWidthConstraint( object context )
		{
			// Zero means no width has been set yet, which is reported as unconstrained.
			if ( this.widthConstraint == 0 )
				return int.MaxValue;

			return this.widthConstraint;
		}

		#endregion // GetWidthConstraint

		#region HasMenuItems

		/// <summary>
		/// Reads the field, so a collection that was never created counts as empty without being
		/// created.
		/// </summary>
		internal virtual bool HasMenuItems( object context )
		{
			return  this.menuItems != null && this.menuItems.Count > 0;
		}

		#endregion // HasMenuItems

		#region ReInitialize

		/// <summary>
		/// Clears items, stops both timers and resets activation and scrolling. The popup and
		/// shadows are not touched.
		/// </summary>
		protected internal virtual void ReInitialize()
		{
			if ( null != this.menuItems )
				this.MenuItems.Clear();
			
			if ( null != this.scrollTimer )
				this.scrollTimer.Enabled = false;
			if ( null != this.showFullMenusTimer )
				this.showFullMenusTimer.Enabled = false;

			this.activeMenuItem = null;
			this.menuItemsActivated = false;
			this.firstItemIndex = 0;
		}

		#endregion // ReInitialize
    
		#region OnPopupWidthChanged

		/// <summary>
		/// Subtracts the side strip and the left and right borders from the popup width. For
		/// example, 300 with a strip of 24 and borders of 1 and 1 gives 274.
		/// </summary>
		internal virtual void OnPopupWidthChanged( int newWidth )
		{
			int constraint = 0;

			if ( this.IsSideStripVisible )
				constraint += this.SideStripWidth;

			UIElementBorderWidths widths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );
			constraint += widths.Left + widths.Right;
			int widthConst = newWidth - constraint;

			this.widthConstraint = widthConst;
		}

		#endregion // OnPopupWidthChanged

		#region ProcessLeftArrowKey

		/// <summary>
		/// A popup from a vertical toolbar closes at once, returns capture to its toolbar and
		/// activates its own tool. Any other menu forwards Left to the top-level toolbar.
		/// </summary>
		protected internal virtual bool ProcessLeftArrowKey()
		{
			if ( null != this.PopupTool &&
				this.PopupTool.OwnerIsToolbarInternal &&
				this.PopupTool.IsVertical )
			{
				//close gracefully
				this.CloseDropDown( false );

				this.ToolbarsManager.ToolOwnerWithCapture = this.PopupTool.OwningToolbarInternal;
				this.ToolbarsManager.InternalSetActiveTool( this.PopupTool, true, true );

				this.PopupTool.DirtyOwnerElements();

				return true;
			}

			return this.ForwardNavigateToToolbarTool( Keys.Left );
		}

		#endregion // ProcessLeftArrowKey

		#region ProcessMnemonic

		protected internal virtual bool ProcessMnemonic( char charCode )
		{
			return this.ProcessMnemonicHelper( charCode, this.MenuItems );
			
		}

		#endregion // ProcessMnemonic

		#region ProcessNavigationKey										

		/// <summary>
		/// Any key in a hiding menu not yet full restarts the long full-menu timer. Ctrl+Down
		/// expands a hiding menu at once and is handled; otherwise it is not. Tab becomes Down and
		/// Shift+Tab becomes Up after leaving edit mode, while Ctrl+Tab goes to the manager.
		/// Elements are verified first so scrolling reads the current layout.
		/// </summary>
		protected internal virtual bool ProcessNavigationKey( Keys keyCode )
		{
			// Show full menus if the active menu is not in full menus mode.
			// 
			if ( this.HideNonRecentlyUsedItems && ! this.IsShowFullMenuTimerExpired )
			{
				this.CancelPendingFullMenuDisplay( );
				this.ShowFullMenu( this.ShowFullMenuDelayLong );
			}
			if ( keyCode == Keys.Down && ( Keys.Control == ( Keys.Control & Control.ModifierKeys ) ) )
			{
				// this allows menus to be propagated down to their sub-
				// menus
				if ( this.HideNonRecentlyUsedItems )
				{
					this.ShowFullMenu( MenuAgentBase.ShowFullMenusImmediately );
					
					return true;
				}
				else
				{
					return false;
				}
			}

			this.PopupControl.ControlElement.VerifyChildElements( true );

			if ( keyCode == Keys.Tab )
			{
				if ( Keys.Control == ( Keys.Control & Control.ModifierKeys )
					&& null != this.ToolbarsManager )
					return this.ToolbarsManager.ProcessCtrlTabNavigation();

				if ( Keys.Shift == ( Keys.Shift & Control.ModifierKeys ) )
					keyCode = Keys.Up;
				else
					keyCode = Keys.Down;

				// User should be able to tab out of a tool in edit mode
				// 
				if ( this.activeMenuItem != null && this.activeMenuItem.IsInEditMode )
				{
					MenuItemBase item = this.activeMenuItem;

					UltraToolbarsManager ultraToolbarManager = this.ToolbarsManager;
					// Capture release is turned off while edit mode is left and restored in the
					// finally block. If the item stays in edit mode or activation moved, the key
					// counts as handled.
					bool oldAllowReleaseMouseCapture = null != ultraToolbarManager ? ultraToolbarManager.AllowToolbarCaptureRelease : false;
					if ( null != ultraToolbarManager )
						ultraToolbarManager.AllowToolbarCaptureRelease = false;

					try
					{
						item.IsInEditMode = false;

						if ( item != this.activeMenuItem || item.IsInEditMode )
							return true;
					}
					finally
					{
						if ( null != ultraToolbarManager )
							ultraToolbarManager.AllowToolbarCaptureRelease = oldAllowReleaseMouseCapture;
					}
				}
			}

			object context = null != this.activeMenuItem ? this.activeMenuItem : this.DefaultContext;

			switch ( keyCode )
			{
				case Keys.Enter:
				{
					// Only an enabled active item runs Enter. Otherwise the switch falls through
					// to return false.
					if ( null != this.activeMenuItem )
					{
						if ( this.activeMenuItem.Enabled )
							return this.activeMenuItem.ProcessEnterKey();
					}
					break;
				}
				
				case Keys.Right:
				{
					// Drops a submenu open at once and activates its first selectable item. This
					// happens only when the current popup is another agent's, meaning the submenu
					// actually opened. Right on any other item is forwarded to the toolbar.
					if ( null != this.activeMenuItem && 
						this.activeMenuItem.IsPopup &&
						this.activeMenuItem.Enabled )
					{
						//force the popup to drop down
						this.activeMenuItem.DropDown( false, false, true );

						//select the first item in the submenu
						PopupControlBase childPopup = this.ToolbarsManager.CurrentPopupControl;

						// Only do this if we didn't stop immediately due to a tool having the
						// DropDownManager grabbed.
						if ( null != childPopup && childPopup.MenuAgent != this )
						{
							MenuItemsCollection subMenuItems = childPopup.MenuAgent.MenuItems;

							if ( subMenuItems != null && subMenuItems.Count > 0 )
							{
								MenuItemBase menuItemTobeActivated = subMenuItems.GetNextMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
								
								if ( null != menuItemTobeActivated )
								{
									menuItemTobeActivated.Activate();
								}
							}

							// Activate the key tip in the submenu.
							// 
							if ( null != this.ToolbarsManager && this.ToolbarsManager.AreKeyTipsShown )
							{
								IKeyTipProvider kt = this.activeMenuItem.DropDownKeyTipProvider;
								if ( null != kt )
									this.ToolbarsManager.Ribbon.KeyTipManager.ActivateKeyTipProvider( kt );
								else
									this.ToolbarsManager.Ribbon.KeyTipManager.HideKeyTips();
							}
						}
						return true;
					}
					else
						return this.ForwardNavigateToToolbarTool( keyCode );
				}
				case Keys.Left:
				{
					// Calls virtual function which is overridden in order to facilitate changing operating
					// behavior between context-sensitive Menus.
					//
					return this.ProcessLeftArrowKey();
				}
				case Keys.Up:
				{
					MenuItemBase itemToActivate = null;

					// Moves to the previous selectable item. At the top, focus moves to the bumped
					// tools when there are any; otherwise it wraps to the last item.
					if ( this.HasMenuItems( context ) )
					{
						MenuItemsCollection menuItems = this.GetMenuItems( context );
						itemToActivate = menuItems.GetPreviousMenuItem( this.activeMenuItem, true,
							this.HideNonRecentlyUsedItems, false);

						if ( null == itemToActivate )
						{
							// Bump the focus to the bumped tools
							//
							if ( null != this.BumpedToolsToolbar && this.BumpedToolsToolbar.Tools.Count > 0 )
							{
								if ( null != this.activeMenuItem && null != this.activeMenuItem.ParentCollection )
									this.activeMenuItem.Deactivate( );

								this.ToolbarsManager.ToolOwnerWithCapture = this.BumpedToolsToolbar;
								this.ToolbarsManager.InternalSetActiveTool( this.BumpedToolsToolbar.Tools.GetPreviousTool( null, true, true, false, false ), true, false );
								return true;
							}

							// if we are wrapping, then we need to start with 
							// the first visible item
							itemToActivate = menuItems.GetPreviousMenuItem( null, true,
								this.HideNonRecentlyUsedItems, false);
						}
					}

					if ( null != itemToActivate && itemToActivate != this.activeMenuItem )
					{
						this.ActivateMenuItem( itemToActivate );
						return true;
					}
					return false;
				}
				case Keys.Down:
				{
					MenuItemBase itemToActivate = null;

					// Moves to the next selectable item. At the bottom, focus moves to the bumped
					// tools when there are any. A hiding menu expands at once and includes hidden
					// items in the search; otherwise selection wraps to the first item.
					if ( this.HasMenuItems( context ) )
					{
						MenuItemsCollection menuItems = this.GetMenuItems( context );
						itemToActivate = menuItems.GetNextMenuItem( this.activeMenuItem, true,
							this.HideNonRecentlyUsedItems, false);

						if ( null == itemToActivate )
						{
							// Bump the focus to the bumped tools
							//
							if ( null != this.BumpedToolsToolbar && this.BumpedToolsToolbar.Tools.Count > 0 )
							{
								if ( null != this.activeMenuItem && null != this.activeMenuItem.ParentCollection )
									this.activeMenuItem.Deactivate( );

								this.ToolbarsManager.ToolOwnerWithCapture = this.BumpedToolsToolbar;
								this.ToolbarsManager.InternalSetActiveTool( this.BumpedToolsToolbar.Tools.GetNextTool( null, true, true, false, false ), true, false );
								return true;
							}

							// If the menu is not in full menu mode and the down arrow is
							// pressed while the last selectable item is active, display
							// the full set of items in the menu and activate the next item
							// even if it was hidden.
							//
							if ( this.HideNonRecentlyUsedItems )
							{
								this.ShowFullMenu( MenuAgentBase.ShowFullMenusImmediately );
								itemToActivate = menuItems.GetNextMenuItem( this.activeMenuItem, true, this.HideNonRecentlyUsedItems, true );
							}
							else
							{
								// if we are wrapping, then we need to start with the first visible item
								itemToActivate = menuItems.GetNextMenuItem( null, true, this.HideNonRecentlyUsedItems, false );
							}
						}
					}

					if ( null != itemToActivate && itemToActivate != this.activeMenuItem )
					{
						this.ActivateMenuItem( itemToActivate );
						return true;
					}

					return false;
				}
				case Keys.Space:
				{
					// Clicks the active item and closes every popup. The break then leads to
					// false.
					if ( this.activeMenuItem != null )
					{
						this.activeMenuItem.OnClick();
						this.ToolbarsManager.PopupManager.CloseAllPopups( true );
					}
					break;
				}
				case Keys.Home:
				{
					if ( this.HasMenuItems( context ) )
					{
						MenuItemBase menuItemTobeActivated = this.GetMenuItems( context ).GetFirstMenuItem( true, this.HideNonRecentlyUsedItems );

						if ( null != menuItemTobeActivated && menuItemTobeActivated != this.activeMenuItem )
						{
							this.ActivateMenuItem( menuItemTobeActivated );
							return true;
						}
					}
					return false;
				}
				case Keys.End:
				{
					if ( this.HasMenuItems( context ) )
					{
						MenuItemBase menuItemTobeActivated = this.GetMenuItems( context ).GetLastMenuItem(true, this.HideNonRecentlyUsedItems);

						if ( null != menuItemTobeActivated && menuItemTobeActivated != this.activeMenuItem )
						{
							this.ActivateMenuItem( menuItemTobeActivated );
							return true;
						}
					}
					return false;
				}
				// Page keys are explicitly not handled.
				case Keys.PageUp:
				case Keys.PageDown:
				{
					return false;
				}
			}
			return false;
		}

		#endregion // ProcessNavigationKey

		#region ResolveSideStripAppearance

		protected internal virtual void ResolveSideStripAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}

		#endregion // ResolveSideStripAppearance

		#region SetFirstItemIndex

		/// <summary>
		/// The base class keeps one first index and ignores the context.
		/// </summary>
		protected internal virtual void SetFirstItemIndex( object context, int value )
		{
			this.firstItemIndex = value;
		}

		#endregion // SetFirstItemIndex

		#region SetScrollDirection

		internal virtual void SetScrollDirection( ScrollDirection value, object context )
		{
			this.scrollDirection = value;
		}

		#endregion // SetScrollDirection
	
		#region ShouldShowAddRemoveCheckColumn

		protected internal virtual bool ShouldShowAddRemoveCheckColumn( object context )
		{
			return false;
		}

		#endregion // ShouldShowAddRemoveCheckColumn

		#region ShouldShowImages

		protected internal virtual bool ShouldShowImages( object context )
		{
			return true;
		}
		#endregion // ShouldShowImages

		#region ShowToolbarList

		internal virtual bool ShowToolbarList( Point screenPt, ToolBase tool )
		{
			return false;
		}

		#endregion // ShowToolbarList


		#region Properties

		#region AutoCloseUpHandler

		/// <summary>
		/// Created once and cached, so the same delegate is passed to every drop-down.
		/// </summary>
		internal DropDownManager.AutoCloseUpDelegate AutoCloseUpHandler
		{
			get
			{
				if ( this.autoCloseUpHandler == null )
					this.autoCloseUpHandler = new DropDownManager.AutoCloseUpDelegate(  this.OnAutoCloseUpCallback );

				return this.autoCloseUpHandler;
			}
		}

		#endregion // AutoCloseUpHandler


		#region CloseUpEventHandler

		/// <summary>
		/// Created once and cached, so the close-up handler is the same instance each time.
		/// </summary>
		internal EventHandler CloseUpEventHandler
		{
			get
			{
				if ( null == this.closeUpEventHandler )
					this.closeUpEventHandler = new EventHandler( this.OnPopupClosed );
				return this.closeUpEventHandler;
			}
		}

		#endregion // CloseUpEventHandler

		#endregion // Properties

		#region OnAutoCloseUpCallback

		/// <summary>
		/// Decides whether the click that auto-closes the popup also reaches the clicked control.
		/// Clicks on controls hosted in tools pass through. Under Office 2007 resolution any other
		/// left click is eaten. Otherwise the flag is left as it was.
		/// </summary>
		private void OnAutoCloseUpCallback( DropDownManager.AutoCloseUpInfo closeUpInfo )
		{
			// If the control is null, one of the toolbars dock areas, a popup or a status bar,
			// or the button is not the left button, then the mouse message should not be eaten.
			// 
			if ( closeUpInfo.Control == null || closeUpInfo.IsNonClientAreaMessage || closeUpInfo.Control is Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea || closeUpInfo.Control is Infragistics.Win.UltraWinToolbars.PopupControlBase || closeUpInfo.Control is Infragistics.Win.UltraWinStatusBar.UltraStatusBar || MouseButtons.Left != closeUpInfo.Button )
			{
				closeUpInfo.EatMouseMessage = false;
				return;
			}

			if ( null != this.ToolbarsManager )
			{
				// Let clicks on controls contained in tools pass through.
				//
				if ( null != this.ToolbarsManager.GetToolThatContainsControl( closeUpInfo.Control ) )
				{
					closeUpInfo.EatMouseMessage = false;
					return;
				}

				if ( this.ToolbarsManager.EnforceOffice2007Resolution )
					closeUpInfo.EatMouseMessage = true;
			}
		}

		#endregion // OnAutoCloseUpCallback

		#region OnPopupClosed

		/// <summary>
		/// Releases the mini toolbar and, for a popup on a mini toolbar, records the cursor's
		/// distance from that window. Accessibility end events are raised before the popup is
		/// disposed. Only agents that are not popup tool agents report the close to the popup
		/// manager. Pending submenus, shadows, the popup, timers and the first index are all reset,
		/// so the next drop-down starts fresh.
		/// </summary>
		protected internal virtual void OnPopupClosed( object sender, EventArgs e )
		{
			if ( null != this.associatedMiniToolbarWindow )
			{
				this.associatedMiniToolbarWindow.AssociatedPopup = null;
				this.associatedMiniToolbarWindow = null;
			}

			PopupToolBase tool = this.PopupTool;
			if ( tool != null && tool.OwnerIsToolbarBase )
			{
				MiniToolbar miniToolbar = tool.OwningToolbarBase as MiniToolbar;
				if ( miniToolbar != null )
				{
					MiniToolbarWindow window = miniToolbar.Window;
					if ( window != null )
						window.ZeroDistance = ToolbarsManagerUtilities.CalculateDistanceFromRect( window.Bounds, System.Windows.Forms.Cursor.Position );
				}
			}

			// Unsubscribes the handler added in AfterDropDown, before the popup is disposed.
			if ( null != this.PopupControl )
				this.PopupControl.SizeChanged -= new EventHandler( this.OnPopupSizeChanged );

			// clear for next usage
			this.showFullMenuTimerExpired = false;

            PopupControlBase popupControl = this.PopupControl;
            if (popupControl != null && this.PopupTool is PopupMenuTool)
            {
                if (this.toolbarsManager.ToolOwnerWithCapture == null && this.toolbarsManager.CurrentPopupControl == popupControl)
                    popupControl.AccessibilityNotifyClientsInternal(AccessibleEvents.SystemMenuEnd, -1);

                popupControl.AccessibilityNotifyClientsInternal(AccessibleEvents.SystemMenuPopupEnd, -1);
            }

			// determine whether agent was activated from a popup tool or not
			//
			if ( ! ( this is PopupToolAgentBase ) )
				this.ToolbarsManager.PopupManager.PopupClosed( this, this.PopupTool );

			// close any submenus
			this.CancelPendingSubmenuDropDowns();

			// dispose dropdown shadow
			this.DestroyDropShadows();

			if ( null != this.popupControl )
				this.popupControl.Dispose( );

			// clear popup control
			this.PopupControl = null;

			// deactivate timers
			this.DeactivateTimers();

			// set first visible item to 0 so that next time it is displayed
			// we start at the beginning
			this.firstItemIndex = 0;
			
			// If the popup tool is within a toolbar's tearaway hierarchy, then
			// make sure the menu's owning toolbar is activated so arrow keys
			// continue to work without the necessity to click on the toolbar.
			//
			if ( this.PopupStyle == PopupStyle.Toolbar )
			{
				ToolBase tool2 = this.ToolbarsManager.ActiveTool;
				if ( null != tool2 && tool2.OwnerIsToolbarInternal && ( tool2.OwningToolbarInternal.TearawayToolOwnerInternal == this.PopupTool ) )
				{
					if ( this.ToolbarsManager.ToolbarWithCapture == tool2.OwningToolbarInternal )
					{
						this.ToolbarsManager.ToolOwnerWithCapture =
							this.PopupTool.OwnerIsToolbarInternal ? this.PopupTool.OwningToolbarInternal : null;
					}
					this.ToolbarsManager.InternalSetActiveTool( this.PopupTool, true, false );
				}
			}

            this.toolbarsManager.NotifyAccessibilityFocusChange();
        }

		#endregion // OnPopupClosed

		#region OnPopupSizeChanged

		/// <summary>
		/// Keeps the width constraint in step when the popup is resized after opening.
		/// </summary>
		private void OnPopupSizeChanged( object sender, EventArgs e )
		{
			this.OnPopupWidthChanged( this.PopupControl.Width );
		}

		#endregion // OnPopupSizeChanged
	}

}
