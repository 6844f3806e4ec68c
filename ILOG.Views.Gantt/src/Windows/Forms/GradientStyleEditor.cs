/*
 * Paints a DialogBarFillStyle swatch in system colours for the dialog's gradient editor, with no
 * edit UI. Horizontal uses a horizontal gradient, and both vertical styles use a vertical one.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// Editor of Activity Gradient Style.
	/// </summary>
	class GradientStyleEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value == null)
				return;
			
			ActivityBarStylesDialog.DialogBarFillStyle style = 
				(ActivityBarStylesDialog.DialogBarFillStyle) e.Value;

			LinearGradientMode lgm = style==ActivityBarStylesDialog.DialogBarFillStyle.Horizontal ? 
				LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
			Rectangle rect = e.Bounds;
			Rectangle gradRect = rect;

			// For VerticalRelief the gradient spans only the top half. The TileFlipX wrap mode set
			// below lets the brush repeat over the rest of the rectangle.
			if (style == ActivityBarStylesDialog.DialogBarFillStyle.VerticalRelief)
				gradRect.Height = gradRect.Height/2;
			
			LinearGradientBrush brush = new LinearGradientBrush(gradRect,
				SystemColors.WindowText, SystemColors.Window, lgm);

			if (style == ActivityBarStylesDialog.DialogBarFillStyle.VerticalRelief)
				brush.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipX;

			try
			{
				// Saving the state lets the rendering origin change for this fill and be put back
				// before returning.
				GraphicsState gs = e.Graphics.Save();

				e.Graphics.RenderingOrigin = new Point(rect.X, rect.Y);
			
				e.Graphics.FillRectangle(brush, rect);
			
				e.Graphics.Restore(gs);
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
