namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Summary description for IImageBasedDetails.
	/// </summary>
	public interface IImageBasedDetails
	{
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------

		/// <summary>
		/// Gets sets the ability for the item user to enable or disable.
		/// </summary>
		bool Enabled
		{
			// Implementers hold the enabled state for image-based items that a user can switch on
			// or off.
			get;
			set;
		}
	}
}
