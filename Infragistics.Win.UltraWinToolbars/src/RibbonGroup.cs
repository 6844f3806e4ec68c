using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.ComponentModel.Design;
using InfragisticsWin = Infragistics.Win;
using InfragisticsWinMisc = Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a group of tools that are displayed on the <see cref="Ribbon"/>. 
	/// </summary>
	/// <remarks>
	/// <para class="body">The <see cref="RibbonGroup"/> class represents visual groups displayed on the <see cref="Ribbon"/>. A <b>RibbonGroup</b> contains one or more <i>tools</i> exposed via the <see cref="Infragistics.Win.UltraWinToolbars.RibbonGroup.Tools"/> collection. The groups are contained within <see cref="RibbonTab"/> instances, each of which are exposed via the <see cref="RibbonTab.Groups"/> collection.</para>
	/// <para class="body">In addition, <b>RibbonGroup</b> instances have a <see cref="RibbonGroup.DialogBoxLauncherKey"/> property, which can be set to a <see cref="ButtonTool"/> that is exposed by the underlying <see cref="UltraToolbarsManager"/>. If the property is set and the tool exists within the <see cref="UltraToolbarsManager.Tools"/> collection, a small button will appear on the bottom right hand corner of the group.</para>
	/// <para class="body">For examples of how to configure a <b>RibbonGroup</b>, see the <see cref="Ribbon"/> and <see cref="RibbonTab"/> topics.</para>
	/// </remarks>
	[Serializable]
	[TypeConverter( typeof( RibbonGroup.RibbonGroupConverter ) )]
	public partial class RibbonGroup : Infragistics.Shared.KeyedSubObjectBase, IToolsCollectionOwner, ISerializable, IDeserializationCallback, IKeyTipProvider, IKeyTipContainer
	{
		#region Private Members

		private string dialogBoxLauncherKey = string.Empty;
		/// <summary>
		/// Starts at int.MaxValue so the first read of DialogBoxLauncherTool differs from the
		/// collection version and always resolves.
		/// </summary>
		private int lastDialogBoxLauncherVersion = int.MaxValue;
		
		/// <summary>
		/// The button tool that is referenced by the dialog box launcher key.
		/// </summary>		
		private ButtonTool dialogBoxLauncherTool = null;

		#region Private members for property Caption

		private const string DefaultCaption = null;
		
		private string caption = DefaultCaption;

		#endregion // Private members for property Caption

		#region Private members for property Settings

		private RibbonGroupSettings settings = null;

		#endregion // Private members for property Settings

		#region Private members for property Tools

		private ToolsCollection tools = null;

		#endregion // Private members for property Tools

		#region Private members for property Visible

		private const bool DefaultVisible = true;
		
		private bool visible = DefaultVisible;

		#endregion // Private members for property Visible

		// Used to implement hot tracking.
		private bool isHotTracked = false;

		private RibbonGroupLayoutItem layout = null;

		#region Private members for property LayoutDirection

		private const RibbonGroupToolLayoutDirection DefaultLayoutDirection = RibbonGroupToolLayoutDirection.Vertical;
		private RibbonGroupToolLayoutDirection layoutDirection = DefaultLayoutDirection;

		#endregion // Private members for property LayoutDirection

		#region Private members for property LargeRibbonButtonTextInfo

		private ToolBase.LargeRibbonButtonTextInfoCache largeRibbonButtonTextInfo = null;

		#endregion // Private members for property LargeRibbonButtonTextInfo

		#region Private members for property PreferredToolSize

		private RibbonToolSize preferredToolSize = RibbonToolSize.Default;

		#endregion // Private members for property PreferredToolSize

		#region Private members for property KeyTip

		private const string DefaultKeyTip = null;

		private string keyTip = DefaultKeyTip;

		#endregion // Private members for property KeyTip

		private RibbonGroupSettingsResolved settingsResolved = null;

		private System.Windows.Forms.AccessibleObject ribbonGroupAccessibilityObject = null;
		private System.Windows.Forms.AccessibleObject ribbonGroupButtonAccessibilityObject = null;
		private System.Windows.Forms.AccessibleObject dialogBoxLauncherAccessibilityObject = null;

		internal RibbonGroupMenuAgent groupMenuAgent = null;

		// Caches the index of the group within its parent collection.
		// 
		private int index = -1;

		private RibbonGroup underlyingGroup = null;
		private PopupRibbonGroupTool owningPopupTool = null;
		private PopupRibbonGroupTool rootPopupGroupTool = null;
		private bool inherited = false;

		private const string DefaultPopupKeyPrefix = "_PopupRibbonGroupTool.key_";

		#region Private members for property LayoutAlignment

		private const RibbonGroupLayoutAlignment DefaultLayoutAlignment = RibbonGroupLayoutAlignment.Default;
		private RibbonGroupLayoutAlignment layoutAlignment = DefaultLayoutAlignment;

		#endregion // Private members for property LayoutAlignment

		#region Private members for property IsMdiMergeGroup

		private bool isMdiMergeGroup = false;
		private RibbonGroup underlyingMdiGroup = null;

		#endregion // Private members for property IsMdiMergeGroup

		private string mergedDialogBoxLauncherKey = null;

		#region Private members for property MergeOrder

		private const int DEFAULT_MERGEORDER = 0;
		private int mergeOrder = DEFAULT_MERGEORDER;
		private RibbonGroupCollection parentCollection = null;

		#endregion // Private members for property MergeOrder

		private RibbonGroup cachedAttachedParentMdiGroup = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor for RibbonGroup instance.
		/// </summary>
		/// <param name="key">This is the key that uniquely identifies the <see cref="RibbonGroup"></see> instance within the Groups collection.</param>
		/// <seealso cref="Key"/>
		/// <seealso cref="RibbonGroupCollection"/>
		public RibbonGroup( string key )
			: this( key, key )
		{

		}

		/// <summary>
		/// Constructor for RibbonGroup instance.
		/// </summary>
		/// <param name="key">This is the key that uniquely identifies the <see cref="RibbonGroup"></see> instance within the Groups collection.</param>
		/// <param name="caption">The caption to display within the RibbonGroup.</param>
		/// <seealso cref="RibbonGroup"/>
		/// <seealso cref="RibbonGroup.Key"/>
		/// <seealso cref="RibbonGroupCollection"/>
		public RibbonGroup( string key, string caption )
			: base( key )
		{
			this.caption = caption;
		}

		internal RibbonGroup( PopupRibbonGroupTool owner, RibbonGroup underlyingGroup )
			: base( null )
		{
			this.owningPopupTool = owner;
			this.underlyingGroup = underlyingGroup;
		}

		#region RibbonGroup( SerializationInfo info, StreamingContext context )

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		/// <seealso cref="ISerializable"/>
		protected RibbonGroup( SerializationInfo info, StreamingContext context ) 
		{

			#region Init Fields

			this.dialogBoxLauncherKey = string.Empty;

			this.lastDialogBoxLauncherVersion = int.MaxValue;

			this.caption = DefaultCaption;

			this.visible = DefaultVisible;

			this.largeRibbonButtonTextInfo = null;

			this.preferredToolSize = RibbonToolSize.Default;

			this.keyTip = DefaultKeyTip;

			this.ribbonGroupAccessibilityObject = null;

			this.ribbonGroupButtonAccessibilityObject = null;

			this.dialogBoxLauncherAccessibilityObject = null;

			this.mergeOrder = DEFAULT_MERGEORDER;

			this.parentCollection = null;

			#endregion // Init Fields

			// Deserialize each property.
			//
			SerializationEntry entry;
			SerializationInfoEnumerator siEnum = info.GetEnumerator( );
			while( siEnum.MoveNext( ) )
			{
				entry = siEnum.Current;
				string name = entry.Name;
				switch ( name )
				{
					#region case Caption

					case "Caption":
						this.caption = (string)Utils.DeserializeProperty( entry, typeof( string ), this.caption );
						break;

					#endregion //Caption

					#region case DialogBoxLauncherKey

					case "DialogBoxLauncherKey":
						this.dialogBoxLauncherKey = (string)Utils.DeserializeProperty( entry, typeof( string ), this.dialogBoxLauncherKey );
						break;

					#endregion //DialogBoxLauncherKey

					#region case Settings

					case "Settings":
						this.settings = (RibbonGroupSettings)Utils.DeserializeProperty( entry, typeof( RibbonGroupSettings ), this.settings );
						break;

					#endregion //Settings

					#region case Tools

					case "Tools":
						this.tools = (ToolsCollection)Utils.DeserializeProperty( entry, typeof( ToolsCollection ), this.tools );
						break;

					#endregion //Tools

					#region case Visible

					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.visible );
						break;

					#endregion //Visible

					#region case LayoutDirection

					case "LayoutDirection":
						this.layoutDirection = (RibbonGroupToolLayoutDirection)Utils.DeserializeProperty( entry, typeof( RibbonGroupToolLayoutDirection ), this.layoutDirection );
						break;

					#endregion //LayoutDirection

					#region case Key

					case "Key":
						this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;

					#endregion //Key

					#region case Tag

					case "Tag":
						this.DeserializeTag( entry );
						break;

					#endregion //Tag

					#region case PreferredToolSize

					case "PreferredToolSize":
						this.preferredToolSize = (RibbonToolSize)Utils.DeserializeProperty( entry, typeof( RibbonToolSize ), this.preferredToolSize );
						break;

					#endregion //PreferredToolSize

					#region case KeyTip

					case "KeyTip":
						this.keyTip = (string)Utils.DeserializeProperty( entry, typeof( string ), this.keyTip );
						break;

					#endregion //KeyTip

					#region case LayoutAlignment

					case "LayoutAlignment":
						this.layoutAlignment = (RibbonGroupLayoutAlignment)Utils.DeserializeProperty(entry, typeof(RibbonGroupLayoutAlignment), this.layoutAlignment);
						break;

					#endregion //LayoutAlignment

					#region case MergeOrder

					case "MergeOrder":
						this.mergeOrder = (int)Utils.DeserializeProperty(entry, typeof(int), this.mergeOrder);
						break;

					#endregion //MergeOrder

					#region case IsMdiMergeGroup

					case "IsMdiMergeGroup":
						this.isMdiMergeGroup = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.isMdiMergeGroup);
						break;

					#endregion // IsMdiMergeGroup
				}
			}
		}

		#endregion //RibbonGroup( SerializationInfo info, StreamingContext context )

		internal RibbonGroup( string key, string caption, bool isMdiMergeGroup )
			: this( key, caption )
		{
			this.isMdiMergeGroup = isMdiMergeGroup;
		} 
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the related <see cref="RibbonGroup"/> from the mdi parent toolbars manager. Returns null if there no mdi parent toolbars manager or there is no mdi group corresponding to this group.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public RibbonGroup AttachedParentMdiGroup
		{
			get
			{
				// Return the cached group if there is one. Otherwise look for the group with
				// the same key in the attached parent tab and cache it.
				//
				if ( null == this.cachedAttachedParentMdiGroup )
				{
					RibbonTab thisTab = this.Tab;
					if ( null == thisTab )
						return null;

					RibbonTab parentTab = thisTab.AttachedParentTab;
					if ( null == parentTab )
						return null;

					string thisKeyLowercaseInterned = this.KeyLowercaseInterned;

					foreach ( RibbonGroup parentGroup in parentTab.Groups )
					{
						if ( parentGroup.KeyLowercaseInterned == thisKeyLowercaseInterned )
						{
							this.cachedAttachedParentMdiGroup = parentGroup;
							break;
						}
					}
				}

				return this.cachedAttachedParentMdiGroup;
			}
		}


		#region DialogBoxLauncherKey

		/// <summary>
		/// Gets or sets the key of the tool on the <see cref="UltraToolbarsManager.Tools"/> collection that represents the button to launch the dialog box.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>DialogBoxLauncherKey</b> can be set to any valid <see cref="ToolBase.Key"/> for a tool currently contained within the <b>ToolbarsManager.Tools</b> collection. The tool being referenced by this property is used to expose the event information that will be used when the tool is clicked.</para>
		/// </remarks>
		[DefaultValue( "" )]
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "LD_RibbonGroup_P_DialogBoxLauncherKey" )]
		[Editor( typeof( DialogBoxLauncherToolUITypeEditor ), typeof( UITypeEditor ) )]
		public string DialogBoxLauncherKey
		{
			get
			{
				// A popup group has an underlying group and keeps no state of its own, so every
				// read and write is forwarded to that group.
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.DialogBoxLauncherKey;

				return this.dialogBoxLauncherKey;
			}
			set
			{
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.DialogBoxLauncherKey = value;
				else
				{
					// Null is stored as an empty string so that comparisons and the
					// ShouldSerialize test see one "no launcher" value.
					if ( null == value )
						value = string.Empty;

					if ( value != this.dialogBoxLauncherKey )
					{
						// The old tool is released before the key changes. The release also forces
						// the next DialogBoxLauncherTool read to resolve the new key.
						this.UnhookDialogBoxLauncherTool();

						this.dialogBoxLauncherKey = value;

						// notify the property change
						this.NotifyPropChange( PropertyIds.DialogBoxLauncherKey );
					}
				}

			}
		}

		#endregion // DialogBoxLauncherKey

		#region Caption

		/// <summary>
		/// Gets or sets the text displayed in the caption area of the ribbon group.
		/// </summary>
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_RibbonGroup_P_Caption" )]
		[DefaultValue( null )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string Caption
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.Caption;

				return this.caption;
			}
			set
			{
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.Caption = value;
				else if ( value != this.caption )
				{
					this.VerifyCanBeModified( );

					this.caption = value;

					// notify the property change
					//
					this.NotifyPropChange( PropertyIds.Caption );
				}
			}
		}

		#endregion // Caption

		/// <summary>
		/// Returns the ui element of the drop down button that is displayed when the group is collapsed.
		/// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
		public UIElement DropDownButtonUIElement
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManager;						

                return null != tm ? tm.GetUIElement( typeof( RibbonGroupButtonUIElement ), this ) : null;
            }
        }

		#region KeyTip

		/// <summary>
		/// When the tool is displayed on a <see cref="Ribbon"/>, specifies the shortcut key to use as a mnemonic.
		/// </summary>
        [LocalizedCategory( "LC_Data" )]
        [LocalizedDescription( "LD_RibbonGroup_P_KeyTip" )]
        [DefaultValue( null )]
		public string KeyTip
        {
            get
            {
				// Unlike the other properties, the getter reads the local field even when there is
				// an underlying group, while the setter writes through to that group.
				return this.keyTip;
            }
            set
            {
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.KeyTip = value;
				else
				{
					// The key tip is validated, and may be adjusted through the ref parameter,
					// before it is compared with the stored value.
					ToolbarsManagerUtilities.ValidateKeyTip( ref value );

					if ( value != this.keyTip )
					{
						this.VerifyCanBeModified();

						this.keyTip = value;

						this.NotifyPropChange( PropertyIds.KeyTip );
					}
				}
            }
        }

		#endregion // KeyTip

		#region LayoutDirection

		/// <summary>
		/// Gets or sets the direction that tools will be laid out visually on the ribbon group.
		/// </summary>
		/// <remarks>
		/// <para class="body">Tools can be laid out either horizontally or vertically. The default is vertically.</para>
		/// <para class="body">The <see cref="RibbonGroup"/> also exposes the <see cref="PreferredToolSize"/> and the <see cref="LayoutAlignment"/> property.</para>
		/// </remarks>
		[ DefaultValue( DefaultLayoutDirection ) ]
		[ LocalizedDescription( "LD_RibbonGroup_P_LayoutDirection" ) ]
		[ LocalizedCategory( "LC_Layout" ) ]
		public RibbonGroupToolLayoutDirection LayoutDirection
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.LayoutDirection;

				return this.layoutDirection;
			}
			set
			{
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.LayoutDirection = value;
				else if ( value != this.layoutDirection )
				{
					this.VerifyCanBeModified( );

					// This second test repeats the enclosing one and is always true here; the
					// layout is invalidated before listeners are notified.
					if ( this.layoutDirection != value )
					{
						this.layoutDirection = value;

						this.InvalidateLayoutItems( );
					}

					this.NotifyPropChange( PropertyIds.LayoutDirection );
				}
			}
		}

		#endregion // LayoutDirection

		#region LayoutAlignment

		/// <summary>
		/// Gets or sets the alignment of the group within a <see cref="Ribbon"/> tab when the ribbon is in full mode.
		/// </summary>
		/// <remarks>
		/// <para class="body">The LayoutAlignment property allows you to indicate whether a group should be displayed in relation to the other ribbon groups in the same tab while the ribbon is in Full mode.</para>
		/// </remarks>
		/// <seealso cref="LayoutAlignmentResolved"/>
		/// <seealso cref="RibbonGroupLayoutAlignment"/>     
		/// <seealso cref="PreferredToolSize"/> 
		[ DefaultValue( RibbonGroupLayoutAlignment.Default ) ]
		[ LocalizedDescription( "LD_RibbonGroup_P_LayoutAlignment" ) ]
		[ LocalizedCategory( "LC_Layout" ) ]
		public RibbonGroupLayoutAlignment LayoutAlignment
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.LayoutAlignment;

				return this.layoutAlignment;
			}
			set
			{
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.LayoutAlignment = value;
				else if ( value != this.layoutAlignment )
				{
					this.VerifyCanBeModified( );

					if ( this.layoutAlignment != value )
					{
						this.layoutAlignment = value;

						this.InvalidateLayoutItems( );
					}

					this.NotifyPropChange( PropertyIds.LayoutAlignment );
				}
			}
		}

		/// <summary>
		/// Resolved value of the <see cref="LayoutAlignment"/> property.
		/// </summary>
		/// <seealso cref="LayoutAlignment"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public RibbonGroupLayoutAlignment LayoutAlignmentResolved
		{
			get
			{
				// Default resolves to Near.
				return RibbonGroupLayoutAlignment.Default != this.layoutAlignment 
					? this.layoutAlignment : RibbonGroupLayoutAlignment.Near;
			}
		}

		#endregion // LayoutAlignment

		#region MergeOrder

        /// <summary>
        /// Indicates the order of this <see cref="RibbonGroup"/> when <see cref="Ribbon"/> Mdi child groups are merged.
        /// </summary>
        [ LocalizedCategory( "LC_Behavior" ) ]
        [ LocalizedDescription( "LD_RibbonGroup_P_MergeOrder" ) ]
        [ DefaultValue( 0 ) ]
		public int MergeOrder
        {
            get
            {
				return this.mergeOrder;
            }
            set
            {
				if ( value != this.mergeOrder )
				{
					this.VerifyCanBeModified( );

					this.mergeOrder = value;

					this.NotifyPropChange( PropertyIds.MergeOrder );
				}
            }
        }

		#endregion // MergeOrder

		#region OwningPopupTool

		/// <summary>
		/// Returns the <see cref="PopupRibbonGroupTool"/> that a popup <see cref="RibbonGroup"/> belongs to. This property is null for non-popup ribbon groups.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public PopupRibbonGroupTool OwningPopupTool
		{
			get
			{
				return this.owningPopupTool;
			}
		}
			
		#endregion // OwningPopupTool

		#region ParentCollection

		/// <summary>
		/// Returns <see cref="RibbonGroup"/> collection that the group belongs to.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public RibbonGroupCollection ParentCollection
		{
			get
			{
				return this.parentCollection;
			}
		}

		#endregion // ParentCollection

		#region PreferredToolSize

		/// <summary>
		/// Determines and indicates the preferred rendering size of the tools contained in this <see cref="RibbonGroup"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">Each <see cref="RibbonGroup"/> can override the <see cref="RibbonTab.PreferredToolSize"/> that was set on its owning RibbonTab.</para>
		/// </remarks>
		[ LocalizedCategory( "LC_Layout" ) ]
		[ LocalizedDescription( "LD_RibbonGroup_P_PreferredToolSize" ) ]
		[ DefaultValue( RibbonToolSize.Default ) ]
		public RibbonToolSize PreferredToolSize
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.PreferredToolSize;

				return this.preferredToolSize;
			}
			set
			{
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.PreferredToolSize = value;
				else if ( value != this.preferredToolSize )
				{
					this.VerifyCanBeModified( );

					if ( this.preferredToolSize != value )
					{
						this.preferredToolSize = value;

						this.InvalidateLayoutItems( );
					}

					this.NotifyPropChange( PropertyIds.PreferredToolSize );
				}
			}
		}

		#endregion // PreferredToolSize

		#region Ribbon

		/// <summary>
		/// Returns a reference to the <see cref="Ribbon"/> object that the <see cref="RibbonGroup"/> belongs to. If not assigned to a tab, the property is null(Nothing in Visual Basic).
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public Ribbon Ribbon
		{
			get
			{
				if ( null != this.owningPopupTool )
				{
					UltraToolbarsManager tm = this.owningPopupTool.ToolbarsManagerInControl;
					if ( null != tm )
						return tm.Ribbon;
				}

				RibbonTab tab = this.Tab;
				if ( null != tab )
					return tab.Ribbon;

				return null;
			}
		}

		#endregion // Ribbon

		#region Settings

		/// <summary>
		/// Contains the appearance settings for the RibbonGroup.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>Settings</b> property of the <see cref="RibbonGroup"/> exposes an instance of the <see cref="RibbonGroupSettings"/> class.</para>
		/// </remarks>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_RibbonGroup_P_Settings" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public RibbonGroupSettings Settings
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.Settings;

				if ( null == this.settings )
				{
					this.settings = new RibbonGroupSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				        
				return this.settings;
			}
		}

		#endregion // Settings

		#region HasSettings

		/// <summary>
		/// Gets a value indicating if a <see cref="RibbonGroupSettings"/> exists but does not create one as opposed to the <see cref="RibbonGroup.Settings"/> property.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasSettings
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return false;

				return this.settings != null;
			}
		}

		#region ShouldSerializeSettings

		/// <summary>
		/// Returns true if a RibbonGroupSettings exists and has been modified.
		/// </summary>
		/// <returns>True if a RibbonGroupSettings exists and has been modified.</returns>
		public bool ShouldSerializeSettings()
		{
			if ( null != this.UnderlyingGroup )
				return false;

			return null != this.settings && this.settings.ShouldSerialize();
		}

		#endregion //ShouldSerializeSettings

		#region ResetSettings

		/// <summary>
		/// Resets the appearances used by the ribbon group.
		/// </summary>
		public void ResetSettings()
		{
			if ( null != this.UnderlyingGroup )
				this.UnderlyingGroup.ResetSettings( );
			else if ( null != this.settings )
				this.settings.Reset();
		}

		#endregion //ResetSettings

		#region SettingsResolved

		/// <summary>
		/// Returns a <see cref="RibbonGroupSettingsResolved"/> object which represents the applicable appearance for the ribbon group.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public RibbonGroupSettingsResolved SettingsResolved
		{
			get
			{
				if( this.settingsResolved == null )
				{	
					this.settingsResolved = new RibbonGroupSettingsResolved( this );
				}
				return this.settingsResolved;
			} 
		}

		#endregion //SettingsResolved

		#endregion // Settings

		#region Tab

		/// <summary>
		/// Returns a reference to the <see cref="RibbonTab"/> object that the <see cref="RibbonGroup"/> belongs to. If not assigned to a <b>RibbonTab</b>, the property is null(Nothing in Visual Basic).
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public RibbonTab Tab
		{
			get
			{
				// If there is an underlying group then delegate to it.
				//
				if ( null != this.underlyingGroup )
					return this.underlyingGroup.Tab;

				if (this.parentCollection != null)
					return this.parentCollection.Tab;

				return null;
			}
		}

		#endregion //Tab

		#region Tools

		/// <summary>
		/// Returns the collection of tools that can be displayed on the <see cref="RibbonGroup"/>.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> If this collection is empty, the ribbon group will not be rendered on the ribbon.</para>
		/// </remarks>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_RibbonGroup_P_Tools" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public ToolsCollection Tools
		{
			get
			{
				if ( this.tools == null )
				{
					this.tools = new ToolsCollection( this );   

					this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.tools;
			}
		}

		internal bool HasTools
		{
			get
			{
				return null != this.tools && this.tools.Count > 0;
			}
		}

		/// <summary>
		/// Returns true if the <b>Tools</b> collection contains any tools.
		/// </summary>
		/// <returns>True if the <b>Tools</b> collection contains any tools.</returns>
		public bool ShouldSerializeTools()
		{
			return null != this.tools && this.tools.Count > 0;
		}

		/// <summary>
		/// Resets the <b>Tools</b> property.
		/// </summary>
		public void ResetTools()
		{
			if( null != this.tools )
				this.tools.Clear();
		}

		#endregion // Tools

		#region UIElement

		/// <summary>
		/// Returns a reference to the <see cref="Infragistics.Win.UIElement"/> of a ribbon group.
		/// </summary>
		/// <seealso cref="Infragistics.Win.UIElement"/>
		/// <seealso cref="RibbonGroup"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public UIElement UIElement
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManager;						

                return null != tm ? tm.GetUIElement( typeof( RibbonGroupUIElement ), this ) : null;
            }
        }

		#endregion // UIElement

		#region UnderlyingGroup

		/// <summary>
		/// Returns the <see cref="RibbonGroup"/> that this group delegates its properties to, or null if there is none.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonGroup UnderlyingGroup
		{
			get 
			{
				return this.underlyingGroup; 
			}
		}

		#endregion // UnderlyingGroup

		#region UnderlyingMdiGroup

		/// <summary>
		/// Contains the mdi group from the parent mdi manager that is shared with this group.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RibbonGroup UnderlyingMdiGroup
		{
			get
			{
				// If there's an underlying group then delegate to it.
				// 
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.UnderlyingMdiGroup;

				return this.underlyingMdiGroup; 
			}
		}

		#endregion // UnderlyingMdiGroup

		#region Visible

		/// <summary>
		/// Controls the visibility of a <see cref="RibbonGroup"/>.
		/// </summary>
		/// <seealso cref="RibbonGroup.Tools"/>
		/// <seealso cref="ButtonTool.Visible"/>
		[DefaultValue(DefaultVisible)]
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription( "LD_RibbonGroup_P_Visible" ) ]
		public bool Visible
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.Visible;

                return this.visible;
			}
			set
			{
				if ( null != this.UnderlyingGroup )
					this.UnderlyingGroup.Visible = value;
				else if ( value != this.visible )
				{
					this.VerifyCanBeModified( );

					// Invalidate the layout so the element positions get recalculated.
					// 
					this.visible = value;
					this.InvalidateLayout();
					if ( !value )
						this.HideContainedControls();

					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}

		#endregion // Visible

		#region DialogBoxLauncherTool

		internal ButtonTool DialogBoxLauncherTool
		{
			get
			{
				if ( null != this.UnderlyingGroup )
					return this.UnderlyingGroup.DialogBoxLauncherTool;

				
				if ( null != this.Ribbon )
				{
					string key = this.DialogBoxLauncherKeyResolved;
                    // The resolved key is looked up in the merged tools only when it came from a
                    // merged child group; otherwise the manager's own Tools collection is
                    // searched.
                    ToolsCollectionBase toolsColl = key == this.mergedDialogBoxLauncherKey ? this.Ribbon.ToolbarsManager.MergedTools : this.Ribbon.ToolbarsManager.Tools;
					// The lookup is repeated only when the collection's version has moved since
					// the last resolve; UnhookDialogBoxLauncherTool sets the cached version to
					// int.MinValue so the next read always resolves again.
					if ( this.lastDialogBoxLauncherVersion != toolsColl.Version )
					{
						if ( null == this.dialogBoxLauncherTool || key != this.dialogBoxLauncherTool.Key || 
							this.dialogBoxLauncherTool.ToolbarsManager != this.Ribbon.ToolbarsManager )
						{
							int index = toolsColl.IndexOf( key );
							if ( index >= 0 )
							{
								this.UnhookDialogBoxLauncherTool();

								ToolBase tool = ( toolsColl )[index];
								// The underlying tool is preferred, so a tool instance that wraps
								// a shared button resolves to that shared ButtonTool.
								this.dialogBoxLauncherTool = tool.UnderlyingTool as ButtonTool;
								if ( null == this.dialogBoxLauncherTool )
									this.dialogBoxLauncherTool = tool as ButtonTool;

								// A launcher tool hidden by an mdi merge in the root collection is
								// dropped, and the getter recurses so the key is looked up again
								// in the merged tools. The recursion ends because the recorded
								// merged key then selects MergedTools, which is not the
								// RootToolsCollection.
								if ( toolsColl is RootToolsCollection && null != this.dialogBoxLauncherTool 
									&& this.dialogBoxLauncherTool.IsHiddenByMdiMerge )
								{
									this.dialogBoxLauncherTool = null;

									// Keep track of the key we resolved to so that the tool gets
									// resolved from the merged tools instead.
									// 
									this.mergedDialogBoxLauncherKey = dialogBoxLauncherKey;
									return this.DialogBoxLauncherTool;
								}

								this.HookDialogBoxLauncherTool();
							}
						}

						// The version is recorded even when no tool was found, so a missing key
						// costs one IndexOf per collection change and not one per read.
						this.lastDialogBoxLauncherVersion = toolsColl.Version;
					}
				}
				return this.dialogBoxLauncherTool;
			}
		}
   
		#endregion // DialogBoxLauncherTool

		internal bool AreTransitionsEnabled
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				return null != ribbon && ribbon.AreTransitionsEnabled;
			}
		}

		internal bool AreToolTransitionsEnabled
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                return null != ribbon && null != ribbon.ToolbarsManager
                    && 0 != ( ribbon.ToolbarsManager.TransitionAreasResolved & TransitionArea.RibbonGroupTools );
            }
		}

		internal bool CanBeModified
		{
			get 
			{
				// Editing is blocked only for inherited groups at design time. At run time, or
				// with no manager, inherited groups can still be changed.
				return !this.inherited || null == this.ToolbarsManager || !this.ToolbarsManager.IsDesignMode;
			}
		}

		internal Size CaptionSize
		{
			get
			{
				return this.CalculateCaptionSize( false );
			}
		}

		internal bool CanHotTrack
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				UltraToolbarsManager tm = null != ribbon ? ribbon.ToolbarsManager : null;
				if ( null != tm )
				{
					if ( null == tm.ToolOwnerWithCapture || tm.ToolOwnerWithCapture == this.Tab
						|| tm.ToolOwnerWithCapture == this )
						return ribbon.CanHotTrack( this );
				}
				return false;
			}
		}

		internal HotkeyPrefix HotkeyPrefix
		{
			get
			{
				return this.Layout.IsCollapsed ? HotkeyPrefix.Show : HotkeyPrefix.Hide;
			}
		}

		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal int Index
		{
			get
			{
				if ( null != this.parentCollection )
				{
					// The cached index is trusted only while it is in range and still points at
					// this group; otherwise it is found again with IndexOf, for example after
					// groups were inserted or removed.
					if ( this.index < 0 || this.index >= this.parentCollection.Count
						|| this.parentCollection[this.index] != this )
					{
						this.index = this.parentCollection.IndexOf( this );
					}
				}
				else
				{
					this.index = -1;
				}
				
				return this.index;
			}
		}

		internal bool Inherited
		{
			get
			{
				return this.inherited;
			}
			set
			{
				this.inherited = value;
			}
		}

		internal void InitializeMdiMergeGroupFromChild( RibbonGroup group )
		{
			// Only values that the child group changed from their defaults are copied, so the
			// merge group keeps its own values for everything else.
			if ( null != group.caption )
				this.caption = group.caption;

			if ( !ToolbarsManagerUtilities.IsNullOrEmpty( group.dialogBoxLauncherKey ) )
				this.dialogBoxLauncherKey = group.dialogBoxLauncherKey;

			if ( RibbonGroupLayoutAlignment.Default != group.layoutAlignment )
				this.layoutAlignment = group.layoutAlignment;

			if ( DefaultLayoutDirection != group.layoutDirection )
				this.layoutDirection = group.layoutDirection;

			if ( null != group.keyTip )
				this.keyTip = group.keyTip;

			if ( RibbonToolSize.Default != group.preferredToolSize )
				this.preferredToolSize = group.preferredToolSize;

			if ( group.ShouldSerializeSettings( ) )
			{
				// The settings are cloned with this group as owner and hooked, so later edits to
				// the clone reach this group's listeners and do not touch the child.
				this.settings = (RibbonGroupSettings)group.settings.Clone( this );
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if ( group.ShouldSerializeTag( ) )
				this.Tag = group.Tag;

			// Visible is copied only when the child hides the group; a visible child never makes a
			// hidden merge group visible.
			if ( !group.visible )
				this.visible = group.visible;
		}

		internal ImageList ImageList
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				if ( null == ribbon )
					return null;

				return ribbon.ImageList;
			}
		}

		internal bool IsDialogBoxLauncherActivatable
		{
			get
			{
				return this.IsDialogBoxLauncherVisible && this.DialogBoxLauncherTool.EnabledResolved;
			}
		}

		internal bool IsDialogBoxLauncherVisible
		{
			get
			{
				return null != this.DialogBoxLauncherTool && this.DialogBoxLauncherTool.VisibleResolved;
			}
		}

		internal bool IsHiddenByMdiMerge
		{
			get 
			{ 
                // A merge group is hidden until an mdi child group has been attached to it.
                return this.isMdiMergeGroup && null == this.underlyingMdiGroup; 
			} 
		}

		internal bool IsHotTracked 
		{
			get
			{
				return this.isHotTracked;
			}
			set
			{
				this.isHotTracked = value;
			}
		}

		internal bool IsHotTrackResolved
		{
			get
			{
				return this.isHotTracked && this.CanHotTrack;
			}
		}

		internal bool IsGroupPopupOpening
		{
			get
			{
                return this.groupMenuAgent != null && groupMenuAgent.IsOpening;
			}
		}

		internal bool IsGroupPopupOpen
		{
			get
			{
                return this.groupMenuAgent != null && groupMenuAgent.IsOpen;
			}
		}

		internal bool IsRootPopupGroupToolInQat
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( null != tm )
				{
					// Both the uncustomized list and the live QAT tools are checked, so a popup
					// group tool counts as in the QAT even if only the saved list holds its key.
					ToolsCollectionBase qatTools = tm.Ribbon.QuickAccessToolbar.Tools;
					if ( qatTools.IsKeyInUnCustomizedList( this.GetPopupGroupKey( ) ) )
						return true;

					if ( null != this.rootPopupGroupTool
							&& qatTools.Exists( this.rootPopupGroupTool.Key ) )
						return true;
				}

				return false;
			}
		}

		internal bool IsMdiMergeGroup
		{
			get 
			{ 
				return this.isMdiMergeGroup; 
            } 
		}

		internal bool IsVisibleResolved
		{
			get
			{
				if ( null != this.OwningPopupTool )
					return this.OwningPopupTool.VisibleResolved && this.OwningPopupTool.IsOpen;

				RibbonTab tab = this.Tab;
				Ribbon ribbon = null != tab ? tab.Ribbon : null;
				if ( null != ribbon && tab.VisibleResolved && ribbon.SelectedTab == tab )
					return true;
				
				return false;
			}
		}

		internal ToolBase.LargeRibbonButtonTextInfoCache LargeRibbonButtonTextInfo
		{
			get
			{
				return this.largeRibbonButtonTextInfo;
			}
			set
			{
				this.largeRibbonButtonTextInfo = value;
			}
		}

		internal RibbonGroupLayoutItem Layout
		{
			get
			{
				if ( null == this.layout )
					this.layout = new RibbonGroupLayoutItem( this );

				return layout;
			}
		}

		internal string DialogBoxLauncherKeyResolved
		{
			get
			{
				// An empty merged key counts as unset, so the group's own key is used.
				return null == this.mergedDialogBoxLauncherKey || 0 == this.mergedDialogBoxLauncherKey.Length 
					? this.dialogBoxLauncherKey 
					: this.mergedDialogBoxLauncherKey;
			}
		}

		internal int MergeOrderResolved
		{
			get
			{
				RibbonGroup underlyingMdiGroup = this.UnderlyingMdiGroup;
				// While an mdi child group is attached, its merge order decides the position.
				return null != underlyingMdiGroup ? underlyingMdiGroup.MergeOrder : this.MergeOrder;
			}
		}

		internal RibbonGroupMenuAgent GroupMenuAgent
		{
			get
			{
				if ( null == this.groupMenuAgent )
					this.groupMenuAgent = new RibbonGroupMenuAgent( this );

				return this.groupMenuAgent;
			}
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// If we are inside a popup group then return the manager of the popup tool.
				// 
				if ( null != this.OwningPopupTool )
					return this.OwningPopupTool.ToolbarsManagerInControl;

				Ribbon ribbon = this.Ribbon;
				if ( null != ribbon )
					return ribbon.ToolbarsManager;

				// Otherwise try to get it from the root popup group tool.
				// 
				if ( null != this.rootPopupGroupTool )
					return this.rootPopupGroupTool.ToolbarsManager;

				return null;
			}
		}

		internal UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( null == tm )
					return null;

				return this.Layout.IsCollapsed
					? StyleUtils.GetRole( tm, StyleUtils.Role.RibbonGroupDropDown )
					: StyleUtils.GetRole( tm, StyleUtils.Role.RibbonGroup );
			}
		}

		internal UIRole UIRoleCaption
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( null == tm )
					return null;

				return StyleUtils.GetRole( tm, StyleUtils.Role.RibbonGroupCaption );
			}
		}

		internal UIRole UIRoleCollapsed
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( null == tm )
					return null;

				return StyleUtils.GetRole( tm, StyleUtils.Role.RibbonGroupCollapsed );
			}
		}

		internal bool VisibleResolved
		{
            get
            {
                if ( null != this.UnderlyingGroup )
                    return this.UnderlyingGroup.VisibleResolved;
                
                if ( this.IsHiddenByMdiMerge )
                    return false;

                return this.Visible;
            }
        }

		#endregion //Properties

		#region Methods

		#region AddToQuickAccessToolbar

		/// <summary>
		/// Adds this RibbonGroup to the QuickAccessToolbar by creating a new PopupRibbonGroupTool and adding it
		/// to the QuickAccessToolbar.Tools collection.
		/// </summary>
		public void AddToQuickAccessToolbar()
		{
			// A group within a popup can't be added to the QAT.
			//
			if ( null != this.OwningPopupTool )
			{
				throw new InvalidOperationException( SR.GetString( "CannotAddPopupRibbonGroupToQat" ) );
			}

			// Each group owns at most one root popup tool, so an add while it is in the QAT is refused.
			if ( null != this.rootPopupGroupTool && this.IsRootPopupGroupToolInQat )
				throw new System.InvalidOperationException( SR.GetString( "RibbonGroupAlreadyInQat" ) );

			if ( null == this.Tab || null == this.Ribbon )
				throw new System.InvalidOperationException( SR.GetString( "RibbonGroupNotInRibbon" ) );

			this.VerifyNotDisposed();

			// Creates the root popup tool if needed and registers it in the manager's tools; the
			// QAT then receives an instance of it by key.
			PopupRibbonGroupTool newRootPopupGroupTool = this.GetRootPopupTool( );

            this.Ribbon.QuickAccessToolbar.Tools.AddTool( newRootPopupGroupTool.Key );
        }

		#endregion // AddToQuickAccessToolbar

		#region BringIntoView

        /// <summary>
        /// Shows RibbonGroup within display window. 
        /// </summary>
        public void BringIntoView()
        {
			if( this.Ribbon == null )
				throw new InvalidOperationException(SR.GetString("RibbonGroup_NotAddedToRibbon"));

			// BringIntoView
			this.Ribbon.BringIntoView( this );
        }

		#endregion //BringIntoView

		#region ShouldSerialize

		/// <summary>
		/// Returns true if one or more properties are other than their defaults.
		/// </summary>
		/// <returns>True if one or more properties are other than their defaults.</returns>
		public bool ShouldSerialize()
		{
			// preferredToolSize is tested twice; the second test adds nothing.
			return this.caption != DefaultCaption 
				|| ( null != this.dialogBoxLauncherKey && this.dialogBoxLauncherKey.Length > 0 )
				|| this.ShouldSerializeTag( )
				|| this.ShouldSerializeTools( )
				|| this.ShouldSerializeSettings( )
				|| this.layoutDirection != DefaultLayoutDirection 
				|| this.preferredToolSize != RibbonToolSize.Default 
				|| this.keyTip != DefaultKeyTip 
				|| this.layoutAlignment != DefaultLayoutAlignment 
				|| this.preferredToolSize != RibbonToolSize.Default 
				|| this.mergeOrder != DEFAULT_MERGEORDER;
		}

		#endregion //ShouldSerialize

		#region Reset

		/// <summary>
		/// Resets all properties to their default.
		/// </summary>
		public void Reset()
		{
            // Goes through the public setters, so each reset runs the same checks, change notices
            // and forwarding to an underlying group as a user edit.
            this.Caption = DefaultCaption;
			this.DialogBoxLauncherKey = string.Empty;
            this.LayoutDirection = DefaultLayoutDirection;
			this.ResetTag( );
            this.ResetTools();
            this.ResetSettings();
			this.KeyTip = DefaultKeyTip;
			this.LayoutAlignment = DefaultLayoutAlignment;
			this.PreferredToolSize = RibbonToolSize.Default;
			this.MergeOrder = DEFAULT_MERGEORDER;
		}

		#endregion //Reset

		#region AccessibilityNotifyClients

		// <summary>
		// Notifies the accessibility client applications of the specified <see cref="Accessible.Events"/> for the specified child <see cref="Accessible"/> object.
		// </summary>
		// <param name="accEvent">The object's <see cref="Accessible.Events"/>.</param>
		// <param name="childID">Identifies the child item</param>
		// <seealso cref="AccessibleEvents"/>
		internal void AccessibilityNotifyClients( AccessibleEvents accEvent, int childID )    
		{
			UIElement uiElem = this.UIElement;
			UltraToolbarsDockArea dockArea = null != uiElem ? uiElem.Control as UltraToolbarsDockArea : null;

			if ( null != dockArea )
				dockArea.AccessibilityNotifyClientsInternal( accEvent, childID );	
		}

		#endregion // AccessibilityNotifyClients

		#region CalculateCaptionSize

		internal Size CalculateCaptionSize( bool includeBorder )
		{
			Size size = this.CalculateCaptionSize();
			if ( includeBorder )
			{
				Ribbon ribbon = this.Ribbon;
				UIElementBorderWidths borders = null != ribbon ? ribbon.GetGroupBorderWidths( ) : new UIElementBorderWidths();

				size.Width += borders.Left + borders.Right;
				// Only the bottom border is added to the height, because the caption sits at the
				// bottom of the group.
				size.Height += borders.Bottom;
			}
			return size;
		}

		private Size CalculateCaptionSize()
		{
			Ribbon ribbon = this.Ribbon;
			Size size;

			if ( null != ribbon )
			{
				size = ribbon.CalculateGroupCaptionSize( this );

                // The measured height is replaced with the ribbon's fixed caption height, so all
                // group captions are the same height.
                size.Height = ribbon.Metrics.DefaultGroupCaptionHeight;
			}
			else
				size = Size.Empty;

			return size;
		}

		#endregion // CalculateCaptionSize

		#region ClearCachedMdiInfo

		private void ClearCachedMdiInfo( )
		{
			this.cachedAttachedParentMdiGroup = null;
		}

		#endregion // ClearCachedMdiInfo

		#region CloseAllOpenSubmenus

		internal void CloseAllOpenSubmenus( ToolBase excludeTool )
		{
			this.CloseAllOpenSubmenus( excludeTool, false );			
		}

		// Overload that takes in a 'delay' parameter.
		// 
		internal void CloseAllOpenSubmenus( ToolBase excludeTool, bool delay )
		{
			ToolBase tool;
			
			ToolEnumerator toolsEnum = this.Tools.GetEnumerator();
			while( toolsEnum.MoveNext() )
			{
				tool = toolsEnum.Current as ToolBase;				
				// Calls Equals on each tool, so a null excludeTool only means no tool is skipped.
				if ( !tool.Equals(excludeTool) && tool.PopupTool != null )
				{
					PopupToolBase popupTool = tool.PopupTool;
					
					if ( popupTool.IsMenuAgentCreated )
						popupTool.MenuAgent.CloseDropDown( delay );
				}
			}
		}

		#endregion //CloseAllOpenSubmenus

		#region CloseAllPopups

		internal void CloseAllPopups(  )
		{
			if ( this.IsGroupPopupOpen )
                this.GroupMenuAgent.CloseDropDown( false );

			this.CloseAllOpenSubmenus( null );
		}

		#endregion // CloseAllPopups

		#region DirtyAllMetrics

		internal void DirtyAllMetrics( )
		{
			this.InvalidateLayoutItems( );
		} 

		#endregion // DirtyAllMetrics

		#region DisconnectMergedTools

		internal void DisconnectMergedTools( )
		{
			// A merge group lets go of its attached child group; ordinary groups never have one.
			if ( this.isMdiMergeGroup )
				this.InternalSetUnderlyingGroup( null );


            if (this.HasTools)
                this.Tools.DisconnectMergedTools();

			// The merged key is cleared before the tool is released, so the next resolve uses this
			// group's own key and Tools collection.
			this.mergedDialogBoxLauncherKey = null;
			this.UnhookDialogBoxLauncherTool();
		}

		#endregion // DisconnectMergedTools

		#region DropDown

		internal void DropDown( ) 	
		{
			this.DropDown( SplitMonitorAction.None );
		}

		internal void DropDown( SplitMonitorAction splitMonitorAction )
        {
            UltraToolbarsManager tm = this.ToolbarsManager;						

			UIElement btnElement = null != tm ? tm.GetUIElement( typeof( RibbonGroupButtonUIElement ), this ) : null;
			
			this.DropDown( btnElement, splitMonitorAction );
        }

		internal void DropDown( UIElement btnElement, SplitMonitorAction splitMonitorAction )
		{
			UltraToolbarsManager tm = this.ToolbarsManager;
			if ( null != btnElement && null != tm )
			{
				ControlUIElementBase controlElement = btnElement.ControlElement;
				Control ctrl = null != controlElement ? controlElement.Control : null;
				if ( null != ctrl )
				{
					bool rightAlignedMenu = tm.RightAlignedMenusResolved;

					Rectangle rect = btnElement.Rect;
                    Rectangle excRect = ctrl.RectangleToScreen( rect );
					Point point;
					// Right-aligned menus are anchored at the button's bottom right corner and
					// others at its bottom left; both are in screen coordinates.
					if ( rightAlignedMenu )
						point = new Point( excRect.Right, excRect.Bottom );
					else
						point = new Point( excRect.X, excRect.Bottom );

					this.DropDown( ctrl, point, excRect, false, false, rightAlignedMenu, true, splitMonitorAction );
				}
			}
		}

		internal void DropDown( Control owningControl, Point point, Rectangle exclusionRect,
			bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, SplitMonitorAction splitMonitorAction )
		{
			// Only a collapsed group has a drop-down; for an expanded group the call does nothing.
			if ( this.Layout.IsCollapsed )
			{
				RibbonTab tab = this.Tab;
				// close the popups
				if ( null != tab )
					tab.CloseAllOpenSubmenus( this );

				this.GroupMenuAgent.DropDown( owningControl, point, exclusionRect, DropDownPosition.ByPointOnly, 
					delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, splitMonitorAction );
			}
		}

		#endregion // DropDown

		#region GetKeyTipCenterLine

		internal int GetKeyTipCenterLine( int keyTipRow )
		{
			UIElement ribbonGroupButtonOrGroupUIElem;
			if ( null != this.UIElement )
				ribbonGroupButtonOrGroupUIElem = this.UIElement;
			else
				ribbonGroupButtonOrGroupUIElem = this.DropDownButtonUIElement;

			if ( null == ribbonGroupButtonOrGroupUIElem )
				return 0;

			Rectangle rect = ribbonGroupButtonOrGroupUIElem.Control.RectangleToScreen( ribbonGroupButtonOrGroupUIElem.Rect );

			RibbonGroupCaptionAreaUIElement captionUIElem = (RibbonGroupCaptionAreaUIElement)ribbonGroupButtonOrGroupUIElem.GetDescendant(
				typeof( RibbonGroupCaptionAreaUIElement ) );
			int captionHeight = 0;
			if ( null != captionUIElem )
				captionHeight = captionUIElem.Rect.Height;

			// Rows 0 to 2 are the top, the middle of the tool area above the caption, and the top
			// of the caption. Row 3 is half a key tip below the bottom edge, so a tip placed there
			// is centred just outside the element. For example, with Top 100, Height 90 and
			// caption 20, rows 0 to 2 give 100, 135 and 170.
			switch ( keyTipRow )
			{
				case 0:
					return rect.Top;
				case 1:
					return rect.Top + ( rect.Height - captionHeight ) / 2;
				case 2:
					return rect.Bottom - captionHeight;
				case 3:
					return rect.Bottom + Infragistics.Win.UltraWinToolbars.KeyTip.GetKeyTipHeight( this.ToolbarsManager ) / 2;
				default:
					return rect.Bottom;
			}
		}

		#endregion // GetKeyTipCenterLine

		#region GetKeyTipProviders

		internal IKeyTipProvider[] GetKeyTipProviders( )
		{
			IKeyTipProvider[] groupTools = this.Tools.GetKeyTipProviders( );
			int count = groupTools.Length;
			ButtonTool dialogBoxLauncher = this.DialogBoxLauncherTool;
			if ( null != dialogBoxLauncher )
				count++;

			// replicate the tools collection array of ikeytipproviders
			// and add the dialog box launcher as well
			IKeyTipProvider[] tipProviders = new IKeyTipProvider[ count ];

			int i = 0;
			groupTools.CopyTo( tipProviders, i );
			i += groupTools.Length;

			if ( null != dialogBoxLauncher )
				tipProviders[ i++ ] = new DialogBoxLauncherKeyTipProvider( dialogBoxLauncher, this );

			return tipProviders;
		}

		#endregion // GetKeyTipProviders

		#region GetPopupGroupKey

		internal string GetPopupGroupKey()
		{
			// The tab key is included so that groups with the same key on different tabs get
			// different popup tool keys, for example prefix + "Home.Clipboard".
			return this.Tab != null ? 
				DefaultPopupKeyPrefix + this.Tab.Key + "." + this.Key : 
				DefaultPopupKeyPrefix + this.Key;
		}

		#endregion // GetPopupGroupKey

		#region GetRootPopupTool

		internal PopupRibbonGroupTool GetRootPopupTool( )
		{
			// No root tool is created for a group inside a popup or for a group with no manager;
			// null is returned in those cases.
			if ( null == this.rootPopupGroupTool && null == this.owningPopupTool 
				&& null != this.ToolbarsManager )
			{
				string key = this.GetPopupGroupKey( );
				this.rootPopupGroupTool = new PopupRibbonGroupTool( key );
				this.rootPopupGroupTool.Initialize( this );

				this.ToolbarsManager.Tools.Add( this.rootPopupGroupTool );
			}
			return this.rootPopupGroupTool;
		}

		#endregion // GetRootPopupTool

		#region GetCurrentToolLayout

		internal RibbonGroupLayoutItem GetCurrentToolLayout( bool onlyIfOpen )
		{
			if ( null != this.OwningPopupTool )
			{
				if ( onlyIfOpen && !this.OwningPopupTool.IsOpen && !this.OwningPopupTool.IsOpening )
					return null;

				// A popup group always lays out through the menu agent of its owning popup tool.
				return ((RibbonGroupMenuAgent)this.OwningPopupTool.MenuAgent).GroupLayout;
			}

			if ( this.Layout.IsCollapsed )
			{
				if ( onlyIfOpen && !this.IsGroupPopupOpening && !this.IsGroupPopupOpen )
					return null;

				return this.GroupMenuAgent.GroupLayout;
			}
			
			return this.Layout;
		}

		#endregion // GetCurrentToolLayout

		#region GetToolsThatMatchMnemonic

		internal void GetToolsThatMatchMnemonic(char charCode, ArrayList toolsForThisMnemonic)
		{					
			ToolBase tool;

			ToolEnumerator toolsEnum = this.Tools.GetEnumerator();
			while( toolsEnum.MoveNext())
			{
				tool = toolsEnum.Current as ToolBase;
				if( tool.IsMnemonic( charCode) )
				{
					toolsForThisMnemonic.Add(tool);							
				}
			}				
		}

		#endregion //GetToolsThatMatchMnemonic

		#region HideContainedControls

		internal void HideContainedControls( )
		{
			for ( int i = 0; i < this.Tools.Count; i++ )
			{
				ToolBase tool = this.Tools[i];
				ControlContainerTool ccTool = tool as ControlContainerTool;
				if ( null == ccTool && null != tool )
					ccTool = tool.UnderlyingTool as ControlContainerTool;

				// A contained control is detached only when this tool or its shared tool currently
				// holds it, so a merged copy does not take the control away from another instance.
				if ( null != ccTool )
				{
					// If the tool is part of merged tools collection and the ccTool.ToolWithContainedControl
					// is not the same as the tool then don't reset the control.
					// 
					if ( ccTool == ccTool.ToolWithContainedControl || ccTool.ToolWithContainedControl == tool )
						ccTool.SetToolWithContainedControl( false, null );
				}
			}
		}

		#endregion // HideContainedControls

		#region HookDialogBoxLauncherTool

		private void HookDialogBoxLauncherTool( )
		{
			// Only state buttons are hooked, because OnSubObjectPropChanged reacts only to the
			// Checked change of the launcher tool.
			if ( this.dialogBoxLauncherTool is StateButtonTool )
				this.dialogBoxLauncherTool.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion // HookDialogBoxLauncherTool

		#region HookUnderlyingGroup

		private void HookUnderlyingGroup( )
		{
			if ( null == this.underlyingMdiGroup )
				return;

			this.underlyingMdiGroup.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion // HookUnderlyingGroup

		#region HookupAllSubObjects

		internal void HookupAllSubObjects( )
		{
			this.Tools.HookUpTools( );
		}

		#endregion // HookupAllSubObjects

		#region HookUpDeserializedPopupGroup

		internal void HookUpDeserializedPopupGroup( PopupRibbonGroupTool popupTool )
		{
			this.rootPopupGroupTool = popupTool; 
			popupTool.Initialize( this );
		}

		#endregion // HookUpDeserializedPopupGroup

		#region Initialize

		internal void Initialize( )
		{
			if ( null != this.ToolbarsManager )
			{
				if ( null != this.tools )
				{
					this.tools.Initialize( this );
					this.tools.BumpVersion( );
				}

				if ( null != this.settings )
					this.settings.Initialize( this );
			}
		}

		#endregion // Initialize

		#region InternalSetUnderlyingGroup

		internal void InternalSetUnderlyingGroup( RibbonGroup underlyingMdiChildGroup )
		{
			// Setting the same group again is a no-op, so event handlers are never hooked twice.
			if ( underlyingMdiChildGroup == this.underlyingMdiGroup )
				return;

			// Ignore groups that don't belong to the manager of the active mdi child.
			//
			if ( null != underlyingMdiChildGroup && underlyingMdiChildGroup.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager )
				return;

			// Unhook, assign and hook must run in this order, so the old group's handler is
			// removed before the new group's is added.
			this.UnhookUnderlyingGroup( );
			this.underlyingMdiGroup = underlyingMdiChildGroup;
			this.HookUnderlyingGroup( );
		}

		#endregion // InternalSetUnderlyingGroup

		#region InvalidateElements

		internal void InvalidateElements( )
		{
			UIElement uiElem = this.UIElement;
			if ( null != uiElem )
				uiElem.Invalidate( false );

			if ( this.Layout.IsCollapsed )
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if ( null != tm )
				{
					UIElement buttonUIElem = tm.GetUIElement(typeof(RibbonGroupButtonUIElement), this);
					if ( null != buttonUIElem )
						buttonUIElem.DirtyChildElements( );
				}
			}
		}

		#endregion // InvalidateElements

		#region InvalidateDialogBoxLauncher

		internal void InvalidateDialogBoxLauncher( )
		{
			UIElement groupUIElem = this.UIElement;
			if ( null != groupUIElem )
			{
				UIElement dblUIElem = groupUIElem.GetDescendant( 
					typeof( RibbonGroupDialogBoxLauncherUIElement ) );
				if ( null != dblUIElem )
					dblUIElem.Invalidate( );
			}
		}

		#endregion // InvalidateDialogBoxLauncher

		#region InvalidateLayout

		internal void InvalidateLayout( )
		{
			this.Layout.InvalidateLayout( true );

			if ( null != this.Tab )
                this.Tab.Layout.InvalidateLayout();
		}

		#endregion // InvalidateLayout

		#region InvalidateLayoutItems

		internal void InvalidateLayoutItems( )
		{
			this.Layout.InvalidateLayoutItems( );

			if ( null != this.Tab )
				this.Tab.Layout.InvalidateLayoutItems();
		}

		#endregion // InvalidateLayoutItems

		#region IsInView

		/// <summary>
		/// Returns true if the item is currently within the display area.  If it is not in the area, it may need to be scrolled into view.
		/// </summary>
		/// <param name="tool">The tool to check.</param>
		/// <returns></returns>
		internal bool IsInView( ToolBase tool )
		{	
			if ( null != this.OwningPopupTool && !this.OwningPopupTool.IsOpen )
				return false;

			if (this.Layout.IsCollapsed && !this.GroupMenuAgent.IsOpen)
				return false;

			return true;
		}

		#endregion //IsInView

		#region IsMnemonic

		internal bool IsMnemonic(char charCode)
		{						
			if (!this.IsVisibleResolved)
				return false;

			return Control.IsMnemonic( charCode, this.Caption );			
		}

		#endregion //IsMnemonic

		#region LayoutItems

		internal void LayoutItems( Rectangle rect, RibbonGroupUIElement element, ArrayList oldElements )
		{
			if ( this.IsGroupPopupOpen || this.IsGroupPopupOpening )
			{
				// While the group's popup is open or opening, use the group layout of the popup.
				//
				this.GroupMenuAgent.GroupLayout.LayoutContainer( rect, element, oldElements );
			}
			else
			{
				this.Layout.LayoutContainer( rect, element, oldElements );
			}
		}

		#endregion //LayoutItems

		#region MergeMdiChildGroup

		internal void MergeMdiChildGroup( RibbonGroup childGroup )
		{
			if ( this.isMdiMergeGroup )
				this.InternalSetUnderlyingGroup( childGroup );

			if ( null == childGroup )
				return;

			// If the child group is from a different mdi child, ignore it.
			//
			if ( childGroup.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager )
				return;

			if ( this.HasTools || childGroup.HasTools )
				this.Tools.MergeMdiChildTools( childGroup.Tools );

			this.mergedDialogBoxLauncherKey = childGroup.dialogBoxLauncherKey;
			this.UnhookDialogBoxLauncherTool( );

			if ( childGroup.IsRootPopupGroupToolInQat && !this.IsRootPopupGroupToolInQat )
			{
				this.AddToQuickAccessToolbar( );
				// The new QAT entry takes the child's merge order, so it is placed where the
				// child's entry would have been.
				if ( null != childGroup.rootPopupGroupTool )
					this.rootPopupGroupTool.SharedProps.MergeOrder = childGroup.rootPopupGroupTool.SharedProps.MergeOrder;
			}
		}

		#endregion // MergeMdiChildGroup

		#region OnCustomizeModeBegin

		internal void OnCustomizeModeBegin()
		{
			this.Layout.InvalidateLayoutItems( );
		}

		#endregion // OnCustomizeModeBegin

		#region OnCustomizeModeEnd

		internal void OnCustomizeModeEnd( )
		{
			this.Layout.InvalidateLayoutItems( );
		} 
		#endregion // OnCustomizeModeEnd

		#region OnGroupButtonClicked

		internal void OnGroupButtonClicked( RibbonGroupButtonUIElement buttonElement )
		{
			if ( this.IsGroupPopupOpen )
			{
				// hide the popup
				this.GroupMenuAgent.CloseDropDown( false );
			}
			else
			{
				ControlUIElementBase ctrlElem = buttonElement.ControlElement;

				this.BringIntoView( );

				// make sure that the child elements are not in a dirty state
				ctrlElem.VerifyChildElements( );
				this.DropDown( SplitMonitorAction.Bounce );
			}
		}

		#endregion // OnGroupButtonClicked	

		#region OnMnemonicPressed

		internal bool OnMnemonicPressed()
		{
			this.DropDown();

            return this.IsGroupPopupOpen || this.IsGroupPopupOpening;
				
		}

		#endregion // OnMnemonicPressed

		#region RemoveRootPopupGroupTool

		internal void RemoveRootPopupGroupTool( bool onlyIfNotInQat )
		{
			if ( null != this.rootPopupGroupTool )
			{
				// When onlyIfNotInQat is set, a tool still shown in the QAT stays in the manager,
				// but the group forgets it in either case.
				if ( !onlyIfNotInQat || !this.IsRootPopupGroupToolInQat )
					this.ToolbarsManager.Tools.Remove( this.rootPopupGroupTool );

				this.rootPopupGroupTool = null;
			}
		}

		#endregion // RemoveRootPopupGroupTool

		#region OnMdiParentManagerDetached

		internal void OnMdiParentManagerDetached( )
		{
			this.ClearCachedMdiInfo( );
		}

		#endregion // OnMdiParentManagerDetached	
    
		#region OnTabKeyChanged

		/// <summary>
		/// Called when the key of the ribbon tab that contains this group is changed.
		/// </summary>
		internal void OnTabKeyChanged( )
		{
			this.SynchronizePopupGroupToolKey( );
		}

		#endregion // OnTabKeyChanged

		#region PreventMouseInputNotification

		internal bool PreventMouseInputNotification( UIElementInputType inputType )
		{
			switch ( inputType )
			{
				case UIElementInputType.MouseDown :
				case UIElementInputType.MouseMove :
				case UIElementInputType.MouseUp :
					Ribbon ribbon = this.Ribbon;
					
					// Mouse input is suppressed only at run time with transitions on, outside a
					// resize, while the ribbon does not allow hot tracking of this group.
					if ( !ribbon.IsDesignMode && ribbon.AreTransitionsEnabled
						&& !this.ToolbarsManager.IsInResize && !ribbon.CanHotTrack( this ) )
						return true;

					break;
			}

			return false;
		} 

		#endregion // PreventMouseInputNotification

		#region ResolveAppearance

		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			if ( null != ribbon )
				ribbon.ResolveGroupAppearance( this, ref appearance, ref requestedProps );
		}

		#endregion // ResolveAppearance

		#region ResolveButtonAppearance

		internal void ResolveButtonAppearance( UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
			Ribbon ribbon = this.Ribbon;
			if ( null != ribbon )
				ribbon.ResolveGroupButtonAppearance( this, state, ref appearance, ref requestedProps );
        } 

		#endregion // ResolveButtonAppearance

		#region ResolveCaptionAppearance

		internal void ResolveCaptionAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			if ( null != ribbon )
				ribbon.ResolveGroupCaptionAppearance( this, ref appearance, ref requestedProps );
		}

		#endregion // ResolveCaptionAppearance

		#region SetDialogBoxLauncherForceMouseOver

		internal void SetDialogBoxLauncherForceMouseOver( bool forceMouseOver )
		{
			UIElement groupUIElem = this.UIElement;
			if ( null != groupUIElem )
			{
				RibbonGroupDialogBoxLauncherUIElement dblUIElem = 
					groupUIElem.GetDescendant( typeof( RibbonGroupDialogBoxLauncherUIElement ) ) 
					as RibbonGroupDialogBoxLauncherUIElement;

				if ( null != dblUIElem )
					dblUIElem.ForceMouseOver = forceMouseOver;
			}
		}

		#endregion // SetDialogBoxLauncherForceMouseOver

		#region SetDropDownButtonForceMouseOver

		internal void SetDropDownButtonForceMouseOver( bool forceMouseOver )
		{
			RibbonGroupButtonUIElement ddbUIElem = this.DropDownButtonUIElement as RibbonGroupButtonUIElement;
			if ( null != ddbUIElem )
				ddbUIElem.ForceMouseOver = forceMouseOver;
		}

		#endregion // SetDropDownButtonForceMouseOver
	
		#region SetNestedItemWithFocus

		internal void SetNestedItemWithFocus( RibbonItem newItemWithFocus, bool bringIntoView )
		{
			if ( this.Layout.IsCollapsed )
			{
				if ( bringIntoView && !this.IsGroupPopupOpen )
				{
					this.BringIntoView( );
					this.DropDown( );
					// If the drop-down failed to open, the focus falls back to the group's
					// drop-down button and the nested item is dropped.
					if ( !this.IsGroupPopupOpen )
					{
						// If the popup couldn't be shown then give the focus to the drop down button.
						// 
						this.Tab.SetNestedItemWithFocus( new RibbonItem( RibbonItemType.RibbonGroupDropDownButton, this ), bringIntoView );

						return;
					}
				}

				if ( this.IsGroupPopupOpen )
					this.GroupMenuAgent.ItemWithFocus = newItemWithFocus;

				this.Tab.SetNestedItemWithFocus( new RibbonItem( RibbonItemType.RibbonGroupDropDownButton, this ), bringIntoView );
			}
			else if ( null != this.OwningPopupTool )
			{
				RibbonGroupMenuAgent menuAgent = this.OwningPopupTool.MenuAgent as RibbonGroupMenuAgent;

				if ( bringIntoView && !menuAgent.IsOpen )
				{
					this.OwningPopupTool.BringIntoView( );
					this.OwningPopupTool.DropDown( );
				}

				menuAgent.ItemWithFocus = newItemWithFocus;
			}
			else
			{
				this.Tab.SetNestedItemWithFocus( newItemWithFocus, bringIntoView );
			}
		}

		#endregion // SetNestedItemWithFocus

		#region SyncAppearances

		internal void SyncAppearances( AppearancesCollection appearances )
		{
			if ( null != this.settings )
				this.settings.SyncAppearances( appearances );
		} 

		#endregion // SyncAppearances

		#region SynchronizePopupGroupToolKey

		private void SynchronizePopupGroupToolKey( )
		{
			if ( null != this.rootPopupGroupTool )
				this.rootPopupGroupTool.Key = this.GetPopupGroupKey( );
		}

		#endregion // SynchronizePopupGroupToolKey

		#region UnhookDialogBoxLauncherTool

		private void UnhookDialogBoxLauncherTool( )
		{
			// Unhooks under the same StateButtonTool test as HookDialogBoxLauncherTool, so each
			// hook is removed exactly once.
			if ( this.dialogBoxLauncherTool is StateButtonTool )
				this.dialogBoxLauncherTool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// With no ribbon, or at design time, the key is re-read from the tool before the tool
			// is dropped, so a key rename made on the tool is kept in dialogBoxLauncherKey.
			if ( null == this.Ribbon || this.Ribbon.IsDesignMode )
			{
				if ( null != this.dialogBoxLauncherTool )
					this.dialogBoxLauncherKey = this.dialogBoxLauncherTool.Key;
			}

			this.dialogBoxLauncherTool = null;
			// int.MinValue forces DialogBoxLauncherTool to resolve again on its next read,
			// whatever the collection version is.
			this.lastDialogBoxLauncherVersion = int.MinValue;
		}

		#endregion // UnhookDialogBoxLauncherTool

		#region UnhookUnderlyingGroup

		private void UnhookUnderlyingGroup( )
		{
			if ( null == this.underlyingMdiGroup )
				return;

			// UnhookUnderlyingGroup and HookUnderlyingGroup use underlyingMdiGroup, which
			// InternalSetUnderlyingGroup assigns.
			this.underlyingMdiGroup.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.underlyingMdiGroup = null;
		}

		#endregion // UnhookUnderlyingGroup

		#region VerifyCanBeModified

		internal void VerifyCanBeModified( )
		{
			if ( !this.CanBeModified )
				throw new NotSupportedException( SR.GetString( "LE_V2_Exception_113" ) );
		}

		#endregion // VerifyCanBeModified

		#endregion // Methods

		#region Base Class Overrides

		#region Key

		/// <summary>
		/// Gets or sets the key of the item.
		/// </summary>
		/// <remarks>
		/// <para class="body">The key is a unique identifier that can be used to retrieve a specific <see cref="RibbonGroup"/> instance from the <see cref="RibbonGroupCollection"/> through its indexer. </para>
		/// </remarks>
		[ LocalizedDescription( "LD_RibbonGroup_P_Key" ) ]
		[ LocalizedCategory( "LC_Data" ) ]
		[System.ComponentModel.MergablePropertyAttribute(false)]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				// The popup tool key is kept in step with this key because GetPopupGroupKey builds
				// it from the key.
				if ( value != this.Key )
				{
					base.Key = value;

					this.SynchronizePopupGroupToolKey();
				}
			}
		}

		#endregion //Key

		#region OnAddedToCollection

		/// <summary>
		/// Called when this object is added to the specified collection.
		/// </summary>
		/// <param name="primaryCollection">The <see cref="KeyedSubObjectsCollectionBase"/> instance that this object was added to.</param>
		protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			RibbonGroupCollection rgc = primaryCollection as RibbonGroupCollection;

			// Only a RibbonGroupCollection sets the parent and starts initialization; other
			// collections skip even the base handling.
			if( rgc != null )
			{
				base.OnAddedToCollection(primaryCollection);

				this.parentCollection = rgc;

				// Initialize needs the parent collection, which gives the tab, ribbon and manager,
				// so it runs after parentCollection is set.
				this.Initialize( );

			}			
		}

		#endregion // OnAddedToCollection    
    
		#region OnDispose

		/// <summary>
		/// Called when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Dispose the child objects.
			//
			if ( null!= this.tools )
				this.Tools.Dispose();

			if ( this.HasSettings )
				this.Settings.Dispose();

			this.UnhookDialogBoxLauncherTool( );

			// The root popup tool is removed from the manager even if it is still in the QAT.
			this.RemoveRootPopupGroupTool( false );			

			base.OnDispose();
		}

		#endregion // OnDispose

		#region OnRemoveFromCollection

		/// <summary>
		/// Called when this object is being removed from the collection.
		/// </summary>
		/// <param name="primaryCollection">The <see cref="KeyedSubObjectsCollectionBase"/> instance that this object is being removed from.</param>
		protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			// Only removal from the parent collection releases the parent, the launcher tool and
			// the popup tool.
			if ( primaryCollection == this.parentCollection )
			{
				this.parentCollection = null;

				this.UnhookDialogBoxLauncherTool();
				this.RemoveRootPopupGroupTool( false );
			}

            base.OnRemovedFromCollection(primaryCollection);
		}

		#endregion // OnRemoveFromCollection

		#region OnSubObjectPropChanged

		/// <summary>
		/// This method is invoked when a property is changed on a sub object.
		/// </summary>
		/// <param name="propChange">reference to the object that contains information about the property that was changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// If the checked state on the dialog box launcher tool changes then dirty the
			// child elements of the group.
			//
			if ( propChange.Source == this.dialogBoxLauncherTool )
			{
				if ( PropertyIds.Checked.Equals( propChange.PropId ) )
				{
					UIElement groupUIElem = this.UIElement;
					if ( null != groupUIElem )
						groupUIElem.DirtyChildElements( true );
				}
				return;
			}

			PropChangeInfo trigger = propChange.FindTrigger(null);

			// The trigger is the innermost change in the chain, so a Tools or CanCollapse change
			// nested inside deeper sub objects still invalidates the layout.
			if ( trigger.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)trigger.PropId;

				switch ( propId )
				{
					case PropertyIds.Tools :
					case PropertyIds.CanCollapse :
						this.InvalidateLayoutItems();
						break;
				}
			}

			PropertyIds propertyIds;
			// Changes from the tools collection or the settings are reported under the matching
			// property id. Any other source, such as the underlying group, is reported with -1 and
			// keeps the original change as the trigger.
			if ( propChange.Source == this.tools )
				propertyIds = PropertyIds.Tools;
			else if ( propChange.Source == this.settings )
				propertyIds = PropertyIds.Settings;
			else
				propertyIds = (PropertyIds)(-1);
			
			base.NotifyPropChange( propertyIds, propChange );
		}

		#endregion //OnSubObjectPropChanged	
    
		#region ToString

		/// <summary>
		/// Returns a string description for this object.
		/// </summary>
		/// <returns>A string description of the object.</returns>
		public override string ToString()
		{
			return string.Format( "[ {0} ] - {1}", this.Key, this.Caption );
		}

		#endregion // ToString

		#endregion // Base Class Overrides
	
		#region IToolsCollectionOwner implementation

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get 
			{ 
				Ribbon ribbon = this.Ribbon;
				return null != ribbon ? ribbon.ToolbarsManager : null; 
			}
		}

		object IToolsCollectionOwner.Object
		{
			get 
			{ 
				return this; 
			}
		}

		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection)
		{
			return false;
		}

		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			return AllowDuplicates.Always;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection)
		{
            // Tools are cloned when added to the group's tools collection so that
            // the tool is associated with this ribbon group only.
            // 
            return true;
		}

		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			this.InvalidateLayoutItems();
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
		} 

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// Reset the current size so that a re-added tool doesn't use its old size.
			//
			tool.SetCurrentToolSize( null );

			this.InvalidateLayoutItems();
		} 

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			return null != tool;
		}

		#endregion
        
		#region IDeserializationCallback implementation

		/// <summary>
		/// Implements the IDeserializationCallback interface.
		/// </summary>
		/// <param name="sender">The sender</param>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			// Hook the collections now
			//
			if ( null != this.tools )
				this.Tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.settings )
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Allow anyone interested to participate in the de-serialization as well.
			//
			this.OnDeserialization( sender );
		}

		/// <summary>
		/// This is called when <see cref="RibbonGroup"/> gets de-serialized.
		/// Derived classes can override this method to perform post de-serialization initialization.
		/// </summary>
		/// <param name="sender">The <see cref="RibbonGroup"/> object that is being de-serialized</param>
		protected virtual void OnDeserialization( object sender )
		{
		}

        #endregion

		#region ISerializable implementation

		#region GetObjectData Base Class Implementation

		/// <summary>
		/// Implements the ISerializable interface.
		/// </summary>
		/// <param name="info">The SerializationInfo</param>
		/// <param name="context">The StreamingContext</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			#region Serialize Each Property
            
			if ( null != this.caption )
				Utils.SerializeProperty( info, "Caption", this.caption );

			// An empty key is also written, because the test here is for null only.
			if ( null != this.dialogBoxLauncherKey )
				Utils.SerializeProperty( info, "DialogBoxLauncherKey", this.dialogBoxLauncherKey );

			if ( this.ShouldSerializeTools() )
				Utils.SerializeProperty( info, "Tools", this.tools );

			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.settings );

			// Only false is written; a missing entry is read back as the default, true.
			if ( !this.visible )
				Utils.SerializeProperty( info, "Visible", this.visible );

			if ( this.layoutDirection != RibbonGroupToolLayoutDirection.Vertical )
				Utils.SerializeProperty( info, "LayoutDirection", this.layoutDirection );

			if ( this.ShouldSerializeKey() )
				Utils.SerializeProperty( info, "Key", this.Key );

			this.SerializeTag( info );

			if ( this.preferredToolSize != RibbonToolSize.Default )
				Utils.SerializeProperty( info, "PreferredToolSize", this.preferredToolSize );

			if ( null != this.keyTip )
				Utils.SerializeProperty( info, "KeyTip", this.keyTip );

			if ( this.layoutAlignment != DefaultLayoutAlignment )
				Utils.SerializeProperty( info, "LayoutAlignment", this.layoutAlignment );

			if ( this.mergeOrder != DEFAULT_MERGEORDER )
				Utils.SerializeProperty( info, "MergeOrder", this.mergeOrder );

			if ( false != this.isMdiMergeGroup )
				Utils.SerializeProperty( info, "IsMdiMergeGroup", this.isMdiMergeGroup );



			#endregion //Serialize Each Property
            
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// Returns the serialization data for the object.
		/// </summary>
		/// <param name="info">The SerializationInfo</param>
		/// <param name="context">The StreamingContext</param>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion //GetObjectData Base Class Implementation

		#endregion // ISerializable implementation

		#region Nested Classes

		#region RibbonGroupConverter

		/// <summary>
		/// Converter decorating for this class.
		/// </summary>
		public class RibbonGroupConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Determines if the underlying value can be converted to the specified destination type.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
			/// <param name="destinationType">A Type that represents the type to which you want to convert the tool.</param>
			/// <returns>True if the associated object can be converted to the type that destinationType represents, using the specified context.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				if (destinationType == typeof(InstanceDescriptor)) 
					return true;

				// Always call the base to see if it can perform the conversion.
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given object to another type. Attempts to create an <strong>InstanceDescriptor</strong> for an <see cref="RibbonGroup"/>
			/// instance.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
			/// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed. </param>
			/// <param name="value">Object that this converter is attempting to convert.</param>
			/// <param name="destinationType">The type that this converter is attempting to converting the object to.</param>
			/// <returns>An <b>InstanceDescriptor</b> for a <b>RibbonGroup</b> instance.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
				object value, Type destinationType) 
			{
				if (destinationType == typeof(InstanceDescriptor)) 
				{
					// Create an InstanceDescriptor for the item;
					//                    
					Type type = value.GetType();
                    // The designer recreates the group through the (key, caption) constructor; all
                    // other state has to be written by property assignments.
                    ConstructorInfo ctor = type.GetConstructor( new Type[]{ typeof(string),typeof(string) } );                    

					RibbonGroup item = (RibbonGroup)value;

					return new InstanceDescriptor( ctor 
						, new object[] { item.Key, item.Caption } , false );	

				}

				// Call the base class to convert this item.
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion // RibbonGroupConverter

		#region DialogBoxLauncherToolUITypeEditor

		/// <summary>
		/// Class to expose the UI for hooking a tool to the DialogBoxLauncherTool property
		/// </summary>
		public sealed class DialogBoxLauncherToolUITypeEditor : UITypeEditor
		{
			/// <summary>
			/// Overridden to return the <see cref="System.Drawing.Design.UITypeEditorEditStyle.DropDown"/> 
			/// </summary>
			/// <param name="context">Provides the context of the editor</param>
			/// <returns></returns>
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.DropDown;
			}

			/// <summary>
			/// Invokes the editor.
			/// </summary>
			/// <param name="context">Provides the context of the editor</param>
			/// <param name="provider">The service provider</param>
			/// <param name="value">The current DialogBoxLauncherTool property</param>
			/// <returns></returns>
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				if ( null != context && null != context.Instance && null != provider )
				{
					edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)
						provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
				
					if ( null != edSvc )
					{
						// create an array of the strings collection strings
						//
						ArrayList itemsAvailable = new ArrayList();

						RibbonGroup group = context.Instance as RibbonGroup;

						if( group == null )
							return value;

						UltraToolbarsManager manager = group.ToolbarsManager;

						if ( null == manager )
							return value;
		
						string none = SR.GetString("NoneLiteral");
						itemsAvailable.Add(none);

						ToolBase tool;

						ToolEnumerator toolsEnum = manager.Tools.GetEnumerator();
						while( toolsEnum.MoveNext() )
						{
							tool = toolsEnum.Current as ToolBase;				
							
							if ( tool is ButtonTool)
								itemsAvailable.Add(tool.Key);                        
						}

							
						Object[] items = itemsAvailable.ToArray();

						object dataValue = group.DialogBoxLauncherKey;

						// create a list box and populate the available fields
						//
						DropDownListBox listBox = new DropDownListBox( items, dataValue, true );

						listBox.Click += new EventHandler( OnListClick );
            
						//if the list preferredHeight is less then its available height
						//use the preferred height
						//
						if( listBox.PreferredHeight < listBox.Height )
							listBox.Height = listBox.PreferredHeight;
            
						edSvc.DropDownControl( listBox );
			
						if (listBox.SelectedItem != null)
						{							
							if (listBox.WasItemClicked)
							{
								value = listBox.SelectedItem as string;
								// Reference comparison spots the "none" entry even if a tool key
								// has the same text, and null then clears the launcher.
								if (object.ReferenceEquals(value, none))
									value = null;

							}
						}
					}
				}                    
				
				return value;
				
			}

	
			private void OnListClick(object sender, EventArgs e)
			{
				// just close the drop down
				//
				if ( null != edSvc )
					edSvc.CloseDropDown();
			}

			/// <summary>
			/// Member variable referencing the IWindowsFormsEditorService
			/// </summary>
			private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = null;
		}
        
		#endregion  //DialogBoxLauncherToolUITypeEditor

		#region RibbonGroupAccessibleObject

        /// <summary>
        /// Accessible object that represents a <see cref="RibbonGroup"/>.
        /// </summary>
        public class RibbonGroupAccessibleObject : AccessibleObjectWrapper
        {
            #region Member Vars

            private RibbonGroup ribbonGroup = null;

            #endregion // Member Vars

            #region Constructor

            /// <summary>
            /// Creates a new accessible object for the specified ribbon group.
            /// </summary>
            public RibbonGroupAccessibleObject( RibbonGroup ribbonGroup )
            {
                this.ribbonGroup = ribbonGroup;
            }

            #endregion // Constructor

            #region Bounds

            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    Rectangle rect = Rectangle.Empty;
                    RibbonGroupUIElement ribbonGroupUIElem = this.RibbonGroupUIElement;

                    if ( ribbonGroupUIElem != null )
                    {
                        rect = ribbonGroupUIElem.Rect;
                        rect = ribbonGroupUIElem.Control.RectangleToScreen( rect );
                    }
                        // Default to the ribbon container control bounds.
                        //
                    else
                    {
                        rect = this.ribbonGroup.Ribbon.RibbonContainer.RectangleToScreen( rect );
                    }

                    return rect;
                }
            }

            #endregion // Bounds

            #region GetChild

            /// <summary>
            /// Returns the accessible child at the specified index.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild( int index )
            {
                // Return if the index is valid for the child tools
                //
				if ( index < ribbonGroup.Tools.Count )
                    return ribbonGroup.Tools[index].AccessibilityObject;

                index -= ribbonGroup.Tools.Count;

                // If the index is valid for the dialog box launcher tool, return it.
                //
                if( index == 0 && ribbonGroup.DialogBoxLauncherTool != null )
					return ribbonGroup.DialogBoxLauncherAccessiblilityObject;

                // Nothing was found, so return null.
                //
                return null;
            }

            #endregion // GetChild

            #region GetChildCount

            /// <summary>
            /// Returns the number of accessible children.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                int count = 0;

                count = ribbonGroup.Tools.Count;

                if ( ribbonGroup.DialogBoxLauncherTool != null )
                    count++;

                return count;
            }

            #endregion // GetChildCount

            #region GetMarshallingControl

            /// <summary>
            /// Overriden. Gets the control whose thread should be used for marshalling calls.
            /// </summary>
            /// <returns>A Control object that should be used for marshalling calls. May be null.</returns>
            /// <seealso cref="AccessibleObjectWrapper.GetMarshallingControl"/>
            /// <seealso cref="AccessibleObjectWrapper.InvokeRequired"/>
            /// <seealso cref="AccessibleObjectWrapper.Invoke"/>
            /// <seealso cref="AccessibleObjectWrapper.BeginInvoke"/>
            /// <seealso cref="AccessibleObjectWrapper.EndInvoke"/>
            protected override Control GetMarshallingControl()
            {
                UltraToolbarsManager tm = ribbonGroup.Ribbon.ToolbarsManager;

                return null != tm ? tm.DockWithinContainer : null;
            }         

            #endregion // GetMarshallingControl

            #region IAccessible Overridden Methods

            #region Name

            /// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if ( name != null && name.Length > 0 )
                        return name;

                    return this.ribbonGroup.Caption;
                }
                set
                {
                    base.Name = value;
                }
            }

            #endregion // Name

            #region Navigate

            /// <summary>
            /// Navigates to another object
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate( AccessibleNavigation navdir ) 
            {
                switch ( navdir )
                {
                    case AccessibleNavigation.FirstChild:
                        return GetChild( 0 );

                    case AccessibleNavigation.LastChild:
                        int childCount = GetChildCount() - 1;

                        // childCount == -1 means that we don't have any child and this element 
                        // is atomic, so there is no lastchild
                        //
                        if( childCount < 0 ) 
                        {
                            return null;
                        }

                        return GetChild( childCount );

                    default :
						// Groups in a popup or collapsed into a drop-down do not move to sibling
						// groups.
						if ( IsOnPopup )
							return null;

						switch( navdir )
                        {
							case AccessibleNavigation.Previous :
							case AccessibleNavigation.Left :
							{
								int tabIndex = ribbonGroup.Index - 1;	
								if ( tabIndex < 0 )	                                                                
									return null;

                                RibbonGroup previousTab = ribbonGroup.Tab.Groups[tabIndex];
								if ( previousTab.Layout.IsCollapsed )
									return previousTab.RibbonGroupButtonAccessiblilityObject;
	
								return previousTab.RibbonGroupAccessiblilityObject;
							}

							case AccessibleNavigation.Next :
							case AccessibleNavigation.Right :
							{				                                
								int lastIndex = ribbonGroup.Tab.Groups.Count - 1;

								int tabIndex = ribbonGroup.Index + 1;	
								if ( tabIndex <= lastIndex )
								{
                                    RibbonGroup nextTab = ribbonGroup.Tab.Groups[tabIndex];

							        if ( nextTab.Layout.IsCollapsed )
									    return nextTab.RibbonGroupButtonAccessiblilityObject;

									return nextTab.RibbonGroupAccessiblilityObject;
								}

								// After the last group, Next moves on to the ribbon's left pager
								// button.
								return ribbonGroup.Ribbon.RibbonGroupAreaPagerButtonLeftAccessibilityObject;
							}

							// Up and Down always return null for controls that are in tabs and groups.
							//
							default:
								return null;
								
						}                        
                }
            }

            #endregion // Navigate

            #region Parent

            /// <summary>
            /// Gets the parent of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject Parent
            {
                get
                {
					if ( null != this.ribbonGroup.owningPopupTool )
						return this.ribbonGroup.owningPopupTool.AccessibilityObject;
                        
					if ( this.ribbonGroup.Layout.IsCollapsed )
                        return this.ribbonGroup.RibbonGroupButtonAccessiblilityObject;
					
					return this.ribbonGroup.Ribbon.RibbonGroupAreaAccessibilityObject;
                }
            }

            #endregion // Parent

            #region Role

            /// <summary>
            /// Gets the role of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.ToolBar;
                }
            }

            #endregion // Role

            #region State
			
            /// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    if ( this.RibbonGroupUIElement == null )
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            } 

            #endregion // State

            #endregion // IAccessible Overridden Methods

            #region Private/Internal Properties

            #region RibbonGroup

            /// <summary>
            /// Returns the ribbon group that this accessible object represents.
            /// </summary>
            protected internal RibbonGroup RibbonGroup
            {
                get
                {
                    return this.ribbonGroup;
                }
            }

            #endregion // RibbonGroup

            #region RibbonGroupUIElement

            private RibbonGroupUIElement RibbonGroupUIElement
            {
                get
                {
                    return this.ribbonGroup.UIElement as RibbonGroupUIElement;
                }
            } 
		
            #endregion // RibbonGroupUIElement

			#region IsOnPopup

			private bool IsOnPopup
			{
				get
				{
					return null != this.ribbonGroup.owningPopupTool || this.ribbonGroup.Layout.IsCollapsed;
				}
			}

			#endregion // IsOnPopup

            #endregion // Private/Internal Properties
        }

		#endregion // RibbonGroupAccessibleObject

		#region RibbonGroupButtonAccessibleObject

        /// <summary>
        /// Accessible object that represents the drop down button of a collapsed <see cref="RibbonGroup"/>.
        /// </summary>
        public class RibbonGroupButtonAccessibleObject : RibbonGroup.RibbonGroupAccessibleObject
        {
            #region Constructor

            /// <summary>
            /// Creates a new accessible object for the drop down button of the specified ribbon group.
            /// </summary>
            /// <param name="ribbonGroup"></param>
            public RibbonGroupButtonAccessibleObject( RibbonGroup ribbonGroup ) : base( ribbonGroup ) { }

            #endregion // Constructor

            #region Bounds
        
            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    Rectangle rect = Rectangle.Empty;
                    RibbonGroupButtonUIElement ribbonGroupBtnUIElem = this.RibbonGroupButtonUIElement;

                    if ( ribbonGroupBtnUIElem != null )
                    {
                        rect = ribbonGroupBtnUIElem.Rect;
                        rect = ribbonGroupBtnUIElem.Control.RectangleToScreen( rect );
                    }
                        // Default to the ribbon container control bounds.
                        //
                    else
                    {
                        rect = this.RibbonGroup.Ribbon.RibbonContainer.RectangleToScreen( rect );
                    }

                    return rect;
                }
            }

            #endregion // Bounds

            #region DefaultAction

            /// <summary>
            /// Gets the default action of the accessible object.
            /// </summary>
            public override System.String DefaultAction
            {
                get
                {
                    if ( this.RibbonGroup.IsGroupPopupOpen )
                        return SR.GetString( "DefaultAction_RibbonGroupButtonClose" );

                    return SR.GetString( "DefaultAction_RibbonGroupButtonOpen" );
                }
            }

            #endregion // DefaultAction

            #region DoDefaultAction
        
            /// <summary>
            /// Performs the default action of the accessible object.
            /// </summary>
            public override void DoDefaultAction()
            {
                this.RibbonGroup.OnGroupButtonClicked( this.RibbonGroupButtonUIElement );
            }

            #endregion // DoDefaultAction
    
            #region GetChild
            /// <summary>
            /// Returns the accessible child at the specified index.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild( int index )
            {
                // There should only be one child
                if ( index == 0 && this.RibbonGroup.IsGroupPopupOpen )
                    return this.RibbonGroup.RibbonGroupAccessiblilityObject;

                return null;
            }

            #endregion // GetChild

            #region GetChildCount
            /// <summary>
            /// Returns the number of accessible children.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                int count = 0;

                if ( this.RibbonGroup.IsGroupPopupOpen )
                    count++;

                return count;
            }

            #endregion // GetChildCount
			
            #region Navigate
            /// <summary>
            /// Navigates to another object
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate( AccessibleNavigation navdir )
            {
                switch ( navdir )
                {
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        return GetChild( 0 );
                }

                return base.Navigate( navdir );
            }

            #endregion // Navigate

            #region Parent
            /// <summary>
            /// Gets the parent of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.RibbonGroup.Ribbon.RibbonGroupAreaAccessibilityObject;                
                }
            }

            #endregion // Parent

            #region Role
            /// <summary>
            /// Gets the role of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleRole Role
            {
                get
                {
                     return AccessibleRole.ButtonDropDownGrid;
                }
            }

            #endregion // Role

            #region State
        
            /// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;					

                    if ( this.RibbonGroupButtonUIElement == null )
                        state |= AccessibleStates.Invisible;
					else
						state |= AccessibleStates.Focusable;

                    // Determine if the focus is set to this button.
                    // When the ribbon is minimized, the focused item comes from the tab menu agent.
                    //
                    RibbonItem item = null;

                    if ( this.RibbonGroup.Ribbon.IsMinimized )
                        item = this.RibbonGroup.Ribbon.TabMenuAgent.ItemWithFocus;
                    else
                        item = this.RibbonGroup.Ribbon.ItemWithFocus;

                    if ( null != item 
                        && item.ItemType == RibbonItemType.RibbonGroupDropDownButton 
                        && item.Context == this.RibbonGroup )
                    {
                        state |= AccessibleStates.Focused;
                    }

                    return state;
                }
            } 

            #endregion // State

            #region Internal Properties

            #region RibbonGroupButtonUIElement
        
            private RibbonGroupButtonUIElement RibbonGroupButtonUIElement
            {
                get
                {
                    return this.RibbonGroup.DropDownButtonUIElement as RibbonGroupButtonUIElement;
                }
            } 

            #endregion // RibbonGroupButtonUIElement

            #endregion // Internal Properties
        }

		#endregion // RibbonGroupButtonAccessibleObject

		#region DialogBoxLauncherAccessibleObject

        /// <summary>
        /// Accessible object that represents the dialog box launcher of a <see cref="RibbonGroup"/>.
        /// </summary>
        public class DialogBoxLauncherAccessibleObject : AccessibleObjectWrapper
        {
			#region Fields

			private RibbonGroup ribbonGroup;

			#endregion // Fields

			#region Constructor

			/// <summary>
            /// Creates a new accessible object for the dialog box launcher of the specified ribbon group.
            /// </summary>
            /// <param name="ribbonGroup"></param>
            public DialogBoxLauncherAccessibleObject( RibbonGroup ribbonGroup )
            {
				this.ribbonGroup = ribbonGroup;
            }

			#endregion // Constructor

			#region RibbonGroupUIElement	
	
			private RibbonGroupUIElement RibbonGroupUIElement
			{
				get
				{
					return this.ribbonGroup.UIElement as RibbonGroupUIElement;
				}
			}
			
			#endregion // RibbonGroupUIElement
			
			#region RibbonGroupDialogBoxLauncherUIElement	
	
			private RibbonGroupDialogBoxLauncherUIElement RibbonGroupDialogBoxLauncherUIElement
			{
				get
				{
					if ( null == this.Tool )
						return null;


					RibbonGroupUIElement groupElement = this.RibbonGroupUIElement;
					return null != groupElement 
						? groupElement.GetDescendant( typeof( RibbonGroupDialogBoxLauncherUIElement ) ) 
						as RibbonGroupDialogBoxLauncherUIElement 
						: null;
				}
			}

			#endregion // RibbonGroupDialogBoxLauncherUIElement

            #region Tool

            /// <summary>
			/// Gets the DialogBoxLauncherTool
			/// </summary>
			public ToolBase Tool
			{
				get
				{
                    return this.ribbonGroup.DialogBoxLauncherTool;
				}
			}

			#endregion // Tool

			#region Bounds	

			/// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    Rectangle rect = Rectangle.Empty;
                    RibbonGroupDialogBoxLauncherUIElement dbUIElem = this.RibbonGroupDialogBoxLauncherUIElement;                        
                    
					if ( null != dbUIElem )
                    {
                        rect = dbUIElem.Rect;
                        rect = dbUIElem.Control.RectangleToScreen( rect );
                    }
                    else
                    {
                        rect = this.ribbonGroup.Ribbon.RibbonContainer.RectangleToScreen( rect );
                    }

                    return rect;
                }
            }

			#endregion // Bounds

			#region DefaultAction
	
			/// <summary>
            /// Gets the default action of the accessible object.
            /// </summary>
            public override System.String DefaultAction
            {
                get
                {
					if ( null == this.Tool )
						return base.Description;

                    return this.Tool.DefaultActionInternal;
                }
            }

			#endregion // DefaultAction	
		
		    #region Description

            /// <summary>
            /// Gets a description of the server's visual appearance.
            /// </summary>
            /// <value>
            /// String that describes the visual appearance of the specified object. Not all objects have a description.
            /// </value>
            public override string Description 
            {
                get 
                {
					ToolBase tool = this.Tool;

					if ( null == tool )
						return base.Description;

					string description = null;
                    ToolBase underlyingTool = tool.UnderlyingTool;

					if ( null != underlyingTool )
					{
						description = underlyingTool.SharedProps.AccessibleDescription;

						if ( description != null && description.Length > 0 )
							return description;
					}

					description = tool.ToolTipTextResolved;

					if ( description != null && description.Length > 0 )
						return description;
		
					return tool.CaptionAsToolTip;
				}
			}

            #endregion // Description

			#region DoDefaultAction
		
			/// <summary>
            /// Performs the default action of the accessible object.
            /// </summary>
            public override void DoDefaultAction()
            {
				if ( null == this.Tool )
				{
					base.DoDefaultAction();
					return;
				}
				
				this.Tool.DoDefaultActionInternal();
            }

			#endregion // DoDefaultAction	

			#region GetChild
		
			/// <summary>
            /// Returns the accessible child at the specified index.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild( int index )
            {
				if ( null == this.Tool )
					return base.GetChild( index );
				
                return this.Tool.GetAccessibleChild( index );
            }

			#endregion // GetChild	

			#region GetChildCount
		
			/// <summary>
            /// Returns the number of accessible children.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
				if ( null == this.Tool )
					return base.GetChildCount( );
				
                return this.Tool.AccessibleChildCount;
            }

			#endregion // GetChildCount	

			#region GetMarshallingControl

			/// <summary>
			/// Overriden. See <see cref="AccessibleObjectWrapper"/>.
			/// Gets the control whose thread should be used for marshalling calls.
			/// </summary>
			/// <returns>A Control object that should be used for marshalling calls. May be null.</returns>
			/// <seealso cref="AccessibleObjectWrapper.GetMarshallingControl"/>
			/// <seealso cref="AccessibleObjectWrapper.InvokeRequired"/>
			/// <seealso cref="AccessibleObjectWrapper.Invoke"/>
			/// <seealso cref="AccessibleObjectWrapper.BeginInvoke"/>
			/// <seealso cref="AccessibleObjectWrapper.EndInvoke"/>
			protected override Control GetMarshallingControl()
			{
                UltraToolbarsManager tm = this.ribbonGroup.Ribbon.ToolbarsManager;
	
				return null != tm ? tm.DockWithinContainer : null;
			}
			
			#endregion // GetMarshallingControl
			
			#region KeyboardShortcut	

			/// <summary>
			/// Gets a string that describes the keyboard shortcut for the object.
			/// </summary>
			/// <value>A string that contains the keyboard shortcut for the object; for example, CTRL+P might be the keyboard shortcut for the Print command on the File menu. This property returns null if no shortcut is defined.</value>
			public override string KeyboardShortcut 
			{
				get 
				{
					if ( null == this.Tool )
						return base.KeyboardShortcut;
			
					return this.Tool.KeyboardShortcut;
				}
			}

			#endregion // KeyboardShortcut	

			#region Name

			/// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override string Name
            {
                get
                {
					if ( null == this.Tool )
						return SR.GetString( "AccessibleName_DialogBoxLauncher" );

                    string name = base.Name;

                    if ( name != null && name.Length > 0 )
                        return name;

					if ( null != this.Tool.UnderlyingTool )
					{
						name = this.Tool.UnderlyingTool.SharedProps.AccessibleName;

						if ( name != null && name.Length > 0 )
							return name;

						if ( this.Tool.UnderlyingTool is QuickCustomizeTool )
							return this.Tool.ToolTipTextResolved;
					}

					return this.Tool.CaptionAsToolTip;
                }
                set
                {
                    base.Name = value;
                }
            }

			#endregion // Name

			#region Navigate
		
			/// <summary>
            /// Navigates to another object
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate( AccessibleNavigation navdir ) 
            {
                switch ( navdir )
                {
					case AccessibleNavigation.Previous :
					case AccessibleNavigation.Up :
					{
						// navigate to the last tool of the group
						int index = this.ribbonGroup.Tools.Count - 1;	
						if ( index < 0 )	                                                                
							return null;

						ToolBase tool = this.ribbonGroup.Tools[index];
	
						return tool.AccessibilityObject;
					}

                    default :
                        return null;

                 }
            }

			#endregion // Navigate 

			#region Parent	
		
			/// <summary>
            /// Gets the parent of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject Parent
            {
                get
                {
					return this.ribbonGroup.RibbonGroupAccessiblilityObject;                    
                }
            }

			#endregion // Parent	

			#region Role	
		
			/// <summary>
            /// Gets the role of the accessible object.
            /// </summary>
            /// <returns></returns>
            public override AccessibleRole Role
            {
                get
                {
					if ( null == this.Tool )
						return AccessibleRole.PushButton;
					
					return this.Tool.AccessibleRoleResolved;
                }
            }

			#endregion // Role	

			#region State	
	
			/// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
					if ( null == this.Tool )
						return AccessibleStates.Invisible | AccessibleStates.Unavailable;

                    AccessibleStates state = AccessibleStates.None;
					
                    // If the UIElement is null, then the tool is not in view.  A tool may actually be visible, but not in view.
                    //
                    if ( this.Bounds.Size.IsEmpty )
						state |= AccessibleStates.Invisible;
					else if( this.Tool.EnabledResolved )
						state |= AccessibleStates.Focusable;

					// Determine if the focus is set to the dialog box launcher
					RibbonItem itemWithFocus = null;
					// The focused item is read from the popup tool's agent, the group's drop-down
					// agent or the ribbon, depending on where the group is shown at the moment.
					if ( null != this.ribbonGroup.OwningPopupTool )
						itemWithFocus = ( (RibbonGroupMenuAgent)this.ribbonGroup.OwningPopupTool.MenuAgent ).ItemWithFocus;
					else if ( this.ribbonGroup.Layout.IsCollapsed )
						itemWithFocus = this.ribbonGroup.GroupMenuAgent.ItemWithFocus;
					else
						itemWithFocus = this.ribbonGroup.Ribbon.ItemWithFocus;
					if ( null != itemWithFocus && itemWithFocus.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher
						&& itemWithFocus.Context == this.ribbonGroup )
						state |= AccessibleStates.Focused;


                    // Carry over the checked state of the tool.
                    //
                    AccessibleStates toolAccessibleState = this.Tool.AccessibleState;
					if ( (toolAccessibleState & AccessibleStates.Checked) == AccessibleStates.Checked )
						state |= AccessibleStates.Checked;

                    return state;
                }
            }
			
			#endregion // State	
	
			#region Value	
	
			/// <summary>
            /// Gets or sets the value of the accessible object.
            /// </summary>
            public override string Value
            {
                get
                {
					if ( null == this.Tool )
						return base.Value;

					return this.Tool.AccessibleValue;
                }
                set
                {
					if ( null == this.Tool )
					{
						base.Value = value;
						return;
					}

                    this.Tool.AccessibleValue = value;
                }
            }

			#endregion // Value	

        }

        #endregion // DialogBoxLauncherAccessibleObject

		#endregion // Nested Classes

		#region IKeyTipProvider

		bool IKeyTipProvider.Activate( )
		{
			// show group popup
			this.DropDown();
			// Reports success only if the popup actually opened, for example not for an expanded
			// group, where DropDown does nothing.
			return this.GroupMenuAgent.IsOpen;
		}
		
		ContentAlignment IKeyTipProvider.Alignment
		{
			get
			{
				return ContentAlignment.MiddleCenter;
			}
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			get
			{
				return SR.GetString( "RibbonGroupAutoGeneratePrefix" );
			}
		}

		string IKeyTipProvider.Caption
		{
			get
			{
				return this.Caption;
			}
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get
			{
				return true;
			}
		}

		bool IKeyTipProvider.Equals( IKeyTipProvider provider )
		{
			return this == provider;
		}

		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			return this;
		}

		bool IKeyTipProvider.IsEnabled
		{
			get
			{
				return true;
			}
		}

		bool IKeyTipProvider.IsVisible
		{
			get
			{
				// Use the DropDownButtonUIElement because the ribbon group ui element is only
				// available while the group is being positioned.
				// 
				return null != this.DropDownButtonUIElement;
			}
		}

		string IKeyTipProvider.KeyTipValue
		{
			get
			{
				return this.KeyTip;
			}
		}

		Point IKeyTipProvider.Location
		{
			get
			{
				UIElement uiElement = this.DropDownButtonUIElement;
				if ( null == uiElement )
					return Point.Empty;

				Rectangle r = uiElement.Control.RectangleToScreen( uiElement.Rect );

				// The tip is centred horizontally on the drop-down button and placed at key tip
				// row 3, half a tip height below the button.
				return new Point( (r.Left + r.Right) / 2, this.GetKeyTipCenterLine( 3 ));
			}
		}

		char IKeyTipProvider.Mnemonic
		{
			get
			{
				return Infragistics.Win.Utilities.GetFirstMnemonicChar( ( (IKeyTipProvider)this ).Caption );
			}
		}

		#endregion // IKeyTipProvider

		#region IKeyTipContainer

		void IKeyTipContainer.Deactivate( )
		{
			// hide popup
			this.CloseAllPopups( );
			this.Tab.SetNestedItemWithFocus( new RibbonItem( RibbonItemType.RibbonGroupDropDownButton, this ), true );
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders( )
		{
			return this.GetKeyTipProviders( );
		}
		
		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Accessibility Objects

		/// <summary>
		/// Returns the accessible object that represents the ribbon group.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        [ Browsable( false ) ]
        public AccessibleObject RibbonGroupAccessiblilityObject
        {
			get
			{
				if ( null == this.ribbonGroupAccessibilityObject )
				{
					object[] args = new object[] { Infragistics.Win.UltraWinToolbars.Ribbon.RibbonAccessibleObjectContext.RibbonGroup, this };
					// Accessible objects are created through the manager, so it can supply its own
					// types; the ribbon and manager must exist when they are first read.
					this.ribbonGroupAccessibilityObject = this.Ribbon.ToolbarsManager.CreateAccessibilityInstance( args );
				}

				return this.ribbonGroupAccessibilityObject;
			}
        }

        /// <summary>
        /// Returns the accessible object that represents the drop down button of the ribbon group.
        /// </summary>
        [ Browsable( false ), EditorBrowsable(EditorBrowsableState.Advanced) ]
        public AccessibleObject RibbonGroupButtonAccessiblilityObject
        {
			get
			{
				if ( null == this.ribbonGroupButtonAccessibilityObject )
				{
					object[] args = new object[] { Infragistics.Win.UltraWinToolbars.Ribbon.RibbonAccessibleObjectContext.RibbonGroupButton, this };
					this.ribbonGroupButtonAccessibilityObject = this.Ribbon.ToolbarsManager.CreateAccessibilityInstance( args );
				}

				return this.ribbonGroupButtonAccessibilityObject;
			}
        }

		/// <summary>
		/// Returns the accessible object that represents the dialog box launcher of the ribbon group.
		/// </summary>
		[Browsable(false)]
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public AccessibleObject DialogBoxLauncherAccessiblilityObject
		{
			get
			{
				if ( null == this.dialogBoxLauncherAccessibilityObject )
				{
					object[] args = new object[] { Infragistics.Win.UltraWinToolbars.Ribbon.RibbonAccessibleObjectContext.DialogBoxLauncher, this };
					this.dialogBoxLauncherAccessibilityObject = this.Ribbon.ToolbarsManager.CreateAccessibilityInstance( args );
				}

				return this.dialogBoxLauncherAccessibilityObject;
			}
		}

		#endregion //Accessibility Objects
	}
}
