using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Shared;

using Infragistics.Win.UltraWinSchedule.MonthViewMulti;
using Infragistics.Win.Misc;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Provides the base implementation that is used by the custom ScrollButton elements of <see cref="UltraMonthViewMulti"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">Derived types supply the behavior performed when the button is clicked and the application styling role of the button. 
	/// The base type resolves the button style and the ui role from the owning control, and positions the year and month scroll buttons within the month header area.</para>
	/// </remarks>
	public abstract partial class MonthViewMultiScrollButtonUIElementBase: ScrollButtonUIElement
	{
		/// <summary>
		/// Distance between our buttons.
		/// </summary>
		public static readonly int ButtonSpacing = 2;

		/// <summary>
		/// This is shared, static default appearance data for all scroll buttons: a transparent
		/// back color with text-colored foreground and border.
		/// </summary>
		internal static AppearanceData defaultAppData;

		static MonthViewMultiScrollButtonUIElementBase()
		{
			defaultAppData = new AppearanceData();
			defaultAppData.BackColor = Color.Transparent;
			defaultAppData.ForeColor = SystemColors.ControlText;
			defaultAppData.BorderColor = SystemColors.ControlText;
		}
		

        /// <summary>
        /// Specifies the reference to the MonthViewMulti object.
        /// </summary>
        private UltraMonthViewMultiBase monthViewMulti = null;

        // MBS 4/15/08 - NA8.2 LevelTree
        /// <summary>
        /// Specifies the accessible object that will be returned as the value for this element's AccessibilityInstance getter.
        /// </summary>
        protected AccessibleObject accessibleObject = null;

		/// <summary>
		/// Returns an instance of the MonthViewMultiScrollButtonUIElement class.
		/// </summary>
		/// <param name="parent">The parent element of the scroll button</param>
		/// <param name="scrollButtonType">The direction that the scroll button faces...the value of this parameter is passed to the base implementation of the class</param>
		public MonthViewMultiScrollButtonUIElementBase(UIElement parent, System.Windows.Forms.ScrollButton scrollButtonType) : base(parent, scrollButtonType)
		{
			this.monthViewMulti = (UltraMonthViewMultiBase)base.ControlElement.UltraControl;

			// The scroll direction is the primary context, so ExtractScrollElement and descendant
			// searches can tell the left button from the right.
			this.PrimaryContext = scrollButtonType;
		}

		/// <summary>
		/// Reinitializes the cached references to child elements and various other properties.
		/// </summary>
		public virtual void Initialize()
		{
			// MBS 4/15/08 - NA8.2 LevelTree
			this.accessibleObject = null;
		}

		/// <summary>
		/// Returns the parent UltraMonthViewMulti component.
		/// </summary>
		public UltraMonthViewMultiBase MonthViewMulti
		{
			get
			{
				return this.monthViewMulti;
			}
		}

        /// <summary>
		/// Overriden. Returns true if the ArrowSize should be set based on the system
		/// sizes. The base implementation returns true; this element always returns false.
        /// </summary>
        protected override bool BaseArrowSizeOnSystemSize
		{
			get
			{
				return false;
			}
		}

        /// <summary>
        /// Returns a value indicating how the button looks like.
        /// </summary>
		/// <remarks>Overriden to return the value from the <see cref="MonthViewMulti"/> property, or a fixed style when that value is the default.</remarks>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UIElementButtonStyle buttonStyle = this.MonthViewMulti.ButtonStyle;

                // A value of 0 from the control means no explicit style, so a fixed style value of
                // 9 is used instead.
                return 0 == buttonStyle ? (UIElementButtonStyle)9 : buttonStyle;
            }
        }

		/// <summary>
		/// Overridden to provide additional handling.
		/// </summary>
		/// <remarks>Invokes <see cref="OnButtonClick"/> when the button is clicked while pressed under the mouse.</remarks>
		protected override void OnClick()
		{
			base.OnClick();

			// Click fires even when the mouse was released outside the button; the scroll action
			// runs only when the button was still pressed under the pointer.
			if (this.ButtonState == UIElementButtonState.MouseDownAndOver)
			{
				this.OnButtonClick();
			}
			
		}

		/// <summary>
		/// Method to provide additional handling upon the clicking of the button.
		/// </summary>
		protected abstract void OnButtonClick();

		/// <summary>
		/// Returns the ui role for this element.
		/// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraMonthViewMultiBase monthViewMulti = UltraMonthViewMultiBase.GetMonthViewMultiBase( this.Control );
				UltraMonthViewMultiBaseRole role = monthViewMulti != null ? monthViewMulti.ComponentRole as UltraMonthViewMultiBaseRole : null;

				if (role == null)
					return null;

				return role.GetRole(this.ApplicationStylingRole);
			}
		}
		
		/// <summary>
		/// Returns the specific Role that this control implements.
		/// </summary>
		internal abstract MonthViewMultiBaseApplicationStylingRole ApplicationStylingRole { get; }

		// SSP 7/23/05 - NAS 5.2 Elements
		// This method is used by the MonthViewMultiCollapsedMonthUIElement's positioning
		// code as well, so moved this method into this shared class.
		//
		internal static void PositionElementHelper( UIElement containingElement, UltraMonthViewMultiBase monthViewMulti,
			bool monthScrollButtonsVisible, bool yearScrollButtonsVisible, int scrollSideLen, 
			bool useMonthDimensions, Rectangle workRect,
			int monthHeaderBorderWidth, Size monthHeaderPaddingSize, int maxMonthAreaWidth,
			UIElementsCollection oldElements )
		{
			// This is an internal method to avoid a public that we will have to rationalize that
			// takes the parameters we need instead of doing arbitrary dependencies.
			//
			Rectangle[] arrowRects = new Rectangle[2], containersRects = new Rectangle[2];

			int buttonSpacing = MonthViewMultiScrollButtonUIElementBase.ButtonSpacing;
			// When year buttons are shown, the month button moves inward by one button width plus
			// spacing. For example, with a side length of 12 and spacing of 2, the month button is
			// offset by 14 pixels.
			int spacing = yearScrollButtonsVisible ? scrollSideLen + buttonSpacing : 0;

			int widthOffset = monthHeaderPaddingSize.Width;
			int heightOffset = monthHeaderPaddingSize.Height;

			arrowRects[ 0 ] = yearScrollButtonsVisible ? 
				new Rectangle( workRect.Left + widthOffset + monthHeaderBorderWidth, 
				workRect.Top + heightOffset + monthHeaderBorderWidth, scrollSideLen, scrollSideLen ) 
				: Rectangle.Empty;

			arrowRects[ 1 ] = monthScrollButtonsVisible ? 
				new Rectangle( workRect.Left + widthOffset + monthHeaderBorderWidth + spacing,
				workRect.Top + heightOffset + monthHeaderBorderWidth, scrollSideLen, scrollSideLen ) 
				: Rectangle.Empty;

			// With useMonthDimensions set, the width comes from the work rectangle; otherwise it
			// comes from maxMonthAreaWidth, which sets the right edge used for the right-hand
			// buttons.
			int totalWidth = useMonthDimensions ? workRect.Width : maxMonthAreaWidth;
			int right = workRect.Left + widthOffset + totalWidth;

			// Index 0 holds the inner right button and index 1 the outermost, mirroring the left
			// side, where index 0 is outermost.
			containersRects[ 0 ] = monthScrollButtonsVisible ? 
				new Rectangle( right - (monthHeaderBorderWidth + widthOffset + scrollSideLen + spacing), 
				workRect.Top + monthHeaderBorderWidth + heightOffset, scrollSideLen, scrollSideLen ) 
				: Rectangle.Empty;

			containersRects[ 1 ] = yearScrollButtonsVisible ? 
				new Rectangle( right - (monthHeaderBorderWidth + widthOffset + scrollSideLen), 
				workRect.Top + monthHeaderBorderWidth + heightOffset, scrollSideLen, scrollSideLen )
				: Rectangle.Empty;

			// When positioning relative to the displayed months, align the scroll buttons
			// with the headers of the top left and top right months.
			//
			if ( useMonthDimensions )
			{
				Size monthDimensions = monthViewMulti.MonthDimensionsResolved;

				VisibleMonth leftTopMonth = monthViewMulti.VisibleMonths[ 0, 0 ];
				VisibleMonth rightTopMonth = monthViewMulti.VisibleMonths[ 0, monthDimensions.Width - 1 ];

				MonthUIElement leftTopMonthElem = containingElement.GetDescendant( typeof( MonthUIElement ), leftTopMonth ) 
					as MonthUIElement;
				MonthHeaderAreaUIElement leftTopHeaderElem = null;
				if ( null != leftTopMonthElem )
					leftTopHeaderElem = leftTopMonthElem.GetDescendant( typeof( MonthHeaderAreaUIElement ) ) as MonthHeaderAreaUIElement;

				MonthUIElement rightTopMonthElem = containingElement.GetDescendant( typeof( MonthUIElement ), rightTopMonth ) 
					as MonthUIElement;
				MonthHeaderAreaUIElement rightTopHeaderElem = null;
				if ( null != rightTopMonthElem )
					rightTopHeaderElem = rightTopMonthElem.GetDescendant( typeof( MonthHeaderAreaUIElement ) ) as MonthHeaderAreaUIElement;

				if ( null != leftTopHeaderElem )
				{
					Rectangle rcLeftTopHeader = leftTopHeaderElem.RectInsideBorders;
					if ( yearScrollButtonsVisible )
					{
						arrowRects[ 0 ].X = rcLeftTopHeader.X + widthOffset;
						arrowRects[ 0 ].Y = rcLeftTopHeader.Y + heightOffset;
					}
					if ( monthScrollButtonsVisible )
					{
						arrowRects[ 1 ].X = rcLeftTopHeader.X + widthOffset + spacing;
						arrowRects[ 1 ].Y = rcLeftTopHeader.Y + heightOffset;
					}
				}
				else
				{
					// When the top-left header element cannot be found, the left buttons are
					// dropped entirely instead of being left at the fallback position.
					arrowRects[ 0 ] = arrowRects[ 1 ] = Rectangle.Empty;
				}

				// do the same for the scroll buttons on the right side
				if ( null != rightTopHeaderElem )
				{
					Rectangle rcRightTopHeader = rightTopHeaderElem.RectInsideBorders;
					if ( monthScrollButtonsVisible )
					{
						containersRects[ 0 ].X = rcRightTopHeader.Right - (widthOffset + scrollSideLen + spacing);
						containersRects[ 0 ].Y = rcRightTopHeader.Y + heightOffset;
					}
					if ( yearScrollButtonsVisible )
					{
						containersRects[ 1 ].X = rcRightTopHeader.Right - (widthOffset + scrollSideLen);
						containersRects[ 1 ].Y = rcRightTopHeader.Y + heightOffset;
					}
				}
				else
				{
					containersRects[ 0 ] = containersRects[ 1 ] = Rectangle.Empty;
				}
			}

			// Based on the values determined above.
			for ( int i = 1; i <= 4; i++ )
			{
				MonthViewMultiScrollButtonUIElementBase btnUI = null;
				Rectangle rcElem = 1 == i ? arrowRects[ 0 ]
					: 2 == i ? arrowRects[ 1 ]
					: 3 == i ? containersRects[ 0 ]
					: 4 == i ? containersRects[ 1 ] : Rectangle.Empty;

				if ( ! rcElem.IsEmpty )
				{
					MonthViewMultiScrollButtonType type = 1 == i || 4 == i ? MonthViewMultiScrollButtonType.Year
						: MonthViewMultiScrollButtonType.Month;
					ScrollButton sbtn = 1 == i || 2 == i ? ScrollButton.Left : ScrollButton.Right;

					// An existing button of the same type and direction is reused and
					// reinitialized before a new one is created.
					btnUI = UltraMonthViewMultiUIElement.ExtractScrollElement( type, sbtn, oldElements );

					if ( null == btnUI )
					{
						if ( 1 == i || 4 == i )
							btnUI = new YearScrollButtonUIElement( containingElement, sbtn );
						else
							btnUI = new MonthScrollButtonUIElement( containingElement, sbtn );
					}
					else
						btnUI.Initialize();

					btnUI.Rect = rcElem;

                    // Enable the button based on whether the control can scroll in its direction.
					btnUI.Enabled = monthViewMulti.CanScroll( type, sbtn );

					containingElement.ChildElements.Add( btnUI );
				}
			}
		}
        #region Accessibility
        /// <summary>
        /// Returns true to specify if this element's accessible object can be accessed.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        /// <summary>
        /// Helper method to navigate between the month view scroll buttons.
        /// </summary>
        internal AccessibleObject AccessibilityNavigationHelper(AccessibleNavigation navdir)
        {
            AccessibleObject navTo = null;
            UltraMonthViewMultiBase month = this.MonthViewMulti;

            if (month == null)
                return null;

            // Only two positions are distinguished: a left-facing button counts as first and a
            // right-facing one as last.
            bool isFirst = this.ScrollButtonType == System.Windows.Forms.ScrollButton.Left;
            bool isLast = !isFirst;

            int ndx;
            MonthViewMultiScrollButtonUIElementBase[] scrollElements = month.GetScrollButtons(this, out ndx);

            if (scrollElements == null || scrollElements.Length == 0 || ndx < 0)
                return null;

            int next = navdir == AccessibleNavigation.Left || navdir == AccessibleNavigation.Previous
                ? ndx - 1
                : ndx + 1;

            // Out-of-range neighbours become -1, so Left and Right stop at either end instead of
            // wrapping.
            next = next < 0 || next >= scrollElements.Length ? -1 : next;

            switch (navdir)
            {
                case AccessibleNavigation.Left:
                case AccessibleNavigation.Right:
                {
                    if (next >= 0)
                        navTo = scrollElements[next].AccessibilityInstance;

                    break;
                }
                case AccessibleNavigation.Next:
                {
                    // Next from any left button goes straight to the first month, skipping the
                    // other left button.
                    if (isFirst)
                    {
                        VisibleMonths monthCol = month.VisibleMonths;

                        VisibleMonth firstMonth = monthCol[ 0, 0 ];

                        navTo = firstMonth.AccessibilityObject;
                    }
                    else
                    {
                        if (next >= 0)
                            navTo = scrollElements[next].AccessibilityInstance;
                    }

                    break;
                }
                case AccessibleNavigation.Previous:
                {
                    if (isLast)
                    {
                        // Previous from any right button goes to whatever the control supplies,
                        // instead of moving back through the button list.
                        navTo = month.GetScrollButtonPreviousAccessibleObject();
                    }
                    else
                    {
                        if (next >= 0)
                            navTo = scrollElements[next].AccessibilityInstance;
                    }

                    break;
                }
                case AccessibleNavigation.Down:
                {
                    // Down from a left button leads to the top-left month, and from a right button
                    // to the top-right month, which are the months beside each button pair.
                    VisibleMonths monthCol = month.VisibleMonths;

                    if (isFirst)
                    {
                        VisibleMonth firstMonth = monthCol[ 0, 0 ];

                        navTo = firstMonth.AccessibilityObject;
                    }
                    else
                    {
                        Size monthDims = month.MonthDimensionsResolved;

                        VisibleMonth lastMonth = monthCol[ 0, monthDims.Width - 1 ];

                        navTo = lastMonth.AccessibilityObject;
                    }

                    break;
                }
            }

            return navTo;
        }
        #endregion
	}

}
