using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents the header item in the QatCustomize menu. Header item can have
	/// its own appearance
	/// </summary>
	internal partial class QatCustomizeHeaderMenuItem : MenuItemBase
	{
		#region Constructor

		/// <summary>
		/// Header line shown at the top of the quick-access customize menu. It is never activated,
		/// never drops down, and takes its text and look from the header role instead of from a
		/// tool.
		/// </summary>
		internal QatCustomizeHeaderMenuItem(MenuAgentBase menuAgent)
			: base(menuAgent)
		{
		}

		#endregion

		#region IsSameMenuItem

		/// <summary>
		/// Returns true if the specified menu item is the same as this one
		/// </summary>
		/// <param name="menuItem">The menu item to compare it to</param>
		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			// Any two header items count as the same item, because they have no tool or state that
			// could tell them apart. Only an exact type match counts, so a subclass does not
			// match.
			return menuItem != null && menuItem.GetType() == this.GetType();
		}

		#endregion //IsSameMenuItem

		#region IsLabelHeader

		/// <summary>
		/// Returns true to indicate that blank accel should be added (if necessary)
		/// even if the header is the first item. This allows header items to draw 
		/// themselves correctly even for the first item
		/// </summary>
		internal override bool IsLabelHeader
		{
			get { return true; }
		}

		#endregion //IsLabelHeader
	
		#region CanActivate

		/// <summary>
		/// Returns true if the item can be activated. This will return false in certain
		/// cases such as disabled buttons.
		/// </summary>
		protected internal override bool CanActivate
		{
			get
			{
				// Keyboard and mouse navigation skip this item, so it acts as a label rather than
				// a command.
				return false;
			}
		}

		#endregion //CanActivate

		#region DropDown

		/// <summary>
		/// The header item has no dropdown so this does nothing.
		/// </summary>
		protected internal override void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
		}
		
		#endregion // DropDown

		#region Text

		/// <summary>
		/// Returns the text of the menu item
		/// </summary>
		protected internal override string Text
		{
			// The text comes from the manager's shared header string, so every header item shows
			// the same words.
			get { return UltraToolbarsManager.QatCustomizeHeader; }
		}

		#endregion // Text

		#region UIRole

		/// <summary>
		/// The ui role object that may be used for resolving appearances. Derived classes must override
		/// this method and return appropriate ui role object.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{ 
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;
				// With no toolbars manager there is no role to resolve against. A null role then
				// leaves the header to fall back on the default popup item appearance.
				return null != mgr
					? StyleUtils.GetRole( mgr, StyleUtils.Role.MenuItemQatCustomizeHeader ) : null;
			}
		}

		#endregion // UIRole

		#region GetTextSize

		/// <summary>
		/// Calculates the size required for the text. This method is used by the
		/// MenuAgentBase to calculate the dimensions necessary for the popup menus.
		/// </summary>
		/// <returns>The dimensions necessary for rendering the text of this item and its shortcuts (if any)</returns>
		protected internal override Size GetTextSize( )
		{
			AppearanceData appData = new AppearanceData( );

			AppearancePropFlags requested = AppearancePropFlags.ForeColor
				| AppearancePropFlags.FontData;

			// Only the fore color and font are requested, since those are the only properties that
			// change the measured size of the text.
			this.ResolveAppearance( ref appData, ref requested, this.DrawAsActive );

			return this.GetTextSize( ref appData );
		}

		/// <summary>
		/// Calculates the size required for the text. This method is used by the
		/// MenuAgentBase to calculate the dimensions necessary for the popup menus.
		/// </summary>
		/// <param name="appearance">Resolved appearance to use for measuring.</param>
		/// <returns>The dimensions necessary for rendering the text of this item and its shortcuts (if any)</returns>
		protected internal override Size GetTextSize( ref AppearanceData appearance )
		{
			return this.MeasureString( ref appearance, null, this.Text );
		}

		#endregion // GetTextSize

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance properties that the menu item does not resolve for.
		/// </summary>
		/// <param name="appearance">References the appearance in which to merge.</param>
		/// <param name="requestedProps">The appearance properties that are being requested for.</param>
		/// <param name="drawAsActive">If true, then the appearance is resolved as if the object were in the Active state (meaning that the object is under the mouse)</param>
		protected internal override void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
		{
			// The drawAsActive argument is ignored and this.DrawAsActive is passed on instead. For
			// an item that can never activate, this keeps measuring and drawing in step with the
			// item's own state.
			ToolbarsManager.ResolvePopupItemAppearance( null, this.UIRole, 
				ref appearance, ref requestedProps, this.DrawAsActive, this ); 
		}

		#endregion // ResolveAppearance

		#region GetMenuUIElement

		/// <summary>
		/// Returns a new element to represent the item
		/// </summary>
		/// <param name="parentElement">The parent element being generated</param>
		/// <param name="previousElement">The previous element to be reused if possible</param>
		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			// The previous element is reused only when it is already a header element. Any other
			// element type is replaced, so a recycled slot never keeps another item's element
			// class.
			QatCustomizeHeaderUIElement quhUIElement = previousElement as QatCustomizeHeaderUIElement;
			if (quhUIElement == null)
				quhUIElement = new QatCustomizeHeaderUIElement(parentElement, this);

			quhUIElement.InitializeElement(this, parentElement);
                return quhUIElement;
		}

		/// <summary>
		/// Returns the type of element used to represent this menu item
		/// </summary>
		protected internal override Type GetMenuUIElementType()
		{
			return typeof(QatCustomizeHeaderUIElement);
		}

		#endregion GetMenuUIElement
	}

	#region QatCustomizeHeaderUIElement Class

	/// <summary>
	/// UIElement class for the QatCustomizeHeaderMenuItem class
	/// </summary>
	/// <seealso cref="QatCustomizeHeaderMenuItem"/>
	public partial class QatCustomizeHeaderUIElement : PopupMenuItemUIElement
	{
		#region Constructor

		/// <summary>
		/// Has no behaviour of its own. It exists so that styling and hit testing can tell the
		/// header apart from ordinary popup menu items by type.
		/// </summary>
		internal QatCustomizeHeaderUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent, menuItem)
		{
		}

		#endregion Constructor		
	}

	#endregion QatCustomizeHeaderUIElement Class
}
