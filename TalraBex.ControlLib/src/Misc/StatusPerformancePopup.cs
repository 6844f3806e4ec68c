/*
 * Shows a small draggable popup for editing an activity group's percentage completion and
 * performance rating, then hands the edited values back through a caller-supplied delegate. The
 * constructor builds the controls and keeps the data object only when it is an IActivityGroupRO.
 * It then fills the completion box and the four-entry performance combo from that object. The OK
 * button and picSave set mCommit and call SaveChanges, while picClose clears mCommit and closes.
 * SaveChanges clamps the completion, calls the delegate only when committing with both an activity
 * group and a delegate, and sets mSaving so that no later save or deactivation repeats it.
 * OnActivated pulls the popup inside the main form's bounds.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using TalraBex.ConfigLibrary;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.Controller;
using TalraBex.ResizeLib;

namespace TalraBex.ControlLib.Misc
{
  public class StatusPerformancePopup : AutohidePopup
  {


    #region "Move Control Helper Methods"

    /// <summary>
    /// These are the standard Win32 message and hit-test codes; sending them makes Windows treat a
    /// press as a click on a title bar.
    /// </summary>
    public const int WM_NCLBUTTONDOWN = 0xA1;
    public const int HT_CAPTION = 0x2;

    [DllImportAttribute("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd,
                      int Msg, int wParam, int lParam);
    [DllImportAttribute("user32.dll")]
    public static extern bool ReleaseCapture();

    /// <summary>
    /// A left press on the form itself (not on its child controls) releases mouse capture and then
    /// reports a title-bar press, so Windows starts its own move loop and the popup can be dragged
    /// by its body. Capture is released first so that the move loop can take the mouse.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {

      if (e.Button == MouseButtons.Left)
      {
        ReleaseCapture();
        SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
      }

    }

    #endregion


    #region "Member Variables"
    private Panel pnlContainer;
    /// <summary>
    /// Receives the completion after clamping, the control passed to the constructor, the chosen
    /// performance and the activity group. SaveChanges invokes it at most once per popup.
    /// </summary>
    public delegate void CallBackActivityGroup(int xiCompletion, TalraBexComplexControlBase xiControl, ePerformance xiPerformance, IActivityGroupRO xiActivityGroup);


    private NumericTextBox mCompletionTextBox;
    private UltraComboEditor mPerformanceComboBox;


    private Button btnOk;
    private readonly IActivityGroupRO mActivityGroup;
    private readonly CallBackActivityGroup mCallBackActivityGroup;
    private TalraBexComplexControlBase mControl;

    /// <summary>
    /// Starts true and is cleared only by picClose_Click, so any SaveChanges call not preceded by a
    /// close click commits the edits.
    /// </summary>
    private bool mCommit = true;
    private bool mSaving;///< While the save is being done flag is set, to prevent OnDeactive trigger repeated saves.

    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.Label lblPercentageComplete;
    private System.Windows.Forms.Label lblPerformance;

    #endregion


    #region "Constructors"


    public StatusPerformancePopup(IProjectDataObjectBaseRO xiDataObject, TalraBexComplexControlBase xiControl, CallBackActivityGroup xiCallBackActivityGroup)
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: StatusPerformancePopup.StatusPerformancePopup()");
      InitializeComponent();

      mCallBackActivityGroup = xiCallBackActivityGroup;
      // Null when the data object is not an activity group; the completion text, the combo
      // selection and the delegate call check for that.
      mActivityGroup = xiDataObject as IActivityGroupRO;
      mControl = xiControl;

      SetUpControls();
      Trace.Write(eTraceLevel.FLOW, "Exit : StatusPerformancePopup.StatusPerformancePopup()");
    }

    #endregion "Constructors"

    #region "Event Handlers"
    /// <summary>
    /// Sets up all the controls within the popup window
    /// </summary>
    private void SetUpControls()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: StatusPerformancePopup.SetUpControls()");
      pnlContainer.Cursor = Cursors.Arrow;

      // Bring the close button into front so it shows up against the backgroud image
      picClose.BringToFront();

      if (mActivityGroup != null)
      {
        // Shows the group's current completion as text. Without a group the box is left as
        // InitializeComponent created it.
        mCompletionTextBox.Text = mActivityGroup.Completion.ToString();
      }

      SetPerformanceComboBox();
      this.btnOk.FlatStyle = FlatStyle.System;

      Trace.Write(eTraceLevel.FLOW, "Exit : StatusPerformancePopup.SetUpControls()");
    }

    /// <summary>
    /// Sets up the Performance combobox
    /// </summary>
    protected void SetPerformanceComboBox()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: TitleStatusControl.SetPerformanceComboBox()");

      // Clear out the performance combo box and repopulate it
      this.mPerformanceComboBox.Items.Clear();
      // Each entry's text is a single space, so the centred image and back colour alone identify
      // the rating.
      this.mPerformanceComboBox.ReadOnly = false;

      ValueListItem mValueListItem;

      //Add in details for the none item
      mValueListItem = this.mPerformanceComboBox.Items.Add(ePerformance.None, " ");
      mValueListItem.Appearance.Image = PerformanceGraphics.NoneImage;
      mValueListItem.Appearance.BackColor = PerformanceGraphics.NoneColour;
      mValueListItem.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Centered;

      // Add in details for good item
      mValueListItem = this.mPerformanceComboBox.Items.Add(ePerformance.Good, " ");
      mValueListItem.Appearance.Image = PerformanceGraphics.GoodImage;
      mValueListItem.Appearance.BackColor = PerformanceGraphics.GoodColour;
      mValueListItem.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Centered;

      // Add in details for neutral item
      mValueListItem = this.mPerformanceComboBox.Items.Add(ePerformance.Neutral, " ");
      mValueListItem.Appearance.Image = PerformanceGraphics.NeutralImage;
      mValueListItem.Appearance.BackColor = PerformanceGraphics.NeutralColour;
      mValueListItem.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Centered;

      // Add in details for bad item
      mValueListItem = this.mPerformanceComboBox.Items.Add(ePerformance.Bad, " ");
      mValueListItem.Appearance.Image = PerformanceGraphics.BadImage;
      mValueListItem.Appearance.BackColor = PerformanceGraphics.BadColour;
      mValueListItem.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Centered;

      // Now select the appropriate item from the combo box
      foreach (ValueListItem item in this.mPerformanceComboBox.Items)
      {
        object performanceObj = item.DataValue;
        ePerformance itemPerformance = (ePerformance)performanceObj;
        if (this.mActivityGroup != null && itemPerformance == this.mActivityGroup.Performance)
        {
          this.mPerformanceComboBox.SelectedItem = item;
          break;
        }

      }

      Trace.Write(eTraceLevel.FLOW, "Exit: TitleStatusControl.SetPerformanceComboBox()");
    }

    /// <summary>
    /// Pass deactivation on to the base only while no save is in progress.
    /// </summary>
    protected override void OnDeactivate(EventArgs e)
    {
      // mSaving is never cleared once a save starts, so from then on deactivation never reaches
      // the base class.
      if (!this.mSaving)
      {
        base.OnDeactivate(e);
      }

    }

    /// <summary>
    /// On activation, correctly place the form
    /// </summary>
    protected override void OnActivated(EventArgs e)
    {
      Trace.Write(eTraceLevel.FLOW, "Entering : StatusPerformancePopup.OnActivated()");

      // Get the MainForm bounds, for future use.
      Rectangle rect = ApplicationStateManager.Instance.MainForm.Bounds;


      // Check we don't have to shrink the form.
      if (this.Width < rect.Width && this.Height < rect.Height)
      {

        // Check that it is not outside the bounds of the application. 
        // If it is, move it back into the form.
        if (this.Location.X < rect.Left)
        {
          this.Left = rect.Left;
        }
        else if (this.Location.X + this.Width > rect.Right)
        {
          // Compared against the main form's screen bounds, so the popup's right edge is lined
          // up with the main form's right edge wherever that form is placed.
          this.Left = rect.Right - this.Width;
        }
        if (this.Location.Y < rect.Top)
        {
          this.Top = rect.Top;
        }
        else if (this.Location.Y + this.Height > rect.Bottom)
        {
          // Same rule vertically. With a main form bottom of 600 and a popup 128 high at Y 500,
          // Top becomes 472.
          this.Top = rect.Bottom - this.Height;
        }
      }

      // Call base always last if required
      base.OnActivated(e);
      Trace.Write(eTraceLevel.FLOW, "Exiting : StatusPerformancePopup.OnActivated()");
    }


    /// <summary>
    /// Called when a user clicks 'Ok'
    /// </summary>
    private void btnOk_Click(object sender, System.EventArgs e)
    {
      Trace.Write(eTraceLevel.FLOW, "Entering : StatusPerformancePopup.btnOk_Click()");

      // Set again so that an OK click commits even if mCommit was cleared earlier.
      this.mCommit = true;

      this.SaveChanges();
      // SaveChanges closes the popup on its first run. This call closes it in the case where a
      // save had already run and SaveChanges returned without doing anything.
      this.Close();
      Trace.Write(eTraceLevel.FLOW, "Exiting : StatusPerformancePopup.btnOk_Click()");
    }

    /// <summary>
    /// Close the window
    /// </summary>
    protected override void picClose_Click(object sender, System.EventArgs e)
    {
      Trace.Write(eTraceLevel.FLOW, "Entering : StatusPerformancePopup.picClose_Click()");

      // Clearing mCommit first means any later SaveChanges call skips the delegate and only
      // closes.
      this.mCommit = false;
      Close();

      Trace.Write(eTraceLevel.FLOW, "Exiting : StatusPerformancePopup.picClose_Click()");
    }


    /// <summary>
    ///  Save And close the window
    /// </summary>
    protected override void SaveChanges()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: StatusPerformancePopup.SaveChanges()");

      // Make sure that multiple commits don't happen due to the way that the form loses focus.
      if (!this.mSaving)
      {
        // The flag is set before anything else and never reset, so re-entry from focus changes
        // during the save, or any later call, skips the whole block.
        this.mSaving = true;

        // The base save runs before the commit check, so it also runs when the popup is closed
        // without committing.
        base.SaveChanges();

        if (this.mCommit)
        {

          // Correct the text value for the out of range values
          if (mCompletionTextBox.IntValue > 100)
          {
            // Example: an entry of 150 is rewritten as "100", and Int32.MinValue is rewritten as
            // "0". Other values, including other negatives, are not changed here. IntValue is read
            // again when the delegate is called.
            mCompletionTextBox.Text = "100";
          }
          else if (mCompletionTextBox.IntValue == Int32.MinValue)
          {
            mCompletionTextBox.Text = "0";
          }
          // Call the delegate to actually update the project AG, so long as it exists.
          if (this.mActivityGroup != null && mCallBackActivityGroup != null)
          {
            // The performance is the selected entry's DataValue, cast back to the ePerformance
            // that SetPerformanceComboBox stored.
            mCallBackActivityGroup(mCompletionTextBox.IntValue, mControl, (ePerformance)this.mPerformanceComboBox.SelectedItem.DataValue, mActivityGroup);
          }
        }
        // Closing happens inside the guard, so only the first save closes from here.
        this.Close();
      }
      Trace.Write(eTraceLevel.FLOW, "Exit : StatusPerformancePopup.SaveChanges()");
    }

    #endregion

    #region "User Control Event Handlers"

    /// <summary>
    /// Colour the performance control to match the performance selected
    /// </summary>
    private void PerformanceComboBox_SelectedValueChanged(object sender, System.EventArgs e)
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: AGStatusControl.PerformanceComboBox_SelectedValueChanged()");
      // SelectedItem is null after Items.Clear or when no entry matched, and the combo then keeps
      // its previous back colour.
      if (this.mPerformanceComboBox.SelectedItem != null)
      {
        this.mPerformanceComboBox.BackColor = this.mPerformanceComboBox.SelectedItem.Appearance.BackColor;
      }
      Trace.Write(eTraceLevel.FLOW, "Exit: AGStatusControl.PerformanceComboBox_SelectedValueChanged()");
    }

    #endregion

    #region "Initialisation code"
    /// <summary>
    /// Initialise the control
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // lblTitle
      // 
      this.lblTitle = new System.Windows.Forms.Label();
      this.lblTitle.AutoSize = true;
      this.lblTitle.Location = new System.Drawing.Point(12, 7);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(75, 13);
      this.lblTitle.TabIndex = 0;
      this.lblTitle.Text = "Change Status / Performance";
      // 
      // lblPerformance
      // 
      this.lblPerformance = new System.Windows.Forms.Label();
      this.lblPerformance.AutoSize = true;
      this.lblPerformance.Location = new System.Drawing.Point(12, 47);
      this.lblPerformance.Name = "lblPerformance";
      this.lblPerformance.Size = new System.Drawing.Size(67, 13);
      this.lblPerformance.TabIndex = 4;
      this.lblPerformance.Text = "Performance";
      // 
      // lblPercentageComplete
      // 
      this.lblPercentageComplete = new System.Windows.Forms.Label();
      this.lblPercentageComplete.AutoSize = true;
      this.lblPercentageComplete.Location = new System.Drawing.Point(12, 20);
      this.lblPercentageComplete.Name = "lblPercentageComplete";
      this.lblPercentageComplete.Size = new System.Drawing.Size(61, 13);
      this.lblPercentageComplete.TabIndex = 3;
      this.lblPercentageComplete.Text = "% complete";
      // 
      // picSave
      // 
      ((System.ComponentModel.ISupportInitialize)(this.picSave)).BeginInit();
      this.picSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.picSave.Location = new System.Drawing.Point(161, 2);

      this.picSave.Click += new System.EventHandler(this.btnOk_Click);
      ((System.ComponentModel.ISupportInitialize)(this.picSave)).EndInit();
      // 
      // picClose
      // 
      ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
      this.picClose.Location = new System.Drawing.Point(185, 2);
      
      ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
      // 
      // btnOk
      // 
      this.btnOk = new System.Windows.Forms.Button();
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));

      this.btnOk.Location = new System.Drawing.Point(144, 74);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(56, 24);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "&OK";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);

      this.btnExit.Size = new Size(10,10);
      

      // 
      // mCompletionTextBox
      // 
      this.mCompletionTextBox = new TalraBex.ControlLib.Misc.NumericTextBox();
      int width = (int)ResizeManager.GetSize(50);
      this.mCompletionTextBox.Location = new System.Drawing.Point(90, 13);
      this.mCompletionTextBox.MaximumValue = 100;
      this.mCompletionTextBox.MinimumValue = 0;
      this.mCompletionTextBox.Name = "mCompletionTextBox";
      this.mCompletionTextBox.Size = new System.Drawing.Size(width, 20);
      this.mCompletionTextBox.TabIndex = 0;
      this.mCompletionTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // mPerformanceComboBox
      // 
      this.mPerformanceComboBox = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.mPerformanceComboBox.AutoSize = true;
      this.mPerformanceComboBox.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.mPerformanceComboBox.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
      this.mPerformanceComboBox.Location = new System.Drawing.Point(90, 39);
      this.mPerformanceComboBox.Name = "mPerformanceComboBox";
      this.mPerformanceComboBox.Size = new System.Drawing.Size(width, 21);
      this.mPerformanceComboBox.TabIndex = 1;
      ((System.ComponentModel.ISupportInitialize)(this.mPerformanceComboBox)).BeginInit();
      this.mPerformanceComboBox.SelectionChanged += new System.EventHandler(this.PerformanceComboBox_SelectedValueChanged);
      ((System.ComponentModel.ISupportInitialize)(this.mPerformanceComboBox)).EndInit();
      //

      this.pnlContainer = new System.Windows.Forms.Panel();

      // pnlContainer
      // 
      this.pnlContainer.Location = new System.Drawing.Point(0, 26);
      this.pnlContainer.Name = "pnlContainer";
      this.pnlContainer.Size = new System.Drawing.Size(203, 101);
      this.pnlContainer.TabIndex = 11;
      
      // 
      // statusPerformancePopup
      // 
      this.pnlContainer.SuspendLayout();
      this.pnlContainer.Controls.Add(this.lblPerformance);
      this.pnlContainer.Controls.Add(this.lblPercentageComplete);
      this.pnlContainer.Controls.Add(this.mCompletionTextBox);
      this.pnlContainer.Controls.Add(this.mPerformanceComboBox);
      this.pnlContainer.Controls.Add(this.btnOk);

      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(206, 128);
      this.Controls.Add(this.lblTitle);

      this.Controls.Add(this.pnlContainer);

      this.KeyPreview = true;
      this.Name = "StatusPerformancePopup";
      this.TransparencyKey = System.Drawing.Color.Purple;

      this.Controls.SetChildIndex(this.picSave, 0);
      this.Controls.SetChildIndex(this.picClose, 0);
      this.Controls.SetChildIndex(this.pnlContainer, 0);
      this.Controls.SetChildIndex(this.btnExit, 0);
      
      this.pnlContainer.ResumeLayout(false);
      this.pnlContainer.PerformLayout();

      this.AcceptButton = btnOk;
      this.ResumeLayout(false);

    }
    #endregion
  }
}
