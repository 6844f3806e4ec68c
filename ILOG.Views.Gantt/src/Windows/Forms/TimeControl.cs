using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Windows.Forms;
using ILOG.Views.Internal;
using ExtendedWindowStyles = ILOG.Views.Internal.WindowStyle;
using WindowStyles = ILOG.Views.Internal.WindowStyle;


namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// <para><c>TimeControl</c> is an abstract class defining the basic
	/// elements of time-based controls.</para>
	/// 
	/// <para>For more information about working with <c>TimeControl</c>,
	/// see <i>Using the Gantt Chart .NET API</i>.</para>
	/// </summary>
	/// <completionlist cat="Gantt Controls"/>
	/// <seealso cref="Gantt"/>
	/// <seealso cref="PERT"/>
	/// <since>JViews 3.0</since>
	/// <version>JViews 3.3</version>
	/// <nodoc/>
	[
		DefaultEvent("TimeLineChanged"),
		ToolboxItem(typeof(WinToolboxItem)),
		DefaultProperty("TimeLine"),
		LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
	]
	public abstract class TimeControl
		: System.Windows.Forms.Control,
		  ISupportInitialize,
		  ITimeScrollable,
		  ITimeLine
	{
		/// <summary>
		/// Event raised when the time line is changing.
		/// </summary>
		/// <seealso cref="TimeLine"/>
		[Category("Time")]
		[Description("Occurs when the time line is changing.")]
		public event TimeLineChangeEventHandler TimeLineChanging;

		/// <summary>
		/// Event raised when the time line changed.
		///
		/// The event object for this event is a
		/// <see cref="TimeLineChangeEventArgs"/>.
		/// </summary>
		/// <see cref="TimeLine"/>
		[Category("Time")]
		[Description("Occurs when the time line has changed.")]
		public event TimeLineChangeEventHandler TimeLineChanged;

		/// <summary>
		/// Event raised when the visible time duration changes.
		///
		/// The event object for this event is a <c>EventArgs</c>.
		/// </summary>
		[Category("Time")]
		[Description("Occurs when the visible time duration has changed.")]
		public event EventHandler VisibleDurationChanged;

		/// <summary>
		/// Event raised when the visible width changes.
		///
		/// The event object for this event is a <c>EventArgs</c>.
		/// </summary>
		[Category("Time")]
		[Description("Occurs when the visible width has changed.")]
		public event EventHandler VisibleWidthChanged;

		/// <summary>
		/// Event raised when the rectangle displaying time related information changes.
		///
		/// The event object for this event is a <c>EventArgs</c>.
		/// </summary>
		[Category("Time")]
		[Description("Occurs when the rectangle displaying time related information has changed.")]
		public event EventHandler TimeRectangleChanged;

	    /// <summary>
		/// Event raised when <see cref="BorderStyle"/> property has changed.
        ///
        ///	<para>Possible values for BorderStyle:
        ///	<see cref="System.Windows.Forms.BorderStyle.None"/>,
        ///	<see cref="System.Windows.Forms.BorderStyle.Fixed3D"/>, 
        ///	<see cref="System.Windows.Forms.BorderStyle.FixedSingle"/>.</para>
        ///	
        ///	<para>The event object for this event is a EventArgs.</para>
		/// </summary>
		[Category("Property Changed")]
		[Description("Occurs when the BorderStyle property is changed on the control.")]
		public event EventHandler BorderStyleChanged;

		/// <summary>
		/// Event raised when <see cref="BackgroundColor"/> property is
		/// changed.
        ///
        ///	<para>The event object for this event is EventArgs.</para>
		/// </summary>
		[Category("Property Changed")]
		[Description("Occurs when the BackgroundColor property is changed on the control.")]
		public event EventHandler BackgroundColorChanged;

		/// <summary>
		/// Event raised when the reference date has changed.
        ///
        ///	<para>The event object for this event is a EventArgs.</para>
		/// </summary>
		[Category("Property Changed")]
		[Description("Occurs when the ReferenceDate property is changed on the control.")]
		public event EventHandler ReferenceDateChanged;

		#region Internal stuff.

		static DateTime DefaultReferenceDate = new DateTime(2000, 1, 1);

		private DateTime _referenceDate = DefaultReferenceDate;
		private DateTime _firstVisibleTime = DateTime.Now;
		private int _animationSteps = 0;
		/// <include file="../doc/Messages.xml" path="doc/message[@name='GanttChart.TimeControl.BackgroundColor']/*" />
		private Color _backgroundColor = Color.Empty;
		private int _updating = 0;
		private bool _timeRectangleValid = false;
		private BorderStyle _borderStyle = BorderStyle.Fixed3D;
		private Margins _margins;
		internal License _license = null;
		private bool _defaultTimeLine = false;
		private bool _initializing = false;
		private bool _rightToLeft = false;

		/// <include file="../doc/Messages.xml" path="doc/message[@name='GanttChart.TimeControl.TimeLine']/*" />
		private ITimeLine _timeLine = null;

		internal bool _printing = false;
		private Rectangle _timeRectangle;

		private TimeSpan _duration = TimeSpan.Zero;
		private Hashtable _timeLocationCache = new Hashtable();
		private DateTime _firstVisibleTimeCache = DateTime.Now;

		/// <summary>
		/// Holds the time range, the time line and the client rectangle used while the control is
		/// being printed.
		/// </summary>
		internal class PrintContext
		{
		  private Printing.TimePrintContext _timeContext;
		  private Rectangle _clientRect;
		  private int _rowCount;
		  
		  internal PrintContext(Printing.TimePrintContext timeContext,
				Rectangle clientRect,
				int rowCount)
		  {
			_timeContext = timeContext;
			_clientRect = clientRect;
			_rowCount = rowCount;
		  }

		  internal Rectangle ClientRect
		  {
			  get { return _clientRect; }
		  }

		  internal int RowCount
		  {
			  get { return _rowCount; }
		  }

		  internal DateTime StartTime
		  {
			  get { return _timeContext.StartTime; }
		  }

		  internal DateTime EndTime
		  {
			  get { return _timeContext.EndTime; }
		  }

		  internal ITimeLine TimeLine
		  {
			  get { return _timeContext.TimeLine; }
		  }

		  internal float GetUnits(DateTime reference, DateTime time)
		  {
			  return (float)_timeContext.TimeLine.GetUnits(reference, time);
		  }

		  internal DateTime GetTime(DateTime reference, double units) 
		  { 
			  return _timeContext.TimeLine.GetTime(reference, units); 
		  }
		}

		private PrintContext _printContext = null; 

		internal TimeControl(ITimeLine timeLine, bool checkLicense)
		{
			if (checkLicense)
			{
				_license = LicenseManager.Validate(typeof(TimeControl), this);
			}
			_margins = new Margins(this);
			this.SetStyle(ControlStyles.DoubleBuffer
						  | ControlStyles.AllPaintingInWmPaint
						  | ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.Selectable, false);
			this._rightToLeft = this.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
			this.TimeLine = timeLine;
	    }

		/// <summary>
		/// Constructs a default instance of <c>TimeControl</c>.
		///
		/// <para>The <see cref="TimeLine"/> property is initialized with a
		/// <see cref="LinearTimeLine"/>.</para>
		///
		/// <para>The <c>ReferenceDate</c> property is initialized to
		/// January 1st 2000 12:00 AM.
		/// </para>
		///
		/// <para>The <c>BackgroundColor</c> property is initialized to
		/// its default value.</para>
		///
		/// <para>The <see cref="TimeMargins"/> property is initialized to 0.</para>
		///
		/// <para>The <c>BorderStyle</c> property is initialized to
		/// Fixed3D.</para>
		/// </summary>
		protected TimeControl()
			: this(null)
		{
		}

		/// <summary>
		/// Constructs a instance of <c>TimeControl</c> with the specified
		/// time line.
		///
		/// <para>This constructor does the same job that the constructor
		/// with no parameters (<see cref="TimeControl()"/>) except that the
		/// <c>TimeLine</c> property is initialized with the specified
		/// <i>timeLine</i>.</para>
		///
		/// </summary>
		protected TimeControl(ITimeLine timeLine)
			: this(timeLine, true)
		{
		} 
		#endregion

		/// <summary>
		/// Dispose the control.
		///
		/// <para>This method detaches the control from its <c>TimeLine</c>
		/// and replaces it with a new default time line.</para>
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_timeLine is IComponent)
				{
					((IComponent)_timeLine).Disposed -= new EventHandler(DetachTimeLine);
				}
				_timeLine.TimeLineChanging -= new TimeLineChangeEventHandler(TimeLineIsChanging);
				_timeLine.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLineHasChanged);
				// A fresh default time line replaces the released one, so _timeLine is never null
				// even after disposal.
				_timeLine = new LinearTimeLine();

				if (_license != null)
				{
					_license.Dispose();
					_license = null;
				}
			}			
			base.Dispose(disposing);
		}

		internal void ValidateLicense(Type type, object instance)
		{
			_license = LicenseManager.Validate(type, instance);
		}

		#region Text


		/// <summary>
		/// The displayed text.
		///
		/// <para>For performances, this property is hidden (marked with the
		/// <see cref="BrowsableAttribute"/> with the <c>false </c> value
		/// because this property is useless with this control.)
		/// </para>
		///
		/// <para>By default, its value is an empty string.</para>
		/// </summary>
		[Browsable(false)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

    #endregion


		#region TimeMargins


		/// <summary>
		/// The margins to be added around the visible area of the task list
		/// inside the control.
		///
		/// <para>This property defines the margins displayed around the
		/// central panel visible rectangle inside the control. These margins represents
		/// the distance in pixels from the central panel visible rectangle to the
		/// top (<see cref="Margins.Top"/> property), left (<see cref="Margins.Left"/>
		/// property), right (<see cref="Margins.Right"/> property) and bottom
		/// (<see cref="Margins.Bottom"/> property)borders of the control. These
		/// margins values do not change when the control is resized.</para>
		/// 
		/// <para>More about margins can be found in the topic 
		/// <i>Margins management</i> above.</para>
		///
		/// <para>The default value is 0 for Top, Bottom, Left and Right margins.</para>
		/// </summary>
		[TypeConverter(typeof(MarginsConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		[Localizable(true)]
		[Description("The margins of the time rectangle.")]
		public Margins TimeMargins
		{
			get { return this._margins; }
		}

		#endregion


		#region Color


		/// <summary>
		/// The foreground color.
		///
		/// <para>By default, the value of this property is the current value of
		/// <c>Control.DefaultForeColor</c> property. It means that the system foreground
		/// color is used by default.</para>
		/// </summary>
		/// <since>JViews 4.2</since>
		[Category("Colors")]
		[Description("The foreground color.")]
		[Localizable(true)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}


		/// <summary>
		/// Background color.
		/// </summary>
		[Category("Colors")]
		[Description("The background color.")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.All)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}


		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// While BackgroundColor is unset, it follows BackColor. Listeners and the display must
			// then be refreshed when BackColor changes.
			if (this._backgroundColor == Color.Empty)
			{
				this.InternalInvalidate();
				this.OnBackgroundColorChanged(EventArgs.Empty);
			}
		}


		/// <summary>
		/// Background color of the area of the control outside the
		/// time rectangle.
		///
		/// <para>When this property is not set, the value of
		/// <c>BackColor</c> is used.</para>
		/// </summary>
		[Category("Colors")]
		[Description("The color of the non-time rectangle area of the control.")]
		[Localizable(true)]
		[System.ComponentModel.AmbientValueAttribute(typeof(Color), "")]
		public Color BackgroundColor
		{
			get
			{
				if (this._backgroundColor != Color.Empty)
					return this._backgroundColor;
				else
					return this.BackColor;
			}
			set {
				if (this._backgroundColor != value)
				{
					this._backgroundColor = value;
					this.InternalInvalidate();
					this.OnBackgroundColorChanged(EventArgs.Empty);
				}
			}
		}
		internal bool ShouldSerializeBackgroundColor()
		{
			return this._backgroundColor != Color.Empty;
		}


		/// <include file="../doc/Messages.xml" path="doc/message[@name='GanttChart.TimeControl.OnBackgroundColorChanged']/*" />
		protected virtual void OnBackgroundColorChanged(EventArgs e)
		{
			if (this.BackgroundColorChanged != null)
				this.BackgroundColorChanged(this, e);
		}


		#endregion


		#region Border


		/// <summary>
		/// Border style.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(BorderStyle.Fixed3D)]
		[Description("The border style of the control.")]
		[Localizable(true)]
		public BorderStyle BorderStyle
		{
			get { return this._borderStyle; }
			set
			{
				if (this._borderStyle != value)
				{
					this._borderStyle = value;
					// UpdateStyles reapplies CreateParams, and the border changes the client area
					// and with it the time rectangle.
					this.UpdateStyles();					
					this.InternalInvalidate();
					this.OnBorderStyleChanged(EventArgs.Empty);
				}
			}
		}


		#endregion

    
		#region Time Line
		/// <summary>
		/// This follows each object's "TimeLine" property through reflection until it reaches null
		/// or the component itself. Reaching the component means that assigning this time line
		/// would make a loop. The walk runs only in design mode, in the TimeLine setter.
		/// </summary>
		internal static void CheckForTimeLineCycles(IComponent component,
		                                           ITimeLine timeLine)
		{
			//
			// Walk the chain of TimeLine properties in the time line
			// chain to find any cycle between the time line chain of
			// this component and the time line chain of the other TimeLine.
			//
			while (timeLine != null && timeLine != component)
			{
				PropertyDescriptor prop =
					TypeDescriptor.GetProperties(timeLine.GetType())["TimeLine"];
				timeLine = prop == null ? null : (prop.GetValue(timeLine) as ITimeLine);
			}
			
			//
			// if timeLine reached null, there is no cycle
			// otherwise we found a cycle.
			//
			if (timeLine != null)
			{
				throw new ArgumentException("Cycle detected in the time line chain !");
			}
		}


		/// <summary>
		/// Time line.
		///
		/// <para>
		/// This property defines the conversion between time and task coordinates
		/// </para>
		/// </summary>
		[Category("Data")]
		[Description("The time controller for the control.")]
		[RefreshProperties(RefreshProperties.All)]
		public ITimeLine TimeLine
		{
			get
			{
				// During printing, the time line, the start time, the end time and the conversions
				// all come from the print context instead of the on-screen state.
				if (_printing) {
					return PrintingContext.TimeLine;
				}
				else {
					return _timeLine;
				}
			}
			set
			{
				if (this.DesignMode)
				{
					CheckForTimeLineCycles(this, value);
				}
				// The handlers are detached from the old time line before the swap, so a time line
				// that is replaced no longer drives this control.
				if (_timeLine == null || _timeLine != value)
				{
					if (_timeLine is IComponent)
					{
						((IComponent)_timeLine).Disposed -= new EventHandler(DetachTimeLine);
					}

					if (_timeLine != null)
					{
						_timeLine.TimeLineChanging -= new TimeLineChangeEventHandler(TimeLineIsChanging);
						_timeLine.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLineHasChanged);
					}
					// A null value installs a private LinearTimeLine. The flag records this so
					// that the time line itself is not serialized, while FirstVisibleTime and
					// VisibleDuration are.
					_defaultTimeLine = value == null;
					_timeLine = (value != null ? value : new LinearTimeLine());
					if (_timeLine is IComponent)
					{
						((IComponent)_timeLine).Disposed += new EventHandler(DetachTimeLine);					
					}
					_timeLine.TimeLineChanging += new TimeLineChangeEventHandler(TimeLineIsChanging);
					_timeLine.TimeLineChanged += new TimeLineChangeEventHandler(TimeLineHasChanged);
					InternalInvalidate();

					OnTimeLineChanged();
				}
			}
		}


		private bool ShouldSerializeTimeLine()
		{
			return !_defaultTimeLine; 
		}


		private void ResetTimeLine()
		{
			this.TimeLine = null;
		}


		private void DetachTimeLine(object sender, EventArgs e)
		{
			this.TimeLine = null;
		}


		#endregion
	  
	  
		#region TimeRectangle


		/// <summary>
		/// The rectangle displaying time related information; this
		/// rectangle can only be read.
		///
		/// <para>This property returns the visible bounds of the time
		/// area of the central panel.</para>
		///
		/// <para>The value of this property is computed from the
		/// time margins and the control client rectangle.
		/// When these two values are changed, the value of this property is
		/// automaticaly recomputed and the
		/// <see cref="OnTimeRectangleChanged"/>
		/// method is automaticaly called.
		/// </para>
		///
		/// <para>No need to recompute manually the value of this property.</para>
		///
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Rectangle TimeRectangle
		{

			get
			{
				// While printing, the print client rectangle takes the place of the on-screen
				// rectangle, and the cached on-screen value is left untouched.
				if (_printing) return _printContext.ClientRect;
                
				// The rectangle is cached until OnTimeRectangleChanged clears _timeRectangleValid.
				// Example: a client width of 400 with Left = 10 and Right = 20 gives Width = 370
				// and X = 10, or X = 20 in right-to-left mode. A negative width or height is
				// clamped to 0.
				if (!_timeRectangleValid)
				{
					System.Drawing.Rectangle r = this.ClientRectangle;
					r.Width -= _margins.Left + _margins.Right;
					if (r.Width<0) r.Width = 0;
					r.Height -= _margins.Top + _margins.Bottom;
					if (r.Height<0) r.Height = 0;
                    
					// In right-to-left mode the left edge of the time area is set off by the right
					// margin, so the margins stay attached to the logical start and end of the
					// time axis.
					r.X += (!_rightToLeft ? _margins.Left : _margins.Right);
					r.Y += _margins.Top;

					_timeRectangle = r;
					_timeRectangleValid = true;
				}
				return _timeRectangle;
			}
		}

		#endregion


		#region Visible time interval
		/// <summary>
		/// The visible time interval of this control.
		///
		/// <para>This property combines both <see
		/// cref="FirstVisibleTime"/> and <see
		/// cref="LastVisibleTime"/>
		/// properties into a single <see cref="DateTimeInterval"/>
		/// property.</para>
		///
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTimeInterval VisibleTimeInterval
		{
			get{ return new DateTimeInterval(this.FirstVisibleTime, this.LastVisibleTime);}
			set{ this.SetTimeInterval(value.Start, value.End); }
		}
		#endregion


		#region protected

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			// The flag is updated before the rectangle is invalidated, because the X position of
			// the time rectangle depends on it.
			this._rightToLeft = (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes);
			base.OnRightToLeftChanged(e);
			this.OnTimeRectangleChanged(EventArgs.Empty);
		}

    
		/// <summary>
		/// Indicates if the the <see cref="ISupportInitialize.BeginInit"/>
		/// method has been called or not. This property is set to <c>true</c>
		/// by calling the <see cref="ISupportInitialize.BeginInit"/>
		/// method and is set to <c>false</c> by calling
		/// the <see cref="ISupportInitialize.EndInit"/> method.
		///
		/// </summary>
		protected internal bool IsInitializing
		{
			get{ return this._initializing; }
		}
		#endregion


		/// <summary>
		/// Signals the object that initialization is starting.
		///
		/// <para>This method is called by a container at runtime after it
		/// instantiates the
		/// component ; it allows the component to defer its internal
		/// initialization work until EndInit.</para>
		///
		/// <para>Until EndInit is called, a container informs other components
		/// whether automatic calculations (such as layouts or display
		/// invalidations) should be performed.</para>
		///
		/// <para>To simplify error handling and recovery, BeginInit must also
		/// be called by the container at design time. If an exception
		/// occurs during the design-time initialization, the container
		/// software calls BeginInit to allow the component to move to a
		/// safe state before updates start to occur again.</para>
		/// </summary>
		public virtual void BeginInit()
		{
			this._initializing = true;
		}


		/// <summary>
		/// Signals the object that initialization is complete.
		///
		/// <para>This method is called by a container after it initializes all
		/// components contained in it, including any properties on other
		/// components that were set relative to this one.</para>
		///
		/// <para>The sequence of events for this call depends on the application model.
		/// </para>
		/// </summary>
		public virtual void EndInit()
		{
			this._initializing = false;
			this.OnTimeRectangleChanged(EventArgs.Empty);
			this.OnTimeLineChanged();
			// A duration set before the handle existed, or during initialization, is stored in
			// _duration. It can only be applied once pixel widths are known, so it is applied here
			// and then reset to zero so it is applied only once.
			if (this.IsHandleCreated && this._duration > TimeSpan.Zero)
			{
				this.VisibleDuration = this._duration;
				this._duration = TimeSpan.Zero;
			}
		}


		/// <summary>
		/// The first visible time.
		///
		/// <para>This time defines the absissae value of the leftmost part
		/// of the time line. The time axis is scrolled to fit this value.
		/// </para>
		/// </summary>
		[Category("Time")]
		[Localizable(true)]
		[Description("The first visible time of the control.")]
		public virtual DateTime FirstVisibleTime
		{
			get {
				if (_printing) {
					return _printContext.StartTime;
				} else {
					return _timeLine.FirstVisibleTime;
				}
			}
			set { _timeLine.FirstVisibleTime = value; }
		}
    
		/// <summary>
		/// With an external time line, the visible time belongs to that object. It is written out
		/// only for the control's own default time line.
		/// </summary>
		private bool ShouldSerializeFirstVisibleTime()
		{
			return _defaultTimeLine;
		}


		/// <summary>
		/// <para>Computes the size of the interval given in parameter.</para>
		/// </summary>
		/// <nodoc/>
		public double GetUnits(DateTime startTime, DateTime endTime)
		{
			if (_printing) {
				return _printContext.GetUnits(startTime, endTime);
			} else {
				return _timeLine.GetUnits(startTime, endTime);
			}
		}

    
		/// <summary>
		/// <para>Get the time corresponding to the offset specified.</para>
		/// </summary>
		/// <nodoc/>
		public DateTime GetTime(DateTime reference, double units)
		{
			if (_printing) {
				return _printContext.GetTime(reference, units);
			} else {
				return _timeLine.GetTime(reference, units);
			}
		}


		/// <summary>
		/// <para>Sets the visible time interval so that it fits the
		/// specified width.</para>
		/// </summary>
		/// <nodoc/>
		public void SetTimeInterval(System.DateTime startTime,
									System.DateTime endTime,
									float width)
		{
			_timeLine.SetTimeInterval(startTime, endTime, width);
		}


		#region ITimeLine implementation.
		bool ITimeLine.Adjusting
		{
			get { return _timeLine.Adjusting; }
			set { _timeLine.Adjusting = value; }
		}

		bool ITimeLine.IsLinear
		{
			get { return _timeLine.IsLinear; }
		}

		double ITimeLine.GetSizeOf(TimeSpan duration)
		{
			return _timeLine.GetSizeOf(duration);
		}

		DateTime ITimeLine.GetNextTime(DateTime time)
		{
			return _timeLine.GetNextTime(time);
		}

		DateTime ITimeLine.GetPreviousTime(DateTime time)
		{
			return _timeLine.GetPreviousTime(time);
		}
		#endregion


		[Category("Time")]
		[Description("The visible duration of the control.")]
		[Localizable(true)]
		public TimeSpan VisibleDuration
		{
			get {
				// Before the handle exists, or during initialization, the value cannot be derived
				// from pixels. The stored pending duration is returned instead.
				if (!this.IsHandleCreated || this.IsInitializing) {
					return this._duration;
				} else {
					return this.LastVisibleTime.Subtract(this.FirstVisibleTime); 
				}
			}
			set 
			{
				// Zero or negative durations are rejected, except during initialization, when a
				// serialized zero may be assigned.
				if (value.Ticks > 0 || this.IsInitializing) 
				{
					if (! this.IsHandleCreated || this.IsInitializing)
					{
						this._duration = value;
					}
					else
					{
						DateTime time = this.FirstVisibleTime;
						this.SetTimeInterval(time, time.Add(value));
					}
				} 
				else throw new ArgumentOutOfRangeException("value", "Visible Duration must be positive"); 
			}
		}

		private bool ShouldSerializeVisibleDuration()
		{
			return _defaultTimeLine;
		}

		int ITimeScrollable.VisibleWidth
		{
			get { return this.TimeRectangle.Width; }
		}

	
		#region Updating
		internal void InternalInvalidate(System.Drawing.Rectangle rect)
		{
			if (this.CanInvalidate)
				this.Invalidate(rect);
		}
		internal void InternalInvalidate()
		{
			if (this.CanInvalidate)
				this.Invalidate();
		}
		internal bool CanInvalidate
		{
			get { return this._updating == 0; }
		}
		public void BeginUpdate()
		{
			// Calls can be nested. Invalidation stays suppressed until the matching last
			// EndUpdate, which repaints the control and its children once. Extra EndUpdate calls
			// at zero are ignored.
			this._updating ++;
		}
		public void EndUpdate()
		{
			if (this._updating > 0)
			{
				if (--this._updating == 0)
					this.Invalidate(true);
			}
		}

		#endregion 

		
		#region ToImage

		public Image ToImage()
		{
			return this.ToImage(PixelFormat.Format32bppArgb);
		}
		public virtual Image ToImage(PixelFormat format)
		{
			if (!IsHandleCreated)
				this.CreateControl();
			// A zero-sized client area cannot back a bitmap, so null is returned. The handle is
			// created first so that sizes and layout are available.
			if (ClientSize.Width == 0 || ClientSize.Height == 0)
				return null;
			Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height, format);
			Graphics gr = Graphics.FromImage(bmp);
			PaintEventArgs args = new PaintEventArgs(gr, base.ClientRectangle);
			try
			{
				gr.Clip = new System.Drawing.Region(args.ClipRectangle);
				this.OnPaintBackground(args);
				this.OnPaint(args);
			}
			finally
			{
				args.Dispose();
			}
			return bmp;
		}

		internal void PaintBackground(System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Drawing.Color color)
		{
			System.Drawing.Brush brush;
			// System color brushes are shared and must not be disposed. Only a brush created here
			// is disposed.
			if (color.IsSystemColor)
				brush = SystemBrushes.FromSystemColor(color);
			else
				brush = new SolidBrush(color);
			try
			{
				g.FillRectangle(brush, rect);
			}
			finally
			{
				if (!color.IsSystemColor)
					brush.Dispose();
			}
		}
		internal void PaintBackgroundImage(System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Drawing.Image img)
		{
			TextureBrush brush = new TextureBrush(img, WrapMode.Tile);
			try
			{
				Matrix m = brush.Transform;
				m.Translate(rect.X, rect.Y);
				// The tile offset follows the pixel position of the reference date, modulo the
				// image size, so the background pattern scrolls with the time axis instead of
				// staying fixed to the window.
				float dx = (float) (this.GetLocation(this.ReferenceDate) % img.Width);
				// The image width and height are used as divisors, so an image with a zero
				// dimension cannot be tiled here.
				float dy = -this.VerticalOffset % img.Height;
				m.Translate(dx, dy);
				brush.Transform = m;
				g.FillRectangle(brush, rect);
			}
			finally
			{
				brush.Dispose();
			}

		}
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			System.Drawing.Rectangle trect = this.TimeRectangle;
			System.Drawing.Rectangle rect = this.ClientRectangle;
			// When margins make the time rectangle smaller than the client area, the whole client
			// area is painted with BackgroundColor first. Then the time rectangle is painted over
			// it with the image or with BackColor.
			bool onlyBack = trect != rect;
			bool hasBackColor = BackColor != BackgroundColor;
			System.Drawing.Image img = this.BackgroundImage;
			bool hasBackImage = img != null && !System.Windows.Forms.SystemInformation.HighContrast;
			if (onlyBack)
				this.PaintBackground(pe.Graphics, rect, BackgroundColor);
			if (hasBackImage)
				this.PaintBackgroundImage(pe.Graphics, trect, img);
			else if (!onlyBack || hasBackColor)
				this.PaintBackground(pe.Graphics, trect, BackColor);
		}
		#endregion 

		#region References


		/// <summary>
		/// The reference date for all date inputs and outputs
		/// when computing time spans.
		///
		/// <para>This property is used to compute dates from daytimes. For
		/// instance, if a task starts Monday at 2 pm and the reference date
		/// is set to Tuesday 3 September 2002 at 1 pm, the task will be
		/// displayed as starting on the time axis at Monday 2 September 2002
		/// at 2 pm. Important and visible existing date for time-based
		/// controls are: <c>TimeScrollingGrid.FirstVisibleTime</c>,
		/// <c>TimeScrollingGrid.VisibleDuration</c>,
		/// <c>Task.StartTime</c>,
		/// <c>Task.EndTime</c>,
		/// <c>Task.ScheduledStart</c>,
		/// <c>Task.ScheduledFinish</c>,
		/// <c>Task.ActualStart</c>,
		/// <c>Task.ActualFinish</c>,
		/// <c>Task.Baseline</c>'s <c>StartTime</c>,
		/// <c>Calendar</c>'s top and bottom held reference
		/// by <c>CanonicalCalendar</c>
		/// and the three calendar held by the <c>ResourceCalendars</c>
		/// implementation, <c>Note</c>'s <c>StartTime</c> and
		/// <c>Note</c>'s <c>EndTime</c>.</para>
		///
		/// <para>If you change the value of this property, you should
		/// update values of dates or times properties holded by
		/// any above mentionned object shared by the control.</para>
		/// </summary>
		[Category("Time")]
		[Description("A date used as a reference to compute date intervals.")]
		public DateTime ReferenceDate
		{
			get { return this._referenceDate; }
			set
			{
				if (this._referenceDate != value)
				{
					this._referenceDate = value;
					this.OnReferenceDateChanged(EventArgs.Empty);
					this.InternalInvalidate();
				}
			}
		}


		private void ResetReferenceDate()
		{
			this.ReferenceDate = DefaultReferenceDate;
		}


		private bool ShouldSerializeReferenceDate()
		{
			return this._referenceDate != DefaultReferenceDate;
		}


		/// <include file="../doc/Messages.xml" path="doc/message[@name='GanttChart.TimeControl.OnReferenceDateChanged']/*" />
		protected virtual void OnReferenceDateChanged(EventArgs e)
		{
			if (this.ReferenceDateChanged != null)
				this.ReferenceDateChanged(this, e);
		}


		#endregion 

		#region TimeRectangle


		/// <summary>
		/// The last visible time of this control.
		///
		/// <para>This property defines that the visible end time of the time
		/// rectangle inside the control is such that the first visible time
		/// of the time rectangle is the value for the
		/// <see cref="FirstVisibleTime"/> property, and the visible size is the last
		/// time minus the first ones.</para>
		///
		/// <para>If you change the value of this property, the
		/// <see cref="VisibleDuration"/> property is updated to fit this value.
		/// Values that are not later than the first visible time are
		/// ignored.</para>
		/// <para>
		/// <see cref="VisibleDuration"/> returns the time between the
		/// <see cref="FirstVisibleTime"/> and the last visible time.</para>
		/// </summary>
		[Category("Time")]
		[Description("The last visible time for the control.")]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime LastVisibleTime
		{
			get
			{
				if (_printing) return PrintingContext.EndTime;

				// The latest visible time lies at the right edge in left-to-right mode and at the
				// left edge in right-to-left mode.
				int right = !_rightToLeft ? this.TimeRectangle.Right : 
					this.TimeRectangle.X;
				return this.GetTime(right);
			}
			set
			{
				// A value not later than the first visible time is ignored.
				if (value > this.FirstVisibleTime)
					this.SetTimeInterval(this.FirstVisibleTime, value);
			}
		}

		#endregion 

		#region Time line driving


		/// <summary>
		/// This method scrolls the control so that the specified
		/// <c>time</c> lies inside the displayed area of the time
		/// rectangle.
		///
		/// </summary>
		public void EnsureVisible(DateTime time)
		{
			// The new start is chosen so the time lands at the near edge when it is before the
			// visible range. It lands at the far edge, one visible duration earlier, when it is
			// after the range. The two edge tests are swapped in right-to-left mode.
			double nearTime = this.GetLocation(time);
			if (!this._rightToLeft)
			{
				if (nearTime < this.TimeRectangle.X)
					this.FirstVisibleTime = time;
				else if (nearTime > this.TimeRectangle.Right)
					this.FirstVisibleTime = time.Subtract(this.VisibleDuration);
			}
			else
			{
				if (nearTime < this.TimeRectangle.X)
					this.FirstVisibleTime = time.Subtract(this.VisibleDuration);
				else if (nearTime > this.TimeRectangle.Right)
					this.FirstVisibleTime = time;
			}
		}


		/// <summary>
		/// <para>Set both <see cref="FirstVisibleTime"/> and
		/// <see cref="VisibleDuration"/> to fit the time interval.</para>
		///
		/// <para>Equivalent to SetTimeInterval(startTime, endTime, false).</para>
		/// </summary>
		/// <nodoc/>
		public void SetTimeInterval(System.DateTime startTime,
									System.DateTime endTime)
		{
			this.SetTimeInterval(startTime, endTime, false);
		}


		///<summary>
		/// <para>Sets the visible time interval, with a zoom animation
		/// when <c>animate</c> is <c>true</c>.</para>
		///</summary>
		/// <nodoc/>
		public void SetTimeInterval(System.DateTime startTime,
		                     System.DateTime endTime,
							 bool animate)
		{
			if (!animate)
			{
				// The interval is fitted to the current width of the time rectangle, in pixels.
				this.SetTimeInterval(startTime, endTime, (float) this.TimeRectangle.Width);
			}
			else
			{
				ZoomAnimator za = new ZoomAnimator(this);
				za.SetTimeInterval(startTime, endTime);
			}
		}

		#endregion

	
		/// <summary>
		/// Converts a point (given by its x coordinate in pixels) into
		/// an absolute date.
		/// </summary>
		public DateTime GetTime(int x)
		{
			// This is the inverse of GetLocation. In right-to-left mode, pixels are counted from
			// the right edge of the time rectangle. In left-to-right mode, they are counted from
			// its left edge.
			if (this._rightToLeft)
				x = this.TimeRectangle.Right - x;
			else
				x -= this.TimeRectangle.X;
			return this.GetTime(this.FirstVisibleTime, x);
		}

		/// <summary>
		/// The visible start time is recorded here so that GetLocation can tell whether the cached
		/// entries still match the current scroll position.
		/// </summary>
		private void ClearLocationCache()
		{
			_timeLocationCache.Clear();
			_firstVisibleTimeCache = this.FirstVisibleTime;
		}
		/// <summary>
		/// <para>Computes the x location, in pixels, of a given time.</para>
		/// </summary>
		public double GetLocation(DateTime time)
		{
			double result;
			if (_printing) {
				result = 
					_printContext.GetUnits(_printContext.StartTime, time);
			}
			else {
				DateTime firstVisibleTime = this._timeLine.FirstVisibleTime;
				if (this._firstVisibleTimeCache.Ticks == firstVisibleTime.Ticks)
				{
					// A cached pixel position is reused only while the time line's first visible
					// time still equals the one the cache was built for. Scrolling changes that
					// time, and any entry from before the scroll would then be wrong.
					// ClearLocationCache also empties the cache on time line changes and time
					// rectangle changes, because the offset stored in an entry depends on both.
					object offset = this._timeLocationCache[time];
					if (offset != null) return (double) offset;
				}
				result =
					this._timeLine.GetUnits(firstVisibleTime,
					time);
			}

			// In right-to-left mode the axis is mirrored. Time grows leftward from the right edge
			// of the time rectangle. With Right = 500 and 40 units, the result is 460.
			result = 
				(!this._rightToLeft) 
					? result + this.TimeRectangle.X
					: this.TimeRectangle.Right - result;

			// The position is floored, so a time maps to the same whole pixel whether it comes
			// from the cache or is computed fresh. For example, with 12.7 units and X = 10, the
			// result is 22, not 22.7.
			double result2 = System.Math.Floor(result);
			// Printing positions are relative to the print start time and the print rectangle, not
			// to the screen. Keeping them out of the cache stops them from being returned later
			// for on-screen drawing.
			if (!_printing)
				this._timeLocationCache[time] = result2;
			return result2;
		}

		/// <summary>
		/// Computes the size (in pixels) of an interval between two points (given
		/// in stared time).
		/// </summary>
		public float GetSizeOf(DateTime startTime, DateTime endTime)
		{
			return GetIntervalBounds(new DateTimeInterval(startTime, endTime)).Width;
		}

		/// <summary>
		/// Computes the size (in pixels) of an interval.
		/// </summary>
		public float GetSizeOf(DateTimeInterval interval)
		{
			return GetIntervalBounds(interval).Width;
		}

		/// <include
		/// file="../doc/Messages.xml"
		/// path="//message[@name='GanttChart.TimeControl.GetIntervalBounds']/*" />
		/// <return>
		/// <include
		/// file="../doc/Messages.xml"
		/// path="doc/message[@name='GanttChart.TimeControl.GetIntervalBounds']/param[@name='return']/*" />
		/// </return>
		public System.Drawing.RectangleF GetIntervalBounds(DateTimeInterval interval)
		{
			float leftX = (float) this.GetLocation(interval.Start);
			float rightX = (float) this.GetLocation(interval.End);
			// The rectangle always has a non-negative width. In right-to-left mode the end time
			// lies on the left, so its position becomes the rectangle's X.
			return new System.Drawing.RectangleF((_rightToLeft) ? rightX : leftX,
												 this.TimeRectangle.Y,
												 Math.Abs(rightX - leftX),
												 this.TimeRectangle.Height);
		}

		/// <value>
		/// <include
		/// file="../doc/Messages.xml"
		/// path="//message[@name='GanttChart.TimeControl.GetIntervalBounds']/*" />
		/// <param name="startTime"> 
		/// <include
		/// file="../doc/Messages.xml"
		/// path="doc/message[@name='GanttChart.TimeControl.GetIntervalBounds']/param[@name='startTime']/*" />
		/// </param> <param name="endTime">
		/// <include
		/// file="../doc/Messages.xml"
		/// path="doc/message[@name='GanttChart.TimeControl.GetIntervalBounds']/param[@name='endTime']/*" />
		/// </param> <param name="return">
		/// <include
		/// file="../doc/Messages.xml"
		/// path="doc/message[@name='GanttChart.TimeControl.GetIntervalBounds']/param[@name='return']/*" />
		/// </param>
		/// </value>
		public System.Drawing.RectangleF GetIntervalBounds(System.DateTime startTime, System.DateTime endTime)
		{
			return GetIntervalBounds(new DateTimeInterval(startTime, endTime));
		}

		/// <summary>
		/// Occurs when a time grid of this control has been modified.
		/// </summary>
		internal event System.EventHandler GridsChanged;
		/// <summary>
		/// Process the grid changed notification.
		///
		/// </summary>
		internal virtual void TimeGridChanged(TimeGrid grid)
		{
			this.InternalInvalidate();
			if (this.GridsChanged != null)
				this.GridsChanged(this, EventArgs.Empty);
		}

		internal virtual int VerticalOffset
		{
			get { return 0; }
		}
		#region System.Windows.Forms.Control overrides

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams c = base.CreateParams;
				switch (this._borderStyle)
				{
					case BorderStyle.Fixed3D:
						// The border is drawn as a window style, so a change of BorderStyle needs
						// UpdateStyles to recreate these parameters.
						c.ExStyle |= ExtendedWindowStyles.WS_EX_CLIENTEDGE;
						break;
					case BorderStyle.FixedSingle:
						c.Style |= WindowStyles.WS_BORDER;
						break;
				}
				return c;
			}
		}

    
		/// <summary>
		/// Handles the resize event.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.InternalInvalidate();
			this.OnTimeRectangleChanged(EventArgs.Empty);
		}

    
		/// <summary>
		/// Called when the control needs to be firstly created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// This is the handle-creation half of the deferred duration. EndInit covers the case
			// where the handle already exists when initialization ends.
			if (!this.IsInitializing && this._duration > TimeSpan.Zero)
			{
				this.VisibleDuration = this._duration;
				this._duration = TimeSpan.Zero;
			}
			this.OnTimeRectangleChanged(EventArgs.Empty);
		}
		#endregion 

		/// <summary>
		/// Assigning a context switches the control into printing mode, and assigning null switches
		/// it back.
		/// </summary>
		internal PrintContext PrintingContext {
			get { return _printContext; }
			set { 
				  _printContext = value;
				  _printing = (value != null);
			}
		}

		internal bool IsPrinting()
		{
			return _printing;
		}

		#region ZoomAnimation


		/// <summary>
		/// The zoom animation duration.
		///
		/// <para>This property defines a set of intermediate steps
		/// between a zoom state and the next zoom state.</para>
		///
		/// <para>This property handles some flicking : the number of steps
		/// (and the number of paint events) is linearly interpolate between
		/// the current <c>VisibleDuration</c> and the
		/// target <c>VisibleDuration</c>.</para>
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(0)]
		[Description("The number of animation steps when zooming.")]
		[Browsable(true)]
		public int ZoomAnimationSteps
		{
			get { return this._animationSteps; }
			set 
			{
				// Zero is allowed.
				if (value < 0)
					throw new System.ArgumentOutOfRangeException("value", "Animation steps must be a positive integer");
				this._animationSteps = value;
			}
		}


		/// <summary>
		/// Zooms into the chart.
		///
		/// <para>
		/// Makes the visible duration time smaller. The time of first
		/// visible time is moved one third of the visible duration to
		/// the right and the time of last visible time is moved so that
		/// the final visible duration is one third of the initial value.
		/// </para>
		/// </summary>
		public void ZoomIn()
		{
			// The new range is the middle third of the current view. With a width of 900, it runs
			// from the time at 300 pixels to the time at 600 pixels, which is one third of the
			// duration.
			DateTime newFirst = GetTime(FirstVisibleTime, TimeRectangle.Width / 3);
			DateTime newLast = GetTime(FirstVisibleTime, 2 * TimeRectangle.Width / 3);
			ZoomAnimator za = new ZoomAnimator(this);
			za.SetTimeInterval(newFirst, newLast);
		}

		/// <summary>
		/// Zooms out of the chart.
		///
		/// <para>
		/// Zooms out. The visible duration time is made three times
		/// larger. The time of first visible time is moved one visible
		/// duration to the left and the time of last visible time is
		/// moved so that the final visible duration is three times the
		/// initial value.
		/// </para>
		/// </summary>
		public void ZoomOut()
		{
			// The new range starts one view width before the current view and ends one width after
			// it. With a width of 900, it runs from -900 to 1800 pixels, which is three times the
			// duration.
			DateTime newFirst = GetTime(FirstVisibleTime, (-TimeRectangle.Width));
			DateTime newLast = GetTime(FirstVisibleTime, 2 * TimeRectangle.Width);
			ZoomAnimator za = new ZoomAnimator(this);
			za.SetTimeInterval(newFirst, newLast);
		}


		#endregion


		#region Navigation


		/// <summary>
		/// Scrolls left.
		///
		/// <para>Scrolls the chart backward in time. The first visible
		/// time is moved one tenth of the visible duration to the left
		/// so that both the first and last visible time are earlier than
		/// before.
		/// </para>
		/// </summary>
		///
		public void ScrollLeft()
		{
			try {
				// The step is one tenth of the visible duration. If subtracting it goes below
				// DateTime.MinValue, the exception is caught and the view is pinned at the
				// earliest time.
				FirstVisibleTime = FirstVisibleTime
					- new TimeSpan(VisibleDuration.Ticks / 10);
			} catch (Exception) {
				FirstVisibleTime = System.DateTime.MinValue;
			}
		}

		/// <summary>
		/// Scrolls right.
		///
		/// <para>Scrolls the chart forward in time. The first visible
		/// time is moved one tenth of the visible duration to the right
		/// so that both the first and last visible time are greater than
		/// before.
		/// </para>
		/// </summary>
		public void ScrollRight()
		{
			try {
				// If stepping past DateTime.MaxValue throws, the view is pinned so that its last
				// visible time is MaxValue.
				FirstVisibleTime = FirstVisibleTime
					+ new TimeSpan(VisibleDuration.Ticks / 10);
			} catch (Exception) {
				FirstVisibleTime = System.DateTime.MaxValue
					- VisibleDuration;
			}
		}

		#endregion

    

		#region Event Handling
		/// <summary>
		/// Virtual method called when time margins changed.
		/// </summary>
		protected virtual void OnTimeRectangleChanged(EventArgs e)
		{
			// The time rectangle is marked for recomputation and the position cache is cleared
			// before any listener is notified, so listeners read fresh geometry.
			this._timeRectangleValid = false;
			this.ClearLocationCache();
			this.OnVisibleWidthChanged(e);
			if (this.TimeRectangleChanged != null)
				this.TimeRectangleChanged(this, e);
		}


		/// <summary>
		/// Virtual method called when the visible width changes.
		///
		/// <para>This method calls OnVisibleDurationChanged to notified of
		/// modification of the visible width.</para>
		/// </summary>
		protected virtual void OnVisibleWidthChanged(EventArgs e)
		{
			// A width change also changes the visible duration for a fixed scale, so duration
			// listeners run first.
			this.OnVisibleDurationChanged(e);
			if (this.VisibleWidthChanged != null)
				this.VisibleWidthChanged(this, e);
		}




		private void TimeLineIsChanging(object sender, TimeLineChangeEventArgs e)
		{
			if (e.EventType == TimeLineEventType.VisibleTimeChanged)
			{
				// The sum is computed in doubles because adding two tick counts as longs could
				// overflow without notice. If the new start plus the visible duration would pass
				// DateTime.MaxValue, the start is pulled back so the visible window ends exactly
				// at MaxValue.
				if ((double) e.FirstVisibleTime.Ticks
						+ (double) this.VisibleDuration.Ticks
					> DateTime.MaxValue.Ticks) {
					// If the visible duration is longer than the whole DateTime range, no start
					// can keep the window in range. The start is then pinned to MinValue instead.
					e.FirstVisibleTime =
						(DateTime.MaxValue.Ticks - this.VisibleDuration.Ticks
						 < DateTime.MinValue.Ticks)
							? DateTime.MinValue
							: DateTime.MaxValue
								- this.VisibleDuration;
				}
			}
			// Listeners see the event only after the clamp, so any first visible time they read or
			// change is already inside the valid range.
			OnTimeLineChanging(e);
		}

		private void TimeLineHasChanged(object sender, TimeLineChangeEventArgs e)
		{
			// The cache is cleared before listeners run, so any GetLocation call made inside a
			// TimeLineChanged handler uses the new conversion.
			this.ClearLocationCache();
			this.OnTimeLineChanged(e);
		}


		/// <include file="../doc/Messages.xml" path="doc/message[@name='GanttChart.TimeControl.OnVisibleDurationChanged']/*" />
		protected virtual void OnVisibleDurationChanged(EventArgs e)
		{
			if (this.VisibleDurationChanged != null)
				this.VisibleDurationChanged(this, e);
			// This applies the same overflow guard after the duration changes. A longer visible
			// span can push the last visible time past DateTime.MaxValue, so the start is moved
			// back.
			if ((double) this.FirstVisibleTime.Ticks
				+ (double) this.VisibleDuration.Ticks
			    > DateTime.MaxValue.Ticks)
			{
				DateTime first =
					(DateTime.MaxValue.Ticks - this.VisibleDuration.Ticks
					 < DateTime.MinValue.Ticks)
						? DateTime.MinValue
						: DateTime.MaxValue
							- this.VisibleDuration;
				// When the start can only be MinValue, the span cannot be kept. The end is set to
				// MaxValue instead, and the duration shrinks to fit.
				if (first > DateTime.MinValue)
					this.FirstVisibleTime = first;
				else
					this.LastVisibleTime = DateTime.MaxValue;
			}
		}

    
		/// <include file="../doc/Messages.xml" path="doc/message[@name='GanttChart.TimeControl.OnBorderStyleChanged']/*" />
		protected virtual void OnBorderStyleChanged(EventArgs e)
		{
			this.OnTimeRectangleChanged(e);
			if (this.BorderStyleChanged != null)
				this.BorderStyleChanged(this, e);
		}

    
		/// <summary>
		/// Occurs before a modification of the time line.
		///
		/// <para>This event is raised by the time line to notify that the
		/// conversion between dates and coordinates is about to
		/// change. By registering a listener to this method, you are
		/// ensured that you will receive this event before the control
		/// repaints itself, and have the opportunity to override the
		/// computations made by the control by modifying the event
		/// object.</para>
		/// </summary>
		protected virtual void OnTimeLineChanging(TimeLineChangeEventArgs e)
		{
			if (TimeLineChanging != null)
				TimeLineChanging(this, e);
		}

		/// <summary>
		/// Occurs when the time line is replaced by another object.
		///
		/// <para>The purpose of this method is to update the coordinates
		/// in the control and to redraw the control if these values are
		/// different.</para>
		/// </summary>
		protected virtual void OnTimeLineChanged()
		{
			TimeLineChangeEventArgs e = new TimeLineChangeEventArgs();
			this.OnTimeLineChanged(e);
		}

		internal void RaiseTimeLineChanged(TimeLineChangeEventArgs e)
		{
			if (this.TimeLineChanged != null)
				this.TimeLineChanged(this, e);
		}
		
		protected virtual void OnTimeLineChanged(TimeLineChangeEventArgs e)
		{
			this.InternalInvalidate();
			// While the time line is adjusting, for example during a drag or an animation, the
			// control repaints at once instead of waiting for the deferred paint.
			if (this.TimeLine.Adjusting)
				this.Update();
			// A conversion change, or any non-linear time line, can change the visible duration
			// even when the width stays the same. In those cases duration listeners are notified
			// too.
			if (e.EventType == TimeLineEventType.ConversionChanged
				|| ! this.TimeLine.IsLinear)
				this.OnVisibleDurationChanged(EventArgs.Empty);
			this.RaiseTimeLineChanged(e);
		}


		#endregion

		#region Types
		/// <summary>
		/// <c>Margins</c> is the class used to hold the top, bottom, left
		/// and right margins of an user area. This class is used as the
		/// actual type of the value of properties like
		/// <see cref="TimeControl.TimeMargins"/> and 
		/// <see cref="Gantt.TaskMargins"/>.
		/// <para>Margins are displayed around the 
		/// visible area of the task list of a Gantt chart. These margins represent
		/// the distance in pixels from the task list visible rectangle the
		/// top, left, right and bottom borders of the control. These
		/// margins values do not change when the control is resized.
		/// The Margins object also exposes a method to modify the value of
		/// all margins at once, this method called
		/// <see cref="Margins.SetMargins"/>.
		/// More about margins can be found in the topic 
		/// <i>Margins management</i> above.
		/// </para>
		/// </summary>
		public class Margins : System.ICloneable
		{
			/// <summary>
			/// A new instance starts in "all" mode with every margin at zero.
			/// </summary>
			internal Margins(TimeControl control)
			{
				this._owner = control;
				this._all = true;
				this._left = this._right = this._top = this._bottom = 0;
			}

			/// <summary>
			/// Compares two instances of the <see cref="Margins"/>
			/// class.
			///
			/// <para>Two instances of this class are equals if all the four
			/// margins values (<see cref="Margins.Top"/>,
			/// <see cref="Margins.Left"/>, <see cref="Margins.Right"/> and
			/// <see cref="Margins.Bottom"/> properties) are the same.</para>
			///
			/// </summary>
			public override bool Equals(object o)
			{
				Margins m = o as Margins;
				if (m == null) return false;
				return m._top == this._top && m._left == this._left &&
					   m._bottom == this._bottom && m._right == this._right;
			}

			/// <summary>
			/// Equal margins may still give different hash codes, so Margins instances are not
			/// suited as keys.
			/// </summary>
			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			object System.ICloneable.Clone()
			{
				Margins n = new Margins(this._owner);
				n._all    = this._all;
				n._bottom = this._bottom;
				n._top    = this._top;
				n._left   = this._left;
				n._right  = this._right;
				return n;
			}


			public override string ToString()
			{
				return string.Empty;
			}

			private void OnTimeMarginsChanged()
			{
				// Any margin change moves the time rectangle, so it is recomputed, the position
				// cache is cleared and the control is repainted.
				this._owner.OnTimeRectangleChanged(EventArgs.Empty);
				this._owner.InternalInvalidate();
			}


			#region Margins


			/// <summary>
			/// The left and right and top and bottom margins.
			///
			/// <para>This property is used to initialize the left, right,
			/// top and bottom margins. The getter of this property is the
			/// value of the top margin, or zero when the margins were set
			/// separately, and the setter initialize the four
			/// margins to the specified value.</para>
			///
			/// </summary>
			[Description("The left, right, top and bottom margins.")]
			[NotifyParentProperty(true)]
			[RefreshProperties(RefreshProperties.All)]
			public int All
			{
				get
				{
					if (!this._all)
						return 0;
					else return this._top;
				}
				set
				{
					// While initializing, a serialized zero for All would only reset state that is
					// already zero, so it is skipped.
					if (this._owner.IsInitializing && value == 0)
						return;
					if (!this._all || this._top != value)
					{
						this._all = true;
						this._bottom = this._right = this._left = this._top = value;
						this.OnTimeMarginsChanged();
					}
				}
			}

			/// <summary>
			/// Only one form is written out: All when in "all" mode, and the individual sides
			/// otherwise.
			/// </summary>
			private bool ShouldSerializeAll()
			{
				if (this._all)
					return this._top != 0;
				else return false;
			}

			private void ResetAll()
			{
				this.All = 0;
			}


			/// <summary>
			/// The bottom margins.
			///
			/// <para>The default value for this property is zero.</para>
			/// </summary>
			[NotifyParentProperty(true)]
			[RefreshProperties(RefreshProperties.All)]
			[Description("The bottom margin.")]
			public int Bottom
			{
				get { return this._bottom; }
				set
				{
					// During initialization, a side value equal to the shared All value is
					// skipped, so deserialization does not leave "all" mode for an unchanged side.
					if (this._owner.IsInitializing && this._all && value == this.All)
						return;
					if (this._all || this._bottom != value)
					{
						// Setting one side leaves "all" mode. All then reads 0, and each side is
						// serialized on its own.
						this._all = false;
						this._bottom = value;
						this.OnTimeMarginsChanged();
					}
				}
			}

			private bool ShouldSerializeBottom()
			{
				if (this._all) return false;
				return this._bottom != 0;
			}
			private void ResetBottom()
			{
				this.Bottom = 0;
			}


			/// <summary>
			/// The top margins.
			///
			/// <para>The default value for this property is zero.</para>
			/// </summary>
			[RefreshProperties(RefreshProperties.All)]
			[NotifyParentProperty(true)]
			[Description("The top margin.")]
			public int Top
			{
				get { return this._top; }
				set
				{
					if (this._owner.IsInitializing && this._all && value == this.All)
						return;
					if (this._all || this._top != value)
					{
						this._all = false;
						this._top = value;
						this.OnTimeMarginsChanged();
					}
				}
			}

			private bool ShouldSerializeTop()
			{
				if (this._all) return false;
				return this._top != 0;
			}
			private void ResetTop()
			{
				this.Top = 0;
			}


			/// <summary>
			/// The left margin.
			///
			/// <para>The default value for this property is zero.</para>
			///
			/// </summary>
			[NotifyParentProperty(true)]
			[RefreshProperties(RefreshProperties.All)]
			[Description("The left margin.")]
			public int Left
			{
				get { return this._left; }
				set
				{
					if (this._owner.IsInitializing && this._all && value == this.All)
						return;
					if (this._all || this._left != value)
					{
						this._all = false;
						this._left = value;
						this.OnTimeMarginsChanged();
					}
				}
			}
			private bool ShouldSerializeLeft()
			{
				if (this._all) return false;
				return this._left != 0;
			}
			private void ResetLeft()
			{
				this.Left = 0;
			}


			/// <summary>
			/// The right margins.
			///
			/// <para>The default value for this property is zero.</para>
			///
			/// </summary>
			[RefreshProperties(RefreshProperties.All)]
			[NotifyParentProperty(true)]
			[Description("The right margin.")]
			public int Right
			{
				get { return this._right; }
				set
				{
					if (this._owner.IsInitializing && this._all && value == this.All)
						return;
					if (this._all || this._right != value)
					{
						this._all = false;
						this._right = value ;
						this.OnTimeMarginsChanged();
					}
				}
			}
			private bool ShouldSerializeRight()
			{
				if (this._all) return false;
				return this._right != 0;
			}
			private void ResetRight()
			{
				this.Right = 0;
			}


			/// <summary>
			/// Sets the <c>Top</c>, <c>Left</c>, <c>Right</c> and
			/// <c>Bottom</c> of this <c>Margins</c> instance
			/// to the specified values.
			/// </summary>
			public void SetMargins(int left, int right, int top, int bottom)
			{
				this._all = false;
				this._left = left;
				this._right = right;
				this._top = top;
				this._bottom = bottom;
				this.OnTimeMarginsChanged();
			}

			#endregion


			#region Internal members


			private bool _all;
			private int _bottom;
			private int _top;
			private int _left;
			private int _right;
			private TimeControl _owner;

			#endregion
		}

		/// <summary>
		/// Converter for margins.
		/// </summary>
		internal class MarginsConverter : TypeConverter
		{

			/// <summary>
			/// Gets the typed properties.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				// This fixes the order in which the designer lists the margin properties.
				return TypeDescriptor.GetProperties(typeof(Margins), attributes).Sort(new string[] { "All", "Left", "Top", "Right", "Bottom" });
			}


			/// <summary>
			/// Gets whether this object supports properties.
			/// </summary>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

		}

		#endregion
	}
}
