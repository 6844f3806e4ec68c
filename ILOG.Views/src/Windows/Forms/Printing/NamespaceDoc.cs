using System.Drawing.Printing;

namespace ILOG.Views.Windows.Forms.Printing
{
    /// <summary>
    /// <para>
    /// This namespace defines a labelling library with a set of common user interface controls.
    /// </para>
    /// <para>
    /// In version 5.0, JViews/NET has gained a brand new architecture, built on a new scalable
    /// graphics engine and hosted in Windows Forms. This release preserves the familiar and
    /// much appreciated API of version 3.0 to ensure ease of migration,
    /// while providing greater performance, scalability, flexibility and customization.
    /// </para>
    /// <para>
    /// The purpose of the <b>Printing</b> library is to control header and footer values
    /// in conjunction with the .NET <see cref="System.Drawing.Printing.PrintDocument"/> class.
    /// </para>
    /// <para>
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Header"/> and
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Footer"/>
    /// does not exist in <see cref="System.Drawing.Printing"/> namespace.
    /// So, these classes has been added to JViews/NET to improve the standard printing process.
    /// </para>
    /// <para>
    /// You enable the use of a header and/or footer by setting the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument.AddHeadersAndFooters"/>
    /// property of your <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument"/> to
    /// True.
    /// </para>
    /// <para>
    /// The <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter"/> instance will be computed
    /// automatically with the <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrinting"/> class.
    /// </para>
    /// <para>
    /// Headers and footers are templates that contain placeholders that are substituted at the time
    /// the document is printed.
    /// This means that the header or footer text can change depending on the particular pages being
    /// printed and other circumstances.
    /// You create placeholders by using a combination of specially designated characters in your
    /// header and footer strings.
    /// </para>
    /// </summary>
    class NamespaceDoc
    {
    }
}
