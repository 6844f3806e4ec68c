/*
 * Declares only an empty internal class in this namespace.
 */
namespace ILOG.Views.Util {
	/// <summary>
	/// Has no members and is invisible outside this assembly.
	/// </summary>
	internal class NamespaceDoc {}
}
