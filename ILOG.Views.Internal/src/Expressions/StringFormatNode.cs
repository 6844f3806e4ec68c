namespace ILOG.Views.Internal.Expressions {
using System;

/// <summary>
/// Defines the class StringFormatNode.
/// </summary>
class StringFormatNode : IEvaluationNode
{
	private IEvaluationNode _node;
	private String _format;

	/// <summary>
	/// Defines the constructor for the class StringFormatNode.
	/// </summary>
	/// <param name="node">The node</param>
	/// <param name="format">The format</param>
	public StringFormatNode(IEvaluationNode node, String format)
	{
		_node = node;
		// A missing or empty format gives plain {0}. A format of 0.00 gives {0:0.00}, so 3.14159
		// becomes 3.14.
		_format = (format != null && format.Length > 0) ? "{0:" + format + "}" : "{0}";
	}

	/// <summary>
	/// Defines the NodeType property.
	/// Gets the nodeType of the IEvaluationNode object.
	/// </summary>
	public Type NodeType {
		get
		{
			return typeof(String);
		}
	}

	/// <summary>
	/// Defines the Eval method.
	/// </summary>
	/// <param name="ctx">the ctx</param>
	/// <param name="resultNode">the resultNode</param>
	public Object Eval(IEvaluationContext ctx, out IEvaluationNode resultNode)
	{
		
		Object result = _node.Eval(ctx, out resultNode);
		// ctx is dereferenced here, so this node needs a non-null context; the provider is chosen
		// per result value.
		IFormatProvider provider = ctx.GetFormatProvider(result);
		return String.Format(provider, _format, new Object[]{result});
	}

	/// <summary>
	/// Defines the ToString method.
	/// Creates a string representation of this object.
	/// </summary>
	public override String ToString()
	{    
		try 
		{
			// If the format string is malformed, the FormatException is turned into an empty
			// string.
			return String.Format(_format, _node.ToString());
		}
		catch (FormatException) 
		{
			return "";
		}
	}

	/// <summary>
	/// Defines the IsConstant property.
	/// Gets the isConstant of the IEvaluationNode object.
	/// </summary>
	public bool IsConstant {
		get
		{
			return _node.IsConstant;
		}
	}
}
}
