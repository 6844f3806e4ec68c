using System;
using System.Windows.Forms;
using System.Drawing;

using TalraBex;
using TalraBex.Utils.Trace;

namespace TalraBex.ResizeLib
{
	#region Manager
	/// <summary>
	/// Provides cross-point specific resizing information to TalraBex application.
	/// </summary>
	public class ResizeManager
	{
		#region Class-Level Declarations
		/// <summary>
		/// Every piece of state is static, so this instance is only needed for StartResize,
		/// EndResize and Resize.
		/// </summary>
		private static ResizeManager mInstance = new ResizeManager();
		public static ResizeManager Instance {
			get {return mInstance;}
		}
		
		private static bool mResizing = false;
		/// <summary>
		/// This is the reference height for a scale of 1.0. A4PageSize derives its width from it as
		/// 768 × √2 ≈ 1086.
		/// </summary>
		private static int mA4LandscapeHeight = 768;
		/// <summary>Gets the scaling factor applied to item after first resize</summary>
		public static float ScaleFactor
		{
			// Zoom by reference to the full base slide height which is the component that most often determines scaling.
			get{ return (mDataScreenSize.Height - mTopMarginSize - mBottomMarginSize) / (float) mA4LandscapeHeight; }
		}
		public static float FixedScaleFactor
		{
			// Zoom by reference to the full base slide height which is the component that most often determines scaling.
			get{ return FixedSlideSize.Height / (float)mA4LandscapeHeight; }
		}
		public delegate void ResizeEventHandler(object xiSender, EventArgs xiArgs);
		private static ResizeEventHandler mResize;
		#endregion
		#region Constructors...
		private ResizeManager()
		{
			Trace.Write(eTraceLevel.TL3, "ResizeManager () - Constructor");
			Trace.Write(eTraceLevel.TL3, "ResizeManager () - Constructor - Exit");
		}
		#endregion
		#region Size Accessor Properties...
		#region Data Screen Size Members...
		private static Size mDataScreenSize;
		public static Size DataScreenSize {
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenSize - Get");
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenSize - Get - Exit");
				return mDataScreenSize;
			}
		}
		private static Point mLocation;
		public static Point DataScreenLocation {
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenPoint - Get");
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenPoint - Get - Exit");
				return mLocation;
			}
		}
		#endregion
		#region Slide size and Location members...
		public static Size SlideSize {
			// Returns the size of the data screen without the margins and the gutter lene (scroll region width).
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.SlideSize - Get");
		    
				// The gutter width depends on ScaleFactor, so this value changes together with the
				// height.
				int lWidth = mDataScreenSize.Width - mLeftMarginSize - mRightMarginSize - GutterRowSize.Width;
				int lHeight = mDataScreenSize.Height - mTopMarginSize - mBottomMarginSize;
		    
				if (lWidth < 0) { lWidth = 0; }
				if (lHeight < 0) { lHeight = 0; }

				// If either dimension is at or below the fixed slide, both dimensions snap to
				// FixedSlideSize, so the result is never smaller than the fixed slide.
				if (lHeight <= FixedSlideSize.Height)
				{
					lHeight = FixedSlideSize.Height;
					lWidth = FixedSlideSize.Width;
				}
				else if (lWidth <= FixedSlideSize.Width)
				{
					lHeight = FixedSlideSize.Height;
					lWidth = FixedSlideSize.Width;
				}
		    
				Trace.Write(eTraceLevel.TL3, "ResizeManager.SlideSize - Get - Exit");
				return new Size(lWidth, lHeight);
			}
		}
		/// <summary>Designed Page Size used to determine ratio when zooming controls.</summary>
		public static Size FixedSlideSize {
			get {
				return new Size((int) (572d * Math.Sqrt(2)), 572);
			}
		}
		public static Size A4PageSize {
			get {
				return new Size((int) (mA4LandscapeHeight * Math.Sqrt(2)), mA4LandscapeHeight);
			}
		}
		public static Size GutterRowSize {
			// The width is a 20-pixel design value that scales with the slide. The height matches
			// the slide area between the margins.
			get{return new Size((int) (20f * ScaleFactor), mDataScreenSize.Height - mTopMarginSize - mBottomMarginSize);}
		}
		public static Size PageSize {
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.PageSize - Get");
				Size vSize = SlideSize;
				// PageSize is the slide plus the gutter, without the margins.
				vSize.Width += GutterRowSize.Width;
				Trace.Write(eTraceLevel.TL3, "ResizeManager.PageSize - Get - Exit");
				return vSize;
			}
		}
		#endregion
		#region Slide offset members (margins)...
		private static int mLeftMarginSize;
		public static int SlideLeftMargin {
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenLeftMargin() - Get");
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenLeftMargin() - Get - Exit");
				return mLeftMarginSize;
			}
		}
		private static int mRightMarginSize;
		private static int mTopMarginSize;
		public static int SlideTopMargin {
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenTopMargin() - Get");
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenTopMargin() - Get - Exit");
				return mTopMarginSize;
			}
		}
		private static int mBottomMarginSize;
		public static int SlideBottomMargin {
			get {
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenBottomMargin() - Get");
				Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenBottomMargin() - Get - Exit");
				return mBottomMarginSize;
			}
		}
		#endregion
		#endregion
		#region Public Methods...
		/// <summary>Updates the resize manager with current screen height to test.</summary>
		/// <param name="xiSize"></param>
		public static void SetDataScreenSize(Size xiSize)
		{
			Trace.Write(eTraceLevel.TL3, "ResizeManager.Resize(int) - Get");
			// This sets the size only once. After that, changes arrive through DataScreen_Resize.
			if (mDataScreenSize == Size.Empty)
			{
				UpdateSize(xiSize);
			}

			Trace.Write(eTraceLevel.TL3, "ResizeManager.Resize(int) - Get - Exit");
		}

		/// <summary>Updates the resize manager with current screen height to test.</summary>
		/// <param name="xiSize"></param>
		private static void UpdateSize(Size xiSize)
		{
			Trace.Write(eTraceLevel.TL3, "ResizeManager.UpdateSize(int) - Get");
			mDataScreenSize = xiSize;
			mTopMarginSize = (int) (mDataScreenSize.Height * 0.015f);
			mBottomMarginSize = (int) (mDataScreenSize.Height * 0.035f);
			
			mLeftMarginSize = (int) (mDataScreenSize.Width * 0.015f);
			mRightMarginSize = (int) (mDataScreenSize.Width * 0.015f);
			
			int vWidth;
			int vHeight;
			int vScreenHeight;
			// Snaps the slide to A4 landscape proportions (width = height × √2) and never lets it
			// fall below FixedSlideSize, whose width works out as 572 × √2 ≈ 808.
			int vScreenWidth;
			
			// Ensure we're at least as large as our fixed size
			{
				// SlideSize is read with the top and bottom margins taken from the new size. It also
				// pins to FixedSlideSize whenever the available space is smaller.
				vHeight = (int) Math.Round((double) SlideSize.Width / Math.Sqrt(2), 0);
				vWidth = (int) Math.Round((double) SlideSize.Height * Math.Sqrt(2), 0);
				
				if (vHeight < FixedSlideSize.Height)
				{
					vHeight = FixedSlideSize.Height;
				}
				if (vWidth < FixedSlideSize.Width) {vWidth = FixedSlideSize.Width;}
				
				// It's a hybrid game. Comparing the width and height with our fixed items skewed the data screen to fir the height, but the height being lower than the base width
				// is actually the result of running it against the base width. We'll just realign the ratios to our true side.
				if ((int) Math.Round((double) vHeight * Math.Sqrt(2), 0) > vWidth) {vHeight = (int) Math.Round((double) vWidth / Math.Sqrt(2), 0);}
				else if ((int) Math.Round((double) vWidth / Math.Sqrt(2), 0) > vHeight) {vWidth = (int) Math.Round((double) vHeight * Math.Sqrt(2), 0);}
			}

			// Determine the maximum height of the screen so we can set the vertical percent sizes at the appropriate level
			vScreenHeight = (int) Math.Round((double) vHeight / 0.95f, 0);
			
			// Hijack the datascreensize and honor the correct relationship for the height.
			mDataScreenSize.Height = vScreenHeight;

			// Recalculate these members because the vertical set makes the horizontal shrink
			mTopMarginSize = (int) (mDataScreenSize.Height * 0.015f);
			mBottomMarginSize = (int) (mDataScreenSize.Height * 0.035f);
			
			// The slide takes 97% of the width (1.5% on each side). The gutter is added on top of
			// that, scaled by the height-based ScaleFactor.
			vScreenWidth = (int) Math.Round((double) vWidth / 0.97f, 0);

			vScreenWidth += (int) (20 * ScaleFactor);
			
			mDataScreenSize.Width = vScreenWidth;

			// Recalculate these members because the vertical set makes the horizontal shrink
			mLeftMarginSize = (int) (mDataScreenSize.Width * 0.015f);
			mRightMarginSize = (int) (mDataScreenSize.Width * 0.015f);

			// Listeners are not notified while the manager sits between StartResize and EndResize,
			// or when the size is empty.
			if (!xiSize.IsEmpty && !mResizing) {OnResize();}
		    
			Trace.Write(eTraceLevel.TL3, "ResizeManager.UpdateSize(int) - Get - Exit");
		}

		public static float GetFontSize(Font xiFont)
		{
			return GetFontSize(xiFont, false);
		}
		public static float GetFontSize(Font xiFont, bool xiFixedSlideSize)
		{
			// The temporary scaled font is disposed of here, and only its size is kept.
			using (Font lFont = GetFont(xiFont, xiFixedSlideSize))
			{
				return lFont.Size;
			}
		}

		public static float GetFontSizeInPoints(Font xiFont)
		{
			return GetFontSizeInPoints(xiFont, false);
		}
		public static float GetFontSizeInPoints(Font xiFont, bool xiFixedSlideSize)
		{
			using (Font lFont = GetFont(xiFont, xiFixedSlideSize))
			{
				return lFont.SizeInPoints;
			}
		}

		public static Font GetFont(Font xiFont)
		{
			return GetFont(xiFont, false);
		}
		public static Font GetFont(Font xiFont, bool xiFixedSlideSize)
		{
			Trace.Write(eTraceLevel.TL3, "GetFont(Font) - Get");
			// Get the font size that the fonts is being drawn at and adjust the font
			float vFontSize = xiFont.Size;
			
			// Before any size has been set, the font keeps its original size instead of being
			// scaled by zero.
			if (mDataScreenSize.Height > 0)
			{
				if (xiFixedSlideSize)
				{
					vFontSize *= FixedScaleFactor;
				}
				else
				{
					vFontSize *= ScaleFactor;
				}
			}

			Trace.Write(eTraceLevel.TL3, "GetFont(Font) - Get - Exit");
			// The caller owns the returned Font and has to dispose of it.
			return new Font(xiFont.Name, vFontSize, xiFont.Style);
		}
		
		public static float GetSize(float xiDesiredSize)
		{
			return GetSize(xiDesiredSize, false);
		}
		/// <summary>Gets a size zoomed by the appropriate amount.</summary>
		/// <param name="xiDesiredSize">Size that is desired</param>
		/// <returns>Current scaling adjusted size</returns>
		public static float GetSize(float xiDesiredSize, bool xiFixedSlideSize)
		{
			Trace.Write(eTraceLevel.TL3, "DataScreen.GetSize(SizeF) - Get");
			float lSize = 0;
			if (xiFixedSlideSize)
			{
				lSize = xiDesiredSize * FixedScaleFactor;
			}
			else
			{
				lSize = xiDesiredSize * ScaleFactor;
			}
			Trace.Write(eTraceLevel.TL3, "DataScreen.GetSize(SizeF) - Get - Exit");
			return lSize;
		}
		
		public static SizeF GetSize(SizeF xiDesiredSize)
		{
			return GetSize(xiDesiredSize, false);
		}
		/// <summary>Gets a size zoomed by the appropriate amount.</summary>
		/// <param name="xiDesiredSize">Size that is desired</param>
		/// <returns>Current scaling adjusted size</returns>
		public static SizeF GetSize(SizeF xiDesiredSize, bool xiFixedSlideSize)
		{
			Trace.Write(eTraceLevel.TL3, "DataScreen.GetSize(SizeF) - Get");
			float lScale = 0;
			if (xiFixedSlideSize)
			{
				lScale = FixedScaleFactor;
			}
			else
			{
				lScale = ScaleFactor;
			}
			SizeF lSize = new SizeF(xiDesiredSize.Width * lScale, xiDesiredSize.Height * lScale);
			Trace.Write(eTraceLevel.TL3, "DataScreen.GetSize(SizeF) - Get - Exit");
			return lSize;
		}
		public static void DataScreen_Move(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreen_Move(object, EventArgs) - Get");
			// The sender has to be a Control, or the cast throws.
			mLocation = ((Control) sender).Location;
			Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreen_Move(object, EventArgs) - Get - Exit");
		}

		/// <summary>Subscibes to the datascreen Resize event and reapplies the settings for the resize manager.</summary>
		public static void DataScreen_Resize(object sender, SlideSizeChangedEventArgs e)
		{
			Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenResized(object, SlideSizeChangedEventArgs) - Get");
			// ...Set the new data screen size...
			if(e.SlideSize != Size.Empty)
			{
			    UpdateSize(e.SlideSize);
			}
			
			mLocation = ((Control) sender).Location;
			Trace.Write(eTraceLevel.TL3, "ResizeManager.DataScreenResized(object, SlideSizeChangedEventArgs) - Get - Exit");
		}
		
		/// <summary>Puts the size change on hold until EndResize is called.</summary>
		public void StartResize()
		{
			mResizing = true;
		}
		/// <summary>Starts adjust the screen to look good and function well at the current screen size.</summary>
		public void EndResize()
		{
			mResizing = false;

			// Make sure the size is not 0
			if (SlideSize.Width > 0) {OnResize();}
		}
		/// <summary>Simply adjusts the resize again.</summary>
		public void Resize()
		{
			OnResize();
		}
		
		private static void OnResize()
		{
			Trace.Write(eTraceLevel.TL3, "ResizeManager.OnResize() - Get");
			if (mResize != null)
			{
				// Listeners receive a null sender and empty arguments, so they have to read the
				// sizes back from the static properties.
				mResize(null, new EventArgs());
			}

			Trace.Write(eTraceLevel.TL3, "ResizeManager.OnResize() - Get - Exit");
		}
		public static event ResizeEventHandler DataScreenResized
		{
			add{mResize += value;}
			remove{mResize -= value;}
		}
		#endregion
	}
	#endregion
}
