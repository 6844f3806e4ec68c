/*
 * Connects an UltraListView control to application styling. The role registers under a fixed
 * component role name and exposes static collections, built on first use, that describe the
 * sub-roles and the custom style properties. It resolves custom property values through the base
 * class's per-role cache. GetPropertyValue looks up a slot by the property's enum integer and, on
 * a miss, asks the property info to read the style from the control's ComponentRole. Style changes
 * are forwarded to the control after base handling.
 */
#region Using directives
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
	#region UltraListViewRole Class

	/// <summary>
	/// UltraListViewRole class for encapsulating role definitions
	/// </summary>
	public class UltraListViewRole : UltraControlRole
	{
	#region Constants

		/// <summary>
		/// Serves both as this role's name and as the ComponentRoleDefinition name in the assembly
		/// style info, so changing it changes both.
		/// </summary>
		internal const string ultraListViewRoleName = "UltraListView";
		
	#endregion // Constants

	#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraListViewRole"/>
		/// </summary>
		/// <param name="control"></param>
		public UltraListViewRole( UltraListView control ) : base( control, UltraListViewRole.ultraListViewRoleName )
		{
			this.control = control;
			// One cache slot per custom property. Slots are indexed by the enum's integer value,
			// so the enum values must run from zero to Count minus one.
			this.PropertiesCacheCount = UltraListViewRole.CustomProperties.Count;
		}

	#endregion // Constructor

	#region Properties

	#region Public Properties

		/// <summary>
		/// Returns the control owning this role
		/// </summary>
		public UltraListView Control
		{
			get
			{
				return this.control;
			}
		}

	#endregion // Public Properties

	#region Internal Properties

		internal static UltraListViewRoleInfoCollection Roles
		{
			get
			{
				// Built on first use, then shared by every role instance and by the assembly style
				// info.
				if ( UltraListViewRole.roles == null )
				{
					UltraListViewRole.roles = new UltraListViewRoleInfoCollection();
				}

				return UltraListViewRole.roles;
			}
		}

		internal static UltraListViewCustomPropertyInfoCollection CustomProperties
		{
			get
			{
				if ( UltraListViewRole.customProperties == null )
				{
					UltraListViewRole.customProperties = new UltraListViewCustomPropertyInfoCollection();
				}
                
				return UltraListViewRole.customProperties;
			}
		}

	#endregion // Internal Properties

	#endregion // Properties

	#region Methods

	#region Protected Methods

		#region OnStyleChanged

		/// <summary>
		/// Notification the UIRole.Style has changed.
		/// </summary>
		protected override void OnStyleChanged()
		{
            base.OnStyleChanged();

			// forward style changed to the control
			this.control.OnApplicationStyleChanged();
		}

		#endregion // OnStyleChanged

	    #region GetRoleNames

		/// <summary>
		/// Returns an array containing the names of all supported roles.
		/// </summary>
		/// <returns>An array containing the names of all supported roles.</returns>
		protected override string[] GetRoleNames()
		{
			if ( this.cachedRoleNames == null )
			{
				// RoleNames builds a new array on each call, so the result is kept for the
				// lifetime of this role.
				this.cachedRoleNames = UltraListViewRole.Roles.RoleNames;
			}

			return this.cachedRoleNames;
		}

		#endregion // GetRoleNames

	#endregion // Protected Methods

	#region Internal Methods

		internal object GetPropertyValue( UltraListViewApplicationStylingCustomProperty property, object actualPropertyValue )
		{
			object cachedValue = null;
			// The enum's integer is the cache slot. CacheProperty passes the same integer to
			// CachePropertyValue, so lookup and store use one slot.
			bool propertyCached = this.GetCachedProperty( UltraListViewCustomPropertyInfo.ToInteger( property ), out cachedValue );

			if ( propertyCached )
			{
				return cachedValue;
			}

			UltraListViewCustomPropertyInfo customPropertyInfo = UltraListViewRole.CustomProperties[property];

			// On a miss, the ComponentRole combines the style value, the caller's actual value and
			// both defaults into the returned value.
			return customPropertyInfo.CacheProperty( this.control, actualPropertyValue );

		}
	#endregion // Internal Methods

	#endregion // Methods

	#region Data
		
		/// <summary>
		/// Set in the constructor; OnStyleChanged and GetPropertyValue both dereference it.
		/// </summary>
		private UltraListView control = null;
		private string[] cachedRoleNames = null;

		// Instances of our helper classes
		//
		private static UltraListViewRoleInfoCollection roles = null;
        /// <summary>
        /// Static, so one custom property list is shared by all controls in the process.
        /// </summary>
        private static UltraListViewCustomPropertyInfoCollection customProperties = null;

	#endregion // Data
    }

	#endregion // UltraListViewRole Class
}
