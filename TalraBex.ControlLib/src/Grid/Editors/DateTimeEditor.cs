/*
 * Provides a date and time editor for grid columns by deriving from the Infragistics
 * UltraDateTimeEditor and implementing ITalraBexColumnEditor. The constructor and all three
 * interface methods do nothing but write FLOW trace entries on entry and exit. As a result,
 * appearance, greyscale and colour requests leave the editor exactly as the base control draws it.
 */
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace TalraBex.ControlLib.Grid.Editors
{
  public class DateTimeEditor : UltraDateTimeEditor, ITalraBexColumnEditor
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public DateTimeEditor() 
    {
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: DateTimeEditor()");
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: DateTimeEditor()");
    }

    #endregion

    #region TalraBexColumnEditor Members

    /// <summary>
    /// Refresh the appearance
    /// </summary>
    public void RefreshAppearance(Infragistics.Win.AppearanceBase xiAppearance, bool xiForceRefresh)
    {
      // Neither argument is read. Unlike the combo editors here, no font data is copied from the
      // grid's appearance.
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: DateTimeEditor.RefreshAppearance()");
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : DateTimeEditor.RefreshAppearance()");
    }

    /// <summary>
    /// Sets to greyscale
    /// </summary>
    public void SetGreyscales()
    {
      // Both colour-mode methods are empty apart from tracing, so switching between greyscale and
      // colour never changes this editor.
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: DateTimeEditor.SetGreyscales()");
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: DateTimeEditor.SetGreyscales()");
    }

    /// <summary>
    /// Sets to colour
    /// </summary>
    public void SetColours()
    {
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: DateTimeEditor.SetColours()");
      TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: DateTimeEditor.SetColours()");
    }
    #endregion
  }
}
