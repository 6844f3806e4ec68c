// Stand-ins for the ILOG design-time helpers that attributes of the partial source name
// (ILOG.Views.Windows.Forms.Design): plain bases of the framework's own editor and serializer.
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace ILOG.Views.Windows.Forms.Design
{
  /// <summary>Stand-in: serializes a TableColumnCollection as the framework's collection serializer does.</summary>
  public class TableColumnsSerializer : CollectionCodeDomSerializer
  {
  }

  /// <summary>Stand-in: edits TreeTable.Columns with the framework's collection editor.</summary>
  public class TableColumnCollectionEditor : CollectionEditor
  {
    public TableColumnCollectionEditor(Type type) : base(type)
    {
    }
  }
}
