/*
 * Describes the styling roles shared by the multi-month controls. Populate turns each
 * MonthViewMultiBaseApplicationStylingRole value except MemberCount into a WinScheduleRoleInfo;
 * the popup gets PopupForm, and the scroll buttons form a chain that starts at RoleButton. A
 * lazily built static instance is exposed through Roles and used by the assembly-level GetRoles.
 * The calendar combo and month-view-multi collections instead build fresh instances and put these
 * roles ahead of their own.
 */
using System;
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
	internal class MonthViewMultiBaseRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// This stays null until Roles is first read; the getter then creates it and returns that
		/// same instance afterwards.
		/// </summary>
		private static MonthViewMultiBaseRoleInfoCollection roles = null;

		/// <summary>
		/// Returns cached collection of roles on the control.
		/// </summary>
		public static MonthViewMultiBaseRoleInfoCollection Roles
		{
			get
			{
				if ( roles == null )
				{
					roles = new MonthViewMultiBaseRoleInfoCollection();
				}

				return roles;
			}
		}

		/// <summary>
		/// Populates the List with all of the roles defined by this associated enum.
		/// </summary>
		protected override void Populate()
		{
			Array roleArray = Enum.GetValues(typeof(MonthViewMultiBaseApplicationStylingRole));  
			int roleCount = roleArray.Length;
			this.InnerList.Clear();

			for ( int i = 0; i < roleCount; i++ ) 
			{
				// This is reset to true for every value; only the MemberCount case clears it.
				bool addToList = true;  

				MonthViewMultiBaseApplicationStylingRole role = (MonthViewMultiBaseApplicationStylingRole)roleArray.GetValue(i); 
				string roleName = WinScheduleRoleInfo.ToName(role);

				string roleParentName = SchedulesUtilities.RoleBase;
				RoleState[] supportedStates = null;
				SupportedRoleProperties supportedProperties = default (SupportedRoleProperties);

				switch(role)
				{
					case MonthViewMultiBaseApplicationStylingRole.MonthViewMultiMonthPopup:
						roleParentName = SchedulesUtilities.RoleBase;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.PopupForm;
						break;
					case MonthViewMultiBaseApplicationStylingRole.MonthViewMultiMonthPopupItem:
						roleParentName = SchedulesUtilities.RoleBase;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					case MonthViewMultiBaseApplicationStylingRole.MonthViewMultiScrollButton:
						// The generic scroll button derives from RoleButton, and the month and
						// year scroll buttons below derive from it. That gives the chain
						// RoleButton, then MonthViewMultiScrollButton, then each specific button.
						roleParentName = SchedulesUtilities.RoleButton;
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					case MonthViewMultiBaseApplicationStylingRole.MonthViewMultiMonthScrollButton:
						roleParentName = WinScheduleRoleInfo.ToName( MonthViewMultiBaseApplicationStylingRole.MonthViewMultiScrollButton );
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					case MonthViewMultiBaseApplicationStylingRole.MonthViewMultiYearScrollButton:
						roleParentName = WinScheduleRoleInfo.ToName( MonthViewMultiBaseApplicationStylingRole.MonthViewMultiScrollButton );
						supportedStates = ApplicationStylingUtilities.RoleStateNormal;
						supportedProperties = SupportedRoleProperties.None;
						break;
					case MonthViewMultiBaseApplicationStylingRole.MemberCount:
						// MemberCount gets no entry, so the list holds one fewer item than
						// Enum.GetValues returned; for example, 7 values give 6 roles.
						addToList = false;  
						break;
				}

				if ( addToList )
				{
					this.InnerList.Add( new WinScheduleRoleInfo(role, roleName, roleParentName, supportedStates, supportedProperties) );
				}
			}
		}

		/// <summary>
		/// Returns the array of specific role names that must be declared on the 
		/// component.
		/// </summary>
		/// <returns>An array of strings that represent the core roles.</returns>
		protected override string[] GetSpecificRoleNames()
		{
			// Returns only this collection's own roles. The calendar combo and month-view-multi
			// collections do the merging themselves.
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
