// Stand-in for the absent Infragistics.Shared assembly: resource customisation, property page and
// designer attributes, the serialization helpers that the components call, and small base classes.
// Written from the callers in this repository.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using System.Windows.Forms.Design;

namespace Infragistics.Shared
{
	/// <summary>Stand-in: holds strings that replace a component's built-in resource strings.</summary>
	public class ResourceCustomizer
	{
		private Hashtable strings = new Hashtable();

		public void SetCustomizedString(string name, string value)
		{
			if (value == null)
				this.strings.Remove(name);
			else
				this.strings[name] = value;
		}

		public string GetCustomizedString(string name) { return name == null ? null : (string)this.strings[name]; }
		public void ResetCustomizedString(string name) { this.strings.Remove(name); }
		public void ResetAllCustomizedStrings() { this.strings.Clear(); }
	}

	/// <summary>Stand-in: names a property page of a component (design time only).</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class UltraPropertyPageAttribute : Attribute
	{
		private string tabCaption;
		private string controlTypeName;
		private Type controlType;

		public UltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
		{
			this.tabCaption = tabCaption;
			this.controlType = ultraPropControlType;
		}

		public UltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
		{
			this.tabCaption = tabCaption;
			this.controlTypeName = ultraPropControlType;
		}

		public virtual string TabCaption { get { return this.tabCaption; } }
		public Type ControlType { get { return this.controlType ?? (this.controlTypeName == null ? null : Type.GetType(this.controlTypeName, false)); } }
	}

	/// <summary>Stand-in: the designer that components name (design time only).</summary>
	public class UltraComponentDesigner : ComponentDesigner { }

	/// <summary>Stand-in: the designer that controls name (design time only).</summary>
	public class UltraControlDesigner : ControlDesigner { }

	/// <summary>Stand-in: a keyed sub object that also tells when its key changes.</summary>
	public interface IKeyedSubObjectEx : IKeyedSubObject
	{
		string KeyLowercaseInterned { get; }
	}

	/// <summary>Stand-in: an object that is disposed once.</summary>
	[Serializable]
	public abstract class DisposableObject : IDisposable
	{
		private bool disposed;

		/// <summary>True when both types' assemblies carry the same public key.</summary>
		public static bool HasSamePublicKey(Type type)
		{
			byte[] a = typeof(DisposableObject).Assembly.GetName().GetPublicKey();
			byte[] b = type == null ? null : type.Assembly.GetName().GetPublicKey();
			if (a == null || b == null || a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}

		public bool Disposed { get { return this.disposed; } }

		public virtual void Dispose()
		{
			if (this.disposed)
				return;
			this.disposed = true;
			this.OnDispose();
		}

		protected virtual void OnDispose() { }
	}

	/// <summary>Stand-in: a collection that disposes the items it holds when it is disposed.</summary>
	[Serializable]
	public abstract class DisposableObjectCollectionBase : SubObjectsCollectionBase
	{
		protected override void OnDispose()
		{
			foreach (object o in this.List.ToArray())
			{
				IDisposable d = o as IDisposable;
				if (d != null)
					d.Dispose();
			}
			base.OnDispose();
		}
	}

	/// <summary>Stand-in: an enumerator over an array of objects.</summary>
	public abstract class DisposableObjectEnumeratorBase : IEnumerator
	{
		private IEnumerable items;
		private IEnumerator inner;

		protected DisposableObjectEnumeratorBase(IEnumerable items)
		{
			this.items = items;
			this.inner = items.GetEnumerator();
		}

		public object Current { get { return this.inner.Current; } }
		public bool MoveNext() { return this.inner.MoveNext(); }
		public void Reset() { this.inner = this.items.GetEnumerator(); }
	}

	/// <summary>Stand-in: a list of items that stay sorted by their key.</summary>
	public class SortedList : System.Collections.SortedList { }
}

namespace Infragistics.Shared.Serialization
{
	/// <summary>Stand-in: helpers that write and read an object's properties in ISerializable streams.</summary>
	public static class Utils
	{
		/// <summary>Writes the value under the name (nulls are skipped); an enum is written as its text,
		/// which DeserializeProperty parses back (a SOAP stream read under Mono loses enum values).</summary>
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			if (value == null)
				return;
			info.AddValue(name, value is Enum ? (object)value.ToString() : value, value is Enum ? typeof(string) : value.GetType());
		}

		public static void SerializeObjectProperty(SerializationInfo info, string name, object value)
		{
			SerializeProperty(info, name, value);
		}

		/// <summary>As DeserializeProperty; hasValue tells whether the entry held a value.</summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue, out bool hasValue)
		{
			hasValue = entry.Value != null;
			return DeserializeProperty(entry, type, defaultValue);
		}

		/// <summary>Reads an entry as the given type; enums written as text or numbers are converted.</summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
		{
			object value = entry.Value;
			if (value == null)
				return defaultValue;
			if (type == null || type.IsInstanceOfType(value))
				return value;
			try
			{
				if (type.IsEnum)
					return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
				TypeConverter converter = TypeDescriptor.GetConverter(type);
				if (value is string && converter != null && converter.CanConvertFrom(typeof(string)))
					return converter.ConvertFromInvariantString((string)value);
				return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		public static object DeserializeObjectProperty(SerializationEntry entry)
		{
			return entry.Value;
		}
	}

	/// <summary>Stand-in: what a code serializer tells an object being written to code.</summary>
	public class CodeDomSerializationInfo
	{
		public CodeDomSerializationInfo(IDesignerSerializationManager manager, object value)
		{
			this.Manager = manager;
			this.Value = value;
		}

		public IDesignerSerializationManager Manager { get; private set; }
		public object Value { get; private set; }
	}

	/// <summary>Stand-in: an object told before and after it is written to designer code.</summary>
	public interface ICodeDomSerializable
	{
		void BeforeSerialize(CodeDomSerializationInfo serializationInfo);
		void AfterSerialize(CodeDomSerializationInfo serializationInfo);
		void AfterDeserialize(IDesignerSerializationManager manager);
	}

	/// <summary>Stand-in: an object told when designer code serialization completes.</summary>
	public interface ICodeDomSerializableEX
	{
		void AfterSerializationCompleted(IDesignerSerializationManager manager);
		void AfterDeserializationCompleted(IDesignerSerializationManager manager);
	}

	/// <summary>Stand-in: the code serializer that components name (design time only).</summary>
	public class UltraCodeDomSerializer : CodeDomSerializer
	{
		/// <summary>The component type whose serializer this one extends.</summary>
		protected virtual Type BaseComponentType { get { return typeof(System.ComponentModel.Component); } }

		public override object Deserialize(IDesignerSerializationManager manager, object codeObject) { return null; }
		public override object Serialize(IDesignerSerializationManager manager, object value) { return null; }
	}
}

namespace Infragistics.Win.Serialization
{
	/// <summary>Stand-in: the binder that components derive theirs from; it binds by the names given.</summary>
	public class Binder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (assemblyName == null)
				return Type.GetType(typeName, false);
			return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
		}
	}
}
