// Stand-in for the absent Infragistics.Win core: the base classes of the components and controls
// (UltraComponentBase, UltraStylableComponent, UltraComponentControlManagerBase, UltraControlBase),
// written from the callers in this repository. Property changes are reported through the
// PropertyChanged event; a control paints its element tree plainly and routes mouse input to it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>Stand-in: carries the change that a component reports.</summary>
	public class PropertyChangedEventArgs : EventArgs
	{
		private PropChangeInfo changeInfo;

		public PropertyChangedEventArgs(PropChangeInfo changeInfo) { this.changeInfo = changeInfo; }

		public PropChangeInfo ChangeInfo { get { return this.changeInfo; } }
	}

	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

	/// <summary>Stand-in: a component or control that gives out an image list.</summary>
	public interface IImageListProvider
	{
		ImageList ImageList { get; }
	}

	/// <summary>Stand-in: what the core asks of a control.</summary>
	public interface IUltraControl
	{
		ControlUIElementBase ControlUIElement { get; }
		bool IsFlatMode { get; }
	}

	/// <summary>Stand-in: a component that reports property changes of itself and its sub objects.</summary>
	public abstract class UltraComponentBase : Component
	{
		private SubObjectPropChangeEventHandler subObjectHandler;
		private static readonly object EventPropertyChanged = new object();

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.Events.AddHandler(EventPropertyChanged, value); }
			remove { this.Events.RemoveHandler(EventPropertyChanged, value); }
		}

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectHandler == null)
					this.subObjectHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				return this.subObjectHandler;
			}
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange) { }

		protected virtual void NotifyPropChange(Enum propId) { this.NotifyPropChange(propId, null); }

		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler h = (PropertyChangedEventHandler)this.Events[EventPropertyChanged];
			if (h != null)
				h(this, e);
		}

		protected new EventHandlerList Events { get { return base.Events; } }

		public bool IsDisposed { get; private set; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && !this.IsDisposed)
			{
				this.IsDisposed = true;
				this.OnDispose();
			}
			base.Dispose(disposing);
		}

		protected virtual void OnDispose() { }
	}

	/// <summary>Stand-in: a component that takes part in application styling (no style is ever loaded).</summary>
	public abstract class UltraStylableComponent : UltraComponentBase
	{
		private ComponentRole componentRole;
		private string styleSetName;
		private bool useAppStyling = true;

		protected virtual ComponentRole CreateComponentRole() { return null; }

		[Browsable(false)]
		public ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();
				return this.componentRole;
			}
		}

		public string StyleSetName { get { return this.styleSetName; } set { this.styleSetName = value; this.OnApplicationStyleChanged(); } }
		public bool UseAppStyling { get { return this.useAppStyling; } set { this.useAppStyling = value; this.OnApplicationStyleChanged(); } }
		public string StyleLibraryName { get; set; }

		protected internal virtual void OnApplicationStyleChanged() { }

		protected bool IsInDesignMode { get { return this.DesignMode; } }
	}

	/// <summary>Stand-in: a component that manages controls on a form (the toolbars manager's base).</summary>
	public abstract class UltraComponentControlManagerBase : UltraStylableComponent
	{
		private Control containingControl;
		private DefaultableBoolean useFlatMode;
		private DefaultableBoolean useOsThemes;

		/// <summary>The control whose thread the component's work is marshalled to.</summary>
		protected virtual Control GetMarshallingControl() { return this.containingControl; }

		public Control MarshallingControl { get { return this.GetMarshallingControl(); } }

		public virtual Control ContainingControl
		{
			get { return this.containingControl; }
			set { this.containingControl = value; }
		}

		public DefaultableBoolean UseFlatMode { get { return this.useFlatMode; } set { this.useFlatMode = value; } }
		public DefaultableBoolean UseOsThemes { get { return this.useOsThemes; } set { this.useOsThemes = value; } }
		public bool IsFlatMode { get { return this.useFlatMode == DefaultableBoolean.True; } }
		public bool SupportThemes { get { return false; } }

		public virtual void BeginUpdate() { this.UpdateCount++; }
		public void EndUpdate() { this.EndUpdate(true); }

		/// <summary>Ends an update; when the last one ends, the controls are redrawn if asked.</summary>
		public virtual void EndUpdate(bool invalidate)
		{
			if (this.UpdateCount > 0)
				this.UpdateCount--;
			if (this.UpdateCount == 0 && invalidate)
				this.InvalidateControls();
		}

		private bool visible = true;

		/// <summary>Whether the managed controls are shown.</summary>
		public virtual bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;
				this.visible = value;
				this.ChangeControlsVisibleState();
			}
		}

		private bool enabled = true;

		public virtual bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (this.enabled == value)
					return;
				this.enabled = value;
				this.ChangeControlsEnabledState();
			}
		}

		/// <summary>Brings the managed controls' enabled state in line with the component's; none here.</summary>
		protected virtual void ChangeControlsEnabledState() { }
		protected virtual void ChangeControlsVisibleState() { }
		protected virtual void DirtyChildElements() { this.InvalidateControls(); }
		protected virtual void InvalidateControls() { }
		protected virtual void OnMouseEnterElement(UIElementEventArgs e) { }
		protected virtual void OnMouseLeaveElement(UIElementEventArgs e) { }
		protected int UpdateCount { get; private set; }
		public bool IsUpdating { get { return this.UpdateCount > 0; } }
	}

	/// <summary>Stand-in: the base of the controls. It paints its element tree and hands mouse input to it.</summary>
	public abstract class UltraControlBase : Control, IUltraControl
	{
		private ComponentRole componentRole;
		private string styleSetName;
		private bool useAppStyling = true;
		private DefaultableBoolean useFlatMode;
		private DefaultableBoolean useOsThemes;
		private SubObjectPropChangeEventHandler subObjectHandler;
		private AppearancesCollection appearances;
		private static readonly object EventPropertyChanged = new object();

		protected UltraControlBase()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>The root element; controls that draw through elements return theirs.</summary>
		protected virtual ControlUIElementBase ControlUIElement { get { return null; } }

		ControlUIElementBase IUltraControl.ControlUIElement { get { return this.ControlUIElement; } }

		public ControlUIElementBase UIElement { get { return this.ControlUIElement; } }

		public IUIElementDrawFilter DrawFilter { get; set; }
		public object CreationFilter { get; set; }

		public AppearancesCollection Appearances
		{
			get
			{
				if (this.appearances == null)
					this.appearances = new AppearancesCollection(this);
				return this.appearances;
			}
		}

		public bool HasAppearances { get { return this.appearances != null && this.appearances.Count > 0; } }

		protected virtual ComponentRole CreateComponentRole() { return null; }

		[Browsable(false)]
		public ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();
				return this.componentRole;
			}
		}

		public string StyleSetName { get { return this.styleSetName; } set { this.styleSetName = value; this.OnApplicationStyleChanged(); } }
		public bool UseAppStyling { get { return this.useAppStyling; } set { this.useAppStyling = value; this.OnApplicationStyleChanged(); } }
		public string StyleLibraryName { get; set; }

		protected internal virtual void OnApplicationStyleChanged() { this.Invalidate(); }

		public DefaultableBoolean UseFlatMode { get { return this.useFlatMode; } set { this.useFlatMode = value; this.Invalidate(); } }
		public DefaultableBoolean UseOsThemes { get { return this.useOsThemes; } set { this.useOsThemes = value; this.Invalidate(); } }
		public bool IsFlatMode { get { return this.useFlatMode == DefaultableBoolean.True; } }
		/// <summary>Whether the control draws with the system theme; kept, but drawing is always plain.</summary>
		public bool SupportThemes { get; set; }

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.Events.AddHandler(EventPropertyChanged, value); }
			remove { this.Events.RemoveHandler(EventPropertyChanged, value); }
		}

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectHandler == null)
					this.subObjectHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				return this.subObjectHandler;
			}
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange) { this.Invalidate(); }

		protected virtual void NotifyPropChange(Enum propId) { this.NotifyPropChange(propId, null); }

		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler h = (PropertyChangedEventHandler)this.Events[EventPropertyChanged];
			if (h != null)
				h(this, e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.Draw(e.Graphics, e.ClipRectangle, false, AlphaBlendMode.Standard);
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
			{
				element.Rect = this.ClientRectangle;
				element.DirtyChildElements(false);
			}
			base.OnResize(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessMouseDown(this, e);
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessMouseUp(this, e);
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessMouseMove(this, e);
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessMouseLeave(this, e);
			base.OnMouseLeave(e);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessMouseHover(this, e);
			base.OnMouseHover(e);
		}

		protected override void OnClick(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessClick(this, e);
			base.OnClick(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			ControlUIElementBase element = this.ControlUIElement;
			if (element != null)
				element.ProcessDoubleClick(this, e);
			base.OnDoubleClick(e);
		}

		protected override AccessibleObject CreateAccessibilityInstance() { return new UltraControlAccessibleObject(this); }

		/// <summary>Stand-in: the accessible object of a control.</summary>
		public class UltraControlAccessibleObject : ControlAccessibleObject
		{
			public UltraControlAccessibleObject(Control owner) : base(owner) { }

			/// <summary>The accessible object of the child control that holds the focus, if any.</summary>
			protected AccessibleObject GetFocusedChildControl()
			{
				foreach (Control child in this.Owner.Controls)
					if (child.ContainsFocus)
						return child.AccessibilityObject;
				return null;
			}

			/// <summary>The accessible object of the visible child control under the screen point, if any.</summary>
			protected AccessibleObject GetChildControlAccessibleObject(int x, int y)
			{
				foreach (Control child in this.Owner.Controls)
					if (child.Visible && child.RectangleToScreen(child.ClientRectangle).Contains(x, y))
						return child.AccessibilityObject;
				return null;
			}
		}
	}
}
