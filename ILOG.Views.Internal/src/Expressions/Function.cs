/*
 * Provides the built-in named functions of the expression language. Each nested subclass
 * implements one function, and its single instance, created by a static field, registers itself
 * under an upper-case name in a shared list. Callers look a function up by exact name with Find,
 * then pass the already evaluated argument values to Eval. GetNodeType reports the declared result
 * type and EvalDouble converts the result to a double. Date functions read a DateTime argument,
 * string functions work on the text form of their arguments, and numeric functions convert with
 * the invariant culture; a wrong argument count raises FormatException.
 */
using System;
using System.Collections;
using System.Globalization;

namespace ILOG.Views.Internal.Expressions
{
  /// <summary>
  /// <para>Deprecated.</para>
  /// </summary> 
  public abstract class Function
  {  
    /// <summary>
    /// Registry searched by Find and filled by the Function constructor. Static field initializers
    /// run in textual order, so this list must stay declared above the function fields below;
    /// otherwise their constructors would call Add on a null reference during type initialization.
    /// </summary>
    private static ArrayList functionNodes = new ArrayList();

    /// <summary>
    /// Each of these fields exists so that constructing it registers one function, and none of them
    /// is read elsewhere in this class. The string passed is the exact name Find matches, so adding
    /// a built-in means adding a subclass and one such field.
    /// </summary>
    private static Function dayOfWeek = 
      new DayOfWeek("WEEKDAY"); 
    private static Function minute = new Minute("MINUTE"); 
    private static Function second = new Second("SECOND"); 
    private static Function milli = new MilliSecond("MILLISECOND"); 
    private static Function hour = 
      new Hour("HOUR"); 
    private static Function day = new Day("DAY"); 
    private static Function month = new Month("MONTH"); 
    private static Function y = new Year("YEAR"); 
    private static Function io = 
      new FindString("FIND"); 
    private static Function subs = new Mid("MID"); 
    private static Function upper = 
      new Upper("UPPER"); 
    private static Function lower = 
      new Lower("LOWER"); 
    private static Function trim = 
      new Trim("TRIM"); 
    private static Function len = new Len("LEN"); 
    private static Function f1 = 
      new Concat("CONCATENATE"); 
    private static Function f2 = new Max("MAX"); 
    private static Function type = 
      new TypeFunction("TYPE"); 
    private static Function f3 = new Min("MIN"); 
    private static Function f4 = 
      new Function4("DATE"); 
    private static Function df1 = 
      new Atan2("ATAN2"); 
    private static Function df2 = 
      new Sqrt("SQRT"); 
    private static Function df3 = 
      new Random("RANDOM"); 
    private static Function uf0 = 
      new Abs("ABS"); 
    private static Function uf1 = 
      new Acos("ACOS"); 
    private static Function uf2 = 
      new Asin("ASIN"); 
    private static Function uf3 = 
      new Atan("ATAN"); 
    private static Function uf4 = 
      new Ceil("CEILING"); 
    private static Function uf5 = new Cos("COS"); 
    private static Function uf6 = new Exp("EXP"); 
    private static Function uf7 = 
      new Floor("FLOOR"); 
    private static Function uf8 = new Log("LOG"); 
    private static Function uf9 = new Rint("RINT"); 
    private static Function uf10 = 
      new Round("ROUND"); 
    private static Function uf11 = new Sin("SIN"); 
    private static Function uf13 = new Tan("TAN");   

    /// <summary>
    /// Upper-case name given at construction; Find compares against it with case-sensitive ordinal
    /// equality.
    /// </summary>
    private string name;

    /// <summary>
    /// Receives argument values the caller has already evaluated, in call order, and returns the
    /// boxed result; each subclass decides how many arguments it accepts.
    /// </summary>
    public abstract object Eval(object[] args);

    /// <summary>
    /// Linear scan in registration order, so the first function registered under a name wins.
    /// string.Equals is ordinal and case-sensitive: Find("SQRT") returns the square-root function
    /// while Find("sqrt") returns null. Reading functionNodes forces the static initializers to
    /// have run, so every built-in is registered before the scan.
    /// </summary>
    public static Function Find(string fun)
    {
      int count = functionNodes.Count;

      for (int index = 0; index < count; ++index)
      {
        string functionName = ((Function) functionNodes[index]).name;
      
        if (functionName.Equals(fun))
          return (Function) functionNodes[index];
      }

      return null;
    }

    /// <summary>
    /// Every instance adds itself to the shared list and nothing removes it; a second instance with
    /// an existing name is stored, but Find keeps returning the first.
    /// </summary>
    protected Function(string n)
    {
      name = n;
      functionNodes.Add(this);
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public string GetName()
    {
      return name;
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public virtual Type GetNodeType()
    {
      // Default result type, kept by the subclasses that do not override it: CONCATENATE, MAX,
      // MIN, TYPE and DATE.
      return typeof(string);
    }

    /// <summary>
    /// <para>Deprecated.</para>
    /// </summary>
    public virtual double EvalDouble(object[] args)
    {
      // Converts whatever Eval returns with the invariant culture: LEN's int 5 becomes 5.0, the
      // string "2.5" becomes 2.5, and a non-numeric string throws FormatException. DoubleFunction
      // subclasses override this, because their Eval calls back into EvalDouble.
      return Convert.ToDouble(Eval(args), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// WEEKDAY: day of the week of a DateTime argument, taken from the current culture's calendar.
    /// </summary>
    private class DayOfWeek : Function
    {
      public DayOfWeek(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        // Any non-DateTime argument, including a date held as a string, yields 0 instead of an
        // error; the other date-part functions below follow the same rule.
        if (args[0] is DateTime)
        {
          // The result is the boxed System.DayOfWeek enumeration value, where Sunday is 0 and
          // Saturday is 6; EvalDouble converts it to that number.
          return CultureInfo.CurrentCulture.DateTimeFormat.Calendar.GetDayOfWeek((DateTime) args[0]); 
        }
        else
        {
          return 0;            
        }
      }
    }

    private class Minute : Function
    {
      public Minute(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Read straight from the DateTime, 0 to 59, as a boxed int, unlike the functions that go
          // through the culture's calendar.
          return ((DateTime) args[0]).Minute;
        }
        else
        {
          return 0;
        }
      }
    }

    private class Second : Function
    {
      public Second(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Seconds component, 0 to 59, boxed as an int.
          return ((DateTime)args[0]).Second;
        }
        else
        {
          return 0;
        }
      }
    }

    private class MilliSecond : Function
    {
      public MilliSecond(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Millisecond component, 0 to 999, obtained through the current culture's calendar.
          return CultureInfo.CurrentCulture.DateTimeFormat.Calendar.GetMilliseconds((DateTime)args[0]);
        }
        else
        {
          return 0;
        }
      }
    }

    private class Hour : Function
    {
      public Hour(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Hour on a 24-hour clock, 0 to 23.
          return ((DateTime)args[0]).Hour;
        }
        else
        {
          return 0;
        }
      }
    }

    private class Day : Function
    {
      public Day(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Day of the month in the current culture's calendar, so the value can differ from
          // DateTime.Day when that calendar is not Gregorian.
          return CultureInfo.CurrentCulture.DateTimeFormat.Calendar.GetDayOfMonth((DateTime)args[0]); 
        }
        else
        {
          return 0;
        }
      }
    }

    private class Month : Function
    {
      public Month(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Month number as counted by the current culture's calendar, not necessarily
          // DateTime.Month.
          return CultureInfo.CurrentCulture.DateTimeFormat.Calendar.GetMonth((DateTime)args[0]);
        }
        else
        {
          return 0;
        }
      }
    }

    private class Year : Function
    {
      public Year(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        if (args[0] is DateTime)
        {
          // Year as counted by the current culture's calendar; a calendar with another era base
          // gives a different number than DateTime.Year.
          return CultureInfo.CurrentCulture.DateTimeFormat.Calendar.GetYear((DateTime)args[0]);
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// FIND: zero-based position of the second argument's text inside the first argument's text, or
    /// -1 when absent, returned as a double.
    /// </summary>
    private class FindString : Function
    {
      public FindString(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || (args.Length != 2 && args.Length != 3))
        {
          throw new System.FormatException("Error: function " + GetName() + " expects two or three arguments.");
        }

        if (args.Length == 2)
        {
          // string.IndexOf(string) uses a culture-sensitive comparison; FIND("banana", "an") gives
          // 1.0.
          return (double) args[0].ToString().IndexOf(args[1].ToString());
        }
        else
        {
          // The optional third argument is the start position, truncated toward zero by the int
          // cast: FIND("banana", "an", 2.9) starts at 2 and gives 3.0. A start beyond the text
          // length makes IndexOf throw ArgumentOutOfRangeException.
          return (double) args[0].ToString().IndexOf(args[1].ToString(), 
                                                     (int) Convert.ToDouble(args[2], CultureInfo.InvariantCulture));
        }
      }
    }

    /// <summary>
    /// MID(text, start, length): substring beginning at a zero-based position.
    /// </summary>
    private class Mid : Function
    {
      public Mid(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(string);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 3)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects three arguments.");
        }

        // Start and length stay doubles until after clamping and are then truncated by the int
        // casts: start 1.7 with length 1.5 on "abc" clamps the length to 1.3 and takes
        // Substring(1, 1), giving "b".
        string str = args[0].ToString();
        double startIndex = Convert.ToDouble(args[1], CultureInfo.InvariantCulture);
        double length = Convert.ToDouble(args[2], CultureInfo.InvariantCulture);

        // Out-of-range requests return the int -1 rather than a string or an exception; because
        // start must be below the length, every call on an empty text lands here.
        if (startIndex < 0.0 || length < 0.0)
        {
          return -1;
        }

        if (startIndex >= (double) str.Length)
        {
          return -1;
        }

        // Clamps the length so the substring never runs past the end: MID("expression", 2, 3)
        // gives "pre", and MID("abc", 1, 10) clamps 10 to 2 and gives "bc".
        length = Math.Min(length, (double) str.Length - startIndex);

        return str.Substring((int) startIndex, (int) length);
      }
    }

    private class Upper : Function
    {
      public Upper(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(string);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        // Casing follows the current culture, so results for some letters, such as i, can differ
        // between cultures.
        return args[0].ToString().ToUpper(CultureInfo.CurrentCulture);
      }
    }

    private class Lower : Function
    {
      public Lower(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(string);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        // Lower-casing also follows the current culture.
        return args[0].ToString().ToLower(CultureInfo.CurrentCulture);
      }
    }

    private class Trim : Function
    {
      public Trim(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(string);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        // Removes leading and trailing white space only; inner spaces stay.
        return args[0].ToString().Trim();
      }
    }

    private class Len : Function
    {
      public Len(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        // Counts the UTF-16 characters of the argument's text form and returns a boxed int;
        // LEN(12.5) is 4 because the number prints as four characters.
        return args[0].ToString().Length;
      }
    }

    /// <summary>
    /// Base for numeric functions: Eval forwards to EvalDouble and boxes the double. A subclass
    /// must override EvalDouble, since the inherited EvalDouble calls Eval and the two would call
    /// each other without end.
    /// </summary>
    private class DoubleFunction : Function
    {
      public DoubleFunction(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override Type GetNodeType()
      {
        return typeof(double);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        return EvalDouble(args);
      }
    }

    /// <summary>
    /// Numeric functions of exactly one argument: EvalDouble checks the count, converts the
    /// argument, and passes the double to the Eval(double) overload that each subclass overrides.
    /// </summary>
    private class UnaryDoubleFunction : DoubleFunction
    {
      public UnaryDoubleFunction(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double EvalDouble(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        // Invariant conversion: ABS("-2.5") reads the string as -2.5 and returns 2.5; a bool
        // converts to 1 or 0, and a DateTime throws InvalidCastException.
        double v = Convert.ToDouble(args[0], CultureInfo.InvariantCulture);

        // Overload resolution picks Eval(double) here because v is a double, not the object[]
        // Eval.
        return Eval(v);
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public virtual double Eval(double v)
      {
        // Identity result for a subclass that does not override it.
        return v;
      }
    }

    /// <summary>
    /// CONCATENATE: joins the text form of every argument in order.
    /// </summary>
    private class Concat : Function
    {
      public Concat(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length == 0)
        {
          // No arguments, or a null array, yields an empty string instead of an error.
          return "";
        }

        // ToString uses each value's own formatting: CONCATENATE("a", 1, true) gives "a1True".
        string s = args[0].ToString();

        for (int i = 1; i < args.Length; i++)
        {
          s += args[i].ToString();
        }

        return s;
      }
    }

    /// <summary>
    /// MAX: returns the largest argument object itself, ordered by the current maximum's
    /// IComparable.CompareTo.
    /// </summary>
    private class Max : Function
    {
      public Max(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        // No arguments, or a null array, yields null.
        if (args == null || args.Length == 0)
        {
          return null;
        }

        object max = args[0];
      
        for (int index = 1; index < args.Length; ++index)
        {
          // Only a strictly greater value replaces the current maximum, so among equal values the
          // first is kept; MAX(3, 7, 5) returns 7. Mixed types such as an int and a double make
          // Int32.CompareTo throw ArgumentException.
          if (((IComparable) max).CompareTo((IComparable) args[index]) < 0)
          {
            max = args[index];
          }
        }

        return max;
      }
    }

    private class Min : Function
    {
      public Min(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length == 0)
        {
          return null;
        }

        object min = args[0];
      
        for (int index = 1; index < args.Length; ++index)
        {
          // Mirror of MAX with a strictly smaller test: MIN(3, 7, 5) returns 3, ties keep the
          // first argument, and no arguments gives null.
          if (((IComparable) min).CompareTo(args[index]) > 0)
          {
            min = args[index];
          }
        }

        return min;
      }
    }

    private class TypeFunction : Function
    {
      public TypeFunction(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one argument.");
        }

        // Full name of the argument's runtime type, for example "System.Double" for a number; a
        // null argument throws NullReferenceException.
        return args[0].GetType().FullName;
      }
    }

    /// <summary>
    /// DATE: builds a DateTime from numeric parts, or returns the current local time.
    /// </summary>
    private class Function4 : Function
    {
      public Function4(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override object Eval(object[] args)
      {
        // Accepted shapes are a null array, a single argument whose text is empty, or three to
        // seven arguments; anything else, including an empty array, throws FormatException.
        if (args != null)
        {
          if (args.Length != 1 || !args[0].ToString().Equals(""))
          {
            if (args.Length < 3 || args.Length > 7)
              throw new System.FormatException("Error: function " + GetName() + " expects no argument or " + "three to seven arguments.");
          }
        }

        DateTime date;

        // Arguments are year, month and day, then optional hour, minute, second and millisecond,
        // each defaulting to 0. Each is parsed from its text with int.Parse, so 3.0 (text "3")
        // works while 3.5 throws FormatException, and out-of-range parts make the DateTime
        // constructor throw ArgumentOutOfRangeException.
        if (args != null && args.Length > 1)
        {
          int year = int.Parse(args[0].ToString());
          int month = int.Parse(args[1].ToString());
          int day = int.Parse(args[2].ToString());
          int cnt = args.Length;

          date = new DateTime(year, month, day,
                        cnt > 3 ? int.Parse(args[3].ToString()) : 0, 
	                      cnt > 4 ? int.Parse(args[4].ToString()) : 0, 
	                      cnt > 5 ? int.Parse(args[5].ToString()) : 0,
	                      cnt > 6 ? int.Parse(args[6].ToString()) : 0);
        }
        else
        {
          // Reached for a null array or the single empty argument; the local time is read anew at
          // each evaluation.
          date = DateTime.Now;
        }

        return date;
      }
    }

    /// <summary>
    /// ATAN2: takes two numbers and returns an angle in radians.
    /// </summary>
    private class Atan2 : DoubleFunction
    {
      public Atan2(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double EvalDouble(object[] args)
      {
        if (args == null || args.Length != 2)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects two and only two " +
                                           "arguments.");
        }

        double x = Convert.ToDouble(args[0], CultureInfo.InvariantCulture);
        double y = Convert.ToDouble(args[1], CultureInfo.InvariantCulture);

        // The first argument goes to Math.Atan2's first parameter, which that method treats as the
        // y-coordinate: ATAN2(1, 0) gives π/2, about 1.5708.
        return Math.Atan2(x, y);
      }
    }

    private class Sqrt : DoubleFunction
    {
      public Sqrt(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double EvalDouble(object[] args)
      {
        // SQRT takes one argument and returns its square root: SQRT(9) gives 3.
        if (args == null || args.Length != 1)
        {
          throw new System.FormatException("Error: function " + GetName() + " expects one and only one argument.");
        }

        double x = Convert.ToDouble(args[0], CultureInfo.InvariantCulture);

        // A negative input gives NaN rather than an exception.
        return Math.Sqrt(x);
      }
    }

    private class Random : DoubleFunction
    {
      public Random(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double EvalDouble(object[] args)
      {
        // Written as System.Random because the nested class named Random hides the library type
        // here. Arguments are ignored; the result is a non-negative integer below Int32.MaxValue,
        // returned as a double.
        System.Random rnd = new System.Random(); 
        return rnd.Next();
      }
    }

    private class Abs : UnaryDoubleFunction
    {
      public Abs(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        return Math.Abs(v);
      }
    }

    private class Acos : UnaryDoubleFunction
    {
      public Acos(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Result in radians; inputs outside -1 to 1 give NaN.
        return Math.Acos(v);
      }
    }

    private class Asin : UnaryDoubleFunction
    {
      public Asin(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Result in radians between -π/2 and π/2; inputs outside -1 to 1 give NaN.
        return Math.Asin(v);
      }
    }

    private class Atan : UnaryDoubleFunction
    {
      public Atan(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Result in radians between -π/2 and π/2.
        return Math.Atan(v);
      }
    }

    private class Ceil : UnaryDoubleFunction
    {
      public Ceil(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // CEILING(-1.5) gives -1 and CEILING(1.2) gives 2.
        return Math.Ceiling(v);
      }
    }

    private class Cos : UnaryDoubleFunction
    {
      public Cos(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Argument in radians.
        return Math.Cos(v);
      }
    }

    private class Exp : UnaryDoubleFunction
    {
      public Exp(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // EXP(1) gives e, about 2.71828; large inputs overflow to positive infinity.
        return Math.Exp(v);
      }
    }

    private class Floor : UnaryDoubleFunction
    {
      public Floor(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // FLOOR(-1.5) gives -2.
        return Math.Floor(v);
      }
    }

    private class Log : UnaryDoubleFunction
    {
      public Log(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Natural logarithm: LOG(0) gives negative infinity and a negative argument gives NaN.
        return Math.Log(v);
      }
    }

    private class Rint : UnaryDoubleFunction
    {
      public Rint(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Math.Round without a mode rounds halves to the nearest even number: RINT(2.5) gives 2
        // and RINT(3.5) gives 4.
        return Math.Round(v);
      }
    }

    private class Round : UnaryDoubleFunction
    {
      public Round(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Same call as RINT, so ROUND(0.5) gives 0 and ROUND(1.5) gives 2.
        return Math.Round(v);
      }
    }

    private class Sin : UnaryDoubleFunction
    {
      public Sin(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Argument in radians.
        return Math.Sin(v);
      }
    }

    private class Tan : UnaryDoubleFunction
    {
      public Tan(string n) : base(n)
      {
      }

      /// <summary>
      /// <para>Deprecated.</para>
      /// </summary>
      public override double Eval(double v)
      {
        // Argument in radians; near odd multiples of π/2 the result grows very large.
        return Math.Tan(v);
      }
    }
  }
}
