/*
 * Paints a timeline bullet box. The entry's bounds are narrowed by 2 and cut to its sheet row,
 * filled with the configured bullet box colour, and the activity's bullets are drawn into them in
 * the override font. Non-timeline objects go to the base bar painter. A box that would extend past
 * the sheet's left or right edge is not drawn at all.
 */
using System.Drawing;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Styles
{
	public class BulletBoxLayout:ActivityBar
	{
		private ScheduleSheet mSheet;
		private Font mFont;

		public BulletBoxLayout(ScheduleSheet xiSheet, Font xiOverrideFont)
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: BulletBoxLayout.BulletBoxLayout()");

			mSheet = xiSheet;
			mFont = xiOverrideFont;

			Trace.Write(eTraceLevel.FunctionCall, "Exit : BulletBoxLayout.BulletBoxLayout()");

		}

		public override void Paint(Graphics g, object obj, RectangleF barBounds)
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: BulletBoxLayout.Paint()");			

			if(!(obj is ILOGTimelineEntry))
			{
				base.Paint(g, obj, barBounds);
				return;
			}

			ILOGTimelineEntry ent = (ILOGTimelineEntry)obj;
			ILOGBullets bulletActivity = (ILOGBullets)ent.Activity;
			RectangleF bounds = GetBounds(g, obj, barBounds);		

			bounds.Width -= 2;
			
			// Truncate the bounds to fit the resource height
			RectangleF r = (RectangleF)mSheet.GetRowBounds(mSheet.GetRowIndex(ent.Resource));
			// When the bar is taller than the row, its height becomes the row height less its
			// offset below the row top, minus 1; e.g. row top 100, height 40 and bar top 105 gives
			// 34.
			if(r.Height < bounds.Height)
			{
				bounds.Height = r.Height;
				bounds.Height -= bounds.Top - r.Top;
				bounds.Height -= 1;  //move up into the row above
			}

			if (bounds.Left >= 0 && bounds.Right < mSheet.Width)
			{
				g.FillRectangle(new SolidBrush(CustomSettings.Colours.TimelineBulletBox), bounds);
				BulletBoxControl.DrawBulletsToGraphics(bulletActivity.Bullets
													, g
													, bounds
													, true
													, true
													, mFont
													, CustomSettings.Colours.DefaultItemText
													, ApplicationStateManager.Instance.IsPrinting);
			}

			Trace.Write(eTraceLevel.FunctionCall, "Exit : BulletBoxLayout.Paint()");
		}
	}
}
