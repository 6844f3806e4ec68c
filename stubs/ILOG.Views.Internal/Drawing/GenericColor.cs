// Stand-in for the ILOG Views colour types GenericColor, HSLColor, HSBColor and ColorComponentType
// (ILOG.Views.Internal.Drawing), which the partial source and its converters use but do not hold.
// Written from the callers: a colour read from a System.Drawing.Color, whose lightness and
// saturation (HSL) can be read and changed, and the HSL/HSB forms with their text forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace ILOG.Views.Internal.Drawing
{
  /// <summary>
  /// Stand-in: the colour components that GenericColor reads and changes.
  /// </summary>
  public enum ColorComponentType
  {
    /// <summary>HSL lightness, 0 to 1.</summary>
    Lightness,
    /// <summary>HSL saturation, 0 to 1.</summary>
    ColorGradeSaturation
  }

  /// <summary>
  /// Stand-in: a colour held as hue (degrees), saturation, lightness (0 to 1) and alpha (0 to 1).
  /// Its text form is "hsl(h,s,l,a)" in invariant culture.
  /// </summary>
  [TypeConverter(typeof(HSLColorConverter))]
  public struct HSLColor
  {
    public float Hue;
    public float Saturation;
    public float Lightness;
    public float Alpha;

    public HSLColor(float hue, float saturation, float lightness, float alpha)
    {
      Hue = hue;
      Saturation = saturation;
      Lightness = lightness;
      Alpha = alpha;
    }

    public static HSLColor FromColor(Color c)
    {
      float r = c.R / 255f, g = c.G / 255f, b = c.B / 255f;
      float max = Math.Max(r, Math.Max(g, b));
      float min = Math.Min(r, Math.Min(g, b));
      float l = (max + min) / 2f;
      float s = 0f;
      if (max != min)
        s = (l <= 0.5f) ? (max - min) / (max + min) : (max - min) / (2f - max - min);
      return new HSLColor(c.GetHue(), s, l, c.A / 255f);
    }

    public Color ToColor()
    {
      float r, g, b;
      if (Saturation == 0f)
        r = g = b = Lightness;
      else
      {
        float q = (Lightness < 0.5f) ? Lightness * (1f + Saturation) : Lightness + Saturation - Lightness * Saturation;
        float p = 2f * Lightness - q;
        float h = Hue / 360f;
        r = HueToRgb(p, q, h + 1f / 3f);
        g = HueToRgb(p, q, h);
        b = HueToRgb(p, q, h - 1f / 3f);
      }
      return Color.FromArgb(ToByte(Alpha), ToByte(r), ToByte(g), ToByte(b));
    }

    private static float HueToRgb(float p, float q, float t)
    {
      if (t < 0f) t += 1f;
      if (t > 1f) t -= 1f;
      if (t < 1f / 6f) return p + (q - p) * 6f * t;
      if (t < 0.5f) return q;
      if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
      return p;
    }

    internal static int ToByte(float v)
    {
      return (int)Math.Round(Math.Max(0f, Math.Min(1f, v)) * 255f);
    }

    public static HSLColor Parse(string s)
    {
      float[] v = GenericColor.ParseComponents(s, "hsl");
      return new HSLColor(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
    }

    public override string ToString()
    {
      return String.Format(CultureInfo.InvariantCulture, "hsl({0},{1},{2},{3})", Hue, Saturation, Lightness, Alpha);
    }
  }

  /// <summary>
  /// Stand-in: a colour held as hue (degrees), saturation, brightness (0 to 1) and alpha (0 to 1).
  /// The array form of ColortoHSB and HSBtoRGB is { alpha, hue, saturation, brightness }.
  /// </summary>
  [TypeConverter(typeof(HSBColorConverter))]
  public struct HSBColor
  {
    public float Hue;
    public float Saturation;
    public float Brightness;
    public float Alpha;

    public HSBColor(float hue, float saturation, float brightness, float alpha)
    {
      Hue = hue;
      Saturation = saturation;
      Brightness = brightness;
      Alpha = alpha;
    }

    /// <summary>Fills hsb (or a new array when null) with { alpha, hue, saturation, brightness }.</summary>
    public static float[] ColortoHSB(Color c, float[] hsb)
    {
      if (hsb == null)
        hsb = new float[4];
      float r = c.R / 255f, g = c.G / 255f, b = c.B / 255f;
      float max = Math.Max(r, Math.Max(g, b));
      float min = Math.Min(r, Math.Min(g, b));
      hsb[0] = c.A / 255f;
      hsb[1] = c.GetHue();
      hsb[2] = (max == 0f) ? 0f : (max - min) / max;
      hsb[3] = max;
      return hsb;
    }

    /// <summary>Returns the ARGB value of { alpha, hue, saturation, brightness }.</summary>
    public static int HSBtoRGB(float[] hsb)
    {
      float h = hsb[1], s = hsb[2], v = hsb[3];
      float r, g, b;
      if (s == 0f)
        r = g = b = v;
      else
      {
        float sector = ((h % 360f) + 360f) % 360f / 60f;
        int i = (int)Math.Floor(sector);
        float f = sector - i;
        float p = v * (1f - s);
        float q = v * (1f - s * f);
        float t = v * (1f - s * (1f - f));
        switch (i)
        {
          case 0: r = v; g = t; b = p; break;
          case 1: r = q; g = v; b = p; break;
          case 2: r = p; g = v; b = t; break;
          case 3: r = p; g = q; b = v; break;
          case 4: r = t; g = p; b = v; break;
          default: r = v; g = p; b = q; break;
        }
      }
      return Color.FromArgb(HSLColor.ToByte(hsb[0]), HSLColor.ToByte(r), HSLColor.ToByte(g), HSLColor.ToByte(b)).ToArgb();
    }

    public Color ToColor()
    {
      return Color.FromArgb(HSBtoRGB(new float[] { Alpha, Hue, Saturation, Brightness }));
    }

    public static HSBColor Parse(string s)
    {
      float[] v = GenericColor.ParseComponents(s, "hsb");
      return new HSBColor(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
    }

    public override string ToString()
    {
      return String.Format(CultureInfo.InvariantCulture, "hsb({0},{1},{2},{3})", Hue, Saturation, Brightness, Alpha);
    }
  }

  /// <summary>
  /// Stand-in: a colour whose HSL components can be read and changed; values are immutable, so
  /// SetColorComponent returns a new colour. Its text form is a colour name or #AARRGGBB.
  /// </summary>
  [TypeConverter(typeof(GenericColorConverter))]
  public struct GenericColor
  {
    private readonly Color _color;

    private GenericColor(Color color)
    {
      _color = color;
    }

    public static GenericColor FromColor(Color color)
    {
      return new GenericColor(color);
    }

    public Color ToColor()
    {
      return _color;
    }

    public float GetColorComponent(ColorComponentType type)
    {
      HSLColor hsl = HSLColor.FromColor(_color);
      switch (type)
      {
        case ColorComponentType.Lightness: return hsl.Lightness;
        case ColorComponentType.ColorGradeSaturation: return hsl.Saturation;
        default: throw new ArgumentOutOfRangeException("type");
      }
    }

    public GenericColor SetColorComponent(ColorComponentType type, float value)
    {
      HSLColor hsl = HSLColor.FromColor(_color);
      switch (type)
      {
        case ColorComponentType.Lightness: hsl.Lightness = value; break;
        case ColorComponentType.ColorGradeSaturation: hsl.Saturation = value; break;
        default: throw new ArgumentOutOfRangeException("type");
      }
      return new GenericColor(hsl.ToColor());
    }

    public override bool Equals(object obj)
    {
      return obj is GenericColor && ((GenericColor)obj)._color.ToArgb() == _color.ToArgb();
    }

    public override int GetHashCode()
    {
      return _color.ToArgb();
    }

    public static GenericColor Parse(string s)
    {
      if (s == null)
        throw new ArgumentNullException("s");
      string t = s.Trim();
      if (t.StartsWith("hsl", StringComparison.OrdinalIgnoreCase))
        return new GenericColor(HSLColor.Parse(t).ToColor());
      if (t.StartsWith("hsb", StringComparison.OrdinalIgnoreCase))
        return new GenericColor(HSBColor.Parse(t).ToColor());
      if (t.StartsWith("#"))
      {
        string hex = t.Substring(1);
        int argb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        if (hex.Length == 6)
          argb |= unchecked((int)0xFF000000);
        else if (hex.Length != 8)
          throw new FormatException("Not a color: " + s);
        return new GenericColor(Color.FromArgb(argb));
      }
      Color named = Color.FromName(t);
      if (!named.IsKnownColor)
        throw new FormatException("Not a color: " + s);
      return new GenericColor(named);
    }

    public override string ToString()
    {
      if (_color.IsNamedColor)
        return _color.Name;
      return "#" + _color.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
    }

    /// <summary>Reads "name(a,b,c[,d])" or "a,b,c[,d]" as numbers in invariant culture.</summary>
    internal static float[] ParseComponents(string s, string name)
    {
      if (s == null)
        throw new ArgumentNullException("s");
      string t = s.Trim();
      if (t.StartsWith(name, StringComparison.OrdinalIgnoreCase))
      {
        t = t.Substring(name.Length).Trim();
        if (!t.StartsWith("(") || !t.EndsWith(")"))
          throw new FormatException("Not a color: " + s);
        t = t.Substring(1, t.Length - 2);
      }
      string[] parts = t.Split(',');
      if (parts.Length < 3 || parts.Length > 4)
        throw new FormatException("Not a color: " + s);
      float[] v = new float[parts.Length];
      for (int i = 0; i < parts.Length; i++)
        v[i] = float.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
      return v;
    }
  }
}
