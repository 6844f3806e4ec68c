// Stand-in: core types that the toolbars part (019) uses and the core stand-in did not yet hold,
// added by the toolbars helper for the core helper to merge or move. Plain shapes from 019's callers.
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
	}

	/// <summary>Stand-in: draws a drop shadow beside a form.</summary>
	public class ShadowManager : IDisposable
	{
		private Form form;
		private Rectangle exclusionRect;
		public ShadowManager(Form form, Rectangle exclusionRect) { this.form = form; this.exclusionRect = exclusionRect; }
		public void Dispose() { }
	}

	/// <summary>Stand-in: holds a set of appearances by id.</summary>
	[Serializable]
	public class AppearancesManager
	{
		private Array propIds;
		public AppearancesManager(Array propIds) { this.propIds = propIds; }
	}

	/// <summary>Stand-in: defers drop-downs and close-ups of a popup owner.</summary>
	public class DropdownCloseupManager : IDisposable
	{
		private object owner;
		public DropdownCloseupManager(object owner) { this.owner = owner; }
		public void Dispose() { }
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
	}

	/// <summary>Stand-in: lays items out on a grid of rows and columns.</summary>
	public class GridBagLayoutManager
	{
		private LayoutItemsCollection layoutItems = new LayoutItemsCollection();
		public LayoutItemsCollection LayoutItems { get { return this.layoutItems; } }
	}
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>Stand-in: where a masked editor shows its spin buttons.</summary>
	public enum SpinButtonDisplayStyle { None = 0 }
}

namespace Infragistics.Win.Design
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
	}
}
