#region Using directives

using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// A UIElement for Calendar Combo DateButtons
	/// </summary>
    public class DateButtonUIElement : ButtonUIElement
    {
        #region Member Variables

        /// <summary>
        /// Always set: the constructor rejects null and Reset replaces it with another non-null
        /// DateButton, so members use it without null checks.
        /// </summary>
        private DateButton dateButton		= null;
        /// <summary>
        /// Set once in the constructor by casting the control element's UltraControl, so this
        /// element only works when hosted by an UltraCalendarCombo; any other host makes the cast
        /// throw InvalidCastException.
        /// </summary>
        private UltraCalendarCombo owningControl    = null;
        /// <summary>
        /// Created on first request by AccessibilityInstance and then reused for the element's
        /// lifetime; Reset does not clear it.
        /// </summary>
        private System.Windows.Forms.AccessibleObject accessibleObject = null;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Constructor for the DateButtonUIElement class
        /// </summary>
        /// <param name="parent">The parent to the UIElement (EmbeddableEditorBase.ValueAreaUIElement).</param>
        /// <param name="db">The DateButton object for which this DateButtonUIElement is being created.</param>
        public DateButtonUIElement(UIElement parent, DateButton db) : base(parent)
		{
			// A null DateButton is rejected here because Text and PrimaryContext are read from it
			// straight away.
			if (null == db)
				throw new ArgumentNullException();

			this.dateButton = db;
            // The cast throws rather than yielding null, so a non-calendar-combo host fails at
            // construction instead of later in hover, click or appearance code.
            this.owningControl = (UltraCalendarCombo)this.ControlElement.UltraControl;

            this.Text = db.Caption;

            // PrimaryContext is assigned here and again in Reset, together with dateButton and
            // Text.
            this.PrimaryContext = db;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// This button's owning DateButton object.
        /// </summary>
        public DateButton DateButton
        {
            get
            {
                return dateButton;
            }
        }

        #endregion Public Properties

        #region Private Members

        /// <summary>
        /// Lets an existing element be reused for another DateButton instead of creating a new one;
        /// null is rejected for the same reason as in the constructor.
        /// </summary>
        internal void Reset(DateButton db)
        {
            if (null == db)
                throw new ArgumentNullException();

            this.dateButton = db;
			this.Text = db.Caption;
			this.PrimaryContext = db;
        }

        #endregion Private Members

        #region Public Methods

        /// <summary>
        /// Returns the border style for this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Raised;
            }
        }

        /// <summary>
        /// Called to initialize the AppearanceData struct. 
        /// May be overridden by derived classes to override appearance properties.
        /// </summary>
        /// <param name="appearance">An AppearanceData struct</param>
        /// <param name="requestedProps">Flags indiciating which properties are being requested</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Find the CalendarComboEditorUIElement through the ancestry chain instead of assuming that it is the parent of this element.
			CalendarComboEditorUIElement elem = this.GetAncestor(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;

			// Inside a calendar combo editor the editor's owner resolves the appearance;
			// otherwise, when the buttons sit directly in the control, the control's DateButton
			// appearance is used.
			if (elem != null)
			{
				// have the editor resolve appearance...
				bool fResolvedGroupAppearance = 
					elem.Owner.ResolveAppearance(
						elem.OwnerContext, 
						ref appearance, 
						ref requestedProps, 
						EmbeddableEditorArea.HeaderArea, 
						elem.IsHotTracking, 
						"DateButton");

				// The header-area pass with the "DateButton" role runs first, so values it sets
				// take precedence over this value-area pass for the same properties.
				bool fResolvedDateButtonAppearance = 
					elem.Owner.ResolveAppearance(
						elem.OwnerContext, 
						ref appearance, 
						ref requestedProps, 
						EmbeddableEditorArea.ValueArea, 
						elem.IsHotTracking);

				// The base defaults apply only if neither pass resolved anything.
				if (!fResolvedGroupAppearance && !fResolvedDateButtonAppearance)
					base.InitAppearance(ref appearance, ref requestedProps);
			}
			else
			{
                this.owningControl.ResolveDateButtonAppearace( ref appearance, ref requestedProps );
                // reset the text alignment since we aren't calling base
                this.TextHAlign = appearance.TextHAlign;
                // Vertical alignment needs the same manual copy as horizontal, since
                // base.InitAppearance is skipped in this branch.
                this.TextVAlign = appearance.TextVAlign;
			}
		}


        /// <summary>
		/// Called when the mouse hovers over this element
		/// </summary>
		protected override void OnMouseHover()
		{
			base.OnMouseHover();
			// Tooltips are shown only at run time, so hovering a button in the designer has no
			// effect.
			if (!this.owningControl.IsDesignMode)
				this.owningControl.DisplayButtonToolTip(this.dateButton);
			
		}

		/// <summary>
		/// Called when the mouse leaves this element
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave ();
            // Matches the design-mode check in OnMouseHover, so a tooltip shown only at run time
            // is hidden only at run time.
            if (!this.owningControl.IsDesignMode)
                this.owningControl.HideButtonToolTip();
		}

		/// <summary>
		/// Called when the left mouse button is clicked while over this element
		/// </summary>
		protected override void OnClick()
		{
			// The date button action fires only when the left button went down on this element, so
			// middle or right clicks do not run it; base.OnClick still runs in every case.
			if (this.leftButtonDown)
				this.owningControl.HandleDateButtonAction (this.dateButton);
			base.OnClick ();
		}

        /// <summary>
        /// Returns the button style for this element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UIElementButtonStyle style = this.owningControl.ButtonStyle;
                
                // Default means the control set no explicit style, so one is derived from the
                // resolved view style: Office2003 and VisualStudio2005 map to their own button
                // looks, and every other view style gets the plain Button style.
                if ( style == UIElementButtonStyle.Default )
                {
                    ViewStyle viewStyle = this.owningControl.ViewStyleResolved;
                    bool isOffice2003 = viewStyle == ViewStyle.Office2003;
                    bool isVisualStudio2005 = viewStyle == ViewStyle.VisualStudio2005;

                    if (isOffice2003)
                        style = UIElementButtonStyle.Office2003ToolbarButton;
                    else if (isVisualStudio2005)
                        style = UIElementButtonStyle.VisualStudio2005Button;
                    else
                        style = UIElementButtonStyle.Button;
                }

                return style;
            }
        }


		#region WantsMouseHoverNotification Override

		/// <summary>
		/// Returns true so that the element is notified when the mouse hovers over it.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				// Returning true is what makes OnMouseHover run, and the button tooltip depends on
				// it.
				return true;
			}
		}

		#endregion WantsMouseHoverNotification Override
		#region AccessibilityObject Implementation

		/// <summary>
		/// Returns if the element is AccessibilityInstance is available
		/// </summary>
		public override bool IsAccessibleElement
		{
			get 
			{ 
				return true;
			}
		}

		/// <summary>
		/// Returns an instance of an AccessibleObject for this calendar.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				if (this.accessibleObject == null)
				{
					// The control's factory is preferred so it can supply its own accessible
					// object; the local wrapper is used only when there is no owning control.
					if (this.owningControl != null) 
					{ 
						this.accessibleObject = owningControl.CreateAccessibilityInstance(this);
					} 
					else 
					{ 
						this.accessibleObject = new DateButtonAccessibleObject(this).AccessibleObject;
					}
				}

				return this.accessibleObject;
			}
		}

		#endregion //AccessibilityObject Implementation	

		/// <summary>
		/// Returns the object used to resolve role-based properties.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraCalendarCombo combo = this.owningControl;

				// Assumes ComponentRole is an UltraCalendarComboRole; any other type makes role
				// null and GetRole throws.
				UltraCalendarComboRole role = combo.ComponentRole as UltraCalendarComboRole;
				return role.GetRole(CalendarComboApplicationStylingRole.CalendarComboDateButton);
			}
		}

        #endregion Public Methods

        #region DateButtonAccessibleObject Class
        /// <summary>
        /// DateButtonAccessibleObject - The calendar combo DateButton's accessibility object
        /// </summary>
        public class DateButtonAccessibleObject : AccessibleObjectWrapper
        {
            private DateButtonUIElement dateButtonUIElement;
            //Constructer - creates this AccessibleObject
            public DateButtonAccessibleObject(DateButtonUIElement dateButtonUIElement)
            {
                if (dateButtonUIElement == null)
                    throw new ArgumentNullException("dateButtonUIElement");

                this.dateButtonUIElement = dateButtonUIElement;
            }

            #region DateButtonAccessibleObject Properties
            //DateButton Property
            internal DateButtonUIElement DateButtonUIElement
            {
                get { return this.dateButtonUIElement; }
            }

            #endregion //DateButtonAccessibleObject Properties

            #region Overrides of AccessibleObject

            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            /// <returns>A <see cref="System.Drawing.Rectangle"/> in screen coordinates.</returns>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    UIElement e = this.DateButtonUIElement;

                    // Empty bounds are also read by State to report Offscreen.
                    if (e == null)
                        return Rectangle.Empty;

                    Control c = e.Control;

                    // RectangleToScreen needs a window handle, so before the handle exists the
                    // bounds are reported as empty rather than computed.
                    if (c == null || !c.IsHandleCreated)
                        return Rectangle.Empty;

                    return c.RectangleToScreen(e.ClipRect);
                }
            }

            /// <summary>
            /// Gets a string that describes the default action of the object.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return Shared.SR.GetString("DefaultAction_Press");
                }
            }

            /// <summary>
            /// Gets a description of the object's visual appearance to the user.
            /// </summary>
            public override string Description
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Performs the object's default action.
            /// </summary>
            public override void DoDefaultAction()
            {
                // With no owning control the default action silently does nothing.
                UltraCalendarCombo combo = this.DateButtonUIElement.owningControl;

                if (combo == null)
                    return;

                combo.HandleDateButtonAction(this.DateButtonUIElement.dateButton);
            }

            /// <summary>
            /// Retrieves an accessible object contained by the Calendar element.
            /// </summary>
            /// <param name="index">A 0 based index of the desired accessible child object.</param>
            /// <returns>An <see cref="System.Windows.Forms.AccessibleObject."/> or null.</returns>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                return null;
            }

            /// <summary>
            /// Returns the number of children for this accessible object.
            /// </summary>
            /// <returns>An int containing the number of children in the provider.</returns>
            public override int GetChildCount()
            {
                return 0;
            }

            /// <summary>
            /// Gets the object that has the keyboard focus.
            /// </summary>
            /// <returns>Null.</returns>
            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                return null;
            }

            /// <summary>
            /// Returns a control in which an uiuielement object is exist. 
            /// </summary>
            /// <returns>An <see cref="T:System.Windows.Forms.Control"/> or null.</returns>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return ((UIElement)this.DateButtonUIElement).Control;
            }

            /// <summary>
            /// Gets the currently selected AccessibleObject 
            /// </summary>
            /// <returns>Null.</returns>
            public override System.Windows.Forms.AccessibleObject GetSelected()
            {
                return null;
            }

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

            /// <summary>
            /// Retrieves the child object at the specified screen coordinates.
            /// </summary>
            /// <param name="x">The horizontal screen coordinate.</param>
            /// <param name="y">The vertical screen coordinate.</param>
            /// <returns>Returns an<see cref="System.Windows.Forms.AccessibleObject."/> or null.</returns>
            public override System.Windows.Forms.AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest(x, y);
            }

            /// <summary>
            /// Gets or sets the name of the object.
            /// </summary>
            public override string Name
            {
                get
                {
					// Return the elements text if no name has been set
					string name = base.Name;
					// A Name set by the client wins; otherwise the button's caption is used, so
					// screen readers announce the visible text.
					return name != null ? name : this.DateButtonUIElement.Text;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Navigates to another object.
            /// </summary>
            /// <param name="navdir">One of <see cref="System.Windows.Forms.AccessibleNavigation"/>.</param>
            /// <returns>Returns an <see cref="System.Windows.Forms.AccessibleObject." /> or null.</returns>
            public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
            {
                System.Windows.Forms.AccessibleObject accessibleObject = null;
                UltraCalendarCombo calcombo = this.DateButtonUIElement.owningControl;

                if (calcombo == null)
                    return null;

                DateButtonsCollection dateButtons = calcombo.DateButtons;
                // This is Count, not the last index: Right and Next accept an index only below it.
                int maxNavIndex = dateButtons.Count; 
                // IndexOf returns -1 when the button is not in the collection, so Right and Next
                // then move to button 0.
                int index = dateButtons.IndexOf(this.DateButtonUIElement.DateButton) ;
                switch (navdir)
                {
                    case AccessibleNavigation.Right:
                        if (++index < maxNavIndex)
                            accessibleObject = dateButtons[index].AccessibilityObject;
                        break;
                    case AccessibleNavigation.Left:
                        if (--index >= 0)
                            accessibleObject = dateButtons[index].AccessibilityObject;
                        break;
                    case AccessibleNavigation.Next:
                        // Next moves past the last button to the right month-scroll button;
                        // because of the pre-increment, index equals Count exactly when this
                        // button is last.
                        if (++index < maxNavIndex)
                            accessibleObject = dateButtons[index].AccessibilityObject;
                        else if (index == maxNavIndex)
                            accessibleObject = calcombo.RightMonthScrollButtonAccessibleObject;
                        break;
                    case AccessibleNavigation.Previous:
                        // Previous moves back from the first button to the last visible month,
                        // which comes before the buttons in navigation order.
                        if (--index >= 0)
                            accessibleObject = dateButtons[index].AccessibilityObject;
                        else if (index < 0)
                        {
                            Infragistics.Win.UltraWinSchedule.MonthViewMulti.VisibleMonths visibleMonths =
                                calcombo.VisibleMonths;
                            
                            Infragistics.Win.UltraWinSchedule.MonthViewMulti.VisibleMonth visibleMonth =
                                visibleMonths[visibleMonths.Count - 1];
                            accessibleObject = visibleMonth.AccessibilityObject;
                        }
                        break;
                    case AccessibleNavigation.Up:
                        Infragistics.Win.UltraWinSchedule.MonthViewMulti.VisibleMonths visibleMonthx =
                            calcombo.VisibleMonths;

                        // Up goes to the first month of the bottom row of the month grid. For
                        // example, with 2 rows by 3 columns the target is visibleMonthx[1, 0].
                        Size dims = calcombo.MonthDimensionsResolved;

                        Infragistics.Win.UltraWinSchedule.MonthViewMulti.VisibleMonth vmonthx =
                            visibleMonthx[dims.Height - 1, 0];

                        accessibleObject = vmonthx.AccessibilityObject;
                        break;
                    default:
                        // Down and other directions return null, so there is no move.
                        return null;

                }
                return accessibleObject;
            }

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            /// <returns>An <see cref="System.Windows.Forms.AccessibleObject."/> or null if the parent control it's being created.</returns>
            public override System.Windows.Forms.AccessibleObject Parent
            {
                get
                {
                    Control c = ((UIElement)this.DateButtonUIElement).Control;

                    // Parent is null until the control's handle exists, the same rule as in
                    // Bounds.
                    if (c == null || !c.IsHandleCreated)
                        return null;

                    return ((UIElement)this.DateButtonUIElement).Control.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            /// <returns>A Role property value indicating the role of accessible object.</returns>
            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.PushButton;
                }
            }

            /// <summary>
            /// This member and its behavior is inherited but never used.
            /// </summary>
            /// <param name="flags"></param>
            public override void Select(System.Windows.Forms.AccessibleSelection flags)
            {
            }

            /// <summary>
            /// Gets the state of the DateButton object.
            /// </summary>
            /// <returns>Any combination of the <see cref="System.Windows.Forms.AccessibleStates."/>
            /// A DateButton can be IsInvisible, IsDisabled, or have no bounds</returns>
            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // Disabled takes precedence: a disabled button is reported as Unavailable
                    // only, never also Invisible. Offscreen is added on top of either state when
                    // the bounds are empty.
                    if (!((UIElement)this.DateButtonUIElement).Enabled)
                        state |= AccessibleStates.Unavailable;
                    else if (!this.DateButtonUIElement.DateButton.Visible)
                        state |= AccessibleStates.Invisible;
                    if (this.Bounds.IsEmpty == true)
                        state |= AccessibleStates.Offscreen;
                    
                    return state;
                }
            }

            /// <summary>
            /// Gets or sets the value of the DateButton object that main window displays to the accessible 
            /// client application. Returns string.Empty.
            /// </summary>
            public override string Value
            {
                get
                {
                    return string.Empty;
                }
                set
                {
                    // Do nothing...
                }
            }

            #endregion
        } 
        #endregion DateButtonAccessibleObject
    }
}
