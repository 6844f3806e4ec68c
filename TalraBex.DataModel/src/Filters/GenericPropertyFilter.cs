/*
 * Filters objects by reading a property through reflection and testing it against a stored value,
 * either for equality or for ordering via IComparable. The property comes from the PropertyInfo or
 * type passed to a constructor, or is looked up by name on the first object passed to Filter.
 * After that it is cached in mPropertyInfo.
 */
using System;
using System.Reflection;

using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Filters
{
	public class GenericPropertyFilter : ITalraBexFilter
	{
		/// <summary>
		/// Chooses the test Filter applies. Equal and eIsNotEqualTo share the underlying values of
		/// Equals and NotEqual, so Filter treats either name the same way.
		/// </summary>
		public enum eFilterType
		{
			Equals,
			GreaterThan,
			LessThan,
			NotGreaterThan,
			NotLessThan,
			// Passes the objects whose property does not equal the value.
			NotEqual,

			// Names the callers use for these tests.
			Equal = Equals, eIsNotEqualTo = NotEqual,
		}


		/// <summary>
		/// Null until a constructor supplies it or the first call to Filter resolves it. Once set,
		/// it is reused for every later object.
		/// </summary>
		protected PropertyInfo mPropertyInfo;
		protected object mValue;
		protected eFilterType mType;
		protected string mPropertyName = "";


		public GenericPropertyFilter(string xiPropertyName, object xiValue,eFilterType xiFilterType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entering GenericPropertyFilter contructor");

			mPropertyName = xiPropertyName;
			mValue = xiValue;
			mType = xiFilterType;

			Trace.Write(eTraceLevel.DEBUG, "Finished GenericPropertyFilter constructor");
		}


		public GenericPropertyFilter(string xiPropertyName, Type xiType, Object xiValue, eFilterType xiFilterType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entering GenericPropertyFilter contructor");

			mPropertyInfo = xiType.GetProperty(xiPropertyName);
			mValue = xiValue;
			mType = xiFilterType;

			Trace.Write(eTraceLevel.DEBUG, "Finished GenericPropertyFilter constructor");
		}

		public GenericPropertyFilter(PropertyInfo xiPropertyInfo, Object xiValue, eFilterType xiFilterType)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entering GenericPropertyFilter contructor");

			mPropertyInfo = xiPropertyInfo;
			mValue = xiValue;
			mType = xiFilterType;

			Trace.Write(eTraceLevel.DEBUG, "Finished GenericPropertyFilter constructor");

		}

		#region ITalraBexFilter Members

		public bool Filter(Object xiObject)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entering Filter member");

			// The lookup uses only the first object's runtime type. Later objects of another type
			// are read through this cached property.
			if (mPropertyInfo == null)
				mPropertyInfo = xiObject.GetType().GetProperty(mPropertyName);

			Trace.Write(eTraceLevel.DEBUG, "Determined property for compare");

			if (mPropertyInfo != null)
			{
				Object lPropertyValue = mPropertyInfo.GetValue(xiObject, null);

				if (mType == eFilterType.Equals)
					return Object.Equals(lPropertyValue, mValue);
				else if (mType == eFilterType.NotEqual)
					return !Object.Equals(lPropertyValue, mValue);
				else
				{
					// For ordering tests, the property value is compared with mValue. For example,
					// with property 5 and value 3, CompareTo is positive, so GreaterThan and
					// NotLessThan pass and the other ordering tests fail.
					IComparable lComparableProperty = lPropertyValue as IComparable;
					IComparable lComparableValue = mValue as IComparable;

					if (lComparableProperty != null && lPropertyValue != null)
					{
						int lCompare = lComparableProperty.CompareTo(lComparableValue);

						if (lCompare < 0)
							return mType == eFilterType.LessThan || mType == eFilterType.NotGreaterThan;
						else if (lCompare == 0)
							return mType == eFilterType.NotLessThan || mType == eFilterType.NotGreaterThan;
						else
							return mType == eFilterType.NotLessThan || mType == eFilterType.GreaterThan;

					}
				}
			}

			// Reached when the property cannot be found, or when an ordering test meets a property
			// value that is null or not IComparable.
			return false;
		}

		#endregion
	}
}
