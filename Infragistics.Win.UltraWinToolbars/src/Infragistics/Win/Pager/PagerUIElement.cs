/*
 * Lays out a pager as an optional scroll button at the leading edge, an optional scroll button at
 * the trailing edge, and a content area that fills the remaining space. The element links itself
 * to a PagerInfo by registering as that object's ActiveElement, and it reads orientation, button
 * extent, visibility and border style from it. The child elements are created lazily and reused on
 * every layout, and each scroll button is re-initialized with its direction and auto-repeat timing
 * each time.
 */
namespace Infragistics.Win.Pager
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// UIElement that displays the scroll buttons and the content area of a pager.
	/// </summary>
	public class PagerUIElement : UIElement
	{
		/// <summary>
		/// Both timing values are passed to each scroll button's Initialize call in
		/// PositionChildElements.
		/// </summary>
		private const int AutoFireInterval = 50;
		private const int InitialAutoRepeatDelay = 250;

		private PagerInfo pagerInfo;
		private PagerContentAreaUIElement contentElement;
		private PagerScrollButtonUIElement leftTopScrollElement;
		private PagerScrollButtonUIElement rightBottomScrollElement;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="PagerUIElement"/>
		/// </summary>
		public PagerUIElement( UIElement parent, PagerInfo pagerInfo ) : base( parent )
		{
			this.Initialize( pagerInfo );
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The lazy getters return the same instance on every layout, which lets the mouse-capture
		/// checks compare ElementWithMouseCapture with these elements by reference.
		/// </summary>
		private PagerContentAreaUIElement ContentElement
		{
			get
			{
				if ( null == this.contentElement )
					this.contentElement = new PagerContentAreaUIElement( this );

				return this.contentElement;
			}
		}

		private PagerScrollButtonUIElement LeftTopScrollElement
		{
			get
			{
				if ( null == this.leftTopScrollElement )
					this.leftTopScrollElement = new PagerScrollButtonUIElement( this );

				return this.leftTopScrollElement;
			}
		}

		private PagerScrollButtonUIElement RightBottomScrollElement
		{
			get
			{
				if ( null == this.rightBottomScrollElement )
					this.rightBottomScrollElement = new PagerScrollButtonUIElement( this );

				return this.rightBottomScrollElement;
			}
		}

		internal PagerInfo PagerInfo
		{
			get { return this.pagerInfo; }
		}
		#endregion //Properties

		#region Initialize

		/// <summary>
		/// Associates the element with the specified <see cref="PagerInfo"/>.
		/// </summary>
		public void Initialize( PagerInfo pagerInfo )
		{
			// The old PagerInfo's ActiveElement is cleared first so that it no longer points at
			// this element. Passing null simply detaches the element.
			if ( null != this.pagerInfo )
				this.pagerInfo.ActiveElement = null;

			this.pagerInfo = pagerInfo;

			if ( null != this.pagerInfo )
				this.pagerInfo.ActiveElement = this;
		}
		#endregion //Initialize

		#region Base class overrides

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				PagerInfo pager = this.PagerInfo;

				if ( null == pager )
					return UIElementBorderStyle.None;

				return pager.BorderStyleResolved;
			}
			set
			{
				// The border is always derived from PagerInfo.BorderStyleResolved (None when there
				// is no pager), so it cannot be assigned.
				throw new NotSupportedException( );
			}
		}

		protected override void PositionChildElements( )
		{
			// The children are cleared before the early returns, so without a pager or a control
			// element this element has no children.
			this.ChildElements.Clear( );

			Rectangle rect = this.RectInsideBorders;

			PagerInfo pager = this.pagerInfo;

			if ( null == pager )
				return;

			ControlUIElementBase controlElement = this.ControlElement;

			if ( null == controlElement )
				return;

			bool vertical = pager.Orientation == Orientation.Vertical;
			int buttonExtent = pager.ButtonExtentResolved;
			bool isFlatMode = controlElement.UltraControl.IsFlatMode;

			// This hook is called before either visibility query or any rectangle is assigned.
			this.PagerInfo.BeforePositionPagerElements( this );

			// Left/top scroll button.
			//
			if ( pager.IsScrollButtonVisible( true, rect.Size, isFlatMode ) )
			{
				if ( vertical )
				{
					// Example: with rect (0,0,100,200) and an extent of 16, the button gets
					// (0,0,100,16) and rect becomes (0,16,100,184).
					this.LeftTopScrollElement.Rect = new Rectangle( rect.X, rect.Y, rect.Width, buttonExtent );
					this.LeftTopScrollElement.Initialize( ScrollButton.Up, AutoFireInterval, InitialAutoRepeatDelay );
					rect.Height -= buttonExtent;
					rect.Y += buttonExtent;
				}
				else
				{
					this.LeftTopScrollElement.Rect = new Rectangle( rect.X, rect.Y, buttonExtent, rect.Height );
					this.LeftTopScrollElement.Initialize( ScrollButton.Left, AutoFireInterval, InitialAutoRepeatDelay );
					rect.Width -= buttonExtent;
					rect.X += buttonExtent;
				}

				this.ChildElements.Add( this.LeftTopScrollElement );
			}
			else if ( controlElement.ElementWithMouseCapture == this.LeftTopScrollElement )
			{
				// A button that leaves the layout while it holds mouse capture would otherwise
				// keep capture even though it is no longer a child.
				controlElement.TerminateCapture( );
			}

			// Right/bottom scroll button.
			//
			if ( pager.IsScrollButtonVisible( false, rect.Size, isFlatMode ) )
			{
				// This test uses the rect left after the leading button was removed. Continuing
				// the example, the button gets (0,184,100,16) and the content gets (0,16,100,168).
				if ( vertical )
				{
					this.RightBottomScrollElement.Rect = new Rectangle( rect.X, rect.Bottom - buttonExtent, rect.Width, buttonExtent );
					this.RightBottomScrollElement.Initialize( ScrollButton.Down, AutoFireInterval, InitialAutoRepeatDelay );
					rect.Height -= buttonExtent;
				}
				else
				{
					// The button sits at the right edge, so only Width shrinks and X stays the
					// same.
					this.RightBottomScrollElement.Rect = new Rectangle( rect.Right - buttonExtent, rect.Y, buttonExtent, rect.Height );
					this.RightBottomScrollElement.Initialize( ScrollButton.Right, AutoFireInterval, InitialAutoRepeatDelay );
					rect.Width -= buttonExtent;
				}

				this.ChildElements.Add( this.RightBottomScrollElement );
			}
			else if ( controlElement.ElementWithMouseCapture == this.RightBottomScrollElement )
			{
				controlElement.TerminateCapture( );
			}

			// The content area takes the remaining space.
			//
			this.ContentElement.Rect = rect;
			// The content element is always added. If neither button is visible, it gets the whole
			// area inside the borders.
			this.ChildElements.Add( this.ContentElement );
		}
		#endregion //Base class overrides
	}
}
