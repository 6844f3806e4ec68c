using System;
using System.Drawing;

using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
    /// <summary>
    /// Used to raise an event to let the user interface know that we wish to change
    /// the currently selected font.
    /// </summary>
    public class FontChangeEventArgs : EventArgs
    {
        // New font
        private Font mFont;
        // New text color
        private Color mColour;
        // True if font is to be applied to all items, not just selected items
        private bool mApplyToAll;

        /// <summary>
        /// Create a new font change event argument object
        /// </summary>
        /// <param name="xiNewFont"></param>
        /// <param name="xiNewColour"></param>
        /// <param name="xiApplyToAll"></param>
        public FontChangeEventArgs(Font xiNewFont, Color xiNewColour, bool xiApplyToAll)
        {
            // Only the references are stored, so the font handed in is the same object handlers
            // receive, and the event args never dispose it.
            Trace.Write(eTraceLevel.DEBUG_3, "Entry: FontChangeEventArgs.FontChangeEventArgs()");

            mFont = xiNewFont;
            // Color is a value type, so an unset colour arrives as Color.Empty rather than null;
            // handlers must treat that case themselves.
            mColour = xiNewColour;
            // When false, handlers are expected to apply the font and colour to the selected items
            // only.
            mApplyToAll = xiApplyToAll;

            Trace.Write(eTraceLevel.DEBUG_3, "Exit : FontChangeEventArgs.FontChangeEventArgs()");
        }

        /// <summary>
        /// The new font.
        /// </summary>
        public Font NewFont
        {
            get
            {
                return mFont;
            }
        }

        /// <summary>
        /// The new colour.
        /// </summary>
        public Color NewColor
        {
            get
            {
                return mColour;
            }
        }

        /// <summary>
        /// The flag indicating whether or not to apply the changes to all
        /// items.
        /// </summary>
        public bool ApplyToAll
        {
            get
            {
                return mApplyToAll;
            }
        }
    }

    /// <summary>
    /// Used to handle the font changes from the context menus. It includes the 
    /// location of the mouse so that the action list can work out which row 
    /// the user was picking on.
    /// </summary>
    public class ContextMenuFontChangeEventArgs : FontChangeEventArgs
    {
        /// <summary>
        /// Coordinates are relative to the display canvas, not the screen, so handlers can map the
        /// point to a row without converting it.
        /// </summary>
        private Point mRightClickPosition;

        /// <summary>
        /// Create a new font change event argument object
        /// </summary>
        /// <param name="xiMousePosition"></param>
        /// <param name="xiFont"></param>
        /// <param name="xiColour"></param>
        /// <param name="xiApplyToAll"></param>
        public ContextMenuFontChangeEventArgs(  Point xiMousePosition,
                                                Font xiFont, 
                                                Color xiColour,
                                                bool xiApplyToAll) : base(xiFont, xiColour, xiApplyToAll)
        {
            Trace.Write(eTraceLevel.DEBUG_3, "Entry: ContextMenuFontChangeEventArgs.ContextMenuFontChangeEventArgs()");

            // The font, colour and apply-to-all values are already stored by the base constructor
            // before this runs.
            mRightClickPosition = xiMousePosition;

            Trace.Write(eTraceLevel.DEBUG_3, "Exit : ContextMenuFontChangeEventArgs.ContextMenuFontChangedEventArgs()");
        }

        /// <summary>
        /// The location within the display canvas that was right-clicked on.
        /// </summary>
        public Point RightClickPosition
        {
            get
            {
                return mRightClickPosition;
            }
        }
    }
}
