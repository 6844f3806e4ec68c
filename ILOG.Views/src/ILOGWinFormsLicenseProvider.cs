/*
 * Republishes ILOG.Views.Internal.ILOGWinFormsLicenseProvider under the public ILOG.Views
 * namespace, adding only a public parameterless constructor.
 */
using System.ComponentModel ;
using System.Security ;
using System.Security.Permissions ;
using System.Windows.Forms ;
using ILOG.Views ;
using ILOG.Views.Internal ;

namespace ILOG.Views
{
  /// <summary>
  /// EditorBrowsableState.Never keeps this type out of IntelliSense listings.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class ILOGWinFormsLicenseProvider : ILOG.Views.Internal.ILOGWinFormsLicenseProvider
  {
    public ILOGWinFormsLicenseProvider() {
    }
  }
}
