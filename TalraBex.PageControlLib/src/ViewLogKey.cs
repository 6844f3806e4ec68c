namespace TalraBex.PageControlLib
{
	/// <summary>
	/// A control state property that a page control changes by name: the text of the key is the
	/// name of the property.
	/// </summary>
	public class ViewLogKey
	{
		private readonly string mPropertyName;

		internal ViewLogKey(string xiPropertyName)
		{
			mPropertyName = xiPropertyName;
		}

		public override string ToString()
		{
			return mPropertyName;
		}
	}

	/// <summary>
	/// The keys the page controls use: the share of the page left to the control below the header,
	/// and the start and end of a timeline's view period.
	/// </summary>
	public static class ViewLogKeyEnum
	{
		public static readonly ViewLogKey CONTROL_SPLIT = new ViewLogKey("HeightRatio");
		public static readonly ViewLogKey VIEW_START = new ViewLogKey("StartDate");
		public static readonly ViewLogKey VIEW_END = new ViewLogKey("EndDate");
	}
}
