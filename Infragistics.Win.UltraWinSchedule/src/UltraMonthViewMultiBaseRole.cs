using Infragistics.Win.AppStyling;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The Base class for all MonthViewMultiBase Control objects.
	/// </summary>
	public abstract class UltraMonthViewMultiBaseRole : UltraScheduleControlRoleBase
	{
		#region Constructor
        
		/// <summary>
		/// Constructor
		/// </summary>
		public UltraMonthViewMultiBaseRole(UltraMonthViewMultiBase control, string componentRoleName ) : base(control, componentRoleName)
		{
			// Keeps the property cache size at zero for every multi-month role.
			base.PropertiesCacheCount = 0; // this is a code optimization
		}
		#endregion //Constructor

		#region Methods

		internal UIRole GetRole( MonthViewMultiBaseApplicationStylingRole roleId )
		{
			// Base-role enum values are passed to the lookup as integers.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
