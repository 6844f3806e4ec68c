/*
 * Holds the menu display settings of one owner: popup style, side strip visibility, text, width
 * and image padding, label display style, and three appearances. Each setter compares before
 * assigning and raises a property change only when the value really changes. The appearances live
 * in AppearanceHolder objects that are created on first use, hooked to SubObjectPropChangeHandler
 * and bound to the toolbars manager's Appearances collection once a manager is reachable;
 * Initialize and SyncAppearances rebind them later. Serialization writes only the values whose
 * ShouldSerialize method returns true, and deserialization maps each entry name to a switch case
 * through one static name table. Reset, Clone/InitializeFrom and ShouldSerialize each cover the
 * same set of properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    [ Serializable ]
    [ TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) ) ]
	public partial class MenuSettings : SettingsBase, System.Runtime.Serialization.ISerializable
	{
		#region Private Members
		/// <summary>
		/// Null until the SideStripAppearance getter or setter first runs, or until a deserialized
		/// holder is assigned; HasSideStripAppearance checks for null so it never forces creation.
		/// </summary>
		private AppearanceHolder	sideStripAppearanceHolder	= null;
		private AppearanceHolder	iconAreaAppearanceHolder	= null;
		private AppearanceHolder	iconAreaExpandedAppearanceHolder	= null;
		/// <summary>
		/// Default is the value that ShouldSerializePopupStyle skips and ResetPopupStyle restores.
		/// </summary>
		private UltraWinToolbars.PopupStyle		popupStyle		= UltraWinToolbars.PopupStyle.Default;
		private DefaultableBoolean			isSideStripVisible = DefaultableBoolean.Default;
		/// <summary>
		/// Starts as null, but ResetSideStripText stores an empty string;
		/// ShouldSerializeSideStripText treats both as having nothing to write.
		/// </summary>
		private string						sideStripText = null;
		/// <summary>
		/// Zero is the unset value: ShouldSerializeSideStripWidth skips it and ResetSideStripWidth
		/// restores it.
		/// </summary>
		private int							sideStripWidth = 0;
		/// <summary>
		/// -1 is the unset value, so 0 is a real padding that still gets serialized.
		/// </summary>
		private int							sideStripImagePadding = -1;
		private LabelMenuDisplayStyle		labelDisplayStyle = LabelMenuDisplayStyle.Default;
        #endregion Private Members
		
		#region Constructor
		/// <summary>
		/// The owner goes to the base class; the fields keep their declared defaults, so a new
		/// instance has nothing to serialize.
		/// </summary>
		internal MenuSettings( object owner ) : base( owner )
		{
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The SerializationInfo</param>
        /// <param name="context">The StreamingContext</param>
        protected MenuSettings( SerializationInfo info, StreamingContext context )
            :
            base( info, context )
        {
            // The name-to-index table is built by the first deserialization and kept in a static
            // field, so every later instance reuses it.
            if ( null == SerializationHelper.properties )
            {
                // The ten keys must match the case numbers of the switch below and the names
                // written in GetObjectData; a new property needs an entry in all three places.
                Hashtable props = new Hashtable( 20, 0.5f );
                props.Add( "IconAreaAppearance", 0 );
                props.Add( "IconAreaExpandedAppearance", 1 );
                props.Add( "IsSideStripVisible", 2 );
                props.Add( "LabelDisplayStyle", 3 );
                props.Add( "PopupStyle", 4 );
                props.Add( "SideStripAppearance", 5 );
                props.Add( "SideStripImagePadding", 6 );
                props.Add( "SideStripText", 7 );
                props.Add( "SideStripWidth", 8 );
                props.Add( "Tag", 9 );
                SerializationHelper.properties = props;
            }

            
            //	Initialize members.
            //
            sideStripAppearanceHolder	= null;
            // Entries missing from the stream leave these defaults, which are the same values the
            // ShouldSerialize methods compare against, so a round trip keeps unset properties
            // unset.
            iconAreaAppearanceHolder	= null;
            iconAreaExpandedAppearanceHolder	= null;
            popupStyle		= UltraWinToolbars.PopupStyle.Default;
            isSideStripVisible = DefaultableBoolean.Default;
            sideStripText = null;
            sideStripWidth = 0;
            sideStripImagePadding = -1;
            labelDisplayStyle = LabelMenuDisplayStyle.Default;
		
			//	visitall for the given serialized nvp's.
            //
			SerializationInfoEnumerator siEnum = info.GetEnumerator();
			// Each entry in the stream is visited once; entries with names not in the table fall
			// through without effect.
			while ( siEnum.MoveNext() )
			{
				SerializationEntry entry = siEnum.Current;
				string tmpStr = entry.Name;
				object tempObj = tmpStr;

				// tempObj first holds the name as the lookup key and is then replaced by the boxed
				// index, or by null for an unknown name. For example "SideStripWidth" yields 8 and
				// reaches the sideStripWidth case.
				if ( tmpStr != null && ( tempObj = SerializationHelper.properties[ tempObj ] ) != null ) 
                    switch ( (int)tempObj )
                    {
                        case 0:
                        {
                            // A holder read here gets no SubObjectPropChanged handler and no
                            // Collection; Initialize adds both once a ToolbarsManager becomes
                            // reachable.
                            this.iconAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.iconAreaAppearanceHolder );
                            break;
                        }
                        case 1:
                        {
                            this.iconAreaExpandedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.iconAreaExpandedAppearanceHolder );
                            break;
                        }
                        case 2:
                        {
                            this.isSideStripVisible = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.isSideStripVisible );
                            break;
                        }
                        case 3:
                        {
                            this.labelDisplayStyle = (LabelMenuDisplayStyle)Utils.DeserializeProperty( entry, typeof( LabelMenuDisplayStyle ), this.labelDisplayStyle );
                            break;
                        }
                        case 4:
                        {
                            this.popupStyle = (PopupStyle)Utils.DeserializeProperty( entry, typeof( PopupStyle ), this.popupStyle );
                            break;
                        }
                        case 5:
                        {
                            this.sideStripAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.sideStripAppearanceHolder );
                            break;
                        }
                        case 6:
                        {
                            // Each case casts the returned object to the field's type, so the
                            // entry must deserialize to that type or the cast throws.
                            this.sideStripImagePadding = (int)Utils.DeserializeProperty( entry, typeof( int ), this.sideStripImagePadding );
                            break;
                        }
                        case 7:
                        {
                            this.sideStripText = (string)Utils.DeserializeProperty( entry, typeof( string ), this.sideStripText );
                            break;
                        }
                        case 8:
                        {
                            this.sideStripWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.sideStripWidth );
                            break;
                        }
                        case 9:
                        {
                            // Tag is read by the base class rather than stored in a field here.
                            base.DeserializeTag( entry );
                            break;
                        }
                    }
				
			}
		}
		#endregion Constructor

		#region GetObjectData
		
		/// <summary>
		/// Implements ISerializable.GetObjectData().
		/// </summary>
		/// <param name="info">The SerializationInfo</param>
		/// <param name="context">The StreamingContext</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
            //	Serialize Object
            //
            base.GetObjectData( info, context );
			// The base entries are written first, then each property only when its ShouldSerialize
			// method says so; the names must match the keys of the table in the deserializing
			// constructor, which dispatches by name, so the write order does not matter.
			if (this.ShouldSerializeIconAreaAppearance())
				Utils.SerializeProperty(info, "IconAreaAppearance", this.iconAreaAppearanceHolder);

			if (this.ShouldSerializeIconAreaExpandedAppearance())
				Utils.SerializeProperty(info, "IconAreaExpandedAppearance", this.iconAreaExpandedAppearanceHolder);

			if (this.ShouldSerializeLabelDisplayStyle())
				Utils.SerializeProperty(info, "LabelDisplayStyle", this.labelDisplayStyle);

			if (this.ShouldSerializeIsSideStripVisible())
				Utils.SerializeProperty(info, "IsSideStripVisible", this.isSideStripVisible);

			if (this.ShouldSerializePopupStyle())
				Utils.SerializeProperty(info, "PopupStyle", this.popupStyle);

			if (this.ShouldSerializeSideStripAppearance())
				Utils.SerializeProperty(info, "SideStripAppearance", this.sideStripAppearanceHolder);

			if (this.ShouldSerializeSideStripImagePadding())
				Utils.SerializeProperty(info, "SideStripImagePadding", this.sideStripImagePadding);

			if (this.ShouldSerializeSideStripText())
				Utils.SerializeProperty(info, "SideStripText", this.sideStripText);

			if (this.ShouldSerializeSideStripWidth())
				Utils.SerializeProperty(info, "SideStripWidth", this.sideStripWidth);

		}

		#endregion // GetObjectData

		#region Clone
		/// <summary>
		/// The copy is bound to newOwner and takes its values from this instance through
		/// InitializeFrom.
		/// </summary>
		internal override SettingsBase Clone(object newOwner)
		{
			MenuSettings ss = new MenuSettings(newOwner);
			ss.InitializeFrom(this);
			return ss;
		}

		#endregion // Clone

		#region InitializeFrom
		internal override void InitializeFrom(SettingsBase settings )
		{
			// The base part is copied for any SettingsBase; the menu-specific part is copied only
			// when the source is a MenuSettings.
			base.InitializeFrom( settings );

			MenuSettings origSettings = settings as MenuSettings;

			if ( origSettings == null )
				return;

			// Appearances are cloned rather than shared, so a later change on one side does not
			// reach the other. They are copied only when the source has one, so a target that
			// already has an appearance keeps it when the source has none.
			if (origSettings.HasIconAreaAppearance)
				IconAreaAppearance = (AppearanceBase)origSettings.IconAreaAppearance.Clone();
			if (origSettings.HasIconAreaExpandedAppearance)
				IconAreaExpandedAppearance = (AppearanceBase)origSettings.IconAreaExpandedAppearance.Clone();
			// Scalar values go straight to the fields, bypassing the setters, so no change
			// notification fires and the enum and popup style checks do not run.
			this.isSideStripVisible = origSettings.isSideStripVisible;
			this.labelDisplayStyle = origSettings.labelDisplayStyle;
			this.popupStyle = origSettings.popupStyle;
			if (origSettings.HasSideStripAppearance)
				SideStripAppearance = (AppearanceBase)origSettings.SideStripAppearance.Clone();
			this.sideStripImagePadding = origSettings.sideStripImagePadding;
			this.sideStripText = origSettings.sideStripText;
			this.sideStripWidth = origSettings.sideStripWidth;				
		}

		#endregion // InitializeFrom

		#region Infragistics Internal

		#region IconAreaAppearance

		[ LocalizedDescription("LD_MenuSettings_P_IconAreaAppearance") ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase IconAreaAppearance
		{
			// The holder is created on first read, so callers never reach through a null holder.
			// It is bound to the manager's Appearances only if a manager is already reachable.
			get 
			{
				if (this.iconAreaAppearanceHolder == null)
				{
					this.iconAreaAppearanceHolder = new AppearanceHolder();
					this.iconAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if ( this.ToolbarsManager != null )
						this.iconAreaAppearanceHolder.Collection = ToolbarsManager.Appearances;
				}

				return this.iconAreaAppearanceHolder.Appearance;
			}
			set 
			{
				// The value is assigned when there is no holder yet, when the holder has no
				// appearance, or when the value differs. Assigning the appearance the holder
				// already has is a no-op with no notification.
				if (this.iconAreaAppearanceHolder == null || !this.iconAreaAppearanceHolder.HasAppearance || value != this.iconAreaAppearanceHolder.Appearance)
				{
					if (this.iconAreaAppearanceHolder == null)
					{
						this.iconAreaAppearanceHolder = new AppearanceHolder();
						this.iconAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if ( this.ToolbarsManager != null )
							this.iconAreaAppearanceHolder.Collection = ToolbarsManager.Appearances;
					}

					this.iconAreaAppearanceHolder.Appearance = value;
					this.NotifyPropChange(PropertyIds.IconAreaAppearance);
				}
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]		
		[ Browsable( false ) ]
		public bool HasIconAreaAppearance
		{
			get 
			{
				// Reads the holder without creating it, which is why ShouldSerialize, Reset and
				// InitializeFrom test this instead of calling the getter.
				return	( this.iconAreaAppearanceHolder != null ) &&
						 this.iconAreaAppearanceHolder.HasAppearance;
			}
		}

		protected bool ShouldSerializeIconAreaAppearance()
		{
			// The holder must also report that it has something to serialize; an attached
			// appearance alone is not enough.
			return this.HasIconAreaAppearance && this.iconAreaAppearanceHolder.ShouldSerialize();
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetIconAreaAppearance()
		{
			if (this.HasIconAreaAppearance)
			{
				// Runs only when an appearance is present, so resetting an empty property raises
				// no notification.
				this.iconAreaAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.IconAreaAppearance);
			}
		}

		#endregion // IconAreaAppearance

		#region IconAreaExpandedAppearance

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_IconAreaExpandedAppearance") ]
		public AppearanceBase IconAreaExpandedAppearance
		{
			// Same lazy creation and binding as IconAreaAppearance, against the expanded-state
			// holder.
			get 
			{
				if (this.iconAreaExpandedAppearanceHolder == null)
				{
					this.iconAreaExpandedAppearanceHolder = new AppearanceHolder();
					this.iconAreaExpandedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if ( this.ToolbarsManager != null )
						this.iconAreaExpandedAppearanceHolder.Collection = ToolbarsManager.Appearances;
				}

				return this.iconAreaExpandedAppearanceHolder.Appearance;
			}
			set 
			{
				// Same guard as the IconAreaAppearance setter: only a missing holder, an empty
				// holder or a different value leads to assignment and notification.
				if (this.iconAreaExpandedAppearanceHolder == null || !this.iconAreaExpandedAppearanceHolder.HasAppearance || value != this.iconAreaExpandedAppearanceHolder.Appearance)
				{
					if (this.iconAreaExpandedAppearanceHolder == null)
					{
						this.iconAreaExpandedAppearanceHolder = new AppearanceHolder();
						this.iconAreaExpandedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if ( this.ToolbarsManager != null )
							this.iconAreaExpandedAppearanceHolder.Collection = ToolbarsManager.Appearances;
					}

					this.iconAreaExpandedAppearanceHolder.Appearance = value;
					this.NotifyPropChange(PropertyIds.IconAreaExpandedAppearance);
				}
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]		
		[ Browsable( false ) ]
		public bool HasIconAreaExpandedAppearance
		{
			get 
			{
				return	( this.iconAreaExpandedAppearanceHolder != null ) &&
					this.iconAreaExpandedAppearanceHolder.HasAppearance;
			}
		}

		protected bool ShouldSerializeIconAreaExpandedAppearance()
		{
			return this.HasIconAreaExpandedAppearance && this.iconAreaExpandedAppearanceHolder.ShouldSerialize();
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetIconAreaExpandedAppearance()
		{
			// Resets and notifies only when an expanded appearance is present.
			if (this.HasIconAreaExpandedAppearance)
			{
				this.iconAreaExpandedAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.IconAreaExpandedAppearance);
			}
		}
		#endregion // IconAreaExpandedAppearance

		#region IsSideStripVisible

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_IsSideStripVisible") ]
		public DefaultableBoolean IsSideStripVisible
		{
			get
			{
				return this.isSideStripVisible;
			}
			set
			{
				// Assigning the current value again raises no notification.
				if ( this.isSideStripVisible != value )
				{
					this.isSideStripVisible = value;
					this.NotifyPropChange(PropertyIds.IsSideStripVisible);
				}
			}
		}

		protected bool ShouldSerializeIsSideStripVisible()
		{
			return ( this.isSideStripVisible != DefaultableBoolean.Default );
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetIsSideStripVisible()
		{
			// Goes through the setter, so a notification fires only if the value was not already
			// Default.
			this.IsSideStripVisible = DefaultableBoolean.Default;
		}

		#endregion // IsSideStripVisible

		#region LabelDisplayStyle

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_LabelDisplayStyle") ]
		public LabelMenuDisplayStyle LabelDisplayStyle
		{
			get
			{
				return this.labelDisplayStyle;
			}
			set
			{
				if ( this.labelDisplayStyle != value )
				{
					// An integer cast to the enum that names no defined member throws here, before
					// the field changes.
					if ( !System.Enum.IsDefined( typeof(LabelMenuDisplayStyle), value ) )
						throw new InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_128") );

					this.labelDisplayStyle = value;
					this.NotifyPropChange(PropertyIds.LabelDisplayStyle);
				}
			}
		}

		internal protected bool ShouldSerializeLabelDisplayStyle()
		{
			return ( this.labelDisplayStyle != LabelMenuDisplayStyle.Default );
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetLabelDisplayStyle()
		{
			this.LabelDisplayStyle = LabelMenuDisplayStyle.Default;
		}

		#endregion // LabelDisplayStyle

		#region PopupStyle

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_PopupStyle") ]
		public PopupStyle PopupStyle
		{
			get
			{
				return this.popupStyle;
			}
			set
			{
				if ( this.popupStyle != value )
				{
					// Two checks in order: the value must be a defined PopupStyle, then, only when
					// the owner is a PopupMenuTool, that tool must allow the style. Owners of
					// other types skip the second check. If either check throws, the field keeps
					// its old value.
					if ( !System.Enum.IsDefined( typeof(PopupStyle), value ) )
						throw new InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_31") );

					// validate the popupstyle
					//
					PopupMenuTool popupMenuTool = this.Owner as PopupMenuTool;

					// The owner-specific rule lives in PopupMenuTool.AllowPopupStyle and raises
					// InvalidOperationException rather than an argument exception.
					if ( popupMenuTool != null && !popupMenuTool.AllowPopupStyle(value) )
						throw new System.InvalidOperationException(SR.GetString("InvalidPopupStyleForMenu"));

					this.popupStyle = value;
					this.NotifyPropChange(PropertyIds.PopupStyle);
				}
			}
		}

		internal protected bool ShouldSerializePopupStyle()
		{
			return ( this.popupStyle != UltraWinToolbars.PopupStyle.Default );
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetPopupStyle()
		{
			// Resetting passes Default through the setter, so it also goes through the
			// PopupMenuTool check when the owner is one.
			this.PopupStyle = UltraWinToolbars.PopupStyle.Default;
		}

		#endregion // PopupStyle

		#region SideStripAppearance

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_SideStripAppearance") ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public AppearanceBase SideStripAppearance
		{
			get 
			{
				if (this.sideStripAppearanceHolder == null)
				{
					this.sideStripAppearanceHolder = new AppearanceHolder();
					this.sideStripAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					if ( this.ToolbarsManager != null )
						this.sideStripAppearanceHolder.Collection = ToolbarsManager.Appearances;
				}

				return this.sideStripAppearanceHolder.Appearance;
			}
			set 
			{
				// Same guard as the other appearance setters; a new holder is bound to the
				// manager's Appearances when a manager is reachable.
				if (this.sideStripAppearanceHolder == null || !this.sideStripAppearanceHolder.HasAppearance || value != this.sideStripAppearanceHolder.Appearance)
				{
					if (this.sideStripAppearanceHolder == null)
					{
						this.sideStripAppearanceHolder = new AppearanceHolder();
						this.sideStripAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if ( this.ToolbarsManager != null )
							this.sideStripAppearanceHolder.Collection = ToolbarsManager.Appearances;
					}

					this.sideStripAppearanceHolder.Appearance = value;
					this.NotifyPropChange(PropertyIds.SideStripAppearance);
				}
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]		
		[ Browsable( false ) ]
		public bool HasSideStripAppearance
		{
			get 
			{
				return	( this.sideStripAppearanceHolder != null ) &&
						 this.sideStripAppearanceHolder.HasAppearance;
			}
		}

		protected bool ShouldSerializeSideStripAppearance()
		{
			return this.HasSideStripAppearance && this.sideStripAppearanceHolder.ShouldSerialize();
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetSideStripAppearance()
		{
			if (this.HasSideStripAppearance)
			{
				// Resets and notifies only when a side strip appearance is present.
				this.sideStripAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.SideStripAppearance);
			}
		}

		#endregion // SideStripAppearance

		#region SideStripImagePadding

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_SideStripImagePadding") ]
		public int SideStripImagePadding
		{
			get
			{
				return this.sideStripImagePadding;
			}
			set
			{
				// No range check: any integer is stored, including negative values other than -1.
				if ( this.sideStripImagePadding != value )
				{
					this.sideStripImagePadding = value;
					this.NotifyPropChange(PropertyIds.SideStripImagePadding);
				}
			}
		}

		internal protected bool ShouldSerializeSideStripImagePadding()
		{
			// Only -1 counts as unset; every other value, including 0, is written.
			return ( this.sideStripImagePadding != -1 );
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetSideStripImagePadding()
		{
			this.SideStripImagePadding = -1;
		}

		#endregion // SideStripImagePadding

		#region SideStripText

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_SideStripText") ]
		[ Localizable( true ) ]
		public string SideStripText
		{
			get
			{
				return this.sideStripText;
			}
			set
			{
				if ( this.sideStripText != value )
				{
					this.sideStripText = value;
					this.NotifyPropChange(PropertyIds.SideStripText);
				}
			}
		}

		internal protected bool ShouldSerializeSideStripText()
		{
			// Null and empty strings are both skipped, so the value after ResetSideStripText is
			// never written.
			return	this.sideStripText != null && 
					sideStripText.Length > 0;
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetSideStripText()
		{
			// Stores an empty string, not the initial null; code reading SideStripText after a
			// reset sees "".
			this.SideStripText = string.Empty;
		}

		#endregion // SideStripText

		#region SideStripWidth

		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_MenuSettings_P_SideStripWidth") ]
		public int SideStripWidth
		{
			get
			{
				return this.sideStripWidth;
			}
			set
			{
				if ( this.sideStripWidth != value )
				{
					// No range check; any integer is stored and announced.
					this.sideStripWidth = value;
					this.NotifyPropChange(PropertyIds.SideStripWidth);
				}
			}
		}

		internal protected bool ShouldSerializeSideStripWidth()
		{
			return ( this.sideStripWidth != 0 );
		}

		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetSideStripWidth()
		{
			this.SideStripWidth = 0;
		}

		#endregion // SideStripWidth

		#region Reset
		
		/// <summary>
		/// Each property is reset through its own reset method, so a change notification fires for
		/// each property that was not already at its default.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.ResetIconAreaAppearance();
			this.ResetIconAreaExpandedAppearance();
			this.ResetIsSideStripVisible();
			this.ResetLabelDisplayStyle();
			this.ResetPopupStyle();
			this.ResetSideStripAppearance();
			this.ResetSideStripText();
			this.ResetSideStripWidth();
			this.ResetSideStripImagePadding();
		}

		#endregion // Reset
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub-object has changed.
		/// </summary>
		/// <param name="propChange">Information about the propert that has changed.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A change from one of the three root appearances is reported under that property's id
			// and returns early, so the base handler does not also report it. The holders are
			// checked in order (side strip, icon area, expanded icon area), and the first match
			// wins. Any other source goes to the base.
			if (this.HasSideStripAppearance && this.sideStripAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.SideStripAppearance, propChange);
				return; // Don't want to do the call which notifies the other objects.
			}
			if (this.HasIconAreaAppearance && this.iconAreaAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.IconAreaAppearance, propChange);
				return; // Don't want to do the call which notifies the other objects.
			}
			if (this.HasIconAreaExpandedAppearance && this.iconAreaExpandedAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.IconAreaExpandedAppearance, propChange);
				return; // Don't want to do the call which notifies the other objects.
			}

			base.OnSubObjectPropChanged(propChange);
		}

		#endregion // OnSubObjectPropChanged

		#region Initialize
        /// <summary>
        /// Called after the object has been added to its owner.
        /// </summary>
        /// <param name="owner">The new owner</param>
		internal protected override void Initialize(object owner)
		{
			// Records whether a manager was already reachable before base.Initialize runs, so the
			// binding below happens only on the change from no manager to a manager.
			bool wasInitialized = ( null != this.ToolbarsManager );

			base.Initialize(owner);

			if ( !wasInitialized && null != this.ToolbarsManager )
			{
				// Holders created before a manager existed, such as those read during
				// deserialization, get the manager's Appearances collection and the change handler
				// here. Holders that do not exist yet are bound when they are created.
				if (this.iconAreaAppearanceHolder != null)
				{
					this.iconAreaAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.iconAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.iconAreaExpandedAppearanceHolder != null)
				{
					this.iconAreaExpandedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.iconAreaExpandedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.sideStripAppearanceHolder != null)
				{
					this.sideStripAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.sideStripAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		#endregion // Initialize

		#region ShouldSerialize
		
		/// <summary>
		/// Determines if any property of the appearance needs to be serialized.
		/// </summary>
		/// <returns>True if any properties need to be serialized.</returns>
		internal protected override bool ShouldSerialize()
		{
			// The checks short-circuit: the first one that returns true decides, and later checks
			// are not evaluated.
			return base.ShouldSerialize() ||
				this.ShouldSerializeIconAreaAppearance() ||
				this.ShouldSerializeIconAreaExpandedAppearance() ||
				this.ShouldSerializeIsSideStripVisible() ||
				this.ShouldSerializeLabelDisplayStyle() ||
				this.ShouldSerializePopupStyle() ||
				this.ShouldSerializeSideStripAppearance() ||
				this.ShouldSerializeSideStripImagePadding() ||
				this.ShouldSerializeSideStripText() ||
				this.ShouldSerializeSideStripWidth();
		}
		#endregion //ShouldSerialize

		#region SyncAppearances
		internal override void SyncAppearances(AppearancesCollection appearances)
		{
			// Only existing holders are rebound to the given collection; holders created later
			// take ToolbarsManager.Appearances in their getter or setter instead.
			base.SyncAppearances (appearances);

			if (this.iconAreaAppearanceHolder != null)
				this.iconAreaAppearanceHolder.Collection = appearances;
			if (this.iconAreaExpandedAppearanceHolder != null)
				this.iconAreaExpandedAppearanceHolder.Collection = appearances;
			if (this.sideStripAppearanceHolder != null)
				this.sideStripAppearanceHolder.Collection = appearances;
		}
		#endregion //SyncAppearances

		#endregion // Infragistics Internal
	}
}
