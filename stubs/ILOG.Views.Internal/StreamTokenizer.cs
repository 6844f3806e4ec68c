// Stand-in for the ILOG Views StreamTokenizer (ILOG.Views.Internal), which the expression parser
// (Expressions/Expression.cs) uses but the partial source does not hold. Written from that caller:
// it splits a text into words, numbers, quoted strings and single ordinary characters, with the
// character classes that the caller sets (QuoteChar, OrdinaryChar, WordChars, ParseNumbers).
using System;
using System.IO;
using System.Text;

namespace ILOG.Views.Internal
{
  /// <summary>
  /// Stand-in: a tokenizer over a <see cref="TextReader"/>.
  /// </summary>
  public class StreamTokenizer
  {
    /// <summary>End of the input.</summary>
    public const int TT_EOF = -1;
    /// <summary>A number, read into <see cref="nval"/>.</summary>
    public const int TT_NUMBER = -2;
    /// <summary>A word, read into <see cref="sval"/>.</summary>
    public const int TT_WORD = -3;
    /// <summary>No token read yet.</summary>
    public const int TT_NOTHING = -4;

    /// <summary>The type of the last token: TT_*, a quote character or an ordinary character.</summary>
    public int ttype = TT_NOTHING;
    /// <summary>The text of the last word or quoted string.</summary>
    public string sval;
    /// <summary>The value of the last number.</summary>
    public double nval;

    private const byte Whitespace = 1;
    private const byte Word = 2;
    private const byte Numeric = 4;
    private const byte Quote = 8;

    private readonly TextReader _reader;
    private readonly byte[] _class = new byte[256];
    private bool _pushedBack;
    private int _peek = -2;

    public StreamTokenizer(TextReader reader)
    {
      if (reader == null)
        throw new ArgumentNullException("reader");
      _reader = reader;
      WordChars('a', 'z');
      WordChars('A', 'Z');
      WordChars(160, 255);
      WhitespaceChars(0, ' ');
      QuoteChar('"');
      QuoteChar('\'');
    }

    /// <summary>Characters from low to high are part of words.</summary>
    public void WordChars(int low, int high)
    {
      for (int c = Math.Max(low, 0); c <= high && c < _class.Length; c++)
        _class[c] |= Word;
    }

    /// <summary>Characters from low to high separate tokens.</summary>
    public void WhitespaceChars(int low, int high)
    {
      for (int c = Math.Max(low, 0); c <= high && c < _class.Length; c++)
        _class[c] = Whitespace;
    }

    /// <summary>The character is returned as a token of its own.</summary>
    public void OrdinaryChar(int c)
    {
      if (c >= 0 && c < _class.Length)
        _class[c] = 0;
    }

    /// <summary>The character opens and closes a quoted string.</summary>
    public void QuoteChar(int c)
    {
      if (c >= 0 && c < _class.Length)
        _class[c] = Quote;
    }

    /// <summary>Digits, '.' and '-' start numbers.</summary>
    public void ParseNumbers()
    {
      for (int c = '0'; c <= '9'; c++)
        _class[c] |= Numeric;
      _class['.'] |= Numeric;
      _class['-'] |= Numeric;
    }

    /// <summary>The next call to NextToken returns the current token again.</summary>
    public void PushBack()
    {
      if (ttype != TT_NOTHING)
        _pushedBack = true;
    }

    private int Read()
    {
      if (_peek != -2)
      {
        int c = _peek;
        _peek = -2;
        return c;
      }
      return _reader.Read();
    }

    private int Peek()
    {
      if (_peek == -2)
        _peek = _reader.Read();
      return _peek;
    }

    private byte ClassOf(int c)
    {
      if (c < 0)
        return 0;
      if (c < _class.Length)
        return _class[c];
      return Char.IsWhiteSpace((char)c) ? Whitespace : Word;
    }

    /// <summary>Reads the text up to the given character, which is consumed, into sval.</summary>
    public void ReadUntil(char end)
    {
      _pushedBack = false;
      StringBuilder sb = new StringBuilder();
      int c;
      while ((c = Read()) != -1 && c != end)
        sb.Append((char)c);
      sval = sb.ToString();
      ttype = (c == -1) ? TT_EOF : end;
    }

    /// <summary>Reads the next token and returns its type.</summary>
    public int NextToken()
    {
      if (_pushedBack)
      {
        _pushedBack = false;
        return ttype;
      }
      sval = null;

      int c = Read();
      while (c != -1 && (ClassOf(c) & Whitespace) != 0)
        c = Read();
      if (c == -1)
        return ttype = TT_EOF;

      byte cls = ClassOf(c);

      if ((cls & Numeric) != 0)
      {
        bool negative = false;
        if (c == '-')
        {
          int n = Peek();
          if (n != '.' && (n < '0' || n > '9'))
            return ttype = '-';
          negative = true;
          c = Read();
        }
        StringBuilder digits = new StringBuilder();
        bool dot = false;
        while (true)
        {
          if (c >= '0' && c <= '9')
            digits.Append((char)c);
          else if (c == '.' && !dot)
          {
            dot = true;
            digits.Append('.');
          }
          else
            break;
          c = Read();
        }
        _peek = c;
        string text = digits.ToString();
        double v = (text == "." || text.Length == 0) ? 0.0
          : Double.Parse(text.StartsWith(".") ? "0" + text : text, System.Globalization.CultureInfo.InvariantCulture);
        nval = negative ? -v : v;
        return ttype = TT_NUMBER;
      }

      if ((cls & Word) != 0)
      {
        StringBuilder sb = new StringBuilder();
        while (c != -1 && (ClassOf(c) & (Word | Numeric)) != 0)
        {
          sb.Append((char)c);
          c = Read();
        }
        _peek = c;
        sval = sb.ToString();
        return ttype = TT_WORD;
      }

      if ((cls & Quote) != 0)
      {
        int quote = c;
        StringBuilder sb = new StringBuilder();
        while ((c = Read()) != -1 && c != quote)
        {
          // A backslash takes the next character as it is.
          if (c == '\\')
          {
            c = Read();
            if (c == -1)
              break;
          }
          sb.Append((char)c);
        }
        sval = sb.ToString();
        return ttype = quote;
      }

      return ttype = c;
    }

    public override string ToString()
    {
      switch (ttype)
      {
        case TT_EOF: return "Token[EOF]";
        case TT_NUMBER: return "Token[n=" + nval + "]";
        case TT_WORD: return "Token[" + sval + "]";
        case TT_NOTHING: return "Token[NOTHING]";
        default: return "Token['" + (char)ttype + "']";
      }
    }
  }
}
