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
	/// Year scroll button ui element.
	/// </summary>
	public partial class YearScrollButtonUIElement : MonthViewMultiScrollButtonUIElementBase, IToolTipItem
	{
		#region Constructor

		/// <summary>
		/// Creates a new YearScrollButtonUIElement that is contained by the specified element.
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="scrollButtonType">ScrollButton type</param>
		public YearScrollButtonUIElement( UIElement parent, ScrollButton scrollButtonType ) : base( parent, scrollButtonType )
		{
			// Runs Initialize at construction so that the tooltip item is registered before the
			// element is ever hovered.
			this.Initialize();
		}

		#endregion Constructor

		#region Base Overrides

		#region Initialize

		/// <summary>
		/// Called to initialilze a newly created UIElement. Derived classes sould 
		/// override this to perform any initialization, such as setting the value
		/// of the element's ToolTipItem property.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// The element supplies its own tooltip through IToolTipItem.GetToolTipInfo.
			this.ToolTipItem = this;
		}
		#endregion Initialize

		#region InitAppearance

		/// <summary>
		/// Called to initialize the appearance for this element.
		/// </summary>
		/// <param name="appearance">An AppearanceData object that should be initialized by the implementing element.</param>
		/// <param name="requestedPropFlags">A flag specifying which properties are being requested.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// The Year button type selects the year-specific appearance, applied before the base
			// resolves the rest.
			this.MonthViewMulti.ResolveScrollButtonAppearanceHelper( MonthViewMultiScrollButtonType.Year, ref appearance, ref requestedPropFlags );

			base.InitAppearance( ref appearance, ref requestedPropFlags );
		}

		#endregion InitAppearance

		#region OnButtonClick

		/// <summary>
		/// This method is called when the button is clicked.
		/// Elements derived from ButtonUIElementBase must implement this method in order
		/// to perform a default action when a button is clicked.
		/// </summary>
		protected override void OnButtonClick()
		{
			// Scrolls by the resolved year step, then disables the button if no further scroll in
			// this direction is possible.
			this.MonthViewMulti.ScrollYears( this.ScrollButtonType );

			// Determine if we should not be enabled
			if ( !this.MonthViewMulti.CanScroll( MonthViewMultiScrollButtonType.Year, this.ScrollButtonType ) )
			{
				this.Enabled = false;

				this.ResetCaptureFlags();
			}
		}

		#endregion OnButtonClick

		#region ApplicationStylingRole Property

		internal override MonthViewMultiBaseApplicationStylingRole ApplicationStylingRole
		{
			get { return MonthViewMultiBaseApplicationStylingRole.MonthViewMultiYearScrollButton; }
		}

		#endregion ApplicationStylingRole Property //ApplicationStylingRole

		#region DrawForeground

		/// <summary>
		/// Draws the glyph used for the scroll button
		/// </summary>
		/// <param name="drawParams">UIElement drawing parameters.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			this.DrawForegroundHelper( ref drawParams, false );
		}

		#endregion DrawForeground

		#region DrawTheme

		/// <summary>
		/// Draws the scroll button's background using system's XP ThumbScroll visual style.
		/// </summary>
		/// <param name="drawParams">UIElement drawing parameters.</param>
		/// <returns>Returns true if the ScrollThumb was drawn, false otherwise.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// The themed thumb is drawn first; the glyph is drawn over it only when the theme
			// actually painted, otherwise false lets the default non-themed drawing run.
			bool drawnBackground = XPThemes.ScrollBar.DrawScrollThumb(
				System.Windows.Forms.Orientation.Horizontal, ref drawParams, 
				this.Rect, drawParams.InvalidRect, 
				this.ButtonState, false );

			if( drawnBackground ) 
			{
				this.DrawForegroundHelper( ref drawParams, true );
			}

			return drawnBackground;
		}

		#endregion DrawTheme
		
		#endregion Base Overrides

		#region IToolTipItem members

		ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo )
		{
			UltraMonthViewMultiBase monthViewMulti = this.MonthViewMulti;
			if (monthViewMulti == null)
				return toolTipInfo;

			// Disabled buttons get no tooltip; the incoming info is returned unchanged.
			if (!this.Enabled)
				return toolTipInfo;

			// Looked up with an empty argument only to find out whether the resource exists; a
			// missing or empty resource means no tooltip.
			string toolTip = SR.GetString("YearScrollButtonUIElement_ToolTipText", string.Empty);
			if (toolTip == null || toolTip.Length == 0)
				return toolTipInfo;

			// The singular resource is used only for exactly 1; every other count, including 0,
			// uses the plural.
			int years = monthViewMulti.YearScrollChangeResolved;
			string sYears =
			   (years == 1) ?
			   SR.GetString("LOC_Year", years) :
				SR.GetString("LOC_Years", years);

			toolTipInfo.ToolTipText = SR.GetString("YearScrollButtonUIElement_ToolTipText", sYears);

			Point pt = Control.MousePosition;
			// Places the tooltip one cursor height below the mouse so the cursor does not cover
			// it.
			pt.Offset(0, SystemInformation.CursorSize.Height);
			toolTipInfo.Location = pt;

			return toolTipInfo;
		}

		#endregion IToolTipItem members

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
					// Unlike the month button, the wrapper is always created here and the calendar
					// is never asked to supply it.
					this.accessibleObject = new YearScrollButtonUIElement.YearScrollButtonAccessibleObject( this ).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}

		/// <summary>
		/// The accessibility object for the <see cref="YearScrollButtonUIElement"/>
		/// </summary>
		public class YearScrollButtonAccessibleObject : AccessibleObjectWrapper
		{
			// Private members
			private YearScrollButtonUIElement yearScrollButtonUIElement;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="yearScrollButtonUIElement">The <see cref="YearScrollButtonUIElement"/></param>
			public YearScrollButtonAccessibleObject( YearScrollButtonUIElement yearScrollButtonUIElement )
			{
				if ( yearScrollButtonUIElement == null )
					throw new System.ArgumentNullException( "yearScrollButtonUIElement" );

				this.yearScrollButtonUIElement = yearScrollButtonUIElement;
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
					YearScrollButtonUIElement element = this.yearScrollButtonUIElement;
					// Measured against the calendar control itself; a missing calendar yields an
					// empty rectangle, which State reports as Offscreen.
					UltraMonthViewMultiBase control = element.MonthViewMulti;

					if ( control == null )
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
					switch ( this.yearScrollButtonUIElement.ScrollButtonType )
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
					string yearScrollButtonDisplayName = SR.GetString( "YearScrollButtonUIElement_Accessibility_DisplayName" );
					string navigateDirectionName = this.yearScrollButtonUIElement.ScrollButtonType == ScrollButton.Left ?
						SR.GetString( "Accessible_Name_ScrollPrevious" ) :
						SR.GetString( "Accessible_Name_ScrollNext" );

					return string.Format( "{0}: {1}", yearScrollButtonDisplayName, navigateDirectionName );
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
				// A disabled button ignores the default action, so a screen reader cannot scroll
				// past the year limit.
				if (!this.yearScrollButtonUIElement.Enabled)
					return;

				UltraMonthViewMultiBase control = this.yearScrollButtonUIElement.MonthViewMulti;

				if ( control != null )
					control.ScrollYears( this.yearScrollButtonUIElement.ScrollButtonType );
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
				// There are no children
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
				// Calls are marshalled onto the calendar control's thread and may be null when
				// there is no calendar.
				return this.yearScrollButtonUIElement.MonthViewMulti;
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

					if ( specifiedName == null )
					{
						if ( this.yearScrollButtonUIElement.ScrollButtonType == ScrollButton.Left )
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
				return this.yearScrollButtonUIElement.AccessibilityNavigationHelper( navdir );							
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
					Control c = this.yearScrollButtonUIElement.Control;
					// Null is returned until the hosting control has a handle, because its
					// accessible object is not usable before then.
					if ( c == null || !c.IsHandleCreated )
						return null;

					return this.yearScrollButtonUIElement.Control.AccessibilityObject;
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
										
					// Unavailable overrides the visibility check: a disabled button is never also
					// reported Invisible.
					if ( !this.yearScrollButtonUIElement.Enabled )
					{
						states |= AccessibleStates.Unavailable;
					}
					else if (this.yearScrollButtonUIElement.MonthViewMulti != null && 
						!this.yearScrollButtonUIElement.MonthViewMulti.YearScrollButtonsVisibleResolved )
					{
						states |= AccessibleStates.Invisible;
					}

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

			#region HitTest
		
			/// <summary>
			/// Returns the child object at the specified screen coordinates.
			/// </summary>
			/// <param name="x">The horizontal screen coordinate.</param>
			/// <param name="y">The vertical screen coordinate.</param>
			/// <returns>An AccessibleObject that represents the child object at the given screen coordinates.</returns>
			public override AccessibleObject HitTest( int x, int y )
			{
				return base.HitTest(x, y);
			}

			#endregion HitTest


			#region YearScrollButtonUIElement
			
			internal YearScrollButtonUIElement YearScrollButtonUIElement
			{
				get { return this.yearScrollButtonUIElement; }
			}

			#endregion YearScrollButtonUIElement //YearScrollButtonUIElement
		}

		#endregion AccessibilityInstance //AccessibilityInstance
	}
}
