using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Class for the UltraWeekViewRole object
	/// </summary>
	public class UltraWeekViewRole : UltraScheduleControlRoleBase
	{
		#region Constructor
        
		/// <summary>
		/// Constructor
		/// </summary>
		public UltraWeekViewRole(UltraWeekView control) : base(control, UltraWeekViewRole.roleName)
		{	
			// Repeats the base setting so that no property values are cached.
			this.PropertiesCacheCount = 0; // this is a code optimization
		}
		#endregion //Constructor

		#region Static Members
		internal static readonly string roleName = "UltraWeekView";
		/// <summary>
		/// One collection shared across all week views, created the first time Roles is read.
		/// </summary>
		private static WeekViewRoleInfoCollection roles = null;
		#endregion Static Members

		#region Properties

		#region Public Properties
		/// <summary>
		/// Gets the UltraWeekView control object that this UltraWeekViewRole instance
		/// is associated with. 
		/// </summary>
		public UltraWeekView Control
		{
			get { return this.Component as UltraWeekView; }
		}

		#endregion //Public Properties


		#region Private/Internal Properties

		#region Roles

		/// <summary>
		/// Returns the cached collection of roles exposed by this control.
		/// </summary>
		internal static WeekViewRoleInfoCollection Roles
		{
			get
			{
				if ( roles == null )
				{
					// Created on first use; there is no locking, so concurrent first readers could
					// each build one.
					roles = new WeekViewRoleInfoCollection();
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
				// Cached for this instance after the first call; later calls return the same
				// array.
				cachedRoleNames = UltraWeekViewRole.Roles.RoleNames;
			}

			return cachedRoleNames;
		}

		internal UIRole GetRole( WeekViewApplicationStylingRole roleId )
		{
			// The enum value is passed as the integer role index.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
