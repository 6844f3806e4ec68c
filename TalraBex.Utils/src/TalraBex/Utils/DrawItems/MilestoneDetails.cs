/*
 * Sets up the default look of a milestone item: its label text, font, colours, a 50 by 50 size
 * with symbol scale limits of 10 to 50, and the MilestoneShape triangle. It also lets the item be
 * copied, through the base-class copy constructor, and Clone returns such a copy.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Represents a Milestone.
	/// </summary>
	public class MilestoneDetails : ItemDrawDetailsBase, ICloneable
	{
		//-----------------------------------
		// CONSTRUCTORS
		//-----------------------------------

		/// <summary>
		/// Default constructor.
		/// </summary>
		public MilestoneDetails(bool xiOnSlide)
		{
			
			Trace.Trace.Write(eTraceLevel.Detailed, "+++ MilestoneDetails::MilestoneDetails()");
			
			// Set defaults.
			mText = "[Milestone]";
			mMinFontSize = 6.0f;
			mMaxFontSize = 60.0f;
			string fontName;
			// xiOnSlide picks the slide's default font name; otherwise the application font name
			// is used.
			if (xiOnSlide)
				fontName = CustomSettings.Font.DefaultFontName;
			else
				fontName = CustomSettings.Font.ApplicationFontName;
			// The size is read from Palette.MeetingFontSize, the same setting MeetingDetails uses.
			mFont = new Font(fontName, CustomSettings.Font.Palette.MeetingFontSize, FontStyle.Regular);
			mTextColour = CustomSettings.Colours.MilestoneText;
			mTextBackColour = CustomSettings.Colours.MilestoneTextBack;
			mMaxTextRectangleHeight = 50f;
			mBounds = new SizeF(50f, 50f);
			mSymbolFillColour = CustomSettings.Colours.Milestone;
			mSymbolBorderColour = CustomSettings.Colours.MilestoneBorder;
			mSymbolBorderWidth = 1f;
			mMinSymbolScale = 10f;
			mMaxSymbolScale = 50f;

			// Set-up the draw shape.
			mItemShape = ItemShapes.MilestoneShape;
			
			Trace.Trace.Write(eTraceLevel.Detailed, "--- MilestoneDetails::MilestoneDetails()");
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="xiMilestoneDetails">
		/// The milestone to copy.
		/// </param>
		public MilestoneDetails(MilestoneDetails xiMilestoneDetails) : base(xiMilestoneDetails)
		{
			Trace.Trace.Write(eTraceLevel.Brief, "+++ MilestoneDetails::MilestoneDetails()");
			Trace.Trace.Write(eTraceLevel.Brief, "--- MilestoneDetails::MilestoneDetails()");
		}

		#region ICloneable Members

		public override object Clone()
		{
			Trace.Trace.Write(eTraceLevel.Brief, "+++ MilestoneDetails::Clone()");

			Trace.Trace.Write(eTraceLevel.Brief, "--- MilestoneDetails::Clone()");
			// Clone goes through the copy constructor, so it copies exactly what the base-class
			// copy constructor copies.
			return new MilestoneDetails(this);
		}

		#endregion
	}

}
