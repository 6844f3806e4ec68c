/*
 * Carries the details of a row-controller change, and turns an attribute's type name into a
 * tree-table cell editor. Each RowControllerChangeEventArgs constructor fixes the action and fills
 * only the fields that action uses. Fields left unset keep their defaults: Row is -1 where no row
 * is passed, and the count and height are 0. TreeTableEditorAttribute stores only a type name; the
 * editor is built later by CreateEditor through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace ILOG.Views.Windows.Forms {
public class RowControllerChangeEventArgs: EventArgs
{
	RowControllerAction	_action;
	int	_row;
	int	_count;
	int	_height;

	public RowControllerChangeEventArgs()
	{
		_action	= RowControllerAction.Reset;
		_row	= -1;
	}

	public RowControllerChangeEventArgs(RowControllerAction action)
	{
		_action = action;
		_row	= -1;
	}

	/// <summary>
	/// A single-row change, so RowCount is set to 1.
	/// </summary>
	public RowControllerChangeEventArgs(RowControllerAction action,
			int row)
	{
		_action	= action;
		_row	= row;
		_count	= 1;
	}

	public RowControllerChangeEventArgs(RowControllerAction action,
			int row, int count)
	{
		_action	= action;
		_row	= row;
		_count	= count;
	}

	/// <summary>
	/// Two int arguments mean a Resize of one row and one int argument means a Scroll; neither sets
	/// RowCount.
	/// </summary>
	public RowControllerChangeEventArgs(int row,
			int height)
	{
		_action	= RowControllerAction.Resize;
		_row	= row;
		_height	= height;
	}

	public RowControllerChangeEventArgs(int row)
	{
		_action	= RowControllerAction.Scroll;
		_row = row;
	}

	public int Row
	{ 
		get {
			return _row;
		}
	}

	public int RowCount
	{ 
		get {
			return _count;
		}
	}

	public RowControllerAction Action
	{ 
		get {
			return _action;
		}
	}

	public int Height
	{ 
		get {
			return _height;
		}
	}
}// class RowControllerChangeEventArgs

[AttributeUsage(AttributeTargets.All)]
public sealed class TreeTableEditorAttribute: Attribute
{
	string _typeName;

	public TreeTableEditorAttribute(Type type)
			: this(type.AssemblyQualifiedName)
	{
	}

	public TreeTableEditorAttribute(string typeName)
	{
		_typeName = typeName;
	}

	public string TypeName
	{
		get {
			return _typeName;
		}
	}

	/// <summary>
	/// Resolves the stored name and builds an editor through its public parameterless constructor.
	/// An ITreeTableCellEditor type is returned as is, and a GenericValueEditor type is wrapped in
	/// a DefaultTreeTableCellEditor. The result is null when the name does not resolve, the
	/// constructor is missing, or the type is neither. A name without an assembly resolves only
	/// against the calling assembly and mscorlib, as Type.GetType does.
	/// </summary>
	internal ITreeTableCellEditor CreateEditor()
	{
		Type type = Type.GetType(_typeName);
		if (type == null)
			return null;
		if (typeof(ITreeTableCellEditor).IsAssignableFrom(type)) {
			ConstructorInfo constructor =
				type.GetConstructor(new Type[0]);
			if (constructor == null)
				return null;
			return (ITreeTableCellEditor)
				constructor.Invoke(null);
		} else if (typeof(GenericValueEditor).IsAssignableFrom(type)) {
			ConstructorInfo constructor =
				type.GetConstructor(new Type[0]);
			if (constructor == null)
				return null;
			GenericValueEditor editor = (GenericValueEditor)
				constructor.Invoke(null);
			if (editor == null)
				return null;
			return new DefaultTreeTableCellEditor(editor);
		}
		return null;
	}

	
} // class TreeTableEditorAttribute
}
