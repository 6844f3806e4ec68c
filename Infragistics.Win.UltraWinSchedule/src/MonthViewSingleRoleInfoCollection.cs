using System;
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
	internal class MonthViewSingleRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// Populates the List with all of the roles defined by this associated enum.
		/// </summary>
		protected override void Populate()
		{
			// Every enum member becomes a role; members other than the control area keep the base
			// parent, null states and default properties.
			Array roleArray = Enum.GetValues(typeof(MonthViewSingleApplicationStylingRole));  
			int roleCount = roleArray.Length;
			// Cleared so that populating again does not duplicate roles.
			this.InnerList.Clear();

			for ( int i = 0; i < roleCount; i++ ) 
			{
				MonthViewSingleApplicationStylingRole role = (MonthViewSingleApplicationStylingRole)roleArray.GetValue(i); 
				string roleName = WinScheduleRoleInfo.ToName(role);

				string roleParentName = SchedulesUtilities.RoleBase;
				RoleState[] supportedStates = null;
				SupportedRoleProperties supportedProperties = default (SupportedRoleProperties);

				switch(role)
				{
					case MonthViewSingleApplicationStylingRole.MonthViewSingleControlArea:
						// The control area alone gets the control-area parent, a disabled state
						// and the Control properties.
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
			return GetRoleNames();
		}


		/// <summary>
		/// Returns an array of specific roles for the control.
		/// </summary>
		/// <returns>An array of UIRoleDefinitions.</returns>
		protected override UIRoleDefinition[] GetSpecificRoleDefinitions()
		{
			return GetRoleDefinitions();
		}
	}
}
