/*
 * Filter that matches only the one object instance given at construction.
 */
using TalraBex.Utils.Trace ;

namespace TalraBex.Common
{
	public class TalraBexObjectFilter : ITalraBexFilter
	{
		public TalraBexObjectFilter(object xiValue)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexObjectFilter") ;
			mValue = xiValue ;
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexObjectFilter") ;
		}
		
		public bool Filter(object xiObject)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexObjectFilter") ;
			bool isMatch = false ;
			if (mValue != null)
			{
				// == on object is reference equality, so boxed values match only the same box: a
				// separately boxed 5 never matches. A null stored value matches nothing.
				isMatch = xiObject == mValue ;
			}
			
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexObjectFilter") ;
			return isMatch ;
		}
		
		// Local variables
		private object mValue ;
	}
}
