// Stand-in: the tool classes of the toolbars component that its partial source and the program
// (TalraBex.GUI's TalraBexButtonTool, TalraBexStateButton, TalraBexFontSizeTool, TalraBexPopupColourPicker)
// use but that the source does not hold. Written from their callers: plain tools over ToolBase. A popup
// menu tool is told nothing when tools are added to or taken from its menu: its drop-down lists its tools
// afresh each time it opens.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: a tool that is clicked.</summary>
	[Serializable]
	public partial class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
		protected ButtonTool(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Stand-in: a tool that keeps a checked state, toggled by each click.</summary>
	[Serializable]
	public partial class StateButtonTool : ToolBase
	{
		private bool isChecked;

		public StateButtonTool(string key) : base(key) { }
		/// <summary>A state button in the option set of the key given (none when empty).</summary>
		public StateButtonTool(string key, string optionSetKey) : base(key) { this.OptionSetKey = optionSetKey; }
		protected StateButtonTool(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>The checked state; setting it fires ToolClick, as a click does.</summary>
		public bool Checked
		{
			get { return this.isChecked; }
			set
			{
				if (this.isChecked == value)
					return;
				this.isChecked = value;
				this.OnToolClick();
			}
		}
	}

	/// <summary>Stand-in: the base of the tools that drop down.</summary>
	[Serializable]
	public abstract partial class PopupToolBase : ToolBase
	{
		protected PopupToolBase(string key) : base(key) { }
		protected PopupToolBase(SerializationInfo info, StreamingContext context) : base(info, context) { }

		private DropDownArrowStyle dropDownArrowStyle = DropDownArrowStyle.Default;

		/// <summary>How the tool's drop-down arrow is shown (Default: as the tool's kind shows it).</summary>
		public DropDownArrowStyle DropDownArrowStyle
		{
			get { return this.dropDownArrowStyle; }
			set { this.dropDownArrowStyle = value; }
		}

		internal DropDownArrowStyle DropDownArrowStyleResolved
		{
			get { return this.dropDownArrowStyle != DropDownArrowStyle.Default ? this.dropDownArrowStyle : this.DefaultDropDownArrowStyle; }
		}
	}

	/// <summary>Stand-in: a tool that drops down a menu of the tools in its Tools collection.</summary>
	[Serializable]
	public partial class PopupMenuTool : TearawayToolBase, IToolsCollectionOwner
	{
		private ToolsCollection tools;

		public PopupMenuTool(string key) : base(key) { }

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager { get { return this.ToolbarsManager; } }
		object IToolsCollectionOwner.Object { get { return this; } }
		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection) { return false; }
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection) { return AllowDuplicates.Never; }
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection) { return false; }
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection) { return true; }
		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { }
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { }
		void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection) { }
		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection) { return true; }
		/// <summary>Restores the tool and the tools of its menu, as GetObjectData wrote them.</summary>
		protected PopupMenuTool(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
				if (entry.Name == "Tools")
					this.deserializedTools = (ToolBase[])entry.Value;
		}

		/// <summary>The tools read from a stream, added to the Tools collection when it is first asked for.</summary>
		[NonSerialized]
		private ToolBase[] deserializedTools;

		/// <summary>Writes the tool and the tools of its menu.</summary>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			if (this.tools == null || this.tools.Count == 0)
				return;
			ToolBase[] menuTools = new ToolBase[this.tools.Count];
			for (int i = 0; i < menuTools.Length; i++)
				menuTools[i] = this.tools[i];
			info.AddValue("Tools", menuTools);
		}

		/// <summary>The tools that the menu shows.</summary>
		public ToolsCollection Tools
		{
			get
			{
				if (this.tools == null)
				{
					this.tools = new ToolsCollection(this);
					if (this.deserializedTools != null)
					{
						ToolBase[] menuTools = this.deserializedTools;
						this.deserializedTools = null;
						this.tools.AddRange(menuTools);
					}
				}
				return this.tools;
			}
		}
	}

	/// <summary>Stand-in: a tool showing a combo box whose value the user picks or types.</summary>
	[Serializable]
	public partial class ComboBoxTool : ToolBase
	{
		private object value;
		private DropDownStyle dropDownStyle = DropDownStyle.DropDownList;
		private ValueList valueList;

		public ComboBoxTool(string key) : base(key) { }
		protected ComboBoxTool(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>The combo box's size on a toolbar: the width set for the tool (60 when none), a line of text high.</summary>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			int width = this.SharedProps.Width > 0 ? this.SharedProps.Width : 60;
			return new Size(width, SystemInformation.MenuFont.Height + 6);
		}

		/// <summary>The value shown; setting it raises ToolValueChanged (through the manager when there is one).</summary>
		public object Value
		{
			get { return this.value; }
			set
			{
				if (object.Equals(this.value, value))
					return;
				this.value = value;
				ToolEventArgs e = new ToolEventArgs(this);
				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager != null)
					manager.FireEvent(ToolbarEventIds.ToolValueChanged, e);
				else
					this.OnToolValueChanged(e);
			}
		}

		/// <summary>The text of the value shown.</summary>
		public string Text
		{
			get { return this.value == null ? string.Empty : this.value.ToString(); }
			set { this.Value = value; }
		}

		public DropDownStyle DropDownStyle
		{
			get { return this.dropDownStyle; }
			set { this.dropDownStyle = value; }
		}

		/// <summary>The items offered in the drop down.</summary>
		public ValueList ValueList
		{
			get
			{
				if (this.valueList == null)
					this.valueList = new ValueList();
				return this.valueList;
			}	set { this.valueList = value; }
		}
	}

	/// <summary>Stand-in: a tool that drops down a colour picker and keeps the colour chosen.</summary>
	[Serializable]
	public partial class PopupColorPickerTool : PopupToolBase
	{
		private Color selectedColor = Color.Empty;

		public PopupColorPickerTool(string key) : base(key) { }
		protected PopupColorPickerTool(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>The colour chosen last.</summary>
		public Color SelectedColor
		{
			get { return this.selectedColor; }
			set { this.selectedColor = value; }
		}
	}
}
