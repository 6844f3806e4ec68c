/*
 * Extends the standard mouse event arguments with a middle-button state, which the constructor
 * stores once and the read-only MiddleButtonState property returns unchanged.
 */
using System.Text;
using System.Windows.Forms;

namespace TalraBex.Common
{
  public class MouseHookEventArgs : MouseEventArgs
  {
    private eMiddleButtonState mMiddleButtonState;

    public MouseHookEventArgs(MouseButtons xiButton, int xiClickCount, int xiXPos, int xiYPos, int xiMouseDelta, eMiddleButtonState xiMiddleButtonState)
      : base(xiButton, xiClickCount, xiXPos, xiYPos, xiMouseDelta)
    {
      // Function-level trace writes come before and after the assignment, so they bracket the
      // constructor's own work.
      Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.Function, _garrovel_EncryptedStringManager.GetString(299));

      mMiddleButtonState = xiMiddleButtonState;

      Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.Function, _garrovel_EncryptedStringManager.GetString(300));
    }

	/// <summary>
	/// There is no setter, so the value is fixed when the object is created.
	/// </summary>
	public eMiddleButtonState MiddleButtonState
	{
	  get
	  {
		return mMiddleButtonState;
	  }
	}
  }
}
