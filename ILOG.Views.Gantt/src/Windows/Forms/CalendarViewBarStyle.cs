using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
  /// <summary>
  /// This class represents the visualization style of a bar.
  /// </summary>
  [TypeConverter(typeof(CalendarViewBarStyleConverter))]
  public class CalendarViewBarStyle
  {
    /// <summary>
    /// This event is raised when the visualization style of a 
    /// bar has changed.
    /// </summary>
    public event EventHandler StyleChanged;

    /// <summary>
    /// This event is raised when the activity evaluation expression 
    /// has changed.
    /// </summary>
    public event EventHandler StyleForChanged;

    /// <summary>
    /// This event is raised when the BarRounding property changed.
    /// </summary>    
    public event EventHandler BarRoundingChanged;

    private string     _styleFor;
    private string     _text;
    private Expression _expression  = new Expression();
    private Expression _dexpression = new Expression();
    private ActivityEvaluationContext _context = null;
    private Color      _color       = Color.LightSkyBlue;
    private Color      _foreColor   = Color.Black;
    private Color      _secondColor = Color.Empty;
    private Color      _borderColor = Color.Black;
    private CalendarBarFillStyle      _fillStyle   = CalendarBarFillStyle.Solid;
    private HatchStyle    _hatchstyle = HatchStyle.Percent50;
    private bool _barRounding;
	
    private System.IFormatProvider _formatInfo;

    /// <summary>
    /// Creates a CalendarViewBarStyle object.
    /// </summary>
    public CalendarViewBarStyle()
    {
      // Set through the property so the display expression is parsed at once; assigning the field
      // alone would leave it empty until the next change.
      DisplayedText = "Name";
      _barRounding = true;
    }

    /// <summary>
    /// Gets or sets the FormatInfo.
    /// </summary>
    /// <remarks>
    /// If the FormatInfo is not defined in the CalendarStylesCollection object, 
    /// they can be defined in this object.
    /// </remarks>
    [DefaultValue(null)]
    [Browsable(false)]
    public System.IFormatProvider FormatInfo
    {
      get { return _formatInfo; }
      set {
        // The setter raises StyleChanged whenever the current value is null, so assigning null to
        // a null FormatInfo still raises the event.
        if (_formatInfo == null || !_formatInfo.Equals(value))
        {
            _formatInfo = value;
            OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets the boolean value that indicates, whether the bar's start 
    /// and end time must be rounded to the beginning and end of a day. Default is true.
    /// </summary>
    [Localizable(true)]
    [DefaultValue(true)]
    [Category("Appearance")]
    [Description("Indicates whether the start and end time of the bars are rounded to the beginning and end of a day.")]    
    public bool BarRounding 
    {
        get {
            return _barRounding;
        }
        set {
            // A rounding change raises BarRoundingChanged instead of StyleChanged, so the
            // collection can report it as a layout change.
            if (BarRounding != value)
            {
                _barRounding = value;
				OnBarRoundingChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Gets or sets a Color object representing the bar contour color.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(typeof(Color), "Black")]
    [Localizable(true)]
    public Color BorderColor
    {
      get { return _borderColor; }
      set {
        if (_borderColor != value)
        {
            _borderColor = value;
			OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets a Color representing the text foreground color of the activity
    /// for which the style is defined.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(typeof(Color), "Black")]
    [Localizable(true)]
    public Color ForeColor
    {
      get { return _foreColor; }
      set {
        if (_foreColor != value)
        {
            _foreColor = value;
			OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets a Color object representing the visualization color of the
    /// activity for which the style is defined.
    /// </summary>
    [Localizable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [Category("Appearance")]
    [DefaultValue(typeof(Color), "LightSkyBlue")]
    public Color Color
    {
      get { return _color; }
      set {
        if (value != _color)
        {
          _color = value;
		  OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets the final text of the bar.
    /// </summary>
    /// <remarks>
    /// If no displayed text is defined, returns null.
    /// </remarks>
    public string GetText(IActivity activity)
    {
      // Returns null only when no display text is set; an empty string is still evaluated.
      if (_text == null)
        return null;

      // lazily create the evaluation context
      if (_context == null) {
          _context = new ActivityEvaluationContext(activity);
      }
      else {
          _context.Object = activity;
      }

      _context.FormatInfo = _formatInfo;
      // Format, argument and cast errors from the expression become the placeholder text, so one
      // bad activity does not break painting; any other exception still propagates.
      try
      {
        return _dexpression.EvalString(_context);
      }
      catch(System.FormatException)
      {
        return "Bad Format";
      }
      catch(System.ArgumentException)
      {
        return "Bad Format";
      }
      catch(System.InvalidCastException)
      {
        return "Bad Format";
      }
      catch(Exception)
      {
        throw;
      }
      finally
      {
          // Clearing the object and format after each call keeps the shared context from holding
          // the last activity.
          _context.Object = null;
          _context.FormatInfo = null;
      }
    }

    /// <summary>
    /// Gets or sets the expression that describes the bar's displayed text.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue("Name")]
    [Browsable(true)]
    [Localizable(true)]
    public string DisplayedText
    {
      get { return _text; }
      set {
        if (value != _text)
        {
            _text = value;
            // A null text is parsed as an empty expression while _text stays null, so GetText
            // keeps returning null.
            _dexpression.Value = value != null ? value : string.Empty;
            _dexpression.Parse();
            OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets a Color object representing the second visualization color
    /// of the activity for which the style is defined.
    /// </summary>
    [Localizable(true)]
    [Category("Appearance")]
    public Color SecondColor
    {
      get {
        // An unset second colour falls back to the main colour, so a gradient fill with one colour
        // set draws as solid.
        if(_secondColor == Color.Empty)
          return Color;

        return _secondColor;
      }
      set {
        if (value != _secondColor)
        {
          _secondColor = value;
		  OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Found by name by the designer: the second colour is persisted only when set explicitly,
    /// because its getter never returns Empty.
    /// </summary>
    private bool ShouldSerializeSecondColor() {
        return _secondColor != Color.Empty;
    }

    private void ResetSecondColor() {
        SecondColor = Color.Empty;
    }

    /// <summary>
    /// Gets the value of the second visualization color.
    /// </summary>
    /// <remarks>
    /// If the second color is not defined, returns Color.Transparent.
    /// </remarks>
    [Browsable(false)]
    public Color HatchBackColor
    {
      get 
      {
        // Unlike SecondColor, an unset value gives a transparent hatch background rather than the
        // main colour.
        if (_secondColor == Color.Empty)
          return Color.Transparent;
        
        return _secondColor; 
      }
    }

    /// <summary>
    /// Gets or sets the HatchStyle.
    /// </summary>
    [DefaultValue(HatchStyle.Percent50)]
    [Category("Appearance")]
    [Localizable(true)]
    public HatchStyle HatchStyle
    {
      get { return _hatchstyle; }
      set {
        if (value != _hatchstyle)
        {
          _hatchstyle = value;
		  OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets the fill style.
    /// </summary>
    [DefaultValue(CalendarBarFillStyle.Solid)]
    [Localizable(true)]
    [Category("Appearance")]
    public CalendarBarFillStyle FillStyle {
      get { 
        return _fillStyle; 
      }
      set {
        if (value != _fillStyle) {
          _fillStyle = value;
          OnStyleChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Raises the StyleChanged event
    /// </summary>
    protected virtual void OnStyleChanged(EventArgs e)
    {
      if (StyleChanged != null)
        StyleChanged(this, e);
    }

    /// <summary>
    /// Raises the StyleForChanged event
    /// </summary>
    protected virtual void OnStyleForChanged(EventArgs e)
    {
      if (StyleForChanged != null)
        StyleForChanged(this, e);
    }

    /// <summary>
    /// Raises the BarRoundingChanged event
    /// </summary>
    protected virtual void OnBarRoundingChanged(EventArgs e)
    {
      if (BarRoundingChanged != null)
        BarRoundingChanged(this, e);
    }


    /// <summary>
    /// Evaluates the expression against the activity.
    /// </summary>
    public virtual bool Accept(IActivity activity)
    {
      // An empty or null filter accepts every activity.
      if (_styleFor == null || _styleFor.Length == 0)
        return true;

      try 
      {          
          // lazily create the evaluation context
          if (_context == null) {
              _context = new ActivityEvaluationContext(activity);
          }
          else {
              _context.Object = activity;
          }          
          // Format, argument and cast errors during evaluation reject the activity instead of
          // throwing; other exceptions propagate.
          return _expression.EvalBoolean(_context);
      }
      catch(System.FormatException)
      {
        return false;
      }
      catch(System.ArgumentException)
      {
        return false;
      }
      catch(System.InvalidCastException)
      {
        return false;
      }
      catch(Exception)
      {
        throw;
      }
      finally {
          // The object is cleared even on failure so the shared context does not keep the activity
          // alive.
          _context.Object = null;
      }
    }

    /// <summary>
    /// Gets or sets a string that will be used to find the visualization style for an activity.
    /// </summary>
    [Localizable(true)]
    [DefaultValue("")]
    [Category("Style For")]
    public string StyleFor
    {
      get {
        if (_styleFor != null)
            return _styleFor;
        
        return string.Empty;
      }
      set {
        if (_styleFor != value)
        {
          // The expression is re-parsed here and not on each Accept; StyleForChanged marks this as
          // a layout change.
          _styleFor = value;
          _expression.Value = value != null ? value : "";
          _expression.Parse();
          OnStyleForChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Converts the bar's style object to a string.
    /// </summary>
    /// <returns>
    /// If there is no expression associated with the style object, returns "All".
    /// Otherwise, returns the string passed in StyleFor.
    /// </returns>
    public override string ToString()
    {
      if (StyleFor.Length != 0)
        return StyleFor;

      return "All";
    }
  }

  /// <summary>
  /// Lets designer serialization rebuild a style through its parameterless constructor; property
  /// values are written separately.
  /// </summary>
  class CalendarViewBarStyleConverter : TypeConverter
  {
    public CalendarViewBarStyleConverter() : base() {}
    
    public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destType) 
    {
      if (destType == typeof(InstanceDescriptor))
        return true;
        
      return base.CanConvertTo(context, destType);
    }

    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
    {
      if (destType == typeof(InstanceDescriptor))
      {
        System.Reflection.ConstructorInfo ci = 
          value.GetType().GetConstructor(new System.Type[]{});
        return new InstanceDescriptor(ci, null, false);
      }
  
      return base.ConvertTo(context, culture, value, destType);
    }    
  }
}
