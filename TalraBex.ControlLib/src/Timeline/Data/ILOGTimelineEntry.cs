/*
 * Timeline item built on an ILOG SimpleReservation. It works out what kind of item it shows from
 * the runtime type of its activity, holds display flags and colours, and keeps layout rectangles
 * that are supplied from outside. GetItemHandleType combines Type with those rectangles to decide
 * which part of the item a mouse point falls on: a resize handle, the drag area, the text or a
 * date. Until LayoutInformation is set, hit tests return OutsideBounds, except for a bullet box
 * clicked inside its bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects;

using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;

using System.Xml.Serialization;

using TalraBex.Utils.Trace;
using TalraBex.Utils.DrawItems;


namespace TalraBex.ControlLib.Timeline.Data
{
	/// <summary>
	/// This add-on class of SimpleReservation Represents item in the TimelineGrid
	/// </summary>
	public class ILOGTimelineEntry : SimpleReservation
	{
        // Initialises a new instance of this class with the specified Read Only Objects
		protected internal ILOGTimelineEntry(SimpleGanttModel model, SimpleActivity activity, SimpleResource resource) : base(model, activity, resource) {}

        // Returns the type of area the most was in according to the passed in values
        public eTimelineItemArea GetItemHandleType(RectangleF xiItemBounds, PointF xiMousePosition)
        {
            Trace.Write(eTraceLevel.INFORMATION, "Entry: ILOGTimelineEntry.GetItemHandleType()");

            // Any point that matches no rectangle below stays OutsideBounds.
            eTimelineItemArea eRet = eTimelineItemArea.OutsideBounds;
            RectangleF rectText, rectSymbol, rectDate;
            RectangleF rectStartDate = RectangleF.Empty;
            RectangleF rectEndDate = RectangleF.Empty;

            // special case - need to allow clicking in text area no matter what
            if ((this.Type == eTimelineItemType.BulletBox) && (xiItemBounds.Contains(xiMousePosition)))
            {
                // A bullet box is caught here before the layout checks, so a click inside its
                // bounds counts as text even with no layout information.
                return eTimelineItemArea.TextArea;
            }

            if (this.LayoutInformation == null)
            {
                return eTimelineItemArea.OutsideBounds;
            }

            rectText = this.LayoutInformation.TextRectangle;
            rectSymbol = this.LayoutInformation.SymbolBounds();
            rectDate = this.LayoutInformation.DateRectangle;

            if (this.Type == eTimelineItemType.ActivityGroup)
            {
                // For activity groups the layout must be an ActivityGroupDetails, or this cast
                // throws InvalidCastException.
                rectStartDate = ((TalraBex.Utils.DrawItems.ActivityGroupDetails)this.LayoutInformation).StartDateRectangle;
                rectEndDate = ((TalraBex.Utils.DrawItems.ActivityGroupDetails)this.LayoutInformation).EndDateRectangle;
            }

            // Scale the size of the resize relative to the size of the object, if possible
            int iHandle = 6;

            // The handle width shrinks for narrow items: a width of 10 gives 6 > 4, so the handle
            // becomes (int)5 - 1 = 4; a width of 3 gives (int)1.5 - 1 = 0, which is raised to 1.
            if (iHandle > (xiItemBounds.Width / 2f - 1.0f))
            {
                iHandle = (int) (xiItemBounds.Width / 2f) - 1;

                if (iHandle < 1)
                {
                    iHandle = 1;
                }
            }

            // For activity groups the date boxes are tested first, so they take priority over the
            // resize and drag bands that overlap them.
            if (this.Type == eTimelineItemType.ActivityGroup && rectStartDate.Contains(xiMousePosition))
            {
                eRet = eTimelineItemArea.StartDateRectangle;
            }
            else if (this.Type == eTimelineItemType.ActivityGroup && rectEndDate.Contains(xiMousePosition))
            {
                eRet = eTimelineItemArea.EndDateRectangle;
            }
            else if (this.Type == eTimelineItemType.ActivityGroup && xiMousePosition.X <= rectSymbol.Left + iHandle)
            {
                eRet = eTimelineItemArea.ResizeHandleW;
            }
            else if (this.Type == eTimelineItemType.ActivityGroup && xiMousePosition.X > rectSymbol.Right - iHandle)
            {
                eRet = eTimelineItemArea.ResizeHandleE;
            }
            else if (this.Type == eTimelineItemType.ActivityGroup && xiMousePosition.Y <= rectSymbol.Top + iHandle)
            {
                eRet = eTimelineItemArea.DragDropHandle;
            }
            else if (this.Type == eTimelineItemType.ActivityGroup && xiMousePosition.Y > rectSymbol.Bottom - iHandle)
            {
                eRet = eTimelineItemArea.DragDropHandle;
            }
            else
            {
                // Reached by every non-group item, and by an activity group only when the point
                // lies inside all four handle bands.
                if ((this.Type == eTimelineItemType.Milestone || this.Type == eTimelineItemType.Meeting)
                    && rectDate.Contains(xiMousePosition.X, xiMousePosition.Y))
                {
                    eRet = eTimelineItemArea.DateRectangle;
                }
                else if (rectText.Contains(xiMousePosition))
                {
                    eRet = eTimelineItemArea.TextArea;

                    if (this.Activity is ILOGActivityGroup && ((ILOGActivityGroup)this.Activity).DataItem != null)
                    {
                        // Groups of type FromStream do not accept text clicks, so their text area
                        // reports OutsideBounds.
                        if (((ILOGActivityGroup)this.Activity).DataItem.Type == eActivityGroupType.FromStream)
                        {
                            eRet = eTimelineItemArea.OutsideBounds;
                        }
                    }
                }
                else if (this.Type == eTimelineItemType.BulletBox)
                {
                    // Special case - bullet text area only should work
                    eRet = eTimelineItemArea.OutsideBounds;
                }
                else if (rectSymbol.Contains(xiMousePosition))
                {
                    eRet = eTimelineItemArea.DragDropHandle;
                }
            }

            Trace.Write(eTraceLevel.INFORMATION, "Exit : ILOGTimelineEntry.GetItemHandleType()");

            return eRet;
        }




        protected eTimelineItemType mType;
        protected bool mDisplayText = true;
        protected bool mSelected;
        protected Color mTextColour, mTextBackgroundColour;
        protected ItemDrawDetailsBase mLayoutInformation;
 

        /// <summary>
        /// Returns the type of timeline item that this entry contains
        /// </summary>
        [XmlAttribute("type"), DefaultValue(-1)]
        public eTimelineItemType Type
        {
            get
            {
                // The type is derived from the activity's runtime class on every read; an
                // ILOGEvent that is neither a meeting nor a milestone falls through and ends up
                // Null.
                if (this.Activity is ILOGActivityGroup) { return eTimelineItemType.ActivityGroup; }
                if (this.Activity is ILOGEvent) 
                {
                    switch (((ILOGEvent)this.Activity).Type)
                    {
                        case eEventType.Meeting : return eTimelineItemType.Meeting;
                        case eEventType.Milestone: return eTimelineItemType.Milestone;
                    }

                }

                if (this.Activity is ILOGBullets) { return eTimelineItemType.BulletBox; }

                return eTimelineItemType.Null;
            }
        }
        
        public bool DisplayText
        {
            get { return mDisplayText; }
            set { mDisplayText = value; }
        }

        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        public Color TextBackgroundColour
        {
            get { return mTextBackgroundColour; }
            set { mTextBackgroundColour = value; }
        }

        public Color TextColour
        {
            get { return mTextColour; }
            set { mTextColour = value; }
        }

        /// <summary>
        /// Specific layout information about this item
        /// </summary>
        public ItemDrawDetailsBase LayoutInformation
        {
            get { return mLayoutInformation; }
            set 
            {
                // A new layout replaces the stored one only when nothing is stored yet or when
                // Bounds or Position differ; otherwise the old instance is kept. Once one is
                // stored, value must not be null, since its Bounds are read.
                if (mLayoutInformation == null)
                {
                    mLayoutInformation = value;
                    return;
                }

                if (mLayoutInformation.Bounds != value.Bounds)
                {
                    mLayoutInformation = value;
                    return;
                }

                if (mLayoutInformation.Position != value.Position)
                {
                    mLayoutInformation = value;
                    return;
                }
            }
        }
    }
}
