/*
 * Implements a tree of arbitrary objects, with helper walks over any ITreeModel and the event data
 * that describes a change to it. DefaultTreeModel keeps two tables: for each parent (or a private
 * root object standing for null), its ordered list of children, and for each node, its parent,
 * which is null at the top level. Public Insert and Remove methods update both tables through the
 * private *Internal methods and then raise TreeModelChanged with a TreeModelChangeEventArgs. When
 * ChildProperty is set, every inserted object's property of that name is read and its value
 * becomes that node's subtree, so a whole object graph can be loaded from the top-level
 * collection.
 */
using System;
using System.Collections;
using System.ComponentModel;

using ILOG.Views;
using ILOG.Views.Internal.Collections;

namespace ILOG.Views.Windows.Forms {

public class TreeModelChangeEventArgs: EventArgs
{
	TreeModelAction    _action;
	object             _node;
	int                _index;
	int                _oldIndex;
	/// <summary>
	/// Holds the affected children for Add and Delete, the changed nodes for PropertyChange, and
	/// the old and new parents, in slots 0 and 1, for Move. Nodes and Children both return this
	/// same array.
	/// </summary>
	object[]           _children;
	string             _property;
	object             _value;

	public TreeModelChangeEventArgs()
	{
		_action = TreeModelAction.Reset;
	}

	public TreeModelChangeEventArgs(object node)
	{
		_action = TreeModelAction.Reset;
		_node = node;
	}

	public TreeModelChangeEventArgs(TreeModelAction action,
			object node, int index, object[] children)
	{
		_action   = action;
		_node     = node;
		_index    = index;
		_children = children;
	}

	public TreeModelChangeEventArgs(object node,
			string propertyName, object value)
	{
		_action          = TreeModelAction.PropertyChange;
		_children 		 = new object[1];
		_children[0]     = node;
		_property        = propertyName;
		_value           = value;
	}

	public TreeModelChangeEventArgs(object[] nodes,
			string propertyName)
	{
		_action   = TreeModelAction.PropertyChange;
		_children = nodes;
		_property = propertyName;
	}

	public TreeModelChangeEventArgs(string propertyName)
	{
		_action = TreeModelAction.PropertyChange;
		_property = propertyName;
	}

	public TreeModelChangeEventArgs(object node,
			object oldParent, int oldIndex,
			object newParent, int index)
	{
		_action     = TreeModelAction.Move;
		_node       = node;
		_index      = index;
		_oldIndex   = oldIndex;
		_children   = new object[2];
		_children[0]= oldParent;
		_children[1]= newParent;
	}

	public object Node
	{
		get { 
			return _node;
		}
	}

	public object[] Nodes
	{
		get {
			return _children;
		}
	}

	public int Index
	{
		get {
			return _index;
		}
	}

	public int OldIndex 
	{
		get {
			return _oldIndex;
		}
	}

	public object[] Children
	{
		get {
			return _children;
		}
	}

	public TreeModelAction Action
	{
		get {
			return _action;
		}
	}

	public string Property
	{
		get {
			return _property;
		}
	}

	public object Value
	{
		get {
			return _value;
		}
	}

	/// <summary>
	/// OldParent and NewParent read slots 0 and 1, which only the Move constructor fills with
	/// parents.
	/// </summary>
	public object OldParent
	{
		get {
			return _children[0];
		}
	}

	public object NewParent
	{
		get {
			return _children[1];
		}
	}
} // class TreeModelChangeEventArgs

public sealed class TreeModelUtil
{
	TreeModelUtil()
	{
	}

	/// <summary>
	/// Counts parent steps up to a top-level node; a top-level node has depth 0 and its child has
	/// depth 1.
	/// </summary>
	public static int GetDepth(ITreeModel model, object node)
	{
		int depth = 0;
		while (model.GetParent(node) != null) {
			node = model.GetParent(node);
			++depth;
		}
		return depth;
	}

	/// <summary>
	/// Returns the next sibling, or null for the last child. A top-level node has a null parent,
	/// which the model takes to mean the top level.
	/// </summary>
	public static object GetSibling(ITreeModel model, object node)
	{
		object parent = model.GetParent(node);
		int index = model.GetIndexOfChild(parent, node);
		if (index + 1 >= model.GetChildCount(parent))
			return null;
		return model.GetChild(parent, index + 1);
	}

	/// <summary>
	/// Returns the previous sibling, or null for the first child.
	/// </summary>
	public static object GetUpSibling(ITreeModel model, object node)
	{
		object parent = model.GetParent(node);
		int index = model.GetIndexOfChild(parent, node);
		if (index == 0)
			return null;
		return model.GetChild(parent, index - 1);
	}

	public static object GetLastChild(ITreeModel model, object node)
	{
		int count = model.GetChildCount(node);
		if (count <= 0)
			return null;
		return model.GetChild(node, count - 1);
	}

	public static object GetFirstChild(ITreeModel model, object node)
	{
		if (model.GetChildCount(node) <= 0)
			return null;
		return model.GetChild(node, 0);
	}

	/// <summary>
	/// Checks strict ancestry: the walk starts at node's parent, so a node is never its own
	/// ancestor.
	/// </summary>
	public static bool IsAnAncestor(ITreeModel model,
			object parent, object node)
	{
		if (parent == null || node == null)
			return false;
		node = model.GetParent(node);
		while (node != null) {
			if (parent == node)
				return true;
			node = model.GetParent(node);
		}
		return false;
	}

	/// <summary>
	/// Counts all descendants recursively, not counting node itself. For example, two children with
	/// three children each give 2 + 3 + 3 = 8.
	/// </summary>
	public static int GetTotalChildCount(ITreeModel model, object node)
	{
		int count = model.GetChildCount(node);
		int n = count;
		for (int i = 0; i < n; ++i) {
			object child = model.GetChild(node, i);
			count += TreeModelUtil.GetTotalChildCount(model, child);
		}
		return count;
	}

	/// <summary>
	/// Records node1 and all its ancestors, returning early if node2 is one of them, then walks up
	/// from node2's parent until it reaches a recorded node. Two nodes in different top-level
	/// subtrees have no shared object ancestor, so the result is null.
	/// </summary>
	public static object GetCommonAncestor(ITreeModel model,
			object node1, object node2)
	{
		if (node1 == node2)
			return node1;
		if ((node1 == null) || (node2 == null))
			return null;
		HashSet set = new HashSet();
		set.Add(node1);
		node1 = model.GetParent(node1);
		while (node1 != null) {
			if (node1 == node2)
				return node1;
			set.Add(node1);
			node1 = model.GetParent(node1);
		}
		node2 = model.GetParent(node2);
		while (node2 != null) {
			if (set.Contains(node2))
				return node2;
			node2 = model.GetParent(node2);
		}
		return null;
	}
} // class TreeModelUtil

public class DefaultTreeModel : MarshalByValueComponent, ITreeModel 
{
	public event TreeModelChangeEventHandler TreeModelChanged;

	/// <summary>
	/// Stands in for the null parent as the key of the top-level child list, because parent null is
	/// mapped to this object before any lookup in _children.
	/// </summary>
	object _root = new object();
	/// <summary>
	/// Maps each node to its ArrayList of children. A node whose children have all been removed
	/// keeps its key with a null value.
	/// </summary>
	Hashtable _children = new Hashtable();
	/// <summary>
	/// Maps each node in the tree to its parent, with null for top-level nodes; Contains tests for
	/// the key, so top-level nodes count as contained.
	/// </summary>
	Hashtable _parents  = new Hashtable();
	string _childProperty = "";

	public DefaultTreeModel()
	{
	}

	public DefaultTreeModel(ICollection collection)
		: this (collection, null)
	{
	}

	public DefaultTreeModel(ICollection collection, string childProperty)
	{
		_childProperty = childProperty;
		InsertRange(null, collection, 0);
	}

	protected virtual void OnModelChanged(TreeModelChangeEventArgs e)
	{
		if (TreeModelChanged != null) {
			TreeModelChanged(this, e);
		}
	}

	[DefaultValue("")]
	[Description("The property used to retrieve the children of a node.")]
	public string ChildProperty
	{
		get {
			return _childProperty;
		}

		// A new value rebuilds the whole tree from the current top-level list, because every
		// subtree was read through the old property. If the rebuild throws, the property and both
		// tables are restored from the clones and the exception is passed on. A Reset event is
		// raised even when the tree is empty.
		set {
			if (_childProperty != value) {
				string old = _childProperty;
				_childProperty = value;
				// Update the model
				ArrayList children = _children[_root] as ArrayList;
				if (children != null) {
					Hashtable oldParents = (Hashtable)_parents.Clone();
					Hashtable oldChildren = (Hashtable)_children.Clone();
					_parents.Clear();
					_children.Clear();
					try {
						InsertRangeInternal(null, children, 0);
					} catch (Exception) {
						_childProperty = old;
						_parents = oldParents;
						_children = oldChildren;
						throw;
					}
				}
				OnModelChanged(new TreeModelChangeEventArgs());
			}
		}
	}

	public void Add(object parent, object child)
	{
		Insert(parent, child, -1);
	}

	public void Insert(object parent, object child, int index)
	{
		InsertRange(parent, new object[] { child }, index);
	}

	public void AddRange(object parent, ICollection children)
	{
		InsertRange (parent, children, -1);
	}

	/// <summary>
	/// An index below 0 appends. The event gets its own copy of the children and the index as it
	/// was passed, so an append reports -1.
	/// </summary>
	public void InsertRange(object parent, ICollection children, int index)
	{
		InsertRangeInternal(parent, children, index);
		object[] cs = new object[children.Count];
		children.CopyTo(cs, 0);
		OnModelChanged(new TreeModelChangeEventArgs(
				    TreeModelAction.Add, parent, 
				    index, cs));
	}


	public void Remove(object parent, object child)
	{
		int i = GetIndexOfChild(parent, child);
		if (i != -1)
			RemoveRange(parent, i, 1);
	}

	public void RemoveAt(object parent, int index)
	{
		RemoveRange(parent, index, 1);
	}

	/// <summary>
	/// Each child's subtree is unlinked first, and only then are the children removed from the
	/// list. A parent left with no children gets a null list, so IsLeaf and GetChildCount treat it
	/// as a leaf.
	/// </summary>
	public void RemoveRange(object parent, int index, int count)
	{
		if (count <= 0) {
			return;
		}
		object node = (parent == null) ? _root : parent;
		object[] removedChild = new object[count];
		for (int i = 0; i < count; ++i) {
			object child = GetChild(parent, index + i);
			RemoveInternal(child);
			removedChild[i] = child;
		}
		ArrayList children = _children[node] as ArrayList;
		children.RemoveRange(index, count);
		if (children.Count == 0)
			_children[node] = null;
		OnModelChanged(new TreeModelChangeEventArgs(
				    TreeModelAction.Delete, parent,
				    index, removedChild));
	}

	/// <summary>
	/// A node with no child list throws IndexOutOfRangeException for any index; otherwise,
	/// ArrayList bounds checking applies.
	/// </summary>
	public virtual object GetChild(object node, int index)
	{
		if (node == null)
			node = _root;
		ArrayList children = _children[node] as ArrayList;
		if (children == null) {
			throw new IndexOutOfRangeException("No child at this "
					+ "index !");
		}
		return children[index];
	}

	public virtual int GetChildCount(object node)
	{
		if (node == null)
			node = _root;
		ArrayList children = _children[node] as ArrayList;
		if (children == null) {
			return 0;
		}
		return children.Count;
	}

	public virtual bool IsLeaf(object node)
	{
		ArrayList children = _children[node] as ArrayList;
		return (children == null || children.Count == 0);
	}

	public virtual int GetIndexOfChild(object parent, object child)
	{
		if (parent == null)
			parent = _root;
		ArrayList children = _children[parent] as ArrayList;
		if (children == null) {
			return -1;
		}
		return children.IndexOf(child);
	}

	public virtual object GetParent(object node)
	{
		return _parents[node];
	}

	public virtual bool Contains(object node)
	{
		return _parents.Contains(node);
	}

	/// <summary>
	/// Reads the property named by ChildProperty through TypeDescriptor. It returns null, meaning
	/// no children, when the name is empty or the object has no such property.
	/// </summary>
	object GetPropertyChild(object obj)
	{
		if (ChildProperty != null && ChildProperty.Length != 0) {
			PropertyDescriptorCollection properties =
					TypeDescriptor.GetProperties(obj);
            PropertyDescriptor descriptor =  properties[ChildProperty];
        	if (descriptor != null) {
				return descriptor.GetValue(obj);
			}
		}
		return null;
	}

	/// <summary>
	/// A child must have the same type as its parent or derive from it; top-level nodes, whose
	/// parent is null, are not checked. A collection property value becomes the child list, and any
	/// other non-null value becomes a single child, recursing through the whole graph.
	/// </summary>
	void InsertInternal(object parent, object child)
	{
		if (parent != null && parent.GetType() != child.GetType() &&
				!(child.GetType().IsSubclassOf(parent.GetType())))
			throw new NotSupportedException("DefaultTreeModel : object"
					+ " of the tree model must have the same type !");
		_parents[child] = parent;
		object child2 = GetPropertyChild(child);
		if (child2 != null) {
			if (child2 is ICollection) {
				InsertRangeInternal(child, child2 as ICollection,
						0);
			} else {
				InsertRangeInternal(child, new object[] { 
						child2 }, 0);
			}
		}
	}

	void InsertRangeInternal(object parent, ICollection children, int index)
	{
		object node = (parent == null) ? _root : parent;
		ArrayList childs = _children[node] as ArrayList;
		if (childs == null) {
			childs = new ArrayList();
			_children[node] = childs;
		}
		if (index < 0)
			index = childs.Count;
		// The children are put into the list before their links are recorded, so the rollback
		// below removes exactly the index..index+Count range it added.
		childs.InsertRange(index, children);
		try {
			foreach (object child in children) {
				InsertInternal(parent, child);
			}
		} catch (NotSupportedException) {
			// A node of the wrong type takes the whole range back out, with the links and
			// subtrees already recorded, so the model is as it was before the call.
			childs.RemoveRange(index, children.Count);
			foreach (object child in children)
				RemoveInternal(child);
			throw;
		}
	}

	/// <summary>
	/// Removes the node's parent link and then clears its subtree depth first. The node's own child
	/// list is nulled rather than removed, and it is left untouched in its parent's list for the
	/// caller to handle.
	/// </summary>
	void RemoveInternal(object node)
	{
		_parents.Remove(node);
		int count = GetChildCount(node);
		for (int i = 0; i < count; ++i) {
			RemoveInternal(GetChild(node, i));
		}
		_children[node] = null;
	}
} // class DefaultTreeModel
}
