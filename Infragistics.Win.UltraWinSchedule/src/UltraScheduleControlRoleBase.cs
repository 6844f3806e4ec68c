using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Printing;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Abstract class that is the base for all UltraScheduleControlBase Roles
	/// </summary>
	public abstract class UltraScheduleControlRoleBase : UltraControlRole
	{
		#region Member Variables

		/// <summary>
		/// Internal cached collection of roles exposed by all of the derived types.
		/// </summary>
		protected string[] cachedRoleNames = null;

		#endregion //Member Variables

		#region Constructor
        
		/// <summary>
		/// Constructor
		/// </summary>
		internal UltraScheduleControlRoleBase(UltraScheduleControlBase control, string componentRoleName) : base(control, componentRoleName)
		{	
			
			// Set to zero so that no property values are cached for this role.
			this.PropertiesCacheCount = 0; // this is a code optimization
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region OnStyleChanged

		/// <summary>
		/// Invoked when the style for the role is changed
		/// </summary>
		protected override void OnStyleChanged()
		{
			base.OnStyleChanged();

			// The role is only built with an UltraScheduleControlBase, so the cast is expected to
			// succeed and the control is told to refresh its styling.
			UltraScheduleControlBase scheduleControl = this.Component as UltraScheduleControlBase;

			scheduleControl.OnApplicationStyleChanged();
		}

		#endregion //OnStyleChanged

		#endregion // Base Class Overrides

		#region Methods
		internal UIRole GetRole( ScheduleControlBaseApplicationStylingRole roleId )
		{
			// Role ids are enum values, passed on as their integer value.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
