namespace TalraBex.Common
{
	/// <summary>
	/// Fixed texts and resource names of this assembly.
	/// </summary>
	internal sealed class CommonX
	{
		internal const string DefaultFontFamily = TalraBex.Constants.Settings.Application.DEFAULT_FONT_NAME;
	}

	internal sealed class StringX
	{
		internal const string SortListValuesMustBeStrings = "The values of a sort list must be strings.";
	}

	internal sealed class TalraBexExceptionX
	{
		internal const string EventConsequence = "Consequence: ";
		internal const string EventCallStack = "Call stack:";
		internal const string EventEndOfLog = "End of log entry";
		internal const string EventSeverity = "";
	}

	/// <summary>
	/// Performance image file names, and the pattern that turns one into its manifest resource
	/// name (the images are embedded from Resources/).
	/// </summary>
	internal sealed class PerformanceImageNames
	{
		internal const string EmptyFile = "Empty.png";
		internal const string NoneThumbsFile = "NoneThumbs.png";
		internal const string NoneSmileysFile = "NoneSmileys.png";
		internal const string GoodThumbsFile = "GoodThumbs.png";
		internal const string GoodSmileysFile = "GoodSmileys.png";
		internal const string BadThumbsFile = "BadThumbs.png";
		internal const string BadSmileysFile = "BadSmileys.png";
		internal const string NeutralThumbsFile = "NeutralThumbs.png";
		internal const string NeutralSmileysFile = "NeutralSmileys.png";
		internal const string ManifestResourceNamePattern = "TalraBex.Common.Resources.{0}";
	}
}
