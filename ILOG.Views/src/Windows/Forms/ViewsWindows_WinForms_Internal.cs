/*
 * Supplies the child controls that a GenericValueEditor is built from: a clip area that paints the
 * disabled or read-only background and a focus frame, a spin control whose two halves repeat
 * clicks while held, a box and a drop-down list that draw values through the editor's
 * Editor.PaintValue, and a drop-down button. Each control keeps a reference to its editor and
 * reads its state (Enabled, ReadOnly, PaintValueOnly, PaintValueFrame, colors, Value) only while
 * painting. Because nothing is cached, a change to that state shows only after the control is
 * invalidated. Drawing first asks DrawUtil for a visual-styles theme handle and falls back to
 * ControlPaint when it gets IntPtr.Zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ILOG.Views.Internal.Collections;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Windows.Forms {
class ClipControl : ContainerControl
{
	GenericValueEditor _editor;

	internal ClipControl(GenericValueEditor editor)
	{
		_editor = editor;
	}

	/// <summary>
	/// The grey fill is painted before base.OnPaint so that Paint handlers draw on top of it. The
	/// PaintValueBox turns off Selectable, so when only the painted value is shown, the frame drawn
	/// here is the visible focus cue.
	/// </summary>
	protected override void OnPaint(PaintEventArgs pe)
	{
		if (!_editor.Enabled || _editor.ReadOnly) {
			pe.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
		}
		if (_editor.PaintValueOnly && _editor.PaintValueBox.Visible &&
		    _editor.ContainsFocus) {
			Rectangle r = _editor.PaintValueBox.Bounds;
			// Grows the box by one pixel on every side so the dotted frame sits just outside the
			// painted value; for example, bounds (10,2,20,16) become (9,1,22,18).
			r.Inflate(1, 1);
			ControlPaint.DrawFocusRectangle(pe.Graphics, r,
					_editor.ForeColor, _editor.BackColor);
		}
		base.OnPaint(pe);
	}

} // class ClipControl


class UpDownButton : Control
{
	/// <summary>
	/// A non-selectable arrow button. It records hover and press state to choose how it is drawn,
	/// and while the left mouse button is held it runs a timer that raises Click again and again.
	/// </summary>
	class InternalButton : Button
	{
		bool          _up      = false;
		bool          _hot     = false;
		bool          _pressed = false;
		Timer         _timer   = null;
		/// <summary>
		/// The current repeat delay in milliseconds. StartTimer resets it to 500 on every press,
		/// and each tick shortens it.
		/// </summary>
		int           _timerInterval = 500;

		internal InternalButton(bool up) {
			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
					ControlStyles.DoubleBuffer, true);
			this.BackColor = SystemColors.Control;
			this.ForeColor = SystemColors.ControlText;
			this.TabStop = false;
			this.IsDefault = false;
			_up = up;
		}

		/// <summary>
		/// Stops and disposes the timer and clears the field, so the next StartTimer creates a
		/// fresh timer. It does nothing when no timer exists.
		/// </summary>
		void StopTimer() {
			if (_timer != null) {
				_timer.Stop();
				_timer.Dispose();
				_timer = null;
			}
		}

		void StartTimer() {
			// The timer is created on the first press; its Tick handler is attached only once, at
			// creation.
			if (_timer == null) {
				_timer = new Timer();
				_timer.Tick += new EventHandler(TimerHandler);
			}
			_timerInterval = 500;
			_timer.Interval = _timerInterval;
			_timer.Start();
		}

		/// <summary>
		/// Each tick while the button is still pressed raises one extra Click and then cuts the
		/// delay to 70% using integer division: 500, 350, 245, 171, 119, 83, 58, 40, 28, 19, 13, 9,
		/// 6, 4, 2, 1. After that, 1*7/10 gives 0, which is clamped back to 1, so the repeat speed
		/// tops out.
		/// </summary>
		void TimerHandler(object sender, EventArgs e) {
			// A tick that arrives after the press has ended stops the timer instead of clicking.
			if (!_pressed) {
				StopTimer();
				return;
			}
			OnClick(EventArgs.Empty);
			_timerInterval *= 7;
			_timerInterval /= 10;
			if (_timerInterval < 1) {
				_timerInterval = 1;
			}
			_timer.Interval = _timerInterval;
		}

		protected override void OnMouseLeave(EventArgs arg) {
			base.OnMouseLeave(arg);
			_hot = false;
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs arg) {
			base.OnMouseEnter(arg);
			_hot = true;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs arg) {
			base.OnMouseDown(arg);
			if (arg.Button == MouseButtons.Left) {
				_pressed = true;
				Invalidate();
				StartTimer();
			}
		}

		protected override void OnMouseUp(MouseEventArgs arg) {
			base.OnMouseUp(arg);
			if (arg.Button == MouseButtons.Left) {
				// The timer is stopped before _pressed is cleared, so no tick can fire in between
				// and click once more.
				StopTimer();
				_pressed = false;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs pe) {
			// The theme handle is opened and closed on every paint. The state argument is chosen
			// by priority: disabled first, then pressed, then hot, then the default state.
			IntPtr themeData = DrawUtil.OpenThemeData("Spin");
			if (themeData != IntPtr.Zero) {
				DrawUtil.DrawThemeBackground(pe.Graphics, themeData,
						_up ? 1 : 2,
						Enabled ? (_pressed ? 3 : (_hot ? 2 : 1)) : 4,
						ClientRectangle);
				DrawUtil.CloseThemeData(themeData);
				return;
			}
			// Without a theme, the classic scroll arrow is drawn. Hover state is ignored on this
			// path and only pressed, normal or inactive is shown.
			ControlPaint.DrawScrollButton(pe.Graphics, ClientRectangle,
					_up ? ScrollButton.Up : ScrollButton.Down,
					Enabled ? (_pressed ? ButtonState.Pushed : ButtonState.Normal) : ButtonState.Inactive);
		}
	} // class InternalButton

	/// <summary>
	/// The two halves of the spin control. Their Click events are forwarded as this control's
	/// UpButtonClick and DownButtonClick events.
	/// </summary>
	Button _upButton;
	Button _downButton;
	EventHandler _upButtonClick = null;
	EventHandler _downButtonClick = null;

	internal UpDownButton() {
		this.SetStyle(ControlStyles.Selectable, false);

		_upButton = new InternalButton(true);
		_upButton.Click += new EventHandler(UpButtonClicked);
		_downButton = new InternalButton(false);
		_downButton.Click += new EventHandler(DownButtonClicked);
		// The buttons are added and placed inside SuspendLayout/ResumeLayout, so the initial
		// layout is done in one pass.
		SuspendLayout();
		Controls.AddRange(new Control[] { _upButton, _downButton });
		LayoutSubControls();
		ResumeLayout(true);
		TabStop = false;
	}

	void UpButtonClicked(object sender, EventArgs e) {
		OnUpButtonClick();
	}

	void DownButtonClicked(object sender, EventArgs e) {
		OnDownButtonClick();
	}

	/// <summary>
	/// Raises UpButtonClick with this control, not the inner button, as the sender; it does nothing
	/// when there are no subscribers.
	/// </summary>
	void OnUpButtonClick() {
		if (_upButtonClick != null) {
			_upButtonClick(this, EventArgs.Empty);
		}
	}

	void OnDownButtonClick() {
		if (_downButtonClick != null) {
			_downButtonClick(this, EventArgs.Empty);
		}
	}

	public event System.EventHandler UpButtonClick
	{
		add {
			_upButtonClick += value;
		}

		remove {
			_upButtonClick -= value;
		}
	}

	public event System.EventHandler DownButtonClick
	{
		add {
			_downButtonClick += value;
		}

		remove {
			_downButtonClick -= value;
		}
	}

	/// <summary>
	/// The buttons are laid out again once the handle exists and after every bounds change, so they
	/// always split the current client area.
	/// </summary>
	protected override void OnHandleCreated(EventArgs e) {
		base.OnHandleCreated(e);
		LayoutSubControls();
	}

	protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
		base.SetBoundsCore(x, y, width, height, specified);
		LayoutSubControls();
	}

	/// <summary>
	/// Splits the client area into two stacked halves, and any odd pixel goes to the lower button.
	/// For example, with a height of 21 the up button gets Y..Y+10 (height 10) and the down button
	/// starts at Y+10 with height 11.
	/// </summary>
	void LayoutSubControls() {
		Rectangle ca = ClientRectangle;
		_upButton.SetBounds(ca.X, ca.Y, ca.Width, ca.Height / 2);
		_downButton.SetBounds(ca.X,
				ca.Y + ca.Height / 2,
				ca.Width,
				ca.Height -  ca.Height / 2);
	}
} // class UpDownButton


/// <summary>
/// A non-selectable button whose face shows the editor's current Value, drawn by the editor's
/// Editor.PaintValue over the editor's BackColor.
/// </summary>
class PaintValueBox : Button
{
	GenericValueEditor  _editor;

	internal PaintValueBox(GenericValueEditor editor) {
	   this.SetStyle(ControlStyles.Selectable, false);
	   _editor = editor;
	}

	protected override void OnPaint(PaintEventArgs pe)
	{
		Rectangle r = ClientRectangle;
		using (Brush bgBrush = new SolidBrush(_editor.BackColor)) {
			pe.Graphics.FillRectangle(bgBrush, r);
		}
		_editor.Editor.PaintValue(_editor.Value, pe.Graphics, r);
		// DrawRectangle covers width+1 by height+1 pixels, so the frame uses Width-1 and Height-1
		// to stay inside the client area.
		if (_editor.PaintValueFrame) {
			pe.Graphics.DrawRectangle(SystemPens.WindowText, r.X, r.Y, r.Width - 1,
					r.Height - 1);
		}
	}
} // class PaintValueBox

/// <summary>
/// A non-selectable button that looks either like a combo-box arrow or, when IsDialog is set, like
/// a push button with three dots. It tracks hover and press state to choose how it is drawn.
/// </summary>
class DropDownButton : Button
{
	GenericValueEditor _editor;
	bool dialog  = false;
	bool hot     = false;
	bool pressed = false;

	public DropDownButton(GenericValueEditor editor)
	{
		_editor = editor;
		this.SetStyle(ControlStyles.Selectable, false);
		BackColor = SystemColors.Control;
		ForeColor = SystemColors.ControlText;
		TabStop = false;
		IsDefault = false;
	}

	// Toogles pseodo button to simple button
	public bool IsDialog {
		get {
			return dialog;
		}
		set {
			dialog = value;
			Invalidate();
		}
	}

	protected override void OnMouseEnter(EventArgs arg)
	{
		base.OnMouseEnter(arg);
		hot = true;
		Invalidate();
	}

	protected override void OnMouseLeave(EventArgs arg)
	{
		base.OnMouseLeave(arg);
		hot = false;
		Invalidate();
	}

	protected override void OnMouseDown(MouseEventArgs arg)
	{
		if (arg.Button == MouseButtons.Left) {
			pressed = true;
			Invalidate();
		}
		base.OnMouseDown(arg);
	}

	/// <summary>
	/// Invalidate(true) repaints the editor together with its children, so drawing that depends on
	/// focus, such as ClipControl's focus frame, is updated when focus moves.
	/// </summary>
	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		_editor.Invalidate(true);
	}

	protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		_editor.Invalidate(true);
	}

	protected override void OnMouseUp(MouseEventArgs arg)
	{
		base.OnMouseUp(arg);
		if (arg.Button == MouseButtons.Left) {
			pressed = false;
			Invalidate();
		}
	}

	protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
	{
		base.SetBoundsCore(x, y, width, height, specified);
	}

	protected override void OnPaint(PaintEventArgs pe)
	{
		Graphics g   = pe.Graphics;
		Rectangle ca = ClientRectangle;
		// The theme class and the dot glyph both depend on dialog; the state is chosen by the same
		// priority as the spin buttons: disabled, pressed, hot, default.
		IntPtr theme = DrawUtil.OpenThemeData(dialog ? "Button" : "Combobox");
		if (theme != IntPtr.Zero) {
			DrawUtil.DrawThemeBackground(g, theme,
					1,
					Enabled ? (pressed ? 3 : (hot ? 2 : 1)) : 4,
					ca);
			if (dialog) {
				// Draws three 2x2 dots four pixels apart near the bottom edge, starting five
				// pixels left of centre. For example, with a width of 16 and X at 0, cx is 3 and
				// the dots sit at x = 3, 7 and 11.
				int cx = ca.X + ca.Width / 2 - 5;
				int cy = ca.Bottom - 5;
				using (Brush b = new SolidBrush(Enabled ? SystemColors.ControlText : SystemColors.GrayText)) {
					g.FillRectangle(b, cx, cy, 2, 2);
					g.FillRectangle(b, cx + 4, cy, 2, 2);
					g.FillRectangle(b, cx + 8, cy, 2, 2);
				}
			}
			DrawUtil.CloseThemeData(theme);
		} else {
			if (dialog) {
				// On the classic path the standard Button face is painted first and the dots are
				// drawn over it.
				base.OnPaint(pe);
				int cx = ca.X + ca.Width / 2 - 5;
				int cy = ca.Bottom - 5;
				using (Brush b = new SolidBrush(Enabled ? SystemColors.ControlText : SystemColors.GrayText)) {
					g.FillRectangle(b, cx, cy, 2, 2);
					g.FillRectangle(b, cx + 4, cy, 2, 2);
					g.FillRectangle(b, cx + 8, cy, 2, 2);
				}
			} else {
				// Without a theme, the classic combo arrow shows only inactive, pushed or normal;
				// hover is not shown.
				ControlPaint.DrawComboButton(g, ClientRectangle,
						!Enabled ? ButtonState.Inactive : pressed ? ButtonState.Pushed : ButtonState.Normal);
			}
		}
	}
} // class DropDownButton


/// <summary>
/// The list shown in the editor's drop-down. It has no window border and draws each item as a
/// painted value, as text, or as both, following the editor's settings.
/// </summary>
class DropListBox : ListBox
{
	const int WS_BORDER        = 0x00800000;
	const int WS_EX_CLIENTEDGE = 0x00000200;

	private GenericValueEditor _editor;

	public DropListBox(GenericValueEditor control)
	{
		// IntegralHeight is turned off so the list can take any height, not only a whole number of
		// rows.
		IntegralHeight = false;
		_editor = control;
		// OwnerDrawVariable makes the list call OnMeasureItem for each item, which adds the extra
		// pixel used for the frame.
		DrawMode = DrawMode.OwnerDrawVariable;
	}

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
		// The background is drawn first, so even an index outside the item range leaves a cleared
		// row.
		e.DrawBackground();
		if (e.Index < 0 || e.Index >= Items.Count) return;
		bool rightToLeft = RightToLeft == RightToLeft.Yes;
		object item = Items[e.Index];
		Rectangle nameRectangle = e.Bounds;
		if (_editor._paintValueSupported) {
			Pen borderPen = new Pen(ForeColor);
			try {
				Rectangle paintValueRectangle = e.Bounds;
				// One pixel is taken off the height so that a frame drawn with DrawRectangle,
				// which spans height+1, stays inside the row.
				paintValueRectangle.Height -= 1;
				// In paint-only mode the value fills the row less a small margin (X+2, Width-5).
				// Otherwise it is a 20-pixel swatch, and the text area gives up 22 pixels: taken
				// from the left, or from the right when the layout is right-to-left.
				if (_editor.PaintValueOnly) {
					paintValueRectangle.X += 2;
					paintValueRectangle.Width -= 5;
				} else {
					paintValueRectangle.Width  = 20;
					if (!rightToLeft){
						paintValueRectangle.X += 2;
						nameRectangle.X += 22;
						nameRectangle.Width -= 22;
					} else {
						// In right-to-left layout the swatch sits against the right edge; for a
						// row 120 wide it starts at 120-2-20 = 98.
						paintValueRectangle.X = nameRectangle.Width - 2 - paintValueRectangle.Width;
						nameRectangle.Width -= 22;
					}
				}
				_editor.Editor.PaintValue(item, e.Graphics, paintValueRectangle);
				if (_editor.PaintValueFrame){
					e.Graphics.DrawRectangle(borderPen, paintValueRectangle);
				}
			} finally {
				borderPen.Dispose();
			}
		}
		// Text is drawn unless only the painted value is wanted and the editor can paint it. When
		// painting is not supported, text is the only output.
		if(!_editor.PaintValueOnly || !_editor._paintValueSupported){
			Brush brush = new SolidBrush(e.ForeColor);
			StringFormat format = new StringFormat();
			if(rightToLeft) {
				format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			}
			try {
				e.Graphics.DrawString(_editor.GetValueAsText(item),
						Font,
						brush,
						nameRectangle,
						format);
			} finally {
				brush.Dispose();
				format.Dispose();
			}
		}
	}

	protected override void OnMeasureItem(MeasureItemEventArgs e)
	{
		// Adds one pixel to each row's default height, making up for the pixel taken off the
		// swatch in OnDrawItem.
		e.ItemHeight += 1;
	}

	/// <summary>
	/// Removes the plain border and the sunken client-edge styles from the window, so the list
	/// draws no frame of its own.
	/// </summary>
	protected override CreateParams CreateParams
	{
		get {
			CreateParams cp = base.CreateParams;
			cp.Style   &= ~WS_BORDER;
			cp.ExStyle &= ~WS_EX_CLIENTEDGE;
			return cp;
		}
	}
} // class DropListBox

}
