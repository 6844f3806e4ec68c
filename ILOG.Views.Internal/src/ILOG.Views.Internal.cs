/*
 * Implements component licensing on top of the .NET LicenseProvider model. GetLicense looks for a
 * saved key in three places, in order: the runtime license context, then ".licenses" manifest
 * resources of the assemblies on the call stack, then a design-time key read from the registry. It
 * then passes the key to abstract validation and license-creation steps. The concrete provider
 * decodes the stored key with CryptUtil, parses it into a Key, checks product, version, expiry and
 * host, and wraps it in a license object. MergeSort is a stable sort for lists and arrays and does
 * not depend on the licensing code.
 */
namespace ILOG.Views.Internal {
    using System;
    using System.IO;
    using System.Text;
    using System.Security;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Permissions;
    using System.Security.Policy;
    using System.ComponentModel;
    using System.Collections;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using Microsoft.Win32;


    /// <summary>
    /// Fixes the order of the lookup and error handling, and leaves how design-time keys are found,
    /// validated and turned into License objects to subclasses. Callers choose between exceptions
    /// and null through allowExceptions.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CustomLicenseProvider : LicenseProvider {
	
        /// <summary>
        /// Maps each Assembly to the hashtable read from its license resource. It is static, so
        /// every provider instance and subclass shares it. An entry is stored only after a resource
        /// was found and its embedded name matched, so an assembly without one is scanned again on
        /// every lookup.
        /// </summary>
        static Hashtable _keys = new Hashtable();
		
        /// <summary>
        /// Deserializes the specified object into a hashtable.
        /// </summary>
        private static Hashtable Deserialize(Stream o, String cryptoKey) {
            // PermitOnly limits the stack to the serialization-formatter permission while the
            // formatter runs, and Assert lets the formatter proceed even when callers lack it.
            // Both are undone in the finally block so they do not outlive this call.
            new SecurityPermission(SecurityPermissionFlag.SerializationFormatter).PermitOnly();
            new SecurityPermission(SecurityPermissionFlag.SerializationFormatter).Assert();
            Object s;
            try {
                IFormatter f = new BinaryFormatter();
                // The binder admits only the types a license resource is made of. Any other type
                // makes Deserialize throw SerializationException, and that exception leaves this
                // method.
                f.Binder = new LicenseSerializationBinder();
                s = f.Deserialize(o);
            } finally {
                CodeAccessPermission.RevertAssert();
                CodeAccessPermission.RevertPermitOnly();
            }
            // The expected payload is a two-element object array: element 0 is a name string that
            // must equal cryptoKey exactly, and element 1 is the hashtable of keys. Any other
            // shape, or a name mismatch, yields null, so nothing is cached.
            if (s is Object[]) {
                Object[] x = (Object[])s;
                if (x[0] is String && (String)x[0] == cryptoKey) return (Hashtable)x[1];
            }
            return null;
        }
		
        /// <summary>
        /// Parses the already-escaped code base without escaping it again and turns it into a file
        /// path. The fragment is appended so that any part of the path after a '#' is kept.
        /// </summary>
        private static String GetLocalPath(String fileName) {
            Uri uri = new Uri(fileName, true // Don't escape the components
							  );
            return uri.LocalPath + uri.Fragment;
        }
		
        /// <summary>
        /// Queries a list of available licenses for this application
        /// </summary>
        private static string InternalGetSavedLicenseKey(Type type, Assembly assembly) {
            // A cached table avoids reopening and deserializing the resource for each licensed
            // type of the same assembly.
            Hashtable d = (Hashtable)_keys[assembly];
            if (d == null) {
                String assemblyName = GetLocalPath(assembly.EscapedCodeBase);
                assemblyName = (new FileInfo(assemblyName)).Name;
                // The resource is named after the assembly's file. For example, an assembly loaded
                // from C:\app\MyApp.exe looks for "MyApp.exe.licenses", and its embedded name must
                // be "MYAPP.EXE", the file name upper-cased with the invariant culture.
                String resourceName = assemblyName + ".licenses";
                Stream license = assembly.GetManifestResourceStream(resourceName);
                // If the exact name is absent, falls back to a case-insensitive invariant
                // comparison over all resource names. The first match wins.
                if (license == null) {
                    CompareInfo comparer = CultureInfo.InvariantCulture.CompareInfo;
                    foreach(String name in assembly.GetManifestResourceNames()) {
                        if (comparer.Compare(name, resourceName, CompareOptions.IgnoreCase) == 0) {
                            resourceName = name;
                            break;
                        }
                    }
                    // Retries with the matched name, or with the original name when nothing
                    // matched, in which case the stream stays null.
                    if(resourceName != null)
                        license = assembly.GetManifestResourceStream(resourceName);
                }
                if (license != null) {
                    d = Deserialize(license, assemblyName.ToUpper(CultureInfo.InvariantCulture));
                    if (d != null) _keys[assembly] = d;
                }
            }
            // Keys are indexed by the licensed type's assembly-qualified name. A missing entry or
            // a non-string value gives null through the as cast.
            if (d != null) return d[type.AssemblyQualifiedName] as String;
            return null;
        }
		
        /// <summary>
        /// Walks the current call stack from the innermost frame outward and checks each distinct
        /// assembly once. Dynamic AssemblyBuilder assemblies are skipped. The first key found wins,
        /// so the nearest calling assembly takes precedence over outer ones.
        /// </summary>
        private string GetSavedLicenseKeyInCallingAssemblies(LicenseContext context, Type type) {
            ILOG.Views.Internal.Collections.HashSet hashSet = new ILOG.Views.Internal.Collections.HashSet();
            StackTrace stFrame = new StackTrace();
            for(int i = 0; i < stFrame.FrameCount; ++i) {
                StackFrame nxtFrm = stFrame.GetFrame(i);
                Assembly nxtAs = nxtFrm.GetMethod().DeclaringType.Assembly;
                // The set keeps an assembly that appears in many frames from being searched
                // repeatedly.
                if (nxtAs is System.Reflection.Emit.AssemblyBuilder || hashSet.Contains(nxtAs))
                    continue;

                hashSet.Add(nxtAs);
                string key = InternalGetSavedLicenseKey(type, nxtAs);
                if (key != null)
                    return key;
            }
            return null;
        }

        /// <summary>
        /// Retrieves a license from this LicenseProvider.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
            // At design time the saved-key lookups are skipped and only GetDesignTimeLicenseKey is
            // consulted.
            bool runtime = context.UsageMode == LicenseUsageMode.Runtime;
            string key = null;
            if (runtime) {
                // Asks the context for a previously saved key first, then falls back to scanning
                // the license resources of calling assemblies.
                key = context.GetSavedLicenseKey(type, null);
                if (key == null)
                    key = GetSavedLicenseKeyInCallingAssemblies(context, type);
            }
			
            // Also reached at runtime when no saved key was found, so a registry key can still
            // license a component at runtime. That key is then stored in the context below.
            if (key == null) {
                try {
                    key = GetDesignTimeLicenseKey(context, type);
                } catch (Exception e) {
                    // Any exception from the subclass lookup is treated as a corrupted key. It is
                    // wrapped in a LicenseException, or null is returned when exceptions are not
                    // allowed.
                    if (allowExceptions)
                        throw new LicenseException(type, instance, "A corrupted license key was located.", e);
                    return null;
                }
                if (key != null) {
                    // Save the key in the context.  This key represents the design time
                    // key for the component.  This means we will return this key to
                    // the designer if it physically caches out the component.
                    context.SetSavedLicenseKey(type, key);
                }
            }
			
            // No source produced a key. With allowExceptions false, callers see null rather than
            // an exception, and the same holds for each later failure.
            if (key == null) {
                if (allowExceptions)
                    throw new LicenseException(type, instance, "No appropriate license key was located.");
                return null;
            }
			
            // ValidateLicenseKey signals rejection by throwing. Any exception type counts, and it
            // is wrapped with the original as the inner exception.
            try {
                ValidateLicenseKey(type, key, runtime);
            } catch (Exception e) {
                if (!allowExceptions) return null;
                throw new LicenseException(type, instance, "Cannot validate license.", e);
            }

            // CreateLicense runs only after validation succeeded, and a null result is reported as
            // "could not be granted".
            License license = CreateLicense(type, key, runtime);
			
            if (license == null) {
                if (!allowExceptions) return null;
                throw new LicenseException(type, instance, "License could not be granted.");
            }
			
            return license;
        }
		
        /// <summary>
        /// Must return the key in the same encoded form as saved keys, or null when none is
        /// installed. Exceptions are reported by GetLicense as a corrupted key.
        /// </summary>
        protected abstract string GetDesignTimeLicenseKey(LicenseContext context, Type type);

        /// <summary>
        /// Must throw to reject the key and return normally to accept it. runtime tells whether the
        /// context is in runtime usage mode.
        /// </summary>
        protected abstract void ValidateLicenseKey(Type type, string licenseKey, bool runtime);

        /// <summary>
        /// Returns the License to hand out, or null to refuse one.
        /// </summary>
        protected abstract License CreateLicense(Type type, string licenseKey, bool runtime);

        /// <summary>
        /// Restricts the types read from a license resource to those it is made of.
        /// </summary>
        private sealed class LicenseSerializationBinder : SerializationBinder {
            /// <summary>
            /// Accepts only the three mscorlib types by full name, with a case-insensitive prefix
            /// test on the assembly name. Type.GetType with the bare name resolves them from
            /// mscorlib. Everything else throws.
            /// </summary>
            public override Type BindToType(String assemblyName, String typeName) {
                if (assemblyName != null && assemblyName.StartsWith("mscorlib", StringComparison.OrdinalIgnoreCase)
                    && (typeName == "System.Collections.Hashtable" || typeName == "System.Object[]" || typeName == "System.String"))
                    return Type.GetType(typeName);
                throw new SerializationException("Unexpected type in license resource: " + typeName);
            }
        }
    }

    /// <summary>
    /// License handed out by the concrete provider. It keeps the encoded key string and the Key
    /// parsed from it.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public sealed class ILOGLicense : License {
        ILOGLicenseProvider _owner;
        String _cryptedKey;
        Key _key;

        internal ILOGLicense(ILOGLicenseProvider owner, String key) {
            _owner = owner;
            _cryptedKey = key;
            // A key that fails to decode or parse leaves _key null and does not stop construction.
            // The IsEval, IsEnterprise and ExpirationDate properties read _key and so need a key
            // that decoded and parsed.
            try {
                String sKey = CryptUtil.DecryptKey(key);
                _key = new Key(sKey);
            } catch(Exception) {
                _key = null;
            }
        }

        public bool IsEval { get {return _key.IsEvaluation;} }

        public bool IsEnterprise { get {return _key.IsEnterprise;} }

        /// <summary>
        /// Returns the expiration date of the license.
        /// </summary>
        public DateTime ExpirationDate { get { return _key.ExpirationDate; } }

        /// <summary>
        /// Returns the encoded form, the same form that is saved in license contexts and resources.
        /// </summary>
        public override string LicenseKey { get { return _cryptedKey; } }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public override void Dispose() {}
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public abstract class ILOGLicenseProvider : CustomLicenseProvider {
        /// <summary>
        /// Name must equal the key's product exactly, and Version is the minimum key version and
        /// also the registry version subkey. Title prefixes every validation message.
        /// </summary>
        public struct ProductInfo {
            public String Title;
            public String Name;
            public float Version;
            public ProductInfo(String title, String name, float version) {
                Title = title;
                Name = name;
                Version = version;
            }
        }

        protected ILOGLicenseProvider() {}

        public abstract ProductInfo GetProductInfo(Type type);

        /// <summary>
        /// Checks run in a fixed order: product, version, then expiry and host rules that depend on
        /// the key type and on runtime versus design time. ilmkey is expected to be a Key.
        /// </summary>
        public virtual void ValidateILMKey(Type type, Object ilmkey, bool runtime) {
            Key key = ilmkey as Key;

            ProductInfo productInfo = GetProductInfo(type);

            // String.Equals here is ordinal and case-sensitive.
            if (!key.Product.Equals(productInfo.Name))
                throw new LicenseException(type, null, productInfo.Title + " : Key not valid for this product.");


            // Any key at or above the product version passes. For example, with product version 3,
            // a key version of 3.5 is accepted and 2.9 is rejected.
            if ((float)key.ProductVersion < productInfo.Version)
                throw new LicenseException(type, null, productInfo.Title + " : Key not valid for this version.");

            // Evaluation keys are never checked against the host, in either mode. They are
            // rejected outright when they carry a "duration" option, and when expired.
            if (key.IsEvaluation) {
                int dummy;
                if (key.HasOption("duration", out dummy))
                    throw new LicenseException(type, null, productInfo.Title + " : Not a valid key.");

                if (key.Expired)
                    throw new LicenseException(type, null, productInfo.Title + " : Key has expired.");
            }
            else {
                // Design time for site and node keys: the key must be unexpired and valid for this
                // host.
                if (!runtime) {
                    if (key.Expired)
                        throw new LicenseException(type, null, productInfo.Title + " : Key has expired.");

                    if (!key.ValidHostID)
                        throw new LicenseException(type, null, productInfo.Title + " : Hostname is not valid.");

                }
                else {

                    // At runtime, a key carrying the deploymentEnabled option skips both the
                    // expiry and host checks. Without that option, the same checks as design time
                    // apply.
                    int dummy;
                    if (!key.HasOption("deploymentEnabled", out dummy)) {
                        if (key.Expired)
                            throw new LicenseException(type, null, productInfo.Title + " : Key has expired.");

                        if (!key.ValidHostID)
                            throw new LicenseException(type, null, productInfo.Title + " : Hostname is not valid.");

                    }
                }
            }
        }

        /// <summary>
        /// Looks in the current-user hive first and falls back to the local-machine hive. The raw
        /// text is re-encoded with EncryptKey so it has the same form as keys saved in contexts and
        /// resources.
        /// </summary>
        protected override String GetDesignTimeLicenseKey(LicenseContext context, Type type) {
            ILOGLicenseProvider.ProductInfo productInfo = GetProductInfo(type);
            //search for licenses in HKEY_CURRENT_USER
            LicenseDatabase lLicenses = new LicenseDatabase(false);
            String key = lLicenses.GetLicenseKey(productInfo.Name, productInfo.Version);
            if (key == null) {
                //now HKEY_LOCAL_MACHINE
                LicenseDatabase lCurLicenses = new LicenseDatabase(true);
                key = lCurLicenses.GetLicenseKey(productInfo.Name, productInfo.Version);
            }
            if (key == null) return null;
            return CryptUtil.EncryptKey(key);
        }

        /// <summary>
        /// Decodes the key, parses it into a Key, whose constructor checks its format and code, and
        /// then applies the product rules. A failure in either of the first two steps is reported
        /// as "Not a valid key".
        /// </summary>
        protected override void ValidateLicenseKey(Type type, String licenseKey, bool runtime)
        {

            String key = null;

            try {
                key = CryptUtil.DecryptKey(licenseKey);
            }
            catch (Exception)
            {}

            if (key == null) {
                ProductInfo productInfo = GetProductInfo(type);
                throw new LicenseException(type, null, productInfo.Title + " : Not a valid key.");
            }
        
            Key nativeKey = null;


            try {
                nativeKey = new Key(key);
            } catch(Exception) {
                ProductInfo productInfo = GetProductInfo(type);
                throw new LicenseException(type, null, productInfo.Title + " : Not a valid key.");
            }

            
            ValidateILMKey(type, nativeKey, runtime);
        }

        /// <summary>
        /// In GetLicense this runs after ValidateLicenseKey, so the key here has already decoded
        /// and parsed once. Any exception from the constructor becomes a null result.
        /// </summary>
        protected override License CreateLicense(Type type, String licenseKey, bool runtime) {
            try {
                return new ILOGLicense(this, licenseKey);
            } catch(Exception) {}
            return null;
        }
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public class ILOGWinFormsLicenseProvider : ILOGLicenseProvider {
        static readonly String ProductTitle = "ILOG Gantt for .NET";
        static readonly String ProductName = "Gantt.NET";
        static readonly float ProductVersion = 3F;

        public override ProductInfo GetProductInfo(System.Type type) {
            return new ProductInfo(ProductTitle, ProductName, ProductVersion);
        }
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public class ILOGWebFormsLicenseProvider : ILOGLicenseProvider {
        static readonly String ProductTitle = "ILOG Gantt for .NET";
        static readonly String ProductName = "Gantt.ASPNET";
        static readonly float ProductVersion = 3F;

        public override ILOGLicenseProvider.ProductInfo GetProductInfo(System.Type type) {
            return new ProductInfo(ProductTitle, ProductName, ProductVersion);
        }
    }

	/// <summary>
	/// CryptUtil encodes and decodes saved license keys.
	/// </summary>
	internal sealed class CryptUtil {

        /// <summary>
        /// Takes the UTF-16 little-endian bytes, replaces each with 255 minus its value, and writes
        /// it as lowercase hex without leading zeros, separated by single spaces. For example, "A"
        /// gives bytes 0x41 0x00, which become 0xBE 0xFF and the text "be ff".
        /// </summary>
        internal static String EncryptKey(String message) {
            byte[] bytes = Encoding.Unicode.GetBytes(message);

            StringBuilder sb = new StringBuilder();

            foreach (byte cur in bytes) {
                byte res = (byte)(255 - cur);
                sb.Append(res.ToString("x"));
                sb.Append(" ");
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Inverse of EncryptKey. It splits on single spaces, so an empty string or a doubled space
        /// yields an empty token, which byte.Parse rejects with FormatException.
        /// </summary>
        internal static String DecryptKey(String key) {
            String[] chars = key.Split(' ');
            int i = 0;
            byte[] bytes = new byte[chars.Length];
            foreach (String cur in chars)
                bytes[i++] = (byte)(255 - byte.Parse(cur, NumberStyles.HexNumber));
            return Encoding.Unicode.GetString(bytes);
        }
    }


	/// <summary>
	/// Key encapsulates a license key. It provides the means to create a key
    /// from its string representation and to access the attributes of the key.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    internal sealed partial class Key {
        /// <summary>
        /// Site keys are valid on any host, node keys on the host named by the optional key, and
        /// evaluation keys must carry an expiration date.
        /// </summary>
        private enum KeyType {
            ILM_SITEKEY = 0,
            ILM_EVALKEY = 1,
            ILM_NODEKEY = 2
        }

        /// <summary>
        /// Singly linked list of parsed options. New entries are prepended, so the list is in
        /// reverse order of the text.
        /// </summary>
        private class Option {
            public String name;
            public int value;
            public Option next;
        }

        private String _siteName = String.Empty, _optionalKey = String.Empty, _optionalArg = String.Empty;
        private KeyType _keyType;
        private bool _expires = true;
        private DateTime _expirationDate;
        private String _feature = String.Empty, _code = String.Empty;
        private double _version;
        private Option _options;
        private String _licenseText;

        /// <summary>
        /// Expects a first line starting with "LICENSE" followed by the site name. The next line
        /// holds space-separated fields: type, product, version, expiration date or NEVER, and
        /// code, optionally followed by an alphanumeric optional key and a trailing argument. Any
        /// deviation throws FormatException.
        /// </summary>
        public Key(String str) {
            _licenseText = str;
            if (str == null) throw new FormatException();
            str = str.Replace("\t", " ");
            if (!str.StartsWith("LICENSE")) throw new FormatException();
            int pos = str.IndexOf("\n", 0);
            if (pos == -1) throw new FormatException();
            // The site name is everything between the seven-character "LICENSE" prefix and the
            // first newline, trimmed.
            _siteName = str.Substring(7, pos - 7).Trim();
            // TrimStart with an empty array trims all leading white space, including further
            // newlines, so fields may continue on any following line.
            str = str.Substring(pos + 1).TrimStart(new char[] { });

            pos = str.IndexOf(" ");
            if (pos == -1) throw new FormatException();
            String type = str.Substring(0, pos);
            _keyType = KeyTypeFromString(type);
            str = str.Substring(pos).TrimStart(new char[] { });

            pos = str.IndexOf(" ");
            if (pos == -1) throw new FormatException();
            _feature = str.Substring(0, pos);
            str = str.Substring(pos).TrimStart(new char[] { });

            pos = str.IndexOf(" ");
            if (pos == -1) throw new FormatException();
            String versionStr = str.Substring(0, pos);
            // Invariant culture, so a version such as "3.0" parses the same under every regional
            // setting.
            _version = Double.Parse(versionStr, CultureInfo.InvariantCulture);
            str = str.Substring(pos).TrimStart(new char[] { });

            pos = str.IndexOf(" ");
            if (pos == -1) throw new FormatException();
            String date = str.Substring(0, pos);
            // NEVER marks a non-expiring key. Its date stays the default DateTime and is never
            // compared, because Expired checks _expires first.
            if (date.Equals("NEVER")) {
                _expires = false;
                _expirationDate = new DateTime();
            } else {
                _expires = true;
                _expirationDate = StringToDate(date);
            }
            str = str.Substring(pos).TrimStart(new char[] { });

            // If nothing follows the code, it is the last field. Otherwise the leading run of
            // letters and digits after it becomes the optional key, and the remainder is the
            // optional argument. For example, "abc123,options:x" gives "abc123" and ",options:x".
            pos = str.IndexOf(" ");
            if (pos == -1) {
                _code = str;
                _code = _code.Trim();
            } else {
                _code = str.Substring(0, pos).Trim();
                str = str.Substring(pos).Trim();
                StringBuilder sb = new StringBuilder();
                for (pos = 0; pos < str.Length; pos++) {
                    char c = str[pos];
                    if ((c >= 'a' && c <= 'z')
                        || (c >= 'A' && c <= 'Z')
                        || (c >= '0' && c <= '9'))
                        sb.Append(c);
                    else
                        break;
                }
                _optionalKey = sb.ToString();
                if (pos < str.Length) {
                    str = str.Substring(pos);
                    _optionalArg = str.Trim();
                }
            }
            //Just to detect a possible error in the key.
			if (!_code.Equals(Crypt())) throw new FormatException();
            // Evaluation keys must expire, and node keys need an optional key to compare with the
            // host ID. Options are parsed only after these checks pass.
            if (_keyType == KeyType.ILM_EVALKEY && !_expires) throw new FormatException();
            if (_keyType == KeyType.ILM_NODEKEY && _optionalKey.Length == 0) throw new FormatException();
            _options = ParseOptionsString(GetOptionString());
        }


        /// <summary>
        /// Reads whitespace-separated entries of the form name or name=int, stopping at the end or
        /// at the first comma. An entry without a usable value gets 1. For example, "a=5 b" yields
        /// b(1) followed by a(5), because each entry is prepended.
        /// </summary>
        private static Option ParseOptionsString(String optionString) {
            Option head = null;

            if (optionString == null || optionString.Length == 0) return null;
            int length = optionString.Length;

            for(int pos = 0;; ) {
                StringBuilder sb = new StringBuilder();
                Option tmp = head;
                while(pos < length && (optionString[pos] == ' ' || optionString[pos] == '\t'))
                    pos++;

                if(pos >= length) break;

                head = new Option();
                head.next = tmp;
                head.value = 1;

                while(pos < length && ((optionString[pos] >= 'A' && optionString[pos] <= 'Z')
                                       || (optionString[pos] >= 'a' && optionString[pos] <= 'z')
                                       || (optionString[pos] >= '0' && optionString[pos] <= '9')
                                       || (optionString[pos] == '_')
                                       || (optionString[pos] == '.')
                                       || (optionString[pos] == '-')
                                       || (optionString[pos] == '/')
                    )) sb.Append(optionString[pos++]);

                head.name = sb.ToString();

                while(pos < length && (optionString[pos] == ' ' || optionString[pos] == '\t'))
                    pos++;

                // The value may have one sign and then digits. If no digits follow, int.Parse
                // fails and the default 1 is kept.
                if(pos < length && optionString[pos] == '=') {
                    sb = new StringBuilder();
                    pos++;
                    while(pos < length && (optionString[pos] == ' ' || optionString[pos] == '\t'))
                        pos++;
                    if(pos < length) if(optionString[pos] == '+' || optionString[pos] == '-') {
                            sb.Append(optionString[pos]);
                            pos++;
                        }
                    while(pos < length && (optionString[pos] >= '0' && optionString[pos] <= '9'))
                        sb.Append(optionString[pos++]);

                    try {
                        head.value = int.Parse(sb.ToString(), CultureInfo.InvariantCulture);
                    } catch(Exception) {}
                }
                // A comma ends the option list. Any other character outside the name, sign and
                // whitespace set is a format error.
                if (pos >= length || optionString[pos] == ',') break;
                if ((optionString[pos] > 'Z' || optionString[pos] < 'A') &&
                    (optionString[pos] > 'z' || optionString[pos] < 'a') &&
                    (optionString[pos] > '9' || optionString[pos] < '0') &&
                    optionString[pos] != '_' && optionString[pos] != '.' && optionString[pos] != '-' &&
                    optionString[pos] != '/' && optionString[pos] != '+' && optionString[pos] != ' ' &&
                    optionString[pos] != '\t')
                    throw new FormatException();
            }
            return head;
        }

        private static String[] months = {"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};

        /// <summary>
        /// For evaluation keys, the optional key is searched as well. Looks for "options" preceded,
        /// apart from spaces and tabs, by a comma and followed by ':', and returns the text after
        /// the colon up to the next comma. For example, ",options: a=2 b" gives "a=2 b".
        /// </summary>
        private String GetOptionString() {
            String s;

            if (_keyType == KeyType.ILM_EVALKEY) s = _optionalKey + " " + _optionalArg;
            else s = _optionalArg;
            int pos = 0, old;
            while((old = s.IndexOf("options", pos)) != -1) {
                pos = old;
                pos--;
                while(pos >= 0 && (s[pos] == ' ' || s[pos] == '\t')) pos--;
                if(pos >= 0 && (s[pos] == ',')) {
                    pos = old + 7;
                    while((s[pos] == ' ' ) || (s[pos] == '\t')) pos++;
                    if (s[pos] == ':') {
                        StringBuilder sb = new StringBuilder();

                        pos++;			/* -- past ':' -- */
                        while((s[pos] == ' ' ) || (s[pos] == '\t')) pos++;
                        while(pos < s.Length && s[pos] != ',') sb.Append(s[pos++]);
                        return sb.ToString();
                    }
                }
                // This occurrence did not match, so the search resumes one character past it. With
                // no match, an empty string is returned and the key has no options.
                pos = old + 1;
            }
            return String.Empty;
        }

        /// <summary>
        /// Because the list is reversed, a duplicated name returns the value written last in the
        /// key text. When the name is absent, value is set to 1 and false is returned.
        /// </summary>
        public bool HasOption(String name, out int value) {
            for (Option o = _options; o != null; o = o.next) {
                if (o.name.Equals(name)) {
                    value = o.value;
                    return true;
                }
            }
            value = 1;
            return false;
        }

        /// <summary>
        /// Whether this key expires or not.
        /// </summary>
        public bool Expires { get { return _expires; } }

        /// <summary>
        /// The date the key expires.
        /// </summary>
        public DateTime ExpirationDate { get { return _expirationDate; } }

        public String KeyCode { get { return _code; } }

        public String SiteName { get { return _siteName; } }

        public String Product { get { return _feature; } }

        public double ProductVersion { get { return _version; } }

        public String OptionalArg { get { return _optionalArg; } }

        public String OptionalKey { get { return _optionalKey; } }

        public bool IsEvaluation { get { return _keyType == KeyType.ILM_EVALKEY; } }

        /// <summary>
        /// Reports only whether the projectManagementEnabled option is present. Its value is
        /// ignored.
        /// </summary>
        public bool IsEnterprise
        {
            get
            {
                int value;
                return HasOption("projectManagementEnabled", out value);
            }
        }

        /// <summary>
        /// Whether this key has expired or not.
        /// </summary>
        public bool Expired {
            // Compares against the local date, so a key stops working on its expiration day
            // itself, not the day after.
            get {
                if (!_expires) return false;
                return DateTime.Today >= _expirationDate;
            }
        }

        /// <summary>
        /// Site keys pass on any host. Node keys pass when the optional key equals the host ID,
        /// ignoring case. Evaluation keys never pass, which is why ValidateILMKey does not check
        /// them.
        /// </summary>
        public bool ValidHostID {
            get {
                return _keyType == KeyType.ILM_SITEKEY ||
                    (_keyType == KeyType.ILM_NODEKEY && _optionalKey.ToUpper(CultureInfo.InvariantCulture).Equals(UnsafeNativeMethods.GetHostID().ToUpper(CultureInfo.InvariantCulture)));

            }
        }

        /// <summary>
        /// Parses day-Month-year, where the day and year are decimal digits and the month is an
        /// English three-letter abbreviation. A non-digit in the day throws, the year stops at its
        /// first non-digit, and an impossible date such as day 31 in a 30-day month makes the
        /// DateTime constructor throw.
        /// </summary>
        private static DateTime StringToDate(String str) {
            int pos = 0;
            int day, year, length, month = 0;
            int quantieme = 0;
            string monthstring = String.Empty;
            length = str.Length;

            for (pos = 0; pos < length; pos++) {
                if (str[pos] == '-') {
                    break;
                }
                if (!Char.IsDigit(str[pos])) throw new FormatException();
                quantieme = quantieme * 10 + (str[pos] - '0');
            }
            day = quantieme;

            if (str[pos] != '-') throw new FormatException();
            pos++;
            for (; pos < length; pos++) {
                if (str[pos] == '-') {
                    break;
                }
                monthstring += str[pos];
            }

            month = MonthToInt(monthstring);

            if (str[pos] != '-') throw new FormatException();
            quantieme = 0;
            pos++;
            for (; pos < length; pos++) {
                if (!Char.IsDigit(str[pos])) {
                    break;
                }
                quantieme = quantieme * 10 + (str[pos] - '0');
            }
            year = quantieme;
            // MonthToInt is zero-based, so "Mar" gives 2 and month 3.
            return new DateTime(year, month + 1, day);
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so "mar" or "MAR" throws FormatException.
        /// </summary>
        private static int MonthToInt(String str) {
            for (int loc = 0; loc < months.Length; loc++)
                if (months[loc].Equals(str))
                    return loc;
            throw new FormatException();
        }

        /// <summary>
        /// Maps the expiration date to year*372 + (month-1)*31 + day. Each month is given 31 slots,
        /// so later dates always map to larger numbers. A non-expiring key gives 0.
        /// </summary>
        private int DateQuantieme {
            get {
                if (!_expires) return 0;
                return _expirationDate.Year * (31 * 12) + (_expirationDate.Month - 1) * 31 + _expirationDate.Day;
            }
        }


        /// <summary>
        /// Converts a string to the correct type.
        /// </summary>
        private static KeyType KeyTypeFromString(String type) {
            if (type.Equals("EVAL")) return KeyType.ILM_EVALKEY;
            if (type.Equals("NODE")) return KeyType.ILM_NODEKEY;
            if (type.Equals("SITE")) return KeyType.ILM_SITEKEY;
            throw new FormatException();
        }

        /// <summary>
        /// Returns the text of the license key.
        /// </summary>
        public override String ToString() {
            return _licenseText;
        }

        /// <summary>
        /// Splits on '\n', the separator LicenseDatabase uses when joining registry lines.
        /// </summary>
        public String[] ToStrings() {
            return _licenseText.Split(new char[] { '\n' });
        }

        /// <summary>
        /// Names mirror those accepted by KeyTypeFromString.
        /// </summary>
        public String Type {
            get {
                switch (_keyType) {
                case KeyType.ILM_EVALKEY: return "EVAL";
                case KeyType.ILM_NODEKEY: return "NODE";
                case KeyType.ILM_SITEKEY: return "SITE";
                default: return "XXX";
                }
            }
        }
    }

	/// <summary>
	/// The LicenseDatabase queries the Windows registry of this computer for
	/// license keys. A license is stored under
	/// SOFTWARE\ILOG\Licenses\<product>\<version>, in the local machine or
	/// the current user hive.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
    internal sealed class LicenseDatabase {
        /// <summary>
        /// Registry hive that lookups start from. It is fixed at construction.
        /// </summary>
        private RegistryKey _root;

        static readonly String ILOGLicenseRegistryKey = @"SOFTWARE\ILOG\Licenses";

        /// <summary>
        /// Tries to open the license key for writing under the local-machine hive and falls back to
        /// the current user if that throws. A missing key does not throw, so the local machine is
        /// kept.
        /// </summary>
        public LicenseDatabase() {
            _root = Registry.LocalMachine;
            try {
                RegistryKey key = _root.OpenSubKey(ILOGLicenseRegistryKey, true);
                if (key != null) key.Close();
            } catch(Exception) {
                _root = Registry.CurrentUser;
            }
        }

        public LicenseDatabase(bool local) {
            _root = local ? Registry.LocalMachine : Registry.CurrentUser;
        }

        /// <summary>
        /// Opens the license key, then the product, then a version subkey formatted with three
        /// decimals, for example 3F becomes "3.000". Each parent key is closed once its child is
        /// opened.
        /// </summary>
        public String GetLicenseKey(String product, float version) {
            RegistryKey productRoot = _root.OpenSubKey(ILOGLicenseRegistryKey);
            if (productRoot == null) return null;
            RegistryKey rootKey;
            try {
                rootKey = productRoot.OpenSubKey(product);
            } finally {
                productRoot.Close();
            }
            if (rootKey == null) return null;
            RegistryKey verKey;
            try {
                String suffix = version.ToString("0.000", CultureInfo.InvariantCulture);
                verKey = rootKey.OpenSubKey(suffix);
            } finally {
                rootKey.Close();
            }
            if (verKey == null) return null;
            StringBuilder sb = new StringBuilder();
            try {
                // The unnamed default value is expected to be a multi-string. Its lines are joined
                // with '\n' so the first line ends as the Key constructor requires.
                String[] lines = (String[])verKey.GetValue("");
                bool firstLine = true;
                foreach (String str in lines) {
                    if (firstLine) firstLine = false;
                    else sb.Append('\n');
                    sb.Append(str);
                }
            } finally {
                verKey.Close();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Retrieves the license found for a given product and version.
        /// </summary>
        /// <param name="product"> The product name of the license. </param>
        /// <param name="version"> The version of the license. </param>
        /// <returns> The license or null if not found.</returns>
        public Key GetLicense(String product, float version) {
            // The Key constructor throws FormatException when the stored text is malformed.
            String key = GetLicenseKey(product, version);
            if (key == null) return null;
            return new Key(key);
        }

        /// <summary>
        /// Retrieves the licenses found for a given product.
        ///
        /// Warning: An empty array is returned if no license was found.
        /// </summary>
        /// <param name="product"> The product name of the license(s). </param>
        public Key[] GetLicenses(String product) {
            // Each version subkey name is parsed as a float and looked up again through
            // GetLicense. A name that is not a number throws FormatException.
            RegistryKey root = _root.OpenSubKey(ILOGLicenseRegistryKey);
            if (root == null) return new Key[] {};
            RegistryKey prodKey;
            try {
                prodKey = root.OpenSubKey(product);
            } finally {
                root.Close();
            }
            if (prodKey == null) return new Key[] {};
            ArrayList keys = new ArrayList();
            try {
                String[] versions = prodKey.GetSubKeyNames();
                foreach (String str in versions) {
                    float version = float.Parse(str, CultureInfo.InvariantCulture);
                    Key key = GetLicense(product, version);
                    if (key != null) keys.Add(key);
                }
            } finally {
                prodKey.Close();
            }
            return (Key[])keys.ToArray(typeof(Key));
        }

        /// <summary>
        /// All installed licenses.
        ///
        /// Warning: An empty array is returned if no license was found.
        /// </summary>
        public Key[] GetLicenses() {
            // Gathers the licenses of every product subkey, product by product, in registry order.
            RegistryKey root = _root.OpenSubKey(ILOGLicenseRegistryKey);
            if (root == null) return new Key[] {};
            ArrayList res = new ArrayList();
            try
            {
                foreach (String product in  root.GetSubKeyNames())
                {
                    Key[] keys = GetLicenses(product);
                    res.AddRange(keys);
                }
            } finally {
                root.Close();
            }
            return (Key[])res.ToArray(typeof(Key));
        }
    }

    /// <summary>
    /// Stable top-down merge sort done in place on an IList, using one temporary buffer the size of
    /// the list. Ties take the left element first, so equal items keep their order.
    /// </summary>
    public class MergeSort
	{
		private object[] tempArray;
		IList array;
		IComparer comparer;

		private MergeSort(IList array, IComparer comparer)
		{
			this.comparer = comparer;
			this.array = array;
			// The buffer is allocated once and indexed at the same positions as the list, so every
			// recursive call shares it.
			this.tempArray = new object[array.Count];
		}

		public static void Sort(ArrayList array, IComparer comparer)
		{
			MergeSort mSort = new MergeSort(array, comparer);
			// An empty list gives the range 0 to -1, which returns at once.
			mSort.Sort(0, array.Count-1);
			// Drops the buffer and comparer references once sorting is done.
			mSort.tempArray = null;
			mSort.comparer = null;
		}

		public static void Sort(Array array, IComparer comparer)
		{
			MergeSort mSort = new MergeSort(array, comparer);
			mSort.Sort(0, array.Length-1);
			mSort.tempArray = null;
			mSort.comparer = null;
		}
				
		protected void Sort(int left, int right)
		{
			// A range of zero or one element is already sorted.
			if (left >= right) // not enough elements
				return;

			// split in half
			int mid = (left+right)/2;

			// recursively sort both halves
			this.Sort(left, mid);
			this.Sort(mid+1, right);

			// merge into temporary array
			int q = left;
			int p1 = left;
			int p2 = mid+1;
			while (p1 <= mid && p2 <= right)
			{
				if (comparer.Compare(array[p1], array[p2]) <= 0)
					tempArray[q++] = array[p1++];
				else
					tempArray[q++] = array[p2++];
			}
			// Only the left half's leftovers need copying. Any right-half leftovers already sit in
			// their final places. For example, merging [1,2] with [3,4] stops with p2 at 3, so
			// only the first two slots are copied back.
			while (p1 <= mid)
				tempArray[q++] = array[p1++];

			// copy back from temporary array into original array
			for (q = left; q < p2; q++)
				array[q] = tempArray[q];
		}
	}
}
