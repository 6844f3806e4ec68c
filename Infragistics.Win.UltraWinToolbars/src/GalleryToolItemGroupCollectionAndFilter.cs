/*
 * Keeps a keyed list of gallery item groups for one PopupGalleryTool, and defines a filter that
 * names some of those groups by key. Every public change to the list goes through InternalAdd,
 * InternalRemove or InternalClear, which bump a version counter, attach or detach the group's
 * change handler, hook or unhook its sub-objects and raise a Groups notification. Deserialized
 * groups wait in a pending list until Initialize supplies the owner and moves them into the base
 * collection. FindGroup walks the groups in either direction and falls back to the gallery's
 * default group when the list is empty. When a filter is selected, it marks its groups as filtered
 * in, and each change to its key list recomputes that flag for every gallery group.
 */
namespace Infragistics.Win.UltraWinToolbars {

	/// <summary>
	/// Keyed, serializable list of groups whose keys may not repeat or be empty, edited in the
	/// designer through the nested UI type editor.
	/// </summary>
	[ 
	System.ComponentModel.EditorAttribute(typeof(GalleryToolItemGroupCollection.GalleryToolItemGroupCollectionUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
	System.ComponentModel.ListBindableAttribute(false), 
	System.Serializable 
	]
	public class GalleryToolItemGroupCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase, System.Runtime.Serialization.ISerializable, System.Collections.IList
	{
		/// <summary>
		/// Owner set by the public constructor or by Initialize. It is unset after deserialization
		/// until Initialize runs, and ToolbarsManager and the empty-list branch of FindGroup
		/// dereference it.
		/// </summary>
		private PopupGalleryTool owningGallery;
		/// <summary>
		/// Groups read by the deserialization constructor, held here until Initialize adds them to
		/// the base collection.
		/// </summary>
		private System.Collections.ArrayList deserializedGroups;
		/// <summary>
		/// Starts at 5 and is raised to a serialized Count when that is larger, so the base
		/// collection is sized for the stored groups: Count 12 gives 12, and Count 3 keeps 5.
		/// </summary>
		private int initialCapacity = 5;
		/// <summary>
		/// Incremented on every add, insert, remove and clear and on any group property change; two
		/// readings of Version that differ mean one of these happened in between.
		/// </summary>
		private int version = 0;

		public GalleryToolItemGroupCollection(PopupGalleryTool owner) {
			this.owningGallery = owner;
		}

		/// <summary>
		/// Entries whose value is a group are collected in the order read, and other entries are
		/// matched by name. No owner is set here, so Initialize must run before the collection is
		/// used.
		/// </summary>
		protected GalleryToolItemGroupCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			foreach (System.Runtime.Serialization.SerializationEntry entry in info) {
				if (entry.Value is GalleryToolItemGroup) {
					// A group that deserializes to null is skipped rather than added.
					GalleryToolItemGroup group = (GalleryToolItemGroup)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroup), null);
					if (group != null)
						this.DeserializedGroups.Add(group);
				}
				else {
					switch (entry.Name) {
						case "Count":
							int count = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity);
							this.initialCapacity = System.Math.Max(this.initialCapacity, count);
							if (count > 0)
								this.deserializedGroups = new System.Collections.ArrayList(count);
							break;
						case "Tag":
							this.DeserializeTag(entry);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Writes Count, then each group under its index as the name ("0", "1", ...), then Tag. The
		/// reader picks out groups by value type, not by these names.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Count", this.Count);
			for (int i = 0; i < this.Count; i++)
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, i.ToString(), this[i]);
			this.SerializeTag(info);
		}

		public override bool AllowDuplicateKeys {    get {  return false; }}

		public override bool AllowEmptyKeys {    get {  return false; }}

		protected override int InitialCapacity {    get {  return this.initialCapacity; }}

		public override bool IsReadOnly {    get {  return false; }}

		/// <summary>
		/// Disposes every group through InternalClear(true) before the base cleanup, and raises no
		/// Groups notification while doing so.
		/// </summary>
		protected override void OnDispose() {
			this.InternalClear(true);
			base.OnDispose();
		}

		/// <summary>
		/// A property change inside any group counts as a collection change: the version is bumped
		/// and the change is passed on as a Groups change wrapping the original.
		/// </summary>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange) {
			this.version++;
			this.NotifyPropChange(PropertyIds.Groups, propChange);
			base.OnSubObjectPropChanged(propChange);
		}

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never) ]
		protected override bool PreventSerialization {    get {  return this.Count == 0; }}

		/// <summary>
		/// Appends at the current Count and returns that position; with 3 groups already present it
		/// returns 3.
		/// </summary>
		public int Add(GalleryToolItemGroup group) {
			int index = this.Count;
			this.InternalAdd(index, group);
			return index;
		}

		public GalleryToolItemGroup Add(string key) {
			GalleryToolItemGroup group = new GalleryToolItemGroup(key);
			this.Add(group);
			return group;
		}

		/// <summary>
		/// Adds in array order, one at a time; if one Add throws, the groups before it stay added.
		/// </summary>
		public void AddRange(GalleryToolItemGroup[] groups) {
			foreach (GalleryToolItemGroup group in groups)
				this.Add(group);
		}

		/// <summary>
		/// Unlike disposal, clearing unhooks the groups but does not dispose them.
		/// </summary>
		public void Clear() {
			this.InternalClear(false);
		}

		public void Insert(int index, GalleryToolItemGroup group) {
			this.InternalAdd(index, group);
		}

		public GalleryToolItemGroup Insert(int index, string key) {
			GalleryToolItemGroup group = new GalleryToolItemGroup(key);
			this.Insert(index, group);
			return group;
		}

		public void Remove(GalleryToolItemGroup group) {
			this.InternalRemove(group);
		}

		/// <summary>
		/// A null slot at the index is ignored.
		/// </summary>
		public void RemoveAt(int index) {
			GalleryToolItemGroup group = this[index];
			if (group != null)
				this.InternalRemove(group);
		}

		/// <summary>
		/// Clears Tag first, then removes all groups with a notification.
		/// </summary>
		public void Reset() {
			this.ResetTag();
			this.Clear();
		}

    /// <summary>
    /// True when a Tag is set or at least one group exists.
    /// </summary>
    public bool ShouldSerialize() { return this.ShouldSerializeTag() || this.Count > 0; }

		/// <summary>
		/// Each group is cloned and added through Add, so the clones get the new collection's
		/// handler and hookup.
		/// </summary>
		internal GalleryToolItemGroupCollection Clone(PopupGalleryTool newOwner) {
			GalleryToolItemGroupCollection clone = new GalleryToolItemGroupCollection(newOwner);
			foreach (GalleryToolItemGroup group in this)
				clone.Add(group.Clone());
			return clone;
		}

		internal GalleryToolItemGroup FindFirstGroup(bool mustBeFilteredIn, bool mustHaveItems) {
			return this.FindGroup(0, 1, mustBeFilteredIn, mustHaveItems);
		}

		/// <summary>
		/// Steps from startIndex by increment, so 1 searches forward and -1 searches backward, and
		/// returns the first group that passes the requested checks. The default-group fallback
		/// ignores mustBeFilteredIn and is used only when startIndex is 0.
		/// </summary>
		internal GalleryToolItemGroup FindGroup(int startIndex, int increment, bool mustBeFilteredIn, bool mustHaveItems) {
			if (increment == 0)
				throw new System.ArgumentException("The search will never terminate with a zero increment", "increment");

			if (this.Count == 0) {
				GalleryToolItemGroup defaultGroup = this.GalleryTool.DefaultGroup;
				if (defaultGroup == null)
					return null;
				if (mustHaveItems && defaultGroup.Items.Count == 0)
					return null;
				if (startIndex != 0)
					return null;
				return defaultGroup;
			}

			// The bounds test in the loop condition makes an out-of-range start return null
			// instead of throwing: startIndex 5 with 3 groups never enters the loop.
			for (int i = startIndex; 0 <= i && i < this.Count; i += increment) {
				GalleryToolItemGroup group = this[i];
				if (mustBeFilteredIn && !group.IsFilteredIn)
					continue;
				if (mustHaveItems && group.Items.Count == 0)
					continue;
				return group;
			}

			return null;
		}

		/// <summary>
		/// On an empty list the start is Count - 1 = -1, which is not 0, so the default group is
		/// never returned here.
		/// </summary>
		internal GalleryToolItemGroup FindLastGroup(bool mustBeFilteredIn, bool mustHaveItems) {
			return this.FindGroup(this.Count - 1, -1, mustBeFilteredIn, mustHaveItems);
		}

		internal void HookupAllSubObjects() {
			foreach (GalleryToolItemGroup group in this)
				group.HookupAllSubObjects();
		}

		/// <summary>
		/// Groups are added through the base class, so they are not verified, hooked up or
		/// announced one by one here, but their change handler is attached. The pending list is
		/// kept after the groups are added.
		/// </summary>
		internal void Initialize(PopupGalleryTool galleryTool) {
			this.owningGallery = galleryTool;
			foreach (GalleryToolItemGroup group in this.DeserializedGroups) {
				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				// Groups join the base collection in the order their entries were read.
				base.InternalAdd(group);
			}
		}

		/// <summary>
		/// The verify checks run first, so a disposed group or one already owned throws before the
		/// version or handlers change. The Groups notification is raised only after the group is
		/// inserted and hooked up.
		/// </summary>
		internal void InternalAdd(int index, GalleryToolItemGroup group) {
			group.VerifyNotDisposed();
			group.VerifyNotOwned();
			this.version++;
			group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert(index, group);
			group.HookupAllSubObjects();
			this.NotifyPropChange(PropertyIds.Groups);
		}

		/// <summary>
		/// Detaches this collection's handler from every group. When disposing, the groups are
		/// disposed and no notification is raised; otherwise they are only unhooked.
		/// </summary>
		internal void InternalClear(bool isDisposing) {
			this.version++;
			foreach (GalleryToolItemGroup group in this) {
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				if (isDisposing)
					group.Dispose();
				else
					group.UnhookAllSubObjects();
			}
			base.InternalClear();
			if (!isDisposing)
				this.NotifyPropChange(PropertyIds.Groups);
		}

		/// <summary>
		/// A null group is ignored. The group leaves the base collection before its handler is
		/// detached and its sub-objects are unhooked.
		/// </summary>
		internal void InternalRemove(GalleryToolItemGroup group) {
			if (group == null)
				return;
			this.version++;
			base.InternalRemove(group);
			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			group.UnhookAllSubObjects();
			this.NotifyPropChange(PropertyIds.Groups);
		}

		/// <summary>
		/// Passes the appearances collection to each group in turn.
		/// </summary>
		internal void SyncAppearances(Infragistics.Win.AppearancesCollection appearances) {
			foreach (GalleryToolItemGroup group in this)
				group.SyncAppearances(appearances);
		}

		public GalleryToolItemGroup this[ int index ] {    get {  return (GalleryToolItemGroup)this.GetItem(index); }}

		public GalleryToolItemGroup this[ string key ] {    get {  return (GalleryToolItemGroup)this.GetItem(key); }}

		[ System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden) ]
		[ System.ComponentModel.BrowsableAttribute(false) ]
		public UltraToolbarsManager ToolbarsManager {    get {  return this.owningGallery.ToolbarsManager; }}

		internal PopupGalleryTool GalleryTool {    get {  return this.owningGallery; }}

		internal int Version {    get {  return this.version; }}

		/// <summary>
		/// Created on first use at InitialCapacity when the Count entry did not create it.
		/// </summary>
		private System.Collections.ArrayList DeserializedGroups {
			get {
				if (this.deserializedGroups == null)
					this.deserializedGroups = new System.Collections.ArrayList(this.InitialCapacity);
				return this.deserializedGroups;
			}
		}

		/// <summary>
		/// Null and non-group values are rejected with separate exception types before the typed
		/// Add runs.
		/// </summary>
		int System.Collections.IList.Add(object value) {
			if (value == null)
				throw new System.ArgumentNullException("value", "Can't add a null value to a Groups collection");
			GalleryToolItemGroup group = value as GalleryToolItemGroup;
			if (group == null)
				throw new System.ArgumentException(string.Format("Can't add a '{0}' object to a Groups collection", value.GetType().Name));
			return this.Add(group);
		}

		void System.Collections.IList.Insert(int index, object value) {
			if (value == null)
				throw new System.ArgumentNullException("value", "Can't insert a null value into a Groups collection");
			GalleryToolItemGroup group = value as GalleryToolItemGroup;
			if (group == null)
				throw new System.ArgumentException(string.Format("Can't insert a '{0}' object to a Groups collection", value.GetType().Name));
			this.Insert(index, group);
		}

		bool System.Collections.IList.IsFixedSize {    get {  return false; }}

		void System.Collections.IList.Remove(object value) {
			if (value == null)
				throw new System.ArgumentNullException("value", "Can't remove a null value from a Groups collection");
			GalleryToolItemGroup group = value as GalleryToolItemGroup;
			if (group == null)
				throw new System.ArgumentException(string.Format("Can't remove a '{0}' object from a Groups collection", value.GetType().Name));
			this.Remove(group);
		}

		/// <summary>
		/// Slots cannot be replaced through IList; use Remove followed by Insert instead.
		/// </summary>
		object System.Collections.IList.this[ int index ] {    get {  return this[index]; }
		set { throw new System.NotSupportedException("Set not supported in Groups collection"); }}

		bool System.Collections.IList.Contains(object c) {  return base.Contains(c); }

		internal sealed class GalleryToolItemGroupCollectionUITypeEditor : PopupGalleryTool.GalleryToolCollectionEditor
		{
			public GalleryToolItemGroupCollectionUITypeEditor(System.Type type) : base (type) {}

			/// <summary>
			/// Editing is turned off for an MdiWindowListTool, and for any tool (direct or reached
			/// through a CustomizeToolSurrogate) whose InheritedResolved is true.
			/// </summary>
			public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
				if (context.Instance is MdiWindowListTool)
					return System.Drawing.Design.UITypeEditorEditStyle.None;

				ToolBase tool = context.Instance as ToolBase;
				if (tool == null) {
					CustomizeToolSurrogate surrogate = context.Instance as CustomizeToolSurrogate;
					if (surrogate != null)
						tool = surrogate.Tool;
				}

				if (tool != null && tool.InheritedResolved)
					return System.Drawing.Design.UITypeEditorEditStyle.None;

				return base.GetEditStyle(context);
			}

			/// <summary>
			/// Only types that a GalleryToolItemGroup can be assigned to are accepted. When the
			/// edited object is a PopupGalleryTool, a dialog asks which items the new group should
			/// start with.
			/// </summary>
			protected override object CreateInstance(System.Type itemType) {
				if (itemType == null || !itemType.IsAssignableFrom(typeof(GalleryToolItemGroup)))
					throw new System.ArgumentException("Cannot create instance of the specified type", "itemType");

				PopupGalleryTool galleryTool = this.Context.Instance as PopupGalleryTool;
				if (galleryTool != null) {
					AddGalleryGroupDialog dialog = new AddGalleryGroupDialog();
					dialog.ShowDialog();

					// Takes the first free key: with Group1 and Group2 present the result is
					// Group3, and if only Group2 exists the gap gives Group1.
					string baseKey = "Group";
					string key;
					int number = 1;
					do {
						key = baseKey + number;
						number++;
					} while (galleryTool.Groups.Exists(key));

					// The generated key also serves as the group's text.
					GalleryToolItemGroup newGroup = new GalleryToolItemGroup(key, key);

					// Any option other than these two cases leaves the new group without items.
					switch (dialog.Option) {
						case AddGalleryGroupDialog.AddGroupOption.AllUnassignedItems:
							// An item counts as assigned when any existing group holds its key.
							// With items A, B and C and Group1 holding A, the new group gets B and
							// C.
							foreach (GalleryToolItem item in galleryTool.Items) {
								bool isAssigned = false;
								foreach (GalleryToolItemGroup group in galleryTool.Groups) {
									if (group.Items.Exists(item.Key)) {
										isAssigned = true;
										break;
									}
								}
								if (!isAssigned)
									newGroup.Items.Add(item.Key);
							}
							break;
						case AddGalleryGroupDialog.AddGroupOption.AllItems:
							foreach (GalleryToolItem item in galleryTool.Items)
								newGroup.Items.Add(item.Key);
							break;
					}

					return newGroup;
				}

				// Outside a PopupGalleryTool, the base editor creates the instance.
				return base.CreateInstance(itemType);
			}
		}
	}



	[ 
	System.ComponentModel.TypeConverterAttribute(typeof(GalleryToolItemGroupFilter.GalleryToolItemGroupFilterConverter)), 
	System.Serializable 
	]
	public partial class GalleryToolItemGroupFilter : Infragistics.Shared.KeyedSubObjectBase, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback
	{
		/// <summary>
		/// Default accessible strings; the ShouldSerialize methods compare against these, so only
		/// non-null values are written.
		/// </summary>
		private const string defaultAccessibleName = null;
		private const string defaultAccessibleDescription = null;
		internal const int DropDownArrowWidth = 10;

		/// <summary>
		/// Created lazily by the Groups getter. Several methods test this field instead of the
		/// property so they do not create an empty collection.
		/// </summary>
		private GalleryToolItemGroupKeysCollection groups = null;
		/// <summary>
		/// Changed only by SetIsSelectedInternal, and copied in InitializeFrom.
		/// </summary>
		private bool isSelected;
		private string text;
		private string accessibleName = defaultAccessibleName;
		private string accessibleDescription = defaultAccessibleDescription;
		/// <summary>
		/// Last known position in the parent collection; -1 until Index computes it.
		/// </summary>
		private int cachedIndex = -1;

		internal GalleryToolItemGroupFilter () {}


    /// <summary>
    /// The text defaults to the key.
    /// </summary>
    public GalleryToolItemGroupFilter (string key) : this ( key, key ) {}

    public GalleryToolItemGroupFilter (string key, string text) : base(key) {
			this.text = text;
		}

    public GalleryToolItemGroupFilter (string key, string[] groupKeys) : this ( key, key, groupKeys ) {}

    /// <summary>
    /// groupKeys must not be null, because Length is read on it. An empty array leaves the key
    /// collection uncreated, so ShouldSerializeGroups stays false.
    /// </summary>
    public GalleryToolItemGroupFilter (string key, string text, string[] groupKeys) : this ( key, text ) {
			if (groupKeys.Length != 0)
				this.Groups.AddRange(groupKeys);
		}

		/// <summary>
		/// Matches entries by name and ignores unknown names. The key collection read here is wired
		/// to this filter only in OnDeserialization.
		/// </summary>
		protected GalleryToolItemGroupFilter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			foreach (System.Runtime.Serialization.SerializationEntry entry in info) {
				switch (entry.Name) {
					case "AccessibleDescription":
						this.accessibleDescription = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "AccessibleName":
						this.accessibleName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "Groups":
						this.groups = (GalleryToolItemGroupKeysCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupKeysCollection), null);
						break;
					case "Key":
						this.Key = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "Tag":
						this.DeserializeTag(entry);
						break;
					case "Text":
						this.text = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), null);
						break;
				}
			}
		}

		/// <summary>
		/// Forwards to the protected virtual overload so derived filters can write extra entries.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// Runs after the object graph is deserialized: the key collection gets this filter as
		/// owner and its handler before the virtual hook runs.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender) {
			if (this.groups != null) {
				this.groups.Initialize(this);
				this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
			this.OnDeserialization(sender);
		}

		/// <summary>
		/// The handler is detached before disposal, and the field is cleared so a later Groups
		/// access creates a fresh collection.
		/// </summary>
		protected override void OnDispose() {
			if (this.groups != null) {
				this.groups.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.groups.Dispose();
				this.groups = null;
			}
			base.OnDispose();
		}

		/// <summary>
		/// Leaving the primary collection empties the key list; this creates the collection if it
		/// did not exist yet.
		/// </summary>
		protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase collection) {
			base.OnRemovedFromCollection(collection);
			if (this.PrimaryCollection == collection)
				this.Groups.Clear();
		}

		/// <summary>
		/// Only changes from this filter's own key collection are handled. For a selected filter in
		/// a gallery, each gallery group's flag becomes membership in the list: with keys {A},
		/// adding B leaves A and B filtered in and every other group filtered out.
		/// </summary>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange) {
			if (this.groups == propChange.Source) {
				if (propChange.PropId.Equals(PropertyIds.Groups) && this.isSelected && this.GalleryTool != null) {
					foreach (GalleryToolItemGroup group in this.GalleryTool.Groups)
						group.SetIsFilteredInInternal(this.Groups.Contains((Infragistics.Shared.IKeyedSubObject)group));
				}
				this.NotifyPropChange(PropertyIds.Groups, propChange);
			}
		}

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never) ]
		public override bool ShouldSerializeKey() {  return false; }

		/// <summary>
		/// Text "Fruit" with key "f" gives "Fruit - [f]", key alone gives "[f]", text alone gives
		/// "Fruit ", and with neither the result is a single space.
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			bool hasText = false;
			if (this.text != null && this.text.Length > 0) {
				builder.Append(this.text);
				hasText = true;
			}

			string key = this.Key;
			if (key != null && key.Length > 0) {
				if (hasText)
					builder.Append(" - [");
				else
					builder.Append("[");
				builder.Append(this.Key);
				builder.Append("]");
			}
			else {
				builder.Append(" ");
			}

			return builder.ToString();
		}

		/// <summary>
		/// Writes only values that differ from their defaults, under the names the deserialization
		/// constructor reads.
		/// </summary>
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			if (this.ShouldSerializeAccessibleDescription())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);
			if (this.ShouldSerializeAccessibleName())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AccessibleName", this.accessibleName);
			if (this.ShouldSerializeGroups())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Groups", this.groups);
			if (base.ShouldSerializeKey())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Key", this.Key);
			if (this.ShouldSerializeTag())
				this.SerializeTag(info);
			if (this.ShouldSerializeText())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Text", this.text);
		}

		/// <summary>
		/// Hook for derived filters, called at the end of the deserialization callback.
		/// </summary>
		protected virtual void OnDeserialization(object sender) {}

		internal void HookupAllSubObjects() {
			if (this.groups != null)
				this.groups.HookupAllSubObjects();
		}

    /// <summary>
    /// Sets each listed group's flag to the new state. Groups outside the list are not touched
    /// here.
    /// </summary>
    internal void SetIsSelectedInternal(bool value) {
			this.isSelected = value;
			if (this.groups != null) {
				foreach (GalleryToolItemGroup group in this.Groups)
					group.SetIsFilteredInInternal(value);
			}
		}

		internal void UnhookAllSubObjects() {
			if (this.groups != null)
				this.groups.UnhookAllSubObjects();
		}

		/// <summary>
		/// Throws when the filter already belongs to a filter collection.
		/// </summary>
		internal void VerifyNotOwned() {
			if (this.ParentCollection != null)
				throw new System.InvalidOperationException("This group filter is already owned by another collection.");
		}

		/// <summary>
		/// Builds a filter with the same key and text, and InitializeFrom copies the rest.
		/// </summary>
		protected internal virtual GalleryToolItemGroupFilter Clone() {
			GalleryToolItemGroupFilter clone = new GalleryToolItemGroupFilter(this.Key, this.text);
			clone.InitializeFrom(this);
			return clone;
		}

		/// <summary>
		/// The key collection is cloned for this filter and its handler reattached. The selection
		/// flag is copied without touching any group's filtered-in flag.
		/// </summary>
		protected virtual void InitializeFrom(GalleryToolItemGroupFilter filter) {
			this.accessibleDescription = filter.accessibleDescription;
			this.accessibleName = filter.accessibleName;
			if (filter.groups != null) {
				this.groups = filter.groups.Clone(this);
				this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
			this.isSelected = filter.isSelected;
		}

		[ Infragistics.Shared.LocalizedCategoryAttribute("LC_Accessibility") ]
		[ Infragistics.Shared.LocalizedDescriptionAttribute("LD_GalleryToolItemGroupFilter_P_AccessibleDescription") ]
		public string AccessibleDescription {    get {  return this.accessibleDescription; }
		set {
				if (this.accessibleDescription != value) {
					this.accessibleDescription = value;
					this.NotifyPropChange(PropertyIds.AccessibleName);
				}
			}}

		protected bool ShouldSerializeAccessibleDescription() {  return this.AccessibleDescription != defaultAccessibleDescription; }

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced) ]
		public void ResetAccessibleDescription() {
			// Goes through the setter, so a change notification fires when the value was not
			// already null.
			this.AccessibleDescription = defaultAccessibleDescription;
		}

		[ Infragistics.Shared.LocalizedCategoryAttribute("LC_Accessibility") ]
		[ Infragistics.Shared.LocalizedDescriptionAttribute("LD_GalleryToolItemGroupFilter_P_AccessibleName") ]
		public string AccessibleName {    get {  return this.accessibleName; }
		set {
				if (this.accessibleName != value) {
					this.accessibleName = value;
					this.NotifyPropChange(PropertyIds.AccessibleName);
				}
			}}

		protected bool ShouldSerializeAccessibleName() {  return this.AccessibleName != defaultAccessibleName; }

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced) ]
		public void ResetAccessibleName() {
			this.AccessibleName = defaultAccessibleName;
		}

		[ System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden) ]
		[ Infragistics.Shared.LocalizedCategoryAttribute("LC_Behavior") ]
		[ Infragistics.Shared.LocalizedDescriptionAttribute("LD_GalleryToolItemGroupFilter_P_Groups") ]
		public GalleryToolItemGroupKeysCollection Groups {
			// Creates the collection on first access and subscribes to its changes, so key edits
			// reach OnSubObjectPropChanged.
			get {
				if (this.groups == null) {
					this.groups = new GalleryToolItemGroupKeysCollection(this);
					this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.groups;
			}
		}

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never) ]
		protected bool ShouldSerializeGroups() {  return this.groups != null && this.groups.ShouldSerialize(); }

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced) ]
		public void ResetGroups() {
			// Does nothing when the key collection was never created.
			if (this.groups != null)
				this.groups.Reset();
		}

		/// <summary>
		/// The cached position is reused while it is in range and still holds this filter;
		/// otherwise IndexOf rescans. If the filter was cached at 2 and an earlier filter is
		/// removed, slot 2 holds another filter, so the rescan returns 1. Returns -1 when the
		/// filter has no parent.
		/// </summary>
		public int Index {
			get {
				GalleryToolItemGroupFilterCollection collection = this.ParentCollection;
				if (collection == null)
					return -1;

				if (this.cachedIndex < 0 || this.cachedIndex >= collection.Count || this != collection[this.cachedIndex])
					this.cachedIndex = collection.IndexOf(this);

				return this.cachedIndex;
			}
		}

		[ System.ComponentModel.BrowsableAttribute(false) ]
		public bool IsSelected {    get {  return this.isSelected; }}

		[ System.ComponentModel.BrowsableAttribute(false) ]
		public GalleryToolItemGroupFilterCollection ParentCollection {    get {  return this.PrimaryCollection as GalleryToolItemGroupFilterCollection; }}

		[ Infragistics.Shared.LocalizedCategoryAttribute("LC_Data") ]
		[ System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden) ]
		[ Infragistics.Shared.LocalizedDescriptionAttribute("LD_GalleryToolItemGroupFilter_P_Text") ]
		public string Text {    get {  return this.text; }
		set {
				// The notification fires only for an actual change.
				if (this.text != value) {
					this.text = value;
					this.NotifyPropChange(PropertyIds.Text);
				}
			}}

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never) ]
		protected bool ShouldSerializeText() {  return this.text != null; }

		[ System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced) ]
		public void ResetText() {
			this.Text = null;
		}

		/// <summary>
		/// Null when the filter is not in a filter collection.
		/// </summary>
		internal PopupGalleryTool GalleryTool {
			get {
				if (this.ParentCollection == null)
					return null;
				return this.ParentCollection.GalleryTool;
			}
		}

		public class GalleryToolItemGroupFilterConverter : System.ComponentModel.ExpandableObjectConverter
		{
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Describes the (key, text, groupKeys) constructor with this filter's values. A
			/// missing key collection becomes an empty array, which that constructor treats as no
			/// keys. The false flag marks the description as incomplete, so the designer may still
			/// serialize remaining properties.
			/// </summary>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
					System.Reflection.ConstructorInfo constructor = typeof(GalleryToolItemGroupFilter).GetConstructor(
						new System.Type[] { typeof(string), typeof(string), typeof(string[]) });

					GalleryToolItemGroupFilter filter = (GalleryToolItemGroupFilter)value;

					string[] groupKeys;
					if (filter.groups == null)
						groupKeys = new string[0];
					else
						groupKeys = filter.groups.GetKeys();

					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
						constructor,
						new object[] { filter.Key, filter.text, groupKeys },
						false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			public GalleryToolItemGroupFilterConverter() {}
		}
	}
}
