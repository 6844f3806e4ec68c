namespace ILOG.Views.Internal.Expressions
{
using System;
using System.Collections;
using System.Resources;
using System.IO;
using System.Text;
using System.Globalization;

/// <summary>
/// Defines the class Expression.
/// </summary>
public class Expression
{
	private static ResourceManager res = new ResourceManager(typeof(Expression)); 

	/// <summary>
	/// The Expression.ParseState enumeration.
	/// </summary>
	public enum ParseState
	{
		///<summary>Not yet parsed</summary>
		NotParsed,
		///<summary>Expression with at least one variable</summary>
		Variable,
		///<summary>Constant expression</summary>
		Constant,
		///<summary>Parsing Failed</summary>
		Error
	}

	private string _value;
	/// <summary>
	/// _root and _state are cached together; Reset clears both whenever Value is set, so each text
	/// is parsed at most once.
	/// </summary>
	private ParseState _state = ParseState.NotParsed;
	private IEvaluationNode _root = null;

	/// <summary>
	/// Defines the default constructor for class Expression.
	/// Constructs a new instance of the <see cref="Expression">Expression</see> class.
	/// </summary>
	public Expression() : this("")
	{
	}

	/// <summary>
	/// Defines the string constructor for class Expression.
	/// Constructs a new instance of the <see cref="Expression">Expression</see> class.
	/// </summary>
	/// <param name="v">the string</param>
	public Expression(string v) 
	{
		// The constructor stores v as given; only the Value setter turns null into an empty
		// string.
		_value = v;
	}

	/// <summary>
	/// Defines the Value property.
	/// Gets or sets the value of the Expression object.
	/// </summary>
	public String Value 
	{
		get
		{
			return _value;
		}
		set
		{
			/* ensure it's not null */
			_value = (value == null) ? "" : value;
			Reset();
		}
	}

	///<summary>
	/// Defines the Parse method.
	///</summary>
	public void Parse()
	{
		// Only NotParsed triggers parsing. After a failure the state stays Error until Value is
		// set again, so later calls neither retry nor throw.
		if (_state == ParseState.NotParsed)
		{
			try
			{
				_root = ParseRoot(_value);
				// An empty tree also counts as Constant.
				_state = (_root != null && !_root.IsConstant) ? ParseState.Variable : ParseState.Constant;
			}
			catch (Exception) 
			{
				// The failure is recorded before rethrowing so callers can still read State.
				_root = null;
				_state = ParseState.Error;
				throw;
			}
		}
	}

	/// <summary>
	/// Defines the State property.
	/// Gets the state of the Expression object.
	/// </summary>
	public ParseState State 
	{
		get { return _state; }	
	}

	/// <summary>
	/// Defines the IsConstant property.
	/// Gets the isConstant of the Expression object.
	/// </summary>
	public bool IsConstant {
		get {
			Parse();
			return _state == ParseState.Constant;
		}
	}

	/// <summary>
	/// Defines the ToString method.
	/// Creates a string representation of this object.
	/// </summary>
	public override String ToString ()
	{
		return Value;
	}

	/// <summary>
	/// Defines the Equals method.
	/// Indicates whether some other object is "equal to" this one.
	/// </summary>
	public override bool Equals (Object o) {
		// Equality and the hash use only the text, not the parse state, so two instances with the
		// same text are equal even if only one has been parsed.
		if (o == null || !(o is Expression))
			return false;
		Expression e = (Expression)o;
		return e._value == _value;
	}

	/// <summary>
	/// Defines the GetHashCode method.
	/// Returns a hash code for this object.
	/// </summary>
	public override int GetHashCode () {
		return _value.GetHashCode();
	}

	/// <summary>
	/// Defines the Eval method.
	/// </summary>
	/// <param name="context">the context</param>
	/// <param name="resultNode">the resultNode</param>
	public virtual Object Eval(IEvaluationContext context, out IEvaluationNode resultNode)
	{
		// Checked before Parse because Parse does nothing in the Error state; without this check
		// the null root would quietly evaluate to an empty string.
		if (_state == ParseState.Error) throw new FormatException("Cannot evaluate : Parsing failed");
		Parse();
		resultNode = _root;
		return (_root == null) ? "" : _root.Eval(context, out resultNode);
	}


	/// <summary>
	/// Defines the EvalDouble method.
	/// </summary>
	/// <param name="context">the context</param>
	public double EvalDouble(IEvaluationContext context)
	{
		IEvaluationNode resultNode;
		Object value = Eval(context, out resultNode);
		if (value is double) return (double) value;
		else if (value == null) return 0;
		else 
		{
 			// The context's converter is tried first; Convert is the fallback when there is no
 			// context or it returns null.
 			Object obj = (context == null) ? null : context.ConvertTo(value, typeof(Double), resultNode);
				 return (obj == null) ? Convert.ToDouble(value) : (double) obj;
		}
	}

	/// <summary>
	/// Defines the EvalInteger method.
	/// </summary>
	/// <param name="context">the context</param>
	public int EvalInteger(IEvaluationContext context)
	{
		// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
		return (int) EvalDouble(context);
	}

	/// <summary>
	/// Defines the EvalString method.
	/// </summary>
	/// <param name="context">the context</param>
	public String EvalString(IEvaluationContext context)
	{
		IEvaluationNode resultNode;
		Object value = Eval(context, out resultNode);
		if (value is String) return (String) value;
		else if (value == null) return String.Empty;
		else
		{
			Object obj = (context == null) ? null : context.ConvertTo(value, typeof(String), resultNode);
			return (obj == null) ? value.ToString() : (String) obj;

		}
	}

	/// <summary>
	/// Defines the EvalBoolean method.
	/// </summary>
	/// <param name="context">the context</param>
	public bool EvalBoolean(IEvaluationContext context)
	{
		IEvaluationNode resultNode;
		Object value = Eval(context, out resultNode);
		if (value is bool) return (bool) value;
		else if (value == null) return false;
		else
		{
			Object obj = (context == null) ? null : context.ConvertTo(value, typeof(Boolean), resultNode);	
			return (obj == null) ? Convert.ToBoolean(value) : (bool) obj;
		}
	}

	/// <summary>
	/// A term stays bare only if it starts with an ASCII letter or '$' and continues with ASCII
	/// letters or digits. "a1" stays bare, while "1a", "a_b" and the empty string need quotes.
	/// </summary>
	private static bool NeedQuote(String s)
	{
		if (s.Length == 0)
			return true;

		char c = s[0];
		if ( (c < 'a' || c > 'z') && (c < 'A' || c > 'Z')
			&& c != '$' ) 
			return true;
		 
		for (int i = 1; i < s.Length; i++) 
		{
			c = s[i];
			if ( (c < 'a' || c > 'z') && (c < 'A' || c > 'Z') && (c < '0' || c > '9') )
				return true;
		}
		return false;
	}

	/// <summary>
	/// Quote, backslash and control characters get a backslash in front and are kept as they are,
	/// so a"b becomes "a\"b".
	/// </summary>
	private static String Quote(String s)
	{
		StringBuilder sb = new StringBuilder(s.Length+4);
		sb.Append('\"');

		for (int i = 0; i < s.Length; i++) 
		{
			char c = s[i];

			switch (c) {

				case '\"':
				case '\\':
				sb.Append('\\');
				break;

				default:
				if (c < ' ')
					sb.Append('\\');
				break;
			}
			sb.Append(c);
		}
		sb.Append('\"');
		return sb.ToString();
	}

	private static String QuoteTerm(String term)
	{
		if (NeedQuote(term))
		   return Quote(term);
		return term;
	}

	private void Reset()
	{
		_root = null;
		_state = ParseState.NotParsed;
	}

	/// <summary>
	/// Defines the CreateStreamTokenizer method.
	/// </summary>
	/// <param name="reader">the reader, an instance of TextReader</param>
	protected virtual StreamTokenizer CreateStreamTokenizer(TextReader reader)
	{
		StreamTokenizer st = new StreamTokenizer(reader);

		// '#' delimits date and time literals, which ParseTerm converts.
		st.QuoteChar('"');
		st.QuoteChar('#');
		st.OrdinaryChar('$');
		st.OrdinaryChar('/');
		st.OrdinaryChar('_');
		// '.', '_', '$', '[' and ']' count as word characters, so a name such as a.b[0] arrives as
		// a single word.
		st.WordChars('.', '.');
		st.WordChars('_', '_');
		st.WordChars('$', '$');
		st.WordChars('[', '[');
		st.WordChars(']', ']');
		st.ParseNumbers();
		// This must come after ParseNumbers so that '-' reaches ParseOperator as its own token and
		// can act as binary or unary minus.
		st.OrdinaryChar('-'); 


		return st;
	}


	IEvaluationNode ParseRoot(String value)
	{
		// The reader is closed on both the success path and the failure path.
		TextReader sr = new StringReader(value); 
		StreamTokenizer st = CreateStreamTokenizer(sr);
		try 
		{
			IEvaluationNode n = Parse(st);
			sr.Close();
			return n;
		}
		catch (Exception) 
		{
			sr.Close();
			throw;
		}
	}

	/// <summary>
	/// Folds the stack from the top: each operator below receives the node above it as its right
	/// operand, and the bottom node becomes the root. An empty stack yields an empty text constant.
	/// Two operands with no operator between them raise FormatException.
	/// </summary>
	IEvaluationNode PopStack(ExpressionStack stack)
	{
		if (stack.Empty())
			return new ConstantNode("");

		IEvaluationNode n = stack.Pop();
		while (stack.top() != null)
		{	
			IEvaluationNode right = stack.top();
			if (right is OperatorNode)
				((OperatorNode)right).SetRight(n);
			else
				throw new FormatException (res.GetString("Error_operator") + right);
			n = stack.Pop();
		}
		if (n == null)
			n = new ConstantNode("");
		return n;
	}

	IEvaluationNode Parse(StreamTokenizer st)
	{
		ExpressionStack stack = new ExpressionStack();
		IEvaluationNode n;
		IEvaluationNode last = null;
		while ((n = NextNode(st)) != null) 
		{
			// A ConditionNode takes everything parsed so far as its condition, so in a ? b : c the
			// test is a.
			if (n is ConditionNode)
			{
				((ConditionNode)n).SetCondition(PopStack(stack));
			}			
			else if (n is OperatorNode)
			{
				// An operator at the start or right after another operator must be unary. After an
				// operator it becomes that operator's right operand and is not pushed, and last
				// keeps pointing at the earlier operator.
				if (last == null || last is OperatorNode)
				{
					OperatorNode current = (OperatorNode)n;
					if (current.IsUnary)
					{
						current.SetUnaryLeft();
						if (last != null)
						{
						
							((OperatorNode)last).SetRight(n);
							continue;
						}
					}
					else
						throw new FormatException("error: consecutive operators " + current);		
				}
				else if (n is OperatorNode)
				{
					OperatorNode current = (OperatorNode) n;
					OperatorNode previous = stack.TopOp();
					// When the operator from TopOp has a smaller or equal Priority, it is closed
					// first. With that rule, a op1 b op2 c becomes (a op1 b) op2 c, which also
					// gives left-to-right grouping for equal priorities. Otherwise only b becomes
					// the left operand, and PopStack later makes current the right operand of op1.
					while (previous != null && previous.Priority <= current.Priority)
					{
						previous.SetRight(stack.Pop());
						// The closed operator becomes an operand: an operator beneath it that binds
						// at least as tightly is closed in turn, so a - b * c - d is ((a - b*c) - d).
						IEvaluationNode closed = stack.Pop();
						previous = stack.TopOp();
						stack.Push(closed);
					}
					current.SetLeft(stack.Pop());
				}
			}

			stack.Push(n); 
			last = n;
		}
		return PopStack(stack);
	}


	IEvaluationNode NextNode(StreamTokenizer st)
	{
		// A null result ends a sub-expression. Callers read st.ttype to learn whether ')', ':',
		// ',', '}' or end of input stopped it.
		int token = st.NextToken();
		IEvaluationNode n, right;
		switch (token) 
		{
			case StreamTokenizer.TT_WORD:
			case '"':
			case '#':
			case '\'':
				return ParseTerm(st);

			case StreamTokenizer.TT_NUMBER:
				return new NumberNode(st.nval);

			case '?':
				// The true branch runs up to ':', and the false branch runs up to the next
				// terminator.
				n = Parse(st);
				if (st.ttype != ':')
					throw new FormatException("Error: operator ? expects a :");
				right = Parse(st);
				ConditionNode condition = new ConditionNode ();
				condition.SetTrue(n);
				condition.SetFalse(right);
				return condition;

			case '(':
				return new Parenthesis(Parse(st));

			case ')':
			case ':':
			case ',':
				return null;

			case StreamTokenizer.TT_EOF:
				return null;

			case '{':
				IEvaluationNode node = Parse(st);
				String format = null;
				// Text after ':' up to '}' is taken verbatim as the format, so {x:0.00} formats x
				// with 0.00.
				if (st.ttype == ':')
				{
					/* format expected : read until } */
					st.ReadUntil('}');
					format = st.sval;
				}
				return new StringFormatNode(node, format);


			case '}':
				return null;
				    
			default:
				return ParseOperator(st, token);
		
		}
	}

	OperatorNode ParseOperator(StreamTokenizer st, int token)
	{
		String s = "" + ((char)token);
		int next = 0;
		switch (token) 
		{
			case '!':
			case '>':
			case '<':
			case '=':
				// One token of lookahead forms two-character operators such as <=, && and ||; any
				// other token is pushed back.
				next = st.NextToken();
				if (next == '=')
					s = (char)token + "=";
				else
					st.PushBack();
				break;


			case '&':
				next = st.NextToken();
				if (next == '&')
					s = (char)token + "&";
				else
					st.PushBack();
				break;


			case '|':
				next = st.NextToken();
				if (next == '|')
					s = (char)token + "|";
				else
					st.PushBack();
				break;

		}

		OperatorNode.OperatorFunction operator_ = OperatorNode.Find(String.Intern(s));
		if (operator_ == null)
			throw new FormatException(res.GetString("Error_unknown_token") + "'" + ((char)token) + "' " + s);
		return new OperatorNode(operator_);
	}

	/// <summary>
	/// Defines the ResolveNode method.
	/// </summary>
	/// <param name="str">the string</param>
	protected virtual IEvaluationNode ResolveNode(String str) 
	{
		// Only pi, true and false are built in, in any letter case. A null result makes ParseTerm
		// treat the word as a variable.
		if (str.ToLower().Equals("pi"))
			return new ConstantNode(Math.PI);
		else if (str.ToLower().Equals("true"))
			return new ConstantNode(true);
		else if (str.ToLower().Equals("false"))
			return new ConstantNode(false);
		return null;
	}

	/// <summary>
	/// Defines the ResolveFunction method.
	/// </summary>
	/// <param name="function">the function</param>
	/// <param name="args">the args</param>
	protected virtual FunctionNode ResolveFunction(string function, ICollection args)
	{
		Function f = Function.Find(function);
		// An unknown name still yields a FunctionNode, built from the name alone.
		return (f != null) ? new FunctionNode(f, args) : new FunctionNode(function, args);
	}

	IEvaluationNode ParseTerm(StreamTokenizer st)
	{
		 
		String sval = st.sval;
		sval = String.Intern(sval);
	   	
		if (st.ttype == '\'' || st.ttype == '"')
			return new ConstantNode(sval);

		if (st.ttype == '#') {
			try 
			{
				// A '#' literal is tried as a DateTime in invariant culture, then as a TimeSpan.
				// If both fail, a FormatException names the literal.
				return new ConstantNode(Convert.ToDateTime(sval, CultureInfo.InvariantCulture));
			}
			catch (FormatException) 
			{
				try 
				{
					return new ConstantNode(TimeSpan.Parse(sval));
				}
				catch (FormatException) 
				{
					throw new FormatException("Cannot convert #" + sval + "# to a DateTime or TimeSpan");
				}
			}
		}
		// One token of lookahead decides between a function call and a plain name; for a plain
		// name the token is pushed back.
		int next = st.NextToken();
		if (next == '(') 
		{
			ArrayList l = new ArrayList();
			IEvaluationNode arg = Parse(st);
			// An empty argument comes back from Parse as an empty text constant, so f() passes one
			// empty argument, which DATE reads as none, and f(a,,b) passes three.
			if (arg != null)
				l.Add(arg);

			// Each argument must end with ',' or ')'; any other terminator, including end of
			// input, means the call was never closed.
			if (st.ttype != ')' && st.ttype != ',')
				throw new FormatException(res.GetString("Error_unclosed") + sval);		
			while (st.ttype == ',')
			{
				arg = Parse(st);
				if (arg != null)
					l.Add(arg);
				if (st.ttype != ')' && st.ttype != ',')
					throw new FormatException(res.GetString("Error_unclosed") + sval);
			}

			return ResolveFunction(sval, l);
		}
		else 
		{
			st.PushBack();
			IEvaluationNode named = ResolveNode(sval);
			return (named == null) ? new VariableNode(sval) : named;
		}
	}
	


}

}
