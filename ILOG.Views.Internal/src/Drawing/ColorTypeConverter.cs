using System;
using System.ComponentModel;
using System.Globalization;
using System.Security.Permissions;

namespace ILOG.Views.Internal.Drawing
{
  /// <summary>
  /// A base class for converters that convert a value from and to a <see cref="System.String"/>.
  /// </summary>
  public abstract class StringTypeConverter : TypeConverter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="StringTypeConverter"/> class.
    /// </summary>
    protected StringTypeConverter()
    {}

    /// <summary>
    /// Returns true if this converter can convert a value of type sourceType.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="sourceType"></param>
    /// <returns></returns>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
    {
      // Strings are always accepted; every other source type is left to the base TypeConverter
      // rules.
      if (sourceType == typeof(string)) 
	{
	  return true;
	}
      else
	{
	  return base.CanConvertFrom(context, sourceType);
	}
    }

    /// <summary>
    /// Converts a value to the given destination type.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value">The object to convert</param>
    /// <param name="destinationType">The type to convert to</param>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      // The culture is ignored, and the text is whatever the value's own ToString returns. Reading
      // it back relies on the matching Parse method accepting that form.
      if (destinationType == typeof(string))
	{
	  return value.ToString();
	}
      else
	{
	  return base.ConvertTo(context, culture, value, destinationType);
	}
    }
  }

  /// <summary>
  /// A class that converts an HSL color from and to a <see cref="System.String"/>.
  /// </summary>
  public class HSLColorConverter : StringTypeConverter
  {
    /// <summary>
    /// Converts an object to an HSLColor.
    /// </summary>
    /// <param name="value">The object to convert</param>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
    {
      // The culture argument is not passed on to Parse.
      string s = value as string;

      if (s != null)
	{
	  return HSLColor.Parse(s);
	}
      else
	{
	  // A non-string value goes to the base ConvertFrom, which throws NotSupportedException for
	  // types it cannot handle.
	  return base.ConvertFrom(context, culture, value);
	}
    }

  }

  /// <summary>
  /// A class that converts an HSB color from and to a <see cref="System.String"/>.
  /// </summary>
  public class HSBColorConverter : StringTypeConverter
  {
    /// <summary>
    /// Converts an object to an HSBColor.
    /// </summary>
    /// <param name="value">The object to convert</param>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      string s = value as string;

      if (s != null)
	{
	  return HSBColor.Parse(s);
	}
      else
	{
	  return base.ConvertFrom(context, culture, value);
	}
    }
  }

  /// <summary>
  /// A class that converts a GenericColor from and to a <see cref="System.String"/>.
  /// </summary>
  public class GenericColorConverter : StringTypeConverter
  {
    /// <summary>
    /// Converts an object to a GenericColor.
    /// </summary>
    /// <param name="value">The object to convert</param>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      string s = value as string;

      if (s != null)
	{
	  return GenericColor.Parse(s);
	}
      else
	{
	  return base.ConvertFrom(context, culture, value);
	}
    }
  }

}
