/*
 * Supplies the evaluation contexts that data-binding expressions use to read values from gantt
 * objects. GanttEvaluationContext answers global variables and reads named properties through
 * TypeDescriptor. It also swaps in extended format providers for TimeSpan and DateTime values.
 * ActivityEvaluationContext adds a computed "Normal" property. ReservationEvaluationContext holds
 * one activity and one resource context, keeps them pointed at the bound reservation's activity
 * and resource, and routes "prefix.name" property names to the matching context.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Text;

using ILOG.Views.Internal;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Util;

namespace ILOG.Views.Gantt.Data {

  /// <summary>
  /// Provides an evaluation context for gantt objects View.
  /// </summary>
  /// <remarks>
  /// Provides context for gantt objects data-binding.
  /// </remarks>
  internal class GanttEvaluationContext : ObjectEvaluationContext {

    /// <summary>
    /// Maps global variable names to localized strings. It is filled once by the static
    /// constructor, shared by every instance and read by GetGlobalVariableValue.
    /// </summary>
    private static Hashtable _staticVariables;

    /// <summary>
    /// Each entry stores the resource string as looked up when the type is first used, so the
    /// stored values do not follow later lookups.
    /// </summary>
    static GanttEvaluationContext() {
      _staticVariables = new Hashtable();
      AddStaticVariable("quarter", ViewsResourceManager.GetString(ViewsResourceManager.Quarter));
      AddStaticVariable("quarters", ViewsResourceManager.GetString(ViewsResourceManager.Quarters));
      AddStaticVariable("weeks", ViewsResourceManager.GetString(ViewsResourceManager.Weeks));
      AddStaticVariable("week", ViewsResourceManager.GetString(ViewsResourceManager.Week));
      AddStaticVariable("weeks", ViewsResourceManager.GetString(ViewsResourceManager.Weeks));
      AddStaticVariable("day", ViewsResourceManager.GetString(ViewsResourceManager.Day));
      AddStaticVariable("days", ViewsResourceManager.GetString(ViewsResourceManager.Days));
      AddStaticVariable("hour", ViewsResourceManager.GetString(ViewsResourceManager.Hour));
      AddStaticVariable("hours", ViewsResourceManager.GetString(ViewsResourceManager.Hours));
      AddStaticVariable("minute", ViewsResourceManager.GetString(ViewsResourceManager.Minute));
      AddStaticVariable("minutes", ViewsResourceManager.GetString(ViewsResourceManager.Minutes));
      AddStaticVariable("second", ViewsResourceManager.GetString(ViewsResourceManager.Second));
      AddStaticVariable("seconds", ViewsResourceManager.GetString(ViewsResourceManager.Seconds));
      AddStaticVariable("millisecond", ViewsResourceManager.GetString(ViewsResourceManager.Millisecond));
      AddStaticVariable("milliseconds", ViewsResourceManager.GetString(ViewsResourceManager.Milliseconds));
      AddStaticVariable("activity", GanttResourceManager.GetString(GanttResourceManager.Activity));
      AddStaticVariable("resource", GanttResourceManager.GetString(GanttResourceManager.Resource));
      AddStaticVariable("constraint", GanttResourceManager.GetString(GanttResourceManager.Constraint));
      AddStaticVariable("reservation", GanttResourceManager.GetString(GanttResourceManager.Reservation));
      AddStaticVariable("startTime", GanttResourceManager.GetString(GanttResourceManager.StartTime));
      AddStaticVariable("endTime", GanttResourceManager.GetString(GanttResourceManager.EndTime));
      AddStaticVariable("duration", GanttResourceManager.GetString(GanttResourceManager.Duration));
      AddStaticVariable("from", GanttResourceManager.GetString(GanttResourceManager.From));
      AddStaticVariable("to", GanttResourceManager.GetString(GanttResourceManager.To));
    }

    /// <summary>
    /// Initializes an evaluation context for
    /// the specified object.
    /// </summary>
    /// <param name="obj"> the object </param>
    public GanttEvaluationContext(Object obj)
      : base(obj) {
    }

    /// <include file='Data.xml' path='DSA/Method[@name="AddStaticVariable"]/*'/>
    static void AddStaticVariable(string var, object value) {
      // The indexer setter adds or replaces, so registering a name twice keeps the last value
      // rather than throwing as Hashtable.Add would.
      _staticVariables[var] = value;
    }

    /// <include file='Data.xml' path='DSA/Method[@name="GetFormatProvider"]/*'/>
    public override IFormatProvider GetFormatProvider(object value) {
      // The base provider is the starting point that the extended wrappers build on; values of any
      // other type get it unchanged.
      IFormatProvider format = base.GetFormatProvider(value);
      if (value is TimeSpan) {
	return ExtendedTimeSpanFormatInfo.GetInstance(format);
      } else {
	if (value is DateTime) {
	  return ExtendedDateTimeFormatInfo.GetInstance(format);
	} else {
	  return format;
	}
      }
    }

    /// <include file='Data.xml' path='DSA/Method[@name="GetGlobalVariableValue"]/*'/>
    public override bool GetGlobalVariableValue(string var, out object value) {
      // Names are compared ordinally and case-sensitively, so "Today" does not match. "today" and
      // "now" are read from the clock on each call, not stored, and they take precedence over the
      // static table and the base context.
      if (string.CompareOrdinal(var, "today") == 0) {
	value = DateTime.Today;
	return true;
      } else {
	if (string.CompareOrdinal(var, "now") == 0) {
	  value = DateTime.Now;
	  return true;
	} else {
	  // Names absent from the table fall through to the base context's globals.
	  if (_staticVariables.Contains(var)) {
	    value = _staticVariables[var];
	    return true;
	  } else {
	    return base.GetGlobalVariableValue(var, out value);
	  }
	}
      }
    }

    /// <include file='Data.xml' path='DSA/Method[@name="GetPropertyValue"]/*'/>
    public override bool GetPropertyValue(string property, out object value) {
      // Delegates to the static overload with the bound object, so the same lookup is also usable
      // without an instance.
      return GetPropertyValue(Object, property, out value);
    }

    /// <summary>
    /// The lookup goes through TypeDescriptor, so descriptor-supplied properties are found as well
    /// as plain ones. If no descriptor has the name, it returns false with a null value. A found
    /// property whose value is null still returns true.
    /// </summary>
    public static bool GetPropertyValue(object obj, string property, out object value) {
      PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(obj);
      PropertyDescriptor desc = properties[property];
      if (desc == null) {
	value = null;
	return false;
      }
      value = desc.GetValue(obj);
      return true;
    }


  }

  /// <summary>
  /// A specialized evaluation context used to bind to IActivity
  /// objects.
  /// </summary>
  internal class ActivityEvaluationContext : GanttEvaluationContext
  {
    public ActivityEvaluationContext(IActivity activity) : base(activity) {}

    /// <summary>
    /// This override is needed so that instance lookups reach the hiding static below; the
    /// inherited override would call the base static and never see "Normal".
    /// </summary>
    public override bool GetPropertyValue(string property, out object value) {
      return GetPropertyValue(Object, property, out value);
    }

    /// <summary>
    /// "Normal" is true only for an activity that is neither a summary nor a milestone. For
    /// example, IsSummary false and Milestone true gives false. Any other name goes to the
    /// TypeDescriptor lookup.
    /// </summary>
    public new static bool GetPropertyValue(object obj, string property, out object value) {
      if (String.CompareOrdinal(property, "Normal") == 0) {
	IActivity activity = obj as IActivity;
	value =  (!activity.IsSummary && !activity.Milestone);
	return true;
      } else {
	return GanttEvaluationContext.GetPropertyValue(obj, property, out value);
      }
    }
  }

  /// <summary>
  /// A specialized evaluation context used to bind to IResource
  /// objects.
  /// </summary>
  internal class ResourceEvaluationContext : GanttEvaluationContext
  {
    public ResourceEvaluationContext(IResource resource) : base(resource) {}
  }
   

  /// <summary>
  /// A specialized evaluation context used to bind to IReservation
  /// objects.
  /// </summary>
  internal class ReservationEvaluationContext : GanttEvaluationContext
  {
    /// <summary>
    /// Both child contexts start unbound and are retargeted whenever a reservation is bound,
    /// through the constructor or the Object setter.
    /// </summary>
    private ActivityEvaluationContext _activityContext = new ActivityEvaluationContext(null);
    private ResourceEvaluationContext _resourceContext = new ResourceEvaluationContext(null);

    /// <summary>
    /// Internal.
    /// </summary>
    public ReservationEvaluationContext(IReservation reservation) : base(reservation) {
      // With a null reservation both child contexts stay unbound.
      if (reservation != null) {
	_activityContext.Object = reservation.Activity;
	_resourceContext.Object = reservation.Resource;
      }
    }
    
    /// <summary>
    /// The bound object.
    /// </summary>
    public override Object Object {
      get {
	return base.Object;
      }
      set { 
	base.Object = value; 
	// A value that is not a reservation leaves the child contexts on their previous targets.
	if (value is IReservation) {
	  IReservation reservation = (IReservation)value;
	  _activityContext.Object = reservation.Activity;
	  _resourceContext.Object = reservation.Resource;
	} 
      } 
    }

    /// <summary>
    /// A dotted name is split at its first dot, and the prefix is matched case-insensitively
    /// through ToUpper. For example, "activity.StartTime" sends "StartTime" to the activity
    /// context. A "reservation." prefix leaves context null, so the base handles the remainder. An
    /// unknown prefix, or an empty side of the dot, returns null.
    /// </summary>
    public override String ConvertPropertyValueToString(String property,
							Object value,
							IFormatProvider formatProvider) {
      GanttEvaluationContext context = null;
      int separatorIndex = property.IndexOf(".");
      if (separatorIndex != -1) {
	String prefix = property.Substring(0, separatorIndex).ToUpper();
	if (prefix.Length == 0) {
	  return null;
	}
	property = property.Substring(separatorIndex + 1);
	if (property.Length == 0) {
	  return null;
	}
	switch(prefix) {
	case "ACTIVITY":
	  context = _activityContext;
	  break;
	case "RESOURCE":
	  context = _resourceContext;
	  break;
	case "RESERVATION":
	  break;
	default:
	  return null;
	}
      } else {
	// The reservation's own conversion wins; only a null result lets the activity context try.
	String retval = base.ConvertPropertyValueToString(property, value, formatProvider);
	if (retval != null) {
	  return retval;
	}
	context = _activityContext;
      }
      if (context != null) {
	return context.ConvertPropertyValueToString(property, value, formatProvider);
      }
      return base.ConvertPropertyValueToString(property, value, formatProvider);
    }

    /// <summary>
    /// Routes names like ConvertPropertyValueToString does, but signals failure with false instead
    /// of null. The bound object must be an IReservation for the cast below. value is cleared first
    /// so that the early false returns leave it null.
    /// </summary>
    public override bool GetPropertyValue(string property, out object value) {
      value = null;
      GanttEvaluationContext context = null;
      Object o = Object;
      IReservation res = (IReservation) o;
      IActivity act = res.Activity;
      int separatorIndex = property.IndexOf(".");
      if (separatorIndex != -1) {
	String prefix = property.Substring(0, separatorIndex).ToUpper();
	if (prefix.Length == 0) {
	  return false;
	}
	property = property.Substring(separatorIndex + 1);
	if (property.Length == 0) {
	  return false;
	}
	switch(prefix) {
	case "ACTIVITY":
	  context = _activityContext;
	  break;
	case "RESOURCE":
	  context = _resourceContext;
	  break;
	case "RESERVATION":
	  break;
	default:
	  return false;
	}
      } else {
	// An undotted name is looked up on the reservation first, and only a name it lacks is looked
	// up on its activity.
	if (base.GetPropertyValue(property, out value)) {
	  return true;
	}
	context = _activityContext;
      }
      if (context != null) {
	return context.GetPropertyValue(property, out value);
      }
      // This point is reached only for the "reservation." prefix, with the remainder looked up on
      // the reservation itself.
      return base.GetPropertyValue(property, out value);
    }

  }
}
