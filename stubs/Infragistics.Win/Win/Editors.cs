// Stand-in for the absent Infragistics.Win core: embeddable editors (EmbeddableEditorBase and its
// owner and element), value lists, and the text/combo/mask editors that hosts name, written from
// the callers in this repository. An editor shows an owner's value in an element, enters and exits
// edit mode with the events raised, and reports the value edited.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>Stand-in: a list of values shown by a combo or a cell.</summary>
	public interface IValueList
	{
		string GetText(object dataValue, ref int index);
		object GetValue(string text, ref int index);
		int SelectedItemIndex { get; set; }
		bool IsDroppedDown { get; }
	}

	/// <summary>Stand-in: an object that holds named value lists.</summary>
	public interface IValueListsCollectionProvider
	{
		Control Control { get; }
		ValueListsCollection ValueLists { get; }
	}

	/// <summary>Stand-in: a control that hands out the text box it edits with.</summary>
	public interface IProvideTextBox
	{
		TextBox TextBox { get; }
	}

	/// <summary>Stand-in: a control hosted by an element.</summary>
	public interface IEmbeddedControl
	{
		UIElement OwningElement { get; }
	}

	/// <summary>Stand-in: the text box that an editor puts over its element while editing.</summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class EmbeddableTextBox : TextBox, IEmbeddedControl
	{
		private UIElement owningElement;

		public EmbeddableTextBox() { }
		public EmbeddableTextBox(UIElement owningElement) { this.owningElement = owningElement; }

		public UIElement OwningElement { get { return this.owningElement; } set { this.owningElement = value; } }
		UIElement IEmbeddedControl.OwningElement { get { return this.owningElement; } }
	}

	/// <summary>Stand-in: the design-time editor of value lists (edits nothing at run time).</summary>
	public class ValueListEditor : System.Drawing.Design.UITypeEditor { }

	/// <summary>Stand-in: converts value list references in the property grid.</summary>
	public class IValueListTypeConverter : TypeConverter { }

	/// <summary>Stand-in: the design-time editor of format providers.</summary>
	public class FormatProviderEditor : System.Drawing.Design.UITypeEditor { }

	/// <summary>Stand-in: converts format providers in the property grid.</summary>
	public class FormatProviderTypeConverter : TypeConverter { }

	/// <summary>Stand-in: one item of a value list: a data value and its display text.</summary>
	[Serializable]
	public class ValueListItem : KeyedSubObjectBase
	{
		private object dataValue;
		private string displayText;
		private AppearanceHolder appearanceHolder;

		public enum ValueListItemPropIds { DataValue, DisplayText, Appearance }

		public ValueListItem() { }
		public ValueListItem(object dataValue) : this(dataValue, null) { }
		public ValueListItem(object dataValue, string displayText)
		{
			this.dataValue = dataValue;
			this.displayText = displayText;
		}

		public object DataValue { get { return this.dataValue; } set { this.dataValue = value; this.NotifyPropChange(ValueListItemPropIds.DataValue); } }

		/// <summary>The text shown; the data value's text when none was given.</summary>
		public string DisplayText
		{
			get { return this.displayText ?? (this.dataValue == null ? string.Empty : this.dataValue.ToString()); }
			set { this.displayText = value; this.NotifyPropChange(ValueListItemPropIds.DisplayText); }
		}

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
					this.appearanceHolder = new AppearanceHolder();
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (this.appearanceHolder == null)
					this.appearanceHolder = new AppearanceHolder();
				this.appearanceHolder.Appearance = value;
			}
		}

		public bool HasAppearance { get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; } }
		public ValueList ValueList { get { return this.PrimaryCollection == null ? null : ((ValueListItemsCollection)this.PrimaryCollection).ValueList; } }
		public bool Visible { get; set; } = true;

		public override string ToString() { return this.DisplayText; }
	}

	/// <summary>Stand-in: the items of a value list.</summary>
	[Serializable]
	public class ValueListItemsCollection : KeyedSubObjectsCollectionBase
	{
		private ValueList valueList;

		public ValueListItemsCollection(ValueList valueList) { this.valueList = valueList; }

		/// <summary>Raised after items are added, inserted, removed or cleared.</summary>
		public event EventHandler ListChanged;

		private void OnListChanged()
		{
			EventHandler h = this.ListChanged;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		protected override int InternalAdd(object obj) { int i = base.InternalAdd(obj); this.OnListChanged(); return i; }
		protected override void InternalInsert(int index, object obj) { base.InternalInsert(index, obj); this.OnListChanged(); }
		protected override void InternalRemove(object obj) { base.InternalRemove(obj); this.OnListChanged(); }
		protected override void InternalClear() { base.InternalClear(); this.OnListChanged(); }

		public ValueList ValueList { get { return this.valueList; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool AllowDuplicateKeys { get { return true; } }

		public ValueListItem this[int index] { get { return (ValueListItem)this.GetItem(index); } }

		public int Add(ValueListItem item) { return this.InternalAdd(item); }

		public ValueListItem Add(object dataValue)
		{
			ValueListItem item = new ValueListItem(dataValue);
			this.InternalAdd(item);
			return item;
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.InternalAdd(item);
			return item;
		}

		public ValueListItem Add(string key, object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			item.Key = key;
			this.InternalAdd(item);
			return item;
		}

		public void Insert(int index, ValueListItem item) { this.InternalInsert(index, item); }

		public ValueListItem Insert(int index, object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.InternalInsert(index, item);
			return item;
		}
		public void AddRange(ValueListItem[] items) { foreach (ValueListItem i in items) this.InternalAdd(i); }
		public void Remove(ValueListItem item) { this.InternalRemove(item); }
		public void RemoveAt(int index) { this.InternalRemove(index); }
		public void Clear() { this.InternalClear(); }
		public int IndexOf(ValueListItem item) { return base.IndexOf(item); }
	}

	public enum ValueListDisplayStyle { Default = 0, DisplayText, DataValue, Picture, DisplayTextAndPicture }
	public enum ValueListSortStyle { None = 0, Ascending, Descending, AscendingByValue, DescendingByValue }

	/// <summary>Stand-in: a list of data values with display texts.</summary>
	[Serializable]
	public class ValueList : KeyedSubObjectBase, IValueList
	{
		private ValueListItemsCollection items;
		private int selectedItemIndex = -1;

		public ValueList() { }
		public ValueList(int key) : base(key.ToString()) { }
		public ValueList(string key) : base(key) { }

		public ValueListItemsCollection ValueListItems
		{
			get
			{
				if (this.items == null)
					this.items = new ValueListItemsCollection(this);
				return this.items;
			}
		}

		public ValueListDisplayStyle DisplayStyle { get; set; }
		public ValueListSortStyle SortStyle { get; set; }
		public int MaxDropDownItems { get; set; } = 8;
		private AppearanceHolder appearanceHolder = new AppearanceHolder();
		public AppearanceBase Appearance { get { return this.appearanceHolder.Appearance; } set { this.appearanceHolder.Appearance = value; } }

		public int SelectedItemIndex { get { return this.selectedItemIndex; } set { this.selectedItemIndex = value; } }

		public ValueListItem SelectedItem
		{
			get { return this.selectedItemIndex >= 0 && this.selectedItemIndex < this.ValueListItems.Count ? this.ValueListItems[this.selectedItemIndex] : null; }
			set { this.selectedItemIndex = value == null ? -1 : this.ValueListItems.IndexOf(value); }
		}

		public bool IsDroppedDown { get { return false; } }

		private AppearancesCollection appearances;

		/// <summary>The collection that the items' named appearances come from.</summary>
		public void InitAppearances(AppearancesCollection appearances) { this.appearances = appearances; }

		/// <summary>The display text of the item holding the value (or the value's own text).</summary>
		public string GetText(object dataValue, ref int index)
		{
			index = this.FindByDataValueIndex(dataValue);
			if (index >= 0)
				return this.ValueListItems[index].DisplayText;
			return dataValue == null ? string.Empty : dataValue.ToString();
		}

		/// <summary>The data value of the item with the text; null when none has it.</summary>
		public object GetValue(string text, ref int index)
		{
			for (int i = 0; i < this.ValueListItems.Count; i++)
				if (string.Equals(this.ValueListItems[i].DisplayText, text, StringComparison.CurrentCultureIgnoreCase))
				{
					index = i;
					return this.ValueListItems[i].DataValue;
				}
			index = -1;
			return null;
		}

		public ValueListItem FindByDataValue(object dataValue)
		{
			int i = this.FindByDataValueIndex(dataValue);
			return i < 0 ? null : this.ValueListItems[i];
		}

		private int FindByDataValueIndex(object dataValue)
		{
			for (int i = 0; i < this.ValueListItems.Count; i++)
				if (object.Equals(this.ValueListItems[i].DataValue, dataValue))
					return i;
			return -1;
		}
	}

	/// <summary>Stand-in: the value lists of a control.</summary>
	[Serializable]
	public class ValueListsCollection : KeyedSubObjectsCollectionBase
	{
		private object owner;

		public ValueListsCollection(object owner) { this.owner = owner; }

		public override bool IsReadOnly { get { return false; } }
		public ValueList this[int index] { get { return (ValueList)this.GetItem(index); } }
		public ValueList this[string key] { get { return (ValueList)this.GetItem(key); } }

		public ValueList Add(string key)
		{
			ValueList v = new ValueList(key);
			this.InternalAdd(v);
			return v;
		}

		public int Add(ValueList valueList) { return this.InternalAdd(valueList); }
		public void Remove(ValueList valueList) { this.InternalRemove(valueList); }
		public void Clear() { this.InternalClear(); }
	}

	/// <summary>Stand-in: the object that owns an editor's values (a grid cell's column, a tool...).
	/// The defaults answer as a plain, enabled, editable text owner.</summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		public abstract object GetValue(object ownerContext);
		public virtual bool SetValue(object ownerContext, object value) { return false; }
		public virtual Control GetControl(object ownerContext) { return null; }
		public virtual object GetExternalContext(object ownerContext) { return ownerContext; }
		public virtual bool IsEnabled(object ownerContext) { return true; }
		public virtual bool IsReadOnly(object ownerContext) { return false; }
		public virtual bool IsNullable(object ownerContext) { return true; }
		public virtual bool IsVertical(object ownerContext) { return false; }
		public virtual bool IsHotTrackingEnabled(object ownerContext) { return false; }
		public virtual bool MustSelectFromList(object ownerContext) { return false; }
		public virtual bool ShowHotkeyPrefix(object ownerContext) { return false; }
		public virtual bool ShouldDrawFocus(object ownerContext) { return false; }
		public virtual bool EnterEditModeOnClick(object ownerContext) { return true; }
		public virtual bool DesignMode { get { return false; } }
		public virtual ImageList GetImageList(object ownerContext) { return null; }
		public virtual bool GetSizeOfImages(object ownerContext, out Size sizeOfImages) { sizeOfImages = Size.Empty; return false; }
		public virtual Color GetImageTransparentColor(object ownerContext) { return Color.Empty; }
		public virtual IValueList GetValueList(object ownerContext) { return null; }
		public virtual bool GetMaxLength(object ownerContext, out int maxLength) { maxLength = 0; return false; }
		public virtual bool GetPasswordChar(object ownerContext, out char passwordChar) { passwordChar = '\0'; return false; }
		public virtual bool GetPromptChar(object ownerContext, out char promptChar) { promptChar = '_'; return false; }
		public virtual bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
		{
			mask = null;
			dataMode = displayMode = clipMode = MaskMode.Raw;
			return false;
		}
		public virtual bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element) { return false; }

		public event KeyEventHandler KeyDown;
		public event KeyEventHandler KeyUp;
		public event KeyPressEventHandler KeyPress;

		/// <summary>Passes an editor's key on to the owner's listeners.</summary>
		public void RaiseKeyDown(KeyEventArgs e) { KeyEventHandler h = this.KeyDown; if (h != null) h(this, e); }
		public void RaiseKeyUp(KeyEventArgs e) { KeyEventHandler h = this.KeyUp; if (h != null) h(this, e); }
		public void RaiseKeyPress(KeyPressEventArgs e) { KeyPressEventHandler h = this.KeyPress; if (h != null) h(this, e); }
		public virtual object GetMinValue(object ownerContext) { return null; }
		public virtual object GetMaxValue(object ownerContext) { return null; }
		public virtual void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider) { format = null; provider = null; }
		public virtual bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle) { borderStyle = UIElementBorderStyle.Default; return false; }
		public virtual string GetDisplayText(object ownerContext) { object v = this.GetValue(ownerContext); return v == null ? string.Empty : v.ToString(); }

		public virtual bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			return false;
		}

		public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking)
		{
			return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, null);
		}

		public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, false, null);
		}

		public virtual void SetEditorContext(object ownerContext, object editorContext) { }
		public virtual object GetEditorContext(object ownerContext) { return null; }
		public virtual void OnLeaveEditor(EmbeddableEditorBase editor) { }
		public virtual void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e) { }
		public virtual void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e) { }
		public virtual UIRole GetUIRole(object ownerContext) { return null; }
	}

	/// <summary>Stand-in: a control that provides an editor for others to use.</summary>
	public interface IProvidesEmbeddableEditor
	{
		EmbeddableEditorBase Editor { get; }
	}

	/// <summary>Stand-in: what GetSize is asked.</summary>
	public class EmbeddableMouseDownEventArgs : EventArgs
	{
		public EmbeddableMouseDownEventArgs(EmbeddableUIElementBase element, bool isButton, MouseEventArgs mouseArgs, bool eatMessage, bool isClickOnly)
		{
			this.EmbeddableElement = element;
			this.IsButton = isButton;
			this.MouseArgs = mouseArgs;
			this.EatMessage = eatMessage;
			this.IsClickOnly = isClickOnly;
		}

		public EmbeddableUIElementBase EmbeddableElement { get; private set; }
		public bool NotifyParentElement { get; set; } = true;
		public EmbeddableClickEventArgs.EmbeddableElementType ElementType { get; set; }
		public bool IsButton { get; private set; }
		public MouseEventArgs MouseArgs { get; private set; }
		public bool EatMessage { get; set; }
		public bool IsClickOnly { get; private set; }
		public Point Location { get { return this.MouseArgs == null ? Point.Empty : this.MouseArgs.Location; } }
	}

	public class EmbeddableClickEventArgs : EventArgs
	{
		/// <summary>Stand-in: the part of an embeddable element that was clicked.</summary>
		public enum EmbeddableElementType { Other = 0, Text, DropDownButton, Button, Image, CheckBox }

		public EmbeddableElementType ElementType { get; set; }

		public EmbeddableClickEventArgs(bool isButton, bool isDoubleClick) { this.IsButton = isButton; this.IsDoubleClick = isDoubleClick; }
		public bool IsButton { get; private set; }
		public bool IsDoubleClick { get; private set; }
	}

	public delegate void EmbeddableMouseDownEventHandler(object sender, EmbeddableMouseDownEventArgs e);

	/// <summary>Stand-in: raised before an editor leaves edit mode; can be cancelled.</summary>
	public class BeforeExitEditModeEventArgs : CancelEventArgs
	{
		public BeforeExitEditModeEventArgs(bool forceExit, bool applyChanges)
		{
			this.ForceExit = forceExit;
			this.ApplyChanges = applyChanges;
		}

		public bool ForceExit { get; private set; }
		public bool IsForcingExit { get { return this.ForceExit; } }
		public bool ApplyChanges { get; set; }
	}

	public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);

	/// <summary>Stand-in: an editor that shows an owner's value in an element and edits it.</summary>
	public abstract class EmbeddableEditorBase : SubObjectBase
	{
		private EmbeddableEditorOwnerBase defaultOwner;
		private EmbeddableUIElementBase elementBeingEdited;
		private bool isEnteringEditMode;
		private bool disposed;
		private object value;

		/// <summary>The sizes that GetSize is asked for.</summary>
		public struct EditorSizeInfo
		{
			public EmbeddableEditorOwnerBase Owner;
			public object OwnerContext;
			public bool ValueOnly;
			public bool Full;
			public bool IncludeBorders;
			public int MaxTextWidth;
		}

		protected EmbeddableEditorBase() { }
		protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner) { this.defaultOwner = defaultOwner; }

		public EmbeddableEditorOwnerBase DefaultOwner { get { return this.defaultOwner; } }
		public EmbeddableUIElementBase ElementBeingEdited { get { return this.elementBeingEdited; } }
		public virtual bool IsInEditMode { get { return this.elementBeingEdited != null && !this.isEnteringEditMode; } }

		/// <summary>The object a spell checker checks while the editor edits; none by default.</summary>
		public virtual object GetSpellCheckTarget() { return null; }

		/// <summary>Stand-in: converts an editor reference (a control that provides one) in the property grid.</summary>
		public class EmbeddableEditorControlConverter : ReferenceConverter
		{
			public EmbeddableEditorControlConverter() : base(typeof(Control)) { }
		}
		public bool IsEnteringEditMode { get { return this.isEnteringEditMode; } }
		public bool Disposed { get { return this.disposed; } }
		public virtual object DataFilter { get; set; }
		public virtual bool SupportsDropDown { get { return false; } }
		public virtual bool SupportsSelectableText { get { return false; } }
		public virtual bool SupportsSpellChecking { get { return false; } }
		/// <summary>True when the editor sizes itself to its text while editing; false by default.</summary>
		public virtual bool SupportsAutoSizeEdit { get { return false; } }
		public virtual bool IsDroppedDown { get { return false; } }
		public virtual bool CanFocus { get { return false; } }
		public virtual bool Focused { get { return false; } }
		public virtual bool Focus() { return false; }
		public virtual bool IsValid { get { return true; } }
		public virtual string CurrentEditText { get { return this.GetDisplayValue(); } }

		// The selected part of the text being edited; an editor without a text box only keeps the values.
		private int selectionStart;
		private int selectionLength;
		private string selectedText = string.Empty;
		public virtual int SelectionStart { get { return this.selectionStart; } set { this.selectionStart = value; } }
		public virtual int SelectionLength { get { return this.selectionLength; } set { this.selectionLength = value; } }
		public virtual string SelectedText { get { return this.selectedText; } set { this.selectedText = value ?? string.Empty; } }
		public virtual bool IsInputKey(Keys keyData) { return false; }

		/// <summary>The value being edited, or the owner's value outside edit mode.</summary>
		public virtual object Value
		{
			get { return this.IsInEditMode ? this.GetEditorValue() : this.value; }
			set { this.value = value; }
		}

		public abstract bool CanEditType(Type type);
		public abstract bool CanRenderType(Type type);
		public abstract EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement);
		public virtual Type GetEmbeddableElementType() { return typeof(EmbeddableUIElementBase); }
		public abstract EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner);

		protected virtual object GetEditorValue() { return this.value; }

		protected virtual string GetDisplayValue()
		{
			object v = this.elementBeingEdited != null ? this.elementBeingEdited.Owner.GetValue(this.elementBeingEdited.OwnerContext) : this.value;
			return v == null ? string.Empty : v.ToString();
		}

		protected virtual Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			string text = sizeInfo.Owner == null ? string.Empty : sizeInfo.Owner.GetDisplayText(sizeInfo.OwnerContext);
			Size s = TextRenderer.MeasureText(text ?? string.Empty, Control.DefaultFont);
			return new Size(s.Width + 4, s.Height + 4);
		}

		public Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders)
		{
			EditorSizeInfo info = new EditorSizeInfo { Owner = owner, OwnerContext = ownerContext, ValueOnly = valueOnly, Full = full, IncludeBorders = includeBorders, MaxTextWidth = int.MaxValue };
			return this.GetSize(ref info);
		}

		public Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth, int maxTextHeight)
		{
			return this.GetSize(owner, ownerContext, valueOnly, full, includeBorders, maxTextWidth <= 0 ? int.MaxValue : maxTextWidth);
		}

		public Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth)
		{
			EditorSizeInfo info = new EditorSizeInfo { Owner = owner, OwnerContext = ownerContext, ValueOnly = valueOnly, Full = full, IncludeBorders = includeBorders, MaxTextWidth = maxTextWidth };
			return this.GetSize(ref info);
		}

		/// <summary>Puts the element into edit mode unless BeforeEnterEditMode cancels it.</summary>
		public virtual bool EnterEditMode(EmbeddableUIElementBase uiElement)
		{
			if (uiElement == null || this.elementBeingEdited == uiElement)
				return this.elementBeingEdited == uiElement;
			this.elementBeingEdited = uiElement;
			this.isEnteringEditMode = true;
			bool cancel = false;
			try
			{
				this.OnBeforeEnterEditMode(ref cancel);
			}
			finally
			{
				this.isEnteringEditMode = false;
			}
			if (cancel)
			{
				this.elementBeingEdited = null;
				return false;
			}
			this.value = uiElement.Owner.GetValue(uiElement.OwnerContext);
			this.OnAfterEnterEditMode();
			return true;
		}

		/// <summary>Leaves edit mode unless BeforeExitEditMode cancels it (a forced exit is not cancelled).</summary>
		public virtual bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			if (this.elementBeingEdited == null)
				return true;
			bool cancel = false;
			this.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
			if (cancel && !forceExit)
				return false;
			EmbeddableUIElementBase element = this.elementBeingEdited;
			if (applyChanges)
				this.value = this.GetEditorValue();
			this.elementBeingEdited = null;
			if (applyChanges && element.Owner != null)
				element.Owner.SetValue(element.OwnerContext, this.value);
			this.OnAfterExitEditMode();
			if (element.Owner != null)
				element.Owner.OnLeaveEditor(this);
			return true;
		}

		public event CancelEventHandler BeforeEnterEditMode;
		public event EventHandler AfterEnterEditMode;
		public event BeforeExitEditModeEventHandler BeforeExitEditMode;
		public event EventHandler AfterExitEditMode;
		public event EventHandler ValueChanged;
		public event EventHandler SelectionChanged;
		public event KeyEventHandler KeyDown;
		public event KeyEventHandler KeyUp;
		public event KeyPressEventHandler KeyPress;
		public event CancelEventHandler BeforeDropDown;
		public event EventHandler AfterDropDown;
		public event EventHandler AfterCloseUp;
		public event EmbeddableMouseDownEventHandler MouseDown;

		protected virtual void OnBeforeEnterEditMode(ref bool cancel)
		{
			CancelEventHandler h = this.BeforeEnterEditMode;
			if (h != null)
			{
				CancelEventArgs e = new CancelEventArgs(cancel);
				h(this, e);
				cancel = e.Cancel;
			}
		}

		protected virtual void OnAfterEnterEditMode() { EventHandler h = this.AfterEnterEditMode; if (h != null) h(this, EventArgs.Empty); }

		protected virtual void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			BeforeExitEditModeEventHandler h = this.BeforeExitEditMode;
			if (h != null)
			{
				BeforeExitEditModeEventArgs e = new BeforeExitEditModeEventArgs(forceExit, applyChanges);
				e.Cancel = cancel;
				h(this, e);
				cancel = e.Cancel;
			}
		}

		protected virtual void OnAfterExitEditMode() { EventHandler h = this.AfterExitEditMode; if (h != null) h(this, EventArgs.Empty); }
		protected virtual void OnAfterCloseUp() { EventHandler h = this.AfterCloseUp; if (h != null) h(this, EventArgs.Empty); }
		protected virtual void OnKeyDown(KeyEventArgs e) { KeyEventHandler h = this.KeyDown; if (h != null) h(this, e); }
		protected virtual void OnKeyUp(KeyEventArgs e) { KeyEventHandler h = this.KeyUp; if (h != null) h(this, e); }
		protected virtual void OnKeyPress(KeyPressEventArgs e) { KeyPressEventHandler h = this.KeyPress; if (h != null) h(this, e); }

		protected void RaiseValueChangedEvent() { EventHandler h = this.ValueChanged; if (h != null) h(this, EventArgs.Empty); }
		protected void RaiseSelectionChangedEvent() { EventHandler h = this.SelectionChanged; if (h != null) h(this, EventArgs.Empty); }
		protected void RaiseKeyDownEvent(KeyEventArgs e) { this.OnKeyDown(e); }
		protected void RaiseKeyUpEvent(KeyEventArgs e) { this.OnKeyUp(e); }
		protected void RaiseKeyPressEvent(KeyPressEventArgs e) { this.OnKeyPress(e); }
		protected void RaiseBeforeDropDownEvent(CancelEventArgs e) { CancelEventHandler h = this.BeforeDropDown; if (h != null) h(this, e); }
		protected void RaiseAfterDropDownEvent() { EventHandler h = this.AfterDropDown; if (h != null) h(this, EventArgs.Empty); }
		internal void RaiseMouseDown(EmbeddableMouseDownEventArgs e) { EmbeddableMouseDownEventHandler h = this.MouseDown; if (h != null) h(this, e); }

		public virtual string DataValueToText(object dataValue) { return dataValue == null ? string.Empty : dataValue.ToString(); }
		public virtual string DataValueToText(object dataValue, EmbeddableEditorOwnerBase owner, object ownerContext) { return this.DataValueToText(dataValue); }

		/// <summary>True when values are compared as they are rather than as their text.</summary>
		public virtual bool ComparesByValue(EmbeddableEditorOwnerBase owner, object ownerContext) { return true; }

		/// <summary>The accessible object of the editor for an owner context.</summary>
		public virtual AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return new EditorAccessibleObject(parent, owner, ownerContext, this);
		}

		/// <summary>Stand-in: an editor's accessible object: its parent and the owner's value as text.</summary>
		private sealed class EditorAccessibleObject : AccessibleObject
		{
			private readonly AccessibleObject parent;
			private readonly EmbeddableEditorOwnerBase owner;
			private readonly object ownerContext;
			private readonly EmbeddableEditorBase editor;

			internal EditorAccessibleObject(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext, EmbeddableEditorBase editor)
			{
				this.parent = parent;
				this.owner = owner;
				this.ownerContext = ownerContext;
				this.editor = editor;
			}

			public override AccessibleObject Parent { get { return this.parent; } }
			public override AccessibleRole Role { get { return AccessibleRole.Text; } }
			public override string Value { get { return this.owner == null ? null : this.editor.DataValueToText(this.owner.GetValue(this.ownerContext)); } }
		}
		public virtual object TextToDataValue(string text) { return text; }
		public virtual bool IsValidValue(object value) { return true; }

		/// <summary>Whether the value being edited is valid; the message says why not.</summary>
		public virtual bool IsValidValue(out string message)
		{
			message = null;
			return this.IsValid;
		}

		/// <summary>Copies the settings this base holds from the editor that a clone is made of.</summary>
		protected void InitializeFrom(EmbeddableEditorBase source)
		{
			this.DataFilter = source.DataFilter;
			this.Tag = source.Tag;
		}

		/// <summary>Closes the editor's drop-down; it has none by default.</summary>
		public virtual void CloseUp() { this.OnAfterCloseUp(); }
		public virtual object GetDataFilteredDestinationValue(object value, ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext) { return value; }

		/// <summary>Disposes the editor; its SubObjectDisposed listeners are told.</summary>
		public override void Dispose()
		{
			this.disposed = true;
			base.Dispose();
		}
	}

	public enum ConversionDirection { EditorToOwner, OwnerToEditor, DisplayToEditor, EditorToDisplay, DataTypeToEditor, EditorToDataType }

	/// <summary>Stand-in: the element that shows an editor's value for one owner context.</summary>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		private EmbeddableEditorOwnerBase owner;
		private EmbeddableEditorBase editor;
		private object ownerContext;

		protected EmbeddableUIElementBase(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement)
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
			this.IncludeEditElements = includeEditElements;
			this.ReserveSpaceForEditElements = reserveSpaceForEditElements;
			this.DrawOuterBorders = drawOuterBorders;
			this.IsToolTip = isToolTip;
		}

		public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }

		/// <summary>True when the owner's text fits inside the element.</summary>
		public bool IsDataFullyVisible
		{
			get
			{
				string text = this.owner == null ? string.Empty : this.owner.GetDisplayText(this.ownerContext);
				Size size = TextRenderer.MeasureText(text ?? string.Empty, Control.DefaultFont);
				Rectangle r = this.RectInsideBorders;
				return size.Width <= r.Width && size.Height <= r.Height;
			}
		}
		public EmbeddableEditorBase Editor { get { return this.editor; } }
		public object OwnerContext { get { return this.ownerContext; } }
		public bool IncludeEditElements { get; private set; }
		public bool ReserveSpaceForEditElements { get; private set; }
		public bool DrawOuterBorders { get; private set; }
		public bool IsToolTip { get; private set; }
		public bool IsInEditMode { get { return this.editor != null && this.editor.ElementBeingEdited == this && this.editor.IsInEditMode; } }
		public virtual bool IsEditorAlwaysInEditMode { get { return false; } }

		/// <summary>A double-click on the element is handed to its owner.</summary>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			if (this.owner != null)
				this.owner.OnEditorDoubleClick(this, new EmbeddableClickEventArgs(false, true));
		}

		public virtual void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
			this.IncludeEditElements = includeEditElements;
			this.ReserveSpaceForEditElements = reserveSpaceForEditElements;
			this.DrawOuterBorders = drawOuterBorders;
			this.IsToolTip = isToolTip;
			this.DirtyChildElements(false);
		}

		protected void RaiseMouseDownEvent(EmbeddableMouseDownEventArgs e)
		{
			if (this.editor != null)
				this.editor.RaiseMouseDown(e);
			if (this.owner != null)
				this.owner.OnEditorMouseDown(this, e);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.owner != null)
				this.owner.ResolveAppearance(this.ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, false, null);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.ChildElements.Count > 0 || this.owner == null)
				return;
			object value = this.owner.GetValue(this.ownerContext);
			string text = this.editor != null ? this.editor.DataValueToText(value) : (value == null ? string.Empty : value.ToString());
			drawParams.DrawString(text, this.RectInsideBorders);
		}
	}

	/// <summary>Stand-in: a text editor for owners' values.</summary>
	public class EditorWithText : EmbeddableEditorBase
	{
		public EditorWithText() { }
		public EditorWithText(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		public override bool CanEditType(Type type) { return true; }
		public override bool CanRenderType(Type type) { return true; }

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			EditorWithTextUIElement e = previousElement as EditorWithTextUIElement;
			if (e != null && e.Editor == this)
			{
				e.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return e;
			}
			return new EditorWithTextUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType() { return typeof(EditorWithTextUIElement); }
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner) { return new EditorWithText(defaultOwner); }

		private TextBox textBox;

		/// <summary>The text box the editor edits with.</summary>
		public virtual TextBox TextBox
		{
			get
			{
				if (this.textBox == null)
					this.textBox = new EmbeddableTextBox(this.ElementBeingEdited);
				return this.textBox;
			}
		}

		public override bool SupportsSelectableText { get { return true; } }
		public override bool SupportsSpellChecking { get { return true; } }
		public override object GetSpellCheckTarget() { return this.TextBox; }
		public override string SelectedText { get { return this.TextBox.SelectedText; } set { this.TextBox.SelectedText = value; } }
		public override int SelectionStart { get { return this.TextBox.SelectionStart; } set { this.TextBox.SelectionStart = value; } }
		public override int SelectionLength { get { return this.TextBox.SelectionLength; } set { this.TextBox.SelectionLength = value; } }
		public bool AcceptsReturn { get { return this.TextBox.AcceptsReturn; } set { this.TextBox.AcceptsReturn = value; } }
	}

	public class EditorWithTextUIElement : EmbeddableUIElementBase
	{
		public EditorWithTextUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) { }
	}

	/// <summary>Stand-in: a combo editor that shows the owner's value list text.</summary>
	public class EditorWithCombo : EditorWithText
	{
		public EditorWithCombo() { }
		public EditorWithCombo(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		public override bool SupportsDropDown { get { return true; } }

		public IValueList ValueList { get; set; }

		public override string DataValueToText(object dataValue)
		{
			IValueList list = this.ValueList;
			if (list == null && this.ElementBeingEdited != null)
				list = this.ElementBeingEdited.Owner.GetValueList(this.ElementBeingEdited.OwnerContext);
			if (list != null)
			{
				int index = -1;
				return list.GetText(dataValue, ref index);
			}
			return base.DataValueToText(dataValue);
		}

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			EditorWithComboUIElement e = previousElement as EditorWithComboUIElement;
			if (e != null && e.Editor == this)
			{
				e.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return e;
			}
			return new EditorWithComboUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType() { return typeof(EditorWithComboUIElement); }
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner) { return new EditorWithCombo(defaultOwner); }
	}

	public class EditorWithComboUIElement : EditorWithTextUIElement
	{
		public EditorWithComboUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) { }
	}

	/// <summary>Stand-in: a text editor with an input mask (the mask is kept; text is edited plainly).</summary>
	public class EditorWithMask : EditorWithText
	{
		public EditorWithMask() { }
		public EditorWithMask(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		public string InputMask { get; set; }
		public string MaskInput { get { return this.InputMask; } set { this.InputMask = value; } }
		public MaskMode MaskDisplayMode { get; set; }
		public MaskMode MaskClipMode { get; set; }
		public MaskMode MaskDataMode { get; set; }
		public char PromptChar { get; set; } = '_';
		public SpinButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
		public System.Collections.ArrayList Sections { get; } = new System.Collections.ArrayList();

		/// <summary>A prompt character is any printable character other than a mask character.</summary>
		public static bool IsValidPromptChar(char c) { return !char.IsControl(c) && c != '\0'; }
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner) { return new EditorWithMask(defaultOwner) { InputMask = this.InputMask }; }
	}

	/// <summary>Stand-in: a date editor for owners' values.</summary>
	public class DateTimeEditor : EditorWithMask
	{
		public DateTimeEditor() { }
		public DateTimeEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		public override bool CanEditType(Type type) { return type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(object); }
		public override bool CanRenderType(Type type) { return this.CanEditType(type); }
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner) { return new DateTimeEditor(defaultOwner); }
	}
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskMode { Raw = 0, IncludeLiterals, IncludePromptChars, IncludeBoth, IncludeLiteralsWithPadding }
}

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>Stand-in: the editor that shows an owner's value as a progress bar (between the owner's
	/// minimum and maximum values, with the value as text).</summary>
	public class ProgressBarEditor : EditorWithText
	{
		/// <summary>The text shown over the bar; the value's text when none is set.</summary>
		public string Label { get; set; }
		public ProgressBarStyle Style { get; set; }

		public ProgressBarEditor() { }
		public ProgressBarEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner) { return new ProgressBarEditor(defaultOwner); }

		public override string DataValueToText(object dataValue) { return this.Label ?? base.DataValueToText(dataValue); }

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			ProgressBarUIElement e = previousElement as ProgressBarUIElement;
			if (e != null && e.Editor == this)
			{
				e.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return e;
			}
			return new ProgressBarUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType() { return typeof(ProgressBarUIElement); }
	}

	/// <summary>Stand-in: fills the part of the element that the value covers.</summary>
	public class ProgressBarUIElement : EmbeddableUIElementBase
	{
		public ProgressBarUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) { }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.Owner == null)
				return;
			double min = ToDouble(this.Owner.GetMinValue(this.OwnerContext), 0), max = ToDouble(this.Owner.GetMaxValue(this.OwnerContext), 100);
			double value = ToDouble(this.Owner.GetValue(this.OwnerContext), min);
			Rectangle r = this.RectInsideBorders;
			if (max > min && r.Width > 0)
			{
				int w = (int)(r.Width * Math.Max(0, Math.Min(1, (value - min) / (max - min))));
				drawParams.Graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle(r.X, r.Y, w, r.Height));
			}
			base.DrawForeground(ref drawParams);
		}

		private static double ToDouble(object o, double fallback)
		{
			try { return o == null ? fallback : Convert.ToDouble(o, System.Globalization.CultureInfo.InvariantCulture); }
			catch (Exception) { return fallback; }
		}
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: how a progress bar fills.</summary>
	public enum ProgressBarStyle { Default = 0, Continuous, Segmented, SegmentedPartial }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>Stand-in: where a masked editor shows its spin buttons.</summary>
	public enum SpinButtonDisplayStyle { None = 0, OnRight, OnLeft }

	/// <summary>Stand-in: a section of an edit mask (the masked text is edited plainly).</summary>
	public abstract class EditSectionBase
	{
		public string Text { get; set; }

		/// <summary>True when the section's text fits the section; any text does here, as masks are kept but not applied.</summary>
		public virtual bool ValidateSection(bool showError) { return true; }
	}
}
