using TalraBex.DataModel;

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// A timeline activity that stands for one item of the data model.
	/// </summary>
	public interface ITimelineItem
	{
		/// <summary>
		/// The data model item that this timeline activity shows.
		/// </summary>
		IProjectDataObjectBaseRO DataItem { get; }
	}
}
