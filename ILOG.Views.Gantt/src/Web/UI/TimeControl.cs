/*
 * Wraps a Windows Forms time control as an ASP.NET image control. Nearly every property and method
 * here forwards to the inner control, and the inner control's events are raised again with this
 * control as sender. The inner control stays in initialization mode from construction until
 * EndInit is called, either in OnInit or, on a postback with view state, in LoadViewState. While
 * it is initializing, no forwarded events are raised. Each request renders the inner control to an
 * image in GenerateImageURL, which then builds the image URL through the base class.
 */
namespace ILOG.Views.Gantt.Web.UI
{
    using ILOG.Views.Web.UI;
    using ILOG.Views.Internal;

    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Subclasses pass in the concrete Windows Forms control. The ITimeScrollable and ITimeLine
    /// members are met by delegating to that control.
    /// </summary>
    [DefaultEvent("TimeLineChanged")]
    [DefaultProperty("TimeLine")]
    [Designer("ILOG.Views.Gantt.Web.UI.Design.TimeControlDesigner")]
    [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
    public abstract class TimeControl : 
        ILOG.Views.Web.UI.ImageControl, 
        ITimeScrollable,
        ITimeLine
    {
        /// <summary>
        /// The wrapped control. It is created by the subclass, owned by this object and disposed
        /// with it. Most members reach it through InnerControl rather than through this field.
        /// </summary>
        ILOG.Views.Gantt.Windows.Forms.TimeControl _innerControl;
        
      /// <summary>
      /// The license is checked against the web type before the inner control is stored or hooked.
      /// </summary>
      protected TimeControl(ILOG.Views.Gantt.Windows.Forms.TimeControl timeControl)
      {
         timeControl.ValidateLicense(typeof(Web.UI.TimeControl), this);
         _innerControl = timeControl;
         // Removes the inner control's own border, so the image from ToImage carries none.
         _innerControl.BorderStyle=System.Windows.Forms.BorderStyle.None;
         // Each handler re-raises the inner event from this control, passing the same event args.
         _innerControl.TimeLineChanging += new TimeLineChangeEventHandler(TimeLineIsChanging);
         _innerControl.TimeLineChanged += new TimeLineChangeEventHandler(TimeLineHasChanged);
         _innerControl.VisibleWidthChanged += new EventHandler(VisibleWidthHasChanged);
         _innerControl.VisibleDurationChanged += new EventHandler(VisibleDurationHasChanged);
         _innerControl.TimeRectangleChanged += new EventHandler(TimeRectangleHasChanged);
         // Puts the inner control into initialization. A matching EndInit comes from OnInit or
         // LoadViewState, and until then IsInitializing holds and the forwarding handlers stay
         // silent.
         _innerControl.BeginInit();
      }

      /// <summary>
      /// Handlers are removed with new delegate instances. Removal still works because delegates
      /// compare equal when their target and method match. The base is disposed before the inner
      /// control.
      /// </summary>
      public override void Dispose() 
      {
         _innerControl.TimeLineChanging -= new TimeLineChangeEventHandler(TimeLineIsChanging);
         _innerControl.TimeLineChanged -= new TimeLineChangeEventHandler(TimeLineHasChanged);
         _innerControl.VisibleWidthChanged -= new EventHandler(VisibleWidthHasChanged);
         _innerControl.VisibleDurationChanged -= new EventHandler(VisibleDurationHasChanged);
         _innerControl.TimeRectangleChanged -= new EventHandler(TimeRectangleHasChanged);
         base.Dispose();
         ((Component)_innerControl).Dispose();
      }

      /// <summary>
      /// Creates the inner control's window handle the first time any member needs it, so later
      /// calls always see a created control. The constructor and Dispose use the field directly and
      /// do not force a handle.
      /// </summary>
      internal ILOG.Views.Gantt.Windows.Forms.TimeControl InnerControl
      {
         get
         {
            if (!_innerControl.IsHandleCreated)
               _innerControl.CreateControl();
            return _innerControl;
         }
      }

      /// <summary>
      /// Nothing is forwarded while the inner control is initializing, so time-line changes made
      /// before EndInit raise no TimeLineChanging here. The same check guards the four handlers
      /// below.
      /// </summary>
      void TimeLineIsChanging(object sender, TimeLineChangeEventArgs e) 
      {
         if (!InnerControl.IsInitializing && TimeLineChanging != null)
            TimeLineChanging(this, e);
      }

      void TimeLineHasChanged(object sender, TimeLineChangeEventArgs e) 
      {
         if (!InnerControl.IsInitializing && TimeLineChanged != null)
            TimeLineChanged(this, e);
      }

      void VisibleDurationHasChanged(object sender, EventArgs e) 
      {
         if (!InnerControl.IsInitializing && VisibleDurationChanged != null)
            VisibleDurationChanged(this, e);
      }

      void VisibleWidthHasChanged(object sender, EventArgs e) 
      {
         if (!InnerControl.IsInitializing && VisibleWidthChanged != null)
            VisibleWidthChanged(this, e);
      }

      void TimeRectangleHasChanged(object sender, EventArgs e) 
      {
         if (!InnerControl.IsInitializing && TimeRectangleChanged != null)
            TimeRectangleChanged(this, e);
      }

      #region Events

      [Category("Time")]
      [Description("Occurs when the visible time duration has changed.")]
      public event System.EventHandler VisibleDurationChanged;

      [Category("Time")]
      [Description("Occurs when the time line is changing.")]
      public event TimeLineChangeEventHandler TimeLineChanging;

      [Category("Time")]
      [Description("Occurs when the time line has changed.")]
      public event TimeLineChangeEventHandler TimeLineChanged;

      [Category("Time")]
      [Description("Occurs when the visible width has changed.")]
      public event System.EventHandler VisibleWidthChanged;

      [Category("Time")]
      [Description("Occurs when the rectangle displaying time related information has changed.")]
      public event System.EventHandler TimeRectangleChanged;

      #endregion

      #region Visual properties

      /// <summary>
      /// The getter always reports pixels, whatever unit was set. The setter uses value.Value
      /// truncated to int and ignores the unit type, so Unit.Percentage(50) becomes 50 pixels and
      /// 12.7px becomes 12. base.Width is then copied from what the inner control kept, not from
      /// value.
      /// </summary>
      public override System.Web.UI.WebControls.Unit Width
      {
         get { return System.Web.UI.WebControls.Unit.Pixel(InnerControl.Width); }
         set { InnerControl.Width = (int)value.Value; base.Width = InnerControl.Width;}
      }

      /// <summary>
      /// Same conversion as Width: the numeric part is truncated to int pixels, and base.Height
      /// follows the inner control's resulting height.
      /// </summary>
      public override System.Web.UI.WebControls.Unit Height
      {
         get { return System.Web.UI.WebControls.Unit.Pixel(InnerControl.Height); }
         set { InnerControl.Height = (int)value.Value; base.Height = InnerControl.Height;}
      }

      /// <summary>
      /// Adds only a designer category; storage is the base class's.
      /// </summary>
      [Category("Colors")]
      public override Color BorderColor
      {
         get { return base.BorderColor; }
         set { base.BorderColor=value; }
      }
      
      /// <summary>
      /// Text drawing uses the inner control's Font; the web Font property below is hidden instead.
      /// </summary>
      [Category("Appearance")]
      [Description("The font used to draw text.")]
      [AmbientValue(null)]
      [ViewStateProperty]
      public System.Drawing.Font TextFont
      {
         get { return this.InnerControl.Font; }
         set { this.InnerControl.Font = value; }
      }
 
      /// <summary>
      /// Serialization follows the inner control's own rule for its Font, found through its
      /// property descriptor.
      /// </summary>
      private bool ShouldSerializeTextFont() 
      {
         PropertyDescriptor p=TypeDescriptor.GetProperties(InnerControl)["Font"];
         return p.ShouldSerializeValue(this.InnerControl);
      }

      /// <summary>
      /// Hidden from the property grid and from designer serialization, because the rendered text
      /// uses TextFont.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override System.Web.UI.WebControls.FontInfo Font
      {
         get { return base.Font; }
      }
      /// <summary>
      /// Stored on the inner control rather than in the web control's style, so it reaches the
      /// rendered image.
      /// </summary>
      [Category("Colors")]
      [DefaultValue(typeof(Color), "Control")]
      [ViewStateProperty]
      public override System.Drawing.Color BackColor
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
      /// Stored on the inner control, like BackColor.
      /// </summary>
      [Category("Colors")]
      [DefaultValue(typeof(Color), "ControlText")]
      [ViewStateProperty]
      public override System.Drawing.Color ForeColor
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
      /// Fills the area outside the time rectangle. It is stored on the inner control.
      /// </summary>
      [Category("Colors")]
      [ViewStateProperty]
      [AmbientValue(typeof(Color), "") ]
      [Description("The color of the nontime rectangle area of the control.")]
      public virtual System.Drawing.Color BackgroundColor 
      {
         get { return this.InnerControl.BackgroundColor; }
         set { this.InnerControl.BackgroundColor = value; }
      }
      /// <summary>
      /// Defers to the inner control's descriptor for BackgroundColor, so the designer writes it
      /// only when the inner control would.
      /// </summary>
      private bool ShouldSerializeBackgroundColor() 
      {
         PropertyDescriptor p = TypeDescriptor.GetProperties(InnerControl)["BackgroundColor"];
         return p.ShouldSerializeValue(InnerControl);
      }
      [Category("Time")]
      [ViewStateProperty]
      [Description("A date used as a reference to compute date intervals.")]
      public System.DateTime ReferenceDate
      {
         get { return this.InnerControl.ReferenceDate; }
         set { this.InnerControl.ReferenceDate = value; }
      }
      /// <summary>
      /// Resets through the inner control's descriptor, restoring whatever default that control
      /// defines.
      /// </summary>
      private void ResetReferenceDate() 
      {
         PropertyDescriptor p=TypeDescriptor.GetProperties(InnerControl)["ReferenceDate"];
         p.ResetValue(this.InnerControl);
      }      
      private bool ShouldSerializeReferenceDate()
      {
         PropertyDescriptor p=TypeDescriptor.GetProperties(InnerControl)["ReferenceDate"];
         return p.ShouldSerializeValue(InnerControl);
      }

      #endregion

        #region Time rectangle

		/// <summary>
		/// Read-only: the margins object comes from the inner control. Content visibility makes the
		/// designer serialize its members rather than assign a new object.
		/// </summary>
		[TypeConverter (typeof (ILOG.Views.Gantt.Windows.Forms.TimeControl.MarginsConverter))]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[ViewStateProperty]
		[Description("The margins of the time rectangle.")]
		public ILOG.Views.Gantt.Windows.Forms.TimeControl.Margins TimeMargins 
		{
			get { return this.InnerControl.TimeMargins; }
		}   

      #endregion

      #region Time line

      /// <summary>
      /// Hidden from designer serialization, so a time line assigned at design time is not written
      /// out by this property.
      /// </summary>
      [Bindable(true)]
      [Category("Data")]
      [Description("The time controller for the control.")]
      [RefreshProperties(RefreshProperties.All)]
      [AmbientValue(null)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ITimeLine TimeLine
      {
          get { return this.InnerControl.TimeLine; }
          set {
              // The cycle check runs only when the control is sited in design mode; at run time
              // the value is passed on unchecked.
              if ((base.Site != null) && (base.Site.DesignMode)) {
                  ILOG.Views.Gantt.Windows.Forms.TimeControl.CheckForTimeLineCycles(this, value);
              }
              InnerControl.TimeLine = value;
          }
      }

      #endregion

      #region Time functions

      /// <summary>
      /// Rectangle is in the inner control's pixel coordinates, the same space as the rendered
      /// image.
      /// </summary>
      [Browsable(false)]
      public virtual Rectangle TimeRectangle
      {
         get {return this.InnerControl.TimeRectangle;}
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public DateTimeInterval VisibleTimeInterval
      {
        get { return InnerControl.VisibleTimeInterval; }
        set { InnerControl.VisibleTimeInterval = value; }
      }

      [Category("Time")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [RefreshProperties(RefreshProperties.All)]
      [Description("The last visible time for the control.")]
      public System.DateTime LastVisibleTime
      {
         get { return this.InnerControl.LastVisibleTime; }
         set { this.InnerControl.LastVisibleTime = value;}
      }

      /// <summary>
      /// Each of these methods calls through InnerControl, so the first call also creates the inner
      /// handle.
      /// </summary>
      public void ZoomIn()
         { this.InnerControl.ZoomIn(); }

      public void ZoomOut()
         { this.InnerControl.ZoomOut(); }

      public void ScrollLeft ()
         {this.InnerControl.ScrollLeft();}

      public void ScrollRight ()
         {this.InnerControl.ScrollRight();}

      public void EnsureVisible(System.DateTime time)
         {this.InnerControl.EnsureVisible(time);}

      public void SetTimeInterval(System.DateTime startTime, System.DateTime endTime)
         {this.InnerControl.SetTimeInterval(startTime,endTime);}

      public System.DateTime GetTime(int x)
         { return this.InnerControl.GetTime(x); }

      public double GetLocation(System.DateTime time)
         { return this.InnerControl.GetLocation(time); }

      public float GetSizeOf(System.DateTime startTime, System.DateTime endTime) 
      { return this.InnerControl.GetSizeOf(startTime,endTime);}

      public float GetSizeOf(DateTimeInterval interval) 
      { return this.InnerControl.GetSizeOf(interval); }

      public RectangleF GetIntervalBounds(DateTimeInterval interval) 
      { return this.InnerControl.GetIntervalBounds(interval);}

      public RectangleF GetIntervalBounds(System.DateTime startTime, System.DateTime endTime) 
      { return this.InnerControl.GetIntervalBounds(startTime,endTime);}

      [Category("Time")]
      [ViewStateProperty]
      [Description("The first visible time of the control.")]
      public virtual System.DateTime FirstVisibleTime 
      {
         get { return this.InnerControl.FirstVisibleTime; }
         set { this.InnerControl.FirstVisibleTime = value; }
      }
      /// <summary>
      /// Serialization follows the inner control's descriptor for FirstVisibleTime.
      /// </summary>
      internal bool ShouldSerializeFirstVisibleTime()
      {
         PropertyDescriptor p=TypeDescriptor.GetProperties(InnerControl)["FirstVisibleTime"];
         return p.ShouldSerializeValue(InnerControl);
      }

      public double GetUnits(System.DateTime startTime, System.DateTime endTime)
         { return this.InnerControl.GetUnits(startTime, endTime); }

      public System.DateTime GetTime(System.DateTime reference, double units)
         { return this.InnerControl.GetTime(reference, units);    }

      public void SetTimeInterval(System.DateTime startTime, System.DateTime endTime, float width)
         { this.InnerControl.SetTimeInterval(startTime, endTime, width);}

      /// <summary>
      /// Explicit members cast the inner control to ITimeLine, so they are reachable only through
      /// the interface.
      /// </summary>
      bool ITimeLine.Adjusting 
      {
         get { return ((ITimeLine)this.InnerControl).Adjusting; } 
         set { ((ITimeLine)this.InnerControl).Adjusting=value; }
      }

      bool ITimeLine.IsLinear 
      {
         get	{ return ((ITimeLine)this.InnerControl).IsLinear; }
      }

      double ITimeLine.GetSizeOf(TimeSpan duration) 
      {return ((ITimeLine)this.InnerControl).GetSizeOf(duration);}
      
      System.DateTime ITimeLine.GetNextTime(System.DateTime time) 
      { return ((ITimeLine)this.InnerControl).GetNextTime(time);}
      
      System.DateTime ITimeLine.GetPreviousTime(System.DateTime time) 
      { return ((ITimeLine)this.InnerControl).GetPreviousTime(time); }

      [Category("Time")]
      [ViewStateProperty]
      [Description("The visible duration of the control.")]
      public System.TimeSpan  VisibleDuration
      {
         get {return this.InnerControl.VisibleDuration;}
         set {this.InnerControl.VisibleDuration=value;}
      }
      /// <summary>
      /// Serialization follows the inner control's descriptor for VisibleDuration.
      /// </summary>
      private bool ShouldSerializeVisibleDuration()
      {
         PropertyDescriptor p=TypeDescriptor.GetProperties(InnerControl)["VisibleDuration"];
         return p.ShouldSerializeValue(InnerControl);
      }
      /// <summary>
      /// Explicit interface member, read from the inner control through ITimeScrollable.
      /// </summary>
      int ITimeScrollable.VisibleWidth 
      {
         get	{ return ((ITimeScrollable)this.InnerControl).VisibleWidth; 	}
      }
      #endregion Time functions

      #region Web Controls

		/// <summary>
		/// EndInit runs here when view state is off, when there is no Page, or on a first request.
		/// On a postback with view state it is left for LoadViewState, so restored values reach the
		/// inner control while it is still initializing.
		/// </summary>
		protected override void OnInit(EventArgs e) 
		{
			if (!EnableViewState || Page == null || !Page.IsPostBack)
				this.InnerControl.EndInit();
			base.OnInit(e);
		}

      /// <summary>
      /// Base state is restored first, then initialization ends. The IsInitializing check stops a
      /// second EndInit when OnInit already called it.
      /// </summary>
      protected override void LoadViewState(System.Object savedState) 
      {
         base.LoadViewState(savedState);
         if (this.InnerControl.IsInitializing)
            this.InnerControl.EndInit();
      }

      /// <summary>
      /// After initialization has ended, the duration saved under the "VisibleDuration" view-state
      /// key is applied again through the property. This can raise VisibleDurationChanged. A
      /// missing key leaves the current duration unchanged.
      /// </summary>
      protected override void OnLoad(System.EventArgs e) 
      {
         if (EnableViewState) {
            object o =  this.ViewState["VisibleDuration"];
            if (o!=null)
               this.VisibleDuration = (System.TimeSpan)o;
         }
         base.OnLoad(e);
      }
      /// <summary>
      /// The inner control is rendered into base.Image before the base builds the URL, so the URL
      /// reflects this request's final state.
      /// </summary>
      protected override void GenerateImageURL () 
      {
         base.Image = this.InnerControl.ToImage();
         base.GenerateImageURL();
      }
#endregion Web Controls
   }
}
