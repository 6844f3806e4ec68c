/*
 * Decides, for the grid's merged-cell feature, whether two rows should share one merged cell in a
 * column: they merge exactly when their values in that column are equal.
 */
using System;
using Infragistics.Win.UltraWinGrid;

namespace TalraBex.ControlLib.Grid
{
    public class ActionListOverTimeMergeEvaluator : IMergedCellEvaluator
    {
        #region Constructors
        public ActionListOverTimeMergeEvaluator()
        {
        }
        #endregion

        #region IMergedCellEvaluator functions
        public bool ShouldCellsBeMerged(UltraGridRow row1, UltraGridRow row2, UltraGridColumn column)
        {
            bool lMerge = false;

            try
            {
                //If the values of the cells are the same it's ok to merge them
                object lComparator1 = row1.Cells[column].Value;
                object lComparator2 = row2.Cells[column].Value;

                // object.Equals treats two nulls as equal, so two empty cells merge; boxed values
                // compare by their own Equals, e.g. int 5 and int 5 merge but int 5 and double 5.0
                // do not.
                if (object.Equals(lComparator1, lComparator2))
                {
                    lMerge = true;
                }
            }
            catch (Exception)
            {
                // Any exception while reading either cell leaves the two cells unmerged.
                return false;
            }

            return lMerge;
        }
        #endregion
    }
}
