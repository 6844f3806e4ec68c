/*
 * A Windows Forms dialog for editing a collection of activity bar styles, with OK and Cancel
 * buttons and tabs for appearance, text and advanced settings. The constructor builds the controls
 * through InitializeComponent, then ties the data grid's table style to
 * ActivityBarStyleCollection. It then fills five text-position combo boxes with the same property
 * names and sets the value type each GenericValueEditor edits. The class is partial, so its fields
 * are shared with the designer-built parts of the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ILOG.Views.Windows.Forms;
using ILOG.Views.Internal.Drawing;


namespace ILOG.Views.Gantt.Windows.Forms
{
  [System.ComponentModel.DesignerAttribute("ILOG.Views.Windows.Forms.Design.DialogDesigner")]
  [DesignTimeVisible(true)]
  [ToolboxItem(typeof(WinToolboxItem))]
  public partial class ActivityBarStylesDialog : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button _okButton;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage _appearanceTab;
    private System.Windows.Forms.TabPage _textTab;
    private ActivityBarStyleCollection _styles;
    public ActivityBarStylesDialog()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      //
      // I know it looks silly but we can't build those strings with String.Empty
      // because of the Form DesignerAttribute.
      //
      Name = "";

      // A DataGrid applies a table style only when its MappingName matches the bound list's name,
      // which for a non-DataTable list is its type name, so this binds tableStyle to
      // ActivityBarStyleCollection data.
      tableStyle.MappingName = typeof(ActivityBarStyleCollection).Name;

      // Init lists of properties
      UpdateComboBoxesWithBrowsableProperties();

      // Init editors
      startBackgroundEditor.EditedType = typeof(Color);
      // Each editor only learns its value type here. Start and end shape editors take
      // BarSymbolShape, while the middle shape editor takes BarSize.
      startForegroundEditor.EditedType = typeof(Color);
      startShapeEditor.EditedType = typeof(BarSymbolShape);
      endBackgroundEditor.EditedType = typeof(Color);
      endForegroundEditor.EditedType = typeof(Color);
      endShapeEditor.EditedType = typeof(BarSymbolShape);
      middleBackgroundEditor.EditedType = typeof(Color);
      middleForegroundEditor.EditedType = typeof(Color);
      middleShapeEditor.EditedType = typeof(BarSize);
      patternForeground.EditedType = typeof(Color);
      patternBackground.EditedType= typeof(Color);
      // Hatch and gradient editors get an explicit Editor object besides their EditedType. The
      // other editors set only EditedType.
      hatchEditor.EditedType = typeof(HatchStyle);
      hatchEditor.Editor = new HatchStyleEditor();
      gradientEditor.EditedType = typeof(DialogBarFillStyle);
      gradientEditor.Editor = new GradientStyleEditor();
      leftColor.EditedType = typeof(Color);
      rightColor.EditedType = typeof(Color);

      // Fix the width of the appearance column
      dataGridAppearanceColumn.Width=100;

      ILOG.Views.Internal.Drawing.DrawUtil.XPLookForTabControl(tabControl1);

    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Child components are disposed only on an explicit Dispose, not during finalization; the
      // base form is disposed in both cases.
      if( disposing )
      {
        // components stays null unless designer code creates a container, hence the check.
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private System.Type _activityType = typeof(ILOG.Views.Gantt.Data.SimpleActivity);

    // Update both comboboxes list with browsable properties of the given type
    private void UpdateComboBoxesWithBrowsableProperties()
    {
      // Clearing first keeps repeated calls from adding each property name twice.
      comboBoxInside.Items.Clear();
      comboBoxLeft.Items.Clear();
      comboBoxRight.Items.Clear();
      comboBoxAbove.Items.Clear();
      comboBoxBelow.Items.Clear();
      // All five combo boxes receive the same names in the same order as GetBrowsableProperties
      // yields them. For example, names A and B give each box the items A, B.
      foreach (string property in GetBrowsableProperties())
      {
        comboBoxInside.Items.Add(property);
        comboBoxLeft.Items.Add(property);
        comboBoxRight.Items.Add(property);
        comboBoxAbove.Items.Add(property);
        comboBoxBelow.Items.Add(property);
      }		
    }
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox comboBoxLeft;
    private System.Windows.Forms.ComboBox comboBoxInside;
    private System.Windows.Forms.ComboBox comboBoxRight;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;

    /// <summary>
    /// Starts null.
    /// </summary>
    private ActivityBarStyle cuttedStyle = null;

    private System.Windows.Forms.BindingManagerBase bindingManager;
    private System.Windows.Forms.DataGrid dataGrid;
    private System.Windows.Forms.DataGridTableStyle tableStyle;
    private System.Windows.Forms.DataGridTextBoxColumn dataGridNameColumn;
    private ILOG.Views.Gantt.Windows.Forms.DataGridAppearanceColumn dataGridAppearanceColumn;
    private System.Windows.Forms.DataGridTextBoxColumn dataGridStyleForColumn;
    private System.Windows.Forms.DataGridTextBoxColumn dataGridStartColumn;
    private System.Windows.Forms.DataGridTextBoxColumn dataGridEndColumn;
    private System.Windows.Forms.Button buttonCut;
    private System.Windows.Forms.Button buttonPaste;
    private System.Windows.Forms.Button buttonInsert;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label15;
    private ILOG.Views.Windows.Forms.GenericValueEditor startBackgroundEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor startShapeEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor startForegroundEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor endShapeEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor endForegroundEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor endBackgroundEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor middleForegroundEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor middleBackgroundEditor;
    private ILOG.Views.Windows.Forms.GenericValueEditor middleShapeEditor;
  private System.Windows.Forms.HelpProvider helpProvider1;
    private ILOG.Views.Windows.Forms.GenericValueEditor hatchEditor;

    /// <summary>
    /// Starts false.
    /// </summary>
    private bool _refreshingRow = false;
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.TabPage _advancedTab;
    private System.Windows.Forms.RadioButton gradientButton;
    private System.Windows.Forms.RadioButton patternButton;
    private System.Windows.Forms.GroupBox groupBox1;
    private ILOG.Views.Windows.Forms.GenericValueEditor patternForeground;
    private ILOG.Views.Windows.Forms.GenericValueEditor patternBackground;
    private ILOG.Views.Windows.Forms.GenericValueEditor leftColor;
    private ILOG.Views.Windows.Forms.GenericValueEditor rightColor;
    private System.Windows.Forms.Label patternForegroundLabel;
    private System.Windows.Forms.Label patternBackgroundLabel;
    private System.Windows.Forms.Label patternStyleLabel;
    private System.Windows.Forms.Label gradientLeftColorLabel;
    private System.Windows.Forms.Label gradientRightColorLabel;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label gradientStyleLabel;
    private ILOG.Views.Windows.Forms.GenericValueEditor gradientEditor;
    private System.Windows.Forms.ComboBox comboBoxAbove;
    private System.Windows.Forms.ComboBox comboBoxBelow;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Label label20;


  }
}
