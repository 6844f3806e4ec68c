/*
 * Filter that matches objects whose int property lies in an inclusive range. The property is given
 * directly or looked up by name on a type.
 */
using System ;
using System.Reflection ;
using TalraBex.Utils.Trace ;

namespace TalraBex.Common
{
	public class TalraBexPropertyRangeFilter : ITalraBexFilter
	{
		public TalraBexPropertyRangeFilter(int xiMinValue, int xiMaxValue, PropertyInfo xiProperty)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyRangeFilter") ;
			mMinValue = xiMinValue ;
			mMaxValue = xiMaxValue ;
			mProperty = xiProperty ;
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyRangeFilter") ;
		}
		
		public TalraBexPropertyRangeFilter(int xiMinValue, int xiMaxValue, string xiPropertyName, Type xiType)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyRangeFilter") ;
			mMinValue = xiMinValue ;
			mMaxValue = xiMaxValue ;
			mPropertyString = xiPropertyName ;
			// A name with no public property leaves mProperty null, so nothing matches.
			mProperty = xiType.GetProperty(mPropertyString) ;
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyRangeFilter") ;
		}
		
		// Comparison function
		public bool Filter(object xiObject)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyRangeFilter") ;
			bool isMatch = false ;
			if (mProperty != null)
			{
				// Only instances of the declaring type or its subclasses are tested.
				if (xiObject.GetType() == mProperty.DeclaringType 
					|| xiObject.GetType().IsSubclassOf(mProperty.DeclaringType) 
					|| xiObject.GetType() == mProperty.DeclaringType)
				{
					// The unboxing cast needs the property value to be a boxed int. A long, short
					// or null value throws here.
					int lVal = (int)mProperty.GetValue(xiObject, null) ;
					// Both ends are inclusive: with min 1 and max 5, the value 5 matches and 6
					// does not. If min is greater than max, nothing matches.
					isMatch = (lVal >= mMinValue) && (lVal <= mMaxValue) ;
				}
			}

			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyRangeFilter") ;
			return isMatch ;
		}

		// Local Variables
		protected int mMinValue ;
		protected int mMaxValue ;
		protected string mPropertyString ;
		protected PropertyInfo mProperty ;
	}
}
