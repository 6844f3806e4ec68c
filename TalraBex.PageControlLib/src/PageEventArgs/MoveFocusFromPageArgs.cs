/*
 * Event data for moving focus off a page: a target X and Y plus an optional visible rectangle.
 * Constructors that take only Y leave X at 0, and those without a rectangle leave VisibleRectangle
 * as Rectangle.Empty.
 */
using System;
using System.Drawing;

namespace TalraBex.PageControlLib.PageEventArgs
{
    public class MoveFocusFromPageArgs : EventArgs
    {
        readonly Rectangle mVisibleRectangle = Rectangle.Empty;
        private int mTargetPageX;
        private int mTargetPageY;

        public MoveFocusFromPageArgs(int xiTargetPageX, int xiTargetPageY, Rectangle xiVisibleRectangle)
            : this(xiTargetPageX, xiTargetPageY)
        {
            mVisibleRectangle = xiVisibleRectangle;
        }

        /// <summary>
        /// Chains to the Y-only constructor, so for example (3, rect) gives TargetPageX 0,
        /// TargetPageY 3 and VisibleRectangle rect.
        /// </summary>
        public MoveFocusFromPageArgs(int xiTargetPageY, Rectangle xiVisibleRectangle)
            : this(xiTargetPageY)
        {
            mVisibleRectangle = xiVisibleRectangle;
        }

        public MoveFocusFromPageArgs(int xiTargetPageY)
        {
            mTargetPageX = 0;
            mTargetPageY = xiTargetPageY;
        }
        public MoveFocusFromPageArgs(int xiTargetPageX, int xiTargetPageY)
        {
            mTargetPageX = xiTargetPageX;
            mTargetPageY = xiTargetPageY;
        }
        public int TargetPageX
        {
            get { return mTargetPageX; }
        }

        public int TargetPageY
        {
            get { return mTargetPageY; }
        }
        public Rectangle VisibleRectangle
        {
            get
            {
                return mVisibleRectangle;
            }
        }
    }
}
