/*
 * Declares an empty internal class with only a parameterless constructor.
 */
namespace ILOG.Views.Gantt.Data
{
    class NamespaceDoc
  {
    public NamespaceDoc (){
    }
  }
}
