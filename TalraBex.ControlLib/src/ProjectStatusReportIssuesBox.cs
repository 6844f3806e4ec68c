/*
 * Shows a title label above a bullet-list editor and passes the editor's data, cursor and bullet
 * type through its own members. The constructor subscribes to eight of the inner bullet box's
 * events, and each private handler re-raises the matching public event with the original sender
 * and arguments. Callers therefore see the inner box, not this control, as the sender. TitleRatio
 * sizes the label from the slide height, and the resize handler keeps the bullet box directly
 * under the label, filling the remaining height.
 */
using System;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib;
using TalraBex.Common;
using TalraBex.DataModel;
namespace TalraBex.ControlLib
{
    public class ProjectStatusReportIssuesBox : System.Windows.Forms.UserControl
    {
        private BulletBoxControl usrIssuesBulletBox;
        private System.Windows.Forms.Label lblIssuesLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Fraction of the slide height used for the title; it is read only by the getter, since
        /// the label height is worked out once when the ratio is set.
        /// </summary>
        private float mTitleRatio;

        public ProjectStatusReportIssuesBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // These run after InitializeComponent, so they replace the designer's values, such as
            // its ControlText border colour.
            usrIssuesBulletBox.BorderColour = System.Drawing.Color.Empty;
            usrIssuesBulletBox.BackColor = System.Drawing.Color.White;
            usrIssuesBulletBox.Visible = true;
            
            // Each subscription routes an inner event to a handler further down that forwards it
            // unchanged.
            usrIssuesBulletBox.OnNewBullet += new BulletBoxControl.NewBullet(usrIssuesBulletBox_OnNewBullet);
            usrIssuesBulletBox.OnMergeBullet += new BulletBoxControl.MergeBullet(usrIssuesBulletBox_OnMergeBullet);
            usrIssuesBulletBox.OnBulletControlRightClicked +=new EventHandler(usrIssuesBulletBox_OnBulletControlRightClicked);
            usrIssuesBulletBox.OnSwapBullet += new BulletBoxControl.SwapBullet(usrIssuesBulletBox_OnSwapBullet);
            usrIssuesBulletBox.OnBulletTextChanged += new BulletBoxControl.BulletTextChanged(usrIssuesBulletBox_OnBulletTextChanged);
            usrIssuesBulletBox.OnDeleteEmptyBullet += new BulletBoxControl.DeleteBullet(usrIssuesBulletBox_OnDeleteEmptyBullet);
            usrIssuesBulletBox.OnFormatBullet += new BulletBoxControl.FormatBullet(usrIssuesBulletBox_OnFormatBullet);
            usrIssuesBulletBox.OnBulletIndentChanged += new BulletBoxControl.BulletIndentChanged(usrIssuesBulletBox_OnBulletIndentChanged);
            usrIssuesBulletBox.AllowIndentedBullets = true;
            Resize += new System.EventHandler(ProjectStatusReportIssuesBox_Resize);
        }
        public void CreateLayout()
        {
            // The rendering panel is switched on before the box is asked to build its layout.
            usrIssuesBulletBox.DisplayRenderingPanel = true;
            usrIssuesBulletBox.CreateLayout();
        }
        public IProjectDataObjectBaseRO[] CurrentSelection
        {
            get
            {
                // The array always has exactly one element, whatever GetSelectedBullet returns.
                return new IProjectDataObjectBaseRO[] { usrIssuesBulletBox.GetSelectedBullet() };
            }
        }
        public int BulletCount
        {
            get
            {
                return usrIssuesBulletBox.Count;
            }
        }
        public TalraBex.DataModel.Objects.ReadOnly.IBulletRO GetBullet(int xiIndex)
        {
            return usrIssuesBulletBox.GetBullet(xiIndex);
        }
        public void GetCursorPosition(out int xoSortOrder, out int xoCursorPosition)
        {
            usrIssuesBulletBox.GetCursorPosition(out xoSortOrder, out xoCursorPosition);
        }
        public void SetCursorPosition(int xiSortOrder, int xiCursorPosition)
        {
            usrIssuesBulletBox.SetCursorPosition(xiSortOrder, xiCursorPosition, true);
        }
        public TalraBex.DataModel.Objects.eBulletType BulletType
        {
            get { return usrIssuesBulletBox.BulletType; }
            set { usrIssuesBulletBox.BulletType = value; }
        }
        /// <summary>
        /// Retrieve the bullet presenting control, to add bullets to or layout.
        /// </summary>
        public BulletBoxControl BulletBox
        {
            get { return usrIssuesBulletBox; }
        }
        /// <summary>
        /// Bullets are appended to whatever the box already holds, so call ClearBullets first to
        /// replace the list rather than extend it.
        /// </summary>
        public void BindBullets(FilterableCollection xiCIAs)
        {
            // The foreach casts every item to ProjectStatusReportControlItemAssignment, so an item
            // of another type throws InvalidCastException.
            foreach (TalraBex.Pagination.ProjectStatusReportControlItemAssignment aCIA in xiCIAs)
            {
                // The 'as' cast yields null for a data item that is not an IBulletRO, and that
                // null is passed on to AddBulletData.
                usrIssuesBulletBox.AddBulletData(aCIA.DataItem as TalraBex.DataModel.Objects.ReadOnly.IBulletRO);
            }
        }
        public void ClearBullets()
        {
            usrIssuesBulletBox.ClearBulletData();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        public int TitleHeight
        {
            // Reports the label's current pixel height, which follows TitleRatio and designer
            // sizing.
            get { return lblIssuesLabel.Height; }
        }
        public void CancelAction()
        {
            // Cancelling only asks the bullet box to refresh its bullets; this control holds no
            // pending edit state of its own.
            usrIssuesBulletBox.RefreshBullets();
        }
        public string TitleText
        {
            get { return lblIssuesLabel.Text; }
            set
            {
                lblIssuesLabel.Text = value;
            }
        }
        public System.Drawing.Font TitleFont
        {
            get { return lblIssuesLabel.Font; }
            set
            {
                lblIssuesLabel.Font = value;
            }
        }
        public float TitleRatio
        {
            get { return mTitleRatio; }
            set
            {
                mTitleRatio = value;
                // The product is truncated, not rounded: a ratio of 0.033 with a slide height of
                // 500 gives 16.5, so the label becomes 16 pixels high.
                lblIssuesLabel.Height = (int) (value * ResizeLib.ResizeManager.SlideSize.Height);
                // Only Top moves here; the box's height is not reduced until the next Resize, so
                // its bottom edge may extend below the control until then.
                usrIssuesBulletBox.Top = lblIssuesLabel.Height;
            }
        }
        public System.Drawing.Color TitleBackColor
        {
            get { return lblIssuesLabel.BackColor; }
            set
            {
                lblIssuesLabel.BackColor = value;

                // The text colour is recomputed from each new background so the title stays
                // readable.
                lblIssuesLabel.ForeColor = TalraBex.ConfigLibrary.CustomSettings.Colours.GetSuitableTextColour(value);
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.usrIssuesBulletBox = new TalraBex.ControlLib.BulletBox.BulletBoxControl();
      this.lblIssuesLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // usrIssuesBulletBox
      // 
      this.usrIssuesBulletBox.AllowIndentedBullets = true;
      this.usrIssuesBulletBox.AllowMultipleBullets = true;
      this.usrIssuesBulletBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.usrIssuesBulletBox.BrilanixSize = 15F;
      this.usrIssuesBulletBox.BorderColour = System.Drawing.SystemColors.ControlText;
      this.usrIssuesBulletBox.BulletType = TalraBex.DataModel.Objects.eBulletType.NormalBullet;
      this.usrIssuesBulletBox.Location = new System.Drawing.Point(0, 16);
      this.usrIssuesBulletBox.Name = "usrIssuesBulletBox";
      this.usrIssuesBulletBox.OverrideFont = null;
      this.usrIssuesBulletBox.OverrideFontColour = System.Drawing.Color.Empty;
      this.usrIssuesBulletBox.ShowBrilanixs = false;
      this.usrIssuesBulletBox.ShowTitle = false;
      this.usrIssuesBulletBox.Size = new System.Drawing.Size(720, 72);
      this.usrIssuesBulletBox.TabIndex = 0;
      this.usrIssuesBulletBox.TitleFont = null;
      this.usrIssuesBulletBox.TitleText = null;
      this.usrIssuesBulletBox.Load += new System.EventHandler(this.usrIssuesBulletBox_Load);
      // 
      // lblIssuesLabel
      // 
      this.lblIssuesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblIssuesLabel.Location = new System.Drawing.Point(0, 0);
      this.lblIssuesLabel.Name = "lblIssuesLabel";
      this.lblIssuesLabel.Size = new System.Drawing.Size(720, 16);
      this.lblIssuesLabel.TabIndex = 1;
      this.lblIssuesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ProjectStatusReportIssuesBox
      // 
      this.Controls.Add(this.lblIssuesLabel);
      this.Controls.Add(this.usrIssuesBulletBox);
      this.Name = "ProjectStatusReportIssuesBox";
      this.Size = new System.Drawing.Size(720, 88);
      this.ResumeLayout(false);
    }
    #endregion
    /// <summary>
    /// Each public event is raised only when it has subscribers; with none, the forwarded call does
    /// nothing.
    /// </summary>
    public event BulletBoxControl.NewBullet OnNewBullet;

    private void usrIssuesBulletBox_OnNewBullet(object sender, NewBulletEventArgs e)
    {
      if (OnNewBullet != null)
        OnNewBullet(sender, e);
    }

    public event EventHandler OnBulletControlRightClicked;

    private void usrIssuesBulletBox_OnBulletControlRightClicked(object sender, EventArgs e)
    {
      if (OnBulletControlRightClicked != null)
        OnBulletControlRightClicked(sender, e);
    }

    public event BulletBoxControl.BulletTextChanged OnBulletTextChanged;

    private void usrIssuesBulletBox_OnBulletTextChanged(object sender, Events.BulletTextChangedEventArgs e)
    {
      if (OnBulletTextChanged != null)
        OnBulletTextChanged(sender, e);
    }

    public event BulletBoxControl.DeleteBullet OnDeleteEmptyBullet;

    private void usrIssuesBulletBox_OnDeleteEmptyBullet(object sender, Events.BulletDeleteEventArgs e)
    {
      if (OnDeleteEmptyBullet != null)
        OnDeleteEmptyBullet(sender, e);
    }

    public event BulletBoxControl.FormatBullet OnFormatBullet;

    private void usrIssuesBulletBox_OnFormatBullet(object xiSender, Events.BulletFormatChangedEventArgs xiArgs)
    {
      if (OnFormatBullet != null)
        OnFormatBullet(xiSender, xiArgs);
    }

    public event BulletBoxControl.MergeBullet OnMergeBullet;

    private void usrIssuesBulletBox_OnMergeBullet(object sender, MergeBulletEventArgs e)
    {
      if (OnMergeBullet != null)
        OnMergeBullet(sender, e);
    }

    public event BulletBoxControl.SwapBullet OnSwapBullet;

    private void usrIssuesBulletBox_OnSwapBullet(object xiSender, Events.BulletMovedEventArgs xiArgs)
    {
      if (OnSwapBullet != null)
        OnSwapBullet(xiSender, xiArgs);
    }

    /// <summary>
    /// Wired by the designer to the bullet box's Load event, but it does nothing.
    /// </summary>
    private void usrIssuesBulletBox_Load(object sender, System.EventArgs e)
    {

    }

    private void usrIssuesBulletBox_OnBulletIndentChanged(object xiSender, Events.BulletIndentChangedEventArgs xiArgs)
    {
      if (OnBulletIndentChanged != null)
        OnBulletIndentChanged(xiSender, xiArgs);
    }

    public event BulletBoxControl.BulletIndentChanged OnBulletIndentChanged;

    private void ProjectStatusReportIssuesBox_Resize(object sender, System.EventArgs e)
    {
      // With the designer sizes, a control 88 pixels high and a 16-pixel label give a box at Top
      // 16 with Height 72, matching InitializeComponent.
      usrIssuesBulletBox.Top = lblIssuesLabel.Height;
      usrIssuesBulletBox.Height = this.Height - lblIssuesLabel.Height;
    }
  }
}
