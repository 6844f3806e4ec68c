// Stand-in for the absent Infragistics.Win.AppStyling namespace (application styling). No style
// library is ever loaded here, so roles hold no appearances and resolution uses the control's own
// settings. Written from the callers in this repository.
using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
	/// <summary>Stand-in: the states in which a role can carry an appearance.</summary>
	[Flags]
	public enum RoleState : long
	{
		Normal = 0x1,
		Active = 0x2,
		Selected = 0x4,
		HotTracked = 0x8,
		HotTrack = HotTracked,
		MouseOver = 0x10,
		Expanded = 0x20,
		Disabled = 0x40,
		Pressed = 0x80,
		ItemPressed = 0x100,
		ItemHotTracked = 0x200,
		Enabled = 0x400,
		MenuTrackDrawAsActive = 0x800,
		Emphasized = 0x1000,
		Default = 0x2000,
		Focused = 0x4000,
		Checked = 0x8000,
		Highest = 0x10000,
		ReadOnly = 0x20000,
	}

	/// <summary>Stand-in: the properties that a role supports.</summary>
	[Flags]
	public enum SupportedRoleProperties
	{
		None = 0,
		Appearance = 0x1,
		BorderStyle = 0x2,
		ButtonStyle = 0x4,
		Cursor = 0x8,
		Control = 0x10,
		PopupForm = 0x20,
		All = 0xFF,
	}

	/// <summary>Stand-in: the component-level properties that a style can set.</summary>
	[Flags]
	public enum SupportedComponentProperties
	{
		None = 0,
		ButtonStyle = 0x1,
		UseFlatMode = 0x2,
		UseOsThemes = 0x4,
		HeaderStyle = 0x8,
		All = 0xFF,
	}

	/// <summary>Stand-in: the order in which style and control settings are applied.</summary>
	public enum ResolutionOrder
	{
		Default = 0,
		UseControlInfo = 1,
		StyleThenControl = 2,
		ControlThenStyle = 3,
		UseStyleInfo = 4,
	}

	/// <summary>Stand-in: which sources appearance resolution should consult, in which order.</summary>
	public struct ResolutionOrderInfo
	{
		private ResolutionOrder order;

		public ResolutionOrderInfo(ResolutionOrder order) { this.order = order; }

		public ResolutionOrder Order { get { return this.order; } }

		/// <summary>True when style settings are applied before the control's own.</summary>
		public bool UseStyleBefore { get { return this.order == ResolutionOrder.StyleThenControl || this.order == ResolutionOrder.UseStyleInfo; } }

		/// <summary>True when style settings are applied after the control's own.</summary>
		public bool UseStyleAfter { get { return this.order == ResolutionOrder.ControlThenStyle; } }

		/// <summary>True unless only the style is used.</summary>
		public bool UseControlInfo { get { return this.order != ResolutionOrder.UseStyleInfo; } }

		public bool AcceptAll { get { return this.UseControlInfo && !this.UseStyleBefore && !this.UseStyleAfter; } }
	}

	/// <summary>Stand-in: a named role. No style is loaded, so a role holds no appearance.</summary>
	public class UIRole
	{
		private string name;
		private UIRoleDefinition definition;

		public UIRole(string name) { this.name = name; }
		public UIRole(UIRoleDefinition definition) { this.definition = definition; this.name = definition == null ? null : definition.Name; }

		public string Name { get { return this.name; } }
		public UIRoleDefinition Definition { get { return this.definition; } }

		public virtual bool HasAppearance(RoleState state) { return false; }

		/// <summary>Merges the role's appearance for the state into appData; with no style loaded there is nothing to merge.</summary>
		public virtual void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, RoleState state) { }

		public virtual void ResolveAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps, RoleState state) { }

		public UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Default; } }
		public UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Default; } }
		public HeaderStyle HeaderStyle { get { return HeaderStyle.Default; } }
		public object Style { get { return null; } }

		public override string ToString() { return this.name; }
	}

	/// <summary>Stand-in: the styling role of a component, with its sub roles and a cache of custom property values.</summary>
	public abstract class ComponentRole
	{
		private object component;
		private string name;
		private Hashtable roles = new Hashtable();
		private object[] propertyCache;
		private bool enabled = true;
		private string styleSetName;

		protected ComponentRole(object component, string name)
		{
			this.component = component;
			this.name = name;
		}

		public object Component { get { return this.component; } }
		public string Name { get { return this.name; } }

		public bool Enabled { get { return this.enabled; } set { this.enabled = value; } }

		/// <summary>The header style a style sets; Default, as no style is loaded.</summary>
		public HeaderStyle HeaderStyle { get { return HeaderStyle.Default; } }
		public string StyleSetName { get { return this.styleSetName; } set { this.styleSetName = value; } }

		/// <summary>How many custom property values the role caches.</summary>
		protected int PropertiesCacheCount
		{
			get { return this.propertyCache == null ? 0 : this.propertyCache.Length; }
			set { this.propertyCache = value > 0 ? new object[value] : null; }
		}

		protected virtual string[] GetRoleNames() { return new string[0]; }

		protected virtual void OnStyleChanged() { this.DirtyCachedPropertyValues(); }

		/// <summary>With no style loaded, the control's own settings are used.</summary>
		public virtual ResolutionOrderInfo GetResolutionOrderInfo() { return new ResolutionOrderInfo(ResolutionOrder.UseControlInfo); }

		public UIRole GetRole(int index)
		{
			string[] names = this.GetRoleNames();
			return this.GetRole(names != null && index >= 0 && index < names.Length ? names[index] : index.ToString());
		}

		public UIRole GetRole(string roleName)
		{
			if (roleName == null)
				return null;
			UIRole role = (UIRole)this.roles[roleName];
			if (role == null)
			{
				role = new UIRole(roleName);
				this.roles[roleName] = role;
			}
			return role;
		}

		public UIRole GetRole(int index, out ResolutionOrderInfo order)
		{
			order = this.GetResolutionOrderInfo();
			return this.GetRole(index);
		}

		/// <summary>No style is loaded, so no property is set by one.</summary>
		public virtual bool HasProperty(string propertyName) { return false; }
		public virtual object GetProperty(string propertyName) { return null; }

		protected bool GetCachedProperty(int index, out object value)
		{
			value = null;
			if (this.propertyCache == null || index < 0 || index >= this.propertyCache.Length || this.propertyCache[index] == null)
				return false;
			value = this.propertyCache[index];
			return true;
		}

		/// <summary>Resolves a custom property (style value, else the control's value unless it is the
		/// unresolved default, else the ultimate default) and caches it at the index.</summary>
		public object CachePropertyValue(object appStylingValue, object actualValue, object unresolvedDefaultValue, object ultimateDefaultValue, int index)
		{
			object value;
			ResolutionOrderInfo order = this.GetResolutionOrderInfo();
			if (order.UseStyleBefore && appStylingValue != null)
				value = appStylingValue;
			else if (order.UseControlInfo && actualValue != null && !object.Equals(actualValue, unresolvedDefaultValue))
				value = actualValue;
			else if (appStylingValue != null)
				value = appStylingValue;
			else
				value = ultimateDefaultValue;
			if (this.propertyCache != null && index >= 0 && index < this.propertyCache.Length)
				this.propertyCache[index] = value;
			return value;
		}

		public void DirtyCachedPropertyValues()
		{
			if (this.propertyCache != null)
				Array.Clear(this.propertyCache, 0, this.propertyCache.Length);
		}
	}

	/// <summary>Stand-in: the component role of a control.</summary>
	public abstract class UltraControlRole : ComponentRole
	{
		protected UltraControlRole(object control, string name) : base(control, name) { }
	}

	/// <summary>Stand-in: a custom property that a component exposes to styling.</summary>
	public class AppStyleProperty
	{
		private string name;
		private Type type;
		private TypeConverter converter;

		public AppStyleProperty(string name, Type type, TypeConverter converter)
		{
			this.name = name;
			this.type = type;
			this.converter = converter;
		}

		public AppStyleProperty(string name, Type type) : this(name, type, null) { }

		public string Name { get { return this.name; } }
		public Type Type { get { return this.type; } }
		public TypeConverter Converter { get { return this.converter; } }
		public string Description { get; set; }
		public object DefaultValue { get; set; }
	}

	/// <summary>Stand-in: the type converter that a styled custom property uses.</summary>
	public class AppStylePropertyConverter : TypeConverter { }
}

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>Stand-in: describes a role: its name, base role, states and supported properties.</summary>
	public class UIRoleDefinition
	{
		public UIRoleDefinition(string name, string baseRoleName, RoleState supportedStates, SupportedRoleProperties supportedProperties)
		{
			this.Name = name;
			this.BaseRoleName = baseRoleName;
			this.SupportedStates = supportedStates;
			this.SupportedProperties = supportedProperties;
		}

		public UIRoleDefinition(string name, string baseRoleName, RoleState supportedStates)
			: this(name, baseRoleName, supportedStates, SupportedRoleProperties.Appearance) { }

		public string Name { get; private set; }
		public string BaseRoleName { get; private set; }
		public RoleState SupportedStates { get; private set; }
		public SupportedRoleProperties SupportedProperties { get; private set; }
		public string Description { get; set; }
	}

	/// <summary>Stand-in: describes a component for styling: its roles and custom properties.</summary>
	public class ComponentRoleDefinition
	{
		public const string AllEditors = "*";

		public ComponentRoleDefinition(string name, Type componentType)
		{
			this.Name = name;
			this.ComponentType = componentType;
		}

		public string Name { get; private set; }
		public Type ComponentType { get; private set; }
		public string EditorType { get; set; }
		public string[] RelatedRoles { get; set; }
		public string[] SharedObjects { get; set; }
		public AppStyleProperty[] CustomProperties { get; set; }
		public bool UsesScrollbars { get; set; }
		public bool UsesToolTips { get; set; }
		public SupportedComponentProperties SupportedProperties { get; set; }
	}

	/// <summary>Stand-in: what an assembly offers to styling.</summary>
	public abstract class AssemblyStyleInfo
	{
		public virtual UIRoleDefinition[] GetRoles() { return new UIRoleDefinition[0]; }
		public virtual ComponentRoleDefinition[] GetComponents() { return new ComponentRoleDefinition[0]; }
	}
}
