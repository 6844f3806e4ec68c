// Stand-in: core types that the toolbars part uses and the core stand-in did not yet hold,
// in plain shapes from UltraWinToolbars' callers.
// Notes (the core's own files hold the rest):
// - SubObjectBase.ShouldSerialize() is public virtual (UltraWinListView overrides it as public). UltraWinToolbars'
//   'protected internal override bool ShouldSerialize()' (SettingsBase subclasses, SharedProps) needs the
//   UltraWinToolbars bases SettingsBase / ToolPropsBase to declare 'protected internal new virtual bool ShouldSerialize()'.
// - KeyedSubObjectBase.OnAddedToCollection/OnRemovedFromCollection are protected virtual (UltraWinToolbars overrides them
//   as protected); IKeyedSubObject is implemented explicitly.
// - Core now holds DropDownManager (+ DropDownManagerParameters, DropDownRepositionInfo), TabManager/ITabItem/
//   ITabProvider (UltraWinTabs), ProgressBarEditor (namespace Infragistics.Win.UltraWinProgressBar),
//   EventManagerBase, the UltraComponentControlManagerBase virtuals, ButtonUIElementBase.ButtonClick etc.
// - using-directives of namespaces that no caller takes a type from (Infragistics.Win.UltraWinMdi, .WelviLia,
//   .CalcEngine, .Tab, .Resources, Infragistics.Shared.Resources, .Licensing) bind nothing: the core does not
//   invent types for them; drop those usings in the part (with the lead's agreement).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Stand-in: where a drop-down's grab handle sits.</summary>
	public enum GrabHandleLocation { None = 0, Top, Bottom }

	// GlowOrientation: merged into the core (Controls/UltraWinTabs.cs).

	/// <summary>Stand-in: an object that tells the type it edits.</summary>
	public interface IEditType
	{
		Type EditType { get; }
	}

	/// <summary>Stand-in: the base of the glyph descriptions that draw check boxes and radio buttons.</summary>
	public abstract class GlyphInfoBase
	{
	}

	/// <summary>Stand-in: a window drawn with the system theme.</summary>
	public class ThemedWindow
	{
		/// <summary>Stand-in: the caption buttons of a window.</summary>
		public enum SystemButtonType { Close = 0, Maximize, Minimize, Restore }
	}

	/// <summary>Stand-in: the colours of the Office-like drawing styles.</summary>
	public class MicrosoftColorTable
	{
		// The named colours of a style; no theme is loaded, so each is the matching system colour.
		public Color ToolbarGradientDark { get { return SystemColors.Control; } }
		public Color PopupMenuBorder { get { return SystemColors.ControlDark; } }
		public Color ToolbarGradientLight { get { return SystemColors.ControlLightLight; } }
		public Color MenuDroppedBackColor { get { return SystemColors.ControlLight; } }
		public Color ToolForecolor { get { return SystemColors.ControlText; } }
		public Color ToolBorder { get { return SystemColors.ControlDark; } }
		public Color ToolHighlightForecolor { get { return SystemColors.ControlText; } }
		public Color ToolBorderMouseDown { get { return SystemColors.ControlDark; } }
		public Color ToolBorderHighlight { get { return SystemColors.ControlDark; } }
		public Color TaskPaneActiveCaptionLight { get { return SystemColors.ControlLightLight; } }
		public Color TaskPaneActiveCaptionDark { get { return SystemColors.Control; } }
		public Color MenuItemCheckmarkHighlight { get { return SystemColors.Highlight; } }
		public Color MenuItemCheckmark { get { return SystemColors.Highlight; } }
		public Color MenuIconAreaGradientLight { get { return SystemColors.ControlLightLight; } }
		public Color MenuIconAreaGradientDark { get { return SystemColors.Control; } }
		public Color MenuIconAreaExpandedGradientLight { get { return SystemColors.ControlLightLight; } }
		public Color MenuIconAreaExpandedGradientDark { get { return SystemColors.Control; } }
		public Color MainMenuBarGradientLight { get { return SystemColors.ControlLightLight; } }
		public Color MainMenuBarGradientDark { get { return SystemColors.Control; } }
		public Color HighlightPopupMenuItem { get { return SystemColors.Highlight; } }
		public Color DockAreaGradientLight { get { return SystemColors.ControlLightLight; } }
		public Color DockAreaGradientDark { get { return SystemColors.Control; } }
		public Color FloatingControlContainerToolbar { get { return SystemColors.Control; } }
		public Color OutlookNavPaneCurrentGroupHeaderForecolor { get { return SystemColors.ControlText; } }
		public Color OutlookNavPaneCurrentGroupHeaderGradientLight { get { return SystemColors.ControlLightLight; } }
		public Color OutlookNavPaneCurrentGroupHeaderGradientDark { get { return SystemColors.Control; } }
		public Color ToolboxGroupHeaderBackColor { get { return SystemColors.Control; } }
	}

	/// <summary>Stand-in: the Office 2003 style's colour table.</summary>
	public static class Office2003ColorTable
	{
		private static readonly MicrosoftColorTable colors = new MicrosoftColorTable();
		public static MicrosoftColorTable Colors { get { return colors; } }
	}

	/// <summary>Stand-in: the Visual Studio 2005 style's colour table.</summary>
	public static class VisualStudio2005ColorTable
	{
		private static readonly MicrosoftColorTable colors = new MicrosoftColorTable();
		public static MicrosoftColorTable Colors { get { return colors; } }
	}

	/// <summary>Stand-in: draws a drop shadow beside a form.</summary>
	public class ShadowManager : IDisposable
	{
		private Form form;
		private Rectangle exclusionRect;
		public ShadowManager(Form form, Rectangle exclusionRect) { this.form = form; this.exclusionRect = exclusionRect; }
		public ShadowManager(Form form, Rectangle exclusionRect, Rectangle dropRect, bool supplemental, bool showShadow) : this(form, exclusionRect) { }
		public void Dispose() { }

		// Drawn plainly, a drop-down has no shadow: showing and hiding one keeps only its place.
		public void Show() { }
		public void Show(Rectangle rect, Rectangle exclusionRect) { this.exclusionRect = exclusionRect; }
		public void Hide() { }
	}

	/// <summary>Stand-in: holds a set of appearances by id.</summary>
	[Serializable]
	public class AppearancesManager : Infragistics.Shared.SubObjectBase
	{
		private Array propIds;
		private object owner;
		private AppearanceHolder[] holders;
		private AppearancesCollection appearances;

		public AppearancesManager(Array propIds) { this.Initialize(null, propIds); }

		/// <summary>Starts again with one empty slot per property id.</summary>
		public void Initialize(object owner, Array propIds)
		{
			this.owner = owner;
			this.propIds = propIds;
			this.holders = new AppearanceHolder[propIds == null ? 0 : propIds.Length];
		}

		/// <summary>The collection that named appearances are taken from.</summary>
		public AppearancesCollection Appearances
		{
			get { return this.appearances; }
			set
			{
				this.appearances = value;
				foreach (AppearanceHolder h in this.holders)
					if (h != null)
						h.Collection = value;
			}
		}

		private AppearanceHolder Holder(int index, bool create)
		{
			if (this.holders[index] == null && create)
			{
				AppearanceHolder h = new AppearanceHolder();
				h.Collection = this.appearances;
				h.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.holders[index] = h;
			}
			return this.holders[index];
		}

		public AppearanceBase GetAppearance(int index) { return this.Holder(index, true).Appearance; }

		public void SetAppearance(int index, AppearanceBase appearance) { this.Holder(index, true).Appearance = appearance; }

		public bool HasAppearance(int index) { AppearanceHolder h = this.Holder(index, false); return h != null && h.HasAppearance; }

		public bool ShouldSerializeAppearance(int index) { AppearanceHolder h = this.Holder(index, false); return h != null && h.ShouldSerialize(); }

		public void ResetAppearance(int index) { AppearanceHolder h = this.Holder(index, false); if (h != null) h.Reset(); }

		/// <summary>Merges the appearance at the index (when there is one) into appData for the requested properties.</summary>
		public void MergeAppearance(int index, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if (this.HasAppearance(index))
				this.GetAppearance(index).MergeData(ref appData, ref requestedProps);
		}

		public override bool ShouldSerialize()
		{
			for (int i = 0; i < this.holders.Length; i++)
				if (this.ShouldSerializeAppearance(i))
					return true;
			return false;
		}

		public override void Reset()
		{
			for (int i = 0; i < this.holders.Length; i++)
				this.ResetAppearance(i);
		}

		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			this.NotifyPropChange(AppearancePropIds.Data, propChange);
		}

		protected override void OnDispose()
		{
			foreach (AppearanceHolder h in this.holders)
				if (h != null)
					h.Dispose();
			base.OnDispose();
		}
	}

	/// <summary>Stand-in: finds an element that meets a test.</summary>
	public abstract class FindElementEvaluator
	{
		private UIElement startingElement;
		protected FindElementEvaluator(UIElement startingElement) { this.startingElement = startingElement; }

		public UIElement StartingElement { get { return this.startingElement; } }

		/// <summary>True when the element is one the search looks for.</summary>
		public virtual bool IsFindCandidate(UIElement element) { return false; }

		/// <summary>True when the search goes on from the start after the last element.</summary>
		public virtual bool WrapAround { get { return false; } }
	}

	/// <summary>Stand-in: converts an edit mask.</summary>
	public class MaskTypeConverter : StringConverter
	{
	}

	/// <summary>Stand-in: edits an edit mask.</summary>
	public class MaskUITypeEditor : UITypeEditor
	{
	}
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: edits a keyed collection and makes unique keys.</summary>
	public class KeyedCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public KeyedCollectionEditor(Type type) : base(type) { }

		/// <summary>The key prefix that new items are given.</summary>
		protected virtual string DefaultKey { get { return "Item"; } }

		/// <summary>The prefix followed by the first number whose key the collection lacks.</summary>
		public static string GetUniqueKey(Infragistics.Shared.KeyedSubObjectsCollectionBase collection, string prefix)
		{
			for (int i = 1; ; i++)
			{
				string key = prefix + i.ToString(System.Globalization.CultureInfo.InvariantCulture);
				if (!collection.Exists(key))
					return key;
			}
		}
	}
}

namespace Infragistics.Shared
{
	/// <summary>Stand-in: converts a value of a primitive type.</summary>
	public class PrimitiveTypeConverter : TypeConverter
	{
	}
}

namespace Infragistics.Win.Layout
{
	/// <summary>Stand-in: an item laid out by a layout manager.</summary>
	public interface ILayoutItem
	{
		Size PreferredSize { get; }
		Size MinimumSize { get; }
		bool IsVisible { get; }
	}

	/// <summary>Stand-in: the container a layout manager lays items out in.</summary>
	public interface ILayoutContainer
	{
		Rectangle GetBounds(object containerContext);
		void PositionItem(ILayoutItem item, Rectangle rect, object containerContext);
	}

	/// <summary>Stand-in: the items a layout manager lays out.</summary>
	public class LayoutItemsCollection : System.Collections.ArrayList
	{
		private System.Collections.Hashtable constraints = new System.Collections.Hashtable();

		public new ILayoutItem this[int index] { get { return (ILayoutItem)base[index]; } set { base[index] = value; } }

		/// <summary>Adds the item with the constraint that places it.</summary>
		public int Add(ILayoutItem item, object constraint)
		{
			if (constraint != null)
				this.constraints[item] = constraint;
			return base.Add(item);
		}

		/// <summary>The constraint the item was added with, or null.</summary>
		public object GetConstraint(ILayoutItem item) { return this.constraints[item]; }
	}

	/// <summary>Stand-in: lays items out on a grid of rows and columns.</summary>
	public class GridBagLayoutManager
	{
		private LayoutItemsCollection layoutItems = new LayoutItemsCollection();
		private int[] columnWidths = new int[0];

		public LayoutItemsCollection LayoutItems { get { return this.layoutItems; } }
		public bool ExpandToFitWidth { get; set; }
		public bool ExpandToFitHeight { get; set; }

		/// <summary>The widths of the columns of the last layout.</summary>
		public int[] ColumnWidths { get { return this.columnWidths; } }

		public void InvalidateLayout() { this.columnWidths = new int[0]; }

		/// <summary>Lays the visible items out left to right in the container's bounds, each at its preferred
		/// width (sharing out the rest when asked to fill the width) and the full height when asked.</summary>
		public void LayoutContainer(ILayoutContainer container, object containerContext)
		{
			Rectangle bounds = container.GetBounds(containerContext);
			System.Collections.ArrayList visible = new System.Collections.ArrayList();
			int total = 0;
			foreach (object o in this.layoutItems)
			{
				ILayoutItem item = o as ILayoutItem;
				if (item != null && item.IsVisible)
				{
					visible.Add(item);
					total += item.PreferredSize.Width;
				}
			}
			int extra = this.ExpandToFitWidth && visible.Count > 0 ? Math.Max(0, bounds.Width - total) / visible.Count : 0;
			this.columnWidths = new int[visible.Count];
			int x = bounds.X;
			for (int i = 0; i < visible.Count; i++)
			{
				ILayoutItem item = (ILayoutItem)visible[i];
				int w = item.PreferredSize.Width + extra;
				int h = this.ExpandToFitHeight ? bounds.Height : Math.Min(bounds.Height, item.PreferredSize.Height);
				container.PositionItem(item, new Rectangle(x, bounds.Y, w, h), containerContext);
				this.columnWidths[i] = w;
				x += w;
			}
		}
	}
}

// SpinButtonDisplayStyle (Infragistics.Win.UltraWinMaskedEdit): merged into the core (Win/Editors.cs).

namespace Infragistics.Shared
{
	/// <summary>Stand-in: edits a value of a primitive type.</summary>
	public class PrimitiveTypeUITypeEditor : UITypeEditor
	{
	}

	/// <summary>Stand-in: edits a flags enum.</summary>
	public class FlagsEnumUITypeEditor : UITypeEditor
	{
	}

	/// <summary>Stand-in: the property grid of the property pages.</summary>
	public class UltraPropPagePropertyGrid : PropertyGrid
	{
		/// <summary>Shows the object's properties.</summary>
		public void Initialize(object selectedObject) { this.SelectedObject = selectedObject; }
	}
}
