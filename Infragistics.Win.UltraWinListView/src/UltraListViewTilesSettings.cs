using System;
using System.ComponentModel ;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Returns or sets the object used to configure the Tiles view.
	/// </summary>
	[ Serializable() ]
	public class UltraListViewTilesSettings
		: UltraListViewIconicViewSettingsBase
		, ISerializable, IDeserializationCallback
	{
		#region Member Variables

		/// <summary>
		/// The getter turns a null value into an empty string, so callers never receive null from
		/// NullText.
		/// </summary>
		private string nullText = string.Empty;
		/// <summary>
		/// The holder is created on first access to SubItemAppearance; while it is null there is no
		/// sub-item appearance.
		/// </summary>
		private AppearanceHolder		subItemAppearanceHolder					= null;
		private bool					subItemsVisibleByDefault				= defaultSubItemsVisibleByDefault;
		
		internal static readonly bool defaultSubItemsVisibleByDefault			= false;

		#endregion // Member Variables	

		#region Constructor

		/// <summary>
		/// Creates a new instance of the UltraListViewTilesSettings class.
		/// </summary>
		public UltraListViewTilesSettings() : base()
		{
		}

		internal UltraListViewTilesSettings(UltraListView control) : base( control )
		{
		}

		#endregion // Constructor

		#region Properties




		#region NullText

		/// <summary>
		/// Determines what is displayed when a display item's subitem is empty.
		/// </summary>
		/// <remarks>
		/// <para class="body">When a display item's Text property is empty, Text displays "(Unspecified)" as a placeholder.</para>
		/// <para class="body">However, when a display item's UltraListViewSubItem.Text is empty, NullText displays Null as a placeholder. By default, Null is an empty string,
		/// so the space won't be taken up at all.</para>
		/// </remarks>
		[LocalizedDescription("UltraListViewTilesSettings_P_NullText")]
		[LocalizedCategory("LC_Behavior")]
		public string NullText
		{
			get
			{
				// A setter call can store null, so the getter normalizes it to an empty string
				// when the value is read.
				if ( this.nullText == null )
					this.nullText = string.Empty;

				return this.nullText;
			}
			set
			{
				if ( value != this.nullText )
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Determines whether the NullText property should be persisted.
		/// </summary>
		/// <returns>True if the value of the NullText property is different from the default vaue.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeNullText()
		{
			// Both null and empty count as the default, so neither of them is persisted.
			return this.nullText != null &&
				this.nullText.Length > 0;
		}

		/// <summary>
		/// Resets the NullText property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNullText()
		{
			this.NullText = string.Empty;
		}


		#endregion // NullText




		#region SubItemAppearance

		/// <summary>
		/// Returns or sets the default attributes of Tiles view subitems.
		/// </summary>
		[LocalizedDescription("UltraListViewTilesSettings_P_SubItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SubItemAppearance
		{
			get 
			{ 
				if (this.subItemAppearanceHolder == null)
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					// Hooking SubObjectPropChanged lets changes made inside the appearance reach
					// OnSubObjectPropChanged and be raised as SubItemAppearance changes.
					this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The appearance collection is attached lazily, the first time the property is
				// used once a control is present; until then the holder has no collection.
				if (this.subItemAppearanceHolder.Collection == null && this.Control != null )
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				return this.subItemAppearanceHolder.Appearance; 
			}
			set
			{				
				if (this.subItemAppearanceHolder == null)
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.subItemAppearanceHolder.Collection == null && this.Control != null )
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				// The notification is raised only when a different appearance object is assigned.
				if (this.subItemAppearanceHolder.Appearance != value)
				{
					this.subItemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.SubItemAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates if the object's SubItemAppearance property should be persisted.
		/// </summary>
		[Browsable(false)]	
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSubItemAppearance 
		{
			get 
			{ 
				return this.subItemAppearanceHolder != null && 
					this.subItemAppearanceHolder.HasAppearance; 
			}
		}

		/// <summary>
		/// Indicates if the property should be persisted.
		/// </summary>
		/// <returns>True if the property is not set to its default value</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]	
		protected bool ShouldSerializeSubItemAppearance()
		{
			return this.HasSubItemAppearance && this.subItemAppearanceHolder.ShouldSerialize();
		}
		
		
		/// <summary>
		/// Resets the property to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]	
		public void ResetSubItemAppearance() 
		{			
			// If no appearance has been set, nothing is reset and no change notification is
			// raised.
			if ( this.HasSubItemAppearance )
			{
				this.subItemAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.SubItemAppearance );
			}
		}


		#endregion // SubItemAppearance




		#region SubItemsVisibleByDefault

		/// <summary>
		/// Returns or sets a value determining whether to display subitems by default for Tiles view display items.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewTilesSettings_P_SubItemsVisibleByDefault")]
		public bool SubItemsVisibleByDefault
		{
			get
			{
				return this.subItemsVisibleByDefault;
			}
			set
			{
				if ( value != this.subItemsVisibleByDefault )
				{
					this.subItemsVisibleByDefault = value;
					this.NotifyPropChange( PropertyIds.SubItemsVisibleByDefault );
				}
			}
		}

		/// <summary>
		/// Determines whether the SubItemsVisibleByDefault property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSubItemsVisibleByDefault()
		{
			return this.subItemsVisibleByDefault != defaultSubItemsVisibleByDefault;
		}

		/// <summary>
		/// Resets the SubItemsVisibleByDefault property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubItemsVisibleByDefault()
		{
			this.SubItemsVisibleByDefault = defaultSubItemsVisibleByDefault;
		}
		#endregion // SubItemsVisibleByDefault




		#endregion Properties

		#region Methods




		#region Reset

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		protected internal override void Reset( bool includeBaseClassProperties )
		{
			if ( includeBaseClassProperties )
				base.Reset();

			// NullText is not reset here.
			this.ResetSubItemAppearance();
			this.ResetSubItemsVisibleByDefault();
		}

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		public override void Reset()
		{
			this.Reset( true );
		}
		

		#endregion // Reset




		#region ShouldSerialize

		/// <summary>
		/// Returns  true  if persistence code should persist any of the object's properties.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() ||
					this.ShouldSerializeNullText() ||
					this.ShouldSerializeSubItemAppearance() ||
					this.ShouldSerializeSubItemsVisibleByDefault();
		}


		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// This method is called when a property of a sub-object maintained by this instance changes.
		/// </summary>
		/// <param name="propChange">Contains information about the property whose value changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			PropertyIds propId = PropertyIds.Unused;

			// A change that comes from the root sub-item appearance is reported as
			// SubItemAppearance; any other change is forwarded under its own PropertyIds value, if
			// it has one.
			if ( propChange.Source is AppearanceBase &&
				this.HasSubItemAppearance &&
				propChange.Source == this.subItemAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.SubItemAppearance;
			}
			else if (propChange.PropId is PropertyIds)
				propId = (PropertyIds)propChange.PropId;

			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			base.OnSubObjectPropChanged(propChange);
		}


		#endregion // OnSubObjectPropChanged

		#region ISerializable Members

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData (info, context);

			if (this.ShouldSerializeNullText())
				Utils.SerializeProperty(info, "NullText", this.nullText);

			if (this.ShouldSerializeSubItemAppearance())
				Utils.SerializeProperty(info, "SubItemAppearance", this.subItemAppearanceHolder);

			if (this.ShouldSerializeSubItemsVisibleByDefault())
				Utils.SerializeProperty(info, "SubItemsVisibleByDefault", this.subItemsVisibleByDefault);
		}
		#endregion //ISerializable Members	
	
		#region Constructor(SerializationInfo, StreamingContext)


		/// <summary>
		/// Initializes a new instance of UltraListViewTilesSettings and sets its properties to values contained in the specified
		/// SerializationInfo.
		/// </summary>
		protected UltraListViewTilesSettings( SerializationInfo info, StreamingContext context ) 
			: base(info, context)
		{
			this.nullText = string.Empty;
			// A deserialized holder comes back without its event subscription;
			// IDeserializationCallback.OnDeserialization attaches the handler after the object
			// graph is complete.
			this.subItemAppearanceHolder = null;
			this.subItemsVisibleByDefault = defaultSubItemsVisibleByDefault;

			// Reset(false) leaves the base iconic settings that were restored by the base
			// constructor in place.
			this.Reset(false);

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{

					case "NullText":
						this.nullText = (string)Utils.DeserializeProperty(entry, typeof(string), this.nullText);
						break;

					case "SubItemAppearance":
						this.subItemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.subItemAppearanceHolder);
						break;

					case "SubItemsVisibleByDefault":
						this.subItemsVisibleByDefault = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.subItemsVisibleByDefault);
						break;

				}
			}
		}

		#endregion // Constructor(SerializationInfo, StreamingContext)		

		#region IDeserializationCallback Members

		/// <summary>
		/// Initializes the instance after deserialization is compleated.
		/// </summary>
		/// <param name="sender">The <see cref="System.Object"/> where this instance was deserialized.</param>
		void IDeserializationCallback.OnDeserialization( object sender )
		{						
			// This re-attaches the handler that was lost during serialization, so that later
			// appearance changes are passed on.
			if ( this.subItemAppearanceHolder != null )
				this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			
			base.OnDeserialization( sender );
		}

		#endregion // OnDeserialization
	
		#region OnDispose


		#region <Base> OnDispose

		/// <internal>
		/// <para>
		/// <b>SUBCLASSING NOTE:</b> You should override this method to
		/// release any resources associated with this instance. Be sure 
		/// to call the base class implementation when you override this
		/// method in a subclass.
		/// </para>
		/// </internal>
		protected override void OnDispose()
		{
			if ( this.subItemAppearanceHolder != null )
			{
				// The handler is unhooked before the reference is dropped, so the holder no longer
				// calls back into this disposed instance.
				this.subItemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.subItemAppearanceHolder = null;
			}
	
			base.OnDispose();
		}


		#endregion // <Base> OnDispose
		#endregion OnDispose


		#endregion // Methods
	}
}
