#region Using directives
using System;
using System.Collections;
using System.Drawing.Design;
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
    #region UltraListViewRoleInfo Class

	/// <summary>
	/// Encapsulates the various properties of a UltraListView role.
	/// </summary>
	internal class UltraListViewRoleInfo : IComparable
    {
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraListViewRoleInfo class.
		/// </summary>
		/// <param name="identifier">Unique identifier for this UltraListViewRoleInfo instance.</param>
		/// <param name="roleName">The name of this UltraListViewRoleInfo instance.</param>
		/// <param name="baseRoleName">The name of the base role from which this role derives.</param>
		/// <param name="roleStates">The states supported for this role.</param>
		/// <param name="supportedRoleProperties">The properties supported by this role.</param>
		public UltraListViewRoleInfo( UltraListViewApplicationStylingRole identifier, string roleName, string baseRoleName, RoleState[] roleStates, SupportedRoleProperties supportedRoleProperties )
        {
			this.identifier = identifier;
			this.roleName = roleName;
			this.baseRoleName = baseRoleName;
			this.roleStates = roleStates;
			this.supportedRoleProperties = supportedRoleProperties;
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Retruns the UltraListViewApplicationStylingRole identifier associated with the role.
		/// </summary>
		public UltraListViewApplicationStylingRole Identifier
		{
			get
			{
				return this.identifier;
			}
		}

		/// <summary>
		/// Returns the name of the role.
		/// </summary>
		public string Name
		{
			get
			{
				return this.roleName;
			}
		}

		/// <summary>
		/// Returns the state of the base role from which this role derives.
		/// </summary>
		public string BaseName
		{
			get
			{
				return this.baseRoleName;
			}
		}

		/// <summary>
		/// Returns the list of the states supported by the role.
		/// </summary>
		public RoleState[] States
		{
			get
			{
				return this.roleStates;
			}
		}

		/// <summary>
		/// Returns the UIRoleDefinition associated with this instance.
		/// </summary>
		public UIRoleDefinition UIRoleDefinition
		{
			get
			{
				if ( this.uiRoleDefinition == null )
				{
					this.uiRoleDefinition = new UIRoleDefinition( this.Name,
						this.BaseName,
						UltraListViewRoleInfo.ToRoleState( this.States ),
						this.SupportedRoleProperties );
				}

				return this.uiRoleDefinition;
			}
		}

		/// <summary>
		/// Returns the SupportedRoleProperties associated with this instance.
		/// </summary>
		public SupportedRoleProperties SupportedRoleProperties
		{
			get
			{
				return this.supportedRoleProperties;
			}
		}

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Static Methods

		/// <summary>
		/// Returns the UltraListViewApplicationStylingRole associated with this UltraListViewRole instance.
		/// </summary>
		/// <param name="value">The UltraListViewApplicationStylingRole for which to return the name.</param>
		/// <returns>The name of the associated role.</returns>
		public static string ToName( UltraListViewApplicationStylingRole value )
		{
			return value.ToString();
		}

		/// <summary>
		/// Returns the integer value of the role association with this UltraListViewApplicationStylingRole
		/// </summary>
		/// <param name="value">The UltraListViewApplicationStylingRole for which to return the identifier.</param>
		/// <returns>The integer value of the identifier associated with the UltraListViewApplicationStylingRole</returns>
		public static int ToInteger( UltraListViewApplicationStylingRole value )
		{
			return (int)value;
		}

		/// <summary>
		/// Coalesces a list of role states in to a value that can be passed to a UIRoleDefinition instance.
		/// </summary>
		/// <param name="roleStates">The list of RoleState values to be coalesced.</param>
		/// <returns>The coalesced RoleState value.</returns>
		public static RoleState ToRoleState( RoleState[] roleStates )
		{
			// Can't be null
			//
			if ( roleStates == null )
			{
				throw new ArgumentNullException();
			}

			// An empty array yields 0, meaning no states; duplicate states make no difference
			// because OR is idempotent.
			RoleState value = 0;
			
			// Iterate the list coalescing the RoleStates
			//
			for ( int index = 0; index < roleStates.Length; index++ )
			{
				// For example, Normal and Selected combine into one value with both bits set.
				value |= roleStates[ index ];
			}

			return value;
		}

		#endregion // Public Static Methods

		#region Private Methods

		#region IComparable interface methods

		int IComparable.CompareTo( object value )
		{
			UltraListViewRoleInfo that = value as UltraListViewRoleInfo;

			if ( that == null )
			{
				throw new ArgumentException( "UltraListViewRoleInfo's IComparable.CompareTo method called with an invalid object" );
			}

			if ( value == this )
			{
				return 0;
			}        

			int valueThatId = UltraListViewRoleInfo.ToInteger( that.Identifier );
			int id = UltraListViewRoleInfo.ToInteger( this.Identifier );

			// Equal identifiers give 1 rather than 0, so two distinct entries with the same
			// identifier never compare equal; identifiers are unique here because each comes from
			// one enum value.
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

		private UltraListViewApplicationStylingRole identifier = UltraListViewApplicationStylingRole.ListViewItem;
		private string roleName = string.Empty;
		private string baseRoleName = string.Empty;
		private RoleState[] roleStates = null;
		private SupportedRoleProperties supportedRoleProperties = SupportedRoleProperties.None;

		// Cached Properties

		private UIRoleDefinition uiRoleDefinition = null;

		#endregion // Data
	}

	#endregion // UltraListViewRoleInfo Class

    #region UltraListViewRoleInfoCollection Class

	/// <summary>
	/// Encapsulates a collect of UltraListViewRoleInfo
	/// </summary>
	internal class UltraListViewRoleInfoCollection : System.Collections.CollectionBase, IComparer
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraListViewRoleInfoCollection class.
		/// </summary>
		public UltraListViewRoleInfoCollection()
		{
			Populate();
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the UltraListViewRoleInfo instance associated with the specified UltraListViewApplicationStylingRole.
		/// </summary>
		public UltraListViewRoleInfo this[ UltraListViewApplicationStylingRole role ]
		{
			get
			{
				int index = UltraListViewRoleInfo.ToInteger( role );

				// The enum value is used directly as a list index, which is correct only because
				// Populate adds one entry per enum value and then sorts by that value; gaps or
				// negative values would return the wrong entry or throw.
				return this.InnerList[ index ] as UltraListViewRoleInfo;
			}
		}

		/// <summary>
		/// Returns the UltraListViewRoleInfo at the specificed index.
		/// </summary>
		public UltraListViewRoleInfo this[ int index ]
		{
			get
			{
				return this.InnerList[ index ] as UltraListViewRoleInfo;
			}
		}

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Sorts the collection based on the value of the UltraListViewApplicationStylingRole.
		/// </summary>
		private void Sort()
		{
			this.InnerList.Sort( this );
		}
		#endregion // Public Methods

		#region Private Methods

		private void Populate()
		{
			// Every enum value gets an entry, including any that no case below names; those get
			// base "Base", null states and no supported properties.
			Array rolesIdentifiers = Enum.GetValues( typeof( UltraListViewApplicationStylingRole ) );

			// We have to manually add in each supported UltraListViewRole.
			//
			int count = rolesIdentifiers.Length;

			this.InnerList.Clear();

			for ( int index = 0; index < count; index++ )
			{
				UltraListViewApplicationStylingRole identifier = (UltraListViewApplicationStylingRole)rolesIdentifiers.GetValue( index );

				// Get the name of the role
				//
				string roleName = UltraListViewRoleInfo.ToName( identifier );

				// Roles fall back to the "Base" role unless a case below names another one.
				string baseRoleName = "Base";
				RoleState[] roleStates = null;
				SupportedRoleProperties supportedRoleProperties = SupportedRoleProperties.None;

				switch ( identifier )
				{
					case UltraListViewApplicationStylingRole.ListViewItem:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, 
						RoleState.Selected, 
						RoleState.Disabled,
						RoleState.HotTracked,
						RoleState.Active }; 
						break;

					case UltraListViewApplicationStylingRole.ListViewSubItem:
						baseRoleName = "Base";
 						roleStates = new RoleState[] { RoleState.Normal };
						break;

					case UltraListViewApplicationStylingRole.ListViewColumnHeader:
						baseRoleName = "Header";
 						roleStates = new RoleState[] { RoleState.Normal };
						// Only the column header and control area receive this extra property
						// flag; every other role keeps None.
						supportedRoleProperties = (SupportedRoleProperties)1;
						break;

					case UltraListViewApplicationStylingRole.ListViewGroupHeader:
						baseRoleName = "Base";
 						roleStates = new RoleState[] { RoleState.Normal };
						break;

					case UltraListViewApplicationStylingRole.ListViewGroupItemArea:
						baseRoleName = "Base";
 						roleStates = new RoleState[] { RoleState.Normal };
						break;

					case UltraListViewApplicationStylingRole.ListViewControlArea:
						baseRoleName = "ControlArea";
 						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties = (SupportedRoleProperties)1;
						break;
				}

				// ToRoleState throws on null states, so an enum value added without a case here
				// fails when its UIRoleDefinition is built, not at this point.
				this.InnerList.Add( new UltraListViewRoleInfo( identifier, roleName, baseRoleName, roleStates, supportedRoleProperties ) );
			}

			// Sort the list
			//
			Sort();
		}
		#endregion // Private Methods

		#endregion // Methods

		#region Private Properties

		/// <summary>
		/// Returns an array of defined role names
		/// </summary>
		public string[] RoleNames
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
		/// Returns an array of defined UIRoleDefinitions.
		/// </summary>
		public UIRoleDefinition[] UIRoleDefinitions
		{
			get
			{
				int count = this.Count;

				UIRoleDefinition[] definitions = new UIRoleDefinition[ count ];											

				for ( int index = 0; index < count; index++ )
				{
					definitions[ index ] = this[ index ].UIRoleDefinition;
				}

				return definitions;
			}
		}

		#endregion // Private Properties

		#region IComparer interface method implementations

		int IComparer.Compare( object x, object y )
		{
			IComparable xComparable = x as UltraListViewRoleInfo;
			IComparable yComparable = y as UltraListViewRoleInfo;

			// Entries that are not role infos compare as equal, so Sort never throws on them here.
			if ( xComparable == null || yComparable == null )
			{
				return 0;
			}

			return xComparable.CompareTo( yComparable );
		}

		#endregion // IComparer interface method implementations
	}

	#endregion // UltraListViewRoleInfoCollection Class
}
