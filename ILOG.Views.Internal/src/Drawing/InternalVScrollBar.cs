using System.ComponentModel;
using System.Windows.Forms;

namespace ILOG.Views.Internal.Drawing
{
  [ToolboxItem(false)]
  public class InternalHScrollBar : HScrollBar
  {
    protected override void WndProc(ref Message m)
    {
      // This message never reaches the base WndProc. Each capture change drops capture and
      // rebuilds the native control.
      if (m.Msg == WM_CAPTURECHANGED)
      {
        // Don't want to have mouse capture
        this.Capture = false;
        // Must recreate handle since visual style change
        this.RecreateHandle();
      }
      else
      {
        base.WndProc(ref m);
      }
    }

    private static readonly int WM_CAPTURECHANGED = 0x0215;
  }

  [ToolboxItem(false)]
  public class InternalVScrollBar : VScrollBar
  {
    protected override void WndProc(ref Message m)
    {
      // Same handling as InternalHScrollBar.
      if (m.Msg == WM_CAPTURECHANGED)
      {
        // Don't want to have mouse capture
        this.Capture = false;
        // Must recreate handle since visual style change
        this.RecreateHandle();
      }
      else
      {
        base.WndProc(ref m);
      }
    }
    private static readonly int WM_CAPTURECHANGED = 0x0215;
  }
}
