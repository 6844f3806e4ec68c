/*
 * Declares a callback through which a control is told its displayed data item has changed.
 */
using TalraBex.DataModel;

namespace TalraBex.Dialogues.StatusReport
{
	public interface IListDetailControl
	{
		void DataItemChanged(IProjectDataObjectBaseRO xiNewValue);
	}
}
