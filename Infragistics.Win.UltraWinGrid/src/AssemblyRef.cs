/*
 * Gathers string constants naming this grid library's assembly, its resource base name and related
 * design-time assemblies, as fields of an internal class that holds only constants.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

// Make sure these match what's in AssemblyInfo
internal class AssemblyRef
{
    public const string BaseResourceName = "Infragistics.Win.UltraWinGrid.strings";

    private const string AssemblyPrefix = "Infragistics";

    /// <summary>
    /// Lists two accepted prefixes, the one held in AssemblyPrefix and a second form.
    /// </summary>
    internal static readonly string[] AllowedAssemblyPrefixes = new string[] {"Infragistics", "Infragistics2"};

    /// <summary>
    /// A fully qualified name includes version, culture and public key token, so a reference built
    /// from it binds only to that exact signed assembly.
    /// </summary>
    public const string Design = "Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
    public const string FormulaBuilderDesign = "Infragistics.Win.UltraWinCalcManager.v7.1.FormulaBuilder, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

    internal const string BinderAssemblyName = "Infragistics.Win.UltraWinGrid.v7.1";
	internal const string AssemblyName = "Infragistics.Win.UltraWinGrid.v7.1";
	
	internal const string AssemblyProduct = "Infragistics.Win.UltraWinGrid";
	internal const string AssemblyDescriptionBase = "Infragistics UltraGrid control class library";
	internal const string Configuration = "Release";

	internal const string ProductTitleSuffix = "";
}
