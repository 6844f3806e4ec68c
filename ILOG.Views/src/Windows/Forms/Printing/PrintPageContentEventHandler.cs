using Drawing = System.Drawing ;

namespace ILOG.Views.Windows.Forms.Printing
{
  /// <summary>This is a delegate of type <see cref="PrintPageContentEventHandler"/>.</summary>
  public delegate void PrintPageContentEventHandler(object sender, System.Drawing.Printing.PrintPageEventArgs e);
}
