// Stand-in for the ILOG Views expression interfaces IEvaluationNode and IEvaluationContext
// (ILOG.Views.Internal.Expressions), which the partial source implements and calls but does not
// hold. Members are those that the nodes and contexts implement and that their callers use.
using System;

namespace ILOG.Views.Internal.Expressions
{
  /// <summary>
  /// Stand-in: a node of a parsed expression tree.
  /// </summary>
  public interface IEvaluationNode
  {
    /// <summary>The type of the value that the node gives.</summary>
    Type NodeType { get; }

    /// <summary>Whether the node's value depends on no variable.</summary>
    bool IsConstant { get; }

    /// <summary>Evaluates the node; resultNode is the node the value came from.</summary>
    object Eval(IEvaluationContext context, out IEvaluationNode resultNode);
  }

  /// <summary>
  /// Stand-in: what an expression is evaluated against (variables, functions, conversions).
  /// </summary>
  public interface IEvaluationContext
  {
    bool GetVariableValue(string var, out object value);

    bool GetFunctionValue(string function, object[] args, out object value);

    IFormatProvider GetFormatProvider(object value);

    object ConvertTo(object value, Type type, IEvaluationNode node);
  }
}
