using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewIconsSettings Class
	/// <summary>
	/// Settings specific to the Icons view.
	/// </summary>
    [Serializable()]
	public class UltraListViewIconsSettings : UltraListViewIconicViewSettingsBase, ISerializable, IDeserializationCallback
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="UltraListViewIconsSettings"/>.
		/// </summary>
		public UltraListViewIconsSettings() : base()
		{
		}

		internal UltraListViewIconsSettings( UltraListView control ) : base( control )
		{
		}

		#endregion Constructor

		#region Reset/ShouldSerialize Methods

		#region Internal

		/// <summary>
		/// The flag selects whether base-class settings are reset too. This class adds no settings
		/// of its own, so passing false resets nothing at this level.
		/// </summary>
		internal protected override void Reset( bool includeBaseClassProperties )
		{
			if ( includeBaseClassProperties )
				base.Reset();
		}

		#endregion

		#region Overridden

		/// <summary>
		/// Resets the settings to their default state.
		/// </summary>
		public override void Reset()
		{
			// The public reset always includes the base-class settings.
			this.Reset( true );
		}

		/// <summary>
		/// Returns true if any of the settings are different from their default state.
		/// </summary>
		/// <returns>True if any of the settings are different from their default state.</returns>
		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize();
		}

		#endregion

		#endregion

		#region Event Handlers

		#region OnSubObjectPropChanged

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> 
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			base.OnSubObjectPropChanged(propChange);
		}
		#endregion

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Serialization is routed to the inherited GetObjectData, so this class writes exactly
		/// what its base writes.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// The base constructor restores the serialized values first. Reset(false) then touches no
		/// base setting, so those restored values survive.
		/// </summary>
		protected UltraListViewIconsSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
			this.Reset( false );
		}

		#endregion

		#region IDeserializationCallback Members

		/// <summary>
		/// Post-deserialization work is left entirely to the base class.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
		}

		#endregion

		#region Base Class Overrides

		#region OnDispose

		/// <summary>
		/// Called when this instance of <see cref="UltraListViewIconsSettings"/> is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
		}

		#endregion
		#endregion
    }
	#endregion
}
