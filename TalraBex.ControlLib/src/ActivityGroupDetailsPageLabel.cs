namespace TalraBex.ControlLib
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Reflection;

    using TalraBex.ControlLib.AGD;
    using TalraBex.ControlLib.Events;
    using TalraBex.DataModel;
    using TalraBex.DataModel.Comparers;
    using TalraBex.DataModel.Objects;
    using TalraBex.DataModel.Objects.ReadOnly;
    using TalraBex.Utils.Trace;
    using TalraBex.Language;
    using Infragistics.Win.UltraWinEditors;
    using TalraBex.ConfigLibrary;
    using TalraBex.ResizeLib;
    using TalraBex.Common;

    /// <summary>
    /// UserControl containing the Activity groups label and activity group controls.
    /// </summary>
    public class ActivityGroupDetailsPageLabel : PageLabel
    {
        #region "Constructors and Destructors"

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ActivityGroupDetailsPageLabel() : base()
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGroupDetailsPageLabel.ActivityGroupDetailsPageLabel()");

            InitializeComponent();

            // The go-to combo always holds just the placeholder at index 0, except while its list
            // is open, so at rest it reads as a prompt and not as a chosen group.
            this.mGoToAG = new UltraComboEditor();
            this.mGoToAG.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown; 
            // A width of -1 lets the list size itself to its items instead of the narrow width of
            // the editor.
            this.mGoToAG.DropDownListWidth = -1;
            this.mGoToAG.Items.Add(mPlaceHolder);
            this.mGoToAG.SelectedIndex = 0;
            this.mGoToAG.Tag = new TalraBexControlTag(false);

            this.mGoToAG.BeforeDropDown += new CancelEventHandler(mGoToAG_BeforeDropDown);
            this.mGoToAG.SelectionChanged += new EventHandler(mGoToAG_SelectionChanged);
            this.mGoToAG.AfterCloseUp += new EventHandler(mGoToAG_AfterCloseUp);

            mBackAGPictureBox = new PictureBox();
            mBackAGPictureBox.Text = StringCache.Instance["ActivityGroupDetailBackButtonTag"];
            mBackAGPictureBox.Click += new EventHandler(mBackAGButton_Click);
            mBackAGPictureBox.Tag = new TalraBexControlTag(false);
            mBackAGPictureBox.BackColor = CustomSettings.Colours.GridTitle;
            mBackAGPictureBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.GridTitleText, CustomSettings.Colours.GridTitle);
            mBackAGPictureBox.Paint += new PaintEventHandler(mForwardBackPictureBox_Paint);

            mForwardAGPictureBox = new PictureBox();
            mForwardAGPictureBox.Text = StringCache.Instance["ActivityGroupDetailForwardButtonTag"];
            mForwardAGPictureBox.Click += new EventHandler(mForwardAGButton_Click);
            mForwardAGPictureBox.Tag = new TalraBexControlTag(false);
            mForwardAGPictureBox.BackColor = CustomSettings.Colours.GridTitle;
            mForwardAGPictureBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.GridTitleText, CustomSettings.Colours.GridTitle);
            mForwardAGPictureBox.Paint += new PaintEventHandler(mForwardBackPictureBox_Paint);

            // The status control starts with no group and gets one later through the ActivityGroup
            // property.
            mAGStatusControl = new AGStatusControl(null);
            mAGStatusControl.OnCompletionChanged += new AGStatusControl.CompletionChanged(mAGStatusControl_OnCompletionChanged);
            mAGStatusControl.OnStatusChanged += new AGStatusControl.StatusChanged(mAGStatusControl_OnStatusChanged);
            mAGStatusControl.OnPerformanceChanged += new AGStatusControl.PerformanceChanged(mAGStatusControl_OnPerformanceChanged);
            // This first layout is done before any height or font is set. RefreshPanelControls
            // lays the control out again once it has real sizes.
            mAGStatusControl.LayoutControls();

            // Initiliase the control panel
            this.ControlPanel = new Panel();

            this.ControlPanel.BackColor = CustomSettings.Colours.GridTitle;
            this.ControlPanel.Dock = DockStyle.Right;

            // The left-to-right order of these controls is set by the explicit Left values in
            // RefreshPanelControls, not by the order they are added.
            this.AddControl(mAGStatusControl);
            this.AddControl(mForwardAGPictureBox);
            this.AddControl(mBackAGPictureBox);
            this.AddControl(mGoToAG);

            this.Controls.Add(this.ControlPanel);

            // create tooltips
            this.mToolTip = new ToolTip();
            this.mToolTip.SetToolTip(this.mGoToAG, TalraBex.Language.StringCache.Instance["ActivityGroupDetailGoToTipTag"] );
            this.mToolTip.SetToolTip(this.mBackAGPictureBox, TalraBex.Language.StringCache.Instance["ActivityGroupDetailBackTipTag"] );
            this.mToolTip.SetToolTip(this.mForwardAGPictureBox, TalraBex.Language.StringCache.Instance["ActivityGroupDetailForwardTipTag"] );
            

            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGroupDetailsPageLabel.ActivityGroupDetailsPageLabel()");

        }

        #endregion

        #region "Delegates"

        /// <summary>
        /// Delegate for the activity group requested event
        /// </summary>
        /// <param name="sender">Object the event is called from</param>
        /// <param name="e">Event parameters</param>
        public delegate void AGRequested(object sender, AGRequestedEventArgs e);

        #endregion

        #region "Properties"
        /// <summary>
        /// Gets or sets the activity group
        /// </summary>
        public IActivityGroupRO ActivityGroup
        {
            // Returns null when the status control has no group. That is the case from
            // construction until a group is assigned.
            get
            {
                Trace.Write(eTraceLevel.DEBUG_1_4, "Get the property ActivityGroup");

                IActivityGroupRO activityGroup = null;

                if ((mAGStatusControl != null) &&
                    (mAGStatusControl.ActivityGroup != null))
                {
                    activityGroup = mAGStatusControl.ActivityGroup;
                }

                return activityGroup;
            }
            // The group is held only by the status control, and this class keeps no copy of it.
            set
            {
                Trace.Write(eTraceLevel.DEBUG_1_3, "Set the property ActivityGroup");
                if (mAGStatusControl != null)
                {
                    mAGStatusControl.ActivityGroup = value;
                }
            }
        }

        /// <summary>
        /// Public property to get/set the control panel
        /// </summary>
        protected override Panel ControlPanel
        {
            set
            {
                Trace.Write(eTraceLevel.DEBUG_1_3, "Set the property ControlPanel");
                mControlPanelPrint = value;
            }
            get
            {
                Trace.Write(eTraceLevel.DEBUG_1_4, "Get the property ControlPanel");
                return this.mControlPanelPrint;
            }
        }

        #endregion "Properties

        #region "Events"

        #region "OnAGPerformanceChanged"
        /// <summary>
        /// The Event that could be fired
        /// </summary>
        public event AGStatusControl.PerformanceChanged OnAGPerformanceChanged;
        #endregion

        #endregion

        #region "Events"

        #region "OnAGStatusChanged"
        /// <summary>
        /// The Event that could be fired
        /// </summary>
        public event AGStatusControl.StatusChanged OnAGStatusChanged;
        #endregion

        #endregion

        #region "Events"

        #region "EventHandler OnAGCompletionChanged"
        /// <summary>
        /// The Event that could be fired
        /// </summary>
        public event AGStatusControl.CompletionChanged OnAGCompletionChanged;
        #endregion

        #endregion

        #region "Events"

        #region "EventHandler OnAGRequested"
        /// <summary>
        /// The Event that could be fired
        /// </summary>
        public event AGRequested OnAGRequested;
        #endregion

        #endregion

        #region "Events"

        #region "EventHandler OnForwardAGRequested"
        /// <summary>
        /// The Event that could be fired
        /// </summary>
        public event EventHandler OnForwardAGRequested;
        #endregion

        #endregion

        #region "Events"

        #region "OnBAckAGRequested"
        /// <summary>
        /// The Event that could be fired
        /// </summary>
        public event EventHandler OnBackAGRequested;
        #endregion

        #endregion

        #region "Methods"

        /// <summary>
        /// Refresh the status control when translations or setting changes
        /// </summary>
        public void RefreshStatusControl()
        {
            // This lays the status control out again so it picks up changed strings or settings.
            // It does not resize the other panel controls.
            if (mAGStatusControl != null)
            {
                mAGStatusControl.LayoutControls();
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Set the visibility of the control panel within this control
        /// </summary>
        /// <param name="xiVisible">Control panel visible or not</param>
        public void SetControlPanelVisible(bool xiVisible)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.SetControlPanelVisible()");

            if (ControlPanel != null)
            {
                ControlPanel.Visible = xiVisible;
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.SetControlPanelVisible()");
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Respond to a resize
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnResize(EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.OnResize()");

            // The panel controls are resized before the base resize handling runs, so they already
            // match the new height when the base handling uses them.
            RefreshPanelControls();
            base.OnResize(e);

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.OnResize()");
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Refresh the panel controls
        /// </summary>
        public void RefreshPanelControls()
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGroupDetailsPageLabel.RefreshPanelControls()");

            if (ControlPanel != null)
            {
                ControlPanel.Height = this.Height;
                ControlPanel.BackColor = CustomSettings.Colours.GridTitle;

                // Each arrow button is 4% of the slide width. For example, on a 1000-pixel-wide
                // slide each button is 40 pixels wide and the go-to combo is 70 pixels wide.
                mForwardAGPictureBox.Width = (int)(ResizeManager.SlideSize.Width* 0.04f);
                mBackAGPictureBox.Width = (int)(ResizeManager.SlideSize.Width* 0.04f);

                string fontName = Interface.Instance.CurrentProject.ProjectFontName;
                float size = 9f;

                // Only the bold font is scaled here. Scaling of regularFont is left to the status
                // control, and buttonFont is scaled just for the combo below.
                Font boldFont = ResizeManager.GetFont(new Font(fontName, size));
                Font regularFont = new Font(fontName, 8.5f, FontHelper.Style(fontName, FontStyle.Regular));
                Font buttonFont = new Font(fontName, 8.5f, FontHelper.Style(fontName, FontStyle.Regular));

                mForwardAGPictureBox.Font = boldFont;
                mBackAGPictureBox.Font = boldFont;

                mForwardAGPictureBox.BackColor = CustomSettings.Colours.GridTitle;
                mForwardAGPictureBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.GridTitleText, CustomSettings.Colours.GridTitle);
                mBackAGPictureBox.BackColor = CustomSettings.Colours.GridTitle;
                mBackAGPictureBox.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.GridTitleText, CustomSettings.Colours.GridTitle);

                this.mGoToAG.Font = ResizeManager.GetFont(buttonFont);
                this.mGoToAG.Width = (int)(ResizeManager.SlideSize.Width * 0.07f);

                // Every child is 2 pixels shorter than the label, so a 30-pixel label gives
                // 28-pixel controls.
                int heightMargin = 2;

                // Set proeprties of the go to AG this is a combobox and drives the selection of an activity group so set default proeprties first
                this.mGoToAG.Location = new Point(0, 0);
                // AutoSize must be off, otherwise the editor would pick its own height and ignore
                // the height set below.
                this.mGoToAG.AutoSize = false;
                this.mGoToAG.Height = this.Height - heightMargin;

                // Now set the back and forward buttons
                mBackAGPictureBox.Height = this.Height - heightMargin;
                mForwardAGPictureBox.Height = this.Height - heightMargin;

                // The controls are placed left to right: combo, back, forward, status. Each Left
                // depends on the Right of the one before it, so widths must be set before this
                // chain runs.
                mBackAGPictureBox.Left = this.mGoToAG.Right;
                mForwardAGPictureBox.Left = mBackAGPictureBox.Right;
                mAGStatusControl.Left = mForwardAGPictureBox.Right;

                mAGStatusControl.Height = this.Height - heightMargin;
                mAGStatusControl.StatusComboBoxFont = regularFont;
                mAGStatusControl.StatusLabelFont = buttonFont;
                mAGStatusControl.LayoutControls();
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.SetUpPanelControls()");
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise,
        /// false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Event handler for the back ag button was pressed
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The arguments associated with the call</param>
        private void mBackAGButton_Click(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mBackAGPictureBox_Click()");

            if (OnBackAGRequested != null)
            {
                OnBackAGRequested(this, new EventArgs());
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mBackAGPictureBox_Click()");
        }

        /// <summary>
        /// Event handler for the forward ag button was pressed
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The arguments associated with the call</param>
        private void mForwardAGButton_Click(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mForwardAGPictureBox_Click()");

            if (OnForwardAGRequested != null)
            {
                OnForwardAGRequested(this, new EventArgs());
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mForwardAGPictureBox_Click()");
        }

        /// <summary>
        /// When the ag status control changes or the depending date states changes this event is called.
        /// </summary>
        /// <param name="sender">Object sending the message</param>
        /// <param name="e">Event information about the call</param>
        private void mAGStatusControl_OnCompletionChanged(object sender, AGCompletionChangedEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mAGStatusControl_OnCompletionChanged()");

            if (OnAGCompletionChanged != null)
            {
                OnAGCompletionChanged(this, e);
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mAGStatusControl_OnCompletionChanged()");
        }

        /// <summary>
        /// When the ag status control changes or the depending date states changes this event is called.
        /// </summary>
        /// <param name="sender">Object sending the message</param>
        /// <param name="e">Event information about the call</param>
        private void mAGStatusControl_OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mAGStatusControl_OnStatusChanged()");

            if (OnAGStatusChanged != null)
            {
                OnAGStatusChanged(this, e);
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mAGStatusControl_OnStatusChanged()");
        }

        /// <summary>
        /// When the ag status control changes or the depending date states changes this event is called.
        /// </summary>
        /// <param name="sender">Object sending the message</param>
        /// <param name="e">Event information about the call</param>
        private void mAGStatusControl_OnPerformanceChanged(object sender, PerformanceChangedEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mAGStatusControl_OnPerformanceChanged()");

            if (OnAGPerformanceChanged != null)
            {
                OnAGPerformanceChanged(this, e);
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mAGStatusControl_OnPerformanceChanged()");
        }

        /// <summary>
        /// Before the go to activity group combobox drops down refill with current list of activity groups
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The arguments associated with the call</param> 
        private void mGoToAG_BeforeDropDown(object sender, CancelEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mGoToAG_BeforeDropDown()");
            // The list is rebuilt on every drop-down so it always shows the current project's
            // groups. Clearing it also removes the placeholder item, and the close-up and
            // selection handlers put it back.
            this.mGoToAG.Items.Clear();

            PropertyInfo prop = typeof(IActivityGroupRO).GetProperty("Title");

            GenericPropertyComparer comparer = new GenericPropertyComparer(typeof(IActivityGroupRO), new PropertyInfo[] { prop }, true);
            // The list is sorted by title first, and each key timeline group is then inserted at
            // the top, so key timelines come before all other groups. When there are several, each
            // insert goes in front of the earlier ones, which reverses their title order among
            // themselves.
            foreach (IActivityGroupRO activityGroup in Interface.Instance.CurrentProject.ActivityGroups.Sort(comparer))
            {
                if (activityGroup.Type == eActivityGroupType.KEY_TIMELINE)
                {
                    this.mGoToAG.Items.Insert(0, activityGroup, activityGroup.Title);
                }
                else
                {
                    this.mGoToAG.Items.Add(activityGroup, activityGroup.Title);
                }

            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mGoToAG_BeforeDropDown()");
        }

        /// <summary>
        /// When the go to ag combobox is typed use the text entered to look up the corresponding ag and use.
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The arguments associated with the call</param>
        private void mGoToAG_SelectionChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mGoToAG_SelectionChanged");

            // Only real group items carry an IActivityGroupRO as their data value. Selecting the
            // placeholder, or typed text that matches no group, raises no request.
            if ((this.mGoToAG.SelectedItem != null) && (this.mGoToAG.SelectedItem.DataValue is IActivityGroupRO))
            {
                if (mGoToAG.SelectedItem != null)
                {
                    if (OnAGRequested != null)
                    {
                        OnAGRequested(this, new AGRequestedEventArgs((IActivityGroupRO)this.mGoToAG.SelectedItem.DataValue));
                    }

                    // finally reset the values of the combobox
                    mGoToAG.Items.Clear();
                    mGoToAG.Items.Add(mPlaceHolder);
                    mGoToAG.SelectedIndex = 0;
                }
            }

            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mGoToAG_SelectionChanged");
        }

        /// <summary>
        /// After the ag combobox if closed reset to it to the default value as there may be no selection event to do so.
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The arguments associated with the call</param>
        private void mGoToAG_AfterCloseUp(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG_1_2, "Entry: ActivityGRoupDetailsPageLabel.mGoToAG_AfterCloseUp");
            // Closing the list without choosing anything raises no selection change, so the
            // placeholder is restored here as well. If this handler runs before the selection
            // handler, clearing the items can drop the pending selection. Keep that in mind when
            // changing the order of these events.
            mGoToAG.Items.Clear();
            mGoToAG.Items.Add(mPlaceHolder);
            mGoToAG.SelectedIndex = 0;
            Trace.Write(eTraceLevel.DEBUG_1_2, "Exit: ActivityGRoupDetailsPageLabel.mGoToAG_AfterCloseUp");
        }

        /// <summary>
        /// Paint the Forward and back buttons so that the text and image is over
        /// the panel background.
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">The arguments associated with the call</param> 
        private void mForwardBackPictureBox_Paint(object sender, PaintEventArgs e)
        {
            // This handler is shared by both arrow buttons and draws whatever Text and colours the
            // sending box has.
            PictureBox PB = sender as PictureBox;

            if (PB != null)
            {
                StringFormat SF = new StringFormat();
                SF.Alignment = StringAlignment.Center;
                SF.LineAlignment = StringAlignment.Center;

                RectangleF RF = new RectangleF(new PointF(0, 0), PB.Size);

                // A PictureBox does not draw its own Text, so the caption is painted here, centred
                // in both directions.
                e.Graphics.DrawString(PB.Text, PB.Font, new SolidBrush(PB.ForeColor), RF, SF);

                // The bottom edge is drawn at Bottom - 1 so it falls inside the client area and
                // stays visible. The right edge is drawn at Right, which lies just outside the
                // client area.
                PointF pt1 = new PointF(PB.ClientRectangle.Left, PB.ClientRectangle.Bottom - 1);
                PointF pt2 = new PointF(PB.ClientRectangle.Left, PB.ClientRectangle.Top);
                PointF pt3 = new PointF(PB.ClientRectangle.Right, PB.ClientRectangle.Top);
                PointF pt4 = new PointF(PB.ClientRectangle.Right, PB.ClientRectangle.Bottom - 1);

                Color col = CustomSettings.Colours.NextPreviousButtonBorderColour;

                e.Graphics.DrawLine(new Pen(new SolidBrush(col)), pt1, pt2);
                e.Graphics.DrawLine(new Pen(new SolidBrush(col)), pt2, pt3);
                e.Graphics.DrawLine(new Pen(new SolidBrush(col)), pt3, pt4);
                e.Graphics.DrawLine(new Pen(new SolidBrush(col)), pt4, pt1);
            }
        }

        #endregion

        #region "Fields"

        #region "Attributes"

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The tool tip for hovering over the activity group controls
        /// </summary>
        private System.Windows.Forms.ToolTip mToolTip;

        /// <summary>
        /// The Go to Activity group combo box used to select any activity group with focus
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor mGoToAG;

        /// <summary>
        /// The forward ag picture box
        /// </summary>
        private PictureBox mForwardAGPictureBox;

        /// <summary>
        /// The back ag picture box
        /// </summary>
        private PictureBox mBackAGPictureBox;

        /// <summary>
        /// The activity group status control.
        /// </summary>
        private AGStatusControl mAGStatusControl;
        #endregion

        #region "Constants"

        /// <summary>
        /// The "Go to.." place holder string constant
        /// </summary>
        private string mPlaceHolder = TalraBex.Language.StringCache.Instance["ActivityGroupDetailsGoToTag"];

        /// <summary>
        /// The control panel
        /// </summary>
        protected System.Windows.Forms.Panel mControlPanelPrint;

        #endregion

        #endregion

    }
}
