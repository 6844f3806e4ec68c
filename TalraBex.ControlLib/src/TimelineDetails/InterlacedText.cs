using System;
using ILOG.Views.Gantt.Data;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.TimelineDetails
{
    /// <summary>
    /// Structure containing details about a token to draw on the diagram
    /// </summary>
    public class InterlacedText : IComparable
    {
        private IActivityGroupRO mAG;                  //The AG that should be displayed
        private float mAGTextWidthRatio;               //The ratio in the width of the text to the width of the AG box
        private float mAGTextHeightRatio;              //The ratio in the height of the text to the height of the AG box
        private bool mHasTooLargeBox;                  //A store value, denoting if the AG has a bigger box than the screen.
        private DateTime mStartDate;                   //The start date of the token that is temporarly displayable in the interlaced rows
        private DateTime mEndDate;                     //The end date of the token that is temporarly displayable in the interlaced rows
        private int mRow;                              //The row that the token is to be displayed on
        /// <summary>
        /// Tokens start hidden until a caller clears this flag.
        /// </summary>
        private bool mHidden = true;                   //Is the token hidden

        /// <summary>
        /// Only the dates, row and hidden flag can change after construction. The AG, both ratios
        /// and the oversize flag are fixed here.
        /// </summary>
        public InterlacedText(IActivityGroupRO xiAG, float xiAGTextWidthRatio, float xiAGTextHeightRatio, bool xiHasTooLargeBox, DateTime xiStartDate, DateTime xiEndDate, int xiRow)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: InterlacedText.InterlacedText()");
            mAG = xiAG;
            mAGTextWidthRatio = xiAGTextWidthRatio;
            mAGTextHeightRatio = xiAGTextHeightRatio;
            mHasTooLargeBox = xiHasTooLargeBox;
            mStartDate = xiStartDate;
            mEndDate = xiEndDate;
            mRow = xiRow;
            Trace.Write(eTraceLevel.INFO, "Exit : InterlacedText.InterlacedText()");
        }

        public IActivityGroupRO ActivityGroup
        {
            get { return mAG; }
        }

        public float AGTextWidthRatio
        {
            get { return mAGTextWidthRatio; }
        }

        public float AGTextHeightRatio
        {
            get { return mAGTextHeightRatio; }
        }

        public bool HasTooLargeBox
        {
            get { return mHasTooLargeBox; }
        }

        public DateTime StartDate 
        {
            get { return mStartDate; }
            set { mStartDate = value; }
        }

        public DateTime EndDate
        {
            get { return mEndDate; }
            set { mEndDate = value; }
        }

        public int Row 
        {
            get { return mRow; }
            set { mRow = value; }
        }

        public bool Hidden
        {
            get { return mHidden; }
            set { mHidden = value; }
        }

        #region IComparable Memmbers

        /// <summary>
        /// Sorts by oversize flag ascending, then by AG start date descending. Passing null or any
        /// other type throws ArgumentException, because the is-test fails for null too.
        /// </summary>
        public int CompareTo(object obj)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: InterlacedText.CompareTo()");
            //Only work on InterlacedText objects
            if (obj is InterlacedText == false)
            {
                throw new ArgumentException("Object is not an InterlacedText");
            }

            InterlacedText text = (InterlacedText)obj;

            //If the value of Overlap is different for the two compared tokens,
            //make sure that the oversized box is the one at the end of the sorted array
            //Or else the wont be able to be drawn in order
            int result = mHasTooLargeBox.CompareTo(text.mHasTooLargeBox);

            //If the values are the same, then compare the AG start dates.
            //We want the most recent AG to be drawn on top of the earlier ones, so make this descending comparison
            //NB: Earlier Ags have a "higher" priority in this sorting algorithime, because they are less likely to be overlapped.
            if (result == 0)
            {
                // The operands are reversed to sort descending: an AG starting on day 5 sorts
                // after one starting on day 10. This reads mAG on both tokens, so a token built
                // with a null AG throws here.
                result = text.mAG.StartDate.CompareTo(mAG.StartDate);
            }
            Trace.Write(eTraceLevel.INFO, "Exit : InterlacedText.CompareTo()");
            return result;
        }

        #endregion
    }
}
