/*
 * Decides whether the same column's cells in two grid rows merge: the rows must share an int
 * IssueId, and the values must be the same reference or compare equal through IComparable. A
 * DBNull IssueId gives no merge, and so does any exception, such as a missing IssueId column or a
 * non-int value.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using TalraBex.DataModel;

namespace TalraBex.ControlLib.Grid
{
	public class IssueLogMergeEvaluator : IMergedCellEvaluator
	{
		public IssueLogMergeEvaluator()
		{

		}
		

		public bool ShouldCellsBeMerged(UltraGridRow row1, UltraGridRow row2, UltraGridColumn column)	
		{
			try
			{
				object o1 = row1.GetCellValue(row1.Band.Columns["IssueId"]);
				object o2 = row2.GetCellValue(row2.Band.Columns["IssueId"]);
				if(o1 is System.DBNull || o2 is System.DBNull)
				{
					return false;
				}
				if((int) o1 != (int) o2)
				{
					return false;
				}
				object val1 = row1.Cells[column].Value;
				object val2 = row2.Cells[column].Value;
				if(val1 == val2) 
				{
					return true;
				}
				if (	(val1 is IComparable) 
					&&	(val2 is IComparable)
					&&	(((IComparable) val1).CompareTo ((IComparable) val2) == 0))
				{
					return true;
				}
				return false;
			}
			catch(Exception)
			{
				return false;
			}
			
		}
	}
}
