/*
 * Draws an activity group on the schedule sheet as an arrow clipped to its row, with optional text
 * and progress ball. Paint hands non-timeline objects to the base bar. Otherwise it builds an
 * ActivityGroupDetails from the sheet row bounds, review mode, baseline status and font limits,
 * draws it, and stores it on the entry as layout information for hit testing. Review mode,
 * baseline text and font limits can change through properties between paints; the progress ball
 * settings are fixed at construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TalraBex.ControlLib.Timeline.Data;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Windows.Forms;
using TalraBex.Utils.DrawItems;
using TalraBex.Controller;
using TalraBex.Common;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.ResizeLib;

namespace TalraBex.ControlLib.Timeline.Styles
{
	public class ActivityGroupArrow:ActivityBar
	{
		private ScheduleSheet mSheet;
		private bool mReviewMode;
		protected float mMaxFontSize;
		protected float mMinFontSize;
		protected bool mShowBaselineAGText;
		/// <summary>
		/// Progress balls are drawn only when this and mTimelineView are true and the group is not
		/// a baseline; the next flag picks performance colours over black.
		/// </summary>
		private bool mProgressBallsEnabled;
		private bool mProgressBallsColourByPerformance;
		private bool mTimelineView;

		public ActivityGroupArrow(ScheduleSheet xiSheet
								, bool xiReviewMode
								, bool xiShowBaselineAGText
								, bool xiProgressBallsEnabled
								, bool xiProgressBallsColourByPerformance
								, bool xiTimelineView
								, float xiMaxFontSize
								, float xiMinFontSize)
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: ActivityGroupArrow.ActivityGroupArrow()");

			mSheet = xiSheet;
			mReviewMode = xiReviewMode;
			mMaxFontSize = xiMaxFontSize;
			mMinFontSize = xiMinFontSize;
			mShowBaselineAGText = xiShowBaselineAGText;
			mProgressBallsEnabled = xiProgressBallsEnabled;
			mProgressBallsColourByPerformance = xiProgressBallsColourByPerformance;

			mTimelineView = xiTimelineView;

			Trace.Write(eTraceLevel.FunctionCall, "Exit : ActivityGroupArrow.ActivityGroupArrow()");
			
		}

		public override void Paint(Graphics g, object obj, RectangleF barBounds)
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: ActivityGroupArrow.Paint()");

			if(!(obj is ILOGTimelineEntry))
			{
				base.Paint(g, obj, barBounds);
				return;
			}

			ILOGTimelineEntry ent = (ILOGTimelineEntry)obj;
			// The cast assumes a timeline entry reaching this style holds an ILOGActivityGroup;
			// any other activity type throws InvalidCastException.
			ILOGActivityGroup a = (ILOGActivityGroup)ent.Activity;
			RectangleF bounds = GetBounds(g, obj, barBounds);

			//shift bounds to fit the row limits
			int nRow = mSheet.GetRowIndex(ent.Resource);
			int nHeight = mSheet.GetRowHeight(nRow);
			// The top is pushed down to the previous row's bottom without reducing the height,
			// e.g. a top of 95 with the row above ending at 100 gives Y 100.
			if(nRow > 0)
			{
				Rectangle rowAbove = mSheet.GetRowBounds(nRow-1);
				bounds.Y = Math.Max(bounds.Top, rowAbove.Bottom);
			}
			// If the bar overhangs the next row, its height shrinks by the overlap: a bottom of
			// 130 with the next row at 120 gives moveDown -10 and 10 less height.
			if(nRow + 1 < mSheet.RowController.RowCount)
			{
				Rectangle rowBelow = mSheet.GetRowBounds(nRow+1);
				float moveDown = rowBelow.Top - bounds.Bottom;
				if(moveDown < 0)
				{
					bounds.Height += moveDown;
				}
			}

			// We need it to overlap the top by 1px or risk showing weird "ghosting"
			bounds.Location = new PointF(bounds.X, bounds.Y - 1);

			ActivityGroupDetails arrow = new ActivityGroupDetails(true);
			// Outside review mode the arrow fills the adjusted bounds. In review mode it is 80% of
			// the height, floored, and non-baseline groups move down by the rounded remaining 20%,
			// e.g. height 50 gives a 40-high arrow placed 10 lower.
			if(!ReviewMode)
			{
				arrow.Position = bounds.Location;
				arrow.Bounds = bounds.Size;
			}
			else
			{
				// In review mode we create a cap above the activity group to disguise disjointed arrows
				arrow.Bounds = new SizeF(bounds.Width, (float)Math.Floor((double)(bounds.Height*0.8F)));
				// Depict baseline AGs by rendering the top cap at the "correct" location, but render the arrow bang up
				// against the preceding review AG or row top
				arrow.Position = new PointF( bounds.Location.X
											, a.IsBaseline ? bounds.Location.Y : bounds.Location.Y + (float)Math.Round((0.19999999F * bounds.Height)) );
			}
			arrow.MinTextX = mSheet.Bounds.X;
			arrow.MaxTextX = mSheet.Bounds.Width + mSheet.Bounds.X;

			arrow.DurationFormatString = StringCache.Instance["TimelineAGDurationFormat"];

			// Text is blank for baseline groups in review mode when baseline text is off, or
			// whenever the entry's DisplayText is false.
			if(!a.IsBaseline
				|| mShowBaselineAGText
				|| !ReviewMode )
			{
				// If it hasn't been set to false elsewhere
				if(ent.DisplayText)
				{
					arrow.Text = ent.Activity.Name;
				}
				else
				{
					arrow.Text = "";
				}
			}
			else
			{
				arrow.Text = "";
			}
			arrow.ItemTextColour = a.TextColour;
			arrow.SymbolFillColour = a.Colour;
			arrow.ItemTextBackColour = a.Colour;

			// When printing we never want to draw in selection highlight
			if(ApplicationStateManager.Instance.IsPrinting)
			{
				arrow.IsSelected = false;
			}
			else
			{
				arrow.IsSelected = ent.Selected;
			}
			// Font limits go through ResizeManager.GetSize on every paint, so changed property
			// values apply at the next paint.
			arrow.MaxFontSize = TalraBex.ResizeLib.ResizeManager.GetSize(mMaxFontSize);
			arrow.MinFontSize = TalraBex.ResizeLib.ResizeManager.GetSize(mMinFontSize);

			arrow.StartDate = a.StartTime;
			arrow.EndDate = a.EndTime;

			// Render the item to the graphics surface
			arrow.Draw(g);

			if(mProgressBallsEnabled && mTimelineView && !a.IsBaseline)
			{
				PaintProgressBall(g, a, arrow);
			}

			// Store layout information to enable hit testing
			ent.LayoutInformation = arrow;

			Trace.Write(eTraceLevel.FunctionCall, "Exit : ActivityGroupArrow.Paint()");
			
		}

		/// <summary>
		/// Draws a circle just right of the arrow, aligned with its top. The circle is as wide as
		/// the arrow is high, but at most a tenth of the slide height. It is filled white, then
		/// overlaid with a pie for the completion share, starting at the top and running clockwise.
		/// </summary>
		private void PaintProgressBall(Graphics g, ILOGActivityGroup xiAG, ItemDrawDetailsBase xiArrow)
		{
			Trace.Write(eTraceLevel.FunctionCall, "Entry: ActivityGroupArrow.PaintProgressBall()");

			Color paintColor = Color.Black;
			
			if(mProgressBallsColourByPerformance)
			{
				// Performance values outside these three cases keep the black default.
				switch(xiAG.DataItem.Performance)
				{
					case ePerformance.Warning:
						paintColor = PerformanceGraphics.BadColour;
						break;
					case ePerformance.NotSet:
						paintColor = PerformanceGraphics.NeutralColour;
						break;
					case ePerformance.OK:
						paintColor = PerformanceGraphics.GoodColour;
						break;
				}
			}
				
			// Completion is read as a percentage: 25 gives a 90 degree sweep.
			float sweepArc = (360 * xiAG.DataItem.Completion) / 100;
			
			// Set smoothing to anti aliased for rounded edges rather than jaggy bits
			SmoothingMode oldSmothing = g.SmoothingMode;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			int wh = (int)(xiArrow.Bounds.Height);
			
			// E.g. a slide height of 540 caps the diameter at 54.
			int max = (int)(ResizeManager.SlideSize.Height * 0.1F);

			if(wh > max)
			{
				wh = max;
			}

			PointF lastPos = xiArrow.Position;

			int x = (int)(lastPos.X + xiArrow.Bounds.Width + 0);
			int y = (int)(xiArrow.Position.Y - 0); 

			Rectangle rec = new Rectangle(x, y, wh, wh);

			Brush b = new SolidBrush(Color.White);			
			g.FillEllipse(b, rec);

			b = new SolidBrush(paintColor);
			g.FillPie(b, rec, 270, sweepArc);

			Pen p = new Pen(Color.Black, 1);
			g.DrawEllipse(p, rec);

			// Restore smoothing state
			g.SmoothingMode = oldSmothing;

			Trace.Write(eTraceLevel.FunctionCall, "Exit : ActivityGroupArrow.PaintProgressBall()");
		}

		public bool ReviewMode
		{
			get
			{
				return mReviewMode;
			}
			set
			{
				mReviewMode = value;
			}
		}

		public bool ShowBaselineAGText
		{
			get
			{
				return mShowBaselineAGText;
			}
			set
			{
				mShowBaselineAGText = value;
			}
		}

		public float MaxFontSize
		{
			get
			{
				Trace.Write(eTraceLevel.Entry, "Get the property MaxFontSize");
				
				return mMaxFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Debug, "Set the property MaxFontSize");
				
				mMaxFontSize = value;
			}
		}
		
		public float MinFontSize
		{
			get
			{
				Trace.Write(eTraceLevel.Entry, "Get the property MinFontSize");
				
				return mMinFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Debug, "Set the property MinFontSize");
				
				mMinFontSize = value;
			}
		}
	}
}
