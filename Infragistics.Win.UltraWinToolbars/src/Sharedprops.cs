/*
 * Holds the settings that a root tool and the instances in its ToolInstances collection share:
 * tooltip, customizer and menu text, accessibility values, shortcut, merge settings, priority,
 * visibility and enablement. Most public setters skip unchanged values, call VerifyCanBeModified,
 * store the field and raise NotifyPropChange. The ShouldSerializeX and ResetX pairs drive designer
 * persistence. GetObjectData writes non-default values by name, and the deserialization
 * constructor reads them back by the same names. The root tool arrives through Initialize or
 * InternalSetRootTool; the AllowMultipleInstances and ShowInCustomizer defaults come from it
 * unless a flag records an explicit value. The object also owns ToolInstances, answers that
 * collection's IToolsCollectionOwner queries, and can prune surplus instances when multiple
 * instances are turned off.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Properties that are common to a Tool as well as all instances of this Tool.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed partial class SharedProps : ToolPropsBase, ISerializable, IToolsCollectionOwner
	{
		/// <summary>
		/// The tool these props belong to. Tool and ToolbarsManager resolve through it, and it
		/// supplies the defaults for AllowMultipleInstances and ShowInCustomizer. It stays null
		/// until Initialize or InternalSetRootTool runs, and several members treat null as having
		/// no defaults and no manager.
		/// </summary>
		private ToolBase rootTool = null;

		/// <summary>
		/// Created on the first read of ToolInstances, with this object as the collection's owner.
		/// RemoveToolInstancesHelper does nothing while it is still null.
		/// </summary>
		private ToolsCollection toolInstances = null;

		private string category = string.Empty;
		private string customizerDescription = string.Empty;
		private string customizerCaption = string.Empty;
		private string toolTipText = string.Empty;
		/// <summary>
		/// Cached display text for the shortcut, paired with shortcutStringValue. An empty value
		/// forces ShortcutString to rebuild it, and setting Shortcut or CustomizedShortcut clears
		/// it.
		/// </summary>
		private string shortcutString = string.Empty;

		private int mergeOrder = 0;
		private int priority = 0;
		/// <summary>
		/// Counter raised by BumpMetricsVersion. It starts at zero and InitializeFrom does not copy
		/// it.
		/// </summary>
		private int metricsVersion;

		private bool allowMultipleInstances = true;
		/// <summary>
		/// True once AllowMultipleInstances was set explicitly or read from serialized data. While
		/// it is false, InternalSetRootTool replaces the value with the root tool's default.
		/// </summary>
		private bool allowMultipleInstancesInitialized = false;
		private bool enabled = true;
		private bool spring = false;
		private bool visible = true;
		private bool isShortcutCustomized = false;
		private bool showInCustomizer = true;
		/// <summary>
		/// True once ShowInCustomizer was set explicitly or read from serialized data. While it is
		/// false, InternalSetRootTool replaces the value with the root tool's
		/// DefaultShowInCustomizer.
		/// </summary>
		private bool showInCustomizerInitialized = false;

		/// <summary>
		/// Shortcut chosen through customization, kept apart from the designed shortcut.
		/// isShortcutCustomized records whether it was assigned, because None is itself a valid
		/// customized value.
		/// </summary>
		private Shortcut customizedShortcut = Shortcut.None;
		private Shortcut shortcut = Shortcut.None;
		/// <summary>
		/// The shortcut that shortcutString was generated from. ShortcutString compares it with the
		/// resolved shortcut to decide whether the cached text is stale.
		/// </summary>
		private Shortcut shortcutStringValue = Shortcut.None;

		private MenuMergeType mergeType = MenuMergeType.Default;
		/// <summary>
		/// Slots read and written by index through GetExtraSharedProps and SetExtraSharedProps.
		/// Whichever of those runs first allocates the array.
		/// </summary>
		private object[] extraSharedProps = null;
		/// <summary>
		/// Created on first access through the Events property. HasEvents reports only whether that
		/// creation happened.
		/// </summary>
		private System.ComponentModel.EventHandlerList events = null;

        private string accessibleName;
        private string accessibleDescription;

        // AccessibleRole may need to be set explicitly (e.g. to a button role) for
        // specific tools such as the color picker.
        private AccessibleRole accessibleRole = AccessibleRole.Default;

        private string statusText = string.Empty;
        private string toolTipTextFormatted = string.Empty;
        private string toolTipTitle = string.Empty;
        private string descriptionOnMenu = string.Empty;
        /// <summary>
        /// Parsed form of descriptionOnMenu. The setter, the deserialization constructor and
        /// InitializeFrom keep it in step with the raw text.
        /// </summary>
        private Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue formattedDescriptionOnMenu = null;

		/// <summary>
		/// Leaves rootTool null. Clone follows this with InternalSetRootTool and InitializeFrom.
		/// </summary>
		internal SharedProps() { }

		// Deserialization constructor: initializes the members to their defaults and
		// then reads the serialized values.
		//
		private SharedProps( SerializationInfo info, StreamingContext context)
			: base( info, context)
		{
			// Every field is first set to its default, so an entry missing from the stream leaves
			// that default in place.
			this.rootTool = null;
			this.toolInstances = null;
			this.category = string.Empty;
			this.customizerDescription = string.Empty;
			this.customizerCaption = string.Empty;
			this.toolTipText = string.Empty;
			this.shortcutString = string.Empty;

			this.mergeOrder = 0;
			this.priority = 0;

			this.allowMultipleInstances = true;
			this.allowMultipleInstancesInitialized = false;
			this.enabled = true;
			this.spring = false;
			this.visible = true;
			this.isShortcutCustomized = false;
			this.showInCustomizer = true;
			this.showInCustomizerInitialized = false;

			this.customizedShortcut = Shortcut.None;
			this.shortcut = Shortcut.None;

			this.mergeType = MenuMergeType.Default;
            this.extraSharedProps = null;
            this.events = null;
            this.accessibleRole = AccessibleRole.Default;

            this.shortcutStringValue = Shortcut.None;

            this.statusText = string.Empty;
            this.toolTipTextFormatted = string.Empty;
            this.toolTipTitle = string.Empty;
            this.descriptionOnMenu = string.Empty;
            this.formattedDescriptionOnMenu = null;

			// Entries are matched by name, so their order in the stream does not matter. Names the
			// switch does not list fall through without effect.
			foreach ( SerializationEntry entry in info)
			{
				switch ( entry.Name)
				{
					case "AccessibleDescription":
						this.accessibleDescription = (string)Utils.DeserializeProperty( entry, typeof( string ), this.accessibleDescription );
						break;
					case "AccessibleName":
						this.accessibleName = (string)Utils.DeserializeProperty( entry, typeof( string ), this.accessibleName );
						break;
					case "AccessibleRole":
						// Read back directly into the field, so the Enum.IsDefined check and
						// VerifyCanBeModified call made by the AccessibleRole setter do not run
						// here.
						this.accessibleRole = (AccessibleRole)Utils.DeserializeProperty( entry, typeof( AccessibleRole ), this.accessibleRole );
						break;
					case "AllowMultipleInstances":
						this.allowMultipleInstances = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.allowMultipleInstances );
						// The presence of the entry marks the value as explicit, so a later
						// InternalSetRootTool keeps it instead of applying the root tool default.
						this.allowMultipleInstancesInitialized = true;
						break;
					case "Category":
						this.category = (string)Utils.DeserializeProperty( entry, typeof( string ), this.category );
						break;
					case "CustomizedShortcut":
						this.customizedShortcut = (Shortcut)Utils.DeserializeProperty( entry, typeof( Shortcut ), this.customizedShortcut );
						break;
					case "CustomizerCaption":
						this.customizerCaption = (string)Utils.DeserializeProperty( entry, typeof( string ), this.customizerCaption );
						break;
					case "CustomizerDescription":
						this.customizerDescription = (string)Utils.DeserializeProperty( entry, typeof( string ), this.customizerDescription );
						break;
					case "Enabled":
						this.enabled = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.enabled );
						break;
					case "IsShortcutCustomized":
						this.isShortcutCustomized = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.isShortcutCustomized );
						break;
					case "MergeOrder":
						this.mergeOrder = (int)Utils.DeserializeProperty( entry, typeof( int ), this.mergeOrder );
						break;
					case "MergeType":
						this.mergeType = (MenuMergeType)Utils.DeserializeProperty( entry, typeof( MenuMergeType ), this.mergeType );
						break;
					case "Shortcut":
						// Assigned to the field rather than through the setter, so a
						// CustomizedShortcut read earlier or later in the loop is not cleared by
						// the Shortcut setter's call to ResetCustomizedShortcut.
						this.shortcut = (Shortcut)Utils.DeserializeProperty( entry, typeof( Shortcut ), this.shortcut );
						break;
					case "ShowInCustomizer":
						this.showInCustomizer = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showInCustomizer );
						// As with AllowMultipleInstances, a stored value is marked explicit so the
						// root tool default will not replace it.
						this.showInCustomizerInitialized = true;
						break;
					case "Spring":
						this.spring = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.spring );
						break;
					case "ToolTipText":
						this.toolTipText = (string)Utils.DeserializeProperty( entry, typeof( string ), this.toolTipText );
						break;
                    case "ToolTipTextFormatted":
                        this.toolTipTextFormatted = (string)Utils.DeserializeProperty(entry, typeof(string), this.toolTipTextFormatted);
                        break;
                    case "ToolTipTitle":
                        this.toolTipTitle = (string)Utils.DeserializeProperty(entry, typeof(string), this.toolTipTitle);
                        break;
					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.visible );
						break;
                    case "StatusText":
                        this.statusText = (string)Utils.DeserializeProperty(entry, typeof(string), this.statusText);
                        break;
                    case "DescriptionOnMenu":
                        this.descriptionOnMenu = (string)Utils.DeserializeProperty(entry, typeof(string), this.descriptionOnMenu);
                        // The stream stores only the raw text, so the parsed form is rebuilt here
                        // from it.
                        this.formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText(this.descriptionOnMenu, false);
                        break;
				} // switch
			} // foreach
		}

        // Populates the object being serialized
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base values are written first. Each property below is written only when its
            // ShouldSerialize method reports a non-default value, under the name the
            // deserialization constructor looks for.
            base.GetObjectData(info, context);

            if (this.ShouldSerializeAccessibleDescription())
                Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);

            if (this.ShouldSerializeAccessibleName())
                Utils.SerializeProperty(info, "AccessibleName", this.accessibleName);

            if (this.ShouldSerializeAccessibleRole())
                Utils.SerializeProperty(info, "AccessibleRole", this.accessibleRole);

            if (this.ShouldSerializeAllowMultipleInstances())
                Utils.SerializeProperty(info, "AllowMultipleInstances", this.allowMultipleInstances);

            if (this.ShouldSerializeCategory())
                Utils.SerializeProperty(info, "Category", this.category);

            if (this.ShouldSerializeCustomizerCaption())
                Utils.SerializeProperty(info, "CustomizerCaption", this.customizerCaption);

            if (this.ShouldSerializeCustomizerDescription())
                Utils.SerializeProperty(info, "CustomizerDescription", this.customizerDescription);

            if (this.ShouldSerializeEnabled())
                Utils.SerializeProperty(info, "Enabled", this.enabled);

            if (this.ShouldSerializeMergeOrder())
                Utils.SerializeProperty(info, "MergeOrder", this.mergeOrder);

            if (this.ShouldSerializeMergeType())
                Utils.SerializeProperty(info, "MergeType", this.mergeType);

            if (this.ShouldSerializeShortcut())
                Utils.SerializeProperty(info, "Shortcut", this.shortcut);

            if (this.ShouldSerializeShowInCustomizer())
                Utils.SerializeProperty(info, "ShowInCustomizer", this.showInCustomizer);

            if (this.ShouldSerializeSpring())
                Utils.SerializeProperty(info, "Spring", this.spring);

            if (this.ShouldSerializeToolTipText())
                Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);

            if (this.ShouldSerializeToolTipTextFormatted())
                Utils.SerializeProperty(info, "ToolTipTextFormatted", this.toolTipTextFormatted);

            if (this.ShouldSerializeToolTipTitle())
                Utils.SerializeProperty(info, "ToolTipTitle", this.toolTipTitle);

            if (this.ShouldSerializeVisible())
                Utils.SerializeProperty(info, "Visible", this.visible);

            // Always serialize the isShortcutCustomized and customizedShortcut values
            // because we need to serialize/deserialize this value regardless of what
            // the value is.
            Utils.SerializeProperty(info, "CustomizedShortcut", this.customizedShortcut);
            Utils.SerializeProperty(info, "IsShortcutCustomized", this.isShortcutCustomized);

            if (this.ShouldSerializeStatusText())
                Utils.SerializeProperty(info, "StatusText", this.statusText);

            if (this.ShouldSerializeDescriptionOnMenu())
                Utils.SerializeProperty(info, "DescriptionOnMenu", this.descriptionOnMenu);
        }

        protected internal override void Initialize(ToolBase tool)
		{
			// The root is stored before base.Initialize, so the Tool override, which returns
			// rootTool, already gives this tool if the base reads it. Unlike InternalSetRootTool,
			// this path does not apply the root tool's defaults.
			this.rootTool = tool;

			base.Initialize( tool );
		}

        #region AccessibleDescription

        /// <summary>
        /// Returns or sets the AccessibleDescription text associated with the tool if applicable.
        /// </summary>
        [LocalizedCategory("LC_Accessibility")]
        [LocalizedDescription("LD_SharedProps_P_AccessibleDescription")]
        public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
				// An unchanged value returns before VerifyCanBeModified, so reassigning the
				// current value neither throws nor raises a notification. The other setters here
				// follow the same pattern.
				if ( value != this.accessibleDescription )
				{
					this.VerifyCanBeModified();
					this.accessibleDescription = value;
					this.NotifyPropChange(PropertyIds.AccessibleName);
				}
			}
		}

		/// <summary>
		/// Determines whether objects should serialize AccessibleDescription
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeAccessibleDescription()
		{
			// Null and empty both count as unset, so after ResetAccessibleDescription assigns null
			// there is nothing to serialize.
			return this.accessibleDescription != null 
				&& this.accessibleDescription.Length > 0;
		}

		/// <summary>
		/// Resets AccessibleDescription
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAccessibleDescription()
		{
			// Goes through the property setter, so VerifyCanBeModified and the change notification
			// run whenever the current text is not already null.
			this.AccessibleDescription = null;
		}

        #endregion //AccessibleDescription

        #region AccessibleName

        /// <summary>
		/// Returns or sets the AccessibleName text associated with the tool if applicable.
		/// </summary>
        [LocalizedDescription("LD_SharedProps_P_AccessibleName")]
        [LocalizedCategory("LC_Accessibility")]
        public string AccessibleName
        {
            get
            {
                return this.accessibleName;
            }
            set
            {
                if (value != this.accessibleName)
                {
                    this.VerifyCanBeModified();
                    this.accessibleName = value;
                    this.NotifyPropChange(PropertyIds.AccessibleName);
                }
            }
        }

        /// <summary>
        /// Determines whether objects should serialize AccessibleName
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleName()
        {
            // Same rule as AccessibleDescription: null and empty are both treated as unset.
            return this.accessibleName != null
                && this.accessibleName.Length > 0;
        }

        /// <summary>
        /// Resets AccessibleName
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleName()
        {
            this.AccessibleName = null;
        }

        #endregion //AccessibleName

        #region AccessibleRole
        
        /// <summary>
        /// Returns or sets the AccessibleRole associated with the tool if applicable.
        /// </summary>
        [LocalizedDescription("LD_SharedProps_P_AccessibleRole")]
        [LocalizedCategory("LC_Accessibility")]
        public AccessibleRole AccessibleRole
        {
            get
            {
                return this.accessibleRole;
            }
            set
            {
                if (value != this.accessibleRole)
                {
                    this.VerifyCanBeModified();
                    
                    // validate the enum value
                    if (!Enum.IsDefined(typeof(AccessibleRole), value))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_122"));

                    this.accessibleRole = value;
                    this.NotifyPropChange(PropertyIds.AccessibleName);
                }
            }
        }

        /// <summary>
        /// Determines whether objects should serialize AccessibleRole
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleRole()
        {
            // AccessibleRole.Default is both the initial value and the reset value, so only other
            // roles are persisted.
            return this.accessibleRole != AccessibleRole.Default;
        }

        /// <summary>
        /// Resets AccessibleRole
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleRole()
        {
            this.AccessibleRole = AccessibleRole.Default;
        }

        #endregion //AccessibleRole

        #region AllowMultipleInstances

        /// <summary>
        /// Returns or sets a value that determines whether a tool can be added to multiple collections of tools.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_SharedProps_P_AllowMultipleInstances")]
        public bool AllowMultipleInstances
        {
            get
            {
                return this.allowMultipleInstances;
            }
            set
            {
                if (value != this.allowMultipleInstances)
                {
                    this.VerifyCanBeModified();

                    // A TaskPaneTool root rejects any change in either direction with
                    // NotSupportedException. Reassigning its current value returns before this
                    // check.
                    if (this.Tool is TaskPaneTool)
                        throw new NotSupportedException(SR.GetString("LE_V2_Exception_124"));

                    this.allowMultipleInstances = value;

                    // Marks the value as explicit so InternalSetRootTool will not overwrite it
                    // with the root tool's default.
                    this.allowMultipleInstancesInitialized = true;


                    // Turning the option off prunes existing instances, passing true so the first
                    // qualifying instance survives. Turning it on removes nothing.
                    if (!this.allowMultipleInstances)
                        this.RemoveToolInstancesHelper(true);

                    this.NotifyPropChange(PropertyIds.AllowMultipleInstances);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAllowMultipleInstances()
        {
            // With no root tool there is no default to compare against, so nothing is persisted.
            // Otherwise only a value that differs from the root tool's
            // DefaultAllowMultipleInstances is written.
            return this.rootTool != null && this.allowMultipleInstances != this.rootTool.DefaultAllowMultipleInstances;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowMultipleInstances()
        {
            // With a root tool, the reset goes through the setter, so a default of false also
            // prunes instances. Without a root tool, the field is written directly, which skips
            // VerifyCanBeModified and the notification.
            if (this.rootTool != null)
                this.AllowMultipleInstances = this.rootTool.DefaultAllowMultipleInstances;
            else
                this.allowMultipleInstances = true;

            // Cleared after the setter, which sets the flag to true when the value changes. The
            // reverse order would leave the reset value marked as explicit.
            this.allowMultipleInstancesInitialized = false;
        }

        #endregion AllowMultipleInstances

        #region Category

        /// <summary>
        /// Returns or sets an arbitrary string that groups a tool with other tools.
        /// </summary>
		[ LocalizableAttribute(true) ]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_SharedProps_P_Category")]
		[TypeConverter( typeof( Infragistics.Win.UltraWinToolbars.SharedProps.CategoryTypeConverter ) )]
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                if (this.category != value)
                {
                    this.VerifyCanBeModified();

                    this.category = value;
                    this.NotifyPropChange(PropertyIds.Category);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCategory()
        {
            // IsNullOrEmpty is used, so null and empty categories are both left out of
            // serialization.
            return !ToolbarsManagerUtilities.IsNullOrEmpty( this.category );
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCategory()
        {
            this.Category = string.Empty;
        }

		#region CategoryTypeConverter

		// Offers the categories of the existing tools as standard values
		//
		internal class CategoryTypeConverter : StringConverter
		{
			#region CategoryTypeConverter Constructor

			/// <summary>
			/// Initializes a new <see cref="CategoryTypeConverter"/>
			/// </summary>
			public CategoryTypeConverter() : base()
			{
			}

			#endregion // CategoryTypeConverter Constructor

			#region GetStandardValuesSupported

			/// <summary>
			/// Returns a Boolean value indication whether the standard type values dropdown is supported.
			/// </summary>
			/// <param name="context">The context for the type descirptor.</param>
			/// <returns>A boolean of True or False to indicate whether the type editor dropdown is supported.</returns>
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Returning true lets a property grid offer the list built by GetStandardValues.
				// StringConverter leaves the values non-exclusive, so other text can still be
				// typed.
				return true;
			}

			#endregion //GetStandardValuesSupported	

			#region GetStandardValues

			/// <summary>
			/// Gets the list of the categories used by the tools of the toolbars manager.
			/// </summary>
			/// <param name="context">The context for the type descirptor.</param>
			/// <returns>An <b>System.ComponentModel.TypeConverter.StandardValuesCollection</b> object which contains the sorted category names.</returns>
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Standard values come from the tools of the edited SharedProps' toolbars manager.
				// With no context, an instance of another type, or no manager, the base
				// StringConverter result is returned.
				if ( context != null && context.Instance is SharedProps )
				{
					UltraToolbarsManager toolbarsManager = ((SharedProps)context.Instance).ToolbarsManager;

					if ( toolbarsManager != null )
					{
						ArrayList categoryList = new ArrayList();

						foreach ( ToolBase tool in toolbarsManager.Tools )
						{
							// ArrayList.Contains compares with Equals, so duplicates are dropped
							// case-sensitively: categories "File" and "file" would both be listed.
							string cat = tool.CategoryResolved;
							if ( !categoryList.Contains( cat ) )
								categoryList.Add( cat );
						}

						// Sorting is case-insensitive, even though duplicate removal above is not.
						categoryList.Sort( new System.Collections.CaseInsensitiveComparer() );

						StandardValuesCollection list = new StandardValuesCollection( categoryList );

						return list;
					}
				}

				return base.GetStandardValues(context);
			}

			#endregion //GetStandardValues	
		}

		#endregion //CategoryTypeConverter
		#endregion

		#region CustomizerDescription

		/// <summary>
        /// Returns or sets an arbitrary string associated with items in the Customizer dialog's toolslistbox
        /// </summary>
		[ LocalizableAttribute(true) ]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_SharedProps_P_CustomizerDescription")]
        public string CustomizerDescription
        {
            get
            {
                return this.customizerDescription;
            }
            set
            {
                if (this.customizerDescription != value)
                {
                    this.VerifyCanBeModified();
                    this.customizerDescription = value;
                    this.NotifyPropChange(PropertyIds.CustomizerDescription);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCustomizerDescription()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty( this.customizerDescription );
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCustomizerDescription()
        {
            this.CustomizerDescription = string.Empty;
        }

        #endregion //CustomizerDescription

        #region CustomizerCaption

        /// <summary>
		/// Returns or sets the caption used for the tool during customization.
		/// </summary>
		[ LocalizableAttribute(true) ]
        [LocalizedDescription("LD_SharedProps_P_CustomizerCaption")]
        [LocalizedCategory("LC_Data")]
        public string CustomizerCaption
        {
            get
            {
                return this.customizerCaption;
            }
            set
            {
                if (this.customizerCaption != value)
                {
                    this.VerifyCanBeModified();

                    this.customizerCaption = value;
                    this.NotifyPropChange(PropertyIds.CustomizerCaption);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCustomizerCaption()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty( this.customizerCaption );
        }

        /// <summary>
        /// Resets the <see cref="CustomizerCaption"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCustomizerCaption()
        {
            this.CustomizerCaption = string.Empty;
        }

        #endregion //CustomizerCaption

		#region DescriptionOnMenu

		/// <summary>
		/// Returns or sets a string to be displayed on a menu tool instead of the <see cref="ToolPropsBase.Caption"/>
		/// </summary>
		[ LocalizableAttribute( true ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		[ LocalizedDescription( "LD_SharedProps_P_DescriptionOnMenu" ) ]
		[ EditorAttribute( "Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public string DescriptionOnMenu
		{
			get
			{
				return this.descriptionOnMenu;
			}
			set
			{
				if ( this.descriptionOnMenu != value )
				{
					this.VerifyCanBeModified();
					// The parsed value is computed from the new text and stored beside it, so
					// FormattedDescriptionOnMenu matches DescriptionOnMenu after each change.
					this.formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText(value, true);
					this.descriptionOnMenu = value;
					base.NotifyPropChange( PropertyIds.DescriptionOnMenu );
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="DescriptionOnMenu"/> proeprty should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeDescriptionOnMenu()
		{
			return !ToolbarsManagerUtilities.IsNullOrEmpty( this.DescriptionOnMenu );
		}

		/// <summary>
		/// Resets the <see cref="DescriptionOnMenu"/> proeprty to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDescriptionOnMenu()
		{
			this.DescriptionOnMenu = string.Empty;
		}

		#endregion // DescriptionOnMenu

        #region Enabled

		/// <summary>
		/// Returns or sets a value indicating whether the tool is accessible to the user.
		/// </summary>
        [LocalizedDescription("LD_SharedProps_P_Enabled")]
        [LocalizedCategory("LC_Behavior")]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                if (value != this.enabled)
                {
                    this.VerifyCanBeModified();
                    this.enabled = value;
                    this.NotifyPropChange(PropertyIds.Enabled);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnabled()
        {
            bool defaultValue = true;
            // True is the default, so only a disabled tool is persisted.
            return this.enabled != defaultValue;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnabled()
        {
            this.Enabled = true;
        }

        #endregion //Enabled

        #region MergeOrder

		/// <summary>
		/// Returns or sets the preferred (not guaranteed) position of the tool when merged with other tools.
		/// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_SharedProps_P_MergeOrder")]
        public int MergeOrder
        {
            get
            {
                return this.mergeOrder;
            }
            set
            {
                if (value != this.mergeOrder)
                {
                    this.VerifyCanBeModified();
                    this.mergeOrder = value;
                    this.NotifyPropChange(PropertyIds.MergeOrder);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMergeOrder()
        {
            // Zero is the default; any other value, negative ones included, is persisted.
            return this.mergeOrder != 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMergeOrder()
        {
            this.MergeOrder = 0;
        }

        #endregion //MergeOrder

        #region MergeType

		/// <summary>
		/// Returns or sets a value that controls how a tool behaves when it is merged with other tools.
		/// </summary>
		/// <seealso cref="MenuMergeType"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_SharedProps_P_MergeType")]
        public MenuMergeType MergeType
        {
            get
            {
                return this.mergeType;
            }
            set
            {
                if (value != this.mergeType)
                {
                    this.VerifyCanBeModified();

                    // Values that are not defined in MenuMergeType are rejected before the
                    // tool-type check below.
                    if (!Enum.IsDefined(typeof(MenuMergeType), value))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_46"));

                    // MergeItems is accepted only when the underlying tool is a PopupMenuTool.
                    // When Tool or its UnderlyingTool is null, the check is skipped and the value
                    // is stored.
                    if (value == MenuMergeType.MergeItems && this.Tool != null && this.Tool.UnderlyingTool != null && !(this.Tool.UnderlyingTool is PopupMenuTool))
                        throw new InvalidEnumArgumentException("Invalid value for MergeType!  Only PopupMenuTools can have a MergeType of 'MergeItems'.");

                    this.mergeType = value;
                    this.NotifyPropChange(PropertyIds.MergeType);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMergeType()
        {
            return this.mergeType != MenuMergeType.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMergeType()
        {
            this.MergeType = MenuMergeType.Default;
        }

        #endregion //MergeType

        #region Priority

		/// <summary>
		/// Returns or sets the relative importance of a tool.
		/// </summary>
        [LocalizedDescription("LD_SharedProps_P_Priority")]
        [LocalizedCategory("LC_Behavior")]
        public int Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                if (value != this.priority)
                {
                    this.VerifyCanBeModified();
                    this.priority = value;
                    this.NotifyPropChange(PropertyIds.Priority);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializePriority()
        {
            // Only positive values count as non-default here. For example, a priority of -1
            // returns false, while 2 returns true.
            return this.priority > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPriority()
        {
            this.Priority = 0;
        }

        #endregion //Priority

        #region RootTool

		/// <summary>
		/// Returns the root tool in the collection of tools sharing this SharedProps object.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolBase RootTool
        {
            get
            {
                return this.rootTool;
            }
        }

        #endregion // RootTool

        #region Shortcut

        /// <summary>
		/// Returns or sets the shortcut key associated with the tool.
		/// </summary>
        [LocalizedDescription("LD_SharedProps_P_Shortcut")]
        [LocalizedCategory("LC_Behavior")]
        public Shortcut Shortcut
        {
            get
            {
                return this.shortcut;
            }
            set
            {
                // The customized shortcut is cleared before the equality check. Assigning any
                // Shortcut, even the current one, therefore discards a user customization, and
                // that clearing runs without VerifyCanBeModified or a notification.
                this.ResetCustomizedShortcut();

                if (value != this.shortcut)
                {
                    this.VerifyCanBeModified();
                    this.shortcut = value;
                    this.NotifyPropChange(PropertyIds.Shortcut);

                    // Clearing the cached text makes ShortcutString regenerate it on the next
                    // read.
                    this.shortcutString = string.Empty;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShortcut()
        {
            // Checks only the designed shortcut. GetObjectData writes the customized shortcut and
            // its flag separately on every call.
            return this.Shortcut != Shortcut.None;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShortcut()
        {
            this.Shortcut = Shortcut.None;
        }

        #endregion //Shortcut

        #region ShowInCustomizer

		/// <summary>
		/// Returns or sets a value indicating whether a root tool is displayed in the Customizer dialog's commands tab.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_SharedProps_P_ShowInCustomizer")]
        public bool ShowInCustomizer
        {
            get
            {
                return this.showInCustomizer;
            }
            set
            {
                if (value != this.showInCustomizer)
                {
                    this.VerifyCanBeModified();
                    this.showInCustomizer = value;
                    this.showInCustomizerInitialized = true;
                    this.NotifyPropChange(PropertyIds.ShowInCustomizer);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowInCustomizer()
        {
            // Mirrors ShouldSerializeAllowMultipleInstances: nothing is written without a root
            // tool, and otherwise only a difference from DefaultShowInCustomizer is written.
            return this.rootTool != null && this.showInCustomizer != this.rootTool.DefaultShowInCustomizer;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowInCustomizer()
        {
            // Both branches go through the setter, so VerifyCanBeModified runs whenever the value
            // changes. Without a root tool, true is used as the default.
            if (this.rootTool != null)
                this.ShowInCustomizer = this.rootTool.DefaultShowInCustomizer;
            else
                this.ShowInCustomizer = true;

            // Cleared after the setter, which sets the flag when the value changes, so the reset
            // value is treated as a default again.
            this.showInCustomizerInitialized = false;
        }

        #endregion //ShowInCustomizer

        #region Spring

		/// <summary>
		/// Returns or sets a value determining whether a tool will push a subsequent tool to the edge of a toolbar, menu bar or status bar.
		/// </summary>
        [LocalizedDescription("LD_SharedProps_P_Spring")]
        [LocalizedCategory("LC_Behavior")]
        public bool Spring
        {
            get
            {
                return this.spring;
            }
            set
            {
                if (value != this.spring)
                {
                    this.VerifyCanBeModified();
                    this.spring = value;
                    this.NotifyPropChange(PropertyIds.Spring);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSpring()
        {
            this.Spring = false;
        }

        #endregion //Spring

        #region StatusText

        /// <summary>
        /// Returns or sets the text to display in the status area of any <see cref="UltraStatusBar"/> that is attached to the <see cref="UltraToolbarsManager"/> when the mouse is over this tool.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_SharedProps_P_StatusText")]
        public string StatusText
        {
            get
            {
                return this.statusText;
            }
            set
            {
                if (value != this.statusText)
                {
                    this.VerifyCanBeModified();
                    this.statusText = value;
                    this.NotifyPropChange(PropertyIds.StatusText);
                }
            }
        }

        /// <summary>
        /// Determines whether objects should serialize StatusText
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeStatusText()
        {
            return this.statusText != null
                && this.statusText.Length > 0;
        }

        /// <summary>
        /// Resets StatusText
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStatusText()
        {
            // Assigns null rather than empty. ShouldSerializeStatusText treats both as unset.
            this.StatusText = null;
        }

        #endregion //StatusText

        #region ToolInstances

		/// <summary>
		/// Returns the collection of tools sharing these shared props.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolsCollection ToolInstances
        {
            get
            {
                // Created lazily with this object as owner. Through IToolsCollectionOwner, the
                // owner reports the collection as read-only, allows duplicate keys and refuses
                // empty ones.
                if (this.toolInstances == null)
                    this.toolInstances = new ToolsCollection(this);

                return this.toolInstances;
            }
        }

        #endregion ToolInstances

        #region ToolTipText

        /// <summary>
		/// Returns or sets the text that appears when the mouse hovers over the Tool.
		/// </summary>
		/// <remarks>
		/// <para class="body">If you wish to set the text to multiple lines use the following syntax:</para>
        /// <para class="code">VB.NET Example</para>
        /// <para class="body">
        /// <code>UltraToolbarsManager1.Tools("PopupColor").SharedProps.ToolTipText = "Popup Color Picker" &amp; vbCrlf &amp; _
        /// "Click to pop up the Color Picker."</code>
        /// </para>
        /// <para class="code">C# Example</para>
        /// <para class="body">
        /// <code>ultraToolbarsManager1.Tools["PopupColor"].SharedProps.ToolTipText = "Popup Color Picker" + "\r" + "Click to pop up the Color Picker.";</code>
        /// </para>
		/// </remarks>
		[ LocalizableAttribute(true) ]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_SharedProps_P_ToolTipText")]
        public string ToolTipText
        {
            get
            {
                return this.toolTipText;
            }
            set
            {
                if (this.toolTipText != value)
                {
                    this.VerifyCanBeModified();
                    this.toolTipText = value;
                    this.NotifyPropChange(PropertyIds.ToolTipText);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipText()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty( this.toolTipText );
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            this.ToolTipText = string.Empty;
        }

        #endregion //ToolTipText

        #region ToolTipTextFormatted

		/// <summary>
		/// Specifies the formatted tooltip text.
		/// </summary>
		[ LocalizableAttribute( true ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		[ LocalizedDescription( "LD_SharedProps_P_ToolTipTextFormatted" ) ]
		[ EditorAttribute( "Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public string ToolTipTextFormatted
		{
			get
			{
				return this.toolTipTextFormatted;
			}
			set
			{
				if ( this.toolTipTextFormatted != value )
				{
					this.VerifyCanBeModified();
					this.toolTipTextFormatted = value;
					base.NotifyPropChange( PropertyIds.ToolTipTextFormatted );
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="ToolTipTextFormatted"/> property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeToolTipTextFormatted()
		{
			return !ToolbarsManagerUtilities.IsNullOrEmpty( this.ToolTipTextFormatted );
		}

		/// <summary>
		/// Resets the <see cref="ToolTipTextFormatted"/> property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetToolTipTextFormatted()
		{
			this.ToolTipTextFormatted = string.Empty;
		}

		#endregion // ToolTipTextFormatted

		#region ToolTipTitle

		/// <summary>
		/// Returns or sets a value to be shown as a title in the tooltip.
		/// </summary>
		[ LocalizableAttribute(true) ]
		[ LocalizedCategory( "LC_Data" ) ]
		[ LocalizedDescription( "LD_SharedProps_P_ToolTipTitle" ) ]
		public string ToolTipTitle
		{
			get
			{
				return this.toolTipTitle;
			}
			set
			{
				if ( this.toolTipTitle != value )
				{
					this.VerifyCanBeModified();
					this.toolTipTitle = value;
					base.NotifyPropChange( PropertyIds.ToolTipTitle );
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="ToolTipTitle"/> property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeToolTipTitle()
		{
			return !ToolbarsManagerUtilities.IsNullOrEmpty( this.ToolTipTitle );
		}

		/// <summary>
		/// Resets the <see cref="ToolTipTitle"/> property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetToolTipTitle()
		{
			this.ToolTipTitle = string.Empty;
		}

		#endregion // ToolTipTitle

		#region Visible

		/// <summary>
		/// Returns or sets whether the tool will be shown (either on the menu or toolbars)
		/// </summary>
        [LocalizedDescription("LD_SharedProps_P_Visible")]
        [LocalizedCategory("LC_Appearance")]
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                if (value != this.visible)
                {
                    this.VerifyCanBeModified();
                    this.visible = value;
                    this.NotifyPropChange(PropertyIds.Visible);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeVisible()
        {
            bool defaultValue = true;
            return this.visible != defaultValue;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            this.Visible = true;
        }

        #endregion //Visible

        #region CustomizedShortcut

        /// <summary>
        /// Returns or sets the shortcut assigned as a result of the user customizing it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Shortcut CustomizedShortcut
        {
            get 
            {
                return this.customizedShortcut;
            }
            set 
            {
                // Assigning None always passes this check, so a clear is recorded even when the
                // stored value is already None. Every assignment that passes marks the shortcut as
                // customized.
                if ( this.customizedShortcut != value || value == Shortcut.None )
                {
                    this.customizedShortcut = value;
                    this.isShortcutCustomized = true;
                    this.shortcutString = string.Empty;
                    // Dirties all of the manager's elements so they pick up the new shortcut. This
                    // setter makes no VerifyCanBeModified check and raises no property
                    // notification.
                    ToolbarsManager.DirtyAllElements();
                }
            }
        }

        #endregion //CustomizedShortcut

        #region Events

        internal System.ComponentModel.EventHandlerList Events
        {
            get
            {
                if (this.events == null)
                    this.events = new EventHandlerList();

                return this.events;
            }
		}

        // internal method used to quickly determine if any event handlers even exist
        internal bool HasEvents
        {
            // True once Events has been read, even if no handler was ever added. A false result
            // proves there are no handlers; a true result does not prove that any exist.
            get { return this.events != null; }
        }

        #endregion // Events

        #region FormattedDescriptionOnMenu

		internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenu
		{
			get
			{
				return this.formattedDescriptionOnMenu;
			}
		}

		#endregion //FormattedDescriptionOnMenu

        #region Properties [Internal]

		internal int MetricsVersion
		{
			get { return this.metricsVersion; }
		}

		internal bool IsShortcutCustomized
		{
			// Reports whether customizedShortcut holds a user choice. ResetCustomizedShortcut and
			// the Shortcut setter clear it.
			get { return this.isShortcutCustomized; }
		}

		#region ShortcutString

		/// <summary>
		/// Returns the shortcut as a string.
		/// </summary>
		internal string ShortcutString
		{
			get 
			{
				// A returned None shortcut should indicate that the tool is not using a shortcut, so we should
				// not attempt to insert one into the menu.
				Shortcut shortcutToDisplay = this.Tool.ShortcutResolved;
				if (shortcutToDisplay == Shortcut.None)
					return string.Empty;

                // GetLocalizedShortcutString can throw a security exception in partial trust
                // scenarios. Simply catch the exception.
                // 
                try
                {
                    // The cached text is reused only while it is non-empty and was built for the
                    // same shortcut. When the resolved shortcut changes from one key combination
                    // to another, the stored key differs and the text is regenerated and re-keyed.
                    if (ToolbarsManagerUtilities.IsNullOrEmpty(this.shortcutString) || shortcutToDisplay != this.shortcutStringValue)
                    {
                        this.shortcutString = ToolbarsManagerUtilities.GetLocalizedShortcutString(shortcutToDisplay);
                        this.shortcutStringValue = shortcutToDisplay;
                    }
                }
                catch (SecurityException)
                {
                    // On SecurityException the cache is left as it was and an empty string is
                    // returned, so the next read tries again.
                    return string.Empty;
                }

                return this.shortcutString;
			}
		}

		#endregion // ShortcutString

		#endregion // Properties [Internal]

		#region Properties [PrivateOrProtected]

		/// <summary>
		/// Within these props, the base class's Tool resolves to the root tool.
		/// </summary>
		protected internal override ToolBase Tool
		{
			get { return this.rootTool; }
		}

		protected internal override UltraToolbarsManager ToolbarsManager
		{
			// Null while no root tool is set. BumpMetricsVersion and the category converter both
			// check for this.
			get 
			{ 
				if ( this.rootTool != null )
					return this.rootTool.ToolbarsManager;

				return null;
			}
		}

		#endregion // Properties [PrivateOrProtected]

		#region Methods [Public, Protected]

		/// <summary>
		/// Resets the properties to their default values.
		/// </summary>
		public override void Reset()
		{
			// Base values are reset first. Each ResetX then goes through its property setter, so
			// VerifyCanBeModified and notifications apply. ResetShortcut also clears any
			// customized shortcut, and ResetAllowMultipleInstances may prune instances when the
			// root default is false.
			base.Reset();

            this.ResetAccessibleDescription();
            this.ResetAccessibleName();
            this.ResetAccessibleRole();

			this.ResetAllowMultipleInstances();
			this.ResetCategory();
			this.ResetCustomizerDescription();
			this.ResetCustomizerCaption();
			this.ResetEnabled();
			this.ResetMergeOrder();
			this.ResetMergeType();
			this.ResetPriority();
			this.ResetShortcut();
			this.ResetShowInCustomizer();
			this.ResetSpring();
			this.ResetToolTipText();
			this.ResetVisible();

            this.ResetToolTipTextFormatted();
            this.ResetToolTipTitle();
            this.ResetDescriptionOnMenu();
            this.ResetStatusText();
		}

		#endregion // Methods [Public, Protected]

		#region Methods [Internal]

		internal void BumpMetricsVersion()
		{
			// Raises this object's counter, then the manager's tool layout version when a manager
			// is reachable through the root tool.
			this.metricsVersion++;

			if ( this.ToolbarsManager != null )
				this.ToolbarsManager.BumpToolLayoutVersion();
		}

		internal SharedProps Clone( ToolBase rootTool )
		{
			SharedProps sharedProps = new SharedProps();

			// The root is set before copying. InternalSetRootTool may apply the root defaults
			// while the new object's flags are still false, and InitializeFrom then overwrites
			// those values and flags with the source's, so the copy ends with the source's
			// settings.
			sharedProps.InternalSetRootTool( rootTool );

			sharedProps.InitializeFrom( this );

			return sharedProps;
		}

        internal object GetExtraSharedProps(int extraSharedPropsIndex, int totalExtraSharedProps)
        {
            // The array is sized by the first call's totalExtraSharedProps, and later totals are
            // ignored. With a total of 3, indexes 0 to 2 are valid, and index 3 fails the range
            // check because 3 > 3 - 1.
            if (this.extraSharedProps == null)
                this.extraSharedProps = new object[totalExtraSharedProps];
            
            if (extraSharedPropsIndex < 0 || extraSharedPropsIndex > this.extraSharedProps.Length - 1)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_48"));

            // A slot that was never set returns null.
            return this.extraSharedProps[extraSharedPropsIndex];
        }

        internal void InternalSetRootTool( ToolBase rootTool )
		{
			this.rootTool = rootTool;

            // Only apply the root tool's defaults when the values were not explicitly
            // initialized, so that copied values are not overwritten.
            if (this.rootTool != null && this.allowMultipleInstancesInitialized == false)
                this.allowMultipleInstances = this.rootTool.DefaultAllowMultipleInstances;
            // Each default is guarded by its own flag, so one explicit value does not stop the
            // other default from being applied.
            if (this.rootTool != null && this.showInCustomizerInitialized == false)
                this.showInCustomizer = this.rootTool.DefaultShowInCustomizer;
		}

		internal void InitializeFrom( SharedProps sourceProps )
		{
			// Copies fields directly, bypassing the setters, so no VerifyCanBeModified check or
			// notification occurs. rootTool, toolInstances, events, extraSharedProps,
			// metricsVersion and shortcutStringValue are not copied.
			base.InitializeFrom( sourceProps );

			this.category = sourceProps.category;
			this.customizerDescription = sourceProps.customizerDescription;
			this.customizerCaption = sourceProps.customizerCaption;
			this.toolTipText = sourceProps.toolTipText;
			// The cached text is copied but its key is not, so on a fresh clone
			// shortcutStringValue stays None. ShortcutString then rebuilds the text on the first
			// read where the resolved shortcut is not None.
			this.shortcutString = sourceProps.shortcutString;

			this.mergeOrder = sourceProps.mergeOrder;
			this.priority = sourceProps.priority;

			this.allowMultipleInstances = sourceProps.allowMultipleInstances;
			// The flags travel with their values, so a later InternalSetRootTool on this object
			// keeps copied explicit settings.
			this.allowMultipleInstancesInitialized = sourceProps.allowMultipleInstancesInitialized;
			this.enabled = sourceProps.enabled;
			this.spring = sourceProps.spring;
			this.visible = sourceProps.visible;

			this.isShortcutCustomized = sourceProps.isShortcutCustomized;
			this.showInCustomizer = sourceProps.showInCustomizer;
			this.showInCustomizerInitialized = sourceProps.showInCustomizerInitialized;

			this.customizedShortcut = sourceProps.customizedShortcut;
			this.shortcut = sourceProps.shortcut;

			this.mergeType = sourceProps.mergeType;

            this.accessibleName = sourceProps.accessibleName;
            this.accessibleDescription = sourceProps.accessibleDescription;
            this.accessibleRole = sourceProps.accessibleRole;

            this.toolTipTextFormatted = sourceProps.toolTipTextFormatted;
            this.toolTipTitle = sourceProps.toolTipTitle;
            // The raw text and its parsed value are both copied, so FormattedDescriptionOnMenu
            // matches the source.
            this.descriptionOnMenu = sourceProps.descriptionOnMenu;
            this.formattedDescriptionOnMenu = sourceProps.formattedDescriptionOnMenu;

            this.statusText = sourceProps.statusText;
		}

		internal void InitializeShortcutString( string text )
		{
			// Sets the cached text without updating shortcutStringValue. ShortcutString keeps this
			// text only while the resolved shortcut equals that stored key.
			this.shortcutString = text;
		}

		internal void RemoveToolInstancesHelper( bool leaveOneInstance )
		{
			// There is nothing to prune without a root tool or before ToolInstances was ever
			// created.
			if (this.rootTool == null || this.toolInstances == null)
				return;

            // Copy the tools so the collection does not change under us
            object[] instances = this.toolInstances.All;
			
            int toolInstanceCount = 0;

			foreach ( ToolBase instance in instances )
			{
				if ( instance.InstanceProps != null && instance.OwnerIsMenu == true  && instance.OwningMenu.IsRootTool == false )
				{
					int throwAway = instance.OwningMenu.Tools.Count;
				}

                // The tool could be on an Application Menu
                if (instance.InstanceProps != null && instance.OwnerIsApplicationMenuArea == true)
                {
                    int throwAway = instance.OwningApplicationMenuArea.Tools.Count;
                }
			}

			foreach ( ToolBase instance in instances )
			{
				// Root tools and instances without an owner are skipped. An owned instance
				// qualifies when it has no InstanceProps, or when it is neither on a non-root menu
				// nor in a ribbon group that has an underlying group.
				if (instance.IsRootTool == false && instance.OwnerIsNull == false)
				{
					if (instance.InstanceProps == null ||
						( ( instance.OwnerIsMenu == false || instance.OwningMenu.IsRootTool ) &&
						  ( instance.OwnerIsRibbonGroup == false || instance.OwningRibbonGroup.UnderlyingGroup == null ) ) )
					{
						// toolInstanceCount counts qualifying instances, so with leaveOneInstance
						// true the first one is kept and each later one removed. For example,
						// three qualifying instances keep the first and remove two; with false,
						// all three are removed.
						if ( toolInstanceCount > 0 || leaveOneInstance == false )
						{
							// The removal call depends on the owner: a root menu and an
							// application menu area use Remove, while a toolbar or ribbon group
							// uses RemoveHelper with false. An owner of any other kind is counted
							// but not removed.
							if ( instance.OwnerIsMenu && instance.OwningMenu.IsRootTool )
							{
								instance.ParentCollection.Remove( instance );
							}
							else if ( instance.OwnerIsToolbarBase ) 
							{
								instance.ParentCollection.RemoveHelper( instance, false );
							}
							else if ( instance.OwnerIsRibbonGroup )
							{
								instance.ParentCollection.RemoveHelper( instance, false );
							}
                            else if ( instance.OwnerIsApplicationMenuArea )
								instance.ParentCollection.Remove( instance );
						}
						toolInstanceCount++;
                    }
				}
			}
		}

		internal void ResetCustomizedShortcut()
		{
			// Clears the value and the flag directly, with no notification and no reset of the
			// cached text. The Shortcut setter calls this before its equality check.
			this.customizedShortcut = Shortcut.None;
			this.isShortcutCustomized = false;
		}


        internal void SetExtraSharedProps(object extraSharedProps, int extraSharedPropsIndex, int totalExtraSharedProps)
        {
            // Either accessor may allocate the array first, and the size passed by that first call
            // fixes the valid index range for both.
            if (this.extraSharedProps == null)
                this.extraSharedProps = new object[totalExtraSharedProps];

            if (extraSharedPropsIndex < 0 || extraSharedPropsIndex > this.extraSharedProps.Length - 1)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_48"));

            // Replaces whatever the slot held before.
            this.extraSharedProps[extraSharedPropsIndex] = extraSharedProps;
        }

		#endregion // Methods [Internal]

		#region Methods [Protected]

		protected internal override bool ShouldSerialize()
		{
			// True when any of these checks holds. A customized shortcut other than None also
			// counts, although a customized None with only IsShortcutCustomized set does not.
			return base.ShouldSerialize()					||
					this.ShouldSerializeAccessibleDescription()	||
					this.ShouldSerializeAccessibleName()		||
					this.ShouldSerializeAccessibleRole()		||
					this.ShouldSerializeAllowMultipleInstances()||
					this.ShouldSerializeCategory()				||
					this.ShouldSerializeCustomizerDescription() ||
					this.ShouldSerializeCustomizerCaption()		||
					this.ShouldSerializeEnabled()				||
					this.ShouldSerializeMergeOrder()			||
					this.ShouldSerializeMergeType()				||
					this.ShouldSerializePriority()				||
					this.ShouldSerializeShortcut()				||
					this.ShouldSerializeShowInCustomizer()		||
					this.ShouldSerializeSpring()				||
					this.ShouldSerializeToolTipText()			||
					this.ShouldSerializeToolTipTextFormatted()	||
					this.ShouldSerializeToolTipTitle()			||
					this.ShouldSerializeDescriptionOnMenu()		||
					this.ShouldSerializeStatusText()			||
						this.customizedShortcut != Shortcut.None
					||
					this.ShouldSerializeVisible();
		}

		#endregion // Methods [Protected]

		#region Methods [Interface Implementations]

		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			// Duplicate keys are accepted in ToolInstances and empty keys are not. Tools are added
			// as given rather than cloned, and the collection reports itself as read-only.
			return AllowDuplicates.Always;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
		{
			return true;
		}

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get
			{
				// Returns null when there is no root tool, matching the ToolbarsManager override
				// above.
				if ( this.rootTool == null )
					return null;

				return this.rootTool.ToolbarsManager;
			}
		}

		object IToolsCollectionOwner.Object
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// No work is done when a tool is added to or removed from the collection.
		/// </summary>
		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// Any non-null tool may be added.
			return tool != null;
		}

		#endregion // Methods [Interface Implementations]
	}
}
