#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;

using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using EventArgs = System.EventArgs;

using Infragistics.Win.UltraWinTabs;
#endregion
namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Contains all infrastructure for ribbon.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer
    {
        #region Private Variables

        /// <summary>
        /// When set, a designer reset of tabs keeps the inherited ones.
        /// </summary>
        private bool hasInheritedTabs = false;

        /// <summary>
        /// When set, ResetContextualTabGroups in the designer removes only the non-inherited
        /// groups.
        /// </summary>
        private bool hasInheritedContextualTabGroups = false;

        private string caption = null;
        private string captionInactive = null;
        private bool isMinimized = false;

        private const string DefaultCaption = null;
        private const bool DefaultIsMinimized = false;
        private const bool DefaultVisible = false;
        internal const DockedPosition RibbonDockedPosition = DockedPosition.Top;
        internal const int GroupPaddingVertical = 1;
        internal const int GroupPaddingHorizontal = 1;
        internal const int PreDialogBoxLauncherPadding = 2;
        /// <summary>
        /// -1 is outside the enum's named values, so it can serve as "no direction".
        /// </summary>
        internal const RibbonLayoutItemDirection NoDirection = (RibbonLayoutItemDirection)(-1);

        private const int CaptionAreaAppearanceIndex = 2;
        private const int CaptionAreaActiveAppearanceIndex = 3;

        private ContextualTabGroupCollection contextualTabGroups = null;
        private ApplicationMenu applicationMenu = null;
        private QuickAccessToolbar quickAccessToolbar = null;
        private RibbonGroupSettings groupSettings = null;
        private RibbonTabCollection tabs = null;
        private RibbonTabSettings tabSettings = null;
        private UIElementBorderStyle groupBorderStyle = UIElementBorderStyle.Default;
        private Image applicationMenuButtonImage = null;
        private NonInheritedRibbonTabs nonInheritedRibbonTabs = null;
        private NonInheritedContextualTabGroups nonInheritedContextualTabGroups = null;
        private RibbonMetrics metrics = null;
        private UltraToolbarsManager toolbarsManager = null;
        private ITabProvider tabProvider = null;
        private Infragistics.Win.UltraWinTabs.TabManager tabManager = null;
        private RibbonTab selectedTab = null;
        private AppearancesManager appearances = null;
        private RibbonTabMenuAgent tabMenuAgent = null;
        private RibbonTab designerAddTab = null;
        private RibbonTabItemToolbar tabItemToolbar = null;
        private RibbonItem itemWithFocus = null;
        private KeyTipManager keyTipManager = null;
        private bool visible = DefaultVisible;

        /// <summary>
        /// -1 means "use the default behavior"; 0 or more is an explicit threshold.
        /// </summary>
        private int autoCollapseThresholdVertical = -1;
        private int autoCollapseThresholdHorizontal = -1;
        /// <summary>
        /// These are the values the resolved thresholds fall back to when the ribbon sits in a
        /// Form.
        /// </summary>
        private const int OfficeAutoCollapseThresholdVertical = 250;
        private const int OfficeAutoCollapseThresholdHorizontal = 300;

        private string accessibleDescription = null;
        private AccessibleObject accessibleObject = null;

        private AccessibleObject ribbonCaptionAreaAccessibilityObject = null;
        private AccessibleObject ribbonCaptionMinimizeButtonAccessibilityObject = null;
        private AccessibleObject ribbonCaptionMaximizeButtonAccessibilityObject = null;
        private AccessibleObject ribbonCaptionCloseButtonAccessibilityObject = null;
        private AccessibleObject ribbonTabItemAreaAccessibilityObject = null;
        private AccessibleObject ribbonGroupAreaAccessibilityObject = null;
        private AccessibleObject ribbonTabPagerButtonLeftAccessibilityObject = null;
        private AccessibleObject ribbonTabPagerButtonRightAccessibilityObject = null;
        private AccessibleObject ribbonGroupAreaPagerButtonLeftAccessibilityObject = null;
        private AccessibleObject ribbonGroupAreaPagerButtonRightAccessibilityObject = null;

        private bool reserveMenuBarKeyTips = DefaultReserveMenuBarKeyTips;
        private const bool DefaultReserveMenuBarKeyTips = true;

        private string reservedKeyTipToolTipText = DefaultReservedKeyTipToolTipText;
        private const string DefaultReservedKeyTipToolTipText = null;

        private string reservedKeyTipToolTipTitle = DefaultReservedKeyTipToolTipTitle;
        private const string DefaultReservedKeyTipToolTipTitle = null;

        private const int DefaultAutoCollapseThreshold = -1;

        private bool isSettingSelectingTab = false;

        /// <summary>
        /// -1 means no container extent has been recorded yet.
        /// </summary>
        private int lastRibbonContainerExtent = -1;
        private bool wasHiddenOnLastContainerExtentChange = false;

        // This is used when we need to suppress tabmanager events.
        private bool suppressTabManagerSelectEvents = false;

        private RibbonPagerAreaUIElement.ScrollPositionCallback scrollPositionChangedCallback = null;

        private RibbonPagerAreaUIElement.ScrollPositionCallback tabItemAreaScrolledCallback = null;
        private int tabItemAreaScrollPos = 0;

        private bool refreshingDockAreaSize = false;

        private string lastDockWithinContainerText = null;

        /// <summary>
        /// Starts at SpaceAvailable, which is also the value the deserialization constructor
        /// restores.
        /// </summary>
        private Infragistics.Win.SplitMonitorAction pendingDropDownSplitMonitorAction = Win.SplitMonitorAction.SpaceAvailable;

        private bool allowMinimizeRibbonDropDown = true;
        #endregion //Private Variables

        #region Constructors

        internal Ribbon(UltraToolbarsManager toolbarsManager)
        {
            this.toolbarsManager = toolbarsManager;
        }

        #endregion // Constructors
        #region Deserialization Constructor
        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Ribbon(SerializationInfo info, StreamingContext context)
        {
            #region Prepopulate Foreach Cache
            // The name-to-case table is static and built only once, by the first deserialization;
            // each name maps to the case number used in the switch below, so a new entry needs
            // both a name here and a matching case.
            if (Ribbon.foreachTable == null)
            {
                // An initial capacity of 44 with a load factor of 0.5 leaves room for the 22 names
                // without the table growing.
                System.Collections.Hashtable hash = new System.Collections.Hashtable(44, 0.5F);
                hash.Add("AccessibleDescription", 0);
                hash.Add("Appearances", 1);
                hash.Add("AutoCollapseThresholdHorizontal", 2);
                hash.Add("AutoCollapseThresholdVertical", 3);
                hash.Add("Caption", 4);
                hash.Add("CaptionInactive", 5);
                hash.Add("ContextualTabGroups", 6);
                hash.Add("ApplicationMenu", 7);
                hash.Add("ApplicationMenuButtonImage", 8);
                hash.Add("GroupBorderStyle", 9);
                hash.Add("GroupSettings", 10);
                hash.Add("IsMinimized", 11);
                hash.Add("QuickAccessToolbar", 12);
                hash.Add("ReservedKeyTipToolTipText", 13);
                hash.Add("ReservedKeyTipToolTipTitle", 14);
                hash.Add("ReserveMenuBarKeyTips", 15);
                hash.Add("SelectedTab", 16);
                hash.Add("TabItemToolbar", 17);
                hash.Add("Tabs", 18);
                hash.Add("TabSettings", 19);
                hash.Add("Visible", 20);
                hash.Add("Tag", 21);

                Ribbon.foreachTable = hash;
            }
            #endregion //Prepopulate Foreach Cache

            // Every field is set to its default before any entry is read, so a property missing
            // from the saved data keeps its default value.
            this.caption = DefaultCaption;
            this.captionInactive = DefaultCaption;
            this.isMinimized = DefaultIsMinimized;
            this.visible = DefaultVisible;
            this.autoCollapseThresholdVertical = DefaultAutoCollapseThreshold;
            this.autoCollapseThresholdHorizontal = DefaultAutoCollapseThreshold;

            this.accessibleDescription = null;
            this.accessibleObject = null;

            this.ribbonCaptionAreaAccessibilityObject = null;
            this.ribbonCaptionMinimizeButtonAccessibilityObject = null;
            this.ribbonCaptionMaximizeButtonAccessibilityObject = null;
            this.ribbonCaptionCloseButtonAccessibilityObject = null;
            this.ribbonTabItemAreaAccessibilityObject = null;
            this.ribbonGroupAreaAccessibilityObject = null;
            this.ribbonTabPagerButtonLeftAccessibilityObject = null;
            this.ribbonTabPagerButtonRightAccessibilityObject = null;
            this.ribbonGroupAreaPagerButtonLeftAccessibilityObject = null;
            this.ribbonGroupAreaPagerButtonRightAccessibilityObject = null;
            this.reserveMenuBarKeyTips = DefaultReserveMenuBarKeyTips;
            this.reservedKeyTipToolTipText = DefaultReservedKeyTipToolTipText;
            this.reservedKeyTipToolTipTitle = DefaultReservedKeyTipToolTipTitle;

            this.isSettingSelectingTab = false;
            this.lastRibbonContainerExtent = -1;
            this.wasHiddenOnLastContainerExtentChange = false;

            this.suppressTabManagerSelectEvents = false;

            this.refreshingDockAreaSize = false;

            this.lastDockWithinContainerText = null;

            this.pendingDropDownSplitMonitorAction = Win.SplitMonitorAction.SpaceAvailable;

            this.allowMinimizeRibbonDropDown = true;

            // Entries arrive in whatever order they were stored; each case handles one name on its
            // own, so that order does not matter.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                string strValue = entry.Name;

                // A name that is not in the table maps to -1 and falls to the default case, so
                // extra or unknown entries are skipped instead of failing the load.
                switch (ShortForOfEntryName(strValue))
                {
                    case 0:
                        // The current field value is passed along with each entry and its result
                        // is cast to the field's type.
                        this.accessibleDescription = (string)Utils.DeserializeProperty(entry, typeof(string), this.accessibleDescription);
                        break;
                    case 1:
                        appearances = (AppearancesManager)Utils.DeserializeProperty(entry, typeof(AppearancesManager), this.appearances);
                        break;
                    case 2:
                        this.autoCollapseThresholdHorizontal = (int)Utils.DeserializeProperty(entry, typeof(int), this.autoCollapseThresholdHorizontal);
                        break;
                    case 3:
                        this.autoCollapseThresholdVertical = (int)Utils.DeserializeProperty(entry, typeof(int), this.autoCollapseThresholdVertical);
                        break;
                    case 4:
                        caption = (string)Utils.DeserializeProperty(entry, typeof(string), this.caption);
                        break;
                    case 5:
                        captionInactive = (string)Utils.DeserializeProperty(entry, typeof(string), this.captionInactive);
                        break;
                    case 6:
                        contextualTabGroups = (ContextualTabGroupCollection)Utils.DeserializeProperty(entry, typeof(ContextualTabGroupCollection), this.contextualTabGroups);
                        break;
                    case 7:
                        applicationMenu = (ApplicationMenu)Utils.DeserializeProperty(entry, typeof(ApplicationMenu), this.applicationMenu);
                        break;
                    case 8:
                        applicationMenuButtonImage = (Image)Utils.DeserializeProperty(entry, typeof(Image), this.applicationMenuButtonImage);
                        break;
                    case 9:
                        groupBorderStyle = (UIElementBorderStyle)Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.groupBorderStyle);
                        break;
                    case 10:
                        groupSettings = (RibbonGroupSettings)Utils.DeserializeProperty(entry, typeof(RibbonGroupSettings), this.groupSettings);
                        break;
                    case 11:
                        isMinimized = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.isMinimized);
                        break;
                    case 12:
                        quickAccessToolbar = (QuickAccessToolbar)Utils.DeserializeProperty(entry, typeof(QuickAccessToolbar), this.quickAccessToolbar);
                        break;
                    case 13:
                        reservedKeyTipToolTipText = (string)Utils.DeserializeProperty(entry, typeof(string), this.reservedKeyTipToolTipText);
                        break;
                    case 14:
                        reservedKeyTipToolTipTitle = (string)Utils.DeserializeProperty(entry, typeof(string), this.reservedKeyTipToolTipTitle);
                        break;
                    case 15:
                        reserveMenuBarKeyTips = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.reserveMenuBarKeyTips);
                        break;
                    case 16:
                        selectedTab = (RibbonTab)Utils.DeserializeProperty(entry, typeof(RibbonTab), this.selectedTab);
                        break;
                    case 17:
                        tabItemToolbar = (RibbonTabItemToolbar)Utils.DeserializeProperty(entry, typeof(RibbonTabItemToolbar), this.tabItemToolbar);
                        break;
                    case 18:
                        tabs = (RibbonTabCollection)Utils.DeserializeProperty(entry, typeof(RibbonTabCollection), this.tabs);
                        break;
                    case 19:
                        tabSettings = (RibbonTabSettings)Utils.DeserializeProperty(entry, typeof(RibbonTabSettings), this.tabSettings);
                        break;
                    case 20:
                        visible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.visible);
                        break;
                    case 21:
                        // Tag is read by the base class rather than stored in a field here.
                        base.DeserializeTag(entry);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion //Deserialization Constructor

        #region Base Class Overrides

        #region AccessibilityInstance
        /// <summary>
        /// Description. This description is used by accessibility tools/narrators.
        /// </summary>
        [LocalizedCategory("LC_Accessibility")]
        [LocalizedDescription("LD_Ribbon_P_AccessibleDescription")]
        public string AccessibleDescription
        {
            get
            {
                return this.accessibleDescription;
            }
            set
            {
                // Notification only fires on an actual change, so assigning the same value is
                // silent.
                if (value != this.accessibleDescription)
                {
                    this.accessibleDescription = value;

                    this.NotifyPropChange(PropertyIds.AccessibleName);
                }
            }
        }

        /// <summary>
        /// Called by Property browser to determine if the property or properties should be serialized. Used for properties that do not have a LocalizedProperty attribute.
        /// </summary>
        /// <returns>Returns true if the property should be serialized, false if it should not.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleDescription()
        {
            // An empty string counts as unset, so "" is not persisted and behaves like null.
            return null != this.accessibleDescription && 0 < this.accessibleDescription.Length;
        }

        /// <summary>
        /// Called by Property browser to reset the property or properties to its default value. Used for properties that do not have a LocalizedProperty attribute
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleDescription()
        {
            // Goes through the property so a change notification is raised.
            this.AccessibleDescription = null;
        }


        /// <summary>
        /// Returns the internal accessibility object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public AccessibleObject AccessibilityObject
        {
            get
            {
                // The object is created once, by the toolbars manager when one exists or as a
                // fallback otherwise, and cached in accessibleObject.
                if (null == accessibleObject)
                {
                    if (null != this.ToolbarsManager)
                        this.accessibleObject = this.ToolbarsManager.CreateAccessibilityInstance(this);
                    else
                        this.accessibleObject = new RibbonAccessibleObject(this).AccessibleObject;
                }

                return this.accessibleObject;
            }
        }

        #endregion //AccessibilityInstance

        #region AutoCollapseThresholdHorizontal/Vertical

        /// <summary>
        /// Exposes/Sets the threshold at which the ribbon chooses to collapse its groups.
        /// </summary>
        /// <value>Can be -1 to indicate that the thresholds to it default behavior or 0 or greater to explicitly indicate a threshold.</value>
        /// <remarks>
        /// <p class="body">This property determine when a ribbon container is large enough for the ribbon itself to display its groups expanded 
        /// in one long line of groups. If the container being used to display the ribbon becomes smaller than the threshold specified by this 
        /// property, the ribbon will collapse all of its groups down into a single smallier series of buttons.</p>
        /// <p class="body">This property can only be set to a non -1 when it is explicitly being hosted in a container.</p>
        /// </remarks>
        [DefaultValue(DefaultAutoCollapseThreshold)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription( "LD_Ribbon_P_AutoCollapseThresholdHorizontal" )]
        public int AutoCollapseThresholdHorizontal
        {
            get
            {
                return this.autoCollapseThresholdHorizontal;
            }
            set
            {
                if (value != this.autoCollapseThresholdHorizontal)
                {
                    // -1 is the lowest accepted value, so -2 or lower throws; the check runs only
                    // after a real change is seen, so setting the current value never throws.
                    if ( value < DefaultAutoCollapseThreshold )
                        throw new ArgumentOutOfRangeException( SR.GetString("Ribbon_MinimumThreshold_Exception") );

                    this.autoCollapseThresholdHorizontal = value;

                    // The collapse state is rechecked after the field is stored, so it sees the
                    // new threshold.
                    this.VerifyAutoCollapseState();

                    this.NotifyPropChange(PropertyIds.AutoCollapseThresholdHorizontal);
                }
            }
        }

		/// <summary>
        /// Returns resolved value of <b>AutoCollapseThresholdHorizontal</b> property.
        /// </summary>
        /// <remarks>
        /// <p class="body">If the AutoCollapseThresholdHorizontal has been explicitly set, that value will be used, otherwise the value will be determined based on whether we are going to enforce the element resultion.</p>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AutoCollapseThresholdHorizontalResolved
		{
			get
			{
                // Only a Form container counts here; any other container, or no manager, is
                // treated as not contained.
                bool container = null != this.toolbarsManager && this.toolbarsManager.DockWithinContainer is Form;
				bool isOffice2007 = container && this.toolbarsManager.EnforceOffice2007Resolution;

				// Precedence: enforced resolution in a Form always wins, then an explicit value,
				// then 300 for a Form, otherwise 0. For example, an explicit 500 in a Form with
				// enforcement resolves to 300, and -1 with no Form resolves to 0.
				if (isOffice2007)
					return OfficeAutoCollapseThresholdHorizontal;
				else if ( this.autoCollapseThresholdHorizontal != DefaultAutoCollapseThreshold )
					return this.autoCollapseThresholdHorizontal;
				else if (container)
					return OfficeAutoCollapseThresholdHorizontal;
				else
					return 0;
			}
		}

		/// <summary>
        /// Exposes/Sets the threshold at which the ribbon chooses to show/hide its active group.
        /// </summary>
        /// <value>Can be -1 to indicate that the thresholds to it default behavior or 0 or greater to explicitly indicate a threshold.</value>
        /// <remarks>
        /// <p class="body">This property determine when a ribbon container is large enough for the ribbon itself to display its groups expanded 
        /// in one long line of groups. If the container being used to display the ribbon becomes smaller than the threshold specified by this 
        /// property, the ribbon will collapse all of its groups down into a single smallier series of buttons.</p>
        /// <p class="body">This property can only be set to a non -1 when it is explicitly being hosted in a container.</p>
        /// </remarks>
        [LocalizedDescription( "LD_Ribbon_P_AutoCollapseThresholdVertical" )]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultAutoCollapseThreshold)]
        public int AutoCollapseThresholdVertical
        {
            get
            {
                return this.autoCollapseThresholdVertical;
            }
            set
            {
                if (value != this.autoCollapseThresholdVertical)
                {
                    // Same lower bound as the horizontal setter: anything below -1 throws.
                    if ( value < DefaultAutoCollapseThreshold )
                        throw new ArgumentOutOfRangeException( SR.GetString("Ribbon_MinimumThreshold_Exception") );

					// Enforce office2007 means that you always use office2007, no exceptions.
					//
					if (value != OfficeAutoCollapseThresholdVertical && value != DefaultAutoCollapseThreshold &&
						null != this.toolbarsManager && this.toolbarsManager.EnforceOffice2007Resolution)
						throw new InvalidOperationException(SR.GetString("CannotChangeAutoThresholdWhenCompatibilityIsEnabled"));

                    // Stored before the collapse state is rechecked, so the check sees the new
                    // value.
                    this.autoCollapseThresholdVertical = value;

                    this.VerifyAutoCollapseState();

                    this.NotifyPropChange(PropertyIds.AutoCollapseThresholdVertical);
                }
            }
        }

        /// <summary>
        /// Returns resolved value of <b>AutoCollapseThresholdVertical</b> property.
        /// </summary>
        /// <remarks>
        /// <p class="body">If the AutoCollapseThresholdVertical has been explicitly set, that value will be used, otherwise the value will be determined based on whether we are going to enforce the element resultion.</p>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AutoCollapseThresholdVerticalResolved
        {
            get
            {
				bool container = null != this.toolbarsManager && this.toolbarsManager.DockWithinContainer is Form;
				bool isOffice2007 = container && this.toolbarsManager.EnforceOffice2007Resolution;

				// Same precedence as the horizontal case with 250 as the Form value: for example,
				// -1 in a Form resolves to 250, and -1 outside a Form resolves to 0.
				if (isOffice2007)
					return OfficeAutoCollapseThresholdVertical;
				else if (this.autoCollapseThresholdVertical != DefaultAutoCollapseThreshold)
					return this.autoCollapseThresholdVertical;
				else if (container)
					return OfficeAutoCollapseThresholdVertical;
				else
					return 0;
            }
        }

        #endregion //AutoCollapseThresholdHorizontal/Vertical

        #region Caption

        /// <summary>
        /// Exposes/Sets the caption for the ribbon.
        /// </summary>
        [LocalizedDescription("LD_Ribbon_P_Caption")]
        [DefaultValue(null)]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [LocalizedCategory("LC_Appearance")]
        public string Caption
        {
            get 
            {
                return this.caption;
            }
            set
            {
                if (value != this.caption)
                {
                    this.caption = value;

					// The caption is parsed into the metrics, so marking them dirty makes the next
					// layout reparse the new text.
					this.Metrics.Dirty( RibbonMetricsFlags.RibbonCaptionChanged );

                    this.NotifyPropChange(PropertyIds.Caption);
                }
            }
        }

        /// <summary>
        /// Exposes/Sets the caption for the ribbon when the window containing the ribbon doesn't have focus.
        /// </summary>
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue(null)]
        [LocalizedDescription( "LD_Ribbon_P_CaptionInactive" )]
        [LocalizedCategory("LC_Appearance")]
        public string CaptionInactive
        {
            get 
            {
                return this.captionInactive;
            }
            set
            {
                if (value != this.captionInactive)
                {
                    this.captionInactive = value;

					// Either caption can feed the other's resolved value, so a change to this one
					// also dirties the caption metrics.
					this.Metrics.Dirty( RibbonMetricsFlags.RibbonCaptionChanged );

                    this.NotifyPropChange(PropertyIds.CaptionInactive);
                }
            }
        }

		internal string CaptionActiveResolved
		{
			get
			{
				// Fallback order: the active caption, then the inactive caption, then the
				// container's text. Setting only CaptionInactive therefore shows it in both
				// states.
				string cap = this.caption;

				if ( null == cap )
					cap = this.captionInactive;

				if ( null == cap )
					cap = this.DockWithinContainerCaption;

				return cap;
			}
		}

		internal string CaptionInactiveResolved
		{
			get
			{
				// This is the mirror of the active chain: the inactive caption, then the active
				// one, then the container's text.
				string cap = this.captionInactive;

				if ( null == cap )
					cap = this.caption;

				if ( null == cap )
					cap = this.DockWithinContainerCaption;

				return cap;
			}
		}

		internal string DockWithinContainerCaption
		{
			get
			{
				// Starts empty, so with no manager or container the result is an empty string, not
				// null.
				string cap = string.Empty;

				if ( null != this.toolbarsManager && null != this.toolbarsManager.DockWithinContainer )
				{
					Form formContainer = this.toolbarsManager.DockWithinContainer as Form;

					// In design mode a Form uses its designer-visible Text, unless the form
					// display style is RoundedMdiCaption.
					if ( this.toolbarsManager.IsDesignMode && null != formContainer && FormDisplayStyle.RoundedMdiCaption != this.toolbarsManager.FormDisplayStyle )
					{
						// Use the TypeDescriptor so that a designer defined Text property that
						// hides the one of the base Form class is honored.
						// 
						PropertyDescriptor pd = TypeDescriptor.GetProperties( this.toolbarsManager.DockWithinContainer )[ "Text" ];
						if ( null != pd )
							cap = pd.GetValue( this.toolbarsManager.DockWithinContainer ) as string;
					}
					else 
					{
						// At run time the container's text is used only for a rounded Form;
						// otherwise the caption stays empty.
						if ( this.toolbarsManager.IsFormRounded && null != formContainer )
						{
							// A maximized MDI child gets an empty caption here.
							if ( !formContainer.IsMdiChild || FormWindowState.Maximized != formContainer.WindowState )
								cap = this.toolbarsManager.DockWithinContainer.Text;
						}
					}
				}

				// The last value read is kept on every call, including the empty result.
				this.lastDockWithinContainerText = cap;

				return cap;
			}
		}

		internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue CurrentCaptionValue
		{
			get
			{
				// The choice is made on each read, so the caption follows active or inactive state
				// with no cached selection.
				if ( this.DrawCaptionAsActive )
					return this.Metrics.ParsedRibbonCaption;

				return this.Metrics.ParsedRibbonCaptionInactive;
			}
		}

        #endregion //Caption

        #region CaptionAreaAppearance

        /// <summary>
        /// Returns or sets the appearance object used to display the Ribbon caption area.
        /// </summary>
        /// <remarks>
        /// <seealso cref="UltraToolbarsManager.Appearances"/>
        /// <seealso cref="UltraToolbarsManager.ToolAppearance"/>
        /// </remarks>
        [LocalizedDescription( "LD_Ribbon_P_CaptionAreaAppearance" )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CaptionAreaAppearance
        {
            get
            {
                // Slots 2 and 3 of the appearance manager belong to the two caption area
                // appearances; reusing a slot number would make the properties share one
                // appearance.
                return this.AppearanceManager.GetAppearance( CaptionAreaAppearanceIndex );
            }
            set
            {	
                this.AppearanceManager.SetAppearance( CaptionAreaAppearanceIndex, value );
            }
        }

        /// <summary>
        /// Indicates whether the control has a <see cref="AppearanceBase"/> object.
        /// </summary>
        [Browsable( false )]
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
	    public bool HasCaptionAreaAppearance
        {
            get
            {
                return this.AppearanceManager.HasAppearance( CaptionAreaAppearanceIndex );
            }
        }

        /// <summary> 
        /// An overridable method used to determine if the appearance object should be persisted. 
        /// </summary>
        /// <remarks>
        /// Tyupically called by a VS.NET designer.
        /// </remarks>  
        protected bool ShouldSerializeCaptionAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance( CaptionAreaAppearanceIndex );
        }

        /// <summary>
        /// Resets the Appearance property to its default values. 
        /// </summary>
        public void ResetCaptionAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance( CaptionAreaAppearanceIndex );
        }

        #endregion // CaptionAreaAppearance

        #region CaptionAreaActiveAppearance

        /// <summary>
        /// Returns or sets the Appearance object used to display the Ribbon caption area when the ribbon is the active one.
        /// </summary>
        /// <remarks>
        /// <seealso cref="UltraToolbarsManager.Appearances"/>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_CaptionAreaActiveAppearance")]
        public AppearanceBase CaptionAreaActiveAppearance
        {
            get
            {
                return this.AppearanceManager.GetAppearance(CaptionAreaActiveAppearanceIndex);
            }
            set
            {
                this.AppearanceManager.SetAppearance(CaptionAreaActiveAppearanceIndex, value);
            }
        }

        /// <summary>
        /// Indicates whether the control has a <see cref="AppearanceBase"/> object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasCaptionAreaActiveAppearance
        {
            get
            {
                return this.AppearanceManager.HasAppearance(CaptionAreaActiveAppearanceIndex);
            }
        }

        /// <summary> 
        /// An overridable method used to determine if the appearance object should be persisted. 
        /// </summary>
        /// <remarks>
        /// Tyupically called by a VS.NET designer.
        /// </remarks>  
        protected bool ShouldSerializeCaptionAreaActiveAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(CaptionAreaActiveAppearanceIndex);
        }

        /// <summary>
        /// Resets the Appearance property to its default values. 
        /// </summary>
        public void ResetCaptionAreaActiveAppearance()
        {
            this.AppearanceManager.ResetAppearance(CaptionAreaActiveAppearanceIndex);
        }
        #endregion // CaptionAreaActiveAppearance

        #region ContextualTabGroups

        /// <summary>
        /// Collection of <see cref="ContextualTabGroup"/> objects. Contextual tab groups can be dynamically added at run-time using the collection's Add method.
        /// </summary>
        [LocalizedDescription("LD_Ribbon_P_ContextualTabGroups")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextualTabGroupCollection ContextualTabGroups
        {
            get 
            {
                // Created on first access and subscribed once, so changes inside the collection
                // bubble up through this ribbon's handler.
                if (null == contextualTabGroups)
                {
                    contextualTabGroups = new ContextualTabGroupCollection(this);
                    contextualTabGroups.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return contextualTabGroups;
            }
        }

        /// <summary>
        /// Called by Property browser to determine if the property or properties should be serialized. Used for properties that do not have a LocalizedProperty attribute.
        /// </summary>
        /// <returns>Returns true if the property should be serialized, false if it should not.</returns>
        public bool ShouldSerializeContextualTabGroups()
        {
            // An empty or never-created collection is not serialized.
            return null != this.contextualTabGroups && this.contextualTabGroups.Count > 0;
        }

        /// <summary>
        /// Called by Property browser to reset the property or properties to its default value. Used for properties that do not have a LocalizedProperty attribute
        /// </summary>
        public void ResetContextualTabGroups()
        {
            // In the designer with inherited groups, only groups added locally are removed, so the
            // inherited ones survive a reset.
            if (this.IsDesignMode && this.hasInheritedContextualTabGroups)
            {
                // remove all non inherited groups
                for (int i = this.contextualTabGroups.Count - 1; i >= 0; i--)
                {
                    if (!this.contextualTabGroups[i].Inherited)
                        this.contextualTabGroups.RemoveAt(i);
                }
            }
            else
            {
                // call clear which will clean up the list accordingly
                if (null != this.contextualTabGroups)
                    this.contextualTabGroups.Clear();
            }

        }
        #endregion // ContextualTabGroups

        #region ApplicationMenu

        /// <summary>
        /// Returns a ApplicationMenu object that represents the command categories available in the ribbon Application Menu.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_ApplicationMenu")]
        public ApplicationMenu ApplicationMenu
        {
            get
            {
                // create if null
                if (null == applicationMenu)
                {
                    // Created lazily and subscribed once, so menu changes are reported through
                    // this ribbon.
                    applicationMenu = new ApplicationMenu(this);
                    applicationMenu.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return applicationMenu;
            }
        }

        /// <summary>
        /// Called by Property browser to determine if the property or properties should be serialized. Used for properties that do not have a LocalizedProperty attribute.
        /// </summary>
        /// <returns>Returns true if the property should be serialized, false if it should not.</returns>
        public bool ShouldSerializeApplicationMenu()
        {
            // HasApplicationMenu is checked first so that the check does not create a menu through
            // the getter.
            return this.HasApplicationMenu && this.applicationMenu.ShouldSerialize();
        }

        /// <summary>
        /// Called by Property browser to reset the property or properties to its default value. Used for properties that do not have a LocalizedProperty attribute
        /// </summary>
        public void ResetApplicationMenu()
        {
            // Resets only an existing menu, so a reset never creates one.
            if (HasApplicationMenu)
                ApplicationMenu.Reset();
        }

        internal bool HasApplicationMenu
        {
            get
            {
                return this.applicationMenu != null;
            }
        }
        #endregion //ApplicationMenu

        #region ApplicationMenuButtonImage

        /// <summary>
        /// Exposes/Sets the image that will be displayed on the ribbon drop down button that appears at the top left of the ribbon.
        /// </summary>
        [Editor(typeof(Infragistics.Win.Design.ImageEditorEx), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_Ribbon_P_ApplicationMenuButtonImage")]
        [DefaultValue(null)]
        [LocalizedCategory("LC_Appearance")]
        public Image ApplicationMenuButtonImage
        {
            get
            {
                return this.applicationMenuButtonImage;
            }
            set
            {
                if (value != this.applicationMenuButtonImage)
                {
                    this.applicationMenuButtonImage = value;

                    this.NotifyPropChange(PropertyIds.ApplicationMenuButtonImage);
                }
            }
        }
        #endregion //ApplicationMenuButtonImage

        #region GroupBorderStyle

		/// <summary>
		/// Specifies the border style of groups in the ribbon.
		/// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription( "LD_Ribbon_P_GroupBorderStyle" )]
		public UIElementBorderStyle GroupBorderStyle 
		{
			get
			{
				return this.groupBorderStyle;
			}
			set 
			{
				if ( value != this.groupBorderStyle )
				{
					this.groupBorderStyle = value;

					// Border style affects layout, so the metrics are dirtied before listeners are
					// notified.
					this.Metrics.Dirty( RibbonMetricsFlags.GroupBorderStyle );

					this.NotifyPropChange( PropertyIds.GroupBorderStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if GroupBorderStyle should be serialized.
		/// </summary>
		public bool ShouldSerializeGroupBorderStyle( )
		{
			return UIElementBorderStyle.Default != this.groupBorderStyle;
		}

		/// <summary>
		/// Resets GroupBorderStyle to default.
		/// </summary>
		public void ResetGroupBorderStyle( )
		{
			// Unlike the setter, this assigns the field directly, with no metrics update and no
			// notification.
			this.groupBorderStyle = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Gets the resolved group border style based on the property value and the tools appearance.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElementBorderStyle GroupBorderStyleResolved
		{
			get
			{
				UIElementBorderStyle style = this.groupBorderStyle;
				// Only Default is resolved; an explicit style is returned unchanged.
				if ( UIElementBorderStyle.Default == style )
				{
					UltraToolbarsManager ultraToolbarsManager = this.ToolbarsManager;

					// A toolbar style not listed here leaves the result as Default.
					switch ( ultraToolbarsManager.StyleResolved )
					{
						case ToolbarStyle.Office2007:
							// High contrast uses a solid border in place of the rounded one.
							if (Utilities.IsHighContrast)
								style = UIElementBorderStyle.Solid;
							else
								style = UIElementBorderStyle.Rounded3;
							
							break;
						case ToolbarStyle.Office2003:
							style = UIElementBorderStyle.Rounded1Etched;
							break;
						case ToolbarStyle.VisualStudio2005:
							style = UIElementBorderStyle.Rounded1Etched;
							break;
						case ToolbarStyle.OfficeXP:
							style = UIElementBorderStyle.Rounded1;
							break;
						case ToolbarStyle.Office2000:
							style = UIElementBorderStyle.RaisedSoft;
							break;
					}
				}

				return style;
			}
		}

		#endregion //GroupBorderStyle

        #region GroupSettings

        /// <summary>
        /// Returns a RibbonGroupSettings object that determines the default settings for the ribbon groups.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_GroupSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonGroupSettings GroupSettings
        {
            get
            {
                if (null == this.groupSettings)
                {
                    // Created lazily and subscribed once, so group setting changes reach this
                    // ribbon.
                    this.groupSettings = new RibbonGroupSettings(this);
                    this.groupSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.groupSettings;
            }
        }

        /// <summary>
        /// Indicates whether the control has a <see cref="RibbonGroupSettings"/> object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasGroupSettings
        {
            get
            {
                return this.groupSettings != null;
            }
        }

        /// <summary>
        /// Called by Property browser to determine if the property or properties should be serialized. Used for properties that do not have a LocalizedProperty attribute.
        /// </summary>
        /// <returns>Returns true if the property should be serialized, false if it should not.</returns>
        public bool ShouldSerializeGroupSettings()
        {
            // A settings object that exists but holds only defaults is not serialized.
            return null != this.groupSettings && this.groupSettings.ShouldSerialize();
        }

        /// <summary>
        /// Called by Property browser to reset the property or properties to its default value. Used for properties that do not have a LocalizedProperty attribute
        /// </summary>
        public void ResetGroupSettings()
        {
            // Resets an existing object only; none is created.
            if (null != this.groupSettings) this.groupSettings.Reset();
        }
        #endregion //GroupSettings

        #region IsMinimized

        /// <summary>
        /// Exposes/Sets whether the Ribbon will be minimized (displaying only the RibbonTabItems)
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_IsMinimized")]
        public bool IsMinimized
        {
            get 
            {				
                return this.isMinimized; 
            }
            set 
            {
                if (value != this.isMinimized )
                {
                    // Minimizing first asks the manager to leave edit mode; if that is refused,
                    // the ribbon stays expanded and nothing changes. Restoring skips this check.
                    if ( value && this.ToolbarsManager != null && !this.ToolbarsManager.ExitEditMode() )
                        return;

                    this.isMinimized = value;

                    // The state is stored and the metrics dirtied before the tab handling below,
                    // which relies on the new state.
                    this.Metrics.Dirty(RibbonMetricsFlags.RibbonMinimizedChanged );

					// Focus is cleared in both directions, since the focused item may not stay
					// visible.
					this.ClearItemWithFocus( );

					if ( this.isMinimized )
					{
						if ( null != this.selectedTab )
						{
							// The selected tab's controls are hidden, but selectedTab itself is
							// kept so that restoring can select it again.
							this.selectedTab.HideContainedControls( );
						}
						
						// The active tool and capture are cleared so no tool stays active on a
						// hidden group area.
						this.ToolbarsManager.InternalSetActiveTool( null, false, true );
						this.ToolbarsManager.ToolOwnerWithCapture = null;

                        // While minimized, the tab manager shows no selected tab.
                        this.InitializeTabManagerSelectedTab( null, true );
					}
					else
					{
						// If the ribbon tab menu agent is open, close it because the ribbon is no longer minimized.
						// 
						if ( this.HasTabMenuAgent && this.TabMenuAgent.IsOpen )
							this.TabMenuAgent.CloseDropDown( false );

                        // The selection is only pushed back when the tab manager differs from
                        // selectedTab, which avoids a redundant reselection.
                        if ( this.TabManager.SelectedTabItem != this.selectedTab )
                            this.InitializeTabManagerSelectedTab( this.selectedTab, true );
					}

                    // Listeners are notified last, after the tab state is consistent.
                    this.NotifyPropChange(PropertyIds.IsMinimized);
                }
            }
        }
        #endregion //IsMinimized

        #region ISerializable Implementation

        #region ShortForOfEntryName

        private static Hashtable foreachTable;

        /// <summary>
        /// Returns -1 for any name not in the table, which the switch treats as "ignore this
        /// entry".
        /// </summary>
        private static int ShortForOfEntryName(string name)
        {

            object o = foreachTable[name];

            // Stored values are boxed ints, so the unbox only runs once a match has been found.
            return (o == null) ? -1 : (int)o;
        }

        #endregion //ShortForOfEntryName


        #endregion //ISerializable Implementation


		#endregion Base Class Overrides


	}
}
