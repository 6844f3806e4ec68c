using System;

using System.Drawing;
using System.ComponentModel;

using ILOG.Views.Gantt;

namespace ILOG.Views.Gantt.Windows.Forms
{
    // 
    // Summary:
    //     Base class for grids used in a time sheet UI control.
    // 
    // Remarks:
    //     This class is never used directly. Use sub classes to create time axis.
    //
    [ToolboxItem(false)]
    [TypeConverter("ILOG.Views.Gantt.Windows.Forms.Design.TimeGridConverter")]
    [DesignTimeVisible(false)]
    public abstract class TimeGrid : System.ComponentModel.Component
    {

        /// <summary>
        /// This is set only by TimeGridCollection when the grid is inserted, replaced, removed or
        /// the collection is cleared.
        /// </summary>
        private TimeControl _timeControl = null;
        private bool _visible = true;
        private bool _showOnTop = false;
 
        // 
        // Summary:
        //     Creates a new instance of System.Windows.Forms.Gantt.TimeGrid.
        protected TimeGrid()
            : base()
        {
        }

        /// <summary>
        /// This paints within rect. The graphics clip is already limited to rect by the owning
        /// collection.
        /// </summary>
        protected internal abstract void Paint(Graphics g, RectangleF rect);


        // 
        // Summary:
        //     Gets the control to which this grid is connected.
        [Browsable(false)]
        public TimeControl TimeControl
        {
            get
            {
                return _timeControl;
            }
        }

        internal void SetTimeControl(TimeControl value)
        {
            _timeControl = value;
        }


        // 
        // Summary:
        //     Gets or sets a value indicating whether the grid should be painted.
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Indicating whether the grid should be painted.")]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (value != _visible)
                {
                    _visible = value;
                    OnTimeGridChanged(EventArgs.Empty);
                }
            }
        }


        // 
        // Summary:
        //     Gets or sets a value indicating whether the grid should be painted as a front
        //     grid or back grid.
        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Indicating whether the grid should be a front grid.")]
        public bool ShowOnTop
        {
            get
            {
                return _showOnTop;
            }

            set
            {
                if (value != _showOnTop)
                {
                    _showOnTop = value;
                    OnTimeGridChanged(EventArgs.Empty);
                }
            }
        }

        [DescriptionAttribute("Occurs when the grid changes.")]
        public event EventHandler TimeGridChanged;

        protected virtual void OnTimeGridChanged(EventArgs e)
        {
            if (_timeControl != null)
            {
                // The owning control is notified before the public event is raised.
                _timeControl.TimeGridChanged(this);
            }
            if (TimeGridChanged != null)
            {
                TimeGridChanged(this, e);
            }
        }

        // 
        // Summary:
        //     Determines if the reading direction is from right to left.
        //
        // Returns:
        //     true if the connected control reads from right to left; otherwise, false.
        protected bool RightToLeft
        {
            get
            {
                // A grid that is not attached to a control always reports left to right.
                return (_timeControl == null) ? false : 
                    _timeControl.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
            }
        }

        // 
        // Summary:
        //     Gets the pixel location of a given time.
        // 
        // Parameters:
        //   time:
        //     The given time
        // 
        // Returns:
        //     The pixel location of the given time
        internal double GetLocation(DateTime time)
        {
            // This returns -1 when the grid is not attached, so callers must treat -1 as having no
            // position.
            return (_timeControl == null) ? -1 : _timeControl.GetLocation(time);
        }
    }
}
