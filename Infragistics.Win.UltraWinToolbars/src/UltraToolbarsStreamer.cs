/*
 * Carries the toolbars manager's designer properties through .NET runtime serialization. Writing
 * is delegated: GetObjectData hands the SerializationInfo to the owning manager's
 * SerializationHelper, so this class decides nothing about what gets stored. Reading goes the
 * other way. The private constructor resets the fields to their defaults, then walks each stored
 * entry, looks up its name in a lazily built static name-to-id table, and copies the value into
 * the matching internal field. Entries whose names are not in the table are skipped, and fields
 * with no entry keep their defaults.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents the serialization object that streams the designer properties of the ultToolbarsManager.  Note:
	/// this class cannot be instantiated and the serialization process will automatically encode and decode the
	/// component into and out of a string constant.
	/// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class UltraToolbarsStreamer : ISerializable
	{
		/// <summary>
		/// Shared by every instance and built on first access to SerializationIndex. It maps each
		/// stored entry name to its SerializationIds value, held as a boxed int.
		/// </summary>
		private static Hashtable s_serializationIndex;

		/// <summary>
		/// Set only by the internal constructor. The deserialization constructor leaves it null,
		/// which makes GetObjectData write nothing.
		/// </summary>
		private UltraToolbarsManager toolbarsManager = null;
		/// <summary>
		/// Holders for the base, dock area and vertical dock area appearances. Each stays null
		/// until an entry with the matching name is read.
		/// </summary>
		internal Infragistics.Win.AppearanceHolder appearanceHolder = null;
		internal Infragistics.Win.AppearanceHolder dockAreaAppearanceHolder = null;
		internal Infragistics.Win.AppearanceHolder dockAreaVerticalAppearanceHolder = null;
		internal Infragistics.Win.AppearancesCollection appearances = null;
		/// <summary>
		/// Tri-state setting that two different stored entries can fill; see the
		/// AlwaysShowFullMenus and AlwaysShowMenusExpanded cases in the deserialization
		/// constructor.
		/// </summary>
		internal Infragistics.Win.DefaultableBoolean alwaysShowMenusExpanded = DefaultableBoolean.Default;
		internal int floatingToolbarFadeDelay = 0;
		internal Color imageTransparentColor = Color.Empty;
		internal bool lockToolbars = false;
		internal bool mdiMergeable = true;
		internal MenuAnimationStyle menuAnimationStyle = MenuAnimationStyle.None;
		internal MenuSettings menuSettings = null;
		internal MergedToolsCollection mergedTools = null;
		internal OptionSetsCollection optionSets = null;
		internal Infragistics.Win.DefaultableBoolean rightAlignedMenus = DefaultableBoolean.Default;
		internal bool showFontNamesInFont = true;
		/// <summary>
		/// Starts at 5000 both here and in the deserialization constructor, so a stream without a
		/// ShowFullMenusDelay entry keeps this value.
		/// </summary>
		internal int showFullMenusDelay = 5000;
		internal Infragistics.Win.DefaultableBoolean showMenuShadows = DefaultableBoolean.Default;
		internal bool showQuickCustomizeButton = true;
		internal bool showShortcutsInToolTips = false;
		internal bool showToolTips = true;
		internal ToolbarStyle style = ToolbarStyle.Default;
		internal ToolbarsCollection toolbars = null;
		internal RootToolsCollection tools = null;
		internal bool useLargeImagesOnMenu = false;
		internal bool useLargeImagesOnToolbar = false;
		internal int horizontalToolbarGrabHandleWidth = 0;
		internal Infragistics.Win.AppearanceHolder horizontalToolbarGrabHandleAppearanceHolder = null;
		internal int verticalToolbarGrabHandleHeight = 0;
		internal Infragistics.Win.AppearanceHolder verticalToolbarGrabHandleAppearanceHolder = null;
		/// <summary>
		/// Starts at All and is replaced only when a RuntimeCustomizationOptions entry is read.
		/// </summary>
		internal RuntimeCustomizationOptions runtimeCustomizationOptions = RuntimeCustomizationOptions.All;
		internal ToolTipDisplayStyle toolTipDisplayStyle = ToolTipDisplayStyle.Formatted;
		internal FormDisplayStyle formDisplayStyle = FormDisplayStyle.Default;
		/// <summary>
		/// These four fields have no initializer and are not reset in the deserialization
		/// constructor. Each holds its type's default value unless its own entry is present in the
		/// stream.
		/// </summary>
		internal ToolbarSettings toolbarSettings;
		internal Ribbon ribbon;
		internal ToolbarTransitionAreas transitionAreas;
		internal MiniToolbar miniToolbar;
		internal bool autoGenerateKeyTips = true;
		internal bool office2007UICompatibility = true;
		
		/// <summary>
		/// Binds the streamer to a manager for writing; that manager's SerializationHelper is what
		/// fills the stream in GetObjectData.
		/// </summary>
		internal UltraToolbarsStreamer(UltraToolbarsManager toolbarsManager)
		{
			this.toolbarsManager = toolbarsManager;
		}

		/// <summary>
		/// Numeric ids that the switch in the deserialization constructor branches on. Each member
		/// needs an Add in SerializationIndex under the exact entry name, or entries with that name
		/// are ignored.
		/// </summary>
		private enum SerializationIds
		{
			Appearance							= 0,
			Appearances							= 1,
			AlwaysShowFullMenus					= 2,
			AlwaysShowMenusExpanded				= 3,
			DockAreaAppearance					= 4,
			DockAreaVerticalAppearance = 5,
			FloatingToolbarFadeDelay			= 6,
			FormDisplayStyle                    = 7,
			HorizontalToolbarGrabHandleAppearance = 8,
			HorizontalToolbarGrabHandleWidth    = 9,
			ImageTransparentColor				= 10,
			LockToolbars						= 11,
			MdiMergeable						= 12,
			MenuAnimationStyle					= 13,
			MenuSettings						= 14,
			MergedTools							= 15,
			OptionSets							= 16,
			Ribbon                              = 17,  
			RightAlignedMenus					= 18, 
			RuntimeCustomizationOptions			= 19,
			ShowFontNamesInFont					= 20,
			ShowFullMenusDelay					= 21,
			ShowMenuShadows						= 22,
			ShowQuickCustomizeButton			= 23,
			ShowShortcutsInToolTips				= 24,
			ShowToolTips						= 25,
			Style								= 26,
			Toolbars							= 27,
			ToolbarSettings                     = 28,
			Tools								= 29, 
			UseLargeImagesOnMenu				= 30, 
			UseLargeImagesOnToolbar				= 31,
			VerticalToolbarGrabHandleAppearance = 32,
			VerticalToolbarGrabHandleHeight     = 33,
			ToolTipDisplayStyle                 = 34,
			TransitionAreas                     = 35, 
			AutoGenerateKeyTips					= 36, 
			Office2007UICompatibility			= 37, 
			/// <summary>
			/// Highest id, 38. Adding a property takes three steps: a new member here, a matching
			/// Add in SerializationIndex and a case in the constructor's switch. Case labels must
			/// be distinct, so each value may be used only once.
			/// </summary>
			MiniToolbar = 38, 
		}

		/// <summary>
		/// Lookups are case-sensitive because the Hashtable uses the default string equality. For
		/// example, "lockToolbars" would not match the stored key "LockToolbars".
		/// </summary>
		private static Hashtable SerializationIndex
		{
			get
			{
				// The table is filled in a local variable and assigned to the static field only
				// after all 39 names are added. Readers of s_serializationIndex therefore see
				// either null or the complete table.
				if (s_serializationIndex == null)
				{
					// Specify a capacity and a load factor for 
					// the hashtables that we are currently creating.
					//
					Hashtable index = new Hashtable( 80, .5f );
					// The capacity of 80 set above exceeds the 39 names added here. Add throws
					// ArgumentException on a repeated name, so each name may appear only once.
					index.Add("Appearance",							(int)UltraToolbarsStreamer.SerializationIds.Appearance);
					index.Add("Appearances",						(int)UltraToolbarsStreamer.SerializationIds.Appearances);
					index.Add("AlwaysShowFullMenus",				(int)UltraToolbarsStreamer.SerializationIds.AlwaysShowFullMenus);
					index.Add("AlwaysShowMenusExpanded",			(int)UltraToolbarsStreamer.SerializationIds.AlwaysShowMenusExpanded);
					index.Add("DockAreaAppearance",					(int)UltraToolbarsStreamer.SerializationIds.DockAreaAppearance);
					index.Add("DockAreaVerticalAppearance",					(int)UltraToolbarsStreamer.SerializationIds.DockAreaVerticalAppearance);
					index.Add("FloatingToolbarFadeDelay",			(int)UltraToolbarsStreamer.SerializationIds.FloatingToolbarFadeDelay);
					index.Add("FormDisplayStyle",					(int)UltraToolbarsStreamer.SerializationIds.FormDisplayStyle);
					index.Add("HorizontalToolbarGrabHandleAppearance",(int)UltraToolbarsStreamer.SerializationIds.HorizontalToolbarGrabHandleAppearance);
					index.Add("HorizontalToolbarGrabHandleWidth",	(int)UltraToolbarsStreamer.SerializationIds.HorizontalToolbarGrabHandleWidth);
					index.Add("ImageTransparentColor",				(int)UltraToolbarsStreamer.SerializationIds.ImageTransparentColor);
					index.Add("LockToolbars",						(int)UltraToolbarsStreamer.SerializationIds.LockToolbars);
					index.Add("MdiMergeable",						(int)UltraToolbarsStreamer.SerializationIds.MdiMergeable);
					index.Add("MenuAnimationStyle",					(int)UltraToolbarsStreamer.SerializationIds.MenuAnimationStyle);
					index.Add("MenuSettings",						(int)UltraToolbarsStreamer.SerializationIds.MenuSettings);
					index.Add("MergedTools",						(int)UltraToolbarsStreamer.SerializationIds.MergedTools);
					index.Add("OptionSets",							(int)UltraToolbarsStreamer.SerializationIds.OptionSets);
					index.Add("Ribbon",                             (int)UltraToolbarsStreamer.SerializationIds.Ribbon);
					index.Add("RightAlignedMenus",					(int)UltraToolbarsStreamer.SerializationIds.RightAlignedMenus);
					index.Add("RuntimeCustomizationOptions",		(int)UltraToolbarsStreamer.SerializationIds.RuntimeCustomizationOptions);
					index.Add("ShowFontNamesInFont",				(int)UltraToolbarsStreamer.SerializationIds.ShowFontNamesInFont);
					index.Add("ShowFullMenusDelay",					(int)UltraToolbarsStreamer.SerializationIds.ShowFullMenusDelay);
					index.Add("ShowMenuShadows",					(int)UltraToolbarsStreamer.SerializationIds.ShowMenuShadows);
					index.Add("ShowQuickCustomizeButton",			(int)UltraToolbarsStreamer.SerializationIds.ShowQuickCustomizeButton);
					index.Add("ShowShortcutsInToolTips",			(int)UltraToolbarsStreamer.SerializationIds.ShowShortcutsInToolTips);
					index.Add("ShowToolTips",						(int)UltraToolbarsStreamer.SerializationIds.ShowToolTips);
					index.Add("Style",						        (int)UltraToolbarsStreamer.SerializationIds.Style);
					index.Add("Toolbars",							(int)UltraToolbarsStreamer.SerializationIds.Toolbars);
					index.Add("ToolbarSettings",                    (int)UltraToolbarsStreamer.SerializationIds.ToolbarSettings);
					index.Add("Tools",								(int)UltraToolbarsStreamer.SerializationIds.Tools);
					index.Add("UseLargeImagesOnMenu",				(int)UltraToolbarsStreamer.SerializationIds.UseLargeImagesOnMenu);
					index.Add("UseLargeImagesOnToolbar",			(int)UltraToolbarsStreamer.SerializationIds.UseLargeImagesOnToolbar);
					index.Add("VerticalToolbarGrabHandleAppearance",(int)UltraToolbarsStreamer.SerializationIds.VerticalToolbarGrabHandleAppearance);
					index.Add("VerticalToolbarGrabHandleHeight",	(int)UltraToolbarsStreamer.SerializationIds.VerticalToolbarGrabHandleHeight);
					index.Add("ToolTipDisplayStyle",				(int)UltraToolbarsStreamer.SerializationIds.ToolTipDisplayStyle);
					index.Add("TransitionAreas",					(int)UltraToolbarsStreamer.SerializationIds.TransitionAreas);
					index.Add("AutoGenerateKeyTips",				(int)UltraToolbarsStreamer.SerializationIds.AutoGenerateKeyTips);
					index.Add("Office2007UICompatibility",			(int)UltraToolbarsStreamer.SerializationIds.Office2007UICompatibility);
					index.Add("MiniToolbar",						(int)UltraToolbarsStreamer.SerializationIds.MiniToolbar);
					s_serializationIndex = index;
				}

				// Later calls return the same table. No code in this class modifies it after it
				// has been assigned to the static field.
				return s_serializationIndex;
			}
		}

		#region ISerializable Members

		/// <summary>
		/// Gets serialization data.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The streamer built by the deserialization constructor has a null manager, so
			// serializing that instance again adds no entries to info.
			if (this.toolbarsManager == null)
				return;

			// All writing happens in the manager. The entry names it uses must match the keys in
			// SerializationIndex, or the constructor below skips them on reading.
			this.toolbarsManager.SerializationHelper(info, context);
		}

		/// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		private UltraToolbarsStreamer(SerializationInfo info, StreamingContext context)
		{
			// Fetched once before the loop so that every entry is looked up in the same table. The
			// first deserialization in the process is what builds it.
			Hashtable index = UltraToolbarsStreamer.SerializationIndex;

			// Empty this object's collections to prevent exceptions during creation via serialization.
			this.toolbarsManager = null;
			// These assignments set the same values as the field initializers, so any property
			// missing from the stream ends up at its default. The ribbon, toolbarSettings,
			// transitionAreas and miniToolbar fields are not listed here.
			this.appearanceHolder = null;
			this.dockAreaAppearanceHolder = null;
			this.dockAreaVerticalAppearanceHolder = null;
			this.appearances = null;
			this.alwaysShowMenusExpanded = DefaultableBoolean.Default;
			this.floatingToolbarFadeDelay = 0;
			this.imageTransparentColor = Color.Empty;
			this.lockToolbars = false;
			this.mdiMergeable = true;
			this.menuAnimationStyle = MenuAnimationStyle.None;
			this.menuSettings = null;
			this.mergedTools = null;
			this.optionSets = null;
			this.rightAlignedMenus = DefaultableBoolean.Default;
			this.showFontNamesInFont = true;
			this.showFullMenusDelay = 5000;
			this.showMenuShadows = DefaultableBoolean.Default;
			this.showQuickCustomizeButton = true;
			this.showShortcutsInToolTips = false;
			this.showToolTips = true;
			this.style = ToolbarStyle.Default;
			this.toolbars = null;
			this.tools = null;
			this.useLargeImagesOnMenu = false;
			this.useLargeImagesOnToolbar = false;
			this.horizontalToolbarGrabHandleWidth = 0;
			this.horizontalToolbarGrabHandleAppearanceHolder = null;
			this.verticalToolbarGrabHandleHeight = 0;
			this.verticalToolbarGrabHandleAppearanceHolder = null;
			this.runtimeCustomizationOptions = RuntimeCustomizationOptions.All;
			this.toolTipDisplayStyle = ToolTipDisplayStyle.Formatted;
			this.formDisplayStyle = FormDisplayStyle.Default;
			this.autoGenerateKeyTips = true;
			this.office2007UICompatibility = true;

			// Entries are processed in the order the enumerator yields them. When two entries
			// target the same field, the later one wins.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				SerializationEntry entry = (SerializationEntry)enumerator.Current;
				string name = entry.Name;
				// A null name, or one missing from the index, maps to -1, which matches no case,
				// so such entries are skipped without error. For example, an entry named
				// "LockToolbars" maps to 11 and reaches the LockToolbars case.
				switch ((name != null && index.ContainsKey(name)) ? (int)index[name] : -1)
				{
					// Object-valued properties like this one pass null as the third argument to
					// Utils.DeserializeProperty. Most value-typed properties pass the field's
					// current value instead.
					case (int)SerializationIds.Appearance:
						this.appearanceHolder = (Infragistics.Win.AppearanceHolder)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
						break;
					case (int)SerializationIds.Appearances:
						this.appearances = (Infragistics.Win.AppearancesCollection)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearancesCollection), null);
						break;
					// A stored true becomes DefaultableBoolean.True and a stored false becomes
					// DefaultableBoolean.False, so this path never yields Default. The returned
					// object is cast to bool, so it must be a boxed bool.
					case (int)SerializationIds.AlwaysShowFullMenus:
						// Obsolete converted to a defaultable tri-state boolean
						this.alwaysShowMenusExpanded = (bool)Utils.DeserializeProperty(entry, typeof(bool), false) ? DefaultableBoolean.True : DefaultableBoolean.False;
						break;
					// Writes the same field as AlwaysShowFullMenus. If both entries are present,
					// whichever the enumerator yields later decides the value.
					case (int)SerializationIds.AlwaysShowMenusExpanded:
						this.alwaysShowMenusExpanded = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.alwaysShowMenusExpanded);
						break;
					case (int)SerializationIds.DockAreaAppearance:
						this.dockAreaAppearanceHolder = (Infragistics.Win.AppearanceHolder)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
						break;
					case (int)SerializationIds.DockAreaVerticalAppearance:
						this.dockAreaVerticalAppearanceHolder = (Infragistics.Win.AppearanceHolder)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
						break;
					case (int)SerializationIds.FloatingToolbarFadeDelay:
						this.floatingToolbarFadeDelay = (int)Utils.DeserializeProperty(entry, typeof(int), this.floatingToolbarFadeDelay);
						break;
					case (int)SerializationIds.FormDisplayStyle:
						this.formDisplayStyle = (FormDisplayStyle)Utils.DeserializeProperty(entry, typeof(FormDisplayStyle), this.formDisplayStyle);
						break;
					case (int)SerializationIds.HorizontalToolbarGrabHandleAppearance:
						this.horizontalToolbarGrabHandleAppearanceHolder = (Infragistics.Win.AppearanceHolder)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
						break;
					case (int)SerializationIds.HorizontalToolbarGrabHandleWidth:
						this.horizontalToolbarGrabHandleWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.horizontalToolbarGrabHandleWidth);
						break;
					// Color.Empty stays in place when no ImageTransparentColor entry is stored.
					case (int)SerializationIds.ImageTransparentColor:
						this.imageTransparentColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.imageTransparentColor);
						break;
					case (int)SerializationIds.LockToolbars:
						this.lockToolbars = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.lockToolbars);
						break;
					case (int)SerializationIds.MdiMergeable:
						this.mdiMergeable = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.mdiMergeable);
						break;
					case (int)SerializationIds.MenuAnimationStyle:
						this.menuAnimationStyle = (MenuAnimationStyle)Utils.DeserializeProperty(entry, typeof(MenuAnimationStyle), this.menuAnimationStyle);
						break;
					// Settings objects and collections are taken whole from their entries and
					// replace the null defaults; the same applies below to toolbars,
					// toolbarSettings and tools.
					case (int)SerializationIds.MenuSettings:
						this.menuSettings = (MenuSettings)Utils.DeserializeProperty(entry, typeof(MenuSettings), null);
						break;
					case (int)SerializationIds.MergedTools:
						this.mergedTools = (MergedToolsCollection)Utils.DeserializeProperty(entry, typeof(MergedToolsCollection), null);
						break;
					case (int)SerializationIds.OptionSets:
						this.optionSets = (OptionSetsCollection)Utils.DeserializeProperty(entry, typeof(OptionSetsCollection), null);
						break;
					// Ribbon is not reset in the constructor body, so without a Ribbon entry it
					// keeps its field default.
					case (int)SerializationIds.Ribbon:
						this.ribbon = (Ribbon)Utils.DeserializeProperty(entry, typeof(Ribbon), null);
						break;
					case (int)SerializationIds.RightAlignedMenus:
						this.rightAlignedMenus = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.rightAlignedMenus);
						break;
					case (int)SerializationIds.RuntimeCustomizationOptions:
						this.runtimeCustomizationOptions = (RuntimeCustomizationOptions)Utils.DeserializeProperty(entry, typeof(RuntimeCustomizationOptions), this.runtimeCustomizationOptions);
						break;						
					case (int)SerializationIds.ShowFontNamesInFont:
						this.showFontNamesInFont = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showFontNamesInFont);
						break;
					case (int)SerializationIds.ShowFullMenusDelay:
						this.showFullMenusDelay = (int)Utils.DeserializeProperty(entry, typeof(int), this.showFullMenusDelay);
						break;
					case (int)SerializationIds.ShowMenuShadows:
						this.showMenuShadows = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showMenuShadows);
						break;
					case (int)SerializationIds.ShowQuickCustomizeButton:
						this.showQuickCustomizeButton = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showQuickCustomizeButton);
						break;
					case (int)SerializationIds.ShowShortcutsInToolTips:
						this.showShortcutsInToolTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showShortcutsInToolTips);
						break;
					case (int)SerializationIds.ShowToolTips:
						this.showToolTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showToolTips);
						break;
					case (int)SerializationIds.Style:
						this.style = (ToolbarStyle)Utils.DeserializeProperty(entry, typeof(ToolbarStyle), this.style);
						break;
					case (int)SerializationIds.Toolbars:
						this.toolbars = (ToolbarsCollection)Utils.DeserializeProperty(entry, typeof(ToolbarsCollection), null);
						break;
					case (int)SerializationIds.ToolbarSettings:
						this.toolbarSettings = (ToolbarSettings)Utils.DeserializeProperty(entry, typeof(ToolbarSettings), null);
						break;
					// The switch does not depend on entry order, so Tools may arrive before or
					// after Toolbars. Each of them is read into its own field.
					case (int)SerializationIds.Tools:
						this.tools = (RootToolsCollection)Utils.DeserializeProperty(entry, typeof(RootToolsCollection), null);
						break;
					case (int)SerializationIds.UseLargeImagesOnMenu:
						this.useLargeImagesOnMenu = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.useLargeImagesOnMenu);
						break;
					case (int)SerializationIds.UseLargeImagesOnToolbar:
						this.useLargeImagesOnToolbar = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.useLargeImagesOnToolbar);
						break;
					case (int)SerializationIds.VerticalToolbarGrabHandleAppearance:
						this.verticalToolbarGrabHandleAppearanceHolder = (Infragistics.Win.AppearanceHolder)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
						break;
					case (int)SerializationIds.VerticalToolbarGrabHandleHeight:
						this.verticalToolbarGrabHandleHeight = (int)Utils.DeserializeProperty(entry, typeof(int), this.verticalToolbarGrabHandleHeight);
						break;
					case (int)SerializationIds.ToolTipDisplayStyle:
						this.toolTipDisplayStyle = (ToolTipDisplayStyle)Utils.DeserializeProperty(entry, typeof(ToolTipDisplayStyle), this.toolTipDisplayStyle);
						break;
					// Unlike the other object-valued entries, TransitionAreas and MiniToolbar pass
					// the field's current value rather than null as the third argument.
					case (int)SerializationIds.TransitionAreas:
						this.transitionAreas = (ToolbarTransitionAreas)Utils.DeserializeProperty(entry, typeof(ToolbarTransitionAreas), this.transitionAreas);
						break;
					case (int)SerializationIds.AutoGenerateKeyTips:
						this.autoGenerateKeyTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.autoGenerateKeyTips);
						break;
					case (int)SerializationIds.Office2007UICompatibility:
						this.office2007UICompatibility = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.office2007UICompatibility);
						break;
					case (int)SerializationIds.MiniToolbar:
						this.miniToolbar = (MiniToolbar)Utils.DeserializeProperty(entry, typeof(MiniToolbar), this.miniToolbar);
						break;
				}
			}
		}

		#endregion ISerializable Members
	}
}
