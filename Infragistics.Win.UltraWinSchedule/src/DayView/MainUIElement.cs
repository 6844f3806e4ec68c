#region Using directives

using System.Drawing;
using System.Security;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;

#endregion Using directives

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    /// <summary>
    /// The main UI element for the Day View.
    /// </summary>
    /// <remarks>
    /// <p class="body">The DayView.MainUIElement is a container for TopLeftAreaUIElement, Day Area Headings, and Day Areas.
    /// </p>
    /// </remarks>
    public class MainUIElement : UIElement
    {
        #region constructor

        /// <summary>
        /// Initializes an instance of the <see cref="MainUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent</param>
        public MainUIElement( UIElement parent )
            : base( parent )
        {
        }

        #endregion Constructor

        #region DrawBorders

        /// <summary>
        /// Draws the element borders.
        /// </summary>
        /// <param name="drawParams">Parameters pertaining to the element drawing operation.</param>
        /// <remarks>
        /// <p class="body">This method is typically overridden by derived classes to control the drawing of an element's borders.
        /// </p>
        /// </remarks>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            //none
        }

        #endregion // DrawBorders

        #region DrawForeground
         
        /// <summary>
        /// Draws the element's foreground.
        /// </summary>		
        /// <param name="drawParams">Parameters pertaining to the element drawing operation.</param>
        /// <remarks>
        /// <p class="body">This method is typically overridden by derived classes to control the drawing of an element's 
        /// foreground. The foreground is the portion of the element that is clipped to the element since contents may not fit.
        /// </p>
        /// </remarks>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            //none
        }

        #endregion // DrawForeground

        #region InitAppearance

        /// <summary>
        /// Intializes the appearance used to draw the element.
        /// </summary>
        /// <param name="appearance">An <see cref="AppearanceData"/> structure that is intialized with the 
        /// appearance.</param>
        /// <param name="requestedProps">Identifies the subset of properties to resolve.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDayView dayView = this.DayView;

            dayView.ResolveControlAppearanceHelper( ref appearance,
                                                    ref requestedProps,
                                                    dayView.ScheduleControlRole as UltraDayViewRole );
        }

        #endregion InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Called to position child elements
        /// </summary>
        /// <remarks>
        /// <p class="body">Called to position child elements. The elements should be positioned using the <see cref="UIElement.Rect"/> property.</p>
        /// <p class="note"><b>Note:</b> If the <c>PositionChildElements</c> method has been called, it doesn't mean that the position of the elements is known. Call <see cref="UIElement.PositionChildElementsIfRequired()"/> if it's not known whether the children elements are positioned or not.</p>
        /// </remarks>
        protected override void PositionChildElements()
        {
            UltraDayView dayView = this.DayView;

            // Set the element rects.
            //
            Rectangle rect;
            Rectangle allRect = this.RectInsideBorders;

            UIElementsCollection childElements = this.ChildElements;
            // The old children were captured just above, and this clears the live list. Each child
            // is then either taken from the old list or created new, and added again, so a child
            // that is not re-added in this pass drops out of the element.
            this.childElementsCollection = null;

            bool office2007 = dayView.ViewStyleResolved == ViewStyle.Office2007;

            // Top left area
            //
            TopLeftAreaUIElement topLeft = (TopLeftAreaUIElement)TopLeftAreaUIElement.ExtractExistingElement(childElements, typeof(TopLeftAreaUIElement), true);

            // ExtractExistingElement is given the type, so the type test is redundant in practice;
            // a null result is the case that actually leads to a new element being created.
            if( topLeft == null || topLeft is TopLeftAreaUIElement == false )
                topLeft = new TopLeftAreaUIElement(this);

            rect = allRect;
            // The top-left corner sits above the time slot label column, so it takes that column's
            // width and the heading height.
            rect.Width = dayView.TimeSlotDescriptorAreaMetrics.ContainerWidth;
            rect.Height = dayView.HeadingAreaHeight;
            
            topLeft.Rect = rect;

            this.ChildElements.Add(topLeft);

            // Turn off 'more up' and 'more down' indicators
            dayView.ShowMoreItemsDownIndicator = false;
            // Both indicators are reset on every layout pass. The day and group children
            // positioned below are the only place that can turn them back on, so a stale arrow
            // from an earlier layout never survives.
            dayView.ShowMoreItemsUpIndicator = false;

            int dayAreaHeight = dayView.DayAreaHeight;
            int dayAreaWidth = dayView.DayAreaWidth;
            int columnGroupScrollBarHeight = dayView.ColumnGroupScrollBarHeight;
            int dayHeadingHeight = dayView.HeadingAreaHeight;

            rect = allRect;
            rect.X += dayView.TimeSlotDescriptorAreaMetrics.ContainerWidth;
            rect.Width = dayAreaWidth;
            rect.Height = dayHeadingHeight;

            bool addColumnGroupScrollbar = false;

            // With a day area width of zero, no headings, groups or scroll bar are laid out; only
            // the top-left area and the time slot label area are positioned.
            if( dayAreaWidth > 0 )
            {
                #region Grouping

                if (dayView.GroupingStyle != DayViewGroupingStyle.None)
                {
                    InViewColumn lastColumn = null;
                    InViewColumnsCollection columns = dayView.InViewColumns;
                    int columnCount = columns.Count;
                    int groupOffset = 0;
                    int firstColumnIndexForCurrentGroup = 0;

                    // Set the rect equal to the area right of the container rect + the height allowed for the day area.
                    //
                    rect.Height += dayAreaHeight;

                    // Take the scroll bar into account.
                    //
                    if ( columnGroupScrollBarHeight > 0 && dayView.ColumnScrollingResolved != DayViewColumnScrolling.ColumnsAcrossGroups )
                        rect.Height += columnGroupScrollBarHeight;

                    Rectangle currentGroupRect = rect;
                    currentGroupRect.Width = 0;

                    // This walk turns consecutive columns into groups. A group ends when the next
                    // column fails IsInSameGroup, and its rect starts at the running sum of the
                    // widths of the groups before it. For example, column widths 50, 50 and 60,
                    // where the third column starts a new group, give a first group with X offset
                    // 0 and width 100, and a second group with X offset 100 and width 60.
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        // Cache reference to the column.
                        //
                        InViewColumn inViewColumn = columns[columnIndex];

                        // No need to cache the owner. If its null then it must be the first iteration.
                        //
                        if (lastColumn == null
                            || lastColumn.IsInSameGroup(inViewColumn) == false)
                        {
                            if (lastColumn != null)
                            {
                                // Add the current group rect width to the offset of the next group.
                                //
                                groupOffset += currentGroupRect.Width;

                                // Create a new group element and add it to the child elements.
                                //
                                this.AddGroupElement(childElements, firstColumnIndexForCurrentGroup, currentGroupRect);
                            }

                            firstColumnIndexForCurrentGroup = columnIndex;
                            currentGroupRect = rect;
                            currentGroupRect.Width = 0;
                            currentGroupRect.X += groupOffset;
                        }

                        currentGroupRect.Width += dayView.GetColumnWidth(columnIndex);

                        lastColumn = inViewColumn;
                    }

                    // The final group is never closed inside the loop, because closing only
                    // happens when a new group starts. It is added here. With no columns at all,
                    // lastColumn stays null and no group is added.
                    if (lastColumn != null)
                    {
                        this.AddGroupElement(childElements, firstColumnIndexForCurrentGroup, currentGroupRect);
                    }

                    if ( columnGroupScrollBarHeight > 0 && dayView.ColumnScrollingResolved == DayViewColumnScrolling.ColumnsAcrossGroups )
                        addColumnGroupScrollbar = true;
                }
                #endregion // Grouping
                else
                {
                    // TopHeadings Mode
                    //
                    HeadingAreaUIElement headingArea = (HeadingAreaUIElement)HeadingAreaUIElement.ExtractExistingElement(childElements, typeof(HeadingAreaUIElement), true);

                    if( headingArea == null || headingArea is HeadingAreaUIElement == false )
                        headingArea = new HeadingAreaUIElement(this);

                    // In Office2007 style the heading is 2 pixels shorter and the day area starts
                    // 2 pixels higher. The two areas therefore still meet edge to edge, with the
                    // day area tucked under the heading.
                    if ( office2007 )
                        rect.Height -= 2;

                    headingArea.Rect = rect;
                    this.ChildElements.Add(headingArea);

                    DayAreaUIElement dayArea = (DayAreaUIElement)DayAreaUIElement.ExtractExistingElement(childElements, typeof(DayAreaUIElement), true);

                    if( dayArea == null || dayArea is DayAreaUIElement == false )
                        dayArea = new DayAreaUIElement(this);

                    rect = allRect;
                    rect.X += dayView.TimeSlotDescriptorAreaMetrics.ContainerWidth;
                    rect.Y += dayHeadingHeight;

                    if ( office2007 )
                        rect.Y -= 2;

                    rect.Width = dayAreaWidth;
                    rect.Height = dayAreaHeight;

                    dayArea.Rect = rect;
                    this.ChildElements.Add(dayArea);

                    if ( columnGroupScrollBarHeight > 0 )
                        addColumnGroupScrollbar = true;

                    // Children of the day area are verified right away, so its nested elements are
                    // positioned within this same layout pass.
                    dayArea.VerifyChildElements( );
                }

                if ( addColumnGroupScrollbar )
                {
                    ScrollBarUIElement barEl = (ScrollBarUIElement)ScrollBarUIElement.ExtractExistingElement( childElements, typeof( ScrollBarUIElement ), true );

                    // A new bar element is built on the control's column group scroll bar. When
                    // the element is reused, only the scroll bar's configuration is refreshed.
                    if ( null == barEl )
                        barEl = new ScrollBarUIElement( this, dayView.ColumnGroupScrollBar );
                    else
                        dayView.ConfigureColumnGroupScrollBar();

                    // The bar goes directly below whichever rect was placed last: the day area in
                    // the ungrouped case, or the full grouping band in the grouped case. In
                    // Office2007 style it overlaps that rect by 2 pixels.
                    rect.Y = rect.Bottom;
                    if ( office2007 )
                        rect.Y -= 2;
                    rect.Height = columnGroupScrollBarHeight;

                    barEl.Rect = rect;

                    this.ChildElements.Add( barEl );
                }
            }

            TimeSlotDescriptorAreaContainerUIElement timeSlotDescriptorAreaContainer = (TimeSlotDescriptorAreaContainerUIElement)
                TimeSlotDescriptorAreaContainerUIElement.ExtractExistingElement(childElements,
                                                                        typeof(TimeSlotDescriptorAreaContainerUIElement), true);

            if( timeSlotDescriptorAreaContainer == null )
                timeSlotDescriptorAreaContainer = new TimeSlotDescriptorAreaContainerUIElement(this);

            rect = allRect;
            rect.Y += dayView.HeadingAreaHeight;
            rect.Width = dayView.TimeSlotDescriptorAreaMetrics.ContainerWidth;
            rect.Height = dayView.TimeSlotDescriptorAreaMetrics.Height;

            // The label area is moved up one pixel and made one pixel taller, so its bottom edge
            // stays put while it overlaps the heading's bottom line by a single pixel.
            rect.Y -= 1;
            rect.Height += 1;

            timeSlotDescriptorAreaContainer.Rect = rect;

            this.ChildElements.Add(timeSlotDescriptorAreaContainer);			
        }

        #endregion PositionChildElements

        #region Helpers

        private void AddGroupElement(UIElementsCollection oldElements, int firstColumnIndex, Rectangle groupRect)
        {
            UltraDayView dayView = this.DayView;
            // The group's date and owner are taken from its first column. All columns in the group
            // share this group, because the caller splits groups with IsInSameGroup.
            InViewColumn inViewColumn = dayView.InViewColumns[firstColumnIndex];
            GroupUIElement group = (GroupUIElement)GroupUIElement.ExtractExistingElement(oldElements, typeof(GroupUIElement), true);

            // A reused group element is re-initialized with the current date and owner, so an
            // element recycled from an earlier layout does not keep another group's values.
            if (group == null )
                group = new GroupUIElement(this, dayView, inViewColumn.Date, inViewColumn.Owner);
            else
                group.Initialize(inViewColumn.Date, inViewColumn.Owner);

            group.Rect = groupRect;

            this.ChildElements.Add(group);

            // Create any nested child elements.
            //
            group.VerifyChildElements();
        }

        #endregion Helpers

        #region public properties

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }
        #endregion public properties
    }

    /// <summary>
    /// The UIElement for text in the minutes column.
    /// </summary>
    public class MinuteUIElement : TextUIElement
    {
        #region constructor

        /// <summary>
        /// Initializes an instance of the <see cref="MinuteUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent</param>
        public MinuteUIElement( UIElement parent )
            : base( parent, "99" )
        {
        }

        #endregion Constructor

        #region InitAppearance

        /// <summary>
        /// Intializes the appearance used to draw the element.
        /// </summary>
        /// <param name="appearance">An <see cref="AppearanceData"/> structure that is intialized with the 
        /// appearance.</param>
        /// <param name="requestedProps">Identifies the subset of properties to resolve.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The day view's minute appearance is resolved first, and the base resolution runs
            // after it. Properties the day view has already resolved therefore take precedence
            // over the base defaults.
            this.DayView.ResolveMinuteElementAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region Properties

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }
        #endregion Properties
    }

    /// <summary>
    /// The UIElement that displays 'More Items' for _MoreItemsIndicatorUIElement_.
    /// </summary>
    /// <remarks>
    /// <p class="body">DayView.MoreActivityUIElement is created on a per group basis.
    /// It provides a user with information as to what other appointments are scheduled in a grouping.</p>
    /// </remarks>
    public class MoreActivityUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="MoreActivityUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public MoreActivityUIElement( UIElement parent )
            : base( parent )
        {
        }
        #endregion Constructor
    }

    /// <summary>
    /// The UIElement that displays an image for 'MoreItems Indicator'.
    /// </summary>
    /// <remarks>
    /// <p class="body">DayView.MoreDayActvitiesUIElement is created whenever any groupings
    /// are scheduled above or below the <see cref="DayArea"/>.</p>
    /// </remarks>
    public class MoreItemsIndicatorUIElement : ImageUIElement
    {
        // Controls whether the indicator points up.
        private bool up = false;

        /// <summary>
        /// Initializes an instance of the <see cref="MoreItemsIndicatorUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="up"><b>True</b> if the indicator points up, <b>false</b> otherwise.</param>
        public MoreItemsIndicatorUIElement( UIElement parent, bool up )
            : base( parent, (Image)null )
        {
            this.Initialize( up );
        }

        /// <summary>
        /// Initializes this instance of the <see cref="MoreItemsIndicatorUIElement"/> class.
        /// </summary>
        /// <param name="up">True if the indicator points up.</param>
        /// <remarks>
        /// This method is public so that we ultraschedule can reuse the
        /// element.
        /// </remarks>
        public void Initialize( bool up )
        {
            this.up = up;

            // The image is only used when the view style is not Office2007.
            // 
            UltraDayView dayView = this.Control as UltraDayView;
            // An image is assigned only outside Office2007 style and only when the element belongs
            // to an UltraDayView. In every other case the element keeps the null image passed to
            // the constructor.
            if ( null != dayView && dayView.ViewStyleResolved != ViewStyle.Office2007 )
            {
                Image image = Up ? dayView.MoreItemsUpImage
                    : dayView.MoreItemsDownImage;

                base.InitImageElement( image );
            }
        }

        #region Properties

        /// <summary>
        /// Gets the value indicating whether the indicator points up.
        /// </summary>
        /// <returns>The _Bool_ value indicating if the indicator points up.</returns>
        public bool Up { get { return this.up; } }

        /// <summary>
        /// Gets the value indicating whether the indiciator points down.
        /// </summary>
        /// <returns>The _Bool_ value indicating if the indicator points down.</returns>
        public bool Down { get { return !this.up; } }

        /// <summary>
        /// Returns the appropriate role. This is used for getting the appearance.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraScheduleControlBase control = this.Control as UltraScheduleControlBase;
                UltraScheduleControlRoleBase role = control != null ? control.ScheduleControlRole : null;
                ScheduleControlBaseApplicationStylingRole roleType = this.Up
                    ? ScheduleControlBaseApplicationStylingRole.MoreItemIndicatorUp
                    : ScheduleControlBaseApplicationStylingRole.MoreItemIndicatorDown;

                // The role is picked from the Up flag, so up and down indicators can be styled
                // separately.
                return role.GetRole( roleType );
            }
        }
        #endregion Properties
    }
}
