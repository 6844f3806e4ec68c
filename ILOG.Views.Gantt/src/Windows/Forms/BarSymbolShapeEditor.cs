/*
 * Draws a small preview of a BarSymbolShape value for a property editor, offering no drop-down or
 * dialog editing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace ILOG.Views.Gantt.Windows.Forms {
    class BarSymbolShapeEditor : UITypeEditor {
        public BarSymbolShapeEditor() : base() {
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e) {
            if(e.Value == null) {
                return;
            }

            BarSymbolShape shape = (BarSymbolShape)e.Value;

            // retrieve bounds
            Rectangle bounds = e.Bounds;
            // Odd sizes give the shape an exact center pixel: a height of 16 becomes 15, whose
            // center at offset 7 leaves seven pixels on each side.
            if(bounds.Height % 2 == 0)
                bounds.Height -= 1;
            if(bounds.Width % 2 == 0)
                bounds.Width -= 1;

            // retrieve graphics context
            Graphics g = e.Graphics;

            // build path
            GraphicsPath path = BarSymbol.GetPath(shape, bounds);
            if(path == null) {
                return;
            }

            // move origin of coordinates to the center of the bounds
            Point origin = new Point(bounds.X + bounds.Width/2, bounds.Y + bounds.Height/2);
            // The path is drawn after translating to the bounds' center, and the saved transform
            // is restored in finally so later painting is not shifted.
            Matrix identity = g.Transform;
            try {
                g.TranslateTransform(origin.X, origin.Y);
                // draw path
                g.DrawPath(SystemPens.WindowText, path);
                // The five circle-based shapes are only outlined; every other shape is also
                // filled.
                if(!(shape == BarSymbolShape.CircleDiamond
                    || shape == BarSymbolShape.CircleDownTriangle
                    || shape == BarSymbolShape.CircleUpTriangle
                    || shape == BarSymbolShape.CircleDownArrow
                    || shape == BarSymbolShape.CircleUpArrow)) {
                    g.FillPath(SystemBrushes.WindowText, path);
                }
            } finally {
                g.Transform = identity;
                path.Dispose();
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.None;
        }
    }
}
