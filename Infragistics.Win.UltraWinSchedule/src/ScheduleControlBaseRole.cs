/*
 * Keeps one shared ScheduleControlBaseRoleInfoCollection, created the first time Roles is read and
 * returned on every later read.
 */
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinSchedule
{
	internal class ScheduleControlBaseRole
	{
		internal static ScheduleControlBaseRoleInfoCollection Roles
		{
			get
			{
				if (null == roles)
					roles = new ScheduleControlBaseRoleInfoCollection();

				return roles;
			}
		}
		private static ScheduleControlBaseRoleInfoCollection roles = null;

		

	}
}
