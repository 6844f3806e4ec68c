// Stand-in for the missing part of the ILOG Gantt EditedConstraint (the partial source holds the
// class without its parameterless constructor). Written from its caller EditedConstraintList's
// IBindingList.AddNew: a new row of the constraints grid, with no original constraint and no
// activity yet, and the default type (end to start) and lag.
namespace ILOG.Views.Gantt.Windows.Forms
{
  internal partial class EditedConstraint
  {
    public EditedConstraint()
    {
    }
  }
}
