/*
 * Describes the styling roles of the calendar combo. Populate walks every value of
 * CalendarComboApplicationStylingRole and stores one WinScheduleRoleInfo per value; four named
 * roles get their own parent, states and properties, and every other value keeps the RoleBase
 * defaults. GetSpecificRoleNames and GetSpecificRoleDefinitions put the roles of a new
 * MonthViewMultiBaseRoleInfoCollection first and this collection's own roles after them, so the
 * combo's role set includes the multi-month base roles.
 */
using System;
using System.Collections;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// WinScheduleRoleInfoCollectionBase implementation.
	/// </summary>
	internal class CalendarComboRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// Populates the List with all of the roles defined by this associated enum.
		/// </summary>
		protected override void Populate()
		{
			// Enum.GetValues returns the values sorted by their underlying numbers, so the list
			// follows the enum's numeric order.
			Array roleArray = Enum.GetValues(typeof(CalendarComboApplicationStylingRole));  
			int roleCount = roleArray.Length;
			// Clearing first means a repeated Populate call rebuilds the list instead of appending
			// duplicate entries.
			this.InnerList.Clear();

			for ( int i = 0; i < roleCount; i++ ) 
			{
				CalendarComboApplicationStylingRole role = (CalendarComboApplicationStylingRole)roleArray.GetValue(i); 
				string roleName = WinScheduleRoleInfo.ToName(role);

				// These are the defaults for any role the switch does not name: parent RoleBase,
				// null states and the default SupportedRoleProperties value.
				string roleParentName = SchedulesUtilities.RoleBase;
				RoleState[] supportedStates = null;
				SupportedRoleProperties supportedProperties = default (SupportedRoleProperties);

				switch(role)
				{
					 case CalendarComboApplicationStylingRole.CalendarComboDateButton:
						roleParentName = SchedulesUtilities.RoleButton;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					 case CalendarComboApplicationStylingRole.CalendarComboDateButtonArea:
						roleParentName = SchedulesUtilities.RoleBase;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					 case CalendarComboApplicationStylingRole.CalendarComboDropDown:
						roleParentName = SchedulesUtilities.RoleBase;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.PopupForm;
						break;
					case CalendarComboApplicationStylingRole.CalendarComboControlArea:
						roleParentName = RoleControlArea;
						// Only the control area accepts both Disabled and ReadOnly and gets the
						// Control property set; only the drop-down is given PopupForm.
						supportedStates = new RoleState[] { ApplicationStylingUtilities.RoleStateDisabled, ApplicationStylingUtilities.RoleStateReadOnly };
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
			// A fresh instance is built on every call rather than reading the static
			// MonthViewMultiBaseRoleInfoCollection.Roles cache.
			MonthViewMultiBaseRoleInfoCollection baseCollection = new MonthViewMultiBaseRoleInfoCollection();
			string[] roles = GetRoleNames();
			string[] additionalRoles = baseCollection.GetRoleNames();

			ArrayList list = new ArrayList(roles.Length + additionalRoles.Length);
			// Base names go first. With, say, 5 base names and 4 own names, the result holds 9,
			// with base names at indexes 0 to 4 and the combo's names at 5 to 8. Names are not
			// deduplicated.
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
			MonthViewMultiBaseRoleInfoCollection baseCollection = new MonthViewMultiBaseRoleInfoCollection();
			UIRoleDefinition[] roles = GetRoleDefinitions();	
			UIRoleDefinition[] additionalRoles = baseCollection.GetRoleDefinitions();
			
			ArrayList list = new ArrayList(roles.Length + additionalRoles.Length );
			list.AddRange(additionalRoles);
			list.AddRange(roles);

			return list.ToArray(typeof(UIRoleDefinition)) as UIRoleDefinition[];
		}
	}
}
