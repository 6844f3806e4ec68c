using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Windows.Forms;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Internal;
using ILOG.Views.Web.UI;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Web.UI.WebControls;
namespace ILOG.Views.Gantt.Web.UI
{
	/// <summary>
	/// Represents a gantt chart for the web.
	/// </summary>
	/// <remarks>This gantt chart class behaves as an image control. As such, it renders a
	/// snapshot of what it looks like into the page. Clicks on the image are forwarded
	/// to the underlying gantt chart control.</remarks>
	[Designer("ILOG.Views.Gantt.Web.UI.Design.ScrollGanttSheetDesigner"),
#pragma warning disable 1591
	DefaultProperty("RowController"),
	LicenseProvider(typeof(ILOGWinFormsLicenseProvider))
#pragma warning restore 1591
	]
	public abstract class ScrollGanttSheet : ImageControl, ITimeScrollable, ITimeLine
	{
		/// <summary>
		/// The wrapped desktop chart; every public property reads and writes through InnerControl,
		/// so this object holds almost no chart state of its own.
		/// </summary>
		private ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet _innerControl;
		/// <summary>
		/// Private backing delegates for the events re-raised below; handlers see this web control
		/// as sender, never the inner control.
		/// </summary>
		private EventHandler VisibleDurationChangedEvent;
		private TimeLineChangeEventHandler TimeLineChangingEvent;
		private TimeLineChangeEventHandler TimeLineChangedEvent;
		private EventHandler VisibleWidthChangedEvent;
		private EventHandler TimeScaleRowsChangedEvent;
		private EventHandler AdjustTimeScaleRowsEvent;
		/// <summary>
		/// These four flags decide which collections FilterViewStateProperties keeps in view state;
		/// they are plain fields, so each page instance starts with them set to true unless markup
		/// or code changes them.
		/// </summary>
		private bool _enableTimeScaleRowViewState = true;
		private bool _enableBarStyleViewState = true;
		private bool _enableTimeGridViewState = true;
		private bool _enableDateIndicatorViewState = true;
		/// <summary>
		/// Read only by RenderImageMap; the inner control's own tooltips are switched off in the
		/// constructor, so this flag alone decides whether tooltip areas reach the page.
		/// </summary>
		private bool _showToolTips = true;

		/// <summary>
		/// The inner chart is put into initialization mode here and taken out in OnInit or
		/// LoadViewState; until then, time line and visible duration events are swallowed by the
		/// forwarding handlers.
		/// </summary>
		internal ScrollGanttSheet(ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet sheet)
		{
			// License validation comes first, so a failure throws before any handler is attached
			// to the inner control.
			sheet.ValidateLicense(typeof(ScrollGanttSheet), this);

			_innerControl = sheet;
			// Desktop tooltips and editing tooltips cannot show on a static image; tooltips are
			// rendered through the image map instead.
			_innerControl.ShowTooltips = false;
			_innerControl.GanttSheet.ShowEditingToolTips = false;
			// No border, so the rendered image carries only the chart; the page border comes from
			// the web control's own BorderColor.
			_innerControl.BorderStyle = System.Windows.Forms.BorderStyle.None;

			// Each subscription here has a matching removal in Dispose; add or drop them in pairs,
			// or the inner control keeps this page object alive.
			_innerControl.TimeLineChanging += TimeLineIsChanging;
			_innerControl.TimeLineChanged += TimeLineHasChanged;

			_innerControl.VisibleWidthChanged += VisibleWidthHasChanged;
			_innerControl.VisibleDurationChanged += VisibleDurationHasChanged;

			_innerControl.TimeScaleRowsChanged += TimeScaleRowsHasChanged;
			_innerControl.AdjustTimeScaleRows += TimeScaleRowsAdjusted;

			_innerControl.GanttSheet.GridsChanged += GridsHasChanged;

			// BeginInit must follow the subscriptions, and it must be balanced by exactly one
			// EndInit in OnInit or LoadViewState.
			_innerControl.BeginInit();
		}

		/// <summary>
		/// Forces the handle to exist before any access, because the chart needs a created control
		/// to lay itself out and to render ToImage. Every member below goes through this property
		/// rather than the field.
		/// </summary>
		internal ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet InnerControl
		{
			get
			{
				// CreateControl runs only once; later calls see IsHandleCreated and return the
				// same instance.
				if (!_innerControl.IsHandleCreated)
				{
					_innerControl.CreateControl();
				}
				return _innerControl;
 			}
		}

		/// <summary>See <see cref="System.IDisposable.Dispose">Dispose</see>.</summary>
		public override void Dispose()
		{
			_innerControl.TimeLineChanging -= TimeLineIsChanging;
			_innerControl.TimeLineChanged -= TimeLineHasChanged;

			_innerControl.VisibleWidthChanged -= VisibleWidthHasChanged;
			_innerControl.VisibleDurationChanged -= VisibleDurationHasChanged;

			_innerControl.TimeScaleRowsChanged -= TimeScaleRowsHasChanged;
			_innerControl.AdjustTimeScaleRows -= TimeScaleRowsAdjusted;

			_innerControl.GanttSheet.GridsChanged -= GridsHasChanged;

			base.Dispose();
			// The inner control is disposed after the base, since this class owns it; it is
			// created by the subclass and never handed out except through the internal
			// InnerControl property.
			_innerControl.Dispose();
		}

		/// <summary>
		/// In the designer, grids rebuilt by the inner control must leave the design container,
		/// otherwise stale components would be serialized alongside the new collection content.
		/// </summary>
		private void GridsHasChanged(object sender, EventArgs e)
		{
			if (Site != null && Site.DesignMode)
			{
				foreach (TimeGrid grid in TimeGrids)
				{
					if (grid.Site != null)
					{
						grid.Site.Container.Remove(grid);
					}
				}
			}
		}

		/// <summary>
		/// Changes made while the inner chart is initializing, such as restoring view state, are
		/// not reported, so page handlers see only changes made after setup.
		/// </summary>
		private void TimeLineIsChanging(object sender, TimeLineChangeEventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (TimeLineChangingEvent != null)
				{
					TimeLineChangingEvent(this, e);
				}
			}
		}
		private void TimeLineHasChanged(object sender, TimeLineChangeEventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (TimeLineChangedEvent != null)
				{
					TimeLineChangedEvent(this, e);
				}
			}
		}

		private void VisibleDurationHasChanged(object sender, EventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (VisibleDurationChangedEvent != null)
				{
					VisibleDurationChangedEvent(this, e);
				}
			}
		}
		private void VisibleWidthHasChanged(object sender, EventArgs e)
		{
			if (!InnerControl.IsInitializing)
			{
				if (VisibleWidthChangedEvent != null)
				{
					VisibleWidthChangedEvent(this, e);
				}
			}
		}

		/// <summary>
		/// Unlike the time line handlers, this one raises its event even during initialization;
		/// rows built while loading are still reported.
		/// </summary>
		private void TimeScaleRowsHasChanged(object sender, EventArgs e)
		{
			// Same designer cleanup as GridsHasChanged, applied to the rebuilt time scale rows.
			if (Site != null && Site.DesignMode)
			{
				foreach (TimeScaleRow row in TimeScaleRows)
				{
					if (row.Site != null)
					{
						row.Site.Container.Remove(row);
					}
				}
			}
			if (TimeScaleRowsChangedEvent != null)
			{
				TimeScaleRowsChangedEvent(this, e);
			}
		}

		/// <summary>
		/// Raised during initialization too, so a handler can adjust rows before the first image is
		/// drawn.
		/// </summary>
		private void TimeScaleRowsAdjusted(object sender, EventArgs e)
		{
			if (AdjustTimeScaleRowsEvent != null)
			{
				AdjustTimeScaleRowsEvent(this, e);
			}
		}

		/// <summary>Occurs when the visible time duration has changed.</summary>
		/// <event_dstype>System.EventHandler</event_dstype>
        [Category("Time"),
		Description("Occurs when the visible time duration has changed.")]
		public event EventHandler VisibleDurationChanged
		{
			// Synchronized accessors lock this instance while the delegate is combined, so
			// concurrent add and remove calls do not lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				VisibleDurationChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				VisibleDurationChangedEvent -= value;
			}
		}

		/// <summary>Occurs when the time line is changing.</summary>
		/// <event_dstype>ILOG.Views.Gantt.Windows.Forms.TimeLineChangeEventHandler</event_dstype>
		[Category("Time"),
		Description("Occurs when the time line is changing.")]
		public event TimeLineChangeEventHandler TimeLineChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				TimeLineChangingEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				TimeLineChangingEvent -= value;
			}
		}

		/// <summary>Occurs when the time line has changed.</summary>
		/// <event_dstype>ILOG.Views.Gantt.Windows.Forms.TimeLineChangeEventHandler</event_dstype>
		[Category("Time"),
		Description("Occurs when the time line has changed.")]
		public event TimeLineChangeEventHandler TimeLineChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				TimeLineChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				TimeLineChangedEvent -= value;
			}
		}

		/// <summary>Occurs when the visible width has changed.</summary>
		/// <event_dstype>System.EventHandler</event_dstype>
		[Category("Time"),
		Description("Occurs when the visible width has changed.")]
		public event EventHandler VisibleWidthChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				VisibleWidthChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				VisibleWidthChangedEvent -= value;
			}
		}

		/// <summary>Occurs when the rows of the time scale have changed.</summary>
		/// <event_dstype>System.EventHandler</event_dstype>
		[Category("TimeScale"),
		Description("Occurs when the rows of the time scale have changed.")]
		public event EventHandler TimeScaleRowsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				TimeScaleRowsChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				TimeScaleRowsChangedEvent -= value;
			}
		}

		/// <summary>Occurs when the rows of the time scale must be recomputed.</summary>
		/// <event_dstype>System.EventHandler</event_dstype>
		[Category("TimeScale"),
		Description("Occurs when the rows of the time scale must be recomputed.")]
		public event EventHandler AdjustTimeScaleRows
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				AdjustTimeScaleRowsEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				AdjustTimeScaleRowsEvent -= value;
			}
		}

		#region Behavior

		/// <summary>
		/// Gets or sets a value indicating whether to automatically save the gantt time scale rows to the web page view state.
		/// </summary>
		/// <value><c>true</c> (the default), <c>false</c>.</value>
		/// <remarks>In the normal case the <see cref="TimeScaleRows"/> are saved
		/// to the web page view state so they may be persisted through round-trips to the server.
		/// In the event that the program wants to omit the GanttSheet <see cref="TimeScaleRows"/> from the web page view state, it may
		/// do so by setting this property to <c>false</c>.</remarks>
		[Description("Whether the control automatically saves its time scale rows for use in round-trips."),
		Category("Behavior"),
		DefaultValue(true)]
		public bool EnableTimeScaleRowViewState
		{
			get { return _enableTimeScaleRowViewState; }
			set { _enableTimeScaleRowViewState = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically save the gantt
		/// bar styles to the web page view state.</summary>
		/// <value><c>true</c> (default), <c>false</c>.</value>
		/// <remarks>In the normal case the <see cref="ActivityBarStyles"/> are saved
		/// to the web page view state so they may be persisted through round-trips to the server.
		/// In the event that the program wants to omit the <see cref="ActivityBarStyles"/> from the
		/// web page view state, it may
		/// do so by setting this property to <c>false</c>.</remarks>
		[Description("Whether the control automatically saves its bar styles for use in round-trips."),
		Category("Behavior"),
		DefaultValue(true)]
		public bool EnableBarStyleViewState
		{
			get { return _enableBarStyleViewState; }
			set { _enableBarStyleViewState = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically save the gantt
		/// time grids to the web page view state.</summary>
		/// <value><c>true</c> (default), <c>false</c>.</value>
		/// <remarks>In the normal case the <see cref="TimeGrids"/> are saved
		/// to the web page view state so they may be persisted through round-trips to the server.
		/// In the event that the program wants to omit the <see cref="TimeGrids"/> from the
		/// web page view state, it may
		/// do so by setting this property to <c>false</c>.</remarks>
		[Description("Whether the control automatically saves its time grids for use in round-trips."),
		Category("Behavior"),
		DefaultValue(true)]
		public bool EnableTimeGridViewState
		{
			get { return _enableTimeGridViewState; }
			set { _enableTimeGridViewState = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically save the gantt
		/// date indicators to the web page view state.</summary>
		/// <value><c>true</c> (default), <c>false</c>.</value>
		/// <remarks>In the normal case the <see cref="DateIndicators"/> are saved
		/// to the web page view state so they may be persisted through round-trips to the server.
		/// In the event that the program wants to omit the <see cref="DateIndicators"/> from the
		/// web page view state, it may do so by setting this property to <c>false</c>.</remarks>
		[Description("Whether the control automatically saves its date indicators for use in round-trips."),
		Category("Behavior"),
		DefaultValue(true)]
		public bool EnableDateIndicatorsViewState
		{
			get { return _enableDateIndicatorViewState; }
			set { _enableDateIndicatorViewState = value; }
		}

		#endregion

		#region Properties pour HTML

		/// <summary>
		/// Gets or sets the color of the outside border of the chart.
		/// </summary>
		[Category("Colors")]
		public override Color BorderColor
		{
			get { return base.BorderColor; }
			set { base.BorderColor = value; }
		}

		/// <summary>
		/// Gets or sets the width of the gantt chart.
		/// </summary>
		/// <value>
		/// <para>A <see cref="P:System.Web.UI.WebControls.Unit">Unit</see>
		/// , default value is <c><![CDATA[Unit.Pixel(200)]]></c>.</para>
		/// </value>
		public override Unit Width
		{
			// Width is always reported in pixels from the inner control, whatever unit was set.
			get { return Unit.Pixel(InnerControl.Width); }
			set
			{
				// Only the numeric part of the Unit is used, so Unit.Percentage(50) becomes a 50
				// pixel wide chart. The fraction is truncated, so 120.7 becomes 120.
				InnerControl.Width = (int)value.Value;
				// The base width is copied from the inner control after the set, so both agree
				// even if the inner control adjusts the value.
				base.Width = InnerControl.Width;
			}
		}

		/// <summary>
		/// Gets or sets the height of the gantt chart.
		/// </summary>
		/// <value>
		/// <para>A <see cref="P:System.Web.UI.WebControls.Unit">Unit</see>
		/// , default value is <c><![CDATA[Unit.Pixel(200)]]></c>.</para>
		/// </value>
		public override Unit Height
		{
			get { return Unit.Pixel(InnerControl.Height); }
			set
			{
				// Same pixel-only conversion as Width; the unit type is ignored.
				InnerControl.Height = (int)value.Value;
				base.Height = InnerControl.Height;
			}
		}

		/// <summary>
		/// Gets or sets the font used to draw the text.
		/// </summary>
		/// <value>A <see cref="Font">font</see>.
		/// Default is <see langword="null"/>.</value>
		/// <remarks>If the <see cref="TextFont"/> is <c>null</c>, the
		/// browser's default font is used.</remarks>
		[Category("Appearance")]
		[DescriptionAttribute("The font used to draw text.")]
		[AmbientValue(null)]
		[ViewStateProperty]
		public Font TextFont
		{
			get
			{
				return InnerControl.Font;
			}
			set
			{
				InnerControl.Font = value;
			}
		}

		/// <summary>
		/// Delegates the serialize decision to the inner control's own descriptor, so the markup
		/// keeps a font only when the desktop control would persist it. The other ShouldSerialize
		/// and Reset helpers below follow the same pattern.
		/// </summary>
		private bool ShouldSerializeTextFont()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["Font"];
			return prop.ShouldSerializeValue(InnerControl);
		}

		#region Inherited members

		/// <summary>See <see cref="P:System.Web.UI.WebControls.WebControl.Font">Font
		/// </see>.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override FontInfo Font
		{
			// Hidden from the designer because the rendered image is drawn with TextFont; the HTML
			// font settings have no effect on the picture.
			get
			{
				return base.Font;
			}
		}

		#endregion

		#region Properties for Controller

		/// <summary>
		/// Gets or sets the time controller for the sheet.
		/// </summary>
		[Category("Data"),
		Description("The time controller for the chart."),
		Bindable(true),
		RefreshProperties(RefreshProperties.All),
		AmbientValue(null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITimeLine TimeLine
		{
			get
			{
				return InnerControl.TimeLine;
			}
			set
			{
				// The cycle check runs only at design time; at run time a time line that leads
				// back to this control is assigned without checking.
				if (Site != null && Site.DesignMode)
				{
					ILOG.Views.Gantt.Windows.Forms.TimeControl.CheckForTimeLineCycles(this, value);
				}
				InnerControl.TimeLine = value;
			}
		}

		/// <summary>
		/// Gets or sets the visible time interval for the chart.
		/// </summary>
		/// <value>A <see cref="DateTimeInterval">time interval</see>.</value>
		/// <remarks>This value corresponds to the interval between the
		/// <see cref="FirstVisibleTime" /> and the <see cref="LastVisibleTime" />.</remarks>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTimeInterval VisibleTimeInterval
		{
			get { return InnerControl.VisibleTimeInterval; }
			set { InnerControl.VisibleTimeInterval = value; }
		}

		/// <summary>
		/// Gets or sets the last visible time for the sheet.
		/// </summary>
        [Category("Time"),
		Description("The last visible time for the control."),
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime LastVisibleTime
		{
			get
			{
				return InnerControl.LastVisibleTime;
			}
			set
			{
				InnerControl.LastVisibleTime = value;
			}
		}

		/// <summary>
		/// Gets the gantt model object.
		/// </summary>
		/// <value>An <see cref="ILOG.Views.Gantt.Data.IGanttModel">IGanttModel</see>.</value>
		/// <remarks>This property lets you gain access the <see cref="ILOG.Views.Gantt.Data.IGanttModel"/>
		/// created by the gantt sheet automatically. This object is exposed so that layout and
		/// edition event handling code can be used without accessing the <see cref="GanttSheet"/>
		/// property, that may not be available when simpler <see cref="ScrollGanttSheet"/>
		/// is used.</remarks>
		[Browsable(false)]
		public ILOG.Views.Gantt.Data.IGanttModel GanttModel
		{
			get { return InnerControl.GanttModel; }
		}

		/// <summary>
		/// Gets or sets the row controller for the sheet.
		/// </summary>
		[Category("Data"),
		Description("The row controller for the sheet."),
		Bindable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		AmbientValue(null)]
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

		/// <summary>
		/// Gets or sets a value indicating whether to automatically compute the grid when the zoom factor factor changes.
		/// </summary>
		/// <value><c>true</c> (default), <c>false</c>.</value>
		/// <remarks>
		/// <para>Setting this property to <c>true</c> (the default) will cause the
		/// horizontal grid lines drawn on the
		/// <see cref="GanttSheet">gantt sheet</see> to appear only for major time
		/// divisions.</para>
		/// </remarks>
		[Description("Indicates whether the grid should be automatically adjusted with the time scale."),
		Category("Appearance"),
		ViewStateProperty,
		DefaultValue(true)]
		public bool AutoGrid
		{
			get
			{
				return InnerControl.AutoGrid;
			}
			set
			{
				InnerControl.AutoGrid = value;
			}
		}
		#endregion

		#region Properties for TimeScale

		/// <summary>
		/// Gets or sets the font used to draw the text of the time scale.
		/// </summary>
		/// <value>A <see cref="Font">font</see>.
		/// Default is <see langword="null"/>.</value>
		/// <remarks>If the <see cref="TimeScaleFont">TimeScaleFont</see> is <c>null</c>,
		/// the browser's default font is used.</remarks>
		[Category("Appearance"),
		AmbientValue(null),
		Description("The font used for the time scale."),
		ViewStateProperty]
		public Font TimeScaleFont
		{
			get
			{
				return InnerControl.TimeScaleFont;
			}
			set
			{
				InnerControl.TimeScaleFont = value;
			}
		}
		private bool ShouldSerializeTimeScaleFont()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["TimeScaleFont"];

			return prop.ShouldSerializeValue(InnerControl);
		}
		#endregion

		#region Properties for GanttSheet

		/// <summary>
		/// Gets or sets the background color of the sheet.
		/// </summary>
		[Category("Colors"),
		DefaultValue(typeof(Color), "Window"),
		Description("The background color."),
		ViewStateProperty,
		RefreshProperties(RefreshProperties.All)]
		public override Color BackColor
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

		/// <summary>
		/// Gets or sets the alternating background color of the sheet.
		/// </summary>
        [Category("Colors"),
		Description("The alternating background color."),
		AmbientValue(typeof(Color), ""),
		ViewStateProperty]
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
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["AlternatingBackColor"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Gets or sets the foreground color of the sheet.
		/// </summary>
        [Category("Colors"),
		Description("The foreground color."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "WindowText")]
		public override Color ForeColor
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

		/// <summary>
		/// Gets or sets the color of the non-row area of the chart.
		/// </summary>
		[Category("Colors"),
		Description("The color of the non-row area of the chart."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "AppWorkspace")]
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

		/// <summary>
		/// Gets or sets the color of grid lines of the sheet.
		/// </summary>
		[Category("Colors"),
		Description("The color of grid lines."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "Control")]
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
		/// Gets or sets the style of horizontal grid lines of the sheet.
		/// </summary>
		[Category("Appearance"),
		Description("The style of horizontal grid lines."),
		ViewStateProperty,
		DefaultValue(ILOG.Views.Windows.Forms.GridLineStyle.Dotted)]
		public ILOG.Views.Windows.Forms.GridLineStyle GridLineStyle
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

		/// <summary>
		/// Gets or sets the background color of the time scale.
		/// </summary>
        [Category("Colors"),
		Description("The background color of the time scale."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "Control")]
		public Color TimeScaleBackColor
		{
			get
			{
				return InnerControl.TimeScaleBackColor;
			}
			set
			{
				InnerControl.TimeScaleBackColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the foreground color of the time scale.
		/// </summary>
        [Category("Colors"),
		Description("The foreground color of the time scale."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "ControlText")]
		public Color TimeScaleForeColor
		{
			get
			{
				return InnerControl.TimeScaleForeColor;
			}
			set
			{
				InnerControl.TimeScaleForeColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the background color of the selected rows of the sheet.
		/// </summary>
        [Category("Colors"),
		Description("The background color of selected rows."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "Highlight")]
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

		/// <summary>
		/// Gets or sets the foreground color of the selected rows of the sheet.
		/// </summary>
		[Category("Colors"),
		Description("The foreground color of selected rows."),
		ViewStateProperty,
		DefaultValue(typeof(Color), "HighlightText")]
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


		/// <summary>
		/// Gets or sets whether rows are owner-drawn.
		/// </summary>
		/// <value><c>true</c> if Gantt sheet rows are owner-drawn, <c>false</c> otherwise.</value>
		/// <remarks>Setting the <see cref="GanttSheetOwnerDraw">GanttSheetOwnerDraw</see>
		/// property to <see langword="true"/> causes
		/// the <see cref="DrawGanttSheetRow">DrawGanttSheetRow</see> event to be raised
		/// when the control needs to paint rows.
		/// In that case, the <see cref="ActivityBarStyles">ActivityBarStyles</see>
		/// property is not used, so the application can draw the activities as it wishes.</remarks>
		[Category("Behavior"),
		Description("Indicates if the user will handle the painting of gantt sheet rows."),
		ViewStateProperty,
		DefaultValue(false)]
		public bool GanttSheetOwnerDraw
		{
			get { return InnerControl.GanttSheetOwnerDraw; }
			set { InnerControl.GanttSheetOwnerDraw = value; }
		}

		/// <summary>
		/// Occurs when a ganttsheet row needs to be drawn in owner-drawn mode.
		/// </summary>
		/// <event_dstype>ILOG.Views.Gantt.Windows.Forms.DrawGanttSheetRowEventHandler</event_dstype>
		/// <remarks>
		/// <para>When the control is in owner draw mode, this event is raised when a
		/// gantt row is about to be painted on screen.</para>
		/// <para>Within the <see cref="DrawGanttSheetRow">DrawGanttSheetRow</see>
		/// event handler, it is possible to get more information
		/// about the time interval of the activity, the object associated with
		/// the activity and the bounds within the drawing graphics of the row.</para>
		/// <para>A common use for this event is to call one of the following methods,
		/// in order to draw the activity on the gantt chart :<br/><br/>
		/// The <see cref="ITimeLine.GetSizeOf">GetSizeOf</see> method to get the width of
		/// the activity and position the drawing accordingly
		/// </para>
		/// </remarks>
		[Category("Behavior"),
		Description("Occurs when the gantt sheet draws rows in owner draw mode.")]
		public event DrawGanttSheetRowEventHandler DrawGanttSheetRow
		{
			add { InnerControl.DrawGanttSheetRow += value; }
			remove { InnerControl.DrawGanttSheetRow -= value; }
		}

		/// <summary>
		/// Gets or sets the visibility of the vertical scroll bar.
		/// </summary>
		[Category("Layout"),
		Description("The visibility of the vertical scrollbar."),
		ViewStateProperty,
		Browsable(true),
		DefaultValue(ILOG.Views.Windows.Forms.ScrollBarVisibility.Always)]
		public ILOG.Views.Windows.Forms.ScrollBarVisibility VScrollBar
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

		/// <summary>
		/// Gets or sets the visibility of the horizontal scroll bar.
		/// </summary>
		[Category("Layout"),
		Description("The visibility of the horizontal scrollbar."),
		Browsable(true),
		ViewStateProperty,
		DefaultValue(ILOG.Views.Windows.Forms.ScrollBarVisibility.Always)]
		public ILOG.Views.Windows.Forms.ScrollBarVisibility HScrollBar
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
		/// Gets a collection of <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle">ActivityBarStyle</see> objects
		/// that are used to draw the activities.
		/// </summary>
		/// <value>A <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyleCollection">collection</see> of 
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle">ActivityBarStyle</see> objects.</value>
		/// <remarks>
		/// <para>The <see cref="ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet">gantt chart control</see>
		/// assigns a bar style to each displayed activity, based on the filter expression
		/// of each bar style, in the order in which the styles appear in the collection.</para>
		/// <para>This code sets the color of the bar style
		/// in the ActivityBarStyles collection based on its id field.</para>
		/// <para>Adding a bar style is not required, as a default bar style is used when no
		/// defined styles matches an activity.</para>
		/// <example>
		/// <code>
		/// ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle myStyle;
		/// 
		/// myStyle = new ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle();
		/// myStyle.Select.GradientColor = Color.DodgerBlue;
		/// myStyle.Unselect.GradientColor = Color.LightSkyBlue;
		/// myStyle.Filter = "BarProperties.Category = 0";
		/// ganttChart.ActivityBarStyles.Add(myStyle);
		/// 
		/// myStyle = new ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle();
		/// myStyle.Select.Color = Color.FireBrick;
		/// myStyle.Select.GradientColor = Color.Salmon;
		/// myStyle.Unselect.Color = Color.IndianRed;
		/// myStyle.Unselect.GradientColor = Color.LightPink;
		/// myStyle.Filter = "BarProperties.Category = 1";
		/// ganttChart.ActivityBarStyles.Add(myStyle);
		/// </code>
		/// </example></remarks>
		[Category("Appearance"),
		Description("The collection of styles for activities."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("ILOG.Views.Gantt.Windows.Forms.Design.ActivityBarStyleCollectionEditor", typeof(UITypeEditor)),
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public ActivityBarStyleCollection ActivityBarStyles
		{
			get
			{
				return InnerControl.ActivityBarStyles;
			}
		}

		/// <summary>
		/// Internal rather than private because AddParsedSubObject uses it to tell default styles
		/// from styles already parsed.
		/// </summary>
		internal bool ShouldSerializeActivityBarStyles()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["ActivityBarStyles"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Resets the <see cref="ActivityBarStyles">ActivityBarStyles</see> collection.
		/// </summary>
		/// <remarks>This method is used in the designer to reset the collection of bar styles.</remarks>
		public void ResetActivityBarStyles()
		{
			// The design mode flag is passed so that, in the designer, the reset also updates the
			// design components.
			InnerControl.GanttSheet.ResetActivityBarStyles(Site != null && Site.DesignMode);
		}

		/// <summary>
		/// Gets or sets whether the vertical grid should be painted in the non-row area of the gantt sheet.
		/// </summary>
		/// <value><c>true</c> if vertical grid should be painted to the bottom; otherwise, <c>false</c>.</value>
		[Category("Appearance"),
		Description("Indicates whether the vertical grid should be painted on the non-row area of the Gantt sheet."),
		ViewStateProperty,
		DefaultValue(false),
		Browsable(true)]
		public bool VerticalGridToBottom
		{
			get { return InnerControl.VerticalGridToBottom; }
			set { InnerControl.VerticalGridToBottom = value; }
		}

		/// <summary>
		/// Gets or sets the height of activity bars.
		/// </summary>
		[Category("Layout"),
		Description("The height of activity bars."),
		AmbientValue(-1),
		ViewStateProperty]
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

		private bool ShouldSerializeActivityBarHeight()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["ActivityBarHeight"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Gets or sets whether selected rows should be painted in the Gantt sheet.
		/// </summary>
		/// <value><c>true</c> if selected rows should be shown in the Gantt sheet; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para>Set this property to <c>false</c> so that selected rows are not shown
		/// in the <see cref="GanttSheet">gantt sheet</see>.</para>
		/// </remarks>
		[Category("Appearance"),
		Description("Indicates whether selected rows should be painted on the Gantt sheet."),
		ViewStateProperty,
		DefaultValue(true)]
		public bool ShowSelectedRowsOnGanttSheet
		{
			get { return InnerControl.ShowSelectedRowsOnGanttSheet; }
			set { InnerControl.ShowSelectedRowsOnGanttSheet = value; }
		}

		/// <summary>
		/// Gets the collection of vertical separators of the gantt sheet.
		/// </summary>
		/// <value>A <see cref="ILOG.Views.Gantt.Windows.Forms.TimeGridCollection">collection
		/// </see> of <see cref="ILOG.Views.Gantt.Windows.Forms.TimeGrid">TimeGrid</see>
		/// objects.</value>
		/// <remarks>
		/// <para>This collection is empty by default and is not managed automatically
		/// by the control. It is therefore the application's responsibility to
		/// maintain a coherent view of what is displayed within the control.</para>
		/// <para>If too much vertical grid separators are drawn on the sheet, this can
		/// prevent the control from displaying properly.</para>
		/// </remarks>
		[Category("Appearance"),
		Description("The collection of vertical grids of the Gantt sheet."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionEditor), typeof(UITypeEditor)),
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(string))]
		public TimeGridCollection TimeGrids
		{
			get
			{
				return InnerControl.TimeGrids;
			}
		}

		internal bool ShouldSerializeTimeGrids()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		internal void ResetTimeGrids()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
			prop.ResetValue(InnerControl);
		}

		/// <summary>
		/// Gets the collection of date indicators of the gantt sheet.
		/// </summary>
		/// <value>A <see cref="ILOG.Views.Gantt.Windows.Forms.DateIndicatorCollection">collection
		/// </see> of <see cref="ILOG.Views.Gantt.Windows.Forms.DateIndicator">DateIndicator</see>
		/// objects.</value>
		/// <remarks>
		/// <para>This collection is empty by default and is not managed automatically
		/// by the control. It is therefore the application's responsibility to
		/// maintain a coherent view of what is displayed within the control.</para>
		/// </remarks>
		[Category("Appearance"),
		Description("The collection of date indicators."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(ILOG.Views.Gantt.Windows.Forms.Design.DateIndicatorCollectionEditor), typeof(UITypeEditor)),
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(string))]
		public DateIndicatorCollection DateIndicators
		{
			get
			{
				return InnerControl.DateIndicators;
			}
		}

		internal bool ShouldSerializeDateIndicators()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["DateIndicators"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		internal void ResetDateIndicators()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["DateIndicators"];
			prop.ResetValue(InnerControl);
		}
		#endregion

		#region Properties of TimeScale

		/// <summary>
		/// Gets or sets whether the time scale rows are owner-drawn.
		/// </summary>
		/// <value><c>true</c> if rows are owner-drawn, <c>false</c> otherwise.</value>
		/// <remarks>Setting the <see cref="TimeScaleOwnerDraw">TimeScaleOwnerDraw</see>
		/// property to <see langword="true"/> causes
		/// the <see cref="DrawTimeScaleRow">DrawTimeScaleRow</see> event to be raised
		/// when the control needs to paint rows.</remarks>
		[Category("Behavior"),
		Description("Indicates if the user will handle the painting of time scale rows."),
		ViewStateProperty,
		DefaultValue(false)]
		public bool TimeScaleOwnerDraw
		{
			get
			{
				return InnerControl.TimeScaleOwnerDraw;
			}
			set
			{
				InnerControl.TimeScaleOwnerDraw = value;
			}
		}

		/// <summary>
		/// Occurs when a time scale row needs to be drawn in owner-drawn mode.
		/// </summary>
		/// <event_dstype>ILOG.Views.Gantt.Windows.Forms.DrawTimeScaleRowEventHandler</event_dstype>
		[Category("Behavior"),
		Description("Occurs when the time scale draws rows in owner draw mode.")]
		public event DrawTimeScaleRowEventHandler DrawTimeScaleRow
		{
			add { InnerControl.DrawTimeScaleRow += value; }
			remove { InnerControl.DrawTimeScaleRow -= value; }
		}

		/// <summary>
		/// Gets or sets the drawing mode of the time scale.
		/// </summary>
		[Category("Appearance"),
		Description("The drawing mode for the time scale."),
		DefaultValue(ILOG.Views.Web.UI.FlatStyle.Standard),
		Localizable(true),
		ViewStateProperty
		]
		public ILOG.Views.Web.UI.FlatStyle FlatStyle
		{
			get
			{
				return (ILOG.Views.Web.UI.FlatStyle)InnerControl.FlatStyle;
			}
			set
			{
				InnerControl.FlatStyle = (System.Windows.Forms.FlatStyle)value;
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="ILOG.Views.Gantt.Windows.Forms.TimeScaleRow">TimeScaleRow</see>
		/// objects that define the displayed time scale rows.
		/// </summary>
		/// <value>A <see cref="TimeScaleRowCollection">collection</see> of
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.TimeScaleRow">TimeScaleRow</see> objects.</value>
		/// <remarks>
		/// <para>The rows are drawn in the <see cref="IsHeader">header</see> of the control.</para>
		/// <para>How the rows are drawn depends on their own settings and the value of the
		/// <see cref="TimeScaleRowPolicy">TimeScaleRowPolicy</see> property : each row can
		/// display regular, subdivisions or milestone time scale values (depending on the
		/// <see cref="TimeScaleRow.TimeDivision">rows' TimeDivision</see> property), and
		/// include little ticks, separator or empty cells.</para>
		/// <para>Rows are allocated their height based on the policy, and, each one of them
		/// is divided into cells, corresponding to the value of the
		/// <see cref="TimeScaleRow.TimeDivision">rows' TimeDivision</see> property.</para>
		/// </remarks>
		[Category("Appearance"),
		Description("The collection of rows of the time scale."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(TimeScaleRowCollectionEditor), typeof(UITypeEditor)),
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty),
		ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(string)),
		ReadOnly(true)]
		public TimeScaleRowCollection TimeScaleRows
		{
			get
			{
				return InnerControl.TimeScaleRows;
			}
		}

		private bool ShouldSerializeTimeScaleRows()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["TimeScaleRows"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Gets or sets the policy used to handle the time scale rows.
		/// </summary>
		/// <value>A <see cref="ILOG.Views.Gantt.Windows.Forms.TimeScaleRowPolicy">TimeScaleRowPolicy</see>.
		/// </value>
		/// <remarks>The default value of the
		/// <see cref="TimeScaleRowPolicy">TimeScaleRowPolicy</see> property is
		/// <see cref="ILOG.Views.Gantt.Windows.Forms.TimeScaleRowPolicy.TwoRows">TwoRows</see>.
		/// <para>The time scale is automatically built with at least 2 time scale rows. If
		/// your application don't define rows, the control uses the rows defined by the
		/// <see cref="TimeScale">TimeScale</see> object.</para>
		/// </remarks>
		[Category("Appearance"),
		Description("The policy used to handle the time scale rows."),
		ViewStateProperty,
		DefaultValue(TimeScaleRowPolicy.TwoRows),
		RefreshProperties(RefreshProperties.All)]
		public TimeScaleRowPolicy TimeScaleRowPolicy
		{
			get { return InnerControl.TimeScaleRowPolicy; }
			set { InnerControl.TimeScaleRowPolicy = value; }
		}

		/// <summary>
		/// Gets or sets whether to paint the time scale ticks.
		/// </summary>
		/// <value><c>true</c> (default) if time scale ticks are drawn, <c>false</c> otherwise.</value>
		/// <remarks>Setting this property to <c>false</c> prevents the time scale
		/// ticks from being drawn on the <see cref="IsHeader">header</see> of the control.
		/// </remarks>
		[Category("Appearance"),
		Description("Indicates whether the separators of the time scale should be drawn."),
		ViewStateProperty,
		DefaultValue(true),
		Localizable(true)]
		public bool PaintTimeScaleTicks
		{
			get { return InnerControl.PaintTimeScaleTicks; }
			set { InnerControl.PaintTimeScaleTicks = value; }
		}

		/// <summary>
		/// Gets or sets the first visible time for the sheet.
		/// </summary>
		/// <value>A time.</value>
		/// <remarks>
		/// <para>This value define the first visible time shown on the control. The
		/// other dates depends on the <see cref="LastVisibleTime">end</see> and the
		/// <see cref="TimeScaleRowCollection">rows</see> of the time scale.</para>
		/// </remarks>
		[Category("Time"),
		Description("The first visible time of the control."),
        ViewStateProperty]
		public virtual DateTime FirstVisibleTime
		{
			get
			{
				return InnerControl.FirstVisibleTime;
			}
			set
			{
				InnerControl.FirstVisibleTime = value;
			}
		}

		/// <summary>
		/// Internal because the serialize decision is also needed outside this class.
		/// </summary>
		internal bool ShouldSerializeFirstVisibleTime()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["FirstVisibleTime"];

			return prop.ShouldSerializeValue(InnerControl);
		}
		#endregion

		#region Interface ITimeLine

		/// <summary>
		/// See <see cref="ITimeLine.GetUnits">ITimeLine.GetUnits</see>.
		/// </summary>
		public double GetUnits(DateTime startTime, DateTime endTime)
		{
			return ((ITimeLine)InnerControl).GetUnits(startTime, endTime);
		}

		/// <summary>
		/// See <see cref="ITimeLine.GetTime">ITimeLine.GetTime</see>.
		/// </summary>
		public DateTime GetTime(DateTime reference, double units)
		{
			return ((ITimeLine)InnerControl).GetTime(reference, units);
		}

		/// <summary>
		/// See <see cref="ILOG.Views.Gantt.Windows.Forms.ITimeLine.SetTimeInterval">ITimeLine.SetTimeInterval</see>.
		/// </summary>
		public void SetTimeInterval(DateTime startTime, DateTime endTime, float width)
		{
			((ITimeLine)InnerControl).SetTimeInterval(startTime, endTime, width);
		}

		/// <summary>
		/// Explicit implementation: reachable only through an ITimeLine reference, not as a public
		/// property of the web control.
		/// </summary>
		bool ITimeLine.Adjusting
		{
			get
			{
				return ((ITimeLine)InnerControl).Adjusting;
			}
			set
			{
				((ITimeLine)InnerControl).Adjusting = value;
			}
		}

		bool ITimeLine.IsLinear
		{
			get { return ((ITimeLine)InnerControl).IsLinear; }
		}

		double ITimeLine.GetSizeOf(TimeSpan duration)
		{
			return ((ITimeLine)InnerControl).GetSizeOf(duration);
		}

		DateTime ITimeLine.GetNextTime(DateTime time)
		{
			return ((ITimeLine)InnerControl).GetNextTime(time);
		}

		DateTime ITimeLine.GetPreviousTime(DateTime time)
		{
			return ((ITimeLine)InnerControl).GetPreviousTime(time);
		}
		#endregion

		#region Interface ITimeScrollable

		/// <summary>
		/// Gets or sets the visible duration of the time line.
		/// </summary>
		/// <value>A <see cref="TimeSpan">time span</see>.</value>
        [Category("Time"),
		Description("The visible duration of the control."),
        ViewStateProperty]
		public TimeSpan VisibleDuration
		{
			get
			{
				return InnerControl.VisibleDuration;
			}
			set
			{
				InnerControl.VisibleDuration = value;
			}
		}

		private bool ShouldSerializeVisibleDuration()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["VisibleDuration"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		/// <summary>
		/// Exposed only through the interface; page code sizes the control with Width instead.
		/// </summary>
		int ITimeScrollable.VisibleWidth
		{
			get
			{
				return ((ITimeScrollable)InnerControl).VisibleWidth;
			}
		}

		#endregion
		#region Abstract methods

		/// <summary>
		/// Raises the <see cref="E:System.Web.UI.Control.Init">Init</see> event.
		/// </summary>
		/// <param name="e"> An <see cref="T:System.EventArgs">EventArgs</see>
		/// object that contains the event data.</param>
		protected override void OnInit(EventArgs e)
		{
			// On a first request, or without view state, there is nothing to restore, so
			// initialization ends here. On a postback with view state, EndInit waits for
			// LoadViewState so restored values are applied while events are still suppressed.
			if (!EnableViewState ||
				Page == null ||
				!Page.IsPostBack)
			{
				InnerControl.EndInit();
			}
			// EndInit runs before base.OnInit, so handlers of the Init event already see a fully
			// initialized chart.
			base.OnInit(e);
		}

		/// <summary>
		/// Performs any initialization that must occur after the
		/// <see cref="M:System.Web.UI.Control.TrackViewState">TrackViewState</see> method
		/// is called.
		/// </summary>
		/// <param name="savedState">An <see cref="T:System.Object">Object</see> that represents
		/// control state to be restored.</param>
		protected override void LoadViewState(Object savedState)
		{
			base.LoadViewState(savedState);
			// Guards the postback path: if OnInit already ended initialization, a second EndInit
			// would be unbalanced.
			if (InnerControl.IsInitializing)
			{
				InnerControl.EndInit();
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Web.UI.Control.Load">Load</see> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs">EventArgs</see> object that
		/// contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			if (EnableViewState)
			{
				// Restored here as well as by the view state machinery, because VisibleDuration
				// depends on other restored values such as the time line and width; setting it
				// after all view state is loaded keeps the saved duration from being recomputed
				// away.
				object obj = ViewState["VisibleDuration"];
				if (obj != null)
				{
					// Direct cast: a stored value that is not a TimeSpan throws
					// InvalidCastException.
					VisibleDuration = (TimeSpan)obj;
				}
			}
			base.OnLoad(e);
		}

		/// <summary>Generates and stores the image corresponding to the current state of
		/// control.</summary>
		protected override void GenerateImageURL()
		{
			// The image is regenerated from the inner control each time, so it reflects every
			// change made during the request, including clicks forwarded in OnClick.
			base.Image = InnerControl.ToImage();
			base.GenerateImageURL();
		}

		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Zooms in the visible time scale.
		/// </summary>
		/// <remarks>This has the effect of increasing the
		/// <see cref="TimeScaleRow.TimeDivision">precision of the time divisions</see>
		/// used in the <see cref="TimeScaleRows">TimeScaleRows</see>.</remarks>
		public void ZoomIn()
		{
			InnerControl.ZoomIn();
		}

		/// <summary>
		/// Zooms out the visible time scale.
		/// </summary>
		/// <remarks>This has the effect of decreasing the
		/// <see cref="TimeScaleRow.TimeDivision">precision of the time divisions</see>
		/// used in the <see cref="TimeScaleRows">TimeScaleRows</see>.</remarks>
		public void ZoomOut()
		{
			InnerControl.ZoomOut();
		}

		/// <summary>
		/// Scrolls the visible time scale to see further in the past.
		/// </summary>
		/// <remarks>Calling this method has the same effect as clicking
		/// the left scroll button.</remarks>
		public void ScrollLeft()
		{
			InnerControl.ScrollLeft();
		}

		/// <summary>
		/// Scrolls the visible time scale to see further in the future.
		/// </summary>
		/// <remarks>Calling this method has the same effect as clicking
		/// the right scroll button.</remarks>
		public void ScrollRight()
		{
			InnerControl.ScrollRight();
		}

		/// <summary>
		/// Zooms to fit the complete time scale within the visible area.
		/// </summary>
		public void ZoomToFit()
		{
			// Zooms to the full time scale; false is the only option passed here, so the other
			// mode of ZoomToFit cannot be reached from the web control.
			InnerControl.ZoomToFit(false);
		}

		/// <summary>
		/// Scrolls a row of the sheet to the top of the visible gantt sheet in the control.
		/// </summary>
		/// <param name="rowIndex">The row index to scroll to the top of the visible Gantt sheet area.</param>
		public void EnsureRowVisible(int rowIndex)
		{
			InnerControl.EnsureRowVisible(rowIndex);
		}

		#endregion


		#region Options pour Gantt
		/// <summary>
		/// Gets or sets a value indicating whether to display tooltips on the gantt sheet.
		/// </summary>
		/// <value><c>true</c> if tooltips are displayed, <c>false</c> otherwise.</value>
		/// <remarks>This flag controls whether tooltips are displayed when the mouse pointer
		/// enters an activity.</remarks>
        [Category("Behavior"),
		Description("Indicates whether tooltips should be displayed on activities."),
		ViewStateProperty,
		DefaultValue(true)]
		public bool ShowTooltips
		{
			get { return _showToolTips; }
			set { _showToolTips = value; }
		}

		/// <summary>
		/// Gets or sets whether tooltip must use the style of the activity partially hovered.
		/// </summary>
		/// <value><c>true</c> if tooltips are displayed using the style of the activity
		/// partially hovered, <c>false</c> otherwise.</value>
		/// <remarks>This flag controls whether tooltips are displayed using the style of
		/// the activity partially hovered when the mouse pointer enters an activity.</remarks>
        [Category("Behavior"),
		Description("Indicates whether tooltips should be displayed using activity bar styles."),
		ViewStateProperty,
		DefaultValue(true)]
		public bool EnableStyleToolTips
		{
			get { return InnerControl.EnableStyleToolTips; }
			set { InnerControl.EnableStyleToolTips = value; }
		}

		/// <summary>
		/// Gets or sets the tooltip format for the gantt activities.
		/// </summary>
		/// <value>A format string.</value>
        [Category("Behavior"),
		Description("The format of tooltip for activities."),
		ViewStateProperty]
		public string ActivityToolTip
		{
			get { return InnerControl.ActivityToolTip; }
			set { InnerControl.ActivityToolTip = value; }
		}

		private bool ShouldSerializeActivityToolTip()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];

			return prop.ShouldSerializeValue(InnerControl);
		}

		private void ResetActivityToolTip()
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(InnerControl)["ActivityToolTip"];
			prop.ResetValue(InnerControl);
		}

		/// <summary>
		/// Returns whether the image is interactive, i.e. whether any event points
		/// are defined.
		/// </summary>
		protected override bool IsInteractive
		{
			get
			{
				// The event points are not defined at client side, but at server side.
				// The default implementation (based on whether any event points exist)
				// would always return false.
				return Enabled;
			}
		}

		/// <summary>Handles the <see cref="E:System.Web.UI.WebControls.ImageButton.Click">Click</see> event.</summary>
		/// <param name="e"> An <see cref="T:System.Web.UI.ImageClickEventArgs">ImageClickEventArgs</see>
		/// that contains the event data.</param>
		protected override void OnClick(ImageClickEventArgs e)
		{
			// The click is forwarded to the chart before base.OnClick raises the page Click event,
			// so page handlers see the chart state after scrolling or selection from that click.
			InnerControl.OnImageClick(new Point(e.X, e.Y));
			base.OnClick(e);
		}

		/// <summary>
		/// Gets or sets the time bounds object that constrains the control's visible and minimum duration.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITimeRange TimeBounds
		{
			get { return InnerControl.TimeBounds; }
			set { InnerControl.TimeBounds = value; }
		}

		/// <summary>
		/// Gets/Sets the time margin for time scrolling.
		/// </summary>
		/// <value>An integer value.</value>
		/// <remarks>
		/// <para>The default value is 50.</para>
		/// </remarks>
		[Description("The right and left margin for time scrolling."),
		Category("Behavior"),
		RefreshProperties(RefreshProperties.All),
		ViewStateProperty,
		DefaultValue(50)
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
		#endregion

		#region Implementation

		/// <summary>Renders the image map to write out to the browser.</summary>
		/// <param name="writer"> A <see cref="T:System.Web.UI.HtmlTextWriter">HtmlTextWriter</see>
		/// used to build a string to write out to the browser.</param>
		/// <returns> A string containing the complete image map for the image control.</returns>
		protected override string RenderImageMap(HtmlTextWriter writer)
		{
			// With no rows there is nothing to hover, so no image map is written. A null
			// RowController is treated the same way and does not throw.
			if (ShowTooltips && (RowController != null && RowController.RowCount != 0))
			{
				return base.RenderImageMap(writer);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Removes any view state properties that the current instance of the class does not read or write.
		/// </summary>
		/// <param name="properties">A dictionary of properties to filter.</param>
		protected override void FilterViewStateProperties(IDictionary properties)
		{
			// The base filter runs first; the four flags can only remove entries, never add them
			// back.
			base.FilterViewStateProperties(properties);
			if (!EnableTimeScaleRowViewState)
				properties.Remove("TimeScaleRows");
			if (!EnableBarStyleViewState)
				properties.Remove("ActivityBarStyles");
			if (!EnableDateIndicatorsViewState)
				properties.Remove("DateIndicators");
			if (!EnableTimeGridViewState)
				properties.Remove("TimeGrids");
		}

		/// <summary>
		/// See <see cref="System.Web.UI.Control.AddParsedSubObject">Control.AddParsedSubObject</see>.
		/// </summary>
		protected override void AddParsedSubObject(Object obj)
		{
			// The first parsed grid replaces the inner control's default grids, because
			// ShouldSerializeTimeGrids is false while the collection still has its default
			// content. Later grids make it true and are appended.
			if (obj is TimeGrid)
			{
				if (!ShouldSerializeTimeGrids())
				{
					TimeGrids.Clear();
				}
				TimeGrids.Add((TimeGrid)obj);
			}
			else if (obj is DateIndicator)
			{
				// Date indicators and time scale rows are appended without clearing, since those
				// collections start empty.
				DateIndicators.Add((DateIndicator)obj);
			}
			else if (obj is ActivityBarStyle)
			{
				// Same rule as for grids: the first parsed style clears the default styles, and
				// later ones add to the list.
				if (!ShouldSerializeActivityBarStyles())
				{
					ActivityBarStyles.Clear();
				}
				ActivityBarStyles.Add((ActivityBarStyle)obj);
			}
			else if (obj is TimeScaleRow)
			{
				TimeScaleRows.Add((TimeScaleRow)obj);
			}
			else
			{
				// Anything else, such as literal text between the tags, goes to the base control's
				// normal parsing.
				base.AddParsedSubObject(obj);
			}
		}

		#endregion
	}
}
