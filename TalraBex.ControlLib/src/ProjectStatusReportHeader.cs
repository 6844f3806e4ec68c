/*
 * Shows a report header: a full-width title line with the title, the report date and an optional
 * draft marker, above two rows of caption/value label pairs for the previous report date,
 * sponsors, expected next report date and team leader. Property setters store each value and push
 * it straight into the matching label, and the three title inputs are recombined on every change.
 * On resize, each of the three rows gets a third of the height, and widths are scaled by ratios
 * captured in the constructor, with the rightmost value label taking up any leftover pixels.
 * Double-clicking the title or a value label raises PSRDialogueViewRequested. A shared Paint
 * handler draws a bottom and right edge on each of the eight caption and value labels, and
 * DrawGrid draws the same edges onto another Graphics at a given offset and scale for printing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.ConfigLibrary;
using TalraBex.Language;

namespace TalraBex.ControlLib
{
    public partial class ProjectStatusReportHeader : UserControl
    {
        /// <summary>
        /// Raised with plain EventArgs when the title or any value label is double-clicked.
        /// </summary>
        public event EventHandler PSRDialogueViewRequested;

        bool mReportIsDraft;
        string mReportDate;
        string mExpectedNextReportDate;
        string mPreviousReportDate;

        /// <summary>
        /// A value of -1 means no ratio has been captured yet. While mLastReportDateRatio is
        /// negative, the resize handler adjusts only heights and tops, not widths.
        /// </summary>
        float mSponsorsRatio = -1;
        float mSponsorsLabelRatio = -1;
        float mTeamLeaderRatio = -1;
        float mTeamLeaderLabelRatio = -1;
        float mLastReportDateRatio = -1;
        float mLastReportDateLabelRatio = -1;
        float mExpectedReportDateRatio = -1;
        float mExpectedReportDateLabelRatio = -1;

        /// <summary>
        /// mReportDate has no initial value, so it starts as null; string concatenation treats null
        /// as empty, so the title then ends in " - ".
        /// </summary>
        string mTitleText = "";
        string mTeamLeader = "";
        string mSponsors = "";

        public ProjectStatusReportHeader()
        {
            // Must run before anything touches the labels because it creates them. Its Size
            // assignment raises SizeChanged while the ratios are still -1, so that first resize
            // skips the width logic.
            InitializeComponent();

            // Set the coerced label texts
            lblLastReportDateLabel.Text = StringCache.Instance["StatusReportPreviousReportDateTag"];
            lblExpectedReportDateLabel.Text = StringCache.Instance["StatusReportExpectedNextReportDateTag"];
            lblSponsorLabel.Text = StringCache.Instance["StatusReportSponsorsTag"];
            lblTeamLeaderLabel.Text = StringCache.Instance["StatusReportTeamLeadersTag"];

            // Need to know the proportions of each label which are taken up 
            // in order to achieve dynamic resizing
            mSponsorsRatio = (float)lblSponsors.Width / (float)Width;
            // The designer widths give 320/640 = 0.5 for the sponsors value, 112/640 = 0.175 for
            // each caption and 96/640 = 0.15 for each date value, so each row's ratios add up to
            // 1.0.
            mSponsorsLabelRatio = (float)lblSponsorLabel.Width / (float)Width;
            mTeamLeaderRatio = (float)lblTeamLeader.Width / (float)Width;
            mTeamLeaderLabelRatio = (float)lblTeamLeaderLabel.Width / (float)Width;
            mLastReportDateRatio = (float)lblLastReportDate.Width / (float)Width;
            mLastReportDateLabelRatio = (float)lblLastReportDateLabel.Width / (float)Width;
            mExpectedReportDateRatio = (float)lblExpectedReportDate.Width / (float)Width;
            mExpectedReportDateLabelRatio = (float)lblExpectedReportDateLabel.Width / (float)Width;
        }


        /// <summary>
        /// The event is raised only when at least one handler is attached.
        /// </summary>
        protected void OnPSRDialogueRequested(EventArgs xiArgs)
        {
            if (PSRDialogueViewRequested != null)
            {
                PSRDialogueViewRequested(this, xiArgs);
            }
        }

        #region Properties

        /// <summary>
        /// Equals one third of the control height once the resize handler has run.
        /// </summary>
        public int TitleHeight
        {
            get { return lblStatusReportLabel.Height; }
        }


        public string TitleText
        {
            get { return mTitleText; }
            set
            {
                mTitleText = value;
                SetReportLabelText();
            }
        }

        /// <summary>
        /// Rebuilds the whole title from all three inputs, so TitleText, ReportDate and
        /// ReportIsDraft can be set in any order. For example, title "Alpha" and date "R1" give
        /// "Alpha - R1", followed by " - " and the cached draft text when the report is a draft.
        /// </summary>
        private void SetReportLabelText()
        {
            lblStatusReportLabel.Text = mTitleText + " - " + mReportDate + (mReportIsDraft ? " - " + StringCache.Instance["StatusReportHeaderDraftText"] : "");
        }

        public bool ReportIsDraft
        {
            get { return mReportIsDraft; }
            set {mReportIsDraft = value; SetReportLabelText();}
        }

        public Font TitleFont
        {
            get { return lblStatusReportLabel.Font; }
            set { lblStatusReportLabel.Font = value; }
        }

        /// <summary>
        /// The getter reads one label's font, and the setter applies the font to all eight caption
        /// and value labels.
        /// </summary>
        public Font LabelFont
        {
            get { return lblExpectedReportDate.Font; }
            set
            {
                lblExpectedReportDate.Font = value;
                lblExpectedReportDateLabel.Font = value;
                lblLastReportDate.Font = value;
                lblLastReportDateLabel.Font = value;
                lblSponsorLabel.Font = value;
                lblSponsors.Font = value;
                lblTeamLeader.Font = value;
                lblTeamLeaderLabel.Font = value;
            }
        }


        public Color TitleBackColor
        {
            get { return lblStatusReportLabel.BackColor; }
            set
            {
                lblStatusReportLabel.BackColor = value;
                // The text colour is recomputed from the new background through
                // CustomSettings.Colours.GetSuitableTextColour.
                lblStatusReportLabel.ForeColor = CustomSettings.Colours.GetSuitableTextColour(value);
            }
        }


        /// <summary>
        /// Only the four caption labels are affected. The text colour is computed once and then
        /// copied to the other three captions.
        /// </summary>
        public Color LabelBackColor
        {
            get { return lblExpectedReportDateLabel.BackColor; }
            set
            {
                lblExpectedReportDateLabel.BackColor = value;
                lblLastReportDateLabel.BackColor = value;
                lblSponsorLabel.BackColor = value;
                lblTeamLeaderLabel.BackColor = value;
                lblExpectedReportDateLabel.ForeColor = CustomSettings.Colours.GetSuitableTextColour(value);
                lblLastReportDateLabel.ForeColor = lblExpectedReportDateLabel.ForeColor;
                lblSponsorLabel.ForeColor = lblExpectedReportDateLabel.ForeColor;
                lblTeamLeaderLabel.ForeColor = lblExpectedReportDateLabel.ForeColor;
            }
        }
        #endregion Properties


        public string ReportDate
        {
            get { return mReportDate; }
            set {mReportDate = value; SetReportLabelText();}
        }


        /// <summary>
        /// This setter and the three below store the value and show it unchanged in the matching
        /// value label.
        /// </summary>
        public string TeamLeader
        {
            get { return mTeamLeader; }
            set 
            { 
                mTeamLeader = value;
                lblTeamLeader.Text = value;
            }
        }

        public string Sponsors
        {
            get { return mSponsors; }
            set 
            {
                mSponsors = value;
                lblSponsors.Text = value;
            }
        }

        public string ExpectedNextReportDate
        {
            get { return mExpectedNextReportDate; }
            set 
            {
                mExpectedNextReportDate = value;
                lblExpectedReportDate.Text = value;
            }
        }


        public string PreviousReportDate
        {
            get { return mPreviousReportDate; }
            set 
            {
                mPreviousReportDate = value;
                lblLastReportDate.Text = value;
            }
        }

        // Resize dynamically
        private void ProjectStatusReportHeader_SizeChanged(object sender, EventArgs e)
        {
            // Pairs with ResumeLayout at the end so the many moves are applied as a single layout
            // pass.
            SuspendLayout();
            // Despite its name, this is a row height, found by integer division. A height of 48
            // gives 16, and a height of 50 also gives 16, leaving two pixels below the last row.
            int lNewWidth = Height / 3;

            // The title is docked to the top, so its height fixes the first row; the second and
            // third rows then start at one and two row heights down.
            lblStatusReportLabel.Height = lNewWidth;
            lblExpectedReportDate.Top = lNewWidth * 2;
            lblExpectedReportDateLabel.Top = lNewWidth * 2;
            lblTeamLeader.Top = lNewWidth * 2;
            lblTeamLeaderLabel.Top = lNewWidth * 2;
            lblLastReportDate.Top = lNewWidth;
            lblLastReportDateLabel.Top = lNewWidth;
            lblSponsorLabel.Top = lNewWidth;
            lblSponsors.Top = lNewWidth;
            lblExpectedReportDate.Height = lNewWidth;
            lblExpectedReportDateLabel.Height = lNewWidth;
            lblTeamLeader.Height = lNewWidth;
            lblTeamLeaderLabel.Height = lNewWidth;
            lblLastReportDate.Height = lNewWidth;
            lblLastReportDateLabel.Height = lNewWidth;
            lblSponsorLabel.Height = lNewWidth;
            lblSponsors.Height = lNewWidth;

            if (mLastReportDateRatio >= 0)
            {
                // Each label's Left is taken from the previous label's Right so the row stays
                // contiguous. At a width of 700, the widths are 122 (from 122.5), 105, 122 and
                // 350, placed at 0, 122, 227 and 349; the row then ends at 699, so the check below
                // widens the sponsors label to 351.
                lblLastReportDateLabel.Width = (int)(Width * mLastReportDateLabelRatio);;
                lblLastReportDate.Left = lblLastReportDateLabel.Right;
                lblLastReportDate.Width = (int)(Width * mLastReportDateRatio);
                lblSponsorLabel.Left = lblLastReportDate.Right;
                lblSponsorLabel.Width = (int)(Width * mSponsorsLabelRatio);
                lblSponsors.Left = lblSponsorLabel.Right;
                lblSponsors.Width = (int)(Width * mSponsorsRatio);
                // This check only widens the label to reach the right edge; it never shrinks a
                // label that already extends past it.
                if (lblSponsors.Left + lblSponsors.Width < Width)
                    lblSponsors.Width = Width - lblSponsors.Left;
                lblExpectedReportDateLabel.Width = (int)(Width * mExpectedReportDateLabelRatio);;
                lblExpectedReportDate.Left = lblExpectedReportDateLabel.Right;
                lblExpectedReportDate.Width = (int)(Width * mExpectedReportDateRatio);
                lblTeamLeaderLabel.Left = lblExpectedReportDate.Right;
                lblTeamLeaderLabel.Width = (int)(Width * mTeamLeaderLabelRatio);
                lblTeamLeader.Left = lblTeamLeaderLabel.Right;
                lblTeamLeader.Width = (int)(Width * mTeamLeaderRatio);
                if (lblTeamLeader.Left + lblTeamLeader.Width < Width)
                    lblTeamLeader.Width = Width - lblTeamLeader.Left;
            }
            ResumeLayout();
        }

        #region Event Handlers

        /// <summary>
        /// Shared by all five double-click subscriptions.
        /// </summary>
        private void lblSummary_DoubleClick(object sender, EventArgs e)
        {
            OnPSRDialogueRequested(new EventArgs());
        }

        private void lblLastReportDateLabel_Paint(object sender, PaintEventArgs e)
        {
            // Draws in the label's own client coordinates with no offset and a scale of 1.
            DrawLabelOutline(((Control)sender).ClientRectangle, e.Graphics, new Point(0,0), 1);
        }

        /// <summary>
        /// Draws the internal layout of the control at the resolution of the graphics device.
        /// Used when printing.
        /// </summary>
        /// <param name="xiGraphics">Graphics device to draw on.</param>
        /// <param name="xiPoint">The point at which to draw the grid.</param>
        /// <param name="xiScale">The desired scale of the control drawing itself.</param>
        public void DrawGrid(Graphics xiGraphics, Point xiPoint, float xiScale)
        {
            // Location is relative to this control, so the outlines keep their on-screen layout,
            // shifted by xiPoint and scaled. The title label is not outlined.
            DrawLabelOutline(new Rectangle(lblSponsorLabel.Location, lblSponsorLabel.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblSponsors.Location, lblSponsors.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblExpectedReportDate.Location, lblExpectedReportDate.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblExpectedReportDateLabel.Location, lblExpectedReportDateLabel.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblTeamLeaderLabel.Location, lblTeamLeaderLabel.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblTeamLeader.Location, lblTeamLeader.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblLastReportDate.Location, lblLastReportDate.Size), xiGraphics, xiPoint, xiScale);
            DrawLabelOutline(new Rectangle(lblLastReportDateLabel.Location, lblLastReportDateLabel.Size), xiGraphics, xiPoint, xiScale);
          }
  
        /// <summary>
        /// A convenience method for easily drawing a box around a Label or similar control.
        /// </summary>
        /// <param name="xiRectangle">Rectangular area of external boundaries of box.</param>
        /// <param name="xiGraphics">Graphics device on which to draw box.</param>
        /// <param name="xiPoint">Point at which to align top-left corner of box.</param>
        /// <param name="xiScale">Printing, etc, scaling to be applied to drawn box.</param>
        protected void DrawLabelOutline(Rectangle xiRectangle, Graphics xiGraphics, Point xiPoint, float xiScale)
        {
            // Only the bottom and right edges are drawn; together, neighbouring labels' edges form
            // the grid. The -1 keeps the line inside the rectangle: a rectangle at (0,16) of size
            // 112x16, scale 1 and offset (0,0) gives bottom-left (0,31), bottom-right (111,31) and
            // top-right (111,16).
            PointF lBottomLeft = new PointF(xiRectangle.Left * xiScale + xiPoint.X, (xiRectangle.Bottom - 1) * xiScale + xiPoint.Y);
            PointF lBottomRight = new PointF((xiRectangle.Right - 1) * xiScale + xiPoint.X, (xiRectangle.Bottom - 1) * xiScale + xiPoint.Y);
            PointF lTopRight = new PointF((xiRectangle.Right - 1) * xiScale + xiPoint.X, xiRectangle.Top * xiScale + xiPoint.Y);
            // The pen width equals the scale, so the lines thicken in proportion when printing.
            xiGraphics.DrawLine(new Pen(new SolidBrush(Color.Black),xiScale), lBottomLeft, lBottomRight);
            xiGraphics.DrawLine(new Pen(new SolidBrush(Color.Black), xiScale), lBottomRight, lTopRight);
            return;
        }


        #endregion Event Handlers

    }
  

}
