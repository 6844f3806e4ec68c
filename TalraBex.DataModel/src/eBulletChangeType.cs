/*
 * Lists kinds of bullet change; Null is the zero default.
 */
namespace TalraBex.DataModel
{
	public enum eBulletChangeType
	{
		Null = 0,
		Add,
		Remove,
		Clear,
		Change
	}
}
