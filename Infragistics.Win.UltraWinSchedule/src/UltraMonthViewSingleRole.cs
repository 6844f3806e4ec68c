using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Class for the UltraMonthViewSingleRole object
	/// </summary>
	public class UltraMonthViewSingleRole : UltraScheduleControlRoleBase
	{
		#region Constructor
        
		/// <summary>
		/// Constructor
		/// </summary>
		public UltraMonthViewSingleRole(UltraMonthViewSingle control) : base(control, UltraMonthViewSingleRole.roleName)
		{	
			// Repeats the base setting so that no property values are cached.
			this.PropertiesCacheCount = 0; // this is a code optimization
		}
		#endregion //Constructor
		#region Static Members
		internal static readonly string roleName = "UltraMonthViewSingle";
		/// <summary>
		/// Static, so every single-month view shares one collection, created by Roles on first
		/// access.
		/// </summary>
		private static MonthViewSingleRoleInfoCollection roles = null;
		#endregion Static Members

		#region Properties

		#region Public Properties
		/// <summary>
		/// Gets the UltraMonthViewSingle control object that this UltraMonthViewSingleRole instance
		/// is associated with. 
		/// </summary>
		public UltraMonthViewSingle Control
		{
			get { return this.Component as UltraMonthViewSingle; }
		}

		#endregion //Public Properties


		#region Private/Internal Properties

		#region Roles

		/// <summary>
		/// Returns the cached static collection of WinScheduleRoleInfo instances.
		/// </summary>
		internal static MonthViewSingleRoleInfoCollection Roles
		{
			get
			{
				if ( roles == null )
				{
					// Lazily created without locking; every caller gets the same instance after
					// this.
					roles = new MonthViewSingleRoleInfoCollection();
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
				// Read once and then cached in the instance field.
				cachedRoleNames = UltraMonthViewSingleRole.Roles.RoleNames;
			}

			return cachedRoleNames;
		}

		internal UIRole GetRole( MonthViewSingleApplicationStylingRole roleId )
		{
			// Enum ids are passed to the base lookup as integers.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
