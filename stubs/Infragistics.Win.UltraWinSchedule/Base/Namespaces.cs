// Stand-in for Infragistics' UltraWinSchedule: the namespaces that UltraWinSchedule's files import (using directives)
// without taking a type from them. They hold nothing here; declaring them lets those imports resolve.
namespace Infragistics.Design { }
namespace Infragistics.Win.UltraWinSchedule.AppStyling { }
namespace Infragistics.Win.UltraWinSchedule.Design { }
namespace Infragistics.Win.UltraWinSchedule.Resources { }
namespace Infragistics.Win.UltraWinSchedule.Internal { }
namespace Infragistics.Win.UltraWinSchedule.Internal.ElementsCore { }
namespace Infragistics.Win.UltraWinSchedule.Internal.Drawing { }
namespace Infragistics.Win.UltraWinSchedule.Internal.UIElements { }
namespace Infragistics.Win.UltraWinSchedule.DayView.ElementDrawFilters { }
