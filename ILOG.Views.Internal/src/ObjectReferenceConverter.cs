using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Windows.Forms;
using System.CodeDom;
using System.Web.UI;
using ILOG.Views;

namespace ILOG.Views.Internal {
  /// <summary>
  /// Converter that allows for picking an object to connect to from a combo box,
  /// based on the Container for this component.
  /// </summary>
  public abstract class ObjectReferenceConverter : TypeConverter {

    /// <summary>
    /// Determine if a string can be converted to a value
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
      if (sourceType == typeof(string))
        return true;
      else
        return false;
    }

    /// <summary>
    /// Convert a string to a value
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      // A null input yields an empty string rather than null, so a cleared reference is stored as
      // empty.
      if (value == null)
        return string.Empty;
      else if (value.GetType() == typeof(string))
        return (string)value;
      else
        throw GetConvertFromException(value);
    }

    /// <summary>
    /// Determine if a reference is valid, this instance is called by reference referencers when checking
    /// requirements of their reference.  This instance just compares against the Reference Type.
    ///
    /// A reference would be considered valid if it could actually be traversed to by the reference
    /// started from some obect in the tree.
    /// </summary>
    protected virtual bool IsAValidReference(object reference) {
      // Returns false when the subclass gives no type, so the picker then lists nothing.
      Type t = GetComponentType();
      if (t != null) {
        return t.IsAssignableFrom(reference.GetType());
      }
      return false;
    }

    /// <summary>
    /// Get standard values for this converter,
    /// iterate throught the components in the containter and find
    /// any that are of the correct reference type and put them in the list
    /// </summary>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context){
      object[] components = null;
      if (context != null) {
        ArrayList componentArray = new ArrayList();
        IContainer cont = context.Container;
        if (cont != null) {
          ComponentCollection e = cont.Components;
          foreach(IComponent component in e) {
            if (IsAValidReference(component)) {
              // Components whose Modifiers is Public are left out of the list; those without a
              // Modifiers property are kept.
              PropertyDescriptor mods = TypeDescriptor.GetProperties(component)["Modifiers"];
              if (mods != null) {
                MemberAttributes mdata = (MemberAttributes)mods.GetValue(component);
                if (((mdata & MemberAttributes.AccessMask) == MemberAttributes.Public))
                  continue;
              }

              ISite site = component.Site;
              if (site != null){
                String compName = site.Name;
                if (compName != null) {
                  componentArray.Add(compName);
                }
              }
            }
          }
        }
        // With a null context the collection is built from a null array; otherwise names are
        // sorted with the default comparer.
        components = componentArray.ToArray();
        Array.Sort(components, System.Collections.Comparer.Default);
      }

      return new StandardValuesCollection(components);
    }

    /// <summary>
    /// Determine if gsv is exclusive
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      // Not exclusive, so a name not in the list can still be typed in.
      return false;
    }

    /// <summary>
    /// Determine if gsv is supported
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    /// <summary>
    /// This method is what you have to override, get our component typpe.
    /// </summary>
    protected abstract Type GetComponentType();
  }
}
