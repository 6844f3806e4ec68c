// Stand-in for the missing part of the ILOG Gantt CalendarView (the partial source holds the
// class without CreatingActivityMouseMove). Written from its caller OnMouseMove and from
// CreatingActivityMouseUp, which creates an activity over the interaction interval once the
// creation has started: the interval runs from the pivot date to the date under the mouse, as
// MovingActivityMouseMove does for a resize.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class CalendarView
  {
    private void CreatingActivityMouseMove(MouseEventArgs e)
    {
      Point p = new Point(e.X, e.Y);
      int row;
      bool valid;
      DateTime d = this.GetDate(p, out valid, out row);
      if (valid)
      {
        SetFlag(FlagActivityCreationStarted, true);
        this.SetTemporaryCursor(CreateActivityCursor);
        if (d < _pivotDate)
          _interactionInterval.SetInterval(d, _pivotDate);
        else
          _interactionInterval.SetInterval(_pivotDate, d);
        EditingToolTip.Update(this, ActivityBarStyle.EditAction.FromAndToProperties, _interactionInterval);
        this.Invalidate();
      }
      else
      {
        this.SetTemporaryCursor(Cursors.No);
      }
    }
  }
}
