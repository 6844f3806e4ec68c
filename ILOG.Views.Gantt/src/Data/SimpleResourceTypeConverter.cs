/*
 * Lets the property grid and designer serialization handle SimpleResource values. Going out, a
 * resource becomes its ID string or an InstanceDescriptor for its parameterless constructor.
 * Coming in, an ID string resolves to a resource only when the edited object is a
 * SimpleReservation, by looking it up in that reservation's model.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace ILOG.Views.Gantt.Data
{
  class SimpleResourceTypeConverter : TypeConverter
  {
    public SimpleResourceTypeConverter()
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
      // Resolving a string needs the reservation being edited, since its GanttModel is the only
      // place to look up the ID; otherwise conversion falls to the base class.
      if (value is string &&
	  context != null && context.Instance != null &&
	  context.Instance is SimpleReservation)
      {
	IGanttModel model = 
	  (context.Instance as SimpleReservation).GanttModel;
	return model.FindResource(value as string);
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
	// also writes the object's properties.
	return new InstanceDescriptor(c, null, false);
      }
      if (destType == typeof(string))
      {
	// Transform the object to a string
	return (value as SimpleResource).ID;
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
