using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An object that encapsulates all of the settings associated with a <see cref="QuickAccessToolbar"/>.
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	[Serializable]
	public partial class QuickAccessToolbarSettings : ToolbarSettingsBase, ISerializable, IDeserializationCallback 
	{
		#region Private Member Variables

		/// <summary>
		/// Created lazily by AppearanceManager, so it stays null until an appearance is first read
		/// or written, or is restored by deserialization; every direct use below checks for null.
		/// </summary>
		private AppearancesManager appearances = null;

		#endregion // Private Member Variables
		
		#region Constructor

		internal QuickAccessToolbarSettings( 
			QuickAccessToolbar toolbar )
			: base(  toolbar )
		{
		}
		#endregion // Constructor

		#region Deserialization Ctor

		// Deserialization constructor used for the custom serialization.
		//
protected QuickAccessToolbarSettings(SerializationInfo info, StreamingContext context) : base( info, context )
{
	// Interate through the elements of the SerializationInfo object
	// and restore the appearances.
	// 
	foreach (SerializationEntry entry in info)
	{
		// Unknown entry names are skipped, so data written with extra entries still loads.
		switch (entry.Name)
		{
			case "Appearances":
				// The manager restored here has no change handler or property ids yet; both are
				// attached in IDeserializationCallback.OnDeserialization once the whole graph is
				// rebuilt.
				this.appearances = (AppearancesManager)Utils.DeserializeProperty( entry, typeof( AppearancesManager ), this.appearances );
				break;					
		}
	}
}
		#endregion // Deserialization Ctor

		#region AppearanceManager

		/// <summary>
		/// Creates the manager on first access, so a read or write of an appearance property always
		/// allocates it, while ShouldSerialize, Reset and GetObjectData read the field and leave it
		/// null.
		/// </summary>
		private AppearancesManager AppearanceManager 
		{
			get 
			{
				if ( null == this.appearances )
					this.CreateAppearancesManager( );

				return this.appearances;
			}
		}

		/// <summary>
		/// The order here must match AppearanceIds: index 0 is TopArea and index 1 is BottomArea,
		/// because the getters pass the enum value cast to int as the slot index.
		/// </summary>
		private static Enum[] AppearanceManagerPropIds 
		{
			get 
			{
				Enum[] ids = new Enum[] 
					{ 
						PropertyIds.TopAreaAppearance, PropertyIds.BottomAreaAppearance
					};

				return ids;
			}
		}

		#endregion // AppearanceManager

		#region BottomAreaAppearance

		/// <summary>
		/// Returns or sets the appearance of QAT.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_QuickAccessToolbarSettings_P_BottomAreaAppearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public AppearanceBase BottomAreaAppearance
		{
			get
			{
				// Reading the appearance creates the manager as a side effect.
				return this.AppearanceManager.GetAppearance(  (int)AppearanceIds.BottomArea );
			}
			
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.BottomArea, value );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="BottomAreaAppearance"/> property is set.
		/// </summary>
		/// <returns>True if the <see cref="BottomAreaAppearance"/> property is not set to its default.</returns>
		/// <seealso cref="BottomAreaAppearance"/>
		/// <seealso cref="ResetBottomAreaAppearance"/>
		/// <seealso cref="ShouldSerializeBottomAreaAppearance"/>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public bool HasBottomAreaAppearance
		{
			get 
			{ 
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.BottomArea ); 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="BottomAreaAppearance"/> property should be serialized.
		/// </summary>
		/// <returns>True if the <see cref="BottomAreaAppearance"/> property is not set to its default.</returns>
		/// <seealso cref="BottomAreaAppearance"/>
		/// <seealso cref="ResetBottomAreaAppearance"/>
		/// <seealso cref="HasBottomAreaAppearance"/>
		protected bool ShouldSerializeBottomAreaAppearance()
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.BottomArea );
		}

		/// <summary>
		/// Resets the BottomAreaAppearance to its default value.
		/// </summary>
		/// <seealso cref="BottomAreaAppearance"/>
		/// <seealso cref="ShouldSerializeBottomAreaAppearance"/>
		/// <seealso cref="HasBottomAreaAppearance"/>
		public void ResetBottomAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.BottomArea );
		}

		#endregion // BottomAreaAppearance

		#region TopAreaAppearance

		/// <summary>
		/// Returns or sets the appearance of QAT.
		/// </summary>
		[ LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_QuickAccessToolbarSettings_P_TopAreaAppearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public AppearanceBase TopAreaAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance(  (int)AppearanceIds.TopArea );
			}
			
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.TopArea, value );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="TopAreaAppearance"/> property is set.
		/// </summary>
		/// <returns>True if the <see cref="TopAreaAppearance"/> property is not set to its default.</returns>
		/// <seealso cref="TopAreaAppearance"/>
		/// <seealso cref="ResetTopAreaAppearance"/>
		/// <seealso cref="ShouldSerializeTopAreaAppearance"/>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public bool HasTopAreaAppearance
		{
			get 
			{ 
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.TopArea ); 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="TopAreaAppearance"/> property should be serialized.
		/// </summary>
		/// <returns>True if the <see cref="TopAreaAppearance"/> property is not set to its default.</returns>
		/// <seealso cref="TopAreaAppearance"/>
		/// <seealso cref="ResetTopAreaAppearance"/>
		/// <seealso cref="HasTopAreaAppearance"/>
		protected bool ShouldSerializeTopAreaAppearance()
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.TopArea );
		}

		/// <summary>
		/// Resets the TopAreaAppearance to its default value.
		/// </summary>
		/// <seealso cref="TopAreaAppearance"/>
		/// <seealso cref="ShouldSerializeTopAreaAppearance"/>
		/// <seealso cref="HasTopAreaAppearance"/>
		public void ResetTopAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.TopArea );
		}

		#endregion // TopAreaAppearance

		#region CreateAppearancesManager

		/// <summary>
		/// Hooks change notification before anything else, and links to the manager's shared
		/// appearances only when the settings already have a ToolbarsManager; otherwise Initialize
		/// or SyncAppearances links them later.
		/// </summary>
		private void CreateAppearancesManager( )
		{
			Enum[] propIds = AppearanceManagerPropIds;

			this.appearances = new AppearancesManager( propIds ); 
			this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.ToolbarsManager )
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}

		#endregion // CreateAppearancesManager

		#region MergeAppearance

		/// <summary>
		/// Values are slot indexes into the manager built from AppearanceManagerPropIds;
		/// renumbering or reordering them swaps the top and bottom appearances.
		/// </summary>
		internal enum AppearanceIds
		{
			TopArea = 0,
			BottomArea = 1
		}

		/// <summary>
		/// Fills only the properties still flagged in requestedProps from the chosen area's
		/// appearance and clears the flags it supplies, so later sources in the chain fill what is
		/// left.
		/// </summary>
		internal void MergeAppearance( AppearanceIds appearanceId, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{		
			this.AppearanceManager.MergeAppearance( (int)appearanceId, ref appearance, ref requestedProps );		
		}

		#endregion // MergeAppearance

		#region OnDeserialization

		/// <summary>
		/// Called when deserialization of the object has been completed.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization( object sender )
		{
			// Do nothing. We need this method for forwards compatibility.
		}

		#endregion // OnDeserialization

		#region GetObjectData

			// Overrode the GetObjectData to serialize the appearance object.
		protected override void GetObjectData(SerializationInfo info , StreamingContext context )
		{
			// If appearances manager exists and should be serializer, serialize it.
			//
			if ( null != this.appearances && this.appearances.ShouldSerialize( ) )
				Utils.SerializeProperty( info, "Appearances", this.appearances );

			// Call the base object's getobjectdata so that it could store its own data.
			//
			base.GetObjectData( info, context );
		}

		#endregion // GetObjectData

		#region Base Overrides


		/// <summary>
		/// Called when the object has been assigned to the owner.
		/// </summary>
		/// <param name="owner">Owner object</param>
		protected internal override void Initialize( object owner )
		{
			// Base initialization runs first so that ToolbarsManager is available for the check
			// below.
			base.Initialize( owner );

			// When the settings are initialized, hook the settings' appearances array
			// to the toolbars manager's appearances so the style palette can apply to
			// them.
			// 
			if ( null != this.appearances && null != this.ToolbarsManager )
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}

		/// <summary>
		/// Disposes of the resouces (if any) allocated by this object.
		/// </summary>
		protected override void OnDispose( )
		{
			// Only disposes a manager that exists; the field is read directly to avoid creating
			// one just to dispose it.
			if ( null != this.appearances )
				this.appearances.Dispose( );	

			base.OnDispose();
		}

		/// <summary>
		/// Called when a sub object property changed.
		/// </summary>
		/// <param name="propChange">PropChangeInfo identifying the property that changed</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{			
			// Check to see if the appearances object has been modified and notify the listeners
			// if the appearance objects have been modified.
			//
			if ( propChange.Source == this.appearances )
			{
				// Changes raised by the appearances manager are forwarded as changes of this
				// object and not passed to the base handler.
				this.NotifyPropChange( propChange.PropId, propChange.Trigger );
				return;
			}
			
			base.OnSubObjectPropChanged (propChange);
		}

		/// <summary>
		/// Resets all settings to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// A manager that was never created holds nothing to reset, so none is created here.
			if ( this.appearances != null )
				this.appearances.Reset();	
		}

		/// <summary>
		/// Indicates if any properties have been set to non-default values.
		/// </summary>
		protected internal override bool ShouldSerialize()
		{
			// Reads the field rather than AppearanceManager so that asking whether to serialize
			// never allocates a manager.
			return base.ShouldSerialize() || ( null != this.appearances && this.appearances.ShouldSerialize( ) );
			
		}

		// Hooks the settings' appearances array to the given appearances so the
		// style palette can apply to them. This gets called when a toolbar gets a
		// notification that its or its parents appearances array has changed.
		// 
		internal override void SyncAppearances( AppearancesCollection appearances )
		{
			// Runs for the base settings first, then relinks the appearance slots to the new
			// collection if a manager exists.
			base.SyncAppearances( appearances );
			
			if ( null != this.appearances )
				this.appearances.Appearances = appearances;
		}

		#endregion // Base Overrides

		#region ISerializable Implementation
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		#endregion

		#region IDeserializationCallback Implementation
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{	
			// Restores what the deserialization constructor could not: the change handler and the
			// property ids, which are not part of the serialized data.
			if (null != this.appearances)	
			{
				this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.appearances.Initialize( null, AppearanceManagerPropIds );				
			}

			// Call the public OnDeserialization method so deserialization can be handled
			// by classes that derive from us or by clients using us for forwards compatibility.
			this.OnDeserialization(sender);
		}
		#endregion	// IDeserializationCallback Implementation
	}
}
