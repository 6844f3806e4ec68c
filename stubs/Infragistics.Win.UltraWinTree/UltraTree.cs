// Stand-in for the tree control of Infragistics.Win.UltraWinTree, whose main classes are absent
// from the UltraWinTree part. Written from the callers (TalraBex.Dialogues TabbedDialogueBase and UltraWinTree's styling role): a plain
// Windows Forms tree view whose nodes carry keys, with the settings those callers make kept as
// values and AfterSelect raised with the selected node.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTree
{
	public enum NodeConnectorStyle { Default = 0, None, Dotted, Dashed, Solid, Inset, Raised }
	public enum NodeDoubleClickAction { Default = 0, None, ToggleExpansion }
	public enum SelectType { Default = 0, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }
	public enum CellClickAction { Default = 0, ActivateCell, EditCell, SelectNodeOnly }
	public enum ShowExpansionIndicator { Default = 0, Always, Never, CheckOnExpand, CheckOnDisplay }
	public enum Scrollbar { None = 0, Horizontal, Vertical, Both }
	public enum ScrollBounds { ScrollToLastItem = 0, ScrollToFill }

	/// <summary>Stand-in: the property ids that the tree reports.</summary>
	public enum PropertyIds { HeaderStyle, NodeConnectorColor, NodeConnectorStyle, ExpansionIndicatorColor, ImageTransparentColor }

	/// <summary>Stand-in: the styling roles of the tree.</summary>
	public enum UltraTreeApplicationStylingRole { TreeNode, TreeCell, TreeColumnHeader, TreeControlArea, TreeNodeExpansionIndicator }

	/// <summary>Stand-in: the custom properties that styling can set on the tree.</summary>
	public enum UltraTreeApplicationStylingCustomProperty { NodeConnectorColor, NodeConnectorStyle, ExpansionIndicatorColor, ImageTransparentColor }

	/// <summary>Stand-in: the node states that carry their own appearance.</summary>
	[Flags]
	public enum TreeNodeStates { None = 0, HotTracking = 1, Active = 2, Selected = 4, Expanded = 8 }

	/// <summary>Stand-in: per-level node settings (values kept).</summary>
	public class Override
	{
		public DefaultableBoolean Multiline { get; set; }
		public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
		public int NodeSpacingBefore { get; set; }
		public int NodeSpacingAfter { get; set; }
		public SelectType SelectionType { get; set; }
		public int MaxLabelWidth { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public DefaultableBoolean HotTracking { get; set; }
		public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
		public AppearanceBase ActiveNodeAppearance { get; set; }
		public AppearanceBase HotTrackingNodeAppearance { get; set; }
		public AppearanceBase SelectedNodeAppearance { get; set; }
		public AppearanceBase NodeAppearance { get; set; }
	}

	/// <summary>Stand-in: the overrides for each node level, in level order.</summary>
	public class OverridesCollection : CollectionBase
	{
		public Override this[int index] { get { return (Override)this.InnerList[index]; } }
		public int Add(Override value) { return this.InnerList.Add(value); }
	}

	/// <summary>Stand-in: a node with a key and child nodes.</summary>
	public class UltraTreeNode : TreeNode
	{
		private NodesCollection nodes;
		private bool enabled = true;

		public UltraTreeNode() { }
		public UltraTreeNode(string key, string text) : base(text) { this.Name = key; }

		public string Key { get { return this.Name; } set { this.Name = value; } }

		public new NodesCollection Nodes
		{
			get
			{
				if (this.nodes == null)
					this.nodes = new NodesCollection(base.Nodes);
				return this.nodes;
			}
		}

		public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }

		public UltraTree Control { get { return this.TreeView as UltraTree; } }

		/// <summary>A disabled node shows greyed and cannot be selected.</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				this.ForeColor = value ? Color.Empty : SystemColors.GrayText;
			}
		}

		public bool Selected
		{
			get { return this.TreeView != null && this.TreeView.SelectedNode == this; }
			set
			{
				if (this.TreeView == null)
					return;
				if (value)
					this.TreeView.SelectedNode = this;
				else if (this.TreeView.SelectedNode == this)
					this.TreeView.SelectedNode = null;
			}
		}

		public bool Expanded
		{
			get { return this.IsExpanded; }
			set { if (value) this.Expand(); else this.Collapse(); }
		}

		public int Level { get { return base.Level; } }
	}

	/// <summary>Stand-in: the nodes of a tree or of a node, found by index or key.</summary>
	public class NodesCollection : IEnumerable
	{
		private TreeNodeCollection inner;

		internal NodesCollection(TreeNodeCollection inner) { this.inner = inner; }

		public int Count { get { return this.inner.Count; } }
		public UltraTreeNode this[int index] { get { return (UltraTreeNode)this.inner[index]; } }

		/// <summary>The node with the key, or null.</summary>
		public UltraTreeNode this[string key] { get { return this.inner[key] as UltraTreeNode; } }

		public UltraTreeNode Add(string key, string text)
		{
			UltraTreeNode node = new UltraTreeNode(key, text);
			this.inner.Add(node);
			return node;
		}

		public UltraTreeNode Add(string text) { return this.Add(null, text); }
		public void Add(UltraTreeNode node) { this.inner.Add(node); }
		public void Remove(UltraTreeNode node) { this.inner.Remove(node); }
		public void Clear() { this.inner.Clear(); }
		public bool Exists(string key) { return this.inner.ContainsKey(key); }
		public IEnumerator GetEnumerator() { return this.inner.GetEnumerator(); }
	}

	/// <summary>Stand-in: the nodes that a selection change selected.</summary>
	public class SelectedNodesCollection : ReadOnlyCollectionBase
	{
		public SelectedNodesCollection(params UltraTreeNode[] nodes)
		{
			foreach (UltraTreeNode n in nodes)
				if (n != null)
					this.InnerList.Add(n);
		}

		public UltraTreeNode this[int index] { get { return (UltraTreeNode)this.InnerList[index]; } }
	}

	public class SelectEventArgs : EventArgs
	{
		public SelectEventArgs(SelectedNodesCollection newSelections) { this.NewSelections = newSelections; }
		public SelectedNodesCollection NewSelections { get; private set; }
	}

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	/// <summary>Stand-in: the tree control, on the Windows Forms tree view.</summary>
	[ToolboxItem(true)]
	public class UltraTree : TreeView, ISupportInitialize
	{
		internal static readonly Color defaultNodeConnectorColor = SystemColors.ControlDark;
		internal static readonly NodeConnectorStyle defaultNodeConnectorStyle = NodeConnectorStyle.Dotted;
		internal static readonly Color defaultImageTransparentColor = Color.Magenta;

		private NodesCollection nodes;
		private OverridesCollection nodeLevelOverrides = new OverridesCollection();
		private Override overrideSettings = new Override();
		private AppearanceBase appearance;
		private Scrollbar scrollable = Scrollbar.Both;
		private UltraTreeRole componentRole;

		public UltraTree()
		{
			this.HideSelection = false;
			this.FullRowSelect = true;
		}

		public new NodesCollection Nodes
		{
			get
			{
				if (this.nodes == null)
					this.nodes = new NodesCollection(base.Nodes);
				return this.nodes;
			}
		}

		public UltraTreeNode ActiveNode
		{
			get { return this.SelectedNode as UltraTreeNode; }
			set { this.SelectedNode = value; }
		}

		/// <summary>The tree's appearance; its colours and font are applied to the control.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.appearance = new Appearance();
				return this.appearance;
			}
			set
			{
				this.appearance = value;
				if (value == null)
					return;
				if (value.HasPropertyBeenSet(AppearancePropFlags.BackColor))
					this.BackColor = value.BackColor;
				if (value.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					this.ForeColor = value.ForeColor;
				Font font = value.CreateFont(this.Font);
				if (font != null)
					this.Font = font;
			}
		}

		public new int Indent { get { return base.Indent; } set { base.Indent = Math.Max(value, 0); } }
		public Size LeftImagesSize { get; set; }
		public NodeConnectorStyle NodeConnectorStyle { get; set; }
		public OverridesCollection NodeLevelOverrides { get { return this.nodeLevelOverrides; } }
		public Override Override { get { return this.overrideSettings; } set { this.overrideSettings = value ?? new Override(); } }
		public ScrollBounds ScrollBounds { get; set; }

		public new Scrollbar Scrollable
		{
			get { return this.scrollable; }
			set
			{
				this.scrollable = value;
				base.Scrollable = value != Scrollbar.None;
			}
		}

		/// <summary>Raised after a node is selected, with the node selected.</summary>
		public new event AfterNodeSelectEventHandler AfterSelect;

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (node != null && !node.Enabled)
				e.Cancel = true;
			base.OnBeforeSelect(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			AfterNodeSelectEventHandler h = this.AfterSelect;
			if (h != null)
				h(this, new SelectEventArgs(new SelectedNodesCollection(e.Node as UltraTreeNode)));
		}

		/// <summary>The styling role of the tree.</summary>
		public ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = new UltraTreeRole(this);
				return this.componentRole;
			}
		}

		internal void OnApplicationStyleChanged() { this.Invalidate(); }

		void ISupportInitialize.BeginInit() { this.BeginUpdate(); }
		void ISupportInitialize.EndInit() { this.EndUpdate(); }
	}
}
