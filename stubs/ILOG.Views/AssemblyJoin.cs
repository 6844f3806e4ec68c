// Build join (not a stand-in): ILOG.Views.Gantt reaches internal members of this assembly
// (TreeTable.ValidateLicense, IsInitializing, DefaultRowHeight ...), as the decompiled parts were
// built to; shared/BUILD.md joins such parts with InternalsVisibleTo.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ILOG.Views.Gantt")]
