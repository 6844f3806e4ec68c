/*
 * Leaf node for a numeric literal: Eval returns the stored double boxed and names this node as the
 * result node, IsConstant is always true, and ToString uses current-culture formatting.
 */
using System;

namespace ILOG.Views.Internal.Expressions
{
	/// <summary>
	/// <para>Deprecated.</para>
	/// </summary> 
  [Serializable()]
  internal class NumberNode : IEvaluationNode
  {
    double value;

    public NumberNode(double v)
    {
      value = v;
    }

    public Type NodeType 
    {
      get { return typeof(double); }
    }

    public object Eval(IEvaluationContext ctx, out IEvaluationNode resultNode)
    {
      resultNode = this;
      return value;
    }

    public override string ToString()
    {
      return value.ToString();
    }
    
    public bool IsConstant { get { return true; } }
  }
}
