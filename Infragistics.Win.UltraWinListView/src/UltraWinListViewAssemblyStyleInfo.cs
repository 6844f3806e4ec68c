#region Using directives

using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinListView;
#endregion // Using directives

namespace Infragistics.Win.UltraWinListView
{
	#region UltraWinListViewAssemblyStyleInfo Class

	/// <summary>
	/// UltraWinListViewAssemblyStyleInfo class for encapsulating assembly type information.
	/// </summary>
    public class UltraWinListViewAssemblyStyleInfo : AssemblyStyleInfo
	{
		/// <summary>
		/// Returns an array of the UIRoleDefinition objects defined in this assembly.
		/// </summary>
		/// <returns>An array of the UIRoleDefinition objects defined in this assembly.</returns>
		public override UIRoleDefinition[] GetRoles()
        {
			return UltraListViewRole.Roles.UIRoleDefinitions;
        }

		/// <summary>
		/// Returns an array of the ComponentRoleDefinition objects defined in this assembly.
		/// </summary>
		/// <returns>An array of the ComponentRoleDefinition objects defined in this assembly.</returns>
		public override ComponentRoleDefinition[] GetComponents()
        {
			// The assembly exposes exactly one component, the list view itself.
			ComponentRoleDefinition[] definitions = new ComponentRoleDefinition[ 1 ];

			ComponentRoleDefinition def = new ComponentRoleDefinition( UltraListViewRole.ultraListViewRoleName, typeof( UltraListView ) );

			def.EditorType = ComponentRoleDefinition.AllEditors;

			// Every role from the shared collection is listed as related, so adding an enum value
			// adds a role here with no further change.
			def.RelatedRoles = UltraListViewRole.Roles.RoleNames;

			def.UsesScrollbars = true;
			def.UsesToolTips = true;

			def.CustomProperties = UltraListViewRole.CustomProperties.AppStyleProperties;

			// The supported properties are given as a raw flag value and are passed through
			// unchanged.
			def.SupportedProperties = (SupportedComponentProperties)62;

			definitions[ 0 ] = def;

			return definitions;

        }
	}

	#endregion // UltraWinListViewAssemblyStyleInfo Class
}
