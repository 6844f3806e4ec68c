using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Web.UI;
using System.Web;

namespace ILOG.Views.Internal {
  /// <summary>
  /// Helper methods that allow to parse/write property descriptors to string
  /// Those methods are usefull when for example you are implementing a custom
  /// designer that has collection editors.
  ///
  /// For example, in a GridDesigner, the grid editor unwrap the GridColumnCollection
  /// class and call this helper class to convert back and from HTML code
  /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class PropertyDescriptorUtil {
    /// <summary>
    /// Avoid instantiation of this class.
    /// </summary>
    private PropertyDescriptorUtil() {
    }

    /// <summary>
    /// Convert a property to a string, used to encode the property properly in the HTML code
    /// </summary>
    private static string ConvertToString(object value, PropertyDescriptor pd) {
      string s = value as string;
      if (s == null) {
        // try to use an existing converter on the value
        TypeConverter tc = pd.Converter;
        if (tc != null && tc.CanConvertTo(typeof(string)))
          s = tc.ConvertToInvariantString(value);
        if (s == null)
          s = value.ToString();
      }
      return s;
    }

    /// <summary>
    /// Convert back from a string to a value
    /// </summary>
    private static object ConvertFromString(PropertyDescriptor pd, string value) {
      // Strings skip the converter so no conversion can alter the decoded text.
      if (pd.PropertyType == typeof(string)) { // Do not use converter with strings
        return value;
      } else {
        TypeConverter tc = pd.Converter;
        object ret = null;
        if(tc != null && tc.CanConvertFrom(typeof(string))) {
          ret = tc.ConvertFromInvariantString(value);
        }
        // When the converter is missing or gives null, a public static Parse(string,
        // IFormatProvider) is tried with the invariant culture.
        if (ret == null) {
          // fallback on some standard Formatter
          Type [] tb = new Type [] { typeof(string), typeof(IFormatProvider) };
          MethodInfo m = pd.PropertyType.GetMethod("Parse", tb);
          if (m != null) {
            ret = m.Invoke
              (null, new object [] { value, CultureInfo.InvariantCulture } );
          }
        }
        return ret;
      }
    }

    /// <summary>
    /// Set back a property value given the property name and string value
    /// Using the PropertyDescriptor converter
    /// </summary>
    private static void SetPropertyValue(object component, string property,
                                         string value) {
      // A name like "Font-Bold" sets Bold on the object returned by the Font property; each dash
      // goes one level deeper.
      int pos = property.IndexOf('-');
      if (pos != -1) {
        string objectName = property.Substring(0, pos);
        string propertyName = property.Substring(pos+1);

        PropertyDescriptor p = TypeDescriptor.GetProperties(component)[objectName];
        if (p == null)
          throw new System.MissingMemberException(component.GetType().FullName,
                                                  objectName);

        component = p.GetValue(component);
        SetPropertyValue(component, propertyName, value);
      } else {
        PropertyDescriptor pd = TypeDescriptor.GetProperties(component)[property];
        // Unknown or read-only properties are ignored without error.
        if (pd != null && ! pd.IsReadOnly) {
          // Reverses the HtmlEncode applied in InternalWriteProperty.
          value = HttpUtility.HtmlDecode(value);
          object val = ConvertFromString(pd, value);

          // Try default parser
          if (val != null) {
            pd.SetValue(component, val);
          }
        }
      }
    }

    /// <summary>
    /// Helper method that constructs a collection of sub components
    /// given an XML stream and a property descriptor
    /// </summary>
    private static IList InternalParseCollection(XmlReader reader, PropertyDescriptor pd){
      if (! (typeof(IList)).IsAssignableFrom(pd.PropertyType))
        throw new System.InvalidCastException("Cannot Parse a type that doesn't implement IList !");
      //
      object o = pd.PropertyType.InvokeMember ( "Create"
                                                , BindingFlags.CreateInstance |
                                                  BindingFlags.Public |
                                                  BindingFlags.NonPublic |
                                                  BindingFlags.Instance
                                                , null                       // Binder
                                                , null                       // Target
                                                , new object[0]              // Args
                                                );
      if (o== null)
        throw new System.MemberAccessException("No default constructor for " + pd.PropertyType.Name);
      IList ret = o as IList;
      reader.MoveToContent();
      // The first content node must be named after the property, matching the WriteFullBeginTag on
      // write.
      if (reader.Name != pd.Name)
        throw new XmlException("Property name mismatch", null);;
      // Every element read after the root becomes one item; nesting is not followed, so only the
      // first level is rebuilt.
      while (reader.Read()) {
        XmlNodeType t = reader.NodeType;
        switch (t) {
          case XmlNodeType.Element:{
            // Create a collection item
            string typeName = reader.GetAttribute("TypeName");
            Type type = Type.GetType(typeName);
            if (type == null ) {
              throw new TypeLoadException("Cannot load " + typeName);
            }
            object c = type.InvokeMember("Create"
                                         , BindingFlags.CreateInstance |
                                           BindingFlags.Public |
                                           BindingFlags.NonPublic |
                                           BindingFlags.Instance
                                         , null                 // Binder
                                         , null                 // Target
                                         , new object[0]        // Args
                                         );
            if (c == null )
              throw new System.MemberAccessException("No default constructor for " + type.Name);
            // Set each property descriptor
            if (reader.HasAttributes) {
              // The loop moves to the next attribute before the first body runs, so the first
              // attribute, TypeName, is never passed to SetPropertyValue.
              for (reader.MoveToFirstAttribute (); reader.MoveToNextAttribute (); ) {
                SetPropertyValue(c, reader.Name, reader.Value);
              }
            }
            // Add the sub component
            ret.Add(c);
            break;
          }
        } // End switch
      }
      return ret;
    }

    /// <summary>
    /// Given a type, return its name
    /// </summary>
    private static string GetTypeName(Type type) {
      // Keeps text up to the second comma: "N.T, Asm, Version=…" becomes "N.T, Asm", enough for
      // Type.GetType to load by simple assembly name.
      string name = type.AssemblyQualifiedName;
      int commaIndex = name.IndexOf(',');
      // Second comma index.
      commaIndex = name.IndexOf(',',commaIndex+1);
      return name.Substring(0,commaIndex);
    }

    private static void InternalWriteProperty(HtmlTextWriter writer,
                                              Object component,
                                              PropertyDescriptor pd,
                                              string prefix) {
      DesignerSerializationVisibilityAttribute dsv =
        (DesignerSerializationVisibilityAttribute)
        pd.Attributes[typeof(DesignerSerializationVisibilityAttribute)];
      // Unlike the view state path, read-only properties are written too; SetPropertyValue later
      // skips them on read.
      if (dsv != null && dsv.Visibility == DesignerSerializationVisibility.Hidden)
        return;

      if (pd.ShouldSerializeValue(component)) {
        object value = pd.GetValue(component);
        if (value != null) {
          if (dsv != null && dsv.Visibility == DesignerSerializationVisibility.Content) {
            if (value is ICollection) {
              writer.WriteFullBeginTag(pd.Name);
              foreach (object o in (ICollection)value) {
                writer.WriteBeginTag("Item");
                // The TypeName attribute is written first, so parsing can skip it as the first
                // attribute.
                writer.WriteAttribute("TypeName", PropertyDescriptorUtil.GetTypeName(o.GetType()));
                PropertyDescriptorCollection pdcol = TypeDescriptor.GetProperties(o);
                foreach (PropertyDescriptor apd in pdcol) {
                  InternalWriteProperty(writer, o, apd, prefix);
                }
                writer.Write(" />");
              }
              writer.WriteEndTag(pd.Name);
            } else {
              PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value);
              foreach (PropertyDescriptor apd in pdc) {
                // Nested non-collection values are flattened with the parent property name as
                // prefix, giving names like "Font-Bold" that SetPropertyValue splits again; only
                // one level of prefix survives.
                InternalWriteProperty(writer, value, apd, pd.Name);
              }
            }
          } else {
            string val = ConvertToString(value, pd);
            // Values are HTML-encoded so quotes and angle brackets cannot break the attribute.
            val = HttpUtility.HtmlEncode(val);
            string name = pd.Name;
            if (prefix != null )
              name = prefix + '-' + name;
            writer.WriteAttribute(name, val);
          }
        } // End if
      } // End if
    }

    /// <summary>
    /// Writes a collection of properties (passed as an argument) to an HTML stream
    /// This is useful when for example implementing a designer that needs internal collection
    /// property editors (like the grid column collection)
    /// <seealso cref="ParseCollection"/>
    /// </summary>
    public static void WriteCollection(HtmlTextWriter writer, Object component,
                                       string propertyName) {
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(component);
      PropertyDescriptor pd = pdc[propertyName];
      InternalWriteProperty(writer, component, pd, null);
    }

    /// <summary>
    /// Construct a collection of values given an XML stream.  This will only construct
    /// the first level of the collection -- subelements will not ever be done.
    /// Couple of exceptions :
    ///   MemberAccessException : when the object doesn't have a default constructor
    ///   InvalidCastException: when calling InternalParseCollection to NON Collection type
    ///   TypeLoadException: when the type of a collection item cannot be loaded
    /// <seealso cref="WriteCollection"/>
    /// </summary>
    public static object ParseCollection(XmlReader reader, Object component,
                                         string propertyName) {
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(component);
      PropertyDescriptor pd = pdc[propertyName];
      return PropertyDescriptorUtil.InternalParseCollection(reader, pd);
    }


    /// <summary>
    /// Method that determines if property is read-only
    /// If not read-only, it tries to call "IsReadOnly" method in the class
    /// This is usefull when properties are changing read-only "status" through
    /// the different instances.
    /// </summary>
    public static bool IsPropertyReadOnly(PropertyDescriptor pd, object obj)     {
      if (pd.IsReadOnly)
        return true;
      else {
        // Looks for a parameterless method named "Is" + property + "ReadOnly", e.g.
        // IsWidthReadOnly, public or not, which must return bool.
        MethodInfo m = obj.GetType().GetMethod("Is" + pd.Name + "ReadOnly",
                                               BindingFlags.Instance |
                                               BindingFlags.NonPublic |
                                               BindingFlags.Public,
                                               null,
                                               new Type[0],
                                               null
                                               );
        if (m != null)
          return (bool)m.Invoke(obj, new object [0]);
        else
          return false;
      }
    }
  }
}
