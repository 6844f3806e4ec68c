/*
 * Filter that matches objects whose named property equals a stored value. The property is given
 * directly or looked up by name on a type.
 */
using System ;
using System.Reflection ;
using TalraBex.Utils.Trace ;

namespace TalraBex.Common
{
	public class TalraBexPropertyFilter : ITalraBexFilter
	{
		public TalraBexPropertyFilter(object xiValue, PropertyInfo xiProperty)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyFilter") ;
			mValue = xiValue ;
			mProperty = xiProperty ;
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyFilter") ;
		}
		
		public TalraBexPropertyFilter(object xiValue, string xiProperty, Type xiType)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyFilter") ;
			mValue = xiValue ;
			mPropertyString = xiProperty ;
			// GetProperty returns null when there is no such public property, and Filter then
			// matches nothing. An ambiguous name throws AmbiguousMatchException.
			mProperty = xiType.GetProperty(mPropertyString) ;
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyFilter") ;
		}
		
		public bool Filter(object xiObject)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyFilter") ;
			bool isMatch = false ;
			if (mProperty != null)
			{
				// Only instances of the declaring type or its subclasses are tested; others do not
				// match. A null object throws.
				if (xiObject.GetType() == mProperty.DeclaringType 
					|| xiObject.GetType().IsSubclassOf(mProperty.DeclaringType) 
					|| xiObject.GetType() == mProperty.DeclaringType)
				{
					// Uses the property value's own Equals, so a null property value throws a
					// NullReferenceException.
					isMatch = mProperty.GetValue(xiObject, null).Equals(mValue) ;
				}
			}
			
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexPropertyFilter") ;
			return isMatch ;
		}
		
		// Local variables
		protected object mValue ;
		protected string mPropertyString ;
		protected PropertyInfo mProperty ;
	}
}
