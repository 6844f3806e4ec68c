/*
 * Holds a fixed value as an expression node. Eval returns the value and reports this node as
 * resultNode, and NodeType is the value's runtime type.
 */
using System;

namespace ILOG.Views.Internal.Expressions
{
  internal class ConstantNode : IEvaluationNode
  {
    public ConstantNode(Object v) 
    {
      value = v;
    }

    public Type NodeType 
    {
      get 
      {
        return value.GetType();
      }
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

    public bool IsConstant 
    {
      get 
      {
        return true;
      }
    }

    private Object value;
  }
}
