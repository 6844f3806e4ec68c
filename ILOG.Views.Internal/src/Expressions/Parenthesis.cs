namespace ILOG.Views.Internal.Expressions
{
using System;

/// <summary>
/// Defines the class Parenthesis.
/// </summary>
class Parenthesis : IEvaluationNode
{
	/// <summary>
	/// A transparent wrapper: type, value, result node and constancy all come from the inner node.
	/// It only keeps the grouping visible in ToString.
	/// </summary>
	internal IEvaluationNode node;

	/// <summary>
	/// Defines the constructor for class Parenthesis.
	/// Constructs a new instance of the <see cref="Parenthesis">Parenthesis</see> class.
	/// </summary>
	public Parenthesis(IEvaluationNode n)
	{
		node = n;
	}

	/// <summary>
	/// Defines the NodeType property.
	/// Gets the nodeType of the IEvaluationNode object.
	/// </summary>
	public Type NodeType 
	{
		get { return node.NodeType; }
	}

	/// <summary>
	/// Defines the Eval method.
	/// </summary>
	/// <param name="context">the context</param>
	/// <param name="resultNode">the resultNode</param>
	public Object Eval(IEvaluationContext context, out IEvaluationNode resultNode)
	{
		return node.Eval(context, out resultNode);
	}

	/// <summary>
	/// Defines the ToString method.
	/// Creates a string representation of this object.
	/// </summary>
	public override String ToString()
	{
		return "(" + node.ToString() + ")";
	}

	/// <summary>
	/// Defines the IsConstant property.
	/// Gets the isConstant of the IEvaluationNode object.
	/// </summary>
	public bool IsConstant {
		get
		{
			return node.IsConstant;
		}
	}
}
}
