public enum eFormatMode
{
	Null = 0,
	PageHeader,
	ProjectTimeRange,
	PageBody,
	Unhide,
	// The timeline body, formatted with the timeline's own dialogue.
	BodyLarge,

	// Names the callers use for these modes.
	Title = PageHeader, HeaderFormatModeAny = PageHeader, BodySmall = PageBody, BodyFormatModeAny = PageBody
}
