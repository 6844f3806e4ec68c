/*
 * Wraps Windows Forms Gantt sheets as ASP.NET controls drawn as images by TimeControl. Nearly
 * every property, event and query on GanttSheet passes straight to InnerControl, the Windows Forms
 * sheet given to the constructor, and ActivitySheet adds activity and constraint members on top.
 * Three flags choose which collections FilterViewStateProperties keeps in view state. Child
 * objects parsed from markup reach the collections through AddParsedSubObject. Tooltips become
 * image-map areas: RenderImageMap gates on ShowTooltips and a non-empty row controller, then
 * ActivitySheet.RenderImageMapAreas writes one area per visible bar or bar style.
 */
namespace ILOG.Views.Gantt.Web.UI
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Security;
    using System.Web.UI;
    using System.Web.UI.Design;
    using System.Web.UI.WebControls;
    using System.Collections;

    using ILOG.Views.Internal;
    using ILOG.Views.Windows.Forms;
    using ILOG.Views.Gantt.Data;
    using ILOG.Views.Gantt.Windows.Forms;

    /// <summary>
    /// Abstract web wrapper around a Windows Forms Gantt sheet; its only constructor is internal,
    /// so subclasses in this assembly pick the concrete inner sheet and nearly all state lives in
    /// that inner control rather than in this object.
    /// </summary>
    [
    DefaultProperty("RowController"),
    Designer("ILOG.Views.Gantt.Web.UI.Design.GanttSheetDesigner"),
    LicenseProvider(typeof(ILOGWinFormsLicenseProvider))
    ]
    public abstract class GanttSheet : TimeControl
    {
        /// <summary>
        /// These three flags are not forwarded to the inner control; they are read only by
        /// FilterViewStateProperties to drop whole collections from view state.
        /// </summary>
        private bool _enableBarStyleViewState = true;
        private bool _enableTimeGridViewState = true;
        private bool _enableDateIndicatorViewState = true;
        /// <summary>
        /// Web-side tooltip switch kept apart from the inner control's ShowTooltips, which the
        /// constructor forces off; RenderImageMap reads this one.
        /// </summary>
        private bool _showToolTips = true;

        /// <summary>
        /// The inner control's own tooltips are turned off because tooltips here are delivered as
        /// image-map areas; the GridsChanged subscription is undone in Dispose.
        /// </summary>
        internal GanttSheet(ILOG.Views.Gantt.Windows.Forms.GanttSheet sheet)
            : base(sheet)
        {
            InnerControl.ShowEditingToolTips = false;
            InnerControl.ShowTooltips = false;
            InnerControl.GridsChanged += new EventHandler(GridsHasChanged);
        }

        /// <summary>
        /// Re-types the base inner control so the forwarding members can reach the Gantt-specific
        /// API without casting at each call.
        /// </summary>
        internal new ILOG.Views.Gantt.Windows.Forms.GanttSheet InnerControl
        {
            get
            {
                return (ILOG.Views.Gantt.Windows.Forms.GanttSheet)base.InnerControl;
            }
        }

        public override void Dispose()
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method; without this the inner control would keep a reference to this web
            // control through the handler.
            InnerControl.GridsChanged -= new EventHandler(GridsHasChanged);
            base.Dispose();
        }

        /// <summary>
        /// Runs on every grid change but acts only in design mode: each grid that has a site is
        /// removed from its designer container, leaving the grids reachable only through the
        /// TimeGrids collection.
        /// </summary>
        private void GridsHasChanged(object sender, EventArgs e)
        {
            if (this.Site != null && this.Site.DesignMode)
            {
                // the owner of grids should be the sheet
                foreach (TimeGrid grid in TimeGrids)
                {
                    if (grid.Site != null)
                        grid.Site.Container.Remove(grid);
                }
            }
        }


        #region Window appearance

        /// <summary>
        /// Pairs with the DrawRow event below; when true the inner control raises DrawRow for each
        /// row it paints.
        /// </summary>
        [
        ViewStateProperty,
        DefaultValue(false),
        Category("Behavior"),
        Description("Indicates if the user will handle the painting of gantt sheet rows.")
        ]
        public bool OwnerDraw
        {
            get
            {
                return InnerControl.OwnerDraw;
            }
            set
            {
                InnerControl.OwnerDraw = value;
            }
        }

        /// <summary>
        /// No handler list is kept here; add and remove go straight to the inner control's event,
        /// so subscriptions last exactly as long as they stay on the inner control.
        /// </summary>
        [
        Category("Behavior"),
        Description("Occurs when the gantt sheet draws rows in owner draw mode.")
        ]
        public event DrawGanttSheetRowEventHandler DrawRow
        {
            add
            {
                InnerControl.DrawRow += value;
            }
            remove
            {
                InnerControl.DrawRow -= value;
            }
        }

        /// <summary>
        /// When false, FilterViewStateProperties drops ActivityBarStyles before view state is
        /// saved, so the page must set the styles again on every request.
        /// </summary>
        [
        Category("Behavior"),
        Description("Whether the control automatically saves its bar styles for use in round-trips."),
        DefaultValue(true)
        ]
        public bool EnableBarStyleViewState
        {
            get
            {
                return _enableBarStyleViewState;
            }
            set
            {
                _enableBarStyleViewState = value;
            }
        }

        /// <summary>
        /// When false, the TimeGrids collection is left out of view state in the same way.
        /// </summary>
        [
         Category("Behavior"),
         Description("Whether the control automatically saves its time grids for use in round-trips."),
        DefaultValue(true)
        ]
        public bool EnableTimeGridViewState
        {
            get
            {
                return _enableTimeGridViewState;
            }
            set
            {
                _enableTimeGridViewState = value;
            }
        }

        /// <summary>
        /// When false, DateIndicators is left out of view state in the same way.
        /// </summary>
        [
        Category("Behavior"),
        Description("Whether the control automatically saves its date indicators for use in round-trips."),
        DefaultValue(true)
        ]
        public bool EnableDateIndicatorsViewState
        {
            get
            {
                return _enableDateIndicatorViewState;
            }
            set
            {
                _enableDateIndicatorViewState = value;
            }
        }

        [
        BrowsableAttribute(true),
        ViewStateProperty,
        DefaultValue(false),
        Category("Appearance"),
        Description("Indicates whether the vertical grid should be painted on the nonrow area of the sheet.")
        ]
        public bool VerticalGridToBottom
        {
            get
            {
                return InnerControl.VerticalGridToBottom;
            }
            set
            {
                InnerControl.VerticalGridToBottom = value;
            }
        }
        /// <summary>
        /// The ambient value -1 combined with ShouldSerializeActivityBarHeight lets the inner
        /// control decide whether the current height is worth persisting.
        /// </summary>
        [
        ViewStateProperty,
        AmbientValue(-1),
        Category("Layout"),
        Description("The height of activity bars.")
        ]
        public int ActivityBarHeight
        {
            get
            {
                return InnerControl.ActivityBarHeight;
            }
            set
            {
                InnerControl.ActivityBarHeight = value;
            }
        }

        /// <summary>
        /// Found by the designer through the ShouldSerialize naming convention; the decision is
        /// borrowed from the inner control's own property descriptor, so the name string must match
        /// the inner property exactly or the descriptor lookup yields null.
        /// </summary>
        private bool ShouldSerializeActivityBarHeight()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["ActivityBarHeight"];
            return descriptor.ShouldSerializeValue(InnerControl);
        }

        [
        ViewStateProperty,
        DefaultValue(true),
        Category("Appearance"),
        Description("Indicates whether selected rows should be painted.")
        ]
        public bool ShowSelectedRows
        {
            get
            {
                return InnerControl.ShowSelectedRows;
            }
            set
            {
                InnerControl.ShowSelectedRows = value;
            }
        }

        [
        ViewStateProperty,
        DefaultValue(GridLineStyle.Solid),
        Category("Appearance"),
        Description("The style of horizontal grid lines.")
        ]
        public GridLineStyle GridLineStyle
        {
            get
            {
                return InnerControl.GridLineStyle;
            }
            set
            {
                InnerControl.GridLineStyle = value;
            }
        }

        #endregion

        #region Controller

        /// <summary>
        /// Hidden from designer serialization, so the controller has to be assigned in code or by
        /// data binding; RenderImageMap treats a null controller as nothing to map.
        /// </summary>
        [
        AmbientValue(null),
        Bindable(true),
        Category("Data"),
        Description("The row controller."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public IGanttRowController RowController
        {
            get
            {
                return InnerControl.RowController;
            }
            set
            {
                InnerControl.RowController = value;
            }
        }

        [
        Browsable(false)
        ]
        public IGanttModel GanttModel
        {
            get
            {
                return InnerControl.GanttModel;
            }
        }

        [
        Browsable(false)
        ]
        public int RowCount
        {
            get
            {
                return InnerControl.RowCount;
            }
        }

        /// <summary>
        /// The row geometry queries all go to the inner control; RenderImageMapAreas uses
        /// GetRowBounds together with FirstVisibleRow to find the rows on screen.
        /// </summary>
        public int GetRowHeight(int rowIndex)
        {
            return InnerControl.GetRowHeight(rowIndex);
        }

        public void SetRowHeight(int rowIndex, int newHeight)
        {
            InnerControl.SetRowHeight(rowIndex, newHeight);
        }

        public int RowFromPosition(int position)
        {
            return InnerControl.RowFromPosition(position);
        }

        public int GetRowPosition(int rowIndex)
        {
            return InnerControl.GetRowPosition(rowIndex);
        }

        public Rectangle GetRowBounds(int rowIndex)
        {
            return InnerControl.GetRowBounds(rowIndex);
        }

        #endregion

        #region Activity bar styles

        /// <summary>
        /// Read-only collection persisted as inner markup and carried in view state as a string
        /// through HtmlTextCollectionConverter; entries parsed from markup arrive through
        /// AddParsedSubObject.
        /// </summary>
        [
        Category("Appearance"),
        Description("The collection of styles for activities."),
        Editor("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionEditor", typeof(UITypeEditor)),
        MergableProperty(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String))
        ]
        public ActivityBarStyleCollection ActivityBarStyles
        {
            get
            {
                return InnerControl.ActivityBarStyles;
            }
        }

        /// <summary>
        /// Besides the designer, AddParsedSubObject uses this to tell whether the collection still
        /// holds the inner control's defaults.
        /// </summary>
        internal bool ShouldSerializeActivityBarStyles()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["ActivityBarStyles"];
            return descriptor.ShouldSerializeValue(InnerControl);
        }

        /// <summary>
        /// The inner reset receives whether the control is currently sited in design mode.
        /// </summary>
        public void ResetActivityBarStyles()
        {
            InnerControl.ResetActivityBarStyles((this.Site != null && this.Site.DesignMode));
        }

        #endregion

        #region Date indicators

        [
        Category("Appearance"),
        Description("The collection of date indicators."),
        Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorCollectionEditor), typeof(UITypeEditor)),
        MergableProperty(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String))
        ]
        public DateIndicatorCollection DateIndicators
        {
            get
            {
                return InnerControl.DateIndicators;
            }
        }

        /// <summary>
        /// Unlike the other collections, this check is local: any entry at all means serialize.
        /// Since nothing is cleared first, AddParsedSubObject simply appends parsed indicators.
        /// </summary>
        internal bool ShouldSerializeDateIndicators()
        {
            return (DateIndicators.Count != 0);
        }
        internal void ResetDateIndicators()
        {
            DateIndicators.Clear();
        }
        #endregion

        #region Vertical grid

        [
        Category("Appearance"),
        Description("The collection of vertical grids."),
        Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionEditor), typeof(UITypeEditor)),
        MergableProperty(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(String))
        ]
        public TimeGridCollection TimeGrids
        {
            get
            {
                return InnerControl.TimeGrids;
            }
        }

        /// <summary>
        /// Asks the inner descriptor whether the grids differ from their default;
        /// AddParsedSubObject relies on this to decide whether to clear before adding.
        /// </summary>
        internal bool ShouldSerializeTimeGrids()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
            return descriptor.ShouldSerializeValue(InnerControl);
        }
        /// <summary>
        /// Resets through the inner descriptor, so the inner control defines what the default grid
        /// set is.
        /// </summary>
        internal void ResetTimeGrids()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
            descriptor.ResetValue(InnerControl);
        }

        #endregion

        #region Colors

        /// <summary>
        /// The background color of the gantt sheet.
        /// </summary>
        [
        ViewStateProperty,
        RefreshProperties(RefreshProperties.All),
        DefaultValue(typeof(Color), "Window"),
        Category("Colors"),
        Description("The background color.")
        ]
        override
        public Color BackColor
        {
            get
            {
                return InnerControl.BackColor;
            }
            set
            {
                InnerControl.BackColor = value;
            }
        }

        [
        ViewStateProperty,
        DefaultValue(typeof(Color), "AppWorkspace"),
        Category("Colors"),
        Description("The color of the nonrow area of the sheet.")
        ]
        override
        public Color BackgroundColor
        {
            get
            {
                return InnerControl.BackgroundColor;
            }
            set
            {
                InnerControl.BackgroundColor = value;
            }
        }


        [
        ViewStateProperty,
        DefaultValue(typeof(Color), "WindowText"),
        Category("Colors"),
        Description("The foreground color.")
        ]
        override
        public Color ForeColor
        {
            get
            {
                return InnerControl.ForeColor;
            }
            set
            {
                InnerControl.ForeColor = value;
            }
        }

        [
        ViewStateProperty,
        DefaultValue(typeof(Color), "Control"),
        Category("Colors"),
        Description("The color of grid lines.")
        ]
        public Color GridLineColor
        {
            get
            {
                return InnerControl.GridLineColor;
            }
            set
            {
                InnerControl.GridLineColor = value;
            }
        }

        /// <summary>
        /// The empty ambient color together with ShouldSerializeAlternatingBackColor defers the
        /// persistence decision to the inner control.
        /// </summary>
        [
        ViewStateProperty,
        AmbientValue(typeof(Color), ""),
        Category("Colors"),
        Description("The alternating background color.")
        ]
        public Color AlternatingBackColor
        {
            get
            {
                return InnerControl.AlternatingBackColor;
            }
            set
            {
                InnerControl.AlternatingBackColor = value;
            }
        }

        private bool ShouldSerializeAlternatingBackColor()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["AlternatingBackColor"];
            return descriptor.ShouldSerializeValue(InnerControl);
        }

        [
        ViewStateProperty,
        DefaultValue(typeof(Color), "Highlight"),
        Category("Colors"),
        Description("The background color of selected rows.")
        ]
        public Color SelectionBackColor
        {
            get
            {
                return InnerControl.SelectionBackColor;
            }
            set
            {
                InnerControl.SelectionBackColor = value;
            }
        }

        [
        ViewStateProperty,
        DefaultValue(typeof(Color), "HighlightText"),
        Category("Colors"),
        Description("The foreground color of selected rows.")
        ]
        public Color SelectionForeColor
        {
            get
            {
                return InnerControl.SelectionForeColor;
            }
            set
            {
                InnerControl.SelectionForeColor = value;
            }
        }

        #endregion

        #region Scroll Bars

        /// <summary>
        /// Takes no arguments and always calls the inner ZoomToFit with false.
        /// </summary>
        public void ZoomToFit()
        {
            InnerControl.ZoomToFit(false);
        }

        [
        ViewStateProperty,
        DefaultValue(ScrollBarVisibility.Visible),
        Category("Layout"),
        Description("The visibility of the vertical scrollbar.")
        ]
        public ScrollBarVisibility VScrollBar
        {
            get
            {
                return InnerControl.VScrollBar;
            }
            set
            {
                InnerControl.VScrollBar = value;
            }
        }
        [
        ViewStateProperty,
        DefaultValue(ScrollBarVisibility.Visible),
        Category("Layout"),
        Description("The visibility of the horizontal scrollbar.")
        ]
        public ScrollBarVisibility HScrollBar
        {
            get
            {
                return InnerControl.HScrollBar;
            }
            set
            {
                InnerControl.HScrollBar = value;
            }
        }

        /// <summary>
        /// Not persisted; RenderImageMapAreas starts its scan at this row.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public int FirstVisibleRow
        {
            get
            {
                return InnerControl.FirstVisibleRow;
            }
            set
            {
                InnerControl.FirstVisibleRow = value;
            }
        }

        /// <summary>
        /// Forwards the request to the inner control, which may change FirstVisibleRow.
        /// </summary>
        public void EnsureRowVisible(int rowIndex)
        {
            InnerControl.EnsureRowVisible(rowIndex);
        }

        #endregion

        #region Tooltips

        /// <summary>
        /// Stored here, not on the inner control, whose tooltips stay off; false makes
        /// RenderImageMap emit no map at all.
        /// </summary>
        [
       ViewStateProperty,
        DefaultValue(true),
        Category("Behavior"),
        Description("Indicates whether tooltips should be displayed on activities.")
        ]
        public bool ShowTooltips
        {
            get
            {
                return _showToolTips;
            }
            set
            {
                _showToolTips = value;
            }
        }

        /// <summary>
        /// Chooses the branch in ActivitySheet.RenderImageMapAreas: true gives one area per bar
        /// style that shows tooltips, false gives a single area per activity bar.
        /// </summary>
        [
        ViewStateProperty,
        DefaultValue(true),
        Category("Behavior"),
        Description("Indicates whether tooltips should be displayed using activity bar styles.")
        ]
        public bool EnableStyleToolTips
        {
            get
            {
                return InnerControl.EnableStyleToolTips;
            }
            set
            {
                InnerControl.EnableStyleToolTips = value;
            }
        }

        /// <summary>
        /// Held by the inner control; with no DefaultValue attribute, the ShouldSerialize and Reset
        /// pair below, found by naming convention, handle persistence through the inner descriptor.
        /// </summary>
        [
       ViewStateProperty,
        Category("Behavior"),
        Description("The format of tooltip for activities.")
        ]
        public string ActivityToolTip
        {
            get
            {
                return InnerControl.ActivityToolTip;
            }
            set
            {
                InnerControl.ActivityToolTip = value;
            }
        }

        private bool ShouldSerializeActivityToolTip()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
            return descriptor.ShouldSerializeValue(InnerControl);
        }

        private void ResetActivityToolTip()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
            descriptor.ResetValue(InnerControl);
        }

        #endregion

        /// <summary>
        /// Returns the inner control's own hit-test type, so callers depend on the Windows Forms
        /// assembly.
        /// </summary>
        public ILOG.Views.Gantt.Windows.Forms.GanttSheet.HitTestInfo HitTest(Point point)
        {
            return InnerControl.HitTest(point);
        }

        /// <summary>
        /// Interactivity follows Enabled, so a disabled sheet is treated as non-interactive by the
        /// base.
        /// </summary>
        override protected bool IsInteractive
        {
            get
            {
                return this.Enabled;
            }
        }

        /// <summary>
        /// Image click coordinates are handed to the inner control before base handling runs, so
        /// anything the base raises sees the inner control after it has processed the point.
        /// </summary>
        protected override void OnClick(ImageClickEventArgs e)
        {
            InnerControl.OnImageClick(new Point(e.X, e.Y));
            base.OnClick(e);
        }

        /// <summary>
        /// Hidden from the designer and not persisted; it must be set in code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public ITimeRange TimeBounds
        {
            get
            {
                return InnerControl.TimeBounds;
            }
            set
            {
                InnerControl.TimeBounds = value;
            }
        }

        [
        ViewStateProperty,
        DefaultValue(50),
        RefreshProperties(RefreshProperties.All),
        Category("Behavior"),
        Description("The right and left margin for time scrolling.")
        ]
        public int TimeMargin
        {
            get
            {
                return InnerControl.TimeMargin;
            }
            set
            {
                InnerControl.TimeMargin = value;
            }
        }
        #region event

        /// <summary>
        /// Gates the image map: with tooltips off, no controller, or a controller reporting zero
        /// rows, the method returns null and no area is rendered. For example, a controller with 0
        /// rows returns null even when ShowTooltips is true.
        /// </summary>
        protected override string RenderImageMap(HtmlTextWriter writer)
        {
            if (ShowTooltips && RowController != null && RowController.RowCount != 0)
            {
                return base.RenderImageMap(writer);
            }
            return null;
        }

        /// <summary>
        /// Base filtering runs first, then whole collections are removed by key; the keys must
        /// equal the property names for the removal to take effect.
        /// </summary>
        protected override void FilterViewStateProperties(IDictionary properties)
        {
            base.FilterViewStateProperties(properties);

            if (!EnableBarStyleViewState)
            {
                properties.Remove("ActivityBarStyles");
            }

            if (!EnableDateIndicatorsViewState)
            {
                properties.Remove("DateIndicators");
            }

            if (!EnableTimeGridViewState)
            {
                properties.Remove("TimeGrids");
            }

        }


        /// <summary>
        /// For the first parsed TimeGrid or ActivityBarStyle, a collection still at its default is
        /// cleared so markup replaces the defaults instead of adding to them. Once an item is
        /// added, the inner descriptor is expected to report the collection as changed, so later
        /// items are only appended: a default of one grid plus two grids in markup leaves exactly
        /// those two.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TimeGrid)
            {
                if (!ShouldSerializeTimeGrids())
                {
                    TimeGrids.Clear();
                }
                TimeGrids.Add(obj as TimeGrid);
            }
            else if (obj is DateIndicator)
            {
                // Date indicators are appended without clearing, consistent with
                // ShouldSerializeDateIndicators treating an empty collection as the default.
                DateIndicators.Add(obj as DateIndicator);
            }
            else if (obj is ActivityBarStyle)
            {
                if (!ShouldSerializeActivityBarStyles())
                {
                    ActivityBarStyles.Clear();
                }
                ActivityBarStyles.Add(obj as ActivityBarStyle);
            }
            else
                base.AddParsedSubObject(obj);
        }

        #endregion
    }

    /// <summary>
    /// Concrete sheet whose rows are activities; it creates its inner Windows Forms ActivitySheet
    /// with the argument false.
    /// </summary>
    [
    Designer("ILOG.Views.Gantt.Web.UI.Design.ActivitySheetDesigner"),
    LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
    ToolboxData("<{0}:ActivitySheet runat=server></{0}:ActivitySheet>")
    ]
    public class ActivitySheet : ILOG.Views.Gantt.Web.UI.GanttSheet
    {
        public ActivitySheet()
            : base(new ILOG.Views.Gantt.Windows.Forms.ActivitySheet(false))
        {
        }

        /// <summary>
        /// Re-types the inner control again so activity and constraint members are reachable.
        /// </summary>
        internal new ILOG.Views.Gantt.Windows.Forms.ActivitySheet InnerControl
        {
            get
            {
                return (ILOG.Views.Gantt.Windows.Forms.ActivitySheet)base.InnerControl;
            }
        }

        //
        // Summary:
        //     Gets the index of the row corresponding to an activity in this Gantt sheet.
        //
        // Parameters:
        //   activity:
        //     The activity.
        //
        // Returns:
        //     The index of the row containing this activity, or -1 if it is not found.
        public int GetRowIndex(IActivity activity)
        {
            return InnerControl.GetRowIndex(activity);
        }

        //
        // Summary:
        //     Gets the activity at a given row index.
        //
        // Parameters:
        //   rowIndex:
        //     The row index.
        //
        // Returns:
        //     The corresponding activity.
        public IActivity GetActivityAt(int rowIndex)
        {
            return InnerControl.GetActivityAt(rowIndex);
        }

        /// <summary>
        /// Pairs with DrawConstraintLink and HitTestConstraintLink; both events subscribe directly
        /// on the inner control.
        /// </summary>
        [
        ViewStateProperty,
        Category("Behavior"),
        Description("Indicates if the user will handle the painting of constraint links."),
        DefaultValue(false)
        ]
        public bool ConstraintsOwnerDraw
        {
            get
            {
                return InnerControl.ConstraintsOwnerDraw;
            }
            set
            {
                InnerControl.ConstraintsOwnerDraw = value;
            }
        }

        [
        Category("Behavior"),
        Description("Occurs when the activity sheet draws constraint links in owner draw mode.")
        ]
        public event DrawConstraintLinkEventHandler DrawConstraintLink
        {
            add
            {
                InnerControl.DrawConstraintLink += value;
            }
            remove
            {
                InnerControl.DrawConstraintLink -= value;
            }
        }

        [
        Category("Behavior"),
        Description("Occurs when the activity sheet does hit testing on constraint links in owner draw mode.")
        ]
        public event HitTestConstraintLinkEventHandler HitTestConstraintLink
        {
            add
            {
                InnerControl.HitTestConstraintLink += value;
            }
            remove
            {
                InnerControl.HitTestConstraintLink -= value;
            }
        }

        [
        ViewStateProperty,
        DefaultValue(ConstraintLinkStyle.Direct),
        Category("Appearance"),
        Description("The style of constraint links between activities.")
        ]
        public ConstraintLinkStyle ConstraintLinkStyle
        {
            get
            {
                return InnerControl.ConstraintLinkStyle;
            }
            set
            {
                InnerControl.ConstraintLinkStyle = value;
            }
        }

        [
        ViewStateProperty,
        AmbientValue(typeof(Color), ""),
        Category("Colors"),
        Description("The color of constraint links.")
        ]
        public Color ConstraintsColor
        {
            get
            {
                return InnerControl.ConstraintsColor;
            }
            set
            {
                InnerControl.ConstraintsColor = value;
            }
        }

        /// <summary>
        /// Same borrowed serialization check as in the base class, applied to the constraint color.
        /// </summary>
        private bool ShouldSerializeConstraintsColor()
        {
            PropertyDescriptor descriptor =
                TypeDescriptor.GetProperties(InnerControl)["ConstraintsColor"];
            return descriptor.ShouldSerializeValue(InnerControl);
        }

        /// <summary>
        /// These bounds are float rectangles; the image-map code rounds them with Rectangle.Ceiling
        /// before writing areas.
        /// </summary>
        public RectangleF GetActivityBounds(IActivity activity)
        {
            return InnerControl.GetActivityBounds(activity);
        }

        public RectangleF GetActivityBarBounds(IActivity activity)
        {
            return InnerControl.GetActivityBarBounds(activity);
        }

        public RectangleF GetConstraintBounds(IConstraint constraint)
        {
            return InnerControl.GetConstraintBounds(constraint);
        }

        #region client image map
        /// <summary>
        /// Scans rows from FirstVisibleRow and stops at the first row whose top is below
        /// TimeRectangle.Bottom. Because the test is strict, a row starting exactly at Bottom is
        /// still visited, but its intersection has zero height and gets no area.
        /// </summary>
        protected override void RenderImageMapAreas(HtmlTextWriter writer)
        {
            int count = RowCount;
            Rectangle timeRectangle = TimeRectangle;
            for (int i = FirstVisibleRow; i < count; i++)
            {
                Rectangle bounds = GetRowBounds(i);
                if (bounds.Y > timeRectangle.Bottom)
                    break;

                // The activity is looked up per row; both branches below measure its bar against
                // the time rectangle.
                IActivity activity = GetActivityAt(i);
                if (EnableStyleToolTips)
                {
                    // A Graphics is created from the inner control for each row and disposed by
                    // the using block; style bounds are measured with it.
                    using (Graphics graphics = InnerControl.CreateGraphics())
                    {
                        ActivityBarStyleCollection styles = InnerControl.InternalGetActivityBarStyles(activity);
                        // The styles are copied before Reverse so the control's collection keeps
                        // its order. Reversing writes the last style's area first, and browsers
                        // resolve overlapping map areas in favor of the first one in document
                        // order.
                        ArrayList list = new ArrayList(styles);
                        list.Reverse();
                        foreach (ActivityBarStyle style in list)
                        {
                            if (style.ShowToolTip)
                            {
                                RectangleF rf = style.GetBarAndSymbolBounds(
                                        graphics,
                                        activity,
                                        InnerControl,
                                        bounds.Y);

                                // Ceiling rounds each of X, Y, Width and Height up separately:
                                // (10.2, 5.5, 30.1, 8.0) becomes (11, 6, 31, 8). Intersect then
                                // clips the area to the visible time area.
                                Rectangle rarea = Rectangle.Ceiling(rf);
                                rarea.Intersect(timeRectangle);

                                // A zero width or height after clipping means the style lies
                                // outside the visible time area, so no area is written.
                                if (rarea.Width != 0 && rarea.Height != 0)
                                {
                                    string tooltip = InnerControl.GetStyleToolTip(activity, style);
                                    // An empty tooltip string suppresses the area, so styles
                                    // without text add no clickable region.
                                    if (tooltip.Length != 0)
                                        AddToolTipMapArea(writer, rarea, tooltip, null);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without style tooltips, each activity gets one area covering its whole bar,
                    // with text from GetActivityToolTip, clipped the same way.
                    RectangleF rf = GetActivityBarBounds(activity);
                    Rectangle rarea = Rectangle.Ceiling(rf);
                    rarea.Intersect(timeRectangle);

                    if (rarea.Width != 0 && rarea.Height != 0)
                    {
                        string tooltip = InnerControl.GetActivityToolTip(activity);
                        if (tooltip.Length != 0)
                            AddToolTipMapArea(writer, rarea, tooltip, null);
                    }
                }

            }
        }
        #endregion
    }

}
