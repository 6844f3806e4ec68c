namespace TalraBex.DataModel
{
	/// <summary>
	/// Names of data object properties as their change events carry them.
	/// </summary>
	internal enum eProperty
	{
		Id
	}

	/// <summary>
	/// The text form in which a date is written into a data object and read back
	/// (ProjectDataObjectBase.StringFromDateTime and DateTimeFromString).
	/// </summary>
	internal sealed class eDateEdit
	{
		public const string DateTimeFormat = "yyyyMMdd";

		private eDateEdit()
		{
		}
	}

	/// <summary>
	/// String cache tags of the data model's messages. A tag missing from the string tables shows
	/// as itself.
	/// </summary>
	internal sealed class MamConstants
	{
		public const string MSG_PROJECT_REPLANLEVELERROR = "Two items in this project file share one id. Some items may not be shown.";

		private MamConstants()
		{
		}
	}
}
