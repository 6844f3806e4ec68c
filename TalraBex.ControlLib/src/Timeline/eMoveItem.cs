namespace TalraBex.ControlLib
{
	/// <summary>
	/// A move of the selected items within their sort order: to the top, up one, down one or to
	/// the bottom.
	/// </summary>
	public enum eMoveItem
	{
		kToTop,
		kPromote,
		kDemote,
		kToBottom,
		MoveToTop = kToTop,
		MoveUp = kPromote,
		MoveDown = kDemote,
		MoveToBottom = kToBottom
	}
}
