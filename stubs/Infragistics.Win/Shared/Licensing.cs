// Stand-in for the absent Infragistics.Shared licensing types. The component licence check stays in
// force: UltraLicenseProvider grants no licence, so LicenseManager.Validate on a licensed component
// throws a LicenseException as it does where no licence is installed.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>Stand-in: a component that carries a licence.</summary>
	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	/// <summary>Stand-in: the licence object of a component.</summary>
	public abstract class UltraLicense : License
	{
		private string key;

		protected UltraLicense(string key) { this.key = key; }

		public override string LicenseKey { get { return this.key; } }
		public override void Dispose() { }
	}

	/// <summary>Stand-in: the licence provider named by the components. It grants no licence.</summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance, "No licence is installed for " + (type == null ? "this component" : type.Name) + ".");
			return null;
		}
	}

	public enum ProductType { Full = 0, Runtime = 1, Trial = 2 }

	/// <summary>Stand-in: describes a product that a component is licensed with.</summary>
	public abstract class UltraProductInfoBase
	{
		protected UltraProductInfoBase(string name, string registryKey, string productCode, Guid guid, bool isSuite, ProductType productType, int majorVersion, int minorVersion)
		{
			this.Name = name;
			this.RegistryKey = registryKey;
			this.ProductCode = productCode;
			this.Guid = guid;
			this.IsSuite = isSuite;
			this.ProductType = productType;
			this.MajorVersion = majorVersion;
			this.MinorVersion = minorVersion;
		}

		public string Name { get; private set; }
		public string RegistryKey { get; private set; }
		public string ProductCode { get; private set; }
		public Guid Guid { get; private set; }
		public bool IsSuite { get; private set; }
		public ProductType ProductType { get; private set; }
		public int MajorVersion { get; private set; }
		public int MinorVersion { get; private set; }
	}

	/// <summary>Stand-in: a product description (values only).</summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		public UltraProductInfo(string name, string registryKey, string productCode, Guid guid, bool isSuite, ProductType productType, int majorVersion, int minorVersion)
			: base(name, registryKey, productCode, guid, isSuite, productType, majorVersion, minorVersion) { }
	}

	/// <summary>Stand-in: the attribute naming a component's licence; it only names the products.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		private string componentName;

		protected UltraLicenseBaseAttribute(string componentName) { this.componentName = componentName; }

		public string ComponentName { get { return this.componentName; } }

		public const int PRODUCT_VER_MAJOR = RuntimeKeyUtility.PRODUCT_VER_MAJOR;
		public const int PRODUCT_VER_MINOR = RuntimeKeyUtility.PRODUCT_VER_MINOR;

		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}

	/// <summary>Stand-in: the registry path pieces that product descriptions are built from.</summary>
	public static class RuntimeKeyUtility
	{
		public const int PRODUCT_VER_MAJOR = 7;
		public const int PRODUCT_VER_MINOR = 1;
		public const string NET_AD = "Suite";
		public const string NET_AD_EN_REGKEY = @"Software\Vendor\Enterprise";
		public const string NET_AD_RE_REGKEY = @"Software\Vendor\Platform";
		public const string NET_AD_NET_REGKEY = @"Software\Vendor\Net";
		public const string NET_AD_NET_FX1_1 = "CLR1.x";
		public const string NET_AD_NET_FX2_0 = "CLR2.x";
		public const string PRODUCT_VER_NET1X = ".1";
		public const string PRODUCT_VER_NET2X = ".2";
	}
}
