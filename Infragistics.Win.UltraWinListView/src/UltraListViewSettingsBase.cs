using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Shared;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewSettingsBase Class
	/// <summary>
	/// A base class for all UltraListView sub objects.
	/// </summary>
	[ Serializable() ]
	[ TypeConverterAttribute( typeof( ExpandableObjectConverter ) ) ]
	public abstract class UltraListViewSettingsBase : SubObjectBase
	{
        #region Constants

        /// <summary>
        /// ShouldSerializeImageSize and ResetImageSize both compare against this, so changing it
        /// changes which sizes get persisted.
        /// </summary>
        internal static readonly Size defaultImageSize = new Size( 32, 32 );

        #endregion // Constants

        #region Private Vars

        private UltraListView control = null;
        private ImageList imageList = null;
        private Size imageSize = UltraListViewSettingsBase.defaultImageSize;

        #endregion // Private Vars

        #region Constructors

        /// <summary>
		/// Creates a new UltraListViewSettingsBase object without an owner.
		/// </summary>
		public UltraListViewSettingsBase() : base() 
		{
		}

		/// <summary>
		/// Creates a new UltraListViewSettingsBase object.
		/// </summary>
		/// <param name="control">Owner UltraListView</param>
		internal UltraListViewSettingsBase( UltraListView control )
		{
			this.control = control;
		}
        
        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Null for objects built with the parameterless constructor until InitControl assigns an
        /// owner.
        /// </summary>
        internal UltraListView Control
		{
			get
			{
				return this.control;
			}
		}
    
		/// <summary>
		/// Returns or sets The image list that contains the item images
		/// </summary>
		[ LocalizedDescription("UltraListViewSettingsBase_P_ImageList") ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
        [ LocalizedCategory("LC_Behavior") ]
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				// Assigning the current value raises no PropChange notification.
				if ( value != this.imageList )
				{
					this.imageList = value;
					this.NotifyPropChange( PropertyIds.ImageList );
				}
			}
		}
		
		/// <summary>
		/// Returns true if the object should be serialized
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageList()
		{
			// Only a non-null ImageList is written by the designer. Binary serialization below
			// never writes it.
			return null != this.imageList;
		}

		/// <summary>
		/// Resets ImageList to its default value
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageList()
		{
			this.ImageList = null;
		}



		/// <summary>
		/// Returns or sets the size of the small images used in the UltraListView control
		/// </summary>
		[ LocalizedDescription("UltraListViewSettingsBase_P_ImageSize") ]
        [ LocalizedCategory("LC_Behavior") ]
		public Size ImageSize
		{
			get
			{
				return this.imageSize;
			}
			set
			{
				// Size compares by value, so 32x32 assigned again is treated as no change.
				if ( value != this.imageSize )
				{
					this.imageSize = value;

					this.NotifyPropChange( PropertyIds.ImageSize );
				}
			}
		}

		/// <summary>
		/// Returns true if the object should be serialized
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageSize()
		{
			// Only a size different from 32x32 is persisted.
			return this.imageSize != UltraListViewSettingsBase.defaultImageSize;
		}

		/// <summary>
		/// Resets ImageSize to its default value
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageSize()
		{
			this.ImageSize = UltraListViewSettingsBase.defaultImageSize;
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Attaches an owner after construction, for settings created without one.
		/// </summary>
		internal void InitControl(UltraListView control)
		{
			this.control = control;			
		}

		/// <summary>
		/// Resets all properties to their default value
		/// </summary>
		public virtual void Reset()
		{
			this.ResetHelper();
		}

		internal void ResetHelper()
		{
			this.ResetImageList();

			this.ResetImageSize();
		}

		/// <summary>
		/// Returns true if the object should be serialized
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			// Any non-default property makes the whole object worth serializing.
			return this.ShouldSerializeImageList() ||
				this.ShouldSerializeImageSize()
				;
		}
 
		#endregion // Methods

        #region Overrides

		/// <summary>
        /// This method is called when the PropChange on an object that's a sub object fires. 
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Unused marks an id that is not of this library's PropertyIds type. Such changes are
			// not re-raised here, but the base class still sees them.
			PropertyIds propId = PropertyIds.Unused;

			// get a local copy of the property id out of the trace object in case
			// we need it
			if ( propChange.PropId is PropertyIds )
				propId = (PropertyIds)propChange.PropId;	

			// if we got a valid property then notify
			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			base.OnSubObjectPropChanged( propChange );
		}

        #endregion // Overrides

        #region Serialization implementation

		/// <summary>
        /// Used with Binary Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
			// Only ImageSize goes into the binary stream, and only when it is not the default.
			// ImageList is never written.
			if ( this.ShouldSerializeImageSize() )
				Utils.SerializeProperty( info, "ImageSize", this.ImageSize );
        }

		/// <summary>
		/// Used with Binary Deserialzation
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
        protected UltraListViewSettingsBase( SerializationInfo info, StreamingContext context )
        {
			// Reset first so that properties missing from the stream keep their defaults. Reset is
			// virtual, so an override runs here before the derived constructor's body.
			this.Reset();

            // iterate over each SerializationEntry in the passed in SerializationInfo object
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            
            while ( enumerator.MoveNext() )
            {
				SerializationEntry	entry	= enumerator.Current;
				// string.IsInterned returns null for a name not in the intern pool, and that null
				// then matches no case.
				string				name	= null != entry.Name ? string.IsInterned( entry.Name ) : null;

				// evaluate the current entry's Name property to determine what
				// type of property the entry represents
				switch ( name )
				{
					#region Base Class Properties...
					// Note: Do not change the names of these cases, they must remain the same 
					// as the public property names.
					case "ImageSize":
					{
						// The current (default) size is passed as the fallback value.
						this.imageSize = ((Size)(Utils.DeserializeProperty( entry, typeof(Size), this.imageSize)));
						break;
					}	
					#endregion // Base Class Properties ...
					
					// Unknown entries are ignored, so streams carrying extra properties still
					// load.
					default:
						break;
				}
			}
        }

		/// <summary>
		/// Used during deserialization
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		protected virtual void OnDeserialization( object sender )
		{
		}

        #endregion // Serialization implementation

        #region IDisposable Members

		/// <summary>
		/// Called when this instance is disposed
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
		}

        #endregion

        #region ToString

		/// <summary>
        /// Overriden. Returns a string representation of this object.
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			return string.Empty;
		}

		#endregion // ToString
	}
	#endregion // UltraListViewSettingsBase Class
}
