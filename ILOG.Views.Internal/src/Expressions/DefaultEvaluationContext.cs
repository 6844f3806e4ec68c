using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace ILOG.Views.Internal.Expressions
{
  /// <summary>
  /// A class
  /// which implements
  /// the interface 
  /// <see cref="ILOG.Views.Internal.Expressions.IEvaluationContext"/>.
  /// </summary>
  public class DefaultEvaluationContext : IEvaluationContext,
                                          ITypeDescriptorContext
  {
    /// <summary>
    /// Initializes a new instance of <see cref="DefaultEvaluationContext"/>.
    /// </summary>
    public DefaultEvaluationContext()
    {}

    /// <summary>
    /// Adds or sets the value associated to the global variable.
    /// </summary>
    /// <param name="variable">The global variable name.</param>
    /// <param name="value">The value associated to the global
    /// variable.</param>
    public void AddGlobalVariable(string variable, object value)
    {
      // Adds the variable or silently replaces an existing one; a null name throws from Hashtable.
      _variables[variable] = value;
    }

    /// <summary>
    /// Removes the global variable.
    /// </summary>
    /// <param name="variable">The global variable name.</param>
    public void RemoveGlobalVariable(string variable)
    {
      // Removing an unknown name does nothing.
      _variables.Remove(variable);
    }

    /// <summary>
    /// Returns the global variable names.
    /// </summary>
    /// <ExcludeFromDocumentation/>
    /// <returns>An array that contains the global variable names currently known in the contexct.</returns>
    public string[] GetGlobalVariables()
    {
      // This is a snapshot in Hashtable order, which is unspecified, and later changes do not
      // affect it.
      string[] result = new string[_variables.Count];
      _variables.Keys.CopyTo(result, 0);
      return result;
    }

    /// <summary>
    /// Accesses the object that provides locale information.
    /// </summary>
    /// <value>The object that provides locale information.</value>
    public IFormatProvider FormatInfo
    {
      get
      {
	return _formatInfo;
      }
      set
      {
	_formatInfo = value;
      }
    }

    /// <summary>
    /// Returns the format provider associated with the object.
    /// </summary>
    /// <param name="value">The object.</param>
    /// <returns>The format info associated with the object.</returns>
    /// <remarks>
    /// <para>
    /// The default implementation of this method returns the object initialized and 
    /// accessible with <see cref="FormatInfo" />. 
    /// </para>
    /// </remarks>
    public virtual IFormatProvider GetFormatProvider(object value)
    {
      // Ignores value and returns FormatInfo, which is null until set. String.Format and
      // Convert.ChangeType then use the current culture.
      return _formatInfo;
    }

    /// <summary>
    /// Returns the global variable value.
    /// </summary>
    /// <param name="variable">The global variable name.</param>
    /// <param name="value">[out] The value associated to <c>variable</c>.</param>
    /// <returns>
    /// <c>true</c> if the variable is known in the context,
    /// <c>false</c> otherwise.
    /// </returns>
    public virtual bool GetGlobalVariableValue(string variable, out object value)
    {
      // A variable stored with a null value is still reported as known, unlike an absent one.
      if (!_variables.Contains(variable))
	{
	  value = null;
	  return false;
	}
      else
	{
	  value = _variables[variable];
	  return true;
	}
    }

    /// <summary>
    /// Returns the value of a variable in the context.
    /// </summary>
    /// <param name="var">The name of the variable to retrieve. This parameter must be a valid identifier.</param>
    /// <param name="value">The value of the variable 
    /// when this method returns <c>true</c>.</param>
    /// <returns>
    /// <c>true</c> if the variable <c>var</c> is known in the context,
    /// otherwise <c>false</c>.
    /// </returns>
    public virtual bool GetVariableValue(string var, out object value)
    {
      // A leading '$' marks a global variable named by the rest, so "$zoom" reads global "zoom". A
      // plain "zoom" or an empty name is a property lookup.
      if (var.Length == 0 || var[0] != '$')
	return GetPropertyValue(var, out value);
      else
        return GetGlobalVariableValue(var.Substring(1), out value);
    }

    /// <summary>
    /// Retrieves a value associated to a given property.
    /// </summary>
    /// <param name="property">The name of the property to 
    ///          retrieve the value for.</param>
    /// <param name="value">When this method has finished, 
    /// the value of the property</param> 
    /// <returns><c>true</c> if the property was found, <c>false</c> otherwise.</returns>
    /// <remarks>
    /// the default implementation assumes that the current instance
    /// has the requested property (through a CLR property definition or a TypeDescriptionProvider object).
    /// </remarks>
    public virtual bool GetPropertyValue(string property, out object value)
    {
      // Instance is this context unless overridden, so by default properties are read from the
      // context object itself.
      object instance = Instance;

      PropertyDescriptorCollection pdList =
	TypeDescriptor.GetProperties(instance);
      // The name lookup is case-sensitive.
      PropertyDescriptor pdProp = pdList[property];
      if (pdProp == null)
	{
	  value = null;
	  return false;
	}
      else
	{
	  value = pdProp.GetValue(instance);
	  return true;
	}
    }
    
    /// <summary>
    /// Evaluates the value of the function with the specified arguments.
    /// </summary>
    /// <param name="function">The name of the function.</param>
    /// <param name="args">The arguments.</param>
    /// <param name="value">The return value of the function.</param>
    /// <returns><c>true</c> if the function could be evaluated, <c>false</c> otherwise.</returns>
    /// <remarks>
    /// <para>
    /// The default implementation does not recognize any functions. Subclasses should re-implement this
    /// method to add support for functions.
    /// </para>
    /// </remarks>
    public virtual bool GetFunctionValue(string function, object[] args, out object value)
    {
      value = null;
      return false;
    }

    /// <summary>
    /// Tries to convert a value of a given property to a string.
    /// </summary>
    /// <param name="property">The name of a property.</param>
    /// <param name="value">The value to convert.</param>
    /// <param name="formatProvider">A format provider.</param>
    /// <returns>
    /// the conversion of value into a string using the custom converter of the property denoted by property,
    /// or null if the property has no such converter or if property is unknown.
    /// </returns>
    public virtual string ConvertPropertyValueToString(string property, object value, IFormatProvider formatProvider)
    {
      PropertyDescriptorCollection pdList =
	  TypeDescriptor.GetProperties(Instance);
      PropertyDescriptor pdProp = pdList[property];
      if (pdProp != null)
        {
          CultureInfo culture = formatProvider as CultureInfo;
          TypeConverter propConv = pdProp.Converter;
          TypeConverter genConv = TypeDescriptor.GetConverter(pdProp.PropertyType);
          // Only a converter declared on the property itself, differing from the type's default
          // one, is used. Otherwise null tells the caller to format plainly.
          if (propConv != null && propConv != genConv && propConv.CanConvertTo(this, typeof(string))) 
            {
              // A provider that is not a CultureInfo selects the overload without a culture, which
              // formats with the current culture.
              return (culture == null) ? propConv.ConvertToString(this, value) : propConv.ConvertToString(this, culture, value);
            }
        }
      return null;
    }

    /// <summary>
    /// Tries to convert a given object to a given type using the custom control
    /// converters.
    /// </summary>
    /// <param name="value">The object to convert.</param>
    /// <param name="type">The type to convert to.</param>
    /// <param name="node">The expression node.</param>
    /// <returns>A converted object.</returns>
    public virtual object ConvertTo(object value, Type type, IEvaluationNode node)
    {
      try 
        {
          IFormatProvider fmt = GetFormatProvider(value);
          if (type == typeof(string))
            {
              // Only non-string values of a VariableNode consult the property converter; strings
              // go straight to String.Format.
              if (!(value is string) && node is VariableNode)
                {
                  // if we're doing a conversion to string, take the user-edited property value if it exists
                  VariableNode v = (VariableNode)node;
                  string propValue = ConvertPropertyValueToString(v.Name, value, fmt);
                  if (propValue != null) return propValue;
                }
              // A null value formats as an empty string.
              return String.Format(fmt, "{0}", value);
            }
          else
            {
              // Only FormatException and InvalidCastException become null. An OverflowException,
              // such as from converting 300 to byte, propagates.
              return Convert.ChangeType(value, type, fmt);
            }
        }
      catch(FormatException)
        {
          return null;
        }
      catch(InvalidCastException)
        {
          return null;
        }
    }

    /// <summary>
    /// Indicates the object was changed.
    /// </summary>
    public void OnComponentChanged()
    {
      // We do nothing. Subclasses can re-implement this method
      // if they want to react to the property being changed.
    }

    /// <summary>
    /// Returns the container for the current component instance.
    /// </summary>
    public IContainer Container
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Indicates the instance is about to be changed.
    /// </summary>
    /// <returns>true if the component can be changed.</returns>
    public bool OnComponentChanging()
    {
      // Returning false tells converters using this context that the component may not be changed.
      return false;
    }

    /// <summary>
    /// Returns the current component instance.
    /// </summary>
    public virtual object Instance
    {
      get
      {
        return this;
      }
    }

    /// <summary>
    /// Returns the property descriptor for the instance property that is
    /// associated with this TypeDescriptorContext.
    /// This member is required for implementing the ITypeDescriptorContext interface.
    /// Actually, for our work we don't need any reference to the source property
    /// descriptor in the context, therefore this member is always set to null.
    /// </summary>
    public PropertyDescriptor PropertyDescriptor
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Returns an object representing a service provided by the Container or
    /// by the Component that binds to this context.
    /// </summary>
    /// <returns>An object representing a service provided by the Container or
    /// by the Component that binds to this context.</returns>
    public object GetService(System.Type serviceType)
    {
      // No services are offered to converters that receive this context.
      return null;
    }

    // DefaultEvaluationContext's data members

    private Hashtable _variables = new Hashtable();
    private IFormatProvider _formatInfo;

  }
}
