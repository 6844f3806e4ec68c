// This is an undocumented class.
using System.Web;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms.Design;

namespace ILOG.Views.Gantt {
    /// <summary>
    /// Holds no members.
    /// </summary>
    internal class NamespaceDoc {
    }
}
