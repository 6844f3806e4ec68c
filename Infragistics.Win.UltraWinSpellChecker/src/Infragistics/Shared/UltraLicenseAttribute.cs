using System;
#if BUILD_NUMBER
using Version=Infragistics.Shared.VersionBuildConverter;
#endif

namespace Infragistics.Shared
{
	[AttributeUsageAttribute(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
	{
		#region products

        private static readonly UltraProductInfoBase[] products = new UltraProductInfoBase[]
        {
            
            #region NetAdvantage Enterprise CLR1.1

            new UltraProductInfo
            ("NetAdvantage Enterprise",
            RuntimeKeyUtility.NET_AD_EN_REGKEY +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX1_1 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET1X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 19).ToString("00"),
            // Licensing guid
            new Guid("{59498524-BF64-427E-AD92-D00FEBB0BD9B}"),
            true, Infragistics.Shared.ProductType.Full,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),
            
            #endregion // NetAdvantage Enterprise CLR1.1

            #region NetAdvantage Enterprise CLR2.0

            new UltraProductInfo
            ("NetAdvantage Enterprise",
            RuntimeKeyUtility.NET_AD_EN_REGKEY +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX2_0 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET2X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 19).ToString("00"),
            // Licensing guid
            new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"),
            true, Infragistics.Shared.ProductType.Full,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),

            #endregion // NetAdvantage Enterprise CLR2.0

            #region NetAdvantage .Net Platform CLR1.1

            new UltraProductInfo
            ("NetAdvantage .Net Platform",
            RuntimeKeyUtility.NET_AD_RE_REGKEY +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX1_1 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET1X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 20).ToString("00"),
            // Licensing guid
            new Guid("{89F69E68-BB6E-443A-83B8-F156E92DE48E}"),
            true, Infragistics.Shared.ProductType.Runtime,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),
            
            #endregion // NetAdvantage .Net Platform CLR1.1

            #region NetAdvantage .Net Platform CLR2.0

            new UltraProductInfo
            ("NetAdvantage .Net Platform",
            RuntimeKeyUtility.NET_AD_RE_REGKEY +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX2_0 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET2X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 20).ToString("00"),
            // Licensing guid
            new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"),
            true, Infragistics.Shared.ProductType.Runtime,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),
 
            #endregion // NetAdvantage .Net Platform CLR2.0

            #region NetAdvantage Net CLR1.1

            new UltraProductInfo
            ("NetAdvantage for .Net (Full)",
            RuntimeKeyUtility.NET_AD_NET_REGKEY +
            @"\Full" +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX1_1 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET1X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 20).ToString("00"),
            // Licensing guid
            new Guid("{5DCCC87E-2C89-4F10-941F-C8A793C9E39E}"),
            true, Infragistics.Shared.ProductType.Full,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),
            
            #endregion // NetAdvantage Net CLR1.1

            #region NetAdvantage Net CLR2.0

            new UltraProductInfo
            ("NetAdvantage for .Net (Full)",
            RuntimeKeyUtility.NET_AD_NET_REGKEY +
            @"\Full" +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX2_0 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET2X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 20).ToString("00"),
            // Licensing guid
            new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"),
            true, Infragistics.Shared.ProductType.Full,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),

            #endregion // NetAdvantage Net CLR2.0

            #region NetAdvantage Win Forms CLR1.1

            new UltraProductInfo
            ("NetAdvantage For Win Forms",
            RuntimeKeyUtility.NET_AD_NET_REGKEY +
            @"\Full\WinForms" +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX1_1 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET1X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 22).ToString("00"),
            // Licensing guid
            new Guid("{CD8A95E0-052F-4F76-B81C-2B70C5B8FAF9}"),
            true, Infragistics.Shared.ProductType.Full,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),
            
            #endregion // NetAdvantage Win Forms CLR1.1

            #region NetAdvantage Win Forms CLR2.0

            new UltraProductInfo
            ("NetAdvantage For Win Forms",
            RuntimeKeyUtility.NET_AD_NET_REGKEY +
            @"\Full\WinForms" +
            @"\" + RuntimeKeyUtility.NET_AD_NET_FX2_0 +
            @"\" + RuntimeKeyUtility.NET_AD + RuntimeKeyUtility.PRODUCT_VER_MAJOR + RuntimeKeyUtility.PRODUCT_VER_NET2X,
            (PRODUCT_VER_MAJOR * 3 + PRODUCT_VER_MINOR - 22).ToString("00"),
            // Licensing guid
            new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"),
            true, Infragistics.Shared.ProductType.Full,
            PRODUCT_VER_MAJOR, PRODUCT_VER_MINOR),

            #endregion // NetAdvantage Win Forms CLR2.0
        };



		#endregion // products

		internal UltraLicenseAttribute(string componentName) : base(componentName)
		{}


        public override UltraProductInfoBase[] GetLicensedWithProducts()
        {
            return products;
        }
	}
}
