// Stand-in for Infragistics' UltraWinSchedule: UltraWinSchedule's UltraCalendarLook.cs imports the namespace
// Infragistics.Win.UltraWinSchedule.CalendarInfoInternal, whose types are absent from the UltraWinSchedule source. No built
// file takes a type from it yet, so it is only declared here.
namespace Infragistics.Win.UltraWinSchedule.CalendarInfoInternal
{
}
