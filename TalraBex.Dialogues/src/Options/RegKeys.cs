namespace TalraBex.Commands
{
	/// <summary>
	/// Registry value names of the colours the options colours page resets: the same names the
	/// colour settings read, so a reset shows the colour stored for each row.
	/// </summary>
	internal static class RegKeys
	{
		public const string strRegKeyLegend1Colour = "AG Legend 1 Colour";
		public const string strRegKeyLegend2Colour = "AG Legend 2 Colour";
		public const string strRegKeyLegend3Colour = "AG Legend 3 Colour";
		public const string strRegKeyLegend4Colour = "AG Legend 4 Colour";
		public const string strRegKeyLegend5Colour = "AG Legend 5 Colour";
		public const string strRegKeyLegend6Colour = "AG Legend 6 Colour";
		public const string strRegKeyLegend7Colour = "AG Legend 7 Colour";
		public const string strRegKeyLegend8Colour = "AG Legend 8 Colour";
		public const string strRegKeyTitleColour = "Title";
		public const string strRegKeyTimelineScaleColour = "TimelineScaleBackground";
		public const string strRegKeyMeetingColour = "Meeting";
		public const string strRegKeyActionColour = "Action";
		public const string strRegKeyGridHeaderColour = "GridHeader";
		public const string strRegKeyGridTitleColour = "GridTitle";
		public const string strRegKeyMilestoneColour = "Milestone";
		public const string strRegKeyObjScopeHeaderColour = "ProjectDirectionHeader";
		public const string strRegKeyObjScopeBordersColour = "BulletBoxGridColour";
		public const string strRegKeyPrintBorderColour = "PrintBorder";
		public const string strRegKeyTimelineActivityGroupRowColour = "ActivityGroup";
		public const string strRegKeyAGDetailBulletBoxColourColour = "AGDetailBulletBoxColour";
		public const string strRegKeyAGDetailAlternatingBulletBoxColourColour = "AGDetailAlternatingBulletBoxColour";
	}
}
