namespace TalraBex.ControlLib.BulletBox
{
	/// <summary>
	/// How a bullet control is laid out: plain, or in a project direction page with or without grid lines.
	/// </summary>
	public enum eBulletDisplayType
	{
		Normal,
		ProjectDirection,
		ProjectDirectionGrid,
	}
}
