// Stand-in for the designer part of the ILOG Gantt ActivityBarStylesDialog (the partial source
// holds the dialog's fields and handlers but not its InitializeComponent). Written from the two
// files of the class: it creates every control they declare, lays them out plainly on the three
// tabs (appearance grid, text, advanced fill), and wires the handlers that ActivityBarStylesDialog.StyleEditing.cs
// holds. OK and Cancel close the dialog with their result.
using System;
using System.Drawing;
using System.Windows.Forms;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class ActivityBarStylesDialog
  {

    private void InitializeComponent()
    {
      this._okButton = new System.Windows.Forms.Button();
      this._cancelButton = new System.Windows.Forms.Button();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this._appearanceTab = new System.Windows.Forms.TabPage();
      this._textTab = new System.Windows.Forms.TabPage();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.comboBoxLeft = new System.Windows.Forms.ComboBox();
      this.comboBoxInside = new System.Windows.Forms.ComboBox();
      this.comboBoxRight = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.dataGrid = new System.Windows.Forms.DataGrid();
      this.tableStyle = new System.Windows.Forms.DataGridTableStyle();
      this.dataGridNameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dataGridAppearanceColumn = new ILOG.Views.Gantt.Windows.Forms.DataGridAppearanceColumn();
      this.dataGridStyleForColumn = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dataGridStartColumn = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dataGridEndColumn = new System.Windows.Forms.DataGridTextBoxColumn();
      this.buttonCut = new System.Windows.Forms.Button();
      this.buttonPaste = new System.Windows.Forms.Button();
      this.buttonInsert = new System.Windows.Forms.Button();
      this.label7 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.startBackgroundEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.startShapeEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.startForegroundEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.endShapeEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.endForegroundEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.endBackgroundEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.middleForegroundEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.middleBackgroundEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.middleShapeEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.hatchEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this._advancedTab = new System.Windows.Forms.TabPage();
      this.gradientButton = new System.Windows.Forms.RadioButton();
      this.patternButton = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.patternForeground = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.patternBackground = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.leftColor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.rightColor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.patternForegroundLabel = new System.Windows.Forms.Label();
      this.patternBackgroundLabel = new System.Windows.Forms.Label();
      this.patternStyleLabel = new System.Windows.Forms.Label();
      this.gradientLeftColorLabel = new System.Windows.Forms.Label();
      this.gradientRightColorLabel = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.gradientStyleLabel = new System.Windows.Forms.Label();
      this.gradientEditor = new ILOG.Views.Windows.Forms.GenericValueEditor();
      this.comboBoxAbove = new System.Windows.Forms.ComboBox();
      this.comboBoxBelow = new System.Windows.Forms.ComboBox();
      this.label19 = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();

      this.SuspendLayout();
      this.ClientSize = new Size(640, 480);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Activity Bar Styles";

      // The grid of styles, bound to the edited collection by Styles.
      this.dataGridNameColumn.MappingName = "Name";
      this.dataGridNameColumn.HeaderText = "Name";
      this.dataGridAppearanceColumn.MappingName = "Bar";
      this.dataGridAppearanceColumn.HeaderText = "Appearance";
      this.dataGridStyleForColumn.MappingName = "StyleFor";
      this.dataGridStyleForColumn.HeaderText = "Style For";
      this.dataGridStartColumn.MappingName = "FromProperty";
      this.dataGridStartColumn.HeaderText = "Start";
      this.dataGridEndColumn.MappingName = "ToProperty";
      this.dataGridEndColumn.HeaderText = "End";
      this.tableStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
        this.dataGridNameColumn, this.dataGridAppearanceColumn, this.dataGridStyleForColumn,
        this.dataGridStartColumn, this.dataGridEndColumn });
      this.dataGrid.TableStyles.Add(this.tableStyle);
      this.tableStyle.DataGrid = this.dataGrid;
      this.dataGrid.SetBounds(8, 8, 600, 200);

      this.buttonCut.Text = "Cut";
      this.buttonPaste.Text = "Paste";
      this.buttonInsert.Text = "Insert";
      this.buttonCut.SetBounds(8, 216, 75, 23);
      this.buttonPaste.SetBounds(88, 216, 75, 23);
      this.buttonInsert.SetBounds(168, 216, 75, 23);
      this.buttonPaste.Enabled = false;
      this.buttonCut.Click += new EventHandler(this.buttonCut_Click);
      this.buttonPaste.Click += new EventHandler(this.buttonPaste_Click);
      this.buttonInsert.Click += new EventHandler(this.buttonInsert_Click);

      this._appearanceTab.Text = "Appearance";
      this._textTab.Text = "Text";
      this._advancedTab.Text = "Advanced";
      this._appearanceTab.Controls.AddRange(new Control[] { this.dataGrid, this.buttonCut, this.buttonPaste, this.buttonInsert });
      int y = 248;
      AddRow(this._appearanceTab, this.label1, "Start background", this.startBackgroundEditor, ref y);
      AddRow(this._appearanceTab, this.label2, "Start foreground", this.startForegroundEditor, ref y);
      AddRow(this._appearanceTab, this.label3, "Start shape", this.startShapeEditor, ref y);
      y = 248;
      AddRow(this._appearanceTab, this.label4, "End background", this.endBackgroundEditor, ref y, 216);
      AddRow(this._appearanceTab, this.label5, "End foreground", this.endForegroundEditor, ref y, 216);
      AddRow(this._appearanceTab, this.label6, "End shape", this.endShapeEditor, ref y, 216);
      y = 248;
      AddRow(this._appearanceTab, this.label7, "Bar background", this.middleBackgroundEditor, ref y, 424);
      AddRow(this._appearanceTab, this.label8, "Bar foreground", this.middleForegroundEditor, ref y, 424);
      AddRow(this._appearanceTab, this.label9, "Bar size", this.middleShapeEditor, ref y, 424);

      y = 8;
      AddRow(this._textTab, this.label10, "Inside", this.comboBoxInside, ref y);
      AddRow(this._textTab, this.label11, "Left", this.comboBoxLeft, ref y);
      AddRow(this._textTab, this.label12, "Right", this.comboBoxRight, ref y);
      AddRow(this._textTab, this.label19, "Above", this.comboBoxAbove, ref y);
      AddRow(this._textTab, this.label20, "Below", this.comboBoxBelow, ref y);
      foreach (ComboBox box in new ComboBox[] { this.comboBoxInside, this.comboBoxLeft, this.comboBoxRight, this.comboBoxAbove, this.comboBoxBelow })
        box.Validating += new System.ComponentModel.CancelEventHandler(this.comboBox_Validating);

      this.groupBox1.Text = "Fill";
      this.groupBox1.SetBounds(8, 8, 600, 300);
      this.patternButton.Text = "Pattern";
      this.gradientButton.Text = "Gradient";
      this.patternButton.SetBounds(8, 16, 100, 20);
      this.gradientButton.SetBounds(300, 16, 100, 20);
      this.groupBox1.Controls.AddRange(new Control[] { this.patternButton, this.gradientButton });
      y = 44;
      AddRow(this.groupBox1, this.patternForegroundLabel, "Foreground", this.patternForeground, ref y);
      AddRow(this.groupBox1, this.patternBackgroundLabel, "Background", this.patternBackground, ref y);
      AddRow(this.groupBox1, this.patternStyleLabel, "Style", this.hatchEditor, ref y);
      y = 44;
      AddRow(this.groupBox1, this.gradientLeftColorLabel, "Left color", this.leftColor, ref y, 300);
      AddRow(this.groupBox1, this.gradientRightColorLabel, "Right color", this.rightColor, ref y, 300);
      AddRow(this.groupBox1, this.gradientStyleLabel, "Style", this.gradientEditor, ref y, 300);
      this._advancedTab.Controls.Add(this.groupBox1);
      this.patternButton.CheckedChanged += new EventHandler(this.patternButton_CheckedChanged);
      this.gradientButton.CheckedChanged += new EventHandler(this.gradientButton_CheckedChanged);

      this.startBackgroundEditor.ValueChanged += new ValueChangedEventHandler(this.startBackgroundEditor_ValueChanged);
      this.startForegroundEditor.ValueChanged += new ValueChangedEventHandler(this.startForegroundEditor_ValueChanged);
      this.startShapeEditor.ValueChanged += new ValueChangedEventHandler(this.startShapeEditor_ValueChanged);
      this.endShapeEditor.ValueChanged += new ValueChangedEventHandler(this.endShapeEditor_ValueChanged);
      this.endBackgroundEditor.ValueChanged += new ValueChangedEventHandler(this.endBackgroundEditor_ValueChanged);
      this.endForegroundEditor.ValueChanged += new ValueChangedEventHandler(this.endForegroundEditor_ValueChanged);
      this.middleBackgroundEditor.ValueChanged += new ValueChangedEventHandler(this.middleBackgroundEditor_ValueChanged);
      this.middleForegroundEditor.ValueChanged += new ValueChangedEventHandler(this.middleForegroundEditor_ValueChanged);
      this.middleShapeEditor.ValueChanged += new ValueChangedEventHandler(this.middleShapeEditor_ValueChanged);
      this.hatchEditor.ValueChanged += new ValueChangedEventHandler(this.hatchEditor_ValueChanged);
      this.rightColor.ValueChanged += new ValueChangedEventHandler(this.rightColor_ValueChanged);
      this.leftColor.ValueChanged += new ValueChangedEventHandler(this.leftColor_ValueChanged);
      this.patternBackground.ValueChanged += new ValueChangedEventHandler(this.patternBackground_ValueChanged);
      this.patternForeground.ValueChanged += new ValueChangedEventHandler(this.patternForeground_ValueChanged);
      this.gradientEditor.ValueChanged += new ValueChangedEventHandler(this.gradientEditor_ValueChanged);

      this.tabControl1.SetBounds(8, 8, 624, 432);
      this.tabControl1.TabPages.AddRange(new TabPage[] { this._appearanceTab, this._textTab, this._advancedTab });
      this._okButton.Text = "OK";
      this._okButton.DialogResult = DialogResult.OK;
      this._okButton.SetBounds(476, 448, 75, 23);
      this._cancelButton.Text = "Cancel";
      this._cancelButton.DialogResult = DialogResult.Cancel;
      this._cancelButton.SetBounds(557, 448, 75, 23);
      this.AcceptButton = this._okButton;
      this.CancelButton = this._cancelButton;
      this.Controls.AddRange(new Control[] { this.tabControl1, this._okButton, this._cancelButton });
      this.Load += new EventHandler(this.ActivityBarStylesDialog_Load);
      this.ResumeLayout(false);
    }

    private static void AddRow(Control parent, Label label, string text, Control editor, ref int y, int x = 8)
    {
      label.Text = text;
      label.SetBounds(x, y + 3, 100, 20);
      editor.SetBounds(x + 104, y, 96, 22);
      parent.Controls.Add(label);
      parent.Controls.Add(editor);
      y += 28;
    }
  }
}
