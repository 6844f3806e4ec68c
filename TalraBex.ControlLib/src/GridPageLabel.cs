/*
 * Title-bar label for a grid page that adds Save, Clear and Import buttons, drawn as outlined
 * PictureBoxes whose clicks go straight to the grid's handlers. The constructor reads the grid's
 * type to choose the import tooltip and whether Import shows. SetUpControls then builds a
 * right-docked panel for the buttons once. Widths scale from the resize manager's slide width, so
 * ResizeButtons reruns on each resize, and colours come from the custom settings.
 * SetRestoreUDSOEnabled drives button enabling and, through SetupTitleBar, a saved-sort title
 * text.
 */
using System;
using System.Text;
using TalraBex.ControlLib.Grid;
using System.Drawing;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using System.Windows.Forms;

using TalraBex.ResizeLib;

namespace TalraBex.ControlLib
{
    public class GridPageLabel : PageLabel
    {
        protected PictureBox mSaveUDSO;
        protected PictureBox mClearUDSO;
        protected PictureBox mImportUDSO;
        /// <summary>
        /// Set only for an ActivityGroupDetailGrid; it makes ResizeButtons move all three buttons
        /// down to a small top offset.
        /// </summary>
        private bool        mAGDLabel  = false;

        public GridPageLabel( GridBase xiGrid )
            : base()
        {
            using (new EntryExitTrace(eTraceLevel.DetailedTrace, "GridPageLabel.GridPageLabel()"))
            {
                mSaveUDSO = new PictureBox();
                mClearUDSO = new PictureBox();
                mImportUDSO = new PictureBox();

                ToolTip saveTip = new ToolTip();
                saveTip.SetToolTip(mSaveUDSO, StringCache.Instance["GridSaveTipTag"]);

                ToolTip clearTip = new ToolTip();
                clearTip.SetToolTip(mClearUDSO, StringCache.Instance["GridClearTipTag"]);
                ToolTip importTip = new ToolTip();

                // An ActionListGrid gets its own import tooltip; every other grid gets the
                // activity group detail text, even when Import ends up hidden.
                if (xiGrid is ActionListGrid)
                    importTip.SetToolTip(mImportUDSO, StringCache.Instance["ActionListGridImportTipTag"]);
                else
                    importTip.SetToolTip(mImportUDSO, StringCache.Instance["ActivityGroupDetailGridImportTipTag"]);

                mSaveUDSO.Text = StringCache.Instance.GetString("GridUDSOSaveButtonTag");
                mClearUDSO.Text = StringCache.Instance.GetString("GridUDSOClearButtonTag");
                mImportUDSO.Text = StringCache.Instance.GetString("GridUDSOImportButtonTag");

                mSaveUDSO.BorderStyle = BorderStyle.None;
                mClearUDSO.BorderStyle = BorderStyle.None;
                mImportUDSO.BorderStyle = BorderStyle.None;

                mSaveUDSO.Paint += new PaintEventHandler(PageLabelButton_Paint);
                mClearUDSO.Paint += new PaintEventHandler(PageLabelButton_Paint);
                mImportUDSO.Paint += new PaintEventHandler(PageLabelButton_Paint);

                // The handlers live on the grid, and all three are attached whether or not Import
                // is shown.
                mSaveUDSO.Click += new System.EventHandler(xiGrid.SaveUDSO_Click);
                mClearUDSO.Click += new System.EventHandler(xiGrid.ClearUDSO_Click);
                mImportUDSO.Click += new System.EventHandler(xiGrid.ImportUDSO_Click);

                // Import shows only for these two grid types. Otherwise its zero width keeps Save
                // flush at the left, because Save is placed at Import's width.
                if (xiGrid is ActionListGrid || xiGrid is ActivityGroupDetailGrid)
                {
                    mImportUDSO.Width = mSaveUDSO.Width;
                    mImportUDSO.Visible = true;
                    if (xiGrid is ActivityGroupDetailGrid)
                        mAGDLabel = true;
                }
                else
                {
                    mImportUDSO.Width = 0;
                    mImportUDSO.Visible = false;
                }

                // The buttons line up left to right as Import, Save, Clear, with each one starting
                // where the previous one ends.
                mSaveUDSO.Location = new Point(mImportUDSO.Width, mImportUDSO.Top);
                mClearUDSO.Location = new Point(mSaveUDSO.Left + mSaveUDSO.Width, mImportUDSO.Top);

                mTitleBar.ForeColor = CustomSettings.Colours.GridTitleText;
                mTitleBar.BackColor = CustomSettings.Colours.GridTitle;

                // ControlPanel may still be null at this point, since it is created in
                // SetUpControls.
                if (ControlPanel != null)
                    ControlPanel.BackColor = CustomSettings.Colours.GridTitle;

                this.RefreshUDSOButtonColours();
                this.BackColor = CustomSettings.Colours.GridTitle;
            }
        }

        /// <summary>
        /// Save's text colour is picked from the title text and title background colours; Clear and
        /// Import then copy both of Save's colours.
        /// </summary>
        public void RefreshUDSOButtonColours()
        {
            this.mSaveUDSO.BackColor = CustomSettings.Colours.GridTitle;
            this.mSaveUDSO.ForeColor = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.GridTitleText,
                                                                                    CustomSettings.Colours.GridTitle);
            this.mClearUDSO.BackColor = this.mSaveUDSO.BackColor;
            this.mImportUDSO.BackColor = this.mSaveUDSO.BackColor;
            this.mClearUDSO.ForeColor = this.mSaveUDSO.ForeColor;
            this.mImportUDSO.ForeColor = this.mSaveUDSO.ForeColor;
        }

        public override void SetUpControls()
        {
            using (new EntryExitTrace(eTraceLevel.DetailedTrace, "GridPageLabel.SetUpControls()"))
            {
                base.SetUpControls();

                // The panel and its buttons are built only on the first call; later calls only
                // refresh the button font.
                if (ControlPanel == null)
                {
                    ControlPanel = new Panel();
                    ControlPanel.BackColor = CustomSettings.Colours.GridTitle;
                    ControlPanel.Dock = DockStyle.Right;

                    if (!ControlPanel.Controls.Contains(mSaveUDSO))
                    {
                        AddControl(mSaveUDSO);
                        AddControl(mClearUDSO);
                        AddControl(mImportUDSO);
                    }

                    this.Controls.Add(ControlPanel);
                    ResizeButtons();

                }

                RefreshButtonFont();
            }
        }

        public override void SetupTitleBar()
        {
            if (mSaveUDSO.Enabled)
            {
                base.SetupTitleBar();
            }
            else
            {
                // When Save is disabled, the saved sort order text is set before the base class
                // builds the title.
                mSortBy = StringCache.Instance["GridSavedSortOrderTag"];
                base.SetupTitleBar();
            }

            RefreshUDSOButtonColours();
        }

        /// <summary>
        /// Sets whether the Save and Clear buttons are enabled.
        /// </summary>
        public void SetRestoreUDSOEnabled(bool xiEnabled, bool xiSaved)
        {
            mClearUDSO.Enabled = xiEnabled;
            // Save stays enabled when nothing is saved, even if xiEnabled is false. For example,
            // (false, false) leaves Clear disabled but Save enabled.
            mSaveUDSO.Enabled = xiEnabled || !xiSaved;

            // Refresh the title bar to reflect changes
            SetupTitleBar();
        }

        protected override void OnResize(EventArgs e)
        {
            using (new EntryExitTrace(eTraceLevel.DetailedTrace, "GridPageLabel.OnResize()"))
            {
                // The buttons are sized before the base resize runs.
                ResizeButtons();
                base.OnResize(e);
            }
        }

        protected void ResizeButtons()
        {
            using (new EntryExitTrace(eTraceLevel.DetailedTrace, "GridPageLabel.ResizeButtons()"))
            {
                if (ControlPanel != null && mSaveUDSO != null && mClearUDSO != null)
                {
                    // The panel gives 10% of the slide width to each visible button. With a slide
                    // width of 1000, that is 300 with Import and 200 without.
                    if (mImportUDSO.Visible)
                        ControlPanel.Width = (int)((float)(ResizeManager.SlideSize.Width) * 0.1f * 3f);
                    else
                        ControlPanel.Width = (int)((float)(ResizeManager.SlideSize.Width) * 0.1f * 2f);

                    int SetTop = 3;

                    if(mAGDLabel)
                    {
                        // Math.Ceiling(3 / 2f) gives 2, so activity group detail buttons sit 2
                        // pixels down while their height stays at Height - 3.
                        int top = (int)Math.Ceiling(SetTop / 2f);
                        mSaveUDSO.Top = top;
                        mClearUDSO.Top = top;
                        mImportUDSO.Top = top;
                    }

                    // The panel fills the label's height and is pinned to its right edge; each
                    // button is then 3 pixels shorter than the label.
                    ControlPanel.Height = this.Height;
                    ControlPanel.Location = new Point(this.Width - ControlPanel.Width, 0);

                    mSaveUDSO.Height = this.Height - SetTop;
                    mClearUDSO.Height = this.Height - SetTop;
                    mImportUDSO.Height = this.Height - SetTop;

                    mSaveUDSO.Width = (int)((float)(ResizeManager.SlideSize.Width) * 0.1f);
                    mClearUDSO.Width = (int)((float)(ResizeManager.SlideSize.Width) * 0.1f);
                    if (mImportUDSO.Visible)
                        mImportUDSO.Width = (int)((float)(ResizeManager.SlideSize.Width) * 0.1f);
                    else
                        mImportUDSO.Width = 0;
                    if (mImportUDSO.Visible)
                        mImportUDSO.Width = (int)((float)(ResizeManager.SlideSize.Width) * 0.1f);
                    else
                        mImportUDSO.Width = 0;

                    RefreshButtonFont();

                    // Reset the locations of the buttons
                    mSaveUDSO.Location = new Point(mImportUDSO.Width, mImportUDSO.Top);
                    mClearUDSO.Location = new Point(mSaveUDSO.Left + mSaveUDSO.Width, mImportUDSO.Top);
                }
            }
        }

        protected void RefreshButtonFont()
        {
            // Builds a bold 9-point font in the current project's font, with the style from
            // FontHelper for that font name, and passes it through ResizeManager.GetFont. All
            // three buttons share the resulting font.
            string fontName = DataModel.Interface.Instance.CurrentProject.ProjectFontName;
            float fontSize = 9.0f;

            Font newFont = ResizeManager.GetFont(new Font(fontName, fontSize, FontHelper.Style(fontName, FontStyle.Bold)));
            mSaveUDSO.Font = newFont;
            mClearUDSO.Font = newFont;
            mImportUDSO.Font = newFont;
            mImportUDSO.Font = newFont;
        }
        private void PageLabelButton_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel outline, inset by the pen width so the right and bottom lines stay
            // inside the box, then centres the button text. A disabled button draws its text in
            // gray but keeps its outline in ForeColor.
            if (sender is PictureBox)
            {
                PictureBox subjButton = (PictureBox)sender;
                Pen outlinePen = new Pen(subjButton.ForeColor, 1);
                PointF topLeft = new PointF(0, 0);
                PointF topRight = new PointF(subjButton.Width - outlinePen.Width, 0);
                PointF bottomLeft = new PointF(0 , subjButton.Height - outlinePen.Width);
                PointF bottomRight = new PointF(subjButton.Width - outlinePen.Width, subjButton.Height - outlinePen.Width);
                e.Graphics.DrawLine(outlinePen, topLeft, topRight);
                e.Graphics.DrawLine(outlinePen, topLeft, bottomLeft);
                e.Graphics.DrawLine(outlinePen, bottomLeft, bottomRight);
                e.Graphics.DrawLine(outlinePen, topRight, bottomRight);

                StringFormat theFormat = new StringFormat();
                theFormat.Alignment = StringAlignment.Center;
                theFormat.LineAlignment = StringAlignment.Center;

                SolidBrush brush = new SolidBrush(subjButton.ForeColor);
                if (!subjButton.Enabled) brush.Color = Color.Gray;

                e.Graphics.DrawString(subjButton.Text, subjButton.Font,
                    brush, new RectangleF(new PointF(0,0), subjButton.Size), theFormat);
            }
        }
    }
}
