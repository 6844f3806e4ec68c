/*
 * Paints an activity group's title into a rectangle. The constructor takes the group from a
 * sub-activity group and fixes the font and colours, using configured grid colours wherever a
 * colour is Color.Empty. Render then fills the rectangle with the back colour and draws the title
 * over it in the fore colour. When the sub-activity group was null, Render draws nothing.
 */
using TalraBex.DataModel.Objects;

namespace TalraBex.ControlLib.Grid.Editors.ActivityGroup
{
    public class ActivityGroupRenderer
    {
        private DataModel.Objects.ActivityGroup mActivityGroup;

        // Fonts, Pens, Brushes and so on...
        private System.Drawing.Font mFont;
        private System.Drawing.Color mBackColour;
        private System.Drawing.Color mForeColour;
 
        private bool mIsToolTip = false;

  		public ActivityGroupRenderer(SubActivityGroup xiSubActivityGroup, System.Drawing.Font xiFont, System.Drawing.Color xiBackColour, System.Drawing.Color xiForeColour, bool xiIsToolTip)
		{
			Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Entry: ActivityGroupRenderer");

			// Member Data...
            if (xiSubActivityGroup != null) 
            {
                // With a null sub-activity group this field stays null, which Render checks before
                // drawing.
                mActivityGroup = xiSubActivityGroup.ActivityGroup;
            }

            mFont = xiFont;
            mBackColour = xiBackColour;
            mForeColour = xiForeColour;

			// We are checking for an empty color..
			if (mBackColour == System.Drawing.Color.Empty)
			{
                // Color.Empty means no colour was given, so the configured grid background is
                // used.
                mBackColour = TalraBex.ConfigLibrary.CustomSettings.Colours.GridBack;
			}

			// We are checking for an empty color..
			if (mForeColour == System.Drawing.Color.Empty)
			{
                mForeColour = TalraBex.ConfigLibrary.CustomSettings.Colours.GridTextColour;
			}

			// Is this a tool tip..
			mIsToolTip = xiIsToolTip;

			// Done
			Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Exit:  ActivityGroupRenderer");
		}

		// !!! PROPERTIES !!! //
		public DataModel.Objects.ActivityGroup ActivityGroup
		{
			get
			{
				return mActivityGroup;
			}
		}


		public void Render(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
		{
			Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Entry: ActivityGroupRenderer.Render()");

			// The check comes before the fill, so with no group the rectangle's background is left
			// as it was.
			if (ActivityGroup == null)
			{
				Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Exit : ActivityGroupRenderer.Render()");
				return;
			}

			g.FillRectangle(new System.Drawing.SolidBrush(mBackColour), rect);

			string paragraph = mActivityGroup.Title;
			// Passing the rectangle makes the title wrap within its bounds.
			g.DrawString(paragraph, mFont, new System.Drawing.SolidBrush(mForeColour), rect);

  			Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eEntry, "Exit : ActivityGroupRenderer.Render()");
		}
	}
}
