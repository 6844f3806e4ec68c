// Stand-in: the part of the toolbars component's ToolBase that its partial source uses but does not
// hold: the constructors, the shared and instance properties, the serialization and comparison
// interfaces, the key tip members and the size records. Written from the callers in the toolbars source and TalraBex.GUI.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	[Serializable]
	partial class ToolBase : ISerializable
	{
		private SharedProps sharedProps;
		private InstanceProps instanceProps;
		private ToolsCollectionBase parentCollection;
		private LargeRibbonButtonTextInfoCache largeRibbonButtonTextInfo;
		private string customizedCaption;
		private ToolDisplayStyle customizedDisplayStyle;
		private System.Drawing.Image customizedImage;

		/// <summary>Creates a tool with the key (and caption) given.</summary>
		protected ToolBase(string key) : base(key)
		{
		}

		/// <summary>Restores a tool from a stream written by GetObjectData.</summary>
		protected ToolBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key":
						// the key as it was saved, without the rename checks of the Key setter
						base.Key = (string)entry.Value;
						break;
					case "SharedProps":
						this.sharedProps = (SharedProps)entry.Value;
						break;
				}
			}
			if (this.sharedProps != null)
				this.sharedProps.InternalSetRootTool(this);
		}

		/// <summary>Makes the tool share the given shared properties (an instance joined to its root tool).</summary>
		internal void InternalSetSharedProps(SharedProps sharedProps)
		{
			if (this.sharedProps == sharedProps)
				return;
			if (this.sharedProps != null)
				this.sharedProps.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.sharedProps = sharedProps;
			if (this.sharedProps != null)
				this.sharedProps.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		/// <summary>Writes the tool's key and shared properties.</summary>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("SharedProps", this.sharedProps);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>The properties of this instance of the tool.</summary>
		public InstanceProps InstanceProps
		{
			get
			{
				if (this.instanceProps == null)
					this.instanceProps = new InstanceProps(this);
				return this.instanceProps;
			}
		}

		internal void InternalSetParentCollection(ToolsCollectionBase parentCollection)
		{
			this.parentCollection = parentCollection;
		}

		internal LargeRibbonButtonTextInfoCache LargeRibbonButtonTextInfo
		{
			get { return this.largeRibbonButtonTextInfo; }
			set { this.largeRibbonButtonTextInfo = value; }
		}

		/// <summary>Fires ToolClick for this tool, through its manager when it has one.</summary>
		internal void OnToolClick()
		{
			ToolClickEventArgs e = new ToolClickEventArgs(this, null);
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null)
				manager.FireEvent(ToolbarEventIds.ToolClick, e);
			else
				this.OnToolClick(e);
		}

		int IComparable.CompareTo(object obj)
		{
			ToolBase other = obj as ToolBase;
			if (other == null)
				return 1;
			return string.Compare(this.Key, other.Key, StringComparison.CurrentCulture);
		}

		bool IKeyTipProvider.Activate() { this.OnToolClick(); return true; }
		bool IKeyTipProvider.Equals(IKeyTipProvider provider) { return object.ReferenceEquals(this, provider); }
		IKeyTipContainer IKeyTipProvider.GetContainer() { return this.ParentCollection == null ? null : this.ParentCollection.Owner as IKeyTipContainer; }
		ContentAlignment IKeyTipProvider.Alignment { get { return ContentAlignment.BottomCenter; } }
		string IKeyTipProvider.AutoGeneratePrefix { get { return string.Empty; } }
		string IKeyTipProvider.Caption { get { return this.sharedProps == null ? null : this.sharedProps.Caption; } }
		bool IKeyTipProvider.DeactivateParentContainersOnActivate { get { return true; } }
		bool IKeyTipProvider.IsEnabled { get { return this.sharedProps == null || this.sharedProps.Enabled; } }
		bool IKeyTipProvider.IsVisible { get { return this.sharedProps == null || this.sharedProps.Visible; } }
		string IKeyTipProvider.KeyTipValue { get { return this.KeyTip; } }
		Point IKeyTipProvider.Location { get { return Point.Empty; } }
		char IKeyTipProvider.Mnemonic { get { return '\0'; } }

		/// <summary>The extra shared properties that a tool class keeps in the given slot of its SharedProps.</summary>
		internal object GetExtraSharedProps(int extraSharedPropsIndex)
		{
			return this.SharedProps.GetExtraSharedProps(extraSharedPropsIndex, this.ExtraSharedPropsCount);
		}

		internal void SetExtraSharedProps(object extraSharedProps, int extraSharedPropsIndex)
		{
			this.SharedProps.SetExtraSharedProps(extraSharedProps, extraSharedPropsIndex, this.ExtraSharedPropsCount);
		}

		protected internal virtual ToolSizeInfo GetLargerToolSizeInfo(ToolSizeInfo toolSizeInfo) { return null; }
		protected internal virtual ToolSizeInfo GetSmallerToolSizeInfo(ToolSizeInfo toolSizeInfo) { return null; }

		/// <summary>Stand-in: the size a tool takes in a ribbon group.</summary>
		protected internal class ToolSizeInfo
		{
		}

		/// <summary>Stand-in: a ribbon tool size.</summary>
		protected internal class RibbonToolSizeInfo : ToolSizeInfo
		{
			internal static readonly RibbonToolSizeInfo Large = new RibbonToolSizeInfo(RibbonToolSize.Large);
			private RibbonToolSize size;
			internal RibbonToolSizeInfo(RibbonToolSize size) { this.size = size; }
			internal RibbonToolSize Size { get { return this.size; } }
			public override bool Equals(object obj)
			{
				RibbonToolSizeInfo other = obj as RibbonToolSizeInfo;
				return other != null && other.GetType() == this.GetType() && other.size == this.size;
			}
			public override int GetHashCode() { return (int)this.size; }
		}

		/// <summary>Stand-in: the measured caption of a large ribbon button.</summary>
		internal class LargeRibbonButtonTextInfoCache
		{
			private Size totalTextSize;
			internal LargeRibbonButtonTextInfoCache(ToolBase tool, Graphics graphics, Font font, Size arrowSize)
			{
				string caption = tool.SharedProps == null ? null : tool.SharedProps.Caption;
				SizeF size = graphics.MeasureString(caption ?? string.Empty, font);
				this.totalTextSize = new Size((int)Math.Ceiling(size.Width) + arrowSize.Width, (int)Math.Ceiling(size.Height));
			}
			internal Size TotalTextSize { get { return this.totalTextSize; } }
		}
	}

	/// <summary>Stand-in: the properties of one instance of a tool.</summary>
	[Serializable]
	public partial class InstanceProps : SubObjectBase
	{
		private ToolBase tool;
		private int width;
		private DefaultableBoolean visible = DefaultableBoolean.Default;

		internal InstanceProps(ToolBase tool) { this.tool = tool; }

		public int Width { get { return this.width; } set { this.width = value; } }
		public DefaultableBoolean Visible { get { return this.visible; } set { this.visible = value; } }
	}
}
