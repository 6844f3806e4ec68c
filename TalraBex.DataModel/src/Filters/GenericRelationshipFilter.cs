/*
 * Passes an object when the property tied to a given relationship holds a value equal to the
 * stored one. The property is found through the object's own relationship lookup, not by name.
 */
using System;
using System.Reflection;

using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.Language;
using TalraBex.Utils.Trace;


namespace TalraBex.DataModel.Filters
{
	public class GenericRelationshipFilter : ITalraBexFilter
	{
		protected Object			mValue;
		protected eRelationship		mRelationship;
		
		public GenericRelationshipFilter(eRelationship xiRelationship, Object xiValue)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entering GenericRelationshipFilter.<contructor>");

			mRelationship = xiRelationship;
			mValue = xiValue;

			Trace.Write(eTraceLevel.DEBUG, "Finished GenericRelationshipFilter.<constructor>");
		}


		public bool Filter(Object xiObject)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entering Filter member.");
			
			// Any object that is not a ProjectDataObjectBase makes this cast throw.
			ProjectDataObjectBase lBase = (ProjectDataObjectBase)xiObject;

			PropertyInfo lPropertyInfo = lBase.GetPropertyInfo(mRelationship);
			if (lPropertyInfo == null)
			{
				Trace.Write(eTraceLevel.DEBUG, "No such relationship - returning false.");
				return false;
			}
			
			Trace.Write(eTraceLevel.DEBUG, "Relationship found.");

			// Object.Equals treats two nulls as equal, so a null mValue passes objects whose
			// related value is null.
			return Object.Equals(lPropertyInfo.GetValue(xiObject, null), mValue);
		}
	}
}
