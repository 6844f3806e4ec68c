/*
 * Exposes the application's user settings as typed properties grouped into nested settings
 * classes, and most of those properties read from or write to Config.Instance by name with a
 * built-in default. A single replaceable CustomSettings instance owns one object per group. Static
 * accessors fetch each group through a protected virtual property on that instance, so a subclass
 * installed with ChangeInstance can substitute its own groups. Some colours keep in-memory
 * overrides, held in NullableInt fields and a hashtable, that take precedence over stored values
 * until ClearCaches drops them, and several colour changes raise events. Default contact and
 * company names are searched for in the Windows registry and remembered once a non-empty value is
 * found.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Microsoft.Win32;

using static TalraBex.Constants;

namespace TalraBex.ConfigLibrary
{
	public partial class CustomSettings
	{
		/// <summary>
		/// Created by the static initializer, so a default instance exists before any static
		/// accessor is first used. ChangeInstance replaces it for every later access.
		/// </summary>
		private static CustomSettings mInstance = new CustomSettings();
		/// <summary>
		/// Group name used by the print properties that pass it. Other properties pass an empty
		/// group or their own literal group, and the same value name in two groups is two separate
		/// settings.
		/// </summary>
		private const string CUSTOM_SETTINGS_REGISTRY_ROOT = Constants.Config.RegistryKeys.SubKeys.PRINT;
		/// <summary>
		/// Prefix of the value names for the emailed file name slots. GetEmailedFileNames and
		/// SetEmailedFileNames append the file extension and a slot index to it.
		/// </summary>
		private const string EMAILED_FILENAME = Constants.Config.ValueNames.Application.EMAILED_FILE_NAMES;
		/// <summary>
		/// One object per settings group, built in the constructor and handed out unchanged by the
		/// matching Inner property unless a subclass overrides that property.
		/// </summary>
		private DebugSettings mDebug;
		private ApplicationSettings mApplication;
		private ColoursSettings mColours;
		private MouseSettings mMouse;
		private PrintSettings mPrint;
		private BulletBoxSettings mBulletBox;
		private SpellCheckSettings mSpellCheck;
		private TimelineSettings mTimeline;
		private FontSettings mFont;
		private ActionListOverTimeSettings mActionListOverTime;

		/// <summary>
		/// Replaces the shared instance that every static group accessor uses, starting with the
		/// next access. Group objects that callers fetched earlier still belong to the old
		/// instance. Passing null makes every later static accessor throw NullReferenceException.
		/// </summary>
		public static void ChangeInstance(CustomSettings xiNewInstance)
		{
			mInstance = xiNewInstance;
		}

		/// <summary>
		/// Reads the static field on every call, so it always reflects the most recent
		/// ChangeInstance.
		/// </summary>
		public static CustomSettings Instance
		{
			get
			{
				return CustomSettings.mInstance;
			}
		}

		/// <summary>
		/// Protected, so only this class and subclasses can create instances. It builds a fresh
		/// object for each of the ten groups. The group constructors do not touch Config, so
		/// constructing an instance reads no stored settings.
		/// </summary>
		protected CustomSettings()
		{
			mDebug = new DebugSettings();
			mApplication = new ApplicationSettings();
			mColours = new ColoursSettings();
			mMouse = new MouseSettings();
			mPrint = new PrintSettings();
			mBulletBox = new BulletBoxSettings();
			mSpellCheck = new SpellCheckSettings();
			mTimeline = new TimelineSettings();
			mFont = new FontSettings();
			mActionListOverTime = new ActionListOverTimeSettings();
		}

		/// <summary>
		/// Virtual hook behind the static Colours accessor. A subclass can return a derived
		/// ColoursSettings, for example one that overrides the virtual colour properties, and then
		/// install itself with ChangeInstance.
		/// </summary>
		protected virtual ColoursSettings ColoursInner 
		{
			get {return mColours;}
		}

		/// <summary>
		/// Resolves through the current instance on every call. ColoursSettings itself uses this
		/// accessor in GetSuitableTextColour and SecondHighlightColumn, so those members see the
		/// shared instance's colours rather than their own object's.
		/// </summary>
		public static ColoursSettings Colours
		{
			get {return CustomSettings.mInstance.ColoursInner;}
		}

		protected virtual MouseSettings MouseInner
		{
			get {return mMouse;}
		}

		/// <summary>
		/// Same pattern as Colours: the static property dispatches to the current instance's
		/// virtual Inner property. The other groups below follow the same pattern.
		/// </summary>
		public static MouseSettings Mouse
		{
			get {return mInstance.MouseInner;}
		}

		protected virtual PrintSettings PrintInner
		{
			get { return mPrint;}
		}

		public static PrintSettings Print
		{
			get {return mInstance.PrintInner;}
		}

		protected virtual BulletBoxSettings BulletBoxInner
		{
			get { return mBulletBox;}
		}

		public static BulletBoxSettings BulletBox
		{
			get {return mInstance.BulletBoxInner;}
		}

		protected virtual SpellCheckSettings SpellCheckInner
		{
			get { return mSpellCheck;}
		}

		public static SpellCheckSettings SpellCheck
		{
			get {return mInstance.SpellCheckInner;}
		}

		protected virtual TimelineSettings TimelineInner
		{
			get { return mTimeline;}
		}

		public static TimelineSettings Timeline
		{
			get {return mInstance.TimelineInner;}
		}

		protected virtual FontSettings FontInner
		{
			get { return mFont;}
		}

		public static FontSettings Font
		{
			get {return CustomSettings.mInstance.FontInner;}
		}

		protected virtual ActionListOverTimeSettings ActionListOverTimeInner
		{
			get { return mActionListOverTime;}
		}

		public static ActionListOverTimeSettings ActionListOverTime
		{
			get {return CustomSettings.mInstance.ActionListOverTimeInner;}
		}

		protected virtual ApplicationSettings ApplicationInner
		{
			get {return mApplication;}
		}

		public static ApplicationSettings Application
		{
			get {return CustomSettings.mInstance.ApplicationInner;}
		}
		
		protected virtual DebugSettings DebugInner
		{
			get {return mDebug;}
		}

		public static DebugSettings Debug
		{
			get {return mInstance.DebugInner;}
		}

		/// <summary>
		/// Do not use this method! Will be removed when we're no longer required to use project-specific config
		/// colours or project specific colour options. Use ClearCaches instead
		/// </summary>
		public void ClearProjectSpecifics()
		{
			// Goes through the static Colours accessor, so it clears the caches of the current
			// shared instance. That is not this object if ChangeInstance has installed another
			// one.
			Colours.ClearCaches();
		}

		/// <summary>
		/// Reference wrapper around an int, so that a null field can mean no cached value. Its
		/// value never changes after construction, and each cache assignment builds a new wrapper.
		/// </summary>
		private class NullableInt
		{
			private int mValue;
			public NullableInt(int xiValue)
			{
				mValue = xiValue;
			}
			public int Value
			{
				get {return this.mValue;}
			}
		}

		#region Debug Settings
		/// <summary>
		/// Where the pagination settings are kept, and their names.
		/// </summary>
		public class Paths
		{
			public const string Pagination = "Pagination";
		}

		public class Pagination
		{
			public const string PaginationDebugLevel = "Pagination Debug Level";
		}

		public class DebugSettings
		{
			public DebugSettings()
			{
			}
		
			/// <summary>
			/// Leave this turned off - otherwise there'll be serious problems with undo/redo
			/// </summary>
			public bool NoUndo
			{
				// True only when the stored integer is exactly 1. A missing value gives the
				// default 0, and any other number, such as 2, also reads as false.
				get{return Config.Instance.ReadInt("Debug", "No Undo", 0) == 1;}
			}
		}
		#endregion


		#region Application Settings
		public partial class ApplicationSettings
		{
			public ApplicationSettings()
			{
			}

			/// <summary>
			/// Reads ten slots named prefix plus extension plus index 0 to 9 and returns the
			/// non-empty ones in slot order, with gaps closed up. For example, with only slots 0
			/// and 3 filled, the result has two entries: slot 0's name, then slot 3's. With no
			/// filled slots the result is an empty array, not null.
			/// </summary>
			public string[] GetEmailedFileNames(string xiFileExtension)
			{
				System.Collections.ArrayList oEmailedFileNames = new System.Collections.ArrayList();

				// The bound of ten matches SetEmailedFileNames, which never writes past slot 9.
				for (int i = 0; i < 10; i++)
				{
					string oFilename;
					// The extension is concatenated directly before the index, so extension "x"
					// and index 1 give the value name prefix + "x1".
					oFilename = Config.Instance.ReadString(EMAILED_FILENAME + xiFileExtension + i, "", null, false);
					// Missing and empty slots are both skipped, so a slot written with an empty
					// string is treated as unused.
					if(oFilename != null && !oFilename.Equals(""))
					{
						oEmailedFileNames.Add(oFilename);
					}
				}
				// ArrayList.CopyTo fills the typed array in insertion order, which keeps the slot
				// order.
				string[] filenames = new string[oEmailedFileNames.Count];
				oEmailedFileNames.CopyTo(filenames);
				return filenames;
			}

			/// <summary>
			/// Writes xiFileNames[i] to slot i for i from 0 up to the smaller of the array length
			/// and ten, so entries past the tenth are dropped. Slots at or above the array length
			/// are not written, so names stored there earlier remain and GetEmailedFileNames still
			/// returns them. An empty array writes nothing, and the array must not be null.
			/// </summary>
			public void SetEmailedFileNames(string[] xiFileNames, string xiFileExtension)
			{
				for (int i = 0; i < 10; i++)
				{
					// Stops as soon as i reaches the array length. For example, a three-element
					// array writes slots 0, 1 and 2 and returns when i is 3.
					if (xiFileNames.Length < i + 1)
					{
						return;
					}
					// The value names are built the same way as in GetEmailedFileNames, so slot i
					// written here is slot i read there.
					Config.Instance.WriteString(EMAILED_FILENAME + xiFileExtension + i, "", xiFileNames[i], false);
				}
			}
			
			public virtual string DefaultDateFormat
			{
				// Falls back to the data-model date-time format constant when nothing is stored.
				get {return Config.Instance.ReadString("Default Date Format", "", Constants.Settings.DataModel.Default.DATE_TIME_FORMAT_STRING, false);}
				set {Config.Instance.WriteString("Default Date Format", "", value, false);}
			}
			
			/// <summary>
			/// Read-only, like DataModelMaxEvents below, so these limits change only through the
			/// stored configuration. Their defaults are 100 and 1000.
			/// </summary>
			public virtual int DataModelMaxActivityGroups
			{
				get {return Config.Instance.ReadInt("Data Model Max Activity Groups", "", 100);}
			}
			
			public virtual int DataModelMaxEvents
			{
				get {return Config.Instance.ReadInt("Data Model Max Events", "", 1000);}
			}

			/// <summary>
			/// Resolved on first use and remembered in mDefaultContactName. The sources are tried
			/// in order: the GivenName registration detail, then the remembered first name under
			/// the current user's key, then the FirstName default under the local machine, then a
			/// fixed fallback. Because the fallback is non-empty, the search runs at most once per
			/// ApplicationSettings object, and later registry changes are not seen.
			/// </summary>
			public virtual string DefaultContactName
			{
				get
				{
					// An empty string in the field means the search has not succeeded yet.
					string strName = this.mDefaultContactName;
					if (strName == "")
					{
						// Try current user.
                        try
                        {
                            // GetRegistrationDetails returns an empty string when the value is
                            // absent, which falls through to the per-user key below. If it throws,
                            // the catch skips the per-user key as well and the local machine is
                            // tried next.
                            strName = GetRegistrationDetails("GivenName");
                            if (strName == "")
                            {
                                RegistryKey key1 = Microsoft.Win32.Registry.CurrentUser;
                                // OpenSubKey returns null for a missing sub-key. From the third
                                // level down, each key is checked before going deeper, and any
                                // exception in this block is absorbed by the empty catch.
                                RegistryKey key2 = key1.OpenSubKey("Software", false);
                                RegistryKey key3 = key2.OpenSubKey("GALRAREN", false);
                                if (key3 != null)
                                {
                                    RegistryKey key4 = key3.OpenSubKey("Registration", false);
                                    if (key4 != null)
                                    {
                                        RegistryKey key5 = key4.OpenSubKey("Common", false);
                                        if (key5 != null)
                                        {
                                            RegistryKey key6 = key5.OpenSubKey("Environment State", false);
                                            // GetValue returns null for a missing value, so the
                                            // value is fetched once more and converted with
                                            // ToString only when it is present.
                                            if ((key6 != null) && (key6.GetValue("Remembered User First Name") != null))
                                            {
                                                object value1 = key6.GetValue("Remembered User First Name");
                                                if (value1 != null)
                                                {
                                                    strName = value1.ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        { }
						// Reached both when the per-user search found nothing and when it threw,
						// because strName is still empty in either case.
						if (strName == "")
						{
							// Try local machine.
                            try
                            {
                                // The local-machine keys are opened with the single-argument
                                // OpenSubKey, which opens them read-only.
                                RegistryKey key1 = Microsoft.Win32.Registry.LocalMachine;
                                RegistryKey key2 = key1.OpenSubKey("Software");
                                if (key2 != null)
                                {
                                    RegistryKey key3 = key2.OpenSubKey("GALRAREN");
                                    if (key3 != null)
                                    {
                                        RegistryKey key4 = key3.OpenSubKey("DefaultSettings");
                                        if (key4 != null)
                                        {
                                            RegistryKey key5 = key4.OpenSubKey("Person");
                                            // Uses the FirstName value only when it exists, so a
                                            // Person key without that value leaves strName empty
                                            // for the fallback.
                                            if ((key5 != null) && (key5.GetValue("FirstName") != null))
                                            {
                                                strName = key5.GetValue("FirstName").ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            { }
						}
						if (strName == "")
						{
							// Nothing was found in the registry so use a default name.
							strName = "Programme Specialist";
						}
						// Stored even when it is the fallback text, so the registry is not
						// consulted again by this object.
						this.mDefaultContactName = strName;
					}
					return strName;
				}
			}
			
            /// <summary>
            /// Both name fields start empty, and the getters test for "" rather than null to decide
            /// whether to search.
            /// </summary>
            private string mDefaultContactName = "";
            private string mDefaultCompanyName = "";
	
			/// <summary>
			/// Uses the same search order as DefaultContactName, with GivenOrganisation, the
			/// remembered organisation and the Company default, but has no fallback text. When
			/// nothing is found it stores and returns an empty string. Since empty means
			/// unresolved, the full registry search runs again on the next call.
			/// </summary>
			public virtual string DefaultCompanyName
			{
				get
				{
                    string strName = this.mDefaultCompanyName;
                    // Skips the search only when an earlier call found a non-empty company name.
                    if (strName == "")
                    {
                        // Try testing registry for current user.
                        try
                        {
                            // If this throws, the per-user lookup is skipped and the local-machine
                            // lookup below still runs, because strName stays empty.
                            strName = GetRegistrationDetails("GivenOrganisation");
                            if (strName == "")
                            {
                                RegistryKey key1 = Microsoft.Win32.Registry.CurrentUser;
                                RegistryKey key2 = key1.OpenSubKey("Software", false);
                                RegistryKey key3 = key2.OpenSubKey("GALRAREN", false);
                                if (key3 != null)
                                {
                                    RegistryKey key4 = key3.OpenSubKey("Registration", false);
                                    if (key4 != null)
                                    {
                                        RegistryKey key5 = key4.OpenSubKey("Common", false);
                                        if (key5 != null)
                                        {
                                            RegistryKey key6 = key5.OpenSubKey("Environment State", false);
                                            if ((key6 != null) && (key6.GetValue("Remembered User Organisation") != null))
                                            {
                                                object value1 = key6.GetValue("Remembered User Organisation");
                                                if (value1 != null)
                                                {
                                                    strName = value1.ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        { }
                        // Runs when the per-user search found nothing or threw.
                        if (strName == "")
                        {
                            try
                            {
                                // Same local-machine path as the contact lookup, but it reads the
                                // Company value.
                                RegistryKey key1 = Microsoft.Win32.Registry.LocalMachine;
                                if (key1 != null)
                                {
                                    RegistryKey key2 = key1.OpenSubKey("Software");
                                    if (key2 != null)
                                    {
                                        RegistryKey key3 = key2.OpenSubKey("GALRAREN");
                                        if (key3 != null)
                                        {
                                            RegistryKey key4 = key3.OpenSubKey("DefaultSettings");
                                            if (key4 != null)
                                            {
                                                RegistryKey key5 = key4.OpenSubKey("Person");
                                                if ((key5 != null) && (key5.GetValue("Company") != null))
                                                {
                                                    // Converted only after a null check on the same
                                                    // value name, as in the contact lookup.
                                                    strName = key5.GetValue("Company").ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            { }
                        }
                        // Nothing was found in the registry so don't use a default name.
                        this.mDefaultCompanyName = strName;
                    }
                    // Returns the empty string when no source had a value, so callers must treat
                    // empty as no company known.
                    return strName;
				}
			}
	
			/// <summary>
			/// Looks up the value named xiKey under a fixed chain of sub-keys below
			/// HKEY_LOCAL_MACHINE\Software and returns it as text. It returns an empty string when
			/// any sub-key from the third level down, or the value itself, is missing. It catches
			/// nothing, so registry errors reach the caller; both name getters call it inside a try
			/// block. It is virtual, so a subclass can supply registration details from elsewhere.
			/// </summary>
			public virtual string GetRegistrationDetails(string xiKey)
			{
				string oDetails = "";
				
				//first look for info in local machine
				RegistryKey key1 = Microsoft.Win32.Registry.LocalMachine;
				// The second argument false opens each key read-only.
				RegistryKey key2 = key1.OpenSubKey("Software", false);
				RegistryKey key3 = key2.OpenSubKey("GALRAREN", false);
				if (key3 != null )
				{
					RegistryKey key4 = key3.OpenSubKey("Registration", false);
					if (key4 != null )
					{
						RegistryKey key5 = key4.OpenSubKey("CurrentUsers", false);
						if (key5 != null)
						{
							RegistryKey key6 = key5.OpenSubKey("MicrosoftProjectX", false);
							if (key6 != null)
							{
								RegistryKey key7 = key6.OpenSubKey("Settings", false);
								if (key7 != null)
								{
									// GetValue returns object. ToString leaves a string value as
									// it is and turns other registry value types into text through
									// their own ToString.
									object key = key7.GetValue(xiKey);
									if (key != null)
									{
										oDetails = key.ToString();
									}
								}
							}
						}
					}
				}
				
				// Still the initial empty string if any key along the path or the value is
				// missing.
				return oDetails;
			}

			/// <summary>
			/// This and the next three reminder properties share the same default and store plain
			/// integers under their own names. The getters do no range checking, so whatever
			/// integer is stored comes back as is.
			/// </summary>
			public virtual int MilestoneReminder
			{
				get
				{
					return Config.Instance.ReadInt("Milestone Reminder", "", 10080);
				}
				set
				{
					Config.Instance.WriteInt("Milestone Reminder", "", value);
				}
			}

			public virtual int MeetingReminder
			{
				get
				{
					return Config.Instance.ReadInt("Meeting Reminder", "", 10080);
				}
				set
				{
					Config.Instance.WriteInt("Meeting Reminder", "", value);
				}
			}

			public virtual int AGStartReminder
			{
				get
				{
					return Config.Instance.ReadInt("AG Start Reminder", "", 10080);
				}
				set
				{
					Config.Instance.WriteInt("AG Start Reminder", "", value);
				}
			}

			public virtual int AGEndReminder
			{
				get
				{
					return Config.Instance.ReadInt("AG End Reminder", "", 10080);
				}
				set
				{
					Config.Instance.WriteInt("AG End Reminder", "", value);
				}
			}

			/// <summary>
			/// Plain stored integer with default 10. Nothing here enforces a minimum, so zero or a
			/// negative number is returned unchanged.
			/// </summary>
			public virtual int PaginationQueueLimit
			{
				get
				{
					return Config.Instance.ReadInt("Pagination Queue Limit", "", 10);
				}
				set
				{
					Config.Instance.WriteInt("Pagination Queue Limit", "", value);
				}
			}
			
			/// <summary>
			/// The setter writes first and then raises PerformanceIconTypeChanged with this object
			/// as sender, so handlers that read the property see the new value. The event fires on
			/// every assignment, even when the value is unchanged.
			/// </summary>
			public virtual int PerformanceIconType
			{
				get
				{
					return Config.Instance.ReadInt("Performance Icon Type", "", 1);
				}
				set
				{
					Config.Instance.WriteInt("Performance Icon Type", "", value);
					// Checking for subscribers first is needed, because invoking an event with no
					// handlers attached throws NullReferenceException.
					if(PerformanceIconTypeChanged != null)
					{
						PerformanceIconTypeChanged(this, new EventArgs());
					}
				}
			}
			
			/// <summary>
			/// Raised only by the PerformanceIconType setter.
			/// </summary>
			public event System.EventHandler PerformanceIconTypeChanged;
		}
		#endregion


		#region Spell Check Settings
		public class SpellCheckSettings
		{
			public SpellCheckSettings(){}

			/// <summary>
			/// Every spell-check property uses the "Spell check" group, so a value with the same
			/// name in the empty group is a separate setting.
			/// </summary>
			public bool AsYouTypeOn
			{
				get {return Config.Instance.ReadBool("As you type check", "Spell check", true);}
				set {Config.Instance.WriteBool("As you type check", "Spell check", value);}
			}

			public bool AutocapitalisationOn
			{
				get {return Config.Instance.ReadBool("Autocapitalisation on", "Spell check", true);}
				set {Config.Instance.WriteBool("Autocapitalisation on", "Spell check", value);}
			}

			public bool AutocorrectOn
			{
				get {return Config.Instance.ReadBool("Autocorrect on", "Spell check", true);}
				set {Config.Instance.WriteBool("Autocorrect on", "Spell check", value);}
			}

			public string DictionaryPath
			{
				get {return Config.Instance.ReadString("Dictionary path", "Spell check", "", false);}
				set {Config.Instance.WriteString("Dictionary path", "Spell check", value, false);}
			}

			public bool IgnoreAllCaps
			{
				get {return Config.Instance.ReadBool("Ignore all caps", "Spell check", true);}
				set {Config.Instance.WriteBool("Ignore all caps", "Spell check", value);}
			}

			public bool AllowDigitsInWords
			{
				get {return Config.Instance.ReadBool("Allow digits in words", "Spell check", false);}
				set {Config.Instance.WriteBool("Allow digits in words", "Spell check", value);}
			}

			public bool AllowMixedCase
			{
				get {return Config.Instance.ReadBool("Allow digits", "Spell check", true);}
				set {Config.Instance.WriteBool("Allow digits", "Spell check", value);}
			}

			/// <summary>
			/// Plain integer with default 5. The value is not checked for range here.
			/// </summary>
			public int MaximumSuggestions
			{
				get {return Config.Instance.ReadInt("Maximum suggestions", "Spell check", 5);}
				set {Config.Instance.WriteInt("Maximum suggestions", "Spell check", value);}
			}

		}
		#endregion


		#region Bullet Box Settings
		public class BulletBoxSettings
		{
			public BulletBoxSettings(){}

			/// <summary>
			/// Plain integers with defaults 10 and 15, read from Config on every access.
			/// </summary>
			public int GraphicSize
			{
				
				get {return Config.Instance.ReadInt("Graphic Size", "", 10);}
				set {Config.Instance.WriteInt("Graphic Size", "", value);}
			}

			public int BulletIndentSize
			{
				
				get {return Config.Instance.ReadInt("Bullet Indent Size", "", 15);}
				set {Config.Instance.WriteInt("Bullet Indent Size", "", value);}
			}
		}
		#endregion


		#region Print Settings
		public partial class PrintSettings
		{
			public PrintSettings(){}

			/// <summary>
			/// The print properties that pass CUSTOM_SETTINGS_REGISTRY_ROOT are stored in the print
			/// group. ExportDirectory, the resolutions and the colourations use the empty group
			/// instead, so moving a property between groups makes it read a different stored value.
			/// </summary>
			public bool PageLabelHideSortByOnPrint
			{
				get {return Config.Instance.ReadBool("Page Label Hide Sort By On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, false);}
				set	{Config.Instance.WriteBool("Page Label Hide Sort By On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, value);}
			}

			public bool HideLogoOnPrint
			{
				get {return Config.Instance.ReadBool("Hide Logo On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, false);}
				set {Config.Instance.WriteBool("Hide Logo On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, value);}
			}

			/// <summary>
			/// Virtual pass-through to GlobalPowerpointTemplate, so by default getting and setting
			/// it reads and writes the global stored template. A derived PrintSettings can override
			/// it.
			/// </summary>
			public virtual string PowerpointTemplate
			{
				get
				{
					return GlobalPowerpointTemplate;
				}
				set
				{
					GlobalPowerpointTemplate = value;
				}
			}

			/// <summary>
			/// Stored beside the template path. Neither this setter nor GlobalPowerpointTemplate's
			/// setter touches the other value.
			/// </summary>
			public string GlobalPowerpointTemplateDisplayName
			{
				get {return Config.Instance.ReadString("GlobalPowerpointTemplateDisplayName", CUSTOM_SETTINGS_REGISTRY_ROOT, String.Empty, false);}
				set {Config.Instance.WriteString("GlobalPowerpointTemplateDisplayName", CUSTOM_SETTINGS_REGISTRY_ROOT, value, false);}
			}

			public string GlobalPowerpointTemplate
			{
				get {return Config.Instance.ReadString("GlobalPowerpointTemplate", CUSTOM_SETTINGS_REGISTRY_ROOT, String.Empty, false);}
				set {Config.Instance.WriteString("GlobalPowerpointTemplate", CUSTOM_SETTINGS_REGISTRY_ROOT, value, false);}
			}

			public bool HideShadowOnPrint
			{
				get {return Config.Instance.ReadBool("Hide Shadow On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, false);}
				set {Config.Instance.WriteBool("Hide Shadow On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, value);}
			}

			public string ExportDirectory
			{
				// When nothing is stored, the default is the user's Personal folder from
				// Environment.GetFolderPath, looked up on every read.
				get {return Config.Instance.ReadString("Export Directory", "", Environment.GetFolderPath(Environment.SpecialFolder.Personal), false);}
				set {Config.Instance.WriteString("Export Directory", "", value, false);}
			}

			public int PrintResolution
			{
				// The default is the list entry at the default index, converted to text and parsed
				// with int.Parse. Arguments are evaluated before ReadInt runs, so that parse
				// happens on every read, even when a value is stored. If the entry does not format
				// as a plain integer, the getter throws.
				get {return Config.Instance.ReadInt  ("Print Resolution", "", int.Parse(Settings.AdvancedPrintDialogue.PRINT_RESOLUTIONS[Settings.AdvancedPrintDialogue.PRINT_RESOLUTION_DEFAULT_INDEX].ToString()));}
				set {Config.Instance.WriteInt  ("Print Resolution", "", value); }
			}

			public int ExportResolution
			{
				// Same as PrintResolution, but the default comes from the export default index.
				// The two resolutions are stored under separate names.
				get {return Config.Instance.ReadInt  ("Export Resolution", "", int.Parse(Settings.AdvancedPrintDialogue.PRINT_RESOLUTIONS[Settings.AdvancedPrintDialogue.PRINT_RESOLUTION_EXPORT_DEFAULT_INDEX].ToString()));}
				set {Config.Instance.WriteInt  ("Export Resolution", "", value); }
			}


			public bool ShowPageNumber
			{
				get {return Config.Instance.ReadBool("Page Number On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, true);}
				set {Config.Instance.WriteBool("Page Number On Print", CUSTOM_SETTINGS_REGISTRY_ROOT, value);}
			}

			public bool ShowDate
			{
				get {return Config.Instance.ReadBool("Show Date", CUSTOM_SETTINGS_REGISTRY_ROOT, true);}
				set {Config.Instance.WriteBool("Show Date", CUSTOM_SETTINGS_REGISTRY_ROOT, value);}
			}

			/// <summary>
			/// Print and export colouration are separate stored integers that both default to 0, so
			/// changing one never changes the other.
			/// </summary>
			public int PrintColouration
			{
				get {return Config.Instance.ReadInt("Print Colouration", "", 0);}
				set {Config.Instance.WriteInt("Print Colouration", "", value);}
			}

			public int ExportColouration
			{
				get {return Config.Instance.ReadInt("Export Colouration", "", 0);}
				set {Config.Instance.WriteInt("Export Colouration", "", value);}
			}
		}
		#endregion


		#region Timeline Settings
		public class TimelineSettings
		{
			public TimelineSettings(){}
			
			/// <summary>
			/// Plain stored integer with default 6.
			/// </summary>
			public int DefaultNoOfTimelineRows
			{
				get { return Config.Instance.ReadInt("Default Number Of Timeline Rows", "", 6);}
				set { Config.Instance.WriteInt("Default Number Of Timeline Rows", "", value);}
			}
			
			public bool DisplayPalette
			{
				get {return Config.Instance.ReadBool("Display Palette", "", true);}
				set {Config.Instance.WriteBool("Display Palette", "", value);}
			}

			/// <summary>
			/// Stored as text so that a fraction survives. The default 0.04 is formatted and parsed
			/// with the invariant culture, so the decimal separator is '.' whatever the user's
			/// locale. A stored string that float.Parse cannot read makes the getter throw
			/// FormatException.
			/// </summary>
			public float LegendRowHeight
			{
				get {return float.Parse(Config.Instance.ReadString("Legend Row Height", "", 0.04f.ToString(CultureInfo.InvariantCulture), false), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture);}
				set {Config.Instance.WriteString("Legend Row Height", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			/// <summary>
			/// Same text round trip as LegendRowHeight, with default 0.1.
			/// </summary>
			public float MinBulletWidth
			{
				get {return float.Parse(Config.Instance.ReadString("Min Bullet Width", "", 0.1f.ToString(CultureInfo.InvariantCulture), false), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture);}
				set {Config.Instance.WriteString("Min Bullet Width", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public bool AllowBaselineOverlaps
			{
				get {return Config.Instance.ReadBool("Allow Baseline Overlaps", "", true);}
				set {Config.Instance.WriteBool("Allow Baseline Overlaps", "", value);}
			}

			public int MaximumTimelineDuration
			{
				get {return Config.Instance.ReadInt("Maximum Timeline Duration", "", 6580);}
				set {Config.Instance.WriteInt("Maximum Timeline Duration", "", value);}
			}
		}
		#endregion


		#region Colour Settings
		/// <summary>
		/// Holds every colour setting. Most colours are stored as the 32-bit ARGB integer from
		/// Color.ToArgb and rebuilt with Color.FromArgb, so alpha survives storage. A few colours
		/// have an in-memory override that wins over the stored value until ClearCaches. Their
		/// setters still write the store, so a newly set colour is not returned while an override
		/// is in place.
		/// </summary>
		public class ColoursSettings
		{
			public ColoursSettings()
			{
			}

			/// <summary>
			/// These three events are raised with a null sender by their On methods below, unlike
			/// DefaultItemTextChanged and PerformanceIconTypeChanged, which pass the object itself.
			/// </summary>
			public event System.EventHandler AGLegendColourChanged;            /*!< Raised when one of the AG legend colours are changed. */
			public event System.EventHandler GridTitleColourChanged;          /*!< Raised when the grid title colour changes */
			public event System.EventHandler TimelineScaleBackgroundChanged;

			/// <summary>
			/// Maps a legend number to a cached ARGB int. Hashtable returns null for an absent key,
			/// which AGLegendColour treats as not cached. Entries come only from
			/// setAGLegendColourCache and are removed by ClearCaches.
			/// </summary>
			private System.Collections.Hashtable mAGLegendColourCache = new System.Collections.Hashtable();
			
			/*! \brief Gets the appropriate foreground to use for the background colour supplied (not very optimal right now)
			 * 
			 * Pass in the background colour you are going to be using and you will get back the correct text colour for it based
			 * on the default item text colour
			 * 
			 * xiBackground The background to get the right foreground for
			 * 
			 * returns The Color to use to write text, etc on the background
			 */
			public Color GetSuitableTextColour(Color xiBackgroundColour)
			{
				// Uses the DefaultItemText of the current shared instance, not of this object,
				// because it goes through the static CustomSettings.Colours accessor.
				return GetSuitableTextColour(CustomSettings.Colours.DefaultItemText, xiBackgroundColour);
			}

			/*! \brief Gets the appropriate foreground to use for the background colour supplied (not very optimal right now)
			 * 
			 * Pass in the background colour you are going to be using and you will get back the correct text colour for it from
			 * the the first parameter colour
			 * 
			 * xiForegroundColour The foreground colour you wish to use
			 * xiBackground The background to get the right foreground for
			 * 
			 * returns The Color to use to write text, etc on the background
			 */
			public Color GetSuitableTextColour(Color xiForegroundColour, Color xiBackgroundColour)
			{
				// CalculateLuminosity grows as a colour gets darker: white gives 0 and black gives
				// 1. A background above 0.4 is matched against black, otherwise against white. For
				// example, navy (0,0,153) gives 1 - 0.114*153/255 ≈ 0.93, so the reference is
				// black, and a black foreground at 1.0 is then inverted to white.
				double dLuminosity = CalculateLuminosity(xiBackgroundColour);
				Color newForegroundColour;
				if(dLuminosity > 0.4) //background is dark
				{
					newForegroundColour = MatchForegroundColourToBackground(xiForegroundColour, Color.Black);
				}
				else
				{
					// A background at or below 0.4 uses white as the reference, so only a light
					// foreground, below 0.4, is inverted. For example, white text on a white
					// background becomes black.
					newForegroundColour = MatchForegroundColourToBackground(xiForegroundColour, Color.White);
				}

				return newForegroundColour;

			}

			/*! Calculates the luminosity of a colour
			 * 
			 * \param xiColour The colour to calculate the luminosity of
			 * \returns A double representing the luminosity of a colour
			 */
			private static double CalculateLuminosity(Color xiColour)
			{
				// Alpha is ignored, and the three weights are the usual luma weights for red,
				// green and blue. Subtracting from 1 reverses the scale so that 0 is brightest.
				// For example, (204,204,255) gives 1 - 209.814/255 ≈ 0.18.
				return 1.0-((0.299*xiColour.R+0.587*xiColour.G+0.114*xiColour.B)/255);
			}

			/// <summary>
			/// Inverts the foreground when both colours are below 0.4 or both are at least 0.6. A
			/// foreground on the other side from the background comes back unchanged. Because of
			/// the gap between 0.4 and 0.6, a mid-grey such as (128,128,128), at about 0.50, is
			/// never inverted.
			/// </summary>
			private Color MatchForegroundColourToBackground(Color xiForegroundColour, Color xiBackgroundColour)
			{
				double dBackgroundLuminosity = ColoursSettings.CalculateLuminosity(xiBackgroundColour);
				double dForegroundLuminosity = ColoursSettings.CalculateLuminosity(xiForegroundColour);

				//background is a similar colour to foreground. Invert foreground colour
				//border will be done separately
				if((dBackgroundLuminosity < 0.4 && dForegroundLuminosity < 0.4) || (dBackgroundLuminosity >= 0.6 && dForegroundLuminosity >= 0.6))
				{
					// Each RGB channel is replaced by 255 minus itself, and the original alpha is
					// kept. For example, (0,0,153) becomes (255,255,102).
					return Color.FromArgb(xiForegroundColour.A, 255 - xiForegroundColour.R, 255 - xiForegroundColour.G, 255 - xiForegroundColour.B);
				}
				else
				{
					return xiForegroundColour;
				}
			}

            /// <summary>
            /// Checks for subscribers before raising, because invoking an event with none attached
            /// throws NullReferenceException. The other two On methods do the same.
            /// </summary>
            protected void OnAGLegendColourChanged()
            {
                if (AGLegendColourChanged != null)
                {
                    EventArgs oEventArgs = new EventArgs();

                    AGLegendColourChanged(null, oEventArgs);
                }
            }
			protected void OnGridTitleColourChanged()
			{
				if (GridTitleColourChanged != null)
				{
					EventArgs oEventArgs = new EventArgs();
					GridTitleColourChanged(null, oEventArgs);
				}
			}

            protected void OnTimelineScaleBackgroundChanged()
            {
                if (TimelineScaleBackgroundChanged != null)
                {
                    EventArgs oEventArgs = new EventArgs();
                    TimelineScaleBackgroundChanged(null, oEventArgs);
                }
            }
			
			/// <summary>
			/// Removes all cached values for colours so that they will be read from the registry            
			/// </summary>
			public void ClearCaches()
			{
				mActionCache = null;
				mActivityGroupCache = null;
				mAGDetailBulletBoxColourCache = null;
				mAGDetailAlternatingBulletBoxColourCache = null;
				mGridTitleCache = null;
				mLegendRowHeaderBGCache = null;
				mMeetingCache = null;
				mMilestoneCache = null;
				mPrintBorderCache = null;
				mProjectDirectionHeaderCache = null;
				mProjectDirectionOutlineCache = null;
				mTimelineScaleBackgroundCache = null;
				mTitleCache = null;

				// The hashtable is emptied rather than replaced, so the same object keeps serving
				// later setAGLegendColourCache calls.
				mAGLegendColourCache.Clear();
            }
			
			#region Project Direction
			/// <summary>
			/// Has no stored value at all. It returns the cached value when one has been set and
			/// gray otherwise, so it can only be changed through LegendRowHeaderBGCache.
			/// </summary>
			public System.Drawing.Color LegendRowHeaderBG
			{
				get 
                {
                    int oValue;
                    if (this.mLegendRowHeaderBGCache != null)
                        oValue = this.mLegendRowHeaderBGCache.Value;
                    else
                        oValue = System.Drawing.Color.Gray.ToArgb();
					return System.Drawing.Color.FromArgb(oValue);
				}
			}

            private NullableInt mLegendRowHeaderBGCache = null;
			/// <summary>
			/// Sets the cache used to store the value of LEGEND_ROW_HEADER_BG. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int LegendRowHeaderBGCache
			{
				// Write-only. Each assignment wraps the int in a new NullableInt. No single
				// override can be removed on its own: ClearCaches is the only way back, and it
				// clears them all. The other cache setters in this class behave the same way.
				set
				{
					mLegendRowHeaderBGCache = new NullableInt(value);
				}
			}
			#endregion

			#region BulletBox

			/// <summary>
			/// Shares its stored value name with ProjectDirectionOutline, so setting this also
			/// changes ProjectDirectionOutline unless that property's override is set.
			/// </summary>
			public System.Drawing.Color BulletBoxGridColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("BulletBoxGridColour","", System.Drawing.Color.FromArgb(127, 127, 127).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("BulletBoxGridColour","", value.ToArgb());
				}
			}

			/// <summary>
			/// Read-only. With no override it reads the BulletBoxGridColour value with the same
			/// mid-grey default, so the two show the same colour until ProjectDirectionOutlineCache
			/// is set.
			/// </summary>
			public System.Drawing.Color ProjectDirectionOutline
			{
				get 
				{
                    int oValue;
                    // Override first, stored value second: while the override is set, the store is
                    // not read at all. The other cached getters below follow the same order.
                    if (this.mProjectDirectionOutlineCache != null)
                        oValue = this.mProjectDirectionOutlineCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("BulletBoxGridColour", "", Color.FromArgb(127, 127, 127).ToArgb());

                    return System.Drawing.Color.FromArgb(oValue);
				}
			}

			private NullableInt mProjectDirectionOutlineCache = null;

			/// <summary>
			/// Sets the cache used to store the value of BULLETBOXGRIDCOLOUR. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int ProjectDirectionOutlineCache
			{
				set
				{
					mProjectDirectionOutlineCache = new NullableInt(value);
				}
			}

			public System.Drawing.Color BulletBoxGridBackColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("BulletBoxGridBackColour", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("BulletBoxGridBackColour", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Cached colour with a setter. The setter only writes the store, so while
			/// ProjectDirectionHeaderCache is set the getter keeps returning the cached value.
			/// </summary>
			public System.Drawing.Color ProjectDirectionHeader
			{
				get 
				{
                    int oValue;
                    if (this.mProjectDirectionHeaderCache != null)
                        oValue = this.mProjectDirectionHeaderCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("ProjectDirectionHeader", "", Color.FromArgb(0, 0, 153).ToArgb());

					// The stored int is the ARGB value from ToArgb. The default (0,0,153) is
					// 0xFF000099, stored as -16777063 because its top byte is alpha 255.
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectDirectionHeader", "", value.ToArgb());
				}
			}
            private NullableInt mProjectDirectionHeaderCache = null;
			/// <summary>
			/// Sets the cache used to store the value of PROJECT_DIRECTION_HEADER. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int ProjectDirectionHeaderCache
			{
				set
				{
					mProjectDirectionHeaderCache = new NullableInt(value);
				}
			}

            /// <summary>
            /// Virtual, so a derived ColoursSettings returned by an overridden ColoursInner can
            /// supply its own value. Non-virtual neighbours cannot be replaced that way. The other
            /// virtual colour properties in this class work the same way.
            /// </summary>
            public virtual System.Drawing.Color ProjectDirectionHeaderText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectDirectionHeaderText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectDirectionHeaderText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color DialogueBracketColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("DialogueBracketColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("DialogueBracketColour", "", value.ToArgb());
				}
			}

			public System.Drawing.Color CalendarHeaderColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("CalendarHeaderColour", "", Color.FromArgb(158, 190, 245).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("CalendarHeaderColour", "", value.ToArgb());
				}
			}
			public System.Drawing.Color CalendarHeaderTextColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("CalendarHeaderTextColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("CalendarHeaderTextColour", "", value.ToArgb());
				}
			}
			public System.Drawing.Color CalendarTodayBorderColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("CalendarTodayBorderColour", "", Color.LightCoral.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("CalendarTodayBorderColour", "", value.ToArgb());
				}
			}
			public System.Drawing.Color CalendarSelectedColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("CalendarSelectedColour", "", Color.FromArgb(255, 172, 6).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("CalendarSelectedColour", "", value.ToArgb());
				}
			}
			public System.Drawing.Color CalendarWeekLetterColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("CalendarWeekLetterColour", "", Color.FromArgb(158, 190, 245).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("CalendarWeekLetterColour", "", value.ToArgb());
				}
			}
			/// <summary>
			/// Reads and writes the GridColumnHeaderText name, the same name GridHeaderText uses,
			/// so the two are one stored colour. Each is virtual and can be overridden separately.
			/// </summary>
			public virtual System.Drawing.Color GridTextColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridColumnHeaderText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridColumnHeaderText", "", value.ToArgb());
				}
			}
			public System.Drawing.Color NextPreviousButtonBorderColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("NextPreviousButtonBorderColour", "", Color.FromArgb(108, 170, 213).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("NextPreviousButtonBorderColour", "", value.ToArgb());
				}
			}
		
			// the user can click on any timeline page at the top of the screen, this highlights it
			public System.Drawing.Color TimelineDateHighlight
			{
				get 
				{
					// The default has alpha 128, so it is half transparent. ToArgb and FromArgb
					// carry that alpha through storage.
					int oValue = Config.Instance.ReadInt("TimelineDateHighlight", "", Color.FromArgb(128, 255, 255, 102).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineDateHighlight", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Error and resolved underlines share the same default but are stored under separate
			/// names, so one can change without the other.
			/// </summary>
			public System.Drawing.Color SpellCheckErrorUnderline
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("SpellCheckErrorUnderline", "", Color.FromArgb(153, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("SpellCheckErrorUnderline", "", value.ToArgb());
				}
			}

			public System.Drawing.Color SpellCheckErrorResolvedUnderline
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("SpellCheckErrorResolvedUnderline", "", Color.FromArgb(153, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("SpellCheckErrorResolvedUnderline", "", value.ToArgb());
				}
			}	
	
			/// <summary>
			/// The status report colours are plain stored colours with no overrides or events. Each
			/// one is read from Config on every access.
			/// </summary>
			public System.Drawing.Color StatusReportEditableBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("StatusReportEditableBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("StatusReportEditableBack", "", value.ToArgb());
				}
			}

			public System.Drawing.Color StatusReportNonEditableBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("StatusReportNonEditableBack", "", Color.FromArgb(180, 235, 255).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("StatusReportNonEditableBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color StatusReportHeaderBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("StatusReportHeaderBack", "", Color.FromArgb(0, 0, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("StatusReportHeaderBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color StatusReportOverdueSlippageBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("StatusReportOverdueSlippageBack", "", Color.FromArgb(153, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("StatusReportOverdueSlippageBack", "", value.ToArgb());
				}
			}

			public System.Drawing.Color StatusReportOverdueSlippageText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("StatusReportOverdueSlippageText", "", Color.FromArgb(153, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("StatusReportOverdueSlippageText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color HeaderSplitterBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("HeaderSplitterBack", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("HeaderSplitterBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TimelineWeekendShading
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineWeekendShading", "", Color.FromArgb(222, 222, 222).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineWeekendShading", "", value.ToArgb());
				}
			}
			

			/// <summary>
			/// Legend numbers 1 to 8 each map to their own stored name and their own default hatch
			/// style. The stored int is cast to HatchStyle without checking that it names a defined
			/// style. For any other number, the switch leaves the name empty and the default at 0.
			/// </summary>
			public System.Drawing.Drawing2D.HatchStyle AGLegendHatchStyle(int xiLegendNumber)
			{
                string oHatchStyleIdentifier = "";
				int oDefaultHatchStyle = 0;

				switch (xiLegendNumber) //identifier is used to look up hatch style from the registry. Xi
				{
					case 1: oHatchStyleIdentifier = "AG Legend 1 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.WideDownwardDiagonal; break;
					case 2: oHatchStyleIdentifier = "AG Legend 2 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.WideUpwardDiagonal; break;
					case 3: oHatchStyleIdentifier = "AG Legend 3 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.Horizontal; break;
					case 4: oHatchStyleIdentifier = "AG Legend 4 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.Vertical; break;
					case 5: oHatchStyleIdentifier = "AG Legend 5 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.DiagonalCross; break;
					case 6: oHatchStyleIdentifier = "AG Legend 6 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.Cross; break;
					case 7: oHatchStyleIdentifier = "AG Legend 7 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.Percent05; break;
					case 8: oHatchStyleIdentifier = "AG Legend 8 Hatch Style"; oDefaultHatchStyle = (int) HatchStyle.Percent90; break;
				}
		
				// The default variable is reused for the result, so it holds the stored style when
				// one exists and the case default otherwise.
				oDefaultHatchStyle = Config.Instance.ReadInt(oHatchStyleIdentifier, "", oDefaultHatchStyle);
                return (HatchStyle)oDefaultHatchStyle;
			}

			/// <summary>
			/// Greyscale counterpart of AGLegendColour with no override. Legend numbers 1 to 8 each
			/// have their own opaque grey default.
			/// </summary>
			public System.Drawing.Color AGLegendGreyscale(int xiLegendNumber)
			{
				uint uDefaultDefaultColour = 0;
				string sConfigKey = "";

				switch (xiLegendNumber)
				{
					case 1: uDefaultDefaultColour = 0xFF1F1F1FU; sConfigKey = "AG Legend 1 Greyscale Colour"; break;
					case 2: uDefaultDefaultColour = 0xFF9F9F9FU; sConfigKey = "AG Legend 2 Greyscale Colour"; break;
					case 3: uDefaultDefaultColour = 0xFF414141U; sConfigKey = "AG Legend 3 Greyscale Colour"; break;
					case 4: uDefaultDefaultColour = 0xFF5F5F5FU; sConfigKey = "AG Legend 4 Greyscale Colour"; break;
					case 5: uDefaultDefaultColour = 0xFFDFDFDFU; sConfigKey = "AG Legend 5 Greyscale Colour"; break;
					case 6: uDefaultDefaultColour = 0xFFFFFFFFU; sConfigKey = "AG Legend 6 Greyscale Colour"; break;
					case 7: uDefaultDefaultColour = 0xFF7F7F7FU; sConfigKey = "AG Legend 7 Greyscale Colour"; break;
					case 8: uDefaultDefaultColour = 0xFFBFBFBFU; sConfigKey = "AG Legend 8 Greyscale Colour"; break;
				}

				// Each uint literal is a full ARGB value with alpha 0xFF. In the default unchecked
				// context the explicit cast keeps the same bits, so 0xFF1F1F1F becomes a negative
				// int that FromArgb turns back into the same opaque colour.
				int oColourData  = Config.Instance.ReadInt(sConfigKey, "", (Int32)uDefaultDefaultColour);

				return Color.FromArgb(oColourData);
			}

			/// <summary>
			/// Text colour paired with each greyscale legend fill. Every default is either opaque
			/// white or opaque black, and there is no override.
			/// </summary>
			public System.Drawing.Color AGLegendGreyscaleText(int xiLegendNumber)
			{
				uint uDefaultDefaultColour = 0;
				string sKey = "";

				switch (xiLegendNumber)
				{
					case 1: uDefaultDefaultColour = 0xFFFFFFFFU; sKey = "AG Legend 1 Greyscale Text"; break;
					case 2: uDefaultDefaultColour = 0xFF000000U; sKey = "AG Legend 2 Greyscale Text"; break;
					case 3: uDefaultDefaultColour = 0xFFFFFFFFU; sKey = "AG Legend 3 Greyscale Text"; break;
					case 4: uDefaultDefaultColour = 0xFFFFFFFFU; sKey = "AG Legend 4 Greyscale Text"; break;
					case 5: uDefaultDefaultColour = 0xFF000000U; sKey = "AG Legend 5 Greyscale Text"; break;
					case 6: uDefaultDefaultColour = 0xFF000000U; sKey = "AG Legend 6 Greyscale Text"; break;
					case 7: uDefaultDefaultColour = 0xFF000000U; sKey = "AG Legend 7 Greyscale Text"; break;
					case 8: uDefaultDefaultColour = 0xFF000000U; sKey = "AG Legend 8 Greyscale Text"; break;
				}

				int oColourData  = Config.Instance.ReadInt(sKey, "",(Int32)  uDefaultDefaultColour);

				return Color.FromArgb(oColourData);
			}
		
			/// <summary>
			/// A cached entry wins over the stored value. Without one, numbers 1 to 8 read their
			/// own stored name with their own default, and the store is read again on every
			/// uncached call.
			/// </summary>
			public Color AGLegendColour(int xiLegendNumber)
			{
                uint oDefaultColour = 0;
				string oColourIdentifier = "";
				int oColourData = 0;

				// The null test separates cached from uncached numbers, and the boxed int is
				// unboxed on the next line.
				if(mAGLegendColourCache[xiLegendNumber] != null)
				{
					oColourData = (int) mAGLegendColourCache[xiLegendNumber];
				}
				else
				{
					switch (xiLegendNumber)
					{
						case 1: oDefaultColour = 0xFF000099; oColourIdentifier = "AG Legend 1 Colour"; break;
						case 2: oDefaultColour = 0xFFFFCC00; oColourIdentifier = "AG Legend 2 Colour"; break;
						case 3: oDefaultColour = 0xFF990000; oColourIdentifier = "AG Legend 3 Colour"; break;
						case 4: oDefaultColour = 0xFF5F5F5F; oColourIdentifier = "AG Legend 4 Colour"; break;
						case 5: oDefaultColour = 0xFF9999FF; oColourIdentifier = "AG Legend 5 Colour"; break;
						case 6: oDefaultColour = 0xFFFFFF66; oColourIdentifier = "AG Legend 6 Colour"; break;
						case 7: oDefaultColour = 0xFF006600; oColourIdentifier = "AG Legend 7 Colour"; break;
						case 8: oDefaultColour = 0xFFBFBFBF; oColourIdentifier = "AG Legend 8 Colour"; break;
					}
					// The uint default goes through the same bit-preserving cast to int as in the
					// greyscale methods.
					oColourData  = Config.Instance.ReadInt(oColourIdentifier, "", (int) oDefaultColour );
				}
				
				return Color.FromArgb(oColourData);
			}
			/// <summary>
			/// Sets the override for one legend number and raises AGLegendColourChanged even when
			/// the value is unchanged. It does not write Config, so the colour reverts to the
			/// stored value after ClearCaches.
			/// </summary>
			public void setAGLegendColourCache(int xiIndex, int xiValue)
			{
				this.mAGLegendColourCache[xiIndex] = xiValue;
				OnAGLegendColourChanged();
			}

			public System.Drawing.Color ALOTEditPopupLines
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ALOTEditPopupLines", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ALOTEditPopupLines", "", value.ToArgb());
				}
			}

			public System.Drawing.Color PowerPointExportShadowColour
			{
				get 
				{
					// The default shadow has alpha 64, mostly transparent. The outline defaults
					// below use alpha 187 for PowerPoint and an opaque grey for PDF.
					int oValue = Config.Instance.ReadInt("PowerpointExportShadowColour", "", Color.FromArgb(64, 0, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PowerpointExportShadowColour", "", value.ToArgb());
				}
			}

			public System.Drawing.Color PDFExportShadowColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("PDFExportShadowColour", "", Color.FromArgb(194, 194, 194).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PDFExportShadowColour", "", value.ToArgb());
				}
			}

			public System.Drawing.Color PowerPointExportShadowOutlineColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("PowerPointExportShadowOutlineColour", "", Color.FromArgb(187, 0, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PowerPointExportShadowOutlineColour", "", value.ToArgb());
				}
			}

			public System.Drawing.Color PDFExportShadowOutlineColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("PDFExportShadowOutlineColour", "", Color.FromArgb(130, 130, 130).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PDFExportShadowOutlineColour", "", value.ToArgb());
				}
			}

			public virtual System.Drawing.Color PowerPointExportFooterTextColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("PowerPointExportFooterTextColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PowerPointExportFooterTextColour", "", value.ToArgb());
				}
			}
	
			public virtual System.Drawing.Color PageFooterTextColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("PrintFooterTextColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PrintFooterTextColour", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color AGStatusControlBackColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("AGStatusControlBackColour", "", Color.FromArgb(0, 0, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("AGStatusControlBackColour", "", value.ToArgb());
				}
			}

			public System.Drawing.Color AGDetailCompletionBackColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("AGDetailCompletionBackColour", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("AGDetailCompletionBackColour", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Cached colour with a setter that only writes the store. TimelineBulletBox and both
			/// edit-mode getters depend on it, so its override affects them too.
			/// </summary>
			public System.Drawing.Color AGDetailBulletBoxColour
			{
				get 
				{
                    int oValue;
                    // A cached value here also switches AGDetailBulletBoxColourEditMode to a
                    // derived colour.
                    if (this.mAGDetailBulletBoxColourCache != null)
                        oValue = this.mAGDetailBulletBoxColourCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("AGDetailBulletBoxColour", "", Color.FromArgb(204, 204, 255).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("AGDetailBulletBoxColour", "", value.ToArgb());
				}
			}

			private NullableInt mAGDetailBulletBoxColourCache = null;

			/// <summary>
			/// Sets the cache used to store the value of AG_DETAIL_BULLET_BOX_COLOUR. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int AGDetailBulletBoxColourCache
			{
				set
				{
					mAGDetailBulletBoxColourCache = new NullableInt(value);
				}
			}

			/// <summary>
			/// Has two sources. With no bullet box override, it reads its own stored edit colour.
			/// Once AGDetailBulletBoxColourCache is set, it ignores that stored value and derives
			/// the colour from the cached one with GetHighlightColour, so a cached (204,204,255)
			/// gives (173,144,243). The setter writes the store either way.
			/// </summary>
			public System.Drawing.Color AGDetailBulletBoxColourEditMode
			{
				get 
				{	
					if(this.mAGDetailBulletBoxColourCache == null)
					{
						int oValue = Config.Instance.ReadInt("AGDetailBulletBoxColourEditMode", "", Color.FromArgb(119, 119, 255).ToArgb());
						return System.Drawing.Color.FromArgb(oValue);
					}
					else
					{
						// AGDetailBulletBoxColour returns the override here, because this branch
						// runs only when the cache is set.
						return ColoursSettings.GetHighlightColour(AGDetailBulletBoxColour);
					}
				}
				set 
				{
					Config.Instance.WriteInt("AGDetailBulletBoxColourEditMode", "", value.ToArgb());
				}
			}

			public System.Drawing.Color HeaderBulletBoxEditModeColour
			{
				get 
				{	
                    int oValue = Config.Instance.ReadInt("ProjectDirectionEditBulletBoxColour", "", Color.FromArgb(223, 223, 223).ToArgb());
                    return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectDirectionEditBulletBoxColour", "", value.ToArgb());
				}
			}

			
			public System.Drawing.Color AGDetailAlternatingBulletBoxColour
			{
				get 
				{
                    int oValue;
                    if (this.mAGDetailAlternatingBulletBoxColourCache != null)
                        oValue = this.mAGDetailAlternatingBulletBoxColourCache.Value;
                    else
					    oValue = Config.Instance.ReadInt("AGDetailAlternatingBulletBoxColour", "", Color.FromArgb(255, 255, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("AGDetailAlternatingBulletBoxColour", "", value.ToArgb());
				}
			}

			private NullableInt mAGDetailAlternatingBulletBoxColourCache = null;

			/// <summary>
			/// Sets the cache used to store the value of AGDetailAlternatingBulletBoxColour. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int AGDetailAlternatingBulletBoxColourCache
			{
				set
				{
					mAGDetailAlternatingBulletBoxColourCache = new NullableInt(value);
				}
			}
			/// <summary>
			/// Same two-source rule, based on the alternating override. For example, a cached
			/// (255,255,153), luminosity ≈ 0.05, darkens to (224,195,141).
			/// </summary>
			public System.Drawing.Color AGDetailAlternatingBulletBoxColourEditMode
			{
				get 
				{	
					if(this.mAGDetailAlternatingBulletBoxColourCache == null)
					{
						int oValue = Config.Instance.ReadInt("AGDetailAlternatingBulletBoxColourEditMode", "", Color.FromArgb(255, 255, 85).ToArgb());
						return System.Drawing.Color.FromArgb(oValue);
					}
					else
					{
						return ColoursSettings.GetHighlightColour(AGDetailAlternatingBulletBoxColour);
					}
				}
				set 
				{
					Config.Instance.WriteInt("AGDetailAlternatingBulletBoxColourEditMode", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Moves a colour away from its current brightness. A light colour, with luminosity
			/// below 0.5, has 30.498, 59.874 and 11.628 subtracted from R, G and B; a dark one has
			/// the same amounts added. Each channel is truncated to int and clamped to 0..255. The
			/// three-channel FromArgb makes the result opaque whatever the input alpha.
			/// </summary>
			public static System.Drawing.Color GetHighlightColour(System.Drawing.Color xiNormalColour)
			{
				double luminosity = CalculateLuminosity(xiNormalColour);
				Color oColour;
				// The split is at 0.5, unlike the 0.4 and 0.6 bounds used for text colours. A
				// colour exactly at 0.5 is lightened.
				if(luminosity < 0.5)
				{
					//make it darker
					int R = (int) (xiNormalColour.R - 255*0.1196);
					int B = (int) (xiNormalColour.B - 255 * 0.0456);
					int G = (int) (xiNormalColour.G - 255 * 0.2348);
					// The clamps are needed because FromArgb throws ArgumentException for a
					// channel outside 0..255. For example, a red of 20 gives (int)(20 - 30.498) =
					// -10, which is clamped to 0.
					R = R < 0 ? 0: R;
					B = B < 0 ? 0: B;
					G = G < 0 ? 0: G;
					oColour = Color.FromArgb(R, G, B);
				}
				else
				{
					int R = (int) (xiNormalColour.R + 255*0.1196);
					int B = (int) (xiNormalColour.B + 255 * 0.0456);
					int G = (int) (xiNormalColour.G + 255 * 0.2348);
					// Upper clamp for the same reason. For example, a blue of 250 gives
					// (int)261.628 = 261, which is clamped to 255.
					R = R > 255 ? 255 : R;
					B = B > 255 ? 255: B;
					G = G > 255 ? 255: G;
					oColour = Color.FromArgb(R, G, B);
				}

				// Computed fresh on each call, with nothing cached.
				return oColour;
			}
	
			
			public System.Drawing.Color BulletBoxTitleTextBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("BulletBoxTitleTextBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("BulletBoxTitleTextBack", "", value.ToArgb());
				}
			}

			public virtual System.Drawing.Color BulletBoxTitleText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("BulletBoxTitleText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("BulletBoxTitleText", "", value.ToArgb());
				}
			}
			
			/// <summary>
			/// Uses the same stored name as GridTextColour, so a write through either property
			/// changes both.
			/// </summary>
			public virtual System.Drawing.Color GridHeaderText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridColumnHeaderText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridColumnHeaderText", "", value.ToArgb());
				}
			}
			
			public virtual System.Drawing.Color BulletDefaultColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("BulletDefaultColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("BulletDefaultColour", "", value.ToArgb());
				}
			}

			public virtual System.Drawing.Color BrilanixDefaultColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("BrilanixDefaultColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("BrilanixDefaultColour", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color EmbeddableBulletBoxBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("EmbeddableBulletBoxBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("EmbeddableBulletBoxBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color GridBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color GridLine
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridLine", "", Color.FromArgb(156, 156, 156).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridLine", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color SelectedRow
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("SelectedRow", "", Color.FromArgb(49, 106, 197).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("SelectedRow", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color SelectedRowText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("SelectedRowText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("SelectedRowText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TimelineLabelBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineLabelBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineLabelBack", "", value.ToArgb());
				}
			}
			
			/// <summary>
			/// Cached colour whose setter and cache setter both raise GridTitleColourChanged. As
			/// with the other overrides, a value set through the setter is not returned while
			/// GridTitleCache is in place.
			/// </summary>
			public System.Drawing.Color GridTitle
			{
				get 
				{
                    int oValue;
                    if (this.mGridTitleCache != null)
                        oValue = this.mGridTitleCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("GridTitle", "", Color.FromArgb(0, 0, 153).ToArgb());

					return System.Drawing.Color.FromArgb(oValue);
				}
				// The event is raised after the write, even when an override stops the getter from
				// returning the written value.
				set 
				{
					Config.Instance.WriteInt("GridTitle", "", value.ToArgb());
					OnGridTitleColourChanged();
				}
			}

			/// <summary>
			/// Sets the cache used to store the value of GridTitle. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int GridTitleCache
			{
				// Raises GridTitleColourChanged after the override is replaced, so handlers that
				// read GridTitle see the new value.
				set
				{
					mGridTitleCache = new CustomSettings.NullableInt(value);
                    OnGridTitleColourChanged();
				}
			}

			/// <summary>
			/// Declared with the qualified name CustomSettings.NullableInt, which is the same
			/// private type as the other override fields.
			/// </summary>
			private CustomSettings.NullableInt mGridTitleCache = null;
			
			public System.Drawing.Color ContactGridTitle
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ContactGridTitle", "", Color.FromArgb(255, 136, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ContactGridTitle", "", value.ToArgb());
				}
			}
	
			public virtual System.Drawing.Color ContactGridText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ContactGridText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ContactGridText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ViewPeriodButton
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ViewPeriodButton", "", Color.FromArgb(0, 0, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ViewPeriodButton", "", value.ToArgb());
				}
			}

			public System.Drawing.Color TimelineViewPeriodArrow
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineViewPeriodArrow", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineViewPeriodArrow", "", value.ToArgb());
				}
			}
	
			public virtual System.Drawing.Color GridTitleText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridTitleText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridTitleText", "", value.ToArgb());
				}
			}

			public virtual System.Drawing.Color GridHeader
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridHeader", "", Color.FromArgb(221, 221, 221).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridHeader", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TimelineRowLine
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineRowLine", "", Color.Gray.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineRowLine", "", value.ToArgb());
				}
			}
	
			public virtual System.Drawing.Color TimelineLabelText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineLabelText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineLabelText", "", value.ToArgb());
				}
			}

			public virtual System.Drawing.Color TimelineEventText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineEventText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineEventText", "", value.ToArgb());
				}
			}
			
			/// <summary>
			/// Follows the GridTitle pattern: both its setter and its cache setter raise
			/// TimelineScaleBackgroundChanged.
			/// </summary>
			public System.Drawing.Color TimelineScaleBackground
			{
				get 
				{
                    int oValue;
                    if (this.mTimelineScaleBackgroundCache != null)
                        oValue = this.mTimelineScaleBackgroundCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("TimelineScaleBackground", "", Color.FromArgb(221, 221, 221).ToArgb());
                    
                    return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineScaleBackground", "", value.ToArgb());
					OnTimelineScaleBackgroundChanged();
				}
			}

			private NullableInt mTimelineScaleBackgroundCache = null;

			/// <summary>
			/// Sets the cache used to store the value of TimelineScaleBackground. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int TimelineScaleBackgroundCache
			{
				// The new override is in place before the event is raised.
				set
				{
					mTimelineScaleBackgroundCache = new NullableInt(value);
                    OnTimelineScaleBackgroundChanged();
				}
			}
			
			public virtual System.Drawing.Color TimelineScaleText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineScaleText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineScaleText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TimelineTodayShading
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineTodayShading", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineTodayShading", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TimelineScaleTick
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TimelineScaleTick", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TimelineScaleTick", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Alias for the AG detail bullet box colour. Reads and writes go through
			/// AGDetailBulletBoxColour, so its override applies here too.
			/// </summary>
			public System.Drawing.Color TimelineBulletBox
			{
				get 
				{
					return AGDetailBulletBoxColour;
				}
				set 
				{
					AGDetailBulletBoxColour = value;
				}
			}

			/// <summary>
			/// Alias for the edit-mode colour, so the two-source rule of
			/// AGDetailBulletBoxColourEditMode applies here as well.
			/// </summary>
			public System.Drawing.Color TimelineBulletBoxEditMode
			{
				get 
				{
					return AGDetailBulletBoxColourEditMode;
				}
				set 
				{
					AGDetailBulletBoxColourEditMode = value;
				}
			}
	
			public System.Drawing.Color PageSurrounds
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("PageSurrounds", "", Color.FromArgb(120, 120, 120).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PageSurrounds", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color Disabled
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("Disabled", "", Color.Gray.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Disabled", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color MilestoneBaselineColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MilestoneBaselineColour", "", Color.FromArgb(238, 238, 238, 238).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MilestoneBaselineColour", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color DefaultItem
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("DefaultItem", "", Color.Blue.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("DefaultItem", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Whether the open project sets its own font colour; the application's settings alone
			/// never do.
			/// </summary>
			public virtual bool ProjectHasCustomFontColourSet
			{
				get { return false; }
			}

			/// <summary>
			/// Used by the one-argument GetSuitableTextColour through the shared instance, so
			/// changing it changes the text colours that method suggests.
			/// </summary>
			public virtual System.Drawing.Color DefaultItemText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("DefaultItemText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				// Raises DefaultItemTextChanged with this object as sender, after the write. The
				// event fires even when the value is unchanged.
				set 
				{
					Config.Instance.WriteInt("DefaultItemText", "", value.ToArgb());
					if(DefaultItemTextChanged != null)
					{
						DefaultItemTextChanged(this, new System.EventArgs());
					}
				}
			}
			/// <summary>
			/// Raised only by the DefaultItemText setter.
			/// </summary>
			public event System.EventHandler DefaultItemTextChanged;
	
			public System.Drawing.Color DefaultItemTextBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("DefaultItemTextBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("DefaultItemTextBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color DefaultItemBorder
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("DefaultItemBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("DefaultItemBorder", "", value.ToArgb());
				}
			}
			
			/// <summary>
			/// Cached colour with a setter that only writes the store. ClearCaches makes the stored
			/// value visible again.
			/// </summary>
			public System.Drawing.Color ActivityGroup
			{
				get 
				{
                    int oValue;
                    if (this.mActivityGroupCache != null)
                        oValue = this.mActivityGroupCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("ActivityGroup", "", Color.FromArgb(0, 0, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActivityGroup", "", value.ToArgb());
				}
			}

			private NullableInt mActivityGroupCache = null;

			/// <summary>
			/// Sets the cache used to store the value of AG_COLOUR. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int ActivityGroupCache
			{
				set
				{
					mActivityGroupCache = new NullableInt(value);
				}
			}

			/// <summary>
			/// Not stored separately: it returns legend colour 1, including any legend 1 override
			/// set through setAGLegendColourCache.
			/// </summary>
			public System.Drawing.Color DefaultNewActivityGroup
			{
				get 
				{
					return AGLegendColour(1);
				}
			}
	
			public System.Drawing.Color ActivityGroupBorder
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActivityGroupBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActivityGroupBorder", "", value.ToArgb());
				}
			}
	
			/// <summary>
			/// Cached colour. While MeetingCache is set, the stored value written by the setter is
			/// not returned.
			/// </summary>
			public System.Drawing.Color Meeting
			{
				get 
				{
					int oValue;
                    if (this.mMeetingCache != null)
                        oValue = this.mMeetingCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("Meeting", "", Color.FromArgb(153, 0, 0).ToArgb());
					
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Meeting", "", value.ToArgb());
				}
			}

			private NullableInt mMeetingCache = null;

			/// <summary>
			/// Sets the cache used to store the value of MEETING_COLOUR. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int MeetingCache
			{
				set
				{
					mMeetingCache = new NullableInt(value);
				}
			}
	
			public virtual System.Drawing.Color MeetingText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MeetingText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MeetingText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color MeetingTextBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MeetingTextBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MeetingTextBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color MeetingBorder
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MeetingBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MeetingBorder", "", value.ToArgb());
				}
			}
	
			/// <summary>
			/// Cached colour following the same override-first order, with MilestoneCache.
			/// </summary>
			public System.Drawing.Color Milestone
			{
				get 
				{
					int oValue;
                    if (this.mMilestoneCache != null)
                        oValue = this.mMilestoneCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("Milestone", "", Color.Green.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Milestone", "", value.ToArgb());
				}
			}

			private NullableInt mMilestoneCache = null;
			/// <summary>
			/// Sets the cache used to store the value of MILESTONE_COLOUR. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int MilestoneCache
			{
				set
				{
					mMilestoneCache = new NullableInt(value);
				}
			}

			public System.Drawing.Color Contact
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("Contact", "", Color.FromArgb(255, 255, 102).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Contact", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ContactBorder
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ContactBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ContactBorder", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color Issue
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("Issue", "", Color.FromArgb(190, 100, 255).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Issue", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color IssueBorder
			{
				get 
				{
					// Color.FromArgb(0) is transparent black, so the default issue border has
					// alpha 0.
					int oValue = Config.Instance.ReadInt("IssueBorder", "", Color.FromArgb(0x00000000).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("IssueBorder", "", value.ToArgb());
				}
			}
	
			public virtual System.Drawing.Color IssueText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("IssueText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("IssueText", "", value.ToArgb());
				}
			}
	
			public virtual System.Drawing.Color ContactText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ContactText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ContactText", "", value.ToArgb());
				}
			}

			public virtual System.Drawing.Color MilestoneText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MilestoneText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MilestoneText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color MilestoneTextBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MilestoneTextBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MilestoneTextBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color MilestoneBorder
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("MilestoneBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("MilestoneBorder", "", value.ToArgb());
				}
			}
			
			/// <summary>
			/// Virtual as well as cached, so an override of this property in a derived class takes
			/// the place of both the override and the stored value.
			/// </summary>
			public virtual System.Drawing.Color PrintBorder
			{
				get 
				{
					int oValue;
					if (this.mPrintBorderCache != null)
						oValue = this.mPrintBorderCache.Value;
					else
						oValue = Config.Instance.ReadInt("PrintBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("PrintBorder", "", value.ToArgb());
				}
			}

			private NullableInt mPrintBorderCache = null;
			/// <summary>
			/// Sets the cache used to store the value of PRINT_BORDER_COLOUR. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int PrintBorderCache
			{
				set
				{
					mPrintBorderCache = new NullableInt(value);
				}
			}

			/// <summary>
			/// Cached colour. ActionCache takes precedence over the stored value until ClearCaches.
			/// </summary>
			public System.Drawing.Color Action
			{
				get 
				{
                    int oValue;
                    if (this.mActionCache != null)
                        oValue = this.mActionCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("Action", "", Color.Blue.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Action", "", value.ToArgb());
				}
			}

			private NullableInt mActionCache = null;

			/// <summary>
			/// Sets the cache used to store the value of ACTION_COLOUR Color. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int ActionCache
			{
				set
				{
					mActionCache = new NullableInt(value);
				}
			}
	
			public virtual System.Drawing.Color ActionText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActionText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ActionTextBack
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActionTextBack", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionTextBack", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ActionBorder
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActionBorder", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionBorder", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ResizeOutline
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ResizeOutline", "", Color.Gray.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ResizeOutline", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ResizeOutlineText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ResizeOutlineText", "", Color.FromArgb(187, 0, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ResizeOutlineText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color FormatButton
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("FormatButton", "", Color.FromArgb(153, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("FormatButton", "", value.ToArgb());
				}
			}
    
			public System.Drawing.Color EmailLinkColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("EmailLinkColour", "", Color.FromArgb(170, 0, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("EmailLinkColour", "", value.ToArgb());
				}
			}
		
			public System.Drawing.Color MenuBackgroundColour
			{
				get
				{
					int oValue = Config.Instance.ReadInt("MenuBackgroundColour", "", Color.FromArgb(236, 233, 216).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set
				{
					Config.Instance.WriteInt("MenuBackgroundColour", "", value.ToArgb());
				}
			}

			public System.Drawing.Color FormatButtonText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("FormatButtonText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("FormatButtonText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TitleStatus
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TitleStatus", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TitleStatus", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TitleStatusDropDown
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TitleStatusDropDown", "", Color.FromArgb(255, 102, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TitleStatusDropDown", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color TitleStatusLabel
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TitleStatusLabel", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TitleStatusLabel", "", value.ToArgb());
				}
			}
	
			/// <summary>
			/// Cached colour. TitleCache takes precedence over the stored value until ClearCaches.
			/// </summary>
			public System.Drawing.Color Title
			{
				get 
				{
                    int oValue;
                    if (this.mTitleCache != null)
                        oValue = this.mTitleCache.Value;
                    else
                        oValue = Config.Instance.ReadInt("Title", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Title", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Sets the cache used to store the value of TITLE color. Shouldn't normally need to
			/// be used.
			/// </summary>
			public int TitleCache
			{
				set
				{
					mTitleCache = new CustomSettings.NullableInt(value);
				}
			}

			private NullableInt mTitleCache = null;

			public System.Drawing.Color TitleTextBox
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TitleTextBox", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TitleTextBox", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color StatusReportSummaryLabel
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("StatusReportSummaryLabel", "", Color.FromArgb(221, 221, 221).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("StatusReportSummaryLabel", "", value.ToArgb());
				}
			}

			public System.Drawing.Color TitleLabel
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("TitleLabel", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("TitleLabel", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ProjectStatusGreen
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreen", "", Color.FromArgb(0, 204, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreen", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreyscaleGreen
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreyscaleGreen", "", Color.FromArgb(127, 127, 127).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreyscaleGreen", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreenText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreenText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreenText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreyscaleGreenText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreyscaleGreenText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreyscaleGreenText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ProjectStatusOrange
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusOrange", "", Color.FromArgb(255, 102, 0).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusOrange", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreyscaleOrange
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreyscaleOrange", "", Color.FromArgb(223, 223, 223).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreyscaleOrange", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusOrangeText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusOrangeText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusOrangeText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreyscaleOrangeText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreyscaleOrangeText", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreyscaleOrangeText", "", value.ToArgb());
				}
			}
	
			public System.Drawing.Color ProjectStatusRed
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusRed", "", Color.Red.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusRed", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreyscaleRed
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreyscaleRed", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreyscaleRed", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusRedText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusRedText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusRedText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color ProjectStatusGreyscaleRedText
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ProjectStatusGreyscaleRedText", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ProjectStatusGreyscaleRedText", "", value.ToArgb());
				}
			}

			public System.Drawing.Color OverdueItemColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("Overdue Item Colour", "", Color.Red.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("Overdue Item Colour", "", value.ToArgb());
				}
			}
	
			/// <summary>
			/// Reads and writes the GridHeader name, so it is the same stored colour as GridHeader
			/// and SecondHighlightColumn. Unlike SecondHighlightColumn, it does not go through a
			/// possibly overridden GridHeader property.
			/// </summary>
			public virtual System.Drawing.Color SecondHighlightRow
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("GridHeader", "", Color.FromArgb(221, 221, 221).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("GridHeader", "", value.ToArgb());
				}
			}

			public System.Drawing.Color FirstHighlightRow
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("FirstHighlightRow", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("FirstHighlightRow", "", value.ToArgb());
				}
			}

			public System.Drawing.Color FirstHighlightColumn
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("FirstHighlightColumn", "", Color.White.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("FirstHighlightColumn", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Delegates to GridHeader on the current shared instance rather than on this object,
			/// so a virtual GridHeader override in that instance applies here.
			/// </summary>
			public System.Drawing.Color SecondHighlightColumn
			{
				get 
				{
					return CustomSettings.Colours.GridHeader;
				}
				set 
				{
					CustomSettings.Colours.GridHeader = value;
				}
			}

			public System.Drawing.Color DialogueHeaderCaption
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("DialogueHeaderCaption", "", Color.FromArgb(0, 51, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("DialogueHeaderCaption", "", value.ToArgb());
				}
			}
			#endregion

		}
		#endregion


		#region ActionListOverTime Settings
		/// <summary>
		/// Colours for the action list over time view, stored under names prefixed with
		/// ActionListOverTime so they do not collide with the similar colours in ColoursSettings.
		/// </summary>
		public class ActionListOverTimeSettings
		{
			public ActionListOverTimeSettings(){}

			public Color CompletedEventCrossColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActionListOverTimeCompletedForegroundColour", "", Color.FromArgb(191, 191, 191).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionListOverTimeCompletedForegroundColour", "", value.ToArgb());
				}
			}

			public Color EditBarMarginColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActionListOverTimeEditBarMarginColour", "", Color.Black.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionListOverTimeEditBarMarginColour", "", value.ToArgb());
				}
			}

			/// <summary>
			/// Fixed colour with no setter and no stored value, so settings cannot change it.
			/// </summary>
			public Color GridLineColour
			{
				get 
				{
					return Color.FromArgb(217, 217, 217);
				}
			}

			public Color WeekendColumnBackColour
			{
				get 
				{
					int oValue = Config.Instance.ReadInt("ActionListOverTimeWeekendColumnBackColour", "", Color.Silver.ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionListOverTimeWeekendColumnBackColour", "", value.ToArgb());
				}
			}

			public Color WeekendColumnHighlightColour
			{
				get 
				{
					// The default has alpha 153, so the highlight is partly transparent over what
					// lies beneath.
					int oValue = Config.Instance.ReadInt("ActionListOverTimeWeekendColumnHighlightColour", "", Color.FromArgb(153, 153, 153, 153).ToArgb());
					return System.Drawing.Color.FromArgb(oValue);
				}
				set 
				{
					Config.Instance.WriteInt("ActionListOverTimeWeekendColumnHighlightColour", "", value.ToArgb());
				}
			}
		}
		#endregion

		#region Font Settings
		/// <summary>
		/// Stores font names, and stores sizes as invariant-culture text parsed with float.Parse,
		/// so fractional sizes survive and a malformed stored value throws FormatException. Only
		/// DefaultFontName and DefaultFontSize keep state in memory. The nested Header, Timeline
		/// and Palette groups are created once per FontSettings and returned unchanged by virtual
		/// properties.
		/// </summary>
		public class FontSettings
		{
			public FontSettings(){}

			/// <summary>
			/// Write-only project font override. A non-empty value makes DefaultFontName return it
			/// instead of the stored name, and null or empty switches back. ClearCaches in
			/// ColoursSettings does not reset it.
			/// </summary>
			public string ProjectCustomFontCache
			{
				set { mProjectCustomFontCache = value;}
			}

			/// <summary>
			/// Also the default for the three status report font names, so the project override
			/// reaches them when they have no stored value.
			/// </summary>
			public string DefaultFontName
			{
				get 
				{
					string fontName;
					// Both null and empty count as no override.
					if (mProjectCustomFontCache != null && mProjectCustomFontCache != "")
					{
						fontName = mProjectCustomFontCache;
					}
					else
					{
						fontName = Config.Instance.ReadString("DefaultFontName", "", Settings.Fonts.Default.DEFAULT_FONTFACE, false);
					}
					return fontName;
				}
				// Writes only the stored name. While a project font override is set, the getter
				// still returns the override.
				set {Config.Instance.WriteString("DefaultFontName", "", value, false);}
			}

			/// <summary>
			/// The font size can be a fraction, so a fraction must be returned.
			/// </summary>
			public float DefaultFontSize
			{
				// Loaded lazily: the -1 start value marks not yet read, so the first get parses
				// the stored text and keeps it. Later gets return the field without touching
				// Config, so a value stored by other code is not seen by this object.
				get
				{	if (this.mDefaultFontSize < 0.0f)
					{
						// The default text is 10 formatted with the invariant culture, matching
						// the format the setter writes.
						this.mDefaultFontSize = float.Parse(Config.Instance.ReadString("DefaultFontSize", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					return this.mDefaultFontSize;
				}
				set
				{
					// Writes the store and the field together, so the field never lags a value set
					// here. A negative value leaves the field below zero, so every later get reads
					// the store again.
					Config.Instance.WriteString("DefaultFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);
					this.mDefaultFontSize = value;
				}
			}
			
			/// <summary>
			/// Like the other sizes below, it reads Config on every access, with no caching.
			/// </summary>
			public float DefaultBulletFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Default Bullet Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Default Bullet Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float BulletBoxHeaderFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("BulletBox Header Font Size", "", 12f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("BulletBox Header Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float GridColumnHeaderFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("GridColumnHeaderFontSize", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("GridColumnHeaderFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float ActivityGroupSummaryColumnHeaderFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("ActivityGroup Summary Column Header Font Size", "", 11f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("ActivityGroup Summary Column Header Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float ProjectDirectionFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Project Direction Font Size", "", 12f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Project Direction Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float ProjectDirectionHeaderFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Project Direction Header Font Size", "", 14f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Project Direction Header Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float AGBulletBoxHeaderFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("AG BulletBox Header Font Size", "", 7f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("AG BulletBox Header Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float PowerPointExportFooterFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("PowerPoint Export Footer Font Size", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("PowerPoint Export Footer Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			/// <summary>
			/// The PowerPoint footer font and PageFooterTextFont share a default constant but are
			/// stored under different names.
			/// </summary>
			public string PowerPointExportFooterFont
			{
				get {return Config.Instance.ReadString("PowerPointExportFooterFont", "", Settings.Fonts.Default.POWERPOINT_EXPORT_FOOTER_FONT_NAME, false);}
				set {Config.Instance.WriteString("PowerPointExportFooterFont", "", value, false);}
			}
	
			public string PageFooterTextFont
			{
				// Stored under its own name, so once either this font or the PowerPoint footer
				// font is set, the two can differ.
				get {return Config.Instance.ReadString("PrintFooterTextFont", "", Settings.Fonts.Default.POWERPOINT_EXPORT_FOOTER_FONT_NAME, false);}
				set {Config.Instance.WriteString("PrintFooterTextFont", "", value, false);}
			}

			public float PageFooterTextSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("PrintFooterTextSize", "", 5f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("PrintFooterTextSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float PageNumberAndDateTextSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("PrintFooterPageNumberDateSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("PrintFooterPageNumberDateSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public string PDFExportTitleFont
			{
				get {return Config.Instance.ReadString("PDFExportTitleFont", "", Settings.Fonts.Default.DEFAULT_FONTFACE, false);}
				set {Config.Instance.WriteString("PDFExportTitleFont", "", value, false);}
			}
	
			public float ActionListFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Action List Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Action List Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float TimelineFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Timeline Font Size", "", 7f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Timeline Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			/// <summary>
			/// Returns the nested FontSettings.TimelineSettings, not
			/// CustomSettings.TimelineSettings, because inside this class the nested type hides the
			/// outer one.
			/// </summary>
			public virtual TimelineSettings Timeline
			{
				get { return mTimelineSettings;}
			}
	
			public virtual PaletteSettings Palette
			{
				get { return mPaletteSettings;}
			}
	
			public float ContactListFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Contact List Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Contact List Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float ActivityGroupDetailFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("ActivityGroup Detail Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("ActivityGroup Detail Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float ActivityGroupSummaryFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("ActivityGroup Summary Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("ActivityGroup Summary Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public virtual HeaderSettings Header
			{
				get { return mHeaderSettings;}
			}

			public string ApplicationFontName
			{
				get {return Config.Instance.ReadString("ApplicationFontName", "", Settings.Fonts.Default.DEFAULT_FONTFACE, false);}
				set {Config.Instance.WriteString("ApplicationFontName", "", value, false);}
			}
	
			public float ApplicationFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("ApplicationFontSize", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("ApplicationFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float MenuItemFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("MenuItemFontSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("MenuItemFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float LegendItemFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("LegendItemFontSize", "", 9f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("LegendItemFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}

			public float MessageBoxFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("MessageBoxFontSize", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("MessageBoxFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public float StatusReportLabelFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Status Report Label Font Size", "", 12f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Status Report Label Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public string StatusReportLabelFontName
			{
				get 
				{
					// Defaults to DefaultFontName, so with nothing stored it follows the project
					// font override or the stored default font. Once a value is written here, it
					// no longer follows them.
					return Config.Instance.ReadString("Status Report Label Font Name", "", DefaultFontName, false);
				}
				set {Config.Instance.WriteString("Status Report Label Font Name", "", value, false);}
			}
	
			public float StatusReportGridFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Status Report Grid Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Status Report Grid Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public string StatusReportGridFontName
			{
				get 
				{
					return Config.Instance.ReadString("Status Report Grid Font Name", "", DefaultFontName, false);
				}
				set {Config.Instance.WriteString("Status Report Grid Font Name", "", value, false);}
			}
	
			public float StatusReportSummaryFontSize
			{
				get
				{
					return float.Parse(Config.Instance.ReadString("Status Report Summary Font Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				set {Config.Instance.WriteString("Status Report Summary Font Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
			}
	
			public string StatusReportSummaryFontName
			{
				get 
				{
					return Config.Instance.ReadString("Status Report Summary Font Name", "", DefaultFontName, false);
				}
				set {Config.Instance.WriteString("Status Report Summary Font Name", "", value, false);}
			}
	
			/// <summary>
			/// Null or empty means no project override.
			/// </summary>
			private string mProjectCustomFontCache = null;
			/// <summary>
			/// Any negative value means DefaultFontSize has not been loaded yet.
			/// </summary>
			private float mDefaultFontSize = -1.0f; 

			/// <summary>
			/// Created with the FontSettings object and never replaced, so the virtual properties
			/// return these same instances on every call.
			/// </summary>
			private TimelineSettings mTimelineSettings = new TimelineSettings();
			private PaletteSettings mPaletteSettings = new PaletteSettings();
			private HeaderSettings mHeaderSettings = new HeaderSettings();
	
			#region Headers
			/// <summary>
			/// Header font sizes. The bullet size defaults are 6 and 24, and nothing here keeps the
			/// stored minimum below the stored maximum.
			/// </summary>
			public class HeaderSettings
			{
				public HeaderSettings() {}
		
				public float TitleSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("Header Title Size", "", 14f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("Header Title Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float TitleLabelSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("Header Title Label Size", "", 14f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("Header Title Label Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float StatusSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("Header Status Size", "", 10f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("Header Status Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}

				public float MinimumBulletSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("Header Minimum Bullet Size", "", 6f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("Header Minimum Bullet Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float MaximumBulletSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("Header Maximum Bullet Size", "", 24f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("Header Maximum Bullet Size", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
			}
			#endregion
	
			#region Timeline
			/// <summary>
			/// Shares its name with CustomSettings.TimelineSettings, but it is a different type
			/// with its own stored names for label row and event date sizes.
			/// </summary>
			public class TimelineSettings
			{
				public TimelineSettings() {}
				public float LabelRow
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("LabelRowFontSize", "", 11f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("LabelRowFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float EventDateSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("EventDateFontSize", "", 7f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("EventDateFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
			}
			#endregion
	
			#region Palette
			/// <summary>
			/// Font sizes for the palette items. Each is stored as invariant text under its own
			/// name and read on every access.
			/// </summary>
			public class PaletteSettings
			{
				public PaletteSettings() {}
		
				public float AGFontSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("ActivityGroupFontSize", "", 7f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("ActivityGroupFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
				public float MeetingFontSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("MeetingFontSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("MeetingFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float MilestoneFontSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("MilestoneFontSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("MilestoneFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}

				public float ActionFontSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("ActionFontSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("ActionFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float ContactFontSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("ContactFontSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("ContactFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
		
				public float IssueFontSize
				{
					get
					{
						return float.Parse(Config.Instance.ReadString("IssueFontSize", "", 8f.ToString(CultureInfo.InvariantCulture), false), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					set {Config.Instance.WriteString("IssueFontSize", "", value.ToString(CultureInfo.InvariantCulture), false);}
				}
			}
			#endregion
		}
		#endregion


		#region Mouse Settings
		/// <summary>
		/// A single integer setting with default 5, read from Config on every access and not
		/// checked for range.
		/// </summary>
		public class MouseSettings
		{
			public MouseSettings() {}

			public int ResponseTicks
			{
				get {return Config.Instance.ReadInt("ResponseTicks", "", 5);}
				set {Config.Instance.WriteInt("ResponseTicks", "", value);}
			}
		}
		#endregion
	}
}
