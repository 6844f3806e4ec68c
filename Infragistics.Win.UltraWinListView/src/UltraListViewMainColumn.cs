namespace Infragistics.Win.UltraWinListView
{
	#region Using Directives

	using System;
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using System.ComponentModel.Design.Serialization;

	#endregion // Using Directives

	/// <summary>
	/// Used to specify header, item and other settings for the main column in an <see cref="UltraListView"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Derived from <see cref="UltraListViewColumnBase"/>.
	/// Main column properties can be accessed through the <see cref="UltraListView.MainColumn"/> property.
	/// </para>
    /// <para class="body"><b>See Also:</b> <see cref="UltraListViewColumnBase"/>, <see cref="UltraListViewSubItemColumn"/></para>
    /// </remarks>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	[ Serializable( ) ]
	public class UltraListViewMainColumn : UltraListViewColumnBase, ISerializable, IDeserializationCallback
	{
		#region Member Variables

		/// <summary>
		/// Set only by the internal constructor or InitControl; stays null for instances built with
		/// the public constructor until InitControl runs, so Control returns null until then.
		/// </summary>
		private UltraListView			control					= null;
		/// <summary>
		/// Created lazily by ItemAppearance, so a column whose appearance was never touched keeps
		/// this null and HasItemAppearance stays false without allocating anything.
		/// </summary>
		private AppearanceHolder		itemAppearanceHolder	= null;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraListViewMainColumn"/> class.
		/// </summary>
		public UltraListViewMainColumn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraListViewMainColumn"/> class.
		/// </summary>
		internal UltraListViewMainColumn( String key, UltraListView control ) : base( key )
		{
			// The control is kept here directly, unlike sub item columns, which reach the control
			// through their parent collection.
			this.control = control;
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region Control

		/// <summary>
		/// Gets the associated <see cref="UltraListView"/>.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override UltraListView Control
		{
			get
			{
				return this.control;
			}
		}

		#endregion //Control

		#endregion // Base Class Overrides

		#region Properties

		#region ItemAppearance

		/// <summary>
		/// Gets or sets the appearance of the item.
		/// </summary>
        /// <remarks>
		/// <para class="body">Applies to item in <see cref="ViewStyle"/> = <b>List</b> or <b>CheckList</b> .</para>
		/// <para class="body">See <see cref="AppearanceBase"/> for a list of properties.</para>
        /// </remarks>
        [ LocalizedDescription( "UltraListViewMainColumn_P_ItemAppearance" ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public AppearanceBase ItemAppearance
		{
			get
			{
				// The holder is created on first access of either the getter or the setter, and
				// the change handler is hooked at the same time so that edits to the appearance's
				// own properties come back through OnSubObjectPropChanged.
				if ( this.itemAppearanceHolder == null )
				{
					this.itemAppearanceHolder = new AppearanceHolder( );
					this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The appearances collection is attached lazily because the control may not be
				// known when the holder is created; once a control exists, the next access
				// connects the holder to the control's shared Appearances.
				if ( this.itemAppearanceHolder.Collection == null && this.Control != null )
					this.itemAppearanceHolder.Collection = this.Control.Appearances;

				return this.itemAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.itemAppearanceHolder == null )
				{
					this.itemAppearanceHolder = new AppearanceHolder( );
					this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy attachment as in the getter, so that an appearance assigned before the
				// control was known is still connected to the control's Appearances once it is.
				if ( this.itemAppearanceHolder.Collection == null && this.Control != null )
					this.itemAppearanceHolder.Collection = this.Control.Appearances;

				// A change notification is raised only when a different appearance object is
				// assigned; assigning the same instance again does nothing.
				if ( value != this.itemAppearanceHolder.Appearance )
				{
					this.itemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ItemAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this object has a <see cref="ItemAppearance"/>.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasItemAppearance
		{
			get
			{
				// Reading this never creates the holder, so it can be checked without the side
				// effect that the ItemAppearance getter has.
				return this.itemAppearanceHolder != null && this.itemAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Used internally to determine at design time when the <see cref="ItemAppearance"/> should be persisted.
		/// Returns true if the <see cref="HasItemAppearance"/> property returns true and the associated HasProperty 
		/// method on the object assigned as the appearance returns true.
		/// </summary>
		/// <returns>True if the <see cref="ItemAppearance"/> property should be serialized; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeItemAppearance( )
		{
			// Both checks are needed: HasItemAppearance keeps this false when the holder was never
			// created, and the holder's ShouldSerialize decides whether the appearance carries any
			// non-default value.
			return this.HasItemAppearance && this.itemAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the ItemAppearance to its default (empty) state.
		/// </summary>
        /// <remarks>
        /// <p class="body">Resets the <see cref="ItemAppearance"/> to an empty <see cref="AppearanceBase"/>.</p>
        /// </remarks>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetItemAppearance( )
		{
			// When there is no appearance nothing is reset and no notification fires, so calling
			// this on an untouched column is a no-op.
			if ( this.HasItemAppearance )
			{
				this.itemAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.ItemAppearance );
			}
		}

		#endregion // ItemAppearance

		#endregion // Properties

		#region Utility Methods

		#region Base Class Overrides

		#region Reset

		/// <summary>
		/// Resets the object properties to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			this.ResetItemAppearance();
		}

		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// Determines whether properties on the instance of the <see cref="UltraListViewMainColumn"/> object should be persisted.
		/// </summary>
		/// <returns>True if the object should be serialized.</returns>
		public override bool ShouldSerialize()
		{
			// The whole column is persisted if either a base property or the item appearance
			// differs from its default.
			return	base.ShouldSerialize() ||
					ShouldSerializeItemAppearance();
		}

		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// Method that can be overridden to handle a change to one or more properties 
		/// of a sub object and/or its subobjects.
		/// </summary>
		/// <param name="propChange">Identifies the property which has been modified.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			PropertyIds propId = PropertyIds.Unused;

            // A change whose source is the root appearance of this column's holder is reported as
            // ItemAppearance; any other change that carries a PropertyIds value is passed on under
            // its own id. Changes with neither are not forwarded to the owner here, but the base
            // still sees them.
            if ( propChange.Source is AppearanceBase && this.HasItemAppearance && 
                propChange.Source == this.itemAppearanceHolder.RootAppearance)
                propId = PropertyIds.ItemAppearance;
            else if (propChange.PropId is PropertyIds)
                propId = (PropertyIds)propChange.PropId;

            // notify owner of the change
            if (propId != PropertyIds.Unused)
                this.NotifyPropChange(propId, propChange);

			base.OnSubObjectPropChanged(propChange);
		}

		#endregion // OnSubObjectPropChanged

		#endregion // Base Class Overrides

		#region InitControl

		/// <summary>
		/// Connects a column that was built without a control, for example one created by
		/// deserialization, and then lets the base set up its value list now that the control is
		/// available.
		/// </summary>
		internal void InitControl( UltraListView control )
		{
			this.control = control;
			this.InitializeValueList();
		}

		#endregion // InitControl

		#region ToString

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>The <see cref="UltraListViewColumnBase.Text"/>.</returns>
		public override string ToString()
		{
			// Shows the resolved text rather than the raw Text, so the column displays a
			// meaningful label even when Text itself is not set.
			return this.TextResolved;
		}

		#endregion // ToString

		#endregion // Utility Mehtods

		#region ISerializable Members

		/// <summary>
		/// Only the item appearance is added here; everything else comes from the base. A default
		/// appearance is never written, which keeps the stream small and lets the default survive a
		/// round trip.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// The test matches the design-time persistence rule, so the binary form and the
			// designer form store the same set of values.
			if ( this.ShouldSerializeItemAppearance( ) )
				Shared.Serialization.Utils.SerializeProperty( info, "ItemAppearance", this.itemAppearanceHolder );
		}

		#endregion // ISerializable Members

		#region [De]Serialization Constructor

		/// <summary>
		/// [De]Serialization constructor
		/// </summary>
		protected UltraListViewMainColumn( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// The entries are enumerated rather than read by name, so an absent entry is simply
			// skipped and leaves the field at its default.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;

				// Interning the name lets the switch compare against literal strings; names that
				// are not recognised fall through and are ignored.
				switch ( string.Intern( entry.Name ) )
				{
					case "ItemAppearance":
						this.itemAppearanceHolder = (AppearanceHolder)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.itemAppearanceHolder );
						break;
				}
			}
		}

		#endregion // [De]Serialization Constructor

		#region IDeserializationCallback Members

		/// <summary>
		/// The handler cannot be hooked in the deserialization constructor because the object graph
		/// is not complete at that point, so the restored holder is wired up here, once
		/// deserialization has finished.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.itemAppearanceHolder != null )
				this.itemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization( sender );
		}

		#endregion // IDeserializationCallback Members

		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Unhooking the handler stops a holder that is shared or kept elsewhere from calling
			// back into this disposed column.
			if ( this.itemAppearanceHolder != null )
			{
				this.itemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.itemAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion // OnDispose
	}
}
