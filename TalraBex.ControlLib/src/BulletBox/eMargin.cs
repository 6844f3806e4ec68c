namespace TalraBex.ControlLib.BulletBox
{
	/// <summary>
	/// The margins of a bullet control; as flags, the borders to draw.
	/// </summary>
	[System.Flags]
	public enum eMargin
	{
		Null = 0x00,
		Top = 0x01,
		Bottom = 0x02,
		Left = 0x04,
		Right = 0x08,
		Brilanix = 0x10,
	}
}
