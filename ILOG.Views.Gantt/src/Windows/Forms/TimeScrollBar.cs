#region Using directives
using ILOG.Views.Internal;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using ILOG.Views.Internal.Drawing;
#endregion

namespace ILOG.Views.Gantt.Windows.Forms 
{
    /// <summary>
	/// The <c>TimeScrollBar</c> class is a scrollbar that is linked to a <see cref="ILOG.Views.Gantt.ITimeScrollable"/>.
	/// </summary>
	/// <remarks>
	/// <para>Since the <see cref="System.Windows.Forms.ScrollBar"/> class can only exchange integer values, an adaptation needs
	/// to be made for a <see cref="ILOG.Views.Gantt.ITimeScrollable"/> that represents <see cref="System.DateTime"/>. The current implementation of
	/// <c>TimeScrollBar</c> provides the following behaviour. The <see cref="ILOG.Views.Gantt.TimeRange"/> associated with the <c>TimeScrollBar</c>
	/// indicates the minimum and maximum values of the scrollbar. </para>
	/// 
	/// <para>Indeed, the time interval represented by the time range must not be the same as the time interval of the <c>ITimeScrollable</c>. Usually it
	/// is greater, and define an acceptable time interval in which to look for the first visible time of the <c>ITimeScrollable</c>. To indicate that
	/// this time interval must be shorter in graphic units on the scrollbar, a margin (in pixels) is added to the time interval by the scrollbar. 
	/// This margin is defined by the <see cref="TimeMargin"/> property. Please note that if the <c>TimeMargin</c>
	/// is to large for the time interval, the scrollbar will control all the <c>ITimeScrollable</c> time interval.</para>
	/// 
	/// <para>For example, imagine that the total interval of time contains the interval [ a, b ], and that the visible part is [ m, n ]. A intuitive place for the
	/// scrollbar to show its thumb is between the two smaller pixels that are able to represent a,m,n,b corresponding time respectively A, M, N, B. B-A defines
	/// the time interval represented by the scrollbar (by the pixel width of the scrollbar). Now define ma and nb as the numbers of pixels between two consecutive of the points.
	/// One can say that P = ma + nb defines a margin between the total time interval and the time range of the scrollbar. Indeed, A' (corresponding to
	/// M') is located at (M-A)-P (N-A)-P, but has to be between (M-A) and (N-A) in which case ma is set to 0.</para> 
	/// 
	/// <para>Second, the scrollbar can only represent values equal to an integer number of units of its pixel width. The component can calculate the
	/// units given to represent a <c>DateTime</c>, whatever the number, using the method <see cref="ILOG.Views.Gantt.ITimeScrollable.GetUnits(DateTime,DateTime)"/>.
	/// In order to reduce the error change on the <c>FirstVisibleTime</c> when adjusting it to a pixel width in the scrollbar, the scrollbar calculates an offset of the
	/// interval so that its time interval is composed of multiple units of a pixel. Since the scrollbar only sets values according to the <c>FirstVisibleTime</c>, it could
	/// happen that the <c>FirstVisibleTime</c> becomes greater or smaller than the time range. In that case the scrollbar will set it to the min or max value respectively.</para>
	/// </remarks>
	[ToolboxItem(typeof(WinToolboxItem))]
    [Designer("ILOG.Views.Gantt.Windows.Forms.Design.TimeScrollBarDesigner")]
    [DefaultProperty("TimeScrollable")]
	public partial class TimeScrollBar : HScrollBar
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TimeScrollBar"/> class.
		/// </summary>
		public TimeScrollBar() : this(null) {
        }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TimeScrollBar"/> class with an <see cref="ITimeScrollable"/>.
		/// </summary>
		/// <param name="timeScrollable">The object this scrollbar scrolls in time.</param>
		public TimeScrollBar(ITimeScrollable timeScrollable) {
			// Assigning null installs a default TimeRange and subscribes to it, so _timeRange is
			// never null after construction.
			TimeRange = null;
			// The time range is set first because assigning the scrollable recomputes values from
			// the range.
			TimeScrollable = timeScrollable;

			ContextMenu = GetContextMenu();
		}
		
		// ---------------------------------------------------------------------
		// Dispose ( TimeScrollable, TimeRange )
		// ---------------------------------------------------------------------
		/// <summary>
		///  Cleans up any resources being used by this TimeScrollBar.
		/// </summary>
		/// <remarks>
		/// <para>
		///  This protected method is inherited from 
		///  <see cref="System.ComponentModel.Component"/>, which is inherited by 
		///  \WinFormsxRef{Control}.  It is called when the user calls the public 
		///  <see cref="System.ComponentModel.Component.Dispose()"/> 
		///  method on this instance or in the process of garbage collecting this 
		///  instance.
		/// </para>
		/// </remarks>
		/// <param name="disposing">
		///  <see langword="true"/> if managed resources should be disposed; 
		///  otherwise, <see langword="false"/>.
		/// </param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
                // Both the Disposed handler and the scrollable's own events are removed, so a
                // disposed scrollbar is not kept alive by them.
                if (_timeScrollable is IComponent) {
                    ((IComponent) _timeScrollable).Disposed -=new EventHandler(DetachTimeScrollable);
                }
				if (_timeScrollable != null) {
					_timeScrollable.TimeLineChanged -=new TimeLineChangeEventHandler(TimeLineHasChanged);
					_timeScrollable.VisibleWidthChanged -=new EventHandler(VisibleWidthChanged);
					_timeScrollable = null;
				}
				if (_timeRange is IComponent) {
					((IComponent) _timeRange).Disposed -= new EventHandler(DetachTimeRange);
				}
				if (_timeRange != null) {
					_timeRange.TimeRangeChanged -=new TimeRangeChangeEventHandler(TimeRangeHasChanged);
					// A fresh unsubscribed range is left in place instead of null, so properties
					// that read _timeRange still work after disposal.
					_timeRange = new TimeRange();
				}
			}
			base.Dispose (disposing);
		}

		// ---------------------------------------------------------------------
		// TimeScrollable
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the <see cref="ILOG.Views.Gantt.ITimeScrollable"/> object that this scrollbar scrolls.
		/// </summary>
		[DefaultValue(null)]
		[Category("Data"), Description("The object to scroll in time accordingly to the scrollbar."), RefreshProperties(RefreshProperties.Repaint)]
		public ITimeScrollable TimeScrollable {
			get {
				return _timeScrollable;
			}
			set {
				if (_timeScrollable == value) {
					return;
				}
				// Handlers are moved from the old scrollable to the new one, so only one
				// scrollable ever raises changes into this scrollbar.
				if (_timeScrollable is IComponent) {
					((IComponent) _timeScrollable).Disposed -= new EventHandler(DetachTimeScrollable);
				}
				if (_timeScrollable != null) {
					_timeScrollable.TimeLineChanged -=new TimeLineChangeEventHandler(TimeLineHasChanged);
					_timeScrollable.VisibleWidthChanged -=new EventHandler(VisibleWidthChanged);
				}
				_timeScrollable = value;
				if (_timeScrollable is IComponent) {
					((IComponent) _timeScrollable).Disposed += new EventHandler(DetachTimeScrollable);
				}
				if (_timeScrollable != null) {
					_timeScrollable.TimeLineChanged +=new TimeLineChangeEventHandler(TimeLineHasChanged);
					_timeScrollable.VisibleWidthChanged +=new EventHandler(VisibleWidthChanged);
				}
				OnTimeScrollableChanged();
			}
		}
		/// <summary>
		/// When the scrollable is disposed, the scrollbar lets go of it and stops scrolling.
		/// </summary>
		private void DetachTimeScrollable(object sender, EventArgs e) {
			TimeScrollable = null;
		}

		// ---------------------------------------------------------------------
		// TimeRange
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the <see cref="ILOG.Views.Gantt.TimeRange"/> of this scrollbar.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITimeRange TimeRange {
			get {
				return _timeRange;
			}
			set {
				// A null value always goes through, so assigning null twice still replaces the
				// range with a new default.
				if ((_timeRange != null) && (_timeRange == value)) {
					return;
				}
				if (_timeRange is IComponent) {
					((IComponent) _timeRange).Disposed -= new EventHandler(DetachTimeRange);
				}
				if (_timeRange != null) {
					_timeRange.TimeRangeChanged -=new TimeRangeChangeEventHandler(TimeRangeHasChanged);
				}
				// A range created here is not serialized as a component; its start and end are
				// serialized through MinimumTime and MaximumTime instead.
				_defaultTimeRange = (value == null);
				_timeRange = (value != null) ? value : new TimeRange();
				if (_timeRange is IComponent) {
					((IComponent) _timeRange).Disposed += new EventHandler(DetachTimeRange);
				}
				_timeRange.TimeRangeChanged +=new TimeRangeChangeEventHandler(TimeRangeHasChanged);
				OnTimeRangeChanged();
			}
		}
		/// <summary>
		/// When the range is disposed, a default range takes its place.
		/// </summary>
		private void DetachTimeRange(object sender, EventArgs e) {
			TimeRange = null;
		}
		private bool ShouldSerializeTimeRange() {
			return !_defaultTimeRange;
		}

		// ---------------------------------------------------------------------
		// TimeMargin
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the margin in pixels added to the interval of the time range of this scrollbar.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// Thrown on attempts to set a negative margin.
		/// </exception>
		[DefaultValue(DefaultTimeMargin)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Behavior"), Description("The margin in pixels added to the interval of the time range."), Localizable(true)]
		public int TimeMargin {
			get {
				return _timeMargin;
			}
			set {
				if (_timeMargin < 0) {
					throw new ArgumentOutOfRangeException("value", "Cannot set a negative margin !");
				}
				if (_timeMargin != value) {
					_timeMargin = value;
					OnTimeMarginChanged();
				}
			}
		}

		// ---------------------------------------------------------------------
		// SmallIncrement
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the increment of the small change of this scrollbar.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// Thrown on attempts to set a negative increment.
		/// </exception>
		[DefaultValue(DefaultSmallIncrement)]
		[Localizable(true)]
		[Category("Behavior"), Description("The number of pixels added or removed to the current scrollbar value when the arrows are pressed.")]
		public int SmallIncrement {
			get {
				return _smallIncrement;
			}
			set {
				if (_smallIncrement < 0) {
					throw new ArgumentOutOfRangeException("value","Cannot set a negative increment !");
				}
				_smallIncrement = value;
			}
		}
		private int GetSmallIncrement() {
			// Zero means automatic; any other value is used as a fixed number of pixels.
			if (_smallIncrement != 0) {
				return _smallIncrement;
			}
			if (_timeScrollable == null) {
				return 0;
			}
			// With no explicit increment, a small step is one tenth of the visible width and at
			// least 1 pixel. A width of 500 gives 50.
			return Math.Max(1,_timeScrollable.VisibleWidth/10);
		}

		// ---------------------------------------------------------------------
		// MinimumTime
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the minimum time of the <see cref="ILOG.Views.Gantt.TimeRange"/>.
		/// </summary>
		[Category("Behavior"), Description("The minimum time for the thumb.")]
		public DateTime MinimumTime {
			get {
				return _timeRange.StartTime;
			}
			set {
				_timeRange.StartTime = value;
			}
		}
		private bool ShouldSerializeMinimumTime() {
			// Only a default range writes its bounds, and only when they differ from the TimeRange
			// defaults.
			return _defaultTimeRange && (ILOG.Views.Gantt.TimeRange.DefaultStartTime != MinimumTime);
		}

		// ---------------------------------------------------------------------
		// MaximumTime
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the maximum time of the <see cref="ILOG.Views.Gantt.TimeRange"/>.
		/// </summary>
		[Category("Behavior"), Description("The maximum time for the thumb.")]
		public DateTime MaximumTime {
			get {
				return _timeRange.EndTime;
			}
			set {
				_timeRange.EndTime = value;
			}
		}
		private bool ShouldSerializeMaximumTime() {
			return _defaultTimeRange && (ILOG.Views.Gantt.TimeRange.DefaultEndTime != MaximumTime);
		}

		// ---------------------------------------------------------------------
		// TimeBounds
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the <see cref="ILOG.Views.DateTimeInterval"/> of the <see cref="ILOG.Views.Gantt.TimeRange"/> associated to this scrollbar.
		/// </summary>
		[Browsable(false)]
		public DateTimeInterval TimeBounds {
			get {
				return _timeRange.TimeInterval;
			}
			set {
				_timeRange.TimeInterval = value;
			}
		}
		private bool ShouldSerializeTimeBounds() {
			return false;
		}

		// ---------------------------------------------------------------------
		// InstantTimeScrolling
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets a value indicating whether this scrollbar will change the time
		/// value of the time scrollable on each event.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior"), Description("Indicates whether the scrolling occurs every time the user moves the thumb or only when the thumb is released.")]
		public bool InstantTimeScrolling {
			get {
				return _instantScrolling;
			}
			set {
				_instantScrolling = value;
			}
		}

		// ---------------------------------------------------------------------
		// ShowTooltip
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets a value indicating whether this scrollbar displays a tooltip when the thumb is moved.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior"), Description("Indicates whether a tooltip will be displayed when moving the thumb.")]
		public bool ShowToolTip {
			get {
				return _showTooltip;
			}
			set {
				_showTooltip = value;
			}
		}

		// ---------------------------------------------------------------------
		// DateFormat
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the format used to print the date in the tooltips.
		/// </summary>
		[DefaultValue("D")]
		[Category("Appearance"), Description("The date format for the tooltip.")]
		public string DateFormat {
			get {
				return _dateFormat;
			}
			set {
				_dateFormat = value;
			}
		}

		// ---------------------------------------------------------------------
		// Protect HScrollBar properties
		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the minimum value this scrollbar can have.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		protected new int Minimum {
			get {
				return base.Minimum;
			}
			set {
				base.Minimum = value;
			}
		}
		/// <summary>
		/// Gets or sets the maximum value this scrollbar can have.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		protected new int Maximum {
			get {
				return base.Maximum;
			}
			set {
				base.Maximum = value;
			}
		}
		/// <summary>
		/// Gets or sets the current value of this scrollbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		protected new int Value {
			get {
				return base.Value;
			}
			set {
				base.Value = value;
			}
		}
		/// <summary>
		/// Gets or sets the increment of the arrows change.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		protected new int SmallChange {
			get {
				return base.SmallChange;
			}
			set {
				base.SmallChange = value;
			}
		}
		/// <summary>
		/// Gets or sets the increment of the scrollbar area change.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		protected new int LargeChange {
			get {
				return base.LargeChange;
			}
			set {
				base.LargeChange = value;
			}
		}
		
		private void TimeRangeHasChanged(object sender, TimeRangeChangeEventArgs e) {
			OnTimeRangeChanged();
		}
		private void TimeLineHasChanged(object sender, TimeLineChangeEventArgs e) {
			OnTimeScrollableChanged();
		}
		private void VisibleWidthChanged(object sender, EventArgs e) {
			OnTimeScrollableChanged();
		}

		protected virtual void OnTimeScrollableChanged() {
			UpdateIntervalWithMargin();
			UpdateValues();
		}
		protected virtual void OnTimeRangeChanged() {
			UpdateIntervalWithMargin();
			UpdateValues();
		}
		protected virtual void OnTimeMarginChanged() {
			UpdateIntervalWithMargin();
			UpdateValues();
		}
		
		/// <summary>
		/// Gets the text shown in the tooltip window.
		/// </summary>
		/// <param name="time">The time to represent.</param>
		/// <returns>The text to show.</returns>
		protected virtual string GetTooltipText(DateTime time) {
			return time.ToString(DateFormat,CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Gets the bounds of the tooltip window.
		/// </summary>
		/// <param name="tooltipText">The text shown in the tooltip. (from <see cref="GetTooltipText"/>)</param>
		/// <param name="font">The font used for the text.</param>
		/// <param name="time">The time of which the tooltip text and position are shown. (usually <see cref="TimeScrollBar.FirstVisibleTime"/>).</param>
		/// <returns>The bounds of the window.</returns>
		protected virtual Rectangle GetTooltipRectangle(string tooltipText,Font font, DateTime time) {
			using (Graphics gr = CreateGraphics()) {
				SizeF size = gr.MeasureString(tooltipText,font);
				// Four pixels are added on each axis to leave room for the label border.
				Size wsize = new Size((int)(size.Width+4),(int)(size.Height+4));
				Rectangle bRect = ClientRectangle;
				// The tooltip is centred above the scrollbar, 10 pixels above its top edge, and
				// converted to screen coordinates.
				Point location = new Point(bRect.X + bRect.Width/2 - wsize.Width/2,bRect.Top - 10 - wsize.Height);
				return RectangleToScreen(new Rectangle(location,wsize));
			}
		}

		// scroll event handling
		private DateTime FirstVisibleTime {
			get {
				// Without instant scrolling, a drag only updates a local copy, and that copy is
				// pushed to the scrollable at EndScroll.
				if (InstantTimeScrolling) {
					return _timeScrollable.FirstVisibleTime;
				}
				return _firstVisibleTime;
			}
			set {
				if (InstantTimeScrolling) {
					_timeScrollable.FirstVisibleTime = value;
				} else {
					_firstVisibleTime = value;
				}
			}
		}
		private DateTime LastVisibleTime {
			get {
				// The time at the right edge of the view is the first visible time plus the
				// visible width.
				return _timeScrollable.GetTime(FirstVisibleTime,_timeScrollable.VisibleWidth);
			}
		}
		/// <summary>
		/// Raises the <see cref="HScrollBar.OnScroll"/> event.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected override void OnScroll(ScrollEventArgs e) {
			base.OnScroll (e);
			if (_timeScrollable == null) {
				return;
			}
			switch (e.Type) {
			case ScrollEventType.SmallDecrement :
			case ScrollEventType.SmallIncrement :
			case ScrollEventType.LargeDecrement :
			case ScrollEventType.LargeIncrement :
				{
					_arrowScrolling = true;
					DoScroll(e.Type);
					// DoScroll has already moved the time, so the thumb is placed where that time
					// maps to instead of where the default step would put it.
					e.NewValue = GetValue(FirstVisibleTime);
				}
				break;
			case ScrollEventType.EndScroll :
				// Restores the Adjusting state that was saved when the drag started, so a caller's
				// own Adjusting flag is not cleared.
				if (_timeScrollable.Adjusting) {
					_timeScrollable.Adjusting = _oldAdjusting;
				}
				_arrowScrolling = false;
				if (!InstantTimeScrolling) {
					// With delayed scrolling, this is the only point where the scrollable's time
					// changes.
					_timeScrollable.FirstVisibleTime = _firstVisibleTime;
				}
				if (ShowToolTip) {
					ToolTipWindow.HideTooltip(this);
				}
				break;
			default :
				{
					// do the adjusting accordingly to the behavior defined by instant time scrolling
					if (!_timeScrollable.Adjusting) {
						_oldAdjusting = _timeScrollable.Adjusting;
						_timeScrollable.Adjusting = true;
					}
					if (ShowToolTip && !ToolTipWindow.IsVisible(this)) {
						ToolTipWindow.ShowTooltip(this);
					}
				}
				break;
			}
		}

		// value changed
		protected override void OnValueChanged(EventArgs e) {
			// Arrow and page scrolling already moved FirstVisibleTime in DoScroll, so mapping
			// Value back to a time here would move it a second time.
			if (_timeScrollable != null  && !_arrowScrolling && !_updating) {
				DateTime oldTime = FirstVisibleTime;
				// Set before FirstVisibleTime changes, because that change can raise
				// TimeLineChanged and reach UpdateValues, which sets Value again; the flag keeps
				// that nested change from being turned back into a time.
				_updating = true;
				DateTime newTime = GetTime(Value);
				// The new time is reached by stepping a whole number of units from the old time,
				// so FirstVisibleTime always moves by whole units and never lands between two of
				// them.
				FirstVisibleTime = _timeScrollable.GetTime(oldTime,(int)_timeScrollable.GetUnits(oldTime,newTime));
				if (ToolTipWindow.IsVisible(this)) {
					ToolTipWindow.ShowTooltip(this);
				}
				_updating = false;
			}
			base.OnValueChanged (e);
		}

		// menu management
		ContextMenu GetContextMenu() {
			MenuItem leftItem = new MenuItem("Left Edge",new EventHandler(MenuLeftEdge));
			MenuItem rightItem = new MenuItem("Right Edge",new EventHandler(MenuRightEdge));
			MenuItem pageLeftItem = new MenuItem("Page Left",new EventHandler(MenuPageLeft));
			MenuItem pageRightItem = new MenuItem("Page Right",new EventHandler(MenuPageRight));
			MenuItem smallLeftItem = new MenuItem("Scroll Left",new EventHandler(MenuScrollLeft));
			MenuItem smallRightItem = new MenuItem("Scroll Right",new EventHandler(MenuScrollRight));

			ContextMenu  menu = new ContextMenu(new MenuItem[] { leftItem, rightItem, new MenuItem("-"), pageLeftItem, pageRightItem, new MenuItem("-"), smallLeftItem, smallRightItem });
			return menu;
		}
		void MenuLeftEdge(object sender, EventArgs e) {
			Value = Minimum;
			ApplyMenuTime();
		}
		void MenuRightEdge(object sender, EventArgs e) {
			// The largest value a user can scroll to is Maximum - LargeChange + 1, so this puts
			// the thumb at the right end.
			Value = Maximum - LargeChange + 1;
			ApplyMenuTime();
		}
		void MenuPageLeft(object sender, EventArgs e) {
			MenuScroll(ScrollEventType.LargeDecrement);
		}
		void MenuPageRight(object sender, EventArgs e) {
			MenuScroll(ScrollEventType.LargeIncrement);
		}
		void MenuScrollLeft(object sender, EventArgs e) {
			MenuScroll(ScrollEventType.SmallDecrement);
		}
		void MenuScrollRight(object sender, EventArgs e) {
			MenuScroll(ScrollEventType.SmallIncrement);
		}
		private void MenuScroll(ScrollEventType type) {
			DoScroll(type);
			ApplyMenuTime();
		}
		private void ApplyMenuTime() {
			// A menu command has no EndScroll, so a delayed time is applied right away.
			if (!InstantTimeScrolling && _timeScrollable != null) {
				_timeScrollable.FirstVisibleTime = _firstVisibleTime;
			}
		}

		// ILOG.Views.Gantt: avoid the warning on non-protected members exposed in public API with .NET 1.1 : 
		#pragma warning disable 114
		internal void DoScroll(ScrollEventType type) {
		#pragma warning restore 114
			if (_timeScrollable == null) {
				return;
			}
			bool isLeftScroll = (type == ScrollEventType.LargeDecrement) || (type == ScrollEventType.SmallDecrement);
			bool isPageScroll = (type == ScrollEventType.LargeDecrement) || (type == ScrollEventType.LargeIncrement);
			try {
				// A page moves by the whole visible width; an arrow step moves by the small
				// increment, both in pixels of the scrollable.
				int extentWithMargin = isPageScroll ? _timeScrollable.VisibleWidth : GetSmallIncrement();
				if (isLeftScroll) {
					extentWithMargin = - extentWithMargin;
				}

				DateTime newTime = _timeScrollable.GetTime(FirstVisibleTime,extentWithMargin);

				
				// check if this value is not completely out of the min / max range
				if (isPageScroll) {
					// A left page stops at the lower bound; a right page is limited further down
					// so that the view's right edge, not its left edge, stops at the upper bound.
					if (isLeftScroll) { // remove the width of the timescrollable if the newtime is out of the interval
						if (newTime < MinimumTimeWithMargin) {
							newTime = MinimumTimeWithMargin;
						}
					} else {
						// This is where the right edge of the view would land after the page step.
						DateTime tmpTime = _timeScrollable.GetTime(newTime,_timeScrollable.VisibleWidth);
						if (tmpTime > MaximumTimeWithMargin) {
							newTime = _timeScrollable.GetTime(MaximumTimeWithMargin,-_timeScrollable.VisibleWidth);
						}
					}
				}

				// set the value of the fisrt visible time to the closest one possible. Store it in a temporary time
				// value so that we can correctly calculate the interval because the FirstVisibleTime is changed when
				// calling the GetUnits ( otherwise FirstVisibleTime == newTime )
				DateTime tmp = FirstVisibleTime;
				// The cast truncates the unit count toward zero, so newTime is approached without
				// stepping past it.
				FirstVisibleTime = _timeScrollable.GetTime(tmp, (int) _timeScrollable.GetUnits(tmp,newTime));
			} catch (Exception) {
				// an overflow might occur : in that case set the first visible value accordingly to the direction of scrolling
				if (isLeftScroll) {
					FirstVisibleTime = DateTime.MinValue;
				} else {
					// Ends one visible width before DateTime.MaxValue, so the last visible time
					// stays inside the DateTime range.
					FirstVisibleTime = _timeScrollable.GetTime(DateTime.MaxValue,-_timeScrollable.VisibleWidth);
				}
			}
		}

		// ---------------------------------------------------------------------
		// MinimumTimeWithMargin
		// ---------------------------------------------------------------------
		/// <summary>
		/// Returns the Lower time bound of the scrolling.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal DateTime MinimumTimeWithMargin {
			get {
				// The lower bound widens to include the current first visible time, so a view that
				// starts before the interval still maps to a value at or above Minimum.
				return (_interval.Start < FirstVisibleTime) ? _interval.Start : FirstVisibleTime;
			}
		}

		// ---------------------------------------------------------------------
		// MaximumTimeWithMargin
		// ---------------------------------------------------------------------
		/// <summary>
		/// Returns the Upper time bound of the scrolling.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal DateTime MaximumTimeWithMargin {
			get {
				// The upper bound widens to include the last visible time for the same reason on
				// the right side.
				return (_interval.End < LastVisibleTime) ? LastVisibleTime : _interval.End;
			}
		}
		
		// ---------------------------------------------------------------------
		// GetTime
		// ---------------------------------------------------------------------
		/// <summary>
		/// Calculate the <see cref="System.DateTime"/> value of the specified value.
		/// </summary>
		public DateTime GetTime(int value) {
			if (_timeScrollable == null) {
				return DateTime.MinValue;
			}
			// Value is turned into a fraction of the integer range and then into units between the
			// bounds. With Minimum 0, Maximum 1000, value 250 and 40 units between the bounds, the
			// result is 10 units after MinimumTimeWithMargin.
			double inc = ((double)(value))/((double)(Maximum-Minimum));
			double units = _timeScrollable.GetUnits(MinimumTimeWithMargin,MaximumTimeWithMargin); 
			return _timeScrollable.GetTime(MinimumTimeWithMargin,(units)*inc);
		}

		// ---------------------------------------------------------------------
		// GetValue
		// ---------------------------------------------------------------------
		/// <summary>
		/// Calculate the value of the specified <see cref="System.DateTime"/>.
		/// </summary>
		public int GetValue(DateTime time) {
			if (_timeScrollable == null) {
				return Minimum;
			}
			double units = _timeScrollable.GetUnits(MinimumTimeWithMargin,MaximumTimeWithMargin);
			// This measures from the current FirstVisibleTime, not from the time argument.
			double bottomUnits = _timeScrollable.GetUnits(MinimumTimeWithMargin,FirstVisibleTime);  

			double inc = bottomUnits / units;
			// Floor keeps the value at or below the exact position. A position of 0.25 of the
			// units on a range of 1000 gives 250.
			return (int) Math.Floor(inc*(Maximum - Minimum));
		}
		private int GetExtent(int width) {
			double units = _timeScrollable.GetUnits(MinimumTimeWithMargin,MaximumTimeWithMargin);
			// A pixel width is scaled into scrollbar values with the same ratio that GetValue
			// uses, so the thumb size matches the visible part of the timeline.
			double inc = ((double) width) / units;  
			return (int) Math.Floor(inc*(Maximum - Minimum));
		}

		private void UpdateValues() {
			if (_timeScrollable == null) {
				return;
			}
			_updating = true;
			// Reloads the stored time from the scrollable, so a pending drag position is replaced
			// when the timeline changes outside the scrollbar.
			_firstVisibleTime = _timeScrollable.FirstVisibleTime;
			
			// Minimum and Maximum are set before GetValue and GetExtent, because both scale by
			// Maximum - Minimum.
			Minimum = 0;
			Maximum = MaxScrollBarValue;
			
			int value = GetValue(FirstVisibleTime);
			// The value is clamped because the base Value setter rejects values outside [Minimum,
			// Maximum].
			if (value < (Minimum)) {
				value = Minimum;
			} else if (value > Maximum) {
				value = Maximum;
			}
			
			LargeChange = Math.Max(1,GetExtent(_timeScrollable.VisibleWidth));
			// Both steps are at least 1, since a zero change would make the arrows and the page
			// area do nothing.
			SmallChange = Math.Max(1,LargeChange/10);
			// The base setter is used directly while _updating is set, so OnValueChanged does not
			// turn this value back into a time.
			base.Value = value;
			_updating = false;
		}

		protected override void WndProc(ref Message m) {
 			// On cancel mode, mouse capture is released and the window handle rebuilt, so a drag
 			// that the system interrupts does not leave the control in a capturing state.
 			if (m.Msg == UnsafeNativeMethods.WM_CANCELMODE) {
				Capture = false;
				RecreateHandle();
				return;
			}
			
			// If we mix SmmallIncrement etc... which cause two different sizes of scrollbar thumbs, a Maximum could be reached without valueAtMaximum is being set. 
			//					 The result is that the thumb leaves the scrollbar and is always truncated.
			int range = Width - 2*SystemInformation.HorizontalScrollBarArrowWidth;


			if ( (m.Msg == UnsafeNativeMethods.WM_LBUTTONDOWN || m.Msg == UnsafeNativeMethods.WM_LBUTTONDBLCLK) && range > 0  ) {
				int pos =(int) m.LParam;
				// The low 16 bits of LParam hold the client x coordinate of the click.
				int x = pos & 0xFFFF;

				// Only clicks on the track are filtered; clicks on the arrow buttons always reach
				// the base handler.
				if ( x >= SystemInformation.HorizontalScrollBarArrowWidth && x < Width - SystemInformation.HorizontalScrollBarArrowWidth ) {
					int max 			= Maximum;
					int min 			= Minimum; 
					int valueAtMaximum 	= LargeChange;	
					// When the whole range fits in one page the thumb covers the track, so the
					// click is swallowed.
					if(  min == max || max-min == valueAtMaximum - 1)
						return;	// sometimes we prefer not to check if the next value would be valid, but forbid this case

					// an indication of the last maximum visible value in pixels
					int newRange = (int)(((float)valueAtMaximum) / ((float)(max-min)) * range) + 1;
					// A thumb as wide as the track leaves nowhere to move, so the click is
					// dropped.
					if(  newRange >= range ) 
						return ; // but all this might append even if the max is not attained
				}
			}
			base.WndProc(ref m);
		}
		
		// ---------------------------------------------------------------------
		// private members
		// ---------------------------------------------------------------------
		private const int DefaultTimeMargin = 50;
		private const int DefaultSmallIncrement = 0;
	    private static readonly int MaxScrollBarValue = 214748364;
		private ITimeScrollable _timeScrollable;
		private ITimeRange _timeRange;
		private DateTimeInterval _interval = DateTimeInterval.Empty;
		private int _timeMargin = DefaultTimeMargin;
		private int _smallIncrement = DefaultSmallIncrement;
		private bool _defaultTimeRange = false;
		private bool _instantScrolling = true;
		private bool _showTooltip = true;
		private string _dateFormat = "D";
		private bool _updating = false;
		private bool _arrowScrolling = false;
		private bool _oldAdjusting = false;
		private DateTime _firstVisibleTime;

		/// <summary>
		/// One tooltip window is shared by all scrollbars; _scrollbar records which scrollbar
		/// currently owns it.
		/// </summary>
		internal class ToolTipWindow : Form {
			private static ToolTipWindow _Instance = null;
			
			Label _label;
			TimeScrollBar _scrollbar = null;
			object _screen;
		
			private ToolTipWindow() { 
				ShowInTaskbar = false;
				SetStyle(ControlStyles.Selectable, false);
				FormBorderStyle = FormBorderStyle.None;
				BackColor = SystemColors.Info;
				ForeColor = SystemColors.InfoText;
				StartPosition = FormStartPosition.Manual;

				_label = new Label();
				_label.AutoSize = false;
				_label.Dock = DockStyle.Fill;
				_label.BorderStyle = BorderStyle.FixedSingle;
				_label.TextAlign = ContentAlignment.MiddleCenter;
				Controls.Add(_label);
			}

			protected override CreateParams CreateParams {
				get {
					CreateParams createParams = base.CreateParams;
					if (DrawUtil.UseDropShadows) {
						createParams.ClassStyle |= UnsafeNativeMethods.CS_DROPSHADOW;
					}
					return createParams;
				}
			}

			// show
			internal static void ShowTooltip(TimeScrollBar scrollbar) {
				if (_Instance == null) {
					_Instance = new ToolTipWindow();
				}
				_Instance.ShowTooltipInternal(scrollbar);
			}
			private void ShowTooltipInternal(TimeScrollBar scrollbar) {
				_scrollbar = scrollbar;
				if (_scrollbar.TimeScrollable == null) {
					return;
				}
				UpdateLabel();
				UpdateTooltipBounds();
				
				if (!Visible) {
					// The window is shown without being activated, so keyboard focus stays on the
					// scrollbar during the drag.
					UnsafeNativeMethods.ShowWindow(Handle, 8 /* SW_SHOWNA */);
				} else {
					Update();
				}
			}
			private void UpdateLabel() {
				_label.Text = _scrollbar.GetTooltipText(_scrollbar.FirstVisibleTime);
			}
			private void UpdateTooltipBounds() {
				IntPtr handle = Handle;
				Rectangle rect = _scrollbar.GetTooltipRectangle(_label.Text,_label.Font,_scrollbar.FirstVisibleTime);
				// The working area is read once per showing and kept until the tooltip is hidden,
				// so the tooltip stays on one screen while the mouse moves.
				if (_screen == null) {
					_screen = UnsafeNativeMethods.GetWorkingArea(Control.MousePosition);
				}

				Rectangle screenBounds = (Rectangle) _screen;
				if (rect.Top < screenBounds.Top) 
					rect.Y = screenBounds.Top;
				if (rect.X < screenBounds.X) 
					rect.X = screenBounds.X;
				if (rect.Right > screenBounds.Right) 
					rect.X = screenBounds.Right - rect.Width;

				if (Visible) {
					Rectangle r = Bounds;
					// While the tooltip is visible it only grows, so the window does not shrink
					// and jitter as the date text gets shorter.
					if (rect.Width < r.Width) {
						rect.Width = r.Width;
						rect.X = r.X;
					}
				}
				Location = new Point(rect.X,rect.Y);
				Size = new Size(rect.Width,rect.Height);
				if (Visible)
					UpdateBounds(); // if the tooltip is visible, you need to refresh the position
			}

			internal static void HideTooltip(TimeScrollBar scrollbar) {
				if (_Instance != null) {
					_Instance.HideTooltipInternal(scrollbar);
				}
			}
			internal static bool IsVisible(TimeScrollBar scrollbar) {
				// Visibility is reported only for the owning scrollbar, so one scrollbar cannot
				// hide a tooltip that another one is showing.
				return (_Instance != null && _Instance._scrollbar == scrollbar && _Instance.Visible);
			}

			private void HideTooltipInternal(TimeScrollBar scrollbar) {
				// Clearing the cached screen makes the next showing read the working area again.
				_screen = null;
				if (IsVisible(scrollbar)) {
					_scrollbar = null;
					Hide();
				}
			}
		} // end class ToolTipWindow
	}
}
