/*
 * Operator nodes of the expression tree. Each operator is a singleton OperatorFunction registered
 * with its symbol and priority in a static list that Find searches. An OperatorNode holds one such
 * operator plus left and right child nodes, placed during parsing through SetLeft, SetRight and
 * SetUnaryLeft. Eval evaluates left then right, rejects null operand values, and hands both values
 * and child nodes to the operator; comparisons share InternalComparer, which first coerces
 * operands of different types to a common type.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Text;

using ILOG.Views.Internal.Expressions;

namespace ILOG.Views.Internal.Expressions
{
	/// <summary>
	/// <para>Deprecated.</para>
	/// </summary> 
  [Serializable()]
    internal class OperatorNode : IEvaluationNode
  {
    private static ResourceManager res = new ResourceManager(typeof(Expression));
    
    private OperatorFunction _function;
    
    /// <summary>
    /// Filled by the OperatorFunction constructor. It must stay declared above the operator fields
    /// further down, because static initializers run in textual order and those constructors call
    /// Add on it.
    /// </summary>
    private static readonly ArrayList operatorFunctions = new ArrayList();

    /// <summary>
    /// Linear, ordinal, case-sensitive scan in registration order that returns the first operator
    /// with the given symbol, or null. Reading the list forces type initialization, so every
    /// operator below already exists.
    /// </summary>
    public static OperatorFunction Find(string fun)
    {
      int count = operatorFunctions.Count;

      for (int index = 0; index < count; ++index)
      {
        OperatorFunction operatorFunction = (OperatorFunction) operatorFunctions[index];
      
        if (operatorFunction.name.Equals(fun))
        {
          return (OperatorFunction) operatorFunctions[index];
        }
      }

      return null;
    }

    /// <summary>
    /// Ordering shared by ==, !=, &lt;, &gt;, &lt;= and &gt;=; it coerces mismatched operand types
    /// before delegating to Comparer.Default.
    /// </summary>
    internal class InternalComparer : IComparer
    {
      public static readonly InternalComparer Instance = new InternalComparer();

      public int Compare(object a, object b)
      {
        // Operands of the same runtime type are compared as they are; OperatorNode.Eval rejects
        // null operand values before any operator runs.
        if (a.GetType() != b.GetType())
        {
          // A string on either side makes the comparison textual: 10 against "9" becomes "10"
          // against "9", and because Comparer.Default compares strings with the current culture,
          // "10" sorts first.
          if (a is string || b is string)
          {
            a = Convert.ToString(a, CultureInfo.InvariantCulture);
            b = Convert.ToString(b, CultureInfo.InvariantCulture);
          }
          else if (a is float || a is decimal || a is double ||
                    b is float || b is decimal || b is double)
          {
            // A floating-point value on either side turns both into doubles, so int 2 against
            // double 2.0 compares equal.
            a = Convert.ToDouble(a, CultureInfo.InvariantCulture);
            b = Convert.ToDouble(b, CultureInfo.InvariantCulture);
          }
          else
          {
            // Remaining mixed types, such as int and long or bool and int, are compared as Int64:
            // int 3 equals long 3, and true becomes 1.
            a = Convert.ToInt64(a, CultureInfo.InvariantCulture);
            b = Convert.ToInt64(b, CultureInfo.InvariantCulture);
          }
        }
      
        return System.Collections.Comparer.Default.Compare(a, b);
      }
    }

    /// <summary>
    /// Base operator holding the symbol, the priority value and a parameter count; its Eval returns
    /// the left value unchanged, and each constructed instance adds itself to operatorFunctions.
    /// </summary>
    public class OperatorFunction
    {
      public string name;
      public int priority;
      /// <summary>
      /// Defaults to 2, and no constructor here sets another value.
      /// </summary>
      public int numparams = 2;
      
      public OperatorFunction(string n, int p)
      {
        priority = p;
        name = n;
        operatorFunctions.Add(this);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public virtual object Eval(object a, object b, IEvaluationNode left, IEvaluationNode right, 
                                 IEvaluationContext context) 
      {
        return a;
      }
    }

    /// <summary>
    /// One singleton per operator. Priorities are 3 for ^ and !, 5 for *, / and %, 6 for + and -, 8
    /// for the orderings, 9 for == and !=, 13 for &amp;&amp; and 14 for ||; a node with its unary
    /// left set reports 1 instead.
    /// </summary>
    private static readonly OperatorFunction lowerOrEqual = 
      new LowerOrEqualOperator(8);
    private static readonly OperatorFunction orOperator = 
      new OrOperator("||", 14);
    private static readonly OperatorFunction andOperator = 
      new AndOperator(13);
    private static readonly OperatorFunction equalOperator = 
      new EqualOperator(9);
    private static readonly OperatorFunction unEqualOperator = 
      new UnEqualOperator("!=", 9);
    private static readonly OperatorFunction greaterOrEqual = 
      new GreaterOrEqualOperator(">=", 8);
    private static readonly OperatorFunction greater = 
      new GreaterThanOperator(8);
    private static readonly OperatorFunction lowerThan = 
      new LowerThanOperator("<", 8);
    private static readonly OperatorFunction of9 = 
      new PlusOperator("+", 6);
    private static readonly OperatorFunction of10 = 
      new MinusOperator("-", 6);
    private static readonly OperatorFunction multiply = 
      new MultiplyOperator("*", 5);
    private static readonly OperatorFunction divide = 
      new DivideOperator(5);
    private static readonly OperatorFunction modulus = 
      new ModulusOperator(5);
    private static readonly OperatorFunction pow = 
      new PowOperator("^", 3); 
    private static readonly OperatorFunction not = 
      new NotOperator("!", 3);

    /// <summary>
    /// Shared sentinel left operand for unary - and !: IsUnarySet tests reference identity against
    /// it, and its value 0 makes unary minus evaluate as 0 - operand.
    /// </summary>
    private static readonly NumberNode leftNode = new NumberNode(0.0);

    private sealed class OrOperator : OperatorFunction
    {
      public OrOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // Both operands are evaluated before this runs, so the right side is computed even when
        // the left is true. Convert.ToBoolean makes a nonzero number true and accepts the string
        // "true".
        return Convert.ToBoolean(a, CultureInfo.InvariantCulture) ||
               Convert.ToBoolean(b, CultureInfo.InvariantCulture);
      }
    }

    private sealed class AndOperator : OperatorFunction
    {
      public AndOperator(int p) : base("&&", p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // As with ||, the right operand has already been evaluated; only the conversion of b is
        // skipped when a is false.
        return Convert.ToBoolean(a, CultureInfo.InvariantCulture) ? 
          Convert.ToBoolean(b, CultureInfo.InvariantCulture) : false;
      }
    }

    private sealed class EqualOperator : OperatorFunction
    {
      public EqualOperator(int p) : base("==", p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // (1 != 0) and (0 != 0) are simply true and false; equality means InternalComparer returns
        // 0, so "1" == 1 holds after coercion to text.
        return (InternalComparer.Instance.Compare(a, b) == 0) ? (1 != 0) : 0 != 0;
      }
    }

    private sealed class UnEqualOperator : OperatorFunction
    {
      public UnEqualOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        return (InternalComparer.Instance.Compare(a, b) != 0) ? (1 != 0) : 0 != 0;
      }
    }

    private sealed class GreaterOrEqualOperator : OperatorFunction
    {
      public GreaterOrEqualOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // >= is the negation of <, so it follows the same coercion rules; lowerThan is read at
        // evaluation time, after type initialization has created it.
        bool s = (bool) lowerThan.Eval(a, b, left, right, context);
        return !s;
      }
    }

    private sealed class LowerOrEqualOperator : OperatorFunction
    {
      public LowerOrEqualOperator(int p) : base("<=", p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // <= is the negation of >, computed through the greater singleton.
        bool n = (bool) greater.Eval(a, b, left, right, context);
        return !n;
      }
    }

    private sealed class GreaterThanOperator : OperatorFunction
    {
      public GreaterThanOperator(int p) : base(">", p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        return (InternalComparer.Instance.Compare(a, b) > 0) ? (1 != 0) : 0 != 0;
      }
    }

    private sealed class LowerThanOperator : OperatorFunction
    {
      public LowerThanOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        return (InternalComparer.Instance.Compare(a, b) < 0) ? (1 != 0) : 0 != 0;
      }
    }

    private sealed class PlusOperator : OperatorFunction
    {
      public PlusOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // Concatenation wins whenever either side is a string: the other side is converted through
        // context.ConvertTo to the string's type, along with its node, so "n=" + 3 concatenates
        // rather than adds.
        if (a is string)
        {
          return (b is string) ? 
            (string)a + (string)b : 
            (string)a + (string) context.ConvertTo(b, a.GetType(), right);
        }
        else if (b is string)
        {
          return (a is string) ? 
            (string)a + (string)b : 
            (string)context.ConvertTo(a, b.GetType(), left) + (string)b;      
        }
        else if (a is DateTime && b is TimeSpan)
        {
          // DateTime plus TimeSpan, in either order, gives a shifted DateTime; two TimeSpans give
          // their sum.
          DateTime d1 = (DateTime)a;
          TimeSpan ts1 = (TimeSpan)b;        
          
          return d1.Add(ts1);
        }
        else if (a is TimeSpan && b is DateTime)
        {
          TimeSpan ts1 = (TimeSpan)a;
          
          return ((DateTime)b).Add(ts1);
        }
        else if (a is TimeSpan && b is TimeSpan)
        {
          TimeSpan ts1 = (TimeSpan)a;
          TimeSpan ts2 = (TimeSpan)b;
          
          return ts1.Add(ts2);
        }
        else
        {
          // Everything else is addition of invariant-culture doubles: 2 + true gives 3, and a
          // DateTime paired with a number throws InvalidCastException.
          return Convert.ToDouble(a, CultureInfo.InvariantCulture) + 
                 Convert.ToDouble(b, CultureInfo.InvariantCulture);
        }
      }
    }

    private sealed class MinusOperator : OperatorFunction
    {
      public MinusOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // DateTime minus DateTime gives the TimeSpan between them; TimeSpan minus TimeSpan and
        // DateTime minus TimeSpan follow. There is no string case, so "5" - 2 converts the string
        // and gives 3.
        if (a is DateTime && b is DateTime)
        {
          DateTime d1 = (DateTime)a;
          DateTime d2 = (DateTime)b;         
          
          return d1.Subtract(d2);
        }
        else if (a is TimeSpan && b is TimeSpan)
        {
          TimeSpan ts1 = (TimeSpan)a;
          TimeSpan ts2 = (TimeSpan)b;
          
          return ts1.Subtract(ts2);
        }
        else if (a is DateTime && b is TimeSpan)
        {
          DateTime d1 = (DateTime)a;
          TimeSpan ts1 = (TimeSpan)b;        
          
          return d1.Subtract(ts1);
        }
        else
        {
          return Convert.ToDouble(a, CultureInfo.InvariantCulture) - 
                 Convert.ToDouble(b, CultureInfo.InvariantCulture);
        }
      }
    }

    private sealed class MultiplyOperator : OperatorFunction
    {
      public MultiplyOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // Always numeric: both operands convert to double with the invariant culture, so a
        // TimeSpan operand throws InvalidCastException.
        return Convert.ToDouble(a, CultureInfo.InvariantCulture) * 
               Convert.ToDouble(b, CultureInfo.InvariantCulture);
      }
    }

    private sealed class DivideOperator : OperatorFunction
    {
      public DivideOperator(int p) : base("/", p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // Double division, so 7 / 2 gives 3.5, and division by zero gives infinity or NaN instead
        // of throwing.
        return Convert.ToDouble(a, CultureInfo.InvariantCulture) / 
               Convert.ToDouble(b, CultureInfo.InvariantCulture);
      }
    }

    private sealed class ModulusOperator : OperatorFunction
    {
      public ModulusOperator(int p) : base("%", p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // Operands are rounded to Int64 first, halves going to the even neighbour: 7.5 % 2 becomes
        // 8 % 2, which is 0. A right operand that rounds to 0 throws DivideByZeroException.
        return Convert.ToInt64(a, CultureInfo.InvariantCulture) % 
               Convert.ToInt64(b, CultureInfo.InvariantCulture);
      }
    }

    private sealed class PowOperator : OperatorFunction
    {
      public PowOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // ^ means power here: 2 ^ 10 gives 1024.0.
        return Math.Pow(Convert.ToDouble(a, CultureInfo.InvariantCulture), 
                        Convert.ToDouble(b, CultureInfo.InvariantCulture));
      }
    }

    private sealed class NotOperator : OperatorFunction
    {
      public NotOperator(string n, int p) : base(n, p)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object a, object b, IEvaluationNode left, 
                                  IEvaluationNode right, IEvaluationContext context)
      {
        // Only the right operand b is read. A bool is negated, an empty string counts as false so
        // !"" is true, and a number gives true only when it equals 0.
        if (b is bool)
        {
          return !(bool) b;
        }
        else if (b is string)
        {
          return ((string)b).Length == 0;      
        }
        else
        {
          return Convert.ToDouble(b, CultureInfo.InvariantCulture) == 0;
        }
      }
    }

    /// <summary>
    /// Child operands; either may be null while parsing, and Eval treats a missing side as 0.
    /// </summary>
    private IEvaluationNode _left  = null;
    private IEvaluationNode _right = null;

    public OperatorNode(OperatorFunction f)
    {
      _function = f;
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public void SetRight(IEvaluationNode b)
    {
      // Fills the first free right slot along the chain of right-hand OperatorNodes: if this
      // node's right is an operator node whose right is still null, b goes there. A non-operator
      // node already in the right slot leaves nowhere to put b, and FormatException is thrown.
      if (_right == null)
        _right = b;
      else if (_right is OperatorNode)
        ((OperatorNode)_right).SetRight(b);
      else
        throw new System.FormatException("Error while parsing operator...");
    }
    
    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public void SetLeft(IEvaluationNode b)
    {
      // Overwrites any existing left operand.
      _left = b;
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public bool IsFilled
    {
      // True once both sides are set; a unary node counts as filled after SetUnaryLeft and
      // SetRight.
      get { return (_left != null && _right != null); }
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public int Priority
    {
      // A unary - or ! with its sentinel left reports 1, below every registered priority, which
      // sets it apart from binary minus at 6.
      get { return (IsUnarySet ? 1 : _function.priority); }
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public object Eval(IEvaluationContext context, out IEvaluationNode resultNode)
    {
      resultNode = this;
      
      IEvaluationNode l = _left;
      IEvaluationNode r = _right;

      // Left is evaluated before right, and a missing child stands in as the int 0. l and r end up
      // as the result nodes the children report and go to the operator, which PlusOperator passes
      // to ConvertTo.
      object leftobj  = (_left == null) ? 0 : _left.Eval(context, out l);
      // A child that evaluates to null stops evaluation with FormatException before the operator
      // runs.
      if (leftobj == null)
        throw new FormatException("Cannot evaluate operator " + _function.name + " : "
                                + "an operand has a null value");
            
      object rightobj = (_right == null) ? 0 : _right.Eval(context, out r);
      if (rightobj == null)
        throw new FormatException("Cannot evaluate operator " + _function.name + " : "
                                + "an operand has a null value");
            
      return _function.Eval(leftobj, rightobj, l, r, context); 
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public override string ToString()
    {
      // Prefix form: 1 + 2 prints as "+(1, 2)", and a missing side prints as null.
      StringBuilder b = new StringBuilder(_function.name);
      
      b.Append("(");
      
      if (_left == null) 
        b.Append("null"); 
      else
        b.Append(_left.ToString());
      
      b.Append(", ");
      
      if (_right == null) 
        b.Append("null"); 
      else
        b.Append(_right.ToString());
      
      b.Append(")");
      
      return b.ToString();
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public bool IsUnary
    {
      // Only - and ! can act as unary operators.
      get { return _function.name == "-" || _function.name == "!"; }
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public bool IsUnarySet
    {
      // Unary only when the left operand is the shared sentinel by reference; a separately created
      // NumberNode(0) does not count.
      get { return IsUnary && _left == leftNode; }
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public void SetUnaryLeft()
    {
      _left = leftNode;
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public System.Type NodeType 
    {
      get 
      { 
        return typeof(double);
      }
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public bool IsConstant 
    {
      // A unary node's sentinel left is constant, so the result rests on the right side; a null
      // right counts as constant.
      get { return _left.IsConstant && (_right == null || _right.IsConstant); }
    } 
  }
}
