/*
 * Lets the property grid and designer serialization handle SimpleActivity values. A value turns
 * into a string through its ID, and into an InstanceDescriptor that rebuilds it through its public
 * parameterless constructor. Any incoming string converts back to null, so text never yields an
 * activity.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace ILOG.Views.Gantt.Data
{
  class SimpleActivityTypeConverter : TypeConverter
  {
    public SimpleActivityTypeConverter()
    {
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context,
					Type sourceType)
    {
      if (sourceType == typeof(string))
      {
	return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }
    public override object ConvertFrom(ITypeDescriptorContext context,
				       CultureInfo culture, object value)
    {
      if (value is string)
      {
	return null;
      }
      return base.ConvertFrom(context, culture, value);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context,
				      Type destType)
    {
      if (destType == typeof(InstanceDescriptor))
      {
	return true;
      }
      if (destType == typeof(string))
      {
	return true;
      }
      return base.CanConvertTo(context, destType);
    }
    public override object ConvertTo(ITypeDescriptorContext context,
				     CultureInfo culture,
				     object value,
				     Type destType)
    {
      if (destType == typeof(InstanceDescriptor))
      {
	// Transform the object to an instance descriptor
	ConstructorInfo c = value.GetType().GetConstructor(new Type[0]);
	// Passing false as the last argument marks the descriptor as incomplete, so the serializer
	// also writes the object's properties after constructing it.
	return new InstanceDescriptor(c, null, false);
      }
      if (destType == typeof(string))
      {
	// Transform the object to a string
	return (value as SimpleActivity).ID;
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
