namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Contains settings for returning a value relative to another instance.
	/// </summary>
	public enum eDeltaPosition
	{
		/// <summary>
		/// Represents an event has occurred at a time greater (next) than the time than the another instance.
		/// </summary>
		Front,
		/// <summary>
		/// Represents an event has occurred at a time less than (previous) the time than the another instance.
		/// </summary>
		Back,

		// Names the callers use for these positions: the end moved (Below) or the start moved (Above).
		Below = Front, Above = Back
	}
}
