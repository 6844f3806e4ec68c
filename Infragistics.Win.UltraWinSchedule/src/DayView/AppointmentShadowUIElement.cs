/*
 * Paints a translucent black gradient shadow next to an appointment element in the day view.
 * GetRect places the shadow relative to an AppointmentUIElement for a given shadow position, the
 * constructor stores the appointment and position through Initialize, and DrawBackColor draws the
 * gradient pieces for that position inside the element's rectangle. The element draws no
 * foreground, image background or border, takes nothing from its appearance, and refuses hit
 * tests. In the Office2007 view style the gradient runs between two Office2007 shadow opacities;
 * in other styles it fades from SHADOW_OPACITY black to transparent.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// Displays a shadow effect behind an <see cref="AppointmentUIElement"/>.
	/// </summary>
	/// <seealso cref="TimeSlotUIElement"/>
	/// <seealso cref="AppointmentUIElement"/>
	/// <seealso cref="AppointmentSelectedUIElement"/>
	/// <seealso cref="DayUIElement"/>
	/// <seealso cref="UltraDayView"/>
	public class AppointmentShadowUIElement : UIElement
	{
		#region Private Variables

		/// <summary>
		/// Selects the drawing branch in DrawBackColor; GetRect is given the same kind of value
		/// separately.
		/// </summary>
		private UIElementShadowPosition position;
		/// <summary>
		/// Shadow thickness in pixels; also serves as the corner square size and the offset of the
		/// bottom-and-right shadow.
		/// </summary>
		internal static readonly int SHADOW_DEPTH = 5;
		/// <summary>
		/// Alpha (0-255) of the dark end of the gradient in non-Office2007 styles.
		/// </summary>
		internal static readonly int SHADOW_OPACITY = 72;
		private Appointment appointment = null;

		#endregion // Private Variables

		#region Constructor
		/// <summary>
		/// Constructor for the AppointmentShadowUIElement.
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="appointment">The appointment to create the shadow for</param>
		/// <param name="position">The position to show the shadow</param>
		public AppointmentShadowUIElement( UIElement parent, Appointment appointment, UIElementShadowPosition position ) : base (parent)
		{
			this.Initialize( appointment, position );
		}
		#endregion // Constructor

		#region Overrides

		#region InitAppearance
		/// <summary>
		/// Override of the InitAppearance method. Right now does nothing.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance ( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Nothing to do. Appearance object is only a container in this case
			// where we are not using the BackColors from the appearance object.
		}

		#endregion // InitAppearance

		#region DrawBackColor


		/// <summary>
		/// Draws the shadow for this element.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
            bool isOfc2007 = ( this.DayView.ViewStyleResolved == ViewStyle.Office2007 );

            // Outside Office2007 the light end is fully transparent, so each gradient fades out
            // completely.
            Color shadowLightColor = isOfc2007 ? Color.FromArgb(ScheduleDrawUtility.OFFICE2007_SHADOW_OPACITY_LIGHT, Color.Black) : Color.Transparent; 

            Color darkColor = isOfc2007 ? Color.FromArgb(ScheduleDrawUtility.OFFICE2007_SHADOW_OPACITY_DARK, Color.Black) : Color.FromArgb ( SHADOW_OPACITY, Color.Black);
			
            Rectangle rectOutsideBorders = this.RectInsideBorders;
	
			Rectangle rectTemp;
			rectTemp = rectOutsideBorders;

			// Local copy because the bottom-right corner step below doubles it.
			int depth = SHADOW_DEPTH;
            
			switch(position)
			{
				// Draws a bottom band, a right band, a bottom-left corner fade, an upper-right
				// corner fade when rounded, and a double-size bottom-right corner.
				case UIElementShadowPosition.BottomAndRightEdge:
				{
					bool isRounded = true;
					bool isDoublyRounded = true;
					Appointment appt = this.Appointment;

					// The day's date is needed to ask whether the appointment's corners are
					// rounded; without a DayUIElement ancestor both flags stay true.
					DayUIElement dayElem = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;

					if ( dayElem != null )
						AppointmentUIElement.GetRoundedCornerInfo( appt, dayElem.Date, out isRounded, out isDoublyRounded );

					Graphics g = drawParams.Graphics;

					// Restored in the finally block so the mode survives even if a fill throws.
					SmoothingMode existingSmoothingMode = g.SmoothingMode;

					try
					{
						rectTemp = rectOutsideBorders;
						Rectangle rectTempOriginal = rectTemp;

						// With width 100 and depth 5 the band starts 5 pixels in and ends up 100 -
						// 11 - 4 = 85 wide, stopping 10 pixels short of the right edge where the
						// doubled corner square goes.
						rectTemp.X += depth;
						rectTemp.Y += rectOutsideBorders.Height - depth;
						rectTemp.Height = depth;
						rectTemp.Width -= ( depth * 2 ) + 1;
                        
						rectTemp.Width -= depth - 1;

						// A break here leaves the switch and skips every remaining piece; the
						// finally block still runs.
						if ( rectTemp.Width <= 0 || rectTemp.Height <= 0 )
							break;

						using(LinearGradientBrush brush = new LinearGradientBrush(
							rectTemp,
							darkColor,
							shadowLightColor,
							LinearGradientMode.Vertical))
							drawParams.Graphics.FillRectangle(brush, rectTemp);
                        
						rectTemp = rectOutsideBorders;
						// When rounded, the right band starts one depth lower to leave room for
						// the upper-right arc.
						rectTemp.Y += isRounded ? depth : 0;

						// Right band is depth + 1 wide; with height 60 and depth 5 it spans 45
						// pixels when rounded (from Top+5) or 50 when not, ending at Bottom-10
						// either way, where the corner square begins.
						rectTemp.X = rectOutsideBorders.Right - depth - 1;
						rectTemp.Width = depth + 1;
						rectTemp.Height -= ( depth * 2 );

						rectTemp.Height -= isRounded ? depth : 0;
						if ( rectTemp.Width <= 0 || rectTemp.Height <= 0 )
							break;

						using(LinearGradientBrush brush = new LinearGradientBrush(
							rectTemp,
							darkColor,
							shadowLightColor,
							LinearGradientMode.Horizontal))
							drawParams.Graphics.FillRectangle(brush, rectTemp);

						// draw the bottom left arc
						rectTemp.X = rectOutsideBorders.Left;
						// Bottom-left corner square of depth by depth; the 11 by 11 ellipse sits
						// one depth above it, and the gradient radiates from the square's
						// top-left, fading toward the lower left.
						rectTemp.Y = rectOutsideBorders.Bottom - depth;
						rectTemp.Height = rectTemp.Width = depth;
						using ( GraphicsPath path = new GraphicsPath() )
						{
							rectTempOriginal = rectTemp;
							rectTempOriginal.Y -= depth;
							rectTempOriginal.Height = rectTempOriginal.Width = ( depth * 2 ) + 1;
							path.AddEllipse( rectTempOriginal );
							using ( PathGradientBrush pathBrush = new PathGradientBrush( path ) )
							{
								pathBrush.CenterColor = darkColor;
								pathBrush.SurroundColors = new Color[]{ shadowLightColor };
								pathBrush.CenterPoint = new Point( rectTemp.Left, rectTemp.Top );
								drawParams.Graphics.FillRectangle( pathBrush, rectTemp );
							}
						}

						// draw the upper right arc
						rectTemp.X = rectOutsideBorders.Right - depth - 1;
						// The path is built either way, but the upper-right arc is filled only
						// when the appointment has rounded corners.
						rectTemp.Y = rectOutsideBorders.Top;
						rectTemp.Height = rectTemp.Width = depth;
						using ( GraphicsPath path = new GraphicsPath() )
						{
							rectTempOriginal = rectTemp;
							rectTempOriginal.X -= depth;
							rectTempOriginal.Height = rectTempOriginal.Width = ( depth * 2 ) + 1;
							if ( isRounded )
							{
								path.AddEllipse( rectTempOriginal );
								using ( PathGradientBrush pathBrush = new PathGradientBrush( path ) )
								{
									pathBrush.CenterColor = darkColor;
									pathBrush.SurroundColors = new Color[]{ shadowLightColor };
									pathBrush.CenterPoint = new Point( rectTemp.Left, rectTemp.Top );
									drawParams.Graphics.FillRectangle( pathBrush, rectTemp );
								}
							}
						}

						// Corner square is now 10 by 10 at the bottom-right; its ellipse is 20 by
						// 20 and shifted up and left so the gradient radiates from the square's
						// top-left.
						depth *= 2;
						rectTemp.X = rectOutsideBorders.Right - depth;
						rectTemp.Y = rectOutsideBorders.Bottom - depth;
						rectTemp.Height = rectTemp.Width = depth;
						using ( GraphicsPath path = new GraphicsPath() )
						{
							rectTempOriginal = rectTemp;
							rectTempOriginal.X -= ( depth - 1 );
							rectTempOriginal.Y -= depth;
							rectTempOriginal.Height = rectTempOriginal.Width = depth * 2;
							path.AddEllipse( rectTempOriginal );
							using ( PathGradientBrush pathBrush = new PathGradientBrush( path ) )
							{
                                // This darker alpha is used in every view style, not only
                                // Office2007.
                                Color darkDarkColor = Color.FromArgb(ScheduleDrawUtility.OFFICE2007_SHADOW_OPACITY_DARKDARK, Color.Black);
								pathBrush.CenterColor = darkDarkColor;
								pathBrush.SurroundColors = new Color[]{ shadowLightColor };
								pathBrush.CenterPoint = new Point( rectTemp.Left, rectTemp.Top );
								drawParams.Graphics.FillRectangle( pathBrush, rectTemp );
							}
						}
					}
					finally
					{
						g.SmoothingMode = existingSmoothingMode;
					}
					g.SmoothingMode = existingSmoothingMode;
					break;
				}
				// The GetRect rectangle here starts after the color bar and runs SHADOW_DEPTH past
				// the element's right; the band fills all but the last SHADOW_DEPTH pixels, which
				// get a corner fade.
				case UIElementShadowPosition.BottomEdge:
				{
					rectTemp = rectOutsideBorders;
					rectTemp.Width -= SHADOW_DEPTH;
					if ( rectTemp.Width > 0 )
					{
						using (LinearGradientBrush brush2 = new LinearGradientBrush(
							rectTemp,
							 darkColor,
							 shadowLightColor,
							 LinearGradientMode.Vertical ))
							drawParams.Graphics.FillRectangle(brush2, rectTemp);
						// Corner square at the top-right of the shadow; its ellipse and center sit
						// one pixel up and left, so the darkest point lies just outside the
						// square.
						rectTemp.X = rectOutsideBorders.Right - SHADOW_DEPTH;
						rectTemp.Y = rectOutsideBorders.Y;
						rectTemp.Width = SHADOW_DEPTH;
						rectTemp.Height = SHADOW_DEPTH;

						using ( GraphicsPath path = new GraphicsPath() )
						{
							Rectangle rectTempOriginal = rectTemp;

							rectTempOriginal.X -= SHADOW_DEPTH + 1;
							rectTempOriginal.Y -= SHADOW_DEPTH + 1;
							rectTempOriginal.Width = ( SHADOW_DEPTH * 2 ) + 1;
							rectTempOriginal.Height = ( SHADOW_DEPTH * 2 ) + 1;
							path.AddEllipse( rectTempOriginal );
							using ( PathGradientBrush pathBrush = new PathGradientBrush( path ) )
							{
								pathBrush.CenterColor = darkColor;
								pathBrush.SurroundColors = new Color[]{ shadowLightColor };
								pathBrush.CenterPoint = new Point( rectTemp.Left - 1, rectTemp.Top - 1 );
								drawParams.Graphics.FillRectangle( pathBrush, rectTemp );
							}
						}
					}
					break;
				}
				// Band covers everything below the first SHADOW_DEPTH pixels; if nothing remains
				// the method returns without drawing the top corner.
				case UIElementShadowPosition.RightEdge:
				{
					rectTemp = rectOutsideBorders;
					rectTemp.Height -= SHADOW_DEPTH;
					rectTemp.Y += SHADOW_DEPTH;
					if ( rectTemp.Height <= 0 )
						return;

					using (LinearGradientBrush brush2 = new LinearGradientBrush(
						rectTemp,
						 darkColor,
						 shadowLightColor,
						 LinearGradientMode.Horizontal ))
						drawParams.Graphics.FillRectangle(brush2, rectTemp );
                
					// Top square gets a fade centered at (Left, Top + SHADOW_DEPTH) so the shadow
					// tapers in at the top.
					rectTemp = rectOutsideBorders;
					rectTemp.Height = SHADOW_DEPTH;
					rectTemp.Width = SHADOW_DEPTH;

					// Path and brush are created without using blocks and disposed explicitly
					// after the fill.
					GraphicsPath graphicsPath = new GraphicsPath();
                
					Rectangle rectEllipse = rectOutsideBorders;
					rectEllipse.X -= ( SHADOW_DEPTH + 1 );
					rectEllipse.Width = ( SHADOW_DEPTH * 2 ) + 1;
					rectEllipse.Height = ( SHADOW_DEPTH * 2 ) + 1;
					graphicsPath.AddEllipse(rectEllipse);

					PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath);
					pathGradientBrush.CenterColor = darkColor;
					pathGradientBrush.SurroundColors = new Color[]{shadowLightColor};
					pathGradientBrush.CenterPoint = new Point(rectOutsideBorders.Left, rectOutsideBorders.Top + SHADOW_DEPTH);

					drawParams.Graphics.FillRectangle(pathGradientBrush, rectTemp);
					pathGradientBrush.Dispose();
					graphicsPath.Dispose();
					break;
				}
				
			}
		}

		#endregion // DrawBackColor

		#region DrawForeground
		/// <summary>
		/// Override
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawForeground

		#region DrawImageBackground
		/// <summary>
		/// Override
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawImageBackground

		#endregion // Overrides

		#region Properties

		#region BorderStyle
		/// <summary>
		/// Returns the border style for the UIElement. Always returns none.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}
		#endregion // BorderStyle
	
		#region Contains
		/// <summary>
		/// Returns false. This UIElement should not respond to position tests.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="ignoreClipping"></param>
		/// <returns></returns>
		public override bool Contains(Point point, bool ignoreClipping) 
		{
			// Always false, so clicks and hover pass through to the elements underneath.
			return false;
		}
		#endregion //Contains

		#region DayView
		/// <summary>
		/// Returns a strongly typed reference to the UltraDayView instance.
		/// </summary>
		internal UltraDayView DayView
		{
			// The cast assumes the owning control is an UltraDayView; any other control throws
			// InvalidCastException.
			get{ return (UltraDayView)this.Control; }
		}
		#endregion DayView

		#region Appointment
		/// <summary>
		/// Gets or sets the appointment represented by the element.
		/// </summary>
		internal Appointment Appointment
		{
			get { return this.appointment; }
			set { this.appointment = value; }
		}
		#endregion Appointment
	
		#endregion Properties

		#region Methods

		#region Initialize

		/// <summary>
		/// Sets the appointment and position that DrawBackColor reads; called from the constructor.
		/// </summary>
		internal void Initialize( Appointment appointment, UIElementShadowPosition position )
		{
			this.appointment = appointment;							
			this.position = position;							
		}

		#endregion Initialize
		
		#region GetRect
		/// <summary>
		/// Static method that calculates the rect for an AppointmentShadowUIElement
		/// </summary>
		/// <param name="elementToShadow"></param>
		/// <param name="position"></param>
		/// <returns></returns>
		internal static Rectangle GetRect( AppointmentUIElement elementToShadow, UIElementShadowPosition position )
		{
			// Example with element Rect (10, 20, 100, 40): RightEdge gives (109, 20, 6, 40),
			// overlapping the element's last pixel column; BottomEdge starts at Left plus
			// COLOR_BAR_WIDTH, at y 60, 5 high, and ends 5 pixels past the element's right.
			switch ( position )
			{
				case UIElementShadowPosition.BottomEdge:
				{
					return new Rectangle( 
						elementToShadow.Rect.Left + TimeSlotUIElement.COLOR_BAR_WIDTH, 
						elementToShadow.Rect.Bottom, 
						elementToShadow.Rect.Width - TimeSlotUIElement.COLOR_BAR_WIDTH + SHADOW_DEPTH, 
						SHADOW_DEPTH );
				}
				case UIElementShadowPosition.RightEdge:
				{
					return new Rectangle( 
						elementToShadow.Rect.Right - 1, 
						elementToShadow.Rect.Top,
						SHADOW_DEPTH + 1, 						
						elementToShadow.Rect.Height );
				}
				// Same size as the element, offset SHADOW_DEPTH down and right; for appointments
				// shorter than one time slot the left edge moves in by IrregularRegionIndentation
				// and the width shrinks by the same amount, so the right edge stays at Right + 5.
				case UIElementShadowPosition.BottomAndRightEdge:
				{
					int indent = SHADOW_DEPTH;
					int irregularRegionIndent = elementToShadow.DurationSpansLessThanOneTimeSlot ? AppointmentUIElement.IrregularRegionIndentation : 0;
					return new Rectangle( 
						elementToShadow.Rect.Left + indent + irregularRegionIndent, 
						elementToShadow.Rect.Top + indent, 
						elementToShadow.Rect.Width  - irregularRegionIndent, 
						elementToShadow.Rect.Height );						
				}
				default:
				{
					// Any other position yields an empty rectangle.
					return Rectangle.Empty;
				}
			}
		}
		#endregion // GetRect

		#endregion // Methods
	}
}
