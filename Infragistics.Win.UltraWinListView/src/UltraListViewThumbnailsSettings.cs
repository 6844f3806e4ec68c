using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Returns or sets the object used to configure the Thumbnail view.
	/// </summary>
	[ Serializable() ]
	public class UltraListViewThumbnailsSettings
		: UltraListViewIconicViewSettingsBase
		, ISerializable, IDeserializationCallback
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the UltraListViewThumbnailsSettings class.
		/// </summary>
		public UltraListViewThumbnailsSettings() : base()
		{
		}

		internal UltraListViewThumbnailsSettings(UltraListView control) : base( control )
		{
		}

		#endregion // Constructor

		#region Methods




		#region Reset

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		protected internal override void Reset( bool includeBaseClassProperties )
		{
			// This class adds no settings of its own, so when includeBaseClassProperties is false
			// nothing is reset.
			if ( includeBaseClassProperties )
				base.Reset();

		}

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		public override void Reset()
		{
			// Reset(true) resets the inherited iconic settings together with the base-class
			// settings.
			this.Reset( true );
		}
		

		#endregion // Reset




		#region ShouldSerialize

		/// <summary>
		/// Returns  true  if persistence code should persist any of the object's properties.
		/// </summary>
		public override bool ShouldSerialize()
		{
			// Persistence depends only on the inherited iconic and base settings.
			return base.ShouldSerialize();
		}


		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// This method is called when a property of a sub-object maintained by this instance changes.
		/// </summary>
		/// <param name="propChange">Contains information about the property whose value changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{			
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
			// Only the inherited settings are written; this class adds no entries.
			base.GetObjectData (info, context);
		}
		#endregion //ISerializable Members	
	
		#region Constructor(SerializationInfo, StreamingContext)


		/// <summary>
		/// Initializes a new instance of UltraListViewThumbnailsSettings and sets its properties to values contained in the specified
		/// SerializationInfo.
		/// </summary>
		protected UltraListViewThumbnailsSettings( SerializationInfo info, StreamingContext context ) 
			: base(info, context)
		{
			// Reset(false) resets nothing here, so the state restored by the base constructor is
			// kept.
			this.Reset(false);
		}

		#endregion // Constructor(SerializationInfo, StreamingContext)		

		#region IDeserializationCallback Members

		/// <summary>
		/// Initializes the instance after deserialization is compleated.
		/// </summary>
		/// <param name="sender">The <see cref="System.Object"/> where this instance was deserialized.</param>
		void IDeserializationCallback.OnDeserialization( object sender )
		{						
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
			base.OnDispose();
		}



		#endregion // <Base> OnDispose
		#endregion OnDispose


		#endregion // Methods
	}
}
