/*
 * Week-range steps whose integer values give the signed number of weeks moved.
 */
namespace TalraBex.GUI.Events
{
    public enum eWeekRangeChange
    {
        ForwardOneWeek = 1,
        BackwardOneWeek = -1,
        ForwardFourWeeks = 4,
        BackwardFourWeeks = -4
    }
}
