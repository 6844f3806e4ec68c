using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The UltraCalendarComboRole object used to expose the UIRole associated with an UltraCalendarCombo instance.
	/// </summary>
	public class UltraCalendarComboRole : UltraMonthViewMultiBaseRole
	{
		#region Constructor
        
		/// <summary>
		/// Constructor
		/// </summary>
		public UltraCalendarComboRole(UltraCalendarCombo control) : base(control, UltraCalendarComboRole.roleName)
		{

		}
		#endregion //Constructor
		#region Static Members
		/// <summary>
		/// Component role name, also passed to the component definition in GetComponents.
		/// </summary>
		internal static readonly string roleName = "UltraCalendarCombo";
		/// <summary>
		/// Shared static collection, created the first time Roles is read.
		/// </summary>
		private static CalendarComboRoleInfoCollection roles = null;
		#endregion Static Members

		#region Properties


		#region Public Properties
		/// <summary>
		/// Gets the UltraCalendarCombo control object that this UltraCalendarComboRole instance
		/// is associated with. 
		/// </summary>
		public UltraCalendarCombo Control
		{
			get { return this.Component as UltraCalendarCombo; }
		}

		#endregion //Public Properties


		#region Private/Internal Properties

		#region Roles

		/// <summary>
		/// Returns the cached static collection of WinScheduleRoleInfo instances.
		/// </summary>
		internal static CalendarComboRoleInfoCollection Roles
		{
			get
			{
				if ( roles == null )
				{
					// Built on first use and then reused; there is no locking.
					roles = new CalendarComboRoleInfoCollection();
				}
				return roles;
			}
		}

		#endregion //Roles

		#endregion //Private/Internal Properties

		#endregion //Properties
	
		#region Methods

		/// <summary>
		/// Returns an array of the role names that can be associated with the control.
		/// </summary>
		/// <returns>String array</returns>
		/// <remarks><para>Can be overridden by derived types to return their own array of names.</para></remarks>
		protected override string[] GetRoleNames()
		{
			if ( cachedRoleNames == null )
			{
				// Cached on the instance after the first call.
				cachedRoleNames = UltraCalendarComboRole.Roles.RoleNames;
			}

			return cachedRoleNames;
		}

		internal UIRole GetRole( CalendarComboApplicationStylingRole roleId )
		{
			// Combo enum values are passed to the lookup as integers.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
