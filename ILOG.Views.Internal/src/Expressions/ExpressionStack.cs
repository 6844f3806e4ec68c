/*
 * A stack of expression nodes backed by an ArrayList whose last element is the top. top returns
 * null when the stack is empty, while Pop throws a FormatException reported as a parse error.
 */
using System;
using System.Collections;

namespace ILOG.Views.Internal.Expressions
{
  internal class ExpressionStack
  {
    public IEvaluationNode top() 
    {
      return (Empty()) ? null : (IEvaluationNode)l[l.Count - 1];
    }
    
    public void Push(IEvaluationNode n) 
    {
      l.Add(n);
    }
	
    public IEvaluationNode Pop() 
    {
      IEvaluationNode n = top();
      if (Empty())
        throw new FormatException("parse error: empty stack");
      l.RemoveAt(l.Count - 1);
      return n;
    }

    public OperatorNode TopOp() 
    {
      // Scans from the top down and returns the nearest OperatorNode, skipping operands, or null
      // if there is none.
      for (int i = l.Count - 1; i >= 0; i--) 
        {
          IEvaluationNode t = (IEvaluationNode)l[i];
          if (t is OperatorNode) 
            {
              return (OperatorNode)t;	    
            }
        }
      return null;
    }
	
    public bool Empty() 
    {
      return l.Count == 0;
    }
	
    ArrayList l = new ArrayList();
  }
}
