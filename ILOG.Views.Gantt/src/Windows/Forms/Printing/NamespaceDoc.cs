namespace ILOG.Views.Gantt.Windows.Forms.Printing 
{
  /* <namespacedoc>
  <summary>
  Namespace <c>ILOG.Views.Gantt.Windows.Forms.Printing</c> contains a set of
  classes for printing a Hierarchy chart.
	</summary>

    <namespaceattributes>
        <attribute name="VSNETDesignerSerializerType">ILOG.Diagrammer.Design.VSNETNamespaceSerializer</attribute>
        <attribute name="NetFrameworkDesignerSerializerType">ILOG.Diagrammer.Design.NetFrameworkNamespaceSerializer</attribute>
    </namespaceattributes>

    <overviewdoc>
        <p>
        The <c>Windows.Forms.Printing</c> namespace contains classes used by a <see cref="Gantt.Printing.GanttPrintDocument"/>.
        These classes support the handling of pages and bands that are used in printing.
        </p>
	</overviewdoc>
  </namespacedoc>
	*/
  class NamespaceDoc{}
}
