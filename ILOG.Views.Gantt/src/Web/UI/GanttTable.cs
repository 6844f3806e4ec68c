namespace ILOG.Views.Gantt.Web.UI
{
	using ILOG.Views.Internal;
	using ILOG.Views.Windows.Forms;
	using ILOG.Views.Web.UI;
	using ILOG.Views.Gantt.Data;
	using ILOG.Views.Gantt.Windows.Forms;
	using System;
	using System.Collections;
	using System.ComponentModel;

	/// <summary>
	/// Base class for tables displaying objects in a
	/// <see cref="T:IGanttModel"/>.
	/// </summary>
	/// <seealso cref="T:IGanttModel"/>
	[ LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	[ Designer("ILOG.Views.Gantt.Web.UI.Design.GanttTableDesigner")]
	[ DefaultProperty("GanttModel")]
	public abstract class GanttTable : ILOG.Views.Web.UI.TreeTable, IGanttRowController
	{
		ILOG.Views.Gantt.Windows.Forms.GanttTable innerControl;
		EventHandler eventHandlerGanttModelChanging;
		EventHandler eventHandlerGanttModelChanged;

		internal GanttTable(ILOG.Views.Gantt.Windows.Forms.GanttTable table):
			base(table)

		{
			innerControl = table;
			InnerControl.GanttModelChanging +=
				new EventHandler(GanttModelIsChanging);
			InnerControl.GanttModelChanged +=
				new EventHandler(GanttModelHasChanged);
		}

		internal ILOG.Views.Gantt.Windows.Forms.GanttTable InnerControl
		{
			get
			{
				if (!innerControl.IsHandleCreated)
				{
					innerControl.CreateControl();
				}
				return innerControl;
			}
		}

		public override void Dispose()
		{
			InnerControl.GanttModelChanging -=
				new EventHandler(GanttModelIsChanging);
			InnerControl.GanttModelChanged -=
				new EventHandler(GanttModelHasChanged);
			base.Dispose();
		}

		void GanttModelIsChanging (Object sender, EventArgs e)
		{
			if (eventHandlerGanttModelChanging != null)
			{
				eventHandlerGanttModelChanging(this, e);
			}
		}

		void GanttModelHasChanged (Object sender, EventArgs e)
		{
			if (eventHandlerGanttModelChanged != null)
			{
				eventHandlerGanttModelChanged(this, e);
			}
		}

		/// <summary>
		/// Occurs when the <see cref="ILOG.Views.Gantt.Web.UI.GanttTable.GanttModel"/>
		/// property is changing on the control.
		/// </summary>
		/// <seealso cref="P:ILOG.Views.Gantt.Web.UI.GanttTable.GanttModel"/>
		/// <seealso cref="E:ILOG.Views.Gantt.Web.UI.GanttTable.GanttModelChanged"/>
		[ Category("Property Changed")]
		[ Description("Occurs when the GanttModel property is changing on the control.")]

		public event EventHandler GanttModelChanging
		{
			add
			{
				eventHandlerGanttModelChanging += value;
			}
			remove
			{
				eventHandlerGanttModelChanging -= value;
			}
		}
		/// <summary>
		/// Occurs when the <see cref="ILOG.Views.Gantt.Web.UI.GanttTable.GanttModel"/>
		/// property has changed on the control.
		/// </summary>
		/// <seealso cref="P:ILOG.Views.Gantt.Web.UI.GanttTable.GanttModel"/>
		/// <seealso cref="E:ILOG.Views.Gantt.Web.UI.GanttTable.GanttModelChanging"/>
		[ Description("Occurs when the GanttModel property has changed on the control.")]
		[ Category("Property Changed")]

		public event EventHandler GanttModelChanged
		{
			add
			{
				eventHandlerGanttModelChanged += value;
			}
			remove
			{
				eventHandlerGanttModelChanged -= value;
			}
		}
		/// <summary>
		/// Gets the TreeModel to use to create the rows in this table.
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility
			(DesignerSerializationVisibility.Hidden)]
		new public ITreeModel TreeModel
		{
			get
			{
				return base.TreeModel;
			}
		}

		/// <summary>
		/// Gets/Sets the <see cref="T:IGanttModel"/> to show in this table.
		/// </summary>
		[ Bindable(true)]
		[ DesignerSerializationVisibility
			(DesignerSerializationVisibility.Hidden)]
		[ Description("The Gantt data model that contains the data to display in the table.")]
		[ Category("Data")]
		[ AmbientValue(null)]

		public ILOG.Views.Gantt.Data.IGanttModel GanttModel
		{
			get
			{
				return InnerControl.GanttModel;
			}
			set
			{
				InnerControl.GanttModel = value;
			}
		}

		/// <summary>
		/// Gets/Sets the filter expression used to show subsets of rows
		/// depending on their column values.
		/// </summary>
		/// <remarks>If the filter expression is not valid, an
		/// <see cref="T:ArgumentException"/>. A valid filter expression is one
		/// that respects the following conventions:
		/// <list type="bullet">
		/// <item>
		/// <description>The '=' operator can be used to test equality, for
		/// example: name = 'Toto'</description>
		/// </item>
		/// <item>
		/// <description>The '&gt;' and '&lt;' operators can be used for numeric
		/// values or for Strings (with alphabetic order) or Dates (chronological order)
		/// </description>
		/// </item>
		/// <item>
		/// <description>The '*' joker can be used in a String filter, for
		/// example: name = 't*o'</description>
		/// </item>
		/// <item>
		/// <description>The '&amp;' symbol can be used to test 'and' of two
		/// filter expressions, for examples: (name = 'Toto') &amp; (age =
		/// 4)</description>
		/// </item>
		/// <item>
		/// <description>The '|' symbol can be used to test 'or' of two filter
		/// expressions, for examples: (name = 'Toto') | (age = 4)</description>
		/// </item>
		/// </list>
		/// All the string expressions can be inside quotes ('...' or '"...").</remarks>
		/// <seealso cref="T:ILOG.Views.Windows.Forms.IRowFilter"/>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.GanttTable.SetRowFilter(ILOG.Views.Windows.Forms.IRowFilter)"/>
		/// <seealso cref="F:System.String.Empty"/>
		[ Category("Data")]
		[ Description("A filter expression to show subsets of rows depending on their column values.")]
		[ ViewStateProperty]
		[ DefaultValue("")]
		new public string RowFilter
		{
			get
			{
				return InnerControl.RowFilter;
			}
			set
			{
				InnerControl.RowFilter = value;
			}
		}

		/// <summary>
		/// Sets a <see cref="T:IRowFilter"/> to show objects that only
		/// satisfy this filter.
		/// </summary>
		/// <param name="filter">The filter of objects.</param>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.GanttTable.RowFilter"/>
		new public void SetRowFilter (IRowFilter filter)
		{
			InnerControl.SetRowFilter(filter);
		}
		/// <summary>
		/// Always return <see langword="false"/>.
		/// </summary>
		[ Browsable(false)]
		new public bool NeedsMapping
		{
			get
			{
				return InnerControl.NeedsMapping;
			}
		}
		/// <summary>
		/// Reset the view model of the table.
		/// </summary>
		new public void ResetView ()
		{
			InnerControl.ResetView();
		}
		/// <summary>
		/// Sorts the nodes recursively with the comparaison of one mapping
		/// value of the data between the values of the nodes.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="mappingName">The name of the mapping to use for the
		/// comparaison between values.</param>
		/// <param name="ascending"><see langword="true"/> in an ascending
		/// order, <see langword="false"/> in a descending order.</param>
		/// <param name="depth">Parameter is ignored.</param>
		new public void SortRows (object node, string mappingName, bool ascending, int depth)
		{
			InnerControl.SortRows(node, mappingName, ascending, depth);
		}
		/// <summary>
		/// Sorts the nodes recursively with the comparaison of one mapping
		/// value of the data between the values of the nodes.
		/// </summary>
		/// <param name="mappingName">The name of the mapping to use for the
		/// comparaison between values.</param>
		/// <param name="ascending"><see langword="true"/> in an ascending
		/// order, <see langword="false"/> in a descending order.</param>
		new public void SortRows (string mappingName, bool ascending)
		{
			InnerControl.SortRows(mappingName, ascending);
		}
		/// <summary>
		/// Sorts the nodes recursively with a comparer between the values of the
		/// nodes.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="comparer">The comparer used to compare the values
		/// of the nodes.</param>
		/// <param name="depth">Parameter is ignored.</param>
		new public void SortRows (object node, IComparer comparer, int depth)
		{
			InnerControl.SortRows(node, comparer, depth);
		}
		/// <summary>
		/// Sorts the nodes recursively with a comparer between the values of the
		/// nodes.
		/// </summary>
		/// <param name="comparer">The comparer used to compare the values
		/// of the nodes.</param>
		new public void SortRows (IComparer comparer)
		{
			InnerControl.SortRows(comparer);
		}
		/// <summary>
		/// Not implemented in Gantt tables, which are always tree tables.
		/// </summary>
		/// <seealso cref="P:ILOG.Views.Windows.Forms.ITreeModel.IsLeaf"/>
		/// <seealso cref="P:ILOG.Views.Windows.Forms.ITreeModel.IsExpandable"/>
		new public void SetRowGroup (IRowGroup group)
		{
			InnerControl.SetRowGroup(group);
		}
		/// <summary>
		/// Augments the indentation level of the specified node.
		/// </summary>
		/// <param name="node">The node to indent.</param>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.GanttTable.OutdentNode(System.Object)"/>
		new public void IndentNode (object node)
		{
			InnerControl.IndentNode(node);
		}
		/// <summary>
		/// Decreases the indentation level of the specified node.
		/// </summary>
		/// <param name="node">The node to outdent.</param>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.GanttTable.IndentNode(System.Object)"/>
		new public void OutdentNode (object node)
		{
			InnerControl.OutdentNode(node);
		}
		/// <summary>
		/// Moves the specified node up one place in its parent node.
		/// </summary>
		/// <param name="node">The node to move.</param>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.GanttTable.MoveDown(System.Object)"/>
		new public void MoveUp (object node)
		{
			InnerControl.MoveUp(node);
		}
		/// <summary>
		/// Moves the specified node down one place in its parent node.
		/// </summary>
		/// <param name="node">The node to move.</param>
		/// <seealso cref="M:ILOG.Views.Gantt.Web.UI.GanttTable.MoveUp(System.Object)"/>
		new public void MoveDown (object node)
		{
			InnerControl.MoveDown(node);
		}
		/// <summary>
		/// Removes all the rows that are selected.
		/// </summary>
		new public void RemoveSelectedRows ()
		{
			InnerControl.RemoveSelectedRows();
		}

		/// <summary>
		/// Walks the tree depth first from the given node and records, by string ID, what the view
		/// state must restore: rows that are not expanded, rows that are selected, and rows whose
		/// height differs from PreferredRowHeight. A null node stands for the root, which is not
		/// recorded itself; only its descendants are.
		/// </summary>
		void ComputeNodeInfos(Object node,
			ArrayList collapsedNodes,
			ArrayList selectedNodes,
			Hashtable rowHeights)
		{
			if (node != null)
			{
				String nodeID = GetIDFromValue(node);
				// Every saved entry is keyed by ID, so a node without one could never be found
				// again on reload; the walk stops here instead of saving state that cannot be
				// restored.
				if (nodeID == null)
				{
					throw new NullReferenceException("The ID of a node cannot be null !");
				}
				if (!IsRowExpanded(node))
				{
					collapsedNodes.Add(nodeID);
				}
				// A node can be in the model and still have no row, for example when the row
				// filter hides it or a parent is collapsed; -1 means it has no selection to
				// record.
				int index = IndexOfRow(node);
				if (index != -1 && IsSelected(index))
				{
					selectedNodes.Add(nodeID);
				}
				int height = GetRowHeight(node);
				// Only heights that differ from the preferred height are stored, which keeps the
				// view state small. For example, with a preferred height of 20, rows of 20, 32 and
				// 20 save one entry.
				if (height != PreferredRowHeight)
				{
					rowHeights[nodeID] = height;
				}
			}
			int childCount = GetChildCount(node);
			for (int n = 0; n < childCount; n++)
			{
				Object child = GetChild(node, n);
				ComputeNodeInfos(child,
					collapsedNodes,
					selectedNodes,
					rowHeights);
			}
		}

		/// <summary>
		/// Captures the model-related display state under fixed view state keys. An empty list
		/// removes its key rather than storing an empty array, so the load step can treat a missing
		/// key as nothing to restore.
		/// </summary>
		internal void SaveDataRelatedViewState()
		{
			ArrayList collapsedNodes = new ArrayList();
			ArrayList selectedNodes = new ArrayList();
			Hashtable rowHeights = new Hashtable();
			ComputeNodeInfos(null,
				collapsedNodes,
				selectedNodes,
				rowHeights);
			if (collapsedNodes.Count != 0)
			{
				this.ViewState["CollapsedNodes"] = (String[])collapsedNodes.ToArray(typeof(String));
			}
			else
			{
				this.ViewState.Remove("CollapsedNodes");
			}
			if (selectedNodes.Count != 0)
			{
				this.ViewState["SelectedNodes"] = (String[])selectedNodes.ToArray(typeof(String));
			}
			else
			{
				this.ViewState.Remove("SelectedNodes");
			}
			if (rowHeights.Count != 0)
			{
				this.ViewState["RowHeights"] = rowHeights;
			}
			else
			{
				this.ViewState.Remove("RowHeights");
			}
			// CurrentRow and FirstVisibleRow are indexes into the current row order, which can
			// change between requests. Their IDs are saved instead, so the same activities can be
			// found again after a reload.
			if (RowCount > 0)
			{
				this.ViewState["CurrentRowID"] = GetIDFromValue(GetValueAt(CurrentRow));
				this.ViewState["FirstRowID"] = GetIDFromValue(GetValueAt(FirstVisibleRow));
			}
			else
			{
				this.ViewState.Remove("FirstRowID");
				this.ViewState.Remove("CurrentRowID");
			}

		}

		/// <summary>
		/// The order matters. Expanding everything first gives a known starting point. Heights and
		/// collapsed rows are then applied, and row indexes are looked up only after collapsing,
		/// because collapsing changes the index of every row below.
		/// </summary>
		internal void LoadDataRelatedViewState()
		{
			// Rows not listed as collapsed were expanded when the state was saved, so everything
			// is expanded here and the listed rows are collapsed again.
			ExpandAll();
			Hashtable rowHeights = this.ViewState["RowHeights"] as Hashtable;
			if (rowHeights != null)
			{
				foreach (DictionaryEntry entry in rowHeights)
				{
					String id = entry.Key as String;
					// IDs whose activity is no longer in the model resolve to null and are
					// skipped, so deleted activities do not break the reload.
					Object val = GetValueFromID(id);
					if (val != null)
					{
						// The stored value is boxed as Int32 by ComputeNodeInfos; the unboxing
						// cast requires exactly that type.
						SetRowHeight(val, (Int32)entry.Value);
					}
				}
			}
			String[] collapsedNodes =
				(String[])this.ViewState["CollapsedNodes"];
			if (collapsedNodes != null)
			{
				foreach (String id in collapsedNodes)
				{
					Object node = GetValueFromID(id);
					if (node != null)
					{
						CollapseRow(node);
					}
				}
			}

			String currentRowID = this.ViewState["CurrentRowID"] as String;
			if (currentRowID != null)
			{
				Object node = GetValueFromID(currentRowID);
				if (node != null)
				{
					int index = IndexOfRow(node);
					// A node inside a collapsed parent or hidden by the filter has no row index,
					// so the old current row is not restored in that case.
					if (index != -1)
					{
						CurrentRow = index;
					}
				}
			}
			String firstRowID = this.ViewState["FirstRowID"] as String;
			if (firstRowID != null)
			{
				Object node = GetValueFromID(firstRowID);
				if (node != null)
				{
					int index = IndexOfRow(node);
					if (index != -1)
					{
						FirstVisibleRow = index;
					}
				}
			}
			String[] selectedNodes =
				(String[])this.ViewState["SelectedNodes"];
			if (selectedNodes != null)
			{
				// The selection is cleared only when a saved selection exists. If no key was
				// saved, whatever selection the inner control already has is kept.
				ClearSelection();
				foreach (String id in selectedNodes)
				{
					Object node = GetValueFromID(id);
					if (node != null)
					{
						int index = IndexOfRow(node);
						if (index != -1)
						{
							SetSelected(index, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Need to save dataRelated<Key/Value>
		/// </summary>
		protected override Object SaveViewState()
		{
			// The model-related values are written into ViewState before the base class serializes
			// it; written afterwards, they would not be saved.
			SaveDataRelatedViewState();
			return base.SaveViewState();
		}

		/// <summary>
		/// Need to Load internal viewState
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// This is restored only on postback with view state enabled, since the keys exist only
			// after an earlier SaveViewState. It runs before base.OnLoad so that Load handlers of
			// the page see the restored rows.
			if ((this.EnableViewState == true) &&
				(this.Page != null) && (this.Page.IsPostBack == true))
			{
				LoadDataRelatedViewState();
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// Gets a string identifying the specified object.
		/// </summary>
		/// <param name="o">The object to identify by a string.</param>
		protected abstract String GetIDFromValue(Object o);

		/// <summary>
		/// Gets the value of an identifier that was
		/// previously returned by #GetIDFromValue
		/// </summary>
		/// <param name="id">The identifier of the node in the model</param>
		protected abstract Object GetValueFromID(String id);
	}
}
