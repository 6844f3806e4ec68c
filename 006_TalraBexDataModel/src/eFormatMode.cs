public enum eFormatMode
{
	Null = 0,
	PageHeader,
	ProjectTimeRange,
	PageBody,
	Unhide
}
