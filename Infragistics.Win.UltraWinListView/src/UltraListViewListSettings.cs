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
	/// Returns or sets the object used to configure the List view.
	/// </summary>
	[ Serializable() ]
	public class UltraListViewListSettings
		: UltraListViewListSettingsBase
		, ISerializable, IDeserializationCallback
	{
		#region Member Variables

		private bool multiColumn = defaultMultiColumn;
		private int	columnWidth  = defaultColumnWidth;

		/// <summary>
		/// By default items are laid out in multiple columns; this flag is persisted only when it
		/// is false.
		/// </summary>
		internal static readonly bool defaultMultiColumn = true;
		/// <summary>
		/// A column width of 0 is the default and is not persisted; any other value, including a
		/// negative one, is stored.
		/// </summary>
		internal static readonly int defaultColumnWidth = 0;

		#endregion // Member Variables	
	
		#region Constructor

		/// <summary>
		/// Creates a new instance of the UltraListViewListSettings class.
		/// </summary>
		public UltraListViewListSettings() : base()
		{
		}

		internal UltraListViewListSettings(UltraListView control) : base( control )
		{
		}

		#endregion // Constructor

		#region Properties




		#region ListColumnWidth

		/// <summary>
		/// Returns or sets a value that indicates the width of each column in pixels when displayed in List view.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewListSettings_P_ColumnWidth")]
		public int ColumnWidth
		{
			get
			{
				return this.columnWidth;
			}
			set
			{
				if ( value != this.columnWidth )
				{
					this.columnWidth = value;
					this.NotifyPropChange( PropertyIds.ColumnWidth );
				}
			}
		}

		/// <summary>
		/// Determines whether the ColumnWidth property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeColumnWidth()
		{
			return this.columnWidth != defaultColumnWidth;
		}

		/// <summary>
		/// Resets the ColumnWidth property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnWidth()
		{
			this.ColumnWidth = defaultColumnWidth;
		}


		#endregion // ListColumnWidth




		#region MultiColumn

		/// <summary>
		/// Indicates whether List view displays items stacked on top of one another or in multiple columns.
		/// </summary>
		[LocalizedDescription("UltraListViewListSettings_P_MultiColumn")]
		[LocalizedCategory("LC_Behavior")]
		public bool MultiColumn
		{
			get
			{
				return this.multiColumn;
			}
			set
			{
				if ( value != this.multiColumn )
				{
					this.multiColumn = value;
					this.NotifyPropChange( PropertyIds.MultiColumn );
				}
			}
		}

		/// <summary>
		/// Determines whether the MultiColumn property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeMultiColumn()
		{
			return this.multiColumn != defaultMultiColumn;
		}

		/// <summary>
		/// Resets the MultiColumn property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMultiColumn()
		{
			this.MultiColumn = defaultMultiColumn;
		}


		#endregion // MultiColumn




		#endregion Properties

		#region Methods




		#region Reset

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		protected internal override void Reset( bool includeBaseClassProperties )
		{
			// base.Reset() resets both the base-class and the list-level properties, then this
			// class resets its own two properties.
			if ( includeBaseClassProperties )
				base.Reset();

			this.ResetColumnWidth();
			this.ResetMultiColumn();
		}

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		public override void Reset()
		{
			// Calling Reset(true) routes through the override, so ColumnWidth and MultiColumn are
			// reset along with everything inherited.
			this.Reset( true );
		}
		

		#endregion // Reset




		#region ShouldSerialize

		/// <summary>
		/// Returns  true  if persistence code should persist any of the object's properties.
		/// </summary>
		public override bool ShouldSerialize()
		{
			// The result is true when any inherited setting, ColumnWidth or MultiColumn differs
			// from its default.
			return base.ShouldSerialize() ||
					this.ShouldSerializeColumnWidth() ||
					this.ShouldSerializeMultiColumn();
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
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The inherited entries are written first, then ColumnWidth and MultiColumn are added
			// only if they differ from their defaults.
			base.GetObjectData (info, context);

			if (this.ShouldSerializeColumnWidth())
				Utils.SerializeProperty(info, "ColumnWidth", this.columnWidth);

			if (this.ShouldSerializeMultiColumn())
				Utils.SerializeProperty(info, "MultiColumn", this.multiColumn);
		}
		#endregion //ISerializable Members	
	
		#region Constructor(SerializationInfo, StreamingContext)


		/// <summary>
		/// Initializes a new instance of UltraListViewListSettings and sets its properties to values contained in the specified
		/// SerializationInfo.
		/// </summary>
		protected UltraListViewListSettings( SerializationInfo info, StreamingContext context ) 
			: base(info, context)
		{
			// The fields are set directly, before Reset(false), so no change notification is
			// raised while the object is still being built.
			this.multiColumn = defaultMultiColumn;
			this.columnWidth = defaultColumnWidth;
			
			// Reset(false) resolves to this class's override, which resets only ColumnWidth and
			// MultiColumn and so does not touch the CheckBoxStyle the base constructor restored.
			this.Reset(false);

			// An entry that is absent leaves its property at the default set above.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{

					case "ColumnWidth":
						this.columnWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.columnWidth);
						break;

					case "MultiColumn":
						this.multiColumn = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.multiColumn);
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
			base.OnDeserialization( sender );
		}

		#endregion IDeserializationCallback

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
