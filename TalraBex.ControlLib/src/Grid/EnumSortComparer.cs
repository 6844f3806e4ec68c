#region Using Directives
using System;
using Infragistics.Win.UltraWinGrid;
using System.Collections;
#endregion

namespace TalraBex.ControlLib.Grid
{

	/// <summary>
	/// Used for Sorting when a column in a grid is a certain 
    /// enumeration type.
	/// </summary>
	public class EnumSortComparer : IComparer
	{

		public EnumSortComparer()
		{}

        // X & Y are the cells to be compared at levels on the list
        // The method will return an indicator as to which is 
        // less/greater than the other
		public int Compare(object x, object y)
		{
			// Grid sorting passes UltraGridCell objects; any other type makes this cast throw
			// InvalidCastException.
			UltraGridCell cx = (UltraGridCell) x;
			UltraGridCell cy = (UltraGridCell) y;

			// Do the initial error checking
			object objValueX = cx.Value;
			object objValueY = cy.Value;

            
			// A null in either cell stops the sort with an exception rather than ordering nulls
			// first or last, so a sorted column must never hold empty values.
			if((objValueX != null)&&(objValueY != null))
			{

			    // Values of different enum types, or any non-enum value, also throw, because they
			    // have no common order.
			    if((objValueX is Enum)&&(objValueY is Enum))
			    {
                    // Check that both cells cam from the same Enum type
			        if(objValueX.GetType().Equals(objValueY.GetType()))
                    {
                        // Return the result of Enum object's compare method
                        return ((Enum) objValueX).CompareTo((Enum) objValueY);
                    }
                    else
                    // both cells hold Enum data but not of the smae Enum type
                    {
                        throw new Exception("EnumSortComparer given different enum types to compare.");
                    }


			    }
                else
                {
                    throw new Exception("EnumSortComparer given a non enum value to compare.");
                }
			}
			
            throw new Exception("EnumSortComparer given a null value to compare.");
		}
	}
}
