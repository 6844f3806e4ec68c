namespace ILOG.Views.Gantt.Windows.Forms {
    using System;
    using System.Drawing;

    /// <summary>
    /// Represents the event data provided at the @ ITimeScaleRow.DrawRow
    /// method.
    /// </summary>
    public class DrawTimeScaleRowEventArgs: EventArgs {
        private Graphics _graphics;
		private TimeScaleRow _row;
        private RectangleF _bounds;

        internal DrawTimeScaleRowEventArgs() {
        }

        /// <summary>
        /// Lets one instance be reused across draws; Clean should be called after drawing so the
        /// Graphics and row are not held.
        /// </summary>
        internal void Initialize(Graphics g, TimeScaleRow row, RectangleF bounds) {
            if (g == null) {
                throw new ArgumentNullException("g");
            }
			if (row == null) {
				throw new ArgumentNullException("row");
			}
            _graphics = g;
            _row = row;
            _bounds = bounds;
        }
        /// <summary>
        /// Bounds are not reset, so after Clean they still hold the last row's rectangle while
        /// Graphics and Row are null.
        /// </summary>
        internal void Clean() {
            _graphics = null;
            _row = null;
        }

        /// <summary>
        /// Returns the Graphics for the row to paint.        
        /// </summary>
        public Graphics Graphics {
            get {
                return _graphics;
            }
        }

        /// <summary>
        /// Returns the TimeScaleRow drawn by its DrawRow method.        
        /// </summary>
        public TimeScaleRow Row {
			get {
				return _row;
			}
		}

        /// <summary>
        /// Returns the bounds of the TimeScaleRow.
        /// </summary>
        public RectangleF Bounds {
            get {
                return _bounds;
            }
        }

        /// <summary>
        /// Draws the the time scale row using its style and properties.
        /// </summary>
        public void DrawRow() {
            // Only valid between Initialize and Clean; after Clean, _row is null and this call
            // throws.
            _row.Paint(_graphics, _bounds);
        }

        /// <summary>
        /// Draws the the time scale row using the row's style, but overriding
        /// some of its properties.
        /// </summary>
        public void DrawRow(Brush backBrush, Brush foreBrush, Font font, Pen tickPen) {
            // The given brushes, font and pen replace the row's own ones for this draw only; the
            // row's properties are left unchanged.
            _row.InternalPaintRow(
				_graphics, backBrush, foreBrush, font, tickPen, _bounds);
        }
    }
}
