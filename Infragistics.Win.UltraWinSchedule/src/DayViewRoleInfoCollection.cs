/*
 * Describes the Day View styling roles. Populate turns every DayViewApplicationStylingRole value
 * into a WinScheduleRoleInfo, using RoleBase, null states and default properties unless the switch
 * names the role. The working-hour and non-working-hour time slots take DayViewTimeSlotBase's name
 * as their parent, so they sit one level below it. Unlike the calendar combo collection, the
 * specific-role methods return only this collection's own names and definitions, with no base
 * collection merged in.
 */
using System;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// WinScheduleRoleInfoCollectionBase implementation.
	/// </summary>
	internal class DayViewRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// Populates the List with all of the roles defined by this associated enum.
		/// </summary>
		protected override void Populate()
		{
			Array roleArray = Enum.GetValues(typeof(DayViewApplicationStylingRole));  
			int roleCount = roleArray.Length;
			this.InnerList.Clear();

			for ( int i = 0; i < roleCount; i++ ) 
			{
				DayViewApplicationStylingRole role = (DayViewApplicationStylingRole)roleArray.GetValue(i); 
				// ToName gives the name stored for this role. The same call on DayViewTimeSlotBase
				// below gives the parent name that the slot roles point to, so the two always
				// agree.
				string roleName = WinScheduleRoleInfo.ToName(role);

				string roleParentName = SchedulesUtilities.RoleBase;
				RoleState[] supportedStates = null;
				SupportedRoleProperties supportedProperties = default (SupportedRoleProperties);

				switch(role)
				{
					case DayViewApplicationStylingRole.DayViewTimeSlotBase:
						roleParentName = SchedulesUtilities.RoleBase;
						// The time-slot base, both slot kinds and the all-day event area each
						// accept Disabled and Hot. Each case builds its own new array.
						supportedStates = new RoleState[] {
							ApplicationStylingUtilities.RoleStateDisabled,
							ApplicationStylingUtilities.RoleStateHot
						};
						supportedProperties = SupportedRoleProperties.None;
						break;
					case DayViewApplicationStylingRole.DayViewTimeSlotWorkingHour:
						// The parent is the name ToName gives DayViewTimeSlotBase, which is the
						// role built in the case above.
						roleParentName = WinScheduleRoleInfo.ToName( DayViewApplicationStylingRole.DayViewTimeSlotBase );
						supportedStates = new RoleState[] {
							ApplicationStylingUtilities.RoleStateDisabled,
							ApplicationStylingUtilities.RoleStateHot
						};
						supportedProperties = SupportedRoleProperties.None;
						break;
					case DayViewApplicationStylingRole.DayViewTimeSlotNonWorkingHour:
						roleParentName = WinScheduleRoleInfo.ToName( DayViewApplicationStylingRole.DayViewTimeSlotBase );
						supportedStates = new RoleState[] {
							ApplicationStylingUtilities.RoleStateDisabled,
							ApplicationStylingUtilities.RoleStateHot
						};
						supportedProperties = SupportedRoleProperties.None;
						break;
					case DayViewApplicationStylingRole.DayViewTimeSlotDescriptor:
						roleParentName = SchedulesUtilities.RoleBase;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					case DayViewApplicationStylingRole.DayViewAllDayEventArea:
						roleParentName = SchedulesUtilities.RoleBase;
						supportedStates = new RoleState[] {
							ApplicationStylingUtilities.RoleStateDisabled,
							ApplicationStylingUtilities.RoleStateHot
						};
						supportedProperties = SupportedRoleProperties.None;
						break;
					case DayViewApplicationStylingRole.DayViewControlArea:
						// RoleControlArea comes from the base class. This is the only role here
						// given the Control property set, and it accepts only Disabled.
						roleParentName = RoleControlArea;
						supportedStates = new RoleState[] {
							ApplicationStylingUtilities.RoleStateDisabled
						};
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
			// No base roles are merged in, unlike the calendar combo collection.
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
