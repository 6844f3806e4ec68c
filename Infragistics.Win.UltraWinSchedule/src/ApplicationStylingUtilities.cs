/*
 * Holds the styling-role metadata for the schedule controls. A static helper passes appearance
 * resolution to a role when one exists and supplies fixed groups of property flags.
 * WinScheduleRoleInfo holds one role's name, base role name, states and supported properties, and
 * builds its UIRoleDefinition the first time it is read. The abstract collection's constructor
 * calls Populate and then sorts the list, using itself as the IComparer, which orders entries by
 * the integer value of each role's enum member. ScheduleControlBaseRoleInfoCollection fills its
 * list from ScheduleControlBaseApplicationStylingRole. RoleNames and UIRoleDefinitions put the
 * shared common roles first and any collection-specific roles after them.
 */
using System;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinSchedule
{
    internal sealed partial class ApplicationStylingUtilities
    {
		/// <summary>
		/// The private constructor stops code outside the class from creating instances.
		/// </summary>
		private ApplicationStylingUtilities() { }

		/// <summary>
		/// A null role resolves nothing and leaves appData and flags as they were, so callers can
		/// pass a role that may be absent without checking it first.
		/// </summary>
		internal static void ResolveAppearance(UIRole role, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (null != role)
				role.ResolveAppearance(ref appData, ref flags, state);
		}

		/// <summary>
		/// Returns false for a null role instead of throwing; otherwise the role answers for the
		/// given state.
		/// </summary>
		internal static bool HasAppearance(UIRole role, RoleState state)
		{
			return null != role && role.HasAppearance(state);
		}

		/// <summary>
		/// Each PropFlags property returns a fixed mask cast from a 64-bit literal, and some
		/// literals are above the 32-bit range, so the flags enum must have a 64-bit underlying
		/// type.
		/// </summary>
		public static AppearancePropFlags BackgroundPropFlags
		{
			get
			{
				return (AppearancePropFlags)15503261697L;
			}
		}


		public static AppearancePropFlags ForegroundPropFlags
		{
			get
			{
				return (AppearancePropFlags)2148139010L;
			}
		}


		public static AppearancePropFlags ImageBackgroundPropFlags
		{
			get
			{
				return (AppearancePropFlags)53687106560L;
			}
		}

		public static AppearancePropFlags ImagePropFlags
		{
			get
			{
				return (AppearancePropFlags)2147500480L;
			}
		}

		public static AppearancePropFlags TextPropFlags
		{
			get
			{
				return (AppearancePropFlags)2684354608L;
			}
		}

		public static AppearancePropFlags BorderPropFlags
		{
			get
			{
				return (AppearancePropFlags)3221487620L;
			}
		}

		#region Utility 

		/// <summary>
		/// Builds a new one-element array on every get, so each role that stores it holds its own
		/// array instance.
		/// </summary>
		internal static RoleState[] RoleStateNormal
		{
			get{ return new RoleState[]{RoleState.Normal}; }
		}


		#endregion
    }

	/// <summary>
	/// Describes one styling role. Nothing changes after construction except the UIRoleDefinition,
	/// which is cached once it is built.
	/// </summary>
	internal class WinScheduleRoleInfo : IComparable
	{

		#region Private Variables

		/// <summary>
		/// The enum member for this role; CompareTo turns it into an integer through ToInteger to
		/// order entries.
		/// </summary>
		private System.Enum identifier;
		private string roleName = string.Empty;
		private string baseRoleName = string.Empty;
		private RoleState[] roleStates = null;
		private SupportedRoleProperties supportedRoleProperties = SupportedRoleProperties.None;

		/// <summary>
		/// Stays null until UIRoleDefinition is first read, then holds the definition built at that
		/// point.
		/// </summary>
		private UIRoleDefinition uiRoleDefinition = null;

		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// Stores the arguments unchanged; the states array is kept as a reference, not copied.
		/// </summary>
		public WinScheduleRoleInfo(System.Enum identifier,
									string roleName,
									string baseRoleName,
									RoleState[] roleStates,
									SupportedRoleProperties supportedRoleProperties)
		{
			this.identifier = identifier;
			this.roleName = roleName;
			this.baseRoleName = baseRoleName;
			this.roleStates = roleStates;
			this.supportedRoleProperties = supportedRoleProperties;
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region Identifier

		public System.Enum Identifier
		{
			get { return this.identifier; }
		}

		#endregion //Identifier

		#region Name

		public string Name
		{
			get { return this.roleName; }
		}

		#endregion //Name

		#region BaseName

		public string BaseName
		{
			get { return this.baseRoleName; }
		}

		#endregion //BaseName

		#region States

		public RoleState[] States
		{
			get { return this.roleStates; }
		}

		#endregion //States

		#region UIRoleDefinition

		/// <summary>
		/// Built on first access by merging States into one flag value through ToRoleState. For
		/// example, states {Normal, (RoleState)2L} become Normal | 2. If States is null,
		/// ToRoleState throws here.
		/// </summary>
		public UIRoleDefinition UIRoleDefinition
		{
			get
			{
				if (null == uiRoleDefinition)
					uiRoleDefinition = new UIRoleDefinition(Name, BaseName, ToRoleState(States), this.SupportedRoleProperties);

				return uiRoleDefinition;
			}
		}

		#endregion //UIRoleDefinition

		#region SupportedRoleProperties

		public SupportedRoleProperties SupportedRoleProperties
		{
			get { return this.supportedRoleProperties; }
		} 

		#endregion //SupportedRoleProperties
		#endregion //Public Properties

		#endregion //Properties

		#region Static Methods

		#region ToName

		/// <summary>
		/// Uses the enum's ToString, so ScheduleControlBaseApplicationStylingRole.ScheduleDay gives
		/// "ScheduleDay"; Populate builds both role names and base role names this way.
		/// </summary>
		public static string ToName(System.Enum value)
		{
			return value.ToString();
		}

		#endregion //ToName

		#region ToInteger

		/// <summary>
		/// Casts the value to int through a branch for each known role enum type. A value of any
		/// other enum type gives -1, so its entry sorts ahead of entries whose values are zero or
		/// greater.
		/// </summary>
		private static int ToInteger(System.Enum value)
		{
			System.Type enumType = value.GetType();

			if (enumType == typeof(ScheduleControlBaseApplicationStylingRole))
				return (int)((ScheduleControlBaseApplicationStylingRole)value);
			else if (enumType == typeof(DayViewApplicationStylingRole))
				return (int)((DayViewApplicationStylingRole)value);
			else if (enumType == typeof(WeekViewApplicationStylingRole))
				return (int)((WeekViewApplicationStylingRole)value);
			else if (enumType == typeof(MonthViewSingleApplicationStylingRole))
				return (int)((MonthViewSingleApplicationStylingRole)value);
			else if (enumType == typeof(MonthViewMultiBaseApplicationStylingRole))
				return (int)((MonthViewMultiBaseApplicationStylingRole)value);
			else if (enumType == typeof(MonthViewMultiApplicationStylingRole))
				return (int)((MonthViewMultiApplicationStylingRole)value);
			else if (enumType == typeof(CalendarComboApplicationStylingRole))
				return (int)((CalendarComboApplicationStylingRole)value);
			else
				return -1;
		}

		#endregion //ToInteger

		#region ToRoleState

		/// <summary>
		/// Combines all states with bitwise OR, starting from zero. An empty array gives 0, a null
		/// array throws ArgumentNullException, and {Normal, (RoleState)16L, (RoleState)2L} gives
		/// Normal | 16 | 2.
		/// </summary>
		public static RoleState ToRoleState(RoleState[] roleStates)
		{
			if (roleStates == null)
				throw new System.ArgumentNullException();

			RoleState roleState = (RoleState)0;

			for (int i = 0; i < roleStates.Length; i++)
			{
				roleState |= roleStates[i];
			}

			return roleState;
		}

		#endregion //ToRoleState

		#endregion //Static Methods

		#region IComparable Implementation

		/// <summary>
		/// Any argument that is not a WinScheduleRoleInfo, including null, throws. The same
		/// instance compares as 0. Otherwise this entry with value 3 against another with 5 gives
		/// -1, and 5 against 5 gives 1.
		/// </summary>
		int IComparable.CompareTo(object value)
		{
			WinScheduleRoleInfo roleInfo = value as WinScheduleRoleInfo;

			if (roleInfo == null)
				throw new ArgumentException("WinScheduleRoleInfo's IComparable.CompareTo method called with an invalid object");
			else
			{
				if (value == (object)this)
					return 0;

				int otherObject = ToInteger(roleInfo.Identifier);
				int thisObject = ToInteger(this.Identifier);
				

				//The reason why we check for >= instead of just > is because most enumeration 
				//definitions use the same value for 'Normal' state as the base role.
				//For this reason they are members of the same "ordinal level", but the order
				//that they appear in the enum determines its "level" in the cascading chain. 
				//Members with the same enumeration value will be sorted in the order in which 
				//their members were added to the array list, and the later one will get
				//preference during resolution of equal ordinal types.
				return (thisObject >= otherObject) ? 1 : -1;
			}
		}
		#endregion  // IComparable Implementation
	}

	#region WinScheduleRoleInfoCollectionBase
	internal abstract partial class WinScheduleRoleInfoCollectionBase : CollectionBase, IComparer
	{
		/// <summary>
		/// Runs from the base constructor before the derived constructor body, so an override must
		/// not rely on anything that body sets.
		/// </summary>
		protected abstract void Populate();

		/// <summary>
		/// Fills the list and then sorts it, so every instance starts ordered by role value.
		/// </summary>
		public WinScheduleRoleInfoCollectionBase()
		{
			Populate();
			Sort();
		}

		/// <summary>
		/// The as cast gives null for an entry that is not a WinScheduleRoleInfo; an index out of
		/// range throws from the inner list.
		/// </summary>
		public WinScheduleRoleInfo GetItem(int index)
		{
			return this.InnerList[index] as WinScheduleRoleInfo;
		}

		/// <summary>
		/// Passes the collection itself as the comparer, which sends every comparison to
		/// IComparer.Compare below.
		/// </summary>
		private void Sort()
		{
			this.InnerList.Sort(this);
		}

		/// <summary>
		/// Common names come from the shared ScheduleControlBaseRole.Roles collection, and this
		/// collection's specific names follow them. For example, 3 common names and 2 specific
		/// names give an array of 5, with the specific names at indexes 3 and 4. A null specific
		/// list adds nothing.
		/// </summary>
		public string[] RoleNames
		{
			get
			{
				//Control Base Roles...
				string[] commonRoleNames = ScheduleControlBaseRole.Roles.GetRoleNames();
				//Specific Control Base Roles...
				string[] specificRoleNames = this.GetSpecificRoleNames();

				int commonArrayLength = commonRoleNames != null ? commonRoleNames.Length : 0;
				int specificArrayLength = specificRoleNames != null ? specificRoleNames.Length : 0;
				string[] roleNames = new string[commonArrayLength + specificArrayLength];

				if (commonRoleNames != null)
					for (int i = 0; i < commonArrayLength; i++)
						roleNames[i] = commonRoleNames[i];

				if (specificRoleNames != null)
					for (int j = 0; j < specificArrayLength; j++)
						roleNames[commonArrayLength + j] = specificRoleNames[j];

				return roleNames;
			}
		}

		/// <summary>
		/// Same layout as RoleNames, but the common part comes from GetCommonRoleDefinitions, which
		/// is null in this base class. If both parts are null, the result is an empty array.
		/// </summary>
		public Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] UIRoleDefinitions
		{
			get
			{
				//Control Roles...
				Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] commonRoleDefinitions = GetCommonRoleDefinitions();
				//Specific Control Roles...
				Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] specificRoleDefinitions = GetSpecificRoleDefinitions();

				int commonArrayLength = commonRoleDefinitions != null ? commonRoleDefinitions.Length : 0;
				int specificArrayLength = specificRoleDefinitions != null ? specificRoleDefinitions.Length : 0;
				Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] roleDefinitions =
					new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[commonArrayLength + specificArrayLength];

				if (commonRoleDefinitions != null)
					for (int i = 0; i < commonArrayLength; i++)
						roleDefinitions[i] = commonRoleDefinitions[i];

				if (specificRoleDefinitions != null)
					for (int j = 0; j < specificArrayLength; j++)
						roleDefinitions[commonArrayLength + j] = specificRoleDefinitions[j];

				return roleDefinitions;
			}
		}

		/// <summary>
		/// These hooks return null unless overridden; the merging properties above treat null as no
		/// entries.
		/// </summary>
		protected virtual string[] GetSpecificRoleNames()
		{
			return null;
		}

		protected virtual Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] GetCommonRoleDefinitions()
		{
			return null;
		}

		protected virtual Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] GetSpecificRoleDefinitions()
		{
			return null;
		}

		/// <summary>
		/// Returns one name for each list entry, in sorted order.
		/// </summary>
		public string[] GetRoleNames()
		{
			int nCount = this.InnerList.Count;
			string[] roleNames = new string[nCount];

			for (int ii = 0; ii < nCount; ii++)
				roleNames[ii] = GetItem(ii).Name;

			return roleNames;
		}

		/// <summary>
		/// Reads each entry's UIRoleDefinition, which builds and caches it on first use, so this
		/// throws if any entry has null states.
		/// </summary>
		public Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] GetRoleDefinitions()
		{
			int nCount = this.InnerList.Count;
			Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] roleDefinitions = new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[nCount];

			for (int ii = 0; ii < nCount; ii++)
				roleDefinitions[ii] = GetItem(ii).UIRoleDefinition;

			return roleDefinitions;
		}

		/// <summary>
		/// Adds the shared collection's count to the number of specific names and does not read
		/// this collection's own list. The property hides CollectionBase.Count, so a reference
		/// typed as CollectionBase still gets the list count.
		/// </summary>
		public int Count
		{
			get 
			{
				string[] specificRoleNames = this.GetSpecificRoleNames();

				int countControl = ScheduleControlBaseRole.Roles.Count;
				int countSpecific = specificRoleNames != null ? specificRoleNames.Length : 0;
				
				return countControl + countSpecific;
			}
		}

		/// <summary>
		/// Returns 0 when either side is not a WinScheduleRoleInfo; otherwise defers to the left
		/// entry's CompareTo.
		/// </summary>
		int IComparer.Compare(object x, object y)
		{
			IComparable roleInfoX = x as WinScheduleRoleInfo;
			IComparable roleInfoY = y as WinScheduleRoleInfo;

			if (roleInfoX == null || roleInfoY == null)
				return 0;

			return roleInfoX.CompareTo(roleInfoY);
		}
	} 
	#endregion  // WinScheduleRoleInfoCollectionBase

	internal class ScheduleControlBaseRoleInfoCollection : WinScheduleRoleInfoCollectionBase
	{
		/// <summary>
		/// Clears the list first, so calling Populate again does not add duplicates. It then adds
		/// one entry for each value of the role enum except MemberCount. Base names form chains:
		/// ScheduleTrailingCurrentDay has base ScheduleTrailingDay, whose base is ScheduleDayBase,
		/// whose base is "Base".
		/// </summary>
		protected override void Populate()
		{
			System.Array arrayRoles = System.Enum.GetValues(typeof(ScheduleControlBaseApplicationStylingRole));
			int nLength = arrayRoles.Length;
			InnerList.Clear();

			// Enum.GetValues returns the members ordered by value, so entries are added in that
			// order before Sort runs.
			for (int i = 0; i < nLength; i++)
			{
				//In the standard call to 'EnumerateRoles' we need to filter out roles not directly associated with general styling
				//In this function, 'EnumerateRoles' is being called on an object that was already assigned a support role type
				//for this reason only the check for support role type is needed...
				bool bAddToCollection = true;

				ScheduleControlBaseApplicationStylingRole currentRole = (ScheduleControlBaseApplicationStylingRole)arrayRoles.GetValue(i);
				string roleName = WinScheduleRoleInfo.ToName(currentRole);

				//Default values...
				string baseRoleName = "Base";
				// A member with no case below keeps these defaults. Its null states would make its
				// UIRoleDefinition throw, so any new enum member needs its own case with a states
				// array.
				RoleState[] roleStates = null;
				SupportedRoleProperties sprop = (SupportedRoleProperties)3;

				switch (currentRole)
				{
					case ScheduleControlBaseApplicationStylingRole.ScheduleDayBase:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L, (RoleState)262144L };
						sprop = (SupportedRoleProperties)1;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleDay:
						// Base names built with ToName follow enum renames, while a literal "Base"
						// points to the root role.
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleDayBase);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L, (RoleState)262144L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleTrailingDay:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleDayBase);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleCurrentDay:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleDay);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleTrailingCurrentDay:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleTrailingDay);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleWeek:
						baseRoleName = "Base";
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleMonth:
						baseRoleName = "Base";
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleDayHeader:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)4L, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L, (RoleState)262144L };
						sprop = (SupportedRoleProperties)1;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleCurrentDayHeader:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleDayHeader);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)4L, (RoleState)16L, (RoleState)2L, (RoleState)8589934592L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleDayOfWeekHeader:
						baseRoleName = "Base";
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = (SupportedRoleProperties)1;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleWeekHeader:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)4L };
						sprop = (SupportedRoleProperties)1;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleMonthHeader:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)262144L };
						sprop = (SupportedRoleProperties)1;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleOwner:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)16L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleOwnerHeader:
						baseRoleName = "Base";
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleActivity:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)2L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleAppointment:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleActivity);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)2L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleAllDayEvent:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleAppointment);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)2L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleHoliday:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleActivity);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)2L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleNote:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleActivity);
						roleStates = new RoleState[] { RoleState.Normal, (RoleState)2L };
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleMoreActivityIndicatorBase:
						baseRoleName = "Base";
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleMoreActivityIndicatorUp:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleMoreActivityIndicatorBase);
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleMoreActivityIndicatorDown:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleMoreActivityIndicatorBase);
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleClickToAddAppointment:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleAppointment);
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					case ScheduleControlBaseApplicationStylingRole.ScheduleClickToAddAllDayEvent:
						baseRoleName = WinScheduleRoleInfo.ToName(ScheduleControlBaseApplicationStylingRole.ScheduleAllDayEvent);
						roleStates = ApplicationStylingUtilities.RoleStateNormal;
						sprop = SupportedRoleProperties.None;
						break;
					// MemberCount is not a role, so it is the one value left out of the list.
					case ScheduleControlBaseApplicationStylingRole.MemberCount:
						bAddToCollection = false;
						break;
				}

				if (bAddToCollection)
				{
					//Add the item to the collection...
					InnerList.Add(new WinScheduleRoleInfo(currentRole, roleName, baseRoleName, roleStates, sprop));
				}
			}
		}

		/// <summary>
		/// Makes this collection's sorted definitions the common part of UIRoleDefinitions; no
		/// specific part is added, because GetSpecificRoleDefinitions is not overridden.
		/// </summary>
		protected override Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] GetCommonRoleDefinitions()
		{
			return GetRoleDefinitions();
		}

		/// <summary>
		/// Hides the base Count and returns the number of entries Populate added. Because
		/// ScheduleControlBaseRole.Roles is typed as this class, the base Count's read of
		/// Roles.Count binds to this property.
		/// </summary>
		public new int Count
		{
			get
			{
				return InnerList.Count;
			}
		}
	}
}
