namespace TalraBex.ControlLib.Events
{
	/// <summary>
	/// Event data for a bullet whose edited text is committed: the bullet and its new text.
	/// </summary>
	public class BulletTextChangedEventArgs : BulletTextEditedEventArgs
	{
	}
}
