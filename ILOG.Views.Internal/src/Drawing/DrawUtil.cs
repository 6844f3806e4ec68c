using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ILOG.Views.Internal.Drawing
{
  /// <summary>
  /// A utility class used for drawing.
  /// </summary>
  public sealed class DrawUtil
  {
    /// <summary>
    /// UseThemes determines whether themes should be applied to controls displayed in
    /// dialogs.
    /// </summary>
    /// <remarks>This implies that the application manifest has a dependency on 
    /// Microsoft.Windows.Common-Controls version 6.0, and that the assemblies
    /// comctl32.dll and Uxtheme.dll are found. If any of these condition is not
    /// met, the value is false, unless explicitely set by the user.</remarks>
    public static bool UseThemes
    {
      // The result is computed once and cached. The setter also marks it computed, so an explicit
      // value is never replaced by detection.
      get
      {
        if (!_useThemeComputed)
        {
          _useThemeComputed = true;

          // An exception from either probe is treated as no theme support.
          try
          {
            // We first check that app manifests are supported by the current OS
            _useThemes = OSFeature.Feature.IsPresent(OSFeature.Themes);
            
            // Then we check that it is activated
            if (_useThemes)
              _useThemes = UnsafeNativeMethods.IsThemeActive();
          }
          catch (Exception)
          {
            _useThemes = false;
          }

          if (_useThemes)
          {
            // We assert to find out whether we should use themes or not
            PermissionSet ps = new PermissionSet(null);
            ps.AddPermission(new SecurityPermission(PermissionState.Unrestricted));
            ps.AddPermission(new FileIOPermission(PermissionState.Unrestricted));
            // The assert lets the module listing below run even when callers up the stack lack
            // these permissions; it is reverted in the finally block.
            ps.Assert();

            try
            {
            // Then we check that the assemblies comctl32.dll and Uxtheme are here
              foreach (ProcessModule pm in Process.GetCurrentProcess().Modules)
              {
                // Only a loaded comctl32 below major version 6 turns themes off. If no comctl32
                // module is listed, themes stay on.
                if (pm.ModuleName.ToLower() == "comctl32.dll")
                {
                  FileVersionInfo comctlInfo = pm.FileVersionInfo;
                  if (comctlInfo.FileMajorPart < 6)
                  {
                    _useThemes = false;
                    break;
                  }

                }
              }
            }
            finally
            {
              CodeAccessPermission.RevertAssert();
            }
        }
        }
        return _useThemes;
      }
      set
      {
	_useThemes = value;
        _useThemeComputed = true;
      }
    }

    private DrawUtil()
    {}
    // to forbid instantiations

    /// <summary>
    /// Determines if drop shadows are enabled.
    /// </summary>
    public static bool UseDropShadows
    {
      get
      {
        IntPtr pv = new IntPtr(0);
        // A failed call reads as no drop shadows; on success pv holds the BOOL value.
        if (!UnsafeNativeMethods.SystemParametersInfo(UnsafeNativeMethods.SPI_GETDROPSHADOW, 0, ref pv, 0))
          return false;

        return (pv.ToInt32() != 0);
      }
    }


    private static bool _useThemeComputed = false; // ExcludeFromDocumentation
    private static bool _useThemes = false; // ExcludeFromDocumentation

    /// <summary>
    /// Computes the de dash length of a given pen.
    /// </summary>
    /// <param name="pen"></param>
    /// <returns></returns>
    public static int GetDashLength(Pen pen)
    {
      // Each pattern entry is truncated before summing, so {3.5, 2.5} gives 5, and solid pens give
      // 0. The entries are in pattern units, which GDI+ scales by the pen width.
      int result = 0;

      float[] dashPattern = (pen.DashStyle == DashStyle.Solid) ? null : pen.DashPattern;
      if (dashPattern != null)
      {
        foreach(float o in dashPattern)
        {
          float n = (float)o;
          result += (int)n;
        }
      }
      return result;
    }

    /// <summary>
    /// Erase the decimals of each extremity of the specified rectangle.
    /// </summary>
    /// <remarks>This method is useful when calling Graphics.FillRectangle() to make sure
    /// that the background bitmap is filled out correctly. If these decimals were not erased, one
    /// would see an extra gray band in the left and bottom edges.
    /// </remarks>
    /// <param name="r">The rectangle</param>
    /// <returns>The truncated rectangle</returns>
    public static Rectangle CropRectangle(RectangleF r)
    {
      // Rounds outward so the result always covers r: x=2.3 and width=4.5 give x=2 and width
      // ceil(0.3+4.5)=5, spanning 2..7 around 2.3..6.8.
      float x1 = r.X;
      float y1 = r.Y;
      float x = (float)(Math.Floor(x1));
      float y = (float)(Math.Floor(y1));
      float width = (x1 - x) + r.Width;
      float height = (y1 - y) + r.Height;
      return new Rectangle((int)x, (int)y, (int)Math.Ceiling(width), (int)Math.Ceiling(height));
    }

    /// <summary>
    /// Make public call visible
    /// </summary>
    /// <param name="tabControl">The TabControl</param>
    public static void XPLookForTabControl(TabControl tabControl) {
      // Call this once per control, because each call attaches another set of handlers and none
      // are ever removed.
      tabControl.SizeChanged += new EventHandler(ResetTabControlPages);
      tabControl.SystemColorsChanged += new EventHandler(ResetTabControlPages);
      tabControl.Layout += new LayoutEventHandler(tabControl_Layout);
      UpdateTabPageBackgroundImages(tabControl);
    }

    /// <summary>
    /// Return true if the current application apply theams, false otherwise.
    /// </summary>
    public static bool IsAppThemed() {
      return UseThemes;
    }

    private static void tabControl_Layout(object sender, LayoutEventArgs e) {
      TabControl tabControl = sender as TabControl;
      foreach (TabPage p in tabControl.TabPages) {
        // Rebuilds only when a page lacks an image or its image size no longer matches, so
        // ordinary layout passes do not redraw the bitmap.
        if (p.BackgroundImage == null || p.BackgroundImage.Size != p.Size) {
          UpdateTabPageBackgroundImages(tabControl);
          break;
        }
      }
    }

    private static void ResetTabControlPages(object sender, EventArgs e) {
      TabControl tabControl = sender as TabControl;
      UpdateTabPageBackgroundImages(tabControl);
    }
    
    private static void UpdateTabPageBackgroundImages(TabControl tabControl) {
      if (tabControl.TabPages.Count == 0)
        return;
      
      // Every page shares one bitmap sized from the first page. It is null when there is no theme
      // or the page is empty, which clears the backgrounds.
      Image image = ComputeTabPageBackgroundImage(tabControl.TabPages[0].Size);

      // Must release resources for previous image
      Image oldBackgroundImage = tabControl.TabPages[0].BackgroundImage;

      foreach (TabPage p in tabControl.TabPages) {
        p.BackgroundImage = image;
      }

      // The old image is disposed only after every page points to the new one, so no page is left
      // holding a disposed bitmap.
      if (oldBackgroundImage != null)
        oldBackgroundImage.Dispose();
    }

    private static Image ComputeTabPageBackgroundImage(Size size) {
      // Bitmap rejects a zero dimension, so an empty page gets no image.
      if (size.Width == 0 || size.Height == 0) return null;
      IntPtr theme = OpenThemeData("Tab"); // == VSCLASS_TAB;
      if (theme == IntPtr.Zero) return null; // no theme!
      Bitmap image = new Bitmap(size.Width, size.Height);
      Graphics g = Graphics.FromImage(image);
      try {
        // A new bitmap starts fully transparent, so filling with the window color first makes any
        // pixels the theme part leaves uncovered show that color.
        g.FillRectangle(SystemBrushes.Window, 0, 0, size.Width, size.Height);
        DrawThemeBackground(g, theme, 10, // = TABP_BODY,
                            0, 0, 0, size.Width, size.Height);
      } finally {
        CloseThemeData(theme);
        g.Dispose();
      }
      return image;
    }

    /// <summary>
    /// Retrieves the theme data pointer from the system.
    /// </summary>
    /// <param name="themeName">Name of the theme</param>
    /// <returns>theme data pointer</returns>
    public static IntPtr OpenThemeData(string themeName) {
      IntPtr data = IntPtr.Zero;
      // Zero is returned when themes are off or the native call throws, and callers treat zero as
      // drawing without a theme.
      if (IsAppThemed()) {
        try {
          data = UnsafeNativeMethods.OpenThemeData(IntPtr.Zero, themeName);
        }
        catch (Exception) {
          data = IntPtr.Zero;
        }
      }
      return data;
    }

    /// <summary>
    /// Frees the theme data and any associated resources pointed to by the system.
    /// </summary>
    /// <param name="theme">Theme data pointer</param>
    public static void CloseThemeData(IntPtr theme) {
      if (theme != IntPtr.Zero) {
        UnsafeNativeMethods.CloseThemeData(theme);
      }
    }

    /// <summary>
    /// Draws the background for a window element defined by the system visual style
    /// theme.
    /// </summary>
    /// <param name="g">The graphics object</param>
    /// <param name="theme">theme data pointer</param>
    /// <param name="part">part identifier</param>
    /// <param name="state">state identifier</param>
    /// <param name="rect">Bounding rectangle</param>
    public static void DrawThemeBackground(Graphics g, IntPtr theme,
                                           int part, int state, Rectangle rect) {
      DrawThemeBackground(g, theme, part, state, rect.X, rect.Y, rect.Width, rect.Height);
    }

    /// <summary>
    /// Draws the background for a window element defined by the system visual style
    /// theme.
    /// </summary>
    /// <param name="g">The graphics object</param>
    /// <param name="theme">theme data pointer</param>
    /// <param name="part">part identifier</param>
    /// <param name="state">state identifier</param>
    /// <param name="x">X location</param>
    /// <param name="y">Y location</param>
    /// <param name="width">Bounding rectangle width</param>
    /// <param name="height">Bounding rectangle height</param>
    public static void DrawThemeBackground(Graphics g, IntPtr theme,
                                           int part, int state, int x, int y, int width, int height) {
      RECT bRect = new RECT(x, y, width, height);
      // Both rectangles are in world coordinates. UnsafeUpdateHDC sets the DC mapping so the
      // native call reads them the same way g does.
      RECT cRect = new RECT(Rectangle.Ceiling(g.ClipBounds));

      using (UnsafeUpdateHDC u = new UnsafeUpdateHDC(g)) {
        // No GDI+ drawing on g may happen between GetHdc and ReleaseHdc.
        IntPtr hdc = g.GetHdc();
        UnsafeNativeMethods.DrawThemeBackground(theme, hdc, part, state, ref bRect, ref cRect);
        g.ReleaseHdc(hdc);
      }
    }


  }
}
