using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using ILOG.Views.Windows.Forms;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{

    /// <summary>
    /// Provides a chart with a gantt sheet on the right and a mark
    /// and date region on the top.
    /// </summary>
    [ToolboxItem(typeof(WinToolboxItem))]
    [Designer("ILOG.Views.Gantt.Windows.Forms.Design.ScrollGanttSheetDesigner")]
    [DefaultEvent("GanttSheetClick"),
    LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
    DefaultProperty("RowController")]
    public abstract class ScrollGanttSheet : Panel, ITimeScrollable, ITimeLine, ISupportInitialize
    {
        /// <summary>
        /// The chart owns both child controls: it creates them in the constructor and disposes them
        /// in Dispose. Most appearance and behaviour properties below are forwarded to one of them
        /// and keep no state here.
        /// </summary>
        GanttSheet _sheet;
        TimeScale _timeScale;

        bool _autoGrid;
        bool _initializing;
        /// <summary>
        /// This is never null after construction. Assigning null to TimeLine substitutes a new
        /// LinearTimeLine, and Dispose also leaves a fresh LinearTimeLine behind.
        /// </summary>
        ITimeLine _timeLine;
        /// <summary>
        /// This is true when TimeLine holds the LinearTimeLine created internally rather than one
        /// the user supplied. It decides whether TimeLine or FirstVisibleTime and VisibleDuration
        /// get serialized, and exactly one of those two sides is written.
        /// </summary>
        bool _defaultTimeLine;

        /// <summary>
        /// This holds a VisibleDuration assigned before the handle exists or during
        /// BeginInit/EndInit, because the time scale cannot apply it yet. Zero means nothing is
        /// pending. It is applied and cleared by whichever of EndInit or OnCreateControl runs last
        /// with a handle available.
        /// </summary>
        TimeSpan _duration;

        /// <summary>
        /// Creates the gantt sheet control in the specific subclasses.
        /// </summary>
        /// <returns>The gantt sheet control.</returns>
        protected abstract GanttSheet CreateGanttSheet();

        /// <summary>
        /// Creates a new gantt sheet.
        /// </summary>
        protected ScrollGanttSheet() : this(true)
        { }

        internal ScrollGanttSheet(bool checkLicense) : base()
        {
            // The container must not take focus itself, so keyboard focus goes to the sheet or the
            // time scale.
            this.SetStyle(ControlStyles.Selectable, false);
            _autoGrid = true;
            _initializing = false;
            _duration = TimeSpan.Zero;
            _timeScale = new TimeScale(checkLicense);
            _timeScale.BorderStyle = BorderStyle.None;
            // These three handlers must be attached before the sheet exists. A rows change raised
            // later re-syncs the grid and the scroll increment, and both of those read _sheet.
            _timeScale.VisibleDurationChanged += new EventHandler(DurationHasChanged);
            _timeScale.VisibleWidthChanged += new EventHandler(VisibleWidthHasChanged);
            _timeScale.RowsChanged += new EventHandler(TimeScaleRowsHasChanged);
            _timeScale.BackColor = SystemColors.Control;
            _timeScale.ForeColor = SystemColors.ControlText;
            _timeScale.BackgroundColor = SystemColors.Control;
            // CreateGanttSheet is a virtual call made from the base constructor. A subclass
            // override therefore runs before that subclass's own constructor body and field
            // initializers, so it must not depend on them.
            _sheet = CreateGanttSheet();
            if (checkLicense)
            {
                _sheet.ValidateLicense(typeof(GanttSheet), _sheet);
            }
            _sheet.BorderStyle = BorderStyle.None;
            // Horizontal scrolling is driven through the shared time line and the time scale, so
            // the sheet's own horizontal bar is suppressed here. Setting HScrollBar on this
            // control later overrides this.
            _sheet.HScrollBar = ScrollBarVisibility.AlwaysHidden;
            // When the sheet's time rectangle moves or resizes, the time scale's right margin is
            // recomputed so both columns stay aligned.
            _sheet.TimeRectangleChanged += new EventHandler(SheetHasChanged);
            // With docking, the order in Controls matters: the control added last is docked first.
            // The time scale is added after the sheet so it claims the top strip, and the sheet
            // fills what remains below it.
            _timeScale.Dock = DockStyle.Top;
            _sheet.Dock = DockStyle.Fill;
            SuspendLayout();
            Controls.Add(_sheet);
            Controls.Add(_timeScale);
            ResumeLayout();
            // These setters forward to GanttSheet and so need _sheet to exist. That is why they
            // come after CreateGanttSheet.
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            BackgroundColor = SystemColors.AppWorkspace;
            BorderStyle = BorderStyle.Fixed3D;
            // create a time line for the chart
            TimeLine = null;
        }

        /// <summary>
        /// Clean up any resources used by the receiver.
        ///
        /// This method will dispose everything contained in this container
        /// - recursively.
        /// </summary>
        /// <param name="disposing">indicate if this is a call to dispose,
        /// or a call to finalize (see .NET Framework specifications)</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handlers are detached so that a time line shared with other controls does
                // not keep this disposed chart alive or call back into it.
                if (_timeLine is IComponent)
                {
                    ((IComponent)_timeLine).Disposed -= new EventHandler(DetachTimeLine);
                }
                _timeLine.TimeLineChanging -= new TimeLineChangeEventHandler(TimeLineIsChanging);
                _timeLine.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLineHasChanged);
                // A fresh, unattached time line replaces the old one, so members that read
                // _timeLine after disposal do not touch the shared instance.
                _timeLine = new LinearTimeLine();
                if (_sheet != null)
                {
                    _sheet.Dispose();
                }
                if (_timeScale != null)
                {
                    _timeScale.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        internal void ValidateLicense(System.Type type, object instance)
        {
            TimeScale.ValidateLicense(type, instance);
            GanttSheet.ValidateLicense(type, instance);
        }

        /// <summary>
        /// Returns the scrolling time bounds of the gantt sheet.
        /// </summary>
        [Description("The scrolling time bounds of the Gantt sheet."),
        RefreshProperties(RefreshProperties.All),
        Category("Data")]
        public ITimeRange TimeBounds
        {
            get
            {
                return GanttSheet.TimeBounds;
            }
            set
            {
                GanttSheet.TimeBounds = value;
            }
        }

        bool ShouldSerializeTimeBounds()
        {
            return GanttSheet.ShouldSerializeTimeBounds();
        }

        void ResetTimeBounds()
        {
            GanttSheet.ResetTimeBounds();
        }

        /// <summary>
        /// Returns or sets the right and left margin for time scrolling.
        /// </summary>
        [Localizable(true),
        Category("Behavior"), DefaultValue(50),
        Description("The right and left margin for time scrolling."),
        RefreshProperties(RefreshProperties.All)]
        public int TimeMargin
        {
            get { return GanttSheet.TimeMargin; }
            set { GanttSheet.TimeMargin = value; }
        }

        /// <summary>
        /// Called when this control is initialized.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
            TimeScale.BeginInit();
            GanttSheet.BeginInit();
        }

        internal bool IsInitializing
        {
            get { return _initializing; }
        }

        /// <summary>
        /// Called when the control initialization is complete.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;
            // The margin depends on the sheet layout, which is complete only once _initializing is
            // false. SheetHasChanged skips this update while initializing.
            UpdateTimeScaleMargin();
            TimeScale.EndInit();
            GanttSheet.EndInit();
            // Grid synchronization is skipped while initializing, so it has to be caught up here
            // after the flag is cleared.
            if (AutoGrid)
            {
                SyncGridWithTimeScale();
            }
            UpdateSmallScrollBarIncrement();
            // Without a handle, the pending duration stays stored and OnCreateControl applies it
            // instead.
            if (IsHandleCreated)
            {
                // set the visible duration if we waited until initialization end
                // and did not set it in OnCreateControl.
                if (_duration.Ticks > 0)
                {
                    VisibleDuration = _duration;
                    _duration = TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// Returns or sets the type of border for the chart.
        /// </summary>
        [DefaultValue(BorderStyle.Fixed3D), Category("Appearance"),
        Description("Inidicates whether or not the panel should have a border.")]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        /// <summary>
        /// Gets or sets the background image displayed
        ///  in the control.
        ///
        /// </summary>
        [Category("Appearance"),
        DefaultValue(null),
        Localizable(true),
        Description("The background image of the control.")]
        public override Image BackgroundImage
        {
            get { return GanttSheet.BackgroundImage; }
            set { GanttSheet.BackgroundImage = value; }
        }

        /// <summary>
        /// Returns or sets the background color of the chart.
        /// </summary>
        [Category("Colors"),
        RefreshProperties(RefreshProperties.All),
        DefaultValue(typeof(Color), "Window"),
        Localizable(true),
        Description("The background color.")]
        public override Color BackColor
        {
            get { return GanttSheet.BackColor; }
            // The getter reads from the sheet but the setter writes both. The panel's own
            // background then shows the same colour under any gap not covered by the children.
            set
            {
                base.BackColor = value;
                GanttSheet.BackColor = value;
            }
        }

        /// <summary>
        /// Returns or sets the alternate background color of the rows
        /// of the chart.
        /// </summary>
        [Category("Colors"),
        Description("The alternating background color."),
        AmbientValue(typeof(Color), ""),
        Localizable(true)]
        public Color AlternatingBackColor
        {
            get { return GanttSheet.AlternatingBackColor; }
            set { GanttSheet.AlternatingBackColor = value; }
        }

        /// <summary>
        /// Occurs when the AlternatingBackColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the AlternatingBackColor property is changed on the control.")]
        public event EventHandler AlternatingBackColorChanged
        {
            add { GanttSheet.AlternatingBackColorChanged += value; }
            remove { GanttSheet.AlternatingBackColorChanged -= value; }
        }


        /// <summary>
        /// This asks the sheet's designer metadata whether its value differs from the default, so
        /// this control only serializes the colour when the sheet would. A missing descriptor means
        /// nothing is serialized.
        /// </summary>
        internal bool ShouldSerializeAlternatingBackColor()
        {
            PropertyDescriptorCollection props;
            props = TypeDescriptor.GetProperties(GanttSheet);
            PropertyDescriptor prop;
            prop = props["AlternatingBackColor"];
            if (prop == null)
                return false;
            return prop.ShouldSerializeValue(GanttSheet);
        }

        /// <summary>
        /// Returns or sets the foreground color of the chart.
        /// </summary>
        [Description("The foreground color."),
        DefaultValue(typeof(Color), "WindowText"),
        Category("Colors"),
        Localizable(true)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                GanttSheet.ForeColor = value;
            }
        }

        /// <summary>
        /// Returns or sets the background color defined for the non-row area of the chart.
        /// </summary>
        [Category("Colors"),
        Description("The color of the non-row area of the chart."),
        Localizable(true),
        DefaultValue(typeof(Color), "AppWorkspace")]
        public Color BackgroundColor
        {
            get { return GanttSheet.BackgroundColor; }
            set { GanttSheet.BackgroundColor = value; }
        }

        /// <summary>
        /// Occurs when the BackgroundColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the BackgroundColor property is changed on the control.")]
        public event EventHandler BackgroundColorChanged
        {
            add { GanttSheet.BackgroundColorChanged += value; }
            remove { GanttSheet.BackgroundColorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the color of grid lines.
        /// </summary>
        [DefaultValue(typeof(Color), "Control"),
        Description("The color of grid lines."),
        Category("Colors"),
        Localizable(true)]
        public Color GridLineColor
        {
            get { return GanttSheet.GridLineColor; }
            set { GanttSheet.GridLineColor = value; }
        }

        /// <summary>
        /// Occurs when the GridLineColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the GridLineColor property is changed on the control.")]
        public event EventHandler GridLineColorChanged
        {
            add { GanttSheet.GridLineColorChanged += value; }
            remove { GanttSheet.GridLineColorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the style of the horizontal grid lines.
        /// </summary>
        [Category("Appearance"),
        Description("The style of horizontal grid lines."),
        Localizable(true),
        DefaultValue(GridLineStyle.BothInGrid)]
        public GridLineStyle GridLineStyle
        {
            get { return GanttSheet.GridLineStyle; }
            set { GanttSheet.GridLineStyle = value; }
        }

        /// <summary>
        /// Occurs when the GridLineStyle property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the GridLineStyle property is changed on the control.")]
        public event EventHandler GridLineStyleChanged
        {
            add { GanttSheet.GridLineStyleChanged += value; }
            remove { GanttSheet.GridLineStyleChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the background color of the time scale.
        /// </summary>
        [Description("The background color of the time scale."),
        DefaultValue(typeof(Color), "Control"),
        Category("Colors"),
        Localizable(true)]
        public Color TimeScaleBackColor
        {
            get { return TimeScale.BackColor; }
            set { TimeScale.BackColor = value; }
        }

        /// <summary>
        /// Occurs when the TimeScaleBackColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the TimeScaleBackColor property is changed on the control.")]
        public event EventHandler TimeScaleBackColorChanged
        {
            add { TimeScale.BackColorChanged += value; }
            remove { TimeScale.BackColorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the foreground color of the time scale.
        /// </summary>
        [Description("The foreground color of the time scale."),
        DefaultValue(typeof(Color), "ControlText"),
        Category("Colors"),
        Localizable(true)]
        public Color TimeScaleForeColor
        {
            get { return TimeScale.ForeColor; }
            set { TimeScale.ForeColor = value; }
        }

        /// <summary>
        /// Occurs when the TimeScaleForeColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the TimeScaleForeColor property is changed on the control.")]
        public event EventHandler TimeScaleColorChanged
        {
            add { TimeScale.ForeColorChanged += value; }
            remove { TimeScale.ForeColorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the background color of selected rows.
        /// </summary>
        [DefaultValue(typeof(Color), "Highlight"),
        Description("The background color of selected rows."),
        Category("Colors"),
        Localizable(true)]
        public Color SelectionBackColor
        {
            get { return GanttSheet.SelectionBackColor; }
            set { GanttSheet.SelectionBackColor = value; }
        }

        /// <summary>
        /// Occurs when the SelectionBackColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the SelectionBackColor property is changed on the control.")]
        public event EventHandler SelectionBackColorChanged
        {
            add { GanttSheet.SelectionBackColorChanged += value; }
            remove { GanttSheet.SelectionBackColorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the foreground color of selected rows.
        /// </summary>
        [DefaultValue(typeof(Color), "HighlightText"),
        Category("Colors"),
        Description("The foreground color of selected rows."),
        Localizable(true)]
        public Color SelectionForeColor
        {
            get { return GanttSheet.SelectionForeColor; }
            set { GanttSheet.SelectionForeColor = value; }
        }

        /// <summary>
        /// Occurs when the SelectionForeColor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the SelectionForeColor property is changed on the control.")]
        public event EventHandler SelectionForeColorChanged
        {
            add { GanttSheet.SelectionForeColorChanged += value; }
            remove { GanttSheet.SelectionForeColorChanged -= value; }
        }

        /// <summary>
        ///  Occurs when the gantt sheet is clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when the Gantt sheet is clicked.")]
        public event EventHandler GanttSheetClick
        {
            add { GanttSheet.Click += value; }
            remove { GanttSheet.Click -= value; }
        }

        /// <summary>
        ///  Occurs when the time scale is clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when the time scale is clicked.")]
        public event EventHandler TimeScaleClick
        {
            add { TimeScale.Click += value; }
            remove { TimeScale.Click -= value; }
        }

        /// <summary>
        /// Occurs when the Gantt sheet is double-clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when the Gantt sheet is double-clicked.")]
        public event EventHandler GanttSheetDoubleClick
        {
            add { GanttSheet.DoubleClick += value; }
            remove { GanttSheet.DoubleClick -= value; }
        }

        /// <summary>
        /// Occurs when the time scale is double-clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when the time scale is double-clicked.")]
        public event EventHandler TimeScaleDoubleClick
        {
            add { TimeScale.DoubleClick += value; }
            remove { TimeScale.DoubleClick -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer is over the gantt sheet and the mouse button is pressed.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer is over the Gantt sheet and the mouse button is pressed.")]
        public event MouseEventHandler GanttSheetMouseDown
        {
            add { GanttSheet.MouseDown += value; }
            remove { GanttSheet.MouseDown -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer is over the time scale and the mouse button is pressed.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer is over the time scale and the mouse button is pressed.")]
        public event MouseEventHandler TimeScaleMouseDown
        {
            add { TimeScale.MouseDown += value; }
            remove { TimeScale.MouseDown -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer enters the Gantt sheet.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer enters the Gantt sheet.")]
        public event EventHandler GanttSheetMouseEnter
        {
            add { GanttSheet.MouseEnter += value; }
            remove { GanttSheet.MouseEnter -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer enters the time scale.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer enters the time scale.")]
        public event EventHandler TimeScaleMouseEnter
        {
            add { TimeScale.MouseEnter += value; }
            remove { TimeScale.MouseEnter -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer hovers over the Gantt sheet.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer hovers over the Gantt sheet.")]
        public event EventHandler GanttSheetMouseHover
        {
            add { GanttSheet.MouseHover += value; }
            remove { GanttSheet.MouseHover -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer hovers over the time scale.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer hovers over the time scale.")]
        public event EventHandler TimeScaleMouseHover
        {
            add { TimeScale.MouseHover += value; }
            remove { TimeScale.MouseHover -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer leaves the Gantt sheet.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer leaves the Gantt sheet.")]
        public event EventHandler GanttSheetMouseLeave
        {
            add { GanttSheet.MouseLeave += value; }
            remove { GanttSheet.MouseLeave -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer leaves the time scale.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer leaves the time scale.")]
        public event EventHandler TimeScaleMouseLeave
        {
            add { TimeScale.MouseLeave += value; }
            remove { TimeScale.MouseLeave -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer is moved over the Gantt sheet.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer is moved over the Gantt sheet.")]
        public event MouseEventHandler GanttSheetMouseMove
        {
            add { GanttSheet.MouseMove += value; }
            remove { GanttSheet.MouseMove -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer is moved over the time scale.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer is moved over the time scale.")]
        public event MouseEventHandler TimeScaleMouseMove
        {
            add { TimeScale.MouseMove += value; }
            remove { TimeScale.MouseMove -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer is over the gantt sheet and a mouse button is released.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer is over the Gantt sheet and a mouse button is released.")]
        public event MouseEventHandler GanttSheetMouseUp
        {
            add { GanttSheet.MouseUp += value; }
            remove { GanttSheet.MouseUp -= value; }
        }

        /// <summary>
        /// Occurs when the mouse pointer is over the time scale and a mouse button is released.
        /// </summary>
        [Category("Mouse"), Description("Occurs when the mouse pointer is over the time scale and a mouse button is released.")]
        public event MouseEventHandler TimeScaleMouseUp
        {
            add { TimeScale.MouseUp += value; }
            remove { TimeScale.MouseUp -= value; }
        }

        /// <summary>
        /// Returns the gantt sheet associated with this view.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ReadOnly(true)]
        public GanttSheet GanttSheet
        {
            get { return _sheet; }
        }
        /// <summary>
        /// Returns or sets whether the user will handle the painting of rows in the gantt sheet.
        /// </summary>
        [Category("Behavior"),
        Localizable(true),
        Description("Indicates if the user will handle the painting of Gantt sheet rows."),
        DefaultValue(false)]
        public bool GanttSheetOwnerDraw
        {
            get { return GanttSheet.OwnerDraw; }
            set { GanttSheet.OwnerDraw = value; }
        }

        /// <summary>
        /// Occurs when the GanttSheetOwnerDraw property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the GanttSheetOwnerDraw property is changed on the control.")]
        public event EventHandler GanttSheetOwnerDrawChanged
        {
            add { GanttSheet.OwnerDrawChanged += value; }
            remove { GanttSheet.OwnerDrawChanged -= value; }
        }
        /// <summary>
        /// Occurs when the gantt sheet draws rows in owner draw mode.
        /// </summary>
        [Description("Occurs when the Gantt sheet draws rows in owner draw mode."),
        Category("Behavior")]
        public event DrawGanttSheetRowEventHandler DrawGanttSheetRow
        {
            add { GanttSheet.DrawRow += value; }
            remove { GanttSheet.DrawRow -= value; }
        }

        /// <summary>
        /// Returns or sets the whether multiple row selections are allowed.
        /// </summary>
        [Category("Behavior"),
        Localizable(true),
        Description("Allows multiple rows to be selected."),
        Browsable(true),
        DefaultValue(true)]
        public bool MultiSelect
        {
            get { return GanttSheet.MultiSelect; }
            set { GanttSheet.MultiSelect = value; }
        }

        /// <summary>
        /// Occurs when the MultiSelect property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the MultiSelect property is changed on the control.")]
        public event EventHandler MultiSelectChanged
        {
            add { GanttSheet.MultiSelectChanged += value; }
            remove { GanttSheet.MultiSelectChanged -= value; }
        }


        /// <summary>
        /// Returns or sets the height of all the activity bars.
        /// </summary>
        [Description("The height of activity bars."),
        Category("Layout"),
        AmbientValue(-1)]
        public int ActivityBarHeight
        {
            get { return GanttSheet.ActivityBarHeight; }
            set { GanttSheet.ActivityBarHeight = value; }
        }

        bool ShouldSerializeActivityBarHeight()
        {
            return GanttSheet.ShouldSerializeActivityBarHeight();
        }

        /// <summary>
        /// Occurs when the ActivityBarHeight property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the ActivityBarHeight property is changed on the control.")]
        public event EventHandler ActivityBarHeightChanged
        {
            add { GanttSheet.ActivityBarHeightChanged += value; }
            remove { GanttSheet.ActivityBarHeightChanged -= value; }
        }

        /// <summary>
        /// Returns the collection of styles used to draw the activity bars.
        /// </summary>
        [Description("The collection of styles for activities."),
        Category("Appearance"),
        MergableProperty(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public ActivityBarStyleCollection ActivityBarStyles
        {
            get { return GanttSheet.ActivityBarStyles; }
        }

        bool ShouldSerializeActivityBarStyles()
        {
            return GanttSheet.ShouldSerializeActivityBarStyles();
        }

        /// <summary>
        /// Resets the ActivityBarStyles collection by clearing it and
        /// filling it with a default style for new items.
        /// </summary>
        public void ResetActivityBarStyles()
        {
            // DesignMode is passed so that the sheet can pick its reset contents differently when
            // running in a designer.
            GanttSheet.ResetActivityBarStyles(this.DesignMode);
        }

        /// <summary>
        /// Returns or sets the cursor used to indicate that an activity can be moved in the Gantt sheet.
        /// </summary>
        [Browsable(true),
        Description("The cursor used to indicate that an activity can be moved in the Gantt sheet."),
        Category("Behavior")]
        public Cursor MoveCursor
        {
            get { return GanttSheet.MoveCursor; }
            set { GanttSheet.MoveCursor = value; }
        }

        bool ShouldSerializeMoveCursor()
        {
            return GanttSheet.ShouldSerializeMoveCursor();
        }

        void ResetMoveCursor()
        {
            GanttSheet.ResetMoveCursor();
        }

        /// <summary>
        /// Occurs when the MoveCursor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the MoveCursor property is changed on the control.")]
        public event EventHandler MoveCursorChanged
        {
            add { GanttSheet.MoveCursorChanged += value; }
            remove { GanttSheet.MoveCursorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the cursor used to move an activity.
        /// </summary>
        [Browsable(true),
        Description("The cursor used to move an activity."),
        Category("Behavior")]
        public Cursor MoveActivityCursor
        {
            get { return GanttSheet.MoveActivityCursor; }
            set { GanttSheet.MoveActivityCursor = value; }
        }

        bool ShouldSerializeMoveActivityCursor()
        {
            return GanttSheet.ShouldSerializeMoveActivityCursor();
        }

        void ResetMoveActivityCursor()
        {
            GanttSheet.ResetMoveActivityCursor();
        }

        /// <summary>
        /// Event fired before the time interval of an activity is changed using the mouse pointer.
        /// </summary>
        [Description("Event fired before the time interval of an activity is changed using the mouse pointer."),
        Category("Behavior")]
        public event BeforeEditActivityEventHandler BeforeEditActivity
        {
            add { GanttSheet.BeforeEditActivity += value; }
            remove { GanttSheet.BeforeEditActivity -= value; }
        }

        /// <summary>
        /// Event fired before the time interval of an activity is changed using the mouse pointer to check if the activity can be edited.
        /// </summary>
        [Category("Behavior"),
        Description("Event fired before the time interval of an activity is changed using the mouse pointer to check if the activity can be edited.")]
        public event QueryActivityEditableEventHandler QueryActivityEditable
        {
            add { GanttSheet.QueryActivityEditable += value; }
            remove { GanttSheet.QueryActivityEditable -= value; }
        }

        /// <summary>
        /// Returns or sets the cursor used to resize an activity to the east.
        /// </summary>
        [Browsable(true),
        Description("The cursor used to resize an activity to the east."),
        Category("Behavior")]
        public Cursor SizeEastCursor
        {
            get { return GanttSheet.SizeEastCursor; }
            set { GanttSheet.SizeEastCursor = value; }
        }

        bool ShouldSerializeSizeEastCursor()
        {
            return GanttSheet.ShouldSerializeSizeEastCursor();
        }

        void ResetSizeEastCursor()
        {
            GanttSheet.ResetSizeEastCursor();
        }

        /// <summary>
        /// Occurs when the SizeEastCursor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the SizeEastCursor property is changed on the control.")]
        public event EventHandler SizeEastCursorChanged
        {
            add { GanttSheet.SizeEastCursorChanged += value; }
            remove { GanttSheet.SizeEastCursorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the cursor used to resize an activity to the west.
        /// </summary>
        [Browsable(true),
        Description("The cursor used to resize an activity to the west."),
        Category("Behavior")]
        public Cursor SizeWestCursor
        {
            get { return GanttSheet.SizeWestCursor; }
            set { GanttSheet.SizeWestCursor = value; }
        }

        bool ShouldSerializeSizeWestCursor()
        {
            return GanttSheet.ShouldSerializeSizeWestCursor();
        }

        void ResetSizeWestCursor()
        {
            GanttSheet.ResetSizeWestCursor();
        }

        /// <summary>
        /// Occurs when the SizeWestCursor property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the SizeWestCursor property is changed on the control.")]
        public event EventHandler SizeWestCursorChanged
        {
            add { GanttSheet.SizeWestCursorChanged += value; }
            remove { GanttSheet.SizeWestCursorChanged -= value; }
        }

        /// <summary>
        /// Returns or sets whether the vertical grid should be painted on
        /// the non-row area of the gantt sheet.
        /// </summary>
        [Browsable(true),
        DefaultValue(false),
        Category("Appearance"),
        Description("Indicates whether the vertical grid should be painted on the non-row area of the Gantt sheet.")]
        public bool VerticalGridToBottom
        {
            get { return GanttSheet.VerticalGridToBottom; }
            set { GanttSheet.VerticalGridToBottom = value; }
        }

        /// <summary>
        /// Occurs when the VerticalGridToBottom property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the VerticalGridToBottom property is changed on the control.")]
        public event EventHandler VerticalGridToBottomChanged
        {
            add { GanttSheet.VerticalGridToBottomChanged += value; }
            remove { GanttSheet.VerticalGridToBottomChanged -= value; }
        }


        /// <summary>
        /// Returns the collection of vertical grids of the
        /// gantt sheet.
        /// </summary>
        [Category("Appearance"),
        Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("The collection of vertical grids of the Gantt sheet."),
        MergableProperty(false)]
        public TimeGridCollection TimeGrids
        {
            get { return GanttSheet.TimeGrids; }
        }

        bool ShouldSerializeTimeGrids()
        {
            return GanttSheet.ShouldSerializeTimeGrids();
        }

        void ResetTimeGrids()
        {
            GanttSheet.ResetTimeGrids();
        }

        /// <summary>
        /// Returns or sets whether selected rows should be painted on
        /// the gantt sheet.
        /// </summary>
        [DefaultValue(true),
        Category("Appearance"),
        Description("Indicates whether selected rows should be painted on the Gantt sheet.")]
        public bool ShowSelectedRowsOnGanttSheet
        {
            get { return GanttSheet.ShowSelectedRows; }
            set { GanttSheet.ShowSelectedRows = value; }
        }

        /// <summary>
        /// Occurs when the ShowSelectedRowsOnGanttSheet property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the ShowSelectedRowsOnGanttSheet property is changed on the control.")]
        public event EventHandler ShowSelectedRowsOnGanttSheetChanged
        {
            add { GanttSheet.ShowSelectedRowsChanged += value; }
            remove { GanttSheet.ShowSelectedRowsChanged -= value; }
        }
        /// <summary>
        /// Returns the collection of date indicators for the chart.
        /// </summary>
        [Description("The collection of date indicators."),
        Category("Appearance"),
        MergableProperty(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DateIndicatorCollection DateIndicators
        {
            get { return GanttSheet.DateIndicators; }
        }

        bool ShouldSerializeDateIndicators()
        {
            return GanttSheet.ShouldSerializeDateIndicators();
        }

        void ResetDateIndicators()
        {
            GanttSheet.ResetDateIndicators();
        }

        /// <summary>
        /// Returns or sets whether tooltips should be displayed using activity
        /// bar styles.
        /// </summary>
        [Category("Behavior"),
        DefaultValue(true),
        Description("Indicates whether tooltips should be displayed using activity bar styles.")]
        public bool EnableStyleToolTips
        {
            get { return GanttSheet.EnableStyleToolTips; }
            set { GanttSheet.EnableStyleToolTips = value; }
        }

        /// <summary>
        /// Occurs when the EnableStyleToolTips property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the EnableStyleToolTips property is changed on the control.")]
        public event EventHandler EnableStyleToolTipsChanged
        {
            add { GanttSheet.EnableStyleToolTipsChanged += value; }
            remove { GanttSheet.EnableStyleToolTipsChanged -= value; }
        }

        /// <summary>
        /// Returns or sets the format of the tooltip text for activities.
        /// </summary>
        [Category("Behavior"),
        Description("The format of tooltip for activities.")]
        public string ActivityToolTip
        {
            get { return GanttSheet.ActivityToolTip; }
            set { GanttSheet.ActivityToolTip = value; }
        }

        bool ShouldSerializeActivityToolTip()
        {
            return GanttSheet.ShouldSerializeActivityToolTip();
        }

        void ResetActivityToolTip()
        {
            GanttSheet.ResetActivityToolTip();
        }

        /// <summary>
        /// Occurs when the ActivityToolTip property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the ActivityToolTip property is changed on the control.")]
        public event EventHandler ActivityToolTipChanged
        {
            add { GanttSheet.ActivityToolTipChanged += value; }
            remove { GanttSheet.ActivityToolTipChanged -= value; }
        }

        /// <summary>
        /// Returns or sets whether tooltips should be displayed on activities.
        /// </summary>
        [Category("Behavior"),
        DefaultValue(true),
        Description("Indicates whether tooltips should be displayed on activities.")]
        public bool ShowTooltips
        {
            get { return GanttSheet.ShowTooltips; }
            set { GanttSheet.ShowTooltips = value; }
        }

        /// <summary>
        /// Occurs when the ShowTooltips property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the ShowTooltips property is changed on the control.")]
        public event EventHandler ShowToolTipsChanged
        {
            add { GanttSheet.ShowToolTipsChanged += value; }
            remove { GanttSheet.ShowToolTipsChanged -= value; }
        }

        /// <summary>
        /// Returns or sets if the time interval of activities can be
        /// edited with the mouse pointer.
        /// </summary>
        [Category("Behavior"),
        DefaultValue(true),
        Description("Indicates whether the user can modify the start time, end time or duration of the displayed activities with the mouse pointer.")]
        public bool CanEditActivities
        {
            get { return GanttSheet.CanEditActivities; }
            set { GanttSheet.CanEditActivities = value; }
        }

        /// <summary>
        /// Occurs when the CanEditActivities property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the CanEditActivities property is changed on the control.")]
        public event EventHandler CanEditActivitiesChanged
        {
            add { GanttSheet.CanEditActivitiesChanged += value; }
            remove { GanttSheet.CanEditActivitiesChanged -= value; }
        }

        /// <summary>
        /// Determines the policy for modifying the time interval of an activity.
        /// When this values is <code>true</code>, modifying the time interval is
        /// instantaneous. When it is <code>false</code> the modification is
        /// delayed until the user releases the mouse button.
        /// </summary>
        [DefaultValue(true),
        Category("Behavior"),
        Description("Indicates whether the modification of the time interval of an activity with the mouse pointer is instantaneous.")]
        public bool InstantEditing
        {
            get { return GanttSheet.InstantEditing; }
            set { GanttSheet.InstantEditing = value; }
        }

        /// <summary>
        /// Occurs when the InstantEditing property is changed on the control.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the InstantEditing property is changed on the control.")]
        public event EventHandler InstantEditingChanged
        {
            add { GanttSheet.InstantEditingChanged += value; }
            remove { GanttSheet.InstantEditingChanged -= value; }
        }

        /// <summary>
        /// Gets or sets the time unit used for snapping date and time values.
        /// The default value is <code>TimeUnit.Hour</code>.
        /// </summary>
        [DefaultValue(TimeUnit.Hour),
        Category("Behavior"),
        Description("The time unit used for snapping date and time values.")]
        public TimeUnit SnapUnit
        {
            get { return GanttSheet.SnapUnit; }
            set { GanttSheet.SnapUnit = value; }
        }

        /// <summary>
        /// Returns or sets the visibility of the vertical scrollbar.
        /// </summary>
        [Browsable(true), Description("The visibility of the vertical scrollbar."),
        Category("Layout"),
        DefaultValue(ScrollBarVisibility.AlwaysVisible),
        Localizable(true)]
        public ScrollBarVisibility VScrollBar
        {
            get { return GanttSheet.VScrollBar; }
            set { GanttSheet.VScrollBar = value; }
        }

        /// <summary>
        /// Returns or sets the visibility of the horizontal scrollbar.
        /// </summary>
        [Browsable(true),
        Description("The visibility of the horizontal scrollbar."),
        Category("Layout"),
        DefaultValue(ScrollBarVisibility.AlwaysVisible),
        Localizable(true)]
        public ScrollBarVisibility HScrollBar
        {
            get { return GanttSheet.HScrollBar; }
            set { GanttSheet.HScrollBar = value; }
        }

        /// <summary>
        /// Returns the time scale associated with this chart.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ReadOnly(true)]
        public TimeScale TimeScale
        {
            get { return _timeScale; }
        }

        /// <summary>
        /// Occurs when the rows of the time scale have
        /// changed.
        /// </summary>
        [Category("TimeScale"), Description("Occurs when the rows of the time scale have changed.")]
        public event EventHandler TimeScaleRowsChanged
        {
            add { TimeScale.RowsChanged += value; }
            remove { TimeScale.RowsChanged -= value; }
        }

        /// <summary>
        /// Occurs when the rows of the time scale must be
        /// recomputed.
        /// </summary>
        [Description("Occurs when the rows of the time scale must be recomputed."),
        Category("TimeScale")]
        public event EventHandler AdjustTimeScaleRows
        {
            add { TimeScale.AdjustRows += value; }
            remove { TimeScale.AdjustRows -= value; }
        }

        /// <summary>
        /// Returns or sets whether rows of the time scale should be painted
        /// by the user.
        /// </summary>
        [Localizable(true),
        DefaultValue(false),
        Description("Indicates if the user will handle the painting of time scale rows."),
        Category("Behavior")]
        public bool TimeScaleOwnerDraw
        {
            get { return TimeScale.OwnerDraw; }
            set { TimeScale.OwnerDraw = value; }
        }

        /// <summary>
        /// Occurs when the time scale draws rows in owner draw mode.
        /// </summary>
        [Description("Occurs when the time scale draws rows in owner draw mode."),
        Category("Behavior")]
        public event DrawTimeScaleRowEventHandler DrawTimeScaleRow
        {
            add { TimeScale.DrawRow += value; }
            remove { TimeScale.DrawRow -= value; }
        }

        /// <summary>
        /// Returns or sets the drawing mode for the time scale.
        /// </summary>
        [DefaultValue(FlatStyle.Standard),
        Description("The drawing mode for the time scale."),
        Category("Appearance"),
        Localizable(true)]
        public FlatStyle FlatStyle
        {
            get { return TimeScale.FlatStyle; }
            set { TimeScale.FlatStyle = value; }
        }

        /// <summary>
        /// Returns or sets the number of animation steps when zooming.
        /// </summary>
        [Category("Behavior"),
        Description("The number of animation steps when zooming."),
        DefaultValue(0),
        Browsable(true)]
        public int ZoomAnimationSteps
        {
            get { return TimeScale.ZoomAnimationSteps; }
            set
            {
                TimeScale.ZoomAnimationSteps = value;
                // Both children animate zooming, so the step count is set on both to keep their
                // animations in step.
                GanttSheet.ZoomAnimationSteps = value;
            }
        }

        /// <summary>
        /// Returns the collection of rows of the
        /// time scale.
        /// </summary>
        [Category("Appearance"),
        Description("The collection of rows of the time scale."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), ReadOnly(true),
        Editor(typeof(TimeScaleRowCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
        MergableProperty(false)]
        public TimeScaleRowCollection TimeScaleRows
        {
            get { return TimeScale.Rows; }
        }

        bool ShouldSerializeTimeScaleRows()
        {
            return TimeScale.ShouldSerializeRows();
        }

        /// <summary>
        ///  Returns or sets the policy used to handle the time scale rows.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        DefaultValue(TimeScaleRowPolicy.TwoRows),
        Description("The policy used to handle the time scale rows."),
        Category("Appearance")]
        public TimeScaleRowPolicy TimeScaleRowPolicy
        {
            get { return TimeScale.RowPolicy; }
            set { TimeScale.RowPolicy = value; }
        }

        /// <summary>
        /// Returns or sets if the user is allowed to zoom the
        /// time scale, and therefore the whole chart.
        /// </summary>
        [Category("Behavior"),
        DefaultValue(true),
        Description("Indicates whether the user can modify the zoom level of the time scale with the mouse pointer."),
        Localizable(true)]
        public bool CanZoomTimeScale
        {
            get { return TimeScale.CanZoom; }
            set { TimeScale.CanZoom = value; }
        }

        /// <summary>
        /// Returns or sets if the user is allowed to scroll the
        /// time scale, and therefore the whole chart.
        /// </summary>
        [Category("Behavior"),
        DefaultValue(true),
        Description("Indicates whether the user can pan the time scale with the mouse pointer."),
        Localizable(true)]
        public bool CanPanTimeScale
        {
            get { return TimeScale.CanPan; }
            set { TimeScale.CanPan = value; }
        }

        /// <summary>
        /// Specifies whether the separators of the time scale should be
        /// drawn.
        /// </summary>
        [Category("Appearance"),
        DefaultValue(true),
        Description("Indicates whether the separators of the time scale should be drawn."),
        Localizable(true)]
        public bool PaintTimeScaleTicks
        {
            get { return TimeScale.PaintTicks; }
            set { TimeScale.PaintTicks = value; }
        }

        /// <summary>
        /// Returns or sets the time controller used to navigate into the chart.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Description("The time controller for the chart."),
        Category("Data")]
        public ITimeLine TimeLine
        {
            get { return _timeLine; }
            // In the designer, an assignment that would make time lines refer to one another in a
            // loop is rejected before any state changes.
            set
            {
                if (DesignMode)
                {
                    // check if the assignment causes a cycle
                    TimeControl.CheckForTimeLineCycles(this, value);
                }
                // release the current time line
                if (_timeLine is IComponent)
                {
                    ((IComponent)_timeLine).Disposed -= new EventHandler(DetachTimeLine);
                }
                if (_timeLine != null)
                {
                    _timeLine.TimeLineChanging -= new TimeLineChangeEventHandler(TimeLineIsChanging);
                    _timeLine.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLineHasChanged);
                }
                // A null value here is a request to reset to the default and is never stored as
                // null.
                if (value == null)
                {
                    // user is resetting the component, use default
                    value = new LinearTimeLine();
                    _defaultTimeLine = true;
                }
                else
                {
                    _defaultTimeLine = false;
                }
                _timeLine = value;
                if (_timeLine is IComponent)
                {
                    ((IComponent)_timeLine).Disposed += new EventHandler(DetachTimeLine);
                }
                _timeLine.TimeLineChanging += new TimeLineChangeEventHandler(TimeLineIsChanging);
                _timeLine.TimeLineChanged += new TimeLineChangeEventHandler(TimeLineHasChanged);
                // Both children are given the same instance, which is what keeps the sheet and the
                // time scale scrolled and zoomed together.
                _timeScale.TimeLine = value;
                _sheet.TimeLine = value;
                // Listeners are notified even when the same time line is reassigned, and the
                // scroll increment is refreshed through OnTimeLineChanged.
                OnTimeLineChanged(new TimeLineChangeEventArgs());
            }
        }

        bool ShouldSerializeTimeLine()
        {
            // A user-supplied time line is serialized as a reference. The default one is not;
            // FirstVisibleTime and VisibleDuration are saved in its place.
            return !_defaultTimeLine;
        }

        void ResetTimeLine()
        {
            TimeLine = null;
        }

        void DetachTimeLine(object sender, EventArgs e)
        {
            TimeLine = null;
        }

        /// <summary>
        /// Returns gantt model associated with the row controller.
        /// </summary>
        [Browsable(false)]
        public IGanttModel GanttModel
        {
            get
            {
                if (RowController == null)
                {
                    return null;
                }
                return RowController.GanttModel;
            }
        }

        /// <summary>
        /// Returns or sets the row controller for
        /// the sheet.
        ///
        /// The management of activities, their scheduling, and the
        /// scheduling of rows into each other are managed by this
        /// controller.
        /// </summary>
        [DefaultValue(null),
        Description("The row controller for the sheet."),
        Category("Data")]
        public IGanttRowController RowController
        {
            get { return _sheet.RowController; }
            set { _sheet.RowController = value; }
        }

        /// <summary>
        /// Indicates wheter or not the grid should be automatically
        /// adjusted with the time scale.
        /// </summary>
        [Description("Indicates whether the grid should be automatically adjusted with the time scale."),
        Category("Appearance"),
        DefaultValue(true)]
        public bool AutoGrid
        {
            get { return _autoGrid; }
            set
            {
                _autoGrid = value;
                if (_autoGrid)
                {
                    // Turning the option off leaves the current grids as they are. Only turning it
                    // on resynchronizes them.
                    SyncGridWithTimeScale();
                }
            }
        }

        /// <summary>
        /// Returns or sets the font used for the text within the chart.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        /// <summary>
        /// Returns or sets the <code>Font</code> for the time scale  drawing.
        /// </summary>
        [Category("Appearance"),
        Description("The font used for the time scale."),
        AmbientValue(null),
        Localizable(true)]
        public Font TimeScaleFont
        {
            get { return _timeScale.Font; }
            set { _timeScale.Font = value; }
        }

        bool ShouldSerializeTimeScaleFont()
        {
            PropertyDescriptorCollection props;
            props = TypeDescriptor.GetProperties(TimeScale);
            PropertyDescriptor prop;
            prop = props["Font"];
            if (prop == null)
                return false;
            return prop.ShouldSerializeValue(TimeScale);
        }

        /// <summary>
        /// Specifies if the scrolling with the time scale is instant or delayed
        /// until the user stops the interaction.
        /// </summary>
        [Description("Indicates whether the scrolling with the time scale is instantaneous or delayed until the user stops the interaction."),
        Category("Behavior"),
        DefaultValue(true)]
        public bool InstantTimeScrolling
        {
            get { return _timeScale.InstantTimeScrolling; }
            set
            {
                _timeScale.InstantTimeScrolling = value;
                _sheet.InstantTimeScrolling = value;
            }
        }

        void TimeScaleRowsHasChanged(object sender, EventArgs e)
        {
            if (AutoGrid)
            {
                SyncGridWithTimeScale();
            }
            UpdateSmallScrollBarIncrement();
        }

        /// <summary>
        /// This method adapts the grid to the time scale rows.
        /// </summary>
        void SyncGridWithTimeScale()
        {
            // An empty row collection is skipped, so the grids are not wiped while the time scale
            // has no rows yet.
            if (!_initializing && TimeScale.Rows.Count > 0)
            {
                // Synchronizing counts as a modification on the sheet. The prior "modified" state
                // is restored afterwards, so automatic syncing alone does not make the grids look
                // user-edited and serializable.
                bool modified = GanttSheet.IsGridsModified();
                // synchronize the grid lines with the time scale rows
                _sheet.TimeGrids.Synchronize(_timeScale.Rows);
                if (!modified)
                {
                    GanttSheet.ResetGridsModified();
                }
            }
        }

        /// <summary>
        /// Returns the initial size of the control when it is created.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(260, 200); }
        }

        /// <summary>
        /// The time scale spans the full width while the sheet's time area may be narrower, for
        /// example when a vertical scrollbar is present. The gap is set as the scale's right margin
        /// so that equal times line up. In right-to-left layout the gap is on the left, measured
        /// from the sheet's time rectangle X.
        /// </summary>
        void UpdateTimeScaleMargin()
        {
            int rightMargin;
            if (RightToLeft == RightToLeft.No)
            {
                // For example, a client right edge of 260 and a time rectangle right edge of 243
                // give a margin of 17.
                rightMargin = ClientRectangle.Right - _sheet.TimeRectangle.Right;
            }
            else
            {
                rightMargin = -ClientRectangle.X + _sheet.TimeRectangle.X;
            }
            _timeScale.TimeMargins.Right = rightMargin;
        }

        /// <summary>
        /// One step is one unit of the finest time scale row, which is the last one. It is measured
        /// from the unit boundary at or before today. With a daily bottom row this is one day; with
        /// no rows it is zero.
        /// </summary>
        TimeSpan GetSmallScrollBarIncrement()
        {
            TimeSpan increment = TimeSpan.Zero;
            if (this.TimeScale.Rows.Count != 0)
            {
                TimeScaleRow row = TimeScale.Rows[TimeScale.Rows.Count - 1];
                ITimeSampler sampler = row.GetTimeSampler();
                DateTime t0 = sampler.GetPreviousTime(DateTime.Today);
                DateTime t1 = sampler.GetNextTime(t0);
                // Samplers may hold resources, so the sampler is disposed once the two boundary
                // times have been read.
                if (sampler is IDisposable)
                {
                    ((IDisposable)sampler).Dispose();
                }
                increment = t1 - t0;
            }
            return increment;
        }

        void UpdateSmallScrollBarIncrement()
        {
            // The time span is converted to pixels with the current zoom. A result of 0, from
            // having no rows or a step under one pixel, leaves the existing increment unchanged.
            int inc = (int)_sheet.TimeLine.GetSizeOf(GetSmallScrollBarIncrement());
            if (inc > 0)
            {
                _sheet.TimeScrollBar.SmallIncrement = inc;
            }
        }

        void SheetHasChanged(object sender, EventArgs e)
        {
            if (!_initializing)
            {
                UpdateTimeScaleMargin();
            }
        }

        /// <summary>
        /// Called when the handle for the control has been created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // During BeginInit/EndInit the pending duration is left for EndInit to apply.
            if (!IsInitializing)
            {
                // set the visible duration if we waited until initialization end
                // and did not set it in EndInit.
                if (_duration.Ticks > 0)
                {
                    VisibleDuration = _duration;
                    _duration = TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// Returns the collection of controls contained in the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ControlCollection Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Here pt is in this control's client coordinates. It is translated into the hit child's
        /// coordinates before forwarding, and the sheet is tested before the time scale.
        /// </summary>
        internal void OnImageClick(Point pt)
        {
            if (GanttSheet.Visible)
            {
                Rectangle bounds = GanttSheet.Bounds;
                if (bounds.Contains(pt))
                {
                    pt.Offset(-bounds.X, -bounds.Y);
                    GanttSheet.OnImageClick(pt);
                    return;
                }
            }
            if (TimeScale.Visible)
            {
                Rectangle bounds = TimeScale.Bounds;
                if (bounds.Contains(pt))
                {
                    pt.Offset(-bounds.X, -bounds.Y);
                    TimeScale.OnImageClick(pt);
                    return;
                }
            }
        }

        /// <summary>
        /// Lock the graphical display on this view.
        /// </summary>
        /// <remarks>This method is useful to group multiple
        /// operations that would trigger the refreshing of the
        /// graphical display of this view. When a group of
        /// operations are performed, calling <code>EndUpdate</code>
        /// triggers a refresh of the display if there were
        /// at least one operation that required a refresh.</remarks>
        public void BeginUpdate()
        {
            _timeScale.BeginUpdate();
            _sheet.BeginUpdate();
        }

        /// <summary>
        /// Unlock the graphical display on this control and refresh
        /// the display if any change has been performed on this view
        /// since the method <code>BeginUpdate</code> was called.
        /// </summary>
        public void EndUpdate()
        {
            _timeScale.EndUpdate();
            _sheet.EndUpdate();
        }

        /// <summary>
        /// Creates an Image containing the content of the current display
        /// on this control.
        /// </summary>
        /// <returns>The Image created. The caller is responsible for disposing
        /// the returned Image after completing the task for which it was created.</returns>
        public Image ToImage()
        {
            return ToImage(PixelFormat.Format32bppPArgb);
        }

        /// <summary>
        /// Creates an Image containing the content of the current display
        /// on this control.
        /// </summary>
        /// <param name="format">The pixel format of the Image to be returned.</param>
        /// <returns>The Image created. The caller is responsible for disposing
        /// the returned Image after completing the task for which it was created.</returns>
        public Image ToImage(PixelFormat format)
        {
            // A handle is forced so that layout has run and the child bounds and sizes used below
            // are real.
            if (!IsHandleCreated)
            {
                CreateControl();
            }
            Size clientSize = ClientSize;
            // A zero-sized client area cannot back a Bitmap, so null is returned, and callers must
            // handle null.
            if (clientSize.Width == 0 ||
                clientSize.Height == 0)
            {
                // special case
                return null;
            }
            Bitmap bitmap = new Bitmap(clientSize.Width, clientSize.Height, format);
            // The Graphics is not disposed by this method; only the PaintEventArgs is.
            Graphics g = Graphics.FromImage(bitmap);
            PaintEventArgs e = new PaintEventArgs(g, ClientRectangle);
            try
            {
                g.Clip = new Region(e.ClipRectangle);
                using (Image gs = GanttSheet.ToImage(format))
                {
                    // A hidden time scale contributes no image, and the sheet is still drawn at
                    // its own Top offset.
                    using (Image ts = TimeScale.Visible ? TimeScale.ToImage(format) : null)
                    {
                        if (ts != null)
                        {
                            g.DrawImage(ts, 0, 0);
                        }
                        if (gs != null)
                        {
                            // The sheet image is placed at the sheet's Top, which is the height of
                            // the docked time scale above it.
                            g.DrawImage(gs, 0, GanttSheet.Top);
                        }
                    }
                }
            }
            finally
            {
                e.Dispose();
            }
            return bitmap;
        }

        /// <summary>
        /// Occurs when the time line is changing, for example when the first visible
        /// time is changing or the sheet is zooming.
        /// </summary>
        [Category("Time"),
        Description("Occurs when the time line is changing, for example when the first visible time is changing or the sheet is zooming.")]
        public event TimeLineChangeEventHandler TimeLineChanging;

        /// <summary>
        /// Occurs when the time line has changed, for example when the first visible
        /// time has changed or the sheet has zoomed.
        /// </summary>
        [Category("Time"),
        Description("Occurs when the time line has changed, for example when the first visible time has changed or the sheet has zoomed.")]
        public event TimeLineChangeEventHandler TimeLineChanged;

        /// <summary>
        /// Occurs when the visible duration has changed.
        /// </summary>
        [Category("Time"), Description("Occurs when the visible duration has changed.")]
        public event EventHandler VisibleDurationChanged;

        /// <summary>
        /// Occurs when the visible width has changed.
        /// </summary>
        [Category("Time"), Description("Occurs when the visible width has changed.")]
        public event EventHandler VisibleWidthChanged;

        double ITimeLine.GetUnits(DateTime reference, DateTime time)
        {
            return _timeLine.GetUnits(reference, time);
        }

        DateTime ITimeLine.GetTime(DateTime reference, double units)
        {
            return _timeLine.GetTime(reference, units);
        }

        DateTime ITimeLine.GetNextTime(DateTime time)
        {
            return _timeLine.GetNextTime(time);
        }

        DateTime ITimeLine.GetPreviousTime(DateTime time)
        {
            return _timeLine.GetPreviousTime(time);
        }

        bool ITimeLine.IsLinear
        {
            get { return _timeLine.IsLinear; }
        }

        double ITimeLine.GetSizeOf(TimeSpan duration)
        {
            return _timeLine.GetSizeOf(duration);
        }

        void ITimeLine.SetTimeInterval(DateTime startTime, DateTime endTime,
                                       float width)
        {
            _timeLine.SetTimeInterval(startTime, endTime, width);
        }

        void TimeLineIsChanging(object sender, TimeLineChangeEventArgs e)
        {
            if (TimeLineChanging != null)
            {
                TimeLineChanging(this, e);
            }
        }

        void OnTimeLineChanged(TimeLineChangeEventArgs e)
        {
            // During initialization the increment is skipped because EndInit recomputes it.
            // Listeners are still notified.
            if (!_initializing)
            {
                if (e.EventType == TimeLineEventType.ConversionChanged)
                {
                    UpdateSmallScrollBarIncrement();
                }
            }
            if (TimeLineChanged != null)
            {
                TimeLineChanged(this, e);
            }
        }

        void TimeLineHasChanged(object sender, TimeLineChangeEventArgs e)
        {
            OnTimeLineChanged(e);
        }

        void DurationHasChanged(object sender, EventArgs e)
        {
            if (VisibleDurationChanged != null)
            {
                VisibleDurationChanged(this, e);
            }
        }

        void VisibleWidthHasChanged(object sender, EventArgs e)
        {
            if (VisibleWidthChanged != null)
            {
                VisibleWidthChanged(this, e);
            }
        }

        /// <summary>
        /// Returns or sets first visible time for the chart.
        /// </summary>
        [Description("The first visible time for the chart."),
        RefreshProperties(RefreshProperties.All),
        Category("Time"),
        Localizable(true)]
        public DateTime FirstVisibleTime
        {
            get { return _timeLine.FirstVisibleTime; }
            set { _timeLine.FirstVisibleTime = value; }
        }

        bool ShouldSerializeFirstVisibleTime()
        {
            // This is the complement of ShouldSerializeTimeLine. The view position is saved only
            // when the time line is the internal default.
            return _defaultTimeLine;
        }

        bool ITimeLine.Adjusting
        {
            get { return _timeLine.Adjusting; }
            set { _timeLine.Adjusting = value; }
        }

        /// <summary>
        /// Returns or sets the visible duration for the
        /// time scale.
        /// </summary>
        [Category("Time"),
        Localizable(true),
        RefreshProperties(RefreshProperties.All),
        Description("The visible duration for the time scale.")]
        public TimeSpan VisibleDuration
        {
            get
            {
                // Until a handle exists or initialization ends, the pending value is returned. It
                // reads as zero if none has been set.
                if (!IsHandleCreated || IsInitializing)
                {
                    return _duration;
                }
                return _timeScale.VisibleDuration;
            }
            set
            {
                // While initializing, any value including zero or a negative one is stored as
                // pending. Otherwise the value must be positive, or ArgumentOutOfRangeException is
                // thrown.
                if (value.Ticks > 0 || IsInitializing)
                {
                    if (!IsHandleCreated || IsInitializing)
                    {
                        _duration = value;
                    }
                    else
                    {
                        _timeScale.VisibleDuration = value;
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("value", "Visible Duration must be positive");
                }
            }
        }

        bool ShouldSerializeVisibleDuration()
        {
            return _defaultTimeLine;
        }


        /// <summary>
        /// Returns or sets the last visible time of the chart.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Time"),
        Description("The last visible time of the chart.")]
        public DateTime LastVisibleTime
        {
            get { return _timeScale.LastVisibleTime; }
            set { _timeScale.LastVisibleTime = value; }
        }

        /// <summary>
        /// Returns or sets the time interval visible inside the chart.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public DateTimeInterval VisibleTimeInterval
        {
            get { return _timeScale.VisibleTimeInterval; }
            set { _timeScale.VisibleTimeInterval = value; }
        }

        int ITimeScrollable.VisibleWidth
        {
            // The width reported to the time line is the sheet's time area, not this control's
            // full width.
            get { return GanttSheet.TimeRectangle.Width; }
        }

        /// <summary>
        /// Zooms into the chart.
        /// </summary>
        public void ZoomIn()
        {
            TimeScale.ZoomIn();
        }

        /// <summary>
        /// Zooms out from the chart.
        /// </summary>
        public void ZoomOut()
        {
            TimeScale.ZoomOut();
        }

        /// <summary>
        /// Scrolls left the content of the time scale.
        /// </summary>
        public void ScrollLeft()
        {
            // Subtracting past DateTime.MinValue throws ArgumentOutOfRangeException, so any
            // failure clamps the view to the earliest time.
            try
            {
                TimeSpan increment = GetSmallScrollBarIncrement();
                FirstVisibleTime -= increment;
            }
            catch (Exception)
            {
                FirstVisibleTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Scrolls right the content of the time scale.
        /// </summary>
        public void ScrollRight()
        {
            try
            {
                TimeSpan increment = GetSmallScrollBarIncrement();
                FirstVisibleTime += increment;
            }
            catch (Exception)
            {
                // On overflow past DateTime.MaxValue, the view is placed so the visible duration
                // ends at the latest representable time.
                FirstVisibleTime = DateTime.MaxValue - VisibleDuration;
            }
        }

        /// <summary>
        /// Sets the visible time interval from the first activity to the last activity
        /// of the current row controller.
        /// </summary>
        /// <param name="animate">Passed on to the gantt sheet.</param>
        public void ZoomToFit(bool animate)
        {
            GanttSheet.ZoomToFit(animate);
        }

        /// <summary>
        /// This method checks that the row with the specified index is *entirely* visible in the gantt.
        /// If it is not this method will cause the row to scroll into view.
        /// </summary>
        /// <param name="rowIndex">The index of the row to check.</param>
        public void EnsureRowVisible(int rowIndex)
        {
            GanttSheet.EnsureRowVisible(rowIndex);
        }
    }
}
