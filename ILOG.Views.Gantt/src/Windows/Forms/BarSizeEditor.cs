/*
 * Paints a preview swatch for a BarSize value and offers no drop-down or dialog editing. The size
 * becomes top and bottom margin fractions of the swatch height, and the swatch shrinks by them.
 * The remaining strip is filled with a 50% hatch and outlined, both in system colours.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// Editor of activity bar size.
	/// </summary>
	class BarSizeEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
		        return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value == null)
				return;
		        BarSize barSize = (BarSize) e.Value;
			// Unlisted values keep both margins at 0 and paint like Normal.
			float top = 0, bottom = 0;

		        switch(barSize)
		        {
		                case BarSize.HalfCenter:
		                        top = 0.25F;
		                        bottom = 0.25F;
		                        break;
		                case BarSize.HalfDown:
		                        top = 0.5F;
		                        bottom = 0;
					break;
		                case BarSize.HalfUp:
		                        top = 0;
		                        bottom = 0.5F;
		                        break;
		                case BarSize.None:
		                        top = 1.0F;
		                        bottom = 1.0F;                                      
		                        break;
		                case BarSize.Normal:
		                        top = 0;
		                        bottom = 0;
					break;
		                case BarSize.ThirdCenter:
		                        top = 1.0F / 3.0F;
		                        bottom = 1.0F / 3.0F;
					break;
		                case BarSize.ThirdDown:
		                        top = 2.0F / 3.0F;
		                        bottom = 0;
					break;
		                case BarSize.ThirdUp:
		                        top = 0;
		                        bottom = 2.0F / 3.0F;
		                        break;
		        }

		        Rectangle bounds = e.Bounds;

		        int topMargin = (int) ((float) bounds.Height * top);
		        // This value is the total of both margins: Y moves down by the top share and the
		        // height drops by both. For example, height 12 with HalfCenter gives 3 and 6, so
		        // the strip is 6 pixels high and starts 3 down. None gives 24, and the height is
		        // clamped to 0.
		        int bottomMargin = (int) ((float) bounds.Height * (top + bottom));

		        bounds.Y = bounds.Y + topMargin;
		        bounds.Height = Math.Max(0, bounds.Height - bottomMargin);

		        // A zero height, as for None, paints nothing.
		        if (bounds.Height == 0)
				return;
		        
			Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50,
				SystemColors.WindowText, SystemColors.Window);

			try
			{
				e.Graphics.FillRectangle(brush, bounds);
				// Subtracting 1 from the width and height keeps the outline inside the filled
				// area.
				e.Graphics.DrawRectangle(SystemPens.WindowText, bounds.X, bounds.Y,
				        bounds.Width-1, bounds.Height-1);
			}
			finally
			{
			        brush.Dispose();
			}
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.None;
		}
	}
}
