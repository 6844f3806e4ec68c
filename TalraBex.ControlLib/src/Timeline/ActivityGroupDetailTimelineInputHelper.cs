/*
 * Adapts the general timeline input handling to a view that shows a single activity group's
 * contents. New items are always parented to the group held in ActivityGroup, so that property
 * needs setting before items are added. Clicks and cursor shapes keep the base behaviour except
 * where the target is itself an activity group: dragging, resizing and date editing are skipped
 * there, and its handles show the standard cursor. Before a drag starts, the selection is cut down
 * to event entries.
 */
using System;
using System.Drawing;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
    public class ActivityGroupDetailTimelineInputHelper : TimelineInputHelper
    {
        #region Private Members
        /// <summary>
        /// Parent for every item added in this view; set from outside through ActivityGroup and
        /// returned unchanged by ChooseParentActivityGroup.
        /// </summary>
        private IActivityGroupRO mActivityGroup;
        #endregion
        #region Constructor
        /// <summary>
        /// Passes -1 as the second base argument, alongside the caller's assign callback.
        /// </summary>
        public ActivityGroupDetailTimelineInputHelper(TimelineInputHelper.AssignEvent xiAssignEvent) 
            : base(xiAssignEvent, -1)
        {
            Trace.Write(eTraceLevel.Low, "Entry: ActivityGroupDetailTimelineInputHelper.ActivityGroupDetailTimelineInputHelper()");
            Trace.Write(eTraceLevel.Low, "Exit : ActivityGroupDetailTimelineInputHelper.ActivityGroupDetailTimelineInputHelper()");
        }
        #endregion
        #region Public Methods
        public override void HandleItemClick(ScheduleSheet xiSheet, ILOGTimelineEntry xiItem, int X, int Y, Font xiOverrideBulletFont, eTimelineViewMode xiTimeviewMode)
        {
            bool lItemActionPerformed = true;
            // The cast assumes bounds were recorded for xiItem beforehand; the handle area below
            // is measured against them.
            RectangleF lBounds = (RectangleF)mActionTargetBounds[xiItem];
            
            ILOGTimelineEntry lItemUnderCursor = GetTimelineItem(xiSheet, X, Y);

            // The decision uses the entry under the cursor, not xiItem: when that entry is an
            // activity group, drag, resize and date edits are not started.
            lItemActionPerformed = !(lItemUnderCursor.Activity is ILOGActivityGroup);

            switch (xiItem.GetItemHandleType(lBounds, new PointF(X, Y)))
            {
                case eTimelineItemArea.DragDropHandle:
                    if (lItemActionPerformed)
                    {
                        StoreDragDropInformation(X, Y, xiItem);
                    }
                    break;
                case eTimelineItemArea.ResizeHandleE:
                    if (lItemActionPerformed)
                    {
                        BeginResize(X, Y, eTimelineAction.ResizeE);
                    }
                    break;
                case eTimelineItemArea.ResizeHandleW:
                    if (lItemActionPerformed)
                    {
                        BeginResize(X, Y, eTimelineAction.ResizeW);
                    }
                    break;
                // Text editing is not gated by the group check. Bullet entries open the bullet
                // editor with the override font; any other entry first replaces the selection with
                // just itself, then opens a text editor.
                case eTimelineItemArea.TextArea:
                    if (xiItem.Activity is ILOGBullets)
                    {
                        BeginBulletEdit(xiSheet, xiItem, X, Y, xiOverrideBulletFont);
                    }
                    else
                    {
                        ClearSelection(xiSheet, false);
                        SelectItem(xiSheet, xiItem);
                        BeginTextEdit(xiSheet, xiItem, X, Y, false);
                    }
                    break;
                case eTimelineItemArea.DateRectangle:
                    if (lItemActionPerformed)
                    {
                        BeginDateEdit(xiSheet, xiItem, X, Y, false, xiTimeviewMode);
                    }
                    break;
                case eTimelineItemArea.OutsideBounds:
                    break;
                default:
                    // No default
                    break;
            }
        }

        public override eCursorType CursorTypeFromPosition(ScheduleSheet xiSheet, Point xiPosition) 
        {
            bool lRetVal = true;
            // Group handles are only checked when no action is in progress and the application is
            // in normal mode; otherwise the base decides the cursor.
            if (mCurrentAction == eTimelineAction.None)
            {
                ILOGTimelineEntry item = GetTimelineItem(xiSheet, xiPosition.X, xiPosition.Y);

                if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Normal && item != null)
                {
                    RectangleF bounds = GetTimelineItemBounds(xiSheet, item);
                    ITimelineItem lITimelineItem = item.Activity as ITimelineItem;
                    // Example: hovering over the east resize handle of a group entry sets lRetVal
                    // to false and yields the standard cursor, whereas the same spot on a
                    // non-group entry is left to the base.
                    if (lITimelineItem is ILOGActivityGroup)
                    {
                        switch (item.GetItemHandleType(bounds, new PointF(xiPosition.X, xiPosition.Y)))
                        {
                            case eTimelineItemArea.ResizeHandleE:
                            case eTimelineItemArea.ResizeHandleW:
                            case eTimelineItemArea.DragDropHandle:
                            case eTimelineItemArea.StartDateRectangle:
                            case eTimelineItemArea.EndDateRectangle:
                                lRetVal = false;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            if (lRetVal)
            {
                return base.CursorTypeFromPosition(xiSheet, xiPosition);
            }
            else
            {
                return eCursorType.Standard;
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Ignores the row, the item type and the X position; every new item is parented to
        /// mActivityGroup, which is still null if ActivityGroup was never set.
        /// </summary>
        protected override IActivityGroupRO ChooseParentActivityGroup(ScheduleSheet xiSheet, ILOGTimelineRow xiRow,
                                                                      eDataModelItemType xiTypeToAdd, int X)
        {
            Trace.Write(eTraceLevel.Low, "Entry: ActivityGroupDetailTimelineInputHelper.ChooseParentActivityGroup()");
            Trace.Write(eTraceLevel.Low, "Exit : ActivityGroupDetailTimelineInputHelper.ChooseParentActivityGroup()");
            return mActivityGroup;
        }
        public override void BeginDragDrop(ScheduleSheet xiSheet)
        {
            Trace.Write(eTraceLevel.Low, "Entry: TimelineInputHelper.BeginDragDrop()");
            // Walks from the end so that, if ClearSelection removes entries from SelectedItems,
            // the indices still to be visited stay valid.
            for (Int32 i = SelectedItems.Count - 1; i >= 0; i--)
            {
                if (!(this.SelectedItems[i] is ILOGTimelineEntry))
                {
                    ILOGTimelineEntry lRow = this.SelectedItems[i] as ILOGTimelineEntry;
                    ClearSelection(xiSheet, new ILOGTimelineEntry[] { lRow });
                }
                else
                {
                    ILOGTimelineEntry lItem = this.SelectedItems[i] as ILOGTimelineEntry;
                    // Only entries whose activity is an event stay selected; anything else is
                    // deselected before the drag begins.
                    if (!(lItem.Activity is ILOGEvent))
                    {
                        ILOGTimelineEntry lRow = this.SelectedItems[i] as ILOGTimelineEntry;
                        ClearSelection(xiSheet, new ILOGTimelineEntry[] { lRow });
                    }

                }
            }
            // The base then starts the drag from the pruned selection.
            base.BeginDragDrop(xiSheet);
            Trace.Write(eTraceLevel.Low, "Exit : TimelineInputHelper.BeginDragDrop()");
        }
        #endregion
        #region Public Properties
        public IActivityGroupRO ActivityGroup
        { 
            get { return mActivityGroup; }
            set { mActivityGroup = value; }
        }
        #endregion
    }
}
