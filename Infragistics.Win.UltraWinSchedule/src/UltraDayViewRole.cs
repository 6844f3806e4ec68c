using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Class for UltraDayView Role
	/// </summary>
	public class UltraDayViewRole : UltraScheduleControlRoleBase
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraDayViewRole(UltraDayView control) : base(control, UltraDayViewRole.roleName)
		{	
			// Repeats the base constructor's setting so that no property values are cached.
			this.PropertiesCacheCount = 0; // this is a code optimization
		}
		#endregion //Constructor

		#region Static Members
		internal static readonly string roleName = "UltraDayView";
		/// <summary>
		/// One collection shared by every day view instance, created lazily by Roles without
		/// locking.
		/// </summary>
		private static DayViewRoleInfoCollection roles = null;
		#endregion Static Members

		#region Properties

		#region Public Properties
		/// <summary>
		/// Gets the UltraDayView control object that this UltraDayViewRole instance
		/// is associated with. 
		/// </summary>
		public UltraDayView Control
		{
			get { return this.Component as UltraDayView; }
		}

		#endregion Public Properties

		#region Private/Internal Properties

		#region Roles

		/// <summary>
		/// Returns the cached static collection of WinScheduleRoleInfo instances.
		/// </summary>
		internal static DayViewRoleInfoCollection Roles
		{
			get
			{
				if ( roles == null )
				{
					roles = new DayViewRoleInfoCollection();
				}
				return roles;
			}
		}
		
		#endregion Roles

		#endregion Private/Internal Properties

		#endregion Properties
	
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
				// Filled on first request and reused for the life of this role instance.
				cachedRoleNames = UltraDayViewRole.Roles.RoleNames;
			}
			return cachedRoleNames;
		}

		internal UIRole GetRole( DayViewApplicationStylingRole roleId )
		{
			// The enum value is used as the integer role index.
			return base.GetRole( (int)roleId );	
		}
		#endregion Methods
	}
}
