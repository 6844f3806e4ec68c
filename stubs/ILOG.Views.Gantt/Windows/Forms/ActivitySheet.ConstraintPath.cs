// Stand-in for the missing part of the ILOG Gantt ActivitySheet (the partial source holds the
// class without the GetConstraintLinkPath that computes a link's route). Written from its
// callers PaintConstraint and the clip-bound overload, and from GetConstraintBounds (links route
// up to constraintLinkOffset outside the bars): a plain orthogonal route from the linked end of
// the source bar (its start or its end, after the constraint type), out by constraintLinkOffset,
// across to the row of the target bar and into its linked end, with an arrow head of
// linkArrowSize there. No route when an activity has no row or bar, or when both bars lie above
// top or both below bottom.
using System;
using System.Drawing;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
  public partial class ActivitySheet
  {
    private bool GetConstraintLinkPath(Graphics g, int top, int bottom, IConstraint constraint,
                                       out PointF[] points, out PointF[] arrow)
    {
      points = null;
      arrow = null;
      if (GetRowIndex(constraint.FromActivity) == -1 || GetRowIndex(constraint.ToActivity) == -1)
        return false;
      RectangleF from = GetActivityBarBounds(g, constraint.FromActivity);
      RectangleF to = GetActivityBarBounds(g, constraint.ToActivity);
      if (from.IsEmpty || to.IsEmpty)
        return false;
      if ((from.Bottom < top && to.Bottom < top) || (from.Top > bottom && to.Top > bottom))
        return false;

      bool fromStart = constraint.Type == ConstraintType.StartToStart || constraint.Type == ConstraintType.StartToEnd;
      bool toStart = constraint.Type == ConstraintType.StartToStart || constraint.Type == ConstraintType.EndToStart;
      bool rtl = IsRightToLeft();
      // In right-to-left layout the start of a bar is its right side.
      float sx = (fromStart != rtl) ? from.Left : from.Right;
      float tx = (toStart != rtl) ? to.Left : to.Right;
      float sy = from.Top + from.Height / 2;
      float ty = to.Top + to.Height / 2;
      float outX = sx + ((fromStart != rtl) ? -constraintLinkOffset : constraintLinkOffset);
      float inX = tx + ((toStart != rtl) ? -constraintLinkOffset : constraintLinkOffset);
      float midY = (sy <= ty) ? Math.Max(from.Bottom, Math.Min(ty, to.Top)) : Math.Min(from.Top, Math.Max(ty, to.Bottom));

      points = new PointF[] {
        new PointF(sx, sy), new PointF(outX, sy), new PointF(outX, midY),
        new PointF(inX, midY), new PointF(inX, ty), new PointF(tx, ty) };

      // The arrow points into the bar: rightwards into a left side, leftwards into a right side.
      float dir = (toStart != rtl) ? 1 : -1;
      float half = linkArrowSize / 2f;
      arrow = new PointF[] {
        new PointF(tx - dir * linkArrowSize, ty - half), new PointF(tx, ty),
        new PointF(tx - dir * linkArrowSize, ty + half) };
      return true;
    }
  }
}
