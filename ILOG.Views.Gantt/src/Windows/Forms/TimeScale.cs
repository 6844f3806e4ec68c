namespace ILOG.Views.Gantt.Windows.Forms
{
  using System;
  using System.Runtime.InteropServices;
  using System.Drawing;
  using System.Globalization;
  using System.Text;
  using System.Windows.Forms;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Drawing.Printing;
  using ILOG.Views.Util;
  using ILOG.Views.Gantt.Windows.Forms.Printing;
  using ILOG.Views.Internal.Drawing;

  /// <summary>
  /// Represents a time scale.
  /// </summary>
  /// <remarks>
  /// <p>
  /// The <b>TimeScale</b> class can be used to display one or
  /// several rows of labels corresponding to different
  /// units. The following example adds a time scale with three rows
  /// to a form:
  /// <code language="C#">
  /// using System;
  /// using System.Drawing;
  /// using System.Collections;
  /// using System.ComponentModel;
  /// using System.Windows.Forms;
  /// using System.Diagnostics;
  /// using ILOG.Views.Util;
  ///
  /// public class MyForm : Form
  /// {
  ///    public MyForm()
  ///    {
  ///       InitializeComponent();
  ///
  ///       // create a time scale and set its TimeLine to scheduler1.TimeLine
  ///       TimeScale ts = new TimeScale();
  ///       ts.TimeLine = scheduler1.TimeLine;
  ///
  ///       // add three rows
  ///       ts.Rows.AddRow(TimeUnit.Week, 1, CalendarRowStyle.DateAndTime);
  ///       ts.Rows.AddRow(TimeUnit.Day, 1, CalendarRowStyle.DateAndTime);
  ///       ts.Rows.AddRow(TimeUnit.Hour, 2, CalendarRowStyle.LabelOnTop);
  ///
  ///       // add the time scale to the Form's controls and setup its location
  ///       Controls.Add(ts);
  ///       ts.Location = new Point(10, 10);
  ///       ts.Size = new Size (540, 55);
  ///    }
  /// }
  /// </code>
  /// </p>
  /// <p>
  /// The row elements of a time scale can be specified in two
  /// modes:
  /// <list type="bullet">
  ///   <item>
  ///     <description>manual, using the
  ///     <see cref="RowPolicy">RowPolicy</see> property set to
  ///     <see cref="TimeScaleRowPolicy.Manual">Manual</see>, where
  ///     the time scale rows are specified through the
  ///     <see cref="Rows">Rows</see> property, or</description>
  ///   </item>
  ///   <item>
  ///     <description>automatic, using the
  ///     <see cref="TimeScaleRowPolicy">TimeScaleRowPolicy</see>
  ///     enum other than <b>Manual</b>, where the time scale
  ///     rows are deduced from the time line's
  ///     <see cref="TimeLine.CurrentTickUnit">CurrentTickUnit</see>
  ///     property.</description>
  ///   </item>
  /// </list>
  /// </p>
  /// <p>
  /// For example, in manual mode, the following code sets the row
  /// elements of a time scale:
  /// <code language="C#">
  /// // clear all existing rows
  /// ts.Rows.Clear();
  ///
  /// // add 3 new rows
  /// ts.Rows.AddRow (TimeUnit.Month, 2, CalendarRowStyle.DateAndTime);
  /// ts.Rows.AddRow (TimeUnit.Week, 1, CalendarRowStyle.DateAndTime);
  /// ts.Rows.AddRow (TimeUnit.Day, 1, CalendarRowStyle.DateAndTime);
  /// </code>
  /// In automatic mode -- i.e., the <b>RowPolicy</b> is set to
  /// <b>TwoRows</b> or <b>FourRows</b>-- the time scale rows are
  /// defined from the <see cref="TimeLine">time line</see>. The
  /// <b>TimeScale</b> must be associated with a time line through the
  /// <see cref="TimeLineView.TimeLine">TimeLine</see> property.
  /// <code language="C#">
  /// // clear all existing rows
  /// ts.Rows.Clear();
  /// // get the associated time line
  /// TimeLine tl = ts.TimeLine;
  /// // set the rows policy
  /// ts.RowPolicy = TimeScaleRowPolicy.TwoRows;
  /// // The rows are set from the unit of the time line
  /// switch (tl.CurrentTickUnit.Unit)
  /// {
  /// case TimeUnit.Year:
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.DateAndTime);
  ///   break;
  /// case TimeUnit.Month:
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.DateAndTime);
  ///   break;
  /// case TimeUnit.Week:
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.DateAndTime);
  ///   break;
  /// case TimeUnit.Day:
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.DateAndTime);
  ///   break;
  /// case TimeUnit.Hour:
  ///   ts.Rows.AddRow(TimeUnit.Day, 1, CalendarRowStyle.DateAndTime);
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.LabelOnLeft);
  ///  break;
  /// case TimeUnit.Minute:
  ///   ts.Rows.AddRow(TimeUnit.Day, 1, CalendarRowStyle.DateAndTime);
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.LabelOnLeft);
  ///  break;
  /// case TimeUnit.Second:
  ///   ts.Rows.AddRow(TimeUnit.Day, 1, CalendarRowStyle.DateAndTime);
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.LabelOnLeft);
  ///  break;
  /// case TimeUnit.Millisecond:
  ///   ts.Rows.AddRow(TimeUnit.Day, 1, CalendarRowStyle.DateAndTime);
  ///   ts.Rows.AddRow(tl.CurrentTickUnit.Unit, 1, CalendarRowStyle.LabelOnLeft);
  ///  break;
  /// }
  /// </code>
  /// </p>
  ///
  /// <p><b>Custom time elements label formatting</b></p>
  /// <p>
  /// By default, the text formatted on a time scale element is just
  /// its value.  Sometimes, it is necessary to generate custom
  /// formatted text.  The <see cref="FormatInfo">FormatInfo</see>
  /// property lets you initialize a custom class that derives from
  /// the <see cref="ILOG.Views.Util.ExtendedDateTimeFormatInfo">ExtendedDateTimeFormatInfo</see>
  /// utility. The instance of such a class describes the format used
  /// and specific aspects of time elements formatting.
  ///
  /// <p>
  /// The following table describes the predefined tokens
  /// <list type="table">
  ///   <listheader>
  ///     <term>Time unit</term>
  ///     <term>Token</term>
  ///     <description>Unit value</description>
  ///   </listheader>
  ///   <item>
  ///     <term><b>Years</b></term>
  ///     <term><b>Y, YY, YYY, ...</b></term>
  ///     <description>Number of years since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Half years</b></term>
  ///     <term><b>H</b></term>
  ///     <description>Number of half years since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Quarters</b></term>
  ///     <term><b>Q</b></term>
  ///     <description>Number of quarters since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Months</b></term>
  ///     <term><b>M</b></term>
  ///     <description>Number of months since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Weeks</b></term>
  ///     <term><b>W, WW, WWW, ...</b></term>
  ///     <description>Number of weeks since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Days</b></term>
  ///     <term><b>D, d, DD, dd, ...</b></term>
  ///     <description>Number of days since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Half days</b></term>
  ///     <term><b>T</b></term>
  ///     <description>Number of half days since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Hours</b></term>
  ///     <term><b>h, hh, hhh, ...</b></term>
  ///     <description>Number of hours since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Minutes</b></term>
  ///     <term><b>m, mm, mmm, ...</b></term>
  ///     <description>Number of minutes since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Seconds</b></term>
  ///     <term><b>s, ss, sss, ...</b></term>
  ///     <description>Number of seconds since reference date.</description>
  ///   </item>
  ///   <item>
  ///     <term><b>Milliseconds</b></term>
  ///     <term><b>l, ll, lll, ...</b></term>
  ///     <description>Number of milliseconds since reference date.</description>
  ///   </item>
  /// </list>
  /// </p>
  ///
  /// <p>
  /// The following example demonstrates how to customize the
  /// time element labels formatting for a <b>TimeScale</b> whose
  /// time line's ticks unit is <b>Month</b>.
  /// </p>
  /// <code language="C#">
  /// using System;
  /// using System.Collections;
  /// using System.ComponentModel;
  /// using System.Drawing;
  /// using System.Diagnostics;
  /// using System.Data;
  /// using System.Threading;
  /// using System.Globalization;
  /// using System.Windows.Forms;
  /// using ILOG.Views.Util;
  /// using ILOG.Views;
  /// using ILOG.Views.Gantt.Windows.Forms;
  ///
  /// public class MyForm : Form
  /// {
  ///  TimeScale _timeScale = new TimeScale();
  ///  public MyForm()
  ///  {
  ///    InitializeComponent();
  ///    // add the time scale to the Form's controls
  ///    Controls.AddRange(new Control[] {
  ///        _timeScale,
  ///                      });
  ///    // initialization of the time scale's format info
  ///    _timeScale.FormatInfo = new MyTimeScaleTextFormatInfo(_timeScale);
  ///  }
  ///
  /// /// <summary>
  ///  /// Custom time scale format info.
  ///  /// </summary>
  ///  public class MyTimeScaleTextFormatInfo : ExtendedDateTimeFormatInfo
  ///  {
  ///   private TimeScale _timeScale;
  ///
  ///   public MyTimeScaleTextFormatInfo(TimeScale timeScale)
  ///   {
  ///     _timeScale = timeScale;
  ///   }
  ///
  ///   public override string Format(string format, object arg, IFormatProvider provider)
  ///   {
  ///     return base.Format(format, arg, provider);
  ///   }
  ///
  ///   protected override string PreFormatDate(string format, System.DateTime time, CultureInfo culture)
  ///   {
  ///     switch(_timeScale.RowPolicy)
  ///     {
  ///     case TimeScaleRowPolicy.TwoRows :
  ///       {
  ///   return base.PreFormatDate("Q/YY", time, culture);
  ///       }
  ///     }
  ///     return base.PreFormatDate(format, time, culture);
  ///   }
  /// }
  ///}
  /// </code>
  /// </remarks>
  [DefaultPropertyAttribute("RowPolicy")]
  [LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
  [Designer(typeof(TimeScaleDesigner))]
  public class TimeScale : TimeControl
  {
    /// <summary>
    /// Initializes a new instance of the <b>TimeScale</b> class.
    /// </summary>
    public TimeScale()
      : this(true)
    {
    }

    internal TimeScale(bool checkLicense)
      : base(null, checkLicense)
    {
      // Clears the style bit whose numeric value is 512 and sets the one whose value is 64; the
      // AutoSize setter also toggles value 64 as the fixed-height style.
      SetStyle((ControlStyles)512, false);
      SetStyle((ControlStyles)64, true);
      _rows = new TimeScaleRowCollection(this);
      // Seeds the deferred-panning time so FirstVisibleTime has a defined value before any
      // interaction starts.
      _firstVisibleTime = TimeLine.FirstVisibleTime;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Rows are owned by the control and are disposed with it.
        foreach (TimeScaleRow row in Rows)
          row.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Signals the object that initialization is starting.
    /// </summary>
    /// <remarks>
    /// This method is called by the runtime to initialize the object.
    /// </remarks>
    public override void BeginInit()
    {
      base.BeginInit();
      // Rows are rebuilt from serialized or adjusted state after initialization, so existing ones
      // are dropped first; _rows can still be null if this runs before the constructor body
      // assigns it.
      if (_rows != null)
        Rows.Clear();
    }

    /// <summary>
    /// Signals the object that initialization has finished.
    /// </summary>
    public override void EndInit()
    {
      base.EndInit();
      // Rows are only recomputed once a handle exists; otherwise OnCreateControl does it.
      if (IsHandleCreated)
        OnAdjustRows(EventArgs.Empty);
    }

    /// <summary>
    /// Indicates if the user will handle the painting of rows.
    /// </summary>
    /// <remarks>
    ///<para>
    ///The <see cref="DrawRow">DrawRow</see> event handler must be set
    ///to handle the rows drawing.
    ///</para>
    ///</remarks>
    ///<see cref="DrawRow">DrawRow event</see>
    [Category("Behavior")]
    [Description("Indicates if the user will handle the painting of rows.")]
    [DefaultValue(false)]
    [Localizable(true)]
    public bool OwnerDraw
    {
      get
      {
        return _ownerDraw;
      }
      set
      {
        if (_ownerDraw != value)
        {
          _ownerDraw = value;
          InternalInvalidate();
        }
      }
    }

    /// <summary>
    /// <para>
    /// Occurs when the rows of the time scale have changed.
    /// </para>
    ///</summary>
    [Category("Property Changed")]
    [Description("Occurs when the rows of the time scale have changed.")]
    public event EventHandler RowsChanged;

    /// <summary>
    /// <para>
    /// Occurs when the rows of the time scale must be recomputed.
    /// </para>
    /// <para>
    /// If the time line is setup to a different unit, setting a new value
    /// for the <b>VisibleDuration</b>, or any other operation that changes
    /// the tick units, this event is used, when the <b>TimeScale</b> uses
    /// the <b>TwoRows</b> or <b>FourRows policies</b>, to recompute the
    /// two rows of labels of the form "Date and Time" based on the time
    /// line's <b>TickUnit</b> property.
    /// </para>
    /// </summary>
    [Category("Behavior")]
    [Description("Occurs when the rows of the time scale must be recomputed.")]
    public event EventHandler AdjustRows;

    /// <summary>
    /// <para>
    /// Occurs when the time scale draws rows in owner draw mode.
    /// </para>
    /// </summary>
    ///<see cref="OwnerDraw">OwnerDraw property</see>
    [Category("Behavior")]
    [Description("Occurs when the time scale draws rows in owner draw mode.")]
    public event DrawTimeScaleRowEventHandler DrawRow;

    private IFormatProvider _formatInfo;

    /// <summary>
    /// Gets or sets the formatter used for the text displayed in the calendar rows.
    /// </summary>
    /// <value>
    /// The <see cref="System.IFormatProvider">IFormatProvider</see> used to format the text.
    /// </value>
    /// <remarks>
    /// <para>
    /// This property enables you to customize the calendar rows labels
    /// text.  For example, it is possible to display the quarters
    /// number instead of the month number on a "Month" tick unit row.
    /// </para>
    /// <para>
    /// ILOG Views provides the <see cref="ILOG.Views.Util.ExtendedDateTimeFormatInfo">ExtendedDateTimeFormatInfo</see>
    /// base class for customizing the date time formatting.
    /// </para>
    /// </remarks>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IFormatProvider FormatInfo
    {
      get
      {
        if (_formatInfo == null)
          _formatInfo = new TimeScaleDateTimeFormatInfo(this);
        return _formatInfo;
      }
      set
      {
        // Detaches the built-in formatter from this control before replacing it, so it no longer
        // reads this control's reference date.
        if (_formatInfo == null || !_formatInfo.Equals(value))
        {
          if (_formatInfo is TimeScaleDateTimeFormatInfo)
            ((TimeScaleDateTimeFormatInfo)_formatInfo).SetTimeScale(null);

          _formatInfo = value;
          // Cached label texts depend on the formatter, so they must be rebuilt after it changes.
          if (_rows != null)
            _rows.InvalidateDateTextCaches();
          InternalInvalidate();
        }
      }
    }

    /// <summary>
    /// Expands tokens of the form '#' followed by a run of one token letter into the count of units
    /// elapsed since the reference date, before normal date formatting runs.
    /// </summary>
    class TimeScaleDateTimeFormatInfo : ExtendedDateTimeFormatInfo
    {
      private TimeScale _timeScale;
      private static readonly string TOKENS = "yYHqQMWwdDTthmsl";

      public TimeScaleDateTimeFormatInfo(TimeScale timeScale)
      {
        _timeScale = timeScale;
      }

      public void SetTimeScale(TimeScale timeScale)
      {
        _timeScale = timeScale;
      }

      public override string Format(string format, Object arg, IFormatProvider provider)
      {
        return base.Format(format, arg, provider);
      }

      public DateTime ReferenceDate
      {
        // Uses only the date part of the reference date, so day and smaller counts start at
        // midnight.
        get { return _timeScale.ReferenceDate.Date; }
      }

      private string EscapeString(string str)
      {
        // A single character result is escaped with a backslash so the later date formatting does
        // not read a one-digit number as a format specifier.
        if (str.Length != 1)
          return str;

        return "\\" + str;
      }

      /// <summary>
      /// The count sets the minimum digits: 1 gives the default format, 3 gives "000", so 7 prints
      /// as "007".
      /// </summary>
      private string GetFormatString(int count)
      {
        switch (count)
        {
          case 1: return "";
          case 2: return "00";
          case 3: return "000";
          case 4: return "0000";
          default:
            StringBuilder formatBuilder = new StringBuilder(64);
            // Counts of 5 or more build the zero-padded pattern one zero at a time.
            for (; count-- != 0; )
              formatBuilder.Append('0');
            return formatBuilder.ToString();
        }
      }

      private string FormatToken(CultureInfo culture,
                                 DateTime time, char token, int count)
      {
        System.Globalization.Calendar cal =
          culture.DateTimeFormat.Calendar;

        string formatString = GetFormatString(count);

        int value = 0;
        switch (token)
        {
          case 'y':
          case 'Y':
            // Year-based counts compare calendar fields, not elapsed time, so only the year and
            // month of both dates matter.
            value = time.Year - ReferenceDate.Year;
            break;
          case 'H':
            value = (time.Year - ReferenceDate.Year) * 2 +
              (time.Month - ReferenceDate.Month) / 6;
            break;
          case 'q':
          case 'Q':
            value = (time.Year - ReferenceDate.Year) * 4 +
              (time.Month - ReferenceDate.Month) / 3;
            break;
          case 'M':
            value = (time.Year - ReferenceDate.Year) * 12 +
              time.Month - ReferenceDate.Month;
            break;
          case 'w':
          case 'W':
            // Tick-based counts use elapsed time; 6048000000000 ticks is 7 days at 10,000,000
            // ticks per second. A time before the reference gives a negative count, and a span too
            // long for an int is truncated by the cast.
            value = (int)((time - ReferenceDate).Ticks / /* 1 week */ 6048000000000L);
            break;
          case 'd':
          case 'D':
            value = (int)((time - ReferenceDate).Ticks / TimeSpan.TicksPerDay);
            break;
          case 't':
          case 'T':
            value = (int)((time - ReferenceDate).Ticks / /* 12 hours */ 432000000000L);
            break;
          case 'h':
            value = (int)((time - ReferenceDate).Ticks / TimeSpan.TicksPerHour);
            break;
          case 'm':
            value = (int)((time - ReferenceDate).Ticks / TimeSpan.TicksPerMinute);
            break;
          case 's':
            value = (int)((time - ReferenceDate).Ticks / TimeSpan.TicksPerSecond);
            break;
          case 'l':
            value = (int)((time - ReferenceDate).Ticks / TimeSpan.TicksPerMillisecond);
            break;
          default:
            // An unknown token letter yields null, which the caller skips, so nothing is emitted
            // for it.
            return null;
        }
        return EscapeString(value.ToString(formatString));
      }

      protected override string PreFormatDate(string format,
                                              System.DateTime time,
                                              CultureInfo culture)
      {
        int i = 0; // Current read index on format.

        StringBuilder resultFormat = new StringBuilder(64);

        int count = 0; // Current char repetition count.
        char tokenChar = '\0'; // Current token char.
        // After a '#', the next character is checked against TOKENS; if it is not a token letter
        // it is dropped and the '#' is dropped too.
        bool nextIsToken = false; // True if last read char was '#'.

        while (i < format.Length)
        {
          char charToRead = format[i++];
          // A token run is open; it grows while the same letter repeats and is flushed at the
          // first different character, which is then processed normally below.
          if (count != 0)
          {
            // "#MMx" with the month three after the reference gives "03x", since the run of two M
            // letters sets a width of 2.
            if (tokenChar == charToRead)
            { // A new repetition of the current token char.
              count++;
              continue;
            }
            // Current token sequence is terminated, append formatted value.
            string tok = FormatToken(culture, time, tokenChar, count);
            if (tok != null)
              resultFormat.Append(tok);
            count = 0;
            nextIsToken = false;
          }
          // Only a letter from TOKENS starts a run; nextIsToken stays true until a run is flushed,
          // so "#ab" drops 'a' and then also treats 'b' as a possible token.
          if (nextIsToken)
          {
            // We are reading a token.
            if (TOKENS.IndexOf(charToRead) != -1)
            {
              tokenChar = charToRead;
              count = 1;
            }
          }
          else
          {
            // No token from now.

            // New token comes.
            nextIsToken = charToRead == '#';
            // The '#' marker itself is never copied to the output.
            if (!nextIsToken)
              resultFormat.Append(charToRead);
          }
        }
        // End of format string.
        if (count != 0)
        { // Current token may have not been appended.
          // Flushes a run that ends at the end of the format string, which the loop never reaches
          // for it.
          string tok = FormatToken(culture, time, tokenChar, count);
          if (tok != null)
            resultFormat.Append(tok);
        }
        return resultFormat.ToString();
      }
    }

    [ReadOnly(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Appearance")]
    [MergableProperty(false)]
    [Description("The collection of rows of the time scale.")]
    [Editor(typeof(TimeScaleRowCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public TimeScaleRowCollection Rows
    {
      get
      {
        return _rows;
      }
    }

    internal bool ShouldSerializeRows()
    {
      // Rows are serialized only in manual mode, because in the other modes they are rebuilt from
      // the time line.
      return _rowPolicy == TimeScaleRowPolicy.Manual;
    }

    private Color _tickColor = Color.Empty;

    /// <summary>
    /// Gets or sets the color of the ticks.
    /// </summary>
    /// <value>
    /// The <see cref="System.Drawing.Color"/> of the ticks.
    /// </value>
    [Category("Colors")]
    [Description("The color of the ticks.")]
    [AmbientValue(typeof(Color), "")]
    public Color TickColor
    {
      set
      {
        if (_tickColor != value)
        {
          _tickColor = value;
          InternalInvalidate();
        }
      }
      get
      {
        // An empty color means it is not set, so ticks follow ForeColor.
        if (!_tickColor.IsEmpty)
          return _tickColor;
        return ForeColor;
      }
    }

    private bool ShouldSerializeTickColor()
    {
      return !_tickColor.IsEmpty;
    }

    /// <summary>
    /// Gets or sets a value describing the drawing mode for ticks.
    /// </summary>
    /// <value>
    /// The <see cref="FlatStyle"/> describing the drawing mode for ticks.
    /// </value>
    [Category("Appearance")]
    [Description("The drawing mode for separators.")]
    [Localizable(true)]
    [DefaultValue(FlatStyle.Standard)]
    public FlatStyle FlatStyle
    {
      set
      {
        if (_flatStyle != value)
        {
          _flatStyle = value;
          // Separator thickness depends on the flat mode, so the preferred height changes.
          AdjustHeight();
          InternalInvalidate();
        }
      }
      get
      {
        return _flatStyle;
      }
    }

    private bool FlatMode
    {
      get
      {
        return _flatStyle == FlatStyle.Flat ||
          _flatStyle == FlatStyle.Popup;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the user can modify the zoom level with
    /// the mouse pointer.
    /// </summary>
    [Category("Behavior")]
    [Description("Indicates whether the user can modify the zoom level with the mouse pointer.")]
    [Localizable(true)]
    [DefaultValue(true)]
    public bool CanZoom
    {
      set
      {
        _canZoom = value;
      }
      get
      {
        return _canZoom;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the user can pan the time scale with
    /// the mouse pointer.
    /// </summary>
    [Category("Behavior")]
    [Description("Indicates whether the user can pan the time scale with the mouse pointer.")]
    [Localizable(true)]
    [DefaultValue(true)]
    public bool CanPan
    {
      get
      {
        return _canPan;
      }
      set
      {
        _canPan = value;
      }
    }

    /// <summary>
    /// Gets or sets the row policy for the time scale.
    /// </summary>
    /// <value>
    /// The <see cref="TimeScaleRowPolicy"/> describing the policy used to handle the time scale rows.
    /// </value>
    [RefreshProperties(RefreshProperties.All)]
    [Category("Appearance")]
    [Description("The policy used to handle the time scale rows.")]
    [DefaultValue(TimeScaleRowPolicy.TwoRows)]
    public TimeScaleRowPolicy RowPolicy
    {
      set
      {
        if (_rowPolicy != value)
        {
          _rowPolicy = value;
          // While initializing, or before the row collection exists, rows are left for EndInit or
          // the constructor.
          if (!IsInitializing && _rows != null)
          {
            TimeScaleRow[] oldRows = new TimeScaleRow[Rows.Count];
            Rows.CopyTo(oldRows, 0);
            Rows.Clear();
            // dispose the rows that are not in Rows anymore
            foreach (TimeScaleRow row in oldRows)
              if (row.Site != null)
                row.Dispose();
          }
          OnRowPolicyChanged();
        }
      }
      get
      {
        return _rowPolicy;
      }
    }

    /// <summary>
    /// Occurs when <see cref="RowPolicy">RowPolicy</see> changes.
    /// </summary>
    protected virtual void OnRowPolicyChanged()
    {
      OnAdjustRows(EventArgs.Empty);
    }

    /// <summary>
    /// Occurs when <see cref="AdjustRows">AdjustRows</see> should happen.
    /// </summary>
    /// <param name="e">
    /// An <see cref="EventArgs"/> whose occurence caused the method to run.
    /// </param>
    protected virtual void OnAdjustRows(EventArgs e)
    {
      // Row adjustment is suspended during initialization and before the row collection exists.
      if (IsInitializing || _rows == null)
        return;

      // Rows are rebuilt from the policy first, so AdjustRows handlers see the new rows and the
      // height is then computed from the final set.
      TimeScaleManager.AdjustRows(this);

      if (AdjustRows != null)
          AdjustRows(this, e);

      AdjustHeight();
    }

    private TimeScaleRowCollection _rows = null;
    private TimeScaleRowPolicy _rowPolicy = TimeScaleRowPolicy.TwoRows;
    private bool _canZoom = true;
    private bool _canPan = true;
    private FlatStyle _flatStyle = FlatStyle.Standard;
    private bool _instantTimeScrolling = true;

    /// <summary>
    /// Gets or sets a value indicating whether the size of the control is always the
    /// preferred size.
    /// </summary>
    /// <value>
    /// a value indicating whether the size of the control is always the preferred size.
    /// </value>
    [Category("Behavior")]
    [Description("Indicates whether the control automatically adjusts its height to the font height.")]
    [DefaultValue(true)]
    public bool AutoSize
    {
      set
      {
        if (value != _autoSize)
        {
          _autoSize = value;
          AdjustHeight();
          // With auto size, the fixed-height style is set so the height stays at the preferred
          // height.
          SetStyle((ControlStyles)/*ControlStyles.FixedHeight*/64, value);
        }
      }
      get
      {
        return _autoSize;
      }
    }


    private void AdjustHeight()
    {
      // The cached preferred height is always invalidated, even when auto size is off, so later
      // reads are correct.
      _validPreferredHeight = false;
      if (_autoSize && Height != PreferredHeight)
        Height = PreferredHeight;
    }

    private bool _autoSize = true;
    private int _preferredHeight;
    private bool _validPreferredHeight = false;

    private int SeparatorSize
    {
      get
      {
        // Returns 0 when ticks are hidden, 2 in standard or system style and 1 in flat or popup
        // style.
        if (!_paintTicks)
          return 0;
        if (!FlatMode)
          return 2;
        return 1;
      }
    }

    /// <summary>
    /// Gets the height of the fixed part when drawing the TimeScale
    /// </summary>
    private int GetFixedHeightOffset(int rowCount)
    {
      int heightOffset = (TimeMargins.Top + TimeMargins.Bottom);
      int boxBorder = SystemInformation.BorderSize.Height;
      switch (BorderStyle)
      {
        case BorderStyle.FixedSingle:
          heightOffset += boxBorder * 2;
          break;
        case BorderStyle.Fixed3D:
          heightOffset += boxBorder * 4;
          break;
      }
      if (rowCount != 0)
      {
        int sepSize = SeparatorSize;
        // Each row adds two margins plus a separator, and the last row has no separator: 3 rows in
        // standard style add 3*(2*2+2)-2 = 16.
        heightOffset += rowCount * (_RowMargin * 2 + sepSize) - sepSize;
      }
      return heightOffset;
    }

    private int FixedHeightOffset
    {
      get
      {
        return GetFixedHeightOffset(Rows.Count);
      }
    }

    /// <summary>
    /// Gets the preferred height for the control.
    /// </summary>
    internal int PreferredHeight
    {
      get
      {
        if (!_validPreferredHeight)
        {
          int preferredHeight = FixedHeightOffset;
          int height;
          foreach (TimeScaleRow row in _rows)
          {
            System.Drawing.Font rowFont = row.TextFont;
            // Rows using the control font reuse FontHeight; others use the font's own height,
            // truncated to an int.
            height = (Object.ReferenceEquals(rowFont, Font)) ? FontHeight : (int)rowFont.GetHeight() ;
            preferredHeight += height;
          }
          _preferredHeight = preferredHeight;
          _validPreferredHeight = true;
        }
        return _preferredHeight;
      }
    }

    /// <summary>
    /// Occurs when reference date changed. Invalidates the cached labels text.
    /// </summary>
    protected override void OnReferenceDateChanged(EventArgs e)
    {
      if (_rows != null)
        _rows.InvalidateDateTextCaches();
      base.OnReferenceDateChanged(e);
    }

    /// <summary>
    /// Adjusts height when the time rectangle changes.
    /// </summary>
    /// <param name="e">The event argument.</param>
    protected override void OnTimeRectangleChanged(EventArgs e)
    {
      base.OnTimeRectangleChanged(e);
      AdjustHeight();
    }

    private bool _paintTicks = true;

    /// <summary>
    /// Gets or sets a value indicating wheter the separators should be drawn.
    /// </summary>
    /// <value>
    /// <b>true</b> if the separators shoud be drawn, <b>false</b> otherwise.
    /// </value>
    [Category("Appearance")]
    [Description("Indicates whether the separators should be drawn.")]
    [Localizable(true)]
    [DefaultValue(true)]
    public bool PaintTicks
    {
      get
      {
        return _paintTicks;
      }
      set
      {
        if (_paintTicks != value)
        {
          _paintTicks = value;
          AdjustHeight();
          InternalInvalidate();
        }
      }
    }

    /// <summary>
    /// Converts a y position to the row of the time scale which draw area
    /// includes the y position. If not within the height of the
    /// control, <b>null</b> will be returned.
    /// </summary>
    /// <param name="y">The vertical position to translate to the corresponding row.</param>
    /// <returns>
    /// The corresponding <see cref="TimeScaleRow">TimeScaleRow</see> or <b>null</b>.
    /// </returns>
    public TimeScaleRow PositionToRow(int y)
    {
      Rectangle timeRect = TimeRectangle;
      if (y < timeRect.Y || y > timeRect.Bottom)
        return null;

      // When the control height differs from the preferred height, row heights are scaled by this
      // ratio, as in PaintRows; this assumes text height is nonzero when rows exist.
      int preferredHeight = PreferredHeight - FixedHeightOffset;
      int realHeight = Height - FixedHeightOffset;
      float ratio = (float)realHeight / (float)preferredHeight;

      int sepSize = SeparatorSize;
      RectangleF layoutBounds =
        new RectangleF(timeRect.X, timeRect.Y, timeRect.Width, 0);
      int rowCount = Rows.Count;
      if (rowCount == 0)
        return null;
      TimeScaleRow lastRow = _rows[rowCount - 1];
      Font defaultFont = Font;
      int i = 0;
      // Must match the row layout in PaintRows, including margins and separators, or hit tests
      // drift from what is drawn.
      while (layoutBounds.Y <= y && i < rowCount)
      {
        TimeScaleRow row = Rows[i++];
        System.Drawing.Font rowFont = row.TextFont;
        int height = (Object.ReferenceEquals(rowFont, defaultFont)) ? FontHeight : (int)rowFont.GetHeight() ;
        layoutBounds.Height = height * ratio + _RowMargin * 2;
        if (y >= layoutBounds.Y && y <= layoutBounds.Bottom)
          return row;
        layoutBounds.Y += layoutBounds.Height;
        if (_paintTicks == true && row != lastRow)
          layoutBounds.Y += sepSize;
      }
      return null;
    }

    private static readonly int _RowMargin = 2;

    /// <summary>
    /// Occurs when the control is created. Adjust the rows if not initializing.
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      if (!IsInitializing)
        OnAdjustRows(EventArgs.Empty);
    }

    protected override Size DefaultSize
    {
      get
      {
        return new Size(400, 30);
      }
    }

    /// <summary>
    /// Occurs when the font changes. Adjust the rows if not initializing.
    /// </summary>
    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      OnAdjustRows(EventArgs.Empty);
    }

    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
      // With auto size, any height change is replaced by the preferred height, so only the
      // position and width can be set freely.
      if (_autoSize && height != Height)
        height = PreferredHeight;
      base.SetBoundsCore(x, y, width, height, specified);
    }

    protected override void OnPaintBackground(PaintEventArgs pe)
    {
      base.OnPaintBackground(pe);
      if (FlatStyle == FlatStyle.System)
      {
        // In system style the header theme background fills the time area; when no theme data
        // opens, only the base background is drawn.
        IntPtr hTheme = DrawUtil.OpenThemeData("Header");
        if (hTheme != IntPtr.Zero)
        {
          DrawUtil.DrawThemeBackground(pe.Graphics, hTheme, 1, 1, TimeRectangle);
          DrawUtil.CloseThemeData(hTheme);
        }
      }
    }

    /// <summary>
    /// Prints the TimeScale.
    /// </summary>
    /// <remarks>
    /// Do not call this method, it is called by the printing manager when
    /// printing the printable document containing this control.
    /// </remarks>
    public virtual void Print(PrintPageEventArgs pe, TimePrintContext context, RectangleF bounds)
    {
      Graphics g = pe.Graphics;
      Rectangle r = Rectangle.Round(bounds);
      try
      {
        // The print context stays in effect only while printing and is always cleared, even when
        // painting throws.
        PrintingContext = new TimeControl.PrintContext(context, r, _rows.Count);
        if (Rows.Count == 0)
        {
          PaintEmptyTimeScale(g);
        }
        else
        {
          PaintRows(g);
        }
        PaintBorders(g);
      }
      finally
      {
        PrintingContext = null;
      }
    }

    /// <summary>
    /// Paints the borders of the control using 3D style.
    /// </summary>
    /// <param name="g"></param>
    private void PaintBorders(Graphics g)
    {
      // Flat styles, and the system style under an active theme, draw no 3D border.
      if (FlatMode ||
          ((_flatStyle == FlatStyle.System) && DrawUtil.IsAppThemed()))
        return;

      Rectangle timeRect = TimeRectangle;
      using (new UnsafeUpdateHDC(g))
      {
        ControlPaint.DrawBorder3D(g, timeRect, Border3DStyle.RaisedInner);
      }
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
      if (Rows.Count == 0)
      {
        PaintEmptyTimeScale(e.Graphics);
      }
      else
      {
        PaintRows(e.Graphics);
        // The zoom preview is shown only while dragging a non-empty interval.
        if (_zooming == true && _zoomInInterval.Duration > TimeSpan.Zero)
          PaintZoomInInterval(e.Graphics);
        PaintBorders(e.Graphics);
      }
      base.OnPaint(e);
    }

    private Brush CreateZoomInBrush()
    {
      GenericColor c = GenericColor.FromColor(BackColor);
      float lightness =
        c.GetColorComponent(ColorComponentType.Lightness);
      // Black has lightness 0 and would stay black when tripled, so it is treated as 1 and then
      // darkened to 0.33.
      if (lightness == 0)
        lightness = 1;
      // Light backgrounds are darkened to a third of their lightness and dark ones lightened
      // threefold, capped at 1; the brush is then drawn at alpha 50.
      c = c.SetColorComponent(ColorComponentType.Lightness, (float)((lightness > 0.5) ? lightness * 0.33 : Math.Min(lightness * 3.0f, 1.0f)));
      Color color = Color.FromArgb(50, c.ToColor());
      return new SolidBrush(color);
    }

    private Brush _zoomInBrush = null;

    /// <summary>
    /// Paints the zoom in interval in a different color.
    /// </summary>
    /// <param name="g">The graphics object being painted.</param>
    protected virtual void PaintZoomInInterval(Graphics g)
    {
      RectangleF intervalBounds = GetIntervalBounds(_zoomInInterval);
      if (!intervalBounds.IsEmpty)
      {
        if (_zoomInBrush == null)
          _zoomInBrush = CreateZoomInBrush();
        g.FillRectangle(_zoomInBrush, intervalBounds);
      }
    }

    protected virtual void PaintSeparator(Graphics g,
                                          Pen pen,
                                          PointF pos,
                                          float width)
    {
      if (FlatMode)
        g.DrawLine(pen, pos.X, pos.Y, pos.X + width, pos.Y);
      else
      {
        // The raised separator is inset 1 pixel on the left and shortened by 3, never below zero
        // width.
        pos.X += 1;
        width -= 3;
        if (width < 0)
          width = 0;
        IntPtr hTheme = (_flatStyle == FlatStyle.System) ?
          DrawUtil.OpenThemeData("Toolbar") : IntPtr.Zero;
        if (hTheme != IntPtr.Zero)
        {
          // Draws a 3-pixel-high themed band centered on the separator line.
          DrawUtil.DrawThemeBackground(g, hTheme, 6, 1,
                                       (int)pos.X, (int)pos.Y - 1,
                                       (int)width, 3);
          DrawUtil.CloseThemeData(hTheme);
        }
        else
        {
          using (Pen p = new Pen(ControlPaint.ContrastControlDark))
          {
            // A dark line above a light line gives the etched look of the two-pixel separator.
            g.DrawLine(p, pos.X, pos.Y, pos.X + width, pos.Y);
          }
          Pen t = SystemPens.ControlLightLight;
          {
            g.DrawLine(t, pos.X, pos.Y + 1, pos.X + width, pos.Y + 1);
          }
        }
      }
    }

    private void PaintEmptyTimeScale(Graphics g)
    {
      if (DesignMode == true)
      {
        Brush foreColorBrush = new SolidBrush(ForeColor);
        StringFormat centeredFormat = new StringFormat();
        try
        {
          centeredFormat.Alignment = StringAlignment.Center;
          centeredFormat.LineAlignment = StringAlignment.Center;
          g.DrawString("TimeScale does not contain any visible row !",
                       Font,
                       foreColorBrush,
                       (RectangleF)TimeRectangle,
                       centeredFormat);
        }
        finally
        {
          foreColorBrush.Dispose();
          centeredFormat.Dispose();
        }
      }
    }

    /// <summary>
    /// Performs drawing of all the rows in the time scale.
    /// </summary>
    /// <param name="g">The graphics surface used tp draw.</param>
    /// <remarks>
    /// <para><b>Note</b>: override <b>PaintRows</b> if you want to control the baseclass.
    /// Use the <see cref="Rows">Rows</see> property to handle custom drawing.
    /// </para>
    /// </remarks>
    protected virtual void PaintRows(Graphics g)
    {
      Rectangle timeRect = TimeRectangle;
      int rowCount = Rows.Count;
      Region oldClip = g.Clip;
      g.IntersectClip(timeRect);
      Pen tickPen = new Pen(TickColor);
      try
      {
        int preferredHeight = PreferredHeight - FixedHeightOffset;
        int realHeight = Height - FixedHeightOffset;
        float ratio = (float)realHeight / (float)preferredHeight;

        int sepSize = SeparatorSize;
        RectangleF layoutBounds =
          new RectangleF(timeRect.X, timeRect.Y, timeRect.Width, 0);
        Font defaultFont = Font;
        // Callers only reach here with at least one row, since OnPaint and Print handle the empty
        // case first.
        TimeScaleRow lastRow = _rows[rowCount - 1];
        foreach (TimeScaleRow row in _rows)
        {
          System.Drawing.Font rowFont = row.TextFont;
          int height = (Object.ReferenceEquals(rowFont, defaultFont)) ? FontHeight : (int)rowFont.GetHeight() ;
          layoutBounds.Height = height * ratio + _RowMargin * 2;

          if (OwnerDraw)
          {
            // One event-args object is reused for every row and cleared after each call, so
            // handlers must not keep it.
            _ownerDrawArgs.Initialize(g, row, layoutBounds);
            OnDrawRow(_ownerDrawArgs);
            _ownerDrawArgs.Clean();
          }
          else
          {
            row.Paint(g, layoutBounds);
          }

          layoutBounds.Y += layoutBounds.Height;
          // No separator after the last row, matching GetFixedHeightOffset.
          if (_paintTicks == true && row != lastRow)
          {
            PaintSeparator(g, tickPen, new PointF(layoutBounds.X, layoutBounds.Y), layoutBounds.Width);
            layoutBounds.Y += sepSize;
          }
        }
      }
      finally
      {
        tickPen.Dispose();
        g.Clip = oldClip;
      }
    }

    private bool _ownerDraw = false;

    private DrawTimeScaleRowEventArgs _ownerDrawArgs =
      new DrawTimeScaleRowEventArgs();

    protected virtual void OnDrawRow(DrawTimeScaleRowEventArgs e)
    {
      if (DrawRow != null)
        DrawRow.Invoke(this, e);
    }

    internal void TimeScaleRowChanged(TimeScaleRow row)
    {
      AdjustHeight();
      InternalInvalidate();
      OnRowsChanged();
    }

    internal void TimeScaleRowCollectionChanged()
    {
      AdjustHeight();
      InternalInvalidate();
      OnRowsChanged();
    }

    /// <summary>
    /// Raises the <see cref="RowsChanged">RowsChanged</see> event.
    /// </summary>
    protected virtual void OnRowsChanged()
    {
      if (RowsChanged != null)
        RowsChanged(this, EventArgs.Empty);
    }


    /// <summary>
    /// Adjusts the rows unless the time line was reset.
    /// </summary>
    /// <param name="e">The event argument.</param>
    protected override void OnTimeLineChanged(TimeLineChangeEventArgs e)
    {
      // A reset adjusts no rows here, though the base handler still runs.
      if (e.EventType != TimeLineEventType.Reset)
        OnAdjustRows(EventArgs.Empty);
      base.OnTimeLineChanged(e);
    }

    /// <summary>
    /// Adjusts the rows when the time line changes.
    /// </summary>
    protected override void OnTimeLineChanged()
    {
      OnAdjustRows(EventArgs.Empty);
      base.OnTimeLineChanged();
    }

    private void StartPanning()
    {
      // With delayed scrolling, drags only move a local copy of the first visible time until
      // EndPanning writes it to the time line.
      if (!InstantTimeScrolling)
        _firstVisibleTime = TimeLine.FirstVisibleTime;
      _panning = true;
    }

    private void EndPanning()
    {
      _panning = false;
      if (!InstantTimeScrolling)
        TimeLine.FirstVisibleTime = _firstVisibleTime;
    }

    /// <summary>Gets or sets a value indicating if scrolling is instantaneous.
    /// </summary>
    /// <value><b>true</b> if scrolling is instantaneous; <b>false</b> otherwise.</value>
    [Category("Behavior")]
    [Description("Indicates whether scrolling is instantaneous or delayed until the user stops the interaction.")]
    [DefaultValue(true)]
    [Localizable(true)]
    public virtual bool InstantTimeScrolling
    {
      get
      {
        return _instantTimeScrolling;
      }
      set
      {
        _instantTimeScrolling = value;
      }
    }

    /// <summary>
    /// Gets or sets the first visible time.
    /// </summary>
    public override DateTime FirstVisibleTime
    {
      set
      {
        // During a delayed pan only the local copy changes and the control repaints at once from
        // it.
        if (_panning && !InstantTimeScrolling)
        {
          _firstVisibleTime = value;
          Refresh();
        }
        else
          base.FirstVisibleTime = value;
      }
      get
      {
        if (!_panning || InstantTimeScrolling)
          return base.FirstVisibleTime;
        return _firstVisibleTime;
      }
    }

    internal void OnImageClick(Point pt)
    {
      if (TimeRectangle.Contains(pt))
      {
        DateTime time = GetTime(pt.X);
        // Centers the clicked time by moving the start back half the visible duration; results at
        // or below zero ticks clamp to the minimum date.
        long ticks = time.Ticks - VisibleDuration.Ticks / 2;
        if (ticks > 0)
          FirstVisibleTime = new DateTime(ticks);
        else
          FirstVisibleTime = DateTime.MinValue;
      }
    }

    private bool _panning = false;
    private bool _zooming = false;
    private Cursor _oldCursor = null;
    private bool _oldAdjusting = false;
    private bool _cancelInteraction;
    // Data used during interaction
    private int _posDown;
    private int _posCur;
    private DateTime _timeDown;
    private DateTime _firstVisibleTime;
    private DateTimeInterval _zoomInInterval;

    private bool InInteraction
    {
      get
      {
        return _panning || _zooming;
      }
    }

    protected override void WndProc(ref Message m)
    {
      const int WM_CANCELMODE = 0x1F;

      if (m.Msg == WM_CANCELMODE)
      {
        // When the window is asked to cancel modes, any drag ends without applying the zoom.
        if (InInteraction)
        {
          StopInteraction(false);
          InternalInvalidate();
        }
        _cancelInteraction = true;
      }
      else if (m.Msg == 0x7b && InInteraction)
      {
        return;
      }

      base.WndProc(ref m);
    }

    private void StopInteraction()
    {
      StopInteraction(true);
    }

    private void StopInteraction(bool validate)
    {
      if (_panning || _zooming)
      {
        Cursor = _oldCursor;
        _oldCursor = null;
      }

      if (_panning)
      {
        EndPanning();
        // Restores the time line's Adjusting flag saved when the interaction began.
        TimeLine.Adjusting = _oldAdjusting;
      }
      else if (_zooming)
      {
        _zooming = false;
        if (_zoomInBrush != null)
        {
          _zoomInBrush.Dispose();
          _zoomInBrush = null;
        }
        if (validate)
        {
          DateTimeInterval oldInterval = VisibleTimeInterval;
          // An empty zoom interval does not change the visible interval.
          if (_zoomInInterval.Duration > TimeSpan.Zero)
          {
            SetTimeInterval(_zoomInInterval.Start,
                            _zoomInInterval.End,
                            true);
          }
          // When the interval is unchanged, the control is repainted so the zoom preview
          // disappears.
          if (VisibleTimeInterval == oldInterval)
            InternalInvalidate();
        }
        _zoomInInterval = DateTimeInterval.Empty;
      }
    }


    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (e.Button == MouseButtons.Left)
      {
        StopInteraction();
      }
    }
  }
}
