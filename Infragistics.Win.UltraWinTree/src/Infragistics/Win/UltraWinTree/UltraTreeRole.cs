using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinTree;


namespace Infragistics.Win.UltraWinTree
{
	#region UltraTreeRole

	/// <summary>
	/// Defines the base appearance attributes of all TreeNodes.  This role can be accessed globally through the Application.Styles collection, or it can be accessed on an instance
	/// by instance basis through the UltraTree.Role property.
	/// </summary>
	public class UltraTreeRole : Infragistics.Win.AppStyling.UltraControlRole
	{
		#region Member Variables

		internal const string ultraTreeRoleName = "UltraTree";

		private UltraTree control = null;
		private string[] cachedRoleNames = null;


		// store member variables specific to role - overrides, etc...
		private TreeNodeStates stateAppearances_TreeNode = TreeNodeStates.None;

		private static UltraTreeRoleInfoCollection roles = null;
		private static UltraTreeCustomPropertyInfoCollection customProperties = null;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Contstructor. This is called by the associated UltraTree to create a
		/// UIRole off the ComponentRole.
		/// </summary>
		public UltraTreeRole(UltraTree control)
			: base(control, ultraTreeRoleName)
		{
			this.control = control;
			
			// One cache slot per custom property, indexed by the enum's integer value, so the
			// count must match CustomProperties before any GetPropertyValue call.
			this.PropertiesCacheCount = UltraTreeRole.CustomProperties.Count;

			// Builds the state flags at construction so IsAppearanceSet answers correctly before
			// the first style change.
			InitializeTreeNodeStateAppearances();
		}

		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// The UltraTree associated with this role instance.
		/// </summary>
		public UltraTree Control { get { return this.control; } }

		#endregion // Public Properties

		#region Internal/Private Properties

		/// <summary>
		/// Lazily built and shared by every role instance; the first access populates it from the
		/// enum.
		/// </summary>
		internal static UltraTreeRoleInfoCollection Roles
		{
			get
			{
				if (null == UltraTreeRole.roles)
					UltraTreeRole.roles = new UltraTreeRoleInfoCollection();
					
				return UltraTreeRole.roles;
			}
		}

		/// <summary>
		/// Lazily built and shared; its Count sizes every instance's property cache, so it must
		/// hold one entry per enum value.
		/// </summary>
		internal static UltraTreeCustomPropertyInfoCollection CustomProperties
		{
			get
			{
				if (null == UltraTreeRole.customProperties)
					UltraTreeRole.customProperties = new UltraTreeCustomPropertyInfoCollection();
					
				return UltraTreeRole.customProperties;
			}
		}


		/// <summary>
		/// True when the resolution order consults the application style either before or after the
		/// control's own settings.
		/// </summary>
		internal bool UseStyleInfo
		{
			get
			{
				ResolutionOrderInfo resolutionOrder = this.GetResolutionOrderInfo();

				return (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter);
			}
		}

		#endregion // Internal/Private Properties

		#region Event Processing

		/// <summary>
		/// Called when the style of the role has changed. Passes notification
		/// onto the associated UltraTree.
		/// </summary>
		protected override void OnStyleChanged()
		{
			base.OnStyleChanged();

			// The new style may add or remove state appearances, so the flags are rebuilt before
			// the control is told to repaint.
			this.InitializeTreeNodeStateAppearances();

			// Runs after the flags are refreshed so the control reads the new state appearances.
			this.control.OnApplicationStyleChanged();
		}

		#endregion // Event Processing

		#region Methods

		/// <summary>
		/// Returns the role names for this UIRole.
		/// </summary>
		/// <returns></returns>
		protected override string[] GetRoleNames()
		{
			// Cached per instance; the shared Roles collection never changes after it is
			// populated, so the array can be reused.
			if (null == this.cachedRoleNames)
				this.cachedRoleNames = UltraTreeRole.Roles.RoleNames;

			return this.cachedRoleNames;
		}

		// common method that all properties should call to go thru the caching mechanism first
		internal object GetPropertyValue(UltraTreeApplicationStylingCustomProperty property, object actualPropertyValue)
		{
			object cachedPropValue = null;

			// The cache key is the enum's integer value, matching the slot count set in the
			// constructor.
			bool cached = base.GetCachedProperty(UltraTreeCustomPropertyInfo.ToInteger(property), out cachedPropValue);

			if (cached)
				return cachedPropValue;

			// It not cached then let the CustomPropertyInfo cache the value now based on the new resolution order
			UltraTreeCustomPropertyInfo propInfo = UltraTreeRole.CustomProperties[property];
			// On a miss the value is resolved from the style, the actual value and the two
			// defaults, then stored for the next call.
			return propInfo.CacheProperty(this.control, actualPropertyValue);	
		}

		#endregion // Methods

		#region Role Stuff

		#region InitializeTreeNodeStateAppearances

		/// <summary>
		/// Only the TreeNode role is inspected; the flags record which of its states have a styled
		/// appearance, so lookups avoid asking the role each time.
		/// </summary>
		private void InitializeTreeNodeStateAppearances()
		{
			this.stateAppearances_TreeNode = TreeNodeStates.None;
			UIRole role = this.GetRole((int)UltraTreeApplicationStylingRole.TreeNode);

			if (role.HasAppearance(RoleState.HotTracked))
				this.stateAppearances_TreeNode |= TreeNodeStates.HotTracking;

			if (role.HasAppearance(RoleState.Active))
				this.stateAppearances_TreeNode |= TreeNodeStates.Active;

			if (role.HasAppearance(RoleState.Selected))
				this.stateAppearances_TreeNode |= TreeNodeStates.Selected;

			if (role.HasAppearance(RoleState.Expanded))
				this.stateAppearances_TreeNode |= TreeNodeStates.Expanded;
		}

		#endregion // InitializeTreeNodeStateAppearances

		#region IsAppearanceSet

		/// <summary>
		/// roleID is not consulted; the answer always comes from the TreeNode flags. States other
		/// than these four, such as Normal or Disabled, return false.
		/// </summary>
		internal bool IsAppearanceSet(UltraTreeApplicationStylingRole roleID, RoleState roleState)
		{
			if (RoleState.HotTracked == roleState)
				return (this.stateAppearances_TreeNode & TreeNodeStates.HotTracking) == TreeNodeStates.HotTracking;
			else if (RoleState.Active == roleState)
				return (this.stateAppearances_TreeNode & TreeNodeStates.Active) == TreeNodeStates.Active;
			else if (RoleState.Selected == roleState)
				return (this.stateAppearances_TreeNode & TreeNodeStates.Selected) == TreeNodeStates.Selected;
			else if (RoleState.Expanded == roleState)
				return (this.stateAppearances_TreeNode & TreeNodeStates.Expanded) == TreeNodeStates.Expanded;

			return false;
		}

		#endregion // IsAppearanceSet

		#endregion // Role Stuff
	}

	#endregion UltraTreeRole


	#region  UltraWinTreeAssemblyStyleInfo Class

	/// <summary>
	/// Class that implements the AssemblyStyleInfo member of the IStyleInfo 
	/// interface
	/// </summary>
	public class UltraWinTreeAssemblyStyleInfo: AssemblyStyleInfo
	{	
		#region GetRoles

		/// <summary>
		/// Returns an array of the roles for this component.
		/// </summary>
		/// <returns></returns>
		public override UIRoleDefinition[] GetRoles()
		{
			return UltraTreeRole.Roles.UIRoleDefinitions;
		}
		#endregion // GetRoles

		#region GetComponents

		/// <summary>
		/// Returns the ComponentRoleDefinitions associated wtih this component. There
		/// is one ComponentRoleDefinition for the UltraTree.
		/// </summary>
		/// <returns></returns>
		public override ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition ultraTreeControl = new ComponentRoleDefinition("UltraTree", typeof(UltraTree));
			// The tree supports every editor type in the styling designer.
			ultraTreeControl.EditorType = ComponentRoleDefinition.AllEditors;

			ultraTreeControl.RelatedRoles = UltraTreeRole.Roles.RoleNames;

			// The tree shares the drag-drop indicator objects with other components in the style.
			ultraTreeControl.SharedObjects = new string[]{ "DragDropIndicatorManager" };

			ultraTreeControl.CustomProperties = UltraTreeRole.CustomProperties.AppStyleProperties;

			ultraTreeControl.UsesScrollbars = true;
			ultraTreeControl.UsesToolTips = true;

			// Every component property except ButtonStyle can be styled on the tree.
			ultraTreeControl.SupportedProperties = 
				SupportedComponentProperties.All & 
				~SupportedComponentProperties.ButtonStyle;
			

			return new ComponentRoleDefinition[] { ultraTreeControl };
		}

		#endregion // GetComponents
	}	
	
	#endregion  // UltraWinTreeAssemblyStyleInfo Class
}
