using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Xml;

namespace ILOG.Views.Gantt.Data {
	/// <summary>
	/// Represents a collection of dynamic properties for Gantt model objects.
	/// </summary>
	[Serializable]
	[DesignerSerializer("ILOG.Views.Gantt.Data.Design.CustomPropertyDescriptorCollectionSerializer", typeof(CodeDomSerializer))]
	public class CustomPropertyDescriptorCollection : ICollection {
		Hashtable _descriptors = new Hashtable();
		Type _componentType;

		internal CustomPropertyDescriptorCollection(Type componentType) {
			_componentType = componentType;
		}

		public Type ComponentType {
			get {
				return _componentType;
			}
		}

		/// <summary>
		/// Removes all dynamic properties in this descriptor collection.
		/// </summary>
		public void Clear() {
			if (_descriptors.Count != 0) {
				_descriptors.Clear();
				OnCollectionChanged();
			}
		}

		/// <summary>
		/// Adds a new dynamic property of the specified type.
		/// </summary>
		public void Add(String name,
						Type type,
						Object defaultValue) {
			Add(name,
				type,
				defaultValue,
				false,
				null,
				null,
				null);
		}

		/// <summary>
		/// Adds a new dynamic property of the specified type.
		/// </summary>
		/// <param name="name">
		/// Name of the property.
		/// </param>
		/// <param name="type">
		/// Type of the property.
		/// </param>
		/// <param name="defaultValue">
		/// Default value of the property.
		/// </param>
		/// <param name="readOnly">
		/// If true, the property is read-only.
		/// </param>
		/// <param name="converter">
		/// A type converter. May be <c langword="null" />.
		/// </param>
		/// <param name="editor">
		/// A UI type editor. May be <c langword="null" />.
		/// </param>
		/// <param name="attrs">
		/// The array of attributes of the property. May be <c langword="null" />.
		/// </param>
		public void Add(String name,
						Type type,
						Object defaultValue,
						bool readOnly,
						TypeConverter converter,
						UITypeEditor editor,
						Attribute[] attrs) {
			PropertyDescriptor pd = BuildPropertyDescriptor(name,
															type,
															defaultValue,
															readOnly,
															converter,
															editor,
															attrs);
			Add(pd);
		}

		/// <summary>
		/// Adds a new dynamic property.
		/// </summary>
		/// <param name="pd">
		/// The property.
		/// </param>
		public void Add(PropertyDescriptor pd) {
			// Names must be unique; a duplicate name throws instead of replacing the existing
			// descriptor. A null pd fails here on pd.Name.
			if (_descriptors.ContainsKey(pd.Name)) {
				throw new ArgumentException("Property name already used",
											"pd");
			}
			_descriptors.Add(pd.Name,
							 pd);
			OnCollectionChanged();
		}

		/// <summary>
		/// Removes a dynamic property.
		/// </summary>
		/// <param name="pd">
		/// The property to remove.
		/// </param>
		public void Remove(PropertyDescriptor pd) {
			Remove(pd.Name);
		}

		/// <summary>
		/// Removes the dynamic property with the given name.
		/// </summary>
		public void Remove(String name) {
			// Unknown names are ignored and raise no event.
			if (_descriptors.ContainsKey(name)) {
				_descriptors.Remove(name);
				OnCollectionChanged();
			}
		}

		/// <summary>
		/// Gets the dynamic property with the specified name.
		/// </summary>
		public PropertyDescriptor this[String name] {
			get {
				// Returns null for an unknown name rather than throwing.
				return _descriptors[name] as PropertyDescriptor;
			}
		}

		/// <summary>
		/// Gets a standard enumerator for this dynamic property collection.
		/// </summary>
		/// <returns>
		/// An enumerator to list dynamic properties.
		/// </returns>
		public IEnumerator GetEnumerator() {
			// Enumeration order follows the hashtable, so it is not the order in which properties
			// were added.
			return ((IEnumerable)_descriptors.Values).GetEnumerator();
		}

		/// <summary>
		/// Gets the number of dynamic properties in this collection.
		/// </summary>
		public int Count {
			get {
				return _descriptors.Count;
			}
		}

		/// <summary>
		/// Copies the elements of the collection to a .NET Framework array.
		/// </summary>
		public void CopyTo(Array array, int index) {
			_descriptors.Values.CopyTo(array, index);
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized.
		/// </summary>
		public bool IsSynchronized {
			get {
				return _descriptors.IsSynchronized;
			}
		}

		/// <summary>
		/// Returns an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot {
			get {
				return _descriptors.SyncRoot;
			}
		}

		/// <summary>
		/// Throws if the name is unknown. For descriptors not built by this collection, the default
		/// comes from their DefaultValueAttribute, or null if they have none.
		/// </summary>
		internal Object GetDefaultValue(String name) {
			PropertyDescriptor pd = this[name];
			if (pd == null) {
				throw new ArgumentException("No property with that name",
											name);
			}
			else if (pd is CustomPropertyDescriptor) {
				return ((CustomPropertyDescriptor)pd).DefaultValue;
			}
			// A descriptor added through Add(PropertyDescriptor) may be any PropertyDescriptor, so
			// its default is read from attributes rather than from CustomPropertyDescriptor.
			DefaultValueAttribute defaultValue = pd.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
			if (defaultValue == null) {
				return null;
			}
			return defaultValue.Value;
		}


		public event EventHandler CollectionChanged;

		protected void OnCollectionChanged() {
			if (CollectionChanged != null) {
				CollectionChanged(this, EventArgs.Empty);
			}
		}

		PropertyDescriptor BuildPropertyDescriptor(String name,
												   Type type,
												   Object defaultValue,
												   bool readOnly,
												   TypeConverter converter,
												   UITypeEditor editor,
												   Attribute[] attrs) {
			return new CustomPropertyDescriptor(_componentType,
												name,
												type,
												defaultValue,
												readOnly,
												converter,
												editor,
												attrs);
		}
	}

	/// <summary>
	/// Stores values on the component itself through its string indexer keyed by the property name;
	/// every value operation needs the component to implement INamedIndexerProvider and throws
	/// InvalidCastException otherwise.
	/// </summary>
	internal class CustomPropertyDescriptor : System.ComponentModel.PropertyDescriptor {
		Type _componentType;
		Type _propertyType;
		Object _defaultValue;
		bool _readOnly;
		TypeConverter _converter;
		UITypeEditor _editor;

		public CustomPropertyDescriptor(Type componentType,
										String name,
										Type propertyType,
										Object defaultValue,
										bool readOnly,
										TypeConverter converter,
										UITypeEditor editor,
										Attribute[] attrs) : base(name, attrs) {
			_componentType = componentType;
			_propertyType = propertyType;
			_defaultValue = defaultValue;
			_readOnly = readOnly;
			_converter = converter;
			_editor = editor;
		}

		public object DefaultValue {
			get {
				return _defaultValue;
			}
		}

		public override Type ComponentType {
			get {
				return _componentType;
			}
		}

		public override Type PropertyType {
			get {
				return _propertyType;
			}
		}

		public override TypeConverter Converter {
			get {
				if (_converter != null) {
					return _converter;
				}
				return base.Converter;
			}
		}

		public override object GetEditor(Type editorBaseType) {
			// The stored editor is returned only when its type strictly derives from the requested
			// base type; an editor whose type equals editorBaseType, or one requested under
			// another base, falls back to the base lookup.
			if (_editor != null &&
				_editor.GetType().IsSubclassOf(editorBaseType)) {
				return _editor;
			}
			return base.GetEditor(editorBaseType);
		}

		public override object GetValue(object component) {
			INamedIndexerProvider obj = component as INamedIndexerProvider;
			if (obj == null) {
				throw new InvalidCastException();
			}
			return obj[Name];
		}

		public override void SetValue(object component, object value) {
			INamedIndexerProvider obj = component as INamedIndexerProvider;
			if (obj == null) {
				throw new InvalidCastException();
			}
			obj[Name] = value;
		}

		public override void ResetValue(object component) {
			INamedIndexerProvider obj = component as INamedIndexerProvider;
			if (obj == null) {
				throw new InvalidCastException();
			}
			// Writes the default back through the indexer, so a later ShouldSerializeValue returns
			// false for this property.
			obj[Name] = _defaultValue;
		}

		public override bool ShouldSerializeValue(object component) {
			INamedIndexerProvider obj = component as INamedIndexerProvider;
			if (obj == null) {
				throw new InvalidCastException();
			}
			object value = obj[Name];
			// A value counts as default when it is the same reference as the default (including
			// both being null) or Equals it. Any other value, including null against a non-null
			// default, is reported as needing serialization.
			if (value == _defaultValue ||
				((value != null) &&
				 (_defaultValue != null) &&
				 value.Equals(_defaultValue))) {
				return false;
			}
			return true;
		}

		public override bool CanResetValue(object component) {
			// Reset is offered exactly when the value differs from the default, so a property
			// already at its default shows no reset option.
			return ShouldSerializeValue(component);
		}

		public override bool IsReadOnly {
			get {
				return _readOnly;
			}
		}
	}

	/// <summary>
	/// An attribute to customize Gantt properties.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
	public sealed class GanttPropertyAttribute : Attribute {
		bool _browsable;
		bool _serializable;

		/// <summary>
		/// A single flag sets both browsable and serializable together.
		/// </summary>
		public GanttPropertyAttribute(bool value)  {
			_browsable = _serializable = value;
		}

		public GanttPropertyAttribute(bool browsable,
									  bool serializable) {
			_browsable = browsable;
			_serializable = serializable;
		}

		public bool IsBrowsable {
			get {
				return _browsable;
			}
		}

		public bool IsSerializable {
			get {
				return _serializable;
			}
		}
		/// <summary>
		/// Counts as the default attribute when either flag is set; only the (false, false) form is
		/// treated as non-default.
		/// </summary>
		public override bool IsDefaultAttribute() {
			return IsSerializable || IsBrowsable;
		}
		public override bool Equals(Object obj) {
			GanttPropertyAttribute attr = obj as GanttPropertyAttribute;
			if (attr == null) {
				return false;
			}
			return
				attr.IsBrowsable == IsBrowsable &&
				attr.IsSerializable == IsSerializable;
		}
		public override int GetHashCode() {
			// Packs the two flags into 0 to 3 (serializable adds 2, browsable adds 1), which keeps
			// the hash consistent with Equals.
			int hash = IsSerializable ? 2 : 0;
			if (IsBrowsable) {
				hash++;
			}
			return hash;
		}
		/// <summary>
		/// Match treats this attribute as a filter: each flag set here must also be set on the
		/// other attribute, and flags left false are not checked. So (true, false) matches any
		/// browsable property, whatever its serializable flag.
		/// </summary>
		public override bool Match(Object obj) {
			GanttPropertyAttribute attr = obj as GanttPropertyAttribute;
			if (attr == null) {
				return false;
			}
			return
				(!IsSerializable || attr.IsSerializable) &&
				(!IsBrowsable || attr.IsBrowsable);
		}
	}

	public sealed class GanttDescriptor {
		/// <summary>
		/// Filters passed to property queries; through Match, each selects properties whose
		/// matching flag is set, ignoring the other flag.
		/// </summary>
		static readonly Attribute[] _BrowsableAttribute =
		  new Attribute[] { new GanttPropertyAttribute(true, false) };
		static readonly Attribute[] _SerializableAttribute =
		  new Attribute[] { new GanttPropertyAttribute(false, true) };
		/// <summary>
		/// The order matters: GetBaseType(Type) returns the first entry the type is assignable to,
		/// so a type implementing several of these interfaces resolves to the earliest one. The
		/// indexes used in GetBaseType(object) also depend on this order.
		/// </summary>
		static readonly Type[] _GanttTypes = new Type[] { typeof(IGanttModel),
														 typeof(IActivity),
														 typeof(IResource),
														 typeof(IConstraint),
														 typeof(IReservation)};
		private GanttDescriptor() {
		}

		/// <summary>
		/// Returns null for objects that are none of the model types; the checks run in the same
		/// order as _GanttTypes.
		/// </summary>
		internal static Type GetBaseType(object instance) {
			if (instance is IGanttModel) {
				return _GanttTypes[0];
			}
			else if (instance is IActivity) {
				return _GanttTypes[1];
			}
			else if (instance is IResource) {
				return _GanttTypes[2];
			}
			else if (instance is IConstraint) {
				return _GanttTypes[3];
			}
			else if (instance is IReservation) {
				return _GanttTypes[4];
			}
			return null;
		}

		internal static Type GetBaseType(Type type) {
			for (int i = 0; i < _GanttTypes.Length; i++) {
				if (_GanttTypes[i].IsAssignableFrom(type)) {
					return _GanttTypes[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when the instance is not a model object, and the Gantt* property queries
		/// then fall back to TypeDescriptor.
		/// </summary>
		internal static IGanttModel GetGanttModel(object instance) {
			if (instance is IGanttModel) {
				return (IGanttModel)instance;
			}
			IActivity act = instance as IActivity;
			if (act != null) {
				return act.GanttModel;
			}
			IResource res = instance as IResource;
			if (res != null) {
				return res.GanttModel;
			}
			IConstraint cstrt = instance as IConstraint;
			if (cstrt != null) {
				return cstrt.GanttModel;
			}
			IReservation resa = instance as IReservation;
			if (resa != null) {
				return resa.GanttModel;
			}
			return null;
		}

		/// <summary>
		/// Gets a collection of serializable properties for an instance of a Gantt class.
		/// </summary>
		public static PropertyDescriptorCollection GetSerializableProperties(object instance) {
			// A model that implements IPropertyDescriptorProvider supplies the properties, which
			// lets it include dynamic ones; other models get only the reflected properties.
			IGanttModel model = GanttDescriptor.GetGanttModel(instance);
			IPropertyDescriptorProvider provider = model as IPropertyDescriptorProvider;
			if (provider == null) {
				return TypeDescriptor.GetProperties(instance,
													_SerializableAttribute);
			}
			else {
				// GetBaseType may return null here when the instance is not one of the model
				// interfaces.
				return provider.GetProperties(GetBaseType(instance),
											  instance.GetType(),
											  _SerializableAttribute);
			}
		}

		/// <summary>
		/// Gets a collection of serializable properties for the specified Gantt type.
		/// </summary>
		public static PropertyDescriptorCollection GetSerializableProperties(Type baseType,
																			 Type type,
																			 IGanttModel model) {
			IPropertyDescriptorProvider provider = model as IPropertyDescriptorProvider;
			if (provider == null) {
				return TypeDescriptor.GetProperties(type,
													_SerializableAttribute);
			}
			else {
				return provider.GetProperties(baseType,
											  type,
											  _SerializableAttribute);
			}
		}

		/// <summary>
		/// Gets a collection of browsable properties for an instance of a Gantt class.
		/// </summary>
		public static PropertyDescriptorCollection GetBrowsableProperties(object instance) {
			IGanttModel model = GanttDescriptor.GetGanttModel(instance);
			IPropertyDescriptorProvider provider = model as IPropertyDescriptorProvider;
			if (provider == null) {
				return TypeDescriptor.GetProperties(instance,
													_BrowsableAttribute);
			}
			else {
				return provider.GetProperties(GetBaseType(instance),
											  instance.GetType(),
											  _BrowsableAttribute);
			}
		}

		/// <summary>
		/// Gets a collection of browsable properties for the specified Gantt type.
		/// </summary>
		public static PropertyDescriptorCollection GetBrowsableProperties(Type baseType,
																		  Type type,
																		  IGanttModel model) {
			IPropertyDescriptorProvider provider = model as IPropertyDescriptorProvider;
			if (provider == null) {
				return TypeDescriptor.GetProperties(type,
													_BrowsableAttribute);
			}
			else {
				return provider.GetProperties(baseType,
											  type,
											  _BrowsableAttribute);
			}
		}
	}

	/// <summary>
	/// Event argument class for XML elements being serialized or deserialized.
	/// </summary>
	public class XmlElementSerializedEventArgs : EventArgs {
		XmlElement _element;
		Object _obj;
		GanttModelXmlSerializer.Context _context;

		/// <summary>
		/// A single instance can be reused: SetValues replaces all three fields before each raise,
		/// so handlers should not keep the args object.
		/// </summary>
		internal XmlElementSerializedEventArgs() {
		}

		internal void SetValues(XmlElement element,
								Object obj,
								GanttModelXmlSerializer.Context context) {
			_element = element;
			_obj = obj;
			_context = context;
		}

		/// <summary>
		/// Gets the XmlElement being serialized or deserialized.
		/// </summary>
		public XmlElement XmlElement {
			get {
				return _element;
			}
		}

		/// <summary>
		/// Gets the model object related to the XmlElement.
		/// </summary>
		public Object Object {
			get {
				return _obj;
			}
		}

		/// <summary>
		/// Gets the context object used for the serialization/deserialization process.
		/// </summary>
		public GanttModelXmlSerializer.Context Context {
			get {
				return _context;
			}
		}
	}
}
