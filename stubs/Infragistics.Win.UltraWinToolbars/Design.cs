// Stand-in: the design-time pieces of the toolbars component that its partial source and its
// attributes name but that the source does not hold (type converters, type editors, the designer,
// the customizer bases and the customize dialog's editor controls). Plain: converters and editors
// take the framework's default behaviour; controls keep what they are given.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>Stand-in: converts the control of a container tool.</summary>
	public partial class ContainerToolControlConverter : ReferenceConverter
	{
		public ContainerToolControlConverter() : base(typeof(Control)) { }
	}

	/// <summary>Stand-in: converts the manager's DockWithinContainer.</summary>
	public partial class DockWithinContainerConverter : ReferenceConverter
	{
		public DockWithinContainerConverter() : base(typeof(ContainerControl)) { }
	}

	/// <summary>Stand-in: converts a control's context menu.</summary>
	public partial class ContextMenuUltraConverter : StringConverter
	{
	}

	/// <summary>Stand-in: edits the manager's option sets.</summary>
	public partial class OptionSetsCollectionTypeEditor : UITypeEditor
	{
	}

	/// <summary>Stand-in: data of the tools editor's source filter.</summary>
	public partial class FilterToolEventArgs : EventArgs
	{
		private ToolBase tool;
		private bool includeTool = true;
		public FilterToolEventArgs(ToolBase tool) { this.tool = tool; }
		public ToolBase Tool { get { return this.tool; } }
		public bool IncludeTool { get { return this.includeTool; } set { this.includeTool = value; } }
	}

	/// <summary>Stand-in: handles the tools editor's source filter.</summary>
	public delegate void FilterToolEventHandler(object sender, FilterToolEventArgs e);

	/// <summary>Stand-in: a control that moves tools from a source collection to a destination.</summary>
	public partial class ToolsEditorControl : UserControl
	{
		private bool hideSourceToolOnDestinationAdd;
		private ToolsCollectionBase sourceTools;
		private ToolsCollectionBase destinationTools;

		public bool HideSourceToolOnDestinationAdd { get { return this.hideSourceToolOnDestinationAdd; } set { this.hideSourceToolOnDestinationAdd = value; } }
		public ToolsCollectionBase SourceTools { get { return this.sourceTools; } set { this.sourceTools = value; } }
		public ToolsCollectionBase DestinationTools { get { return this.destinationTools; } set { this.destinationTools = value; } }

		/// <summary>Occurs for each source tool to let the owner leave it out.</summary>
		public event FilterToolEventHandler FilterSourceTool;
	}

	/// <summary>Stand-in: the popup menu designer of the customize dialog.</summary>
	public partial class PopupMenuDesignerControl : UserControl
	{
		private object customizer;
		private UltraToolbarsManager manager;
		internal PopupMenuDesignerControl(object customizer, UltraToolbarsManager manager) { this.customizer = customizer; this.manager = manager; }
	}

	/// <summary>Stand-in: the manager's designer.</summary>
	public partial class UltraToolbarsManagerDesigner : ComponentDesigner
	{
	}

	/// <summary>Stand-in: the customizer used on the design surface.</summary>
	internal partial class InPlaceCustomizer : DesignTimeToolbarCustomizerBase
	{
		private UltraToolbarsManagerDesigner designer;
		internal InPlaceCustomizer(UltraToolbarsManagerDesigner designer) { this.designer = designer; }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: the base of the customizers that the customize dialog uses.</summary>
	internal abstract partial class DesignTimeToolbarCustomizerBase : IDisposable
	{
		private ToolBase placeHolderTool;
		private ToolBase toolBeingEdited;

		/// <summary>The placeholder tool the designer shows where a new tool goes.</summary>
		internal ToolBase PlaceHolderTool { get { return this.placeHolderTool; } set { this.placeHolderTool = value; } }

		/// <summary>The tool whose caption is being edited in place.</summary>
		internal ToolBase ToolBeingEdited { get { return this.toolBeingEdited; } set { this.toolBeingEdited = value; } }

		/// <summary>Shows a tool's context menu; the design-time customizers supply it.</summary>
		internal virtual void DisplayToolContextMenu(ToolBase tool, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition) { }

		public virtual void Dispose()
		{
			this.placeHolderTool = null;
			this.toolBeingEdited = null;
		}
	}

	/// <summary>Stand-in: a control that lets the user pick an image for a tool.</summary>
	public partial class ImageSelectionControl : UserControl
	{
		private Image selectedImage;
		private bool showPreview;

		public delegate void OnImageSelectedEventHandler(object sender, EventArgs e);

		/// <summary>Occurs when an image is picked.</summary>
		public event OnImageSelectedEventHandler OnImageSelected;

		public Image SelectedImage { get { return this.selectedImage; } }
		public bool ShowPreview { get { return this.showPreview; } set { this.showPreview = value; } }

		internal void Initialize(UltraToolbarsManager manager, object imageList, bool smallImages, object image)
		{
			this.selectedImage = image as Image;
		}
	}

	/// <summary>Stand-in: converts the label of a progress bar tool.</summary>
	public partial class ProgressBarLabelTypeConverter : StringConverter
	{
	}

	/// <summary>Stand-in: the animation settings of the manager's menus.</summary>
	internal partial class TransitionSettings
	{
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: one key seen by a key hook.</summary>
	internal partial class KeyHookEventArgs : EventArgs
	{
		private KeyEventType eventType;
		private System.Windows.Forms.Keys keyData;
		internal KeyHookEventArgs(KeyEventType eventType, System.Windows.Forms.Keys keyData) { this.eventType = eventType; this.keyData = keyData; }
		internal KeyEventType EventType { get { return this.eventType; } }
		internal System.Windows.Forms.Keys KeyData { get { return this.keyData; } }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Stand-in: the designer of the mini toolbar.</summary>
	internal partial class MiniToolbarDesigner : Form
	{
		private MiniToolbar miniToolbar;
		internal MiniToolbarDesigner(MiniToolbar miniToolbar) { this.miniToolbar = miniToolbar; }
	}
}
