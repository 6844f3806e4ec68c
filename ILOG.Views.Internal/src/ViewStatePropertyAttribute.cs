using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Web.UI;

namespace ILOG.Views.Internal {
  /// <summary>
  ///  The <see cref="ViewStatePropertyAttribute" /> is used to mark a property
  ///  being saved/restored from view state.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
    [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class ViewStatePropertyAttribute : Attribute {

    /// <summary>
    /// Single-element filter passed to TypeDescriptor.GetProperties, so only properties marked with
    /// this attribute are returned; Match accepts any instance, so converter and type names do not
    /// narrow the filter.
    /// </summary>
    private static Attribute[] Attrs = new Attribute[] {
      new ViewStatePropertyAttribute()
    };

    private string _converterTypeName  ;
    private string _typeName;
    /// <summary>
    ///  Initializes a new instance of the <see cref="ViewStatePropertyAttribute" />.
    /// </summary>
    public ViewStatePropertyAttribute() {
      _converterTypeName = "";
      _typeName = "";
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="ViewStatePropertyAttribute" />
    ///  with the specified converter/type names.
    /// </summary>
    public ViewStatePropertyAttribute(string converterTypeName, string typeName) {
      // Names given as strings are kept as is, so they resolve with the same case-sensitive
      // lookup as the assembly-qualified names of the Type overloads.
      _converterTypeName    = converterTypeName;
      _typeName = typeName;
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="ViewStatePropertyAttribute" />
    ///  with the specified converter/type classes.
    /// </summary>
    public ViewStatePropertyAttribute(Type converterType, Type type) {
      // Throws NullReferenceException if either type is null.
      _converterTypeName = converterType.AssemblyQualifiedName;
      _typeName = type.AssemblyQualifiedName;
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="ViewStatePropertyAttribute" />
    ///  with the specified converter type name and type class.
    /// </summary>
    public ViewStatePropertyAttribute(string converterTypeName, Type type) {
      _converterTypeName    = converterTypeName;
      _typeName = type.AssemblyQualifiedName;
    }

    /// <summary>
    ///  True if the two objects are equal.
    /// </summary>
    public override bool Equals(object obj) {
      ViewStatePropertyAttribute attr = obj as ViewStatePropertyAttribute;
      if (attr == null)
        return false;
      // Equality compares only the two names; Match, not Equals, is what lets any marked property
      // pass the descriptor filter.
      return attr.ConverterTypeName == ConverterTypeName && attr.TypeName == TypeName;
    }

    /// <summary>
    /// Hash code.
    /// </summary>
    public override int GetHashCode() {
      // Uses the remainder of the two hash codes; a TypeName hash of zero throws
      // DivideByZeroException, and equal attributes still give equal results.
      return ConverterTypeName.GetHashCode() % TypeName.GetHashCode();
    }

    /// <summary>
    /// True if the object is a ViewStatePropertyAttribute.
    /// </summary>
    public override bool Match(object obj) {
      // Every ViewStatePropertyAttribute matches regardless of its names, which makes Attrs select
      // all marked properties.
      ViewStatePropertyAttribute attr = obj as ViewStatePropertyAttribute;
      if (attr == null)
        return false;
      return true;
    }

    /// <summary>
    ///  The type to convert, used as a TypeConverter filter.
    /// </summary>
    public string ConverterTypeName {
      get { return _converterTypeName; }
    }

    /// <summary>
    ///  The view state type, used as a TypeConverter filter.
    /// </summary>
    public string TypeName {
      get { return _typeName; }
    }

    /// <summary>
    ///  Create a object based on the type converter name.
    /// </summary>
    private TypeConverter CreateTypeConverter() {
      // Returns null when the name cannot be resolved or the type has no public parameterless
      // constructor; callers on the Content path turn that null into a TypeLoadException, others
      // skip conversion.
      Type converterType = Type.GetType(ConverterTypeName);
      if (converterType != null) {
        ConstructorInfo cInfo = converterType.GetConstructor(Type.EmptyTypes);
        if (cInfo != null)
          return (TypeConverter)cInfo.Invoke(null) ;

      }
      return null;
    }

    /// <summary>
    ///  Save any properties from the object into the view state dictionary.
    /// </summary>
    public static void SaveViewState(object component, IDictionary viewState,
                                     ICollection pds) {
      // Each property either writes its entry under pd.Name or removes it, so stale values from an
      // earlier save do not survive in the dictionary.
      foreach (PropertyDescriptor pd in pds) {
        // No DesignerSerializationVisibility can be found for ReadOnly properties
        DesignerSerializationVisibilityAttribute dsv =
          (DesignerSerializationVisibilityAttribute)
          pd.Attributes[typeof(DesignerSerializationVisibilityAttribute)];
        // Hidden properties are skipped, and read-only ones only pass when marked Content, since
        // their value can only be restored by filling the existing object.
        if ((dsv != null && dsv.Visibility == DesignerSerializationVisibility.Hidden)
            || (pd.IsReadOnly
                && (dsv == null
                    || dsv.Visibility != DesignerSerializationVisibility.Content))) {
          continue;
        }

        // A value that should not be serialized is removed rather than left in place, so a later
        // load does not restore an outdated value.
        if (pd.ShouldSerializeValue(component)) {
          object value = pd.GetValue(component);
          ViewStatePropertyAttribute vs =
            pd.Attributes[typeof(ViewStatePropertyAttribute)] as
            ViewStatePropertyAttribute;
          if (dsv != null
              && dsv.Visibility == DesignerSerializationVisibility.Content) {
            // Content properties with a converter must convert; failure to create or apply the
            // converter throws instead of silently saving the raw object.
            if (vs != null && vs.ConverterTypeName.Length > 0) {
              TypeConverter tc = vs.CreateTypeConverter();
              if (tc != null) {
                // make up an Instance we can use for this property
                ITypeDescriptorContext context = new ViewStateDescriptorContext(component,pd);
                Type t = Type.GetType(vs.TypeName);
                if (tc.CanConvertTo(context, t)) {
                  value = tc.ConvertTo(context, CultureInfo.InvariantCulture, value, t);
                } else {
                  throw new InvalidOperationException("Cannot convert a "
                                                      + value.GetType().Name
                                                      + " to a "
                                                      + t.Name);
                }
              } else {
                throw new TypeLoadException("Cannot create TypeConverter : "
                                            + vs.ConverterTypeName);
              }
            } else {
              // Content properties without a converter are saved recursively as a nested Hashtable
              // of all their serializable properties; an empty table is stored as null and so
              // removed.
              Hashtable ht = new Hashtable();
              SaveViewState(value, ht, TypeDescriptor.GetProperties(value));
              value = (ht.Count > 0) ? ht : null;
            }
          } else {
             // For ordinary properties conversion is optional; when it cannot be done the raw
             // value is stored.
             if (vs != null && vs.ConverterTypeName.Length > 0) {
              TypeConverter tc = vs.CreateTypeConverter();
              if (tc != null) {
                // make up an Instance we can use for this property
                ITypeDescriptorContext context = new ViewStateDescriptorContext(component,pd);
                Type t = Type.GetType(vs.TypeName);
                if (tc.CanConvertTo(context, t)) {
                  value = tc.ConvertTo(context, CultureInfo.InvariantCulture, value, t);
                }
              }
            }
          }

          if (value != null) {
            viewState[pd.Name] = value;
          } else {
            viewState.Remove(pd.Name);
          }
        } else {
          viewState.Remove(pd.Name);
        }
      }
    }

    /// <summary>
    ///  A helper method that returns the description of the property/event on the given
    ///  component.
    /// </summary>
    public static IDictionary GetViewStateProperties(object component) {
      // Keyed by property name; a later descriptor with the same name replaces the earlier one.
      PropertyDescriptorCollection pds =
        TypeDescriptor.GetProperties(component, Attrs);
      Hashtable ht = new Hashtable(pds.Count);
      foreach (PropertyDescriptor pd in pds) {
        ht[pd.Name] = pd   ;
      }
      return ht;
    }

    /// <summary>
    ///  Load the set properties from the view state dictionary into a component using the
    ///  specified descriptor.  This will handle both public and non-public properties.
    /// </summary>
    private static void LoadViewState(object component, IDictionary viewState,
                                      Attribute[] attrs) {
      PropertyDescriptorCollection pds = TypeDescriptor.GetProperties(component, attrs)  ;
      // Sorting by name gives a fixed restore order, so properties that depend on each other are
      // set in the same sequence on every load.
      pds = pds.Sort();

      foreach (PropertyDescriptor pd in pds) {
         // Missing or null entries leave the current property value untouched.
         object value = viewState[pd.Name];
        if (value == null) {
          continue;
        }
        // No DesignerSerializationVisibility can be found for ReadOnly properties
        DesignerSerializationVisibilityAttribute dsv =
          (DesignerSerializationVisibilityAttribute)
          pd.Attributes[typeof(DesignerSerializationVisibilityAttribute)];
        if ((dsv != null && dsv.Visibility == DesignerSerializationVisibility.Hidden)
            || (pd.IsReadOnly
                && (dsv == null
                    || dsv.Visibility != DesignerSerializationVisibility.Content))) {
          continue;
        }
        ViewStatePropertyAttribute vs =
          pd.Attributes[typeof(ViewStatePropertyAttribute)] as
          ViewStatePropertyAttribute;
        if (dsv != null && dsv.Visibility == DesignerSerializationVisibility.Content) {
          if (vs != null && vs.ConverterTypeName.Length > 0) {
            TypeConverter tc = vs.CreateTypeConverter();
            if (tc != null) {
              // make up an Instance we can use for this property
              ITypeDescriptorContext context =
                new ViewStateDescriptorContext(component, pd);
              Type t = Type.GetType(vs.TypeName);
              // CanConvertFrom is asked about vs.TypeName, the stored type, matching the ConvertTo
              // direction used on save.
              if (tc.CanConvertFrom(context, t)) {
                value = tc.ConvertFrom(context, CultureInfo.InvariantCulture, value);
              } else {
                throw new InvalidOperationException("Cannot convert a "
                                                    + value.GetType().Name
                                                    + " to a "
                                                    + t.Name);
              }

              if (value != null) {
                // The converted value must be exactly the property type; a derived type is
                // rejected too.
                if (value.GetType() != pd.PropertyType) {
                  throw new InvalidCastException("Bad type ("
                                                 + value.GetType()
                                                 + ") for property "
                                                 + pd.Name);
                }
                if (!pd.IsReadOnly) {
                  pd.SetValue(component, value);
                } else {
                  // Can not call SetValue on a readOnly property
                  // Instead, need to access all ChildProperties of the collection (one
                  // more level of reflection) and call SetValue for each of these
                  // ChildProperties.
                  object o = pd.GetValue(component);
                  // Read-only lists are refilled in place: cleared, then every converted item is
                  // added, which assumes the converted value is also an IList.
                  if (o is IList) {
                    IList lo = (IList)o;
                    IList li = (IList)value;
                    lo.Clear();
                    foreach (object oi in li) {
                      lo.Add(oi);
                    }
                  } else {
                    // Other read-only objects get each writable child property copied from the
                    // converted value in name order.
                    foreach (PropertyDescriptor cpd in
                               TypeDescriptor.GetProperties(o).Sort()) {
                      if (cpd.IsReadOnly) {
                        continue;
                      }
                      cpd.SetValue(o, cpd.GetValue(value));
                    }
                  }
                }

              }
            } else {
              throw new TypeLoadException("Cannot create TypeConverter : "
                                          + vs.ConverterTypeName);
            }
          } else {
            // Nested entries were saved as a Hashtable; a null attrs restores all properties of
            // the child, not only marked ones.
            Hashtable ht = value as Hashtable;
            LoadViewState(pd.GetValue(component), ht, null);
            continue;
          }
        } else {
          if (vs != null && vs.ConverterTypeName.Length > 0) {
            TypeConverter tc = vs.CreateTypeConverter();
            if (tc != null) {
              // make up an Instance we can use for this property
              ITypeDescriptorContext context = new ViewStateDescriptorContext(component, pd);
              Type t = Type.GetType(vs.TypeName);
              if (tc.CanConvertFrom(context, t)) {
                value = tc.ConvertFrom(context, CultureInfo.InvariantCulture, value);
              }
            }
          }
          if (value != null) {
            // Failures setting an ordinary property are swallowed so one bad entry does not stop
            // the rest from loading.
            try {
              pd.SetValue(component, value);
            } catch (Exception) {
              continue;
            }
          }
        }
      }
    }

    /// <summary>
    ///  Load the set properties from the view state dictionary into a component using the
    ///  specified descriptor.  This only handles public properties.
    /// </summary>
    public static void LoadViewState(object component, IDictionary viewState)  {
      // The public entry point only restores properties marked with this attribute.
      LoadViewState(component, viewState, Attrs);
    }
    /// <summary>
    /// Minimal context supplying only the owning instance and its property descriptor; it has no
    /// container and provides no services, so converters must not rely on them.
    /// </summary>
    internal class ViewStateDescriptorContext : ITypeDescriptorContext {
      private object _instance;
      private PropertyDescriptor _pd;
      public ViewStateDescriptorContext(object instance, PropertyDescriptor pd) {
        _instance = instance;
        _pd       = pd;
      }
      #region ITypeDescriptorContext implementation
      public System.ComponentModel.IContainer Container {
        get { return null; }
      }

      // OnComponentChanged : Do nothing
      public void OnComponentChanged() {
      }

      // OnComponentChanging : Do nothing and return false
      public bool OnComponentChanging() {
        // Returning false reports that the change may not proceed; the return value is not checked
        // in this file.
        return false;
      }

      public object Instance {
        get { return _instance; }
      }

      public System.ComponentModel.PropertyDescriptor PropertyDescriptor
      {
        get { return _pd; }
      }

      #endregion ITypeDescriptorContext implementation

      #region IServiceProvider implementation
      public object GetService(Type type) {
        return null;
      }
      #endregion
    }
  }
}
