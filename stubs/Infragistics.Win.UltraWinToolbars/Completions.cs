// Stand-in for members of the toolbars component's classes that the partial source calls but does not hold
// (tools, tool collections, ribbon tabs and groups, menu items, gallery keys): written from the callers, each
// doing the plain work its callers expect.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ToolBase
	{
		private string accessibleValue;

		/// <summary>Whether the tool sits (directly or in a menu) within the given toolbar, menu, group or tab.</summary>
		internal bool IsWithinOwner(object owner)
		{
			if (owner == null)
				return false;
			for (object o = this.Owner; o != null; )
			{
				if (o == owner)
					return true;
				ToolBase tool = o as ToolBase;
				RibbonGroup group = o as RibbonGroup;
				if (tool != null)
					o = tool.Owner;
				else if (group != null)
					o = group.Tab;
				else
					o = null;
			}
			return false;
		}

		/// <summary>The ribbon element of this tool.</summary>
		internal UIElement GetRibbonToolUIElement(UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			return this.GetRibbonToolUIElement(this, parentElement, previousElement, drawAsActive, drawAsPressed);
		}

		/// <summary>The button type and state that a ribbon button's appearance is resolved for.</summary>
		internal class ResolveAppearanceRibbonButtonInfo
		{
			private UIElementButtonType buttonType;
			private UIElementButtonState buttonState;

			internal ResolveAppearanceRibbonButtonInfo(UIElementButtonType buttonType, UIElementButtonState buttonState)
			{
				this.buttonType = buttonType;
				this.buttonState = buttonState;
			}

			internal UIElementButtonType ButtonType { get { return this.buttonType; } }
			internal UIElementButtonState ButtonState { get { return this.buttonState; } }
		}
	}

	partial class ToolsCollectionBase
	{
		/// <summary>What a tool created by MDI merging carries in its Tag: the child form's tool it stands for.</summary>
		internal class MergeToolData
		{
			private ToolBase childTool;

			internal MergeToolData(ToolBase childTool) { this.childTool = childTool; }

			internal ToolBase ChildTool { get { return this.childTool; } }
		}
	}

	partial class ToolsCollection
	{
		/// <summary>The visible tools of the collection that show key tips.</summary>
		internal IKeyTipProvider[] GetKeyTipProviders()
		{
			ArrayList providers = new ArrayList();
			foreach (ToolBase tool in this)
			{
				IKeyTipProvider provider = tool as IKeyTipProvider;
				if (provider != null && tool.VisibleResolved)
					providers.Add(provider);
			}
			return (IKeyTipProvider[])providers.ToArray(typeof(IKeyTipProvider));
		}

		internal new bool ShouldSerializeTag() { return base.ShouldSerializeTag(); }
	}

	partial class RibbonTab
	{
		/// <summary>The group after the given one (the first when null); only visible groups when asked.</summary>
		internal RibbonGroup GetNextRibbonGroup(RibbonGroup group, bool visibleOnly)
		{
			int start = group == null ? 0 : this.Groups.IndexOf(group) + 1;
			for (int i = start; i < this.Groups.Count; i++)
			{
				RibbonGroup g = this.Groups[i];
				if (!visibleOnly || g.Visible)
					return g;
			}
			return null;
		}

		/// <summary>The group before the given one (the last when null); only visible groups when asked.</summary>
		internal RibbonGroup GetPreviousRibbonGroup(RibbonGroup group, bool visibleOnly)
		{
			int start = group == null ? this.Groups.Count - 1 : this.Groups.IndexOf(group) - 1;
			for (int i = start; i >= 0; i--)
			{
				RibbonGroup g = this.Groups[i];
				if (!visibleOnly || g.Visible)
					return g;
			}
			return null;
		}
	}

	partial class PopupRibbonGroupTool
	{
		/// <summary>Attaches the tool to the ribbon group it drops down.</summary>
		internal void Initialize(RibbonGroup group)
		{
			this.Group = group;
		}
	}

	partial class SpecialCommandMenuItemBase
	{
		/// <summary>For items that keep whether they start a group themselves.</summary>
		protected SpecialCommandMenuItemBase() : this(false) { }
	}

	partial class ButtonGroupLayoutItem
	{
		/// <summary>Whether every item of the group is a button tool.</summary>
		internal bool HasOnlyButtons
		{
			get
			{
				foreach (object item in this.Items)
				{
					RibbonToolLayoutItem toolItem = item as RibbonToolLayoutItem;
					if (toolItem == null || !(toolItem.Tool is ButtonTool))
						return false;
				}
				return true;
			}
		}
	}

	partial class RibbonTabCollection
	{
		/// <summary>Adds a tab (as merging does, without the add checks of the public methods).</summary>
		internal int InternalAdd(RibbonTab tab, bool notify)
		{
			int index = this.InternalAdd(tab);
			if (notify)
				this.NotifyPropChange(PropertyIds.Tabs);
			return index;
		}
	}

	partial class ContextualTabGroupCollection
	{
		internal int InternalAdd(ContextualTabGroup group, bool notify)
		{
			int index = this.InternalAdd(group);
			if (notify)
				this.NotifyPropChange(PropertyIds.ContextualTabGroups);
			return index;
		}
	}

	partial class ContextualTabsCollection
	{
		internal int InternalAdd(RibbonTab tab, bool notify)
		{
			int index = this.InternalAdd(tab);
			if (notify)
				this.NotifyPropChange(PropertyIds.Tabs);
			return index;
		}
	}

	partial class GalleryToolItemKeysCollection
	{
		public GalleryToolItem this[int index] { get { return (GalleryToolItem)this.GetItem(index); } }

		/// <summary>The item at the row and column when the items are laid out the given number of columns wide.</summary>
		internal GalleryToolItem GetItem(int row, int column, int columns)
		{
			int index = row * Math.Max(1, columns) + column;
			return index >= 0 && index < this.Count && column < columns ? this[index] : null;
		}
	}

	partial class ApplicationMenu
	{
		internal ApplicationMenu(Ribbon ribbon)
		{
			this.ribbon = ribbon;
		}
	}

	partial class MenuSettings
	{
		/// <summary>The map from serialized property names to the deserializing constructor's cases, built once.</summary>
		private static class SerializationHelper
		{
			internal static Hashtable properties;
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class PopupControlContainerToolBase
	{
		private AppearanceBase popupAppearance;

		/// <summary>The appearance of the drop-down that hosts the control.</summary>
		internal AppearanceBase PopupAppearance
		{
			get
			{
				if (this.popupAppearance == null)
					this.popupAppearance = new Infragistics.Win.Appearance();
				return this.popupAppearance;
			}
		}

		internal bool HasPopupAppearance { get { return this.popupAppearance != null; } }
	}

	partial class UltraTaskPaneToolbar
	{
		private AppearanceBase activeCaptionAppearance;
		private MenuSettings navigationMenuSettings;

		/// <summary>The appearance of the caption of the active task pane.</summary>
		internal AppearanceBase ActiveCaptionAppearance
		{
			get
			{
				if (this.activeCaptionAppearance == null)
					this.activeCaptionAppearance = new Infragistics.Win.Appearance();
				return this.activeCaptionAppearance;
			}
		}

		internal bool HasActiveCaptionAppearance { get { return this.activeCaptionAppearance != null; } }

		/// <summary>The settings of the task pane's navigation menu (made on first use).</summary>
		internal MenuSettings NavigationMenuSettings
		{
			get
			{
				if (this.navigationMenuSettings == null)
					this.navigationMenuSettings = new MenuSettings(this);
				return this.navigationMenuSettings;
			}
		}

		internal void InternalSetNavigationMenuSettings(MenuSettings settings)
		{
			this.navigationMenuSettings = settings;
		}
	}

	partial class TaskPaneToolbarUIElement
	{
		/// <summary>The toolbar element of the task pane (the element itself).</summary>
		internal ToolbarUIElement ToolbarElement { get { return this; } }
	}

	partial class ControlContainerTool
	{
		/// <summary>The image list that the tool's image index refers to (the manager's small images).</summary>
		private ImageList ImageList { get { return this.ToolbarsManager == null ? null : this.ToolbarsManager.ImageListSmall; } }
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class MenuItemBase
	{
		/// <summary>Drops the item's submenu down to the right of the item (as the Right key does).</summary>
		internal void DropDown(bool delay, bool closeIfAlreadyOpen, bool autocloseDropdown)
		{
			UIElement element = this.UIElement;
			Control control = element == null ? null : element.Control;
			if (control == null)
				return;
			Rectangle itemRect = control.RectangleToScreen(element.Rect);
			this.DropDown(control, new Point(itemRect.Right, itemRect.Top), itemRect, DropDownPosition.RightOfExclusionRect,
				delay, closeIfAlreadyOpen, false, autocloseDropdown);
		}
	}

	partial class GalleryToolItem
	{
		private GalleryToolItemAccessibleObjects accessibleObjects;

		/// <summary>The accessible objects of the item, one per gallery instance, group and area it shows in.</summary>
		internal GalleryToolItemAccessibleObjects AccessibleObjects
		{
			get
			{
				if (this.accessibleObjects == null)
					this.accessibleObjects = new GalleryToolItemAccessibleObjects(this);
				return this.accessibleObjects;
			}
		}

		/// <summary>The accessible objects of one gallery item, made on first use and kept.</summary>
		internal class GalleryToolItemAccessibleObjects
		{
			private GalleryToolItem item;
			private Hashtable objects = new Hashtable();

			internal GalleryToolItemAccessibleObjects(GalleryToolItem item) { this.item = item; }

			internal AccessibleObject GetAccessibleObject(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea area)
			{
				string key = (galleryInstance == null ? 0 : galleryInstance.GetHashCode()) + "|" + (group == null ? 0 : group.GetHashCode()) + "|" + area;
				AccessibleObject accessibleObject = (AccessibleObject)this.objects[key];
				if (accessibleObject == null)
				{
					accessibleObject = new GalleryToolItemAccessibleObject(this.item, area);
					this.objects[key] = accessibleObject;
				}
				return accessibleObject;
			}
		}

		/// <summary>The accessible object of a gallery item: its title as name, a list item.</summary>
		internal class GalleryToolItemAccessibleObject : AccessibleObject
		{
			private GalleryToolItem item;
			private GalleryArea area;

			internal GalleryToolItemAccessibleObject(GalleryToolItem item, GalleryArea area)
			{
				this.item = item;
				this.area = area;
			}

			public override string Name { get { return this.item.Title ?? this.item.Key; } }
			public override AccessibleRole Role { get { return AccessibleRole.ListItem; } }
		}
	}

	partial class GalleryToolMenuItem
	{
		/// <summary>The item a page up from the row in the group: the group's first item (the gallery's first item when
		/// no group is given).</summary>
		internal GalleryToolItem.ItemLocationInfo GetPageUpItem(GalleryToolItemGroup group, int row)
		{
			return this.GetPageItem(group, true);
		}

		/// <summary>The item a page down from the row in the group: the group's last item.</summary>
		internal GalleryToolItem.ItemLocationInfo GetPageDownItem(GalleryToolItemGroup group, int row)
		{
			return this.GetPageItem(group, false);
		}

		private GalleryToolItem.ItemLocationInfo GetPageItem(GalleryToolItemGroup group, bool first)
		{
			if (group == null)
			{
				GalleryToolItemGroupFilter filter = this.tool.SelectedGroupFilter;
				if (filter == null || filter.Groups.Count == 0)
					return null;
				group = filter.Groups[first ? 0 : filter.Groups.Count - 1];
			}
			if (group.Items.Count == 0)
				return null;
			GalleryToolItem item = group.Items[first ? 0 : group.Items.Count - 1];
			return new GalleryToolItem.ItemLocationInfo(item, this.tool, group, GalleryArea.DropDown);
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ToolBase
	{
		/// <summary>Whether the character is the tool's mnemonic (the letter after the ampersand in its caption).</summary>
		internal bool IsMnemonic(char charCode)
		{
			if (!this.VisibleResolved)
				return false;
			return Control.IsMnemonic(charCode, this.CaptionResolved);
		}

		/// <summary>Whether the tool is an instance of the same tool (they share their SharedProps).</summary>
		internal bool IsSameLogicalTool(ToolBase tool)
		{
			return tool != null && (tool == this || (this.SharedProps != null && this.SharedProps == tool.SharedProps));
		}

		/// <summary>Whether the tool shows: its instance is not hidden and the tool itself is visible.</summary>
		internal bool IsVisible(bool considerCustomizeMode)
		{
			if (this.InstanceProps.Visible == DefaultableBoolean.False)
				return false;
			return this.SharedProps == null || this.SharedProps.Visible;
		}

		internal bool IsVisibleOnMenu(object menu) { return this.IsVisible(true); }

		internal void IncrementClickCount() { this.clickCount++; }

		internal void ResetClickCount() { this.clickCount = 0; }

		/// <summary>Sets the key without the rename checks of the Key setter.</summary>
		internal void InternalSetKey(string key) { base.Key = key; }

		/// <summary>Shows the tool's tool tip through its manager.</summary>
		internal void DisplayToolTip()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null)
				manager.DisplayToolTip(this);
		}

		internal AccessibleObject CreateAccessibilityInstance()
		{
			return new ToolAccessibleObject(this);
		}

		/// <summary>Raises the tool's own AfterToolActivate event (its handlers are kept on the shared props).</summary>
		internal void OnAfterToolActivate(ToolEventArgs e)
		{
			if (this.SharedProps == null)
				return;
			ToolEventHandler handler = (ToolEventHandler)this.SharedProps.Events[ToolBase.TOOLEVENT_AFTERTOOLACTIVATE];
			if (handler != null)
				handler(this, e);
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ToolBase
	{
		/// <summary>The caption the instance shows: its customized caption, else the tool's caption.</summary>
		internal string CaptionResolved
		{
			get
			{
				string customized = this.CustomizedCaption;
				if (!string.IsNullOrEmpty(customized))
					return customized;
				return this.SharedProps == null ? null : this.SharedProps.Caption;
			}
		}

		/// <summary>Each instance keeps its own customizations.</summary>
		internal ToolBase ToolWithCustomizeSettings { get { return this; } }
		internal bool IsToolWithCustomizeSettings { get { return true; } }

		/// <summary>The object whose tools collection holds this instance.</summary>
		private object CollectionOwnerObject
		{
			get
			{
				ToolsCollectionBase collection = this.ParentCollection;
				return collection == null || collection.Owner == null ? null : collection.Owner.Object;
			}
		}

		internal UltraToolbarBase OwningToolbarInternal { get { return this.CollectionOwnerObject as UltraToolbarBase; } }
		internal bool OwnerIsMenuInternal { get { return this.CollectionOwnerObject is PopupMenuTool; } }
		internal UltraToolbarsManager ParentCollectionOwner { get { return this.CollectionOwnerObject as UltraToolbarsManager; } }
		internal UltraToolbarsManager ToolbarsManagerInControl { get { return this.ToolbarsManager; } }

		/// <summary>Whether the tool has an image to show.</summary>
		private bool HasImage
		{
			get { return this.ImageResolved != null; }
		}

		/// <summary>The tool's image: the image of its small appearance, an index or key there looked up in the
		/// manager's small image list (null when there is none).</summary>
		internal Image ImageResolved
		{
			get
			{
				if (this.SharedProps == null)
					return null;
				UltraToolbarsManager manager = this.ToolbarsManager;
				return this.SharedProps.AppearancesSmall.Appearance.GetImage(manager == null ? null : manager.ImageListSmall);
			}
		}

		/// <summary>The size the tool's image is drawn at (the manager's small or large image size).</summary>
		internal Size ImageSizeResolved
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager == null)
					return new Size(16, 16);
				return manager.UseLargeImagesOnToolbar && !this.OwnerIsMenuInternal ? manager.ImageSizeLarge : manager.ImageSizeSmall;
			}
		}

		/// <summary>Whether the instance shows its caption: always on menus; on toolbars when its display style asks for
		/// text, when its kind shows text by default, or when it has no image.</summary>
		internal bool InstanceDisplaysText
		{
			get
			{
				if (this.OwnerIsMenuInternal)
					return true;
				ToolDisplayStyle style = this.SharedProps == null ? ToolDisplayStyle.Default : this.SharedProps.DisplayStyle;
				if (style == ToolDisplayStyle.TextOnlyAlways)
					return true;
				return this.DefaultInstanceDisplaysTextOnToolbars || !this.HasImage;
			}
		}

		/// <summary>Whether the instance shows its image: never for text-only tools, else when it has one.</summary>
		internal bool InstanceDisplaysImage
		{
			get
			{
				ToolDisplayStyle style = this.SharedProps == null ? ToolDisplayStyle.Default : this.SharedProps.DisplayStyle;
				if (style == ToolDisplayStyle.TextOnlyAlways)
					return false;
				return this.HasImage && (this.OwnerIsMenuInternal || this.DefaultInstanceDisplaysImageOnToolbars);
			}
		}
	}

	partial class ButtonTool
	{
		/// <summary>The size of a button showing an image (or the default image size when it has none) and a text,
		/// the text after or below the image, with two pixels of padding around and three between.</summary>
		internal static Size CalculateLogicalSizeOfToolInstanceHelper(Size imageSize, Size textSize, TextPlacement textPlacement, Size defaultImageSize)
		{
			const int padding = 4;
			const int gap = 3;
			Size image = imageSize.IsEmpty ? defaultImageSize : imageSize;
			int between = image.IsEmpty || textSize.IsEmpty ? 0 : gap;
			if (textPlacement == TextPlacement.BelowImage)
				return new Size(Math.Max(image.Width, textSize.Width) + padding, image.Height + between + textSize.Height + padding);
			return new Size(image.Width + between + textSize.Width + padding, Math.Max(image.Height, textSize.Height) + padding);
		}
	}
}
