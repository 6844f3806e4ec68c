/*
 * Paints milestone entries on a schedule sheet's timeline by filling a MilestoneDetails from the
 * timeline entry, its event and the sheet, then letting that object draw itself. The sheet
 * supplies the row height, the timeline scale that sets the width of one day, and the horizontal
 * range that text may use. Font size limits are kept unscaled and passed through ResizeManager on
 * each paint, so they follow the current size. The filled details are stored back on the entry
 * after drawing.
 */
using System.Drawing;
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.ConfigLibrary;
using TalraBex.Common;
using TalraBex.Utils.DrawItems;
using TalraBex.Utils.Trace;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.ResizeLib;

namespace TalraBex.ControlLib.Timeline.Styles
{
	/// <summary>
	/// Draws a milestone symbol on the timeline.
	/// </summary>
	public class MilestoneSymbol : ActivityBar
	{
		private ScheduleSheet mSheet;
		protected float mMaxFontSize;
		protected float mMinFontSize;

		public MilestoneSymbol(ScheduleSheet xiSheet, float xiMaxFontSize, float xiMinFontSize)
		{
			Trace.Write(eTraceLevel.Entry_Exit, "Entry: MilestoneSymbol.MilestoneSymbol()");
            this.mSheet = xiSheet;
            this.mMaxFontSize = xiMaxFontSize;
            this.mMinFontSize = xiMinFontSize;
			Trace.Write(eTraceLevel.Entry_Exit, "Exit : MilestoneSymbol.MilestoneSymbol()");
		}

		public float MaxFontSize
		{
			get
			{
				Trace.Write(eTraceLevel.Debug, "Get the property MaxFontSize");
				return this.mMaxFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Information, "Set the property MaxFontSize");
				this.mMaxFontSize = value;
			}
		}
		public float MinFontSize
		{
			get
			{
				Trace.Write(eTraceLevel.Debug, "Get the property MinFontSize");
				return this.mMinFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.Information, "Set the property MinFontSize");
				this.mMinFontSize = value;
			}
		}

		public override void Paint(Graphics g, object obj, RectangleF barBounds)
		{
			Trace.Write(eTraceLevel.Entry_Exit, "Entry: MilestoneSymbol.Paint()");

			// Objects that are not timeline entries get the base bar drawing instead of a
			// milestone.
			if (!(obj is ILOGTimelineEntry))
			{
				base.Paint(g, obj, barBounds);
				return;
			}

			ILOGTimelineEntry reservation = (ILOGTimelineEntry)obj;
			ILOGEvent activity = (ILOGEvent)reservation.Activity;

			RectangleF activityBounds = GetBounds(g, obj, barBounds);

			#region Calculate bounds & layout values

			// get the vertical position of the sheet row
			int rowIndex = this.mSheet.GetRowIndex(reservation.Resource);
			int rowHeight = this.mSheet.GetRowHeight(rowIndex);

			Color colour = CustomSettings.Colours.Milestone;
			Color fontColour = CustomSettings.Colours.DefaultItemText;
			
			string name = reservation.Activity.Name;

			#endregion

			#region Draw

			// calculate the day width
			ITimeLine timeLine = this.mSheet.TimeLine;
			// The span from the day before the due date to the due date is one day, so this is the
			// pixel width of a single day at the timeline's current scale.
			float width = (float)timeLine.GetSizeOf(activity.DueDate.Subtract(activity.DueDate.AddDays(-1)));
			
			MilestoneDetails details = new MilestoneDetails(true);
			details.ShowDates = activity.ShowDate;
            details.DayWidth = width;
            details.EndDate = activity.DueDate;
            details.Position = activityBounds.Location;
		    details.Bounds = new SizeF(activityBounds.Width,rowHeight);
            details.MinTextX = this.mSheet.Bounds.X;
            // Text is held between the sheet's left and right edges.
            details.MaxTextX = this.mSheet.Bounds.Width + this.mSheet.Bounds.X;
		    details.OverrideSymbolScale(ResizeManager.GetSize(20));

		    // Label and fill depend on baseline state: a non-baseline entry with DisplayText shows
		    // its name in the milestone colour, a baseline with ShowBaselineText shows its name in
		    // the baseline colour, and any other case shows no name.
		    if (!activity.IsBaseline && reservation.DisplayText)
		    {
		        details.Text = reservation.Activity.Name;
		        details.SymbolFillColour = CustomSettings.Colours.Milestone;
		    }
		    else if (activity.IsBaseline && activity.ShowBaselineText)
		    {
		        details.Text = reservation.Activity.Name;
		        details.SymbolFillColour = CustomSettings.Colours.MilestoneBaselineColour;
		    }
		    else
		    {
		        details.Text = "";
		        // Only a non-baseline milestone with hidden text keeps this disabled fill; the
		        // baseline case below overrides it.
		        details.SymbolFillColour = CustomSettings.Colours.Disabled;
                
                if (activity.IsBaseline && !activity.ShowBaselineText)
                {
                    details.SymbolFillColour = CustomSettings.Colours.MilestoneBaselineColour;
                    details.DrawDateText = false;
                }
		    }

            if (activity.DataItem.Description != null )
            {
                details.Font = activity.DataItem.Description.Font;
                details.ItemTextColour = CustomSettings.Colours.TimelineEventText;    
            }
            
            
            // Overdue means due before today's date and not in a completed, invalid or error
            // status; an entry due yesterday and still open is coloured overdue, while one due
            // today is not, as the comparison is strict.
            if ((activity.DataItem.DueDate < System.DateTime.Now.Date) && 
                (activity.DataItem.Status != eStatus.Completed && activity.DataItem.Status != eStatus.Invalid && activity.DataItem.Status != eStatus.Error ))
            {
                details.DateColour = CustomSettings.Colours.OverdueItemColour;    
            }
            else
            {
                details.DateColour = CustomSettings.Colours.TimelineEventText;    
            }

            details.DateFontSize = ResizeLib.ResizeManager.GetSize(CustomSettings.Font.Timeline.EventDateSize);

            // Make sure we don't write selected font when printing
            if (TalraBex.Controller.ApplicationStateManager.Instance.IsPrinting == true)
            {
                details.IsSelected = false;
            }
            else
            {
                details.IsSelected = reservation.Selected;
            }
		    // Stored sizes are scaled here on every paint rather than once in the constructor or
		    // setters.
		    details.MaxFontSize = ResizeManager.GetSize(this.mMaxFontSize);
		    details.MinFontSize = ResizeManager.GetSize(this.mMinFontSize);

		    details.Draw(g);

		    // Set after Draw, so the entry carries the details as laid out by this paint.
		    reservation.LayoutInformation = details;

			#endregion

			Trace.Write(eTraceLevel.Entry_Exit, "Exit : MilestoneSymbol.Paint()");
		}
	}
}
