/*
 * Expression-tree node for a function call: it evaluates each argument node in the collection's
 * enumeration order, then calls either a Function fixed at construction or the evaluation
 * context's lookup by name. An empty name, or one the context does not resolve, raises
 * FormatException at evaluation, not at construction.
 */
using System;
using System.Collections;

namespace ILOG.Views.Internal.Expressions
{
	/// <summary>
	/// <para>Deprecated.</para>
	/// </summary> 
  [Serializable()]
  public class FunctionNode : IEvaluationNode
  {
    private string      _name     = null;
    private Function    _function = null;
    private ICollection _args     = null;
    
    public FunctionNode(Function function, ICollection args)
    {
      _function = function;
      _args = args;
    }
    
    /// <summary>
    /// Name-only form: GetFunctionValue is asked on every Eval, so the binding comes from whichever
    /// context is passed at that time.
    /// </summary>
    public FunctionNode(string function, ICollection args)
    {
      _name = function;
      _args = args;
    }
    
    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public object Eval(IEvaluationContext context, out IEvaluationNode resultNode)
    {  
      resultNode = this;
      
      IEvaluationNode node;
      object[] args = new object[_args.Count];
      int n = 0;
      
      // Argument nodes are re-evaluated on every call, and the result nodes they report are
      // discarded.
      foreach(IEvaluationNode arg in _args)
      {
        args[n++] = arg.Eval(context, out node);
      }

      if (_function != null)
      {
        return _function.Eval(args);
      }
      else
      {
        object value;

        if (_name != null && _name.Length != 0 && context != null && context.GetFunctionValue(_name, args, out value))
          return value;
        else 
          throw new FormatException("The function '" + _name + "' cannot be bound !");
      }
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public override string ToString()
    {
      return (_function != null ? _function.GetName() : _name) + "(" + _args.ToString() + ")";
    }
    
    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public System.Type NodeType
    {
     get 
      { 
        return _function.GetNodeType();
      }
    }
    
    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public bool IsConstant 
    {
      get 
      { 
        // RANDOM is never constant, whatever its arguments; any other call, including a name-bound
        // one, is constant exactly when every argument is, and a call with no arguments counts as
        // constant.
        if (_function != null && 
            _function.GetName() == "RANDOM") 
          return false;

        foreach (IEvaluationNode node in _args)
        {
          if (!node.IsConstant) 
            return false;
        }
        
        return true;
      }
    }
  }
}
