// Stand-in for the missing part of ILOG's GenericValueEditor (ILOG.Views/src/Windows/Forms/GenericValueEditor.cs): the
// constructor that takes the edited type, which the parameterless constructor calls. It builds the
// editor's parts (text box, spin buttons, drop-down button, paint box, editor service) that the
// other half lays out and handles, wires their events to its handlers, and sets the edited type.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ILOG.Views.Windows.Forms
{
  public partial class GenericValueEditor
  {
    public GenericValueEditor(Type type)
    {
      _borderStyle = BorderStyle.Fixed3D;
      _textEditable = true;
      _autoCompletion = true;
      _editorService = new EditorService(this);

      _editControl = new TextBox();
      _editControl.BorderStyle = BorderStyle.None;
      _editControl.Validating += new CancelEventHandler(EditTextValidating);
      _editControl.Validated += new EventHandler(EditTextValidated);
      _editControl.TextChanged += new EventHandler(EditTextChanged);
      _editControl.LostFocus += new EventHandler(EditTextLostFocus);
      _editControl.GotFocus += new EventHandler(EditTextGotFocus);

      _upDownButton = new UpDownButton();
      _upDownButton.Visible = false;
      _upDownButton.UpButtonClick += new EventHandler(UpButtonClicked);
      _upDownButton.DownButtonClick += new EventHandler(DownButtonClicked);

      _dropDownButton = new DropDownButton(this);
      _dropDownButton.Visible = false;
      _dropDownButton.Click += new EventHandler(DropDownButtonClicked);
      _dropDownButton.MouseDown += new MouseEventHandler(DropDownButtonDown);

      _paintValueBox = new PaintValueBox(this);
      _paintValueBox.Visible = false;
      _paintValueBox.Click += new EventHandler(PictureBoxClicked);
      _paintValueBox.MouseDown += new MouseEventHandler(PictureBoxDown);

      Controls.AddRange(new Control[] { _editControl, _upDownButton, _dropDownButton, _paintValueBox });
      EditedType = type;
    }
  }

  /// <summary>
  /// Stand-in: a GenericValueEditor for TimeSpan values whose spin buttons add or take away
  /// Increment.
  /// </summary>
  public class TimeSpanUpDown : GenericValueEditor
  {
    private TimeSpan _increment = TimeSpan.FromDays(1);

    public TimeSpanUpDown() : base(typeof(TimeSpan))
    {
      Value = TimeSpan.Zero;
      ShowUpDownButton = true;
    }

    [Category("Behavior"), Description("The amount added or taken away by the spin buttons.")]
    public TimeSpan Increment
    {
      get { return _increment; }
      set { _increment = value; }
    }

    protected override void OnUpButtonClick(EventArgs e)
    {
      Value = CurrentTimeSpan() + _increment;
      base.OnUpButtonClick(e);
    }

    protected override void OnDownButtonClick(EventArgs e)
    {
      Value = CurrentTimeSpan() - _increment;
      base.OnDownButtonClick(e);
    }

    private TimeSpan CurrentTimeSpan()
    {
      return (Value is TimeSpan) ? (TimeSpan)Value : TimeSpan.Zero;
    }
  }
}
