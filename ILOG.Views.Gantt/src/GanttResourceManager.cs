/*
 * Gives static, typed access to localized values stored in this assembly's resources under the
 * base name "ILOG.Views.Gantt.Resources". Every call goes through GetInstance, which lazily builds
 * one shared object wrapping a single ResourceManager. The typed getters fetch the raw object and
 * turn a missing or differently typed value into a fixed default. The string getters can also fill
 * placeholders from an argument array. The public key fields give callers the names to pass in.
 */
#region

using System;
using System.Resources;
using System.Globalization;

#endregion

namespace ILOG.Views.Gantt
{
	internal class GanttResourceManager
	{
		/// <summary>
		/// Passing a null culture lets ResourceManager resolve the lookup against the calling
		/// thread's current UI culture.
		/// </summary>
		public static object GetObject(string name)
		{
			return GetObject(null, name);
		}

		public static object GetObject(CultureInfo culture, string name)
		{
			GanttResourceManager manager = GetInstance();
			// GetInstance always creates an instance, so this null check never triggers in the
			// shown code.
			if (manager == null)
			{
				return null;
			}

			// ResourceManager falls back from the requested culture toward the neutral resources.
			// A key that is absent from a satellite assembly still returns the neutral value, and
			// null is returned only when no level defines the key.
			return manager._resources.GetObject(name, culture);
		}

		public static bool GetBoolean(string name)
		{
			return GetBoolean(null, name);
		}

		public static bool GetBoolean(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			// A missing resource or one of another type falls back to the type's default value,
			// not an exception.
			if (val == null || !(val is bool))
			{
				return false;
			}

			// The type test above ensures this unboxing cannot raise InvalidCastException.
			return (bool)val;
		}

		public static byte GetByte(string name)
		{
			return GetByte(null, name);
		}

		public static byte GetByte(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			// Only a value boxed exactly as a byte passes. A resource holding the int 5 returns 0
			// here, because the is test performs no numeric conversion.
			if (val == null || !(val is byte))
			{
				return (byte)0;
			}

			return (byte)val;
		}

		public static char GetChar(string name)
		{
			return GetChar(null, name);
		}

		public static char GetChar(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			if (val == null || !(val is char))
			{
				// Missing or mistyped char resources yield a space instead of the null character.
				return ' ';
			}

			return (char)val;
		}

		public static double GetDouble(string name)
		{
			return GetDouble(null, name);
		}

		public static double GetDouble(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			if (val == null || !(val is double))
			{
				return (double)0.0;
			}

			return (double)val;
		}

		public static float GetFloat(string name)
		{
			return GetFloat(null, name);
		}

		public static float GetFloat(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			if (val == null || !(val is float))
			{
				return (float)0.0;
			}

			return (float)val;
		}

		public static int GetInt(string name)
		{
			return GetInt(null, name);
		}

		public static int GetInt(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			// The same exact-type rule applies. A resource stored as the long 42 fails this test
			// and yields 0 rather than 42.
			if (val == null || !(val is int))
			{
				return 0;
			}

			return (int)val;
		}

		public static long GetLong(string name)
		{
			return GetLong(null, name);
		}

		public static long GetLong(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			if (val == null || !(val is long))
			{
				return 0;
			}

			return (long)val;
		}

		public static short GetShort(string name)
		{
			return GetShort(null, name);
		}

		public static short GetShort(CultureInfo culture, string name)
		{
			object val = GetObject(culture, name);

			if (val == null || !(val is short))
			{
				return 0;
			}

			return (short)val;
		}

		public static string GetString(string name)
		{
			return GetString(null, name);
		}

		/// <summary>
		/// Unlike the typed getters, this overload has no default: an absent key returns null.
		/// ResourceManager.GetString throws InvalidOperationException when the key maps to a
		/// non-string object.
		/// </summary>
		public static string GetString(CultureInfo culture, string name)
		{
			GanttResourceManager manager = GetInstance();
			if (manager == null)
			{
				return null;
			}

			return manager._resources.GetString(name, culture);
		}

		/// <summary>
		/// The array is not declared with params, so callers must build it explicitly, even for a
		/// single argument.
		/// </summary>
		public static string GetString(string name, object[] args)
		{
			return GetString(null, name, args);
		}

		/// <summary>
		/// For example, a resource "From {0} to {1}" with args {"Mon", "Fri"} returns "From Mon to
		/// Fri". Fewer arguments than placeholders makes String.Format throw FormatException.
		/// </summary>
		public static string GetString(CultureInfo culture, string name, object[] args)
		{
			string resource = GetString(culture, name);
			// A missing key is passed on as null and formatting is skipped.
			if (resource == null)
			{
				return resource;
			}
			// Without arguments the resource is returned unformatted, so literal braces in it are
			// not treated as placeholders.
			if (args == null || args.Length <= 0)
			{
				return resource;
			}

			// The current culture is used here, not the culture argument, for formatting the
			// arguments.
			return String.Format(resource, args);
		}

		#region Constructor

		/// <summary>
		/// Being private, the constructor can only be reached through GetInstance, which keeps the
		/// ResourceManager count at one.
		/// </summary>
		private GanttResourceManager() : base()
		{
			// Resources are loaded from the "ILOG.Views.Gantt.Resources" base name in this
			// assembly, with satellite assemblies chosen per culture.
			_resources = new System.Resources.ResourceManager(
				"ILOG.Views.Gantt.Resources", 
				typeof(ILOG.Views.Gantt.GanttResourceManager).Assembly
				);
		}

		private static GanttResourceManager GetInstance()
		{
			// This first test is made without taking the lock, so calls after initialization pay
			// no locking cost.
			if (_instance == null)
			{
				// Double-checked locking so only one ResourceManager is created when first used
				// from several threads.
				lock (typeof(ILOG.Views.Gantt.GanttResourceManager))
				{
					// A second thread that waited on the lock sees the instance the first thread
					// created and does not replace it.
					if (_instance == null)
					{
						_instance = new ILOG.Views.Gantt.GanttResourceManager();
					}
				}
			}

			// After the first call this returns the same object for the lifetime of the
			// application domain.
			return _instance;
		}
			

		#endregion

		#region Fields

		/// <summary>
		/// These fields hold resource key names, not localized text; values are looked up through
		/// GetString.
		/// </summary>
		public static readonly string ShortHourNotationFormat = "TimeScale.shortHourNotationFormat";
		public static readonly string HourNotationFormat = "TimeScale.hourNotationFormat";
		public static readonly string HourMinuteNotationFormat = "TimeScale.hourMinuteNotationFormat";
		public static readonly string HourMinuteSecondNotationFormat = "TimeScale.hourMinuteSecondNotationFormat";
		public static readonly string ShortDayMonthNotationFormat = "TimeScale.shortDayMonthNotationFormat";
		public static readonly string MediumDayMonthNotationFormat = "TimeScale.mediumDayMonthNotationFormat";
		public static readonly string LongDayMonthNotationFormat = "TimeScale.longDayMonthNotationFormat";
		public static readonly string FullDayMonthNotationFormat = "TimeScale.fullDayMonthNotationFormat";
		public static readonly string ActivityToolTipFormat = "activityTooltipFormat";
		public static readonly string ConstraintToolTipFormat = "constraintTooltipFormat";

		public static readonly string ActivityNameColumnHeader = "activityNameColumnHeader";
		public static readonly string ResourceNameColumnHeader = "resourceNameColumnHeader";
		public static readonly string DurationColumnHeader = "durationColumnHeader";
		public static readonly string StartTimeColumnHeader = "startTimeColumnHeader";
		public static readonly string EndTimeColumnHeader = "endTimeColumnHeader";
		public static readonly string ResourcesColumnHeader = "resourcesColumnHeader";
		public static readonly string ResourceColumnHeader = "resourceColumnHeader";
		public static readonly string ActivityColumnHeader = "activityColumnHeader";
		public static readonly string UnitsColumnHeader = "unitsColumnHeader";
		public static readonly string ActivityNameColumnSize = "activityNameColumnSize";
		public static readonly string ResourceNameColumnSize = "resourceNameColumnSize";
		public static readonly string DurationColumnSize = "durationColumnSize";
		public static readonly string UnitsColumnSize = "unitsColumnSize";
		public static readonly string StartTimeColumnSize = "startTimeColumnSize";
		public static readonly string EndTimeColumnSize = "endTimeColumnSize";
		public static readonly string ResourcesColumnSize = "resourcesColumnSize";

		public static readonly string ResourceInfoIconToolTip = "resourceInfoIconToolTip";
		public static readonly string ResourceNotAffectedIconToolTip = "resourceNotAffectedIconToolTip";
		public static readonly string ActivityInfoIconToolTip = "activityInfoIconToolTip";
		public static readonly string ActivityConstraintToolTip = "activityConstraintToolTip";
		public static readonly string ActivityCompletedToolTip = "activityCompletedToolTip";
		public static readonly string ActivityCalendarToolTip = "activityCalendarToolTip";
		public static readonly string ActivityNotAffectedIconToolTip = "activityNotAffectedIconToolTip";
		public static readonly string ActivityViolatedConstraintIconToolTip = "activityViolatedConstraintIconToolTip";

		public static readonly string Activity = "activity";
		public static readonly string Resource = "resource";
		public static readonly string Constraint = "constraint";
		public static readonly string Reservation = "reservation";
		public static readonly string StartTime = "startTime";
		public static readonly string EndTime = "endTime";
		public static readonly string Duration = "duration";
		public static readonly string From = "from";
		public static readonly string To = "to";

		public static readonly string ActivityDialogDateTimeFormat = "ActivityDialog.dateTimeFormat";

		public static readonly string EditingToolTipDateFormat = "EditingToolTip.DateFormat";
		public static readonly string EditingToolTipCreateTask = "EditingToolTip.createTask";

		public static readonly string ActivityDialogInvalidDuration = "ActivityDialog.invalidDuration";

		/// <summary>
		/// Assigned inside the type lock in GetInstance, but read outside it by that method's first
		/// null test.
		/// </summary>
		private static GanttResourceManager _instance = null;
		/// <summary>
		/// Set once in the constructor and then shared by every static getter. The ResourceManager
		/// caches the resource sets it loads per culture across calls.
		/// </summary>
		private System.Resources.ResourceManager _resources;
		#endregion
	}
}
