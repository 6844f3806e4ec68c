using System;
using System.Resources;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using System.Threading;

namespace Infragistics.Shared
{
 	internal sealed class SR
    {
        private static SR loader;
        private ResourceManager[] resources;

        private SR()
        {
            string names = "Infragistics.Win.UltraWinListView.strings";
            // Several base names can be given separated by ';'. Empty segments are skipped when
            // the managers are created.
            string[] names2 = names.Split(';');
            int count = 0;
            foreach (string name in names2)
            {
                if (name != null && name.Length > 0)
                    ++count;
            }

            this.resources = new ResourceManager[count];

            Assembly a = base.GetType().Assembly;

            int index = 0;
            foreach (string name in names2)
            {
                if (name != null && name.Length > 0)
                    this.resources[index++] = new ResourceManager(name, a);
            }
		}
	
		private static SR GetLoader()
        {
            // Double-checked creation under a lock on the type, so only one SR instance is ever
            // built.
            if (SR.loader == null)
            {
                // this is an entry point for many other code paths so add a lock around the creation
                // which may be substantially expensive on VS due to the localization satelite assemblies
                Type type = typeof(SR);

                Monitor.Enter(type);

                try
                {
					if (SR.loader == null) 
						SR.loader = new SR();
                }
                finally
                {
                    Monitor.Exit(type);
                }   
            }

            return SR.loader;
        }
            
        public static string GetString(string name)
        {
            return SR.GetString( (CultureInfo)null, name );
        }

        public static string GetString(string name, params object[] args)
        {
            return SR.GetString( (CultureInfo)null, name, args );
        }

        public static string GetString (CultureInfo culture, string name)
        {
            return SR.GetString( culture, name, null );
        }

        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            return SR.GetStringHelper( true, culture, name, args );
        }

        private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
        {
            SR loader = null;

            string res = null; 

            // A customized string wins over the resources. Uncustomized lookups skip it to avoid
            // the recursion described below.
            if (allowCustomizedStrings)
                res = global::ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

            if (res == null)
            {
                loader = GetLoader();

                if (loader == null) 
                    return String.Empty;

                res = loader.GetString(name, culture);
				// A missing resource turns into an empty string, never null.
				if (res == null) 
					res = string.Empty;
            }

            // Strings of two characters or fewer are never formatted, since they cannot hold a
            // "{0}" placeholder.
            if (args != null && args.Length > 0 && res.Length > 2)
            {
                try
                {
                    // If formatting fails, the unformatted resource string is returned instead of
                    // throwing.
                    res = string.Format(null, res, args);
                }
                catch
                {
                
                }
            
            }

            return res;
        }

        private string GetString(string name, System.Globalization.CultureInfo culture)
        {
            // Resource managers are searched in the order listed, and the first non-null hit wins.
            foreach (ResourceManager resource in this.resources)
            {
                string result = resource.GetString(name, culture);
                if (result != null)
                    return result;
            }
            return null;
        }

		//	The methods below (GetUncustomizedString) are generally for internal usage, such as
		//	by the property browser. Note that the property "names" are saved as untranslated strings;
		//	however, the "descriptions" are used directly from the SR (these resources are translatable);
		//	thus where we wish to access the property name, we would use the methods below so as to not
		//	cause recursion when the customization kicks in and tries to convert a localized property
		//	name into an entirely different (effectively random) property name.
		//
		public static string GetUncustomizedString(string name)
		{
			return SR.GetUncustomizedString((CultureInfo)null, name);
		}

		public static string GetUncustomizedString(string name, params object[] args)
		{
			return SR.GetUncustomizedString((CultureInfo)null, name, args);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name)
		{
			return SR.GetUncustomizedString(culture, name, null);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			return SR.GetStringHelper(false, culture, name, args);
		}

		public static object GetObject(string name)
        {
            return SR.GetObject((CultureInfo)null, name);
        }

        public static object GetObject(CultureInfo culture, string name)
        {
            SR loader = SR.GetLoader();

            if (loader == null) 
                return null;

            return loader.GetObject(name, culture);
        }

        private object GetObject(string name, System.Globalization.CultureInfo culture)
        {
            foreach (ResourceManager resource in this.resources)
            {
                object obj = resource.GetObject(name, culture);
                if (obj != null)
                    return obj;
            }
            return null;
        }

        
    }

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute( string category ) : base( category )
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetUncustomizedString (null, value);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
        private bool loaded = false;

        public LocalizedDescriptionAttribute(string description)
            : base(description)
		{
		}

        public override string Description
        {
            get
            {
                if (this.loaded == false)
                {
                    // Set before the lookup, so the description is translated only once even if
                    // the lookup throws.
                    this.loaded = true;

                    base.DescriptionValue = SR.GetUncustomizedString(null, base.Description);
                }

                return base.Description;
            }
        }
	}

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
    {
        public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
        { }

        public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
        { }

        public override string TabCaption
        {
            get
            {
				//	Because the only user of this attribute is the UltraPropertyPageControl, and because it
				//	may use these translations to create the page names which are themselves used to access
				//	the translated page contents, it is critical that these contents are NOT customized,
				//	lest it lead to mismatches.
				//
				return SR.GetUncustomizedString(null, base.TabCaption);
            }
        }
    }
}
