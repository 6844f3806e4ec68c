using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ILOG.Views;


using TalraBex.Controller;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Misc;
using TalraBex.ControlLib.NavigationBar;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.DrawItems;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Palette
{
    /// <summary>
    /// The Palette class simply contains data used to display a list of activity palettes, the palette list
    ///  has a special view object that controls its display, this wrapper class allows the control to 
    /// exist inside MS VS without throwing exceptions.
    /// </summary>
    public class Palette : TalraBexControlBase
    {
        /// <summary>
        /// This method defines the delegate for the event handler that is used to alert the parent that
        /// a mouse gesture that would indicate a drag drop has occured.
        /// </summary>
        /// <param name="sender">The control that raised the event</param>
        /// <param name="e">The args associated with the drap drop that occurred</param>
        public delegate void PaletteDragDrop(object sender, PaletteDragDropEventArgs e);

        /// <summary>
        /// This method defines the delegate for the event handler that is used to alert the parent that
        /// a double click has occured on one of the palette items.
        /// </summary>
        /// <param name="sender">The control that raised the event</param>
        /// <param name="e">The args associated with the palette item that was double clicked</param>
        public delegate void PaletteDoubleClick(object sender, PaletteDoubleClickEventArgs e);

        /// <summary>
        /// The component designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>The picture box that contains the Activity Group palette image.</summary>
        protected PictureBox mActivityGroupGraphic;
        /// <summary>The picture box that contains the Action palette image.</summary>
        protected PictureBox mActionGraphic;
        /// <summary>The picture box that contains the Milestone palette image.</summary>
        protected PictureBox mMilestoneGraphic;
        /// <summary>The picture box that contains the Meeting palette image.</summary>
        protected PictureBox mMeetingGraphic;
        /// <summary>This palette title label that displays the title text.</summary>
        protected SidebarLabel mPaletteTitle;

        /// <summary>Graphical details of the Activity Group palette item.</summary>
        protected ActivityGroupDetails mActivityGroupDetail;
        /// <summary>Graphical Details of the Action palette item.</summary>
        protected ActionDetails  mActionDetail;
        /// <summary>Graphical Details of the Milestone palette item.</summary>
        protected MilestoneDetails  mMilestoneDetail;
        /// <summary>Graphical Details of the Meeting palette item.</summary>
        protected MeetingDetails  mMeetingDetail;
        /// <summary>Graphical Details of the Contact palette item.</summary>
        protected  ContactDetails mContactDetail;
        /// <summary>Graphical Details of the Issue palette item.</summary>
        protected IssueDetails mIssueDetail;

        private PictureBox mContactGraphic;
        private PictureBox mIssueGraphic;

        /// <summary>The type of the palette that mouse down was originally pressed on.</summary>
        protected ePaletteItemType mPaletteItemType = ePaletteItemType.Null;
        /// <summary>Records the position of the mouse press for drag and drop purposes</summary>
        protected Rectangle mMouseDownRectangle;
        /// <summary>Size of the drag (determined by initial mouse down event)</summary>
        protected Size mDragSize;

        /// <summary>
        /// This method is called by the OS to instantiate the <see cref="Palette"/> class and register
        /// the events for the subcontrols and the ActiveViewHasChanged events.
        /// </summary>
        public Palette()
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.Palette()");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The leading space puts a small gap between the title text and the left edge.
            mPaletteTitle.Text = " " + StringCache.Instance["PaletteTitleText"];
            mPaletteTitle.TextAlign = ContentAlignment.MiddleLeft;
            BackColor = SystemColors.Window;

            Trace.Write(eTraceLevel.DROP_THROUGH, "Register the events of the palette subcontrols (in Palette)");

            // Register for the mouse events of the palette items
            RegisterPaletteItemEvents(mActivityGroupGraphic);
            RegisterPaletteItemEvents(mMeetingGraphic);
            RegisterPaletteItemEvents(mActionGraphic);
            RegisterPaletteItemEvents(mMilestoneGraphic);
            RegisterPaletteItemEvents(mContactGraphic);
            RegisterPaletteItemEvents(mIssueGraphic);

            // This subscribes to the shared state manager. From then on, the set of enabled tiles
            // follows each change of the active view.
            ApplicationStateManager.Instance.OnActiveViewChanged +=
                new ApplicationStateManager.ActiveViewChangedHandler(ActiveViewHasChanged);

            Trace.Write(eTraceLevel.DROP_THROUGH, "Create and set the instances of the ItemDrawDetailsBase objects in Palette()");

            // Only the activity group details are flagged as coming from the palette.
            mActivityGroupDetail = new ActivityGroupDetails(false);
            mActivityGroupDetail.IsFromPalette = true;
            mActivityGroupDetail.OverrideFontSize(CustomSettings.Font.Palette.AGFontSize); 

            mMeetingDetail = new MeetingDetails(false);
            mMeetingDetail.OverrideFontSize(CustomSettings.Font.Palette.MeetingFontSize);
            // The symbols are scaled down so that they fit the 55x35 tiles.
            mMeetingDetail.OverrideSymbolScale(25.0f);

            mActionDetail = new ActionDetails(false);
            mActionDetail.OverrideFontSize(CustomSettings.Font.Palette.ActionFontSize);
            mActionDetail.OverrideSymbolScale(25.0f);

            mMilestoneDetail = new MilestoneDetails(false);
            mMilestoneDetail.OverrideFontSize(CustomSettings.Font.Palette.MilestoneFontSize);
            mMilestoneDetail.OverrideSymbolScale(25.0f);

            mContactDetail = new ContactDetails(false);
            mContactDetail.OverrideFontSize(CustomSettings.Font.Palette.ContactFontSize);
            mContactDetail.OverrideSymbolScale(25.0f);

            mIssueDetail = new IssueDetails(false);
            mIssueDetail.OverrideFontSize(CustomSettings.Font.Palette.IssueFontSize);
            mIssueDetail.OverrideSymbolScale(25.0f);

            // The palette background also forwards its moves to the same handler. Those
            // coordinates are relative to the palette, while the box was recorded relative to the
            // tile.
            MouseMove += new MouseEventHandler(PaletteItem_MouseMove);

            SetPaletteText();

            // Every tile starts disabled. Tiles only become enabled once an active-view change is
            // reported.
            PaletteItemDisable(ePaletteItemType.Action);
            PaletteItemDisable(ePaletteItemType.ActivityGroup);
            PaletteItemDisable(ePaletteItemType.Milestone);
            PaletteItemDisable(ePaletteItemType.Meeting);
            PaletteItemDisable(ePaletteItemType.Contact);
            PaletteItemDisable(ePaletteItemType.Issue);

            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.Palette()");
        }

        /// <summary>
        /// The Flip command invokes this method when the text of the palette item should be changed to reflect
        /// a new language setting.
        /// </summary>
        public void SetPaletteText()
        {
            // The text is read from the string cache each time this runs. Calling it again after a
            // language change relabels the tiles, and Refresh repaints them.
            mActivityGroupDetail.Text = StringCache.Instance["ActivityGroupTag"];

            mMeetingDetail.Text   =StringCache.Instance["MeetingTag"];
            mActionDetail.Text    = StringCache.Instance["ActionTag"];
            mMilestoneDetail.Text = StringCache.Instance["MilestoneTag"];
            mContactDetail.Text   = StringCache.Instance["ContactTag"];
            Refresh();
        }

        /// <summary>
        /// This method disables a palette item and makes its graphical appearance gray, when
        /// certain activities or applications modes are not valid.
        /// </summary>
        /// <param name="xiItemType">The type of palette item to disable</param>
        private void PaletteItemDisable(ePaletteItemType xiItemType)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItemDisable()");

            ItemDrawDetailsBase   lItemDetails;
            Control lControl;

            // Both lookups must return an object for this type. A Null type has no tile and no
            // draw details.
            lItemDetails = ItemDetailsFromEnum(xiItemType);
            lControl = ControlFromEnum(xiItemType);

            lControl.Enabled = false;
            // The disabled look is applied through the draw details, because the tile image is
            // painted from them in PaletteItem_Paint.
            lItemDetails.SymbolFillColour = CustomSettings.Colours.Disabled;

            // The activity group text colour is derived from its fill colour, so the label stays
            // readable on the grey fill. Other items use the fixed disabled colour.
            if (xiItemType != ePaletteItemType.ActivityGroup)
            {
                lItemDetails.ItemTextColour = CustomSettings.Colours.Disabled;
            }
            else
            {
                lItemDetails.ItemTextColour = CustomSettings.Colours.GetSuitableTextColour(lItemDetails.SymbolFillColour);
            }
            // Border is only available for image based controls, gradient
            // paint of other controls ignores 
            if (lItemDetails is IImageBasedDetails)
            {
                ((IImageBasedDetails)lItemDetails).Enabled = false;
            }

            // Invalidate forces a repaint, so the new colours are drawn through PaletteItem_Paint.
            lControl.Invalidate();
        }

        /// <summary>
        /// This method enables the palette item for use in the appropriate application mode and
        /// paints it in the appropriate colour.
        /// </summary>
        /// <param name="xiItemType"></param>
        private void PaletteItemEnable(ePaletteItemType xiItemType)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItemEnable()");

            ItemDrawDetailsBase lItemDetails;
            Control lControl;

            lItemDetails = ItemDetailsFromEnum(xiItemType);
            lControl = ControlFromEnum(xiItemType);

            lControl.Enabled = true;
            // The fill colour has to be set before the switch below, because the activity group
            // text colour is computed from it.
            lItemDetails.SymbolFillColour = ColourFromEnum(xiItemType);

            switch (xiItemType)
            {
                case ePaletteItemType.Action:
                    lItemDetails.ItemTextColour = CustomSettings.Colours.ActionText;
                    break;

                case ePaletteItemType.ActivityGroup:
                    // The text colour is chosen to contrast with the configured fill colour for
                    // new activity groups.
                    lItemDetails.ItemTextColour = CustomSettings.Colours.GetSuitableTextColour(lItemDetails.SymbolFillColour);
                    break;

                case ePaletteItemType.Meeting:
                    lItemDetails.ItemTextColour = CustomSettings.Colours.MeetingText;
                    break;

                case ePaletteItemType.Milestone:
                    lItemDetails.ItemTextColour = CustomSettings.Colours.MilestoneText;
                    break;

                case ePaletteItemType.Contact:
                    lItemDetails.ItemTextColour = CustomSettings.Colours.ContactText;
                    break;

                case ePaletteItemType.Issue:
                    lItemDetails.ItemTextColour = CustomSettings.Colours.IssueText;
                    break;
            }

            // Any border on a picture box tile is removed when the tile is enabled.
            if (lControl is PictureBox)
            {
                ((PictureBox)lControl).BorderStyle = BorderStyle.None;
            }

            // Border is only available for image based controls, gradient
            // paint of other controls ignores 
            if (lItemDetails is IImageBasedDetails)
            {
                ((IImageBasedDetails)lItemDetails).Enabled = true;
            }

            // Invalidate forces a repaint, so the enabled colours are drawn through
            // PaletteItem_Paint.
            lControl.Invalidate();
        }

        /// <summary>
        /// This method is used to perform the event registration of palette items, so that they can 
        /// be drag-and-dropped or double clicked.
        /// </summary>
        /// <param name="xiControl">The palette control to which to register events</param>
        protected void RegisterPaletteItemEvents(Control xiControl)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.RegisterPaletteItemEvents()");

            // Every tile shares these handlers. Each handler works out which tile sent the event
            // by comparing the sender with the tile fields.
            xiControl.MouseDown += new MouseEventHandler(PaletteItem_MouseDown);
            xiControl.MouseMove += new MouseEventHandler(PaletteItem_MouseMove);
            xiControl.MouseUp +=   new MouseEventHandler(PaletteItem_MouseUp);
            xiControl.DoubleClick += new EventHandler(PaletteItem_DoubleClick);
            xiControl.Paint += new PaintEventHandler(PaletteItem_Paint);
            xiControl.DragOver += new DragEventHandler (DragOverHandler);

            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.RegisterPaletteItemEvents()");
        }

        /// <summary>
        /// This method is used when a handler needs to be created for the drag over sequence
        /// that overrides the existing one, for those parts of the sequence that are invalid
        /// when the command is undertoaken.
        /// </summary>
        /// <param name="sender">The native control performing the drag over event</param>
        /// <param name="e">The drag over event args associated with the drag drop sequence</param>
        protected override void DragOverHandler(object sender, DragEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.DragOverHandler()");

            // The base handler runs first, and its effect is then replaced with Move for drags
            // over a tile.
            base.DragOverHandler(sender, e);

            e.Effect = DragDropEffects.Move;

            Trace.Write(eTraceLevel.EXIT, "Exit : Palette.DragOverHandler()");
        }

        /// <summary>
        /// This event handler is called when the active view has changed, so that the Palette
        /// can verify which items are applicable in which application modes.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event args associated with the event</param>
        private void ActiveViewHasChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.ActiveViewHasChanged()");

            eViewType lActiveType;

            lActiveType = ApplicationStateManager.Instance.ActiveView;

            // Each view enables or disables tiles explicitly, because a tile keeps its previous
            // state until some branch touches it.
            switch (lActiveType)
            {
                case eViewType.Timeline:
                    PaletteItemDisable(ePaletteItemType.Action);
                    PaletteItemEnable(ePaletteItemType.ActivityGroup);
                    PaletteItemEnable(ePaletteItemType.Milestone);
                    PaletteItemEnable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                case eViewType.OperationalStructure:
                    PaletteItemEnable(ePaletteItemType.Action);
                    PaletteItemDisable(ePaletteItemType.ActivityGroup);
                    PaletteItemEnable(ePaletteItemType.Milestone);
                    PaletteItemEnable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                case eViewType.DiscourseStructure:
                    PaletteItemEnable(ePaletteItemType.Action);
                    PaletteItemEnable(ePaletteItemType.ActivityGroup);
                    PaletteItemEnable(ePaletteItemType.Milestone);
                    PaletteItemEnable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                case eViewType.MilestoneView:  // gantt
                    PaletteItemEnable(ePaletteItemType.Action);
                    PaletteItemDisable(ePaletteItemType.ActivityGroup);
                    PaletteItemEnable(ePaletteItemType.Meeting);
                    PaletteItemEnable(ePaletteItemType.Milestone);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                case eViewType.MilestoneManager:  // Milestone
                    PaletteItemDisable(ePaletteItemType.Action);
                    PaletteItemEnable(ePaletteItemType.ActivityGroup);
                    PaletteItemDisable(ePaletteItemType.Milestone);
                    PaletteItemDisable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                case eViewType.Contacts:
                    PaletteItemDisable(ePaletteItemType.Action);
                    PaletteItemDisable(ePaletteItemType.ActivityGroup);
                    PaletteItemDisable(ePaletteItemType.Milestone);
                    PaletteItemDisable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                case eViewType.IssuesView:
                    PaletteItemEnable(ePaletteItemType.Action);
                    PaletteItemDisable(ePaletteItemType.ActivityGroup);
                    PaletteItemDisable(ePaletteItemType.Milestone);
                    PaletteItemDisable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemEnable(ePaletteItemType.Issue);
                    break;

                case eViewType.MainMenu:
                    PaletteItemDisable(ePaletteItemType.Action);
                    PaletteItemDisable(ePaletteItemType.ActivityGroup);
                    PaletteItemDisable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Milestone);
                    PaletteItemEnable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;

                // Any view not listed above disables every tile.
                default:
                    PaletteItemDisable(ePaletteItemType.Action);
                    PaletteItemDisable(ePaletteItemType.ActivityGroup);
                    PaletteItemDisable(ePaletteItemType.Milestone);
                    PaletteItemDisable(ePaletteItemType.Meeting);
                    PaletteItemDisable(ePaletteItemType.Contact);
                    PaletteItemDisable(ePaletteItemType.Issue);
                    break;
            }
            Trace.Write(eTraceLevel.EXIT, "Exit : Palette.ActiveViewHasChanged()");
        }

        /// <summary>
        /// This method returns the corresponding colour of the palette item type.
        /// </summary>
        /// <param name="xiItemType">The item type to return the colour for</param>
        /// <returns>Returns the correct colour for the palette item type</returns>
        protected Color ColourFromEnum(ePaletteItemType xiItemType)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.ColourFromEnum()");

            // Color.Empty is returned for a type that is not listed, such as Null.
            Color lItemColour = Color.Empty;

            switch (xiItemType)
            {
                case ePaletteItemType.Action:
                    lItemColour = CustomSettings.Colours.Action;
                    break;
                case ePaletteItemType.ActivityGroup:
                    lItemColour = CustomSettings.Colours.DefaultNewActivityGroup;
                    break;
                case ePaletteItemType.Meeting:
                    lItemColour = CustomSettings.Colours.Meeting;
                    break;
                case ePaletteItemType.Milestone:
                    lItemColour = CustomSettings.Colours.Milestone;
                    break;
                case ePaletteItemType.Contact:
                    lItemColour = CustomSettings.Colours.Contact;
                    break;
                case ePaletteItemType.Issue:
                    lItemColour = CustomSettings.Colours.Issue;
                    break;
            }
            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.ColourFromEnum");
            return lItemColour;
        }

        /// <summary>
        /// This method returns the corresponding object that represents the item type.
        /// </summary>
        /// <param name="xiItemType">The item type to return the object </param>
        /// <returns>Returns the control that corresponds to the palette item passed in</returns>
        protected Control ControlFromEnum(ePaletteItemType xiItemType)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.ControlFromEnum()");

            // Null is returned for a type with no tile.
            Control lItemObject = null;

            switch (xiItemType)
            {
                case ePaletteItemType.Action:
                    lItemObject = mActionGraphic;
                    break;
                case ePaletteItemType.ActivityGroup:
                    lItemObject = mActivityGroupGraphic;
                    break;
                case ePaletteItemType.Meeting:
                    lItemObject = mMeetingGraphic;
                    break;
                case ePaletteItemType.Milestone:
                    lItemObject = mMilestoneGraphic;
                    break;
                case ePaletteItemType.Contact:
                    lItemObject = mContactGraphic;
                    break;
                case ePaletteItemType.Issue:
                    lItemObject = mIssueGraphic;
                    break;
            }
            return lItemObject;
        }

        /// <summary>
        /// This method returns the corresponding <see cref="ItemDrawDetailsBase"/> object 
        /// for the palette item type specified.
        /// </summary>
        /// <param name="xiItemType">The item type to return the draw details  for</param>
        /// <returns>Returns the draw details that correspond to the palette item passed in</returns>
        protected ItemDrawDetailsBase ItemDetailsFromEnum(ePaletteItemType xiItemType)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.ItemDetailsFromEnum()");

            // Null is returned for a type with no draw details.
            ItemDrawDetailsBase lItemDetails = null;

            switch (xiItemType)
            {
                case ePaletteItemType.Action:
                    lItemDetails = mActionDetail;
                    break;
                case ePaletteItemType.ActivityGroup:
                    lItemDetails = mActivityGroupDetail;
                    break;
                case ePaletteItemType.Meeting:
                    lItemDetails = mMeetingDetail;
                    break;
                case ePaletteItemType.Milestone:
                    lItemDetails =mMilestoneDetail;
                    break;
                case ePaletteItemType.Contact:
                    lItemDetails = mContactDetail;
                    break;
                case ePaletteItemType.Issue:
                    lItemDetails = mIssueDetail;
                    break;
            }
            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.ItemDetailsFromEnum()");

            return lItemDetails;
        }

        /// <summary>
        /// This method returns the corresponding palette item type that correseponds to the control.
        /// </summary>
        /// <param name="xiControl">The control to return the palette item type matching it</param>
        /// <returns>Returns the palette item type that corresponds to the control passed in</returns>
        protected ePaletteItemType PaletteItemTypeFromControl(object xiControl)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItemTypeFromControl()");

            ePaletteItemType lItemType = ePaletteItemType.Null;

            // Controls are matched by reference. Any other sender, including the palette itself,
            // yields Null.
            if (xiControl == mActivityGroupGraphic)
            {
                lItemType = ePaletteItemType.ActivityGroup;
            }
            else if (xiControl == mMeetingGraphic)
            {
                lItemType = ePaletteItemType.Meeting;
            }
            else if (xiControl == mActionGraphic)
            {
                lItemType = ePaletteItemType.Action;
            }
            else if (xiControl == mMilestoneGraphic)
            {
                lItemType = ePaletteItemType.Milestone;
            }
            else if (xiControl == mContactGraphic)
            {
                lItemType = ePaletteItemType.Contact;
            }
            else if (xiControl == mIssueGraphic)
            {
                lItemType = ePaletteItemType.Issue;
            }
            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.PaletteItemTypeFromControl()");

            return lItemType;
        }

        /// <summary>
        /// This method is the event handler for the mouse down sequence.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">The args associated with the event</param>
        private void PaletteItem_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItem_MouseDown()");

            mPaletteItemType = PaletteItemTypeFromControl(sender);
            // Only a single click arms a drag. The second press of a double click clears the box,
            // so the DoubleClick handler runs without a drag also starting from the same gesture.
            if (e.Clicks == 1)
            {
                // The box is only recorded when the press landed on a known tile. On a press with
                // an unrecognised sender, the type stays Null and no drag is armed.
                if (mPaletteItemType != ePaletteItemType.Null)
                {
                    mDragSize = SystemInformation.DragSize;
                    // The drag box is centred on the press point, so a drag begins only once the
                    // pointer leaves it. For example, with a 4x4 system drag size and a press at
                    // (20,10), the top-left corner is (18,8) and the box covers 18..21 by 8..11.
                    Point lTopLeft = new Point(e.X - (mDragSize.Width / 2), e.Y - (mDragSize.Height / 2));
                    mMouseDownRectangle = new Rectangle(lTopLeft, mDragSize);
                }
            }
            else
            {
                mMouseDownRectangle = Rectangle.Empty;
            }
            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.PaletteItem_MouseDown()");
        }

        /// <summary>
        /// This method is the event handler for the mouse move sequence.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">The args associated with the event</param>
        private void PaletteItem_MouseMove(object sender, MouseEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItem_MouseMove()");

            // Rectangle.Empty means that no drag is armed. A drag starts only when three things
            // hold: a press was recorded, the pointer has moved outside the box, and the
            // application is in arrow mode. In any other mode, moving the mouse never raises the
            // event.
            if (mMouseDownRectangle != Rectangle.Empty &&
                !mMouseDownRectangle.Contains(e.X, e.Y) &&
                (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.ArrowMode))
            {
                if (mPaletteDragDrop != null)
                {
                    try
                    {
                        // Menu layout is suspended while the subscriber carries out its drag. The
                        // finally block resumes it even if the handler throws, so the suspend and
                        // resume calls always stay paired.
                        ApplicationStateManager.Instance.SuspendMenuLayout();

                        PaletteDragDropEventArgs lDragDropEventArgs = new PaletteDragDropEventArgs(e, mPaletteItemType);
                        Trace.Write(eTraceLevel.DROP_THROUGH, "Request a drag drop (in PaletteItem_MouseMove)");
                        // The palette takes focus before the handler runs, in the same way as the
                        // double-click path.
                        Focus();
                        mPaletteDragDrop(this, lDragDropEventArgs);
                    }
                        
                    finally 
                    {
                        ApplicationStateManager.Instance.ResumeMenuLayout();
                    }
                }
                // The state is cleared whether or not anyone is subscribed. This means a single
                // press produces at most one drag request, and another mouse down is needed before
                // the next one.
                ResetDragDrop();
            }
            // The cursor is reapplied on every move, so it follows the application's current
            // cursor even when no drag starts.
            Cursor = ApplicationStateManager.Instance.ActiveCursor;
            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.PaletteItem_MouseMove()");
        }

        /// <summary>
        /// This method allows the current drag and drop sequence to be reset, so that a new mouse down 
        /// event becomes necessary mto perform another drag and drop.
        /// </summary>
        public void ResetDragDrop()
        {
            // Both fields go back to their unarmed values. Code outside this class can call this
            // to cancel a drag in progress.
            mPaletteItemType = ePaletteItemType.Null;
            mMouseDownRectangle = Rectangle.Empty;
        }

        /// <summary>
        /// This method is the event handler for the mouse up sequence, which terminates the drag
        /// and drop event.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">The args associated with the event</param>
        private void PaletteItem_MouseUp(object sender, MouseEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItem_MouseUp()");

            // Releasing the mouse disarms any pending drag, so a later move without a new press
            // starts nothing.
            mPaletteItemType = ePaletteItemType.Null;
            mMouseDownRectangle = Rectangle.Empty;

            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.PaletteItem_MouseUp()");
        }

        /// <summary>
        /// This method is the event handler for the double click event on a palette item
        /// which causes the creation of a new object.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">The args associated with the event</param>
        private void PaletteItem_DoubleClick(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: PaletteItem_DoubleClick()");

            // we need to give the palette the focus, otherwise if you double click on
            // the palette, the item is created but showing will throw an exeception.
            // because it cannot set focus to the textbox in the activity group or meeting etc.
            Focus();

            // The type is taken from the sender rather than from the stored drag type, because the
            // second press of a double click clears the drag state.
            ePaletteItemType lItemType = PaletteItemTypeFromControl(sender);
            if (lItemType != ePaletteItemType.Null)
            {
                // The event is raised only when a tile was hit and there is at least one
                // subscriber.
                if (mPaletteDoubleClick != null)
                {
                    PaletteDoubleClickEventArgs lDoubleClickEventArgs = new PaletteDoubleClickEventArgs(lItemType);
                    Trace.Write(eTraceLevel.DROP_THROUGH, "Raise the OnPaletteDoubleClickEvent (in PaletteItem_DoubleClick)");

                    mPaletteDoubleClick(this, lDoubleClickEventArgs);
                }
            }

            Trace.Write(eTraceLevel.EXIT, "Exit: PaletterItem_DoubleClick()");
        }

        /// <summary>
        /// This method is the event handler for the paint event, which causes the palette
        /// item to be displayed.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">The args associated with the event</param>
        private void PaletteItem_Paint(object sender, PaintEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.PaletteItem_Paint()");

            ePaletteItemType lItemType = PaletteItemTypeFromControl(sender);
            ItemDrawDetailsBase lItemDetails = ItemDetailsFromEnum(lItemType);

            Trace.Write(eTraceLevel.DROP_THROUGH, "Calculate and display the control (in PaletteItem_Paint)");

            // Perform the layout and rendering the text associated with a theme.
            lItemDetails.Bounds = ((Control)sender).Bounds.Size;

            lItemDetails.CalculateLayout(e.Graphics);
            lItemDetails.Draw(e.Graphics);

            Trace.Write(eTraceLevel.EXIT, "Exit: Palette.PaletteItem_Paint()");
        }

        /// <summary>
        /// This event handler is called when the drag and drop sequence has ocurred over the Canvas.
        /// This handler overrides the base classes <see cref="TalraBexControlBase"/> event handler for 
        /// the palette control, which needs to clear the palette item type once a drag drop is done.
        /// </summary>
        /// <param name="sender">The native control performing the drag drop event</param>
        /// <param name="e">The drag drop event args associated with the drag drop sequence</param>
        protected override void DragDropHandler(object sender, DragEventArgs e)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.DragDropHandler()");

            // The recorded item type is cleared before the base handler runs. That way a drop
            // never leaves a stale type for the next gesture.
            mPaletteItemType = ePaletteItemType.Null;
            
            base.DragDropHandler(sender, e);

            Trace.Write(eTraceLevel.EXIT, "Exit : Palette.DragDropHandler()");
        }

        /// <summary>
        /// This event is raised when a drag drop gesture has occurred on 
        /// one of the palette items.
        /// </summary>
        public event PaletteDragDrop OnPaletteDragDrop
        {
            // Synchronized locks on the instance, so adding and removing handlers from different
            // threads cannot lose an update to the delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mPaletteDragDrop += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mPaletteDragDrop -= value;
            }
        }

        /// <summary>
        /// This method used to register for the double click events that can occur on the palette.
        /// </summary>
        public event PaletteDoubleClick OnPaletteDoubleClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mPaletteDoubleClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mPaletteDoubleClick -= value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Trace.Write(eTraceLevel.ENTRY, "Entry: Palette.Dispose()");

            // components may be null, so it is only disposed when it exists and disposing is true.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
            Trace.Write(eTraceLevel.EXIT, "Exit : Palette.Dispose()");
        }

        /// <summary>
        /// Returns the height of the contents of the control (excluding 
        /// outlook sidebar tabs).
        /// </summary>
        public int BodyHeight
        {
            get 
            { 
                // The body height is the palette height minus the title height. For example, with
                // the designer sizes, 160 - 24 = 136.
                return Height - mPaletteTitle.Height; 
            }
        }

        /// <summary>
        /// Before the contents of the PaletteBar are painted, ensure that
        /// the gradient brush is moved to a location that will fit within
        /// the range of colours that the mGradientBrush field value expects
        /// when it is created.
        /// </summary>
        /// <param name="pevent">PaintEventArgs consisting of the clipping rectangle 
        /// and the graphics to paint to</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The brush offset is BodyHeight - Height, which equals minus the title height (-24
            // with the designer sizes). This shifts the gradient so that it lines up with the
            // sidebar's range across the full height.
            pevent.Graphics.FillRectangle(
                NavBar.GetSidebarBrush(BodyHeight - Height, Height),
                pevent.ClipRectangle);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.mActivityGroupGraphic = new System.Windows.Forms.PictureBox();
            this.mActionGraphic = new System.Windows.Forms.PictureBox();
            this.mPaletteTitle = new TalraBex.ControlLib.Misc.SidebarLabel();
            this.mMilestoneGraphic = new System.Windows.Forms.PictureBox();
            this.mMeetingGraphic = new System.Windows.Forms.PictureBox();
            this.mContactGraphic = new System.Windows.Forms.PictureBox();
            this.mIssueGraphic = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mActivityGroupGraphic
            // 
            this.mActivityGroupGraphic.BackColor = System.Drawing.Color.Transparent;
            this.mActivityGroupGraphic.Location = new System.Drawing.Point(5, 30);
            this.mActivityGroupGraphic.Name = "mActivityGroupGraphic";
            this.mActivityGroupGraphic.Size = new System.Drawing.Size(55, 35);
            this.mActivityGroupGraphic.TabIndex = 0;
            this.mActivityGroupGraphic.TabStop = false;
            // 
            // mActionGraphic
            // 
            this.mActionGraphic.BackColor = System.Drawing.Color.Transparent;
            this.mActionGraphic.Location = new System.Drawing.Point(2, 74);
            this.mActionGraphic.Name = "mActionGraphic";
            this.mActionGraphic.Size = new System.Drawing.Size(55, 35);
            this.mActionGraphic.TabIndex = 2;
            this.mActionGraphic.TabStop = false;
            // 
            // mPaletteTitle
            // 
            this.mPaletteTitle.BackColor = System.Drawing.SystemColors.Window;
            this.mPaletteTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.mPaletteTitle.Location = new System.Drawing.Point(0, 0);
            this.mPaletteTitle.Name = "mPaletteTitle";
            this.mPaletteTitle.Size = new System.Drawing.Size(120, 24);
            this.mPaletteTitle.TabIndex = 3;
            this.mPaletteTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mMilestoneGraphic
            // 
            this.mMilestoneGraphic.BackColor = System.Drawing.Color.Transparent;
            this.mMilestoneGraphic.Location = new System.Drawing.Point(63, 74);
            this.mMilestoneGraphic.Name = "mMilestoneGraphic";
            this.mMilestoneGraphic.Size = new System.Drawing.Size(55, 35);
            this.mMilestoneGraphic.TabIndex = 4;
            this.mMilestoneGraphic.TabStop = false;
            // 
            // mMeetingGraphic
            // 
            this.mMeetingGraphic.BackColor = System.Drawing.Color.Transparent;
            this.mMeetingGraphic.Location = new System.Drawing.Point(62, 34);
            this.mMeetingGraphic.Name = "mMeetingGraphic";
            this.mMeetingGraphic.Size = new System.Drawing.Size(55, 35);
            this.mMeetingGraphic.TabIndex = 1;
            this.mMeetingGraphic.TabStop = false;
            // 
            // mContactGraphic
            // 
            this.mContactGraphic.BackColor = System.Drawing.Color.Transparent;
            this.mContactGraphic.Location = new System.Drawing.Point(62, 116);
            this.mContactGraphic.Name = "mContactGraphic";
            this.mContactGraphic.Size = new System.Drawing.Size(55, 35);
            this.mContactGraphic.TabIndex = 5;
            this.mContactGraphic.TabStop = false;
            // 
            // mIssueGraphic
            // 
            this.mIssueGraphic.BackColor = System.Drawing.Color.Transparent;
            this.mIssueGraphic.Location = new System.Drawing.Point(2, 116);
            this.mIssueGraphic.Name = "mIssueGraphic";
            this.mIssueGraphic.Size = new System.Drawing.Size(55, 35);
            this.mIssueGraphic.TabIndex = 5;
            this.mIssueGraphic.TabStop = false;
            // 
            // Palette
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.mIssueGraphic);
            this.Controls.Add(this.mContactGraphic);
            this.Controls.Add(this.mMilestoneGraphic);
            this.Controls.Add(this.mPaletteTitle);
            this.Controls.Add(this.mActionGraphic);
            this.Controls.Add(this.mMeetingGraphic);
            this.Controls.Add(this.mActivityGroupGraphic);
            this.Name = "Palette";
            this.Size = new System.Drawing.Size(120, 160);
            this.ResumeLayout(false);

        }
        #endregion

        // controls events
        private PaletteDragDrop mPaletteDragDrop;
        private PaletteDoubleClick mPaletteDoubleClick;
    }
}
