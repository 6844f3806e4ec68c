using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.IO;
using System.Xml;
using System.CodeDom;

namespace ILOG.Views.Internal {
  /// <summary>
  /// Converts a collection of objects to/from a Html string
  /// </summary>
    public class HtmlTextCollectionConverter : TypeConverter {

    /// <summary>
    /// Returns true if the type can be converted from a string.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context,
                                        Type sourceType) {
      if (sourceType == typeof(string))
        return true;
      return base.CanConvertFrom(context, sourceType);
    }

    /// <summary>
    /// Returns true if the type can be converted to a string.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context,
                                      Type destinationType) {
      if (destinationType == typeof(string))
        return true;
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts a HTML string to a collection of objects
    ///  the reverse transformation of
    /// <seealso cref="PropertyDescriptorUtil.WriteCollection" />
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context,
                                       CultureInfo culture, object value) {
      if (value is string) {
        // The collection is rebuilt from context.Instance and its property name, so a context with
        // both set is required.
        if (context == null)
          throw new ArgumentNullException("context cannot be null");
        StringReader str = new StringReader((string)value);
        XmlTextReader reader = new XmlTextReader(str);
        // No resolver, so the parser never fetches external entities or DTDs referenced by the
        // markup.
        reader.XmlResolver = null;
        object c = null;
        try {
          // Only the first level of items is restored, each item's attributes becoming property
          // values.
          c = PropertyDescriptorUtil.ParseCollection(reader, context.Instance, context.PropertyDescriptor.Name);
        } finally {
          reader.Close();
        }
        return c;
      }
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts a collection of objects to a string
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context,
                                     CultureInfo culture, object value,
                                     Type destinationType) {
      if (destinationType == typeof(string)) {
        if (context == null)
          throw new ArgumentNullException("context cannot be null");
        // value is ignored; the collection is read again from context.Instance through its
        // property descriptor.
        StringWriter str = new StringWriter();
        HtmlTextWriter writer = new HtmlTextWriter(str);
        try {
          PropertyDescriptorUtil.WriteCollection(writer, context.Instance, context.PropertyDescriptor.Name);
        } finally {
          writer.Close();
        }
        // Read after Close so the writer has flushed everything into the StringWriter.
        return str.ToString();
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
