/*
 * Lets designers describe an activity bar style as a call to its type's public parameterless
 * constructor.
 */
namespace ILOG.Views.Gantt.Windows.Forms.Design {
  using System;
  using System.Globalization;
  using System.ComponentModel;
  using System.Reflection;
  using System.ComponentModel.Design.Serialization;

  internal class ActivityBarStyleConverter : TypeConverter {

    public ActivityBarStyleConverter() {}

    public override bool CanConvertTo(
      ITypeDescriptorContext context,
      Type destType) {

      if (destType == typeof(InstanceDescriptor)) {
        return true;
      }
      return base.CanConvertTo(context, destType);
    }

    public override object ConvertTo(
      ITypeDescriptorContext context,
      CultureInfo culture,
      object value,
      Type destType) {

      if (destType == typeof(InstanceDescriptor)) {
        ConstructorInfo ci = value.GetType().GetConstructor(
          new Type[]{});
        // The descriptor takes no arguments and passes isComplete false, so it does not fully
        // describe the instance and the style's other properties must be serialized separately.
        return new InstanceDescriptor(ci, null, false);
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  } // ActivityBarStyleConverter
}
