/*
 * Builds the navigation strip on the left of the main window. It is a captioned panel holding
 * eight image buttons, two per row in four rows, each tied to one application view. At
 * construction it loads normal and highlighted icons from embedded resources and creates every
 * button disabled. It then listens to the shared ApplicationStateManager singleton for active-view
 * changes and to each button's click. A view change marks the matching button pressed and the
 * others released, then re-enables buttons from the licence check. A click disables all buttons,
 * forwards the click through OnButtonClicked, and runs the same licence check again, which finds
 * the gated buttons by reflection over fields carrying NavBarTargetView attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.Common.Email;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using UIState = TalraBex.DataModel.UIState;
using TalraBex.Controller;

using Infragistics.Win;

namespace TalraBex.ControlLib.NavigationBar
{
    /// <summary>
    /// The nav bar that appears on the left of the main application window.
    /// </summary>
    public class NavBar : TalraBexControlBase
    {
        #region Control Members

        /// <summary>
        /// Normal-state icons, one per button, loaded by SetButtonImages from embedded PNG
        /// resources before SetupControls hands each one to its button as Image.
        /// </summary>
        protected System.Drawing.Bitmap mAGDButtonImage;
        protected System.Drawing.Bitmap mAGSButtonImage;
        protected System.Drawing.Bitmap mALOTButtonImage;
        protected System.Drawing.Bitmap mActionListButtonImage;
        protected System.Drawing.Bitmap mContactButtonImage;
        protected System.Drawing.Bitmap mIssueButtonImage;
        protected System.Drawing.Bitmap mObjectivesButtonImage;
        protected System.Drawing.Bitmap mTimelineButtonImage;

        /// <summary>
        /// Highlighted icons, handed to the buttons as SelectedImage; they pair one-to-one with the
        /// eight normal icons above and are loaded in the same call.
        /// </summary>
        protected System.Drawing.Bitmap mAGDButtonHighlightedImage;
        protected System.Drawing.Bitmap mAGSButtonHighlightedImage;
        protected System.Drawing.Bitmap mALOTButtonHighlightedImage;
        protected System.Drawing.Bitmap mActionListButtonHighlightedImage;
        protected System.Drawing.Bitmap mContactButtonHighlightedImage;
        protected System.Drawing.Bitmap mIssueButtonHighlightedImage;
        protected System.Drawing.Bitmap mObjectivesButtonHighlightedImage;
        protected System.Drawing.Bitmap mTimelineButtonHighlightedImage;


        /// <summary>
        /// Title strip docked along the top; it is created inside SetupControls and is null before
        /// that call, which is why the constructor sets its border only after SetupControls
        /// returns.
        /// </summary>
        private TalraBex.ControlLib.Misc.SidebarLabel lblCaption;
        /// <summary>
        /// Fill-docked container that holds the four 120 by 80 button rows; its rows are positioned
        /// by Location, not docked.
        /// </summary>
        private System.Windows.Forms.Panel pnlContents;
        /// <summary>
        /// UpdateEnabledState finds fields tagged with NavBarTargetView by reflection and sets each
        /// one's EnabledStatus from the licence check for the view type named in the attribute. A
        /// new button is gated by licence only if its field carries this attribute, and the
        /// attribute, not the button's ViewTarget, decides which view is checked.
        /// </summary>
        [NavBarTargetView(UIState.eViewType.ProjectDirection)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrProjectDirectionButton;
        [NavBarTargetView(UIState.eViewType.Timeline)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrTimelineButton;
        [NavBarTargetView(UIState.eViewType.ActivityGroupSummary)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrActivityGroupDetailButton;
        [NavBarTargetView(UIState.eViewType.ActionList)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrActionListButton;
        [NavBarTargetView(UIState.eViewType.Contacts)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrContactsButton;
        [NavBarTargetView(UIState.eViewType.Issues)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrIssuesButton;
        [NavBarTargetView(UIState.eViewType.ActivityGroupSummary)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrActivityGroupSummaryButton;
        /// <summary>
        /// Row panel; each row holds two 60 by 80 buttons side by side, at x 0 and x 60.
        /// </summary>
        private System.Windows.Forms.Panel pnlLine1;
        [NavBarTargetView(UIState.eViewType.ActionListOverTime)]
        private TalraBex.ControlLib.NavigationBar.NavBarButton usrActionListOverTimeButton;
        private System.Windows.Forms.Panel pnlLine2;
        private System.Windows.Forms.Panel pnlLine3;
        private System.Windows.Forms.Panel pnlLine4;

        #endregion

        #region Private Members

        /// <summary>
        /// Only stored by the property below and passed to GetSidebarBrush on each paint.
        /// </summary>
        private int mGradientOffsetPixels = 0;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the check in Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Handler Delegates and Events

        /// <summary>
        /// NavButtonClicked raises OnButtonClicked with the clicked NavBarButton as sender. It runs
        /// after all buttons are disabled and before they are re-enabled from the licence check.
        /// With no subscriber attached, a click changes nothing on the bar.
        /// </summary>
        public delegate void ButtonClicked(object sender, EventArgs e);
        public event ButtonClicked OnButtonClicked;

        #endregion

        #region Controllers

        /// <summary>
        /// Initialises the control
        /// </summary>
        public NavBar()
        {
            Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.NavBar()");

            // With UserPaint on and AllPaintingInWmPaint off, the background is painted during the
            // erase-background message and again by the OnPaint override, both times through
            // GetSidebarBrush.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, false);

            // Only writes trace lines; SetupControls, called next, creates every child control and
            // the icons.
            InitializeComponent();

            // Set up the buttons
            SetupControls();

            // Subscribed after SetupControls has created the buttons, so the handler never touches
            // null fields. Through this delegate the singleton keeps a reference to this control.
            ApplicationStateManager.Instance.OnActiveViewChanged += new ApplicationStateManager.ActiveViewChangedHandler(OnActiveViewChanged);

			// Add button clicked handlers.
			usrActionListButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
            // All eight buttons share one handler; the clicked button arrives as sender and is
            // passed unchanged to OnButtonClicked subscribers.
            usrActivityGroupDetailButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
            usrContactsButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
            usrIssuesButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
			usrProjectDirectionButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
			usrTimelineButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
            usrActionListOverTimeButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);
            usrActivityGroupSummaryButton.OnButtonClicked += new NavBarButton.ButtonClicked(NavButtonClicked);

			// Do not show border on NavBar
			lblCaption.BorderStyle = System.Windows.Forms.BorderStyle.None;

			Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.NavBar()");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.Dispose()");

            // Child controls in the Controls tree are released by base.Dispose. The component
            // container is null in practice, so this branch normally does nothing.
            if (disposing)
            {
                if (components != null) 
                    components.Dispose();
            }

            // Runs after the container is released, so the base class's own cleanup, including the
            // child controls, comes last.
            base.Dispose(disposing);

            Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.Dispose()");
        }

        /// <summary>
        /// Setup the ux disposition of the buttons.
        /// </summary>
        private void SetupControls()
        {
            Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.SetupControls()");

            // The icons must exist before the setup below, because each button copies its Image
            // and SelectedImage from these bitmap fields.
            SetButtonImages();

            pnlContents = new System.Windows.Forms.Panel();
            // Layout is suspended on both containers while children are added and positioned. It
            // is resumed with false at the end, so no immediate layout pass is forced.
            pnlContents.SuspendLayout();
            this.SuspendLayout();

            // 
            // pnlContents
            // 
            pnlContents.Dock = System.Windows.Forms.DockStyle.Fill;
            // Location and Size here only give design values; the Fill dock replaces them once the
            // control lays out its children.
            pnlContents.Location = new System.Drawing.Point(18, 0);
            pnlContents.Name = "pnlContents";
            pnlContents.Size = new System.Drawing.Size(120, 524);
            pnlContents.TabIndex = 10;
            // A transparent backcolour makes the panel show this control's sidebar fill, painted
            // by OnPaintBackground, behind the rows.
            pnlContents.BackColor = System.Drawing.Color.Transparent;

            // 
            // lblCaption
            // 
            lblCaption = new TalraBex.ControlLib.Misc.SidebarLabel();
            // The localized title gets a leading space, which shifts the text one character in
            // from the label's left edge.
            lblCaption.Text = " " + TalraBex.Language.StringCache.Instance.GetString("NavBarTitleText");
            lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            lblCaption.Location = new System.Drawing.Point(0, 0);
            lblCaption.Name = "lblCaption";
            lblCaption.Size = new System.Drawing.Size(120, 24);
            lblCaption.TabIndex = 9;
            // Unlike the transparent content panel, the caption is drawn on an opaque background
            // in the system Window colour.
            lblCaption.BackColor = System.Drawing.SystemColors.Window;

            // The Fill panel is added before the Top label, and WinForms docks later-added
            // controls first. The label therefore takes the top 24 pixels and the panel fills what
            // remains below it.
            this.Controls.Add(pnlContents);
            this.Controls.Add(lblCaption);

            pnlContents.Controls.Add(pnlLine1);
            // 
            // pnlLine1
            // 
            pnlLine1 = new System.Windows.Forms.Panel();
            // Rows are stacked 80 pixels apart, starting 10 pixels down: y 10, 90, 170 and 250.
            // The last row ends at 330, inside the 524-pixel default height.
            pnlLine1.Location = new System.Drawing.Point(0, 10);
            pnlLine1.Name = "pnlLine1";
            pnlLine1.Size = new System.Drawing.Size(120, 80);
            pnlLine1.TabIndex = 0;
            // Anchored left and right, the row widens with the bar, while buttons anchored only
            // top and left keep their 60-pixel width at a fixed offset.
            pnlLine1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            usrProjectDirectionButton = new NavBarButton();
            usrTimelineButton = new NavBarButton();

            pnlLine1.Controls.Add(usrProjectDirectionButton);
            pnlLine1.Controls.Add(usrTimelineButton);

            // 
            // usrProjectDirectionButton
            // 
            usrProjectDirectionButton.Caption = "";
            usrProjectDirectionButton.Image = mObjectivesButtonImage;
            usrProjectDirectionButton.SelectedImage = mObjectivesButtonHighlightedImage;
            usrProjectDirectionButton.Location = new System.Drawing.Point(0, 0);
            usrProjectDirectionButton.Name = "usrProjectDirectionButton";
            // Two 60-pixel buttons exactly fill the row's 120-pixel width, so the first sits at x
            // 0 and the second at x 60.
            usrProjectDirectionButton.Size = new System.Drawing.Size(60, 80);
            usrProjectDirectionButton.TabIndex = 0;
            usrProjectDirectionButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrProjectDirectionButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarProjectDirectionCaption");
            // ViewTarget records the view this button stands for; enabling in UpdateEnabledState
            // reads the field's attribute instead.
            usrProjectDirectionButton.ViewTarget = UIState.eViewType.ProjectDirection;

            // 
            // usrTimelineButton
            // 
            usrTimelineButton.Caption = "";
            usrTimelineButton.Image = mTimelineButtonImage;
            usrTimelineButton.SelectedImage = mTimelineButtonHighlightedImage;
            // The second column starts at x 60, directly right of the first 60-pixel-wide button.
            usrTimelineButton.Location = new System.Drawing.Point(60, 0);
            usrTimelineButton.Name = "usrTimelineButton";
            usrTimelineButton.Size = new System.Drawing.Size(60, 80);
            usrTimelineButton.TabIndex = 1;
            usrTimelineButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrTimelineButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarTimelineCaption");
            usrTimelineButton.ViewTarget = UIState.eViewType.Timeline;

            pnlContents.Controls.Add(pnlLine1);

            // 
            // pnlLine2
            // 
            pnlLine2 = new System.Windows.Forms.Panel();
            pnlLine2.Location = new System.Drawing.Point(0, 90);
            pnlLine2.Name = "pnlLine2";
            pnlLine2.Size = new System.Drawing.Size(120, 80);
            pnlLine2.TabIndex = 0;
            pnlLine2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            // The Action List pair is created here but parented to pnlLine3 further down.
            usrActionListOverTimeButton = new NavBarButton();
            usrActionListButton = new NavBarButton();

            usrActionListButton.Caption = "";
            usrActionListButton.Image = mActionListButtonImage;
            usrActionListButton.SelectedImage = mActionListButtonHighlightedImage;
            usrActionListButton.Location = new System.Drawing.Point(0, 0);
            usrActionListButton.Name = "usrActionListButton";
            usrActionListButton.Size = new System.Drawing.Size(60, 80);
            usrActionListButton.TabIndex = 1;
            usrActionListButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrActionListButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarActionListCaption");
            usrActionListButton.ViewTarget = UIState.eViewType.ActionList;

            //
            // usrActionListOverTimeButton
            //
            usrActionListOverTimeButton.Caption = "";
            usrActionListOverTimeButton.Image = mALOTButtonImage;
            usrActionListOverTimeButton.SelectedImage = mALOTButtonHighlightedImage;
            usrActionListOverTimeButton.Location = new System.Drawing.Point(60, 0);
            usrActionListOverTimeButton.Name = "usrIssuesButton";
            usrActionListOverTimeButton.Size = new System.Drawing.Size(60, 80);
            usrActionListOverTimeButton.TabIndex = 1;
            usrActionListOverTimeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrActionListOverTimeButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarActionListOverTimeCaption");
            usrActionListOverTimeButton.ViewTarget = UIState.eViewType.ActionListOverTime;

            // 
            // pnlLine3
            // 
            pnlLine3 = new System.Windows.Forms.Panel();
            pnlLine3.Location = new System.Drawing.Point(0, 170);
            pnlLine3.Name = "pnlLine3";
            pnlLine3.Size = new System.Drawing.Size(120, 80);
            pnlLine3.TabIndex = 0;
            pnlLine3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            usrActivityGroupSummaryButton = new NavBarButton();
            usrActivityGroupDetailButton = new NavBarButton();

            // The Activity Group pair is parented to pnlLine2 at y 90 and the Action List pair to
            // pnlLine3 at y 170. On screen, the activity group row therefore sits above the action
            // list row.
            pnlLine2.Controls.Add(usrActivityGroupSummaryButton);
            pnlLine2.Controls.Add(usrActivityGroupDetailButton);
            pnlLine3.Controls.Add(usrActionListOverTimeButton);
            pnlLine3.Controls.Add(usrActionListButton);


            // 
            // usrActivityGroupDetailButton
            // 
            usrActivityGroupDetailButton.Caption = "";
            usrActivityGroupDetailButton.Image = mAGDButtonImage;
            usrActivityGroupDetailButton.SelectedImage = mAGDButtonHighlightedImage;
            usrActivityGroupDetailButton.Location = new System.Drawing.Point(60, 0);
            usrActivityGroupDetailButton.Name = "usrActivityGroupButton";
            usrActivityGroupDetailButton.Size = new System.Drawing.Size(60, 80);
            usrActivityGroupDetailButton.TabIndex = 0;
            usrActivityGroupDetailButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrActivityGroupDetailButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarActivityGroupCaption");
            usrActivityGroupDetailButton.ViewTarget = UIState.eViewType.ActivityGroupDetail;

            // 
            // usrActivityGroupSummaryButton
            // 
            usrActivityGroupSummaryButton.Caption = "";
            usrActivityGroupSummaryButton.Image = mAGSButtonImage;
            usrActivityGroupSummaryButton.SelectedImage = mAGSButtonHighlightedImage;
            usrActivityGroupSummaryButton.Location = new System.Drawing.Point(0, 0);
            usrActivityGroupSummaryButton.Name = "usrActivityGroupSummaryButton";
            usrActivityGroupSummaryButton.Size = new System.Drawing.Size(60, 80);
            usrActivityGroupSummaryButton.TabIndex = 0;
            usrActivityGroupSummaryButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrActivityGroupSummaryButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarActivityGroupSummaryCaption");
            usrActivityGroupSummaryButton.ViewTarget = UIState.eViewType.ActivityGroupSummary;

            // 
            // pnlLine4
            // 
            pnlLine4 = new System.Windows.Forms.Panel();
            pnlLine4.Location = new System.Drawing.Point(0, 250);
            pnlLine4.Name = "pnlLine4";
            pnlLine4.Size = new System.Drawing.Size(120, 80);
            pnlLine4.TabIndex = 0;
            pnlLine4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            usrContactsButton = new NavBarButton();
            usrIssuesButton = new NavBarButton();

            // Contacts and Issues share the bottom row at y 250, with Contacts in the left column
            // and Issues in the right.
            pnlLine4.Controls.Add(usrContactsButton);
            pnlLine4.Controls.Add(usrIssuesButton);

            // 
            // usrContactsButton
            // 
            usrContactsButton.Caption = "";
            usrContactsButton.Image = mContactButtonImage;
            usrContactsButton.SelectedImage = mContactButtonHighlightedImage;
            usrContactsButton.Location = new System.Drawing.Point(0, 0);
            usrContactsButton.Name = "usrContactsButton";
            usrContactsButton.Size = new System.Drawing.Size(60, 80);
            usrContactsButton.TabIndex = 0;
            usrContactsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrContactsButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarContactsCaption");
            usrContactsButton.ViewTarget = UIState.eViewType.Contacts;

            // 
            // usrIssuesButton
            // 
            usrIssuesButton.Caption = "";
            usrIssuesButton.Image = mIssueButtonImage;
            usrIssuesButton.SelectedImage = mIssueButtonHighlightedImage;
            usrIssuesButton.Location = new System.Drawing.Point(60, 0);
            usrIssuesButton.Name = "usrIssuesButton";
            usrIssuesButton.Size = new System.Drawing.Size(60, 80);
            usrIssuesButton.TabIndex = 1;
            usrIssuesButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            usrIssuesButton.Caption = TalraBex.Language.StringCache.Instance.GetString("NavBarIssuesCaption");
            usrIssuesButton.ViewTarget = UIState.eViewType.Issues;

            pnlContents.Controls.Add(pnlLine1);
            // Row order in the collection does not move them on screen, since each row has no Dock
            // and keeps its absolute Location.
            pnlContents.Controls.Add(pnlLine2);
            pnlContents.Controls.Add(pnlLine3);
            pnlContents.Controls.Add(pnlLine4);

            // 
            // NavBar
            // 
            this.Name = "NavBar";
            this.Size = new System.Drawing.Size(120, 524);
            pnlContents.ResumeLayout(false);
            // From here on the layout is settled and the buttons exist, so the state assignments
            // below act on the final controls.
            this.ResumeLayout(false);

            // Set all buttons to false
            usrActionListButton.EnabledStatus = false;
            // Every button starts disabled. Only UpdateEnabledState enables them, and it first
            // runs on a click or on a change to any handled view other than Auto.
            usrTimelineButton.EnabledStatus = false;
            usrActivityGroupDetailButton.EnabledStatus = false;
            usrActivityGroupSummaryButton.EnabledStatus = false;
            usrContactsButton.EnabledStatus = false;
            usrIssuesButton.EnabledStatus = false;
            usrProjectDirectionButton.EnabledStatus = false;
            usrActionListOverTimeButton.EnabledStatus = false;

            Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.SetupControls()");
        }


        /// <summary>
        /// Loads sixteen bitmaps from resources embedded in this assembly, one normal and one
        /// highlighted per button. The names must match the embedded names exactly, including the
        /// case of Highlighted against unhighlighted. GetManifestResourceStream returns null for a
        /// name it cannot find, and building a Bitmap from a null stream throws, so a renamed icon
        /// makes the NavBar constructor fail.
        /// </summary>
        private void SetButtonImages()
        {
            Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.SetButtonImages()");

            // Resources are read from the assembly that contains this code, so the icons must be
            // embedded in this library, not in the host application.
            Assembly lAssy = Assembly.GetExecutingAssembly();

        	this.mAGDButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.AGD-unhighlighted.png"));
            this.mAGSButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.AGS-unhighlighted.png"));
            this.mActionListButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.ActionList-unhighlighted.png"));
            this.mALOTButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.ALOT-unhighlighted.png"));
            this.mContactButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.ContactList-unhighlighted.png"));
            this.mIssueButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.IssueLog-unhighlighted.png"));
            this.mObjectivesButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.Objectives-unhighlighted.png"));
            this.mTimelineButtonImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.Timeline-unhighlighted.png"));

            this.mAGDButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.AGD-Highlighted.png"));
            this.mAGSButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.AGS-Highlighted.png"));
            this.mActionListButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.ActionList-Highlighted.png"));
            this.mALOTButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.ALOT-Highlighted.png"));
            this.mContactButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.ContactList-Highlighted.png"));
            this.mIssueButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.IssueLog-Highlighted.png"));
            this.mObjectivesButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.Objectives-Highlighted.png"));
            this.mTimelineButtonHighlightedImage = new System.Drawing.Bitmap(lAssy.GetManifestResourceStream(
                "TalraBex.ControlLib.NavigationBar.Icons.Timeline-Highlighted.png"));

            Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.SetButtonImages()");
        }

        /// <summary>
        /// Holds only trace calls. The constructor still calls it before SetupControls, so anything
        /// added here runs before any child control or icon exists.
        /// </summary>
        private void InitializeComponent()
        {
            Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.InitializeComponent()");
			Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.InitializeComponent()");
		}

        #endregion

		#region Event Handlers
		/// <summary>
		/// Called when the active view changes
		/// </summary>
		private void OnActiveViewChanged(object sender, EventArgs e)
		{
			// Reads ActiveView from the singleton rather than from the event arguments, so the
			// pressed state follows whatever view is current when the handler runs. A view value
			// with no case below leaves both the pressed and enabled states as they were.
			Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.OnActiveViewChanged()");

			// Depress the AppropriateButton
			switch (ApplicationStateManager.Instance.ActiveView)
			{
				// Auto releases and disables every button without consulting the licence check.
				// The bar then stays inert until another handled view becomes active.
				case UIState.eViewType.Auto:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Disable every button.
                    usrActionListButton.EnabledStatus = false;
                    usrTimelineButton.EnabledStatus = false;
                    usrActivityGroupDetailButton.EnabledStatus = false;
                    usrActivityGroupSummaryButton.EnabledStatus = false;
                    usrContactsButton.EnabledStatus = false;
                    usrIssuesButton.EnabledStatus = false;
                    usrProjectDirectionButton.EnabledStatus = false;
                    usrActionListOverTimeButton.EnabledStatus = false;

					break;

                // Each view case except Print presses exactly its own button, releases the other
                // seven, and then re-enables from the licence check. For example,
                // ActivityGroupSummary presses only usrActivityGroupSummaryButton and leaves
                // usrActivityGroupDetailButton released.
                case UIState.eViewType.ActivityGroupSummary:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = true;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

					break;

                case UIState.eViewType.ActionList:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = true;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

					break;

                case UIState.eViewType.ActionListOverTime:
                    // Deactivate all buttons.
                    usrActionListOverTimeButton.Pressed = true;
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

					break;

				case UIState.eViewType.Contacts:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = true;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

					break;

				case UIState.eViewType.Issues:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrIssuesButton.Pressed = true;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

					break;

				case UIState.eViewType.ProjectDirection:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = true;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

				    // Force other buttons to reset their state as well.
                    usrIssuesButton.Pressed = false;
                    usrContactsButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

				    break;

				case UIState.eViewType.Timeline:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = true;               // Activate if Timeline.
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

					break;

                case UIState.eViewType.ActivityGroupDetail:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = true;     // Activate if ActivityGroupDetail.
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

                    break;

                // Print presses no button but, unlike Auto, re-enables the licensed buttons, so
                // the user can still leave the print view from the bar.
                case UIState.eViewType.Print:
                    // Deactivate all buttons.
                    usrActionListButton.Pressed = false;
                    usrTimelineButton.Pressed = false;
                    usrActivityGroupDetailButton.Pressed = false;
                    usrActivityGroupSummaryButton.Pressed = false;
                    usrActionListOverTimeButton.Pressed = false;
                    usrProjectDirectionButton.Pressed = false;
                    usrContactsButton.Pressed = false;
                    usrIssuesButton.Pressed = false;

                    // Only enable those that the active user can access.
                    UpdateEnabledState();

                    break;

			}
			Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.OnActiveViewChanged()");
		}

		/// <summary>
		/// Raised by the UI control to indicate a button click.
		/// </summary>
		private void NavButtonClicked(object sender, EventArgs e)
		{
			// The buttons stay disabled for the whole subscriber call and are re-enabled from the
			// licence check afterwards. If a subscriber throws, the re-enable step is skipped and
			// every button remains disabled until the next view change.
			Trace.Write(eTraceLevel.LowDetail, "Entry: NavBar.NavButtonClicked()");

			// Disables all the buttons.
			if (OnButtonClicked != null)
			{
				usrActionListButton.EnabledStatus = false;
				usrTimelineButton.EnabledStatus = false;
				usrActivityGroupDetailButton.EnabledStatus = false;
				usrActivityGroupSummaryButton.EnabledStatus = false;
				usrContactsButton.EnabledStatus = false;
				usrIssuesButton.EnabledStatus = false;
				usrProjectDirectionButton.EnabledStatus = false;
                usrActionListOverTimeButton.EnabledStatus = false;


				// If a subscriber changes the active view synchronously, OnActiveViewChanged sets
				// the pressed state and runs UpdateEnabledState within this call. The update below
				// then applies the same licence check again, so the final enabled state comes from
				// that check.
				OnButtonClicked(sender, e);

                // Only enable those that the active user can access.
                UpdateEnabledState();
			}
			Trace.Write(eTraceLevel.LowDetail, "Exit : NavBar.NavButtonClicked()");
		}
        #endregion
    
        #region Private Methods

        /// <summary>
        /// A simple method to check the current user's capabilities and
        /// appropriately enable or disable buttons on the navbar control.
        /// </summary>
        private void UpdateEnabledState()
        {
            // First, retrieve all the NavBarButtons and all their
            // associated target ViewTypes.
            FieldInfo[] fields = GetType().GetFields(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            // GetType() with NonPublic returns only the private fields declared on the runtime
            // type itself. The private button fields are therefore found only while the instance
            // is exactly a NavBar, not a subclass of it.
            object[] customAttributes = null;
            Object value = null;

            // Every instance field is scanned, including bitmaps and panels; only those carrying
            // the attribute are changed, so untagged fields cost one attribute lookup each.
            foreach (FieldInfo field in fields)
            {
                // Get attributes.
                customAttributes = field.GetCustomAttributes(true);

                // Get value of field.
                value = field.GetValue(this);

                // Search for the NavBarTargetViewAttribute.
                for (int i = 0; i < customAttributes.Length; i++)
                {
                    // The attribute is matched by its simple type name rather than by its type, so
                    // any attribute class with that exact name qualifies for the cast below.
                    string attrName =
                        ((System.Attribute)customAttributes[i]).GetType().Name;

                    if (attrName != null &&
                        attrName == "NavBarTargetViewAttribute")
                    {
                        // A tagged field must hold a created NavBarButton: a field of another type
                        // throws InvalidCastException, and a null one throws
                        // NullReferenceException. Two fields tagged with the same view type get
                        // the result of the same licence check.
                        NavBarTargetViewAttribute navBarAttr
                            = (NavBarTargetViewAttribute)customAttributes[i];

                        // We should have a valid button.
                        ((NavBarButton)value).EnabledStatus =
                            TalraBex.Controller.LicenseManager.Instance
                                .CheckViewType(navBarAttr.ViewType);
                    }
                }
            }
        }

        #endregion

        #region Publicly Exposed Properties

        //UI
        public int GradientOffsetPixels
        {
            // Setting this does not repaint the control; the value only reaches GetSidebarBrush on
            // the next paint.
            get { return mGradientOffsetPixels; }
            set { mGradientOffsetPixels = value; }
        }

        public Color TextColour
        {
            // The getter reports only the Action List button's colour while the setter writes all
            // eight buttons, so the two agree unless some button's ForeColor is changed directly.
            get { return this.usrActionListButton.ForeColor; }
            set 
            { 
                this.usrActionListButton.ForeColor = value;
                this.usrActionListOverTimeButton.ForeColor = value;
                this.usrActivityGroupDetailButton.ForeColor = value;
                this.usrActivityGroupSummaryButton.ForeColor = value;
                this.usrContactsButton.ForeColor = value;
                this.usrIssuesButton.ForeColor = value;
                this.usrProjectDirectionButton.ForeColor = value;
                this.usrTimelineButton.ForeColor = value;
            }
        }

        #endregion

        #region Control Override Methods


        /// <summary>
        /// Returns a new solid brush on each call, and the caller owns it. The colour comes from
        /// the Infragistics Office 2003 table for the Outlook versions listed and from the Office
        /// 2007 table for any other value.
        /// </summary>
        public static Brush GetSidebarBrush(int xiGradientOffsetPixels, int xiHeight)
        {
            // OutlookPresent is read on every call, so the fill follows its value at paint time.
            switch (OutlookIntegrator.OutlookPresent)
            {
                case eOfficeVersion.Outlook2003:
                case eOfficeVersion.Outlook97:
                case eOfficeVersion.Outlook98:
                case eOfficeVersion.Outlook2000:
                    // Outlook 97, 98, 2000 and 2003 all share the older palette.
                    return new SolidBrush(Office2003ColorTable.Colors.MainMenuBarGradientLight);
                default:
                    return new SolidBrush(Office2007ColorTable.Colors.MainMenuBarGradientLight);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Fills only the clip rectangle, so a partial invalidation repaints just the exposed
            // area, and a fresh brush is requested for every paint.
            pevent.Graphics.FillRectangle(GetSidebarBrush(
                this.GradientOffsetPixels, this.Height), pevent.ClipRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The bar's own surface is only the sidebar fill, and the child controls paint
            // themselves. Because base.OnPaint is not called, handlers attached to this control's
            // Paint event are not raised.
            this.OnPaintBackground(e);
        }

        #endregion
    }
}
