namespace ILOG.Views.Internal.Expressions {
using System;


/// <summary>
/// Defines the VariableNode for evaluation tree.
/// </summary>
public class VariableNode : IEvaluationNode
{
	private string _name;

	/// <summary>
	/// Defines the constructor for the class VariableNode.
	/// </summary>
	/// <param name="name">The name</param>
	public VariableNode(String name)
	{
		_name = name;
	}

	/// <summary>
	/// Defines the Name property.
	/// Gets the name of the VariableNode object.
	/// </summary>
	public String Name 
	{
		get 
		{
			return _name;
		}

	}

	/// <summary>
	/// Defines the Eval method.
	/// </summary>
	/// <param name="context">the context</param>
	/// <param name="resultNode">the resultNode</param>
	public Object Eval(IEvaluationContext context, out IEvaluationNode resultNode)
	{
		// The result node is this variable, so a later conversion of the value can take its source
		// into account.
		resultNode = this;
		Object value;
		// A null context or an unknown name is an error, not a null value.
		if (context != null && context.GetVariableValue(Name, out value))
			return value;
		else
			throw new FormatException("The variable '" + Name + "' cannot be bounded !"); 
	}

	/// <summary>
	/// Defines the NodeType property.
	/// Gets the nodeType of the VariableNode object.
	/// </summary>
	public Type NodeType 
	{
		get 
		{
			return typeof(String);
		}
	}
		
	/// <summary>
	/// Defines the ToString method.
	/// Creates a string representation of this object.
	/// </summary>
	public override String ToString()
	{
		return "v[" + Name + "]";
	}

	/// <summary>
	/// Defines the IsConstant property.
	/// Gets the isConstant of the VariableNode object.
	/// </summary>
	public bool IsConstant {
		get
		{
			// A tree holding a variable is not constant wherever parents pass IsConstant up, as
			// Parenthesis and StringFormatNode do.
			return false;
		}
	}

}
}
