/*
 * Builds two static lookup tables for application styling of the tree: one describing its custom
 * styleable properties and one describing its UI roles. Each collection fills itself in its
 * constructor by walking every value of its enum, building one info object per value with type,
 * defaults and states picked in a switch, and then sorting by the enum's integer value. The
 * enum-keyed indexers use that integer as a list position, so they need the enum values to run 0,
 * 1, 2 and so on without gaps. The info objects build their AppStyleProperty or UIRoleDefinition
 * on first access and reuse it afterwards. CacheProperty combines the tree's ComponentRole value
 * with the stored defaults to produce the resolved property value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTreeCustomPropertyInfo

	// class to store all the info on a custom property inside the UltraTree
	internal class UltraTreeCustomPropertyInfo : IComparable
	{
		#region Private Variables

		/// <summary>
		/// The constructor overwrites every field here except appStyleProperty, which stays null
		/// until the AppStyleProperty getter builds it.
		/// </summary>
		private UltraTreeApplicationStylingCustomProperty identifier = UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorColor;
		private string name = string.Empty;
		private System.Type type = null;
		/// <summary>
		/// unresolvedDefaultValue is the "not set" value, such as Color.Empty, while
		/// ultimateDefaultValue is the value used when nothing else supplies one.
		/// </summary>
		private object unresolvedDefaultValue = null;
		private object ultimateDefaultValue = null;
		private AppStyleProperty appStyleProperty = null;
		private PropertyIds propertyId = PropertyIds.ExpansionIndicatorColor;
		private string description = string.Empty;

		#endregion // Private Variables

		#region Constructor

		public UltraTreeCustomPropertyInfo(UltraTreeApplicationStylingCustomProperty identifier, string name, System.Type type, object unresolvedDefaultValue, object ultimateDefaultValue, PropertyIds propertyId, string description)
		{
			this.identifier = identifier;
			this.name = name;
			this.type = type;
			this.unresolvedDefaultValue = unresolvedDefaultValue;
			this.ultimateDefaultValue = ultimateDefaultValue;
			this.propertyId = propertyId;
			this.description = description;
		}

		#endregion // Constructor

		#region Public Properties

		public UltraTreeApplicationStylingCustomProperty Identifier
		{
			get { return this.identifier; }
		}

		public string Name
		{
			get { return this.name; }
		}

		public string Description
		{
			get { return this.description; }
		}

		public System.Type Type
		{
			get { return this.type; }
		}

		public object UnresolvedDefaultValue
		{
			get { return this.unresolvedDefaultValue; }
		}

		public object UltimateDefaultValue
		{
			get { return this.ultimateDefaultValue; }
		}

		public AppStyleProperty AppStyleProperty
		{
			get
			{
				if (null == this.appStyleProperty)
				{
					AppStylePropertyConverter converter = null;
					// The converter is passed as null, so no custom AppStylePropertyConverter is
					// attached.
					this.appStyleProperty = new AppStyleProperty(this.Name, this.Type, converter);
					// The published default is the unresolved value, not the ultimate one, so a
					// style property left at Color.Empty reads as unset.
					this.appStyleProperty.DefaultValue = this.unresolvedDefaultValue;
					this.appStyleProperty.Description = this.description;
				}

				return this.appStyleProperty;
			}
		}

		public PropertyIds PropertyId
		{
			get { return this.propertyId; }
		}

		#endregion // Public Properties

		#region Public/Internal Methods

		public static string ToName(UltraTreeApplicationStylingCustomProperty value)
		{
			return value.ToString();
		}

		public static int ToInteger(UltraTreeApplicationStylingCustomProperty value)
		{
			return (int)value;
		}

		/// <summary>
		/// Resolves the effective value of this property for one tree by combining the app-style
		/// value, the value set on the control and both defaults.
		/// </summary>
		public object CacheProperty(UltraTree treeControl, object actualPropertyValue)
		{
			object returnValue = null;
			ComponentRole componentRole = treeControl.ComponentRole;
			// A role without a property of this name contributes null, leaving the control's own
			// value and the defaults to decide.
			object appStylingValue = componentRole.HasProperty(this.Name) ? componentRole.GetProperty(this.Name) : null;

			// The identifier's integer is the cache slot, which fits because UltraTreeRole sizes
			// its property cache to the collection's count.
			returnValue = componentRole.CachePropertyValue(appStylingValue, actualPropertyValue, this.UnresolvedDefaultValue, this.UltimateDefaultValue, UltraTreeCustomPropertyInfo.ToInteger(this.Identifier));

			return returnValue;
		}

		#endregion // Public/Internal Methods

		#region IComparable Interface Implementation

		/// <summary>
		/// Orders by identifier integer, ascending. Example: this is 2 and right is 1, so y = 2
		/// &gt;= x = 1 and the result is 1, placing this after right.
		/// </summary>
		int IComparable.CompareTo(object value)
		{
			UltraTreeCustomPropertyInfo right = value as UltraTreeCustomPropertyInfo;

			// Anything other than an UltraTreeCustomPropertyInfo, null included, is rejected with
			// ArgumentException.
			if (null == right)
				throw new ArgumentException("UltraTreeCustomPropertyInfo's IComparable.CompareTo method called with an invalid object");

			// if we're comparing against ourselved, return 0
			if (value == (object)this)
				return 0;

			int x = UltraTreeCustomPropertyInfo.ToInteger(right.Identifier);
			int y = UltraTreeCustomPropertyInfo.ToInteger(this.Identifier);

			// Distinct objects never compare as 0 here; equal identifiers also return 1.
			if (y >= x)
				return 1;
			else
				return -1;
		}

		#endregion
	}

	#endregion // UltraTreeCustomPropertyInfo


	#region UltraTreeCustomPropertyInfoCollection

	// class to store a collection of UltraTreeCustomPropertyInfo objects
	internal class UltraTreeCustomPropertyInfoCollection : System.Collections.CollectionBase, IComparer
	{
		#region Constructor

		/// <summary>
		/// The collection is complete as soon as it is constructed; nothing adds or removes entries
		/// later.
		/// </summary>
		public UltraTreeCustomPropertyInfoCollection()
		{
			this.Populate();
		}

		#endregion // Constructor

		#region Public Properties

		public UltraTreeCustomPropertyInfo this[UltraTreeApplicationStylingCustomProperty property]
		{
			get
			{
				// Works only because Populate sorted the list by identifier, so the entry for enum
				// value n sits at position n.
				int i = UltraTreeCustomPropertyInfo.ToInteger(property);
				return this.InnerList[i] as UltraTreeCustomPropertyInfo;
			}
		}

		public UltraTreeCustomPropertyInfo this[int index]
		{
			get
			{
				return this.InnerList[index] as UltraTreeCustomPropertyInfo;
			}
		}

		/// <summary>
		/// Linear search that returns the first entry with a matching PropertyId, or null when none
		/// matches.
		/// </summary>
		public UltraTreeCustomPropertyInfo this[PropertyIds property]
		{
			get
			{
				ArrayList list = this.InnerList;
				int count = list.Count;

				for (int i = 0; i < count; i++)
				{
					UltraTreeCustomPropertyInfo propInfo = list[i] as UltraTreeCustomPropertyInfo;

					if (propInfo.PropertyId == property)
						return propInfo;
				}

				return null;
			}
		}

		#endregion

		#region Private / Internal Methods

		private void Sort()
		{
			// Passes this collection as the IComparer, which defers to each item's
			// IComparable.CompareTo.
			this.InnerList.Sort(this);
		}

		private void Populate()
		{
			// Every enum value gets an entry, including any that the switch below does not handle.
			System.Array identifiers = System.Enum.GetValues(typeof(UltraTreeApplicationStylingCustomProperty));
			int propertyCount = identifiers.Length;

			this.InnerList.Clear();

			for (int i = 0; i < propertyCount; i++)
			{
				UltraTreeApplicationStylingCustomProperty identifier = (UltraTreeApplicationStylingCustomProperty)identifiers.GetValue(i);
				string name = UltraTreeCustomPropertyInfo.ToName(identifier);

				System.Type type = null;
				object unresolvedDefaultValue = null;
				object ultimateDefaultValue = null;
				// Identifiers not matched in the switch keep these values: null type, null
				// defaults, HeaderStyle as the id and an empty description.
				PropertyIds propertyId = PropertyIds.HeaderStyle;
				string description = string.Empty;

				switch (identifier)
				{
					case UltraTreeApplicationStylingCustomProperty.NodeConnectorColor:
						type = typeof(Color);
						unresolvedDefaultValue = Color.Empty;
						ultimateDefaultValue = UltraTree.defaultNodeConnectorColor;
						propertyId = PropertyIds.NodeConnectorColor;
						description = Infragistics.Shared.SR.GetString("LD_UltraTree_P_NodeConnectorColor");
						break;
					case UltraTreeApplicationStylingCustomProperty.NodeConnectorStyle:
						type = typeof(NodeConnectorStyle);
						unresolvedDefaultValue = NodeConnectorStyle.Default;
						ultimateDefaultValue = UltraTree.defaultNodeConnectorStyle;
						propertyId = PropertyIds.NodeConnectorStyle;
						description = Infragistics.Shared.SR.GetString("LD_UltraTree_P_NodeConnectorStyle");
						break;
					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorColor:
						type = typeof(Color);
						unresolvedDefaultValue = Color.Empty;
						// Unlike the other properties, the expansion indicator color has
						// Color.Empty as its ultimate default as well, so an unresolved value
						// stays empty.
						ultimateDefaultValue = Color.Empty;
						propertyId = PropertyIds.ExpansionIndicatorColor;
						description = Infragistics.Shared.SR.GetString("LD_UltraTree_P_ExpansionIndicatorColor");
						break;
					case UltraTreeApplicationStylingCustomProperty.ImageTransparentColor:
						type = typeof(Color);
						unresolvedDefaultValue = Color.Empty;
						ultimateDefaultValue = UltraTree.defaultImageTransparentColor;
						propertyId = PropertyIds.ImageTransparentColor;
						description = Infragistics.Shared.SR.GetString("LD_UltraTree_P_ImageTransparentColor");
						break;
				}

				this.InnerList.Add(new UltraTreeCustomPropertyInfo(identifier, name, type, unresolvedDefaultValue, ultimateDefaultValue, propertyId, description));
			}

			// Sorting after filling puts entries in identifier order, which the enum indexer
			// depends on.
			this.Sort();
		}

		#endregion // Private / Internal Methods

		#region Public Properties

		/// <summary>
		/// Names come out in sorted identifier order, matching the enum values.
		/// </summary>
		public string[] PropertyNames
		{
			get
			{
				int count = this.Count;
				string[] propertyNames = new string[count];

				for (int i = 0; i < count; i++)
					propertyNames[i] = this[i].Name;

				return propertyNames;
			}
		}

		#endregion // Public Properties

		#region Internal Properties

		/// <summary>
		/// Each access of an element's AppStyleProperty builds that object only the first time, so
		/// repeated calls return the same instances.
		/// </summary>
		internal AppStyleProperty[] AppStyleProperties
		{
			get
			{
				int count = this.Count;
				AppStyleProperty[] properties = new AppStyleProperty[count];

				for (int i = 0; i < count; i++)
					properties[i] = this[i].AppStyleProperty;

				return properties;
			}
		}

		#endregion // Internal Properties

		#region IComparer Interface Implementation

		int IComparer.Compare(object x, object y)
		{
			IComparable info1 = x as UltraTreeCustomPropertyInfo;
			IComparable info2 = y as UltraTreeCustomPropertyInfo;

			// Non-info items compare as equal, so the sort never reaches CompareTo's
			// ArgumentException.
			if (null == info1 || null == info2)
				return 0;

			return info1.CompareTo(info2);
		}

		#endregion
	}

	#endregion // UltraTreeCustomPropertyInfoCollection



	#region UltraTreeRoleInfo

	// class to store all the info on a role
	internal class UltraTreeRoleInfo : IComparable
	{
		#region Private Variables

		private UltraTreeApplicationStylingRole identifier = UltraTreeApplicationStylingRole.TreeNode;
		private string roleName = string.Empty;
		private string baseRoleName = string.Empty;
		/// <summary>
		/// Holds the individual states a role supports; ToRoleState merges them into one flag value
		/// for the UIRoleDefinition.
		/// </summary>
		private RoleState[] roleStates = null;
		private SupportedRoleProperties supportedRoleProperties = (SupportedRoleProperties)0;
		private UIRoleDefinition uiRoleDefinition = null;

		#endregion // Private Variables

		#region Constructor

		public UltraTreeRoleInfo(UltraTreeApplicationStylingRole identifier, string roleName, string baseRoleName, RoleState[] roleStates, SupportedRoleProperties supportedRoleProperties)
		{
			this.identifier = identifier;
			this.roleName = roleName;
			this.baseRoleName = baseRoleName;
			this.roleStates = roleStates;
			this.supportedRoleProperties = supportedRoleProperties;
		}

		#endregion // Constructor

		#region Public Properties

		public UltraTreeApplicationStylingRole Identifier
		{
			get { return this.identifier; }
		}

		public string Name
		{
			get { return this.roleName; }
		}

		public string BaseName
		{
			get { return this.baseRoleName; }
		}

		public RoleState[] States
		{
			get { return this.roleStates; }
		}

		public UIRoleDefinition UIRoleDefinition
		{
			get
			{
				// Built on first access and cached; ToRoleState throws ArgumentNullException here
				// if the role was created with null states.
				if (null == this.uiRoleDefinition)
					this.uiRoleDefinition = new UIRoleDefinition(this.Name, this.BaseName, ToRoleState(this.States), this.SupportedRoleProperties);

				return this.uiRoleDefinition;
			}
		}

		public SupportedRoleProperties SupportedRoleProperties
		{
			get { return this.supportedRoleProperties; }
		}

		#endregion // Public Properties

		#region Public Methods

		public static string ToName(UltraTreeApplicationStylingRole value)
		{
			return value.ToString();
		}

		public static int ToInteger(UltraTreeApplicationStylingRole value)
		{
			return (int)value;
		}

		/// <summary>
		/// ORs every state into one flag. Example: { Normal, Expanded } gives Normal | Expanded; an
		/// empty array gives 0; null throws.
		/// </summary>
		public static RoleState ToRoleState(RoleState[] roleStates)
		{
			if (null == roleStates)
				throw new ArgumentNullException();

			// loop over the roles and add them together to create the roleState flag
			RoleState state = (RoleState)0;
			int count = roleStates.Length;

			for (int i = 0; i < count; i++)
				state |= roleStates[i];

			return state;
		}

		#endregion // Public Methods

		#region IComparable Interface Implementation

		/// <summary>
		/// Same ordering rule as the custom property info: ascending by identifier integer, with 0
		/// only when an object is compared with itself.
		/// </summary>
		int IComparable.CompareTo(object value)
		{
			UltraTreeRoleInfo right = value as UltraTreeRoleInfo;

			if (null == right)
				throw new ArgumentException("UltraTreeRoleInfo's IComparable.CompareTo method called with an invalid object");

			// if we're comparing against ourselved, return 0
			if (value == (object)this)
				return 0;

			int x = UltraTreeRoleInfo.ToInteger(right.Identifier);
			int y = UltraTreeRoleInfo.ToInteger(this.Identifier);

			if (y >= x)
				return 1;
			else
				return -1;
		}

		#endregion // IComparable Interface Implementation
	}

	#endregion // UltraTreeRoleInfo


	#region UltraTreeRoleInfoCollection

	// class to store a collection of UltraTreeRoleInfo objects
	internal class UltraTreeRoleInfoCollection : System.Collections.CollectionBase, IComparer
	{
		#region Constructor

		public UltraTreeRoleInfoCollection()
		{
			this.Populate();
		}

		#endregion // Constructor

		#region Public Properties (Indexer)

		public UltraTreeRoleInfo this[UltraTreeApplicationStylingRole role]
		{
			get
			{
				int i = UltraTreeRoleInfo.ToInteger(role);
				// Relies on the sort in Populate placing the role with enum value n at list
				// position n.
				return this.InnerList[i] as UltraTreeRoleInfo;
			}
		}

		public UltraTreeRoleInfo this[int index]
		{
			get
			{
				return this.InnerList[index] as UltraTreeRoleInfo;
			}
		}

		#endregion // Public Properties (Indexer)

		#region Private Methods

		private void Sort()
		{
			this.InnerList.Sort(this);
		}

		private void Populate()
		{
			// Every role enum value gets an entry, including any the switch does not handle.
			System.Array identifiers = System.Enum.GetValues(typeof(UltraTreeApplicationStylingRole));
			int roleCount = identifiers.Length;

			this.InnerList.Clear();

			for (int i = 0; i < roleCount; i++)
			{
				UltraTreeApplicationStylingRole identifier = (UltraTreeApplicationStylingRole)identifiers.GetValue(i);
				string name = UltraTreeRoleInfo.ToName(identifier);

				// Roles not matched in the switch keep "Base" as the base name, null states and no
				// supported properties.
				string baseName = "Base";
				RoleState[] roleStates = null;
				SupportedRoleProperties supportedProperties = (SupportedRoleProperties)0;

				switch (identifier)
				{
					case UltraTreeApplicationStylingRole.TreeCell:
						baseName = "Cell";
						roleStates = new RoleState[] { RoleState.Normal, RoleState.Disabled, RoleState.Active };
						supportedProperties = SupportedRoleProperties.Appearance;
						break;
					case UltraTreeApplicationStylingRole.TreeColumnHeader:
						baseName = "Header";
						roleStates = new RoleState[] { RoleState.Normal };
						supportedProperties = SupportedRoleProperties.Appearance;
						break;
					case UltraTreeApplicationStylingRole.TreeNode:
						baseName = "Base";
						// TreeNode supports the most states of any role here; UltraTreeRole checks
						// HotTracked, Active, Selected and Expanded on it to decide which node
						// state appearances are set.
						roleStates = new RoleState[] { RoleState.Normal, RoleState.Disabled, RoleState.HotTracked, RoleState.Active, RoleState.Selected, RoleState.Expanded };
						supportedProperties = SupportedRoleProperties.Appearance;
						break;
					case UltraTreeApplicationStylingRole.TreeControlArea:
						baseName = "ControlArea";
						roleStates = new RoleState[] { RoleState.Normal };
						supportedProperties = SupportedRoleProperties.Appearance;
						break;
					case UltraTreeApplicationStylingRole.TreeNodeExpansionIndicator:
						baseName = "ExpansionIndicator";
						roleStates = new RoleState[] { RoleState.Normal, RoleState.Expanded };
						supportedProperties = SupportedRoleProperties.Appearance;
						break;
				}

				this.InnerList.Add(new UltraTreeRoleInfo(identifier, name, baseName, roleStates, supportedProperties));
			}

			// Sorting puts entries in identifier order, which the enum indexer depends on.
			this.Sort();
		}

		#endregion // Private Methods

		#region Public Properties

		public string[] RoleNames
		{
			get
			{
				int count = this.Count;
				string[] roleNames = new string[count];

				for (int i = 0; i < count; i++)
					roleNames[i] = this[i].Name;

				return roleNames;
			}
		}


		// Provides the matching UIRoleDefinition objects for the RoleInfo objects in the collection
		public UIRoleDefinition[] UIRoleDefinitions
		{
			// Builds each role's UIRoleDefinition through its cached getter, so this throws if any
			// role has null states.
			get
			{
				int count = this.Count;
				UIRoleDefinition[] uiRoleDefinitions = new UIRoleDefinition[count];

				for (int i = 0; i < count; i++)
					uiRoleDefinitions[i] = this[i].UIRoleDefinition;

				return uiRoleDefinitions;
			}
		}

		#endregion // Public Properties

		#region IComparer Interface Implementation

		int IComparer.Compare(object x, object y)
		{
			// Returning 0 for non-role items keeps the sort away from CompareTo's
			// ArgumentException.
			IComparable info1 = x as UltraTreeRoleInfo;
			IComparable info2 = y as UltraTreeRoleInfo;

			if (null == info1 || null == info2)
				return 0;

			return info1.CompareTo(info2);
		}

		#endregion
	}

	#endregion // UltraTreeRoleInfoCollection
}
