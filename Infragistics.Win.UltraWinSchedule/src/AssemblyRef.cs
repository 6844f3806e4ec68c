/// <summary>
/// Holds constant assembly and resource names. The serialization Binder remaps any serialized type
/// whose assembly name starts with AssemblyProduct, and falls back to BinderAssemblyName when the
/// loaded assembly's name can't be read.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.Win.UltraWinSchedule.strings";
	private const string AssemblyPrefix = "Infragistics";

	internal const string BinderAssemblyName	= "Infragistics.Win.UltraWinSchedule.v7.1";
	internal const string AssemblyName			= "Infragistics.Win.UltraWinSchedule.v7.1";
	internal const string AssemblyProduct		= "Infragistics.Win.UltraWinSchedule";
	internal const string AssemblyDescriptionBase = "Infragistics UltraSchedule Control class library";
	internal const string Configuration			= "Release";
	internal const string ProductTitleSuffix	= "";
}
