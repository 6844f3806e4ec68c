using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Month scroll button ui element
	/// </summary>
	public class MonthScrollButtonUIElement : MonthViewMultiScrollButtonUIElementBase
	{
		/// <summary>
		/// Creates a new MonthScrollButtonUIElement that is contained by the specified element.
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="scrollButtonType">ScrollButton type</param>
		public MonthScrollButtonUIElement( UIElement parent, ScrollButton scrollButtonType ) : base( parent, scrollButtonType )
		{
		}

		/// <summary>
		/// Called to initialize the appearance for this element.
		/// </summary>
		/// <param name="appearance">An AppearanceData object that should be initialized by the implementing element.</param>
		/// <param name="requestedPropFlags">A flag specifying which properties are being requested.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// The Month button type picks the month-specific appearance; it is resolved before the
			// base so those settings take priority over the base defaults.
			this.MonthViewMulti.ResolveScrollButtonAppearanceHelper( MonthViewMultiScrollButtonType.Month, ref appearance, ref requestedPropFlags );

			base.InitAppearance( ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method is called when the button is clicked.
		/// Elements derived from ButtonUIElementBase must implement this method in order
		/// to perform a default action when a button is clicked.
		/// </summary>
		protected override void OnButtonClick()
		{
			// Scrolls first, then asks whether another scroll in the same direction is still
			// possible, so the button disables itself as soon as the calendar reaches its limit.
			this.MonthViewMulti.ScrollMonths( this.ScrollButtonType );

			// Determine if we should not be enabled
			if ( !this.MonthViewMulti.CanScroll( MonthViewMultiScrollButtonType.Month, this.ScrollButtonType ) )
			{
				this.Enabled = false;

				// Once disabled, the pressed or captured state is cleared so the button does not
				// stay drawn as pressed or keep repeating.
				this.ResetCaptureFlags();
			}
		}

		#region ApplicationStylingRole Property

		internal override MonthViewMultiBaseApplicationStylingRole ApplicationStylingRole
		{
			get { return MonthViewMultiBaseApplicationStylingRole.MonthViewMultiMonthScrollButton; }
		}

		#endregion ApplicationStylingRole Property //ApplicationStylingRole

		#region AccessibilityInstance

		/// <summary>
		/// Returns the AccessibleObject related to this element.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( this.accessibleObject == null )
				{
					// When the owning calendar exists it creates the accessible object, so it can
					// substitute its own; the local wrapper is used only when there is no owner.
					if ( this.MonthViewMulti != null )					
						this.accessibleObject = this.MonthViewMulti.CreateAccessibilityInstance( this );
					else
						this.accessibleObject = new MonthScrollButtonUIElement.MonthScrollButtonAccessibleObject( this ).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}

		/// <summary>
		/// The accessibility object for the <see cref="MonthScrollButtonUIElement"/>
		/// </summary>
		public class MonthScrollButtonAccessibleObject : AccessibleObjectWrapper
		{
			// Private members

			private MonthScrollButtonUIElement monthScrollButtonUIElement;
			private ScrollButton scrollButtonType;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="monthScrollButtonUIElement">The <see cref="MonthScrollButtonUIElement"/></param>
			public MonthScrollButtonAccessibleObject( MonthScrollButtonUIElement monthScrollButtonUIElement )
			{
				if ( monthScrollButtonUIElement == null )
					throw new System.ArgumentNullException( "scrollButton" );

				this.monthScrollButtonUIElement = monthScrollButtonUIElement;
				// The scroll direction is captured once at construction and is not re-read from
				// the element afterwards.
				this.scrollButtonType = monthScrollButtonUIElement.ScrollButtonType;
			}

			#region Bounds

			/// <summary>
			/// Gets the location of the accessible object in screen coordinates.
			/// </summary>
			/// <value>An instance of the <see cref="Rectangle"/> structure that represents the bounding rectangle of the accessible object, in screen coordinates.</value>
			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.MonthScrollButtonUIElement;
					Control control = element.Control;

					// Screen coordinates need a window handle; an empty rectangle is reported
					// until the handle exists, and State then reports Offscreen.
					if ( control == null || !control.IsHandleCreated )
						return Rectangle.Empty;

					return control.RectangleToScreen( element.ClipRect );
				}
			}

			#endregion Bounds //Bounds

			#region DefaultAction

			/// <summary>
			/// Gets a string that describes the default action of the object. Not all objects have a default action.
			/// </summary>
			public override string DefaultAction
			{
				get
				{ 
					switch ( this.ScrollButtonType )
					{
						case ScrollButton.Left:
						{
							return SR.GetString( "Accessible_DefaultAction_ScrollPrevious" );
						}
						case ScrollButton.Right:
						{
							return SR.GetString( "Accessible_DefaultAction_ScrollNext" );
						}
						default:
							// Only Left and Right are given an action name; any other direction
							// has no default action.
							return string.Empty;
					}
				}
			}

			#endregion DefaultAction //DefaultAction

			#region Description

			/// <summary>
			/// Describes the visual appearance of the specified object. Not all objects have a description.
			/// </summary>
			public override string Description
			{
				get
				{
					string monthScrollButtonDisplayName = SR.GetString( "MonthScrollButtonUIElement_Accessibility_DisplayName" );
					// Any direction other than Left is described as "next", unlike DefaultAction,
					// which returns empty for unknown directions.
					string navigateDirectionName = this.monthScrollButtonUIElement.ScrollButtonType == ScrollButton.Left ?
						SR.GetString( "Accessible_Name_ScrollPrevious" ) :
						SR.GetString( "Accessible_Name_ScrollNext" );

					return string.Format( "{0}: {1}", monthScrollButtonDisplayName, navigateDirectionName );
				}
			}

			#endregion Description //Description

			#region DoDefaultAction

			/// <summary>
			/// Performs the default action associated with the accessible object.
			/// </summary>
			/// <remarks>
			/// <para class="body">The default is determined by the <see cref="DefaultAction"/> property.</para>
			/// </remarks>
			/// <exception cref="InvalidOperationException">No default action is associated with the accessible object.</exception>
			public override void DoDefaultAction()
			{
				UltraMonthViewMultiBase monthViewMulti = this.MonthScrollButtonUIElement.MonthViewMulti;

				if ( monthViewMulti == null )
					return;

				// Disabled buttons and buttons that cannot be clicked are ignored, so a screen
				// reader cannot scroll past the limit the button enforces.
				if (this.MonthScrollButtonUIElement.Enabled && this.MonthScrollButtonUIElement.CanClickButton)
					monthViewMulti.ScrollMonths(ScrollButtonType);
			}

			#endregion DoDefaultAction //DoDefaultAction

			#region GetChild

			/// <summary>
			/// Returns the specified child from the accessible object
			/// </summary>
			/// <param name="index">The zero based index of the child.</param>
			/// <returns>An <see cref="AccessibleObject"/> that represents the child accessible object corresponding to the specified index.</returns>
			public override AccessibleObject GetChild( int index )
			{
				return null;
			}

			#endregion GetChild //GetChild

			#region GetChildCount

			/// <summary>
			/// Returns the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object. If no children exist then 0 is returned. If the number of children cannot be determined, -1 is returned.</returns>
			public override int GetChildCount()
			{
				// There are no children
				return 0;
			}

			#endregion GetChildCount //GetChildCount

			#region GetFocused

			/// <summary>
			/// Gets the currently focused child, if any.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> that represents the currently focused child. If a child does not have the focus, the method returns null. If this object itself has the focus, it returns this object.</returns>
			public override AccessibleObject GetFocused()
			{
				return null;
			}

			#endregion GetFocused //GetFocused

			#region GetMarshallingControl

			/// <summary>
			/// Returns the Control to use when marshalling method calls from this accessible object.
			/// </summary>
			/// <returns>The <see cref="System.Windows.Forms.Control"/> to use when marshalling method calls from this AccessibleObject.</returns>
			protected override Control GetMarshallingControl()
			{
				return this.MonthScrollButtonUIElement.Control;
			}

			#endregion GetMarshallingControl //GetMarshallingControl

			#region GetSelected

			/// <summary>
			/// Returns the currently selected child.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> that represents the selected child. If no children are selected, the method returns null.</returns>
			public override AccessibleObject GetSelected()
			{
				return null;
			}

			#endregion GetSelected //GetSelected

			#region Help

			/// <summary>
			/// Gets a description of what the object does or how the object is used.
			/// </summary>
			public override string Help
			{
				get
				{
					return null;
				}
			}

			#endregion Help //Help

			#region HitTest

			/// <summary>
			/// Returns the child object at the specified screen coordinates.
			/// </summary>
			/// <param name="x">The horizontal screen coordinate.</param>
			/// <param name="y">The vertical screen coordinate.</param>
			/// <returns>An AccessibleObject that represents the child object at the given screen coordinates.</returns>
			public override AccessibleObject HitTest( int x, int y )
			{
				return base.HitTest( x, y );
			}

			#endregion HitTest //HitTest

			#region Name

			/// <summary>
			/// Gets or sets an acccessible object name.
			/// </summary>
			/// <value><para class="body">A string that represents the object name.</para></value>
			public override string Name
			{
				get
				{
					string specifiedName = base.Name;

					// A name set explicitly by the client wins; a direction-based name is used
					// only while none has been assigned.
					if ( specifiedName == null )
					{
						if ( this.MonthScrollButtonUIElement.ScrollButtonType == ScrollButton.Left )
							return SR.GetString( "Accessible_Name_ScrollPrevious" );
						else
							return SR.GetString( "Accessible_Name_ScrollNext" );
					}
					else
					{
						return specifiedName;
					}
				}
				set
				{
					base.Name = value;
				}
			}

			#endregion Name //Name

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">A value from the <see cref="AccessibleNavigation"/> enumeration.</param>
			/// <returns>An <see cref="AccessibleObject"/> that represents the current object. If the specified navigation direction is not valid, the method returns null.</returns>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				return this.monthScrollButtonUIElement.AccessibilityNavigationHelper( navdir );							
			}

			#endregion Navigate //Navigate

			#region Parent

			/// <summary>
			/// Gets the parent of an accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					Control c = this.MonthScrollButtonUIElement.Control;
					if ( c == null || !c.IsHandleCreated )
						return null;

					// The parent is the hosting control's accessible object, and null is returned
					// before its handle exists.
					return this.MonthScrollButtonUIElement.Control.AccessibilityObject;
				}
			}

			#endregion Parent //Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.PushButton;
				}
			}

			#endregion Role //Role

			#region Select

			/// <summary>
			/// Modifies the selection or moves the keyboard focus of the accessible object.
			/// </summary>
			/// <param name="flags">One of the <see cref="AccessibleSelection"/> values.</param>
			public override void Select( AccessibleSelection flags )
			{
				return;
			}

			#endregion Select //Select

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;
										
					// Unavailable takes precedence: a disabled button is never reported as
					// Invisible, even when the month buttons are hidden.
					if ( !this.MonthScrollButtonUIElement.Enabled )
						states |= AccessibleStates.Unavailable;
					else if ( this.MonthScrollButtonUIElement.MonthViewMulti != null && 
						!this.MonthScrollButtonUIElement.MonthViewMulti.MonthScrollButtonsVisibleResolved)
					{
						states |= AccessibleStates.Invisible;
					}

					// Offscreen is added independently of the other states, so a disabled button
					// with no handle reports both Unavailable and Offscreen.
					if ( this.Bounds.IsEmpty )						
						states |= AccessibleStates.Offscreen;					

					return states;
				}
			}

			#endregion State //State

			#region Value

			/// <summary>
			/// Gets or sets the value of an accessible object.
			/// </summary>
			public override string Value
			{
				get 
				{
					return string.Empty;
				}
				set 
				{
					return;
				}
			}

			#endregion Value //Value
			
			#region MonthScrollButtonUIElement

			internal MonthScrollButtonUIElement MonthScrollButtonUIElement
			{
				get { return this.monthScrollButtonUIElement; }
			}

			#endregion MonthScrollButtonUIElement //MonthScrollButtonUIElement

			#region ScrollButton

			internal System.Windows.Forms.ScrollButton ScrollButtonType
			{
				get { return this.scrollButtonType; }
			}

			#endregion ScrollButton //ScrollButton
		}

		#endregion AccessibilityInstance //AccessibilityInstance
	}
}
