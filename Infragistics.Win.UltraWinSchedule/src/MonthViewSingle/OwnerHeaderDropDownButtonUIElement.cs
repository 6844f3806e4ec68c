using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// UIElement used to display the DropDownButton at the right-end of a schedule's OwnerHeaderUIElement.
	/// </summary>
	public class OwnerHeaderDropDownButtonUIElement : DropDownButtonUIElement
	{
		internal const int PADDING = 1;
		internal const int MAX_HEIGHT = 16;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the OwnerHeaderDropDownButtonUIElement class.
		/// </summary>
		/// <param name="parent">The parent of this element.</param>
		public OwnerHeaderDropDownButtonUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion // Constructor

		#region UltraMonthViewSingleBase

		private UltraMonthViewSingleBase ultraMonthViewSingleBase = null;
		
		/// <summary>
		/// Returns the control as a UltraMonthViewSingleBase.
		/// </summary>
		public UltraMonthViewSingleBase UltraMonthViewSingleBase
		{
			get
			{
				// The control is cached on first successful cast. A failed cast leaves the field
				// null and is retried on the next call.
				if ( null == this.ultraMonthViewSingleBase )
					this.ultraMonthViewSingleBase = this.Control as UltraMonthViewSingleBase;

				return this.ultraMonthViewSingleBase;
			}
		}
		#endregion // UltraMonthViewSingleBase

		#region OwnerHeaderUIElement

		private OwnerHeaderUIElement ownerHeaderUIElement = null;

		internal OwnerHeaderUIElement OwnerHeaderUIElement
		{
			get
			{
				// The header ancestor is cached on first lookup. It can be null when the button is
				// not inside an OwnerHeaderUIElement, and DropDown would then throw.
				if (null == this.ownerHeaderUIElement)
				{
					this.ownerHeaderUIElement = this.GetAncestor(typeof(OwnerHeaderUIElement)) as OwnerHeaderUIElement;
				}

				return this.ownerHeaderUIElement;
			}
		}
		#endregion // OwnerHeaderUIElement

		#region DropDown
		internal void DropDown()
		{
			// The button is shown as pressed only while DoDropDown runs; the state is set back to
			// Enabled right after.
			this.ButtonState = UIElementButtonState.Pressed;
			
			// The button's own rectangle is passed so the list can be placed relative to the
			// button.
			this.OwnerHeaderUIElement.DoDropDown(this.Rect);

			// Irrespective of whether we drop down the combo or not, we want to reset the
			// ButtonState to our default state.
			this.ButtonState = UIElementButtonState.Enabled;
		}
		#endregion // DropDown

		#region DrawTheme

		// Don't use DrawThemeBackground. Conforms with the rest of
		// our themeing strategy too.
		//
		/// <summary>
		/// Draws the element with themes.
		/// </summary>
		/// <param name="drawParams">Specifies parameters used for drawing.</param>
		/// <returns>Returns true if the element was drawn with theme drawing.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return false;
		}
		#endregion // DrawTheme

		#region ButtonStyle
		
		/// <summary>
		/// Returns the UIElementButtonStyle to use when drawing the button.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				bool applyOffice2007ViewStyle = this.UltraMonthViewSingleBase.ViewStyleResolved == ViewStyle.Office2007;

				if (!applyOffice2007ViewStyle)
					return UIElementButtonStyle.Button3D;

				return UIElementButtonStyle.ComboBox;
			}
		}
		#endregion // ButtonStyle

		#region OnMouseDown
		
		/// <summary>
		/// Called when a mouse down is registered on the element.
		/// </summary>
		/// <param name="e">Provides information about the event.</param>
		/// <param name="adjustableArea">Indicates if the mouse down occurred in the element's adjustable area.</param>
		/// <param name="captureMouseForElement">The element to assign capture to.</param>
		/// <returns>True if capture mouse was set to something.</returns> 
		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// when the button is clicked, it should drop down.
			this.DropDown();

			// Returning true tells the caller that mouse capture has been handled, even though
			// captureMouseForElement is not set here.
			return true;
		}
		#endregion // OnMouseDown

		#region InitAppearance

		/// <summary>
		/// Resolves appearance object that should be used to display this object. Override to force base on specific context objects.
		/// </summary>
		/// <param name="appearance">Initialized with values from the most significant source (in terms of specifying value for the specific property) that has a value specified.</param>
		/// <param name="requestedProps">Indicates the specific values that need to be retrieved. Can be set to 'not required' by derived classes to indicate properties which are resolved.</param>
		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// Because we're using ButtonStyle.ComboBox, the base DropDownButtonUIElement class calls GetContext with a
			// primary context of type ISelectionStrategy in an attempt to get an appearance for the combo.
			// We only want our UltraMonthViewSingleBase or Owner to be the primary context so that's why we need to
			// override InitAppearance.
			//
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Only the ComboBox style, which is the Office2007 view style, redirects appearance to
			// the owner header. Other styles go straight to the base class.
			switch (buttonStyle)
			{
				case UIElementButtonStyle.Standard:
					break;

				
				case UIElementButtonStyle.ComboBox:
				{
					
					// Here the owner is read from the header ancestor rather than from the context
					// chain as the scroll button does.
					Owner owner = this.OwnerHeaderUIElement.Owner;
					AppearancePropFlags resolvedProps = AppearancePropFlags.FontData | AppearancePropFlags.BackColor;

					// Call this method instead of ResolveAppearance so we resolve in the same order.
					//
					this.UltraMonthViewSingleBase.ResolveOwnerHeaderAppearance( owner, ref appearance, ref resolvedProps, true );

					// Font and back color that the owner header chain did not resolve are removed
					// from the request, so the combo defaults cannot supply them.
					if ( 0 == ( resolvedProps & AppearancePropFlags.FontData ) )
						requestedProps = requestedProps & ~AppearancePropFlags.FontData;

					if ( 0 == (resolvedProps & AppearancePropFlags.BackColor) )
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;

					break;
				}
			}

			base.InitAppearance (ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Gets a set of default appearance values that should be used by this AppearanceHolder. Called by ResolveAppearance so that the UIElement can set appearance values
		/// with the lowest possible precedence. Note that if the requestedProps parameter does not contain a given property (e.g. ForeColor), then Appearance will be unable to return
		/// a value for that property until InitAppearance has been called for a subsequent UIElement. Be sure you check for the requested properties before setting them.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure that new property values should be written into.</param>
		/// <param name="requestedProps">The flags that specify which properties are needed.</param>
		protected override void InitializeDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Base defaults are applied only for the Office2003 and ComboBox styles. Other styles
			// get no base defaults here.
			switch ( this.ButtonStyle )
			{
				case UIElementButtonStyle.Office2003:
				case UIElementButtonStyle.ComboBox:

					// For combo and focus lite button to not to get the font and backcolor values from
					// the defaults when they are not in the grid context chain.
					//
					base.InitializeDefaultAppearance( ref appearance, ref requestedProps );
					break;
			}

			// We can add this OverrideAppearance function to the OwnerHeaderUIElement class but that will affect
			// all the UltraMonthViewSingle controls which it is undesired because this is just a Office 2003/2007
			// style fix up.
			//
			if ( null != this.OwnerHeaderUIElement )
			{
				// ForeColorDisabled and AlphaLevel are dropped from the request unless already
				// set, so the owner header resolution below does not fill them.
				if ( 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
					requestedProps = requestedProps & ~AppearancePropFlags.ForeColorDisabled;

				if ( 0 != ( requestedProps & AppearancePropFlags.AlphaLevel ) &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.AlphaLevel ) )
					requestedProps = requestedProps & ~AppearancePropFlags.AlphaLevel;

				// This reads the cached field directly, which is valid only because the property
				// getter in the condition above has just filled it.
				this.UltraMonthViewSingleBase.ResolveOwnerHeaderAppearance( this.ownerHeaderUIElement.Owner, ref appearance, ref requestedProps );
			}
		}
		#endregion // InitAppearance

		#region IsPressed

		/// <summary>
		/// Returns true is the element is pressed.
		/// </summary>
		public override bool IsPressed
		{
			get
			{
				// The button also reports pressed while the control's swap drop-down list is open,
				// so it stays drawn down during the drop-down.
				if ( base.IsPressed )
					return true;

				UltraMonthViewSingleBase ownerControl = this.UltraMonthViewSingleBase;

				if ( null != ownerControl )
				{
					ValueList list = ownerControl.SwapDropDownList;

					return null != list && ((IValueList)list).IsDroppedDown;
				}

				return false;
			}
		}
		#endregion // IsPressed

		#region IsAccessibleElement
		
		/// <summary>
		/// Returns true if element supports the accessibility object.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}
		#endregion // IsAccessibleElement

		#region AccessibilityInstance

		private AccessibleObject accessibleObject = null;

		/// <summary>
		/// Returns the accessibility instance.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if (null == this.accessibleObject)
				{
					UltraMonthViewSingle ultraMonthViewSingle = this.Control as UltraMonthViewSingle;

					if (null != ultraMonthViewSingle)
						this.accessibleObject = ultraMonthViewSingle.CreateAccessibilityInstance(this);
					else
						this.accessibleObject = new OwnerHeaderDropDownButtonAccessibleObject(this).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}

		/// <summary>
		/// Accessible object for the OwnerHeaderDropDownButtonUIElement.
		/// </summary>
		public class OwnerHeaderDropDownButtonAccessibleObject : UIElementAccessibleObject
		{
			private OwnerHeaderDropDownButtonUIElement ownerHeaderDropDownButtonUIElement;

			/// <summary>
			/// Initializes a new instance of the OwnerHeaderDropDownButtonAccessibleObject class.
			/// </summary>
			/// <param name="ownerHeaderDropDownButtonUIElement">The OwnerHeaderDropDownButtonUIElement.</param>
			public OwnerHeaderDropDownButtonAccessibleObject(OwnerHeaderDropDownButtonUIElement ownerHeaderDropDownButtonUIElement) 
				: base(ownerHeaderDropDownButtonUIElement, AccessibleRole.PushButton, "Owner DropDown Button")
			{
				if (null == ownerHeaderDropDownButtonUIElement)
				{
					throw new ArgumentNullException("ownerHeaderDropDownButtonUIElement");
				}

				this.ownerHeaderDropDownButtonUIElement = ownerHeaderDropDownButtonUIElement;
			}

			/// <summary>
			/// Gets/sets a description of the default action.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return Shared.SR.GetString( "Accessible_DefaultAction_Press" );
				}
			}
        
			/// <summary>
			/// Performs the default action.
			/// </summary>
			public override void DoDefaultAction()
			{
				this.ownerHeaderDropDownButtonUIElement.DropDown();
			}

			/// <summary>
			/// Navigates to the specified accessible object.
			/// </summary>
			/// <param name="navdir">Specifies the direction in which to navigate.</param>
			/// <returns>Returns an AccessibleObject or null.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						// Down and Next jump from the header button into the month area of the
						// same owner column. If no month area exists, the base navigation is used.
						UIElement owner = this.ownerHeaderDropDownButtonUIElement.GetAncestor(typeof(Infragistics.Win.UltraWinSchedule.MonthViewSingle.OwnerUIElement));
						if (owner != null)
						{
							UIElement activeMUIElement = owner.GetDescendant(typeof(Infragistics.Win.UltraWinSchedule.MonthViewSingle.MonthAreaUIElement));
							if (activeMUIElement != null)
							{
								return activeMUIElement.AccessibilityInstance;
							}
						}
						break;
				}
            
				return base.Navigate (navdir);		
			}

			/// <summary>
			/// Gets the state of the accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					UltraMonthViewSingleBase control = ownerHeaderDropDownButtonUIElement.Control as UltraMonthViewSingleBase;

					if (null == control)
						return state;

					if (!control.Enabled)
					{
						state |= AccessibleStates.Unavailable;
					}
					else
					{
						if (!this.ownerHeaderDropDownButtonUIElement.Enabled)
						{
							state |= AccessibleStates.Unavailable;
						}
						if (!control.Visible)
						{
							state |= AccessibleStates.Invisible;
						}
					}
                    
					// Empty bounds mark the button Offscreen regardless of the enabled checks
					// above.
					if (this.Bounds.IsEmpty)
					{
						state |= AccessibleStates.Offscreen;
					}

					return state;
				}
			}
		}
		#endregion // AccessibilityInstance
	}
}
