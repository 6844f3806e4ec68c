// Stand-in for the absent Infragistics.Shared assembly: the sub-object, keyed collection and
// property-change notification types that the decompiled components and the program build on.
// Written from the callers in this repository; plain behaviour only.
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>Stand-in: describes one property change and the change that caused it.</summary>
	public class PropChangeInfo
	{
		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		public PropChangeInfo(object source, Enum propId, PropChangeInfo trigger)
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		public object Source { get { return this.source; } }
		public Enum PropId { get { return this.propId; } }
		public PropChangeInfo Trigger { get { return this.trigger; } }

		/// <summary>Returns the first change in the trigger chain (this one included) with the given id.</summary>
		public PropChangeInfo FindPropId(object propId)
		{
			for (PropChangeInfo p = this; p != null; p = p.trigger)
				if (object.Equals(p.propId, propId))
					return p;
			return null;
		}

		/// <summary>Returns the first change in the chain raised by the given source; with null, the innermost change.</summary>
		public PropChangeInfo FindTrigger(object source)
		{
			PropChangeInfo last = this;
			for (PropChangeInfo p = this; p != null; p = p.trigger)
			{
				if (source != null && p.source == source)
					return p;
				last = p;
			}
			return source == null ? last : null;
		}
	}

	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);
	public delegate void SubObjectDisposedEventHandler(SubObjectBase sender);

	/// <summary>Stand-in: an object that tells its listeners when one of its properties changes.</summary>
	[Serializable]
	public abstract class SubObjectBase : DisposableObject
	{
		/// <summary>The ids that the base classes report their own property changes with.</summary>
		public enum NotifyId { Key, Tag }

		[NonSerialized] private SubObjectPropChangeEventHandler propChanged;
		[NonSerialized] private SubObjectDisposedEventHandler disposedHandler;
		private object tag;

		protected SubObjectBase() { }

		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.propChanged += value; this.OnListenerAdded(); }
			remove { this.propChanged -= value; }
		}

		public event SubObjectDisposedEventHandler SubObjectDisposed
		{
			add { this.disposedHandler += value; }
			remove { this.disposedHandler -= value; }
		}

		protected virtual void OnListenerAdded() { }

		[Browsable(false), DefaultValue(null)]
		public object Tag { get { return this.tag; } set { this.tag = value; } }

		protected virtual bool ShouldSerializeTag() { return this.tag != null; }

		/// <summary>Writes the tag (when it can be serialized) under the name.</summary>
		protected void SerializeTag(System.Runtime.Serialization.SerializationInfo info, string name)
		{
			if (this.tag != null && this.tag.GetType().IsSerializable)
				info.AddValue(name, this.tag);
		}

		protected void SerializeTag(System.Runtime.Serialization.SerializationInfo info) { this.SerializeTag(info, "Tag"); }

		protected void DeserializeTag(System.Runtime.Serialization.SerializationInfo info, string name)
		{
			foreach (System.Runtime.Serialization.SerializationEntry e in info)
				if (e.Name == name)
				{
					this.tag = e.Value;
					return;
				}
		}

		protected void DeserializeTag(System.Runtime.Serialization.SerializationEntry entry) { this.tag = entry.Value; }
		public virtual void ResetTag() { this.tag = null; }

		[Browsable(false)]
		public bool HasListeners { get { return this.propChanged != null; } }


		/// <summary>Disposes the object (see DisposableObject), then tells the SubObjectDisposed listeners.</summary>
		public override void Dispose()
		{
			if (this.Disposed)
				return;
			base.Dispose();
			SubObjectDisposedEventHandler h = this.disposedHandler;
			if (h != null)
				h(this);
			this.propChanged = null;
			this.disposedHandler = null;
		}

		/// <summary>Tells the listeners that the property changed.</summary>
		protected virtual void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler h = this.propChanged;
			if (h != null)
				h(new PropChangeInfo(this, propId, trigger));
		}

		/// <summary>Hands a change of a sub object on to the listeners as it is (its source stays the sub object).</summary>
		internal void PassOnPropChange(PropChangeInfo propChange)
		{
			SubObjectPropChangeEventHandler h = this.propChanged;
			if (h != null)
				h(propChange);
		}

		/// <summary>Called when a sub object that this object listens to changes.</summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange) { }

		[NonSerialized] private SubObjectPropChangeEventHandler ownHandler;

		/// <summary>The handler that this object hooks into the SubObjectPropChanged event of the objects it owns.</summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.ownHandler == null)
					this.ownHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				return this.ownHandler;
			}
		}

		public virtual bool ShouldSerialize() { return true; }
		public virtual void Reset() { }

		protected virtual void OnObjectPropChanged(PropChangeInfo propChange) { }
	}

	/// <summary>Stand-in: an item that a keyed collection can find by key.</summary>
	public interface IKeyedSubObject
	{
		string Key { get; set; }
		void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection);
		void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection);
	}

	/// <summary>Stand-in: a sub object with a key, held by a keyed collection.</summary>
	[Serializable]
	public abstract class KeyedSubObjectBase : SubObjectBase, IKeyedSubObject
	{
		private string key;
		[NonSerialized] private string keyLowercaseInterned;
		[NonSerialized] private KeyedSubObjectsCollectionBase primaryCollection;

		/// <summary>The key in lower case, interned, so keys can be compared by reference.</summary>
		public string KeyLowercaseInterned
		{
			get
			{
				if (this.keyLowercaseInterned == null && this.key != null)
					this.keyLowercaseInterned = string.Intern(this.key.ToLowerInvariant());
				return this.keyLowercaseInterned;
			}
		}

		protected KeyedSubObjectBase() { }
		protected KeyedSubObjectBase(string key) { this.key = key; }

		public virtual string Key
		{
			get { return this.key; }
			set
			{
				if (this.key == value)
					return;
				if (this.primaryCollection != null)
					this.primaryCollection.ValidateKey(value, this);
				this.key = value;
				this.keyLowercaseInterned = null;
				this.NotifyPropChange(NotifyId.Key);
			}
		}

		public virtual bool ShouldSerializeKey() { return this.key != null && this.key.Length > 0; }
		public virtual void ResetKey() { this.Key = null; }

		[Browsable(false)]
		public KeyedSubObjectsCollectionBase PrimaryCollection { get { return this.primaryCollection; } }

		[Browsable(false)]
		public virtual int Index
		{
			get { return this.primaryCollection == null ? -1 : this.primaryCollection.IndexOf(this); }
		}

		void IKeyedSubObject.OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection) { this.OnAddedToCollection(primaryCollection); }
		void IKeyedSubObject.OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection) { this.OnRemovedFromCollection(primaryCollection); }

		protected virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			if (this.primaryCollection == null)
				this.primaryCollection = primaryCollection;
		}

		protected virtual void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
		{
			if (this.primaryCollection == primaryCollection)
				this.primaryCollection = null;
		}

		public override string ToString() { return this.key ?? base.ToString(); }
	}

	/// <summary>Stand-in: a collection of sub objects kept in an ArrayList.</summary>
	[Serializable]
	public abstract class SubObjectsCollectionBase : SubObjectBase, ICollection
	{
		private ArrayList list;

		protected SubObjectsCollectionBase() { }

		protected virtual int InitialCapacity { get { return 10; } }

		protected internal virtual ArrayList List
		{
			get
			{
				if (this.list == null)
					this.list = new ArrayList(Math.Max(this.InitialCapacity, 0));
				return this.list;
			}
		}

		public virtual int Count { get { return this.list == null ? 0 : this.list.Count; } }

		public abstract bool IsReadOnly { get; }

		public virtual object GetItem(int index) { return this.List[index]; }

		/// <summary>True when the collection is not to be serialized.</summary>
		protected virtual bool PreventSerialization { get { return false; } }

		/// <summary>A new array, as long as the collection, for All to fill.</summary>
		protected virtual object[] CreateArray() { return new object[this.Count]; }

		public virtual object[] All
		{
			get
			{
				object[] array = this.CreateArray();
				this.List.CopyTo(0, array, 0, Math.Min(array.Length, this.List.Count));
				return array;
			}
			set
			{
				this.InternalClear();
				if (value != null)
					foreach (object o in value)
						this.InternalAdd(o);
			}
		}

		public virtual int IndexOf(object obj) { return this.list == null ? -1 : this.list.IndexOf(obj); }
		public virtual bool Contains(object obj) { return this.IndexOf(obj) >= 0; }

		protected virtual int InternalAdd(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			return this.List.Add(obj);
		}

		protected virtual void InternalInsert(int index, object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.List.Insert(index, obj);
		}

		protected virtual void InternalRemove(object obj) { if (this.list != null) this.list.Remove(obj); }
		protected virtual void InternalRemove(int index) { this.List.RemoveAt(index); }
		protected virtual void InternalClear() { if (this.list != null) this.list.Clear(); }

		public virtual void CopyTo(Array array, int index) { this.List.CopyTo(array, index); }
		public virtual bool IsSynchronized { get { return false; } }
		public virtual object SyncRoot { get { return this; } }

		public virtual IEnumerator GetEnumerator() { return this.List.GetEnumerator(); }

		protected override void OnDispose()
		{
			if (this.list != null)
				this.list.Clear();
			base.OnDispose();
		}
	}

	/// <summary>Stand-in: a collection of keyed sub objects; items are found by index or key.</summary>
	[Serializable]
	public abstract class KeyedSubObjectsCollectionBase : Infragistics.Win.DisposableObjectCollectionBase
	{
		protected KeyedSubObjectsCollectionBase() { }

		public virtual bool AllowEmptyKeys { get { return true; } }
		public virtual bool AllowDuplicateKeys { get { return false; } }

		protected virtual IKeyedSubObject GetItem(string key)
		{
			int index = this.IndexOf(key);
			if (index < 0)
				throw new ArgumentException("Key not found: " + key, "key");
			return (IKeyedSubObject)base.GetItem(index);
		}

		public virtual bool Exists(string key) { return this.IndexOf(key) >= 0; }

		public virtual int IndexOf(string key)
		{
			if (key == null)
				return -1;
			for (int i = 0; i < this.Count; i++)
			{
				IKeyedSubObject o = this.List[i] as IKeyedSubObject;
				if (o != null && o.Key != null && string.Equals(o.Key, key, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		public virtual int IndexOf(IKeyedSubObject obj) { return base.IndexOf(obj); }

		/// <summary>Refuses an empty or repeated key where the collection does not allow it.</summary>
		public virtual void ValidateKey(string key, IKeyedSubObject item)
		{
			if (key == null || key.Length == 0)
			{
				if (!this.AllowEmptyKeys)
					throw new ArgumentException("The key may not be empty.", "key");
				return;
			}
			if (!this.AllowDuplicateKeys)
			{
				int index = this.IndexOf(key);
				if (index >= 0 && this.List[index] != item)
					throw new ArgumentException("The key is already in the collection: " + key, "key");
			}
		}

		protected override int InternalAdd(object obj)
		{
			IKeyedSubObject keyed = obj as IKeyedSubObject;
			if (keyed != null)
				this.ValidateKey(keyed.Key, keyed);
			int index = base.InternalAdd(obj);
			if (keyed != null)
				keyed.OnAddedToCollection(this);
			return index;
		}

		protected override void InternalInsert(int index, object obj)
		{
			IKeyedSubObject keyed = obj as IKeyedSubObject;
			if (keyed != null)
				this.ValidateKey(keyed.Key, keyed);
			base.InternalInsert(index, obj);
			if (keyed != null)
				keyed.OnAddedToCollection(this);
		}

		protected override void InternalRemove(object obj)
		{
			base.InternalRemove(obj);
			IKeyedSubObject keyed = obj as IKeyedSubObject;
			if (keyed != null)
				keyed.OnRemovedFromCollection(this);
		}

		protected override void InternalRemove(int index)
		{
			this.InternalRemove(this.List[index]);
		}

		protected override void InternalClear()
		{
			object[] items = this.List.ToArray();
			base.InternalClear();
			foreach (object o in items)
			{
				IKeyedSubObject keyed = o as IKeyedSubObject;
				if (keyed != null)
					keyed.OnRemovedFromCollection(this);
			}
		}
	}

	/// <summary>Stand-in: an item that a selection manager can select, drag and tab to.</summary>
	public interface ISelectableItem
	{
		bool IsSelected { get; }
		bool IsSelectable { get; }
		bool IsDraggable { get; }
		bool IsTabStop { get; }
	}
}
