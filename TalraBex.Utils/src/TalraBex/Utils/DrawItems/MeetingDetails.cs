using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;

namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Represents a Meeting Actual which is drawn on a slide.
	/// </summary>  
	public class MeetingDetails : ItemDrawDetailsBase, ICloneable
	{
		//-----------------------------------
		// CONSTRUCTORS
		//-----------------------------------

		/// <summary>
		/// Default Constructor
		/// </summary>
		public MeetingDetails(bool xiOnSlide)
		{
			Trace.Trace.Write(eTraceLevel.Detailed, "+++ MeetingDetails::MeetingDetails()");
			
			// Set defaults.
			mText = "[Meeting]";
			// Minimum and maximum font sizes are equal, so the font size does not scale with the
			// item.
			mMinFontSize = 6.0f;
			mMaxFontSize = 6.0f;
			string fontName;
			// On a slide the default font from settings is used; otherwise the application font.
			if (xiOnSlide)
				fontName = CustomSettings.Font.DefaultFontName;
			else
				fontName = CustomSettings.Font.ApplicationFontName;
			mFont = new Font(fontName, CustomSettings.Font.Palette.MeetingFontSize, FontStyle.Regular);
			mTextColour = CustomSettings.Colours.MeetingText;
			mTextBackColour = CustomSettings.Colours.MeetingTextBack;
			mMaxTextRectangleHeight = 50f;
			mBounds = new SizeF(50f, 50f);
			mSymbolFillColour = CustomSettings.Colours.Meeting;
			mSymbolBorderColour = CustomSettings.Colours.MeetingBorder;
			mSymbolBorderWidth = 1f;
			// The symbol scale is held between 10 and 50, and the 50 by 50 bounds sit at the upper
			// limit.
			mMinSymbolScale = 10f;
			mMaxSymbolScale = 50f;

			// Set-up the draw shape.
			mItemShape = ItemShapes.MeetingShape;
			Trace.Trace.Write(eTraceLevel.Detailed, "--- MeetingDetails::MeetingDetails()");	
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="xiMeetingDetails">
		/// The meeting detail to copy.
		/// </param>
		public MeetingDetails(MeetingDetails xiMeetingDetails) : base(xiMeetingDetails)
		{
			Trace.Trace.Write(eTraceLevel.Brief, "+++ MeetingDetails::MeetingDetails()");
			Trace.Trace.Write(eTraceLevel.Brief, "--- MeetingDetails::MeetingDetails()");
		}

		#region Public methods.

		/// <summary>
		/// Draws the meeting to a graphics surface.
		/// </summary>
		/// <param name="g">The destination graphics device.</param>
		/// <remarks>
		/// Calls the draw selection method if the item is selected.
		/// </remarks>
		public override void  Draw(Graphics g)
		{
			Trace.Trace.Write(eTraceLevel.Brief, "+++ MeetingDetails::Draw()");

			// Both modes are saved so they can be put back before returning; the caller's Graphics
			// is shared.
			SmoothingMode oldMode = g.SmoothingMode;
			PixelOffsetMode mOldPixelOffset = g.PixelOffsetMode;
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;

			// Layout must run before the selection box and symbol bounds are read, since both
			// depend on it.
			CalculateLayout(g);

			if (mIsSelected)
			{
				DrawSelectionBox(g);
			}

			// Draw the ellipse within the symbol bounds.
			Rectangle symbolRect = Rectangle.Round(SymbolBounds());

			// The meeting is drawn as an ellipse in the symbol bounds rather than as the shape's
			// polygon.
			g.FillEllipse(new SolidBrush(mSymbolFillColour),symbolRect);
			g.DrawEllipse(new Pen(mSymbolBorderColour,mSymbolBorderWidth),symbolRect);

			// Text and date are drawn only when the symbol overlaps the clip region horizontally.
			if((SymbolBounds().Right >= g.ClipBounds.Left)
				&& (SymbolBounds().Left <= g.ClipBounds.Right)) 
			{
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				RectangleF drawBounds = mTextRectangle;
				if(drawBounds.Left < g.ClipBounds.Left) 
				{
					// When the text starts left of the clip, X is reset to 0 and the width reduced
					// by the overhang; e.g. clip left 20, text left 5, width 100 gives width 85.
					drawBounds.X = 0; // Reset the X co-ordinate - printing places an offset which is not required.
					drawBounds.Width = drawBounds.Width - (g.ClipBounds.Left - drawBounds.Left);
				}
				if(drawBounds.Right > g.ClipBounds.Right)
				{
					drawBounds.Width = drawBounds.Width - (drawBounds.Right - g.ClipBounds.Right);
				}
			
				// Draw the text.
				SolidBrush textBrush = new SolidBrush(mTextColour);
				// Draws with mTextRectangle and mStringFormat, not the drawBounds and stringFormat
				// computed above.
				g.DrawString(mText, mFont, textBrush, mTextRectangle, mStringFormat);
			
				// Draw the date.
				SolidBrush brush = new SolidBrush(mDateTextColour);
				DrawDate(g, brush, false);
			}

			// Restore the previous settings.
			g.SmoothingMode = oldMode;
			g.PixelOffsetMode = mOldPixelOffset;
			
			Trace.Trace.Write(eTraceLevel.Brief, "--- MeetingDetails::Draw()");
		}

		/// <summary>
		/// Draws the outline for an item which is being resized.
		/// </summary>
		/// <param name="g">The destination graphics device.</param>
		/// <param name="xiOutlineBounds">The outline bounding rectangle.</param>
		public override void DrawOutline(Graphics g, RectangleF xiOutlineBounds)
		{
			Trace.Trace.Write(eTraceLevel.Brief, "+++ MeetingDetails::DrawOutline()");

			// Layout is refreshed first so the scaled outline matches current font and bounds.
			CalculateLayout(g);
			PointF[] outlinePoly;
			RectangleF outlineTextRect;
			
			ScaleSymbol(xiOutlineBounds.Location, xiOutlineBounds.Size, out outlinePoly, out outlineTextRect);

			Pen outlinePen = new Pen(new SolidBrush(CustomSettings.Colours.ResizeOutline), 2f);
			// The outline is the ellipse around the scaled polygon's bounds, matching how Draw
			// renders the symbol.
			g.DrawEllipse(outlinePen, Rectangle.Round(ItemDrawDetailsBase.PolygonBounds(outlinePoly)));
			g.DrawRectangle(outlinePen, Rectangle.Ceiling(outlineTextRect));
			DrawDate(g, new SolidBrush(CustomSettings.Colours.ResizeOutlineText), true);

			Trace.Trace.Write(eTraceLevel.Brief, "--- MeetingDetails::DrawOutline()");
		}
		#endregion


		#region ICloneable Members

		public override object Clone()
		{
			Trace.Trace.Write(eTraceLevel.Brief, "+++ MeetingDetails::Clone()");


			Trace.Trace.Write(eTraceLevel.Brief, "--- MeetingDetails::Clone()");
			// Copying goes through the copy constructor, which defers all field copying to the
			// base class.
			return new MeetingDetails(this);
		}

		#endregion
	}
}
