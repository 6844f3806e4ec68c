/*
 * Makes the designer treat a TimeScale's rows as components that belong to the control, so
 * design-time handling covers them too.
 */
namespace ILOG.Views.Gantt.Windows.Forms
{
  using System.Collections;
  using System.ComponentModel.Design;
  using System.Windows.Forms.Design;

  internal class TimeScaleDesigner: ControlDesigner
  {
    #region Methods

    public override ICollection AssociatedComponents
    {
      get
      {
        TimeScale control = Control as TimeScale;
        // Any control that is not a TimeScale falls back to the base set.
        if (control == null)
          return base.AssociatedComponents;
        return control.Rows;
      }
    }

    #endregion
  }
}
