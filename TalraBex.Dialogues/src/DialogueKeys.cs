namespace TalraBex.Dialogues
{
	/// <summary>
	/// The dialogues' key helper: the options dialogue and its pages name their tabs, string-cache
	/// tags and designer names with it.
	/// </summary>
	internal static class DialogueKeys
	{
		/// <summary>
		/// Returns the key it is given, so each tab keeps its own key and the string cache is asked
		/// for that tag.
		/// </summary>
		internal static string _(string xiKey)
		{
			return xiKey;
		}
	}
}
