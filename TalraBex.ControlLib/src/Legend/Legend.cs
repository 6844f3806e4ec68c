/*
 * Shows up to eight legend entries in a horizontal strip for the timeline. Each entry is a
 * LegendLabel numbered 1 to 8. Its text, font and shown flag come from the LegendData of the
 * current project's Timeline control state, and its colour comes from custom settings. The
 * constructor wires the labels, fills them and lays them out. LayoutForTimeline splits the width
 * among shown items, and it runs again on resize or when OnStateChanged reports new legend data.
 * Clicking a label's picture raises OnLegendItemClicked with its number, and Enter in a label
 * moves focus to the next shown label, wrapping from 8 to 1.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using TalraBex.ResizeLib;
using TalraBex.Common;

namespace TalraBex.ControlLib.Legend
{
    /// <summary>
    /// Summary description for Legend.
    /// </summary>
    public class Legend : TalraBexControlBase
    {
        /// <summary>
        /// Designer-created labels. The constructor gives them legend numbers 1 to 8 in name order,
        /// which is also their left-to-right order in LayoutForTimeline, whatever order the fields
        /// are declared or added to Controls.
        /// </summary>
        private LegendLabel usrLegend1;
        private LegendLabel usrLegend2;
        private LegendLabel usrLegend6;
        private LegendLabel usrLegend3;
        private LegendLabel usrLegend7;
        private LegendLabel usrLegend4;
        private LegendLabel usrLegend8;
        private LegendLabel usrLegend5;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Receives the 1-based legend number of the clicked label, as assigned by
        /// SetUpLegendLabel.
        /// </summary>
        public delegate void LegendItemClickedHandler(int xiLegend);
        public event LegendItemClickedHandler OnLegendItemClicked;

        /// <summary>
        /// False until the first LayoutForTimeline pass that reaches the timeline control state.
        /// Once true, it makes OnResize re-run the layout and makes SetUpLegendLabel use the
        /// resized, data-driven font instead of the fixed legend font.
        /// </summary>
        private bool mIsTimelineLegend;

        /// <summary>
        /// Stores last size to help determine whether a layout is necessary or not.
        /// </summary>
        private Size mLastSize = Size.Empty;

        #region Constructor

        /// <summary>
        /// Needs a current project whose timeline view state and Timeline control state exist,
        /// since these lookups are not null-checked here. The order matters: OnResize fired while
        /// InitializeComponent sets the size does nothing because mIsTimelineLegend is still false,
        /// and the layout runs last so it sees the numbered, filled labels.
        /// </summary>
        public Legend()
        {
            Trace.Write(eTraceLevel.INFO, "Legend Constructor Entry");
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //setup legend item events
            usrLegend1.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend2.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend3.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend4.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend5.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend6.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend7.OnLegendPictureClicked += new EventHandler(Item_Click);
            usrLegend8.OnLegendPictureClicked += new EventHandler(Item_Click);
            

            //Most likley scenario (99%) leg type: basic, page:timeline
            SetUpForTimeline();

            TimelineViewState timelineView = Interface.Instance.CurrentProject.ViewState(eViewType.TIMELINE_VIEW) as TimelineViewState ;
            TimelineControlState timelineControlState = (TimelineControlState)timelineView.GetControlState(eControlType.Timeline);
            LegendData legData = timelineControlState.LegendData;

            // mIsTimelineLegend is still false at this point, so each label gets the fixed
            // LegendItemFontSize font until LayoutForTimeline replaces it with the data-driven
            // one.
            SetUpLegendLabel(usrLegend1, 1, legData);
            SetUpLegendLabel(usrLegend2, 2, legData);
            SetUpLegendLabel(usrLegend3, 3, legData);
            SetUpLegendLabel(usrLegend4, 4, legData);
            SetUpLegendLabel(usrLegend5, 5, legData);
            SetUpLegendLabel(usrLegend6, 6, legData);
            SetUpLegendLabel(usrLegend7, 7, legData);
            SetUpLegendLabel(usrLegend8, 8, legData);
            SetUpLegendColours();

            // Passing false is enough here: mLastSize starts as Size.Empty and the designer sets
            // the size to 208 by 100, so the size check does not skip this first layout.
            LayoutForTimeline(false);

            Trace.Write(eTraceLevel.INFO, "Legend Constructor Exit");
        }
        #region private methods

        private void SetUpLegendColours()
        {
            usrLegend1.LegendColour = CustomSettings.Colours.AGLegendColour(1);
            usrLegend2.LegendColour = CustomSettings.Colours.AGLegendColour(2);
            usrLegend3.LegendColour = CustomSettings.Colours.AGLegendColour(3);
            usrLegend4.LegendColour = CustomSettings.Colours.AGLegendColour(4);
            usrLegend5.LegendColour = CustomSettings.Colours.AGLegendColour(5);
            usrLegend6.LegendColour = CustomSettings.Colours.AGLegendColour(6);
            usrLegend7.LegendColour = CustomSettings.Colours.AGLegendColour(7);
            usrLegend8.LegendColour = CustomSettings.Colours.AGLegendColour(8);
        }

        /// <summary>
        /// Forwards a label's picture click as its legend number; it does nothing when the sender
        /// is not a LegendLabel or no one has subscribed.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            if (sender is LegendLabel)
            {
                LegendLabel label = (LegendLabel)sender;
                if (OnLegendItemClicked != null)
                {
                    OnLegendItemClicked(label.AGLegendNumber);
                }
            }
        }

        private void SetUpLegendLabel(LegendLabel xiLabel, int xiLegendNumber, LegendData xiLegendData)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: Legend.SetUpLegendLabel()");
            xiLabel.AGLegendNumber = xiLegendNumber;
            // Text is looked up by the same 1-based number that GetLegendShown uses during layout.
            xiLabel.LegendText = xiLegendData.GetLegendLabel(xiLegendNumber);
           
            if (mIsTimelineLegend)
            {
                xiLabel.Font  = ResizeManager.GetFont(

					new Font(CustomSettings.Font.DefaultFontName, xiLegendData.FontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, xiLegendData.FontStyle)));
            }
            else
            {
                xiLabel.Font = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.LegendItemFontSize);
            }

            // Adds one handler per call; the constructor calls this once per label.
            xiLabel.OnEnterPressed += new EventHandler(Label_OnEnterPressed);     
            Trace.Write(eTraceLevel.INFO, "Exit: Legend.SetUpLegendLabel()");   
        }

        /// <summary>
        /// Same font recipe as the timeline branch of SetUpLegendLabel: the default font name with
        /// the legend data's size and style, passed through ResizeManager.GetFont.
        /// </summary>
        private void SetLegendFont(LegendLabel xiLabel, LegendData xiData)
        {
            xiLabel.Font = ResizeManager.GetFont(

                new Font(CustomSettings.Font.DefaultFontName, xiData.FontSize, FontHelper.Style(CustomSettings.Font.DefaultFontName, xiData.FontStyle)));
        }

        /// <summary>
        /// Pass true to lay out even when the size is unchanged, as OnStateChanged does after the
        /// legend data changes. With false, a call at the stored size returns at once.
        /// </summary>
        public void LayoutForTimeline(bool xiForceRefreshIfSizeEqual)
        {
            // Laying out the control is an extremely expensive operation
            // So first see if we actually need to layout the control.
            // In particular, we don't when the legend is not visible
            
            //CR the control has not change, dont resize again
            Trace.Write(eTraceLevel.INFO, "Entry: Legend.LayoutForTimeline()");
            this.SuspendLayout();

            
            if (!xiForceRefreshIfSizeEqual)
            {
                if (this.Size.Equals(mLastSize))
                {
                    // ResumeLayout(false) balances the SuspendLayout above on every exit path
                    // without forcing an immediate layout.
                    this.ResumeLayout(false);
                    return;
                }
            }

            // Stored before the project and state checks, so a pass that finds no project still
            // marks this size as done, and a later unforced call at the same size returns early.
            mLastSize = this.Size;
            //Space around legend items
            if (Interface.Instance.CurrentProject != null)
			{
                TimelineViewState timelineView = Interface.Instance.CurrentProject.ViewState(eViewType.TIMELINE_VIEW) as TimelineViewState ;
                if (timelineView != null)
                {
                    TimelineControlState timelineControlState = (TimelineControlState)timelineView.GetControlState(eControlType.Timeline);
                    if (timelineControlState != null)
                    {
                        int buffer = 10;
                        // Example: a width of 208 leaves 208 - 20 = 188 usable pixels; with 4
                        // visible items each gets 188 / 4 = 47, and integer division drops any
                        // remainder.
                        int width = this.Width - 2 * buffer;
                        int visibleItemsCount = timelineControlState.LegendData.LegendItemsVisible;
                        // Returning here also keeps the division below from dividing by zero.
                        if (visibleItemsCount == 0)
                        {
                            this.Visible = false;
                            this.ResumeLayout(false);
                            return;
                        }
                        int itemWidth = width / visibleItemsCount;
                        int top = 3;
                        int left = buffer;
                        LegendData data = timelineControlState.LegendData;

                        usrLegend1.SuspendLayout();
                        usrLegend1.Location = new Point(buffer, top);
                        // Every label gets the same size, 3 pixels shorter than the legend to
                        // match the top offset.
                        usrLegend1.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend1, data);
                        // Hidden labels are still positioned and sized, but left only advances
                        // past shown ones, so shown labels pack left to right without gaps.
                        // Example with itemWidth 47 and only items 1 and 3 shown: item 1 at 10,
                        // hidden item 2 at 57, item 3 also at 57, later items at 104.
                        usrLegend1.Visible = data.GetLegendShown(1);
                        left = left + (data.GetLegendShown(1) ? itemWidth : 0);
                        usrLegend1.ResumeLayout();

                        usrLegend2.SuspendLayout();
                        usrLegend2.Location = new Point(left, top);
                        usrLegend2.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend2, data);
                        usrLegend2.Visible = data.GetLegendShown(2);
                        left = left + (data.GetLegendShown(2) ? itemWidth : 0);
                        usrLegend2.ResumeLayout();

                        usrLegend3.SuspendLayout();
                        usrLegend3.Location = new Point(left, top);
                        usrLegend3.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend3, data);
                        usrLegend3.Visible = data.GetLegendShown(3);
                        left = left + (data.GetLegendShown(3) ? itemWidth : 0);
                        usrLegend3.ResumeLayout();

                        usrLegend4.SuspendLayout();
                        usrLegend4.Location = new Point(left, top);
                        usrLegend4.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend4, data);
                        usrLegend4.Visible = data.GetLegendShown(4);
                        left = left + (data.GetLegendShown(4) ? itemWidth : 0);
                        usrLegend4.ResumeLayout();

                        usrLegend5.SuspendLayout();
                        usrLegend5.Location = new Point(left, top);
                        usrLegend5.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend5, data);
                        usrLegend5.Visible = data.GetLegendShown(5);
                        left = left + (data.GetLegendShown(5) ? itemWidth : 0);
                        usrLegend5.ResumeLayout();

                        usrLegend6.SuspendLayout();
                        usrLegend6.Location = new Point(left, top);
                        usrLegend6.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend6, data);
                        usrLegend6.Visible = data.GetLegendShown(6);
                        left = left + (data.GetLegendShown(6) ? itemWidth : 0);
                        usrLegend6.ResumeLayout();

                        usrLegend7.SuspendLayout();
                        usrLegend7.Location = new Point(left, top);
                        usrLegend7.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend7, data);
                        usrLegend7.Visible = data.GetLegendShown(7);
                        left = left + (data.GetLegendShown(7) ? itemWidth : 0);
                        usrLegend7.ResumeLayout();

                        usrLegend8.SuspendLayout();
                        usrLegend8.Location = new Point(left, top);
                        usrLegend8.Size = new Size(itemWidth, this.Height - 3);
                        SetLegendFont(usrLegend8, data);
                        // Shown flag for the last slot; left is not advanced afterwards since
                        // nothing is placed after it.
                        usrLegend8.Visible = data.GetLegendShown(8);
                        
                        usrLegend8.ResumeLayout();
                        // The unchecked cast turns the 32-bit ARGB literal into the int that
                        // Color.FromArgb takes, without an overflow error.
                        this.BackColor = Color.FromArgb(unchecked((int)0xFFFFFFFF));
                        // Set only after a complete pass; this enables OnResize relayouts and the
                        // data-driven font branch in SetUpLegendLabel.
                        mIsTimelineLegend = true;
                        // Colours are re-read from custom settings on each full layout, after
                        // fonts and visibility are set.
                        SetUpLegendColours();


                    }
                }
			}
            this.ResumeLayout(false);
            Trace.Write(eTraceLevel.INFO, "Exit : Legend.LayoutForTimeline()");
        }

        #endregion

        #region protected methods
        /// <summary>
        /// Puts each of the eight labels into its timeline mode; the constructor calls this before
        /// any label is numbered or filled.
        /// </summary>
        protected void SetUpForTimeline()
        {
            Trace.Write(eTraceLevel.INFO, "Entry: Legend.SetUpForTimeline()");
            this.usrLegend1.SetUpForTimeline();
            this.usrLegend2.SetUpForTimeline();
            this.usrLegend3.SetUpForTimeline();
            this.usrLegend4.SetUpForTimeline();
            this.usrLegend5.SetUpForTimeline();
            this.usrLegend6.SetUpForTimeline();
            this.usrLegend7.SetUpForTimeline();
            this.usrLegend8.SetUpForTimeline();
            Trace.Write(eTraceLevel.INFO, "Exit: Legend.SetUpForTimeline()");
        }

        /// <summary>
        /// Lays out again only after the first full layout, and unforced, so a resize that ends at
        /// the stored size does no work.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (mIsTimelineLegend)
            {
                LayoutForTimeline(false);
            }   
        }

        #endregion
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            Trace.Write(eTraceLevel.INFO, "Entry: Legend.Dispose()");

            // components is disposed only when set; the designer code here never creates it.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
            Trace.Write(eTraceLevel.INFO, "Exit: Legend.Dispose()");
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.usrLegend1 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend5 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend2 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend6 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend3 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend7 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend4 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.usrLegend8 = new TalraBex.ControlLib.Legend.LegendLabel();
			this.SuspendLayout();
			// 
			// usrLegend1
			// 
			this.usrLegend1.AGLegendNumber = 0;
			this.usrLegend1.AllowDrop = true;
			this.usrLegend1.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend1.LegendText = "textBox1";
			this.usrLegend1.Location = new System.Drawing.Point(8, 8);
			this.usrLegend1.Name = "usrLegend1";
			this.usrLegend1.Size = new System.Drawing.Size(96, 24);
			this.usrLegend1.TabIndex = 0;
			// 
			// usrLegend5
			// 
			this.usrLegend5.AGLegendNumber = 0;
			this.usrLegend5.AllowDrop = true;
			this.usrLegend5.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend5.LegendText = "textBox1";
			this.usrLegend5.Location = new System.Drawing.Point(104, 8);
			this.usrLegend5.Name = "usrLegend5";
			this.usrLegend5.Size = new System.Drawing.Size(104, 24);
			this.usrLegend5.TabIndex = 4;
			// 
			// usrLegend2
			// 
			this.usrLegend2.AGLegendNumber = 0;
			this.usrLegend2.AllowDrop = true;
			this.usrLegend2.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend2.LegendText = "textBox1";
			this.usrLegend2.Location = new System.Drawing.Point(8, 29);
			this.usrLegend2.Name = "usrLegend2";
			this.usrLegend2.Size = new System.Drawing.Size(96, 24);
			this.usrLegend2.TabIndex = 1;
			// 
			// usrLegend6
			// 
			this.usrLegend6.AGLegendNumber = 0;
			this.usrLegend6.AllowDrop = true;
			this.usrLegend6.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend6.LegendText = "textBox1";
			this.usrLegend6.Location = new System.Drawing.Point(104, 29);
			this.usrLegend6.Name = "usrLegend6";
			this.usrLegend6.Size = new System.Drawing.Size(104, 24);
			this.usrLegend6.TabIndex = 5;
			// 
			// usrLegend3
			// 
			this.usrLegend3.AGLegendNumber = 0;
			this.usrLegend3.AllowDrop = true;
			this.usrLegend3.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend3.LegendText = "textBox1";
			this.usrLegend3.Location = new System.Drawing.Point(8, 50);
			this.usrLegend3.Name = "usrLegend3";
			this.usrLegend3.Size = new System.Drawing.Size(96, 24);
			this.usrLegend3.TabIndex = 2;
			// 
			// usrLegend7
			// 
			this.usrLegend7.AGLegendNumber = 0;
			this.usrLegend7.AllowDrop = true;
			this.usrLegend7.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend7.LegendText = "textBox1";
			this.usrLegend7.Location = new System.Drawing.Point(104, 50);
			this.usrLegend7.Name = "usrLegend7";
			this.usrLegend7.Size = new System.Drawing.Size(104, 24);
			this.usrLegend7.TabIndex = 6;
			// 
			// usrLegend4
			// 
			this.usrLegend4.AGLegendNumber = 0;
			this.usrLegend4.AllowDrop = true;
			this.usrLegend4.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend4.LegendText = "textBox1";
			this.usrLegend4.Location = new System.Drawing.Point(8, 71);
			this.usrLegend4.Name = "usrLegend4";
			this.usrLegend4.Size = new System.Drawing.Size(96, 24);
			this.usrLegend4.TabIndex = 3;
			// 
			// usrLegend8
			// 
			this.usrLegend8.AGLegendNumber = 0;
			this.usrLegend8.AllowDrop = true;
			this.usrLegend8.LegendColour = System.Drawing.SystemColors.Control;
			this.usrLegend8.LegendText = "textBox1";
			this.usrLegend8.Location = new System.Drawing.Point(104, 71);
			this.usrLegend8.Name = "usrLegend8";
			this.usrLegend8.Size = new System.Drawing.Size(104, 24);
			this.usrLegend8.TabIndex = 7;
			// 
			// Legend
			// 
			this.Controls.Add(this.usrLegend8);
			this.Controls.Add(this.usrLegend4);
			this.Controls.Add(this.usrLegend7);
			this.Controls.Add(this.usrLegend3);
			this.Controls.Add(this.usrLegend6);
			this.Controls.Add(this.usrLegend2);
			this.Controls.Add(this.usrLegend5);
			this.Controls.Add(this.usrLegend1);
			this.Name = "Legend";
			this.Size = new System.Drawing.Size(208, 100);
			this.ResumeLayout(false);

        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Moves focus to the next shown label after the one where Enter was pressed, wrapping past
        /// 8 back to 1. Like the constructor, it assumes the project's timeline state exists and
        /// that the sender is a LegendLabel. Example: Enter on label 3 with only labels 1 and 5
        /// shown tries 4, then focuses 5; Enter on label 7 with only label 2 shown tries 8, wraps
        /// to 1, then focuses 2.
        /// </summary>
        private void Label_OnEnterPressed(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.INFO, "Entry: Legend.Label_OnEnterPressed()");
            LegendLabel lab = sender as LegendLabel;
            TimelineViewState timelineView = Interface.Instance.CurrentProject.ViewState(eViewType.TIMELINE_VIEW) as TimelineViewState;
            TimelineControlState timelineControlState = (TimelineControlState)timelineView.GetControlState(eControlType.Timeline);
            LegendData legData = timelineControlState.LegendData;

            int indexToFocus = lab.AGLegendNumber+1;
            int indexToFocusCopy = indexToFocus;

            // ensure that we wrap around and eventually find a shown item
            while (!legData.GetLegendShown(indexToFocus))
            {
                indexToFocus++;
                if (indexToFocus>8)
                {
                    indexToFocus=1;
                    // After wrapping, this matches only when the search began at 2, that is when
                    // Enter came from label 1; the loop then stops with indexToFocus at 1.
                    if (indexToFocus==indexToFocusCopy-1)
                    {
                        break; // no more shown items, so we'll loop forever
                    }
                }
            }

            // find the control
            bool focused = false;
            // Labels are found by legend number rather than by field, since Controls holds them in
            // the designer's add order.
            foreach (Control c in this.Controls)
            {
                if (c is LegendLabel && ((LegendLabel)c).AGLegendNumber==indexToFocus)
                {
                    c.Focus();
                    focused=true;
                    break;
                }
            }

            // Falls back to focusing the legend itself when no child label carries the target
            // number.
            if (!focused)
            {
                this.Focus();
            }
            Trace.Write(eTraceLevel.INFO, "Exit : Legend.Label_OnEnterPressed()");
        }
        #endregion
        #region ITalraBexStateObserver Members
        /// <summary>
        /// Only the LegendData property triggers a refresh. All eight texts are re-read, then
        /// layout is forced with true: the control's size has not changed, so an unforced call
        /// would return early and miss new shown flags, fonts or counts.
        /// </summary>
        public void OnStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
        {
            if (xiArgs.UpdatedProperty == "LegendData") // if the legend data is changed
            {
                TimelineViewState timelineView = Interface.Instance.CurrentProject.ViewState(eViewType.TIMELINE_VIEW) as TimelineViewState;
                TimelineControlState timelineControlState = (TimelineControlState)timelineView.GetControlState(eControlType.Timeline);

                usrLegend1.LegendText = timelineControlState.LegendData.GetLegendLabel(1);
                usrLegend2.LegendText = timelineControlState.LegendData.GetLegendLabel(2);
                usrLegend3.LegendText = timelineControlState.LegendData.GetLegendLabel(3);
                usrLegend4.LegendText = timelineControlState.LegendData.GetLegendLabel(4);
                usrLegend5.LegendText = timelineControlState.LegendData.GetLegendLabel(5);
                usrLegend6.LegendText = timelineControlState.LegendData.GetLegendLabel(6);
                usrLegend7.LegendText = timelineControlState.LegendData.GetLegendLabel(7);
                usrLegend8.LegendText = timelineControlState.LegendData.GetLegendLabel(8);

                LayoutForTimeline(true);
            }
        }
        #endregion

    }
}
