// Stand-in for small parts of the list view component (Infragistics.Win.UltraWinListView) that the partial source
// uses but does not hold: an item's version numbers, the embeddable editor manager, and the editor owners of the
// items and sub-item columns.
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The control's version numbers that an item's cached values were made at.
	/// </summary>
	internal class UltraListViewItemVersionNumbers
	{
		internal const int dirtyNumber = -1;

		public int TextSizeVersion = dirtyNumber;

		public void DirtyAll()
		{
			this.TextSizeVersion = dirtyNumber;
		}
	}

	/// <summary>
	/// Knows which item, if any, is being edited.
	/// </summary>
	internal class UltraListViewEmbeddableEditorManager
	{
		private UltraListView listView;
		private UltraListViewItem editModeItem;

		internal UltraListViewEmbeddableEditorManager(UltraListView listView)
		{
			this.listView = listView;
		}

		internal UltraListViewItem EditModeItem
		{
			get { return this.editModeItem; }
			set { this.editModeItem = value; }
		}

		internal bool IsInEditMode
		{
			get { return this.editModeItem != null; }
		}
	}
}

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Hands an item's value to the editor that shows and sorts the items.
	/// </summary>
	internal class ItemEditorOwner : EmbeddableEditorOwnerBase
	{
		private UltraListViewItemSettings settings;

		internal ItemEditorOwner(UltraListViewItemSettings settings)
		{
			this.settings = settings;
		}

		public override object GetValue(object ownerContext)
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;
			return item == null ? null : item.Value;
		}

		public override System.Windows.Forms.Control GetControl(object ownerContext)
		{
			return this.settings.Control;
		}

		public override bool IsEnabled(object ownerContext)
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;
			return item == null || item.Enabled;
		}
	}

	/// <summary>
	/// Hands an item's sub-item value in one column to the column's editor.
	/// </summary>
	internal class SubItemEditorOwner : EmbeddableEditorOwnerBase
	{
		private UltraListViewSubItemColumn column;

		internal SubItemEditorOwner(UltraListViewSubItemColumn column)
		{
			this.column = column;
		}

		public override object GetValue(object ownerContext)
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;
			return item == null ? null : item.GetSubItemValue(this.column);
		}

		public override System.Windows.Forms.Control GetControl(object ownerContext)
		{
			return this.column.Control;
		}
	}
}

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The control's own serialized properties, which UltraListViewStreamer reads by name.
	/// </summary>
	internal enum UltraListViewPropertyIds
	{
		Appearance,
		Appearances,
		BorderStyle,
		GroupAppearance,
		GroupHeaderMargins,
		GroupHeadersVisible,
		Groups,
		ImageTransparentColor,
		Items,
		ItemSettings,
		MainColumn,
		ScrollBarLook,
		ScrollbarSmallChangeHorizontal,
		ScrollbarSmallChangeVertical,
		ShowGroups,
		SubItemColumns,
		View,
		ViewSettingsDetails,
		ViewSettingsIcons,
		ViewSettingsList,
		ViewSettingsThumbnails,
		ViewSettingsTiles,
	}

	/// <summary>
	/// The name-to-id table that UltraListViewStreamer builds once and shares.
	/// </summary>
	internal static class UltraListViewPropertyNameTable
	{
		internal static System.Collections.Hashtable Instance;
	}
}

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The column header settings used when neither the control nor a style sets them.
	/// </summary>
	internal static class ColumnUltimateDefaults
	{
		internal const UIElementBorderStyle ColumnHeaderBorderStyle = UIElementBorderStyle.Raised;
		internal const HeaderStyle ColumnHeaderStyle = HeaderStyle.XPThemed;
	}
}
