using System;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using ILOG.Views;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.ComponentModel;
using ILOG.Views.Internal;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Internal.Drawing;
using ILOG.Views.Gantt.Windows.Forms.Design;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <summary>
  /// Defines an activity bar with all the visual resources to draw start and end symbols.
  /// </summary>
  /// <remarks>
  /// <para>
  /// An activity bar style is the class that controls the appearance of an activity
  /// in the Gantt sheet.
  /// </para>
  /// <para>The class <see cref='ActivityBarStyle'/> includes the resources that
  /// allow you to customize the appearance of the activity bar. These resources are
  /// the following objects:
  /// <list type="bullet">
  /// <item>
  /// <description>The bar shape, defined with an <see cref='ActivityBar'/> object.</description>
  /// </item>
  /// <item>
  /// <description>The start symbol, defined with a <see cref='BarSymbol'/> object.</description>
  /// </item>
  /// <item>
  /// <description>The end symbol, also defined with a <see cref='BarSymbol'/> object.</description>
  /// </item>
  /// </list>
  /// </para>
  /// <para>
  /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.gif" alt="Class general information:"/>
  /// </para>
  /// </remarks>
  /// <seealso cref='ActivityBarText'/>
  /// <seealso cref='ActivityBar'/>
  /// <seealso cref='BarSymbol'/>
  /// <seealso cref='ActivityBarStyleCollection'/>
  [TypeConverter(typeof(ActivityBarStyleConverter))]
  public class ActivityBarStyle : IDisposable, ICloneable
  {
    /// <summary>
    /// Defines a structure that is used to hit test against activity bar styles.
    /// </summary>
    public struct HitTestInfo
    {
      internal HitTestType type;
      internal ActivityBarStyle style;

      internal HitTestInfo (HitTestType type,
        ActivityBarStyle style)
      {
        this.type  = type;
        this.style = style;
      }

      internal HitTestInfo (HitTestType type) : this (type, null)
      {
      }

      internal HitTestInfo(ActivityBarStyle style) : this(HitTestType.None, style)
      {
      }

      /// <summary>
      /// Gets the type of hit test.
      /// </summary>
      public HitTestType Type
      {
        get { return type; }
      }

      /// <summary>
      /// Gets the activity bar style that was hitted.
      /// </summary>
      public ActivityBarStyle Style
      {
        get { return style; }
      }

      internal void Reset()
      {
        style = null;
        type = HitTestType.None;
      }
    }

    /// <summary>
    /// This enumeration defines the type of hit test.
    /// </summary>
    public enum HitTestType
    {
      /// <summary>
      /// Indicates a hit test performed on the bar.
      /// </summary>
      Bar = 0,
      /// <summary>
      /// Indicates a hit test performed on the start symbol.
      /// </summary>
      StartSymbol = 1,
      /// <summary>
      /// Indicates a hit test performed on the end symbol.
      /// </summary>
      EndSymbol = 2,
      /// <summary>
      /// Indicates a hit test performed outside the bar.
      /// </summary>
      None = 3
    }

    /// <summary>
    /// Defines the type of editing that user can do on an activity.
    /// </summary>
    public enum EditAction
    {
      /// <summary>
      /// User can edit both properties (from and to properties).
      /// </summary>
      FromAndToProperties,
      Move = FromAndToProperties,
      /// <summary>
      /// User can edit the "from" property.
      /// </summary>
      FromProperty,
      /// <summary>
      /// User can edit the "to" property.
      /// </summary>
      ToProperty,
      /// <summary>
      /// User cannot edit an activity.
      /// </summary>
      None
    }

    /// <summary>
    /// Defines a context that is passed to the paint method to draw the activity.
    /// </summary>
    public sealed class ActivityBarStylePaintContext
    {
      internal GanttSheet sheet;
      internal int rowIndex;
      internal IActivity activity;
      internal IReservation reservation;
      internal Font font;
      internal Brush foreground;
      internal Brush background;
      internal int verticalPos;
      internal object topTextClip;
      internal object bottomTextClip;
      internal bool paintTopText;
      internal bool paintBottomText;
      internal RectangleF barBounds;

      internal ActivityBarStylePaintContext(GanttSheet sheet,
        int rowIndex, IReservation reservation, Font font, Brush fore, Brush back, int yPos) :
        this(sheet, rowIndex, reservation.Activity, font, fore, back, yPos)
      {
        // The activity comes from the reservation, so Activity is set for both kinds of object.
        this.reservation = reservation;
      }

      internal ActivityBarStylePaintContext(GanttSheet sheet,
        int rowIndex, IActivity activity, Font font, Brush fore, Brush back, int yPos)
      {
        this.sheet = sheet;
        this.rowIndex = rowIndex;
        this.activity = activity;
        this.font = font;
        this.foreground = fore;
        this.background = back;
        this.verticalPos = yPos;
        this.paintTopText = true;
        this.paintBottomText = true;
        // Null clips leave the top and bottom texts uncut. barBounds stays Empty until it is
        // assigned.
        this.topTextClip = null;
        this.bottomTextClip = null;
        barBounds = RectangleF.Empty;
      }

      /// <summary>
      /// Gets the object to display (either an activity or a reservation).
      /// </summary>
      /// <seealso cref='Activity'/>
      /// <seealso cref='Reservation'/>
      public object Object
      {
        get { 
          // A reservation, when present, is the displayed object. The activity is set in both
          // cases.
          if (reservation == null) 
            return activity;
          return reservation;
        }
      }

      /// <summary>
      /// Gets the activity to display.
      /// </summary>
      public IActivity Activity
      {
        get { return activity; }
      }

      /// <summary>
      /// Gets the reservation to display.
      /// </summary>
      public IReservation Reservation
      {
        get { return reservation; }
      }

      /// <summary>
      /// Gets the Gantt sheet.
      /// </summary>
      [Obsolete("Use the GanttSheet property instead.")]
      public GanttSheet Sheet
      {
        get { return sheet; }
      }

      /// <summary>
      /// Gets the Gantt sheet.
      /// </summary>
      /// <!--
      /// <summary>
      /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ActivityBarStylePaintContext.GanttSheet.gif" alt="The property indicates:"/>
      /// </summary>
      /// -->
      public GanttSheet GanttSheet
      {
        get { return sheet; }
      }

      /// <summary>
      /// Gets the row index of the activity to be displayed.
      /// </summary>
      public int RowIndex
      {
        get { return rowIndex; }
      }

      /// <summary>
      /// Gets the global top clipping rectangle.
      /// </summary>
      public object TopTextClip
      {
        get { return topTextClip; }
      }

      /// <summary>
      /// Gets the global bottom clipping rectangle.
      /// </summary>
      public object BottomTextClip
      {
        get { return bottomTextClip; }
      }

      /// <summary>
      /// Gets the vertical location for the activity.
      /// </summary>
      /// <!--
      /// <summary>
      /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ActivityBarStylePaintContext.VerticalPosition.gif" alt="The property indicates:"/>
      /// </summary>
      /// -->
      [Obsolete("Use the VerticalPosition property instead.")]
      public int Position
      {
        get { return verticalPos; }
      }

      /// <summary>
      /// Gets the vertical location for the activity.
      /// </summary>
      /// <!--
      /// <summary>
      /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ActivityBarStylePaintContext.VerticalPosition.gif" alt="The property indicates:"/>
      /// </summary>
      /// -->
      public int VerticalPosition
      {
        get {
          return verticalPos;
        }
      }

      /// <summary>
      /// Gets the bar bounds for the activity.
      /// </summary>
      /// <!--
      /// <summary>
      /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ActivityBarStylePaintContext.BarBounds.gif" alt="The property indicates:"/>
      /// </summary>
      /// -->
      public RectangleF BarBounds
      {
        get { return barBounds; }
      }

      /// <summary>
      /// Gets the background brush for the activity.
      /// </summary>
      /// <!--
      /// <summary>
      /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ActivityBarStylePaintContext.BackgroundBrush.gif" alt="The property indicates:"/>
      /// </summary>
      /// -->
      public Brush BackgroundBrush
      {
        get { return background; }
      }

      /// <summary>
      /// Gets the foreground brush for the activity.
      /// </summary>
      public Brush ForegroundBrush
      {
        get { return foreground; }
      }

      /// <summary>
      /// Gets the font to display.
      /// </summary>
      public Font Font
      {
        get { return font; }
      }

      /// <summary>
      /// Gets a value indicating whether the top text should be painted.
      /// </summary>
      public bool PaintTopText
      {
        get {
          return paintTopText;
        }
      }

      /// <summary>
      /// Gets a value indicating whether the bottom text should be painted.
      /// </summary>
      public bool PaintBottomText
      {
        get {
          return paintBottomText;
        }
      }
    }

    /// <summary>
    /// Pixel tolerance around the bar edges that HitTest uses to pick a symbol.
    /// </summary>
    internal const int hitTestDelta = 3;
    /// <summary>
    /// Minimum pixel width for the inside text and the top or bottom text.
    /// </summary>
    private const int minTextSize = 10;
    private const string DefaultFromProperty = "StartTime";
    private const string DefaultToProperty = "EndTime";

    EventHandler StyleChangedHandler;
    DrawBarStyleEventHandler DrawBarStyleHandler;
    HitTestBarStyleEventHandler HitTestBarStyleHandler;

    /// <summary>
    /// Event that is fired when the style has been changed.
    /// </summary>
    public event EventHandler StyleChanged
    {
      // Synchronized accessors lock on this style while the handler list changes.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.StyleChangedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.StyleChangedHandler -= value; }
    }

    /// <summary>
    /// Occurs when the bar style is drawn using user code.
    /// </summary>
    [Description("Occurs when the bar style is drawn using user code.")]
    [Category("Behavior")]
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.DrawBarStyle.gif" alt="Event semantics"/>
    /// </summary>
    /// -->
    public event DrawBarStyleEventHandler DrawBarStyle
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add     { this.DrawBarStyleHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove  { this.DrawBarStyleHandler -= value; }
    }

    /// <summary>
    /// Occurs to do hit testing when the bar style is drawn using user code.
    /// </summary>
    [Description("Event fired to do hit testing when the bar style is drawn using user code.")]
    [Category("Behavior")]
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.HitTestBarStyle.gif" alt="Event semantics"/>
    /// </summary>
    /// -->
    public event HitTestBarStyleEventHandler HitTestBarStyle
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add     { this.HitTestBarStyleHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove  { this.HitTestBarStyleHandler -= value; }
    }

    string _name = string.Empty;
    Expression _expression = new Expression ();
    GanttEvaluationContext _context = null;
    int _bottomLinesCount = -1;
    int _topLinesCount = -1;
    Color _textColor = Color.Empty;
    Color _selectedTextColor = Color.Empty;
    bool _ownerDraw = false;
    bool _allowConstraintLinkConnection = true;
    ITimeIterator _snapController = null;

    bool _interactive = true;
    bool _showToolTip = true;
    bool _showEditingToolTip = true;
    string _tooltip = null;
    Expression _tooltipExpression;
    GanttEvaluationContext _tooltipContext;
    bool _canEditFrom = true;
    bool _canEditTo = true;

    BarSymbol _startSymbol;
    ActivityBar _bar;
    BarSymbol _endSymbol;

    string _styleFor;
    string _fromProperty;
    string _toProperty;

    ActivityBarText _leftText;
    ActivityBarText _rightText;
    ActivityBarText _topText;
    ActivityBarText _bottomText;
    ActivityBarText _middleText;

    DrawBarStyleEventArgs _ownerDrawArgs = new DrawBarStyleEventArgs();
    HitTestBarStyleEventArgs _ownerHitTestArgs = new HitTestBarStyleEventArgs();

    PropertyDescriptor _fromPropertyDescriptor;
    PropertyDescriptor _toPropertyDescriptor;

    System.Windows.Forms.Cursor _moveCursor;

    System.Windows.Forms.Cursor _fromPropertyCursor;
    System.Windows.Forms.Cursor _toPropertyCursor;

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ctor.gif" alt="The constructor:"/>
    /// </summary>
    /// -->
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.StartSymbol'/>
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.Bar'/>
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.EndSymbol'/>
    public ActivityBarStyle() : this(new BarSymbol(), new ActivityBar(), new BarSymbol())
    {
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Clone.gif" alt="This method copies the following members:"/>
    /// </summary>
    /// -->
    /// <returns>A clone.</returns>
    public object Clone()
    {
      // MemberwiseClone shares every field, so each owned part is copied below and pointed back at
      // the clone.
      ActivityBarStyle style = (ActivityBarStyle)this.MemberwiseClone();
      // The style changed event handler has to be cleaned for the clone.
      style.StyleChangedHandler = null;

      // Each text and symbol gets its own copy, since a part points back to exactly one style.
      style._leftText = (ActivityBarText)this._leftText.Clone();
      style._leftText.Style = style;
      style._middleText = (ActivityBarText)this._middleText.Clone();
      style._middleText.Style = style;
      style._rightText = (ActivityBarText)this._rightText.Clone();
      style._rightText.Style = style;
      style._topText = (ActivityBarText)this._topText.Clone();
      style._topText.Style = style;
      style._bottomText = (ActivityBarText)this._bottomText.Clone();
      style._bottomText.Style = style;
      // The cached descriptors and the evaluation context are dropped so that the clone resolves
      // its own.
      style._fromPropertyDescriptor = null;
      style._toPropertyDescriptor = null;

      style._startSymbol = (BarSymbol)this._startSymbol.Clone();
      style._startSymbol.Style = style;
      style._bar = (ActivityBar)this._bar.Clone();
      style._bar.Style = style;
      style._endSymbol = (BarSymbol)this._endSymbol.Clone();
      style._endSymbol.Style = style;
      style._context = null;
      // Reparsing gives the clone its own StyleFor expression instead of sharing this style's.
      style._expression = new Expression(style.StyleFor);
      style._expression.Parse();
      return style;
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Dispose.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Dispose.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    protected virtual void Dispose(bool disposing)
    {
      // Only the bar is released here, and the finalizer path releases nothing.
      if (disposing && this.Bar != null)
      {
        Bar.Dispose();
      }        
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Finalize.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    ~ActivityBarStyle()
    {
      Dispose(false);
    }

    /// <summary>
    /// Constructs a new default activity bar style from the given start symbol, bar, and end symbol.
    /// </summary>
    /// <param name="startSymbol">The start symbol to use.</param>
    /// <param name="bar">The bar to use.</param>
    /// <param name="endSymbol">The end symbol to use.</param>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ctor_bar.gif" alt="The constructor:"/>
    /// </summary>
    /// -->
    public ActivityBarStyle(BarSymbol startSymbol, ActivityBar bar, BarSymbol endSymbol)
    {
      if (startSymbol == null)
      {
        throw new ArgumentNullException ("start");
      }
      if (bar == null)
      {
        throw new ArgumentNullException("bar");
      }
      if (endSymbol == null)
      {
        throw new ArgumentNullException("end");
      }
      StartSymbol = startSymbol;
      EndSymbol   = endSymbol;
      Bar         = bar;
      this._rightText = new ActivityBarText(this);
      this._leftText  = new ActivityBarText(this);
      this._middleText= new ActivityBarText(this);
      this._topText   = new ActivityBarText(this);
      this._bottomText= new ActivityBarText(this);
      this._fromProperty = DefaultFromProperty;
      this._toProperty   = DefaultToProperty;
      // This runs last because the default tooltip expression reads Name and the from and to
      // property names.
      ToolTip    = "";
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.OnStyleChanged.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    protected internal virtual void OnStyleChanged(EventArgs e)
    {
      if (StyleChangedHandler != null)
        this.StyleChangedHandler(this, e);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Accept.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">An activity or a reservation.</param>
    /// <returns>True if the style for the object is applied.</returns>
    public virtual bool Accept(object obj)
    {
      // An unset or empty StyleFor applies the style to every object without evaluating anything.
      if (_styleFor == null || _styleFor.Length == 0)
      {
        return true;
      }
      try
      {
        if(obj is IActivity)
        {
          IActivity activity = (IActivity)obj;
          // One evaluation context is kept and re-pointed at each object. It is replaced only when
          // the object kind switches between activity and reservation.
          if(_context == null || !(_context is ActivityEvaluationContext))
            _context = new ActivityEvaluationContext(activity);
          else
            _context.Object = activity;
        }
        else if(obj is IReservation)
        {
          IReservation reservation = (IReservation)obj;
          if(_context == null || !(_context is ReservationEvaluationContext))
            _context = new ReservationEvaluationContext(reservation);
          else
            _context.Object = reservation;
        }
        return _expression.EvalBoolean(_context);
      }
      catch (FormatException)
      {
        return false;
      }
      catch (ArgumentException)
      {
        return false;
      }
      catch (InvalidCastException)
      {
        return false;
      }
      catch
      {
        throw;      
      }
      finally 
      {
        // The object reference is cleared after every evaluation so that the cached context does
        // not keep it alive.
        _context.Object = null;
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetCursor.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">The object to query (either an activity or a reservation).</param>
    /// <param name="action">The type of activity modified.</param>
    /// <returns>Returns null by default.</returns>
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.GetEditAction'/>
    public virtual System.Windows.Forms.Cursor GetCursor(object obj,
      EditAction action)
    {
      // None, like any other value, has no cursor.
      switch (action)
      {
      case EditAction.FromAndToProperties:
        return MoveCursor;
      case EditAction.FromProperty:
        return FromPropertyCursor;
      case EditAction.ToProperty:
        return ToPropertyCursor;
      default:
        return null;
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetEditAction.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">The object to query (either an activity or a reservation).</param>
    /// <param name="type">The hit test type.</param>
    /// <returns>Returns the edit action modified with a Control-Key down.</returns>
    public virtual EditAction GetEditAction(object obj,
      HitTestType type)
    {
      // When both ends use the same property, every part of the bar acts as the bar itself.
      if (_fromProperty == _toProperty)
        type = HitTestType.Bar;

      switch (type)
      {
      case HitTestType.StartSymbol:
        {
          Type toType = this.GetToPropertyDescriptor(obj).PropertyType;
          // toDate is true when the to property is not a DateTime, meaning a duration or progress
          // value measured from the start. In that case dragging the start symbol moves both ends,
          // because changing the start alone would shift the end anyway.
          bool toDate = (toType != typeof(DateTime));
          if (this.IsFromPropertyEditable(obj))
          {
            return toDate ? EditAction.FromAndToProperties : EditAction.FromProperty;
          }
          return EditAction.None;
        }
      case HitTestType.Bar:
        {
          Type toType = this.GetToPropertyDescriptor(obj).PropertyType;
          bool toDate = (toType != typeof(DateTime));
          // Moving the whole bar needs an editable start. An editable end is needed only when the
          // end is a DateTime, since a relative end follows the start.
          if (!this.IsFromPropertyEditable(obj) || (!toDate && !this.IsToPropertyEditable(obj)))
          {
            return EditAction.None;
          }
          return EditAction.FromAndToProperties;
        }
      case HitTestType.EndSymbol:
        {
          // The end symbol changes only the to property.
          if (!this.IsToPropertyEditable(obj))
          {
            return EditAction.None;
          }
          return EditAction.ToProperty;
        }
      default:
        return EditAction.None;
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetToolTip.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">The obj to query (either an activity or a reservation).</param>
    /// <returns>The tooltip for the given object.</returns>

    public virtual string GetToolTip(object obj)
    {
      // An expression with no text yields an empty tooltip without any evaluation.
      if (_tooltipExpression.Value.Length == 0)
        return string.Empty;

      if(obj is IActivity)
      {
        IActivity activity = (IActivity)obj;
        if (_tooltipContext == null || !(_tooltipContext is ActivityEvaluationContext))
          _tooltipContext = new ActivityEvaluationContext(activity);
        else
          _tooltipContext.Object = activity;
      }
      else if(obj is IReservation)
      {
        IReservation reservation = (IReservation)obj;
        if (_tooltipContext == null || !(_tooltipContext is ReservationEvaluationContext))
          _tooltipContext = new ReservationEvaluationContext(reservation);
        else
          _tooltipContext.Object = reservation;
      }
      else
      {
        // Only activities and reservations have evaluation contexts, so any other object is
        // rejected before evaluation.
        throw new InvalidCastException("object is not an IActivity neither an IReservation reference");
      }

      try
      {
        return _tooltipExpression.EvalString(_tooltipContext);
      }   
      catch (FormatException)
      {
        return "Bad Format"; 
      }   
      catch (ArgumentException)
      {
        return "Bad Format"; 
      } 
      catch (InvalidCastException)
      {
        return "Bad Format";
      } 
      finally
      {
        // Cleared so that the cached tooltip context does not keep the object alive.
        _tooltipContext.Object = null;
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.SnapTime.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">The object to query (either an activity or a reservation).</param>
    /// <param name="action">The type of activity modified.</param>
    /// <param name="time">The time to be snapped.</param>
    /// <returns>Returns true if the time was snapped.</returns>
    public virtual bool SnapTime(object obj,
      EditAction action,
      ref DateTime time)
    {
      if (_snapController != null)
      {
        // The time snaps to the nearer of the previous and next snap times, and a tie goes to the
        // next one. For example, with steps at 08:00 and 09:00, 08:20 becomes 08:00 and 08:30
        // becomes 09:00. True is returned whenever a controller is set, even if the time did not
        // move.
        DateTime t1 = _snapController.GetPreviousTime(time);
        DateTime t2 = _snapController.GetNextTime(time);
        TimeSpan dist1 = time - t1;
        TimeSpan dist2 = t2 - time;
        time = dist1 < dist2 ? t1 : t2;
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether draw events should be fired.
    /// </summary>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.DrawBarStyle"/>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.RightText"/>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.LeftText"/>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.TopText"/>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.BottomText"/>
    [DefaultValue(false)]
    public bool OwnerDraw
    {
      set
      {
        if (_ownerDraw != value)
        {
          _ownerDraw = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _ownerDraw; }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.AllowConstraintLinkConnection.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Description("Indicates whether this style can be used to connect constraint links.")]
    [DefaultValue(true)]
    [Localizable(true)]
    [Category("Behavior")]
    public bool AllowConstraintLinkConnection
    {
      get 
      {
        return _allowConstraintLinkConnection;
      }
      set 
      {
        if (_allowConstraintLinkConnection != value)
        {
          _allowConstraintLinkConnection = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.IsFromPropertyEditable.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">The obj to query (either an activity or a reservation).</param>
    /// <returns>True if the property can be modified.</returns>
    public virtual bool IsFromPropertyEditable(object obj)
    {
      if (!this.CanEditFromProperty)
        return false;

      PropertyDescriptor pd = this.GetFromPropertyDescriptor(obj);
      if (pd == null)
        return false;

      // When the descriptor belongs to the activity type, read-only status is checked on the
      // reservation's activity.
      if (typeof(IActivity).IsAssignableFrom(pd.ComponentType) && obj is IReservation)
        obj = ((IReservation)obj).Activity;

      return !PropertyDescriptorUtil.IsPropertyReadOnly(pd, obj);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.IsToPropertyEditable.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="obj">The obj to query (either an activity or a reservation).</param>
    /// <returns>True if the property can be modified.</returns>
    public virtual bool IsToPropertyEditable(object obj)
    {
      if (!this.CanEditToProperty)
        return false;

      PropertyDescriptor pd = this.GetToPropertyDescriptor(obj);
      if (pd == null)
        return false;

      if (typeof(IActivity).IsAssignableFrom(pd.ComponentType) && obj is IReservation)
        obj = ((IReservation)obj).Activity;

      return !PropertyDescriptorUtil.IsPropertyReadOnly(pd, obj);
    }

    /// <summary>
    /// Indicates whether the from property of this style is editable.
    /// </summary>
    [Category("Behavior")] 
    [Description("Indicates whether the from property of this style is editable.")]
    [DefaultValue(true)]
    [Localizable(true)]
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.CanEditFromProperty.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    public bool CanEditFromProperty
    {
      set
      {
        if (_canEditFrom != value)
        {
          _canEditFrom = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get
      {
        return _canEditFrom;
      }
    }

    /// <summary>
    /// Indicates whether the to property of this style is editable.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.CanEditToProperty.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Description("Indicates whether the to property of this style is editable.")]
    [Category("Behavior")]
    [DefaultValue(true)]
    [Localizable(true)]
    public bool CanEditToProperty
    {
      set
      {
        if (_canEditTo != value)
        {
          _canEditTo = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get
      {
        return _canEditTo;
      }
    }

    /// <summary>
    /// The snap controller that enables to snap time while moving/extending
    /// a bar for this style.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.SnapController.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    public ITimeIterator SnapController
    {
      set
      {
        if (_snapController != value)
        {
          _snapController = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _snapController; }
    }

    /// <summary>
    /// Indicates whether this style is interactive.
    /// </summary>
    [Description("Indicates whether this style is interactive.")]
    [Category("Behavior")]
    [DefaultValue(true)]
    [Localizable(true)]
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Interactive.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    public bool Interactive
    {
      set
      {
        if (_interactive != value)
        {
          _interactive = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _interactive; }
    }

    /// <summary>
    /// Indicates whether this style should show tooltips.
    /// </summary>
    [Description("Indicates whether this style should show tooltips.")]
    [Category("Behavior")]
    [DefaultValue(true)]
    [Localizable(true)]
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ShowToolTip.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    public bool ShowToolTip
    {
      set
      {
        if (_showToolTip != value)
        {
          _showToolTip = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get {
        return _showToolTip;
      }
    }

    /// <summary>
    /// Indicates whether this style should show editing tooltips.
    /// </summary>
    [Description("Indicates whether this style should show editing tooltips.")]
    [Category("Behavior")]
    [DefaultValue(true)]
    [Localizable(true)]
    public bool ShowEditingToolTip
    {
      set
      {
        if (_showEditingToolTip != value)
        {
          _showEditingToolTip = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get {
        return _showEditingToolTip;
      }
    }

    /// <summary>
    /// The expression for tooltips.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ToolTip.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Behavior")]
    [Description("The expression for tooltips.")]
    [Localizable(true)]
    [DefaultValue("")]
    public string ToolTip
    {
      set
      {
        if (value == null)
        {
          value = string.Empty;
        }
        // An empty tooltip is stored as empty but evaluated with the default expression built from
        // Name, FromProperty and ToProperty. Parsing happens before any field changes, so an
        // expression that fails to parse leaves the previous tooltip in place.
        string exp = value.Length == 0 ? GetDefaultToolTipExpression () : value;
        Expression expr = new Expression(exp);
        expr.Parse();

        _tooltip = value;
        _tooltipExpression = expr;
        OnStyleChanged (EventArgs.Empty);
      }
      get
      {
        return _tooltip;
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.MoveCursor.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Behavior")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [Localizable(true)] 
    public System.Windows.Forms.Cursor MoveCursor
    {
      set
      {
        if (_moveCursor != value)
        {
          _moveCursor = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _moveCursor; }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.FromPropertyCursor.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Behavior")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [Localizable(true)]
    public System.Windows.Forms.Cursor FromPropertyCursor
    {
      set
      {
        if (_fromPropertyCursor != value)
        {
          _fromPropertyCursor = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _fromPropertyCursor; }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ToPropertyCursor.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Behavior")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [Localizable(true)]
    public System.Windows.Forms.Cursor ToPropertyCursor
    {
      set
      {
        if (_toPropertyCursor != value)
        {
          _toPropertyCursor = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _toPropertyCursor; }
    }

    /// <summary>
    /// Gets or sets the name of this style.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Name.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.StyleFor"/>
    [DefaultValue("")]
    [Localizable(true)]
    public string Name
    {
      set
      {
        if (value == null)
          value = string.Empty;
        if (_name != value)
        {
          _name = value;
          UpdateToolTipExpression();
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _name; }
    }

    /// <summary>
    /// Gets or sets the color used to draw the text of this style.
    /// </summary>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.SelectionTextColor"/>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.TextColor.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [AmbientValue(typeof(Color), "")]
    [Localizable(true)]
    [Description("The color used to draw the text of this style.")]
    public Color TextColor
    {
      set
      {
        if (_textColor != value)
        {
          _textColor = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _textColor; }
    }

    private bool ShouldSerializeTextColor ()
    {
      return _textColor != Color.Empty;
    }

    /// <summary>
    /// Gets or sets the color used to draw the selected text.
    /// </summary>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.TextColor"/>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.SelectionTextColor.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [AmbientValue(typeof(Color), "")]
    [Description("The color used to draw the selected text.")]
    [Localizable(true)]
    public Color SelectionTextColor
    {
      set
      {
        if (value != _selectedTextColor)
        {
          _selectedTextColor = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get { return _selectedTextColor; }
    }

    private bool ShouldSerializeSelectionTextColor ()
    {
      return _selectedTextColor != Color.Empty;
    }

    /// <summary>
    /// Gets or sets a reference to the bar symbol that is drawn at the start
    /// of the activity bar.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.StartSymbol.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.BarSymbol'/>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.EndSymbol"/>
    [Category   ("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BarSymbol StartSymbol
    {
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException ("value");
        }
        // A part belongs to exactly one style. Assigning a part that is already owned throws, and
        // this includes passing the same symbol as both start and end.
        if (value.Style != null)
        {
          throw new ArgumentException ("This bar symbol is already used by another bar style");
        }
        _startSymbol = value;
        _startSymbol.Style = this;
        OnStyleChanged(EventArgs.Empty);
      }
      get { return _startSymbol; }
    }

    /// <summary>
    /// Gets or sets a reference to the bar shape.
    /// </summary>
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBar'/>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Bar.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ActivityBar Bar
    {
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("value");
        }
        if (value.Style != null)
        {
          throw new ArgumentException("This bar shape is already used by another bar style");
        }
        _bar = value;
        _bar.Style = this;
        OnStyleChanged(EventArgs.Empty);
      }
      get { return _bar; }
    }

    /// <summary>
    /// Gets or sets a reference to the bar symbol that is drawn at the end
    /// of the activity bar.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.EndSymbol.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.StartSymbol'/>
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.BarSymbol'/>
    [Category   ("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BarSymbol EndSymbol
    {
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("value");
        }
        if (value.Style != null)
        {
          throw new ArgumentException("This bar symbol is already used by another bar style");
        }
        _endSymbol = value;
        _endSymbol.Style = this;
        OnStyleChanged(EventArgs.Empty);
      }
      get { return _endSymbol; }
    }

    /// <summary>
    /// Gets the text displayed on the left side of the bar.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.LeftText.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ActivityBarText LeftText
    {
      get { return this._leftText; }
    }

    /// <summary>
    /// Gets the text displayed inside the bar.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.InsideText.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ActivityBarText InsideText
    {
      get { return _middleText; }
    }

    /// <summary>
    /// Gets the text displayed above the bar.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.TopText.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ActivityBarText TopText
    {
      get { return this._topText; }
    }

    /// <summary>
    /// Gets the text displayed below the bar.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.BottomText.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ActivityBarText BottomText
    {
      get { return this._bottomText; }
    }

    /// <summary>
    /// Gets the text displayed on the right side of the bar. The text
    /// is automatically mirrored for right to left languages.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.RightText.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    [Category("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ActivityBarText RightText
    {
      get { return this._rightText; }
    }

    /// <summary>
    /// Gets or sets the property whose value determines the starting time of an activity.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.FromProperty.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.ToProperty'/>
    [Category("Appearance")]
    [DefaultValue("StartTime")]
    [Localizable(true)]
    public string FromProperty
    {
      set
      {
        // Interning lets GetPropertyValue and SetPropertyValue compare names by reference. A null
        // name makes string.Intern throw. The cached descriptor is dropped so that it is resolved
        // again on next use.
        _fromProperty = string.Intern (value);
        _fromPropertyDescriptor = null;
        UpdateToolTipExpression();
        OnStyleChanged(EventArgs.Empty);
      }
      get
      {
        return _fromProperty;
      }
    }

    /// <summary>
    /// Gets or sets the property name associated with the ending time of an activity.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ToProperty.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref='ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.FromProperty'/>
    [Category("Appearance")]
    [DefaultValue("EndTime")]
    [Localizable(true)]
    public string ToProperty
    {
      set
      {
        // Interned for the same reference comparisons as FromProperty. The cached descriptor is
        // dropped here as well.
        _toProperty = string.Intern (value);
        _toPropertyDescriptor = null;
        UpdateToolTipExpression();
        OnStyleChanged(EventArgs.Empty);
      }
      get
      {
        return _toProperty;
      }
    }

    /// <summary>
    /// A definition of constraints used to determine whether this style
    /// applies to an activity.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.StyleFor.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <value>An expression on activity or reservation properties.</value>
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.Name"/>
    [DefaultValue("")]
    [Category("Appearance")]
    [Localizable(true)]
    public string StyleFor
    {
      set
      {
        if (_styleFor != value)
        {
          // The new expression is parsed before any field changes, so text that fails to parse
          // keeps the old filter. Null is stored as null but read back as empty, and both apply
          // the style to every object.
          Expression expr = new Expression(value != null ? value : "");
          expr.Parse ();
          _styleFor = value;
          _expression = expr;
          OnStyleChanged(EventArgs.Empty);
        }
      }

      get
      {
        if (_styleFor == null)
          return string.Empty;
        return _styleFor;
      }
    }

    // Define the left text.
    private string GetLeftText(object obj, bool rightToLeft)
    {
      // In right-to-left layout the sides swap, so RightText appears on the left and LeftText on
      // the right.
      if (!rightToLeft)
        return _leftText.GetText(obj);
      return _rightText.GetText(obj);
    }

    // Define the right text.
    private string GetRightText(object obj, bool rightToLeft)
    {
      if (rightToLeft)
        return _leftText.GetText(obj);
      return _rightText.GetText(obj);
    }

    /// <summary>
    /// Gets or sets the number of lines used to position the top text.
    /// To disable the auto lines counting, set this property to zero.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.TopLinesCount.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.BottomLinesCount"/>
    [Description("Number of lines of text reserved above of the bar.")]
    [Localizable(true)]
    [Category("Appearance")]
    public int TopLinesCount
    {
      set
      {
        // Any negative value means automatic. The getter then reserves one line when the top text
        // has a value and none otherwise. Zero reserves no line even when there is text.
        if (value < 0)
          value = -1;
        if (value != _topLinesCount)
        {
          _topLinesCount = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get
      {
        if (_topLinesCount != -1)
          return _topLinesCount;

        if (this._topText.Value == null || this._topText.Value.Length == 0)
        {
          return 0;
        }
        return 1;
      }
    }

    /// <summary>
    /// Only an explicit count is serialized, since automatic (-1) is the default.
    /// </summary>
    private bool ShouldSerializeTopLinesCount ()
    {
      return _topLinesCount != -1;
    }

    private void ResetTopLinesCount ()
    {
      TopLinesCount = -1;
    }

    /// <summary>
    /// Gets or sets the number of lines used to position the bottom text.
    /// To disable the auto lines counting, set this property to zero.
    /// </summary>
    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.BottomLinesCount.gif" alt="The property indicates:"/>
    /// </summary>
    /// -->
    /// <seealso cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.TopLinesCount"/>
    [Description("Number of lines of text reserved below the bar.")]
    [Category("Appearance")]
    [Localizable(true)]
    public int BottomLinesCount
    {
      set
      {
        // Same rule as TopLinesCount: a negative value means automatic, giving one line when
        // bottom text exists.
        if (value < 0)
          value = -1;
        if (value != _bottomLinesCount)
        {
          _bottomLinesCount = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
      get
      {
        if (_bottomLinesCount != -1)
          return _bottomLinesCount;

        if (this._bottomText.Value == null || this._bottomText.Value.Length == 0)
        {
          return 0;
        }
        return 1;
      }
    }

    private bool ShouldSerializeBottomLinesCount ()
    {
      return _bottomLinesCount != -1;
    }

    private void ResetBottomLinesCount ()
    {
      BottomLinesCount = -1;
    }

    internal void ResetPropertyDescriptors()
    {
      _fromPropertyDescriptor = _toPropertyDescriptor = null;
    }

    // Finds the property descriptor for the given property name.
    // For a reservation, a prefix 'Activity.', 'Resource.' or
    // 'Reservation.' selects the object to query; without a prefix
    // the reservation is queried first, then its activity.
    private PropertyDescriptor GetPropertyDescriptor(object obj, string property)
    {
      if (obj is IReservation)
      {
        IReservation reservation = (IReservation)obj;
        int dotIndex = property.IndexOf('.');
        if (dotIndex != -1)
        {
          // The prefix is matched case-insensitively, so "activity.Name" and "Activity.Name"
          // select the same object. An empty prefix, an empty remaining name or an unknown prefix
          // yields no descriptor. Only the first dot splits the name, so "Resource.Calendar.Name"
          // asks the resource for "Calendar.Name".
          string startDot = property.Substring(0, dotIndex).ToUpper();
          if (startDot.Length == 0)
            return null;

          property = property.Substring(dotIndex + 1);
          if (property.Length == 0)
            return null;

          switch (string.Intern (startDot))
          {
            case "ACTIVITY": obj = reservation.Activity;
              break;
            case "RESOURCE": obj = reservation.Resource;
              break;
            // A "Reservation." prefix keeps the reservation itself as the object to query.
            case "RESERVATION": 
              break;
            default: return null;             
          }
        }
        else
        {
          // Without a prefix the reservation's own properties win. The activity is only consulted
          // when the reservation has no property of that name.
          PropertyDescriptor o = TypeDescriptor.GetProperties(obj)[property];
          if (o != null)
            return o;
          else
            obj = reservation.Activity;          
        }
      }
      
      return TypeDescriptor.GetProperties(obj)[property];
    }

    // PropertyDescriptor getter 
    private PropertyDescriptor GetFromPropertyDescriptor(object obj)
    {
      // The descriptor is resolved against the first object passed and then reused for every later
      // object. This lasts until FromProperty is set, ResetPropertyDescriptors runs, or the style
      // is cloned. A null result is not cached, so the lookup repeats until a descriptor is found.
      if (_fromPropertyDescriptor == null && _fromProperty != null)
      {
        _fromPropertyDescriptor = GetPropertyDescriptor(obj, _fromProperty);
      }
      return _fromPropertyDescriptor;
    }

    // PropertyDescriptor getter
    private PropertyDescriptor GetToPropertyDescriptor(object obj)
    {
      // Cached under the same rules as the from descriptor. It is reset by ToProperty,
      // ResetPropertyDescriptors and Clone.
      if (_toPropertyDescriptor == null && _toProperty != null)
      {
        _toPropertyDescriptor = GetPropertyDescriptor(obj, _toProperty);
      }
      return _toPropertyDescriptor;
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.ComputePropertyNameForExpression.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="propertyName">The property name.</param>
    /// <returns>The expression path.</returns>
    private string GetPropertyNameForExpression(string propertyName)
    {
      switch (propertyName)
      {
        case DefaultFromProperty:
          return "$startTime";

        case DefaultToProperty:
          return "$endTime";

        case "Duration":
          return "$duration";
          
        default:
          // Any other name appears as a quoted literal label, so "Priority" becomes 'Priority'.
          return "'" + propertyName + "'";
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetDefaultToolTipExpression.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <returns>The expression used by default to build tooltips.</returns>
    private string GetDefaultToolTipExpression ()
    {
      string fromPropertyPath = GetPropertyNameForExpression (_fromProperty);
      string toPropertyPath = GetPropertyNameForExpression (_toProperty);
      bool sameProperty = _fromProperty == _toProperty;
      // A WorkComplete end is shown as a whole percentage.
      string formattedToProperty = _toProperty == "WorkComplete" ? "{" + _toProperty + ":p0}" : _toProperty;
      // With the default properties and a style named "Task", this builds four lines: the name;
      // the activity label with Name, or ID when Name is empty; the start time followed by the
      // duration; and the end time. When both ends share one property, only the from value is
      // shown.
      string expr = "'" + this.Name + "' + '\\n'";

      // Adds the activity or reservation information
      expr += "+ $activity + ' : ' + ((Name != '')? Name : ID) + '\\n' ";

      expr += "+" + fromPropertyPath + " + ' : ' + " + _fromProperty;

      if (!sameProperty)
      {
        // Add the duration only when not already displayed
        if (_fromProperty != "Duration" && _toProperty != "Duration")
        {
          expr += " + '     ' + $duration + ' : ' + Duration";          
        }
        expr += "+ '\\n'";

        if (!sameProperty)
        {
          expr += "+" + toPropertyPath + " + ' : ' + " + formattedToProperty;
        }
      }

      return expr;
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.UpdateToolTipExpression.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    private void UpdateToolTipExpression()
    {
      // Only the default tooltip depends on Name and the from and to properties, so only that one
      // is rebuilt here and a custom expression is kept. _tooltip must already be set, which the
      // constructor does last.
      if (_tooltip.Length == 0)
        ToolTip = "";
    }

    // Compute the start position of a text such that
    // it is aligned with respect to the bar.
    private float ComputeTextPosition(float size, RectangleF barBounds, bool rightToLeft, StringAlignment alignment)
    {
      // Near and Far follow the reading direction. For example, with a bar at X 100 of width 80
      // and a text 30 wide, Near gives 100 (150 right-to-left), Center gives 125, and Far gives
      // 150 (100 right-to-left).
      switch (alignment)
      {
      case StringAlignment.Near:
        return rightToLeft ? barBounds.Right - size : barBounds.X;
      case StringAlignment.Center:
        return barBounds.X + (barBounds.Width - size) / 2;
      case StringAlignment.Far:
        return rightToLeft ? barBounds.X : barBounds.Right - size;
      default:
        return barBounds.X + (barBounds.Width - size) / 2;
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.PaintInsideText.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics to paint the text on.</param>
    /// <param name="context">The activity painting context.</param>
    /// <param name="font">The font to use.</param>
    /// <param name="foreBrush">The foreground brush to use.</param>
    /// <param name="clip">The clipping rectangle.</param>
    /// <param name="isRightToLeft">Indicates the current culture.</param>
    /// <param name="selected">Whether the row is selected.</param>
    internal void PaintInsideText(Graphics g,
      ActivityBarStylePaintContext context,
      Font font,
      Brush foreBrush,
      RectangleF clip,
      bool isRightToLeft,
      bool selected)
    {
      RectangleF barBounds = context.barBounds;
      // Inside text needs at least minTextSize (10) pixels beyond the bar height, which the two
      // half-height symbols take, and a height above 2 pixels. For example, a width of 30 and a
      // height of 12 leave 18 and pass, while a width of 20 leaves 8 and is skipped.
      if ((barBounds.Width - barBounds.Height) <  minTextSize || barBounds.Height <= 2)
      {
        return;
      }

      ActivityBarText textStyle = _middleText;
      string text = textStyle.GetText(context.Object);
      if (text == null || text.Length == 0)
      {
        return;
      }

      if (font == null)
      {        
        font = context.font;  // Uses the given text or sheet font.
      }
      
      // The sheet's own font takes its height from the sheet, and any other font uses its own
      // Height.
      int fh = font.Equals(context.sheet.Font) ? context.sheet.GetFontHeight() : font.Height;
      float y = context.VerticalPosition + fh * TopLinesCount + 2;
      RectangleF layout = new RectangleF(
        barBounds.X, y, barBounds.Width, barBounds.Height - 1);
      // A present symbol covers half the bar height at its end, so the layout is narrowed by that
      // amount and shifted past the leading symbol.
      if (this.StartSymbol.Shape != BarSymbolShape.None)
      {
        if (!isRightToLeft)
          layout.X += barBounds.Height / 2;
        layout.Width -= (barBounds.Height / 2);
      }
      if (this.EndSymbol.Shape != BarSymbolShape.None)
      {
        if (isRightToLeft)
          layout.X += barBounds.Height / 2;
        layout.Width -= (barBounds.Height / 2);
      }
      if (layout.X <= clip.Right && layout.Right >= clip.X)
      {
        using (StringFormat strfmt = new StringFormat())
        {
          // LineLimit is set only when at least one full line fits. With it, partial lines are not
          // drawn, so a box shorter than one line would show nothing.
          if (layout.Height >= fh)
            strfmt.FormatFlags |= StringFormatFlags.LineLimit;
          strfmt.Trimming = StringTrimming.EllipsisWord;
          if (isRightToLeft)
          {
            strfmt.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
          }
          strfmt.Alignment = this._middleText.TextAlign;
          strfmt.LineAlignment = this._middleText.TextPosition;
          if (foreBrush != null)
          {
            g.DrawString (text, font, foreBrush, layout, strfmt);
          }
          else
          {
            // Without an explicit brush, the inside text uses the selection or normal text color,
            // falling back to the sheet's ForeColor when that color is empty. The other texts fall
            // back to the context's foreground brush instead.
            Color color = selected ? textStyle.SelectionTextColor : textStyle.TextColor;
            using (Brush br = new SolidBrush(color.IsEmpty ? context.sheet.ForeColor : color))
            {
              g.DrawString(text, font, br, layout, strfmt);
            }
          }
        }
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.PaintLeftOrRightText.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics to paint the text on.</param>
    /// <param name="context">The activity painting context.</param>
    /// <param name="left">Indicates the text to paint.</param>
    /// <param name="font">The font to use.</param>
    /// <param name="foreBrush">The foreground brush to use.</param>
    /// <param name="clip">The clipping rectangle.</param>
    /// <param name="isRightToLeft">Indicates the current culture.</param>
    /// <param name="selected">Whether the row is selected.</param>
    internal void PaintLeftOrRightText(Graphics g,
      ActivityBarStylePaintContext context,
      bool left,
      Font font,
      Brush foreBrush,
      RectangleF clip,
      bool isRightToLeft,
      bool selected)
    {
      ActivityBarText textStyle = left ? _leftText : _rightText;
      string text = textStyle.GetText(context.Object);
      if (text == null || text.Length == 0)
      {
        return;
      }

      if (font == null)
      {
        font = context.font;  // Uses the given text or sheet font.
      }

      RectangleF bounds = context.barBounds;
      const float margin = 14;
      int fh = font.Equals (context.sheet.Font) ? context.sheet.GetFontHeight() : font.Height;
      float y = context.VerticalPosition + fh * TopLinesCount + 2;
      SizeF size = g.MeasureString (text, font);
      float x;
      if (left)
      {
        // Side texts stand 14 pixels off the bar, plus half the bar height when a symbol occupies
        // that end. For example, with bar X 100, height 10, a text 40 wide and a start symbol, the
        // left text starts at 100 - 14 - 40 - 5 = 41.
        x = isRightToLeft ? bounds.Right + margin : bounds.X - margin - size.Width;
        if (this.StartSymbol.Shape != BarSymbolShape.None)
        {
          if (isRightToLeft)
            x += bounds.Height / 2;
          else
            x -= bounds.Height / 2;
        }
      }
      else
      {
        x = isRightToLeft ? bounds.X - margin - size.Width : bounds.Right + margin;
        if (this.EndSymbol.Shape != BarSymbolShape.None)
        {
          if (isRightToLeft)
            x -= bounds.Height / 2;
          else
            x += bounds.Height / 2;
        }
      }
      if (x <= clip.Right && x + size.Width >= clip.X)
      {
        StringFormat strfmt = new StringFormat();
        if (isRightToLeft)
        {
          strfmt.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
          // With DirectionRightToLeft the drawing point marks the right edge of the text, so it is
          // moved by the text width to keep the text in the same box.
          x += size.Width;
        }
        Brush br = foreBrush;
        // Only a brush created here is disposed. The caller's brush and the context brush are left
        // alone.
        bool local = false;
        try
        {
          if (br == null)
          {
            Color color = selected ? textStyle.SelectionTextColor : textStyle.TextColor;
            if (color.IsEmpty)
            {
              br = context.ForegroundBrush;
            }
            else
            {
              br = new SolidBrush(color);
              local = true;
            }
          }
          g.DrawString (text, font, br, new PointF (x, y), strfmt);
        }
        finally
        {
          strfmt.Dispose();
          if (local)
            br.Dispose();
        }
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.PaintTopOrBottomText.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics to paint the text on.</param>
    /// <param name="context">The activity painting context.</param>
    /// <param name="top">Indicates the text to paint.</param>
    /// <param name="font">The font to use.</param>
    /// <param name="foreBrush">The foreground brush to use.</param>
    /// <param name="clip">The clipping rectangle.</param>
    /// <param name="isRightToLeft">Indicates the current culture.</param>
    /// <param name="selected">Whether the row is selected.</param>
    internal void PaintTopOrBottomText(Graphics g,
      ActivityBarStylePaintContext context,
      bool top,
      Font font,
      Brush foreBrush,
      RectangleF clip,
      bool isRightToLeft,
      bool selected)
    {
      ActivityBarText textStyle = top ? _topText : _bottomText;
      string text = textStyle.GetText(context.Object);
      if (text == null || text.Length == 0)
      {
        return;
      }

      if (font == null)
      {
        font = context.font;  // Uses the given text or sheet font.
      }

      SizeF size = g.MeasureString(text, font);
      RectangleF bounds = context.barBounds;
      int fh = font.Equals (context.sheet.Font) ? context.sheet.GetFontHeight () : font.Height;
      float y = context.VerticalPosition + fh * TopLinesCount + 2;
      object cliprect;
      if (top)
      {
        // Top text ends at the bar's top edge, and bottom text starts at the bar's bottom edge.
        y -= size.Height;
        cliprect = context.TopTextClip;
      }
      else
      {
        y += bounds.Height;
        cliprect = context.BottomTextClip;
      }

      float x = ComputeTextPosition(size.Width, bounds, isRightToLeft, textStyle.TextAlign);
      float textWidth;
      if (cliprect != null)
      {
        // The clip is passed as a boxed RectangleF.
        RectangleF r = (RectangleF) cliprect;
        // A clip rectangle, when given, cuts the text where the clip begins. In left-to-right
        // layout the visible width is the distance from the text start to the clip's left edge,
        // capped at the text width. For example, a text at x 100 that is 60 wide, with the clip
        // starting at 140, keeps 40 pixels. Without a clip the full width is used.
        textWidth = isRightToLeft ? Math.Max(0, (x + size.Width - r.Right)) : Math.Max(0, (r.X - x));
        textWidth = Math.Min(textWidth, size.Width);
      }
      else
      {
        textWidth = size.Width;
      }

      // Text narrower than minTextSize (10) after clipping is not drawn at all.
      if (textWidth > minTextSize)
      {
        // In right-to-left layout the kept part is the right end of the text box.
        RectangleF r = isRightToLeft ? new RectangleF(x + size.Width - textWidth, y, textWidth, size.Height) : new RectangleF(x, y, textWidth, size.Height);
        StringFormat fmt = new StringFormat();
        fmt.FormatFlags |= StringFormatFlags.NoWrap;
        fmt.Trimming = StringTrimming.EllipsisWord;
        fmt.Alignment = textStyle.TextAlign;
        if (isRightToLeft)
          fmt.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
        Brush br = foreBrush;
        bool local = false;
        try
        {
          if (br == null)
          {
            Color color = selected ? textStyle.SelectionTextColor : textStyle.TextColor;
            if (color.IsEmpty)
            {
              br = context.ForegroundBrush;
            }
            else
            {
              br = new SolidBrush(color);
              local = true;
            }
          }
          g.DrawString(text, font, br, r, fmt);
        }
        finally
        {
          fmt.Dispose();
          if (local)
            br.Dispose();
        }
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.OnDrawBarStyle.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="e">The event data.</param>
    protected virtual void OnDrawBarStyle(DrawBarStyleEventArgs e)
    {
      if (DrawBarStyleHandler != null)
        this.DrawBarStyleHandler(this, e);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.OwnerDrawPaint.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="context">The painting context.</param>
    internal void OwnerDrawPaint(Graphics g,
      ActivityBarStylePaintContext context)
    {
      // One args object is reused for every call. Clean runs in finally, so the args are reset
      // even when a handler throws.
      _ownerDrawArgs.Initialize(g, this, context);
      try
      {
        OnDrawBarStyle (_ownerDrawArgs);
      }
      finally
      {
        _ownerDrawArgs.Clean();
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.Paint.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="context">The painting context.</param>
    public virtual void Paint(Graphics g, 
      ActivityBarStylePaintContext context)
    {
      GanttSheet sheet = context.GanttSheet;
      Brush back = context.BackgroundBrush;
      bool rightToLeft = sheet.IsRightToLeft();
      RectangleF bounds = context.BarBounds;
      // Even
      RectangleF nmlbounds = bounds;
      // The bar and symbols are painted with an odd height, so 12 becomes 11. Hit testing and text
      // placement keep using the unchanged bounds.
      if (nmlbounds.Height % 2 == 0)
      {
        nmlbounds.Height -= 1;
      }

      if (bounds == RectangleF.Empty)
      {
        return;
      }
      RectangleF clip = g.ClipBounds;
      // The clip is widened by one pixel so that parts touching its edge are still painted.
      clip.Inflate(1, 1);
      if (bounds.X <= clip.Right && bounds.Right >= clip.X)
      {
        this._bar.Paint(g, context.Object, nmlbounds);
      }

      RectangleF startBounds = new RectangleF(bounds.X - nmlbounds.Height / 2, bounds.Y, nmlbounds.Height, nmlbounds.Height);
      RectangleF endBounds = new RectangleF(bounds.Right - nmlbounds.Height / 2, bounds.Y, nmlbounds.Height, nmlbounds.Height);
      // In right-to-left layout the start symbol is drawn at the right end and the end symbol at
      // the left end.
      if (!rightToLeft)
      {
        if (startBounds.X <= clip.Right && startBounds.Right >= clip.X)
        {
          this._startSymbol.Paint(g, DrawUtil.CropRectangle (startBounds), back);
        }
      }
      else
      {
        if (endBounds.X <= clip.Right && endBounds.Right >= clip.X)
        {
          this._startSymbol.Paint(g, DrawUtil.CropRectangle (endBounds), back);
        }
      }

      if (rightToLeft)
      {
        if (startBounds.X <= clip.Right && startBounds.Right >= clip.X)
        {
          this._endSymbol.Paint(g, DrawUtil.CropRectangle(startBounds), back);
        }
      }
      else
      {
        if (endBounds.X <= clip.Right && endBounds.Right >= clip.X)
        {
          this._endSymbol.Paint(g, (DrawUtil.CropRectangle (endBounds)), back);
        }
      }

      bool selected = sheet.RowController.IsSelected(context.RowIndex);

      // Passing a null font and brush makes each text use the context font and its own colors.
      PaintLeftOrRightText(g, context, true, null, null, clip, rightToLeft, selected);
      PaintLeftOrRightText(g, context, false, null, null, clip, rightToLeft, selected);
      if (context.PaintTopText)
      {
        PaintTopOrBottomText(g, context, true, null, null, clip, rightToLeft, selected); 
      }
      if (context.PaintBottomText)
      {
        PaintTopOrBottomText(g, context, false, null, null, clip, rightToLeft, selected);
      }
      // The inside text is painted last so that it lies above the bar and symbols.
      PaintInsideText(g, context, null, null, clip, rightToLeft, selected);
    }

    // Helper functions to compute structure bounds.
    private static Rectangle AddRect (Rectangle rect, Rectangle add)
    {
      // An empty rectangle counts as nothing yet, because a union with it would stretch to the
      // origin. For example, Empty with (100, 50, 20, 10) would give (0, 0, 120, 60).
      Rectangle empty = Rectangle.Empty;
      if (rect == empty)
        return add;
      return Rectangle.Union(rect, add);
    }

    private static RectangleF AddRect (RectangleF rect, RectangleF add)
    {
      RectangleF emptyRect = RectangleF.Empty;
      if (rect == emptyRect)
        return add;
      return RectangleF.Union(rect, add);
    }

    // Returns the object from property.
    internal object GetFromPropertyValue(object obj)
    {
      return GetPropertyValue(obj, true);
    }

    // Returns the object to property.
    internal object GetToPropertyValue(object obj)
    {
      return GetPropertyValue(obj, false);
    }

    // Sets the object from property.
    internal void SetFromPropertyValue(object obj, DateTime value)
    {
      SetPropertyValue(obj, value, true);
    }

    // Returns the object to property value that would make
    // the bar ends at the specified date.
    internal object GetToPropertyValue(object obj, DateTime date)
    {
      PropertyDescriptor to = GetToPropertyDescriptor(obj);
      object newTo;
      if (to.PropertyType == typeof(DateTime))
      {
        newTo = date;
      }
      else
      {        
        Type toType = to.PropertyType;
        object oldFrom = GetFromPropertyValue(obj);
        // No duration or progress can be derived without a DateTime start, so null is returned.
        // MinValue and MaxValue count as an unset start.
        if (!(oldFrom is DateTime))
          return null;
        DateTime oldStart = (DateTime)oldFrom;
        if (oldStart == DateTime.MinValue || oldStart == DateTime.MaxValue)
          return null;
        TimeSpan duration = date.Subtract (oldStart);
        if (toType == typeof(TimeSpan))
        {
          newTo = duration;
        }
        else
        {
          bool isActivity = obj is IActivity;
          IActivity activity = isActivity ? (IActivity)obj : ((IReservation)obj).Activity;
          // Progress is the dragged span as a share of the activity's own duration, clamped to
          // 0..1. For example, a start of 08:00, a duration of 8 hours and a drop at 10:00 give
          // 0.25. A double or float property then receives 0.25, while a decimal, short, int or
          // long receives 25. Integral types truncate, so 0.257 becomes 25.
          double progress = duration.Ticks / (double)activity.Duration.Ticks;
          progress = Math.Min(1.0, Math.Max(0.0, progress));

          // Compute new milestone value
          if (toType == typeof(double))
          {
            newTo = progress;
          }
          else if (toType == typeof(float))
          {
            newTo = (float)progress;
          }
          else if (toType == typeof(decimal))
          {
            newTo = (decimal)(progress * 100.0);
          }
          else if (toType == typeof(short))
          {
            newTo = (short)(progress * 100.0);
          }
          else if (toType == typeof(int))
          {
            newTo = (int)(progress * 100.0);
          }
          else if (toType == typeof(long))
          {
            newTo = (long)(progress * 100.0);
          }
          else
          {
            return null;
          }
        }
      }

      return newTo;
    }

    internal void SetToPropertyValue(object obj, DateTime date)
    {
      if (FromProperty == DefaultFromProperty && ToProperty == DefaultToProperty)
      {        
        // For scheduling objects that use the default properties, the end is not written directly.
        // Instead, the working time between the start and the dropped date becomes the new
        // Duration. It is measured with the activity's calendar, or with the model calendar when
        // the activity has none, so nonworking periods are not counted.
        if (obj is SchedulingActivity || (obj is SchedulingReservation))
        {
          SchedulingActivity sa = obj is SchedulingActivity ? (SchedulingActivity)obj : (SchedulingActivity)((SchedulingReservation)obj).Activity;
          WorkCalendar c = sa.Calendar;
          if (c == null)
            c = sa.GanttModel.Calendar;
          TimeSpan workBetween = c.WorkBetween(sa.StartTime, date);
          sa.Duration = workBetween;
          return;
        }
      }

      SetPropertyValue(obj, GetToPropertyValue(obj, date), false);
    }

    // Assign property to activity based on from or to, and based on the 
    // style's object
    private void SetPropertyValue(object obj, object value, bool from)
    {
      bool isActivity = obj is IActivity;
      IActivity activity = isActivity ? (IActivity)obj : ((IReservation)obj).Activity ;
      string name = from ? _fromProperty : _toProperty;
      // The name is compared by reference, not by value. This works because the constructor
      // assigns the constant literals, which are interned, and the FromProperty and ToProperty
      // setters pass every value through string.Intern. A name stored any other way would skip
      // these shortcuts and fall through to the property descriptor.
      if (object.ReferenceEquals(name, DefaultFromProperty))
      {
        activity.StartTime = (DateTime)value;
      }
      else if (object.ReferenceEquals(name, DefaultToProperty))
      {
        activity.EndTime = (DateTime)value;
      }
      else if (object.ReferenceEquals(name, "WorkComplete"))
      {
        activity.WorkComplete = (float)value;
      }
      else if (object.ReferenceEquals(name, "Duration"))
      {
        activity.Duration = (TimeSpan)value;
      }
      else
      {
        PropertyDescriptor pd = from ? GetFromPropertyDescriptor(obj) : GetToPropertyDescriptor(obj);
        if (pd != null)
        {
          // A descriptor that applies to the activity is used on the activity even when the object
          // is a reservation.
          if (isActivity || pd.ComponentType.IsInstanceOfType(activity))
          {
            obj = activity;
          }

          // Only a value whose type matches the property is written. A null value, as
          // GetToPropertyValue returns when nothing can be derived, fails this test and leaves the
          // object untouched.
          if (pd.PropertyType.IsInstanceOfType(value))
          {
            pd.SetValue(obj, value);
          }
        }
      }
    }

    // Read property from activity based on from or to, and based on the 
    // style's object
    private Object GetPropertyValue(object obj, bool from)
    {
      bool isActivity = obj is IActivity;
      IActivity activity = isActivity ? (IActivity)obj : ((IReservation)obj).Activity;
      string name = from ? _fromProperty : _toProperty;
      if (object.ReferenceEquals(name, DefaultFromProperty))
      {
        return activity.StartTime;
      }
      else if (object.ReferenceEquals(name, DefaultToProperty))
      {
        return activity.EndTime;
      }
      else if (object.ReferenceEquals(name, "WorkComplete"))
      {
        return activity.WorkComplete;
      }
      else if (object.ReferenceEquals(name, "Duration"))
      {
        return activity.Duration;
      }
      else
      {
        PropertyDescriptor pd = from ? GetFromPropertyDescriptor(obj) : GetToPropertyDescriptor(obj);
        if (pd == null)
        {
          return RectangleF.Empty;
        }
        if (isActivity || pd.ComponentType.IsInstanceOfType(activity))
        {
          return pd.GetValue(activity);
        }

        return pd.GetValue(obj);
      }
    }

    // Set both from and to property values.
    internal void SetFromAndToPropertyValue(object obj, DateTimeInterval interval)
    {
      if (FromProperty == DefaultFromProperty && ToProperty == DefaultToProperty)
      {
        // With the default properties, a scheduling activity only receives its new start, and its
        // Duration is left as it was.
        if (obj is SchedulingActivity || (obj is SchedulingReservation))
        {
          SchedulingActivity sa = obj is SchedulingActivity ? (SchedulingActivity)obj : (SchedulingActivity)((SchedulingReservation)obj).Activity;
          sa.StartTime = interval.Start;
          return;
        }
      }

      SetFromPropertyValue(obj, interval.Start);
      // The start is read back after writing it, so the end is placed relative to the value the
      // object actually holds. Only a DateTime end needs writing, because a duration or progress
      // end follows the start by itself.
      DateTime start = GetTimeInterval(obj).Start;
      if (GetToPropertyDescriptor(obj).PropertyType == typeof(DateTime))
      {
        SetToPropertyValue(obj, start.Add(interval.Duration));
      }
    }

    // Get the from and to time interval of the given object.
    internal DateTimeInterval GetTimeInterval(object obj)
    {
      bool isActivity = obj is IActivity;
      IActivity activity = isActivity ? (IActivity)obj : ((IReservation)obj).Activity;
      object oldFrom = GetFromPropertyValue(obj);
      // A missing or non-DateTime start, or a start of MinValue or MaxValue, gives an empty
      // interval, and an empty interval means no bar is drawn.
      if (oldFrom == null || !(oldFrom is DateTime))
        return DateTimeInterval.Empty;
      DateTime oldStart = (DateTime)oldFrom;
      if (oldStart == DateTime.MinValue || oldStart == DateTime.MaxValue)
        return DateTimeInterval.Empty;
      object newTo = GetToPropertyValue(obj);
      if (newTo == null)
        return DateTimeInterval.Empty;
      DateTime newEnd;
      if (newTo is DateTime)
      {
        newEnd = (DateTime)newTo;
      }
      else if (newTo is TimeSpan)
      {
        newEnd = oldStart + (TimeSpan)newTo;
      }
      else
      {
        // Double and float values are read as fractions of 1. Decimal, long, int and short values
        // are read as percentages and divided by 100, which mirrors GetToPropertyValue. Any other
        // type yields an empty interval.
        double progress;
        if (newTo is double)
        {
          progress = (double)newTo;
        }
        else if (newTo is float)
        {
          progress = (float)newTo;
        }
        else
        {
          if (newTo is decimal)
            progress = (double)((decimal)newTo) / 100.0;
          else if (newTo is long)
            progress = ((long)newTo) / 100.0;
          else if (newTo is int)
            progress = ((int)newTo) / 100.0;
          else if (newTo is short)
            progress = ((short)newTo) / 100.0;
          else
            return DateTimeInterval.Empty;
        }

        // The end is measured from the activity's StartTime and Duration, not from the from value.
        // For example, an int of 25 on an activity starting at 08:00 and lasting 8 hours ends at
        // 10:00. A progress at or below 0 pins the end to StartTime, and one at or above 1 pins it
        // to EndTime.
        if (progress <= 0.0)
        {
          newEnd = activity.StartTime;
        }
        else if (progress >= 1.0)
        {
          newEnd = activity.EndTime;
        }
        else
        {
          long ticks = (long)(activity.Duration.Ticks * progress);
          newEnd = activity.StartTime.AddTicks(ticks);
        }
      }
      return new DateTimeInterval(oldStart, newEnd);
    }

    // Event fired when a bar style's hit test event fired.
    protected virtual void OnHitTestBarStyle(HitTestBarStyleEventArgs e)
    {
      if (HitTestBarStyleHandler != null)
        this.HitTestBarStyleHandler(this, e);
    }

    // Performs hit testing through user code
    // for this style's object
    internal HitTestInfo OwnerDrawHitTest(Graphics g, 
      object obj, 
      GanttSheet sheet, 
      int rowIndex, 
      int pos,
      Point p)
    {
      _ownerHitTestArgs.Initialize(g, this, obj, sheet, rowIndex, pos, p);
      try
      {
        OnHitTestBarStyle(_ownerHitTestArgs);
        // The result is copied out before Clean resets the args.
        return _ownerHitTestArgs.HitTestInfo;
      }
      finally
      {
        _ownerHitTestArgs.Clean();
      }
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.HitTest.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="obj">The object to hit test against.</param>
    /// <param name="sheet">The sheet to hit test against.</param>
    /// <param name="rowIndex">The row index to hit test against.</param>
    /// <param name="pos">The vertical position to hit test against.</param>
    /// <param name="point">The point to hit test.</param>
    /// <returns>A <see cref="ILOG.Views.Gantt.Windows.Forms.ActivityBarStyle.HitTestInfo"/>.</returns>
    public virtual HitTestInfo HitTest(Graphics g, 
      object obj, 
      GanttSheet sheet, 
      int rowIndex, 
      int pos,
      Point point)
    {
      HitTestInfo info = new HitTestInfo (this);
      RectangleF normalInfo;
      RectangleF bounds;
      RectangleF startBounds;
      RectangleF endBounds;
      normalInfo = GetBarAndSymbolBounds(
        g, obj, sheet, pos, out bounds, out startBounds, out endBounds);
      // An empty bar has zero height, so nothing on it can be hit.
      if (normalInfo.Height == 0)
      {
        info.type = HitTestType.None;
      }
      else if (startBounds.Contains(point))
      {
        info.type = HitTestType.StartSymbol;
      }
      else if (endBounds.Contains(point))
      {
        info.type = HitTestType.EndSymbol;
      }
      else if (point.Y >= bounds.Top && point.Y <= bounds.Bottom)
      {        
        bool rtl = sheet.IsRightToLeft();

        bool testEndSymbol, testStartSymbol;
        // Within the bar's height, a point less than hitTestDelta (3) pixels from an edge counts
        // as that edge's symbol, which keeps bars without symbols resizable. For example, with a
        // bar spanning 100 to 200, x = 198 hits the right edge. In right-to-left layout the left
        // edge is the end.
        testEndSymbol = Math.Abs(point.X - bounds.Right) < hitTestDelta;
        testStartSymbol = Math.Abs(point.X - bounds.X) < hitTestDelta;

        if ((rtl && testStartSymbol) || (!rtl && testEndSymbol))
        {
          info.type = HitTestType.EndSymbol;
        }
        else if ((rtl && testEndSymbol) || (!rtl && testStartSymbol))
        {
          info.type = HitTestType.StartSymbol;
        }
        else if (point.X >= bounds.Left && point.X <= bounds.Right)
        {
          info.type = HitTestType.Bar;
        }
        else
        {
          info.type = HitTestType.None;
        }
      }
      // A point outside the bar's height keeps the None type set by the constructor.
      return info;
    }

    // Compute bounds from start and end time and the number of top lines.
    internal RectangleF GetNormalBarBounds(Graphics g, object obj, GanttSheet sheet, int yPos, bool isRightToLeft)
    {
      DateTimeInterval interval = GetTimeInterval(obj);
      if (interval.IsEmpty())
        return RectangleF.Empty;
      double start = sheet.GetLocation(interval.Start);
      double end = sheet.GetLocation(interval.End);
      float width = (float)(end - start);
      // A nonzero duration that maps to less than a pixel still gets half a pixel of width, so it
      // stays visible and hittable, while a true zero duration keeps zero width. The result is not
      // Empty in either case, because Y and Height are set, so milestones are still drawn.
      if (width == 0)
      {
        if (interval.Duration.Ticks != 0)
          width = 0.5f;
      }
      float nmlx;
      if (isRightToLeft)
      {
        // In right-to-left layout the end date lies to the left of the start, so the width is
        // negated and the rectangle starts at the end location. A width that is still negative,
        // from an end before the start, is clamped to zero.
        width = -width;
        nmlx = (float)end;
      }
      else
      {
        nmlx = (float)start;
      }

      if (width < 0)
      {
        width = 0;
      }
      
      // The bar sits below the reserved top text lines. For example, yPos 100, a font height of 13
      // and one top line give y = 100 + 2 + 13 = 115.
      float nmly = yPos + 2 + sheet.GetFontHeight() * TopLinesCount;
      return new RectangleF(nmlx, nmly, width, sheet.ActivityBarHeight);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetBarBounds.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="obj">The object.</param>
    /// <param name="sheet">The sheet.</param>
    /// <param name="yPos">The vertical position.</param>
    /// <returns>The normalized bounds.</returns>
    public RectangleF GetBarBounds(Graphics g, object obj, GanttSheet sheet, int yPos)
    {
      RectangleF normalBounds = GetNormalBarBounds(g, obj, sheet, yPos, sheet.IsRightToLeft());
      // An empty rectangle is returned as it is, without asking the bar.
      if (normalBounds != RectangleF.Empty) 
        return Bar.GetBounds(g, obj, normalBounds);
      return normalBounds;
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetBarAndSymbolBounds.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="obj">The object.</param>
    /// <param name="sheet">The sheet.</param>
    /// <param name="yPos">The vertical position.</param>
    /// <returns>The bounds union of the bar and its symbols.</returns>
    public virtual RectangleF GetBarAndSymbolBounds(Graphics g, object obj, GanttSheet sheet, int yPos)
    {
      RectangleF bounds, startSymbolBounds, endSymbolBounds;
      return GetBarAndSymbolBounds(g, obj, sheet, yPos, out bounds, out startSymbolBounds, out endSymbolBounds);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetBarAndSymbolBounds.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="obj">The object to query.</param>
    /// <param name="normalBounds">The normal bar bounds.</param>
    /// <param name="barBounds">The bounds for the bar.</param>
    /// <param name="startSymbolBounds">The start symbol bar bounds.</param>
    /// <param name="endSymbolBounds">The end symbol bar bounds.</param>
    /// <param name="rightToLeft">Indicates the current culture.</param>
    /// <returns>The bounds union of the bar and its symbols.</returns>
    internal RectangleF GetBarAndSymbolBounds(Graphics g,
      object obj, 
      RectangleF normalBounds,
      out RectangleF barBounds,
      out RectangleF startSymbolBounds,
      out RectangleF endSymbolBounds,
      bool rightToLeft)
    {
      if (normalBounds == RectangleF.Empty)
      {
        barBounds = startSymbolBounds = endSymbolBounds = RectangleF.Empty;
        return RectangleF.Empty;
      }
      // The bar shape may adjust its own bounds, but the symbols are placed from the unadjusted
      // normal bounds.
      barBounds = Bar.GetBounds(g, obj, normalBounds);

      // Each symbol is a square as tall as the bar, centered on one end of it. For example, a bar
      // at X 100 with width 50 and height 10 gives a start symbol from 95 to 105 and an end symbol
      // from 145 to 155.
      RectangleF nmlStartSymbol = new RectangleF(normalBounds.X - normalBounds.Height / 2, normalBounds.Y, normalBounds.Height, normalBounds.Height);
      RectangleF nmlEndSymbol = new RectangleF(normalBounds.Right - normalBounds.Height / 2, normalBounds.Y, normalBounds.Height, normalBounds.Height);

      // In right-to-left layout the start lies on the right, so the two squares swap.
      if (rightToLeft)
      {
        RectangleF temp = nmlStartSymbol;

        nmlStartSymbol = nmlEndSymbol;
        nmlEndSymbol = temp;
      }

      RectangleF fullBounds = barBounds;

      if (this.StartSymbol.Shape != BarSymbolShape.None)
      {
        startSymbolBounds = StartSymbol.GetBounds(nmlStartSymbol);
        fullBounds = AddRect(fullBounds, startSymbolBounds);
      }
      else
      {
        startSymbolBounds = RectangleF.Empty;
      }

      if (this.EndSymbol.Shape != BarSymbolShape.None)
      {
        endSymbolBounds = EndSymbol.GetBounds(nmlEndSymbol);
        fullBounds = AddRect(fullBounds, endSymbolBounds);
      }
      else
      {
        endSymbolBounds = RectangleF.Empty;
      }

      return fullBounds;
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetBarAndSymbolBounds.gif" alt="Method semantics"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="obj">The object to query.</param>
    /// <param name="sheet">The sheet to query.</param>
    /// <param name="yPos">The vertical position to query.</param>
    /// <param name="barBounds">The bounds for the bar.</param>
    /// <param name="startSymbolBounds">The start symbol bounds.</param>
    /// <param name="endSymbolBounds">The end symbol bounds.</param>
    /// <returns>The bounds union of the bar and its symbols.</returns>
    internal RectangleF GetBarAndSymbolBounds(Graphics g, object obj, GanttSheet sheet, int yPos,
      out RectangleF barBounds, out RectangleF startSymbolBounds, out RectangleF endSymbolBounds)
    {
      bool isRightToLeft = sheet.IsRightToLeft();
      RectangleF normalBounds = GetNormalBarBounds(g, obj, sheet, yPos, isRightToLeft);
      return GetBarAndSymbolBounds(g, obj, normalBounds, 
        out barBounds, out startSymbolBounds, out endSymbolBounds, isRightToLeft);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetBounds.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    /// <param name="g">The graphics.</param>
    /// <param name="obj">The object to query.</param>
    /// <param name="sheet">The sheet.</param>
    /// <param name="font">The font to use.</param>
    /// <param name="yPos">The vertical position.</param>
    /// <returns>The union of all bounds including bar (shape and symbols) and texts.</returns>
    public virtual RectangleF GetBounds(Graphics g, object obj, GanttSheet sheet, Font font, int yPos)
    {
      return GetBounds(g, obj, sheet, font, yPos, true, null);
    }

    /// <!--
    /// <summary>
    /// <img ondemand="true" src="gantt3_cs_images/ActivityBarStyle.GetBounds.gif" alt="Method behavior"/>
    /// </summary>
    /// -->
    internal RectangleF GetBounds(Graphics g, object obj, GanttSheet sheet, Font font, int yPos, bool includeBarAndSymbols, ActivityBarText includeText)
    {
      bool rightToLeft = sheet.IsRightToLeft();
      RectangleF normalBounds = GetNormalBarBounds(g, obj, sheet, yPos, rightToLeft);
      RectangleF barBounds; RectangleF startBounds; RectangleF endBounds;
      RectangleF fullBounds = GetBarAndSymbolBounds(g, obj, normalBounds, out barBounds, out startBounds, out endBounds, rightToLeft);
      RectangleF bounds = includeBarAndSymbols ? fullBounds : RectangleF.Empty;
      float y = yPos + 2;
      int fh = font.Equals (sheet.Font) ? sheet.GetFontHeight() : font.Height;
      y += fh   * TopLinesCount;
      const float margin = 4;
      // includeText limits the result to one text, and null includes all of them. The left and
      // right texts are matched to the side they occupy in the current layout.
      if (includeText == null || (rightToLeft && (object) includeText == (object) this._rightText) || (!rightToLeft && (object) includeText == (object) this._leftText))
      {
        string text = GetLeftText(obj, rightToLeft);
        if (text != null && text.Length != 0)
        {
          SizeF textSize = g.MeasureString (text, font);
          // These bounds use a 10 pixel offset plus a 4 pixel margin from the bar.
          float x = normalBounds.X - 10 - textSize.Width - margin;
          if (this.StartSymbol.Shape != BarSymbolShape.None)
            x -= normalBounds.Height / 2;
          RectangleF textBounds = new RectangleF (x, y, textSize.Width, textSize.Height);
          bounds = AddRect (bounds, textBounds);
        }
      }
      if (includeText == null || (object) includeText == (object) this._middleText)
      {
        string text = this._middleText.GetText (obj);
        // The inside text counts only when the bar is wider than it is tall, and it spans the bar
        // minus half its height at each end.
        if (text != null && text.Length != 0 && normalBounds.Width > normalBounds.Height)
        {
          RectangleF textBounds = new RectangleF (normalBounds.X + normalBounds.Height / 2, y, normalBounds.Width - normalBounds.Height, font.Height);
          bounds = AddRect (bounds, textBounds);
        }
      }
      if (includeText == null || (rightToLeft && (object) includeText == (object) this._leftText || !rightToLeft && (object) includeText == (object) this._rightText))
      {
        string text = GetRightText(obj, rightToLeft);
        if (text != null && text.Length != 0)
        {
          SizeF textSize = g.MeasureString (text, font);
          float x = normalBounds.Right + 10 + margin;
          if (this.StartSymbol.Shape != BarSymbolShape.None)
            x += normalBounds.Height / 2;
          RectangleF textBounds = new RectangleF (x, y, textSize.Width, textSize.Height);
          bounds = AddRect (bounds, textBounds);
        }
      }
      if (includeText == null || (object) includeText == (object) this._topText)
      {
        string text = this.TopText.GetText (obj);
        if (text != null && text.Length != 0)
        {
          SizeF textSize = g.MeasureString (text, font);
          float x = ComputeTextPosition(textSize.Width, normalBounds, rightToLeft, this._topText.TextAlign);
          RectangleF textBounds = new RectangleF (x, y - textSize.Height, textSize.Width, textSize.Height);
          bounds = AddRect (bounds, textBounds);
        }
      }
      if (includeText == null || (object) includeText == (object) this._bottomText)
      {
        string text = this.BottomText.GetText (obj);
        if (text != null && text.Length != 0)
        {
          SizeF textSize = g.MeasureString (text, font);
          float x = ComputeTextPosition(textSize.Width, normalBounds, rightToLeft, this._bottomText.TextAlign);
          RectangleF textBounds = new RectangleF (x, y + normalBounds.Height, textSize.Width, textSize.Height);
          bounds = AddRect (bounds, textBounds);
        }
      }
      return bounds;
    }
  }
}
