/*
 * Paints a HatchStyle value as a small hatch sample in window text and window colours, with no
 * edit UI.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// Editor of Hatch Style
	/// </summary>
	class HatchStyleEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value == null)
				return;
			
			HatchStyle hs = (HatchStyle) e.Value;
			Rectangle rect = e.Bounds;

			Brush brush = new HatchBrush(hs, SystemColors.WindowText, SystemColors.Window);
			try
			{
				GraphicsState gs = e.Graphics.Save();

				// Anchoring the origin at the swatch corner starts the pattern at the same phase
				// in every cell, and the saved state restores the origin afterwards.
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
