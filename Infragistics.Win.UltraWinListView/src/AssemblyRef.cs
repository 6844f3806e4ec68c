/*
 * Holds constant names used to find this library's string resources, its design-time assembly and
 * its own assembly identity. The class has no members besides these constants.
 */
using System;

/// <summary>
/// Reference to the UltraWinListView/Shared assemblies
/// </summary>
internal class AssemblyRef
{
	/// <summary>
	/// Base resource file name.
	/// </summary>
	public const string BaseResourceName	= "Infragistics.Win.UltraWinListView.strings";

	private const string AssemblyPrefix		= "Infragistics";
	public const string Design				= "Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	/// <summary>
	/// BinderAssemblyName and AssemblyName hold the same text, which is also the fallback assembly
	/// name the serialization binder uses when it cannot read the loaded assembly's full name.
	/// </summary>
	internal const string BinderAssemblyName	= "Infragistics.Win.UltraWinListView.v7.1";
	internal const string AssemblyName			= "Infragistics.Win.UltraWinListView.v7.1";
	internal const string AssemblyProduct		= "Infragistics.Win.UltraWinListView";
	internal const string AssemblyDescriptionBase	= "Infragistics UltraListView Control class library";


	internal const string Configuration		= "Release";
	internal const string ProductTitleSuffix= "";
}
