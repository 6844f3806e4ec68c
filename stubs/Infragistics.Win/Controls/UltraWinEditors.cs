// Stand-in for the absent Infragistics.Win.UltraWinEditors controls (text, combo, check, date and
// numeric editors), written from the callers in this repository. Each derives from the nearest
// Windows Forms control, so the dialogs built on them show and take input; the extra settings the
// callers make are kept, and appearances set on them are applied as colours and fonts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	public enum DropDownStyle { Default = 0, DropDown, DropDownList }
	public enum DropDownListAlignment { Default = 0, Left, Right, Centered }

	/// <summary>Stand-in: applies an appearance's colours and font to a Windows Forms control.</summary>
	internal static class AppearanceApplier
	{
		internal static void Apply(Control control, AppearanceBase appearance)
		{
			if (control == null || appearance == null)
				return;
			if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				control.BackColor = appearance.BackColor;
			if (appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				control.ForeColor = appearance.ForeColor;
			Font f = appearance.CreateFont(control.Font);
			if (f != null)
				control.Font = f;
		}
	}

	/// <summary>Stand-in: holds a control's appearance and re-applies it when it changes.</summary>
	internal sealed class ControlAppearance
	{
		private readonly Control control;
		private AppearanceHolder holder;

		internal ControlAppearance(Control control) { this.control = control; }

		internal AppearanceBase Appearance
		{
			get
			{
				this.EnsureHolder();
				return this.holder.Appearance;
			}
			set
			{
				this.EnsureHolder();
				this.holder.Appearance = value;
				AppearanceApplier.Apply(this.control, value);
			}
		}

		internal bool HasAppearance { get { return this.holder != null && this.holder.HasAppearance; } }

		private void EnsureHolder()
		{
			if (this.holder != null)
				return;
			this.holder = new AppearanceHolder();
			this.holder.SubObjectPropChanged += delegate { AppearanceApplier.Apply(this.control, this.holder.RootAppearance); };
		}
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	public enum InvalidTextBehavior { Default = 0, Revert, RetainValue, DisplayErrorMessage }
	public enum EditCheckStyle { Default = 0, Check, Button, Custom, RadioButton }
	public enum NumericType { Integer = 0, Double, Decimal }

	/// <summary>Stand-in: the base of the text editors: a Windows Forms text box with the editor settings.</summary>
	public abstract class TextEditorControlBase : TextBox, ISupportInitialize
	{
		private ControlAppearance appearance;
		private EditorWithText editor;

		protected TextEditorControlBase() { this.appearance = new ControlAppearance(this); }

		/// <summary>Layout waits while the designer code sets the editor up.</summary>
		void ISupportInitialize.BeginInit() { this.SuspendLayout(); }
		void ISupportInitialize.EndInit() { this.ResumeLayout(); }

		public AppearanceBase Appearance { get { return this.appearance.Appearance; } set { this.appearance.Appearance = value; } }
		public bool HasAppearance { get { return this.appearance.HasAppearance; } }
		public bool AlwaysInEditMode { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }

		/// <summary>The spell checker that checks this editor's text.</summary>
		public Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellChecker { get; set; }
		public bool ShowOverflowIndicator { get; set; }
		public new UIElementBorderStyle BorderStyle
		{
			get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Default; }
			set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
		}

		/// <summary>The control is in edit mode while it has the focus.</summary>
		public bool IsInEditMode { get { return this.Focused || this.AlwaysInEditMode; } }

		/// <summary>The control's editor: it is in edit mode while the control is, and spell checking checks the control's text box.</summary>
		public EditorWithText Editor
		{
			get
			{
				if (this.editor == null)
					this.editor = new ControlEditor(this);
				return this.editor;
			}
		}

		/// <summary>Stand-in: the editor of a text editor control.</summary>
		private sealed class ControlEditor : EditorWithText
		{
			private readonly TextEditorControlBase control;

			internal ControlEditor(TextEditorControlBase control) { this.control = control; }

			public override bool IsInEditMode { get { return this.control.IsInEditMode; } }
			public override bool SupportsSpellChecking { get { return true; } }
			public override bool SupportsSelectableText { get { return true; } }
			public override object GetSpellCheckTarget() { return this.control; }
			public override TextBox TextBox { get { return this.control; } }
			public override object Value { get { return this.control.Text; } set { this.control.Text = value == null ? string.Empty : value.ToString(); } }
			public override bool Focused { get { return this.control.Focused; } }
			public override bool Focus() { return this.control.Focus(); }
		}

		public ScrollBars Scrollbars { get { return this.ScrollBars; } set { this.ScrollBars = value; } }

		public bool Activate() { return this.Focus(); }
	}

	/// <summary>Stand-in: a text editor.</summary>
	public class UltraTextEditor : TextEditorControlBase
	{
		public bool Nullable { get; set; } = true;
		public string NullText { get; set; }
		public object Value { get { return this.Text; } set { this.Text = value == null ? string.Empty : value.ToString(); } }
	}

	/// <summary>Stand-in: a combo editor whose items are value list items (data value and text).</summary>
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private ControlAppearance appearance;
		private ValueList valueList = new ValueList();
		private bool syncing;

		public UltraComboEditor()
		{
			this.appearance = new ControlAppearance(this);
			this.valueList.ValueListItems.ListChanged += new EventHandler(this.OnItemsChanged);
		}

		/// <summary>The items; the drop-down list shows their display texts.</summary>
		public new ValueListItemsCollection Items { get { return this.valueList.ValueListItems; } }

		public ValueList ValueList { get { return this.valueList; } }

		/// <summary>Layout waits while the designer code sets the editor up.</summary>
		void ISupportInitialize.BeginInit() { this.SuspendLayout(); }
		void ISupportInitialize.EndInit() { this.ResumeLayout(); }

		private void OnItemsChanged(object sender, EventArgs e)
		{
			object selected = base.SelectedItem;
			this.syncing = true;
			try
			{
				base.Items.Clear();
				foreach (ValueListItem item in this.valueList.ValueListItems)
					base.Items.Add(item);
				if (selected != null && base.Items.Contains(selected))
					base.SelectedItem = selected;
			}
			finally
			{
				this.syncing = false;
			}
		}

		public new ValueListItem SelectedItem
		{
			get { return base.SelectedItem as ValueListItem; }
			set { base.SelectedItem = value; }
		}

		/// <summary>The selected item's data value; the text when no item is selected.</summary>
		public object Value
		{
			get
			{
				ValueListItem item = this.SelectedItem;
				return item != null ? item.DataValue : (this.Text.Length == 0 ? null : this.Text);
			}
			set
			{
				ValueListItem item = this.valueList.FindByDataValue(value);
				if (item != null)
					this.SelectedItem = item;
				else if (value == null)
					this.SelectedIndex = -1;
				else
					this.Text = value.ToString();
			}
		}

		public new DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public AppearanceBase Appearance { get { return this.appearance.Appearance; } set { this.appearance.Appearance = value; } }
		public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
		public bool AlwaysInEditMode { get; set; }
		public bool ReadOnly { get; set; }
		public ImageList ImageList { get; set; }
		public int DropDownListWidth { get { return this.DropDownWidth; } set { if (value > 0) this.DropDownWidth = value; } }
		public bool IsInEditMode { get { return this.Focused || this.AlwaysInEditMode; } }

		public event EventHandler SelectionChanged;
		public event EventHandler ValueChanged;
		public event EventHandler AfterCloseUp;
		public event CancelEventHandler BeforeDropDown;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (this.syncing)
				return;
			EventHandler h = this.SelectionChanged;
			if (h != null)
				h(this, EventArgs.Empty);
			this.OnValueChanged(EventArgs.Empty);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!this.syncing && this.SelectedIndex < 0)
				this.OnValueChanged(EventArgs.Empty);
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler h = this.ValueChanged;
			if (h != null)
				h(this, e);
		}

		protected override void OnDropDown(EventArgs e)
		{
			CancelEventHandler h = this.BeforeDropDown;
			if (h != null)
				h(this, new CancelEventArgs());
			base.OnDropDown(e);
		}

		protected override void OnDropDownClosed(EventArgs e)
		{
			base.OnDropDownClosed(e);
			this.OnAfterCloseUp(e);
		}

		protected virtual void OnAfterCloseUp(EventArgs args)
		{
			EventHandler h = this.AfterCloseUp;
			if (h != null)
				h(this, args);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.ReadOnly)
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}

	/// <summary>Stand-in: a check box editor.</summary>
	public class UltraCheckEditor : CheckBox
	{
		private ControlAppearance appearance;

		public UltraCheckEditor() { this.appearance = new ControlAppearance(this); }

		/// <summary>The editor's appearance (colours and font are applied).</summary>
		public new AppearanceBase Appearance { get { return this.appearance.Appearance; } set { this.appearance.Appearance = value; } }
		public EditCheckStyle Style { get; set; }
		public bool UseMnemonics { get { return this.UseMnemonic; } set { this.UseMnemonic = value; } }
		public object Value { get { return this.Checked; } set { this.Checked = value is bool && (bool)value; } }
	}

	/// <summary>Stand-in: a date editor, on the Windows Forms date picker.</summary>
	public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
	{
		private string formatString;

		public UltraDateTimeEditor() { }

		/// <summary>Layout waits while the designer code sets the editor up.</summary>
		void ISupportInitialize.BeginInit() { this.SuspendLayout(); }
		void ISupportInitialize.EndInit() { this.ResumeLayout(); }

		/// <summary>The date shown.</summary>
		public DateTime DateTime { get { return base.Value; } set { base.Value = Clamp(value); } }

		/// <summary>The date as an object (a DateTime).</summary>
		public new object Value
		{
			get { return base.Value; }
			set { if (value is DateTime) base.Value = Clamp((DateTime)value); }
		}

		private DateTime Clamp(DateTime d)
		{
			if (d < this.MinDate) return this.MinDate;
			if (d > this.MaxDate) return this.MaxDate;
			return d;
		}

		/// <summary>A custom display format (DateTime format string).</summary>
		public string FormatString
		{
			get { return this.formatString; }
			set
			{
				this.formatString = value;
				if (string.IsNullOrEmpty(value))
					this.Format = DateTimePickerFormat.Short;
				else
				{
					this.Format = DateTimePickerFormat.Custom;
					this.CustomFormat = value;
				}
			}
		}

		public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
		public DropDownListAlignment DropDownCalendarAlignment { get; set; }
		public InvalidTextBehavior InvalidTextBehavior { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public AppearanceBase Appearance { get; set; }
		public string MaskInput { get; set; }
	}

	/// <summary>Stand-in: a numeric editor, on the Windows Forms up-down control.</summary>
	public class UltraNumericEditor : NumericUpDown
	{
		public UltraNumericEditor()
		{
			this.Minimum = int.MinValue;
			this.Maximum = int.MaxValue;
		}

		public NumericType NumericType { get; set; }
		public string MaskInput { get; set; }
		public MaskMode MaskDisplayMode { get; set; }
		public MaskMode MaskClipMode { get; set; }
		public char PromptChar { get; set; }
		public object DisplayStyle { get; set; }
		public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

		public bool AlwaysInEditMode { get; set; }

		/// <summary>The editor buttons on the right (kept; the up-down arrows stand for the spin button).</summary>
		public System.Collections.ArrayList ButtonsRight { get; } = new System.Collections.ArrayList();

		public event SpinButtonClickEventHandler EditorSpinButtonClick;

		/// <summary>The up-down arrows raise EditorSpinButtonClick (Next for up, Previous for down) and step the value.</summary>
		public override void UpButton()
		{
			SpinButtonClickEventHandler h = this.EditorSpinButtonClick;
			if (h != null)
				h(this, new SpinButtonClickEventArgs(SpinButtonItem.Next));
			base.UpButton();
		}

		public override void DownButton()
		{
			SpinButtonClickEventHandler h = this.EditorSpinButtonClick;
			if (h != null)
				h(this, new SpinButtonClickEventArgs(SpinButtonItem.Previous));
			base.DownButton();
		}

		public object MinValue { get { return this.Minimum; } set { this.Minimum = Convert.ToDecimal(value); } }
		public object MaxValue { get { return this.Maximum; } set { this.Maximum = Convert.ToDecimal(value); } }

		public new object Value
		{
			get { return this.NumericType == NumericType.Integer ? (object)(int)base.Value : base.Value; }
			set { base.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, Convert.ToDecimal(value))); }
		}
	}

	public enum SpinButtonItem { Next, Previous, First, Last }

	public class SpinButtonClickEventArgs : EventArgs
	{
		public SpinButtonClickEventArgs(SpinButtonItem buttonType) { this.ButtonType = buttonType; }
		public SpinButtonItem ButtonType { get; private set; }
	}

	public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);

	/// <summary>Stand-in: a spin button attached to an editor.</summary>
	public class SpinEditorButton
	{
		public SpinEditorButton() { }
		public SpinEditorButton(string key) { this.Key = key; }
		public string Key { get; set; }
		public event SpinButtonClickEventHandler Click;

		public void PerformClick(SpinButtonItem item)
		{
			SpinButtonClickEventHandler h = this.Click;
			if (h != null)
				h(this, new SpinButtonClickEventArgs(item));
		}
	}

	/// <summary>Stand-in: the owner that stand-alone editors use for their values.</summary>
	public class DefaultEditorOwner : EmbeddableEditorOwnerBase
	{
		private object value;

		public override object GetValue(object ownerContext) { return this.value; }
		public override bool SetValue(object ownerContext, object value) { this.value = value; return true; }
	}
}
