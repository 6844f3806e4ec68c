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
	/// Base class for UltraListViewViewSettings classes
	/// </summary>
	[ Serializable() ]
	public abstract class UltraListViewListSettingsBase
		: UltraListViewSettingsBase
	{
		#region Member Variables

		/// <summary>
		/// None is the value ShouldSerializeCheckBoxStyle treats as default, so a new instance
		/// persists no check box style.
		/// </summary>
		private CheckBoxStyle checkBoxStyle = CheckBoxStyle.None;

		internal static readonly CheckBoxStyle defaultCheckBoxStyle = CheckBoxStyle.None;

		#endregion // Member Variables	
	
		#region Constructor

		/// <summary>
		/// Creates a new instance of the UltraListViewListSettingsBase class.
		/// </summary>
		public UltraListViewListSettingsBase() : base()
		{
		}

		internal UltraListViewListSettingsBase(UltraListView control) : base( control )
		{
		}

		#endregion // Constructor

		#region Properties



		#region CheckBoxStyle

		/// <summary>
		/// Returns or sets the kind of check box to display for each label.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewListSettingsBase_P_CheckBoxStyle")]
		public CheckBoxStyle CheckBoxStyle
		{
			get 
			{
				return this.checkBoxStyle;
			}
			set
			{
				// Assigning the current style again does not raise a change notification.
				if ( this.checkBoxStyle != value )
				{
					this.checkBoxStyle = value;
				
					this.NotifyPropChange( PropertyIds.CheckBoxStyle );
				}
			}
		}

		/// <summary>
		/// Determines whether the CheckBoxStyle property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeCheckBoxStyle()
		{
			return ( this.checkBoxStyle != defaultCheckBoxStyle );
		}

		/// <summary>
		/// Resets the CheckBoxStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCheckBoxStyle()
		{
			this.CheckBoxStyle = defaultCheckBoxStyle;
		}
		#endregion // CheckBoxStyle




		#endregion Properties

		#region Methods



		#region Reset

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		protected internal virtual void Reset( bool includeBaseClassProperties )
		{
			// When includeBaseClassProperties is false, only CheckBoxStyle is reset, which leaves
			// base-class state restored by deserialization untouched.
			this.ResetHelper( includeBaseClassProperties );
		}

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		public override void Reset()
		{
			this.ResetHelper( true );
		}
		
		/// <summary>
		/// Performs the actual reset
		/// </summary>
		private void ResetHelper( bool includeBaseClassProperties )
		{
			// Base-class properties are reset before CheckBoxStyle.
			if ( includeBaseClassProperties )
				this.ResetHelper();

			this.ResetCheckBoxStyle();
		}


		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns  true  if persistence code should persist any of the object's properties.
		/// </summary>
		public override bool ShouldSerialize()
		{
			// The result is true if the base or CheckBoxStyle holds a non-default value; the
			// checks short-circuit.
			return base.ShouldSerialize() ||
					this.ShouldSerializeCheckBoxStyle();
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

			// A change whose PropId is not a PropertyIds value is forwarded only to the base
			// implementation.
			if (propChange.PropId is PropertyIds)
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
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData (info, context);

			if (this.ShouldSerializeCheckBoxStyle())
				Utils.SerializeProperty(info, "CheckBoxStyle", this.checkBoxStyle);

		}
		#endregion //ISerializable Members	
	
		#region Constructor(SerializationInfo, StreamingContext)

		/// <summary>
		/// Initializes a new instance of UltraListViewListSettingsBase and sets its properties to values contained in the specified
		/// SerializationInfo.
		/// </summary>
		protected UltraListViewListSettingsBase( SerializationInfo info, StreamingContext context ) 
			: base(info, context)
		{
			// CheckBoxStyle is set to None first so that it stays None when the stored data has no
			// CheckBoxStyle entry.
			this.Reset(false);
			
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
						
					case "CheckBoxStyle":
						this.checkBoxStyle = (CheckBoxStyle)Utils.DeserializeProperty(entry, typeof(CheckBoxStyle), this.checkBoxStyle);
						break;

				}
			}
		}

		#endregion // Constructor(SerializationInfo, StreamingContext)	

		#region OnDeserialization

		/// <summary>
		/// Initializes the instance after deserialization is compleated.
		/// </summary>
		/// <param name="sender">The <see cref="System.Object"/> where this instance was deserialized.</param>
		protected override void OnDeserialization( object sender )
		{						
			base.OnDeserialization( sender );
		}

		#endregion // OnDeserialization

		#region OnDispose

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
			base.OnDispose();
		}
		#endregion OnDispose






		#endregion // Methods
	}
}
