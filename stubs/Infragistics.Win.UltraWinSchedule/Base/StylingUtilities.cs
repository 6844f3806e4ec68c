// Stand-in for Infragistics' UltraWinSchedule: the role names and role states that the schedule's
// styling role collections (UltraWinSchedule's *RoleInfoCollection.cs, ApplicationStylingUtilities.cs) name but
// that no file declares. Written from those callers.
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the names of the general roles the schedule's roles take as their parents.</summary>
	internal static class SchedulesUtilities
	{
		/// <summary>The base role of all roles.</summary>
		internal const string RoleBase = "Base";

		/// <summary>The general role of buttons.</summary>
		internal const string RoleButton = "Button";
	}

	internal sealed partial class ApplicationStylingUtilities
	{
		internal static RoleState RoleStateDisabled { get { return RoleState.Disabled; } }

		internal static RoleState RoleStateHot { get { return RoleState.HotTracked; } }

		internal static RoleState RoleStateReadOnly { get { return RoleState.ReadOnly; } }
	}

	internal abstract partial class WinScheduleRoleInfoCollectionBase
	{
		/// <summary>The general role of a control's area, parent of each control's own area role.</summary>
		protected const string RoleControlArea = "ControlArea";
	}
}
