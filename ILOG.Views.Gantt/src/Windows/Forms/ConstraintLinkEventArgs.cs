using System;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <summary>
    /// The <see cref="ActivitySheet.PaintingConstraint">ActivitySheet.PaintingConstraint</see>
    /// and <see cref="ActivitySheet.HitTestConstraint">ActivitySheet.HitTestConstraint</see> events
    /// are used to paint control links in a chart area, or to customize hit testing. The 
    /// event arguments passed to the receiver are instances of this class and provide the
    /// relevant informations. Applications can directly manipulate the points and graphics 
    /// they receive to paint control links and implement hit testing.
    /// </summary>
    public class ConstraintLinkEventArgs
        : EventArgs
    {
        /// <exclude/>
        /// <summary>
        /// The activity sheet to which this event refers.
        /// </summary>
        internal ActivitySheet _sheet;

        /// <summary>
        /// Only sheet is checked for null. The constraint, points and arrow are stored as given and
        /// may be null.
        /// </summary>
        internal IConstraint _constraint;
        /// <summary>
        /// The arrays are kept by reference. The Points getter hands out a copy instead.
        /// </summary>
        internal PointF[]    _points;
        internal PointF[]    _arrow;

        /// <summary>
        /// Instances are filled by Initialize and emptied by Clean, so one object can be reused for
        /// successive events.
        /// </summary>
        internal ConstraintLinkEventArgs()
            : base()
        {
        }

        internal void Initialize(ActivitySheet sheet, IConstraint constraint, 
                               PointF[] points, PointF[] arrow)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            _sheet       = sheet;
            _constraint  = constraint;
            _points      = points;
            _arrow       = arrow;
        }

        /// <summary>
        /// Cleans the arguments after the event has been dispatched. This
        /// method is invoked internally. Application should never need to call
        /// this method explicitly.
        /// </summary>
        internal virtual void Clean()
        {
            // Only the sheet and the constraint are released here. The point arrays remain
            // referenced until the next Initialize.
            _sheet       = null;
            _constraint  = null;
        }

        /// <summary>
        /// Returns the activity sheet in which the painting/hit testing operation initiated
        /// by this event occured.
        /// </summary>
        public ActivitySheet ActivitySheet
        {
            get => _sheet;
        }

        public IConstraint Constraint
        {
            get => _constraint;
        }

        public PointF[]   Points
        {
            // PointF is a value type, so the clone is fully independent and edits to it leave the
            // stored path unchanged. This getter throws if Initialize received a null points
            // array.
            get => (PointF[])_points.Clone();
        }
    }

    public class DrawConstraintLinkEventArgs
        : ConstraintLinkEventArgs
    {
        private Pen      _pen;
        private Brush    _brush;
        private Graphics _graphics;

        internal DrawConstraintLinkEventArgs()
            : base()
        {
        }

        internal void Initialize(Graphics g, ActivitySheet sheet, 
                               IConstraint constraint, 
                               Pen pen, Brush brush,
                               PointF[] points, PointF[] arrow)
        {
            // The Graphics object is required. Pen and brush may be null and are passed through
            // unchanged.
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            // The base Initialize rejects a null sheet, so that check happens after g has been
            // validated.
            Initialize(sheet, constraint, points, arrow);
            _graphics   = g;
            _pen        = pen;
            _brush      = brush;
        }
        
        /// <summary>
        /// Cleans the arguments after the event has been dispatched. This
        /// method is invoked internally. Application should never need to call
        /// this method explicitly.
        /// </summary>
        internal override void Clean()
        {
            base.Clean();
            // Drops references to the Graphics, pen and brush after dispatch.
            _graphics   = null;
            _pen        = null;
            _brush      = null;
        }

        /// <summary>
        /// The graphics object to use to paint the polyline(s) of the constraint link.
        /// </summary>
        public Graphics Graphics
        {
            get => _graphics;
        }

        public Pen      Pen
        {
            get => _pen;
        }

        public Brush    Brush
        {
            get => _brush;
        }
        
        public void DrawConstraintLink()
        {
            // Draws with the pen and brush supplied by the sheet for this constraint.
            DrawConstraintLink(_pen, _brush);
        }

        public void DrawConstraintLink(Pen pen, Brush brush)
        {
            // Uses the stored points and arrow. Calling this after Clean throws, because _sheet
            // has been set to null.
            _sheet.PaintConstraint(_graphics, pen, brush,
                                    _points, _arrow);
        }
    }

    public class HitTestConstraintLinkEventArgs
        : ConstraintLinkEventArgs
    {
        /// <summary>
        /// Stays false unless a receiver sets HitTest or calls DefaultHitTesting.
        /// </summary>
        private bool    _hitTest  = false;
        private Point   _point;

        internal HitTestConstraintLinkEventArgs() : base()
        {
        }

        internal void Initialize(ActivitySheet sheet, 
                               IConstraint constraint, 
                               PointF[] points, PointF[] arrow,
                               Point point)
        {
            Initialize(sheet, constraint, points, arrow);
            _point       = point;
            _hitTest     = false;
        }

        /// <summary>
        /// Returns <i>true</i> if the point tested by the hit test operation
        /// is considered by the reciver to hit the control link. The default
        /// value is <i>false</i>.
        /// </summary>
        public bool HitTest
        {
            get => _hitTest;
            set => _hitTest = value;
        }

        /// <summary>
        /// Returns the coordinates of the point being tested, in local
        /// coordinates of the Chart.
        /// </summary>
        public Point Point
        {
            get => _point;
        }
        
        public void DefaultHitTesting()
        {
            // Tests only the polyline points, not the arrow. It overwrites any value a receiver
            // set earlier.
            _hitTest = ActivitySheet.HitTestPolyline(_point, _points);
        }
    }
}
