/*
 * Edits a value of any .NET type as text in a Windows Forms container control, converting between
 * value and text through the type's TypeConverter, its UITypeEditor and a static Parse(string,
 * IFormatProvider) found by reflection. Setting EditedType loads the default converter and editor;
 * OnConverterOrEditorChanged then decides whether a preview box, a drop-down or dialog button is
 * shown and lays out the child controls. Typed text travels through CommitText, CommitValue and
 * SetValue, which raises ValueChanged with a reason, while values set in code travel back through
 * GetValueAsText into the inner TextBox. Drop-down editing goes through the nested EditorService,
 * which hosts a list or editor control in a tool-window DropDownHolder and pumps messages until it
 * is hidden. Arrow keys, the mouse wheel and the up-down buttons step through the converter's
 * standard values when there are any.
 */
namespace ILOG.Views.Windows.Forms
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using System.Windows.Forms.Design;
    using System.Drawing.Drawing2D;
    using ILOG.Views.Internal.Drawing;

#pragma warning disable 1591

    [DesignerAttribute(typeof(GenericValueEditorDesigner))]
    [ToolboxItem(typeof(WinToolboxItem))]
    [DefaultEvent("ValueChanged")]
    public partial class GenericValueEditor : ContainerControl
    {
        /// <summary>
        /// Width in pixels of the value preview box. Layout reserves 5 more pixels for a gap (25 in
        /// all), and the drop-down list adds 4 to its measured text width.
        /// </summary>
        internal const int paintRectWidth = 20;

        /// <summary>
        /// Extra offset for the inner TextBox. X moves its left edge and narrows it; Y moves it
        /// down and counts twice in PreferredHeight, once for the top and once for the bottom.
        /// </summary>
        private Point _textOffset;
        private bool _showUpDownButton;
        private bool _autoSize;
        private bool _autoCompletion;
        private bool _textEditable;
        private BorderStyle _borderStyle;
        private Type _type;
        /// <summary>
        /// Converter assigned through the Converter property. When null, the Converter getter falls
        /// back to _defaultConverter, which TypeDescriptor supplies for the edited type.
        /// </summary>
        private TypeConverter _converter;
        private TypeConverter _defaultConverter;
        /// <summary>
        /// Editor assigned through the Editor property. When null, the Editor getter falls back to
        /// _defaultEditor, which TypeDescriptor supplies for the edited type.
        /// </summary>
        private System.Drawing.Design.UITypeEditor _editor;
        private System.Drawing.Design.UITypeEditor _defaultEditor;
        private string _format;
        private IFormatProvider _formatInfo;
        /// <summary>
        /// Current value: either null or an instance assignable to EditedType, as SetValue
        /// enforces. A DBNull is stored as null.
        /// </summary>
        private object _value;
        private TextBox _editControl;
        private UpDownButton _upDownButton;
        private DropDownButton _dropDownButton;
        private PaintValueBox _paintValueBox;
        /// <summary>
        /// Created on first use by the DropDownListBox property and reused for every later
        /// drop-down of standard values.
        /// </summary>
        private DropListBox _dropDownListBox;
        /// <summary>
        /// True when the editor's style is drop-down or modal, or when the converter has standard
        /// values. Set by OnConverterOrEditorChanged and read by layout and by the F4 key.
        /// </summary>
        private bool _hasDropButton;
        /// <summary>
        /// Service handed to UITypeEditor.EditValue and used to host drop-down lists. Its
        /// CloseDropDown and HideHolder are called from commit, validation and leave.
        /// </summary>
        private EditorService _editorService;
        private ITypeDescriptorContext _context;
        /// <summary>
        /// Public Parse(string, IFormatProvider) of the edited type, or null when it has none.
        /// CommitText uses it when the converter yields nothing.
        /// </summary>
        private MethodInfo _parseMethod;
        /// <summary>
        /// Pending-commit flag for the standard-value list. A selection change or the Return key
        /// sets it; cancel or commit clears it. CloseDropDown commits the list selection only while
        /// it is true.
        /// </summary>
        private bool _dropDownCommit;
        /// <summary>
        /// Cached by OnConverterOrEditorChanged from the editor's GetPaintValueSupported. Layout,
        /// drop-down width and repainting after value changes depend on it.
        /// </summary>
        internal bool _paintValueSupported;
        private bool _paintValueOnly;
        private bool _drawPaintValueRect;
        /// <summary>
        /// Keys into the inherited Events handler list. Only their object identity matters.
        /// </summary>
        private static object EVENT_VALUECHANGED = new object();
        private static object EVENT_AUTOSIZE = new object();
        private static object EVENT_AUTOCOMPLETION = new object();
        private static object EVENT_TEXTEDITABLE = new object();
        private static object EVENT_BORDERSTYLE = new object();
        private static object EVENT_TEXTALIGN = new object();
        private static object EVENT_TEXTREADONLY = new object();
        /// <summary>
        /// ValueChanged keeps its handlers in this field rather than in the Events list, because
        /// its delegate type is not EventHandler and FireEvent casts to EventHandler.
        /// </summary>
        private ValueChangedEventHandler _valueChanged;

        [DescriptionAttribute("Occurs when the Value property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event ILOG.Views.Windows.Forms.ValueChangedEventHandler
        ValueChanged
        {
            // Synchronized locks the instance for add and remove, so two threads subscribing at
            // once cannot lose a handler in the read-combine-write of the delegate field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this._valueChanged = (ILOG.Views.Windows.Forms.ValueChangedEventHandler)System.Delegate.Combine(this._valueChanged, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this._valueChanged = (ILOG.Views.Windows.Forms.ValueChangedEventHandler)System.Delegate.Remove(this._valueChanged, value);
            }

        }

        /// <summary>
        /// Chains to the constructor that takes a Type, passing string, then starts with an empty
        /// string instead of null. That value goes through SetValue and raises ValueChanged if it
        /// differs.
        /// </summary>
        public GenericValueEditor()
            : this(typeof(string))
        {
            Value = string.Empty;
        }

        /// <summary>
        /// Context passed to every converter and editor call. A new context can change standard
        /// values and edit styles, so buttons, layout and text are recomputed. While the stored
        /// context is null, every assignment, including another null, refreshes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ITypeDescriptorContext Context
        {
            get { return _context; }
            set
            {
                if (_context == null ||
                    !_context.Equals(value))
                {
                    _context = value;
                    OnConverterOrEditorChanged();
                }
            }
        }

        /// <summary>
        /// Right-to-left mirrors where the button and preview box sit, so the children are laid out
        /// again.
        /// </summary>
        protected override void OnRightToLeftChanged(System.EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            LayoutSubControls();
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// The colour lives on the inner TextBox rather than on this control. The change event is
        /// raised by hand because the base property is never set.
        /// </summary>
        [DescriptionAttribute("The foreground color.")]
        [DefaultValue(typeof(Color), "WindowText")]
        public override Color ForeColor
        {
            get { return EditControl.ForeColor; }
            set
            {
                if (ForeColor != value)
                {
                    EditControl.ForeColor = value;
                    this.OnForeColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer reset method that pairs with the DefaultValue above.
        /// </summary>
        void ResetForeColor()
        {
            this.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Stored on the inner TextBox and copied to the ClipControl around it. The default system
        /// window colour is kept as Color.Empty, so the TextBox uses its own default instead of a
        /// fixed colour.
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        [DescriptionAttribute("The background color.")]
        public override Color BackColor
        {
            get { return EditControl.BackColor; }
            set
            {
                if (BackColor != value)
                {
                    if (value == SystemColors.Window)
                    {
                        value = Color.Empty;
                    }
                    EditControl.BackColor = value;
                    // Copies the TextBox's resulting colour, not the assigned one, so the clip
                    // area around the text matches whatever the TextBox actually shows.
                    ClipControl.BackColor = EditControl.BackColor;
                    Invalidate(true);
                    this.OnBackColorChanged(EventArgs.Empty);
                }
            }
        }

        void ResetBackColor()
        {
            this.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// When on, the height is forced to PreferredHeight and the FixedHeight style stops
        /// vertical resizing. SetBoundsCore also replaces requested heights while this is on.
        /// </summary>
        [CategoryAttribute("Behavior"),
        DefaultValue(true),
        DescriptionAttribute("Indicating whether the control automatically adjusts its height to the font height.")]
        public bool AutoSize
        {
            get { return _autoSize; }
            set
            {
                if (value != _autoSize)
                {
                    _autoSize = value;
                    // Resizes first; SetBoundsCore then sees _autoSize already updated and applies
                    // PreferredHeight.
                    AdjustHeight();
                    this.SetStyle(ControlStyles.FixedHeight, value);
                    OnAutoSizeChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnAutoSizeChanged(EventArgs e)
        {
            FireEvent(EVENT_AUTOSIZE, e);
        }

        [DescriptionAttribute("Occurs when the AutoSize property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event EventHandler AutoSizeChanged
        {
            add { Events.AddHandler(EVENT_AUTOSIZE, value); }
            remove { Events.RemoveHandler(EVENT_AUTOSIZE, value); }
        }

        /// <summary>
        /// Border thickness changes both InnerClientRectangle and PreferredHeight, so the height,
        /// the child layout and the painting are all refreshed.
        /// </summary>
        [LocalizableAttribute(true),
        CategoryAttribute("Appearance"),
        DefaultValue(BorderStyle.Fixed3D),
        DescriptionAttribute("The border style of the control.")]
        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    AdjustHeight();
                    LayoutSubControls();
                    Invalidate(true);
                    OnBorderStyleChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnBorderStyleChanged(EventArgs e)
        {
            FireEvent(EVENT_BORDERSTYLE, e);
        }

        [DescriptionAttribute("Occurs when the BorderStyle property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event EventHandler BorderStyleChanged
        {
            add { Events.AddHandler(EVENT_BORDERSTYLE, value); }
            remove { Events.RemoveHandler(EVENT_BORDERSTYLE, value); }
        }

        /// <summary>
        /// Stored on the inner TextBox; the control keeps no copy.
        /// </summary>
        [CategoryAttribute("Appearance"),
        DefaultValue(HorizontalAlignment.Left),
        DescriptionAttribute("The alignment of text."),
        LocalizableAttribute(true)]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return EditControl.TextAlign;
            }
            set
            {
                if (TextAlign != value)
                {
                    EditControl.TextAlign = value;
                    OnTextAlignChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnTextAlignChanged(EventArgs e)
        {
            FireEvent(EVENT_TEXTALIGN, e);
        }

        [DescriptionAttribute("Occurs when the TextAlign property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event EventHandler TextAlignChanged
        {
            add { Events.AddHandler(EVENT_TEXTALIGN, value); }
            remove { Events.RemoveHandler(EVENT_TEXTALIGN, value); }
        }

        /// <summary>
        /// Read by EditTextChanged, which completes typed text against the converter's standard
        /// values only while this is true.
        /// </summary>
        [DescriptionAttribute("Enables auto completion when possible.")]
        [CategoryAttribute("Behavior")]
        [DefaultValue(true)]
        public bool AutoCompletion
        {
            get
            {
                return _autoCompletion;
            }
            set
            {
                if (_autoCompletion != value)
                {
                    _autoCompletion = value;
                    OnAutoCompletionChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnAutoCompletionChanged(System.EventArgs e)
        {
            FireEvent(EVENT_AUTOCOMPLETION, e);
        }

        [DescriptionAttribute("Occurs when the AutoCompletion property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event EventHandler AutoCompletionChanged
        {
            add { Events.AddHandler(EVENT_AUTOCOMPLETION, value); }
            remove { Events.RemoveHandler(EVENT_AUTOCOMPLETION, value); }
        }

        /// <summary>
        /// Read by IsTextEditable. When that returns false, OnKeyPress swallows typed characters,
        /// and pressing the preview box opens the editor instead.
        /// </summary>
        [DescriptionAttribute("Enables edition on the text box.")]
        [CategoryAttribute("Behavior")]
        [DefaultValue(true)]
        public bool TextEditable
        {
            get
            {
                return _textEditable;
            }
            set
            {
                if (_textEditable != value)
                {
                    _textEditable = value;
                    OnTextEditableChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnTextEditableChanged(System.EventArgs e)
        {
            FireEvent(EVENT_TEXTEDITABLE, e);
        }

        [DescriptionAttribute("Occurs when the TextEditable property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event EventHandler TextEditableChanged
        {
            add { Events.AddHandler(EVENT_TEXTEDITABLE, value); }
            remove { Events.RemoveHandler(EVENT_TEXTEDITABLE, value); }
        }

        /// <summary>
        /// Besides the TextBox, this disables the preview box and both buttons, and
        /// ProcessEditorKey and OnMouseWheel check it too. A read-only editor therefore cannot
        /// change its value through any of its own inputs.
        /// </summary>
        [DescriptionAttribute("Controls whether the text in the control can be changed or not.")]
        [DefaultValue(false)]
        [CategoryAttribute("Behavior")]
        public bool ReadOnly
        {
            get { return EditControl.ReadOnly; }
            set
            {
                if (this.ReadOnly != value)
                {
                    EditControl.ReadOnly = value;
                    this.PaintValueBox.Enabled = !value;
                    this.DropDownButton.Enabled = !value;
                    this.UpDownButton.Enabled = !value;
                    Invalidate(true);
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnReadOnlyChanged(EventArgs e)
        {
            FireEvent(EVENT_TEXTREADONLY, e);
        }

        [DescriptionAttribute("Occurs when the ReadOnly property is changed on the control.")]
        [CategoryAttribute("Property Changed")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(EVENT_TEXTREADONLY, value); }
            remove { Events.RemoveHandler(EVENT_TEXTREADONLY, value); }
        }

        /// <summary>
        /// Not serialized by the designer. Any change recomputes height and layout because Y feeds
        /// into PreferredHeight.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Point TextOffset
        {
            get
            {
                return _textOffset;
            }
            set
            {
                if (TextOffset != value)
                {
                    _textOffset = value;
                    AdjustHeight();
                    LayoutSubControls();
                    Invalidate(true);
                }
            }
        }

        /// <summary>
        /// The up-down button and the drop-down button share one slot. When this is true, the
        /// up-down button takes it even if a drop-down is needed.
        /// </summary>
        [CategoryAttribute("Appearance"),
        DefaultValue(false),
        DescriptionAttribute("Indicates whether the control should display an up-down button to modify the edited value.")]
        public bool ShowUpDownButton
        {
            get { return _showUpDownButton; }
            set
            {
                if (ShowUpDownButton != value)
                {
                    _showUpDownButton = value;
                    LayoutSubControls();
                    Invalidate(true);
                }
            }
        }

        /// <summary>
        /// No equality check: every assignment repaints the control and its children.
        /// </summary>
        [CategoryAttribute("Appearance"),
        DefaultValue(true),
        DescriptionAttribute("Indicates whether the control displays a frame around the area that previews the edited value.")]
        public bool PaintValueFrame
        {
            get { return _drawPaintValueRect; }
            set
            {
                _drawPaintValueRect = value;
                Invalidate(true);
            }
        }

        /// <summary>
        /// When the editor can paint values, the preview box takes the whole text area and the
        /// TextBox is hidden. The setter always relays out and repaints.
        /// </summary>
        [CategoryAttribute("Appearance"),
        DefaultValue(false),
        DescriptionAttribute("Indicates whether the control only displays the rectangle that previews the value and not the text.")]
        public bool PaintValueOnly
        {
            get { return _paintValueOnly; }
            set
            {
                _paintValueOnly = value;
                LayoutSubControls();
                Invalidate(true);
            }
        }

        /// <summary>
        /// Hidden from the designer. Assignments go through SetValue with reason Unknown, so type
        /// checking and DBNull handling apply.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                SetValue(value, ValueChangedReason.Unknown);
            }
        }

        /// <summary>
        /// Handlers receive the reason, so code setting the value, the keyboard, the mouse wheel,
        /// the buttons, editors and validation can be told apart.
        /// </summary>
        protected virtual void OnValueChanged(ValueChangedEventArgs e)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, e);
            }
        }

        /// <summary>
        /// Passes straight through to the inner TextBox selection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectionStart
        {
            set
            {
                EditControl.SelectionStart = value;
            }
            get
            {
                return EditControl.SelectionStart;
            }

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectionLength
        {
            set
            {
                EditControl.SelectionLength = value;
            }
            get
            {
                return EditControl.SelectionLength;
            }
        }

        /// <summary>
        /// The getter shows the TextBox text. The setter parses the string into a value instead of
        /// writing it. For an int editor, "007" becomes value 7 and is shown as "7". Text that
        /// cannot be parsed changes nothing.
        /// </summary>
        public override string Text
        {
            get
            {
                return EditControl.Text;
            }
            set
            {
                if (Text != value)
                {
                    CommitText(value, ValueChangedReason.Unknown);
                }
            }
        }

        /// <summary>
        /// Changing the type reloads the Parse method, default converter and default editor, and
        /// drops any explicitly set converter and editor. The current text is then re-parsed for
        /// the new type; if that fails, the value becomes null. Null throws.
        /// </summary>
        [DefaultValue(typeof(string)),
        Browsable(false)]
        public Type EditedType
        {
            get { return _type; }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (_type != value)
                {
                    _type = value;
                    Type[] paramTypes = new Type[] {
		typeof(String),
		typeof(IFormatProvider)
	    };
                    // Asserts unrestricted security and reflection permissions around the
                    // reflection and TypeDescriptor lookups, so callers higher on the stack need
                    // not hold them. RevertAssert in finally ends the assertion even if a lookup
                    // throws.
                    System.Security.PermissionSet permSet = new
                                System.Security.PermissionSet(null);
                    permSet.AddPermission(new
                    System.Security.Permissions.SecurityPermission(System.Security.Permissions.PermissionState.Unrestricted));
                    permSet.AddPermission(new
                    System.Security.Permissions.ReflectionPermission(System.Security.Permissions.PermissionState.Unrestricted));
                    permSet.Assert();
                    try
                    {
                        // The exact parameter list means a type without a public Parse(string,
                        // IFormatProvider) yields null here, and text parsing then relies on the
                        // converter alone.
                        _parseMethod = _type.GetMethod("Parse", paramTypes);
                        // Explicit overrides belonged to the previous type and are discarded, so
                        // the defaults just loaded take effect.
                        _converter = null;
                        _editor = null;
                        _defaultConverter = TypeDescriptor.GetConverter(_type);
                        _defaultEditor = (System.Drawing.Design.UITypeEditor)TypeDescriptor.GetEditor(_type, typeof(System.Drawing.Design.UITypeEditor));
                    }
                    finally
                    {
                        System.Security.CodeAccessPermission.RevertAssert();
                    }
                    // Runs before the button refresh, so the new type's converter already decides
                    // whether the current text is valid. For example, switching from string to int
                    // with text "abc" makes the converter throw, so the value is reset to null and
                    // the text is cleared.
                    if (!CommitText())
                    {
                        SetValue(null, ValueChangedReason.Unknown);
                    }
                    OnConverterOrEditorChanged();
                }
            }
        }

        [AmbientValue(null),
        Browsable(false)]
        public TypeConverter Converter
        {
            // An explicit converter wins; otherwise the default for EditedType is used.
            // AmbientValue(null) together with ShouldSerializeConverter persists only an explicit
            // one.
            get { return _converter != null ? _converter : _defaultConverter; }
            set
            {
                if (_converter != value)
                {
                    _converter = value;
                    OnConverterOrEditorChanged();
                }
            }
        }

        bool ShouldSerializeConverter()
        {
            return _converter != null;
        }

        [AmbientValue(null),
        Browsable(false)]
        public System.Drawing.Design.UITypeEditor Editor
        {
            // Same fallback rule as Converter, applied to the UITypeEditor.
            get { return _editor != null ? _editor : _defaultEditor; }
            set
            {
                if (_editor != value)
                {
                    _editor = value;
                    OnConverterOrEditorChanged();
                }
            }
        }

        bool ShouldSerializeEditor()
        {
            return _editor != null;
        }

        /// <summary>
        /// Paint support is computed first because LayoutSubControls reads it. A modal editor both
        /// shows the button and marks it as a dialog button. The text is then rendered again, since
        /// a new converter may format the value differently.
        /// </summary>
        void OnConverterOrEditorChanged()
        {
            _paintValueSupported = PaintValueSupported();
            bool needDialogButton = NeedDialogButton();
            _hasDropButton = NeedDropButton() || needDialogButton;
            DropDownButton.Visible = _hasDropButton;
            DropDownButton.IsDialog = needDialogButton;
            LayoutSubControls();
            InternalUpdateTextWithValue();
        }

        /// <summary>
        /// Passed to string.Format in GetValueAsText and to the type's Parse method. The converter
        /// path uses the current culture instead.
        /// </summary>
        [DefaultValue(null),
        Browsable(false)]
        public IFormatProvider FormatInfo
        {
            get { return _formatInfo; }
            set
            {
                if (_formatInfo == null || !_formatInfo.Equals(value))
                {
                    _formatInfo = value;
                    InternalUpdateTextWithValue();
                }
            }
        }

        /// <summary>
        /// Null is stored as empty. A non-empty format is wrapped as "{0:format}" when no explicit
        /// converter is set. For example, "N2" shows 1234.5 as "1,234.50" under an English culture.
        /// </summary>
        [CategoryAttribute("Appearance"),
        LocalizableAttribute(true),
        DescriptionAttribute("The format that specifies how text is formatted in this control."),
        DefaultValue(""),
        Browsable(true)]
        public string Format
        {
            get { return _format; }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_format == null || _format != value)
                {
                    _format = value;
                    InternalUpdateTextWithValue();
                }
            }
        }

        /// <summary>
        /// Forwards the colour change to an open drop-down holder so it repaints with the new
        /// system colours.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            if (_editorService != null)
            {
                _editorService.SystemColorsChanged();
            }
        }

        /// <summary>
        /// 100 pixels wide and exactly PreferredHeight tall, so a new control starts at the
        /// auto-sized height.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(100, PreferredHeight);
            }
        }

        protected override void OnCursorChanged(EventArgs e)
        {
            base.OnCursorChanged(e);
            EditControl.Cursor = Cursor;
        }

        protected override void ScaleCore(float dx, float dy)
        {
            base.ScaleCore(dx, dy);
            LayoutSubControls();
        }

        /// <summary>
        /// With AutoSize on, any requested height that differs from the current one is replaced by
        /// PreferredHeight, so only position and width follow the request. The children are laid
        /// out after every bounds change.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (_autoSize)
            {
                if (height != this.Height)
                {
                    height = PreferredHeight;
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
            LayoutSubControls();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustHeight();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            AdjustHeight();
            LayoutSubControls();
        }

        /// <summary>
        /// Closes any drop-down, then tries to commit the typed text with reason Validation. When
        /// the text cannot be turned into a value, validation is cancelled and focus stays in the
        /// control.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            _editorService.HideHolder();        
            if (!CommitText(ValueChangedReason.Validation))
            {
                e.Cancel = true;
            }
            base.OnValidating(e);
        }

        /// <summary>
        /// Hides an open drop-down without committing, then repaints because the appearance depends
        /// on focus.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            _editorService.HideHolder();        
            base.OnLeave(e);
            Invalidate(true);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate(true);
        }

        /// <summary>
        /// Real keyboard focus belongs to the TextBox. It is forwarded there unless paint-only mode
        /// has hidden it.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (EditControl.Visible)
            {
                EditControl.Focus();
            }
        }

        /// <summary>
        /// Focus normally sits in a child, so the control counts as focused whenever any descendant
        /// holds focus.
        /// </summary>
        public override bool Focused
        {
            get { return ContainsFocus; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Keeps the inner TextBox's enabled state in step with the control.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            EditControl.Enabled = Enabled;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            PaintBorder(pe.Graphics);
        }

        /// <summary>
        /// When the "Edit" visual style opens, the themed background is drawn over the whole client
        /// area, with a state value picked from Enabled and ReadOnly, and BorderStyle is not
        /// consulted. Without a theme, BorderStyle chooses a single line or a sunken 3D border;
        /// None draws nothing.
        /// </summary>
        void PaintBorder(Graphics g)
        {
            IntPtr theme = DrawUtil.OpenThemeData("Edit");
            if (theme != IntPtr.Zero)
            {
                DrawUtil.DrawThemeBackground(g, theme,
                    1,
                    Enabled ?
                        (ReadOnly ?
                        6 :
                        1) :
                        4,
                    ClientRectangle);
                DrawUtil.CloseThemeData(theme);
                return;
            }

            Rectangle borderRect = ClientRectangle;
            switch (_borderStyle)
            {
                case BorderStyle.FixedSingle:
                    // DrawRectangle covers Width+1 by Height+1 pixels, so the rectangle is shrunk
                    // by one to keep the right and bottom edges visible. The guards keep a zero
                    // size from going negative.
                    if (borderRect.Width > 0) borderRect.Width -= 1;
                    if (borderRect.Height > 0) borderRect.Height -= 1;
                    g.DrawRectangle(SystemPens.WindowFrame, borderRect);
                    break;

                case BorderStyle.Fixed3D:
                    ControlPaint.DrawBorder3D(g, borderRect, Border3DStyle.Sunken);
                    break;
            }
        }

        /// <summary>
        /// Only acts while AutoSize is on; otherwise the height chosen by the user or designer is
        /// kept.
        /// </summary>
        void AdjustHeight()
        {
            if (_autoSize)
            {
                Height = PreferredHeight;
            }
        }

        /// <summary>
        /// Client rectangle shrunk by BorderSize on every side. For example, 100x20 with an
        /// unthemed Fixed3D border gives (2,2,96,16).
        /// </summary>
        Rectangle InnerClientRectangle
        {
            get
            {
                Rectangle result = ClientRectangle;
                int delta = BorderSize;
                result.Inflate(-delta, -delta);
                return result;
            }
        }

        /// <summary>
        /// Border thickness in pixels. Fixed3D counts 1 when the application is themed and 2
        /// otherwise; no border counts 0.
        /// </summary>
        int BorderSize
        {
            get
            {
                switch (_borderStyle)
                {
                    case BorderStyle.FixedSingle:
                        return 1;
                    case BorderStyle.Fixed3D:
                        if (DrawUtil.IsAppThemed())
                            return 1;
                        else
                            return 2;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Font height, plus 3 and four times the system border height when there is a border, plus
        /// twice TextOffset.Y. For example, font height 13 with border height 1 and no offset gives
        /// 13 + 3 + 4 = 20.
        /// </summary>
        int PreferredHeight
        {
            get
            {
                int result = Font.Height;
                if (_borderStyle != BorderStyle.None)
                {
                    Size borderSize = SystemInformation.BorderSize;
                    result += (3 + (borderSize.Height << 2));
                }
                result += (_textOffset.Y << 1);
                return result;
            }
        }

        /// <summary>
        /// Looks up the handler chain stored under the key in the inherited Events list. The cast
        /// means only EventHandler-typed events may use it.
        /// </summary>
        void FireEvent(object key, EventArgs e)
        {
            EventHandler h = (EventHandler)Events[key];
            if (h != null)
            {
                h(this, e);
            }
        }

        TextBox EditControl
        {
            get
            {
                return _editControl;
            }
        }

        UpDownButton UpDownButton
        {
            get
            {
                return _upDownButton;
            }
        }

        DropDownButton DropDownButton
        {
            get
            {
                return _dropDownButton;
            }
        }

        internal PaintValueBox PaintValueBox
        {
            get
            {
                return _paintValueBox;
            }
        }

        /// <summary>
        /// Returns the TextBox's parent only when it is a ClipControl, else null. LayoutSubControls
        /// and the BackColor setter use it directly, so the TextBox must be parented in a
        /// ClipControl before they run.
        /// </summary>
        ClipControl ClipControl
        {
            get
            {
                return EditControl.Parent as ClipControl;
            }
        }

        private static object EVENT_PICTUREBOXCLICK = new object();
        private static object EVENT_DROPDOWNBUTTONCLICK = new object();
        private static object EVENT_UPBUTTONCLICK = new object();
        private static object EVENT_DOWNBUTTONCLICK = new object();

        [DescriptionAttribute("Occurs when the picture box of the control is clicked.")]
        [CategoryAttribute("Action")]
        public event EventHandler PictureBoxClick
        {
            add { Events.AddHandler(EVENT_PICTUREBOXCLICK, value); }
            remove { Events.RemoveHandler(EVENT_PICTUREBOXCLICK, value); }
        }

        [DescriptionAttribute("Occurs when the drop-down button of the control is clicked.")]
        [CategoryAttribute("Action")]
        public event EventHandler DropDownButtonClick
        {
            add { Events.AddHandler(EVENT_DROPDOWNBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_DROPDOWNBUTTONCLICK, value); }
        }

        [DescriptionAttribute("Occurs when the up button of the control is clicked.")]
        [CategoryAttribute("Action")]
        public event EventHandler UpButtonClick
        {
            add { Events.AddHandler(EVENT_UPBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_UPBUTTONCLICK, value); }
        }

        [DescriptionAttribute("Occurs when the down button of the control is clicked.")]
        [CategoryAttribute("Action")]
        public event EventHandler DownButtonClick
        {
            add { Events.AddHandler(EVENT_DOWNBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_DOWNBUTTONCLICK, value); }
        }


        /// <summary>
        /// Relays a click on the preview box as PictureBoxClick.
        /// </summary>
        void PictureBoxClicked(object sender, EventArgs e)
        {
            OnPictureBoxClick(e);
        }

        /// <summary>
        /// A left press focuses the control. When the text cannot be typed, the press opens the
        /// editor, because the preview is then the only way to change the value.
        /// </summary>
        void PictureBoxDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Focus();
                if (!IsTextEditable())
                {
                    DropEditor();
                }
            }
        }

        /// <summary>
        /// Steps to the previous standard value when the type has any, then raises UpButtonClick in
        /// either case, so handlers can implement stepping for other types.
        /// </summary>
        void UpButtonClicked(object sender, EventArgs e)
        {
            Focus();
            if (IsEnumerable())
            {
                SelectEnumerableValue(true, ValueChangedReason.UpDownButton);
            }
            OnUpButtonClick(e);
        }

        /// <summary>
        /// Steps to the following standard value when the type has any, then raises DownButtonClick
        /// in either case.
        /// </summary>
        void DownButtonClicked(object sender, EventArgs e)
        {
            Focus();
            if (IsEnumerable())
            {
                SelectEnumerableValue(false, ValueChangedReason.UpDownButton);
            }
            OnDownButtonClick(e);
        }

        void DropDownButtonClicked(object sender, EventArgs e)
        {
            OnDropDownButtonClick(e);
        }

        /// <summary>
        /// The drop-down opens on a left mouse press, not on click. DropEditor blocks in the
        /// drop-down's message loop until the drop-down closes.
        /// </summary>
        void DropDownButtonDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Focus();
                DropEditor();
            }
        }

        protected virtual void OnPictureBoxClick(EventArgs e)
        {
            FireEvent(EVENT_PICTUREBOXCLICK, e);
        }

        protected virtual void OnDropDownButtonClick(EventArgs e)
        {
            FireEvent(EVENT_DROPDOWNBUTTONCLICK, e);
        }

        protected virtual void OnUpButtonClick(EventArgs e)
        {
            FireEvent(EVENT_UPBUTTONCLICK, e);
        }

        protected virtual void OnDownButtonClick(EventArgs e)
        {
            FireEvent(EVENT_DOWNBUTTONCLICK, e);
        }

        /// <summary>
        /// Created on first use. Releasing the left mouse button commits the selection, and a
        /// selection change only marks a commit as pending for Return or CloseDropDown.
        /// </summary>
        DropListBox DropDownListBox
        {
            get
            {
                if (_dropDownListBox == null)
                {
                    _dropDownListBox = new DropListBox(this);
                    _dropDownListBox.MouseUp += new MouseEventHandler(OnListMouseUp);
                    _dropDownListBox.SelectedIndexChanged += new EventHandler(OnListChange);
                    _dropDownListBox.Visible = true;
                }
                return _dropDownListBox;
            }
        }

        /// <summary>
        /// Lays out the children inside the ClipControl. The preview box sits at the left (right in
        /// right-to-left); the button slot is one scrollbar width at the right (left in
        /// right-to-left); the TextBox takes the rest. For example, content width 100, scrollbar 17
        /// and preview on put the TextBox at x=25 with width 100-17-25=58.
        /// </summary>
        void LayoutSubControls()
        {

            Rectangle content = InnerClientRectangle;
            ClipControl.SetBounds(content.X, content.Y, content.Width, content.Height);
            int vsbWidth = SystemInformation.VerticalScrollBarWidth;
            // Width taken from the TextBox for the preview: 20 pixels of box plus a 5 pixel gap,
            // or nothing when painting is not supported.
            int paintRectTotalWidth = _paintValueSupported ? paintRectWidth + 5 : 0;
            content = ClipControl.ClientRectangle;
            if (_paintValueSupported)
            {
                int contWidth = paintRectWidth;
                Rectangle rcPaint = content;
                // The preview box is inset one pixel at the top and bottom.
                rcPaint.Inflate(0, -1);
                if (PaintValueOnly)
                {
                    // In paint-only mode the preview spans the full width minus a button-width
                    // slot and 2 pixels. In right-to-left it starts after that slot.
                    rcPaint.Width -= vsbWidth + 2;
                    if (this.RightToLeft == RightToLeft.Yes)
                    {
                        rcPaint.X += vsbWidth;
                    }
                    else
                    {
                        rcPaint.X++;
                    }
                }
                else
                {
                    rcPaint.X++;
                    if (this.RightToLeft == RightToLeft.Yes)
                    {
                        // Right-to-left puts the preview at the right end. For example, a content
                        // width of 100 gives x = 100 - 20 - 1 = 79.
                        rcPaint.X = rcPaint.Width - contWidth - 1;
                    }
                    rcPaint.Width = contWidth;
                }
                if (DrawUtil.IsAppThemed())
                {
                    // Under a visual style the preview shrinks one more pixel on every side.
                    rcPaint.Inflate(-1, -1);
                }
                // Clamped so a very narrow or short control never gives the preview a negative
                // size.
                _paintValueBox.SetBounds(rcPaint.X, rcPaint.Y, Math.Max(0, rcPaint.Width), Math.Max(0, rcPaint.Height));
                _paintValueBox.Visible = true;
            }
            else
            {
                _paintValueBox.Visible = false;
            }
            // Vertical nudge of the TextBox inside the clip area, chosen by border style and
            // theming.
            int topPaintRectDelta = 0;
            switch (BorderStyle)
            {
                case BorderStyle.Fixed3D:
                    topPaintRectDelta = DrawUtil.IsAppThemed() ? 2 : 1;
                    break;
                case BorderStyle.FixedSingle:
                    topPaintRectDelta = 2;
                    break;
                default:
                    topPaintRectDelta = 0;
                    break;
            }
            if (_hasDropButton || _showUpDownButton)
            {
                // Drop down button || Up down button 
                Control button = _showUpDownButton ? (Control)_upDownButton : _dropDownButton;
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    button.SetBounds(content.X, content.Y, vsbWidth, content.Height);
                    // Right-to-left puts the button at the left, so the TextBox starts after it.
                    // Its width subtracts the button, the preview and TextOffset.X.
                    EditControl.SetBounds(vsbWidth + content.X, content.Y + topPaintRectDelta + _textOffset.Y,
                                     Math.Max(0, content.Width - vsbWidth - paintRectTotalWidth - _textOffset.X),
                                     Math.Max(0, content.Height - _textOffset.Y));
                }
                else
                {
                    button.SetBounds(content.Right - vsbWidth, content.Y, vsbWidth, content.Height);
                    EditControl.SetBounds(content.X + paintRectTotalWidth + _textOffset.X, content.Y + topPaintRectDelta + _textOffset.Y,
                                Math.Max(0, content.Width - vsbWidth - paintRectTotalWidth - _textOffset.X),
                                Math.Max(0, content.Height - _textOffset.Y));
                }

                // Only one of the two buttons is ever visible; the up-down button takes
                // precedence.
                _upDownButton.Visible = _showUpDownButton;
                _dropDownButton.Visible = !_showUpDownButton;
            }
            else
            {
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    EditControl.SetBounds(content.X, content.Y + topPaintRectDelta + _textOffset.Y,
                                     Math.Max(0, content.Width - paintRectTotalWidth - _textOffset.X),
                                     Math.Max(0, content.Height - _textOffset.Y));
                }
                else
                {
                    EditControl.SetBounds(content.X + paintRectTotalWidth + _textOffset.X, content.Y + topPaintRectDelta + _textOffset.Y,
                                     Math.Max(0, content.Width - paintRectTotalWidth - _textOffset.X),
                                     Math.Max(0, content.Height - _textOffset.Y));
                }

                _upDownButton.Visible = false;
                _dropDownButton.Visible = false;
            }
            // The TextBox is hidden only when paint-only mode is on and the editor can actually
            // paint values; otherwise the text stays visible.
            EditControl.Visible = !PaintValueOnly || !_paintValueSupported;
        }

        /// <summary>
        /// True only when there is a converter, it supports standard values for the current
        /// context, and its list of standard values is not empty.
        /// </summary>
        bool IsEnumerable()
        {
            TypeConverter conv = Converter;
            if (conv == null ||
                !conv.GetStandardValuesSupported(_context) ||
                conv.GetStandardValues(_context).Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A drop-down is needed for a drop-down style editor, or for any type with standard values
        /// even without an editor.
        /// </summary>
        bool NeedDropButton()
        {
            System.Drawing.Design.UITypeEditor editor = Editor;
            return (editor != null && editor.GetEditStyle() == System.Drawing.Design.UITypeEditorEditStyle.DropDown) || IsEnumerable();
        }

        bool PaintValueSupported()
        {
            System.Drawing.Design.UITypeEditor editor = Editor;
            return editor != null && editor.GetPaintValueSupported();
        }

        bool NeedDialogButton()
        {
            System.Drawing.Design.UITypeEditor editor = Editor;
            return editor != null && editor.GetEditStyle() == System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Tries in order: null gives "", a string is returned as is, then an explicit converter,
        /// then string.Format when FormatInfo or Format is set or the value is IFormattable, then
        /// the default converter. Any exception falls back to ToString. For example, int 42 with no
        /// format gives "{0}" and "42".
        /// </summary>
        internal string GetValueAsText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is string)
            {
                return (string)value;
            }
            try
            {
                if (_converter != null &&
                    _converter.CanConvertTo(_context, typeof(System.String)))
                {
                    return _converter.ConvertToString(_context, value);
                }
                else if (_formatInfo != null ||
                    _format.Length != 0 ||
                    value is IFormattable)
                {
                    string format = (_format.Length != 0) ? "{0:" + _format + "}" : "{0}";
                    return string.Format(_formatInfo, format, new object[] { value });
                }
                else
                {
                    TypeConverter conv = Converter;
                    if (conv != null &&
                        conv.CanConvertTo(_context, typeof(System.String)))
                    {
                        return conv.ConvertToString(_context, value);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when no branch produced text or a conversion threw; value is never null
            // here.
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Copies the converter's standard values into an array, or returns null when they are not
        /// supported. Its callers check IsEnumerable first, so they always get a non-empty array.
        /// </summary>
        object[] GetPropertyValueList()
        {
            object[] result = null;
            TypeConverter conv = Converter;
            if (conv.GetStandardValuesSupported(_context))
            {
                ICollection col = conv.GetStandardValues(_context);
                result = new object[col.Count];
                col.CopyTo(result, 0);
            }
            return result;
        }

        /// <summary>
        /// Without a usable editor, a type with standard values gets a sized list in the drop-down
        /// holder. Otherwise the editor's EditValue runs with the editor service and its result is
        /// committed. Either path blocks until the drop-down or dialog ends.
        /// </summary>
        protected virtual void DropEditor()
        {
            object oldValue = _value;
            System.Drawing.Design.UITypeEditor editor = Editor;
            if (editor == null || editor.GetEditStyle() == System.Drawing.Design.UITypeEditorEditStyle.None)
            {
                if (IsEnumerable())
                {
                    object[] propValueList = GetPropertyValueList();
                    DropDownListBox.Items.Clear();
                    using (Graphics g = CreateGraphics())
                    {
                        int width = 0;
                        Font font = DropDownListBox.Font;
                        foreach (object v in propValueList)
                        {
                            // Skips duplicate standard values, so each value appears in the list
                            // once.
                            if (!DropDownListBox.Items.Contains(v))
                            {
                                string valueText = GetValueAsText(v);
                                if (!this.PaintValueOnly)
                                {
                                    // Text width is measured only when text is shown. In
                                    // paint-only mode the width comes from the preview allowance
                                    // and the control's own width.
                                    width = (int)Math.Max(width, g.MeasureString(valueText, font).Width);
                                }
                                DropDownListBox.Items.Add(v);
                            }
                        }
                        if (_paintValueSupported)
                        {
                            width += (paintRectWidth + 4);
                        }
                        Rectangle bounds = Bounds;
                        // Selecting the current value can raise SelectedIndexChanged, which marks
                        // a commit as pending. The flag is cleared afterwards so an untouched list
                        // does not commit on close.
                        DropDownListBox.SelectedItem = _value;
                        // At least one line plus 2 pixels and at most 200 pixels. For example,
                        // font height 13 and a preferred height of 400 give 200.
                        DropDownListBox.Height = (int)Math.Max(font.GetHeight() + 2, Math.Min(200, DropDownListBox.PreferredHeight));
                        // The list is never narrower than the control itself.
                        DropDownListBox.Width = Math.Max(width, bounds.Width);
                        _dropDownCommit = false;
                        _editorService.DropDownControl(DropDownListBox);
                    }
                }
            }
            else
            {
                bool mustReportError = false;
                object newValue = oldValue;
                try
                {
                    // The editor may call DropDownControl or ShowDialog on the service. When it
                    // returns, the result is committed even if it equals the old value; SetValue
                    // then only resynchronises the text.
                    newValue = editor.EditValue(_editorService, oldValue);
                }
                catch (Exception)
                {
                    mustReportError = true;
                }
                // An exception from the editor leaves the value unchanged and is not reported.
                if (!mustReportError)
                {
                    CommitValue(newValue, ValueChangedReason.UITypeEditor);
                }
            }
        }

        /// <summary>
        /// A selection change alone does not commit; it marks the selection to be committed when
        /// the drop-down is validated or closed.
        /// </summary>
        void OnListChange(object sender, EventArgs e)
        {
            _dropDownCommit = true;
        }

        /// <summary>
        /// Selects all text so the next keystroke replaces it.
        /// </summary>
        void SelectEdit()
        {
            EditControl.SelectAll();
        }

        /// <summary>
        /// Implements the Windows Forms editor service for UITypeEditors. GetService hands out this
        /// object only for IWindowsFormsEditorService. Drop-downs run in one reused DropDownHolder
        /// form, and DropDownControl blocks until that form is hidden.
        /// </summary>
        class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            GenericValueEditor editor;

            public EditorService(GenericValueEditor editor)
            {
                this.editor = editor;
            }

            public GenericValueEditor Editor
            {
                get { return editor; }
            }

            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IWindowsFormsEditorService))
                {
                    return this;
                }
                return null;
            }

            DropDownHolder _dropDownHolder;
            bool _closingDropDown;

            public void SystemColorsChanged()
            {
                if (_dropDownHolder != null)
                {
                    _dropDownHolder.SystemColorChanged();
                }
            }

            /// <summary>
            /// Places the holder under the editor, right-aligned with it (left-aligned in
            /// right-to-left), clamped to the working area of the screen under the mouse. It opens
            /// above when it would run past the bottom. For example, a 200 pixel holder under a
            /// control ending at x=1100 on a 1024 pixel area lands at x=824.
            /// </summary>
            public virtual void DropDownControl(Control ctl)
            {
                if (_dropDownHolder == null)
                {
                    _dropDownHolder = new DropDownHolder(this);
                }

                ctl.RightToLeft = editor.RightToLeft;
                // The holder is hidden while the component is swapped and resized, and shown only
                // once its final bounds are set.
                _dropDownHolder.Visible = false;
                _dropDownHolder.SetComponent(ctl);
                Rectangle bounds = editor.Bounds;
                Size tableSize = _dropDownHolder.Size;
                // Bounds are in the parent's coordinates, so the parent's origin is converted to
                // screen coordinates and the editor's position is added to it.
                Point screen = editor.Parent.PointToScreen(new Point(0, 0));
                Rectangle workingArea = ILOG.Views.Internal.UnsafeNativeMethods.GetWorkingArea(Control.MousePosition);
                if (editor.RightToLeft == RightToLeft.No)
                {
                    screen.X = Math.Min(workingArea.X + workingArea.Width - tableSize.Width,
                        Math.Max(workingArea.X, screen.X + bounds.X + bounds.Width - tableSize.Width));
                }
                else
                {
                    screen.X = Math.Min(workingArea.X + workingArea.Width - tableSize.Width,
                        Math.Max(workingArea.X, screen.X + bounds.X));
                }
                screen.Y = screen.Y + bounds.Y;
                // Opens above the control when the holder plus the text height, starting at the
                // control's top, would pass the bottom of the working area.
                if ((workingArea.Y + workingArea.Height) < (tableSize.Height + screen.Y + editor.EditControl.Height))
                {
                    screen.Y = screen.Y - tableSize.Height;
                }
                else
                {
                    screen.Y = screen.Y + bounds.Height + 1;
                }
                _dropDownHolder.SetBounds(screen.X, screen.Y, tableSize.Width, tableSize.Height);
                _dropDownHolder.Visible = true;
                _dropDownHolder.FocusComponent();
                editor.SelectEdit();
                // Returns only after the holder is hidden by CloseDropDown, HideHolder, or a
                // cancel from Escape or deactivation.
                _dropDownHolder.DoModalLoop();
            }

            /// <summary>
            /// Hides the holder without committing or moving focus. The modal loop sees it
            /// invisible and ends.
            /// </summary>
            public void HideHolder()
            {
                if (_dropDownHolder != null &&
                    _dropDownHolder.Visible)
                    _dropDownHolder.Visible = false;
            }
        
            /// <summary>
            /// CloseDropDown can re-enter itself: CommitList calls CommitValue, which calls
            /// CloseDropDown. The flag makes the inner call return at once. A pending list
            /// selection is committed only when the holder is showing the editor's own list.
            /// </summary>
            public virtual void CloseDropDown()
            {
                if (_closingDropDown)
                {
                    return;
                }
                try
                {
                    _closingDropDown = true;
                    if ((_dropDownHolder != null) &&
                        _dropDownHolder.Visible)
                    {
                        if (_dropDownHolder.Component == editor.DropDownListBox &&
                            editor._dropDownCommit)
                        {
                            editor.CommitList();
                        }
                        // The component is detached before hiding, so the next drop-down starts
                        // with an empty holder.
                        _dropDownHolder.SetComponent(null);
                        _dropDownHolder.Visible = false;
                        if (editor.EditControl.Visible)
                        {
                            editor.EditControl.Focus();
                        }
                    }
                }
                finally
                {
                    _closingDropDown = false;
                }
            }

            /// <summary>
            /// The dialog is owned by the editor control and copies its right-to-left setting.
            /// </summary>
            public virtual DialogResult ShowDialog(Form dialog)
            {
                dialog.RightToLeft = editor.RightToLeft;
                return dialog.ShowDialog(editor);
            }

            /// <summary>
            /// Clears the pending commit, then hides the holder, so nothing is committed and focus
            /// is not moved.
            /// </summary>
            public void CancelEditing()
            {
                editor._dropDownCommit = false;
                HideHolder();
            }

            /// <summary>
            /// Marks the selection as pending, then closes, so CloseDropDown commits the list
            /// selection.
            /// </summary>
            public void ValidateEditing()
            {
                editor._dropDownCommit = true;
                CloseDropDown();
            }
        }


        /// <summary>
        /// Tool-window form hosting one drop-down control, sized 2 pixels larger than that control
        /// in each direction. Return commits, Escape cancels, and losing activation or closing
        /// cancels. DoModalLoop keeps the caller waiting while the form is visible.
        /// </summary>
        class DropDownHolder : Form
        {

            private Control currentControl;
            private EditorService service;


            public DropDownHolder(EditorService service)
            {
                StartPosition = FormStartPosition.Manual;
                currentControl = null;
                ShowInTaskbar = false;
                this.ControlBox = false;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                Text = "";
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                Visible = false;
                this.service = service;
            }

            internal void SystemColorChanged()
            {
                OnSystemColorsChanged(EventArgs.Empty);
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Only unmodified Return and Escape are taken over; combinations with Alt, Control
                // or Shift go to the base handling.
                if ((keyData & (Keys.Alt | Keys.Control | Keys.Shift)) == 0)
                {
                    Keys code = keyData & Keys.KeyCode;
                    if (code == Keys.Return)
                    {
                        service.ValidateEditing();
                        return true;
                    }
                    if (code == Keys.Escape)
                    {
                        service.CancelEditing();
                        return true;
                    }
                }
                return base.ProcessDialogKey(keyData);
            }

            /// <summary>
            /// A left press on the holder's own surface, outside the hosted control, commits and
            /// closes.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs me)
            {
                if (me.Button == MouseButtons.Left)
                {
                    service.ValidateEditing();
                }
                base.OnMouseDown(me);
            }

            protected override void OnClosed(EventArgs e)
            {
                if (Visible) service.CancelEditing();
                base.OnClosed(e);
            }

            /// <summary>
            /// Clicking anywhere else deactivates the holder, which cancels without committing and
            /// ends the modal loop.
            /// </summary>
            protected override void OnDeactivate(EventArgs e)
            {
                if (Visible) service.CancelEditing();
                base.OnDeactivate(e);
            }

            public virtual Control Component
            {
                get
                {
                    return currentControl;
                }
            }

            /// <summary>
            /// Removes the previous control and adds the new one at the origin, sizing the form 2
            /// pixels larger. The form is enabled only while it hosts a control.
            /// </summary>
            public virtual void SetComponent(Control ctl)
            {
                if (currentControl != null)
                {
                    Controls.Remove(currentControl);
                    currentControl = null;
                }
                if (ctl != null)
                {
                    Controls.Add(ctl);
                    Size ctlSize = new Size(2 + ctl.Width, 2 + ctl.Height);
                    Size = ctlSize;
                    ctl.Location = new Point(0, 0);
                    ctl.Visible = true;
                    currentControl = ctl;
                    currentControl.Resize += new EventHandler(OnCurrentControlResize);
                }
 
                Enabled = currentControl != null;
            }

            /// <summary>
            /// Follows the hosted control's new size. Without right-to-left it moves left by the
            /// growth to keep the right edge in place; for example, growing from 102 to 152 pixels
            /// moves Left by -50.
            /// </summary>
            void OnCurrentControlResize(object o, EventArgs e)
            {
                if (currentControl != null)
                {
                    int oldWidth = this.Width;
                    Size ctlSize = new Size(2 + currentControl.Width, 2 + currentControl.Height);
                    Size = ctlSize;
                    if (currentControl.RightToLeft == RightToLeft.No)
                    {
                        Left -= (this.Width - oldWidth);
                    }
                }
            }

            /// <summary>
            /// The hosted control gets the requested size minus 2, and the form then takes the size
            /// the control actually accepted plus 2, so the control's own size rules win. A ListBox
            /// that ends up 0 pixels high gets one item height.
            /// </summary>
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                if (currentControl != null)
                {
                    currentControl.SetBounds(0, 0, width - 2, height - 2);
                    width = currentControl.Width;
                    height = currentControl.Height;
                    if (height == 0)
                    {
                        if (currentControl is ListBox)
                        {
                            height = ((ListBox)currentControl).ItemHeight;
                            currentControl.Height = height;
                        }
                    }
                    width += 2;
                    height += 2;
                }
                base.SetBoundsCore(x, y, width, height, specified);
            }

            /// <summary>
            /// Pumps pending messages, then waits up to 250 ms for new input, so the loop does not
            /// spin while the holder is visible.
            /// </summary>
            public void DoModalLoop()
            {
                while (this.Visible)
                {
                    Application.DoEvents();
                    ILOG.Views.Internal.UnsafeNativeMethods.MsgWaitForMultipleObjects(
                        1,
                        IntPtr.Zero,
                        true,
                        250,
                        0xff); // QS_ALLINPUT
                }
            }

            public virtual void FocusComponent()
            {
                if ((currentControl != null) &&
                    Visible)
                {
                    currentControl.Focus();
                }
            }
        }

        /// <summary>
        /// The "next" direction moves toward index 0 and the other toward the end, stopping at
        /// either end. A value missing from the list picks the last or the first entry. For
        /// example, [A,B,C] with B gives A or C; with A and "next", nothing happens.
        /// </summary>
        void SelectEnumerableValue(bool next, ValueChangedReason reason)
        {
            if (!IsEnumerable())
                return;

            object[] propValueList = GetPropertyValueList();
            int indexMax = (next ? propValueList.Length - 1 : 0);
            int indexToSelect = indexMax;

            for (int i = 0; i < propValueList.Length; ++i)
            {
                if (propValueList[i].Equals(_value))
                {
                    if (next)
                    {
                        if (i == 0)
                            return;
                        indexToSelect = i - 1;
                    }
                    else
                    {
                        if (i == (propValueList.Length - 1))
                            return;
                        indexToSelect = i + 1;
                    }
                    break;
                }
            }
            // Commits with the given reason, then selects all the text so typing replaces the
            // stepped value.
            CommitValue(propValueList[indexToSelect], reason);
            
            SelectEdit();
        }

        /// <summary>
        /// The wheel steps only while the control is focused, not read-only, and no modifier key is
        /// held; with a modifier it returns before the base handler runs. A positive delta acts
        /// like the up direction.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (Control.ModifierKeys != Keys.None)
            {
                return;
            }
            if (Focused && !this.ReadOnly)
            {
                if (IsEnumerable())
                {
                    SelectEnumerableValue(e.Delta > 0, ValueChangedReason.MouseWheel);
                }
                else if (this.ShowUpDownButton)
                {
                    if (e.Delta > 0)
                    {
                        OnUpButtonClick(e);
                    }
                    else
                    {
                        OnDownButtonClick(e);
                    }
                }
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Key downs from the inner TextBox are forwarded here by EditKeyDown, so editor keys are
        /// handled before the base raises KeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs ke)
        {
            if (ProcessEditorKey(ke.KeyData))
            {
                ke.Handled = true;
            }
            base.OnKeyDown(ke);
        }

        /// <summary>
        /// Turns DBNull into null and rejects values not assignable to EditedType; for example, a
        /// long for an int editor throws InvalidCastException. An equal value only resynchronises
        /// the text, with no event. A new value is stored, shown, previewed and reported through
        /// ValueChanged.
        /// </summary>
        void SetValue(object value, ValueChangedReason reason)
        {
            if (value != null)
            {
                if (Convert.IsDBNull(value))
                {
                    value = null;
                }
            }
            if (value != null)
            {
                if (!EditedType.IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("GenericValueEditor.Value : Bad value type.");
                }
            }
            // Also covers reference equality, including null on both sides. Rewriting the text
            // here normalises it, so typing "05" into an int editor holding 5 turns the text back
            // to "5".
            if (_value == value ||
                ((_value != null) &&
                value != null &&
                _value.Equals(value))
                )
            {
                InternalUpdateTextWithValue();
                return;
            }
            _value = value;
            if (InternalUpdateTextWithValue())
            {
                // The caret moves to the start only when the shown text actually changed.
                EditControl.SelectionStart = 0;
                EditControl.SelectionLength = 0;
            }
            if (_paintValueSupported)
            {
                Invalidate(true);
            }
            OnValueChanged(new ValueChangedEventArgs(reason));
        }

        /// <summary>
        /// Closes any drop-down, then sets the value. If a list commit is pending, CloseDropDown
        /// commits it first and this value then replaces it. Any exception, including a bad type or
        /// a throwing ValueChanged handler, makes it return false.
        /// </summary>
        bool CommitValue(object value, ValueChangedReason reason)
        {
            try
            {
                _editorService.CloseDropDown();
                SetValue(value, reason);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void UpdateTextWithValue()
        {
            InternalUpdateTextWithValue();
        }

        /// <summary>
        /// Returns true only when the TextBox text actually changed. A converter returning null
        /// clears the text.
        /// </summary>
        bool InternalUpdateTextWithValue()
        {
            string newText = GetValueAsText(_value);
            if (newText == null)
            {
                EditControl.Text = string.Empty;
                return false;
            }
            else if (EditControl.Text != newText)
            {
                EditControl.Text = newText;
                return true;
            }
            return false;
        }

        public bool CommitText()
        {
            return CommitText(ValueChangedReason.Unknown);
        }

        /// <summary>
        /// Virtual hook for subclasses. It commits whatever the TextBox currently shows.
        /// </summary>
        protected virtual bool CommitText(ValueChangedReason reason)
        {
            if (!CommitText(EditControl.Text, reason))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The converter parses with the current culture first; Parse with FormatInfo runs only
        /// when the converter yields null or cannot read strings. A converter exception skips Parse
        /// as well. A null result means failure, and the value is left unchanged.
        /// </summary>
        bool CommitText(string text, ValueChangedReason reason)
        {
            Object newValue = null;

            try
            {
                if (Converter != null && Converter.CanConvertFrom(_context, typeof(System.String)))
                {
                    newValue = Converter.ConvertFromString(_context, System.Globalization.CultureInfo.CurrentCulture, text);
                }

                // Last resort, try to call the edited type's Parse() method if it has one.
                if ((newValue == null) && _parseMethod != null)
                {
                    newValue = _parseMethod.Invoke(null, new object[] { text, _formatInfo });
                }
            }
            catch (Exception)
            {
            }

            if (newValue == null)
            {
                return false;
            }

            return CommitValue(newValue, reason);
        }

        /// <summary>
        /// The pending flag is cleared before committing, because CommitValue calls CloseDropDown,
        /// which would otherwise commit the same selection a second time.
        /// </summary>
        void CommitList()
        {
            object v = DropDownListBox.SelectedItem;
            _dropDownCommit = false;
            if (v != null)
            {
                CommitValue(v, ValueChangedReason.UITypeEditor);
            }
        }

        /// <summary>
        /// Releasing the left button over the list commits the selected item and closes the
        /// drop-down.
        /// </summary>
        void OnListMouseUp(object sender, MouseEventArgs me)
        {
            if (me.Button == MouseButtons.Left)
            {
                CommitList();
            }
        }

        /// <summary>
        /// Text cannot be typed when TextEditable is off, when paint-only mode hides the text, or
        /// when the converter cannot parse strings.
        /// </summary>
        internal bool IsTextEditable()
        {
            if (!TextEditable ||
                (_paintValueOnly && _paintValueSupported))
            {
                return false;
            }
            TypeConverter conv = Converter;
            if (conv == null ||
                !conv.CanConvertFrom(_context, typeof(string)))
            {
                return false;
            }
            return true;
        }

        void EditTextValidating(object sender, CancelEventArgs e)
        {
        }

        void EditTextValidated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Relays TextChanged first. Completion runs only right after a character key and clears
        /// that flag before changing the text, so the TextChanged raised by its own edit does not
        /// complete again. The first standard value whose text starts with the typed text, ignoring
        /// case, replaces it; the added tail stays selected. For example, "gr" with Red and Green
        /// becomes "Green" with "een" selected.
        /// </summary>
        void EditTextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
            if (_autoCompletion && _editingText && IsTextEditable())
            {
                _editingText = false;
                TypeConverter conv = Converter;
                if (conv != null && conv.GetStandardValuesSupported(_context))
                {
                    string s = Text.ToUpper();
                    if (s.Length == 0)
                    {
                        return; // completion not needed !
                    }
                    TypeConverter.StandardValuesCollection col = conv.GetStandardValues(_context);
                    foreach (object obj in col)
                    {
                        string value = conv.ConvertToString(_context, obj);
                        if (value.ToUpper().StartsWith(s))
                        {
                            EditControl.Text = value;
                            EditControl.Select(s.Length, EditControl.Text.Length - s.Length);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set by a key press and cleared on key up. It marks the next TextChanged as coming from
        /// typing.
        /// </summary>
        bool _editingText = false;

        /// <summary>
        /// Escape and Backspace do not count as typing, so deleting a completed tail does not bring
        /// the completion back.
        /// </summary>
        void EditKeyPress(object sender, KeyPressEventArgs ke)
        {
            _editingText = (ke.KeyChar != (char)27 &&
                ke.KeyChar != '\x8'
                );
            OnKeyPress(ke);
        }

        void EditKeyDown(object sender, KeyEventArgs ke)
        {
            OnKeyDown(ke);
        }

        void EditKeyUp(object sender, KeyEventArgs ke)
        {
            OnKeyUp(ke);
            _editingText = false;
        }

        void EditTextLostFocus(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        void EditTextGotFocus(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// F4 or Alt+Down opens the editor when there is a drop button, and the key is consumed
        /// either way. Up and Down step standard values, or raise the up-down events when that
        /// button is shown. Nothing is consumed while ReadOnly is set.
        /// </summary>
        bool ProcessEditorKey(Keys keyData)
        {
            if (!this.ReadOnly)
            {
                bool alt = (keyData & Keys.Alt) != 0;
                Keys code = keyData & Keys.KeyCode;
                if (keyData == Keys.F4 || (alt && code == Keys.Down)) // F4 = 115	DropDown key
                {
                    if (_hasDropButton)
                    {
                        DropEditor();
                    }
                    return true;
                }
                else if (!alt)
                {
                    if (code == Keys.Down || code == Keys.Up)
                    {
                        if (this.IsEnumerable())
                        {
                            SelectEnumerableValue(code != Keys.Down, ValueChangedReason.ArrowKeys);
                            return true;
                        }
                        else if (this.ShowUpDownButton) 
                        {
                            if (code == Keys.Up)
                            {
                                OnUpButtonClick(EventArgs.Empty);
                            }
                            else
                            {
                                OnDownButtonClick(EventArgs.Empty);
                            }
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Delete is treated as an input key, so it reaches the control instead of the dialog-key
        /// handling.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Delete)
                return true;
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Editor keys are checked before the base dialog handling, so a key the editor consumes
        /// never moves focus.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return ProcessEditorKey(keyData) || base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Key presses from the TextBox are forwarded here, so marking them handled stops the
        /// character from reaching the text when it cannot be typed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs ke)
        {
            if (!IsTextEditable())
            {
                ke.Handled = true;
            }
            base.OnKeyPress(ke);
        }
    }

#pragma warning restore 1591

}
