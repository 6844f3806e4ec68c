using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	#region TearawayToolBase Class

    /// <summary>
    /// Class for TearawayToolBase.
    /// </summary>
    [ Serializable()  ]    
    public abstract partial class TearawayToolBase : PopupToolBase
    {
		#region Private Members

		// We should only create the tearaway toolbar when we actually attach it.
		// 
		private UltraToolbar tearawayToolbar = null;

		// Store whether we should destroy the tearaway toolbar when it gets closed.
		// 
		private bool destroyTearawayToolbarOnClose = false;

		// Added support to not have a tearaway on a popup menu tool.
		// 
		private DefaultableBoolean serializedAllowTearaway = DefaultableBoolean.Default;

		#endregion // Private Members

		#region Constructor(s)

		/// <summary>
		/// Initializes a new <see cref="TearawayToolBase"/>.
		/// </summary>
		protected TearawayToolBase( string key ) : base( key )
		{
		}

		/// <summary>
		/// Initializes a new <see cref="TearawayToolBase"/>.
		/// </summary>
		protected TearawayToolBase( SerializationInfo info, StreamingContext context ) 
			: base( info, context )
		{
			// Start from the same state a key-based construction has; the loop below only raises
			// serializedAllowTearaway when the entry is present and set.
			this.tearawayToolbar = null;
			this.destroyTearawayToolbarOnClose = false;
			this.serializedAllowTearaway = DefaultableBoolean.Default;

			// Added support to not have a tearaway on a popup menu tool.
			// 
			foreach ( SerializationEntry serEntry in info )
			{
				string name = string.Intern( serEntry.Name );
				if ( "AllowTearaway" == name )
				{
					bool isSet;
					// isSet false means the stored value is not used, so serializedAllowTearaway
					// stays Default and Initialize leaves the shared props unchanged.
					bool val = (bool)Utils.DeserializeProperty( serEntry, typeof( bool ), false, out isSet );
					if ( isSet )
						serializedAllowTearaway = val ? DefaultableBoolean.True : DefaultableBoolean.False;
				}
			}
		}

		#endregion // Constructor(s)

		#region GetObjectData
		
		/// <summary>
		/// Serializes the object's data.
		/// </summary>
		/// <param name="info">The SerializationInfo to use.</param>
		/// <param name="context">Context for the serialization.</param>
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Added support to not have a tearaway on a popup menu tool.
			// 
			if ( this.ShouldSerializeAllowTearaway( ) )
				info.AddValue( "AllowTearaway", this.AllowTearaway );
		}

		#endregion // GetObjectData

		#region InitializeFrom

		/// <summary>
		/// Invoked during the deserialization process. Called by the owning Tools collection after deserializing the tools structure.
		/// </summary>
		protected internal override void Initialize( ToolsCollectionBase parentCollection )
		{
			base.Initialize( parentCollection );

			// Handle the serialized values for the AllowTearaway property. Use 
			// the base object's ExtraSharedProps so as to not affect the clones 
			// (toolbar embeddable tools such as PopupMenuTool).
			// 
			if ( DefaultableBoolean.True == this.serializedAllowTearaway )
				this.ExtraSharedProps.allowTearaway = true;
			else if ( DefaultableBoolean.False == this.serializedAllowTearaway )
				this.ExtraSharedProps.allowTearaway = false;

			// Clear the pending value so a later Initialize call does not apply the deserialized
			// setting again.
			this.serializedAllowTearaway = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Used internally to initialize a tool from another ToolBase derived instance.
		/// Allows derived classes to override in order to copy class-specific properties.
		/// Recursively initializes embedded tools.
		/// Please note that base class implementation must get called.
		/// </summary>
		/// <param name="sourceTool">The source tool to copy from</param>
		/// <param name="cloneNewInstance">If false, embeddable tools initialize the SharedProps of the source tool.
		/// Base tools initialize the ExtraSharedProps of the source tool.</param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			base.InitializeFrom( sourceTool, cloneNewInstance );

			// A source of any other tool type carries no tearaway setting, so nothing more is
			// copied.
			TearawayToolBase sourceToolAsTearaway = sourceTool as TearawayToolBase;
			if ( null == sourceToolAsTearaway )
				return;

			// Added support to not have a tearaway on a popup menu tool.
			// 
			if ( null != sourceToolAsTearaway )
				this.AllowTearaway = sourceToolAsTearaway.AllowTearaway;

            // The ExtraSharedProps and Shared Props objects are now instantiated during the constructor
            // of the ToolBase instance so regardless if this tool is a clone or a static source tool
            // simply copy over the ExtraSharedPops
            // Only copy ExtraSharedProps if the instance is a basic tool (not embeddable). This then
            // sets up the shared tool's ExtraSharedProps.
            if (!cloneNewInstance)
                this.ExtraSharedProps.allowTearaway = sourceToolAsTearaway.ExtraSharedProps.AllowTearaway;
		}

		#endregion // InitializeFrom

		#region AllowTearaway

		/// <summary>
		/// Gets or sets whether the tearaway handle should be shown on popup menu.
		/// Please see the <b>PopupMenuTool</b> help topic for more information and examples.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property only applies to tools that apear on a menu. For a
		/// <see cref="ButtonToolBase"/> derived tool with its <see cref="ButtonToolBase.Style"/> 
		/// set to <see cref="Infragistics.Win.UltraWinToolbars.ToolBarButtonStyle.DropDownButton"/>
		/// the tearaway toolbar that this object represents is never displayed.</p>
		/// <p class="body">Setting this property to false eliminates the tearaway handle on
		/// the corresponding menu popup. </p>
		/// </remarks>
		/// <seealso cref="PopupMenuTool"/>
		[ LocalizedCategory( "LC_Behavior" ) ]
		[ LocalizedDescription("LD_TearawayToolBase_P_AllowTearaway" ) ]
		public bool AllowTearaway
		{
			get
			{
				// If this is an embeddable popup menu tool that was auto-added by the FormManager and if this is 
				// not the underlying tool (ie its key is the same as the tool instance itself) then read the 
				// property off the underlying tool. The idea is that if the user connects two auto-added menus
				// via UnderlyingTool property to share the tearaway, getting the Items off the tearaway 
				// should be same for both the menus.
				if ( this as PopupMenuTool != null && IsMdiMergeTool && UnderlyingTool != null && UnderlyingTool != this )
					return ((TearawayToolBase)UnderlyingTool).AllowTearaway;

				return this.ExtraSharedProps.AllowTearaway;
			}

			set
			{
				// The setter always writes this instance's own props, even when the getter reads
				// from an UnderlyingTool.
				this.ExtraSharedProps.AllowTearaway = value;
			}
		}

		/// <summary>
		/// Returns whether an Allow Tearaway should be serialized.
		/// </summary>
		protected bool ShouldSerializeAllowTearaway( )
		{
			// Only true is written, and only from the root tool; false is the default that
			// ResetAllowTearaway restores, so it needs no entry.
			return this.AllowTearaway && this.IsRootTool;
		}

		/// <summary>
		/// Resets the <see cref="AllowTearaway"/> property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowTearaway( )
		{
			this.AllowTearaway = false;
		}

		#endregion // AllowTearaway

		#region TearawayToolbar

		internal bool IsTearawayToolbarCreated
		{
			get
			{
				return null != this.tearawayToolbar;
			}
		}

		internal UltraToolbar TearawayToolbar
		{
			get
			{
				// If the tearaway toolbar gets disposed for whatever reason then we lost
				// track of it so we should recreate it.
				//
				if ( null == this.tearawayToolbar || this.tearawayToolbar.Disposed 
					|| null == this.tearawayToolbar.ToolbarsManager )
				{
					// Creation needs the manager in control to add the toolbar and fire the event,
					// so without one the getter throws rather than return an unattached toolbar.
					if ( null == this.ToolbarsManagerInControl )
						throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_37" ) );
					string prefix = "tearaway_" + this.Key + "_";
					int count = 1;
					// Probe names "tearaway_<Key>_1", "_2", ... and stop at the first one the
					// manager's Toolbars does not already hold, so a recreated toolbar never
					// collides with an earlier one still in the collection.
					for ( ; this.ToolbarsManagerInControl.Toolbars.Exists( prefix + count.ToString( ) ); count++ );

					this.tearawayToolbar = new UltraToolbar( prefix + count.ToString( ), 
						null != this.AttachedParentTool ? this.AttachedParentTool : this, ToolbarType.Tearaway );
					this.tearawayToolbar.Text = this.CaptionResolved;
					this.ToolbarsManagerInControl.Toolbars.Add( this.tearawayToolbar );

					// The virtual hook runs before the TearawayToolbarCreated event, so derived
					// classes finish setting up the toolbar before handlers see it.
					this.OnTearawayToolbarCreated( );
					TearawayToolbarCreatedEventArgs eventArgs = new TearawayToolbarCreatedEventArgs( this.tearawayToolbar, false );
					this.ToolbarsManagerInControl.FireEvent( ToolbarEventIds.TearawayToolbarCreated, eventArgs );
					// The handler decides through the event args whether the toolbar is dropped
					// when closed; the flag is read only after the event has fired, so a handler's
					// choice takes effect.
					this.destroyTearawayToolbarOnClose = eventArgs.DestroyOnClose;
				}

				return this.tearawayToolbar;
			}
		}

		/// <summary>
		/// For internal use only. Allows clearing because we have UltraToolbarsManager
		/// keep a reference to tearaway toolbars closed that it can reattach.
		/// </summary>
		internal void ClearTearawayToolbar( )
		{
			this.tearawayToolbar = null;
		}

		internal void OnTearawayToolbarClosed( )
		{
			// Only a toolbar the TearawayToolbarCreated handler marked DestroyOnClose is removed;
			// otherwise the reference is kept so the same toolbar can be shown again.
			if ( this.destroyTearawayToolbarOnClose && null != this.tearawayToolbar )
			{
				// Remove from the collection only when the manager still holds it, since it may
				// already be gone.
				if ( null != this.ToolbarsManager && null != this.ToolbarsManager.Toolbars 
					&& this.ToolbarsManager.Toolbars.Contains( this.tearawayToolbar ) )
					this.ToolbarsManager.Toolbars.Remove( this.tearawayToolbar );

				// Dropping the reference makes the next TearawayToolbar access create a new one.
				this.tearawayToolbar = null;
			}
		}

		internal void ReattachTearawayToolbar( UltraToolbar toolbar )
		{
			this.tearawayToolbar = toolbar;
		}

		#endregion // TearawayToolbar

		#region Reset

		/// <summary>
		/// Resets the value of the AllowTearaway property to the default value.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.ResetAllowTearaway();
		}

		#endregion // Reset

		#region OnTearawayToolbarCreated
		
		/// <summary>
		/// Called after the tearaway toolbar has been created.
		/// </summary>
		protected virtual void OnTearawayToolbarCreated( )
		{
		}

		#endregion // OnTearawayToolbarCreated

		#region ExtraSharedProps

		/// <summary>
		/// Returns the number of shared properties that can be stored optionally.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				// This class adds one slot after the base class's slots; the slot index used below
				// is the base count.
				return base.ExtraSharedPropsCount + 1;
			}
		}

		// Added support to not have a tearaway on a popup menu tool.
		// 
		private class TearawayToolBaseExtraSharedProps : SubObjectBase
		{
			private TearawayToolBase owningTool = null;
			
			internal bool allowTearaway = false;

			internal TearawayToolBaseExtraSharedProps( TearawayToolBase owningTool )
			{
				this.owningTool = owningTool;
			}

			internal bool AllowTearaway
			{
				get
				{
					return this.allowTearaway;
				}
				set
				{
					// Assigning the current value does nothing, so it neither checks modifiability
					// nor raises a property change.
					if ( this.allowTearaway != value )
					{
						// Check before storing so a refused change leaves the value untouched.
						this.owningTool.VerifyCanBeModified( );
						this.allowTearaway = value;
						this.owningTool.CallNotifyPropChange( PropertyIds.AllowTearaway );
					}
				}
			}
		}

		private TearawayToolBaseExtraSharedProps ExtraSharedProps
		{
			get
			{
				// The props object is created on first access and stored in this class's slot, so
				// every later read returns the same instance.
				TearawayToolBaseExtraSharedProps extraSharedProps = 
					this.GetExtraSharedProps( base.ExtraSharedPropsCount ) as TearawayToolBaseExtraSharedProps;

				if ( null == extraSharedProps )
				{
					extraSharedProps = new TearawayToolBaseExtraSharedProps( this );
					this.SetExtraSharedProps( extraSharedProps, base.ExtraSharedPropsCount );
				}

				return extraSharedProps;
			}
		}

		#endregion // ExtraSharedProps
    }

	#endregion // TearawayToolBase Class
}
