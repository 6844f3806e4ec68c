using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// A base class for an element that will represent a schedule activity in the calendar.
	/// </summary>
	public abstract class ActivityUIElement : UIElement
	{
		private UltraMonthViewSingleBase scheduleControl = null;

		/// <summary>
		/// Initializes a new <see cref="ActivityUIElement"/>
		/// </summary>
		/// <param name="parent"></param>
		public ActivityUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Returns a boolean indicating whether this is the selected UIElement.
		/// </summary>
		protected internal abstract bool Selected { get; }

		/// <summary>
		/// The corners that get rounded follow from the drawn border sides, so a continued edge
		/// stays square.
		/// </summary>
		internal Corners RoundedCorners
		{
			get
			{
				return ActivityUIElement.RoundedCornersFromBorderSides( this.BorderSides );
			}
		}

		/// <summary>
		/// <see cref="UIElement.BorderSides"/>
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides         
		{
			get
			{
				return Border3DSide.All;
			}
		}

		/// <summary>
		/// <see cref="UIElement.BorderStyle"/>
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				bool isOffice2007 = this.ScheduleControl.ViewStyleResolved == ViewStyle.Office2007;
				bool selected = this.Selected;
				
				if (isOffice2007)
				{
					// selected activities get a thicker rounded border
					return !selected 
						? UIElementBorderStyle.Rounded4 
						: UIElementBorderStyle.Rounded4Thick;
				}
				
				return  UIElementBorderStyle.Solid;

			}
		}

		/// <summary>
		/// <see cref="UIElement.Region"/>
		/// </summary>
		public override Region Region 
		{
			get
			{
				if ( this.ScheduleControl.ViewStyleResolved == ViewStyle.Office2007 )
				{
					Rectangle rc = this.Rect;

					// The clipping region uses a corner radius of 4, matching the Rounded4 border
					// styles.
					return DrawUtility.CreateRoundedRegion( rc, 4, this.RoundedCorners );
				}

				return base.Region;
			}
		}

		/// <summary>
		/// Returns whether this element is clipping itself.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return this.ScheduleControl.ViewStyleResolved == ViewStyle.Office2007;
			}
		}

		/// <summary>
		/// Returns the control as an UltraMonthViewSingleBase
		/// </summary>
		protected UltraMonthViewSingleBase ScheduleControl
		{
			get
			{
				// The control is looked up once and cached. It stays null if the control is not a
				// month view, and the callers here would then throw.
				if ( null == this.scheduleControl )
					this.scheduleControl = this.Control as UltraMonthViewSingleBase;
				
				return this.scheduleControl;
			}
		}

		/// <summary>
		/// <see cref="UIElement.RectInsideBorders"/>
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				bool isOffice2007 = this.ScheduleControl.ViewStyleResolved == ViewStyle.Office2007;

				if ( isOffice2007)
				{
					Rectangle r = this.Rect;
					// Office 2007 styling uses a fixed padding in place of the base border
					// calculation, keeping content clear of the rounded corners.
					r.Inflate( ScheduleDrawUtility.OFFICE2007_ROUNDED_CORNER_PADDING );
					return r;
				}
			
				return base.RectInsideBorders;
			}
		}

		internal static Corners RoundedCornersFromBorderSides( Border3DSide borderSides )
		{
			Corners value = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;
			// Each missing side squares both corners at its ends; for example, Top, Bottom and
			// Right alone leave only TopRight and BottomRight rounded.
			if ( ( borderSides & Border3DSide.Left ) != Border3DSide.Left )
				value &= ~( Corners.TopLeft  | Corners.BottomLeft );

			if ( ( borderSides & Border3DSide.Right ) != Border3DSide.Right )
				value &= ~( Corners.TopRight | Corners.BottomRight );
			
			if ( ( borderSides & Border3DSide.Top ) != Border3DSide.Top )
				value &= ~( Corners.TopLeft | Corners.TopRight );

			if ( ( borderSides & Border3DSide.Bottom ) != Border3DSide.Bottom )
				value &= ~( Corners.BottomLeft | Corners.BottomRight );

			return value;
		}

		/// <summary>
		/// called when the left mouse button is clicked on the element.
		/// </summary>
		/// <param name="args"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement"></param>
		/// <returns></returns>
		protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs args, 
												bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraMonthViewSingleBase ctl = this.ScheduleControl;

			// The control remembers which already-selected activity was pressed. A press on an
			// unselected activity clears it.
			if ( this.Selected )
				ctl.LastSelectedActivityToReceiveMouseDown = this.PrimaryContext;
			else
				ctl.LastSelectedActivityToReceiveMouseDown = null;

			return base.OnMouseDown (args, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Invoked when the cursor ceases moving but remains within the element.
		/// </summary>
		protected override void OnMouseHover()
		{
			// The base hover handling runs first. The custom tooltip is shown only in the Office
			// 2007 style, which is also the only style that asks for hover notification.
			base.OnMouseHover ();

			UltraMonthViewSingleBase ctl = this.ScheduleControl;

			// only show the standard activity tooltip if we are not showing notes or
			// the tip style contains the note option
			//
			bool showToolTip = !( this.PrimaryContext is Note ) || (ctl.TipStyleActivity & TipStyleActivity.Notes)== TipStyleActivity.Notes;

			if ( showToolTip && ctl.ViewStyleResolved == ViewStyle.Office2007 )
			{
				// The tooltip bounds start as a zero-size box at the mouse and are pushed down one
				// cursor height so the tip does not cover the cursor.
				Rectangle maxBounds = new Rectangle( ctl.PointToClient( Control.MousePosition ), Size.Empty );
            
				// the tooltip should be no higher than the cursor height below the mouse position
				maxBounds.Offset( 0, SystemInformation.CursorSize.Height );

				AppearanceData appearance = new AppearanceData();
                AppearancePropFlags flags = (AppearancePropFlags)65011720;
                ctl.ResolveControlAppearanceHelper(ref appearance, ref flags, ctl.ScheduleControlRole);

				// The bounds are passed by reference, and the tooltip is shown at whatever bounds
				// this call leaves in them.
				string toolTipText = ctl.GetActivityToolTipTextOffice2007( this.PrimaryContext, ref appearance, ref maxBounds  );

				ctl.ShowToolTip( toolTipText, maxBounds );
			}

		}

		/// <summary>
		/// Specifies whether this UIElement wants notification of mouse movements.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{ 
			get
			{
				return this.ScheduleControl.ViewStyleResolved == ViewStyle.Office2007;
			} 
		}

		/// <summary>
		/// Called when the cursor is no longer over the element.
		/// </summary>
		protected override void OnMouseLeave ()
		{
			base.OnMouseLeave ();

			// hide the tooltip for the activity if any
			this.ScheduleControl.toolTip.Hide();
		}
    }
}
