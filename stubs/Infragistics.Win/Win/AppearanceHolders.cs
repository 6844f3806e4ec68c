// Stand-in for the absent Infragistics.Win core: FontData, AppearanceHolder and AppearancesCollection,
// as the callers in this repository use them. Plain values only.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Stand-in: the ids that FontData reports its changes with.</summary>
	public enum FontDataPropIds { Name, SizeInPoints, Bold, Italic, Underline, Strikeout }

	/// <summary>Stand-in: the font settings of an appearance; unset parts come from the base font.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FontData : SubObjectBase
	{
		private string name;
		private float sizeInPoints;
		private DefaultableBoolean bold, italic, underline, strikeout;

		public string Name { get { return this.name; } set { this.name = value; this.NotifyPropChange(FontDataPropIds.Name); } }
		public float SizeInPoints { get { return this.sizeInPoints; } set { this.sizeInPoints = value; this.NotifyPropChange(FontDataPropIds.SizeInPoints); } }
		public DefaultableBoolean Bold { get { return this.bold; } set { this.bold = value; this.NotifyPropChange(FontDataPropIds.Bold); } }
		public DefaultableBoolean Italic { get { return this.italic; } set { this.italic = value; this.NotifyPropChange(FontDataPropIds.Italic); } }
		public DefaultableBoolean Underline { get { return this.underline; } set { this.underline = value; this.NotifyPropChange(FontDataPropIds.Underline); } }
		public DefaultableBoolean Strikeout { get { return this.strikeout; } set { this.strikeout = value; this.NotifyPropChange(FontDataPropIds.Strikeout); } }

		public string UnderlineAsString
		{
			get { return this.underline.ToString(); }
			set { this.Underline = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
		}

		public override bool ShouldSerialize()
		{
			return this.name != null || this.sizeInPoints > 0 || this.bold != DefaultableBoolean.Default || this.italic != DefaultableBoolean.Default
				|| this.underline != DefaultableBoolean.Default || this.strikeout != DefaultableBoolean.Default;
		}

		public override void Reset()
		{
			this.name = null;
			this.sizeInPoints = 0;
			this.bold = this.italic = this.underline = this.strikeout = DefaultableBoolean.Default;
			this.NotifyPropChange(FontDataPropIds.Name);
		}

		/// <summary>Takes each setting that this object lacks from source.</summary>
		public void MergeFrom(FontData source)
		{
			if (source == null)
				return;
			if (this.name == null) this.name = source.name;
			if (this.sizeInPoints <= 0) this.sizeInPoints = source.sizeInPoints;
			if (this.bold == DefaultableBoolean.Default) this.bold = source.bold;
			if (this.italic == DefaultableBoolean.Default) this.italic = source.italic;
			if (this.underline == DefaultableBoolean.Default) this.underline = source.underline;
			if (this.strikeout == DefaultableBoolean.Default) this.strikeout = source.strikeout;
		}

		/// <summary>A new font: the base font changed by the settings made here; null when nothing is set.</summary>
		public Font CreateFont(Font baseFont)
		{
			if (!this.ShouldSerialize())
				return null;
			if (baseFont == null)
				baseFont = System.Windows.Forms.Control.DefaultFont;
			FontStyle style = baseFont.Style;
			style = Apply(style, FontStyle.Bold, this.bold);
			style = Apply(style, FontStyle.Italic, this.italic);
			style = Apply(style, FontStyle.Underline, this.underline);
			style = Apply(style, FontStyle.Strikeout, this.strikeout);
			return new Font(this.name ?? baseFont.Name, this.sizeInPoints > 0 ? this.sizeInPoints : baseFont.SizeInPoints, style, GraphicsUnit.Point);
		}

		private static FontStyle Apply(FontStyle style, FontStyle flag, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True) return style | flag;
			if (value == DefaultableBoolean.False) return style & ~flag;
			return style;
		}
	}

	/// <summary>Stand-in: holds an appearance for an owner, creating it on first use, and forwards its changes.</summary>
	[Serializable]
	public class AppearanceHolder : SubObjectBase
	{
		private AppearanceBase appearance;
		private AppearancesCollection collection;

		public enum HolderPropIds { Appearance }

		public AppearanceHolder() { }

		/// <summary>The collection that keyed appearances are taken from.</summary>
		public AppearancesCollection Collection { get { return this.collection; } set { this.collection = value; } }

		public bool HasAppearance { get { return this.appearance != null; } }

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.Hook(new Appearance());
				return this.appearance;
			}
			set
			{
				if (value == this.appearance)
					return;
				this.Unhook();
				if (value != null)
					this.Hook(value);
				this.NotifyPropChange(HolderPropIds.Appearance);
			}
		}

		/// <summary>The appearance held, when there is one: this holder keeps no parent appearance.</summary>
		public AppearanceBase RootAppearance { get { return this.appearance; } }

		private void Hook(AppearanceBase a)
		{
			this.appearance = a;
			a.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		private void Unhook()
		{
			if (this.appearance != null)
				this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.appearance = null;
		}

		/// <summary>A change of the held appearance reaches the holder's listeners as the appearance's own change, so
		/// that they can tell by its source (RootAppearance) which of their holders it came from.</summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.PassOnPropChange(propChange);
		}

		public override bool ShouldSerialize() { return this.appearance != null && this.appearance.ShouldSerialize(); }

		public override void Reset()
		{
			if (this.appearance != null)
			{
				this.Unhook();
				this.NotifyPropChange(HolderPropIds.Appearance);
			}
		}

		public AppearanceHolder Clone()
		{
			AppearanceHolder h = new AppearanceHolder();
			h.collection = this.collection;
			if (this.appearance != null)
				h.Hook(this.appearance.Clone());
			return h;
		}

		protected override void OnDispose()
		{
			this.Unhook();
			base.OnDispose();
		}
	}

	/// <summary>Stand-in: a control's named appearances.</summary>
	[Serializable]
	public class AppearancesCollection : KeyedSubObjectsCollectionBase
	{
		private object owner;

		public AppearancesCollection(object owner) { this.owner = owner; }

		/// <summary>Attaches the collection to its owner again (after it was deserialized).</summary>
		public void Initialize(object owner) { this.owner = owner; }

		public object Owner { get { return this.owner; } }

		public override bool IsReadOnly { get { return false; } }
		public override bool AllowEmptyKeys { get { return true; } }

		public AppearanceBase this[int index] { get { return (AppearanceBase)this.GetItem(index); } }
		public AppearanceBase this[string key] { get { return (AppearanceBase)this.GetItem(key); } }

		public Appearance Add(string key)
		{
			Appearance a = new Appearance(key);
			this.Add(a);
			return a;
		}

		public int Add(AppearanceBase appearance) { return this.InternalAdd(appearance); }
		public void Remove(AppearanceBase appearance) { this.InternalRemove(appearance); }
		public void Remove(int index) { this.InternalRemove(index); }
		public void Clear() { this.InternalClear(); }
	}
}
