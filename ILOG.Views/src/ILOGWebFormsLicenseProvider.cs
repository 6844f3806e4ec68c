/*
 * Republishes ILOG.Views.Internal.ILOGWebFormsLicenseProvider under the public ILOG.Views
 * namespace, adding only a public parameterless constructor.
 */
using System.ComponentModel ;
using System.Security ;
using System.Security.Permissions ;
using System.Web.UI ;
using ILOG.Views;
using ILOG.Views.Internal ;

namespace ILOG.Views
{
  /// <summary>
  /// EditorBrowsableState.Never keeps this type out of IntelliSense listings.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class ILOGWebFormsLicenseProvider : ILOG.Views.Internal.ILOGWebFormsLicenseProvider
  {
    public ILOGWebFormsLicenseProvider() {
    }
  }
}
