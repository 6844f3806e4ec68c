/*
 * Steps from a given time to the previous or next time; TimeIteratorChanged announces changes.
 */
namespace ILOG.Views.Gantt {
    public interface ITimeIterator {
        event System.EventHandler TimeIteratorChanged;

        System.DateTime GetPreviousTime(System.DateTime time);

        System.DateTime GetNextTime(System.DateTime time);
    }
}
