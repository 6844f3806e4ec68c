/*
 * Draws a WinForms control that plots, as a stepped bar chart over a time line, the summed
 * reservation units of one resource from a Gantt data model. Beside the chart it shows a value
 * scale and a box with the resource name and a legend. The resource is looked up lazily by ID in
 * the model, and the control subscribes to the model's resource, activity and reservation change
 * events so that relevant changes repaint it. Each paint builds a step function from the
 * reservations in the visible interval and derives the scale's step unit and labels from its peak
 * or from a fixed maximum. It then paints grid lines, time grids, bars, date indicators, a border
 * and the scale in that order, with layout rectangles and the step unit cached behind bit flags
 * that size, font, position and scale settings clear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms.Design;
using ILOG.Views.Windows.Forms;

using drawing = ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms
{
    [LicenseProviderAttribute(typeof(ILOGWinFormsLicenseProvider))]
    [DefaultPropertyAttribute("GanttModel")]
    [DesignerAttribute(
        "ILOG.Views.Gantt.Windows.Forms.Design.LoadChartDesigner")]
    public partial class LoadChart : TimeControl
    {
        // Flags
        private const ushort FlagTimeRectangleValid = 1;
        /// <summary>
        /// Bits in _flags marking cached values as current: the time rectangle, the scale box, and
        /// the step unit with its labels. Each is recomputed on its next use while its bit is
        /// clear.
        /// </summary>
        private const ushort FlagScaleBBoxValid = 2;
        private const ushort FlagStepUnitValid = 4;

        /// <summary>
        /// _resID survives when the cached _res is dropped, so the Resource getter can look the
        /// resource up again later. _res is the cached lookup whose model events are subscribed.
        /// </summary>
        IGanttModel _ganttModel = null;
        string _resID = "";
        IResource _res = null;
        GridLineStyle _gridLineStyle = GridLineStyle.Solid;

        Color _defaultChartForeColor;

        Color _chartForeColor;

        Color _chartBackColor;

        Color _gridLineColor;

        Color _maxLineColor;

        /// <summary>
        /// Step function of the load in the visible interval, rebuilt on each paint. Each X is a
        /// time in ticks and each Y is the load from that time until the next point's time; it
        /// stays null when there is no time line or resource.
        /// </summary>
        DoublePoints _chartPoints;
        /// <summary>
        /// _chartRows is the scale maximum last used, _stepUnit the value between two scale labels,
        /// _stepsSpacing the pixel gap wanted between labels, and _nbStep the number of labels and
        /// horizontal grid lines, counting the zero line.
        /// </summary>
        int _chartRows = 0;
        double _stepUnit = 0;
        int _stepsSpacing = 0;
        int _nbStep = 0;
        /// <summary>
        /// Measured height of one scale label; the time rectangle is inset by it so that the top
        /// and bottom labels, centred on their lines, stay inside the control.
        /// </summary>
        float _labelsHeight = 0;
        bool _updateScale = true;
        int _maxScaleValue = 24;
        string[] _scaleLabels;
        int _scaleMargin = 2;
        /// <summary>
        /// Scale column; its Width is the stored ChartPosition value and is kept when the rest is
        /// rebuilt from the client area.
        /// </summary>
        Rectangle _scaleBBox;
        /// <summary>
        /// Set once any time grid reports a change, so the designer serializes the grid collection
        /// only when it differs from the defaults.
        /// </summary>
        bool _gridsModified;
        readonly TimeGridCollection _grids;
        readonly DateIndicatorCollection _timeIndicators;

        Rectangle _timeRectangle;
        ushort _flags;
        bool _isMaterialResource;

        public LoadChart() : this(true)
        {
        }

        /// <summary>
        /// Default colours, mostly system colours; the DefaultValue attributes on the colour
        /// properties name the same system colours.
        /// </summary>
        void InitColors()
        {
            _defaultChartForeColor = Color.FromArgb(0, 134, 198);
            _chartForeColor = SystemColors.ActiveCaption;
            _chartBackColor = Color.Empty;
            _gridLineColor = SystemColors.Control;
            _maxLineColor = SystemColors.HotTrack;
            this.BackColor = SystemColors.Window;
            this.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Unhooks from the model's Disposed event and from the resource's model events before
        /// dropping the references, so the model keeps no delegates to this control, then disposes
        /// every time grid in the collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ganttModel is System.ComponentModel.IComponent)
                {
                    ((System.ComponentModel.IComponent)_ganttModel).Disposed -= 
                        new EventHandler(DetachGanttModel);
                }
                _ganttModel = null;
                if (_res != null)
                {
                    DisconnectResource(_res);
                    _res = null;
                }
                foreach (TimeGrid grid in this.TimeGrids)
                {
                    grid.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        void SetFlag(ushort flag, bool value)
        {
            if (value)
            {
                _flags |= flag;
            }
            else
            {
                // Masks the bit out; the cast back to ushort is needed because the bitwise
                // operators produce an int.
                _flags = (ushort) (_flags & ~flag);
            }
        }

        bool GetFlag(ushort flag)
        {
            return (_flags & flag) != 0;
        }

        [Description("The style of horizontal grid lines.")]
        [DefaultValue(GridLineStyle.Solid)]
        [Category("Appearance")]
        [Localizable(true)]
        public GridLineStyle GridLineStyle
        {
            get
            {
                return _gridLineStyle;
            }
            set
            {
                if (_gridLineStyle != value)
                {
                    _gridLineStyle = value;
                    this.InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Overridden to attach designer attributes; scale labels, ticks, the chart border and the
        /// resource box are drawn in this colour.
        /// </summary>
        [Description("The color of the scale labels.")]
        [DefaultValue(typeof(Color), "WindowText")]
        [Category("Colors")]
        [Localizable(true)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Description("The background color of the chart.")]
        [LocalizableAttribute(true)]
        [DefaultValue(typeof(Color), "Window")]
        [Category("Colors")]
        [RefreshProperties(RefreshProperties.All)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Fill colour of bars whose load is at most the resource's MaxUnits; a darker shade of it
        /// outlines the bars and, hatched, fills the over-allocated ones.
        /// </summary>
        [Description("The color of load chart bars.")]
        [DefaultValue(typeof(Color), "ActiveCaption")]
        [Category("Colors")]
        [Localizable(true)]
        public Color ChartColor
        {
            get
            {
                return _chartForeColor;
            }
            set
            {
                if (_chartForeColor != value)
                {
                    _chartForeColor = value;
                    this.InternalInvalidate();
                }
            }
        }

        [DefaultValue(typeof(Color), "Control")]
        [Description("The color of grid lines.")]
        [Category("Colors")]
        [Localizable(true)]
        public Color GridLineColor
        {
            get
            {
                return _gridLineColor;
            }
            set
            {
                if (_gridLineColor != value)
                {
                    _gridLineColor = value;
                    this.InternalInvalidate();
                }
            }
        }

        [Description("The color of the non-chart area of the control.")]
        [Category("Colors")]
        [Localizable(true)]
        public Color BackgroundColor
        {
            get
            {
                return base.BackgroundColor;
            }
            set
            {
                base.BackgroundColor = value;
            }
        }        

        /// <summary>
        /// Forwards to the base rule so the designer serializes the redeclared BackgroundColor
        /// exactly as the base class would.
        /// </summary>
        private bool ShouldSerializeBackgroundColor() 
        {
            return base.ShouldSerializeBackgroundColor();
        }

        /// <summary>
        /// Colour of the two-pixel line drawn at the resource's MaxUnits level.
        /// </summary>
        [Description("The color of the maximum line.")]
        [DefaultValue(typeof(Color), "HotTrack")]
        [Category("Colors")]
        [Localizable(true)]
        public Color MaxLineColor
        {
            get
            {
                return _maxLineColor;
            }
            set
            {
                if (_maxLineColor != value)
                {
                    _maxLineColor = value;
                    this.InternalInvalidate();
                }
            }
        }

        [Description("The Gantt data model that contains the data to display in"
            + " the chart.")]
        [Category("Data")]
        public IGanttModel GanttModel
        {
            get
            {
                return _ganttModel;
            }
            // Switching models unsubscribes from the old model's Disposed event and the resource's
            // events and clears the cached resource but keeps ResourceID, so the next Resource
            // access looks the same ID up in the new model. Subscribing to Disposed lets a
            // disposed model reset this property to null through DetachGanttModel.
            set
            {
                if (!object.ReferenceEquals(_ganttModel, value))
                {
                    if (_ganttModel is System.ComponentModel.IComponent)
                    {
                        ((System.ComponentModel.IComponent)_ganttModel).Disposed -= 
                            new EventHandler(DetachGanttModel);
                    }
                    if (_res != null)
                    {
                        DisconnectResource(_res);
                    }
                    _res = null;
                    _ganttModel = value;
                    if(_ganttModel is System.ComponentModel.IComponent)
                    {
                        ((System.ComponentModel.IComponent)_ganttModel).Disposed += 
                            new EventHandler(DetachGanttModel);
                    }

                    this.InternalInvalidate();
                }
            }
        }

        [Description("The identifier of the resource to display in the control.")]
        [Category("Data")]
        [DefaultValue("")]
        public string ResourceID
        {
            get
            {
                return _resID;
            }
            // Null is rejected because the Resource getter reads the ID's Length. Changing the ID
            // drops the cached resource and its subscriptions so the next paint looks the new ID
            // up.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ResourceID");
                }
                if (_resID != value)
                {
                    if (_res != null)
                    {
                        DisconnectResource(_res);
                    }
                    _resID = value;
                    _res = null;
                    this.InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Removes the three change handlers from the resource's own model; removing with a new
        /// delegate works because delegates compare equal when they share target and method. A
        /// resource with no model has nothing to remove.
        /// </summary>
        void DisconnectResource(IResource res)
        {
            if (res.GanttModel != null)
            {
                res.GanttModel.ResourcesChanged -= 
                    new ResourcesChangeEventHandler(ResourcesChanged);
                res.GanttModel.ActivitiesChanged -= 
                    new ActivitiesChangeEventHandler(this.ActivitiesChanged);
                res.GanttModel.ReservationsChanged -= 
                    new ReservationsChangeEventHandler(this.ReservationsChanged);
            }
        }

        /// <summary>
        /// Adds the three change handlers to the resource's own model; called when a resource
        /// becomes cached, mirrored by the unsubscriptions done wherever the cached resource is
        /// dropped.
        /// </summary>
        void ConnectResource(IResource res)
        {
            if (res.GanttModel != null)
            {
                res.GanttModel.ResourcesChanged += 
                    new ResourcesChangeEventHandler(ResourcesChanged);
                res.GanttModel.ActivitiesChanged += 
                    new ActivitiesChangeEventHandler(this.ActivitiesChanged);
                res.GanttModel.ReservationsChanged += 
                    new ReservationsChangeEventHandler(this.ReservationsChanged);
            }
        }

        void DetachGanttModel(object sender, EventArgs e)
        {
            this.GanttModel = null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IResource Resource
        {
            // Lazy lookup: with a model and a non-empty ID but no cached resource, asks the model
            // for it and subscribes to its model's events on success. A failed lookup leaves _res
            // null, so it is retried on every access, including each paint.
            get 
            {
                if ((_res == null) && (_ganttModel != null) && (_resID.Length != 0))
                {
                    _res = _ganttModel.FindResource(_resID);
                    if (_res != null)
                    {
                        ConnectResource(_res);
                    }
                }
                return _res;
            }
            // Setting a resource directly adopts its model and ID, so GanttModel and ResourceID
            // stay consistent with it; null clears all three.
            set
            {
                if (!object.ReferenceEquals(_res, value))
                {
                    if (_res != null)
                    {
                        DisconnectResource(_res);
                    }
                    _res = value;
                    if (_res != null)
                    {
                        _ganttModel = _res.GanttModel;
                        ConnectResource(_res);
                        _resID = _res.ID;
                    }
                    else
                    {
                        _ganttModel = null;
                        _resID = "";
                    }
                    this.InternalInvalidate();
                }
            }
        }

        void ResourcesChanged(object sender, ResourcesChangeEventArgs e)
        {
            // Check if modification interrupts the relationship between
            // this gantt chart and the input resource.
            if (_res != null)
            {
                if ((e.Action == ResourcesAction.Delete) ||
                    (e.Action == ResourcesAction.Reset))
                {
                    // A deleted or reset resource is dropped only when it has really left the
                    // model. The handlers are removed from the sender, which is the raising model,
                    // and ResourceID is kept so a later lookup can find the resource again.
                    if (!_res.IsInModel)
                    {
                        IGanttModel gm = (IGanttModel)sender;
                        gm.ResourcesChanged -= 
                            new ResourcesChangeEventHandler(this.ResourcesChanged);
                        gm.ActivitiesChanged -= 
                            new ActivitiesChangeEventHandler(this.ActivitiesChanged);
                        gm.ReservationsChanged -= new
                            ReservationsChangeEventHandler(this.ReservationsChanged);
                        _res = null;
                        this.InternalInvalidate();
                    }
                }
                else
                {
                    // Other actions repaint only for a property change on this very resource.
                    if ((e.Action == ResourcesAction.PropertyChange) &&
                        (object.ReferenceEquals(e.Resource, _res)))
                    {
                        this.InternalInvalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Repaints when the changed activity has a reservation on the shown resource, or when no
        /// single activity is given, which is treated as a change that may touch anything.
        /// </summary>
        void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e)
        {
            if (_res != null)
            {
                if (e.Activity != null)
                {
                    foreach (IReservation reservation in e.Activity.Reservations)
                    {
                        if (object.ReferenceEquals(reservation.Resource, _res))
                        {
                            this.InternalInvalidate();
                            break;
                        }
                    }
                }
                else
                {
                    this.InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Same rule as ActivitiesChanged, applied to the list of changed reservations; a null list
        /// always repaints.
        /// </summary>
        void ReservationsChanged(object sender, ReservationsChangeEventArgs e)
        {
            if (_res != null)
            {
                if (e.Reservations != null)
                {
                    foreach (IReservation reservation in e.Reservations)
                    {
                        if (object.ReferenceEquals(reservation.Resource, _res))
                        {
                            this.InternalInvalidate();
                            break;
                        }
                    }
                }
                else
                {
                    this.InternalInvalidate();
                }
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(300, 300);
            }
        }

        /// <summary>
        /// Measuring the label height needs a Graphics for the current font, so it is done once the
        /// control has been created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            UpdateLabelHeight();
        }

        /// <summary>
        /// Any change of the time area invalidates both cached rectangles; rebuilding the scale box
        /// may in turn invalidate the step unit if its height changed.
        /// </summary>
        protected override void OnTimeRectangleChanged(EventArgs e)
        {
            SetFlag(FlagTimeRectangleValid, false);
            SetFlag(FlagScaleBBoxValid, false);
            base.OnTimeRectangleChanged(e);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility
        (DesignerSerializationVisibility.Hidden)]
        public override Rectangle TimeRectangle
        {
            // Derives the chart area from the base time rectangle: the ChartPosition-wide scale
            // column is taken off the left in left-to-right layout, and in right-to-left layout X
            // stays put and only Width shrinks. Vertically it is inset by the label height plus
            // margin, half at each end; a label height of 15.2 with margin 2 moves the top down 17
            // / 2 = 8 pixels and takes 17 off the height. Negative sizes are clamped to zero.
            get
            {
                if (!GetFlag(FlagTimeRectangleValid))
                {
                    Rectangle r = base.TimeRectangle;
                    if (this.RightToLeft == RightToLeft.No)
                    {
                        r.X += this.ChartPosition;
                    }
                    r.Width -= this.ChartPosition;
                    if (r.Width < 0)
                    {
                        r.Width = 0;
                    }
                    r.Y += (int)(_labelsHeight + _scaleMargin) / 2;
                    r.Height -= (int)_labelsHeight + _scaleMargin;
                    if (r.Height < 0)
                    {
                        r.Height = 0;
                    }
                    _timeRectangle = r;
                    SetFlag(FlagTimeRectangleValid, true);
                }
                return _timeRectangle;
            }
        }

        [Browsable(false)]
        public Rectangle ScaleBBox
        {
            // Rebuilds the scale column from the client area, keeping only the stored Width. The
            // previous height is captured first, and if the new height differs the step unit must
            // be recomputed because the number of labels that fit depends on it. In right-to-left
            // layout the column moves to the right edge.
            get
            {
                if (!GetFlag(FlagScaleBBoxValid))
                {
                    int w = _scaleBBox.Width;
                    int stepRows = _scaleBBox.Height;
                    _scaleBBox = this.ClientRectangle;
                    _scaleBBox.Width = w;
                    _scaleBBox.Height -= _scaleMargin;
                    _scaleBBox.Y += _scaleMargin / 2;
                    if (_scaleBBox.Height != stepRows)
                    {
                        SetFlag(FlagStepUnitValid, false);
                    }
                    if (RightToLeft == RightToLeft.Yes)
                    {
                        _scaleBBox.X = this.ClientRectangle.Right - w;
                    }
                    SetFlag(FlagScaleBBoxValid, true);
                }
                return _scaleBBox;
            }
        }

        [Description("The horizontal position of the chart.")]
        [Category("Layout")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public int ChartPosition
        {
            // The chart's left offset is stored as the scale column's width, so it defaults to
            // zero; a change rebuilds both rectangles through OnTimeRectangleChanged.
            get
            {
                return _scaleBBox.Width;
            }
            set
            {
                if (_scaleBBox.Width != value)
                {
                    _scaleBBox.Width = value;
                    this.OnTimeRectangleChanged(EventArgs.Empty);
                    this.InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Measures digits and a percent sign, the characters scale labels are made of, to get the
        /// height used for label spacing and for insetting the time rectangle. The rectangles
        /// depend on it, so they are invalidated afterwards.
        /// </summary>
        void UpdateLabelHeight()
        {
            using (Graphics g = this.CreateGraphics())
            {
                SizeF size = g.MeasureString("0123456789%", this.Font);
                _labelsHeight = size.Height;
                this.OnTimeRectangleChanged(EventArgs.Empty);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // The gap wanted between labels is one line of the new font.
            _stepsSpacing = this.Font.Height;
            base.OnFontChanged(e);
            UpdateLabelHeight();
        }

        [Description("Indicates whether the maximum value of the scale is calculated"
            + " with the visible reservations.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool AutoScaleUpdate
        {
            get
            {
                return _updateScale;
            }
            // The step unit is invalidated and the control repainted even when the value does not
            // change.
            set
            {
                if (_updateScale != value)
                {
                    _updateScale = value;
                }
                SetFlag(FlagStepUnitValid, false);
                this.InternalInvalidate();
            }
        }

        [Description("Indicates if the resource is a material.")]
        [Category("Appearance")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool IsMaterialResource
        {
            get
            {
                return _isMaterialResource;
            }
            // Material resources get plain-number labels and a step unit of at least 1 instead of
            // percentages.
            set
            {
                if (_isMaterialResource != value)
                {
                    _isMaterialResource = value;
                    SetFlag(FlagStepUnitValid, false);
                    this.InternalInvalidate();
                }
            }
        }

        [Description("The maximum value for the scale when AutoScaleUpdate is false.")]
        [Category("Appearance")]
        [DefaultValue(24)]
        [Localizable(true)]
        public int MaxScaleValue
        {
            get
            {
                return _maxScaleValue;
            }
            // Used as the scale maximum only when AutoScaleUpdate is false and the value is
            // positive; otherwise the maximum comes from the reservation data.
            set
            {
                if (_maxScaleValue != value)
                {
                    _maxScaleValue = value;
                    SetFlag(FlagStepUnitValid, false);
                    this.InternalInvalidate();
                }
            }
        }

        /// <summary>
        /// Adds the two grids that ResetTimeGrids restores: a default time grid followed by a
        /// working-times grid.
        /// </summary>
        protected virtual void CreateDefaultGrids()
        {
            TimeGrid g = new DefaultTimeGrid();
            this.TimeGrids.Add(g);
            g = new WorkingTimesGrid();
            this.TimeGrids.Add(g);
        }

        [Description("The collection of vertical grids.")]
        [Category("Appearance")]
        [Editor(typeof(TimeGridCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public TimeGridCollection TimeGrids
        {
            get
            {
                return _grids;
            }
        }

        /// <summary>
        /// Designer serialization hook found by name: the grid collection is written only after
        /// some grid changed.
        /// </summary>
        internal bool ShouldSerializeTimeGrids()
        {
            return _gridsModified;
        }

        internal void ResetGridsModified()
        {
            _gridsModified = false;
        }

        internal bool IsGridsModified()
        {
            return _gridsModified;
        }

        /// <summary>
        /// Copies the grids out before clearing so they can be disposed after removal; only grids
        /// with a site, which a designer created, are disposed. The modified flag is reset last so
        /// the recreated defaults do not count as a change.
        /// </summary>
        internal void ResetTimeGrids()
        {
            TimeGrid[] toDispose = new TimeGrid[this.TimeGrids.Count];
            this.TimeGrids.CopyTo(toDispose, 0);
            this.TimeGrids.Clear();
            foreach (TimeGrid g in toDispose)
            {
                if (g.Site != null)
                {
                    g.Dispose();
                }
            }
            _grids.Clear();
            CreateDefaultGrids();
            _gridsModified = false;
        }

        /// <summary>
        /// Marks the collection as differing from the defaults before the base handling of the
        /// change.
        /// </summary>
        internal override void TimeGridChanged(TimeGrid grid)
        {
            _gridsModified = true;
            base.TimeGridChanged(grid);
        }

        [Description("The collection of date indicators.")]
        [Category("Appearance")]
        [Editor(typeof(DateIndicatorCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility
            (DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public DateIndicatorCollection DateIndicators
        {
            get
            {
                return _timeIndicators;
            }
        }

        /// <summary>
        /// Date indicators are serialized only when there are any; ResetDateIndicators empties the
        /// collection.
        /// </summary>
        internal bool ShouldSerializeDateIndicators()
        {
            return (this.DateIndicators.Count != 0);
        }

        internal void ResetDateIndicators()
        {
            this.DateIndicators.Clear();
        }

        /// <summary>
        /// Converts to HSB and lowers the fourth element, which this code treats as luminosity:
        /// above 0.5 it is divided by 1.4, otherwise by 1.6, so 0.8 becomes about 0.57 and 0.4
        /// becomes 0.25. Used for bar outlines and the hatch colour.
        /// </summary>
        static Color GetDarkerColor(Color c)
        {
            float[] hsb = drawing.HSBColor.ColortoHSB(c,null);
            float luminosity = hsb[3];
            if (luminosity > 0.5)
            {
                hsb[3] = (float)Math.Min(1, luminosity/1.4);
            }
            else
            {
                hsb[3] = (float)Math.Min(1, luminosity/1.6);
            }
            return Color.FromArgb(drawing.HSBColor.HSBtoRGB(hsb));
        }

        /// <summary>
        /// Builds the load step function by folding each reservation's activity span and units into
        /// an initially empty point list.
        /// </summary>
        static DoublePoints GetDoublePoints(System.Collections.ICollection reservations)
        {
            DoublePoints points = new DoublePoints(0);
            foreach (IReservation res in reservations)
            {
                IActivity a = res.Activity;
                AddActivity(points, a, res.Units);                
            }
            return points;
        }

        /// <summary>
        /// Adds units over [start, end) of an activity to a step function kept sorted by time,
        /// where each point's Y holds from its X to the next point and the level after the last
        /// point is taken as zero. Zero-length activities change nothing. Example: (0,1),(10,0)
        /// plus 2 units over [5,15) raises the point at 10 to 2, inserts (5,3) because the level
        /// before 5 was 1, and appends (15,0).
        /// </summary>
        static void AddActivity(DoublePoints points, IActivity activity,float units)
        {
            long st = activity.StartTime.Ticks;
            long et = activity.EndTime.Ticks;
            if (st == et)
                return;
            int r = points.Size();
            // First span: a rise at start and a drop back to zero at end.
            if (r == 0)
            {
                points.Add(st, units);
                points.Add(et, 0);
                return;
            }

            // One pass adds units to every existing point inside the span and finds stIdx, the
            // first point at or after start, and etIdx, the first point at or after end; -1 means
            // there is none.
            int stIdx = -1;
            int etIdx = -1;
            for (int j = 0; j < r; j++)
            {
                double a = points.GetX(j);
                double b = points.GetY(j);
                if (st <= a && a < et)
                {
                    points.SetY(j, b + units);
                }
                if (st <= a && stIdx == -1)
                {
                    stIdx = j;
                }
                if (et <= a && etIdx == -1)
                {
                    etIdx = j;
                }
            }

            // Every point lies before start, so the span sits after the current end where the
            // level is zero and is appended as its own rise and drop.
            if (stIdx == -1)
            {
                points.Add(st, units);
                points.Add(et, 0);
                return;
            }

            // No point exactly at start: one is inserted whose level is the level just before
            // start plus units, and the insertion shifts the end index by one.
            if (st != points.GetX(stIdx))
            {
                double value = units;
                if (stIdx > 0)
                {
                    value += points.GetY(stIdx - 1);
                }
                InsertPoint(points, stIdx, st, value);
                if (etIdx >= 0)
                {
                       etIdx++;
                }
            }

            // No point at or after end: the span runs past the last point, so a drop to zero is
            // appended at end.
            if (etIdx == -1)
            {
                points.Add(et, 0);
                return;
            }
            
            // No point exactly at end: one is inserted there that restores the level outside the
            // span, the raised level just before it minus units.
            if (et != points.GetX(etIdx))
            {
                InsertPoint(points, etIdx, et, points.GetY(etIdx - 1) - units);
            }
        }

        /// <summary>
        /// Inserts one point at index i, shifting the later points up.
        /// </summary>
        static void InsertPoint(DoublePoints points, int i, double x, double y)
        {
            points.Add(i, new double[]{x}, new double[]{y}, 1);
        }

        /// <summary>
        /// Returns the scale maximum as a whole number of units. A positive MaxScaleValue wins when
        /// AutoScaleUpdate is off; with AutoScaleUpdate on the peak of the visible load is used,
        /// otherwise the peak over all the resource's reservations. The peak is at least 1 and a
        /// fractional peak rounds up, so 2.3 gives 3.
        /// </summary>
        int GetChartRows()
        {
            if (!_updateScale && _maxScaleValue > 0)
            {
                return _maxScaleValue;
            }

            DoublePoints l;
            if (_updateScale)
            {
                l = _chartPoints;
            }
            else if (_res != null)
            {
                l = GetDoublePoints(_res.Reservations);
            }
            else
            {
                l = null;
            }

            double maxY = 1.0f;
            if (l != null)
            {
                double[] ys = l.GetYValues();
                for (int i = 0; i < ys.Length; i++)
                {
                    if (ys[i] > maxY)
                    {
                        maxY = ys[i];
                    }
                }
            }

            if (maxY != System.Math.Floor(maxY))
            {
                maxY = System.Math.Floor(maxY) + 1;
            }
            return (int)maxY;
        }

        /// <summary>
        /// Returns the exponent of the power of the base at or below the unit, floor(log_base
        /// |unit|), with a small fudge so exact powers whose logarithm lands just under an integer
        /// still count: 100 gives 2 and 0.5 gives -1.
        /// </summary>
        static double GetUnitPrecision(double unit, double precisionBase)
        {
            const double fudge = 1e-06;
            return System.Math.Floor((System.Math.Log(System.Math.Abs(unit)) 
                                      / System.Math.Log(precisionBase))
                                     + fudge);
        }

        double GetPrecisionBase()
        {
            return 10;
        }

        /// <summary>
        /// Chooses the value between two scale labels. The raw step spreads nbStep units over the
        /// gaps between the labels that fit in scaleHeight; with base 10, a raw step above twice
        /// its power of ten becomes 5 or 10 times that power. Example: nbStep 3, height 200, label
        /// height 15 and spacing 15 fit round(200 / 30) = 7 labels, giving raw step 3 / 6 = 0.5
        /// with power 0.1, kept as 5 times 0.1.
        /// </summary>
        protected double ComputeStepUnit(Graphics g, int nbStep,
                                         int scaleHeight)
        {
            const int MAX_STEP_COUNT_THRES = 2;
            if (_stepsSpacing == 0)
            {
                _stepsSpacing = this.Font.Height;
            }
            int maxStepCount = GetMaxStepCount(scaleHeight, _stepsSpacing);
            double v = (double)nbStep / ((double)maxStepCount - 1);

            double precisionBase = GetPrecisionBase();
            double p = GetUnitPrecision(v, precisionBase);
            double prec = System.Math.Pow(precisionBase, p);
            // Each pass either settles on 5 times the current power or moves to the next power of
            // ten, which ends the loop because no value exceeds twice itself; a raw step up to
            // twice its power is left for UpdateInformation to round.
            if (precisionBase == 10)
                for (; v > 2*prec;)
                {
                    if (v <= 5 * prec)
                    {
                        v = 5 * prec;
                        break;
                    }
                    p = p + 1;
                    prec = System.Math.Pow(precisionBase, p);
                    v = prec;
                }

            // An unchanged step is returned at once.
            if (v == _stepUnit)
                return v;

            // st is the number of labels the chosen step would need. If more than fit, a first
            // computation coarsens the step by the overflow ratio to 2 times, 5 times or the ratio
            // rounded up times the power, while later computations keep the previous step.
            int st = (int)System.Math.Floor(nbStep / v) + 1;
            
            maxStepCount = GetMaxStepCount(scaleHeight, _stepsSpacing);
            if (st > maxStepCount)
            {
                if (_stepUnit == 0)
                {
                    double vv = (double)st / maxStepCount;
                    if (vv <= MAX_STEP_COUNT_THRES)
                    {
                        v = MAX_STEP_COUNT_THRES * prec;
                    }
                    else if (vv <= 5)
                    {
                        v = 5 * prec;
                    }
                    else
                    {
                        v = System.Math.Ceiling(vv) * prec;
                    }
                }
                else
                { 
                    v = _stepUnit;
                }
            }

            return v;
        }

        /// <summary>
        /// Number of labels that fit in scaleHeight when each takes its own height plus the
        /// spacing, never fewer than 2 so the division by count minus one in ComputeStepUnit stays
        /// defined.
        /// </summary>
        int GetMaxStepCount(int scaleHeight, int stepsSpacing)
        {
            return (int)System.Math.Max(System.Math.Round(
                                (double)scaleHeight / (_labelsHeight
                                                       + stepsSpacing)), 2);
        }

        /// <summary>
        /// Recomputes the scale only when the maximum changed or the step-unit flag was cleared.
        /// The step is rounded to no decimals above 1, one above 0.1 and two otherwise, with 0.05
        /// replacing a zero result and 1 as the minimum for material resources.
        /// </summary>
        void UpdateInformation(Graphics g)
        {
            int cr = GetChartRows();
            if (_chartRows == cr && GetFlag(FlagStepUnitValid))
            {
                return;
            }
            _chartRows = cr;
            SetFlag(FlagStepUnitValid, true);
            _stepUnit = ComputeStepUnit(g, cr,
                                        this.TimeRectangle.Height);
            _stepUnit = System.Math.Round(_stepUnit, _stepUnit > 1
                                                     ? 
                                                     0
                                                     : _stepUnit > 0.1
                                                       ? 
                                                       1
                                                       : 2);
            if (_stepUnit == 0)
            {
                _stepUnit = 0.05;
            }
            if (_isMaterialResource && _stepUnit < 1)
            {
                _stepUnit = 1;
            }
            // Steps needed to reach the maximum, rounded up, plus one for the zero label: maximum
            // 3 with step 0.5 gives 6 steps and 7 labels, 0% to 300%.
            _nbStep = (int)(cr / _stepUnit);
            if (_nbStep * _stepUnit < cr)
            {
                _nbStep++;
            }
            _nbStep++;
            _scaleLabels = new string[_nbStep];
            for (int i = 0; i < _nbStep; i++)
            {
                _scaleLabels[i] = ComputeScaleLabel((float)(i * _stepUnit));
            }
        }

        /// <summary>
        /// Formats a scale value with the current culture: times 100 with a percent sign by
        /// default, so 0.5 gives 50%, or as a plain number for material resources.
        /// </summary>
        protected virtual string ComputeScaleLabel(float value)
        {
            if (!_isMaterialResource)
            {
                return (value*100).ToString(CultureInfo.CurrentCulture) + '%';
            }
            else
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The load is built only from reservations in the visible interval, from the first visible
        /// time to the time at the chart's right edge. UpdateInformation must run after
        /// _chartPoints is set, since autoscaling reads it, and before painting, since grid, bars
        /// and scale all use the step count and unit.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Cleared first so a missing time line or resource leaves no chart from an earlier
            // paint.
            _chartPoints = null;

            IResource res = this.Resource;
            if (this.TimeLine != null)
            {
                DateTime last = this.TimeLine.GetTime(
                    this.TimeLine.FirstVisibleTime,
                    this.TimeRectangle.Width);
                DateTimeInterval interval = new DateTimeInterval(
                    this.TimeLine.FirstVisibleTime, last);
                if (res != null)
                {
                    _chartPoints = GetDoublePoints(res.GetReservations(interval));
                }
            }
            UpdateInformation(g);
            // Chart parts are clipped to the time rectangle and the previous clip is restored even
            // if painting throws; time grids marked to show on top are painted after the bars.
            Region r = g.Clip;
            g.IntersectClip(TimeRectangle);
            try
            {
                PaintHorizontalGrid(g);
                PaintGrids(g, false);
                PaintChart(g);
                PaintGrids(g, true);
                PaintDateIndicators(g);
            }
            finally
            {
                g.Clip = r;
            }
            Pen p = new Pen(this.ForeColor);
            try
            {
                Rectangle rect = this.TimeRectangle;
                // In left-to-right layout the border moves one pixel left, towards the scale.
                if (this.RightToLeft != RightToLeft.Yes) rect.X--;
                g.DrawRectangle(p, rect);
            }
            finally
            {
                p.Dispose();
            }
            // The scale is painted after the clip is restored because it lies outside the time
            // rectangle.
            PaintScale(g);
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws a 3-pixel tick and a label for each scale value, spaced evenly up the time
        /// rectangle's height so label i sits at Bottom - i * height / (labels - 1), on the same
        /// heights as the horizontal grid lines. Labels are centred vertically on their tick and
        /// set on the side away from the chart; when the area is shorter than one label only the
        /// top label is drawn.
        /// </summary>
        protected virtual void PaintScale(Graphics g)
        {
            if (_scaleLabels == null)
            {
                return;
            }
            Rectangle tr = this.TimeRectangle;
            Rectangle r = new Rectangle(this.ScaleBBox.X, tr.Y,
                                        this.ScaleBBox.Width, tr.Height);
            Pen p = new Pen(this.ForeColor);
            Brush b = new SolidBrush(this.ForeColor);
            StringFormat f = new StringFormat();
            try
            {
                bool ltr = this.RightToLeft == RightToLeft.No;
                if (!ltr)
                {
                    f.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                }
                int x = ltr ? (r.Right - 1) : r.Left;
                int markLeft = x + (ltr ? -3 : 3);
                float nstep = (float)r.Height / (float)(_scaleLabels.Length - 1);
                float maxlength = 0;
                for (int i = r.Height < _labelsHeight ? 
                            _scaleLabels.Length - 1 : 0; i < _scaleLabels.Length; i++)
                {
                    float py = r.Bottom - (i * nstep);
                    g.DrawLine(p, markLeft, py, x, py);
                    py = py - _labelsHeight / 2;
                    float px = markLeft;
                    SizeF computedSize = g.MeasureString(_scaleLabels[i],
                                                         this.Font);
                    maxlength = System.Math.Max(maxlength, computedSize.Width);
                    if (ltr)
                    {
                        px -= computedSize.Width;
                    }
                    else
                    {
                        px += computedSize.Width;
                    }
                    g.DrawString(_scaleLabels[i], this.Font, b, px, py, f);
                }
                // The rest of the scale column, minus 10-pixel margins and the widest label, goes
                // to the resource information box; in right-to-left layout the labels are on its
                // left, so the box is moved past them.
                if (_res != null)
                {
                    Rectangle rect = _scaleBBox;
                    const int halfMargin = 10;
                    rect.Width -= ((int)(maxlength + 2 * halfMargin));
                    rect.Height -= 2 * halfMargin;
                    rect.X += halfMargin;
                    rect.Y += halfMargin;

                    if (!ltr)
                    {
                        rect.X += (int)maxlength;
                    }

                    PaintResourceInformation(g, p, rect);
                }
            }
            finally
            {
                f.Dispose();
                b.Dispose();
                p.Dispose();
            }
        }

        /// <summary>
        /// Draws a framed box centred in rect with the resource name, trimmed with an ellipsis,
        /// and, if there is room, a legend of two swatches: solid chart colour for allocated load
        /// and hatched darker colour for over-allocated load, matching the fills in PaintChart.
        /// Nothing is drawn when the name line, text height plus 10 pixels, does not fit or the
        /// area is under 10 pixels wide.
        /// </summary>
        private void PaintResourceInformation(Graphics g,
                                              Pen pen, Rectangle rect)
        {
            SizeF sizename = g.MeasureString(_res.Name, this.Font);
            float height1 = sizename.Height + 10; // pixels
            if (height1 > rect.Height || 10 > rect.Width)
            {
                return; // resource name does not fit
            }
            string overalloc = GanttResourceManager.GetString
                ("LoadChart.overallocated");
            string alloc = GanttResourceManager.GetString("LoadChart.allocated");
            SizeF sizeoveralloc = g.MeasureString(overalloc, this.Font);
            SizeF sizealloc = g.MeasureString(alloc, this.Font);

            // Swatch side is the taller of the two legend texts; the legend width is a 25-pixel
            // indent, the swatch, two 5-pixel gaps and the wider text.
            float unicol2 = System.Math.Max(sizeoveralloc.Height,
                                            sizealloc.Height);
            float unicol = 25 // unicol x
                           + unicol2 + 5
                           + System.Math.Max(sizeoveralloc.Width,
                                             sizealloc.Width) + 5;
            // height of the two unicol
            float height2 = unicol2 + 5 + unicol2 + 5;
            // true if we have enough space to display unicol
            bool displayunicol = false;
            float width1 = sizename.Width + 10;
            float height = height1;
            float width = width1;
            // first we check if we have space to display unicol
            if (rect.Width >= unicol && rect.Height >= height1 + height2)
            {
                // we have enough space to display the two indicators
                displayunicol = true;
                height = height1 + height2;
                width = System.Math.Max(width1, unicol);
            }
            else
            {
                height = height1;
                width = width1;
            }
            // adjust the rect to space available
            width = System.Math.Min(rect.Width, width);
            // The box is centred in the available area; its height needs no clamp because each
            // chosen height was checked to fit.
            Rectangle toDraw = new Rectangle((int)(rect.X + (rect.Width - width) / 2),
                                             (int)(rect.Y + (rect.Height - height) / 2),
                                             (int)width, (int)height);
            g.DrawRectangle(pen, toDraw);
            // compute the text direction for the unicol
            bool ltr = (this.RightToLeft == RightToLeft.No);
            Brush b = new SolidBrush(this.ForeColor);
            StringFormat stringsName = new StringFormat();
            if (!ltr)
            {
                stringsName.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            stringsName.FormatFlags |= StringFormatFlags.NoWrap;
            try
            {
                RectangleF r = new RectangleF(toDraw.X + 5, toDraw.Y + 5,
                                              toDraw.Width - 10 + 1,
                                              sizename.Height);
                stringsName.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(_res.Name, this.Font, b, r, stringsName);
                if (displayunicol)
                {
                    Brush bch = new SolidBrush(this.ChartColor);
                    Color darkerC = GetDarkerColor(this.ChartColor);
                    Pen pench = new Pen(darkerC);
                    Brush bchalloc
                        = new System.Drawing.Drawing2D.HatchBrush(
                            System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal,
                            darkerC, this.ChartColor);
                    try
                    {
                        r = toDraw;
                        // In right-to-left layout the swatches sit 25 pixels from the right edge
                        // and their texts are drawn right-to-left, 5 pixels before them.
                        float x = ltr ? (r.X + 25) : (r.Right - (25 + unicol2));
                        float y = toDraw.Y + height1;
                        g.FillRectangle(bch, x, y, unicol2, unicol2);
                        // draw the rect alloc
                        g.DrawRectangle(pench, x, y, unicol2, unicol2);
                        // draw the rect overallocated
                        y = toDraw.Y + height1 + 5 + unicol2;
                        g.FillRectangle(bchalloc, x, y, unicol2, unicol2);
                        g.DrawRectangle(pench, x, y, unicol2, unicol2);
                        float tx = ltr ? (x + unicol2 + 5) : (x - 5);
                        g.DrawString(overalloc, this.Font, b, tx, y, stringsName);
                        // draw the text alloc
                        y = toDraw.Y + height1;
                        g.DrawString(alloc, this.Font, b, tx, y, stringsName);
                    }
                    finally
                    {
                        bch.Dispose();
                        bchalloc.Dispose();
                        pench.Dispose();
                    }
                }
            }
            finally
            {
                stringsName.Dispose();
                b.Dispose();
            }
        }

        /// <summary>
        /// Draws _nbStep lines from the top of the time rectangle, spaced by height / (_nbStep - 1)
        /// so they land on the scale ticks. The pen's dash style follows GridLineStyle, and Solid
        /// keeps the pen's default.
        /// </summary>
        protected virtual void PaintHorizontalGrid(Graphics g)
        {
            Rectangle rect = this.TimeRectangle;
            if (rect.Height <= 0 || _gridLineStyle == GridLineStyle.None)
            {
                return;
            }
            int startPoint = 0;
            Pen p = new Pen(_gridLineColor);
            switch (_gridLineStyle)
            {
                case GridLineStyle.DotLine:
                {
                    p.DashStyle = DashStyle.Dot;
                    break;
                }

                case GridLineStyle.LineDotLine:
                {
                    p.DashStyle = DashStyle.DashDot;
                    break;
                }

                case GridLineStyle.LineDotDotLine:
                {
                    p.DashStyle = DashStyle.DashDotDot;
                    break;
                }

                case GridLineStyle.DashLine:
                {
                    p.DashStyle = DashStyle.Dash;
                    break;
                }
            }
            // Computes the length of the gridPattern
            int gridPattern = 0;
            // Length of one dash pattern, the sum of its dash and gap entries; zero for solid
            // lines.
            if (p.DashStyle != DashStyle.Solid)
            {
                foreach(float l in p.DashPattern)
                {
                    float f = l;
                    gridPattern += (int)f;
                }
            }
            if (gridPattern != 0)
            {
                // Computes the grid offset according to the reference
                // time so that the dash pattern stays aligned.
                double position = -this.GetLocation(this.ReferenceDate);

                // Wraps the offset into [0, gridPattern) so the dash phase follows the reference
                // date: with a pattern of length 4, position 10 gives 2 and position -10 gives -2,
                // wrapped to 2.
                startPoint = ((int) System.Math.Floor(position)) % gridPattern;
                if (startPoint < 0)
                {
                    startPoint = gridPattern + startPoint;
                }
            }

            // Paints horizontal lines for rows.
            float nstep = (float) rect.Height / (float) (_nbStep - 1);
            try
            {
                for (int y = 0; y < _nbStep; y++)
                {
                    float py = rect.Y + (y * nstep);
                    g.DrawLine(p, rect.X - startPoint, py, rect.X + rect.Width,
                               py);
                }
            }
            finally
            {
                p.Dispose();
            }
        }

        /// <summary>
        /// Draws the step function as bars: each point closes a bar from the previous point's time
        /// to its own at the previous level, solid when that level is at most MaxUnits and hatched
        /// above it. maxHeight is pixels per unit, height / ((_nbStep - 1) * _stepUnit): 180 pixels
        /// with 7 labels of 0.5 gives 60, so a load of 1.5 stands 90 pixels tall.
        /// </summary>
        protected virtual void PaintChart(Graphics g)
        {
            if (_chartPoints == null)
            {
                return;
            }
            if (TimeRectangle.Height <= 0)
            {
                return;
            }
            Brush ch = new SolidBrush(this.ChartColor);
            Color darkerC = GetDarkerColor(this.ChartColor);
            Pen ench = new Pen(darkerC);
            Brush bchalloc = new System.Drawing.Drawing2D.HatchBrush(
                System.Drawing.Drawing2D.
                   HatchStyle.LightDownwardDiagonal,
                darkerC, this.ChartColor);
            Pen pmax = new Pen(this._maxLineColor);
            pmax.DashStyle = ench.DashStyle;
            try
            {
                // Resource is not null here, since OnPaint builds _chartPoints only after a
                // resource was found.
                float res = this.Resource.MaxUnits;
                Rectangle ctRect = this.TimeRectangle;
                double[] x = _chartPoints.GetXValues();
                _chartPoints.GetYValues();
                DateTime start = this.TimeLine.FirstVisibleTime;
                // prevY starts at zero, so the span before the first point gets no fill and no top
                // edge.
                double prevY = 0;
                int prevPos = ctRect.X +
                              (int)this.TimeLine.GetUnits(start, this.TimeLine.FirstVisibleTime);
                float maxHeight = (float)this.TimeRectangle.Height / 
                    ((_nbStep - 1) * (float)_stepUnit);
                bool ltr = RightToLeft == RightToLeft.No;
                for (int i = 0; i < _chartPoints.Count; i++)
                {
                    // the width of the rectangle
                    DateTime d = new DateTime((long)x[i]);
                    // pos is the bar's width in pixels from the previous point to this one; the
                    // part left of the chart is cut off, so a bar starting before the visible
                    // interval begins at the edge.
                    int pos = ctRect.X + (int)this.TimeLine.GetUnits(start, d)
                               - prevPos;
                    if (prevPos < ctRect.X)
                    {
                        pos -= (ctRect.X - prevPos);
                        prevPos = ctRect.X;
                    }
                    // Zero or negative widths draw nothing but the level still advances; in
                    // right-to-left layout the bar is mirrored from the right edge.
                    if (pos > 0)
                    {
                        // the x coordinate of the rectangle
                        int posx = ltr ? prevPos : (ctRect.Right - prevPos - pos);
                        // the height of the rectangle
                        float sizerect = maxHeight * (float)prevY;
                        // the y coordinate of the rectangle (0 is at the bottom!)
                        float ry = ctRect.Bottom - sizerect;
                        if (sizerect > 0)
                        {
                            g.FillRectangle(prevY <= res ? ch : bchalloc,
                                            posx, ry,
                                            pos - 0, sizerect);
                        }
                        if (prevY > 0)
                        {
                            g.DrawLine(ench, posx, ry, posx + pos - 1, ry);
                        }
                        // Vertical edge at the bar's trailing side, from this point's new level to
                        // the bar's top.
                        float ty = (float)(ctRect.Bottom - (maxHeight *
                                                    _chartPoints.GetY(i)));
                        int ex = ltr ? posx + pos - 1 : posx;
                        g.DrawLine(ench, ex, ty, ex, ry);
                    }
                    prevPos += pos;
                    prevY = _chartPoints.GetY(i);
                }
                // draw the max line
                float myHeight2 = this.TimeRectangle.Bottom -
                                  (float)(this.Resource.MaxUnits) * maxHeight;
                // Drawn twice, one pixel apart, for a two-pixel line at the MaxUnits level on the
                // same scale as the bars.
                g.DrawLine(pmax, this.TimeRectangle.X, myHeight2,
                           this.TimeRectangle.Right, myHeight2);
                myHeight2 = myHeight2 + 1;
                g.DrawLine(pmax, this.TimeRectangle.X, myHeight2,
                           this.TimeRectangle.Right, myHeight2);
            }
            finally
            {
                ch.Dispose();
                bchalloc.Dispose();
                ench.Dispose();
                pmax.Dispose();
            }
        }

        /// <summary>
        /// Each indicator paints itself under a clip to the time rectangle; an empty rectangle
        /// skips painting and the previous clip is restored afterwards.
        /// </summary>
        void PaintDateIndicators(Graphics g)
        {
            if (this.DateIndicators.Count != 0)
            {
                Region r = g.Clip;
                RectangleF clip = this.TimeRectangle;
                if (clip.Height == 0 || clip.Width == 0)
                {
                    return;
                }
                g.IntersectClip(clip);
                try
                {
                    foreach (DateIndicator indicator in this.DateIndicators)
                    {
                        indicator.Paint(g, clip);
                    }
                }
                finally
                {
                    g.Clip = r;
                }
            }
        }

        /// <summary>
        /// Time grids are painted in two passes, those below the bars with showOnTop false and
        /// those above with true.
        /// </summary>
        void PaintGrids(Graphics g, bool showOnTop)
        {
            RectangleF r = this.TimeRectangle;
            _grids.Paint(g, r, showOnTop);
        }

        /// <summary>
        /// Growable list of (x, y) pairs in two parallel arrays with a separate count; arrays may
        /// be longer than Count, and entries past it are spare capacity. Growth is to the exact new
        /// size, and AddActivity uses index insertion to keep points ordered by x.
        /// </summary>
        class DoublePoints
        {
            /// <summary>
            /// Shared empty array marking a list with no storage yet; the array Add replaces it
            /// instead of growing it.
            /// </summary>
            static double[] NULL_ARRAY = new double[0];
            static double COORD_EPSILON = 1E-06;

            int _count;
            double[] _xValues;
            double[] _yValues;

            public int Count
            {
                get
                {
                    return _count;
                }
            }

            /// <summary>
            /// Returns the backing array itself, not a copy, including any spare capacity.
            /// </summary>
            public double[] XValues
            {
                get
                {
                    return _xValues;
                }
            }

            public double[] YValues
            {
                get
                {
                    return _yValues;
                }
            }

            public DoublePoints()
                : this(0, NULL_ARRAY, NULL_ARRAY)
            {
            }

            /// <summary>
            /// Wraps the given arrays without copying; count says how many leading entries are in
            /// use.
            /// </summary>
            public DoublePoints(int count, double[] xValues, double[] yValues)
            {
                _xValues = xValues;
                _yValues = yValues;
                _count = count;
            }

            /// <summary>
            /// count is the initial capacity; the list starts empty.
            /// </summary>
            public DoublePoints(int count)
            {
                _count = 0;
                _xValues = new double[count];
                _yValues = new double[count];
            }

            public DoublePoints(double x, double y)
                : this(1)
            {
                Add(x, y);
            }

            /// <summary>
            /// Stores into spare capacity when there is any, otherwise goes through the array Add,
            /// which grows both arrays to exactly one more entry.
            /// </summary>
            public virtual void Add(double x, double y)
            {
                if ((_xValues.Length == _count) || (_yValues.Length == _count))
                {
                    // We let this call check for the correct dimensions
                    Add(new double[] {
                                         x
                                     }, new double[] {
                                                         y
                                                     }, 1);
                }
                else
                {
                    _xValues[_count] = x;
                    _yValues[_count++] = y;
                }
            }

            /// <summary>
            /// Appends x and y after the used entries, growing each array to exactly _count + count
            /// when too short; a list still on the shared empty array gets fresh arrays of size
            /// count.
            /// </summary>
            public virtual void Add(double[] x, double[] y, int count)
            {
                int newsize = _count + count;
                if (_xValues != NULL_ARRAY)
                {
                    if (newsize > _xValues.Length)
                    {
                        double[] newX = new double[newsize];
                        _xValues.CopyTo(newX, 0);
                        _xValues = newX;
                    }
                    if (newsize > _yValues.Length)
                    {
                        double[] newY = new double[newsize];
                        _yValues.CopyTo(newY, 0);
                        _yValues = newY;
                    }
                }
                else
                {
                    _xValues = new double[count];
                    _yValues = new double[count];
                }
                x.CopyTo(_xValues, _count);
                y.CopyTo(_yValues, _count);
                _count = newsize;
            }

            /// <summary>
            /// Inserts count points before insertIdx, which may range from 0 to Count, where it
            /// becomes an append; other indexes throw. The old values are copied aside first, so
            /// the prefix needs copying only when the arrays are reallocated, then the new points
            /// and the shifted tail are written.
            /// </summary>
            public virtual void Add(int insertIdx, double[] x, double[] y, int count)
            {
                if ((insertIdx < 0) || (insertIdx > _count))
                {
                    throw new IndexOutOfRangeException
                        ("Insertion index out of bounds");
                }
                if (insertIdx == _count)
                {
                    Add(x, y, count);
                    return;
                }

                int newsize = _count + count;
                double[] oldX = new double[_count];
                _xValues.CopyTo(oldX, 0);
                if (newsize > _xValues.Length)
                {
                    _xValues = new double[newsize];
                    if (insertIdx > 0)
                    {
                        for (int i = 0; i < insertIdx; i++)
                        {
                            _xValues[i] = oldX[i];
                        }
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    _xValues[insertIdx + i] = x[i];
                }
                for (int i = 0; i < _count - insertIdx; i++)
                {
                    _xValues[insertIdx + count + i] = oldX[insertIdx + i];
                }

                double[] oldY = new double[_count];
                _yValues.CopyTo(oldY, 0);
                if (newsize > _yValues.Length)
                {
                    _yValues = new double[newsize];
                    if (insertIdx > 0)
                    {
                        for (int i = 0; i < insertIdx; i++)
                        {
                            _yValues[i] = oldY[i];
                        }
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    _yValues[insertIdx + i] = y[i];
                }
                for (int i = 0; i < _count - insertIdx; i++)
                {
                    _yValues[insertIdx + count + i] = oldY[insertIdx + i];
                }
                _count = newsize;
            }

            /// <summary>
            /// Removes count points from start by moving the tail down; count must be positive and
            /// start + count must not pass Count. Array entries past the new count keep their old
            /// values.
            /// </summary>
            public virtual void Remove(int start, int count)
            {
                if (count <= 0)
                {
                    throw new IndexOutOfRangeException
                        ("count must be strictly positive");
                }
                int end = start + count;
                int n = _count - end;
                if (n < 0)
                {
                    throw new IndexOutOfRangeException
                        ("Points out of bounds");
                }
                if (n > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        _xValues[start + i] = _xValues[end + i];
                        _yValues[start + i] = _yValues[end + i];
                    }
                }
                _count -= count;
            }

            public void Add(DoublePoints pts)
            {
                Add(pts.XValues, pts.YValues, pts.Count);
            }

            public double GetX(int i)
            {
                return _xValues[i];
            }

            /// <summary>
            /// Rounded to int with ToInt's tolerance.
            /// </summary>
            public int GetXFloor(int i)
            {
                return ToInt(_xValues[i]);
            }

            public double GetY(int i)
            {
                return _yValues[i];
            }

            public int GetYFloor(int i)
            {
                return ToInt(_yValues[i]);
            }

            public void SetX(int i, double x)
            {
                _xValues[i] = x;
            }

            public void SetY(int i, double y)
            {
                _yValues[i] = y;
            }

            public void Set(int idx, double x, double y)
            {
                _xValues[idx] = x;
                _yValues[idx] = y;
            }

            public int Size()
            {
                return _count;
            }

            public double[] GetXValues()
            {
                return _xValues;
            }

            public double[] GetYValues()
            {
                return _yValues;
            }

            /// <summary>
            /// Changes the used count without touching the arrays; it may not exceed the capacity,
            /// and shrinking leaves old values in the arrays.
            /// </summary>
            public virtual void SetSize(int count)
            {
                if (count > _xValues.Length)
                {
                    throw new IndexOutOfRangeException
                        ("Number of points cannot exceed" 
                         + " available space");
                }
                _count = count;
            }

            /// <summary>
            /// Empties the list while keeping its capacity.
            /// </summary>
            public virtual void Reset()
            {
                SetSize(0);
            }

            /// <summary>
            /// Formats as [(x,y), (x,y)] and adds a line break after the separator following the
            /// points at indexes 16, 32 and so on.
            /// </summary>
            public override string ToString()
            {
                StringBuilder b = new StringBuilder(_count);
                b.Append('[');
                for (int i = 0; i < _count; i++)
                {
                    b.Append('(');
                    b.Append(_xValues[i]);
                    b.Append(',');
                    b.Append(_yValues[i]);
                    b.Append(')');
                    if (i != _count - 1)
                    {
                        b.Append(", ");
                    }
                    if ((i % 16) == 0 && i > 0)
                    {
                        b.Append('\n');
                    }
                }
                b.Append(']');
                return b.ToString();
            }

            /// <summary>
            /// Converts a coordinate to int with a 1e-6 tolerance: non-negative values are nudged
            /// up and truncated, so 2.9999995 gives 3, and negative values are nudged down and
            /// floored, so -0.5 gives -1.
            /// </summary>
            public static int ToInt(double coord)
            {
                return (coord < 0) ?
                    (int)System.Math.Floor(coord - COORD_EPSILON) :
                    ((int)(coord + COORD_EPSILON));
            }
        } // end DoublePoints
    }
}
