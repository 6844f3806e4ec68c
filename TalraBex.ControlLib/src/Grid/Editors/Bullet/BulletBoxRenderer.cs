/*
 * Paints a bullet box control into a given rectangle on a Graphics surface, and keeps the control
 * itself hidden so it serves only as a source of drawing. Render fills the rectangle with the
 * control's back colour and has the control draw itself, passing the application's printing state.
 * It then may draw a diagonal cross when the first bullet's parent event has a finished status.
 * The cross is only drawn after CrossOutForCompletedEvents is set to true, since its field starts
 * as false.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using TalraBex.Utils.Trace;
using TalraBex.Controller;
using TalraBex.ControlLib.BulletBox;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ConfigLibrary;

using TalraBex.Common;

namespace TalraBex.ControlLib.Grid.Editors.Bullet
{
	public class BulletBoxRenderer
	{
		BulletBoxControl	mBulletBox;

		bool				mCrossOutForCompletedEvents;


		public BulletBoxRenderer( BulletBoxControl xiBulletBox )
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: BulletBoxRenderer");

			mBulletBox = xiBulletBox;

			// The passed control is hidden, so its content only appears where Render draws it
			// through BulletBoxToGraphics.
			mBulletBox.Visible = false;

			Trace.Write(eTraceLevel.ENTRY, "Exit:  BulletBoxRenderer");
		}

		public BulletBoxControl BulletBox
		{
			get
			{
				return mBulletBox;
			}
		}



		public void Render( Graphics g, Rectangle rect )
		{
			Trace.Write( eTraceLevel.ENTRY, "Entry: BulletBoxRenderer.Render()" );

			// The constructor does not check for null, so a null control reaches this point and
			// Render draws nothing.
			if (this.BulletBox == null)
			{
				Trace.Write(eTraceLevel.ENTRY, "Exit : BulletBoxRenderer.Render()");
				return;
			}

			g.FillRectangle( new SolidBrush( this.BulletBox.BackColor ), rect );

			this.BulletBox.BulletBoxToGraphics( g,
												rect,
												(ApplicationStateManager.Instance.IsPrinting),
												false,
												true); // Padding //

			// Only the first bullet is consulted, and only when crossing out is switched on.
			if( BulletBox.GetBullet(0) != null &&
				mCrossOutForCompletedEvents ) // Should we bother? //
			{
				bool doCross = false;

				// cross out if complete //

				if( BulletBox.GetBullet(0).Parent is IEventRO )
				{
					eStatus	currentStatus = ((IEventRO)BulletBox.GetBullet(0).Parent).Status;

					// These three statuses count as finished; any other status, or a parent that
					// is not an IEventRO, leaves the box uncrossed.
					if(	currentStatus == eStatus.ACHIEVED        ||
						currentStatus == eStatus.COMPLETED       ||
						currentStatus == eStatus.COMPLETED_AND_MINUTED )
					{
						doCross = true;
					}
				}

				if( doCross )
				{
					// The caller's smoothing and pixel offset modes are saved here and restored
					// after the anti-aliased cross, so later drawing on the same Graphics is
					// unaffected.
					SmoothingMode   oldAAMode = g.SmoothingMode;
					PixelOffsetMode oldPOMode = g.PixelOffsetMode;
					
					g.SmoothingMode   = SmoothingMode.AntiAlias;
					g.PixelOffsetMode = PixelOffsetMode.HighQuality;

					// Draw a cross over the bullet box //
					Pen crossPen = new Pen( new SolidBrush( CustomSettings.ActionListOverTime.CompletedEventCrossColour ), 1.0f );

					// The two lines join opposite corners, so the cross spans the whole rectangle.
					g.DrawLine( crossPen,
								new Point( rect.Left, rect.Top ),
								new Point( rect.Right, rect.Bottom ) );

					g.DrawLine( crossPen,
								new Point( rect.Right, rect.Top ),
								new Point( rect.Left, rect.Bottom ) );

					g.SmoothingMode = oldAAMode;
						
					g.PixelOffsetMode = oldPOMode;
				}
			}

			Trace.Write( eTraceLevel.ENTRY, "Exit : BulletBoxRenderer.Render()" );
		}


		public bool CrossOutForCompletedEvents
		{
			set
			{
				mCrossOutForCompletedEvents = value;
			}
			get
			{
				return mCrossOutForCompletedEvents;
			}
		}
	}
}
