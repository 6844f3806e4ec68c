#region Using directives
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinListView;
#endregion // Using directives

namespace Infragistics.Win.UltraWinListView
{
    #region UltraListViewCustomPropertyInfo Class

	/// <summary>
	/// Encapsulates the application styling information for each of the UltraListViewRole properties.
	/// </summary>
	internal class UltraListViewCustomPropertyInfo : IComparable
    {
		#region Constructor

		/// <summary>
		/// Initializes a new UltraListViewCustomPropertyInfo instance.
		/// </summary>
		/// <param name="identifier">The identifier associated with this instance.</param>
		/// <param name="name">The name of the property represented by this instance.</param>
		/// <param name="type">The type associated with this property.</param>
		/// <param name="unresolvedDefaultValue">The default value for the property before it is resolved.</param>
		/// <param name="ultimateDefaultValue">The ultimate default value for the property.</param>
		/// <param name="propertyId">The property id of the associated property.</param>
		/// <param name="description">The description for the property.</param>
		public UltraListViewCustomPropertyInfo( 
			UltraListViewApplicationStylingCustomProperty identifier,
			string name,
			Type type,
			object unresolvedDefaultValue,
			object ultimateDefaultValue,
			PropertyIds propertyId,
			string description )
        {
			this.identifier = identifier;
			this.name = name;
			this.type = type;
			this.unresolvedDefaultValue = unresolvedDefaultValue;
			this.ultimateDefaultValue = ultimateDefaultValue;
			this.propertyId = propertyId;
			this.description = description;
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the UltraListViewApplicationStylingCustomProperty identifier 
		/// associated with the property.
		/// </summary>
		public UltraListViewApplicationStylingCustomProperty Identifier
		{
			get
			{
				return this.identifier;
			}
		}

		/// <summary>
		/// Returns the name of the property.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}

		/// <summary>
		/// Returns the description of the property.
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
		}

		/// <summary>
		/// Returns the type of the property.
		/// </summary>
		public Type Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Returns the default value of the property before it has
		/// been resolved against the parent property.
		/// </summary>
		public object UnresolvedDefaultValue
		{
			get
			{
				return this.unresolvedDefaultValue;
			}
		}

		/// <summary>
		/// Returns the ultimate default value of the property.
		/// </summary>
		public object UltimateDefaultValue
		{
			get
			{
				return this.ultimateDefaultValue;
			}
		}

		/// <summary>
		/// Returns the AppStyleProperty associated with this instance.
		/// </summary>
		public AppStyleProperty AppStyleProperty
		{
			get
			{
				// Created once and then reused, so the AppStyleProperty given to the component
				// definition keeps whatever changes are later made to it.
				if ( this.appStyleProperty == null )
				{
					// A null converter is passed, so no custom conversion is supplied for this
					// property.
					AppStylePropertyConverter converter = null;

					this.appStyleProperty = new AppStyleProperty( 
						this.Name, 
						this.Type,
						converter );

					// The style system sees the unresolved default, for example Color.Empty, not
					// the ultimate default, so an unset value can still be told apart from a set
					// one.
					this.appStyleProperty.DefaultValue = this.unresolvedDefaultValue;

					this.appStyleProperty.Description = this.description;
				}

				return this.appStyleProperty;
			}
		}

		/// <summary>
		/// Returns the property id associated with the property.
		/// </summary>
		public PropertyIds PropertyId
		{
			get
			{
				return this.propertyId;
			}
		}

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Returns the name associated with this UltraListViewApplicationStylingCustomProperty.
		/// </summary>
		/// <param name="value">The UltraListViewApplicationStylingCustomProperty for which to return the name.</param>
		/// <returns>The name of the UltraListViewApplicationStylingCustomProperty.</returns>
		public static string ToName( UltraListViewApplicationStylingCustomProperty value )
		{
			return value.ToString();
		}

		/// <summary>
		/// Returns the integer value of the UltraListViewApplicationStylingCustomProperty.
		/// </summary>
		/// <param name="value">The UltraListViewApplicationStylingCustomProperty for which to return the integer value.</param>
		/// <returns>The integer value associated with this UltraListViewApplicationStylingCustomProperty.</returns>
		public static int ToInteger( UltraListViewApplicationStylingCustomProperty value )
		{
			return (int)value;
		}

		/// <summary>
		/// Applies application styling to this property.
		/// </summary>
		public object CacheProperty( UltraListView treeControl, object actualPropertyValue )
		{
			object value = null;

			ComponentRole componentRole = treeControl.ComponentRole;

			// When the style defines no value under this name, null is passed so that resolution
			// falls through to the actual value and then to the defaults.
			object styleValue = componentRole.HasProperty( this.Name ) ? componentRole.GetProperty( this.Name ) : null;

			value = componentRole.CachePropertyValue( 
				styleValue,
				actualPropertyValue,
				this.UnresolvedDefaultValue,
				this.UltimateDefaultValue,
				UltraListViewCustomPropertyInfo.ToInteger( this.Identifier ) );

			return value;
		}

		#endregion // Public Methods

		#region Private Methods

		#region IComparable interface methods

		int IComparable.CompareTo( object value )
		{
			UltraListViewCustomPropertyInfo that = value as UltraListViewCustomPropertyInfo;

			if ( that == null )
			{
				throw new ArgumentException( "UltraListViewCustomPropertyInfo's IComparable.CompareTo method called with an invalid object" );
			}

			if ( value == this )
			{
				return 0;
			}        

			int valueThatId = UltraListViewCustomPropertyInfo.ToInteger( that.Identifier );
			int id = UltraListViewCustomPropertyInfo.ToInteger( this.Identifier );

			// Equal identifiers give 1, never 0; distinct entries are assumed to have distinct
			// identifiers.
			if ( id >= valueThatId )
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}

		#endregion IComparable interface methods

		#endregion // Private Methods

		#endregion // Methods

		#region Data

		// Required Properties

		private UltraListViewApplicationStylingCustomProperty identifier = UltraListViewApplicationStylingCustomProperty.DefaultImage;
		private string name = String.Empty;
		private Type type = null;
		private object unresolvedDefaultValue = null;
		private object ultimateDefaultValue = null;

		// Cached Properties

		private AppStyleProperty appStyleProperty = null;

		// Control Property Ids

		private PropertyIds propertyId = PropertyIds.DefaultImage;

		// Cached Property Values

		private string description = String.Empty;

		#endregion // Data
	}

    #endregion // UltraListViewCustomPropertyInfo Class

    #region UltraListViewCustomPropertyInfoCollection Class

	/// <summary>
	/// Encapsulates as collection of UltraListViewCustomPropertyInfo instances.
	/// </summary>
	internal class UltraListViewCustomPropertyInfoCollection : System.Collections.CollectionBase, IComparer
	{
		#region Constructor

		/// <summary>
		/// Creates a new UltraListViewCustomPropertyInfoCollection instance.
		/// </summary>
		public UltraListViewCustomPropertyInfoCollection()
		{
			Populate();
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the UltraListViewCustomPropertyInfo associated with the specified 
		/// UltraListViewApplicationStylingCustomProperty.
		/// </summary>
		public UltraListViewCustomPropertyInfo this[ UltraListViewApplicationStylingCustomProperty property ]
		{
			get
			{
				int index = UltraListViewCustomPropertyInfo.ToInteger( property );

				// Lookup by position assumes the enum values run 0 to count-1 in order, as ensured
				// by Populate and Sort.
				return this.InnerList[ index ] as UltraListViewCustomPropertyInfo;
			}
		}

		/// <summary>
		/// Returns the UltraListViewCustomPropertyInfo instance at the specified index.
		/// </summary>
		public UltraListViewCustomPropertyInfo this[ int index ]
		{
			get
			{
				return this.InnerList[ index ] as UltraListViewCustomPropertyInfo;
			}
		}

		/// <summary>
		/// Returns the UltraListViewCustomPropertyInfo instance associated with the specified property id.
		/// </summary>
		public UltraListViewCustomPropertyInfo this[ PropertyIds property ]
		{
			get
			{
				ArrayList innerList = this.InnerList;

				// This is a linear search, returning null when no entry uses the given property
				// id.
				for ( int index = 0, count = innerList.Count; index < count; index++ )
				{
					UltraListViewCustomPropertyInfo propertyInfo = innerList[ index ] as UltraListViewCustomPropertyInfo;

					if ( propertyInfo.PropertyId == property )
					{
						return propertyInfo;
					}
				}

				return null;
			}
		}

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Private Methods

		/// <summary>
		/// Sorts the collection based on the value of the UltraListViewApplicationStylingCustomProperty.
		/// </summary>
		private void Sort()
		{
			this.InnerList.Sort( this );
		}

		private void Populate()
		{
			// An enum value without a case below still gets an entry, with a null type, null
			// defaults and an empty description.
			Array propertyIdentifiers = Enum.GetValues( typeof( UltraListViewApplicationStylingCustomProperty ) );

			// We have to manually add in each supported UltraListViewApplicationStylingCustomProperty.
			//
			int count = propertyIdentifiers.Length;

			this.InnerList.Clear();

			for ( int index = 0; index < count; index++ )
			{
				UltraListViewApplicationStylingCustomProperty identifier = (UltraListViewApplicationStylingCustomProperty)propertyIdentifiers.GetValue( index );

				// Get the name of the property
				//
				string name = UltraListViewCustomPropertyInfo.ToName( identifier );

				Type type = null;
				object unresolvedDefaultValue = null;
				object ultimateDefaultValue = null;
				PropertyIds propertyId = PropertyIds.DefaultImage;
				string description = String.Empty;

				switch ( identifier )
				{
					case UltraListViewApplicationStylingCustomProperty.DefaultImage:
						type = typeof( System.Drawing.Image );
						unresolvedDefaultValue = null;
						ultimateDefaultValue = null;
						propertyId = PropertyIds.DefaultImage;
						description = SR.GetString( "UltraListViewItemSettings_P_DefaultImage" );
						break;

					case UltraListViewApplicationStylingCustomProperty.ImageTransparentColor:
						type = typeof( System.Drawing.Color );
						// Color.Empty marks the value as unset so resolution can go on to the
						// control's default transparent color.
						unresolvedDefaultValue = System.Drawing.Color.Empty;
						ultimateDefaultValue = UltraListView.defaultImageTransparentColor;
						propertyId = PropertyIds.ImageTransparentColor;
						description = SR.GetString( "UltraListView_P_ImageTransparentColor" );
						break;
				}

				this.InnerList.Add( new UltraListViewCustomPropertyInfo( 
					identifier,
					name,
					type,
					unresolvedDefaultValue,
					ultimateDefaultValue,
					propertyId,
					description ) );
			}

			// Sort the list
			//
			Sort();
		}
		#endregion // Private Methods

		#endregion // Methods

		#region Private Properties

		/// <summary>
		/// Returns an array of defined property names
		/// </summary>
		public string[] PropertyNames
		{
			get
			{
				int count = this.Count;

				string[] names = new string[ count ];

				for ( int index = 0; index < count; index++ )
				{
					names[ index ] = this[ index ].Name;
				}

				return names;
			}
		}

		/// <summary>
		/// Returns an array of defined AppStyleProperties.
		/// </summary>
		public AppStyleProperty[] AppStyleProperties
		{
			get
			{
				int count = this.Count;

				AppStyleProperty[] properties = new AppStyleProperty[ count ];											

				for ( int index = 0; index < count; index++ )
				{
					properties[ index ] = this[ index ].AppStyleProperty;
				}

				return properties;
			}
		}

		#endregion // Private Properties

		#region IComparer interface method implementations

		int IComparer.Compare( object x, object y )
		{
			IComparable xComparable = x as UltraListViewCustomPropertyInfo;
			IComparable yComparable = y as UltraListViewCustomPropertyInfo;

			// Non-matching objects compare as equal rather than throwing.
			if ( xComparable == null || yComparable == null )
			{
				return 0;
			}

			return xComparable.CompareTo( yComparable );
		}

		#endregion // IComparer interface method implementations
	}

	#endregion // UltraListViewCustomPropertyInfoCollection Class
}
