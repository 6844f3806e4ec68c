namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Contains settings for the printing colouration for an item.
	/// </summary>
	public enum ePrintingColouration
	{
		/// <summary>
		/// Indicates the printing colouration has not been set.
		/// </summary>
		Null,
		/// <summary>
		/// Indicates the item should be printed in full colour.
		/// </summary>
		Colour,
		/// <summary>
		/// Indicates the item should be printed in greyscale.
		/// </summary>
		Greyscale,
		/// <summary>
		/// Indicates the item should be printed using hatching.
		/// </summary>
		Hatching,

		// Names the callers use for these colourations.
		DontCare = Null, COLOUR = Colour, COLOURED = Colour, GREYSCALE = Greyscale, Monochrome = Greyscale
	}
}
