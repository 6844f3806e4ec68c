// Stand-in for the missing part of the ILOG Gantt LoadChart (the partial source holds the class
// without the constructor that its public one chains to). Written from the class's own fields
// and the other time controls (GanttSheet): the component licence check is passed on to
// TimeControl as it is, then the grid and date indicator collections are made, the default
// grids created and the colours set.
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class LoadChart
  {
    internal LoadChart(bool checkLicense) : base(null, checkLicense)
    {
      SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
               | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      _grids = new TimeGridCollection(this);
      CreateDefaultGrids();
      _gridsModified = false;
      _timeIndicators = new DateIndicatorCollection(this);
      InitColors();
    }
  }
}
