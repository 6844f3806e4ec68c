/*
 * Arranges ribbon layout items inside a grid-bag layout manager and turns the result into screen
 * positions, UI elements and keyboard navigation. A position-only pass uses the nested
 * PositionLayoutContainer to store each child's LastPosition and walk into nested containers. A
 * full pass uses LayoutContainer and PositionItem to reuse or create a UI element for each child
 * that meets the clip rect. Navigation helpers find the nearest item in a direction from those
 * stored positions, or the next or previous tool in item order across nested containers. Child
 * items are built lazily: the dirty flag makes the first LayoutManager access call
 * InitializeLayoutItems, and InvalidateLayoutItems sets it again.
 */
#region Using directives

using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Layout;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;


#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    internal partial class RibbonContainerLayoutItem : RibbonLayoutItemBase,
        ILayoutContainer
    {
        /// <summary>
        /// Starts true so the first access through the LayoutManager property runs
        /// InitializeLayoutItems; VerifyLayoutItems clears it and InvalidateLayoutItems sets it
        /// again.
        /// </summary>
        private bool areItemsDirty = true;
        /// <summary>
        /// Holds the child items. Add, Clear and InvalidateLayout use this field directly and do
        /// nothing while it is null, whereas the LayoutManager property recreates it when needed.
        /// </summary>
        private GridBagLayoutManager layoutManager;
        private Orientation layoutOrientation = Orientation.Horizontal;
        /// <summary>
        /// This field and the three after it are set by LayoutContainer, and PositionItem and
        /// GetBounds read them during that same call, so they must be set before the manager runs;
        /// they keep their last values afterwards.
        /// </summary>
        private Rectangle layoutRect;
        private UIElement layoutElement;
        private ArrayList layoutOldElements;
        private Rectangle layoutClipRect;
        internal RibbonContainerLayoutItem(Orientation layoutOrientation)
        {
            // CreateLayoutManager is virtual, so a subclass override runs here before the
            // subclass's own constructor body has run.
            this.layoutManager = this.CreateLayoutManager();
            this.layoutOrientation = layoutOrientation;
        }
        #region Properties
        internal bool AreLayoutItemsDirty
        {
            get { return this.areItemsDirty; }
        }
        /// <summary>
        /// An effectively unbounded area is passed to the minimum and preferred size calculations
        /// so that measuring is not limited by any available space.
        /// </summary>
        protected virtual Rectangle Bounds
        {
            get { return new Rectangle(0, 0, int.MaxValue, int.MaxValue); }
        }
        protected internal int[] ColumnWidths
        {
            // Goes through the LayoutManager property, so reading the widths first rebuilds dirty
            // items.
            get { return this.LayoutManager.ColumnWidths; }
        }
        protected internal LayoutItemsCollection Items
        {
            // Reads the field directly, unlike LayoutManager, so it does not rebuild dirty items;
            // code that needs current items should call VerifyLayoutItems or use LayoutManager
            // first.
            get { return this.layoutManager.LayoutItems; }
        }
        private GridBagLayoutManager LayoutManager
        {
            // Creates the manager if it is missing and then verifies the items, so every caller
            // that goes through this property sees initialized children.
            get 
            {
                if (this.layoutManager == null)
                {
                    this.layoutManager = this.CreateLayoutManager();
                }
                
                this.VerifyLayoutItems();

                return this.layoutManager; 
            }
        }
        internal Orientation LayoutOrientation
        {
            get { return this.layoutOrientation; }
        }
        #endregion //Properties

        #region Methods
        protected internal void Add(RibbonLayoutItemBase layoutItem)
        {
            if (this.layoutManager != null)
            {
                // Each child is registered with its own Constraint, which places it in the
                // grid-bag layout.
                this.layoutManager.LayoutItems.Add(layoutItem, layoutItem.Constraint);
            }
        }
        /// <summary>
        /// Flattens the whole tree into the table, keyed by each tool, and resets each tool item's
        /// SizeAdjustment along the way. Hashtable.Add throws on a duplicate key, so the same tool
        /// appearing twice anywhere in the tree makes this throw.
        /// </summary>
        internal virtual void AddLayoutItems(System.Collections.Hashtable layoutItems)
        {
            LayoutItemsCollection items = this.Items;
            for (int i = 0, count = items.Count; i < count; i++)
            {
                ILayoutItem item = items[i];

                if (item is RibbonToolLayoutItem)
                {
                    RibbonToolLayoutItem toolLayoutItem = (RibbonToolLayoutItem)item;

                    toolLayoutItem.SizeAdjustment = Size.Empty;
                    layoutItems.Add(toolLayoutItem.Tool, item);
                }
                else if (item is RibbonContainerLayoutItem)
                {
                    ((RibbonContainerLayoutItem)item).AddLayoutItems(layoutItems);
                }
            }
        }
        internal void CalculateItemPositions()
        {
            // Runs only the geometry: the shared PositionLayoutContainer reads its bounds from
            // this item's LastPosition, so LastPosition must already be set, and no UI elements
            // are created.
            this.LayoutManager.LayoutContainer(RibbonContainerLayoutItem.PositionLayoutContainer.Instance, this);
        }
        protected internal void Clear()
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.LayoutItems.Clear();
            }
        }
        protected virtual GridBagLayoutManager CreateLayoutManager()
        {
            GridBagLayoutManager layoutManager = new GridBagLayoutManager();
            // Both flags are set so the grid-bag layout stretches its items to fill the available
            // width and height.
            layoutManager.ExpandToFitWidth = true;
            layoutManager.ExpandToFitHeight = true;
            return layoutManager;
        }
        internal RibbonToolLayoutItem FindClosestToolLayoutItem(RibbonToolLayoutItem startingItem, 
                                                                RibbonLayoutItemDirection direction,
                                                                bool requireSelectable, 
                                                                bool wrap)
        {
            return (RibbonToolLayoutItem)this.FindClosestLayoutItem(startingItem, typeof(RibbonToolLayoutItem), direction, requireSelectable, wrap);
        }
        internal RibbonToolLayoutItem FindClosestToolLayoutItem(RibbonToolLayoutItem itemToExclude,
                                                                Rectangle startingRect,
                                                                RibbonLayoutItemDirection direction,
                                                                bool requireSelectable)
        {
            return (RibbonToolLayoutItem)this.FindClosestLayoutItem(itemToExclude, typeof(RibbonToolLayoutItem), startingRect, direction, requireSelectable);
        }
        internal RibbonLayoutItemBase FindClosestLayoutItem(RibbonLayoutItemBase startingItem,
                                                            System.Type requiredLayoutItemType,
                                                            RibbonLayoutItemDirection direction,
                                                            bool requireSelectable,
                                                            bool wrap)
        {
            // When there is no starting item, a one-pixel strip is built just outside this
            // container's LastPosition on the side opposite the direction, so every child lies in
            // the search direction. Example: for Below with LastPosition (0,0,100,50) the strip is
            // (0,-1,100,1), and any child with Bottom above 0 that overlaps horizontally
            // qualifies.
            Rectangle startingRect;

            if (startingItem != null)
                startingRect = startingItem.LastPosition;
            else
            {
                Rectangle lastPosition = this.LastPosition;

                switch (direction)
                {
                    case RibbonLayoutItemDirection.Above:
                        startingRect = new Rectangle(lastPosition.Left, lastPosition.Bottom, lastPosition.Width, 1);
                        break;
                    case RibbonLayoutItemDirection.Below:
                        startingRect = new Rectangle(lastPosition.Left, lastPosition.Top - 1, lastPosition.Width, 1);
                        break;
                    case RibbonLayoutItemDirection.Left:
                        startingRect = new Rectangle(lastPosition.Right, lastPosition.Top, 1, lastPosition.Height);
                        break;
                    default:
                    case RibbonLayoutItemDirection.Right:
                        startingRect = new Rectangle(lastPosition.Left - 1, lastPosition.Top, 1, lastPosition.Height);
                        break;
                }
            }

            RibbonLayoutItemBase layoutItem = this.FindClosestLayoutItem(startingItem, requiredLayoutItemType, startingRect, direction, requireSelectable);

            // Wrapping is tried only when a real starting item existed and nothing was found past
            // it.
            if (startingItem != null && layoutItem == null)
            {
                if (wrap)
                {
                    // The strip keeps the starting item's extent on the cross axis but moves to
                    // the far edge of the container. Example: moving Right from an item at x 80 to
                    // 100 in a container spanning 0 to 100 finds nothing, so the strip moves to X
                    // = -1 with width 1, and items in the same rows can be found from the left.
                    Rectangle lastPosition = this.LastPosition;


                    switch (direction)
                    {
                        case RibbonLayoutItemDirection.Above:
                            startingRect.Y = lastPosition.Bottom;
                            startingRect.Height = 1;
                            break;
                        case RibbonLayoutItemDirection.Below:
                            startingRect.Y = lastPosition.Top - 1;
                            startingRect.Height = 1;
                            break;
                        case RibbonLayoutItemDirection.Left:
                            startingRect.X = lastPosition.Right;
                            startingRect.Width = 1;
                            break;
                        default:
                        case RibbonLayoutItemDirection.Right:
                            startingRect.X = lastPosition.Left - 1;
                            startingRect.Width = 1;
                            break;
                    }

                    // The starting item is still excluded, so a wrap never returns the item it
                    // started from.
                    layoutItem = this.FindClosestLayoutItem(startingItem, requiredLayoutItemType, startingRect, direction, requireSelectable);
                }
            }

            return layoutItem;
        }
        /// <summary>
        /// Scans the direct children and recurses into nested containers that do not match the
        /// required type, then keeps the best candidate by distance along the direction, breaking
        /// ties on the cross axis.
        /// </summary>
        internal RibbonLayoutItemBase FindClosestLayoutItem(RibbonLayoutItemBase itemToExclude,
                                                            System.Type requiredLayoutItemType,
                                                            Rectangle startingRect,
                                                            RibbonLayoutItemDirection direction,
                                                            bool requireSelectable)
        {
            RibbonLayoutItemBase closestLayoutItem = null;

            for (int i = 0, count = this.Items.Count; i < count; i++)
            {
                RibbonLayoutItemBase layoutItem = this.Items[i] as RibbonLayoutItemBase;

                if (layoutItem != null)
                {
                    // Setting the item to null drops the excluded item without recursing into it.
                    if (layoutItem == itemToExclude)
                    {
                        layoutItem = null;
                    }
                    else if (requiredLayoutItemType == null || requiredLayoutItemType.IsAssignableFrom(layoutItem.GetType()))
                    {
                        bool valid = true;

                        // Selectability only filters tool items; other matching items pass this
                        // test.
                        if (requireSelectable)
                        {
                            RibbonToolLayoutItem toolItemLayoutItem = layoutItem as RibbonToolLayoutItem;

                            if (toolItemLayoutItem != null)
                            {
                                valid = toolItemLayoutItem.Tool.EnabledResolved && toolItemLayoutItem.Tool.CanActivate;
                            }
                        }

                        // do not allow invisible items to be activated
                        if (valid && !((ILayoutItem)layoutItem).IsVisible)
                            valid = false;

                        if (valid)
                        {
                            Rectangle layoutItemRectangle = layoutItem.LastPosition;

                            // A candidate must lie strictly beyond the strip's edge in the
                            // direction and overlap it on the cross axis; Above and Below test
                            // horizontal overlap, Left and Right vertical overlap.
                            switch (direction)
                            {
                                case RibbonLayoutItemDirection.Above:
                                    valid = layoutItemRectangle.Top < startingRect.Top && RectangleIntersectsWith(layoutItemRectangle, startingRect, Orientation.Horizontal);
                                    break;
                                case RibbonLayoutItemDirection.Below:
                                    valid = layoutItemRectangle.Bottom > startingRect.Bottom && RectangleIntersectsWith(layoutItemRectangle, startingRect,Orientation.Horizontal);
                                    break;
                                case RibbonLayoutItemDirection.Left:
                                    valid = layoutItemRectangle.Left < startingRect.Left && RectangleIntersectsWith(layoutItemRectangle, startingRect, Orientation.Vertical);
                                    break;
                                case RibbonLayoutItemDirection.Right:
                                    valid = layoutItemRectangle.Right > startingRect.Right && RectangleIntersectsWith(layoutItemRectangle, startingRect, Orientation.Vertical);
                                    break;
                            }
                        }

                        if (!valid)
                            layoutItem = null;
                    }
                    else if (layoutItem is RibbonContainerLayoutItem)
                    {
                        // The best match found inside the nested container then competes with this
                        // container's other children.
                        layoutItem = ((RibbonContainerLayoutItem)layoutItem).FindClosestLayoutItem(itemToExclude, 
                                                                                                   requiredLayoutItemType,
                                                                                                   startingRect, 
                                                                                                   direction, 
                                                                                                   requireSelectable);
                    }
                    else
                    {
                        layoutItem = null;
                    }
                }

                if (layoutItem != null)
                {
                    if (closestLayoutItem == null)
                    {
                        closestLayoutItem = layoutItem;
                    }
                    else
                    {
                        Rectangle closestRectangle = closestLayoutItem.LastPosition;
                        Rectangle layoutItemRectangle = layoutItem.LastPosition;

                        bool isCloser = false;
                        bool isSame = false;
                        bool isSameAlt = false;

                        // Above prefers the larger Bottom, Below the smaller Top, Left the larger
                        // Left and Right the smaller Left, so the candidate nearest the starting
                        // strip wins.
                        switch (direction)
                        {
                            case RibbonLayoutItemDirection.Above:
                                if (closestRectangle.Bottom < layoutItemRectangle.Bottom)
                                    isCloser = true;
                                else if (closestRectangle.Bottom == layoutItemRectangle.Bottom)
                                    isSame = true;

                                break;
                            case RibbonLayoutItemDirection.Below:
                                if (closestRectangle.Top > layoutItemRectangle.Top)
                                    isCloser = true;
                                else if (closestRectangle.Top == layoutItemRectangle.Top)
                                    isSame = true;
                                break;
                            case RibbonLayoutItemDirection.Left:
                                if (closestRectangle.Left < layoutItemRectangle.Left)
                                    isCloser = true;
                                else if (closestRectangle.Left == layoutItemRectangle.Left)
                                    isSameAlt = true;
                                break;
                            case RibbonLayoutItemDirection.Right:
                                if (closestRectangle.Left > layoutItemRectangle.Left)
                                    isCloser = true;
                                else if (closestRectangle.Left == layoutItemRectangle.Left)
                                    isSameAlt = true;
                                break;
                        }

                        if (!isCloser)
                        {
                            // Ties are broken by the distance from the strip's center to the
                            // candidate's nearer edge. Example: a strip at X 40 with width 20
                            // gives centerX 50; an item spanning 0 to 29 scores min(50, 21) = 21,
                            // while one spanning 60 to 79 scores min(10, 29) = 10 and wins. Right
                            // - 1 is the last pixel column.
                            if (isSame)
                            {
                                int centerX = startingRect.Left + startingRect.Width / 2;
                                int layoutItemDistance = Math.Min(Math.Abs(layoutItemRectangle.Left - centerX), Math.Abs(layoutItemRectangle.Right - 1 - centerX));
                                int closestItemDistance = Math.Min(Math.Abs(closestRectangle.Left - centerX), Math.Abs(closestRectangle.Right - 1 - centerX));

                                isCloser = layoutItemDistance < closestItemDistance;
                            }
                            else if (isSameAlt)
                            {
                                int centerY = startingRect.Top + startingRect.Height / 2;
                                int layoutItemDistance = Math.Min(Math.Abs(layoutItemRectangle.Top - centerY), Math.Abs(layoutItemRectangle.Bottom - 1 - centerY));
                                int closestItemDistance = Math.Min(Math.Abs(closestRectangle.Top - centerY), Math.Abs(closestRectangle.Bottom - 1 - centerY));

                                isCloser = layoutItemDistance < closestItemDistance;
                            }
                        }

                        // The comparison is strict, so when distances are equal the earlier item
                        // in Items order is kept.
                        if (isCloser)
                            closestLayoutItem = layoutItem;
                    }
                }
            }
            return closestLayoutItem;
        }
        internal RibbonToolLayoutItem FindToolLayoutItem(ToolBase tool)
        {
            return this.FindToolLayoutItem(tool, null);
        }
        /// <summary>
        /// Searches depth first. When parentQueue is given, each container that holds the match
        /// enqueues itself as the call unwinds, so the queue lists containers from the innermost
        /// outward.
        /// </summary>
        internal RibbonToolLayoutItem FindToolLayoutItem(ToolBase tool, Queue parentQueue)
        {

            for (int i = 0, count = this.Items.Count; i < count; i++)
            {
                // Every child is cast to RibbonLayoutItemBase, so items of other types are not
                // expected here.
                RibbonLayoutItemBase layoutItem = (RibbonLayoutItemBase)this.Items[i];
                RibbonToolLayoutItem toolLayoutItem;

                if (layoutItem is RibbonContainerLayoutItem)
                {
                    toolLayoutItem = ((RibbonContainerLayoutItem)layoutItem).FindToolLayoutItem(tool, parentQueue);
                }
                else
                {
                    toolLayoutItem = layoutItem as RibbonToolLayoutItem;
                }

                if (toolLayoutItem != null && tool == toolLayoutItem.Tool)
                {
                    if (parentQueue != null)
                        parentQueue.Enqueue(this);

                    return toolLayoutItem;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the rectangle unchanged. PositionLayoutContainer uses it to get a container's
        /// bounds, so an override that insets the rectangle moves every child in the position-only
        /// pass.
        /// </summary>
        internal virtual Rectangle GetContentRect(Rectangle rect)
        {
            return rect;
        }
        internal RibbonToolLayoutItem GetNextToolLayoutItem(RibbonToolLayoutItem startingItem,
                                                            bool requireSelectable,
                                                            bool requireVisible)
        {
            return this.GetToolLayoutItemHelper(ref startingItem, requireSelectable, requireVisible, true);
        }
        internal RibbonToolLayoutItem GetPrevToolLayoutItem(RibbonToolLayoutItem startingItem,
                                                            bool requireSelectable,
                                                            bool requireVisible)
        {
            return this.GetToolLayoutItemHelper(ref startingItem, requireSelectable, requireVisible, false);
        }
        /// <summary>
        /// The ref parameter lets nested calls report that the start has been passed: once the
        /// starting item is met it becomes null, and every later tool in traversal order, including
        /// tools in outer containers, becomes a candidate. Example: with A, B, C going forward from
        /// B, A is skipped, B clears the start and C is returned if it qualifies. A starting item
        /// that is not in the tree gives null; a null start returns the first qualifying tool.
        /// </summary>
        private RibbonToolLayoutItem GetToolLayoutItemHelper(ref RibbonToolLayoutItem startingItem,
                                                             bool requireSelectable,
                                                             bool requireVisible,
                                                             bool forward)
        {


            LayoutItemsCollection items = this.Items;

            // Going backward starts at the last index and stops at -1, so the same loop serves
            // both directions.
            int index = forward ? 0 : items.Count - 1;
            int stopIndex = forward ? items.Count : -1; ;
            int increment = forward ? 1 : -1;

            while (index != stopIndex)
            {
                ILayoutItem item = items[index];
                RibbonToolLayoutItem toolLayoutItem = item as RibbonToolLayoutItem;

                index += increment;

                if (item is RibbonContainerLayoutItem)
                    toolLayoutItem = ((RibbonContainerLayoutItem)item).GetToolLayoutItemHelper(ref startingItem, requireSelectable, requireVisible, forward);

                if (toolLayoutItem != null)
                {
                    // The starting item itself is never returned; matching it only switches the
                    // scan to looking for candidates.
                    if (toolLayoutItem == startingItem)
                        startingItem = null;
                    else if (startingItem == null)
                    {
                        if (!requireVisible || ((ILayoutItem)toolLayoutItem).IsVisible)
                        {
                            if (!requireSelectable || toolLayoutItem.Tool.EnabledResolved)
                            {
                                if (!requireSelectable || toolLayoutItem.Tool.CanActivate)
                                    return toolLayoutItem;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Marks the items dirty so that the next access through LayoutManager rebuilds them, and
        /// drops the manager's cached layout.
        /// </summary>
        public void InvalidateLayoutItems()
        {
            this.areItemsDirty = true;
            this.InvalidateLayout();
        }
        public void InvalidateLayout()
        {
            this.InvalidateLayout(false);
        }
        public void InvalidateLayout(bool recursive)
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.InvalidateLayout();
            }

            // Recursion reaches only direct container children, which then recurse into their own
            // children.
            if (recursive)
            {
                for (int i = 0, count = this.Items.Count; i < count; i++)
                {
                    RibbonContainerLayoutItem layoutItem = this.Items[i] as RibbonContainerLayoutItem;

                    if (layoutItem != null)
                    {
                        layoutItem.InvalidateLayout(true);
                    }
                }
            }
        }
        /// <summary>
        /// An empty hook that VerifyLayoutItems calls whenever the items are dirty; subclasses fill
        /// Items here.
        /// </summary>
        protected virtual void InitializeLayoutItems()
        {

        }
		/// <summary>
		/// Stores the target rect, the parent element, the reusable old elements and the parent's
		/// clip rect, which the manager then reads back through GetBounds and PositionItem. Nested
		/// containers call this with their own rect, so each container keeps its own copy.
		/// </summary>
		internal virtual void LayoutContainer(Rectangle layoutRect, UIElement layoutElement, ArrayList oldElements)
		{
			this.layoutRect = layoutRect;
			this.layoutElement = layoutElement;
			this.layoutOldElements = oldElements;
            this.layoutClipRect = layoutElement.ClipRect;

			this.LayoutManager.LayoutContainer(this, null);
		}
        /// <summary>
        /// Aligns rect1 with rect2 on one axis so that only overlap on the other axis counts.
        /// Example: with Horizontal, (10,0,20,5) and (25,50,10,1) become (10,50,20,5) against
        /// (25,50,10,1), and they intersect because x 25 to 30 lies in both.
        /// </summary>
        internal static bool RectangleIntersectsWith(Rectangle rect1, Rectangle rect2, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal)
            {
                rect1.Y = rect2.Y;
            }
            else
            {
                rect1.X = rect2.X;
            }
            return rect1.IntersectsWith(rect2);
        }
        internal void VerifyLayoutItems()
        {
            if (this.areItemsDirty)
            {
                // The flag is cleared before InitializeLayoutItems runs, so if initialization goes
                // through LayoutManager it does not start another rebuild.
                this.areItemsDirty = false;
                this.InitializeLayoutItems();
            }
        }
        #endregion //Methods

        #region RibbonLayoutItem Overrides
        protected override Size MinimumSize
        {
            get 
            {
                // Both sizes are measured by the grid-bag manager over the area from Bounds; going
                // through LayoutManager rebuilds dirty items first.
                return LayoutContainerCalcSize.CalcMinimumSize(this.LayoutManager, this.Bounds);
            }
        }
        protected override Size PreferredSize
        {
            get
            {
                return LayoutContainerCalcSize.CalcPreferredSize(this.LayoutManager, this.Bounds);
            }
        }
 
        protected internal override void ResetCachedSizes()
        {
            // Reset is passed to direct children only; nested containers pass it on to their own
            // children.
            for (int i = 0, count = this.Items.Count; i < count; i++)
            {
                RibbonLayoutItemBase layoutItem = this.Items[i] as RibbonLayoutItemBase;

                if (layoutItem != null)
                {
                    layoutItem.ResetCachedSizes();
                }
            }
        } 
        #endregion //RibbonLayoutItem Overrides

        #region ILayoutContainer Members
        Rectangle ILayoutContainer.GetBounds(object containerContext)
        {
            return this.layoutRect;
        }
        /// <summary>
        /// Called by the manager for each child during LayoutContainer. It records the child's
        /// position, skips children outside the clip rect, and otherwise reuses an old element or
        /// creates one and adds it to the parent element.
        /// </summary>
        void ILayoutContainer.PositionItem(ILayoutItem item, Rectangle rect, object containerContext)
        {
            // In a button group made only of buttons, each item except the last is widened by one
            // pixel to the right.
            if (this is ButtonGroupLayoutItem &&
                ((ButtonGroupLayoutItem)this).HasOnlyButtons &&
                item != this.Items[this.Items.Count - 1])
                rect.Width += 1;

            // The position is stored before the clip test, so navigation geometry also covers
            // items that are not drawn.
            if (item is RibbonLayoutItemBase)
                ((RibbonLayoutItemBase)item).LastPosition = rect;

            // Children outside the clip rect get no element, and any old element of theirs is not
            // extracted here.
            if (!this.layoutClipRect.IntersectsWith(rect))
                return;

            if (item is RibbonToolLayoutItem)
            {
                RibbonToolLayoutItem toolLayoutItem = (RibbonToolLayoutItem)item;
                ToolBase tool = toolLayoutItem.Tool;

                // Looks for an old element of the tool's element type for this tool; the tool may
                // return null, in which case nothing is added.
                UIElement existingElement = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, tool.GetRibbonToolUIElementType(), tool);
                UIElement newElement = tool.GetRibbonToolUIElement(this.layoutElement, existingElement, tool.DrawAsActive, tool.IsPressed);

				if (newElement != null)
                {
					newElement.Enabled = tool.EnabledResolved;
					newElement.Rect = rect;
					this.layoutElement.ChildElements.Add(newElement);
				}
            }
            else if (item is RibbonToolSeparatorLayoutItem)
            {
                // Separators are extracted with a null context, so an old separator element found
                // for that type can be reused for any separator.
                UIElement element = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonToolSeparatorUIElement), null);

                if (element == null)
                    element = new RibbonToolSeparatorUIElement(this.layoutElement);

                element.Rect = rect;
                this.layoutElement.ChildElements.Add(element);
            }
			else if (item is RibbonGroupLayoutItem)
			{
				UIElement containerElement = this.layoutElement;
				RibbonGroupLayoutItem groupLayoutItem = (RibbonGroupLayoutItem)item;
				RibbonGroup group = groupLayoutItem.Group;

				UIElement groupElement;

                // A collapsed group is drawn as a group button element instead of the full group
                // element, each reused from the old elements when one exists.
                if (groupLayoutItem.IsCollapsed)
                {
                    groupElement = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonGroupButtonUIElement), group);

                    if (groupElement == null)
                        groupElement = new RibbonGroupButtonUIElement(containerElement, group);
                }
                else
                {
                    groupElement = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonGroupUIElement), group);

                    if (groupElement == null)
                        groupElement = new RibbonGroupUIElement(containerElement, group);
                }


                groupElement.Rect = rect;
                containerElement.ChildElements.Add(groupElement);
            }
            else if (item is RibbonTabPageLayoutItem)
            {
                // we don't do anything here anymore   						
            }
			else if (item is ButtonGroupLayoutItem)
			{
				ButtonGroupLayoutItem buttonGroupLayoutItem = (ButtonGroupLayoutItem)item;

				// A reused button group element is initialized again with the current layout item
				// so that it reflects this layout.
				RibbonButtonGroupUIElement btnGroup = RibbonGroupUIElement.ExtractExistingElement(
					this.layoutOldElements,
					typeof(RibbonButtonGroupUIElement), 
					buttonGroupLayoutItem.ButtonGroup) as RibbonButtonGroupUIElement;

				if (btnGroup == null)
				{
					btnGroup = new RibbonButtonGroupUIElement(
						this.layoutElement, 
						buttonGroupLayoutItem);
				}
				else
				{
					btnGroup.Initialize(buttonGroupLayoutItem);
				}

				btnGroup.Rect = rect;
				this.layoutElement.ChildElements.Add(btnGroup);
			}
			else if (item is RibbonContainerLayoutItem)
			{
				((RibbonContainerLayoutItem)item).LayoutContainer(rect, this.layoutElement, this.layoutOldElements);
			}
            else if (item is NewRibbonGroupLayoutItem)
            {                
                // Every property below is applied on each layout, whether the element was reused
                // or newly created.
                Design.NewRibbonGroupButtonUIElement element = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(Design.NewRibbonGroupButtonUIElement), null) as Design.NewRibbonGroupButtonUIElement;

                if (element == null)
                    element = new Design.NewRibbonGroupButtonUIElement(this.layoutElement, ((NewRibbonGroupLayoutItem)item).Tab);
                else
                    element.Initialize(((NewRibbonGroupLayoutItem)item).Tab);

                element.ImageAndTextElement.Text = Shared.SR.GetString("AddRibbonGroupButtonCaption");
                element.Style = UIElementButtonStyle.ButtonSoft;
                element.ImageAndTextElement.UseTextPlacement = false;
                element.ImageAndTextElement.TextHAlign = HAlign.Center;
                element.ImageAndTextElement.TextVAlign = VAlign.Middle;
                element.ImageAndTextElement.ImageHAlign = HAlign.Left;
                element.ImageAndTextElement.ImageVAlign = VAlign.Middle;
                element.ButtonState |= UIElementButtonState.Spin1;
                element.ImageAndTextElement.MultiLine = true;
                element.ImageAndTextElement.WrapText = true;
                element.Rect = rect;
                this.layoutElement.ChildElements.Add(element);
            }
        }
        #endregion //ILayoutContainer Members

        #region PositionLayoutContainer	
        /// <summary>
        /// A stateless singleton for the position-only pass: the container context passed to the
        /// manager carries the container being laid out.
        /// </summary>
        private class PositionLayoutContainer : ILayoutContainer
        {
            static private PositionLayoutContainer instance;
            static PositionLayoutContainer()
            {
                instance = new PositionLayoutContainer();
            }
            private PositionLayoutContainer()
            {

            }
            internal static ILayoutContainer Instance
            {
                get { return instance; }
            }
            Rectangle ILayoutContainer.GetBounds(object containerContext)
            {
                // The context must be a RibbonContainerLayoutItem; its bounds are the content rect
                // of its stored LastPosition.
                RibbonContainerLayoutItem layoutItem = containerContext as RibbonContainerLayoutItem;
                return layoutItem.GetContentRect(layoutItem.LastPosition);
            }
            void ILayoutContainer.PositionItem(ILayoutItem item, Rectangle rect, object containerContext)
            {
                // Stores the position and then lays out nested containers with the nested
                // container as context. Group layout items are skipped, so positions inside a
                // group are not computed by this pass.
                RibbonLayoutItemBase layoutItem = item as RibbonLayoutItemBase;

                if (layoutItem != null)
                    layoutItem.LastPosition = rect;

                if (layoutItem is RibbonContainerLayoutItem)
                {
                    RibbonContainerLayoutItem containerLayoutItem = layoutItem as RibbonContainerLayoutItem;

                    if (containerLayoutItem is RibbonGroupLayoutItem == false)
                        containerLayoutItem.LayoutManager.LayoutContainer(this, layoutItem);
                }
            }
        }
        #endregion //PositionLayoutContainer
    }
}
