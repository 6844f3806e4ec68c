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
	internal sealed class PerformanceGraphics0
	{
		internal const string Resource5 = "Empty.png";
		internal const string Resource6 = "NoneThumbs.png";
		internal const string Resource7 = "NoneSmileys.png";
		internal const string Resource8 = "GoodThumbs.png";
		internal const string Resource9 = "GoodSmileys.png";
		internal const string Resource10 = "BadThumbs.png";
		internal const string Resource11 = "BadSmileys.png";
		internal const string Resource12 = "NeutralThumbs.png";
		internal const string Resource13 = "NeutralSmileys.png";
		internal const string Resource14 = "TalraBex.Common.Resources.{0}";
	}
}
