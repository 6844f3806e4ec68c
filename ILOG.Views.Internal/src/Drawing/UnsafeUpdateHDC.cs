/*
 * Makes native GDI drawing on a Graphics device context follow that Graphics' visible clip and
 * world transform. The constructor saves the DC state with SaveDC, then selects a clip region
 * built from the transformed visible bounds and sets an anisotropic mapping from the transform's
 * translation and scale. Dispose(true) restores the saved state with RestoreDC, so callers wrap
 * their native calls in a using block.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ILOG.Views.Internal.Drawing
{

  /// <summary>
  /// Prepares the device context of a graphics object so that native drawing
  /// calls honor its clip region and its transform.
  /// </summary>
  public class UnsafeUpdateHDC : IDisposable
  {
    /// <summary>
    /// Saves the state of the device context of the given graphics object and
    /// updates its clip region and mapping.
    /// </summary>
    /// <param name="g">The graphics object</param>
    public UnsafeUpdateHDC(Graphics g)
    {
      // Only the handle value is kept. The Graphics lock is released right away, and the later
      // native calls in this class use the stored value.
      _hdc = g.GetHdc();
      if (_hdc != IntPtr.Zero)
      {
        g.ReleaseHdc(_hdc);
        // SaveDC returns 0 on failure, which Dispose checks before calling RestoreDC.
        _oldHDCStatus = UnsafeNativeMethods.SaveDC(_hdc);
        try
        {
          UpdateClip(g);
          UpdateMapping(g);
        }
        catch
        {
          // If UpdateClip or UpdateMapping fails, for example on a sheared transform, the saved
          // state is restored before the exception propagates.
          Dispose();
          throw;
        }
      }
    }

    /// <summary>
    /// Finalize the object.
    /// </summary>
    ~UnsafeUpdateHDC()
    {
      Dispose(false);
    }

    /// <summary>
    /// Implements IDisposable.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Restores the saved state of the device context.
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        // On the finalizer path (disposing false) the object is only marked disposed, so the DC is
        // restored only by an explicit Dispose.
        if (disposing && _hdc != IntPtr.Zero && _oldHDCStatus != 0)
          UnsafeNativeMethods.RestoreDC(_hdc, _oldHDCStatus);
        _disposed = true;
        _oldHDCStatus = 0;
      }
    }

    private static Rectangle GetTransformedRect(Graphics g, RectangleF r)
    {
      PointF[] points = new PointF[2];
      points[0] = r.Location;
      points[1] = new PointF(r.Right, r.Bottom);
      // Both corners are mapped to device space and then ordered, which keeps width and height
      // non-negative under a negative scale. For example, X 0..10 with scale -1 and offset 100
      // maps to 100 and 90, giving left 90 and right 100.
      g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, points);

      float left, right, top, bottom;
      if (points[0].X > points[1].X)
      {
        left = points[1].X;
        right = points[0].X;
      }
      else
      {
        left = points[0].X;
        right = points[1].X;
      }
      if (points[0].Y > points[1].Y)
      {
        top = points[1].Y;
        bottom = points[0].Y;
      }
      else
      {
        top = points[0].Y;
        bottom = points[1].Y;
      }
      return Rectangle.Round(new RectangleF(left, top, right - left, bottom - top));
    }

    private void UpdateClip(Graphics g)
    {
      Rectangle clip = GetTransformedRect(g, g.VisibleClipBounds);
      IntPtr region = UnsafeNativeMethods.CreateRectRgn(clip.Left, clip.Top, clip.Right, clip.Bottom);
      UnsafeNativeMethods.SelectClipRgn(_hdc, region);
      UnsafeNativeMethods.DeleteObject(region);
    }

    private void UpdateMapping(Graphics g)
    {
      UnsafeNativeMethods.SetMapMode(_hdc, MM_ANISOTROPIC);

      PointF[] points = new PointF[3];
      points[0] = new PointF(0f, 0f);
      points[1] = new PointF(1f, 0f);
      points[2] = new PointF(0f, 1f);
      // The images of the origin and the two unit vectors give the translation (points[0]) and the
      // matrix columns, from which scale and shear are read.
      g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, points);

      float originX = points[0].X;
      float originY = points[0].Y;
      float scaleX = points[1].X - originX;
      float shearY = points[1].Y - originY;
      float shearX = points[2].X - originX;
      float scaleY = points[2].Y - originY;

      if (shearX != 0f || shearY != 0f)
        throw new InvalidOperationException("The transform is not a scale, a translation, nor the identity.");

      // The window origin stays at 0, so the whole translation is carried by the viewport origin.
      UnsafeNativeMethods.SetWindowOrgEx(_hdc, 0, 0, IntPtr.Zero);
      UnsafeNativeMethods.SetViewportOrgEx(_hdc, (int)Math.Round(originX), (int)Math.Round(originY), IntPtr.Zero);

      int windowExtX = 0;
      int windowExtY = 0;
      int viewportExtX = 0;
      int viewportExtY = 0;
      ComputeFactors(scaleX, ref windowExtX, ref viewportExtX);
      ComputeFactors(scaleY, ref windowExtY, ref viewportExtY);
      UnsafeNativeMethods.SetWindowExtEx(_hdc, windowExtX, windowExtY, IntPtr.Zero);
      UnsafeNativeMethods.SetViewportExtEx(_hdc, viewportExtX, viewportExtY, IntPtr.Zero);
    }

    /// <summary>
    /// Expresses the scale m as the integer ratio Ve/We that GDI extents require, keeping about 16
    /// bits of precision. For m = 2 this gives We 32768 and Ve 65536, for m = 0.5 it gives We 32768
    /// and Ve 16384, and above 65535 the ratio is simply m/1.
    /// </summary>
    private static void ComputeFactors(float m, ref int We, ref int Ve)
    {
      if (m > 65535f)
      {
        We = 1;
        Ve = (int)m;
      }
      else if (m > 1f)
      {
        int factor = (int)Math.Round(65536f / m);
        We = factor;
        Ve = (int)Math.Round(factor * m);
      }
      else
      {
        int factor = (int)Math.Round(65536f * m);
        We = factor;
        Ve = (int)(factor * m);
      }
    }

    private const int MM_ANISOTROPIC = 8;

    private bool _disposed = false;
    private IntPtr _hdc = IntPtr.Zero;
    private int _oldHDCStatus = 0;
  }
}
