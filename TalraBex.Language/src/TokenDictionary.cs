namespace TalraBex.Language
{
	/// <summary>
	/// Names of the related entries that the Variable string table holds beside a token.
	/// </summary>
	public static class TokenDictionary
	{
		public const string RELATES_TO_SUFFIX = TalraBex.Constants.Language.VAR_RESOURCE_RELATES_TO_SUFFIX;
	}
}
