using System;

/// <summary>
/// Used to store information about the assembly in which a given class resides.
/// </summary>
internal class AssemblyRef
{
    /// <summary>
    /// Constructor. 
    /// </summary>
    public AssemblyRef() {}

    /// <summary>
    /// Base resource name (properties further qualified with _en-US, _fr-FR, etc.)
    /// </summary>
    public const string BaseResourceName = "Infragistics.Win.UltraWinTree.strings";

    private const string AssemblyPrefix = "Infragistics";

    /// <summary>
    /// Full name of the design assembly.
    /// </summary>
    public const string Design = AssemblyPrefix + ".Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

    /// <summary>
    /// The binder falls back to this name when the loaded assembly's full name cannot be read.
    /// </summary>
    internal const string BinderAssemblyName = "Infragistics.Win.UltraWinTree.v7.1";
    
    /// <summary>
    /// Same text as BinderAssemblyName; both names are kept as separate constants.
    /// </summary>
    internal const string AssemblyName = "Infragistics.Win.UltraWinTree.v7.1";

    internal const string AssemblyProduct = "Infragistics.Win.UltraWinTree";
    internal const string AssemblyDescriptionBase = "Infragistics UltraTree Control class library";

    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
}
