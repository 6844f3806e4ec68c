/*
 * Declares an empty internal class, with no members or behavior, in this namespace.
 */
using System.Runtime.CompilerServices;

namespace ILOG.Views.Gantt.Windows.Forms
{
    internal class NamespaceDoc
    {
    }
}
