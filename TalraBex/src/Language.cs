/*
 * Names two resources by dotted names under TalraBex.Language, plus two hyphen-led suffixes and a
 * free-text token, all as compile-time string constants.
 */
namespace TalraBex
{
	public partial class Constants
	{
		public partial class Language
		{
			public const string VAR_RESOURCE		 					= "TalraBex.Language.VarResource";
			public const string INVAR_RESOURCE		 					= "TalraBex.Language.InvarResource";
			public const string VAR_RESOURCE_HIDDEN_SUFFIX 				= "-LanguageVisible";
			public const string VAR_RESOURCE_RELATES_TO_SUFFIX		 	= "-RelatesTo";
			public const string VAR_RESOURCE_FREE_TEXT_TOKEN 			= "ProjectFreeToken";
			
		}
	}
}
