using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.AppStyling;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ContextualTabGroup
	/// <summary>
	/// Represents a ContextualTabGroup contained by a ContextualTabGroups collection.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ContextualTabGroupConverter))]
	public class ContextualTabGroup : Infragistics.Shared.KeyedSubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Nested Types

		/// <summary>
		/// Type converter for the <see cref="ContextualTabGroup"/>.
		/// </summary>
		public class ContextualTabGroupConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Overridden. Returns whether this object supports a standard set of values that can be picked from a list.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is being invoked. This parameter or properties of this parameter can be null.</param>
			/// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to. </param>
			/// <returns>true if the <see cref="ContextualTabGroup.ContextualTabGroupConverter.ConvertTo"/> method can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Overridden. Converts the given value object to the specified type, using the arguments.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is being invoked. This parameter or properties of this parameter can be null.</param>
			/// <param name="culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The <see cref="Object"/> to convert.</param>
			/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
			/// <returns>An <see cref="Object"/> that represents the converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
			{
				Type type = null;

				if (destinationType == typeof(InstanceDescriptor))
				{
					type = value.GetType();
					ConstructorInfo constr = null;
					ContextualTabGroup tabGroup = (ContextualTabGroup)value;
					constr = type.GetConstructor(new Type[] { typeof(string), typeof(string) });

					// The designer emits a call to the (key, caption) constructor; every other
					// property must be written separately, so only Key and Caption survive through
					// this descriptor. The false flag marks the description as incomplete.
					return new InstanceDescriptor(constr, new object[] { tabGroup.Key, tabGroup.Caption }, false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion Nested Types

		#region Constants
		
		/// <summary>
		/// A null caption is the default, so the key-only constructor is what gives a group a
		/// caption.
		/// </summary>
		private const string DefaultCaption = null;
		private const bool DefaultVisible = true;
		#endregion //Constants

		#region Private Vars

		/// <summary>
		/// Prefix used for the keys of merge groups created from MDI child groups.
		/// </summary>
		internal const string MDI_MERGE_CONTEXTUALTABGROUP_PREFIX_KEY = "_mdichild.merge.contextualtabgroup.key_";

		private string caption = DefaultCaption;
		private RibbonGroupSettings groupSettings;
		private ContextualTabsCollection tabs;
		private RibbonTabSettings tabSettings;
		private AppearanceHolder captionAppearanceHolder;

		private bool visible = DefaultVisible;

		private int index;
		private bool inherited;
		private bool isMdiMergeContextualTabGroup;
		private ContextualTabGroup underlyingContextualTabGroup;
		private ContextualTabGroupAccessibleObject contextualTabGroupAccessibilityObject = null;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ContextualTabGroup"/> class.
		/// </summary>
		public ContextualTabGroup(string key) : this(key, key) { }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ContextualTabGroup"/> class.
		/// </summary>
		public ContextualTabGroup(string key, string caption) : base(key)
		{
			this.caption = caption;
		}

		/// <summary>
		/// Constructor initializes object state from the info parameter.
		/// </summary>
		/// <param name="info">The SerializationInfo.</param>
		/// <param name="context">The StreamingContext.</param>
		protected ContextualTabGroup(SerializationInfo info, StreamingContext context)
		{
			SerializationEntry entry;

			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while(infoEnum.MoveNext())
				{
				entry = infoEnum.Current;

				// Unknown entry names are ignored, so streams holding extra entries still load.
				switch(entry.Name)
					{
					case "Caption":
						caption = (string)Utils.DeserializeProperty(entry, typeof(string), caption);
						break;
					case "CaptionAppearance":
						captionAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), captionAppearanceHolder);
						break;
					case "GroupSettings":
						groupSettings = (RibbonGroupSettings)Utils.DeserializeProperty(entry, typeof(RibbonGroupSettings), groupSettings);
						break;
					case "TabSettings":
						tabSettings = (RibbonTabSettings)Utils.DeserializeProperty(entry, typeof(RibbonTabSettings), tabSettings);
						break;
					case "Visible":
						visible = (bool)Utils.DeserializeProperty(entry, typeof(bool), visible);
						break;
					case "Key":
						this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
						break;
					case "IsMdiMergeContextualTabGroup":
						isMdiMergeContextualTabGroup = (bool)Utils.DeserializeProperty(entry, typeof(bool), isMdiMergeContextualTabGroup);
						break;								
					case "Tag":
						this.DeserializeTag(entry);
						break;
					default:
						break;
					}
				}
		}

		internal ContextualTabGroup(string key, string caption, bool isMdiMergeContextualTabGroup) : this(key, caption)
		{
			this.isMdiMergeContextualTabGroup = isMdiMergeContextualTabGroup;
		}

		#endregion Constructor

		#region Base Overrides

		#region GetObjectData
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Values equal to their defaults are not written; the deserializing constructor leaves
			// the field defaults in place for any missing entry.
			if (this.caption != null)
				Utils.SerializeProperty(info, "Caption", this.caption);

			if (captionAppearanceHolder != null)
				Utils.SerializeProperty(info, "CaptionAppearance", this.captionAppearanceHolder);
			
			if (this.ShouldSerializeGroupSettings())
				Utils.SerializeProperty(info, "GroupSettings", this.groupSettings);

			if (this.ShouldSerializeTabSettings())
				Utils.SerializeProperty(info, "TabSettings", this.tabSettings);

			if (this.visible != DefaultVisible)
				Utils.SerializeProperty(info, "Visible", this.visible);

			if (this.ShouldSerializeKey())
				Utils.SerializeProperty(info, "Key", this.Key);
			
			this.SerializeTag(info);

            if (this.isMdiMergeContextualTabGroup)
                Utils.SerializeProperty(info, "IsMdiMergeContextualTabGroup", this.isMdiMergeContextualTabGroup);
			
			// Derived types add their data after the base entries.
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// For derived class' use only. Called when the object is serialized.
		/// </summary>
		/// <param name="info">The SerializationInfo to store the objects state.</param>
		/// <param name="context">The StreamingContext indicating the destination of the stream.</param>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
		#endregion GetObjectData

        #region OnDeserialization
        void IDeserializationCallback.OnDeserialization(object sender)
        {
			// initialize operations
			//
			if ( this.groupSettings != null )
				this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.tabs != null )
				this.tabs.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.tabSettings != null )
				this.tabSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.captionAppearanceHolder != null )
				this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization(sender);
		}

		/// <summary>
		/// For derived class' use only. Called after deserialization of an object of this type.
		/// </summary>
		/// <param name="sender">Origin of the event.</param>
		protected virtual void OnDeserialization(object sender) { }
		
		#endregion //OnDeserialization 
        
		#region OnAddedToCollection
		/// <summary>
		/// Called after the subobject is added to a collection.
		/// </summary>
		protected override void OnAddedToCollection( KeyedSubObjectsCollectionBase primaryCollection )
		{
			// If the item is being added to a contextual tab group collection
			//
			if ( primaryCollection is ContextualTabGroupCollection )
			{
				base.OnAddedToCollection( primaryCollection );

				this.Initialize( );
			}			
		}
		#endregion // OnAddedToCollection

		#region OnDispose

		/// <summary>
		/// Called before the item is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			this.DisposeAppearanceHolder(ref this.captionAppearanceHolder);

			if (this.HasTabSettings)
				this.TabSettings.Dispose();

			if (this.HasGroupSettings)
				this.GroupSettings.Dispose();

			if (this.tabs != null)
				this.tabs.Dispose();

			base.OnDispose();
		}
		#endregion OnDispose

		#region OnRemovedFromCollection
		/// <summary>
		/// Called after the item has been removed from a collection.
		/// </summary>
		protected override void OnRemovedFromCollection( KeyedSubObjectsCollectionBase primaryCollection )
		{
			base.OnRemovedFromCollection( primaryCollection );
		}
		#endregion // OnRemovedFromCollection

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property on a sub object has changed. This is caused by either a call
		/// to NotifyPropChange on a sub obbject, or by a property setting on a subobject for which
		/// no matching event id could be found.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			PropertyIds id;

			if (propChange.Source == this.tabs)
			{
				// Just return - if the change is triggered by the Tabs collection, we
				// dont really care about it because if TabGroupPropChanged occurs, 
				// we'll get one of the events below.
				//
				if (propChange.Trigger != null)
					return;

				id = PropertyIds.Tabs;
			}
			else if (propChange.Source == this.tabSettings)
				id = PropertyIds.TabSettings;
            else if (propChange.Source == this.groupSettings)
			{
				this.ProcessGroupSettingsChange(propChange.Trigger);
				id = PropertyIds.GroupSettings;
			}
			else if (this.captionAppearanceHolder != null && propChange.Source == this.captionAppearanceHolder.RootAppearance)
				id = PropertyIds.CaptionAppearance;
            else if (propChange.Source == this.underlyingContextualTabGroup)
            {
                if (propChange.PropId.Equals(PropertyIds.Visible))
                    this.Visible = this.underlyingContextualTabGroup.Visible;

                return;
            }
            else
				id = (PropertyIds)(-1);

            this.NotifyPropChange(id, propChange);
		}
		#endregion //OnSubObjectPropChanged

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string that contains the inherited marker, the key and the caption of the object.</returns>
		public override string ToString()
		{
			return String.Format("{0}[ {1} ] - {2}",
				this.Inherited ? "*" : String.Empty,
				this.Key,
				this.Caption);
		}
		#endregion ToString

		#endregion //Base Overrides

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns or sets the caption for the contextual tab group.
		/// </summary>
		[LocalizedDescription("LD_ContextualTabGroup_P_Caption")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(DefaultCaption)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption
		{
			get { return this.caption; }
			set
			{
				if (value != this.caption)
				{
					this.VerifyCanBeModified();

					this.caption = value;

					this.NotifyPropChange(PropertyIds.Caption);
				}
			}
		}

		/// <summary>
		/// Used to resolve the caption appearance for the contextual tab group.
		/// </summary>
		[LocalizedDescription("LD_ContextualTabGroup_P_CaptionAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase CaptionAppearance
		{
			get
			{
				if ( this.captionAppearanceHolder == null )
					this.CreateAppearanceHolder(ref this.captionAppearanceHolder);

				return this.captionAppearanceHolder.Appearance;
			}
			set
			{
				this.SetAppearanceHolder(ref this.captionAppearanceHolder,value);
				this.NotifyPropChange(PropertyIds.CaptionAppearance);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="CaptionAppearance"/> holds an instance of an appearance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasCaptionAppearance
		{
			get { return this.captionAppearanceHolder != null && captionAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="CaptionAppearance"/> needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeCaptionAppearance()
		{
			return  this.captionAppearanceHolder != null && this.captionAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="CaptionAppearance"/> of this instance.
		/// </summary>
		public void ResetCaptionAppearance()
		{
			if (this.HasCaptionAppearance)
			{
				this.captionAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.CaptionAppearance);
			}
		}

		/// <summary>
		/// Returns or sets a value that determines the settings for <see cref="RibbonGroup"/> instances
		/// assigned to this <see cref="ContextualTabGroup"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ContextualTabGroup_P_GroupSettings")]
		public RibbonGroupSettings GroupSettings
		{
			get
			{
				if ( this.groupSettings == null )
				{
					this.groupSettings = new RibbonGroupSettings(this);
					this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
	
				return this.groupSettings;
			}
		}

		/// <summary>
		/// Returns true if the object instance has been created.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasGroupSettings
		{
			get { return null != this.groupSettings; }
		}

		/// <summary>
		/// Returns true if the object will be serialized.
		/// </summary>
		public bool ShouldSerializeGroupSettings()
		{
			return this.groupSettings != null && this.groupSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the GroupSettings to its default values.
		/// </summary>
		public void ResetGroupSettings()
		{
			if (this.groupSettings != null)
				this.groupSettings.Reset();
		}

		/// <summary>
		/// Returns the parent ContextualTabGroups collection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContextualTabGroupCollection ParentCollection
		{
			get { return (ContextualTabGroupCollection)this.PrimaryCollection; }
		}

		/// <summary>
		/// Returns the associated <see cref="Ribbon"/> instance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Ribbon Ribbon
		{
			get
			{
				ContextualTabGroupCollection parent = this.ParentCollection;

				return parent != null
					? parent.Ribbon
					: null;
			}
		}

		/// <summary>
		/// Returns a collection of tabs associated with the group.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContextualTabsCollection Tabs
		{
			get
			{
				if (this.tabs == null)
				{
					this.tabs = new ContextualTabsCollection(this);
					this.tabs.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.tabs;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Tabs"/> collection has been initialized with
		/// new instances.
		/// </summary>
		public bool ShouldSerializeTabs()
		{
			return this.tabs != null && this.tabs.Count > 0;
		}

		/// <summary>
		/// Clears the contents of the <see cref="Tabs"/> collection.
		/// </summary>
		public void ResetTabs()
		{
			if (this.tabs != null)
				this.tabs.Clear();
		}

		/// <summary>
		/// Returns or sets a value that determines the settings for <see cref="RibbonTab"/> instances
		/// assigned to this <see cref="ContextualTabGroup"/>.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_ContextualTabGroup_P_TabSettings")]
		public RibbonTabSettings TabSettings
		{
			get
			{
				if (this.tabSettings == null)
				{
					this.tabSettings = new RibbonTabSettings(this);
					this.tabSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tabSettings;
			}
		}

		/// <summary>
		/// Returns true if the object instance has been created.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasTabSettings
		{
			get { return null != this.tabSettings; }
		}

		/// <summary>
		/// Returns true if the object will be serialized.
		/// </summary>
		public bool ShouldSerializeTabSettings()
		{
			return this.tabSettings != null && this.tabSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the TabSettings to its default values.
		/// </summary>
		public void ResetTabSettings()
		{
			if (this.tabSettings != null)
				this.tabSettings.Reset();
		}
		#endregion Public Properties

		#region Private Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal UIElement UIElement
		{
			get 
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (manager == null)
					return null;

				return manager.GetUIElement(typeof(ContextualTabGroupCaptionUIElement), this);
			}
		}

		/// <summary>
		/// Returns the <see cref="ContextualTabGroup"/> which is merged with this one from an MDI child form.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContextualTabGroup UnderlyingContextualTabGroup
		{
			get { return this.underlyingContextualTabGroup; }
		}

		/// <summary>
		/// Determines whether the <see cref="RibbonTab"/> objects assigned to this 
		/// <see cref="ContextualTabGroup"/> instance are visible.
		/// </summary>
		[DefaultValue(DefaultVisible)]
		[LocalizedDescription("LD_ContextualTabGroup_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible != value)
				{
					this.VerifyCanBeModified();

					this.visible = value;

					this.NotifyPropChange(PropertyIds.Visible);
				}
			}
		}

		internal bool VisibleResolved { get { return this.IsVisible(true); } }
		#endregion Private Properties 

		#endregion Properties

		#region Internal Properties
		internal bool CanBeModified
		{
			// Modification is blocked only when all three hold: the group is inherited, it has a
			// manager, and that manager is in design mode. A group without a manager can always be
			// changed.
			get { return !this.inherited || this.ToolbarsManager == null || !this.ToolbarsManager.IsDesignMode; }
		}

		internal Color DefaultBackColor
		{
			get
			{
				// Groups cycle through six default colours by position: index 0 and 6 get the
				// first colour, 7 gets the second. An index of -1 (not in a collection) gives -1 %
				// 6 = -1, which matches no case and falls through to Transparent.
				switch ( this.Index % 6 )
				{
					case 0:
						return Office2007ColorTable.Colors.ContextualTabGroupBackColorFirstDefault;
					case 1:
						return Office2007ColorTable.Colors.ContextualTabGroupBackColorSecondDefault;
					case 2:
						return Office2007ColorTable.Colors.ContextualTabGroupBackColorThirdDefault;
					case 3:
						return Office2007ColorTable.Colors.ContextualTabGroupBackColorFourthDefault;
					case 4:
						return Office2007ColorTable.Colors.ContextualTabGroupBackColorFifthDefault;
					case 5:
						return Office2007ColorTable.Colors.ContextualTabGroupBackColorSixthDefault;
				}

				return Color.Transparent;
			}
		}

		/// <summary>
		/// Returns the index of the item in the <see cref="ContextualTabGroupCollection"/>
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		internal int Index
		{
			get
			{
				if ( this.ParentCollection != null )
				{
					// The cached index is reused only while it still points back at this instance;
					// after inserts or removals it is looked up again with IndexOf.
					if ( this.index < 0 || this.index >= this.ParentCollection.Count || this.ParentCollection[ this.index ] != this )
						this.index = this.ParentCollection.IndexOf( this );
				}
				else
					this.index = -1;

				return this.index;
			}
		}

		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		internal bool IsHiddenByMdiMerge
		{
			get 
			{
				// A merge group with no underlying child group has nothing to show, so it is
				// treated as hidden no matter what its own Visible flag says.
				if (this.isMdiMergeContextualTabGroup && this.underlyingContextualTabGroup == null)
					return true;

				return false;
			}
		}

		internal bool IsMdiMergeContextualTabGroup { get { return this.isMdiMergeContextualTabGroup; } }

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.Ribbon == null ? null : this.Ribbon.ToolbarsManager;
			}
		}

		internal UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				return manager == null
					? null
					: StyleUtils.GetRole(manager, StyleUtils.Role.RibbonContextualTabGroupCaption);
			}
		}
		#endregion Internal Properties

		#region Public Methods

		#region ShouldSerialize()

		/// <summary>
		/// Returns true if the object will be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			// Key is not checked here; it is written by GetObjectData on its own.
			return this.caption != ContextualTabGroup.DefaultCaption ||
					this.ShouldSerializeCaptionAppearance() ||
					this.ShouldSerializeTag() ||
					this.ShouldSerializeGroupSettings() ||
					this.visible != ContextualTabGroup.DefaultVisible ||
					this.ShouldSerializeTabs() ||
					this.ShouldSerializeTabSettings();

		}
		#endregion //ShouldSerialize

		#region Reset()

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Caption and Visible go through their setters, so this throws NotSupportedException
			// when the group cannot be modified, and it raises change notifications.
			this.Caption = ContextualTabGroup.DefaultCaption;
			this.ResetCaptionAppearance();
			this.ResetTag();
			this.ResetGroupSettings();
			this.ResetTabs();
			this.Visible = ContextualTabGroup.DefaultVisible;			

			this.ResetTabSettings();									   
		}
		#endregion //Reset

		#endregion Public Methods

		#region Internal Methods

		internal RibbonTab GetFirstTab(bool visibleOnly)
		{
			RibbonTab result = null;

			// The result is the tab with the lowest Index, not the first one in this collection,
			// because the tab order here can differ from the ribbon order. Returns null if there
			// are no tabs or none are visible.
			for (int i = 0; i < Tabs.Count; i++)
			{
				RibbonTab tab = this.Tabs[i];

				if (visibleOnly && !tab.VisibleResolved)
					continue;

				if (result == null || tab.Index < result.Index)
					result = tab;
			}

			return result;
		}
		internal void Initialize()
		{
			// Without a manager nothing is initialized; this runs again when the group is added to
			// a collection.
			if (this.ToolbarsManager != null)
			{
				if (this.groupSettings != null)
					this.groupSettings.Initialize(this);

				if (this.tabs != null)
					this.tabs.Initialize(this);

				if (this.tabSettings != null)
					this.tabSettings.Initialize(this);

				// The caption appearance is tied to the manager's appearance collection so that
				// appearances referenced by it resolve there.
				if (this.captionAppearanceHolder != null)
					this.captionAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
			}
		}

		/// <summary>
		/// Only non-default values from the child are copied, so the merge group keeps its own
		/// values wherever the child has none. Appearance and settings are cloned so the two groups
		/// never share instances.
		/// </summary>
		internal void InitializeMdiMergeTabGroupFromChild(ContextualTabGroup group)
		{
			if (group.caption != null)
				this.caption = group.caption;

			if (group.ShouldSerializeCaptionAppearance())
				this.CaptionAppearance = (AppearanceBase)group.CaptionAppearance.Clone();

			if (group.ShouldSerializeTag())
				this.Tag = group.Tag;

			if (group.ShouldSerializeGroupSettings())
			{
				this.groupSettings = (RibbonGroupSettings)group.groupSettings.Clone(this);
				// Cloned settings need the handler attached, or their changes would never reach
				// this group.
				this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			// Visibility is copied only when the child is hidden, so a hidden child can hide the
			// merge group but a visible child cannot show it here.
			if (!group.visible)
				this.visible = group.visible;

			if (group.ShouldSerializeTabSettings())
			{
				this.tabSettings = group.tabSettings.Clone(this);
				this.tabSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		internal void InternalSetUnderlyingTabGroup(ContextualTabGroup underlyingMdiChildTabGroup)
		{
			// Dont duplicate work. For example, a good candidate would be where the MdiTabGroup is visible and we're just
			// getting the visibility change since we were already synchronized.
			//
			if (underlyingMdiChildTabGroup == this.underlyingContextualTabGroup)
				return;

			// This indicates that the manager in our underlying group is no longer the active child manager.
			if (underlyingMdiChildTabGroup != null && underlyingMdiChildTabGroup.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager)
				return;

			// Unhook before assigning so the handler is removed from the old underlying group and
			// never attached twice to the new one.
			this.UnhookUnderlyingContextualTabGroup();
			this.underlyingContextualTabGroup = underlyingMdiChildTabGroup;
			this.HookUnderlyingContextualTabGroup();

			// The merged group takes on the child's visibility right away; later changes arrive
			// through OnSubObjectPropChanged.
			if (this.underlyingContextualTabGroup != null)
				this.Visible = this.underlyingContextualTabGroup.Visible;
		}

		internal void InvalidateCaption()
		{
			UIElement uiElem = this.UIElement;

			if (uiElem != null)
				uiElem.Invalidate();		
		}

		internal void InvalidateGroupLayouts(bool invalidateItems)
		{
			for (int i = 0, count = this.Tabs.Count; i < count; i++)
			{
				this.tabs[i].InvalidateGroupLayouts(invalidateItems);
			}
		}

		internal bool IsVisible(bool considerCustomizeMode)
		{
			// do not modify the visible flag
			if (considerCustomizeMode)
			{
				Ribbon ribbon = this.Ribbon;

				if (ribbon != null && ribbon.Customizing && ribbon.IsDesignMode)
					return true;
			}

			if (this.IsHiddenByMdiMerge)
				return false;

			return this.visible;
		}
		#region SyncAppearances

		internal void SyncAppearances(AppearancesCollection appearances)
		{
			if (this.captionAppearanceHolder != null)
				this.captionAppearanceHolder.Collection = appearances;

			if (this.groupSettings != null)
				this.groupSettings.SyncAppearances(appearances);

			if (this.tabSettings != null)
				this.tabSettings.SyncAppearances(appearances);
		}

		#endregion SyncAppearances

		#region ResolveCaptionAppearance
		internal void ResolveCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			ToolbarStyle style = manager != null
				? manager.StyleResolved
				: ToolbarStyle.Default;

			ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			UIRole uiRole = this.UIRole;

			// Under enforced Office 2007 resolution, text alignment and image are fixed before any
			// style or control appearance is applied, so neither can override them.
			if (manager != null && manager.EnforceOffice2007Resolution)
			{
				if ((AppearancePropFlags.TextHAlign & requestedProps) != 0)
				{
					appearance.TextHAlign = HAlign.Left;
					requestedProps &= ~AppearancePropFlags.TextHAlign;
				}

				if ((AppearancePropFlags.TextVAlign & requestedProps) != 0)
				{
					appearance.TextVAlign = VAlign.Middle;
					requestedProps &= ~AppearancePropFlags.TextVAlign;
				}

				if ((AppearancePropFlags.Image & requestedProps) != 0)
				{
					appearance.Image = null;
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			// Style and control data are merged in the order the resolution info gives. Whatever
			// claims a property first clears its flag, so later sources cannot change it.
			if (orderInfo.UseStyleBefore && uiRole != null)
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (orderInfo.UseControlInfo && this.HasCaptionAppearance)
				this.CaptionAppearance.MergeData( ref appearance, ref requestedProps ); 

			if (orderInfo.UseStyleAfter && uiRole != null)
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// Below this point, defaults fill in only the properties that no earlier source set.
			if (0 != (requestedProps & AppearancePropFlags.TextTrimming))
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacter;
				requestedProps ^= AppearancePropFlags.TextTrimming;
			}

			if (0 != (requestedProps & AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if (0 != (requestedProps & AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}

			if (0 != (requestedProps & AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if (0 != (requestedProps & AppearancePropFlags.ImageVAlign))
			{
				appearance.ImageVAlign = VAlign.Bottom;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			if (style == ToolbarStyle.Office2007)
			{
				if (0 != (requestedProps & AppearancePropFlags.ForeColor))
				{
                    if (this.Ribbon.IsOnGlassArea)
					{
						Form form = this.ToolbarsManager.DockWithinContainer as Form;

						// if the ribbon extends on the glass area and we're on the glass area and the form in which we are 
						// hosted is fully maximized then the forecolor needs to be white
						if (form != null && form.WindowState == FormWindowState.Maximized)
							appearance.ForeColor = Color.White;
						else
							appearance.ForeColor = Color.Black;
					}
					else if (Infragistics.Win.Utilities.IsHighContrast)
						appearance.ForeColor = SystemColors.ActiveCaptionText;
					else
						appearance.ForeColor = Office2007ColorTable.Colors.TabNonSelectedForeColor;

					requestedProps ^= AppearancePropFlags.ForeColor;
				}

				if (0 != (requestedProps & AppearancePropFlags.BackColor))
				{
					if (Infragistics.Win.Utilities.IsHighContrast)
						appearance.BackColor = SystemColors.ActiveCaption;
					else
						appearance.BackColor = this.DefaultBackColor;

					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if (0 != (requestedProps & AppearancePropFlags.BackColor2))
				{
					// We've already resolved the backcolor above - this should be the transparent color regardless of whether
					// or not high contrast mode is used.
					//
					appearance.BackColor2 = System.Drawing.Color.Transparent;
					requestedProps ^= AppearancePropFlags.BackColor2;
				}

				if (Infragistics.Win.Utilities.IsHighContrast && 0 != (requestedProps & AppearancePropFlags.BorderColor))
				{
					appearance.BorderColor = this.DefaultBackColor;
					requestedProps ^= AppearancePropFlags.BorderColor;
				}
			}
			else
			{
				if (0 != (requestedProps & AppearancePropFlags.ForeColor))
				{
					// Use the forecolor resolved for the ribbon's caption area, if any.
					// 
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags props = AppearancePropFlags.ForeColor;
					this.Ribbon.ResolveCaptionAreaAppearance( ref appData, ref props );
					// The caption-area forecolor is used only if one was resolved; otherwise the
					// ForeColor flag stays set for the caller to resolve.
					if ( ! appData.ForeColor.IsEmpty && appData.ForeColor != Color.Empty )
					{
						appearance.ForeColor = appData.ForeColor;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}
				}

				if (0 != (requestedProps & AppearancePropFlags.BackColor))
				{
					appearance.BackColor = Color.Transparent;
					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if (0 != (requestedProps & AppearancePropFlags.BackColor2))
				{
					appearance.BackColor2 = this.DefaultBackColor;
					requestedProps ^= AppearancePropFlags.BackColor2;
				}
			}

			if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
			{
				if (Infragistics.Win.Utilities.IsHighContrast)
					appearance.BackGradientStyle = GradientStyle.None;
				else
					appearance.BackGradientStyle = GradientStyle.Vertical;

				requestedProps ^= AppearancePropFlags.BackGradientStyle;
			}

			// Only a group hidden by its own flag but still resolved as visible, as in ribbon
			// customize mode at design time, is drawn half transparent. An AlphaLevel of 125 out
			// of 255 gives roughly half opacity.
			if (0 != (requestedProps & AppearancePropFlags.AlphaLevel) && !this.visible && this.VisibleResolved)
			{
				appearance.AlphaLevel = 125;
				requestedProps ^= AppearancePropFlags.AlphaLevel;
			}
			
			// Clear all the flags that we do not process in this method.
			//
			requestedProps &= ~(AppearancePropFlags.BackColorDisabled
				| AppearancePropFlags.ForeColorDisabled
				| AppearancePropFlags.ImageBackground
				| AppearancePropFlags.ImageBackgroundDisabled
				| AppearancePropFlags.FontData
				| AppearancePropFlags.BackHatchStyle
                | AppearancePropFlags.BorderColor3DBase
                | AppearancePropFlags.ImageBackgroundAlpha
                | AppearancePropFlags.BackGradientAlignedStatus
                );
		}
		#endregion ResolveCaptionAppearance

		#region VerifyCanBeModified
		internal void VerifyCanBeModified()
		{
			if (!this.CanBeModified)
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_113"));
		}	
		#endregion VerifyCanBeModified

		#endregion Internal Methods

		#region Private Methods

		#region CreateAppearanceHolder
		private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder)
		{
			if (appearanceHolder == null)
			{
				appearanceHolder = new AppearanceHolder();
				// Every holder is hooked when it is created, and DisposeAppearanceHolder unhooks
				// it, so the handler stays attached exactly once for the holder's lifetime.
				appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				// Without a manager the holder has no collection yet; Initialize or
				// SyncAppearances attaches one later.
				if (this.ToolbarsManager != null)
					appearanceHolder.Collection = this.ToolbarsManager.Appearances;
			}
		}
		#endregion CreateAppearanceHolder	
	
		#region DisposeAppearanceHolder

		private void DisposeAppearanceHolder(ref AppearanceHolder appearanceHolder)
		{
			if (appearanceHolder != null)
			{
				appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// The holder is unhooked before it is reset, so the reset raises no notification
				// on this group.
				appearanceHolder.Reset();
				appearanceHolder = null;
			}
		}
		#endregion DisposeAppearanceHolder

		#region HookUnderlyingContextualTabGroup
		private void HookUnderlyingContextualTabGroup()
		{
			if (this.underlyingContextualTabGroup == null)
				return;

			this.underlyingContextualTabGroup.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion HookUnderlyingContextualTabGroup

		#region ProcessGroupSettingsChange
		private void ProcessGroupSettingsChange(PropChangeInfo propChange)
		{
			if (propChange == null || !(propChange.PropId is PropertyIds))
				return;

			PropertyIds id = (PropertyIds)propChange.PropId;

			switch (id)
			{
				// Changing CanCollapse affects how groups size themselves, so all group layouts on
				// the tabs are recomputed, including their items.
				case PropertyIds.CanCollapse:
					this.InvalidateGroupLayouts(true);
					break;
			}
		}
		#endregion ProcessGroupSettingsChange

		#region UnhookUnderlyingContextualTabGroup
		private void UnhookUnderlyingContextualTabGroup()
		{
			if (this.underlyingContextualTabGroup == null)
				return;

			this.underlyingContextualTabGroup.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.underlyingContextualTabGroup = null;
		}

		#endregion UnhookUnderlyingContextualTabGroup	

		#region SetAppearanceHolder

		private void SetAppearanceHolder(ref AppearanceHolder appearanceHolder, AppearanceBase value)
		{
			// The assignment is skipped only when the holder already has this exact appearance.
			if (appearanceHolder == null || !appearanceHolder.HasAppearance || value != appearanceHolder.Appearance)
			{
				if (appearanceHolder == null)
					this.CreateAppearanceHolder(ref appearanceHolder);

				appearanceHolder.Appearance = value;
			}
		}
		#endregion 	// SetAppearanceHolder
		
		#endregion //Private Methods

		#region ContextualTabGroupAccessibilityObject

		/// <summary>
		/// Returns a reference to the <see cref="AccessibleObject"/> associated with the contextual tab group.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public System.Windows.Forms.AccessibleObject ContextualTabGroupAccessibilityObject 
		{
			get 
			{ 
				if (null == this.contextualTabGroupAccessibilityObject)
					this.contextualTabGroupAccessibilityObject = new ContextualTabGroupAccessibleObject(this); 

				return this.contextualTabGroupAccessibilityObject.AccessibleObject; 
			}
		}

		/// <summary>
		/// Accessible object representing a <see cref="ContextualTabGroup"/>.
		/// </summary>
		public class ContextualTabGroupAccessibleObject : AccessibleObjectWrapper
		{
			/// <summary>
			/// Overridden. Returns the Rectangle that contains the object, in screen coordinates. Read-only.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					Rectangle boundsInScreen = Rectangle.Empty;

					ContextualTabGroupCaptionUIElement caption = this.ContextualTabGroupCaptionUIElement;

					if (caption != null)
						boundsInScreen = caption.Rect;

					// If there is no caption element, an empty rectangle is converted, which gives
					// a zero-size rectangle at the container's screen origin.
					boundsInScreen = this.Ribbon.RibbonContainer.RectangleToScreen(boundsInScreen);

					return boundsInScreen;
				}
			}

			/// <summary>
			/// Returns the control that will be used for thread marshalling when accessing this object.
			/// </summary>
			/// <returns>The control that will be used for thread marshalling when accessing this object. The default implementation is to return the associated
			/// UltraToolbarManager's dock container if possible. Otherwise, return the UltraToolbarManager itself. Derived implementations
			/// can override this behavior to return their own control instance.
			/// </returns>
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return this.Ribbon.ToolbarsManager != null 
					? this.Ribbon.ToolbarsManager.DockWithinContainer 
					: null;
			}

			/// <summary>
			/// Overridden. Gets or sets the name of the control.
			/// </summary>
			public override string Name
			{
				get
				{
					string baseName = base.Name;
					
					// A Name set explicitly wins; otherwise the group's caption is used.
					if (baseName != null && baseName.Length > 0)
						return baseName;

					return this.contextualTabGroup.Caption;
				}
				set
				{
					base.Name = value;
				}
			}			

			/// <summary>
			/// Overridden. Returns the object that is next or previous in the tabbing order. This member is used internally, and is
			/// not intended to be used directly from your code.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>The object that is next or previous in the tabbing order.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Left and Right move between groups using the cached index field. Past either
				// end, they hand off to the parent caption area.
				int lastIndex = this.contextualTabGroup.ParentCollection.Count - 1;

				switch (navdir)
				{
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						return null;
					case AccessibleNavigation.Left:
						if (this.contextualTabGroup.index > 0)
							navdir = AccessibleNavigation.Previous;
						else
							return this.Parent.Navigate(navdir);
						break;
					case AccessibleNavigation.Right:
						if (this.contextualTabGroup.index < lastIndex)
							navdir = AccessibleNavigation.Next;
						else
							return this.Parent.Navigate(navdir);
						break;
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
						return this.Parent.Navigate(navdir);
				}

				// handle previous/next from above.
				int destIndex = this.contextualTabGroup.Index;

				switch (navdir)
				{
					case AccessibleNavigation.Next:
						destIndex++;
						break;
					case AccessibleNavigation.Previous:
						destIndex--;
						break;
				}

				// next and previous don't wrap
				if (destIndex < 0 || destIndex > lastIndex)
					return null;

				return this.contextualTabGroup.ParentCollection[destIndex].ContextualTabGroupAccessibilityObject;
			}

			/// <summary>
			/// Overridden. Returns the parent accessible object for the control.
			/// </summary>
			public override AccessibleObject Parent
			{
				get { return this.Ribbon.RibbonCaptionAreaAccessibilityObject; }
			}

			/// <summary>
			/// Overridden. Returns a System.Windows.Forms.AccessibleRole value representing the role of the control.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.PushButton; }
			}

			/// <summary>
			/// Returns a System.Windows.Forms.AccessibleStates value representing the state(s) of the control.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = (AccessibleStates)0;

					// The group is reported invisible when no caption element exists or when it is
					// not resolved as visible.
					if (null == ContextualTabGroupCaptionUIElement)
						state |= AccessibleStates.Invisible;

					if (!this.contextualTabGroup.VisibleResolved)
						state |= AccessibleStates.Invisible;

					return state;
				}
			}

			private ContextualTabGroupCaptionUIElement ContextualTabGroupCaptionUIElement
			{
				get { return this.Ribbon.GetRibbonElement(typeof(ContextualTabGroupCaptionUIElement), this.contextualTabGroup) as ContextualTabGroupCaptionUIElement; }
			}

			private Ribbon Ribbon
			{
				get { return this.contextualTabGroup.Ribbon; }
			}

			/// <summary>
			/// Returns the <see cref="ContextualTabGroup"/> represented by this accessible object.
			/// </summary>
			public ContextualTabGroup ContextualTabGroup
			{
				get { return this.contextualTabGroup; }
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ContextualTabGroupAccessibleObject"/> class.
			/// </summary>
			/// <param name="contextualTabGroup">The contextual tab group represented by the accessible object.</param>
			public ContextualTabGroupAccessibleObject(ContextualTabGroup contextualTabGroup)
			{
				this.contextualTabGroup = contextualTabGroup;
			}

			private ContextualTabGroup contextualTabGroup = null;
		}
		#endregion //ContextualTabGroupAccessibilityObject
	}
	#endregion ContextualTabGroup
}
