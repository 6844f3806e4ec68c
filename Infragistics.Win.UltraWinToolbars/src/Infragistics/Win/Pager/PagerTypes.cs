namespace Infragistics.Win.Pager
{
	/// <summary>
	/// Handles the resize of a pager control.
	/// </summary>
	public delegate void PagerControlResizeEventHandler(object sender, PagerControlResizeEventArgs e);

	/// <summary>
	/// The display style of a pager.
	/// </summary>
	public enum PagerDisplayStyle
	{
		/// <summary>
		/// Public values may be stored in saved settings, so existing numbers should not change.
		/// </summary>
		Standard = 0,
		OfficeXP = 1,
		Office2003 = 2,
		VisualStudio2005 = 3,
		Office2007 = 4,
	}

	/// <summary>
	/// Identifies the properties of a pager info object.
	/// </summary>
	public enum PagerInfoPropertyIds
	{
		/// <summary>
		/// Each property id names one setting of a pager info object; adding a property means
		/// appending a new id rather than reusing one.
		/// </summary>
		ScrollButtonAppearance = 0,
		HotTrackScrollButtonAppearance = 1,
		ContentAreaAppearance = 2,
		AutoScroll = 3,
		Orientation = 4,
		ButtonExtent = 5,
		BorderStyle = 6,
		ContentAreaBorderStyle = 7,
		ButtonStyle = 8,
		ScrollIncrement = 9,
		Position = 10,
		PagerInfo = 11,
		DisplayStyle = 12,
	}
}
