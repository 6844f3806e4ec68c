using System;
using System.Drawing;

namespace ILOG.Views.Internal.Drawing
{

  /// <summary>
  /// A class that provides the data for a color selection dialog box.
  /// </summary>
  public class ColorSelectionModel
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ILOG.Views.Internal.Drawing.ColorSelectionModel"/> class with default properties (the color is
    /// black).
    /// </summary>
    public ColorSelectionModel() : this(GenericColor.FromColor(System.Drawing.Color.Black))
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="ILOG.Views.Internal.Drawing.ColorSelectionModel"/> class with a given color.
    /// </summary>
    /// <param name="color">An initial color</param>
    public ColorSelectionModel(GenericColor color)
    {
      _color = color;
    }

    /// <summary>
    /// Fires when the color has changed.
    /// </summary>
    public event EventHandler ColorChanged;

    /// <summary>
    /// Gets/sets the selected color.
    /// </summary>
    /// <value>The color.</value>
    public GenericColor Color
    {
      get
      {
	return _color;
      }
      set
      {
	// Assigning a color equal to the current one raises no ColorChanged, so handlers run only on
	// an actual change.
	if (!_color.Equals(value))
	  {
	    _color = value;
	    OnColorChanged();
	  }
      }
    }

    /// <summary>
    /// Indicates that the color has changed.
    /// </summary>
    public void OnColorChanged()
    {
      if (ColorChanged != null)
	{
	  // Handlers receive null as the event arguments, not EventArgs.Empty, so they must not read
	  // from e.
	  ColorChanged(this, null);
	}
    }
    
    private GenericColor _color; // ExcludeFromDocumentation
  }

}
