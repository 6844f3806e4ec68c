/*
 * Locates an edit by comparing the old and new text from both ends, then records the changed span
 * in the new text as inclusive start and end indexes. Magnitude holds the signed length
 * difference. AdjustForWordBoundaries can then widen the span to whole words using a
 * SimpleTextBoundary.
 */
using System;
using Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Provides information about the last change the text that was detected.
	/// </summary>
	public class TextChangeInfo
	{
        private int endChangeIndex;
		private int startChangeIndex;
        private int magnitude;


        internal TextChangeInfo( int startChangeIndex, int endChangeIndex, int magnitude)
        {
            this.startChangeIndex = startChangeIndex;
            this.endChangeIndex = endChangeIndex;
            this.magnitude = magnitude;
        }

        /// <summary>
        /// The start moves back to a left boundary, and the end moves forward to a right one,
        /// capped at textLength - 1.
        /// </summary>
        internal void AdjustForWordBoundaries(SimpleTextBoundary textBoundary, int textLength)
        {
            if (!textBoundary.IsBoundaryLeft(this.startChangeIndex))
            {
                this.startChangeIndex = FindWordStart(textBoundary, this.startChangeIndex);
            }
            // The end index is inclusive, so the boundary tested lies just after it.
            if (!textBoundary.IsBoundaryRight(this.endChangeIndex + 1))
            {
                this.endChangeIndex = Math.Min(textLength - 1, FindWordEnd(textBoundary, this.endChangeIndex, textLength));
            }
        }

        /// <summary>
        /// Calls Following repeatedly until the result is a right boundary. A pos at or past
        /// textLength returns textLength.
        /// </summary>
        private static int FindWordEnd(SimpleTextBoundary textBoundary, int pos, int textLength)
        {
            if (pos >= textLength)
            {
                return textLength;
            }
            int boundRight = textBoundary.Following(pos);
            if (boundRight < 0)
            {
                boundRight = 0;
            }
            else if (!textBoundary.IsBoundaryRight(boundRight))
            {
                return FindWordEnd(textBoundary, boundRight, textLength);
            }
            return boundRight;
        }

        /// <summary>
        /// Calls Preceding repeatedly until the result is a left boundary. A negative pos or result
        /// becomes 0.
        /// </summary>
        private static int FindWordStart(SimpleTextBoundary textBoundary, int pos)
        {
            if (pos < 0)
            {
                return 0;
            }
            int boundLeft = textBoundary.Preceding(pos);
            if (boundLeft < 0)
            {
                boundLeft = 0;
            }
            else if (!textBoundary.IsBoundaryLeft(boundLeft))
            {
                return FindWordStart(textBoundary, boundLeft);
            }
            return boundLeft;
        }

        /// <summary>
        /// Compares a new text string to the old text, and returns information on where the change occurred.
        /// </summary>
        /// <param name="newText"></param>
        /// <param name="oldText"></param>
        /// <returns></returns>
        public static TextChangeInfo GetChange(string newText, string oldText)
        {

            if (null == newText)
            {
                throw new ArgumentNullException("newText");
            }

            if (null == oldText)
            {
                throw new ArgumentNullException("oldText");
            }

            // Identical text reports an empty change at 0 with magnitude 0.
            if (newText == oldText)
            {
                return new TextChangeInfo(0,0,0);
            }

            int minLength = Math.Min(newText.Length, oldText.Length);

            // If either text is empty, the span runs from 0 to newText.Length.
            if (minLength == 0 )
            {
                return new TextChangeInfo(0, newText.Length, newText.Length - oldText.Length);
            }

            int startChangePoint = -1;

            int i;

            // The backward scan compares aligned tail characters. startChangePoint gets the last
            // differing index in newText and becomes EndChangeIndex, despite its name. If the
            // shorter text is a suffix of the longer one, it falls back to 0.
            for (i = 0; i < minLength; i++)
            {
                if (newText[newText.Length-1-i] != oldText[oldText.Length-1-i])
                {
                    startChangePoint = newText.Length-1-i;
                    break;
                }
            }
            if (startChangePoint == -1)
            {
                startChangePoint = 0;
            }

            int endChangePoint = 0;

            // The forward scan measures the common prefix. endChangePoint is the first differing
            // index and becomes StartChangeIndex.
            for (i = 0; i < minLength; i++)
            {
                if (newText[i] != oldText[i])
                {
                    break;
                }
            }
            endChangePoint = i;

            int length = newText.Length - oldText.Length;

            if (length > 0) // new text
            {
                // Repeated characters can make the scans overlap, so the end is pushed far enough
                // to cover the inserted length. Example: old "aa", new "aaa" gives a backward
                // result of 0 and a prefix of 2. Then max(0, 2 + 1 - 1) gives start 2, end 2,
                // magnitude 1.
                startChangePoint = Math.Max(startChangePoint, endChangePoint + length-1);
            } 
            else if (length < 0) // less text
            {
                // The end is kept from falling before the start. Example: old "abcd", new "abd"
                // gives a backward result of 1 and a prefix of 2. The result is start 2, end 2,
                // magnitude -1.
                startChangePoint = Math.Max(startChangePoint, endChangePoint);
            }

            return new TextChangeInfo(endChangePoint, startChangePoint, length);
        }

        /// <summary>
        /// The last position that the change occurred.
        /// </summary>
        public int EndChangeIndex
        {
            get
            {
                return this.endChangeIndex;
            }
            set
            {
                this.endChangeIndex = value;
            }
        }

        /// <summary>
        /// The approximate magnitude of the change.
        /// </summary>
        public int Magnitude
        {
            get
            {
                return this.magnitude;
            }
        }

        /// <summary>
        /// The first position that the change occurred.
        /// </summary>
        public int StartChangeIndex
        {
            get
            {
                return this.startChangeIndex;
            }
            set
            {
                this.startChangeIndex = value;
            }
        }
	}
}
