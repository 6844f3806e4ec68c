/*
 * Reports this assembly's styling roles and styled controls. GetRoles concatenates the items of
 * seven cached role collections, with the base schedule roles first, and converts each
 * WinScheduleRoleInfo to its UIRoleDefinition. GetComponents builds five ComponentRoleDefinition
 * objects, one per control, and links each to the role names of that control's collection.
 */
using System.Collections;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Assembly level class that provides the Infragistics AppStyling infrastructure with a list of all controls and their
	/// associated roles contained within this assembly.
	/// </summary>
	public class UltraWinScheduleAssemblyStyleInfo : AssemblyStyleInfo
	{
		#region GetRoles

		/// <summary>
		/// Returns an array of UIRoleDefinition instances. This is an array of all the roles contained
		/// within an assembly.		
		/// </summary>
		/// <returns>An array of UIRoleDefinition</returns>
		public override UIRoleDefinition[] GetRoles()
		{
			ArrayList roleInfo = new ArrayList();
		
			// The order of these calls sets the order of the returned definitions. The multi-month
			// base roles are added once here, even though the month-view-multi and calendar combo
			// collections also merge them in their specific-role methods.
			roleInfo.AddRange( ScheduleControlBaseRole.Roles );
			roleInfo.AddRange( UltraDayViewRole.Roles );
			roleInfo.AddRange( UltraWeekViewRole.Roles );
			roleInfo.AddRange( UltraMonthViewSingleRole.Roles );
			roleInfo.AddRange( MonthViewMultiBaseRoleInfoCollection.Roles );
			roleInfo.AddRange( UltraMonthViewMultiRole.Roles );
			roleInfo.AddRange( UltraCalendarComboRole.Roles );

			UIRoleDefinition[] roles = new UIRoleDefinition[roleInfo.Count];
			for ( int idx = 0; idx < roleInfo.Count; idx++ )
			{
				// Every item added above must be a WinScheduleRoleInfo. Otherwise the as cast
				// gives null, and reading UIRoleDefinition would throw.
				WinScheduleRoleInfo info = roleInfo[idx] as WinScheduleRoleInfo;
				roles[idx] = info.UIRoleDefinition;
			}

			return roles;
		}

		#endregion //GetRoles

		#region GetComponents

		/// <summary>
		/// Returns an array of ComponentRoleDefinition instances associated with the assembly.
		/// </summary>
		/// <returns>An array of ComponentRoleDefinition types</returns>
		public override ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition dayView = new ComponentRoleDefinition(UltraDayViewRole.roleName, typeof(UltraDayView));
			// The day, week and single-month views accept all editors and use tooltips. The two
			// multi-month components below leave EditorType and UsesToolTips unset.
			dayView.EditorType = ComponentRoleDefinition.AllEditors;
			// RelatedRoles reads RoleNames from the same cached collection that GetRoles uses, so
			// both methods see one role set per control.
			dayView.RelatedRoles = UltraDayViewRole.Roles.RoleNames;
			dayView.UsesScrollbars = true;
			dayView.UsesToolTips = true;
			dayView.SupportedProperties = UltraScheduleControlBase.SupportedAppStylingProperties;

			ComponentRoleDefinition weekView = new ComponentRoleDefinition(UltraWeekViewRole.roleName, typeof(UltraWeekView));
			weekView.EditorType = ComponentRoleDefinition.AllEditors;
			weekView.RelatedRoles = UltraWeekViewRole.Roles.RoleNames;
			weekView.UsesScrollbars = true;
			weekView.UsesToolTips = true;
			weekView.SupportedProperties = UltraScheduleControlBase.SupportedAppStylingProperties;

			ComponentRoleDefinition monthViewSingle = new ComponentRoleDefinition(UltraMonthViewSingleRole.roleName, typeof(UltraMonthViewSingle));
			monthViewSingle.EditorType = ComponentRoleDefinition.AllEditors;
			monthViewSingle.RelatedRoles = UltraMonthViewSingleRole.Roles.RoleNames;
			monthViewSingle.UsesScrollbars = true;
			monthViewSingle.UsesToolTips = true;
			monthViewSingle.SupportedProperties = UltraScheduleControlBase.SupportedAppStylingProperties;

			ComponentRoleDefinition monthViewMulti = new ComponentRoleDefinition(UltraMonthViewMultiRole.roleName, typeof(UltraMonthViewMulti));
			monthViewMulti.RelatedRoles = UltraMonthViewMultiRole.Roles.RoleNames;
			monthViewMulti.UsesScrollbars = true;
			monthViewMulti.SupportedProperties = UltraScheduleControlBase.SupportedAppStylingProperties;
			
			ComponentRoleDefinition calendarCombo = new ComponentRoleDefinition(UltraCalendarComboRole.roleName, typeof(UltraCalendarCombo));
			calendarCombo.RelatedRoles = UltraCalendarComboRole.Roles.RoleNames;
			calendarCombo.UsesScrollbars = true;
			calendarCombo.SupportedProperties = UltraScheduleControlBase.SupportedAppStylingProperties;

			// The returned order is fixed: day, week, single month, multi month, calendar combo.
			return new ComponentRoleDefinition[] { dayView, weekView, monthViewSingle, monthViewMulti, calendarCombo };
		}

		#endregion //GetComponents
	}
}
