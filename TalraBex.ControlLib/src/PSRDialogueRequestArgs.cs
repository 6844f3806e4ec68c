/*
 * Carries which part of the PSR form a dialogue request concerns. The value is fixed at
 * construction and read through SubControl.
 */
using System;
using System.Windows.Forms;

namespace TalraBex.ControlLib
{
  // EventArgs object for PSR Form.
  public class PSRDialogueRequestArgs : EventArgs
  {

    #region Type Definitions

    public enum ePSRSubControl
    {
      /// <summary>
      /// An ordinary enum member and the default value of ePSRSubControl, not a null reference.
      /// </summary>
      Null,
      HeaderSection,
      AGGrid,
      DueMilestoneGrid,
      FutureMilestonesGrid
    }

    #endregion // Type Definitions

    #region Private Variables

    private ePSRSubControl mSubControl;

    #endregion

    #region Accessors

    public ePSRSubControl SubControl
    {
      get
      {
        return mSubControl;
      }
    }

    #endregion

    #region Constructors

    // Constructor
    public PSRDialogueRequestArgs( ePSRSubControl xiSubControl )
    {
      mSubControl = xiSubControl;
    }

    #endregion
  }
}
