/*
 * Orders activity-group sort keys by integer row order and, when rows tie, by start date converted
 * to UTC, so that groups in the same row sort chronologically.
 */
using System;
using TalraBex.Common.Exceptions;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// Sort key that orders activity groups by row sort order, then by start date.
	/// </summary>
	public class ActivityGroupTimelineOrder : IComparable
	{
		public ActivityGroupTimelineOrder(int xiRowSortOrder, DateTime xiAGStartDate)
		{
			mRowSortOrder = xiRowSortOrder;
			mAGStartDate = xiAGStartDate;
		}

        public int CompareTo(object obj)
        {
            // Null or any other type raises InvalidParameterException.
            if (!(obj is ActivityGroupTimelineOrder))
                throw new InvalidParameterException(Common.eExceptionSeverity.Warning, "Invalid type");

            ActivityGroupTimelineOrder agto = obj as ActivityGroupTimelineOrder;

            int rowComp = mRowSortOrder.CompareTo(agto.mRowSortOrder);

            if (rowComp == 0)
            {
                // Example: row orders 3 and 3 compare as 0, so the dates decide. Converting both
                // to UTC lets a local time and a UTC time for the same instant compare as equal.
                rowComp = mAGStartDate.ToUniversalTime().CompareTo(agto.mAGStartDate.ToUniversalTime());
            }

            return rowComp;
        }

	    public override string ToString()
        {
            return "";
        }

        private DateTime mAGStartDate;
		private int mRowSortOrder;
	}
}
