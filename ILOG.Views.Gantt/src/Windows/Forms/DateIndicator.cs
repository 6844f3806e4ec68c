namespace ILOG.Views.Gantt.Windows.Forms {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using ILOG.Views.Internal;

    /// <summary>
    /// DateIndicator represents a vertical line in the client area of
    /// the @ TimeControl. It indicates a particular date on the @ TimeControl's 
    /// timescale. Several DateIndicator's have been defined in the Gantt Chart
    /// library, a CurrentDate indicator in the client area of the @ TimeControl
    /// and another date indicator for the start of the chart in the
    /// @ TimeControl's TimeScale. You may define other DateIndicator's and
    /// override their Paint method to draw in the TimeControl's client area
    /// above its TimeScale, ignoring the visible time bounds.
    /// You may freely override this class to draw your own date indicator.
    /// </summary>
    /// <remarks>
    /// A DateIndicator is ignored by the TimeControl if its time is not in the
    /// TimeControl's Windows.
    /// </remarks>
    [
        TypeConverter("ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorConverter"),
        ]
    public class DateIndicator {        
        private Color _color = SystemColors.WindowText;
        private TimeControl _timeControl;
        private DateTime _time;
        private DashStyle _dashStyle = DashStyle.Dot;

        /// <summary>
        /// Get or set the date indicator's color
        /// </summary>
        [
            DefaultValue(typeof(Color), "WindowText")
			]
        public Color Color {
            get {
                return _color;
            }
            set {
                if (value != _color) {
                    _color = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or set the date indicator's time.
        /// </summary>
        /// <remarks>
        /// If the Time is not in the @ TimeControl's Window the date indactor
        /// is ignored by the @ TimeControl.
        /// </remarks>
        public virtual DateTime Time {
            get {
                return _time;
            }
            set {
                // Invalidates at the old location before the change and at the new one after, so
                // both the stale line and the new line are repainted.
                if (value != _time) {
                    Invalidate();
                    _time = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or set the date indicator's dash style.
        /// </summary>
        [
            DefaultValue(DashStyle.Dot)
			]
        public DashStyle DashStyle {
            get {
                return _dashStyle;
            }
            set {
                if (value != _dashStyle) {
                    _dashStyle = value;
                    Invalidate();
                }
            }
        }

        ///<summary>
		/// Get an TimeControl where the date indicator is displayed.
		///</summary>
        [
            Browsable(false)
			]
        public TimeControl TimeControl {
            get {
                return _timeControl;
            }
        }

        /// <summary>
        /// Only sets the owner; callers such as DateIndicatorCollection decide when to attach and
        /// detach.
        /// </summary>
        protected internal virtual void SetTimeControl(TimeControl tc) {
            _timeControl = tc;
        }

        /// <summary>
        /// Changes the time without invalidating or going through the virtual Time setter, so
        /// nothing is repainted.
        /// </summary>
        internal void SetTime(DateTime value) {
            _time = value;
        }
        
        /// <summary>
        /// Does nothing while detached. Otherwise it repaints a strip 3 pixels wide centred on the
        /// line, for example x = 100 gives columns 99 to 101, over the full height of the time
        /// rectangle.
        /// </summary>
        public void Invalidate() {
            if (TimeControl == null)
                return;

            Rectangle timeRectangle = TimeControl.TimeRectangle;
            // Uses the same Floor rounding as Paint, so the invalidated strip covers the pixel
            // column that is drawn.
            int x = (int)Math.Floor(TimeControl.GetLocation(Time));
            Rectangle rect = new Rectangle(x - 1, timeRectangle.Y, 3, timeRectangle.Height);
            TimeControl.InternalInvalidate(rect);
        }

        /// <summary>
        /// Paints the date indicator in the client area of the TimeControl 
        /// above the TimeControl's Timescale.
        /// </summary>
        /// <param name="rect">
        /// Time rectangle i.e. @ TimeControl.TimeRectangle.
        /// </param>
        public virtual void Paint(Graphics g, RectangleF rect) {
            if (TimeControl == null) {
                return;
            }

            int x = (int)Math.Floor(TimeControl.GetLocation(Time));
            // Skips drawing when the time falls outside the given rectangle horizontally; both
            // edges are inclusive.
            if (x >= rect.X && x <= rect.Right) {
                using (Pen pen = new Pen(_color)) {
                    pen.DashStyle = DashStyle;
                    g.DrawLine(pen, x, rect.Y, x, rect.Bottom);
                }
            }
        }
    }

    /// <summary>
    /// A collection of @ DateIndicator objects.
    /// </summary>
    public class DateIndicatorCollection: System.Collections.CollectionBase {
        TimeControl _control;
        
        internal DateIndicatorCollection() {
            _control = null;
        }
        internal DateIndicatorCollection(TimeControl timeControl) {
            _control = timeControl;
        }

        /// <summary>
        /// Re-targets every indicator already in the collection, so all members always share the
        /// collection's control.
        /// </summary>
        internal void SetTimeControl (TimeControl control) {
            _control = control;
            foreach (DateIndicator dateIndicator in this) {
                dateIndicator.SetTimeControl (control);
            }
        }

        public DateIndicator this[int index] {
            get {
                return (DateIndicator)List[index];
            }
            set {
                List[index] = value;
            }
        }

        public int Add (DateIndicator value) {
            return List.Add (value);
        }

        public bool Contains (DateIndicator value) {
            return List.Contains (value);
        }

        public void CopyTo(DateIndicator[] array, int index) {
            List.CopyTo(array, index);
        }

        public int IndexOf (DateIndicator value) {
            return List.IndexOf (value);
        }

        public void Insert (int index, DateIndicator value) {
            List.Insert (index, value);
        }

        public void Remove (DateIndicator value) {
            List.Remove (value);
        }
        /// <summary>
        /// Detaches every indicator before the list empties; a CurrentDateIndicator stops its timer
        /// when detached.
        /// </summary>
        protected override void OnClear() {
            foreach (DateIndicator dateIndicator in this) {
                dateIndicator.SetTimeControl (null);
            }
            base.OnClear ();
        }
        /// <summary>
        /// Attaches on insert; when the collection has no control yet, the indicator stays
        /// detached.
        /// </summary>
        protected override void OnInsert(int index, object value) {
            ((DateIndicator) value).SetTimeControl (_control);
            base.OnInsert (index, value);
        }

        protected override void OnRemove(int index, object value) {
            ((DateIndicator)value).SetTimeControl (null);
            base.OnRemove (index, value);
        }

        /// <summary>
        /// Runs after the base call, so the old indicator is detached and the new one attached only
        /// once the slot has been replaced.
        /// </summary>
        protected override void OnSet(int index, object oldvalue, object newvalue) {
            base.OnSet (index, oldvalue, newvalue);
            ((DateIndicator) oldvalue).SetTimeControl (null);
            ((DateIndicator) newvalue).SetTimeControl (_control);
        }
    }
}
