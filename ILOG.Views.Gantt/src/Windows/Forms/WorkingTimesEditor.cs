/*
 * A user control that edits the working days and working hours of a WorkCalendar shown in an
 * embedded CalendarViewer. Whenever the viewer's selection or the calendar changes,
 * UpdateValuesFromCalendar reloads three radio buttons and five pairs of start and end boxes from
 * either a weekday or a date period. A radio button click writes to the calendar at once. Typed
 * times only set _needToValidateWorkingTimes; they are checked and written when workingTimesPanel
 * validates, and the control's own Validating blocks leaving while they are invalid. Every reload
 * runs with _settingValues raised so that its own change events are ignored.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms {

    /// <summary>
    /// A tool to display and change the working times associated with a <see cref="WorkCalendar"/>.
    /// </summary>
    [ToolboxItem(typeof(WinToolboxItem))]
    public class WorkingTimesEditor : System.Windows.Forms.UserControl
    {
  // Holds all the TextBoxes for start working time
  // so that they can be easily accessed in a loop.
  System.Windows.Forms.TextBox[] wts;
  // Holds all the TextBoxes for end working time
  // so that they can be easily accessed in a loop.
  System.Windows.Forms.TextBox[] wte;

  /// <summary>
  /// Set by TimeTextChanged when the user types a time. It is cleared after a successful write in
  /// ValidateWorkingTimes and when the Calendar property switches to another calendar. Both
  /// Validating handlers skip their checks while it is false.
  /// </summary>
  bool _needToValidateWorkingTimes;
  /// <summary>
  /// True while code is filling the radio buttons and boxes, so that their CheckedChanged and
  /// TextChanged handlers neither write to the calendar nor mark an edit.
  /// </summary>
  bool _settingValues;

  #region Designer generated code
  
  /// <summary>
  /// The viewer owns the edited WorkCalendar and supplies the selection (SelectionType,
  /// SelectedDayOfWeek, GetSelectedPeriod, GetSelectionAnchor) that every read and write in this
  /// control works on.
  /// </summary>
  private ILOG.Views.Gantt.Windows.Forms.CalendarViewer calendar;
  /// <summary>
  /// The three radio buttons write to the calendar as soon as one becomes checked; they are
  /// disabled when nothing is selected.
  /// </summary>
  private System.Windows.Forms.RadioButton rbDefault;
  private System.Windows.Forms.RadioButton rbNonWorking;
  private System.Windows.Forms.RadioButton rbWorking;
  private System.Windows.Forms.TextBox wts1;
  private System.Windows.Forms.TextBox wte1;
  private System.Windows.Forms.TextBox wte2;
  private System.Windows.Forms.TextBox wts2;
  private System.Windows.Forms.TextBox wte3;
  private System.Windows.Forms.TextBox wts3;
  private System.Windows.Forms.TextBox wte4;
  private System.Windows.Forms.TextBox wts4;
  private System.Windows.Forms.TextBox wte5;
  private System.Windows.Forms.TextBox wts5;
  private System.Windows.Forms.Label selectDatesLabel;
  private System.Windows.Forms.Label fromLabel;
  private System.Windows.Forms.Label toLabel;
  private System.Windows.Forms.Label setSelectedToLabel;
  private System.Windows.Forms.Label legendLabel;
  private System.Windows.Forms.Label headLabel;
  private System.Windows.Forms.Panel line;
  private System.Windows.Forms.Panel legendPanel;
  private System.Windows.Forms.Label editSinglelabel;
  private System.Windows.Forms.Label editweekslabel;
  private System.Windows.Forms.Label onthiscalendarlabel;
  private System.Windows.Forms.Panel singleEditPanel;
  private System.Windows.Forms.Label editedWHLabel;
  private System.Windows.Forms.Panel editedWHpanel;
  private System.Windows.Forms.Panel nonWorkingPanel;
  private System.Windows.Forms.Label nonWorkingLabel;
  private System.Windows.Forms.Panel workingPanel;
  private System.Windows.Forms.Label workingLabel;
  private System.Windows.Forms.Panel weekeditPanel;
  private System.Windows.Forms.HelpProvider helpProvider;
  /// <summary>
  /// Holds the ten time boxes; its Validating event is the point where typed times are committed to
  /// the calendar.
  /// </summary>
  private System.Windows.Forms.Panel workingTimesPanel;

  /// <summary>
  /// Messages 1 to 6 are picked in ValidateWorkingTimes by InvalidateType: 1 MustHaveEnd, 2
  /// MustHaveStart, 3 AtLeastOne, 4 EndBeforeStart, 5 SectionBeforePrevious, 6 TextNotAnHour. They
  /// are read once, when the type is first used.
  /// </summary>
  private static readonly String validateMessage1 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message1");
  private static readonly String validateMessage2 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message2");
  private static readonly String validateMessage3 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message3");
  private static readonly String validateMessage4 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message4");
  private static readonly String validateMessage5 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message5");
  private static readonly String validateMessage6 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message6");
  /// <summary>
  /// Shown by AtLeastOneWorkingDayMessage with errorBoxTitle2, when a weekday change would leave no
  /// working day.
  /// </summary>
  private static readonly String validateMessage7 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Message7");
  /// <summary>
  /// Title of the warning box for invalid typed times.
  /// </summary>
  private static readonly String errorBoxTitle1 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Title1");
  /// <summary>
  /// Calendar that InitializeComponent assigns to the viewer directly. Only the Calendar property
  /// setter subscribes to Changed, so this first instance has no Changed handler.
  /// </summary>
  private ILOG.Views.Gantt.WorkCalendar workCalendar1;
  private static readonly String errorBoxTitle2 = 
      GanttResourceManager.GetString("WorkingTimesEditor.Title2");

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

  /// <summary>
  /// Constructor.
  /// </summary>
    public WorkingTimesEditor()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Allows a transparent BackColor on this control, matching the transparent labels and radio
      // buttons.
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      // Clears the name "WorkingTimesEditor" that InitializeComponent assigns.
      Name = string.Empty;
      // Maintain references to the working time text boxes so 
      // that they can be interated over
      this.wts = 
          new System.Windows.Forms.TextBox[] {wts1, wts2, wts3, wts4, wts5};
      // Index i pairs wts[i] with wte[i]; AreWorkingTimesValid and GetWorkingTimesFromText rely on
      // that pairing and on the top-to-bottom order.
      this.wte = 
          new System.Windows.Forms.TextBox[] {wte1, wte2, wte3, wte4, wte5};

      System.Resources.ResourceManager resources 
          = new System.Resources.ResourceManager(typeof(WorkingTimesEditor));
      
      // The help string set in resources on the first start box is copied to all ten boxes and to
      // the From and To labels, so they share one text.
      string helpString = helpProvider.GetHelpString(wts1);
      for (int i = 0; i < wts.Length; i++)
      {
        // The handlers are hooked only after InitializeComponent, so the Text values it loads from
        // resources do not mark an edit.
        wts[i].TextChanged += 
            new System.EventHandler(this.TimeTextChanged);
        wte[i].TextChanged += 
            new System.EventHandler(this.TimeTextChanged);
        helpProvider.SetHelpString(wts[i], helpString);
        helpProvider.SetHelpString(wte[i], helpString);
      }
      helpProvider.SetHelpString(fromLabel, helpString);
      helpProvider.SetHelpString(toLabel, helpString);
      // The label that prompts for a selection shows the same help as the calendar viewer.
      helpProvider.SetHelpString(selectDatesLabel, helpProvider.GetHelpString(calendar));

      // Fills the radio buttons and boxes from the viewer's current selection, or disables them
      // when nothing is selected.
      UpdateValuesFromCalendar();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only managed cleanup runs, and only on explicit disposal; the base class disposes the
      // child controls.
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingTimesEditor));
      this.workCalendar1 = new ILOG.Views.Gantt.WorkCalendar();
      this.calendar = new ILOG.Views.Gantt.Windows.Forms.CalendarViewer();
      this.selectDatesLabel = new System.Windows.Forms.Label();
      this.rbDefault = new System.Windows.Forms.RadioButton();
      this.rbNonWorking = new System.Windows.Forms.RadioButton();
      this.rbWorking = new System.Windows.Forms.RadioButton();
      this.wts1 = new System.Windows.Forms.TextBox();
      this.wte1 = new System.Windows.Forms.TextBox();
      this.wte2 = new System.Windows.Forms.TextBox();
      this.wts2 = new System.Windows.Forms.TextBox();
      this.wte3 = new System.Windows.Forms.TextBox();
      this.wts3 = new System.Windows.Forms.TextBox();
      this.wte4 = new System.Windows.Forms.TextBox();
      this.wts4 = new System.Windows.Forms.TextBox();
      this.wte5 = new System.Windows.Forms.TextBox();
      this.wts5 = new System.Windows.Forms.TextBox();
      this.fromLabel = new System.Windows.Forms.Label();
      this.toLabel = new System.Windows.Forms.Label();
      this.headLabel = new System.Windows.Forms.Label();
      this.line = new System.Windows.Forms.Panel();
      this.setSelectedToLabel = new System.Windows.Forms.Label();
      this.legendLabel = new System.Windows.Forms.Label();
      this.legendPanel = new System.Windows.Forms.Panel();
      this.editSinglelabel = new System.Windows.Forms.Label();
      this.editweekslabel = new System.Windows.Forms.Label();
      this.onthiscalendarlabel = new System.Windows.Forms.Label();
      this.singleEditPanel = new System.Windows.Forms.Panel();
      this.editedWHLabel = new System.Windows.Forms.Label();
      this.editedWHpanel = new System.Windows.Forms.Panel();
      this.nonWorkingPanel = new System.Windows.Forms.Panel();
      this.nonWorkingLabel = new System.Windows.Forms.Label();
      this.workingPanel = new System.Windows.Forms.Panel();
      this.workingLabel = new System.Windows.Forms.Label();
      this.weekeditPanel = new System.Windows.Forms.Panel();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.workingTimesPanel = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.workCalendar1)).BeginInit();
      this.legendPanel.SuspendLayout();
      this.workingTimesPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // workCalendar1
      // 
      this.workCalendar1.BaseCalendar = null;
      this.workCalendar1.CalendarName = "";
      // 
      // calendar
      // 
      this.calendar.AccessibleDescription = resources.GetString("calendar.AccessibleDescription");
      this.calendar.AccessibleName = resources.GetString("calendar.AccessibleName");
      this.calendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendar.Anchor")));
      this.calendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendar.BackgroundImage")));
      this.calendar.BorderStyle = ((System.Windows.Forms.BorderStyle)(resources.GetObject("calendar.BorderStyle")));
      this.calendar.Calendar = this.workCalendar1;
      this.calendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendar.Dock")));
      this.calendar.Enabled = ((bool)(resources.GetObject("calendar.Enabled")));
      this.calendar.FirstVisibleDate = ((System.DateTime)(resources.GetObject("calendar.FirstVisibleDate")));
      this.calendar.Font = ((System.Drawing.Font)(resources.GetObject("calendar.Font")));
      this.helpProvider.SetHelpKeyword(this.calendar, resources.GetString("calendar.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.calendar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("calendar.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.calendar, resources.GetString("calendar.HelpString"));
      this.calendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendar.ImeMode")));
      this.calendar.Location = ((System.Drawing.Point)(resources.GetObject("calendar.Location")));
      this.calendar.Name = "calendar";
      this.calendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendar.RightToLeft")));
      this.helpProvider.SetShowHelp(this.calendar, ((bool)(resources.GetObject("calendar.ShowHelp"))));
      this.calendar.Size = ((System.Drawing.Size)(resources.GetObject("calendar.Size")));
      this.calendar.TabIndex = ((int)(resources.GetObject("calendar.TabIndex")));
      this.calendar.Text = resources.GetString("calendar.Text");
      this.calendar.Visible = ((bool)(resources.GetObject("calendar.Visible")));
      this.calendar.SelectionChanged += new System.EventHandler(this.CalendarSelectionChanged);
      // 
      // selectDatesLabel
      // 
      this.selectDatesLabel.AccessibleDescription = resources.GetString("selectDatesLabel.AccessibleDescription");
      this.selectDatesLabel.AccessibleName = resources.GetString("selectDatesLabel.AccessibleName");
      this.selectDatesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("selectDatesLabel.Anchor")));
      this.selectDatesLabel.AutoSize = ((bool)(resources.GetObject("selectDatesLabel.AutoSize")));
      this.selectDatesLabel.BackColor = System.Drawing.Color.Transparent;
      this.selectDatesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("selectDatesLabel.Dock")));
      this.selectDatesLabel.Enabled = ((bool)(resources.GetObject("selectDatesLabel.Enabled")));
      this.selectDatesLabel.Font = ((System.Drawing.Font)(resources.GetObject("selectDatesLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.selectDatesLabel, resources.GetString("selectDatesLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.selectDatesLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("selectDatesLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.selectDatesLabel, resources.GetString("selectDatesLabel.HelpString"));
      this.selectDatesLabel.Image = ((System.Drawing.Image)(resources.GetObject("selectDatesLabel.Image")));
      this.selectDatesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectDatesLabel.ImageAlign")));
      this.selectDatesLabel.ImageIndex = ((int)(resources.GetObject("selectDatesLabel.ImageIndex")));
      this.selectDatesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("selectDatesLabel.ImeMode")));
      this.selectDatesLabel.Location = ((System.Drawing.Point)(resources.GetObject("selectDatesLabel.Location")));
      this.selectDatesLabel.Name = "selectDatesLabel";
      this.selectDatesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("selectDatesLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.selectDatesLabel, ((bool)(resources.GetObject("selectDatesLabel.ShowHelp"))));
      this.selectDatesLabel.Size = ((System.Drawing.Size)(resources.GetObject("selectDatesLabel.Size")));
      this.selectDatesLabel.TabIndex = ((int)(resources.GetObject("selectDatesLabel.TabIndex")));
      this.selectDatesLabel.Text = resources.GetString("selectDatesLabel.Text");
      this.selectDatesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectDatesLabel.TextAlign")));
      this.selectDatesLabel.Visible = ((bool)(resources.GetObject("selectDatesLabel.Visible")));
      // 
      // rbDefault
      // 
      this.rbDefault.AccessibleDescription = resources.GetString("rbDefault.AccessibleDescription");
      this.rbDefault.AccessibleName = resources.GetString("rbDefault.AccessibleName");
      this.rbDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbDefault.Anchor")));
      this.rbDefault.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbDefault.Appearance")));
      this.rbDefault.BackColor = System.Drawing.Color.Transparent;
      this.rbDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbDefault.BackgroundImage")));
      this.rbDefault.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbDefault.CheckAlign")));
      this.rbDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbDefault.Dock")));
      this.rbDefault.Enabled = ((bool)(resources.GetObject("rbDefault.Enabled")));
      this.rbDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbDefault.FlatStyle")));
      this.rbDefault.Font = ((System.Drawing.Font)(resources.GetObject("rbDefault.Font")));
      this.helpProvider.SetHelpKeyword(this.rbDefault, resources.GetString("rbDefault.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.rbDefault, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbDefault.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.rbDefault, resources.GetString("rbDefault.HelpString"));
      this.rbDefault.Image = ((System.Drawing.Image)(resources.GetObject("rbDefault.Image")));
      this.rbDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbDefault.ImageAlign")));
      this.rbDefault.ImageIndex = ((int)(resources.GetObject("rbDefault.ImageIndex")));
      this.rbDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbDefault.ImeMode")));
      this.rbDefault.Location = ((System.Drawing.Point)(resources.GetObject("rbDefault.Location")));
      this.rbDefault.Name = "rbDefault";
      this.rbDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbDefault.RightToLeft")));
      this.helpProvider.SetShowHelp(this.rbDefault, ((bool)(resources.GetObject("rbDefault.ShowHelp"))));
      this.rbDefault.Size = ((System.Drawing.Size)(resources.GetObject("rbDefault.Size")));
      this.rbDefault.TabIndex = ((int)(resources.GetObject("rbDefault.TabIndex")));
      this.rbDefault.TabStop = true;
      this.rbDefault.Text = resources.GetString("rbDefault.Text");
      this.rbDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbDefault.TextAlign")));
      this.rbDefault.Visible = ((bool)(resources.GetObject("rbDefault.Visible")));
      this.rbDefault.CheckedChanged += new System.EventHandler(this.DefaultCheckBoxChanged);
      // 
      // rbNonWorking
      // 
      this.rbNonWorking.AccessibleDescription = resources.GetString("rbNonWorking.AccessibleDescription");
      this.rbNonWorking.AccessibleName = resources.GetString("rbNonWorking.AccessibleName");
      this.rbNonWorking.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbNonWorking.Anchor")));
      this.rbNonWorking.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbNonWorking.Appearance")));
      this.rbNonWorking.BackColor = System.Drawing.Color.Transparent;
      this.rbNonWorking.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbNonWorking.BackgroundImage")));
      this.rbNonWorking.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbNonWorking.CheckAlign")));
      this.rbNonWorking.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbNonWorking.Dock")));
      this.rbNonWorking.Enabled = ((bool)(resources.GetObject("rbNonWorking.Enabled")));
      this.rbNonWorking.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbNonWorking.FlatStyle")));
      this.rbNonWorking.Font = ((System.Drawing.Font)(resources.GetObject("rbNonWorking.Font")));
      this.helpProvider.SetHelpKeyword(this.rbNonWorking, resources.GetString("rbNonWorking.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.rbNonWorking, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbNonWorking.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.rbNonWorking, resources.GetString("rbNonWorking.HelpString"));
      this.rbNonWorking.Image = ((System.Drawing.Image)(resources.GetObject("rbNonWorking.Image")));
      this.rbNonWorking.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbNonWorking.ImageAlign")));
      this.rbNonWorking.ImageIndex = ((int)(resources.GetObject("rbNonWorking.ImageIndex")));
      this.rbNonWorking.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbNonWorking.ImeMode")));
      this.rbNonWorking.Location = ((System.Drawing.Point)(resources.GetObject("rbNonWorking.Location")));
      this.rbNonWorking.Name = "rbNonWorking";
      this.rbNonWorking.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbNonWorking.RightToLeft")));
      this.helpProvider.SetShowHelp(this.rbNonWorking, ((bool)(resources.GetObject("rbNonWorking.ShowHelp"))));
      this.rbNonWorking.Size = ((System.Drawing.Size)(resources.GetObject("rbNonWorking.Size")));
      this.rbNonWorking.TabIndex = ((int)(resources.GetObject("rbNonWorking.TabIndex")));
      this.rbNonWorking.TabStop = true;
      this.rbNonWorking.Text = resources.GetString("rbNonWorking.Text");
      this.rbNonWorking.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbNonWorking.TextAlign")));
      this.rbNonWorking.Visible = ((bool)(resources.GetObject("rbNonWorking.Visible")));
      this.rbNonWorking.CheckedChanged += new System.EventHandler(this.NonWorkingCheckBoxChanged);
      // 
      // rbWorking
      // 
      this.rbWorking.AccessibleDescription = resources.GetString("rbWorking.AccessibleDescription");
      this.rbWorking.AccessibleName = resources.GetString("rbWorking.AccessibleName");
      this.rbWorking.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbWorking.Anchor")));
      this.rbWorking.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbWorking.Appearance")));
      this.rbWorking.BackColor = System.Drawing.Color.Transparent;
      this.rbWorking.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbWorking.BackgroundImage")));
      this.rbWorking.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbWorking.CheckAlign")));
      this.rbWorking.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbWorking.Dock")));
      this.rbWorking.Enabled = ((bool)(resources.GetObject("rbWorking.Enabled")));
      this.rbWorking.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbWorking.FlatStyle")));
      this.rbWorking.Font = ((System.Drawing.Font)(resources.GetObject("rbWorking.Font")));
      this.helpProvider.SetHelpKeyword(this.rbWorking, resources.GetString("rbWorking.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.rbWorking, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbWorking.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.rbWorking, resources.GetString("rbWorking.HelpString"));
      this.rbWorking.Image = ((System.Drawing.Image)(resources.GetObject("rbWorking.Image")));
      this.rbWorking.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbWorking.ImageAlign")));
      this.rbWorking.ImageIndex = ((int)(resources.GetObject("rbWorking.ImageIndex")));
      this.rbWorking.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbWorking.ImeMode")));
      this.rbWorking.Location = ((System.Drawing.Point)(resources.GetObject("rbWorking.Location")));
      this.rbWorking.Name = "rbWorking";
      this.rbWorking.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbWorking.RightToLeft")));
      this.helpProvider.SetShowHelp(this.rbWorking, ((bool)(resources.GetObject("rbWorking.ShowHelp"))));
      this.rbWorking.Size = ((System.Drawing.Size)(resources.GetObject("rbWorking.Size")));
      this.rbWorking.TabIndex = ((int)(resources.GetObject("rbWorking.TabIndex")));
      this.rbWorking.TabStop = true;
      this.rbWorking.Text = resources.GetString("rbWorking.Text");
      this.rbWorking.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbWorking.TextAlign")));
      this.rbWorking.Visible = ((bool)(resources.GetObject("rbWorking.Visible")));
      this.rbWorking.CheckedChanged += new System.EventHandler(this.WorkingCheckBoxChanged);
      // 
      // wts1
      // 
      this.wts1.AccessibleDescription = resources.GetString("wts1.AccessibleDescription");
      this.wts1.AccessibleName = resources.GetString("wts1.AccessibleName");
      this.wts1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wts1.Anchor")));
      this.wts1.AutoSize = ((bool)(resources.GetObject("wts1.AutoSize")));
      this.wts1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wts1.BackgroundImage")));
      this.wts1.CausesValidation = false;
      this.wts1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wts1.Dock")));
      this.wts1.Enabled = ((bool)(resources.GetObject("wts1.Enabled")));
      this.wts1.Font = ((System.Drawing.Font)(resources.GetObject("wts1.Font")));
      this.helpProvider.SetHelpKeyword(this.wts1, resources.GetString("wts1.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wts1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wts1.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wts1, resources.GetString("wts1.HelpString"));
      this.wts1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wts1.ImeMode")));
      this.wts1.Location = ((System.Drawing.Point)(resources.GetObject("wts1.Location")));
      this.wts1.MaxLength = ((int)(resources.GetObject("wts1.MaxLength")));
      this.wts1.Multiline = ((bool)(resources.GetObject("wts1.Multiline")));
      this.wts1.Name = "wts1";
      this.wts1.PasswordChar = ((char)(resources.GetObject("wts1.PasswordChar")));
      this.wts1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wts1.RightToLeft")));
      this.wts1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wts1.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wts1, ((bool)(resources.GetObject("wts1.ShowHelp"))));
      this.wts1.Size = ((System.Drawing.Size)(resources.GetObject("wts1.Size")));
      this.wts1.TabIndex = ((int)(resources.GetObject("wts1.TabIndex")));
      this.wts1.Text = resources.GetString("wts1.Text");
      this.wts1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wts1.TextAlign")));
      this.wts1.Visible = ((bool)(resources.GetObject("wts1.Visible")));
      this.wts1.WordWrap = ((bool)(resources.GetObject("wts1.WordWrap")));
      // 
      // wte1
      // 
      this.wte1.AccessibleDescription = resources.GetString("wte1.AccessibleDescription");
      this.wte1.AccessibleName = resources.GetString("wte1.AccessibleName");
      this.wte1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wte1.Anchor")));
      this.wte1.AutoSize = ((bool)(resources.GetObject("wte1.AutoSize")));
      this.wte1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wte1.BackgroundImage")));
      this.wte1.CausesValidation = false;
      this.wte1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wte1.Dock")));
      this.wte1.Enabled = ((bool)(resources.GetObject("wte1.Enabled")));
      this.wte1.Font = ((System.Drawing.Font)(resources.GetObject("wte1.Font")));
      this.helpProvider.SetHelpKeyword(this.wte1, resources.GetString("wte1.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wte1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wte1.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wte1, resources.GetString("wte1.HelpString"));
      this.wte1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wte1.ImeMode")));
      this.wte1.Location = ((System.Drawing.Point)(resources.GetObject("wte1.Location")));
      this.wte1.MaxLength = ((int)(resources.GetObject("wte1.MaxLength")));
      this.wte1.Multiline = ((bool)(resources.GetObject("wte1.Multiline")));
      this.wte1.Name = "wte1";
      this.wte1.PasswordChar = ((char)(resources.GetObject("wte1.PasswordChar")));
      this.wte1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wte1.RightToLeft")));
      this.wte1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wte1.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wte1, ((bool)(resources.GetObject("wte1.ShowHelp"))));
      this.wte1.Size = ((System.Drawing.Size)(resources.GetObject("wte1.Size")));
      this.wte1.TabIndex = ((int)(resources.GetObject("wte1.TabIndex")));
      this.wte1.Text = resources.GetString("wte1.Text");
      this.wte1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wte1.TextAlign")));
      this.wte1.Visible = ((bool)(resources.GetObject("wte1.Visible")));
      this.wte1.WordWrap = ((bool)(resources.GetObject("wte1.WordWrap")));
      // 
      // wte2
      // 
      this.wte2.AccessibleDescription = resources.GetString("wte2.AccessibleDescription");
      this.wte2.AccessibleName = resources.GetString("wte2.AccessibleName");
      this.wte2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wte2.Anchor")));
      this.wte2.AutoSize = ((bool)(resources.GetObject("wte2.AutoSize")));
      this.wte2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wte2.BackgroundImage")));
      this.wte2.CausesValidation = false;
      this.wte2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wte2.Dock")));
      this.wte2.Enabled = ((bool)(resources.GetObject("wte2.Enabled")));
      this.wte2.Font = ((System.Drawing.Font)(resources.GetObject("wte2.Font")));
      this.helpProvider.SetHelpKeyword(this.wte2, resources.GetString("wte2.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wte2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wte2.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wte2, resources.GetString("wte2.HelpString"));
      this.wte2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wte2.ImeMode")));
      this.wte2.Location = ((System.Drawing.Point)(resources.GetObject("wte2.Location")));
      this.wte2.MaxLength = ((int)(resources.GetObject("wte2.MaxLength")));
      this.wte2.Multiline = ((bool)(resources.GetObject("wte2.Multiline")));
      this.wte2.Name = "wte2";
      this.wte2.PasswordChar = ((char)(resources.GetObject("wte2.PasswordChar")));
      this.wte2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wte2.RightToLeft")));
      this.wte2.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wte2.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wte2, ((bool)(resources.GetObject("wte2.ShowHelp"))));
      this.wte2.Size = ((System.Drawing.Size)(resources.GetObject("wte2.Size")));
      this.wte2.TabIndex = ((int)(resources.GetObject("wte2.TabIndex")));
      this.wte2.Text = resources.GetString("wte2.Text");
      this.wte2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wte2.TextAlign")));
      this.wte2.Visible = ((bool)(resources.GetObject("wte2.Visible")));
      this.wte2.WordWrap = ((bool)(resources.GetObject("wte2.WordWrap")));
      // 
      // wts2
      // 
      this.wts2.AccessibleDescription = resources.GetString("wts2.AccessibleDescription");
      this.wts2.AccessibleName = resources.GetString("wts2.AccessibleName");
      this.wts2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wts2.Anchor")));
      this.wts2.AutoSize = ((bool)(resources.GetObject("wts2.AutoSize")));
      this.wts2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wts2.BackgroundImage")));
      this.wts2.CausesValidation = false;
      this.wts2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wts2.Dock")));
      this.wts2.Enabled = ((bool)(resources.GetObject("wts2.Enabled")));
      this.wts2.Font = ((System.Drawing.Font)(resources.GetObject("wts2.Font")));
      this.helpProvider.SetHelpKeyword(this.wts2, resources.GetString("wts2.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wts2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wts2.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wts2, resources.GetString("wts2.HelpString"));
      this.wts2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wts2.ImeMode")));
      this.wts2.Location = ((System.Drawing.Point)(resources.GetObject("wts2.Location")));
      this.wts2.MaxLength = ((int)(resources.GetObject("wts2.MaxLength")));
      this.wts2.Multiline = ((bool)(resources.GetObject("wts2.Multiline")));
      this.wts2.Name = "wts2";
      this.wts2.PasswordChar = ((char)(resources.GetObject("wts2.PasswordChar")));
      this.wts2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wts2.RightToLeft")));
      this.wts2.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wts2.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wts2, ((bool)(resources.GetObject("wts2.ShowHelp"))));
      this.wts2.Size = ((System.Drawing.Size)(resources.GetObject("wts2.Size")));
      this.wts2.TabIndex = ((int)(resources.GetObject("wts2.TabIndex")));
      this.wts2.Text = resources.GetString("wts2.Text");
      this.wts2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wts2.TextAlign")));
      this.wts2.Visible = ((bool)(resources.GetObject("wts2.Visible")));
      this.wts2.WordWrap = ((bool)(resources.GetObject("wts2.WordWrap")));
      // 
      // wte3
      // 
      this.wte3.AccessibleDescription = resources.GetString("wte3.AccessibleDescription");
      this.wte3.AccessibleName = resources.GetString("wte3.AccessibleName");
      this.wte3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wte3.Anchor")));
      this.wte3.AutoSize = ((bool)(resources.GetObject("wte3.AutoSize")));
      this.wte3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wte3.BackgroundImage")));
      this.wte3.CausesValidation = false;
      this.wte3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wte3.Dock")));
      this.wte3.Enabled = ((bool)(resources.GetObject("wte3.Enabled")));
      this.wte3.Font = ((System.Drawing.Font)(resources.GetObject("wte3.Font")));
      this.helpProvider.SetHelpKeyword(this.wte3, resources.GetString("wte3.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wte3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wte3.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wte3, resources.GetString("wte3.HelpString"));
      this.wte3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wte3.ImeMode")));
      this.wte3.Location = ((System.Drawing.Point)(resources.GetObject("wte3.Location")));
      this.wte3.MaxLength = ((int)(resources.GetObject("wte3.MaxLength")));
      this.wte3.Multiline = ((bool)(resources.GetObject("wte3.Multiline")));
      this.wte3.Name = "wte3";
      this.wte3.PasswordChar = ((char)(resources.GetObject("wte3.PasswordChar")));
      this.wte3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wte3.RightToLeft")));
      this.wte3.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wte3.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wte3, ((bool)(resources.GetObject("wte3.ShowHelp"))));
      this.wte3.Size = ((System.Drawing.Size)(resources.GetObject("wte3.Size")));
      this.wte3.TabIndex = ((int)(resources.GetObject("wte3.TabIndex")));
      this.wte3.Text = resources.GetString("wte3.Text");
      this.wte3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wte3.TextAlign")));
      this.wte3.Visible = ((bool)(resources.GetObject("wte3.Visible")));
      this.wte3.WordWrap = ((bool)(resources.GetObject("wte3.WordWrap")));
      // 
      // wts3
      // 
      this.wts3.AccessibleDescription = resources.GetString("wts3.AccessibleDescription");
      this.wts3.AccessibleName = resources.GetString("wts3.AccessibleName");
      this.wts3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wts3.Anchor")));
      this.wts3.AutoSize = ((bool)(resources.GetObject("wts3.AutoSize")));
      this.wts3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wts3.BackgroundImage")));
      this.wts3.CausesValidation = false;
      this.wts3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wts3.Dock")));
      this.wts3.Enabled = ((bool)(resources.GetObject("wts3.Enabled")));
      this.wts3.Font = ((System.Drawing.Font)(resources.GetObject("wts3.Font")));
      this.helpProvider.SetHelpKeyword(this.wts3, resources.GetString("wts3.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wts3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wts3.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wts3, resources.GetString("wts3.HelpString"));
      this.wts3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wts3.ImeMode")));
      this.wts3.Location = ((System.Drawing.Point)(resources.GetObject("wts3.Location")));
      this.wts3.MaxLength = ((int)(resources.GetObject("wts3.MaxLength")));
      this.wts3.Multiline = ((bool)(resources.GetObject("wts3.Multiline")));
      this.wts3.Name = "wts3";
      this.wts3.PasswordChar = ((char)(resources.GetObject("wts3.PasswordChar")));
      this.wts3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wts3.RightToLeft")));
      this.wts3.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wts3.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wts3, ((bool)(resources.GetObject("wts3.ShowHelp"))));
      this.wts3.Size = ((System.Drawing.Size)(resources.GetObject("wts3.Size")));
      this.wts3.TabIndex = ((int)(resources.GetObject("wts3.TabIndex")));
      this.wts3.Text = resources.GetString("wts3.Text");
      this.wts3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wts3.TextAlign")));
      this.wts3.Visible = ((bool)(resources.GetObject("wts3.Visible")));
      this.wts3.WordWrap = ((bool)(resources.GetObject("wts3.WordWrap")));
      // 
      // wte4
      // 
      this.wte4.AccessibleDescription = resources.GetString("wte4.AccessibleDescription");
      this.wte4.AccessibleName = resources.GetString("wte4.AccessibleName");
      this.wte4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wte4.Anchor")));
      this.wte4.AutoSize = ((bool)(resources.GetObject("wte4.AutoSize")));
      this.wte4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wte4.BackgroundImage")));
      this.wte4.CausesValidation = false;
      this.wte4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wte4.Dock")));
      this.wte4.Enabled = ((bool)(resources.GetObject("wte4.Enabled")));
      this.wte4.Font = ((System.Drawing.Font)(resources.GetObject("wte4.Font")));
      this.helpProvider.SetHelpKeyword(this.wte4, resources.GetString("wte4.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wte4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wte4.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wte4, resources.GetString("wte4.HelpString"));
      this.wte4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wte4.ImeMode")));
      this.wte4.Location = ((System.Drawing.Point)(resources.GetObject("wte4.Location")));
      this.wte4.MaxLength = ((int)(resources.GetObject("wte4.MaxLength")));
      this.wte4.Multiline = ((bool)(resources.GetObject("wte4.Multiline")));
      this.wte4.Name = "wte4";
      this.wte4.PasswordChar = ((char)(resources.GetObject("wte4.PasswordChar")));
      this.wte4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wte4.RightToLeft")));
      this.wte4.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wte4.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wte4, ((bool)(resources.GetObject("wte4.ShowHelp"))));
      this.wte4.Size = ((System.Drawing.Size)(resources.GetObject("wte4.Size")));
      this.wte4.TabIndex = ((int)(resources.GetObject("wte4.TabIndex")));
      this.wte4.Text = resources.GetString("wte4.Text");
      this.wte4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wte4.TextAlign")));
      this.wte4.Visible = ((bool)(resources.GetObject("wte4.Visible")));
      this.wte4.WordWrap = ((bool)(resources.GetObject("wte4.WordWrap")));
      // 
      // wts4
      // 
      this.wts4.AccessibleDescription = resources.GetString("wts4.AccessibleDescription");
      this.wts4.AccessibleName = resources.GetString("wts4.AccessibleName");
      this.wts4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wts4.Anchor")));
      this.wts4.AutoSize = ((bool)(resources.GetObject("wts4.AutoSize")));
      this.wts4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wts4.BackgroundImage")));
      this.wts4.CausesValidation = false;
      this.wts4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wts4.Dock")));
      this.wts4.Enabled = ((bool)(resources.GetObject("wts4.Enabled")));
      this.wts4.Font = ((System.Drawing.Font)(resources.GetObject("wts4.Font")));
      this.helpProvider.SetHelpKeyword(this.wts4, resources.GetString("wts4.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wts4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wts4.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wts4, resources.GetString("wts4.HelpString"));
      this.wts4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wts4.ImeMode")));
      this.wts4.Location = ((System.Drawing.Point)(resources.GetObject("wts4.Location")));
      this.wts4.MaxLength = ((int)(resources.GetObject("wts4.MaxLength")));
      this.wts4.Multiline = ((bool)(resources.GetObject("wts4.Multiline")));
      this.wts4.Name = "wts4";
      this.wts4.PasswordChar = ((char)(resources.GetObject("wts4.PasswordChar")));
      this.wts4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wts4.RightToLeft")));
      this.wts4.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wts4.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wts4, ((bool)(resources.GetObject("wts4.ShowHelp"))));
      this.wts4.Size = ((System.Drawing.Size)(resources.GetObject("wts4.Size")));
      this.wts4.TabIndex = ((int)(resources.GetObject("wts4.TabIndex")));
      this.wts4.Text = resources.GetString("wts4.Text");
      this.wts4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wts4.TextAlign")));
      this.wts4.Visible = ((bool)(resources.GetObject("wts4.Visible")));
      this.wts4.WordWrap = ((bool)(resources.GetObject("wts4.WordWrap")));
      // 
      // wte5
      // 
      this.wte5.AccessibleDescription = resources.GetString("wte5.AccessibleDescription");
      this.wte5.AccessibleName = resources.GetString("wte5.AccessibleName");
      this.wte5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wte5.Anchor")));
      this.wte5.AutoSize = ((bool)(resources.GetObject("wte5.AutoSize")));
      this.wte5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wte5.BackgroundImage")));
      this.wte5.CausesValidation = false;
      this.wte5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wte5.Dock")));
      this.wte5.Enabled = ((bool)(resources.GetObject("wte5.Enabled")));
      this.wte5.Font = ((System.Drawing.Font)(resources.GetObject("wte5.Font")));
      this.helpProvider.SetHelpKeyword(this.wte5, resources.GetString("wte5.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wte5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wte5.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wte5, resources.GetString("wte5.HelpString"));
      this.wte5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wte5.ImeMode")));
      this.wte5.Location = ((System.Drawing.Point)(resources.GetObject("wte5.Location")));
      this.wte5.MaxLength = ((int)(resources.GetObject("wte5.MaxLength")));
      this.wte5.Multiline = ((bool)(resources.GetObject("wte5.Multiline")));
      this.wte5.Name = "wte5";
      this.wte5.PasswordChar = ((char)(resources.GetObject("wte5.PasswordChar")));
      this.wte5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wte5.RightToLeft")));
      this.wte5.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wte5.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wte5, ((bool)(resources.GetObject("wte5.ShowHelp"))));
      this.wte5.Size = ((System.Drawing.Size)(resources.GetObject("wte5.Size")));
      this.wte5.TabIndex = ((int)(resources.GetObject("wte5.TabIndex")));
      this.wte5.Text = resources.GetString("wte5.Text");
      this.wte5.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wte5.TextAlign")));
      this.wte5.Visible = ((bool)(resources.GetObject("wte5.Visible")));
      this.wte5.WordWrap = ((bool)(resources.GetObject("wte5.WordWrap")));
      // 
      // wts5
      // 
      this.wts5.AccessibleDescription = resources.GetString("wts5.AccessibleDescription");
      this.wts5.AccessibleName = resources.GetString("wts5.AccessibleName");
      this.wts5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wts5.Anchor")));
      this.wts5.AutoSize = ((bool)(resources.GetObject("wts5.AutoSize")));
      this.wts5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wts5.BackgroundImage")));
      this.wts5.CausesValidation = false;
      this.wts5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wts5.Dock")));
      this.wts5.Enabled = ((bool)(resources.GetObject("wts5.Enabled")));
      this.wts5.Font = ((System.Drawing.Font)(resources.GetObject("wts5.Font")));
      this.helpProvider.SetHelpKeyword(this.wts5, resources.GetString("wts5.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.wts5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wts5.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.wts5, resources.GetString("wts5.HelpString"));
      this.wts5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wts5.ImeMode")));
      this.wts5.Location = ((System.Drawing.Point)(resources.GetObject("wts5.Location")));
      this.wts5.MaxLength = ((int)(resources.GetObject("wts5.MaxLength")));
      this.wts5.Multiline = ((bool)(resources.GetObject("wts5.Multiline")));
      this.wts5.Name = "wts5";
      this.wts5.PasswordChar = ((char)(resources.GetObject("wts5.PasswordChar")));
      this.wts5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wts5.RightToLeft")));
      this.wts5.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("wts5.ScrollBars")));
      this.helpProvider.SetShowHelp(this.wts5, ((bool)(resources.GetObject("wts5.ShowHelp"))));
      this.wts5.Size = ((System.Drawing.Size)(resources.GetObject("wts5.Size")));
      this.wts5.TabIndex = ((int)(resources.GetObject("wts5.TabIndex")));
      this.wts5.Text = resources.GetString("wts5.Text");
      this.wts5.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("wts5.TextAlign")));
      this.wts5.Visible = ((bool)(resources.GetObject("wts5.Visible")));
      this.wts5.WordWrap = ((bool)(resources.GetObject("wts5.WordWrap")));
      // 
      // fromLabel
      // 
      this.fromLabel.AccessibleDescription = resources.GetString("fromLabel.AccessibleDescription");
      this.fromLabel.AccessibleName = resources.GetString("fromLabel.AccessibleName");
      this.fromLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fromLabel.Anchor")));
      this.fromLabel.AutoSize = ((bool)(resources.GetObject("fromLabel.AutoSize")));
      this.fromLabel.BackColor = System.Drawing.Color.Transparent;
      this.fromLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fromLabel.Dock")));
      this.fromLabel.Enabled = ((bool)(resources.GetObject("fromLabel.Enabled")));
      this.fromLabel.Font = ((System.Drawing.Font)(resources.GetObject("fromLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.fromLabel, resources.GetString("fromLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.fromLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("fromLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.fromLabel, resources.GetString("fromLabel.HelpString"));
      this.fromLabel.Image = ((System.Drawing.Image)(resources.GetObject("fromLabel.Image")));
      this.fromLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fromLabel.ImageAlign")));
      this.fromLabel.ImageIndex = ((int)(resources.GetObject("fromLabel.ImageIndex")));
      this.fromLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fromLabel.ImeMode")));
      this.fromLabel.Location = ((System.Drawing.Point)(resources.GetObject("fromLabel.Location")));
      this.fromLabel.Name = "fromLabel";
      this.fromLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fromLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.fromLabel, ((bool)(resources.GetObject("fromLabel.ShowHelp"))));
      this.fromLabel.Size = ((System.Drawing.Size)(resources.GetObject("fromLabel.Size")));
      this.fromLabel.TabIndex = ((int)(resources.GetObject("fromLabel.TabIndex")));
      this.fromLabel.Text = resources.GetString("fromLabel.Text");
      this.fromLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fromLabel.TextAlign")));
      this.fromLabel.Visible = ((bool)(resources.GetObject("fromLabel.Visible")));
      // 
      // toLabel
      // 
      this.toLabel.AccessibleDescription = resources.GetString("toLabel.AccessibleDescription");
      this.toLabel.AccessibleName = resources.GetString("toLabel.AccessibleName");
      this.toLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("toLabel.Anchor")));
      this.toLabel.AutoSize = ((bool)(resources.GetObject("toLabel.AutoSize")));
      this.toLabel.BackColor = System.Drawing.Color.Transparent;
      this.toLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("toLabel.Dock")));
      this.toLabel.Enabled = ((bool)(resources.GetObject("toLabel.Enabled")));
      this.toLabel.Font = ((System.Drawing.Font)(resources.GetObject("toLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.toLabel, resources.GetString("toLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.toLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("toLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.toLabel, resources.GetString("toLabel.HelpString"));
      this.toLabel.Image = ((System.Drawing.Image)(resources.GetObject("toLabel.Image")));
      this.toLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("toLabel.ImageAlign")));
      this.toLabel.ImageIndex = ((int)(resources.GetObject("toLabel.ImageIndex")));
      this.toLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toLabel.ImeMode")));
      this.toLabel.Location = ((System.Drawing.Point)(resources.GetObject("toLabel.Location")));
      this.toLabel.Name = "toLabel";
      this.toLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.toLabel, ((bool)(resources.GetObject("toLabel.ShowHelp"))));
      this.toLabel.Size = ((System.Drawing.Size)(resources.GetObject("toLabel.Size")));
      this.toLabel.TabIndex = ((int)(resources.GetObject("toLabel.TabIndex")));
      this.toLabel.Text = resources.GetString("toLabel.Text");
      this.toLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("toLabel.TextAlign")));
      this.toLabel.Visible = ((bool)(resources.GetObject("toLabel.Visible")));
      // 
      // headLabel
      // 
      this.headLabel.AccessibleDescription = resources.GetString("headLabel.AccessibleDescription");
      this.headLabel.AccessibleName = resources.GetString("headLabel.AccessibleName");
      this.headLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("headLabel.Anchor")));
      this.headLabel.AutoSize = ((bool)(resources.GetObject("headLabel.AutoSize")));
      this.headLabel.BackColor = System.Drawing.Color.Transparent;
      this.headLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("headLabel.Dock")));
      this.headLabel.Enabled = ((bool)(resources.GetObject("headLabel.Enabled")));
      this.headLabel.Font = ((System.Drawing.Font)(resources.GetObject("headLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.headLabel, resources.GetString("headLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.headLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("headLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.headLabel, resources.GetString("headLabel.HelpString"));
      this.headLabel.Image = ((System.Drawing.Image)(resources.GetObject("headLabel.Image")));
      this.headLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("headLabel.ImageAlign")));
      this.headLabel.ImageIndex = ((int)(resources.GetObject("headLabel.ImageIndex")));
      this.headLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("headLabel.ImeMode")));
      this.headLabel.Location = ((System.Drawing.Point)(resources.GetObject("headLabel.Location")));
      this.headLabel.Name = "headLabel";
      this.headLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("headLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.headLabel, ((bool)(resources.GetObject("headLabel.ShowHelp"))));
      this.headLabel.Size = ((System.Drawing.Size)(resources.GetObject("headLabel.Size")));
      this.headLabel.TabIndex = ((int)(resources.GetObject("headLabel.TabIndex")));
      this.headLabel.Text = resources.GetString("headLabel.Text");
      this.headLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("headLabel.TextAlign")));
      this.headLabel.Visible = ((bool)(resources.GetObject("headLabel.Visible")));
      // 
      // line
      // 
      this.line.AccessibleDescription = resources.GetString("line.AccessibleDescription");
      this.line.AccessibleName = resources.GetString("line.AccessibleName");
      this.line.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("line.Anchor")));
      this.line.AutoScroll = ((bool)(resources.GetObject("line.AutoScroll")));
      this.line.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("line.AutoScrollMargin")));
      this.line.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("line.AutoScrollMinSize")));
      this.line.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("line.BackgroundImage")));
      this.line.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.line.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("line.Dock")));
      this.line.Enabled = ((bool)(resources.GetObject("line.Enabled")));
      this.line.Font = ((System.Drawing.Font)(resources.GetObject("line.Font")));
      this.helpProvider.SetHelpKeyword(this.line, resources.GetString("line.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.line, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("line.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.line, resources.GetString("line.HelpString"));
      this.line.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("line.ImeMode")));
      this.line.Location = ((System.Drawing.Point)(resources.GetObject("line.Location")));
      this.line.Name = "line";
      this.line.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("line.RightToLeft")));
      this.helpProvider.SetShowHelp(this.line, ((bool)(resources.GetObject("line.ShowHelp"))));
      this.line.Size = ((System.Drawing.Size)(resources.GetObject("line.Size")));
      this.line.TabIndex = ((int)(resources.GetObject("line.TabIndex")));
      this.line.Text = resources.GetString("line.Text");
      this.line.Visible = ((bool)(resources.GetObject("line.Visible")));
      // 
      // setSelectedToLabel
      // 
      this.setSelectedToLabel.AccessibleDescription = resources.GetString("setSelectedToLabel.AccessibleDescription");
      this.setSelectedToLabel.AccessibleName = resources.GetString("setSelectedToLabel.AccessibleName");
      this.setSelectedToLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("setSelectedToLabel.Anchor")));
      this.setSelectedToLabel.AutoSize = ((bool)(resources.GetObject("setSelectedToLabel.AutoSize")));
      this.setSelectedToLabel.BackColor = System.Drawing.Color.Transparent;
      this.setSelectedToLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("setSelectedToLabel.Dock")));
      this.setSelectedToLabel.Enabled = ((bool)(resources.GetObject("setSelectedToLabel.Enabled")));
      this.setSelectedToLabel.Font = ((System.Drawing.Font)(resources.GetObject("setSelectedToLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.setSelectedToLabel, resources.GetString("setSelectedToLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.setSelectedToLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("setSelectedToLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.setSelectedToLabel, resources.GetString("setSelectedToLabel.HelpString"));
      this.setSelectedToLabel.Image = ((System.Drawing.Image)(resources.GetObject("setSelectedToLabel.Image")));
      this.setSelectedToLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("setSelectedToLabel.ImageAlign")));
      this.setSelectedToLabel.ImageIndex = ((int)(resources.GetObject("setSelectedToLabel.ImageIndex")));
      this.setSelectedToLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("setSelectedToLabel.ImeMode")));
      this.setSelectedToLabel.Location = ((System.Drawing.Point)(resources.GetObject("setSelectedToLabel.Location")));
      this.setSelectedToLabel.Name = "setSelectedToLabel";
      this.setSelectedToLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("setSelectedToLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.setSelectedToLabel, ((bool)(resources.GetObject("setSelectedToLabel.ShowHelp"))));
      this.setSelectedToLabel.Size = ((System.Drawing.Size)(resources.GetObject("setSelectedToLabel.Size")));
      this.setSelectedToLabel.TabIndex = ((int)(resources.GetObject("setSelectedToLabel.TabIndex")));
      this.setSelectedToLabel.Text = resources.GetString("setSelectedToLabel.Text");
      this.setSelectedToLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("setSelectedToLabel.TextAlign")));
      this.setSelectedToLabel.UseMnemonic = false;
      this.setSelectedToLabel.Visible = ((bool)(resources.GetObject("setSelectedToLabel.Visible")));
      // 
      // legendLabel
      // 
      this.legendLabel.AccessibleDescription = resources.GetString("legendLabel.AccessibleDescription");
      this.legendLabel.AccessibleName = resources.GetString("legendLabel.AccessibleName");
      this.legendLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("legendLabel.Anchor")));
      this.legendLabel.AutoSize = ((bool)(resources.GetObject("legendLabel.AutoSize")));
      this.legendLabel.BackColor = System.Drawing.Color.Transparent;
      this.legendLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("legendLabel.Dock")));
      this.legendLabel.Enabled = ((bool)(resources.GetObject("legendLabel.Enabled")));
      this.legendLabel.Font = ((System.Drawing.Font)(resources.GetObject("legendLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.legendLabel, resources.GetString("legendLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.legendLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("legendLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.legendLabel, resources.GetString("legendLabel.HelpString"));
      this.legendLabel.Image = ((System.Drawing.Image)(resources.GetObject("legendLabel.Image")));
      this.legendLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("legendLabel.ImageAlign")));
      this.legendLabel.ImageIndex = ((int)(resources.GetObject("legendLabel.ImageIndex")));
      this.legendLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("legendLabel.ImeMode")));
      this.legendLabel.Location = ((System.Drawing.Point)(resources.GetObject("legendLabel.Location")));
      this.legendLabel.Name = "legendLabel";
      this.legendLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("legendLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.legendLabel, ((bool)(resources.GetObject("legendLabel.ShowHelp"))));
      this.legendLabel.Size = ((System.Drawing.Size)(resources.GetObject("legendLabel.Size")));
      this.legendLabel.TabIndex = ((int)(resources.GetObject("legendLabel.TabIndex")));
      this.legendLabel.Text = resources.GetString("legendLabel.Text");
      this.legendLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("legendLabel.TextAlign")));
      this.legendLabel.UseMnemonic = false;
      this.legendLabel.Visible = ((bool)(resources.GetObject("legendLabel.Visible")));
      // 
      // legendPanel
      // 
      this.legendPanel.AccessibleDescription = resources.GetString("legendPanel.AccessibleDescription");
      this.legendPanel.AccessibleName = resources.GetString("legendPanel.AccessibleName");
      this.legendPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("legendPanel.Anchor")));
      this.legendPanel.AutoScroll = ((bool)(resources.GetObject("legendPanel.AutoScroll")));
      this.legendPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("legendPanel.AutoScrollMargin")));
      this.legendPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("legendPanel.AutoScrollMinSize")));
      this.legendPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("legendPanel.BackgroundImage")));
      this.legendPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.legendPanel.Controls.Add(this.editSinglelabel);
      this.legendPanel.Controls.Add(this.editweekslabel);
      this.legendPanel.Controls.Add(this.onthiscalendarlabel);
      this.legendPanel.Controls.Add(this.singleEditPanel);
      this.legendPanel.Controls.Add(this.editedWHLabel);
      this.legendPanel.Controls.Add(this.editedWHpanel);
      this.legendPanel.Controls.Add(this.nonWorkingPanel);
      this.legendPanel.Controls.Add(this.nonWorkingLabel);
      this.legendPanel.Controls.Add(this.workingPanel);
      this.legendPanel.Controls.Add(this.workingLabel);
      this.legendPanel.Controls.Add(this.weekeditPanel);
      this.legendPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("legendPanel.Dock")));
      this.legendPanel.Enabled = ((bool)(resources.GetObject("legendPanel.Enabled")));
      this.legendPanel.Font = ((System.Drawing.Font)(resources.GetObject("legendPanel.Font")));
      this.helpProvider.SetHelpKeyword(this.legendPanel, resources.GetString("legendPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.legendPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("legendPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.legendPanel, resources.GetString("legendPanel.HelpString"));
      this.legendPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("legendPanel.ImeMode")));
      this.legendPanel.Location = ((System.Drawing.Point)(resources.GetObject("legendPanel.Location")));
      this.legendPanel.Name = "legendPanel";
      this.legendPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("legendPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.legendPanel, ((bool)(resources.GetObject("legendPanel.ShowHelp"))));
      this.legendPanel.Size = ((System.Drawing.Size)(resources.GetObject("legendPanel.Size")));
      this.legendPanel.TabIndex = ((int)(resources.GetObject("legendPanel.TabIndex")));
      this.legendPanel.Text = resources.GetString("legendPanel.Text");
      this.legendPanel.Visible = ((bool)(resources.GetObject("legendPanel.Visible")));
      // 
      // editSinglelabel
      // 
      this.editSinglelabel.AccessibleDescription = resources.GetString("editSinglelabel.AccessibleDescription");
      this.editSinglelabel.AccessibleName = resources.GetString("editSinglelabel.AccessibleName");
      this.editSinglelabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editSinglelabel.Anchor")));
      this.editSinglelabel.AutoSize = ((bool)(resources.GetObject("editSinglelabel.AutoSize")));
      this.editSinglelabel.BackColor = System.Drawing.Color.Transparent;
      this.editSinglelabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editSinglelabel.Dock")));
      this.editSinglelabel.Enabled = ((bool)(resources.GetObject("editSinglelabel.Enabled")));
      this.editSinglelabel.Font = ((System.Drawing.Font)(resources.GetObject("editSinglelabel.Font")));
      this.helpProvider.SetHelpKeyword(this.editSinglelabel, resources.GetString("editSinglelabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.editSinglelabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("editSinglelabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.editSinglelabel, resources.GetString("editSinglelabel.HelpString"));
      this.editSinglelabel.Image = ((System.Drawing.Image)(resources.GetObject("editSinglelabel.Image")));
      this.editSinglelabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editSinglelabel.ImageAlign")));
      this.editSinglelabel.ImageIndex = ((int)(resources.GetObject("editSinglelabel.ImageIndex")));
      this.editSinglelabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editSinglelabel.ImeMode")));
      this.editSinglelabel.Location = ((System.Drawing.Point)(resources.GetObject("editSinglelabel.Location")));
      this.editSinglelabel.Name = "editSinglelabel";
      this.editSinglelabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editSinglelabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.editSinglelabel, ((bool)(resources.GetObject("editSinglelabel.ShowHelp"))));
      this.editSinglelabel.Size = ((System.Drawing.Size)(resources.GetObject("editSinglelabel.Size")));
      this.editSinglelabel.TabIndex = ((int)(resources.GetObject("editSinglelabel.TabIndex")));
      this.editSinglelabel.Text = resources.GetString("editSinglelabel.Text");
      this.editSinglelabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editSinglelabel.TextAlign")));
      this.editSinglelabel.Visible = ((bool)(resources.GetObject("editSinglelabel.Visible")));
      // 
      // editweekslabel
      // 
      this.editweekslabel.AccessibleDescription = resources.GetString("editweekslabel.AccessibleDescription");
      this.editweekslabel.AccessibleName = resources.GetString("editweekslabel.AccessibleName");
      this.editweekslabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editweekslabel.Anchor")));
      this.editweekslabel.AutoSize = ((bool)(resources.GetObject("editweekslabel.AutoSize")));
      this.editweekslabel.BackColor = System.Drawing.Color.Transparent;
      this.editweekslabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editweekslabel.Dock")));
      this.editweekslabel.Enabled = ((bool)(resources.GetObject("editweekslabel.Enabled")));
      this.editweekslabel.Font = ((System.Drawing.Font)(resources.GetObject("editweekslabel.Font")));
      this.helpProvider.SetHelpKeyword(this.editweekslabel, resources.GetString("editweekslabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.editweekslabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("editweekslabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.editweekslabel, resources.GetString("editweekslabel.HelpString"));
      this.editweekslabel.Image = ((System.Drawing.Image)(resources.GetObject("editweekslabel.Image")));
      this.editweekslabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editweekslabel.ImageAlign")));
      this.editweekslabel.ImageIndex = ((int)(resources.GetObject("editweekslabel.ImageIndex")));
      this.editweekslabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editweekslabel.ImeMode")));
      this.editweekslabel.Location = ((System.Drawing.Point)(resources.GetObject("editweekslabel.Location")));
      this.editweekslabel.Name = "editweekslabel";
      this.editweekslabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editweekslabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.editweekslabel, ((bool)(resources.GetObject("editweekslabel.ShowHelp"))));
      this.editweekslabel.Size = ((System.Drawing.Size)(resources.GetObject("editweekslabel.Size")));
      this.editweekslabel.TabIndex = ((int)(resources.GetObject("editweekslabel.TabIndex")));
      this.editweekslabel.Text = resources.GetString("editweekslabel.Text");
      this.editweekslabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editweekslabel.TextAlign")));
      this.editweekslabel.Visible = ((bool)(resources.GetObject("editweekslabel.Visible")));
      // 
      // onthiscalendarlabel
      // 
      this.onthiscalendarlabel.AccessibleDescription = resources.GetString("onthiscalendarlabel.AccessibleDescription");
      this.onthiscalendarlabel.AccessibleName = resources.GetString("onthiscalendarlabel.AccessibleName");
      this.onthiscalendarlabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("onthiscalendarlabel.Anchor")));
      this.onthiscalendarlabel.AutoSize = ((bool)(resources.GetObject("onthiscalendarlabel.AutoSize")));
      this.onthiscalendarlabel.BackColor = System.Drawing.Color.Transparent;
      this.onthiscalendarlabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("onthiscalendarlabel.Dock")));
      this.onthiscalendarlabel.Enabled = ((bool)(resources.GetObject("onthiscalendarlabel.Enabled")));
      this.onthiscalendarlabel.Font = ((System.Drawing.Font)(resources.GetObject("onthiscalendarlabel.Font")));
      this.helpProvider.SetHelpKeyword(this.onthiscalendarlabel, resources.GetString("onthiscalendarlabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.onthiscalendarlabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("onthiscalendarlabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.onthiscalendarlabel, resources.GetString("onthiscalendarlabel.HelpString"));
      this.onthiscalendarlabel.Image = ((System.Drawing.Image)(resources.GetObject("onthiscalendarlabel.Image")));
      this.onthiscalendarlabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("onthiscalendarlabel.ImageAlign")));
      this.onthiscalendarlabel.ImageIndex = ((int)(resources.GetObject("onthiscalendarlabel.ImageIndex")));
      this.onthiscalendarlabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("onthiscalendarlabel.ImeMode")));
      this.onthiscalendarlabel.Location = ((System.Drawing.Point)(resources.GetObject("onthiscalendarlabel.Location")));
      this.onthiscalendarlabel.Name = "onthiscalendarlabel";
      this.onthiscalendarlabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("onthiscalendarlabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.onthiscalendarlabel, ((bool)(resources.GetObject("onthiscalendarlabel.ShowHelp"))));
      this.onthiscalendarlabel.Size = ((System.Drawing.Size)(resources.GetObject("onthiscalendarlabel.Size")));
      this.onthiscalendarlabel.TabIndex = ((int)(resources.GetObject("onthiscalendarlabel.TabIndex")));
      this.onthiscalendarlabel.Text = resources.GetString("onthiscalendarlabel.Text");
      this.onthiscalendarlabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("onthiscalendarlabel.TextAlign")));
      this.onthiscalendarlabel.Visible = ((bool)(resources.GetObject("onthiscalendarlabel.Visible")));
      // 
      // singleEditPanel
      // 
      this.singleEditPanel.AccessibleDescription = resources.GetString("singleEditPanel.AccessibleDescription");
      this.singleEditPanel.AccessibleName = resources.GetString("singleEditPanel.AccessibleName");
      this.singleEditPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("singleEditPanel.Anchor")));
      this.singleEditPanel.AutoScroll = ((bool)(resources.GetObject("singleEditPanel.AutoScroll")));
      this.singleEditPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("singleEditPanel.AutoScrollMargin")));
      this.singleEditPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("singleEditPanel.AutoScrollMinSize")));
      this.singleEditPanel.BackColor = System.Drawing.SystemColors.Window;
      this.singleEditPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("singleEditPanel.BackgroundImage")));
      this.singleEditPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.singleEditPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("singleEditPanel.Dock")));
      this.singleEditPanel.Enabled = ((bool)(resources.GetObject("singleEditPanel.Enabled")));
      this.singleEditPanel.Font = ((System.Drawing.Font)(resources.GetObject("singleEditPanel.Font")));
      this.helpProvider.SetHelpKeyword(this.singleEditPanel, resources.GetString("singleEditPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.singleEditPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("singleEditPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.singleEditPanel, resources.GetString("singleEditPanel.HelpString"));
      this.singleEditPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("singleEditPanel.ImeMode")));
      this.singleEditPanel.Location = ((System.Drawing.Point)(resources.GetObject("singleEditPanel.Location")));
      this.singleEditPanel.Name = "singleEditPanel";
      this.singleEditPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("singleEditPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.singleEditPanel, ((bool)(resources.GetObject("singleEditPanel.ShowHelp"))));
      this.singleEditPanel.Size = ((System.Drawing.Size)(resources.GetObject("singleEditPanel.Size")));
      this.singleEditPanel.TabIndex = ((int)(resources.GetObject("singleEditPanel.TabIndex")));
      this.singleEditPanel.Text = resources.GetString("singleEditPanel.Text");
      this.singleEditPanel.Visible = ((bool)(resources.GetObject("singleEditPanel.Visible")));
      this.singleEditPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel9_Paint);
      // 
      // editedWHLabel
      // 
      this.editedWHLabel.AccessibleDescription = resources.GetString("editedWHLabel.AccessibleDescription");
      this.editedWHLabel.AccessibleName = resources.GetString("editedWHLabel.AccessibleName");
      this.editedWHLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editedWHLabel.Anchor")));
      this.editedWHLabel.AutoSize = ((bool)(resources.GetObject("editedWHLabel.AutoSize")));
      this.editedWHLabel.BackColor = System.Drawing.Color.Transparent;
      this.editedWHLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editedWHLabel.Dock")));
      this.editedWHLabel.Enabled = ((bool)(resources.GetObject("editedWHLabel.Enabled")));
      this.editedWHLabel.Font = ((System.Drawing.Font)(resources.GetObject("editedWHLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.editedWHLabel, resources.GetString("editedWHLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.editedWHLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("editedWHLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.editedWHLabel, resources.GetString("editedWHLabel.HelpString"));
      this.editedWHLabel.Image = ((System.Drawing.Image)(resources.GetObject("editedWHLabel.Image")));
      this.editedWHLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editedWHLabel.ImageAlign")));
      this.editedWHLabel.ImageIndex = ((int)(resources.GetObject("editedWHLabel.ImageIndex")));
      this.editedWHLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editedWHLabel.ImeMode")));
      this.editedWHLabel.Location = ((System.Drawing.Point)(resources.GetObject("editedWHLabel.Location")));
      this.editedWHLabel.Name = "editedWHLabel";
      this.editedWHLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editedWHLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.editedWHLabel, ((bool)(resources.GetObject("editedWHLabel.ShowHelp"))));
      this.editedWHLabel.Size = ((System.Drawing.Size)(resources.GetObject("editedWHLabel.Size")));
      this.editedWHLabel.TabIndex = ((int)(resources.GetObject("editedWHLabel.TabIndex")));
      this.editedWHLabel.Text = resources.GetString("editedWHLabel.Text");
      this.editedWHLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editedWHLabel.TextAlign")));
      this.editedWHLabel.Visible = ((bool)(resources.GetObject("editedWHLabel.Visible")));
      // 
      // editedWHpanel
      // 
      this.editedWHpanel.AccessibleDescription = resources.GetString("editedWHpanel.AccessibleDescription");
      this.editedWHpanel.AccessibleName = resources.GetString("editedWHpanel.AccessibleName");
      this.editedWHpanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editedWHpanel.Anchor")));
      this.editedWHpanel.AutoScroll = ((bool)(resources.GetObject("editedWHpanel.AutoScroll")));
      this.editedWHpanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("editedWHpanel.AutoScrollMargin")));
      this.editedWHpanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("editedWHpanel.AutoScrollMinSize")));
      this.editedWHpanel.BackColor = System.Drawing.SystemColors.ControlDark;
      this.editedWHpanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editedWHpanel.BackgroundImage")));
      this.editedWHpanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.editedWHpanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editedWHpanel.Dock")));
      this.editedWHpanel.Enabled = ((bool)(resources.GetObject("editedWHpanel.Enabled")));
      this.editedWHpanel.Font = ((System.Drawing.Font)(resources.GetObject("editedWHpanel.Font")));
      this.helpProvider.SetHelpKeyword(this.editedWHpanel, resources.GetString("editedWHpanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.editedWHpanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("editedWHpanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.editedWHpanel, resources.GetString("editedWHpanel.HelpString"));
      this.editedWHpanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editedWHpanel.ImeMode")));
      this.editedWHpanel.Location = ((System.Drawing.Point)(resources.GetObject("editedWHpanel.Location")));
      this.editedWHpanel.Name = "editedWHpanel";
      this.editedWHpanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editedWHpanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.editedWHpanel, ((bool)(resources.GetObject("editedWHpanel.ShowHelp"))));
      this.editedWHpanel.Size = ((System.Drawing.Size)(resources.GetObject("editedWHpanel.Size")));
      this.editedWHpanel.TabIndex = ((int)(resources.GetObject("editedWHpanel.TabIndex")));
      this.editedWHpanel.Text = resources.GetString("editedWHpanel.Text");
      this.editedWHpanel.Visible = ((bool)(resources.GetObject("editedWHpanel.Visible")));
      this.editedWHpanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel7_Paint);
      // 
      // nonWorkingPanel
      // 
      this.nonWorkingPanel.AccessibleDescription = resources.GetString("nonWorkingPanel.AccessibleDescription");
      this.nonWorkingPanel.AccessibleName = resources.GetString("nonWorkingPanel.AccessibleName");
      this.nonWorkingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("nonWorkingPanel.Anchor")));
      this.nonWorkingPanel.AutoScroll = ((bool)(resources.GetObject("nonWorkingPanel.AutoScroll")));
      this.nonWorkingPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("nonWorkingPanel.AutoScrollMargin")));
      this.nonWorkingPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("nonWorkingPanel.AutoScrollMinSize")));
      this.nonWorkingPanel.BackColor = System.Drawing.SystemColors.ControlDark;
      this.nonWorkingPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("nonWorkingPanel.BackgroundImage")));
      this.nonWorkingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.nonWorkingPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("nonWorkingPanel.Dock")));
      this.nonWorkingPanel.Enabled = ((bool)(resources.GetObject("nonWorkingPanel.Enabled")));
      this.nonWorkingPanel.Font = ((System.Drawing.Font)(resources.GetObject("nonWorkingPanel.Font")));
      this.helpProvider.SetHelpKeyword(this.nonWorkingPanel, resources.GetString("nonWorkingPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.nonWorkingPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nonWorkingPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.nonWorkingPanel, resources.GetString("nonWorkingPanel.HelpString"));
      this.nonWorkingPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("nonWorkingPanel.ImeMode")));
      this.nonWorkingPanel.Location = ((System.Drawing.Point)(resources.GetObject("nonWorkingPanel.Location")));
      this.nonWorkingPanel.Name = "nonWorkingPanel";
      this.nonWorkingPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("nonWorkingPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.nonWorkingPanel, ((bool)(resources.GetObject("nonWorkingPanel.ShowHelp"))));
      this.nonWorkingPanel.Size = ((System.Drawing.Size)(resources.GetObject("nonWorkingPanel.Size")));
      this.nonWorkingPanel.TabIndex = ((int)(resources.GetObject("nonWorkingPanel.TabIndex")));
      this.nonWorkingPanel.Text = resources.GetString("nonWorkingPanel.Text");
      this.nonWorkingPanel.Visible = ((bool)(resources.GetObject("nonWorkingPanel.Visible")));
      // 
      // nonWorkingLabel
      // 
      this.nonWorkingLabel.AccessibleDescription = resources.GetString("nonWorkingLabel.AccessibleDescription");
      this.nonWorkingLabel.AccessibleName = resources.GetString("nonWorkingLabel.AccessibleName");
      this.nonWorkingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("nonWorkingLabel.Anchor")));
      this.nonWorkingLabel.AutoSize = ((bool)(resources.GetObject("nonWorkingLabel.AutoSize")));
      this.nonWorkingLabel.BackColor = System.Drawing.Color.Transparent;
      this.nonWorkingLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("nonWorkingLabel.Dock")));
      this.nonWorkingLabel.Enabled = ((bool)(resources.GetObject("nonWorkingLabel.Enabled")));
      this.nonWorkingLabel.Font = ((System.Drawing.Font)(resources.GetObject("nonWorkingLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.nonWorkingLabel, resources.GetString("nonWorkingLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.nonWorkingLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nonWorkingLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.nonWorkingLabel, resources.GetString("nonWorkingLabel.HelpString"));
      this.nonWorkingLabel.Image = ((System.Drawing.Image)(resources.GetObject("nonWorkingLabel.Image")));
      this.nonWorkingLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("nonWorkingLabel.ImageAlign")));
      this.nonWorkingLabel.ImageIndex = ((int)(resources.GetObject("nonWorkingLabel.ImageIndex")));
      this.nonWorkingLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("nonWorkingLabel.ImeMode")));
      this.nonWorkingLabel.Location = ((System.Drawing.Point)(resources.GetObject("nonWorkingLabel.Location")));
      this.nonWorkingLabel.Name = "nonWorkingLabel";
      this.nonWorkingLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("nonWorkingLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.nonWorkingLabel, ((bool)(resources.GetObject("nonWorkingLabel.ShowHelp"))));
      this.nonWorkingLabel.Size = ((System.Drawing.Size)(resources.GetObject("nonWorkingLabel.Size")));
      this.nonWorkingLabel.TabIndex = ((int)(resources.GetObject("nonWorkingLabel.TabIndex")));
      this.nonWorkingLabel.Text = resources.GetString("nonWorkingLabel.Text");
      this.nonWorkingLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("nonWorkingLabel.TextAlign")));
      this.nonWorkingLabel.Visible = ((bool)(resources.GetObject("nonWorkingLabel.Visible")));
      // 
      // workingPanel
      // 
      this.workingPanel.AccessibleDescription = resources.GetString("workingPanel.AccessibleDescription");
      this.workingPanel.AccessibleName = resources.GetString("workingPanel.AccessibleName");
      this.workingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("workingPanel.Anchor")));
      this.workingPanel.AutoScroll = ((bool)(resources.GetObject("workingPanel.AutoScroll")));
      this.workingPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("workingPanel.AutoScrollMargin")));
      this.workingPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("workingPanel.AutoScrollMinSize")));
      this.workingPanel.BackColor = System.Drawing.SystemColors.Window;
      this.workingPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("workingPanel.BackgroundImage")));
      this.workingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.workingPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("workingPanel.Dock")));
      this.workingPanel.Enabled = ((bool)(resources.GetObject("workingPanel.Enabled")));
      this.workingPanel.Font = ((System.Drawing.Font)(resources.GetObject("workingPanel.Font")));
      this.helpProvider.SetHelpKeyword(this.workingPanel, resources.GetString("workingPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.workingPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("workingPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.workingPanel, resources.GetString("workingPanel.HelpString"));
      this.workingPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("workingPanel.ImeMode")));
      this.workingPanel.Location = ((System.Drawing.Point)(resources.GetObject("workingPanel.Location")));
      this.workingPanel.Name = "workingPanel";
      this.workingPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("workingPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.workingPanel, ((bool)(resources.GetObject("workingPanel.ShowHelp"))));
      this.workingPanel.Size = ((System.Drawing.Size)(resources.GetObject("workingPanel.Size")));
      this.workingPanel.TabIndex = ((int)(resources.GetObject("workingPanel.TabIndex")));
      this.workingPanel.Text = resources.GetString("workingPanel.Text");
      this.workingPanel.Visible = ((bool)(resources.GetObject("workingPanel.Visible")));
      // 
      // workingLabel
      // 
      this.workingLabel.AccessibleDescription = resources.GetString("workingLabel.AccessibleDescription");
      this.workingLabel.AccessibleName = resources.GetString("workingLabel.AccessibleName");
      this.workingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("workingLabel.Anchor")));
      this.workingLabel.AutoSize = ((bool)(resources.GetObject("workingLabel.AutoSize")));
      this.workingLabel.BackColor = System.Drawing.Color.Transparent;
      this.workingLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("workingLabel.Dock")));
      this.workingLabel.Enabled = ((bool)(resources.GetObject("workingLabel.Enabled")));
      this.workingLabel.Font = ((System.Drawing.Font)(resources.GetObject("workingLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.workingLabel, resources.GetString("workingLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.workingLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("workingLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.workingLabel, resources.GetString("workingLabel.HelpString"));
      this.workingLabel.Image = ((System.Drawing.Image)(resources.GetObject("workingLabel.Image")));
      this.workingLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("workingLabel.ImageAlign")));
      this.workingLabel.ImageIndex = ((int)(resources.GetObject("workingLabel.ImageIndex")));
      this.workingLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("workingLabel.ImeMode")));
      this.workingLabel.Location = ((System.Drawing.Point)(resources.GetObject("workingLabel.Location")));
      this.workingLabel.Name = "workingLabel";
      this.workingLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("workingLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.workingLabel, ((bool)(resources.GetObject("workingLabel.ShowHelp"))));
      this.workingLabel.Size = ((System.Drawing.Size)(resources.GetObject("workingLabel.Size")));
      this.workingLabel.TabIndex = ((int)(resources.GetObject("workingLabel.TabIndex")));
      this.workingLabel.Text = resources.GetString("workingLabel.Text");
      this.workingLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("workingLabel.TextAlign")));
      this.workingLabel.Visible = ((bool)(resources.GetObject("workingLabel.Visible")));
      // 
      // weekeditPanel
      // 
      this.weekeditPanel.AccessibleDescription = resources.GetString("weekeditPanel.AccessibleDescription");
      this.weekeditPanel.AccessibleName = resources.GetString("weekeditPanel.AccessibleName");
      this.weekeditPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("weekeditPanel.Anchor")));
      this.weekeditPanel.AutoScroll = ((bool)(resources.GetObject("weekeditPanel.AutoScroll")));
      this.weekeditPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("weekeditPanel.AutoScrollMargin")));
      this.weekeditPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("weekeditPanel.AutoScrollMinSize")));
      this.weekeditPanel.BackColor = System.Drawing.SystemColors.Control;
      this.weekeditPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("weekeditPanel.BackgroundImage")));
      this.weekeditPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.weekeditPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("weekeditPanel.Dock")));
      this.weekeditPanel.Enabled = ((bool)(resources.GetObject("weekeditPanel.Enabled")));
      this.weekeditPanel.Font = ((System.Drawing.Font)(resources.GetObject("weekeditPanel.Font")));
      this.helpProvider.SetHelpKeyword(this.weekeditPanel, resources.GetString("weekeditPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.weekeditPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("weekeditPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.weekeditPanel, resources.GetString("weekeditPanel.HelpString"));
      this.weekeditPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("weekeditPanel.ImeMode")));
      this.weekeditPanel.Location = ((System.Drawing.Point)(resources.GetObject("weekeditPanel.Location")));
      this.weekeditPanel.Name = "weekeditPanel";
      this.weekeditPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("weekeditPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.weekeditPanel, ((bool)(resources.GetObject("weekeditPanel.ShowHelp"))));
      this.weekeditPanel.Size = ((System.Drawing.Size)(resources.GetObject("weekeditPanel.Size")));
      this.weekeditPanel.TabIndex = ((int)(resources.GetObject("weekeditPanel.TabIndex")));
      this.weekeditPanel.Text = resources.GetString("weekeditPanel.Text");
      this.weekeditPanel.Visible = ((bool)(resources.GetObject("weekeditPanel.Visible")));
      this.weekeditPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel8_Paint);
      // 
      // helpProvider
      // 
      this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
      // 
      // workingTimesPanel
      // 
      this.workingTimesPanel.AccessibleDescription = resources.GetString("workingTimesPanel.AccessibleDescription");
      this.workingTimesPanel.AccessibleName = resources.GetString("workingTimesPanel.AccessibleName");
      this.workingTimesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("workingTimesPanel.Anchor")));
      this.workingTimesPanel.AutoScroll = ((bool)(resources.GetObject("workingTimesPanel.AutoScroll")));
      this.workingTimesPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("workingTimesPanel.AutoScrollMargin")));
      this.workingTimesPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("workingTimesPanel.AutoScrollMinSize")));
      this.workingTimesPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("workingTimesPanel.BackgroundImage")));
      this.workingTimesPanel.Controls.Add(this.wte2);
      this.workingTimesPanel.Controls.Add(this.wte3);
      this.workingTimesPanel.Controls.Add(this.wte4);
      this.workingTimesPanel.Controls.Add(this.wte1);
      this.workingTimesPanel.Controls.Add(this.wts1);
      this.workingTimesPanel.Controls.Add(this.wts2);
      this.workingTimesPanel.Controls.Add(this.wts3);
      this.workingTimesPanel.Controls.Add(this.wts4);
      this.workingTimesPanel.Controls.Add(this.wts5);
      this.workingTimesPanel.Controls.Add(this.wte5);
      this.workingTimesPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("workingTimesPanel.Dock")));
      this.workingTimesPanel.Enabled = ((bool)(resources.GetObject("workingTimesPanel.Enabled")));
      this.workingTimesPanel.Font = ((System.Drawing.Font)(resources.GetObject("workingTimesPanel.Font")));
      this.helpProvider.SetHelpKeyword(this.workingTimesPanel, resources.GetString("workingTimesPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.workingTimesPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("workingTimesPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.workingTimesPanel, resources.GetString("workingTimesPanel.HelpString"));
      this.workingTimesPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("workingTimesPanel.ImeMode")));
      this.workingTimesPanel.Location = ((System.Drawing.Point)(resources.GetObject("workingTimesPanel.Location")));
      this.workingTimesPanel.Name = "workingTimesPanel";
      this.workingTimesPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("workingTimesPanel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.workingTimesPanel, ((bool)(resources.GetObject("workingTimesPanel.ShowHelp"))));
      this.workingTimesPanel.Size = ((System.Drawing.Size)(resources.GetObject("workingTimesPanel.Size")));
      this.workingTimesPanel.TabIndex = ((int)(resources.GetObject("workingTimesPanel.TabIndex")));
      this.workingTimesPanel.Text = resources.GetString("workingTimesPanel.Text");
      this.workingTimesPanel.Visible = ((bool)(resources.GetObject("workingTimesPanel.Visible")));
      this.workingTimesPanel.Validating += new System.ComponentModel.CancelEventHandler(this.WorkingTimesPanelValidating);
      // 
      // $this
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.legendLabel);
      this.Controls.Add(this.setSelectedToLabel);
      this.Controls.Add(this.line);
      this.Controls.Add(this.headLabel);
      this.Controls.Add(this.toLabel);
      this.Controls.Add(this.fromLabel);
      this.Controls.Add(this.rbWorking);
      this.Controls.Add(this.rbNonWorking);
      this.Controls.Add(this.rbDefault);
      this.Controls.Add(this.selectDatesLabel);
      this.Controls.Add(this.calendar);
      this.Controls.Add(this.legendPanel);
      this.Controls.Add(this.workingTimesPanel);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "WorkingTimesEditor";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.Validating += new System.ComponentModel.CancelEventHandler(this.WorkingTimesEditorPanel_Validating);
      ((System.ComponentModel.ISupportInitialize)(this.workCalendar1)).EndInit();
      this.legendPanel.ResumeLayout(false);
      this.workingTimesPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #endregion

    /// <summary>
    /// Specifies the calendar to be edited.
    /// Once the calendar is edited, it is still necessary to set this
    /// property to <c>null</c> before validating.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public ILOG.Views.Gantt.WorkCalendar Calendar
    {
      get
      {
        // The editor keeps no calendar reference of its own; the viewer holds it.
        return calendar.Calendar;
      }
      set
      {
        // Assigning the same calendar again does nothing, so its Changed handler is not attached
        // twice.
        if (value != calendar.Calendar)
        {
          // Any pending edits belong to the old calendar and are dropped. The Changed handler is
          // moved to the new calendar so that outside changes update the boxes.
          _needToValidateWorkingTimes = false;
          if (calendar.Calendar != null)
            calendar.Calendar.Changed -= 
                new EventHandler(this.CalendarChanged);
          // The old handler is removed before the viewer switches, and the new one is added after,
          // so exactly one calendar feeds CalendarChanged.
          calendar.Calendar = value;
          if (value != null)
            value.Changed += new System.EventHandler(this.CalendarChanged);
        }
      }
    }

    /// <summary>
    /// The first visible date in the calendar.
    /// </summary>
    /// <remarks>
    /// This property must contain
    /// the <see cref="DateTime"/> corresponding 
    /// to the first date on the left side of the calendar.
    /// </remarks>
    [Description("The first visible date in the calendar")]
    [Category("Appearance")]
    public DateTime FirstVisibleDate
    {
      get
      {
        // Passes straight through to the viewer.
        return calendar.FirstVisibleDate;
      }
      set
      {
        calendar.FirstVisibleDate = value;
      }
    }

    /// <summary>
    /// True when every day in the range shares the same default flag, or shares the same working
    /// flag. Only then can one radio button describe the whole selection. A single day is always
    /// true. The loop runs from fromdate to todate inclusive, so todate must not be earlier than
    /// fromdate.
    /// </summary>
    private bool SamePeriod(DateTime fromdate, DateTime todate)
    {
      fromdate = fromdate.Date;
      todate = todate.Date;
      if (fromdate == todate)
        return true;
      // The first day's default and working flags are the reference values every later day is
      // compared with.
      bool samedefault = Calendar.IsDefaultWorkingDay(fromdate);
      bool sameflag = Calendar.IsWorkingDay(fromdate);
      bool sameTime = true;
      // The first day is visited again; it always matches itself, so it never clears a flag.
      for (DateTime d = fromdate; d != todate.AddDays(1); d = d.AddDays(1))
      {
        bool workingday = Calendar.IsWorkingDay(d);
        if (samedefault && !Calendar.IsDefaultWorkingDay(d))
          samedefault = false;
        if (sameTime && workingday != sameflag)
        {
          sameTime = false;
        }
        // Once both flags are false the answer cannot change, so the remaining days are skipped.
        if (!samedefault && !sameTime)
          break;
      }
      // Example: Monday and Tuesday default, Wednesday overridden but still working. samedefault
      // ends false, sameTime stays true, so the result is true and the Working button describes
      // all three days.
      return samedefault ? true : sameTime;
    }

    private void UpdateValuesFromNoSelection()
    {
      // Setting the radio buttons and text boxes from code raises their change events. While
      // _settingValues is true, the handlers ignore those events, so the calendar is not changed
      // and no edit is recorded.
      _settingValues = true;

      rbDefault.Checked = false;
      rbWorking.Checked = false;
      rbNonWorking.Checked = false;
      // With no selection there is no target for a click, so all three buttons are disabled as
      // well as unchecked.
      rbDefault.Enabled = false;
      rbWorking.Enabled = false;
      rbNonWorking.Enabled = false;

      // Passing working as false clears and disables all ten boxes without reading the null array.
      UpdateWorkingTimeTextBoxes(null, false);

      _settingValues = false;
    }

    private void UpdateValuesFromPeriod(DateTime fromdate, DateTime todate)
    {
      // Re-enabled here because a previous empty selection may have disabled them.
      rbDefault.Enabled = true;
      rbWorking.Enabled = true;
      rbNonWorking.Enabled = true;

      if (SamePeriod(fromdate, todate))
      {
        DateTime d = fromdate.Date;
        bool isWorkingDay = Calendar.IsWorkingDay(d);
        _settingValues = true;
        try
        {
          bool f = Calendar.IsDefaultWorkingDay(d);
          rbDefault.Checked = f;
          // Exactly one button ends up checked: default wins; otherwise Working or Non-working
          // follows the first day's flag. Example: an overridden non-working day gives f false and
          // isWorkingDay false, so only Non-working is checked.
          rbWorking.Checked = f ? false : isWorkingDay;
          rbNonWorking.Checked = !f && !isWorkingDay;
          // Hack to get the date on which the working times should be updated
          d = calendar.GetSelectionAnchor();
          isWorkingDay = Calendar.IsWorkingDay(d);
          // The radio buttons reflect the first day of the range while the boxes reflect the
          // anchor day. On a non-working day the boxes are cleared and disabled.
          UpdateWorkingTimeTextBoxes(isWorkingDay ? Calendar.GetWorkingTimes(d) : null, isWorkingDay);
        }
        finally
        {
          _settingValues = false;
        }
      }
      else
      {
        _settingValues = true;
        try
        {
          // A mixed range cannot be described by one button, so none is checked and the times are
          // hidden. The buttons stay enabled so one click can apply a single state to the whole
          // range.
          rbDefault.Checked = false;
          rbWorking.Checked = false;
          rbNonWorking.Checked = false;
          UpdateWorkingTimeTextBoxes(null, false);
        }
        finally
        {
          _settingValues = false;
        }
      }
    }

    /// <summary>
    /// Reverse of ParseTime. A 24-hour span is shown as "00:00" because TimeSpan.ToString would
    /// give "1.00:00:00". A trailing ":00" is cut so that 08:30:00 shows as "08:30", which
    /// ParseTime reads back to the same value.
    /// </summary>
    private static string TimeSpanToString(TimeSpan span)
    {
      string sep = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
      // Example: an end time stored as 24 hours would print through ToString as "1.00:00:00", so
      // it is shown as "00:00", which ParseTime turns back into 24 hours in an end box.
      if (span.TotalHours == 24)
        return "00" + sep + "00";
      string s = span.ToString();
      // ToString gives hh:mm:ss, for example "08:30:00". With ":" as separator the cut removes 2 +
      // 1 characters, leaving "08:30".
      if (s.EndsWith(sep + "00"))
        s = s.Substring(0, s.Length - 2 - sep.Length);
      return s;
    }

    private void UpdateWorkingTimeTextBoxes(WorkingTime[] times, bool working)
    {
      // All boxes are emptied and set to the same enabled state first, so rows left over from a
      // previous selection do not survive a reload with fewer times.
      foreach (System.Windows.Forms.TextBox twt in wts)
      {
        twt.Text = "";
        twt.Enabled = working;
      }
      foreach (System.Windows.Forms.TextBox twt in wte)
      {
        twt.Text = "";
        twt.Enabled = working;
      }

      // times is read only when working is true; callers pass null only together with false.
      if (working) 
      {
        int count = 0;
        // count indexes the box pair that receives this entry, starting at the first row.
        foreach (WorkingTime wt in times)
        {
          wts[count].Text = TimeSpanToString(wt.StartTime);
          wte[count].Text = TimeSpanToString(wt.EndTime);
          // Only five pairs of boxes exist. Any working times past the fifth are not shown, and
          // they are lost if the user then edits and saves.
          if (count == 4) // we only handle 5 working times
            return;
          count++;
        }
      }
    }

    private void UpdateValuesFromDayOfWeek(DayOfWeek dow)
    {
      rbDefault.Enabled = true;
      rbWorking.Enabled = true;
      rbNonWorking.Enabled = true;

      // A single weekday is always one state, so no SamePeriod check is needed, unlike a period
      // selection.
      bool isWorkingDay = Calendar.IsWorkingDay(dow);
      _settingValues = true;
      try
      {
        bool f = Calendar.IsDefaultWorkingDay(dow);
        rbDefault.Checked = f;
        rbWorking.Checked = f ? false : isWorkingDay;
        rbNonWorking.Checked = !f && !isWorkingDay;
        // Same pattern as the period case: a non-working weekday leaves the boxes cleared and
        // disabled.
        UpdateWorkingTimeTextBoxes(isWorkingDay ? Calendar.GetWorkingTimes(dow) : null, isWorkingDay);
      }
      finally
      {
        _settingValues = false;
      }
    }

    /// <summary>
    /// Parses one time box in the current culture's time separator. Text with no separator is taken
    /// as whole hours, so "9" becomes 9:00. An end time of zero means midnight at the end of the
    /// day, so "0" or "00:00" in an end box returns 24 hours. Unparsable text throws, and callers
    /// treat that as TextNotAnHour.
    /// </summary>
    private static TimeSpan ParseTime(string text, bool end)
    {
      string sep = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
      // An empty string is left unchanged; callers test for empty text before calling, so no empty
      // text reaches the parse.
      if (text.Length != 0 && text.IndexOf(sep) == -1)
        text += sep + "00";
      TimeSpan ts = TimeSpan.Parse(text);
      // Only end boxes are mapped, so a start of "0" stays zero and can open a row at midnight.
      if (ts == TimeSpan.Zero && end) {
        return TimeSpan.FromHours(24);
      }
      return ts;
    }

    /// <summary>
    /// Call only after AreWorkingTimesValid has passed, because ParseTime throws on bad text. Rows
    /// with both boxes empty are left out, so the array holds between one and five entries.
    /// </summary>
    private WorkingTime[] GetWorkingTimesFromText()
    {
      ArrayList array = new ArrayList(wts.Length);
      for (int i = 0; i < wts.Length; i++)
      {
        // After validation a row has either both boxes filled or neither, so this test picks
        // exactly the filled rows.
        if (wts[i].Text.Length != 0 || wte[i].Text.Length != 0)
        {
          // Example: start "8" and end "0" give 8:00 to 24:00.
          WorkingTime st = new WorkingTime(ParseTime(wts[i].Text, false), ParseTime(wte[i].Text, true));
          array.Add(st);
        }
      }
      return (WorkingTime[])array.ToArray(typeof(WorkingTime));
    }

    /// <summary>
    /// Checks all five start/end pairs in order. A row with only one box filled is rejected, as is
    /// any value over 24 hours and any end at or before its start. Each start must come after the
    /// previous row's end, so 8-12 then 12-17 fails and 8-12 then 13-17 passes. Empty rows are
    /// skipped and do not reset the previous end. At least one row must be filled. On failure,
    /// nonvalid is the box to focus and error is the reason.
    /// </summary>
    private bool AreWorkingTimesValid(out System.Windows.Forms.TextBox nonvalid, out InvalidateType error)
    {
      nonvalid = null;
      // AtLeastOne is the preset error; it is what remains if every row is empty.
      error = InvalidateType.AtLeastOne;
      // The i != 0 test below keeps this zero from rejecting a first row that starts at 00:00.
      TimeSpan previous = TimeSpan.Zero;
      bool at_least_one = false;
      for (int i = 0; i < wts.Length; i++)
      {
        TimeSpan ws = TimeSpan.Zero;
        TimeSpan we = TimeSpan.Zero;
        bool hastext_s = false, hastext_e = false;
        // The start box is parsed before the end box, so when both are malformed the start box is
        // reported.
        try
        {
          if (wts[i].Text.Length != 0)
          {
            ws = ParseTime(wts[i].Text, false);
            hastext_s = true;
          }
        }
        catch (Exception)
        {
          error = InvalidateType.TextNotAnHour;
          nonvalid = wts[i];
          return false;
        }
        try
        {
          if (wte[i].Text.Length != 0)
          {
            we = ParseTime(wte[i].Text, true);
            hastext_e = true;
          }
        }
        catch (Exception)
        {
          error = InvalidateType.TextNotAnHour;
          nonvalid = wte[i];
          return false;
        }
        // Rows with both boxes empty fall through without touching previous or at_least_one.
        if (hastext_s || hastext_e)
        {
          if (hastext_s && !hastext_e)
          {
            error = InvalidateType.MustHaveEnd;
            nonvalid = wte[i];
            return false;
          }
          else if (!hastext_s)
          {
            if (hastext_e)
            {
              error = InvalidateType.MustHaveStart;
              nonvalid = wts[i];
              return false;
            }
          }
          // A parse can succeed yet exceed a day, for example a value with a day part such as
          // "1.01:00", which is 25 hours.
          if (ws > TimeSpan.FromHours(24))
          {
            error = InvalidateType.TextNotAnHour;
            nonvalid = wts[i];
            return false;
          }
          if (we > TimeSpan.FromHours(24))
          {
            error = InvalidateType.TextNotAnHour;
            nonvalid = wte[i];
            return false;
          }
          // Comparing with the previous end keeps the intervals ascending and non-overlapping.
          // Touching intervals are refused because the test uses <=.
          if (i != 0 && ws <= previous)
          {
            error = InvalidateType.SectionBeforePrevious;
            nonvalid = wts[i];
            return false;
          }
          // Because end boxes map zero to 24 hours, "22" to "0" passes as 22:00 to 24:00, while
          // "22" to "21" fails.
          if (we <= ws)
          {
            error = InvalidateType.EndBeforeStart;
            nonvalid = wte[i];
            return false;
          }
          at_least_one = true;
          // previous holds the end of the last filled row. Example: 8-12, an empty row, then 11-15
          // fails at the third row because 11 is not after 12.
          previous = we;
        }
      }
      // When every row is empty, the first start box gets the focus.
      if (!at_least_one)
      {
        error = WorkingTimesEditor.InvalidateType.AtLeastOne;
        nonvalid = wts[0];
      }
      return at_least_one;
    }

    /// <summary>
    /// Writes the edited times back to the calendar only when the user has typed since the last
    /// load, because _needToValidateWorkingTimes is set only by user edits. With no selection there
    /// is nothing to write to, so the method returns true. On bad input the flag stays set, so the
    /// next validation checks again.
    /// </summary>
    private bool ValidateWorkingTimes()
    {
      // Returning true here lets focus leave the panel freely when there is nothing to save to.
      if (calendar.SelectionType == SelectionType.None)
        return true;
      if (_needToValidateWorkingTimes)
      {
        System.Windows.Forms.TextBox nonvalid;
        InvalidateType error;
        if (AreWorkingTimesValid(out nonvalid, out error))
        {
          WorkingTime[] times = GetWorkingTimesFromText();
          // A weekday selection writes the times to that weekday. A period writes the same array
          // to every date from fromdate to todate.
          if (calendar.SelectionType == SelectionType.DayOfWeek)
          {
            Calendar.SetWorkingTimes(calendar.SelectedDayOfWeek, times);
          }
          else if (calendar.SelectionType == SelectionType.Period)
          {
            DateTime fromdate, todate;
            calendar.GetSelectedPeriod(out fromdate, out todate);
            Calendar.SetWorkingTimes(fromdate, todate, times);
          }
          // Cleared only after a successful write. If the calendar then raises Changed,
          // CalendarChanged reloads the boxes under _settingValues, so the reload does not set the
          // flag again.
          _needToValidateWorkingTimes = false;
        }
        else
        {
          // Malformed working times
          string message = "";
          // Each InvalidateType has its own message; message stays empty only for a value not
          // listed here.
          switch (error)
          {
            case InvalidateType.MustHaveEnd:
              message = validateMessage1;
              break;
            case InvalidateType.MustHaveStart:
              message = validateMessage2;
              break;
            case InvalidateType.AtLeastOne:
              message = validateMessage3;
              break;
            case InvalidateType.EndBeforeStart:
              message = validateMessage4;
              break;
            case InvalidateType.SectionBeforePrevious:
              message = validateMessage5;
              break;
            case InvalidateType.TextNotAnHour:
              message = validateMessage6;
              break;
          }
          MessageBox.Show(this, message, errorBoxTitle1, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // set focus at next round
          BeginInvoke(new EventHandler(SetFocusOnBad));
          // The caller turns this false into e.Cancel, keeping focus inside the panel.
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Runs the check again instead of keeping the box found earlier, so the focus lands on
    /// whatever box is invalid now.
    /// </summary>
    private void SetFocusOnBad(object sender, EventArgs e)
    {
      InvalidateType error;
      System.Windows.Forms.TextBox nonvalid;
      if (! AreWorkingTimesValid(out nonvalid, out error))
      {
        // Selecting the whole text lets the next keystrokes replace the bad value.
        nonvalid.SelectAll();
        nonvalid.Focus();
      }
    }

    private void UpdateValuesFromCalendar()
    {
      // Single entry point for reloading, used by the constructor, by selection changes and by
      // calendar changes. Only SelectionType decides which reader runs.
      if (calendar.SelectionType == SelectionType.DayOfWeek)
      {
        UpdateValuesFromDayOfWeek(calendar.SelectedDayOfWeek);
      }
      else if (calendar.SelectionType == SelectionType.Period)
      {
          DateTime d1, d2;
        calendar.GetSelectedPeriod(out d1, out d2);
        UpdateValuesFromPeriod(d1, d2);
      }
      else
      {
        UpdateValuesFromNoSelection();
      }
    }

    private void CalendarSelectionChanged(object sender, System.EventArgs e)
    {
      // Wired to the viewer's SelectionChanged event in InitializeComponent.
      UpdateValuesFromCalendar();
    }

    private void CalendarChanged(object sender, System.EventArgs e)
    {
      // Attached to the current calendar's Changed event by the Calendar setter, so changes from
      // radio buttons, typed times or other code all reload the display.
      UpdateValuesFromCalendar();
    }

    private void AtLeastOneWorkingDayMessage()
    {
      // Used when a weekday change is refused. The refused button still shows as checked until the
      // next reload.
      MessageBox.Show(this, validateMessage7, errorBoxTitle2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Tells whether resetting this weekday to default still leaves the week with at least one
    /// working day. Other weekdays are checked first. If none of them is working, the answer is the
    /// default of this weekday: on a base calendar that is Monday through Friday, otherwise it is
    /// the base calendar's value.
    /// </summary>
    private bool CheckAtLeastOneAfterReset(DayOfWeek dow)
    {
      WorkCalendar cal = calendar.Calendar;
      // The cast walks all seven DayOfWeek values, Sunday (0) through Saturday (6).
      for (int i = 0; i < 7; i++)
      {
        DayOfWeek d = (DayOfWeek)i;
        if (d != dow && cal.IsWorkingDay(d))
          return true;
      }
      // Example: resetting Sunday on a base calendar whose other days are all non-working returns
      // false, while resetting Wednesday returns true.
      if (cal.IsBaseCalendar)
        // if we remove Saturday or Sunday we know that on the
        //  base calendar there will be at least one working
        //  day remaining
        return dow != DayOfWeek.Saturday && dow != DayOfWeek.Sunday;
      else
        return cal.BaseCalendar.IsWorkingDay(dow);
    }

    private void DefaultCheckBoxChanged(object sender, System.EventArgs e)
    {
      // CheckedChanged also fires on the button being unchecked when another one is picked; acting
      // only on the checked one makes each click write once.
      if (! _settingValues && rbDefault.Checked)
      {
        if (calendar.SelectionType == SelectionType.DayOfWeek)
        {
          if (CheckAtLeastOneAfterReset(calendar.SelectedDayOfWeek))
            Calendar.ResetToDefault(calendar.SelectedDayOfWeek);
          else
            AtLeastOneWorkingDayMessage();
        }
        else if (calendar.SelectionType == SelectionType.Period)
        {
          DateTime fromdate, todate;
          calendar.GetSelectedPeriod(out fromdate, out todate);
          // A period reset has no working-day check; only weekday changes are guarded.
          Calendar.ResetToDefault(fromdate, todate);
        }
      }
    }

    private void NonWorkingCheckBoxChanged(object sender, System.EventArgs e)
    {
      if (! _settingValues && rbNonWorking.Checked)
      {
        if (calendar.SelectionType == SelectionType.DayOfWeek)
        {
          // Setting a weekday to non-working is refused when no other weekday is working, so the
          // calendar always keeps at least one working day.
          bool foundOneWorkingDay = false;
          // Same Sunday-through-Saturday walk as CheckAtLeastOneAfterReset, but a non-working
          // change does not depend on any base calendar default.
          for (int i = 0; i < 7; i++)
          {
            DayOfWeek d = (DayOfWeek)i;
            if (d != calendar.SelectedDayOfWeek && calendar.Calendar.IsWorkingDay(d))
            {
              foundOneWorkingDay = true;
              break;
            }
          }
          if (foundOneWorkingDay)
          {
            Calendar.SetNonWorking(calendar.SelectedDayOfWeek);
          }
          else
          {
            AtLeastOneWorkingDayMessage();
          }
        }
        else if (calendar.SelectionType == SelectionType.Period)
        {
          DateTime fromdate, todate;
          calendar.GetSelectedPeriod(out fromdate, out todate);
          // As with reset, a period can be made non-working without a check.
          Calendar.SetNonWorking(fromdate, todate);
        }
      }
    }

    private void WorkingCheckBoxChanged(object sender, System.EventArgs e)
    {
      if (! _settingValues && rbWorking.Checked)
      {
        if (calendar.SelectionType == SelectionType.DayOfWeek)
        {
          // Passing null times marks the days as working, with the working times left to the
          // calendar.
          Calendar.SetWorkingTimes(calendar.SelectedDayOfWeek, (WorkingTime[])null);
        }
        else if (calendar.SelectionType == SelectionType.Period)
        {
          DateTime fromdate, todate;
          calendar.GetSelectedPeriod(out fromdate, out todate);
          Calendar.SetWorkingTimes(fromdate, todate, (WorkingTime[])null);
        }
      }
    }

    private void TimeTextChanged(object sender, System.EventArgs e)
    {
      // Any user keystroke in any of the ten boxes marks the times as pending; the text itself is
      // not checked until validation.
      if (! _settingValues)
      {
        _needToValidateWorkingTimes = true;
      }
    }

    private void panel7_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Paints the editedWHpanel legend swatch with a diagonal hatch of ControlDark on Window.
      System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
      Brush b = new HatchBrush(HatchStyle.DarkDownwardDiagonal, SystemColors.ControlDark, SystemColors.Window);
      e.Graphics.FillRectangle(b, control.ClientRectangle);
      // The brush is created on every paint and released right after use.
      b.Dispose();
    }

    private void panel8_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Paints the weekeditPanel legend swatch: one bold, underlined letter centred in the panel.
      System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
      StringFormat sf = new StringFormat();
      sf.LineAlignment = StringAlignment.Center;
      sf.Alignment = StringAlignment.Center;
      Font font = new Font(control.Font, FontStyle.Bold | FontStyle.Underline);
      // The legend shows the first letter of Monday's abbreviated name in the current culture, to
      // stand for a weekday edit.
      string s = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)DayOfWeek.Monday].Substring(0, 1).ToUpper();
      e.Graphics.DrawString(s, font, SystemBrushes.ControlText, control.ClientRectangle, sf);
      sf.Dispose();
      font.Dispose();
    }

    private void panel9_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Paints the singleEditPanel legend swatch in the same centred bold, underlined style as the
      // weekday swatch.
      System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
      StringFormat sf = new StringFormat();
      sf.LineAlignment = StringAlignment.Center;
      sf.Alignment = StringAlignment.Center;
      Font font = new Font(control.Font, FontStyle.Bold | FontStyle.Underline);
      // The legend shows the text "31" to stand for an edit of a single date.
      e.Graphics.DrawString("31", font, SystemBrushes.ControlText, control.ClientRectangle, sf);
      sf.Dispose();
      font.Dispose();
    }

    private void WorkingTimesPanelValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // This is where edits are saved: on success the calendar is updated, on failure the message
      // box is shown and focus stays in the panel.
      e.Cancel = ! ValidateWorkingTimes();
    }

    /// <summary>
    /// Only checks the boxes without saving, so that leaving the whole control is blocked while the
    /// typed times are invalid.
    /// </summary>
    private void WorkingTimesEditorPanel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (_needToValidateWorkingTimes)
      {
        System.Windows.Forms.TextBox nonvalid;
        InvalidateType error;
        // No message box and no write here; the panel's own Validating handles both.
        e.Cancel = ! AreWorkingTimesValid(out nonvalid, out error);
      }
    }

    /// <summary>
    /// Reasons AreWorkingTimesValid can report, in the order its checks can produce them. Each one
    /// picks a message in ValidateWorkingTimes.
    /// </summary>
    private enum InvalidateType
    {
      MustHaveStart,
      MustHaveEnd,
      TextNotAnHour,
      EndBeforeStart,
      SectionBeforePrevious,
      AtLeastOne
    }
  }
}
