namespace Infragistics.Win.UltraWinListView.Design
{
	/// <summary>
	/// Provides column information to designers.
	/// </summary>
	public interface IListViewDesignInfo
	{
		/// <summary>
		/// Returns the columns displayed in the specified view.
		/// </summary>
		UltraListViewColumnBase[] GetColumns( UltraListViewStyle view );

		/// <summary>
		/// Returns the resolved width of the specified column.
		/// </summary>
		int GetColumnWidthResolved( UltraListViewColumnBase listColumn );
	}
}
