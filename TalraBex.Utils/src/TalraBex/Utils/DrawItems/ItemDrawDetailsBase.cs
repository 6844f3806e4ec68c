using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TalraBex.ConfigLibrary;

namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Base of the item draw details: holds the appearance of an item (text, font, colours, shape),
	/// lays its symbol and text out within the bounds at the position, and draws them.
	/// </summary>
	public abstract class ItemDrawDetailsBase : ICloneable
	{
		private static ePrintingColouration sPrintingColouration = ePrintingColouration.Colour;

		protected string mText = "";
		protected Font mFont;
		protected float mMinFontSize;
		protected float mMaxFontSize;
		protected Color mTextColour = Color.Black;
		protected Color mTextBackColour = Color.White;
		protected Color mDateTextColour = Color.Black;
		protected float mMaxTextRectangleHeight;
		protected SizeF mBounds;
		protected PointF mPosition;
		protected Color mSymbolFillColour;
		protected Color mSymbolBorderColour = Color.Black;
		protected float mSymbolBorderWidth = 1;
		protected float mMinSymbolScale;
		protected float mMaxSymbolScale;
		protected float mOverrideSymbolScale;
		protected float mOverrideFontSize;
		protected ItemShapes mItemShape;
		protected PointF[] mSymbol = new PointF[0];
		protected RectangleF mTextRectangle;
		protected RectangleF mDateRectangle;
		protected StringFormat mStringFormat;
		protected bool mTruncated;
		protected bool mIsSelected;
		protected DateTime mStartDate;
		protected DateTime mEndDate;
		protected bool mShowDelta;
		protected int mDelta;
		protected eDeltaPosition mDeltaPosition = eDeltaPosition.Back;
		protected bool mShowDates;
		protected bool mDrawDateText = true;
		protected float mDayWidth;
		protected float mDateFontSize;
		protected float mMinTextX = float.MinValue;
		protected float mMaxTextX = float.MaxValue;

		protected ItemDrawDetailsBase()
		{
			mStringFormat = new StringFormat();
			mStringFormat.Alignment = StringAlignment.Center;
			mStringFormat.LineAlignment = StringAlignment.Near;
		}

		/// <summary>
		/// Copy constructor: the copy shares no layout arrays with the original.
		/// </summary>
		protected ItemDrawDetailsBase(ItemDrawDetailsBase xiOther)
		{
			mText = xiOther.mText;
			mFont = xiOther.mFont;
			mMinFontSize = xiOther.mMinFontSize;
			mMaxFontSize = xiOther.mMaxFontSize;
			mTextColour = xiOther.mTextColour;
			mTextBackColour = xiOther.mTextBackColour;
			mDateTextColour = xiOther.mDateTextColour;
			mMaxTextRectangleHeight = xiOther.mMaxTextRectangleHeight;
			mBounds = xiOther.mBounds;
			mPosition = xiOther.mPosition;
			mSymbolFillColour = xiOther.mSymbolFillColour;
			mSymbolBorderColour = xiOther.mSymbolBorderColour;
			mSymbolBorderWidth = xiOther.mSymbolBorderWidth;
			mMinSymbolScale = xiOther.mMinSymbolScale;
			mMaxSymbolScale = xiOther.mMaxSymbolScale;
			mOverrideSymbolScale = xiOther.mOverrideSymbolScale;
			mOverrideFontSize = xiOther.mOverrideFontSize;
			mItemShape = xiOther.mItemShape == null ? null : new ItemShapes(xiOther.mItemShape);
			mSymbol = (PointF[])xiOther.mSymbol.Clone();
			mTextRectangle = xiOther.mTextRectangle;
			mDateRectangle = xiOther.mDateRectangle;
			mStringFormat = (StringFormat)xiOther.mStringFormat.Clone();
			mTruncated = xiOther.mTruncated;
			mIsSelected = xiOther.mIsSelected;
			mStartDate = xiOther.mStartDate;
			mEndDate = xiOther.mEndDate;
			mShowDelta = xiOther.mShowDelta;
			mDelta = xiOther.mDelta;
			mDeltaPosition = xiOther.mDeltaPosition;
			mShowDates = xiOther.mShowDates;
			mDrawDateText = xiOther.mDrawDateText;
			mDayWidth = xiOther.mDayWidth;
			mDateFontSize = xiOther.mDateFontSize;
			mMinTextX = xiOther.mMinTextX;
			mMaxTextX = xiOther.mMaxTextX;
		}

		public abstract object Clone();

		#region Properties
		/// <summary>
		/// How items are coloured when printed or exported; Colour draws them as on screen.
		/// </summary>
		public static ePrintingColouration PrintingColouration
		{
			get { return sPrintingColouration; }
			set { sPrintingColouration = value; }
		}

		public string Text { get { return mText; } set { mText = value == null ? "" : value; } }
		public Font Font { get { return mFont; } set { mFont = value; } }
		public float MinFontSize { get { return mMinFontSize; } set { mMinFontSize = value; } }
		public float MaxFontSize { get { return mMaxFontSize; } set { mMaxFontSize = value; } }
		public Color ItemTextColour { get { return mTextColour; } set { mTextColour = value; } }
		public Color ItemTextBackColour { get { return mTextBackColour; } set { mTextBackColour = value; } }
		public Color DateColour { get { return mDateTextColour; } set { mDateTextColour = value; } }
		public Color SymbolFillColour { get { return mSymbolFillColour; } set { mSymbolFillColour = value; } }
		public SizeF Bounds { get { return mBounds; } set { mBounds = value; } }
		public PointF Position { get { return mPosition; } set { mPosition = value; } }
		public ItemShapes ItemShape { get { return mItemShape; } set { mItemShape = value; } }
		public RectangleF TextRectangle { get { return mTextRectangle; } }
		public RectangleF DateRectangle { get { return mDateRectangle; } }
		public bool IsSelected { get { return mIsSelected; } set { mIsSelected = value; } }
		public bool Truncated { get { return mTruncated; } }
		public DateTime StartDate { get { return mStartDate; } set { mStartDate = value; } }
		public DateTime EndDate { get { return mEndDate; } set { mEndDate = value; } }
		public bool ShowDelta { get { return mShowDelta; } set { mShowDelta = value; } }
		public int Delta { get { return mDelta; } set { mDelta = value; } }
		public eDeltaPosition DeltaPosition { get { return mDeltaPosition; } set { mDeltaPosition = value; } }
		public bool ShowDates { get { return mShowDates; } set { mShowDates = value; } }
		public bool DrawDateText { get { return mDrawDateText; } set { mDrawDateText = value; } }
		public float DayWidth { get { return mDayWidth; } set { mDayWidth = value; } }
		public float DateFontSize { get { return mDateFontSize; } set { mDateFontSize = value; } }
		public float MinTextX { get { return mMinTextX; } set { mMinTextX = value; } }
		public float MaxTextX { get { return mMaxTextX; } set { mMaxTextX = value; } }

		/// <summary>
		/// When printing in hatching, text is drawn black on white whatever the item's colours.
		/// </summary>
		protected virtual bool AllTextBlackOnWhite
		{
			get { return PrintingColouration == ePrintingColouration.Hatching || PrintingColouration == ePrintingColouration.Greyscale; }
		}
		#endregion

		#region Layout
		/// <summary>
		/// Fixes the symbol's size, in place of the size that the bounds give.
		/// </summary>
		public void OverrideSymbolScale(float xiScale)
		{
			mOverrideSymbolScale = xiScale;
		}

		/// <summary>
		/// Fixes the text's font size, in place of the size that fits the text rectangle.
		/// </summary>
		public void OverrideFontSize(float xiSize)
		{
			mOverrideFontSize = xiSize;
		}

		public virtual void CalculateLayout(Graphics g)
		{
			ScaleSymbol(mPosition, mBounds, out mSymbol, out mTextRectangle);
			CalculateFontSize(g);
		}

		/// <summary>
		/// Shrinks the font, not below the minimum size, until the text fits its rectangle.
		/// </summary>
		protected void CalculateFontSize(Graphics g)
		{
			if (mFont == null)
			{
				return;
			}
			float size = mFont.Size;
			if (mMaxFontSize > 0 && size > mMaxFontSize) size = mMaxFontSize;
			if (size < mMinFontSize) size = mMinFontSize;
			if (mOverrideFontSize > 0) size = mOverrideFontSize;
			SizeF textSize = g.MeasureString(mText, new Font(mFont.Name, size, mFont.Style), (int)Math.Max(1, mTextRectangle.Width), mStringFormat);
			while (mOverrideFontSize <= 0 && size - 1 >= mMinFontSize && textSize.Height > mTextRectangle.Height)
			{
				size -= 1;
				textSize = g.MeasureString(mText, new Font(mFont.Name, size, mFont.Style), (int)Math.Max(1, mTextRectangle.Width), mStringFormat);
			}
			mTruncated = textSize.Height > mTextRectangle.Height;
			if (size != mFont.Size)
			{
				mFont = new Font(mFont.Name, size, mFont.Style);
			}
		}

		/// <summary>
		/// Scales the unit shape to the bounds at the position. The symbol keeps its aspect within
		/// the symbol scale (the override, else the smaller side held between the minimum and maximum
		/// scale) and is centred across the bounds; the text rectangle spans the bounds' width.
		/// </summary>
		protected virtual void ScaleSymbol(PointF xiPosition, SizeF xiBounds, out PointF[] xbSymbol, out RectangleF xbTextRectangle)
		{
			float scale = mOverrideSymbolScale > 0 ? mOverrideSymbolScale : Math.Min(xiBounds.Width, xiBounds.Height);
			if (mOverrideSymbolScale <= 0 && mMaxSymbolScale > 0)
			{
				scale = Math.Max(mMinSymbolScale, Math.Min(mMaxSymbolScale, scale));
			}
			float left = xiPosition.X + (xiBounds.Width - scale) / 2;
			xbSymbol = new PointF[mItemShape.Symbol.Length];
			for (int i = 0; i < xbSymbol.Length; i++)
			{
				xbSymbol[i] = new PointF(left + mItemShape.Symbol[i].X * scale, xiPosition.Y + mItemShape.Symbol[i].Y * scale);
			}
			RectangleF shapeText = mItemShape.TextRectangle;
			float textTop = xiPosition.Y + shapeText.Y * scale;
			float textHeight = Math.Max(shapeText.Height * scale, xiPosition.Y + xiBounds.Height - textTop);
			if (mMaxTextRectangleHeight > 0 && textHeight > mMaxTextRectangleHeight)
			{
				textHeight = mMaxTextRectangleHeight;
			}
			xbTextRectangle = new RectangleF(xiPosition.X + shapeText.X * xiBounds.Width, textTop, shapeText.Width * xiBounds.Width, textHeight);
			if (xbTextRectangle.X < mMinTextX && xbTextRectangle.Right > mMinTextX)
			{
				xbTextRectangle.Width -= mMinTextX - xbTextRectangle.X;
				xbTextRectangle.X = mMinTextX;
			}
			if (xbTextRectangle.Right > mMaxTextX && xbTextRectangle.X < mMaxTextX)
			{
				xbTextRectangle.Width = mMaxTextX - xbTextRectangle.X;
			}
		}

		public RectangleF SymbolBounds()
		{
			return PolygonBounds(mSymbol);
		}

		public static RectangleF PolygonBounds(PointF[] xiPolygon)
		{
			if (xiPolygon == null || xiPolygon.Length == 0)
			{
				return RectangleF.Empty;
			}
			float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
			foreach (PointF point in xiPolygon)
			{
				left = Math.Min(left, point.X);
				top = Math.Min(top, point.Y);
				right = Math.Max(right, point.X);
				bottom = Math.Max(bottom, point.Y);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// Where the text starts within the text rectangle, as the string format places it.
		/// </summary>
		public PointF TextOffsetFromTextRectangle(Graphics g)
		{
			SizeF textSize = g.MeasureString(mText, mFont, (int)Math.Max(1, mTextRectangle.Width), mStringFormat);
			float x = mStringFormat.Alignment == StringAlignment.Center ? (mTextRectangle.Width - textSize.Width) / 2
				: mStringFormat.Alignment == StringAlignment.Far ? mTextRectangle.Width - textSize.Width : 0;
			float y = mStringFormat.LineAlignment == StringAlignment.Center ? (mTextRectangle.Height - textSize.Height) / 2
				: mStringFormat.LineAlignment == StringAlignment.Far ? mTextRectangle.Height - textSize.Height : 0;
			return new PointF(Math.Max(0, x), Math.Max(0, y));
		}
		#endregion

		#region Drawing
		protected virtual Color TextColourFromColour(Color xiColour)
		{
			return Color.Black;
		}

		/// <summary>
		/// The brush that fills the symbol when printing in greyscale or hatching; null when the
		/// item draws in its own colour.
		/// </summary>
		protected virtual Brush PrintBrushFromColour(Color xiColour)
		{
			if (PrintingColouration == ePrintingColouration.Greyscale)
			{
				int grey = (xiColour.R + xiColour.G + xiColour.B) / 3;
				return new SolidBrush(Color.FromArgb(xiColour.A, grey, grey, grey));
			}
			if (PrintingColouration == ePrintingColouration.Hatching)
			{
				return new HatchBrush(HatchStyle.Min, Color.FromArgb(xiColour.A, 0, 0, 0), Color.FromArgb(xiColour.A, 255, 255, 255));
			}
			return null;
		}

		protected Brush SymbolBrush()
		{
			Brush brush = null;
			if (PrintingColouration != ePrintingColouration.Colour && PrintingColouration != ePrintingColouration.Null)
			{
				brush = PrintBrushFromColour(mSymbolFillColour);
			}
			return brush != null ? brush : new SolidBrush(mSymbolFillColour);
		}

		protected Color TextColour()
		{
			if (AllTextBlackOnWhite)
			{
				return Color.Black;
			}
			if (PrintingColouration == ePrintingColouration.Greyscale)
			{
				return TextColourFromColour(mTextBackColour);
			}
			return mTextColour;
		}

		public virtual void Draw(Graphics g)
		{
			SmoothingMode oldMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.HighQuality;
			CalculateLayout(g);
			if (mIsSelected)
			{
				DrawSelectionBox(g);
			}
			if (mSymbol.Length > 2)
			{
				g.FillPolygon(SymbolBrush(), mSymbol);
				g.DrawPolygon(new Pen(mSymbolBorderColour, mSymbolBorderWidth), mSymbol);
			}
			if (mText.Length > 0 && mFont != null)
			{
				g.DrawString(mText, mFont, new SolidBrush(TextColour()), mTextRectangle, mStringFormat);
			}
			DrawDate(g, new SolidBrush(mDateTextColour), false);
			g.SmoothingMode = oldMode;
		}

		public virtual void DrawSelectionBox(Graphics g)
		{
			RectangleF box = RectangleF.Union(SymbolBounds(), mTextRectangle);
			Pen pen = new Pen(CustomSettings.Colours.ResizeOutline, 1);
			pen.DashStyle = DashStyle.Dot;
			g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
		}

		public virtual void DrawOutline(Graphics g, RectangleF xiOutlineBounds)
		{
			CalculateLayout(g);
			PointF[] outlinePoly;
			RectangleF outlineTextRect;
			ScaleSymbol(xiOutlineBounds.Location, xiOutlineBounds.Size, out outlinePoly, out outlineTextRect);
			Pen outlinePen = new Pen(new SolidBrush(CustomSettings.Colours.ResizeOutline), 2);
			if (outlinePoly.Length > 2)
			{
				g.DrawPolygon(outlinePen, outlinePoly);
			}
			g.DrawRectangle(outlinePen, Rectangle.Ceiling(outlineTextRect));
			DrawDate(g, new SolidBrush(CustomSettings.Colours.ResizeOutlineText), true);
		}

		protected string DateString(DateTime xiDate)
		{
			return xiDate.ToString(CustomSettings.Application.DefaultDateFormat);
		}

		/// <summary>
		/// Draws the item's date centred above its symbol, when dates are shown.
		/// </summary>
		protected void DrawDate(Graphics g, Brush xiBrush, bool xiOutline)
		{
			if (!mShowDates || !mDrawDateText || mFont == null)
			{
				mDateRectangle = RectangleF.Empty;
				return;
			}
			string date = DateString(mEndDate);
			Font dateFont = new Font(mFont.Name, mDateFontSize > 0 ? mDateFontSize : CustomSettings.Font.Timeline.EventDateSize, mFont.Style);
			SizeF size = g.MeasureString(date, dateFont);
			RectangleF symbolBounds = SymbolBounds();
			mDateRectangle = new RectangleF(symbolBounds.X + (symbolBounds.Width - size.Width) / 2, symbolBounds.Y - size.Height, size.Width, size.Height);
			if (mIsSelected && !xiOutline)
			{
				g.FillRectangle(new SolidBrush(CustomSettings.Colours.TimelineDateHighlight), mDateRectangle);
			}
			g.DrawString(date, dateFont, xiBrush, mDateRectangle);
		}

		/// <summary>
		/// The symbol alone, drawn on a bitmap of the item's bounds.
		/// </summary>
		public Bitmap BitmapImage()
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, (int)mBounds.Width), Math.Max(1, (int)mBounds.Height));
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.SmoothingMode = SmoothingMode.HighQuality;
				ScaleSymbol(PointF.Empty, mBounds, out mSymbol, out mTextRectangle);
				if (mSymbol.Length > 2)
				{
					g.FillPolygon(SymbolBrush(), mSymbol);
					g.DrawPolygon(new Pen(mSymbolBorderColour, mSymbolBorderWidth), mSymbol);
				}
			}
			return bitmap;
		}
		#endregion
	}
}
