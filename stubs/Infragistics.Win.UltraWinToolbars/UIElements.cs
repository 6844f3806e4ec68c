// Stand-in: the UI elements of the toolbars component that its partial source creates but does not
// hold. Each is a plain element over the core's UIElement that keeps what it is given; the core
// stand-in draws its children, background and text.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>The root element of a dock area.</summary>
	public partial class UltraToolbarsDockAreaUIElement
	{
		internal UltraToolbarsDockAreaUIElement(UltraToolbarsDockArea dockArea) : base(dockArea)
		{
			this.ultraToolbarsDockArea = dockArea;
		}
	}

	/// <summary>The root element of the application menu's drop-down control.</summary>
	public partial class ApplicationMenuControlUIElement
	{
		internal ApplicationMenuControlUIElement(ApplicationMenuControl control) : base(control)
		{
			this.fileMenu = control.ApplicationMenu;
		}
	}

	/// <summary>The root element of the control that shows a mini toolbar.</summary>
	public partial class MiniToolbarControlElement
	{
		internal MiniToolbarControlElement(Control control, MiniToolbar miniToolbar) : base(control)
		{
			this.miniToolbar = miniToolbar;
		}
	}

	/// <summary>Stand-in: the element of a popup menu control.</summary>
	public partial class PopupMenuControlUIElement : ControlUIElementBase
	{
		public PopupMenuControlUIElement(PopupControlBase popupControl) : base(popupControl) { }
	}

	/// <summary>Stand-in: the element of one item of a popup menu.</summary>
	public partial class PopupMenuItemUIElement : UIElement
	{
		private MenuItemBase menuItem;
		internal PopupMenuItemUIElement(UIElement parent, MenuItemBase menuItem) : base(parent) { this.menuItem = menuItem; }
		internal MenuItemBase MenuItem { get { return this.menuItem; } }
	}

	/// <summary>Stand-in: the element holding a popup menu's items.</summary>
	public partial class MenuItemAreaUIElement : UIElement
	{
		public MenuItemAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the side bar of the application menu.</summary>
	public partial class ApplicationMenuSideBarUIElement : UIElement
	{
		public ApplicationMenuSideBarUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the header of the application menu.</summary>
	public partial class ApplicationMenuHeaderUIElement : UIElement
	{
		public ApplicationMenuHeaderUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the main area of the application menu.</summary>
	public partial class ApplicationMenuMainAreaUIElement : UIElement
	{
		private object menu;
		public ApplicationMenuMainAreaUIElement(UIElement parent, object menu) : base(parent) { this.menu = menu; }
	}

	/// <summary>Stand-in: the left area of the application menu.</summary>
	public partial class ApplicationMenuLeftAreaUIElement : UIElement
	{
		private object owner;
		public ApplicationMenuLeftAreaUIElement(UIElement parent, object owner) : base(parent) { this.owner = owner; }
	}

	/// <summary>Stand-in: the right area of the application menu.</summary>
	public partial class ApplicationMenuRightAreaUIElement : UIElement
	{
		private object owner;
		public ApplicationMenuRightAreaUIElement(UIElement parent, object owner) : base(parent) { this.owner = owner; }
	}

	/// <summary>Stand-in: the element of a ribbon group.</summary>
	public partial class RibbonGroupUIElement : UIElement
	{
		private RibbonGroup group;
		public RibbonGroupUIElement(UIElement parent, RibbonGroup group) : base(parent) { this.group = group; }
		public RibbonGroup Group { get { return this.group; } }
	}

	/// <summary>Stand-in: the button of a collapsed ribbon group.</summary>
	public partial class RibbonGroupButtonUIElement : UIElement
	{
		private RibbonGroup group;
		public RibbonGroupButtonUIElement(UIElement parent, RibbonGroup group) : base(parent) { this.group = group; }
		public RibbonGroup Group { get { return this.group; } }
	}

	/// <summary>Stand-in: the dialog box launcher of a ribbon group.</summary>
	public partial class RibbonGroupDialogBoxLauncherUIElement : UIElement
	{
		public RibbonGroupDialogBoxLauncherUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the caption area of the ribbon.</summary>
	public partial class RibbonCaptionAreaUIElement : UIElement
	{
		public RibbonCaptionAreaUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a caption button of the ribbon.</summary>
	public partial class RibbonCaptionButtonUIElement : UIElement
	{
		public RibbonCaptionButtonUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the page of a ribbon tab.</summary>
	public partial class RibbonTabPageUIElement : UIElement
	{
		public RibbonTabPageUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the tab area of the ribbon.</summary>
	public partial class RibbonTabAreaUIElement : UIElement
	{
		private Ribbon ribbon;
		public RibbonTabAreaUIElement(UIElement parent, Ribbon ribbon) : base(parent) { this.ribbon = ribbon; }
	}

	/// <summary>Stand-in: the tab item area of the ribbon.</summary>
	public partial class RibbonTabItemAreaUIElement : Infragistics.Win.UltraWinTabs.TabGroupUIElement
	{
		private Ribbon ribbon;
		public RibbonTabItemAreaUIElement(UIElement parent, Ribbon ribbon) : base(parent, ribbon == null ? null : ribbon.TabManager) { this.ribbon = ribbon; }
	}

	/// <summary>Stand-in: the caption of a contextual tab group.</summary>
	public partial class ContextualTabGroupCaptionUIElement : UIElement
	{
		public ContextualTabGroupCaptionUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: a menu item of a gallery drop-down.</summary>
	public partial class PopupGalleryMenuItemUIElement : UIElement
	{
		public PopupGalleryMenuItemUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the filter bar of a gallery drop-down.</summary>
	public partial class PopupGalleryFilterBarUIElement : UIElement
	{
		public PopupGalleryFilterBarUIElement(UIElement parent) : base(parent) { }
	}

	/// <summary>Stand-in: the in-ribbon preview of a gallery.</summary>
	public partial class GalleryPreviewUIElement : UIElement
	{
		private PopupGalleryTool tool;
		public GalleryPreviewUIElement(UIElement parent, PopupGalleryTool tool) : base(parent) { this.tool = tool; }
	}

	/// <summary>Stand-in: a resize edge of a dock area.</summary>
	public partial class UltraToolbarsDockAreaResizeUIElement : UIElement
	{
		private UltraToolbarsDockArea dockArea;
		private int hitTestCode;
		public UltraToolbarsDockAreaResizeUIElement(UIElement parent, UltraToolbarsDockArea dockArea, int hitTestCode) : base(parent)
		{
			this.dockArea = dockArea; this.hitTestCode = hitTestCode;
		}
	}
}

namespace Infragistics.Win.Pager
{
	/// <summary>Stand-in: the content area of a pager.</summary>
	public partial class PagerContentAreaUIElement : UIElement
	{
		public PagerContentAreaUIElement(UIElement parent) : base(parent) { }
	}
}
