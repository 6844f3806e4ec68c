// Stand-in for ILOG's TableRow (ILOG.Views.Windows.Forms), which TreeTable uses but the partial
// source does not hold. Written from its callers: a row of the table holds its value, its height,
// and its index and top position, which TreeTable keeps current.
using System;

namespace ILOG.Views.Windows.Forms
{
  internal class TableRow
  {
    internal object value;
    internal int height;
    internal int index;
    internal int position;

    internal TableRow(object value, int height)
    {
      this.value = value;
      this.height = height;
    }
  }
}
