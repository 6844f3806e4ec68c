/*
 * Re-exposes the Internal base provider under this namespace without adding behavior.
 */
using System.ComponentModel;

namespace ILOG.Views.Gantt {
    /// <summary>
    /// Hides the class from editor completion lists.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ILOGWebFormsLicenseProvider : ILOG.Views.Internal.ILOGWebFormsLicenseProvider {
	public ILOGWebFormsLicenseProvider()
		: base() {
	}
    }
}
