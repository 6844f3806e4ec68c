using System;
using System.Collections;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// WinScheduleRoleInfoCollectionBase implementation.
	/// </summary>
	internal class MonthViewMultiRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// Populates the List with all of the roles defined by this associated enum.
		/// </summary>
		protected override void Populate()
		{
			Array roleArray = Enum.GetValues(typeof(MonthViewMultiApplicationStylingRole));  
			int roleCount = roleArray.Length;
			this.InnerList.Clear();

			for ( int i = 0; i < roleCount; i++ ) 
			{
				MonthViewMultiApplicationStylingRole role = (MonthViewMultiApplicationStylingRole)roleArray.GetValue(i); 
				string roleName = WinScheduleRoleInfo.ToName(role);

				string roleParentName = SchedulesUtilities.RoleBase;
				RoleState[] supportedStates = null;
				SupportedRoleProperties supportedProperties = default (SupportedRoleProperties);

				switch(role)
				{
					case MonthViewMultiApplicationStylingRole.MonthViewMultiControlArea:
						roleParentName = RoleControlArea;
						supportedStates = new RoleState[] { ApplicationStylingUtilities.RoleStateDisabled };
						supportedProperties = SupportedRoleProperties.Control;
						break;
				}

				this.InnerList.Add( new WinScheduleRoleInfo(role, roleName, roleParentName, supportedStates, supportedProperties) );
			}
		}

		/// <summary>
		/// Returns the array of specific role names that must be declared on the 
		/// component.
		/// </summary>
		/// <returns>An array of strings that represent the core roles.</returns>
		protected override string[] GetSpecificRoleNames()
		{
			// The multi-month control registers the shared base roles together with its own; a new
			// collection is built on every call instead of using the cached Roles instance.
			MonthViewMultiBaseRoleInfoCollection baseCollection = new MonthViewMultiBaseRoleInfoCollection();
			string[] additionalRoles = baseCollection.GetRoleNames();

			string[] roles = GetRoleNames();

			ArrayList list = new ArrayList(roles.Length + additionalRoles.Length);
			// Base roles go ahead of this control's roles in the combined result.
			list.AddRange(additionalRoles);
			list.AddRange(roles);

			return list.ToArray(typeof(string)) as string[];
		}


		/// <summary>
		/// Returns an array of specific roles for the control.
		/// </summary>
		/// <returns>An array of UIRoleDefinitions.</returns>
		protected override UIRoleDefinition[] GetSpecificRoleDefinitions()
		{
			// Definitions are combined the same way as the names: shared base roles first, then
			// this control's own.
			MonthViewMultiBaseRoleInfoCollection baseCollection = new MonthViewMultiBaseRoleInfoCollection();
			UIRoleDefinition[] additionalRoles = baseCollection.GetRoleDefinitions();
			
			UIRoleDefinition[] roles = GetRoleDefinitions();
			
			ArrayList list = new ArrayList(roles.Length + additionalRoles.Length );
			list.AddRange(additionalRoles);
			list.AddRange(roles);

			return list.ToArray(typeof(UIRoleDefinition)) as UIRoleDefinition[];
		}
	}
}
