using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Class for UltraMonthViewMultiRole object
	/// </summary>
	public class UltraMonthViewMultiRole : UltraMonthViewMultiBaseRole
	{
		#region Constructor
        
		/// <summary>
		/// Constructor
		/// </summary>
		public UltraMonthViewMultiRole(UltraMonthViewMulti control) : base(control, UltraMonthViewMultiRole.roleName)
		{
			
		}
		#endregion //Constructor

		#region Static Members
		/// <summary>
		/// Component role name, also used in GetComponents when the component is registered.
		/// </summary>
		internal static readonly string roleName = "UltraMonthViewMulti";
		/// <summary>
		/// Static collection shared by every multi-month view, built on first read of Roles.
		/// </summary>
		private static MonthViewMultiRoleInfoCollection roles = null;
		#endregion Static Members

		#region Properties


		#region Public Properties
		/// <summary>
		/// Gets the UltraMonthViewMulti control object that this UltraMonthViewMultiRole instance
		/// is associated with. 
		/// </summary>
		public UltraMonthViewMulti Control
		{
			get { return this.Component as UltraMonthViewMulti; }
		}

		#endregion //Public Properties


		#region Private/Internal Properties

		#region Roles

		/// <summary>
		/// Returns the cached static collection of WinScheduleRoleInfo instances.
		/// </summary>
		internal static MonthViewMultiRoleInfoCollection Roles
		{
			get
			{
				if ( roles == null )
				{
					// Created lazily and not locked; after the first read it is reused.
					roles = new MonthViewMultiRoleInfoCollection();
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
				// Cached once per instance; these names come from the control's own collection
				// only.
				cachedRoleNames = UltraMonthViewMultiRole.Roles.RoleNames;
			}

			return cachedRoleNames;
		}

		internal UIRole GetRole( MonthViewMultiApplicationStylingRole roleId )
		{
			// The enum value is used as the integer role index.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
