using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement root class for <see cref="QuickCustomizePopupControl"/> derived class.
	/// </summary>
	public partial class QuickCustomizePopupControlUIElement : PopupMenuControlUIElement
	{
		#region Constructor

		internal QuickCustomizePopupControlUIElement( QuickCustomizePopupControl popupControl )
			: base( popupControl )
		{
		}

		#endregion // Constructor

		#region Overrides


		#region ChildElementArrayCapacity

		/// <summary>
		/// Gets the initial capacity of the child elements array
		/// </summary>
		protected override int ChildElementArrayCapacity
		{
			get
			{ 
				// Sized for the separator and item area added in PositionChildElements, with room
				// to spare.
				return 5; 
			}
		}

		#endregion // ChildElementArrayCapacity

		#region InitAppearance

		/// <summary>
		/// Called to allow the element the chance to cascade its appearance by invoking
		/// AppearanceData.MergeData (or MergeColors, MergeBorderStyle etc.). 
		/// </summary>
		/// <param name="appearance">Structure to be populated with appearance properties</param>
		/// <param name="requestedProps">Flags to indicate which properties are being requested</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{			
			// set the appearance
			//
			this.MenuAgent.ResolveMenuAppearance(ref appearance, ref requestedProps, this );
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Called to have an element perform positioning of its child elements. 
		/// </summary>
		/// <remarks>
		/// Typically called by operations such as set visible and resize parent
		/// </remarks>
		protected override void PositionChildElements()
		{	
			Rectangle			rcInsideBorders		= this.RectInsideBorders;
			Rectangle			remainingRect		= rcInsideBorders;
			UIElement			childElement;
			Control				embeddedControl;

			// Only the first embedded control is measured; its height is reserved above the menu
			// items.
			if ( this.Control.Controls.Count == 0 )
				embeddedControl = null;
			else
				embeddedControl = this.Control.Controls[0];

			Rectangle controlRect = Rectangle.Empty;

			if ( null != embeddedControl )
				controlRect = embeddedControl.Bounds;

			UIElementsCollection oldElements = this.ChildElements;

			// The old children are kept in oldElements so existing separator and item area
			// elements can be reused instead of recreated.
			this.childElementsCollection = null;

			// With no menu items the element is left with no children at all, not even for an
			// embedded control.
			if ( this.MenuAgent.MenuItems.Count == 0 )
				return;

			if ( false == controlRect.IsEmpty )
			{
				// Example: a 24 pixel control and a 3 pixel separator leave the item area starting
				// 27 pixels below the inside top.
				remainingRect.Y += controlRect.Height;
				remainingRect.Height -= controlRect.Height;

				// add the separator for the embedded control if it doesn't already exist
				//
				childElement = (PopupMenuSeparatorItemUIElement)UIElement.ExtractExistingElement(
					oldElements,
					typeof( PopupMenuSeparatorItemUIElement ),
					true );

				if ( null == childElement )
					childElement = new PopupMenuSeparatorItemUIElement( this );

				Rectangle separatorRect = remainingRect;
				separatorRect.Height = this.MenuAgent.Metrics.MenuitemSeparatorHeight;
				childElement.Rect = separatorRect;
				this.ChildElements.Add( childElement );

				remainingRect.Y += this.MenuAgent.Metrics.MenuitemSeparatorHeight;
				remainingRect.Height -= this.MenuAgent.Metrics.MenuitemSeparatorHeight;
			}

			childElement = (PopupMenuItemAreaUIElement)UIElement.ExtractExistingElement(
				oldElements,
				typeof( PopupMenuItemAreaUIElement ),
				true );

			// A reused item area is rebound to the current agent, since the agent may have changed
			// since the last layout.
			if ( null == childElement )
				childElement = new PopupMenuItemAreaUIElement( this,
					this.MenuAgent );
			else
				((PopupMenuItemAreaUIElement)childElement).InitializeElement( this.MenuAgent );

			// set the rect of our tools element to the remainingRect
			//
			childElement.Rect = remainingRect;
			this.ChildElements.Add( childElement );
		}

		#endregion // PositionChildElements

		#endregion // Overrides

		#region PUBLIC Properties

		/// <summary>
		/// Gets the toolbar attached to the menu control
		/// </summary>
		public UltraToolbarBase Toolbar
		{
			get
			{
				return ((QuickCustomizePopupControl)this.PopupControl).Toolbar;
			}
		}

		#endregion // PUBLIC Properties
	}
}
