using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region RibbonPagerAreaUIElement class

	/// <summary>
	/// The UIElement that represents a pager area.
	/// </summary>
	/// <remarks>
	/// <para class="body">The Pager Area provides scrolling functionality for ribbon ToolbarsManager objects<br/>using 
	/// either the <see cref="Infragistics.Win.UltraWinToolbars.Ribbon.Tabs">RibbonTabCollection</see> or the 
	/// <see cref="Infragistics.Win.UltraWinToolbars.Ribbon.QuickAccessToolbar"/> to maintain the position of the content, 
	/// by partitioning it into four separate sections: '<b>Pager Area</b>', '<b>Before button</b>', 
	/// '<b>Content area</b>', and '<b>After button</b>'.  This element is used to represent the partitioned area.</para>
	/// </remarks>
	/// <seealso cref="RibbonPagerAreaUIElement.ContentAreaElement"/>
	/// <seealso cref="RibbonPagerAreaUIElement.LeftTopScrollElement"/>
	/// <seealso cref="RibbonPagerAreaUIElement.RightBottomScrollElement"/>
	public class RibbonPagerAreaUIElement : UIElement
	{
		#region Constants

		/// <summary>
		/// Delays are in milliseconds. Holding a pager button waits 500 ms before the first repeat,
		/// then repeats every 150 ms.
		/// </summary>
		internal const int InitialScrollDelay = 500;
		internal const int RepeatScrollDelay = 150;

		#endregion // Constants
		
		#region Member Variables

		// References the content being managed by this element.
		private UIElement contentElement;
		// References the LeftTop/Top scroll element.
		private RibbonPagerButtonUIElement leftTopScrollElement;
		// References the RightBottom/Bottom scroll element.
		private RibbonPagerButtonUIElement rightBottomScrollElement;
		// References the ContentArea element.
		private RibbonPagerContentAreaUIElement contentAreaElement;
		// The border style used for the pager area.
		private UIElementBorderStyle borderStyleRegion;
		// References a callback delegate used for notifications when the scroll position changes.
		private ScrollPositionCallback scrollHandler = null;
		// References the ribbon.
		private Ribbon ribbon;
		/// <summary>
		/// The scroll offset, in pixels along the current orientation. While content is present,
		/// SetPosition keeps it between 0 and MaxScrollPosition.
		/// </summary>
		private int position = 0;
		private Orientation orientation = Orientation.Horizontal;
		
		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="RibbonPagerAreaUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="ribbon">The <see cref="Infragistics.Win.UltraWinToolbars.Ribbon"/> for which the region is being created.</param>
		internal RibbonPagerAreaUIElement( UIElement parent, Ribbon ribbon )
			: base(parent)
		{
			this.ribbon = ribbon;
		}
		#endregion // Constructor

		#region Properties

		#region Public Properties

		#region BorderStyleRegion

		/// <summary>
		/// Returns or sets the border style used when drawing the pager area.
		/// </summary>
		internal UIElementBorderStyle BorderStyleRegion
		{
			get
			{
				return this.borderStyleRegion;
			}
			set
			{
				this.borderStyleRegion = value;
			}
		}

		#endregion // BorderStyleRegion

		#region ContentAreaElement

		/// <summary>
		/// Returns the element representing the content area.
		/// </summary>
		/// <remarks>
		/// <para class="body">All elements added to this element will be clipped against its dimensions.</para>
		/// </remarks>
		internal RibbonPagerContentAreaUIElement ContentAreaElement
		{
			get
			{
				if (this.contentAreaElement == null)
					this.contentAreaElement = new RibbonPagerContentAreaUIElement(this);
		
				return this.contentAreaElement;
			}
		}

		#endregion // ContentAreaElement

		#region ContentElement

		/// <summary>
		/// Returns or sets the element representing the content.
		/// </summary>
		internal UIElement ContentElement
		{
			get
			{
				return this.contentElement;
			}
			
			set
			{
				this.contentElement = value;

				// Reset the scroll position if we are beyond what we need.
				// 
				this.SetPosition( Math.Max( 0, Math.Min(this.position, this.MaxScrollPosition) ) );
			}
		}

		#endregion // ContentElement

		#region ContentExtent

		/// <summary>
		/// Returns the width/height (depending on <see cref="Orientation"/>) of the element 
		/// managed by this element.
		/// </summary>
		/// <seealso cref="Orientation"/>
		internal int ContentExtent
		{
			get
			{
				// With no content the extent is 0, which makes every scroll calculation treat the
				// area as not scrollable.
				return this.contentElement == null
					? 0
					: this.orientation == Orientation.Horizontal 
					? this.contentElement.Rect.Width
					: this.contentElement.Rect.Height;
			}
		}

		#endregion // ContentExtent

		#region LeftTopScrollElement

		/// <summary>
		/// Returns the element representing the left/top scroll button. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The behavior of the button will be based on the <see cref="Orientation"/> set.</para>
		/// </remarks>
		internal RibbonPagerButtonUIElement LeftTopScrollElement
		{
			get
			{
				if (this.leftTopScrollElement == null)
				{
					this.leftTopScrollElement = new RibbonPagerButtonUIElement(this);
					// Each button is set up as soon as it is created, so a button made after
					// Orientation was set still gets the correct direction and repeat rates.
					this.InitializeScrollButtonElements();
				}
		
				return this.leftTopScrollElement;
			}
		}

		#endregion // LeftTopScrollElement

		#region MaxScrollPosition

		/// <summary>
		/// The largest useful offset, allowing room for one pager button. Example: the area is 300
		/// wide, the content is 500 and the button is 15. The visible width becomes 285, so the
		/// maximum offset is 500 − 285 = 215. If the content fits, the result is 0.
		/// </summary>
		private int MaxScrollPosition
		{
			get
			{
				if ( null == this.contentElement )
					return 0;

				int shownExtent = this.orientation == Orientation.Horizontal
					? this.Rect.Width
					: this.Rect.Height; 

				int contentExtent = ContentExtent;
				if ( shownExtent < contentExtent )
				{
					// Only one button's extent is taken off, even though both buttons may be shown
					// in the middle of the range. At the maximum offset only the leading button is
					// visible.
					shownExtent -= this.ribbon.Metrics.PagerButtonExtentResolved;
					return contentExtent - shownExtent;
				}

				return 0;
			}
		}

		#endregion // MaxScrollPosition

		#region Orientation

		/// <summary>
		/// This property determines the orientation and position of the scrolling elements.
		/// </summary>
		/// <remarks>
		/// <para class="body"><see cref="System.Windows.Forms.Orientation.Horizontal"/> indicates the left/right
		/// positions of the <see cref="LeftTopScrollElement"/> and <see cref="RightBottomScrollElement"/>
		/// elements; otherwise, the top/bottom will be used.</para>
		/// </remarks>
		internal Orientation Orientation
		{
			get
			{
				return this.orientation;
			}
			set
			{
				this.orientation = value;
				// Buttons that already exist are given their new direction straight away. Buttons
				// created later pick it up in their own getters.
				this.InitializeScrollButtonElements();
			}
		}

		#endregion // Orientation

		#region Position

		/// <summary>
		/// Returns or sets the current scroll position.
		/// </summary>
		/// <remarks>
		/// <para class="body">The valid values are from 0 to <see cref="ContentExtent"/> - (<see cref="Rect"/>.Width or .Height).</para>
		/// </remarks>
		internal int Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.SetPosition(value);
			}
		}

		#endregion // Position

		#region RightBottomScrollElement

		/// <summary>
		/// Returns the element representing the right/bottom scroll button. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The behavior of the button will be based on the <see cref="Orientation"/> set.</para>
		/// </remarks>
		internal RibbonPagerButtonUIElement RightBottomScrollElement
		{
			get
			{
				if (this.rightBottomScrollElement == null)
				{
					this.rightBottomScrollElement = new RibbonPagerButtonUIElement(this);
					this.InitializeScrollButtonElements();
				}
		
				return this.rightBottomScrollElement;
			}
		}

		#endregion // RightBottomScrollElement

		#region ScrollHandler

		/// <summary>
		/// This callback submits the current position anytime it changes.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used by <see cref="RibbonPagerContentAreaUIElement"/> in the 'PositionChildElements' event.  This 
		/// is helpful when keeping the two elements synchronized.</para>
		/// </remarks>
		internal ScrollPositionCallback ScrollHandler
		{
			get
			{
				return this.scrollHandler;
			}
			set
			{
				this.scrollHandler = value;
			}
		}

		#endregion // ScrollHandler
	
		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Private/Ineritable Methods

		#region GetButtonCorners

		/// <summary>
		/// Returns the corners to use for the specified button depending on its positon.
		/// </summary>
		/// <param name="button">button object</param>
		/// <returns>Corners for the specified button.</returns>
		internal Corners GetButtonCorners( RibbonPagerButtonUIElement button )
		{
			// Corners are rounded only for rounded border styles. The leading button takes the
			// start corners of the area and the trailing button the end corners.
			if ( ! DrawUtility.IsRoundedBorderStyle( this.borderStyleRegion ) )
				return Corners.None;

			if ( button == this.leftTopScrollElement )
				return this.orientation == Orientation.Horizontal 
					? Corners.TopLeft | Corners.BottomLeft
					: Corners.TopLeft | Corners.TopRight;

			return this.orientation == Orientation.Horizontal 
				? Corners.TopRight | Corners.BottomRight
				: Corners.BottomLeft | Corners.BottomRight;
		}

		#endregion GetButtonCorners

		#region GetArrowOrientation

		internal ArrowUIElement.ArrowOrientation GetArrowOrientation( RibbonPagerButtonUIElement button )
		{
			// Any button other than the leading one gets the trailing arrow.
			if ( button == this.leftTopScrollElement )
				return this.orientation == Orientation.Horizontal 
					? ArrowUIElement.ArrowOrientation.Left
					: ArrowUIElement.ArrowOrientation.Up;

			return this.orientation == Orientation.Horizontal 
				? ArrowUIElement.ArrowOrientation.Right
				: ArrowUIElement.ArrowOrientation.Down;
		}

		#endregion // GetArrowOrientation

		#region InitializeScrollButtonElements

		// This method is called anytime the Orientation property is set and 
		// initializes the scroll button type and repeat rates of the two elements.
		private void InitializeScrollButtonElements()
		{
			ScrollButton lt, rb;
			
			if ( this.orientation == Orientation.Horizontal )
			{
				lt = ScrollButton.Left;
				rb = ScrollButton.Right;
			} 
			else
			{
				lt = ScrollButton.Up;
				rb = ScrollButton.Down;
			}
		
			if ( this.leftTopScrollElement != null )
				this.leftTopScrollElement.Initialize(lt, RibbonPagerAreaUIElement.RepeatScrollDelay, RibbonPagerAreaUIElement.InitialScrollDelay);
		
			if ( this.rightBottomScrollElement != null )
				this.rightBottomScrollElement.Initialize(rb, RibbonPagerAreaUIElement.RepeatScrollDelay, RibbonPagerAreaUIElement.InitialScrollDelay);
		}

		#endregion // InitializeScrollButtonElements

		#region IsScrollButtonVisible
		
		/// <summary>
		/// Used internally to calculate scroll button visibility.
		/// </summary>
		/// <param name="leftTop">Indicates whether to return visibility for the left/top button (true) or right/bottom button (false).</param>
		/// <param name="sizeAvailable">Indicates the size available to the element.  Used to calculate visibility based on the shown content</param>
		/// <param name="isFlatMode">Indicates whether the control's <see cref="UltraControlBase.IsFlatMode"/> has been set.</param>
		internal bool IsScrollButtonVisible( bool leftTop, Size sizeAvailable, bool isFlatMode )
		{
			if ( this.ContentElement == null )
				return false;

			// The leading button is shown only after the content has been scrolled away from its
			// start.
			if ( leftTop )
				return this.Position > 0;
			
			// Include the button extents in the calculation of whether we 
			// need to show the button in order to avoid cutting off the last button.
			int contentExtent = ContentExtent;
		
			// Whether the leading button is shown is worked out first, because its extent reduces
			// the space left for the trailing check.
			if ( this.IsScrollButtonVisible(true, sizeAvailable, isFlatMode) )
			{
				if ( this.Orientation == Orientation.Vertical )
					sizeAvailable.Height -= this.ribbon.Metrics.PagerButtonExtentResolved;
				else
					sizeAvailable.Width -= this.ribbon.Metrics.PagerButtonExtentResolved;
			}
		
			int shownExtent = this.Orientation == Orientation.Vertical
				? sizeAvailable.Height
				: sizeAvailable.Width;

			// No need for the last showing indicator if we can show it
			// all without the use of scrolling
			if (shownExtent >= ( contentExtent  - this.Position ))
				return false;

			// Don't show last monitor if it won't scroll any further
            if (this.Position > 0 && ((contentExtent - (shownExtent + this.Position)) <= this.ribbon.Metrics.PagerButtonExtentResolved))
                return false;
        
			return true;
		}

		#endregion // IsScrollButtonVisible
		
		#region ProcessScrollButtonClick

		/// <summary>
		/// Method that handles the processing of a scroll button.
		/// </summary>
		/// <param name="scrollButton">The scroll button that was clicked.</param>
		internal void ProcessScrollButtonClick(RibbonPagerButtonUIElement scrollButton)
		{
			// abort if no scroll button is specified
			if ( scrollButton == null )
				return;

			// cache the current posiiton and the new position that will
			// be calculated below
			int currentPos = this.Position;
			int newPos = currentPos;
			bool isMultiLine = false;
			bool isLeft = scrollButton == this.leftTopScrollElement;

			int arrowButtonWidth = this.ribbon.Metrics.PagerButtonExtentResolved;
			// One page is the area's extent minus both buttons. Example: 300 − 2 × 15 = 270 pixels
			// per click.
			int actualwidth = this.Orientation == Orientation.Horizontal ? this.Rect.Width : this.Rect.Height;
			actualwidth -= (arrowButtonWidth * 2);
		
			// if the 'left' button was clicked then
			// set the new value 'width pixels' to the left (up)
			if ( isLeft )
				newPos -= actualwidth;
			else
			{
				// otherwise it was the right button so set the value
				// by 'width pixels' to the right (down)
				isMultiLine = true;
				
				// if the position is less than the button width then set the 
				// new position to the button width + the actualwidth
				if ( this.Position < arrowButtonWidth )
					newPos = arrowButtonWidth + actualwidth;
				else
					newPos += actualwidth;
			}

			if ( isMultiLine == false )
			{
				// When scrolling back lands within one button's extent of the start, the position
				// snaps to 0, so the leading button disappears and no sliver is left hidden under
				// it.
				if ( newPos <= arrowButtonWidth )
					newPos = 0;
			}
		
			// if we have a new position then pass it to the set position
			// method for verification
			this.SetPosition(newPos);
		
			// clear the children elements of the content area so
			// that they will be redisplayed correctly
			if ( this.Position != currentPos )
				this.DirtyChildElements( true );
		}

		#endregion // ProccessScrollButtonClick
		
		#region SetPosition

		private void SetPosition(int newPosition)
		{
			if ( this.position == newPosition )
				return;

			// With no content the value is stored without clamping, and it is clamped later when
			// content is assigned.
			if ( this.ContentElement == null )
				this.position = newPosition;
			else
			{
				// Don't allow position to go beyond what it really needs.
				// 
				newPosition = Math.Min( this.MaxScrollPosition, newPosition );
				newPosition = Math.Max( 0, newPosition );

				this.position = newPosition;
			}

			// The callback runs only when the value changed, and it is given the clamped value.
			if ( this.scrollHandler != null )
				this.scrollHandler(this.position);
		}

		#endregion // SetPosition

		#region DrawBackColor

		/// <summary>
		/// Doing nothing for this element.
		/// </summary>
		/// <param name="drawParams">DrawParam object</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		#endregion // DrawBackColor

		#region PositionChildElements
		
		/// <summary>
		/// Positions and sizes child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
            // clear the child element collection
            this.ChildElements.Clear();
            
            // get the region's current rect
            Rectangle rect = this.RectInsideBorders;

            // With no control element nothing can be sized. The content area is emptied so that
            // stale content is not drawn.
            ControlUIElementBase controlElement = this.ControlElement;

            if (controlElement == null)
            {
				((UIElement)this.ContentAreaElement).ChildElements.Clear();
                return;
            }
			
			bool isVertical = this.Orientation == Orientation.Vertical;

			int arrowButtonHeight = this.ribbon.Metrics.PagerButtonExtentResolved;
			bool flatMode = controlElement.UltraControl.IsFlatMode;

			// Do we Show the Left or Top Scroll Button?
			// 
			if( this.IsScrollButtonVisible( true, rect.Size, flatMode ) )
			{
				// The scroll elements are 'sized' in our PositionChildElements
				// method so we need to establish their positions and sizes here
				// 
				if ( isVertical )
				{
					this.LeftTopScrollElement.Rect = new Rectangle(rect.X, rect.Y, rect.Width, arrowButtonHeight);
					rect.Height -= arrowButtonHeight;
					rect.Y += arrowButtonHeight;
				}
				else
				{
					this.LeftTopScrollElement.Rect = new Rectangle(rect.X, rect.Y, arrowButtonHeight, rect.Height);
					rect.Width -= arrowButtonHeight;
					rect.X += arrowButtonHeight;
				}
				
				// Add to the ChildElements collection
				//
				this.ChildElements.Add(this.LeftTopScrollElement);
			} 
			else if (controlElement.ElementWithMouseCapture == this.LeftTopScrollElement)
				controlElement.TerminateCapture();
		
			// Do we Show the Right or Bottom Scroll Button?
			//
			if ( this.IsScrollButtonVisible( false, rect.Size, flatMode ) )
			{
				// The scroll elements are 'sized' in our PositionChildElements
				// method so we need to establish their positions and sizes here
				//
				if ( isVertical )
				{
					this.RightBottomScrollElement.Rect = new Rectangle(rect.X, rect.Bottom - arrowButtonHeight, rect.Width, arrowButtonHeight);
					rect.Height -= arrowButtonHeight;
				}
				else
				{
					this.RightBottomScrollElement.Rect = new Rectangle(rect.Right - arrowButtonHeight, rect.Y, arrowButtonHeight, rect.Height);
					rect.Width -= arrowButtonHeight;
				}
				
				// Add to the ChildElements collection
				//
				this.ChildElements.Add(this.RightBottomScrollElement);
			} 
			else if (controlElement.ElementWithMouseCapture == this.RightBottomScrollElement)
				controlElement.TerminateCapture();

			// The content area gets whatever space the buttons leave, and it clips its children to
			// that space.
			this.ContentAreaElement.Rect = rect;

			// Always add the area (it will support scrolling with the use of
			// the content area).
			//
			this.ChildElements.Add(this.ContentAreaElement);
		}

		#endregion // PositionChildElements

		#endregion // Private/Ineritable Methods

		#endregion // Methods

		#region ScrollPositionCallback

		internal delegate void ScrollPositionCallback( int newScrollPosition );

		#endregion // ScrollPositionCallback

	}

	#endregion // RibbonPagerAreaUIElement

	#region RibbonPagerButtonUIElement

	/// <summary>
	/// Class that represents the scrolling buttons of the Ribbon Pager Area element.
	/// </summary>
	/// <remarks>
	/// <para class="body">All mouse capture will be handled by the <see cref="RibbonPagerAreaUIElement"/>.  This includes 
	/// repeat button clicks, mouse entering, exiting, etc.</para>
	/// </remarks>
	/// <seealso cref="RibbonPagerAreaUIElement"/>
	public partial class RibbonPagerButtonUIElement : ScrollButtonUIElement
	{
		#region Member Variables
		// References an arrow element.
		private ArrowUIElement arrowElement;
		#endregion // Member Variables
		#region Constructor
		/// <summary>
		/// Constructor - initializes a RibbonPagerButtonUIElement.
		/// </summary>
		/// <param name="parent">Parent element which will be the RibbonPagerAreaUIElement</param>
		internal RibbonPagerButtonUIElement( RibbonPagerAreaUIElement parent ) 
			: base ( parent, ScrollButton.Left, RibbonPagerAreaUIElement.RepeatScrollDelay, RibbonPagerAreaUIElement.InitialScrollDelay )
		{
		}
		#endregion // Constructor
		#region Properties
		#region Private Properties
		
		#region ArrowElement
		// Simplifies maintenance of the element's children collection
		//
		private ArrowUIElement ArrowElement
		{
			get
			{
				if ( this.arrowElement == null )
				{
					UltraToolbarsManager manager = this.ToolbarsManager;
					this.arrowElement = new ArrowUIElement(this, manager, ArrowUIElement.ArrowOrientation.Left, ArrowUIElement.ArrowSize.Small);
				}
				return this.arrowElement;
			}
		}
		#endregion // ArrowElement
		#region PagerArea
		private RibbonPagerAreaUIElement PagerArea
		{
			get
			{
				// This cast assumes the parent is always the pager area, which the constructor
				// requires.
				return (RibbonPagerAreaUIElement)this.parentElement; 
			}
		}
		#endregion // PagerArea
		#region Ribbon
		private Ribbon Ribbon
		{
			get
			{
				return this.GetContext( typeof( Ribbon ) ) as Ribbon;
			}
		}
		#endregion Ribbon
		#region ToolbarsManager

		private UltraToolbarsManager ToolbarsManager
		{
			get 
			{
				Ribbon ribbon = this.Ribbon;

				if ( ribbon == null )
					return null;

				return ribbon.ToolbarsManager;
			}
		}

		#endregion

		#endregion // Private Properties

		#region Public Properties
		#region ButtonStyle
		/// <summary>
		/// Returns the button style for the ribbon pager button.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				Ribbon ribbon = this.Ribbon;

				if ( ribbon == null )
					return base.ButtonStyle;

				return ribbon.Metrics.PagerButtonStyle;
			}
		}
		#endregion // ButtonStyle
		#region ClipSelf
		
		/// <summary>
		/// Overloaded and returns true for pager scroll buttons.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				// Clipping matches the area's border shape, so the button's background does not
				// show past rounded corners.
				return DrawUtility.IsRoundedBorderStyle( this.PagerArea.BorderStyleRegion );
			}
		}
		#endregion // ClipSelf
		#endregion // Public Properties
		#endregion // Properties	
		#region Methods
		#region Private/Internal Methods
		
		#region ButtonClick
		/// <summary>
		/// Performs the scrolling:
		/// </summary>
		protected override bool ButtonClick()
		{
			this.PagerArea.ProcessScrollButtonClick(this);

			return true;
		}
		#endregion // ButtonClick
			
		#region DrawBorders
		/// <summary>
		/// Draws the borders of the pager button using the pager area's border style.
		/// </summary>
		/// <param name="drawParams">DrawParams object</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if ( this.ButtonStyle == UIElementButtonStyle.Office2007PagerButton )
			{
				// use the foreappearance border colors
				AppearanceData appData = drawParams.AppearanceData;

				UIElementBorderStyle borderStyle = this.PagerArea.BorderStyleRegion;
				Corners borderCorners = this.PagerArea.GetButtonCorners( this );
				Border3DSide sidesToDraw = Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom | Border3DSide.Right;
			
				// The outer border uses a vertical gradient from BorderColor to BorderColor2, and
				// the inner border uses BorderColor3DBase. Both come from InitAppearance.
				using ( LinearGradientBrush brush = new LinearGradientBrush( this.Rect, 
					appData.BorderColor, 
					appData.BorderColor2, LinearGradientMode.Vertical ) )
				{
					using( Pen pen = new Pen( brush ) )
					{
                        using ( Pen penInner = new Pen( appData.BorderColor3DBase ) )
                            drawParams.DrawBorders( borderStyle, sidesToDraw, borderCorners,
                                pen, pen, penInner, penInner, this.Rect, drawParams.InvalidRect );
					}
				}

				return;
			}

			// call the base
			base.DrawBorders(ref drawParams);
		}
		#endregion // DrawBorders
			
		#region DrawForeground
		/// <summary>
		/// Overloaded and doesn't do anything since the main element
		/// will do all drawing.
		/// </summary>
		/// <param name="drawParams">DrawParams object</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawForeground

		#region InitAppearance
		/// <summary>
		/// Sets the text colors for the elements in the region.		
		/// </summary>
		/// <param name="appData">Reference to an AppearanceData structure that should be resolved</param>
		/// <param name="requestedProps">Combination of flags provided to specify what values to resolve, subclasses should search thru the flags for the properties they are responsible for</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			bool isMouseDown = this.IsMouseDown;
			bool isMouseOver = this.IsMouseOver;

            // Get the resolution order for app-styling before we call any resolve 
            // methods on the ui role in case the resolution order is different 
            // from the default order.
            // 
            AppStyling.ResolutionOrderInfo appStylingInfo = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			UIRole uiRole = this.UIRole;

			if ( null != uiRole )
			{
				// NOTE: Order is irrelevant here. When multiple roles, state, etc... are set on one role, it will resolve all of them at once.
				if ( isMouseDown )
				{
                    if ( appStylingInfo.UseStyleBefore || appStylingInfo.UseStyleAfter )
					    uiRole.ResolveAppearance( ref appData, ref requestedProps, RoleState.Pressed );
				}

				if ( isMouseOver )
				{
                    if ( appStylingInfo.UseStyleBefore || appStylingInfo.UseStyleAfter )
					    uiRole.ResolveAppearance( ref appData, ref requestedProps, RoleState.HotTracked );
				}

                if ( appStylingInfo.UseStyleBefore || appStylingInfo.UseStyleAfter )
				    uiRole.ResolveAppearance( ref appData, ref requestedProps, RoleState.Default );
			}

			if ( this.ButtonStyle == UIElementButtonStyle.Office2007PagerButton )
			{
				// resolve the appdata backcolor if it wasn't set by the theme manager
				//
				if ( (AppearancePropFlags.BackColor & requestedProps) == AppearancePropFlags.BackColor
					&& !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					if ( isMouseDown )
						appData.BackColor = Office2007ColorTable.Colors.PagerButtonPressedGradientDark;
					else
						if ( isMouseOver )
							appData.BackColor = Office2007ColorTable.Colors.PagerButtonHotTrackedGradientDark;
						else
							appData.BackColor = Office2007ColorTable.Colors.PagerButtonGradientDark;

					// clear the flag
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

				// resolve the appdata backcolor2 if it wasn't set by the theme manager
				//
				if ( (AppearancePropFlags.BackColor2 & requestedProps) == AppearancePropFlags.BackColor2
					&& !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
				{
					if ( isMouseDown )
						appData.BackColor2 = Office2007ColorTable.Colors.PagerButtonPressedGradientLight;
					else
						if ( isMouseOver )
							appData.BackColor2 = Office2007ColorTable.Colors.PagerButtonHotTrackedGradientLight;
						else
							appData.BackColor2 = Office2007ColorTable.Colors.PagerButtonGradientLight;

					// clear the flag
					requestedProps = requestedProps & ~ AppearancePropFlags.BackColor2;
				}
				
				// resolve the appdata backgradientstyle if it wasn't set by the theme manager
				//
				if ( (AppearancePropFlags.BackGradientStyle & requestedProps) == AppearancePropFlags.BackGradientStyle
					&& !appData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
				{
					appData.BackGradientStyle = GradientStyle.Office2007RibbonPagerButton;

					// clear the flag
					requestedProps = requestedProps & ~ AppearancePropFlags.BackGradientStyle;
				}

				// resolve the appdata bordercolor if it wasn't set by the theme manager
				//
				if ( (AppearancePropFlags.BorderColor & requestedProps) == AppearancePropFlags.BorderColor
					&& !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
				{
					if ( isMouseDown )
						appData.BorderColor = Office2007ColorTable.Colors.PagerButtonPressedBorderColor;
					else
						if ( isMouseOver )
							appData.BorderColor = Office2007ColorTable.Colors.PagerButtonHotTrackedBorderColor;
						else
							appData.BorderColor = Office2007ColorTable.Colors.PagerButtonBorderColor;

					// clear the flag
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
				}

				// resolve the appdata bordercolor2 if it wasn't set by the theme manager
				//
				if ( (AppearancePropFlags.BorderColor2 & requestedProps) == AppearancePropFlags.BorderColor2
					&& !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
				{
					if ( isMouseDown )
						appData.BorderColor2 = Office2007ColorTable.Colors.PagerButtonPressedBorderColor2;
					else
						if ( isMouseOver )
							appData.BorderColor2 = Office2007ColorTable.Colors.PagerButtonHotTrackedBorderColor2;
						else
							appData.BorderColor2 = Office2007ColorTable.Colors.PagerButtonBorderColor2;

					// clear the flag
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor2;
				}

				// resolve the appdata bordercolor3dbase if it wasn't set by the theme manager
				//
				if ( (AppearancePropFlags.BorderColor3DBase & requestedProps) == AppearancePropFlags.BorderColor3DBase
					&& !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) )
				{
					if ( isMouseDown )
						appData.BorderColor3DBase = Office2007ColorTable.Colors.PagerButtonPressedBorderInner;
					else
						if ( isMouseOver )
							appData.BorderColor3DBase = Office2007ColorTable.Colors.PagerButtonHotTrackedBorderInner;
						else
							appData.BorderColor3DBase = Office2007ColorTable.Colors.PagerButtonBorderInner;

					// clear the flag
					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
				}
			}

			// call the base
			base.InitAppearance( ref appData, ref requestedProps);
			
			// The themed alpha is fixed here and the flag is cleared so the base does not resolve
			// it again.
			if ( 0 != (int)(AppearancePropFlags.OverrideAlphaLevel & requestedProps) )
			{
				// Just disable this request - don't want the base to try to resolve it
				appData.ThemedElementAlpha = Alpha.UseAlphaLevel;
				// Clear the bit flag
				requestedProps &= ~AppearancePropFlags.OverrideAlphaLevel;
			}
		}
		#endregion // InitAppearance

		#region PositionChildElements
		/// <summary>
		/// Positions the arrow element in the center of the button.
		/// </summary>
		protected override void PositionChildElements()
		{
            // clear the child element collection
            this.ChildElements.Clear(); 

			Rectangle rect = this.rectValue;
			
			Rectangle arrowRect = new Rectangle( Point.Empty, this.ArrowElement.Image.Size );
			// The arrow image is centred in the button. Integer division rounds any odd leftover
			// pixel toward the top or left.
			arrowRect.Offset( rect.Left + (rect.Width - arrowRect.Width)/2, rect.Top + (rect.Height - arrowRect.Height)/2 );

			// The arrow direction is refreshed on every layout, because the arrow is created
			// pointing left and orientation can change.
			this.ArrowElement.Initialize( this.PagerArea.GetArrowOrientation( this ), ArrowUIElement.ArrowSize.Small);
			
			this.ArrowElement.Rect = arrowRect;
			this.ChildElements.Add(this.ArrowElement);			
		}
		#endregion // PositionChildElements

		#region Region
		/// <summary>
		/// Returns a region that makes border style aware (if necessary).
		/// </summary>
		public override Region Region
		{
			get
			{
				return DrawUtility.CreateBorderRegion( this.Rect, this.PagerArea.BorderStyleRegion, this.PagerArea.GetButtonCorners( this ) );
			}
		}
		#endregion // Region

		#endregion // Private/Internal Methods

		#region UIRole
		/// <summary>
		/// Returns the UIRole for this element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if ( null == toolbarsManager )
					return null;

				ArrowUIElement.ArrowOrientation arrowDir = this.PagerArea.GetArrowOrientation( this );

				// Only horizontal arrows have a role. Up and down buttons return null and use the
				// default look.
				switch ( arrowDir ) 
				{
					case ArrowUIElement.ArrowOrientation.Left :
						return StyleUtils.GetRole( toolbarsManager, StyleUtils.Role.RibbonPagerButtonLeft ); 
					case ArrowUIElement.ArrowOrientation.Right :
						return StyleUtils.GetRole( toolbarsManager, StyleUtils.Role.RibbonPagerButtonRight ); 
				}

				return null;
			}
		}
		#endregion // UIRole
		#endregion // Methods

	}

	#endregion // RibbonPagerButtonUIElement
}
