using System;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// WinScheduleRoleInfoCollectionBase implementation.
	/// </summary>
	internal class WeekViewRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// Populates the List with all of the roles defined by this associated enum.
		/// </summary>
		protected override void Populate()
		{
			// Every enum member is registered; only the control area is given its own settings,
			// the rest keep the defaults.
			Array roleArray = Enum.GetValues(typeof(WeekViewApplicationStylingRole));  
			int roleCount = roleArray.Length;
			// Clearing first keeps a repeated call from adding duplicate entries.
			this.InnerList.Clear();
        
			for ( int i = 0; i < roleCount; i++ ) 
			{
				WeekViewApplicationStylingRole role = (WeekViewApplicationStylingRole)roleArray.GetValue(i); 
				string roleName = WinScheduleRoleInfo.ToName(role);

				string roleParentName = SchedulesUtilities.RoleBase;
				RoleState[] supportedStates = null;
				SupportedRoleProperties supportedProperties = default (SupportedRoleProperties);

				switch(role)
				{
					case WeekViewApplicationStylingRole.WeekViewControlArea:
						// The control area is the one role parented to the control-area role and
						// exposing the Control properties, with only a disabled state.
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
