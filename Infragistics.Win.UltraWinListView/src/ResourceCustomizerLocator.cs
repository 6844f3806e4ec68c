using Infragistics.Shared;

/// <summary>
/// Provides strongly typed access to the application resources.
/// </summary>
class ResourceCustomizerLocator
{
    /// <summary>Provides a ResourceCustomizer instance which should be used to make any customizations.</summary>
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}
