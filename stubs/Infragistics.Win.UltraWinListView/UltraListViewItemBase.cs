// Stand-in for the base classes of the list view's items and sub-items and for the sub-item itself
// (UltraListViewValueBase, UltraListViewItemBase, UltraListViewSubItem of Infragistics.Win.UltraWinListView), which
// the partial source's UltraListViewItem derives from and uses but does not hold. A value object keeps its value
// and tag; a sub-item holds its item's value for one sub-item column.
using System;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	[Serializable]
	public abstract class UltraListViewValueBase : KeyedSubObjectBase
	{
		internal object itemValue;
		internal object tagValue;

		protected UltraListViewValueBase() { }

		protected UltraListViewValueBase(string key) : base(key) { }

		protected UltraListViewValueBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "Value")
					this.itemValue = entry.Value;
				else if (entry.Name == "Tag")
					this.tagValue = entry.Value;
			}
		}

		/// <summary>
		/// The list view this object belongs to, or null.
		/// </summary>
		public abstract UltraListView Control { get; }

		public object Value
		{
			get { return this.itemValue; }
			set
			{
				if (!object.Equals(value, this.itemValue))
				{
					this.itemValue = value;
					this.NotifyPropChange(PropertyIds.Value);
				}
			}
		}

		public new object Tag
		{
			get { return this.tagValue; }
			set { this.tagValue = value; }
		}

		/// <summary>
		/// The value as text.
		/// </summary>
		public virtual string Text
		{
			get { return this.itemValue == null ? string.Empty : this.itemValue.ToString(); }
		}

		public override bool ShouldSerialize()
		{
			return this.itemValue != null || this.tagValue != null;
		}

		public override void Reset()
		{
			this.Reset(true);
		}

		/// <summary>
		/// Clears the value and tag, telling listeners of the value's change only when notify is true.
		/// </summary>
		internal void Reset(bool notify)
		{
			bool hadValue = this.itemValue != null;
			this.itemValue = null;
			this.tagValue = null;
			if (notify && hadValue)
				this.NotifyPropChange(PropertyIds.Value);
		}

		protected void InitializeFrom(UltraListViewValueBase source)
		{
			this.itemValue = source.itemValue;
			this.tagValue = source.tagValue;
		}

		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.itemValue != null)
				info.AddValue("Value", this.itemValue);
			if (this.tagValue != null && this.tagValue.GetType().IsSerializable)
				info.AddValue("Tag", this.tagValue);
		}

		protected virtual void OnDeserialization(object sender) { }
	}

	[Serializable]
	public abstract class UltraListViewItemBase : UltraListViewValueBase
	{
		protected UltraListViewItemBase() { }

		protected UltraListViewItemBase(string key) : base(key) { }

		protected UltraListViewItemBase(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected internal abstract bool IsSubItem { get; }

		protected internal abstract EmbeddableEditorOwnerBase EditorOwner { get; }
	}

	/// <summary>
	/// The value of an item in one sub-item column.
	/// </summary>
	[Serializable]
	public class UltraListViewSubItem : UltraListViewItemBase
	{
		private UltraListViewItem item;
		private UltraListViewSubItemColumn column;

		public UltraListViewSubItem() { }

		public UltraListViewItem Item { get { return this.item; } }

		public UltraListViewSubItemColumn Column { get { return this.column; } }

		public override UltraListView Control
		{
			get { return this.item == null ? null : this.item.Control; }
		}

		protected internal override bool IsSubItem { get { return true; } }

		protected internal override EmbeddableEditorOwnerBase EditorOwner
		{
			get { return this.column == null ? null : this.column.EditorOwner; }
		}

		internal void Initialize(UltraListViewItem item, UltraListViewSubItemColumn column)
		{
			this.item = item;
			this.column = column;
		}

		internal void InitializeFromInternal(UltraListViewSubItem source)
		{
			this.InitializeFrom(source);
		}
	}
}
