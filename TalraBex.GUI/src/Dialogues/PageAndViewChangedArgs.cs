/*
 * Defines five event-argument classes for page and view changes. Each copies its constructor
 * arguments into readonly fields and exposes them through getter-only properties, so a handler
 * receives a fixed snapshot. Pages are identified by a string key and views by eViewType. A change
 * is carried either as a bool or as a new/old position pair.
 */
namespace TalraBex.GUI.Dialogues
{
    internal class PageBitmapChangedArgs : System.EventArgs
    {
        private readonly string pageKey;

        public string PageKey
        {
            get { return pageKey; }
        }
                
        /// <summary>
        /// The key is stored as passed, with no check, so a null or empty key reaches handlers
        /// unchanged.
        /// </summary>
        public PageBitmapChangedArgs(string xiPageKey)
        {
            pageKey = xiPageKey;
        }
    }

    internal class ViewSelectionChangedArgs : System.EventArgs
    {
        private readonly TalraBex.DataModel.UIState.eViewType viewType;
        /// <summary>
        /// Carries only the value after the change, so a handler that needs the previous selection
        /// state cannot read it from these args.
        /// </summary>
        private readonly bool newValue;

        public TalraBex.DataModel.UIState.eViewType ViewType
        {
            get { return viewType; }
        }

        public bool NewValue
        {
            get { return newValue; }
        }

        public ViewSelectionChangedArgs(TalraBex.DataModel.UIState.eViewType xiViewType, bool xiNewValue)
        {
            viewType = xiViewType;
            newValue = xiNewValue;
        }
    }

    internal class PageSelectionChangedArgs : System.EventArgs
    {
        private readonly string pageKey;
        private readonly bool newValue;

        public string PageKey
        {
            get { return pageKey; }
        }

        public bool NewValue
        {
            get { return newValue; }
        }

        public PageSelectionChangedArgs(string xiPageKey, bool xiNewValue)
        {
            pageKey = xiPageKey;
            newValue = xiNewValue;
        }
    }

    internal class ViewPositionChangedArgs : System.EventArgs
    {
        private readonly TalraBex.DataModel.UIState.eViewType viewType;
        private readonly int newPosition;
        private readonly int oldPosition;

        public TalraBex.DataModel.UIState.eViewType ViewType
        {
            get { return viewType; }
        }

        public int NewPosition
        {
            get { return newPosition; }
        }

        public int OldPosition
        {
            get { return oldPosition; }
        }

        /// <summary>
        /// The parameter order is new position before old, so a move from 2 to 5 is built as
        /// (viewType, 5, 2). Swapping the two silently reverses the reported move.
        /// </summary>
        public ViewPositionChangedArgs(TalraBex.DataModel.UIState.eViewType xiViewType, int xiNewPosition, int xiOldPosition)
        {
            viewType = xiViewType;
            newPosition = xiNewPosition;
            oldPosition = xiOldPosition;
        }
    }

    internal class PagePositionChangedArgs : System.EventArgs
    {
        private readonly string pageKey;
        private readonly int newPosition;
        private readonly int oldPosition;

        public string PageKey
        {
            get { return pageKey; }
        }

        public int NewPosition
        {
            get { return newPosition; }
        }

        public int OldPosition
        {
            get { return oldPosition; }
        }

        /// <summary>
        /// This uses the same new-then-old order as ViewPositionChangedArgs. Positions are not
        /// range-checked, so negative or equal values pass through unchanged.
        /// </summary>
        public PagePositionChangedArgs(string xiPageKey, int xiNewPosition, int xiOldPosition)
        {
            pageKey = xiPageKey;
            newPosition = xiNewPosition;
            oldPosition = xiOldPosition;
        }
    }
    
}
