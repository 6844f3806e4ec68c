using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule; 

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// UIElement used to represent a button used to scroll through owners.
	/// </summary>
	public class OwnerHeaderScrollButtonUIElement : ScrollButtonUIElement
	{
		internal const int PADDING = 1;
		internal const int MAX_HEIGHT = 16;
		
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the OwnerHeaderScrollButtonUIElement class.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="scrollButtonType">Type of scroll button.</param>
		public OwnerHeaderScrollButtonUIElement(UIElement parent, System.Windows.Forms.ScrollButton scrollButtonType) : base(parent, scrollButtonType)
		{
		}
		#endregion // Constructor

		#region Initialize
		
		/// <summary>
		/// Initializes the state of the UIElement.
		/// </summary>
		public void Initialize(System.Windows.Forms.ScrollButton scrollButtonType)
		{
			// Only the button type changes here; the parent, bounds and enabled state are left as
			// they are, so VerifyEnabledState must be called separately when the type changes.
			this.ScrollButtonType = scrollButtonType;
		}
		#endregion // Initialize

		#region UltraMonthViewSingleBase

		private UltraMonthViewSingleBase ultraMonthViewSingleBase = null;
		
		/// <summary>
		/// Returns the control as a UltraMonthViewSingleBase.
		/// </summary>
		public UltraMonthViewSingleBase UltraMonthViewSingleBase
		{
			get
			{
				// The control is looked up once and cached; if it is not an
				// UltraMonthViewSingleBase the lookup is retried on every call and null is
				// returned.
				if ( null == this.ultraMonthViewSingleBase )
					this.ultraMonthViewSingleBase = this.Control as UltraMonthViewSingleBase;

				return this.ultraMonthViewSingleBase;
			}
		}
		#endregion // UltraMonthViewSingleBase

		#region InitAppearance
		
		/// <summary>
		/// Resolves appearance object that should be used to display this object. Override to force base on specific context objects.
		/// </summary>
		/// <param name="appearance">Initialized with values from the most significant source (in terms of specifying value for the specific property) that has a value specified.</param>
		/// <param name="requestedProps">Indicates the specific values that need to be retrieved. Can be set to 'not required' by derived classes to indicate properties which are resolved.</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Because we're using ButtonStyle.ComboBox, the base class calls GetContext with a
			// primary context of type ISelectionStrategy in an attempt to get an appearance for the combo.
			// We only want our UltraMonthViewSingleBase or Owner to be the primary context so that's why we need to
			// override InitAppearance.
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Only the ComboBox style needs special handling. Standard and Button3D fall through
			// to the base resolution unchanged.
			switch (buttonStyle)
			{
				case UIElementButtonStyle.Standard:
					break;

				
				case UIElementButtonStyle.ComboBox:
				{
					// The owner comes from the context chain, so it is null when the button is not
					// under an element whose context is an Owner.
					Owner owner = this.GetContext( typeof( Owner ), true ) as Owner;
					AppearancePropFlags resolvedProps = AppearancePropFlags.FontData | AppearancePropFlags.BackColor;

					// Call this method instead of ResolveAppearance so we resolve in the same order.
					//
					this.UltraMonthViewSingleBase.ResolveOwnerHeaderAppearance( owner, ref appearance, ref resolvedProps, true );

					// A flag still set in resolvedProps means the owner header appearance did not
					// supply it. The flag is then cleared from requestedProps so the base class
					// does not fill it from the combo context.
					if ( 0 == ( resolvedProps & AppearancePropFlags.FontData ) )
						requestedProps = requestedProps & ~AppearancePropFlags.FontData;

					if ( 0 == (resolvedProps & AppearancePropFlags.BackColor) )
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;

					break;
				}
			}

			// This must run after the ComboBox branch so the base class sees the reduced
			// requestedProps.
			base.InitAppearance (ref appearance, ref requestedProps);
		}
		
		#endregion // InitAppearance

		#region VerifyEnabledState
		
		internal void VerifyEnabledState()
		{
			// Left is disabled only at the minimum scroll position and Right only at the maximum.
			// Any other button type keeps its current Enabled value.
			if (this.ScrollButtonType == ScrollButton.Left)
			{
				if (this.UltraMonthViewSingleBase.HorizontalScrollPos == this.UltraMonthViewSingleBase.MinHorzScrollPos)
				{
					this.Enabled = false;
				}
				else
				{
					this.Enabled = true;
				}
			}

			if (this.ScrollButtonType == ScrollButton.Right)
			{
				if (this.UltraMonthViewSingleBase.HorizontalScrollPos == this.UltraMonthViewSingleBase.MaxHorzScrollPos)
				{
					this.Enabled = false;
				}
				else
				{
					this.Enabled = true;
				}

			}
		}
		#endregion // VerifyEnabledState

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
			// Returning false makes the element always take the non-themed drawing path.
			return false;
		}
		#endregion // DrawTheme

		#region OnClick
		
		/// <summary>
		/// Called when the element is clicked.
		/// </summary>
		protected override void OnClick()
		{
			// Mouse clicks and the accessible DoDefaultAction both go through InvokeClick, so both
			// scroll the same way.
			this.InvokeClick();
		}
		#endregion // OnClick

		#region ButtonStyle
		
		/// <summary>
		/// Returns the UIElementButtonStyle to use when drawing the button.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// Office2007 uses the ComboBox style and every other view style uses Button3D.
				// This value drives the InitAppearance branch above.
				bool applyOffice2007ViewStyle = this.UltraMonthViewSingleBase.ViewStyleResolved == ViewStyle.Office2007;

				if (!applyOffice2007ViewStyle)
					return UIElementButtonStyle.Button3D;

				return UIElementButtonStyle.ComboBox;
			}
		}
		#endregion // ButtonStyle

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
				// The accessible object is created on first request and then reused for the life
				// of this element.
				if (null == this.accessibleObject)
				{
					UltraMonthViewSingle ultraMonthViewSingle = this.Control as UltraMonthViewSingle;

					if (null != ultraMonthViewSingle)
						this.accessibleObject = ultraMonthViewSingle.CreateAccessibilityInstance(this);
					else
						this.accessibleObject = new OwnerHeaderScrollButtonAccessibleObject(this).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}
		#endregion // AccessibilityInstance

		#region InvokeClick
		
		internal void InvokeClick()
		{
			base.OnClick();
			// Left scrolls by -1 and Right by +1. Any other type passes 0 to DoOwnerScroll.
			int amountToScroll = 0;
			if (this.ScrollButtonType == ScrollButton.Left)
			{
				amountToScroll = -1;
			}
			else if (this.ScrollButtonType == ScrollButton.Right)
			{
				amountToScroll = 1;
			}

			// The enabled state is checked after the scroll so that a button which has just
			// reached the first or last owner turns itself off.
			this.UltraMonthViewSingleBase.DoOwnerScroll(amountToScroll);

			this.VerifyEnabledState();
		}
		#endregion // InvokeClick

		#region OwnerHeaderScrollButtonAccessibleObject

		/// <summary>
		/// Accessible object for the OwnerHeaderScrollButtonUIElement.
		/// </summary>
		public class OwnerHeaderScrollButtonAccessibleObject : UIElementAccessibleObject
		{
			private OwnerHeaderScrollButtonUIElement ownerHeaderScrollButtonUIElement;

			/// <summary>
			/// Initializes a new instance of the OwnerHeaderScrollButtonAccessibleObject class.
			/// </summary>
			/// <param name="ownerHeaderScrollButtonUIElement">The owner header scroll button UIElement.</param>
			public OwnerHeaderScrollButtonAccessibleObject(OwnerHeaderScrollButtonUIElement ownerHeaderScrollButtonUIElement) 
				: base(ownerHeaderScrollButtonUIElement, AccessibleRole.PushButton)
			{
				if (null == ownerHeaderScrollButtonUIElement)
				{
					throw new ArgumentNullException("ownerHeaderScrollButtonUIElement");
				}

				this.ownerHeaderScrollButtonUIElement = ownerHeaderScrollButtonUIElement;
			}

			/// <summary>
			/// Gets a default action for the scroll button.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					if (this.ownerHeaderScrollButtonUIElement.ScrollButtonType == System.Windows.Forms.ScrollButton.Left)
						return Infragistics.Shared.SR.GetString("Accessible_DefaultAction_ScrollPrevious");
					else
						return Infragistics.Shared.SR.GetString("Accessible_DefaultAction_ScrollNext");
				}
			}
        
			/// <summary>
			/// Performs the default action.
			/// </summary>
			public override void DoDefaultAction()
			{
				ownerHeaderScrollButtonUIElement.InvokeClick();
			}

			/// <summary>
			/// Gets/sets the name of the element.
			/// </summary>
			public override string Name
			{
				get 
				{ 
					string name = base.Name;

					// A name set explicitly through the setter takes precedence over the fixed
					// "Previous" or "Next" fallback.
					if ( name != null && name.Length > 0 )
						return name;

					switch (this.ownerHeaderScrollButtonUIElement.ScrollButtonType)
					{
						case System.Windows.Forms.ScrollButton.Left:
							return "Previous";
						case System.Windows.Forms.ScrollButton.Right:
							return "Next";
						default:
							return string.Empty;
					}
				}
				set 
				{ 
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to the specified accessible object.
			/// </summary>
			/// <param name="navdir">Specifies the direction in which to navigate.</param>
			/// <returns>Returns an AccessibleObject or null.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Left and Up from the Left button return null, so it acts as the first stop.
				// Right or Next goes to the sibling button, and Down goes into the first visible
				// owner.
				if (this.ownerHeaderScrollButtonUIElement.ScrollButtonType == ScrollButton.Left)
				{
					switch (navdir)
					{
						case AccessibleNavigation.Up:
						case AccessibleNavigation.Left:
						case AccessibleNavigation.Previous:
							return null;
						case AccessibleNavigation.Right:
						case AccessibleNavigation.Next:
							return this.GetOwnerHeaderScrollButtonAccessibleObject(false);
						case AccessibleNavigation.Down:
							return this.GetFirstVisibleOwnerAccessibleObject();
					}
				}
				else
				{
					// From the Right button, Next goes to the first visible owner and Down goes to
					// the last visible owner. Up and Right return null.
					switch (navdir)
					{
						case AccessibleNavigation.Left:
						case AccessibleNavigation.Previous:
							return this.GetOwnerHeaderScrollButtonAccessibleObject(true);
						case AccessibleNavigation.Up:
						case AccessibleNavigation.Right:
							return null;
						case AccessibleNavigation.Next:
							return this.GetFirstVisibleOwnerAccessibleObject();
						case AccessibleNavigation.Down:
							return this.GetLastVisibleOwnerAccessibleObject();
					}
				}

				// Directions not handled above, and every direction when the control is not an
				// UltraMonthViewSingle, defer to the base navigation.
				return base.Navigate (navdir);
			}

			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					// The parent is the control's main element rather than the immediate UI
					// parent. It is null when the element is detached.
					UIElement parent = this.ownerHeaderScrollButtonUIElement.GetAncestor(typeof(UltraMonthViewSingleUIElement));

					if (null == parent)
						return null;

					return parent.AccessibilityInstance;
				}
			}

			/// <summary>
			/// Gets the state of the accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					UltraMonthViewSingleBase control = ownerHeaderScrollButtonUIElement.Control as UltraMonthViewSingleBase;

					if (null == control)
						return state;

					// When the control is disabled, the Invisible check is skipped, so only
					// Unavailable and possibly Offscreen are reported.
					if (!control.Enabled)
					{
						state |= AccessibleStates.Unavailable;
					}
					else
					{
						if (!this.ownerHeaderScrollButtonUIElement.Enabled)
						{
							state |= AccessibleStates.Unavailable;
						}
						if (!control.Visible)
						{
							state |= AccessibleStates.Invisible;
						}
					}
                    
					// Empty bounds mark the button Offscreen whether or not the control is
					// enabled.
					if (this.Bounds.IsEmpty)
					{
						state |= AccessibleStates.Offscreen;
					}

					return state;
				}
			}

			/// <summary>
			/// Navigation to the other scroll button is delegated to the control. Passing true asks
			/// for the previous (left) button.
			/// </summary>
			private AccessibleObject GetOwnerHeaderScrollButtonAccessibleObject(bool previous)
			{
				UltraMonthViewSingle singleView = this.ownerHeaderScrollButtonUIElement.Control as UltraMonthViewSingle;
				// Handle null singleView.
				// 
				if ( null == singleView )
					return null;

				return singleView.GetOwnerHeaderScrollButtonAccessibleObject( previous );
			}

			private AccessibleObject GetFirstVisibleOwnerAccessibleObject()
			{
				UltraMonthViewSingle singleView = this.ownerHeaderScrollButtonUIElement.Control as UltraMonthViewSingle;
				// Handle null singleView.
				// 
				if ( null == singleView )
					return null;

				return singleView.GetFirstVisibleOwnerAccessibleObject( );
			}

			private AccessibleObject GetLastVisibleOwnerAccessibleObject()
			{
				UltraMonthViewSingle singleView = this.ownerHeaderScrollButtonUIElement.Control as UltraMonthViewSingle;
				// Handle null singleView.
				// 
				if ( null == singleView )
					return null;

				return singleView.GetLastVisibleOwnerAccessibleObject( );
			}
		}
		#endregion // OwnerHeaderScrollButtonAccessibleObject
	}
}
