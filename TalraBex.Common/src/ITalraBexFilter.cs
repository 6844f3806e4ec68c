namespace TalraBex.Common
{
	/// <summary>
	/// Decides whether an object passes a filter.
	/// </summary>
	public interface ITalraBexFilter
	{
		/// <summary>
		/// Returns true if the object passes the filter.
		/// </summary>
		/// <param name="xiObject">The object to test.</param>
		bool Filter(object xiObject);
	}
}
