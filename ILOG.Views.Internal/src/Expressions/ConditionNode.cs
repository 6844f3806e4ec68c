/*
 * Evaluates a conditional (c ? a : b) expression node. The condition is evaluated and converted
 * with Convert.ToBoolean, and then only the chosen branch is evaluated, so resultNode ends up set
 * by that branch.
 */
using System;

namespace ILOG.Views.Internal.Expressions {

  internal class ConditionNode : IEvaluationNode 
  {
    IEvaluationNode condition, ifTrue, ifFalse;
    public ConditionNode()
    {
    }

    public void SetCondition(IEvaluationNode n) 
    {
      this.condition = n;
    }

    public void SetTrue(IEvaluationNode n) 
    {
      this.ifTrue = n;
    }

    public void SetFalse(IEvaluationNode n) 
    {
      this.ifFalse = n;
    }

    public Type NodeType 
    {
      get 
      {
        return this.ifTrue.NodeType;
      }
    }

    public object Eval(IEvaluationContext context, out IEvaluationNode resultNode)
    {
      object result = this.condition.Eval(context, out resultNode);
      bool test;
      try
      {
        // A result that is not a recognizable Boolean, such as the string "yes", throws
        // FormatException and selects ifFalse. Other conversion exceptions are not caught here.
        test = Convert.ToBoolean(result);
      }
      catch (FormatException)
      {
        // If the conversion to a Boolean fail, we just evaluate ifFalse.
        return ifFalse.Eval(context, out resultNode);
      }
      return test ? ifTrue.Eval(context, out resultNode) : ifFalse.Eval(context, out resultNode);
    }

    public override string ToString() 
    {
      return (this.condition != null) ? this.condition.ToString() + "?" + this.ifTrue.ToString() + ":" + this.ifFalse.ToString() : "null";
    }

    public bool IsConstant 
    {
      get 
      {
        return false;
      }
    }

  }
}
