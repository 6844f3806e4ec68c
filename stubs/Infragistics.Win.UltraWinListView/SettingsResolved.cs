// Stand-in for the list view component's resolved settings (ItemSettingsResolved, ColumnSettingsResolved) and its
// item appearance manager (Infragistics.Win.UltraWinListView), which the partial source reads (metrics, scroll and
// selection managers, items, columns) but does not hold. Each resolved value is the setting of the current view,
// or the item or column's own setting, falling back to the control's default when left at Default.
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	internal class ItemSettingsResolved
	{
		private static readonly Size defaultItemSize = new Size(80, 40);
		private static readonly Size defaultSpacing = new Size(4, 4);
		private static readonly Size imagePadding = new Size(2, 2);

		private UltraListView listView;
		private UltraListViewItemAppearanceManager appearanceManager;
		private EmbeddableEditorBase defaultEditor;

		internal ItemSettingsResolved(UltraListView listView)
		{
			this.listView = listView;
		}

		private UltraListViewIconicViewSettingsBase IconicSettings
		{
			get
			{
				switch (this.listView.View)
				{
					case UltraListViewStyle.Tiles: return this.listView.ViewSettingsTiles;
					case UltraListViewStyle.Thumbnails: return this.listView.ViewSettingsThumbnails;
					default: return this.listView.ViewSettingsIcons;
				}
			}
		}

		private UltraListViewSettingsBase ViewSettings
		{
			get
			{
				switch (this.listView.View)
				{
					case UltraListViewStyle.Details: return this.listView.ViewSettingsDetails;
					case UltraListViewStyle.List: return this.listView.ViewSettingsList;
					default: return this.IconicSettings;
				}
			}
		}

		internal UltraListViewItemAppearanceManager AppearanceManager
		{
			get
			{
				if (this.appearanceManager == null)
					this.appearanceManager = new UltraListViewItemAppearanceManager(this.listView);
				return this.appearanceManager;
			}
		}

		/// <summary>
		/// The main column's editor, or a plain text editor.
		/// </summary>
		internal EmbeddableEditorBase Editor
		{
			get
			{
				EmbeddableEditorBase editor = this.listView.MainColumn.Editor;
				if (editor != null)
					return editor;
				if (this.defaultEditor == null)
					this.defaultEditor = new EditorWithText();
				return this.defaultEditor;
			}
		}

		internal ItemAlignment Alignment
		{
			get { return this.listView.IsViewIconic ? this.IconicSettings.Alignment : ItemAlignment.TopToBottom; }
		}

		internal Size ItemSize
		{
			get
			{
				Size size = this.listView.IsViewIconic ? this.IconicSettings.ItemSize : Size.Empty;
				return size.IsEmpty ? defaultItemSize : size;
			}
		}

		internal Size Spacing
		{
			get
			{
				Size size = this.listView.IsViewIconic ? this.IconicSettings.Spacing : Size.Empty;
				return size.IsEmpty ? defaultSpacing : size;
			}
		}

		internal int MaxLines
		{
			get
			{
				int maxLines = this.listView.IsViewIconic ? this.IconicSettings.MaxLines : 1;
				return maxLines > 0 ? maxLines : 1;
			}
		}

		internal TextAreaAlignment TextAreaAlignment
		{
			get { return this.listView.IsViewIconic ? this.IconicSettings.TextAreaAlignment : TextAreaAlignment.Default; }
		}

		internal Size ImageSize
		{
			get { return this.ViewSettings.ImageSize; }
		}

		internal Size ImagePadding
		{
			get { return this.ImageSize.IsEmpty ? Size.Empty : imagePadding; }
		}

		/// <summary>
		/// The size of an item in an iconic view, with the spacing between items when asked.
		/// </summary>
		internal Size GetItemSizeIconic(bool includeSpacing)
		{
			Size size = this.ItemSize;
			if (includeSpacing)
				size += this.Spacing;
			return size;
		}

		internal bool IsMultiColumnList
		{
			get { return this.listView.View == UltraListViewStyle.List && this.listView.ViewSettingsList.MultiColumn; }
		}

		internal int ColumnWidthList
		{
			get
			{
				int width = this.listView.ViewSettingsList.ColumnWidth;
				return width > 0 ? width : this.listView.ItemMetrics.AutoColumnWidthList;
			}
		}

		internal bool FullRowSelect
		{
			get { return this.listView.View == UltraListViewStyle.Details && this.listView.ViewSettingsDetails.FullRowSelect; }
		}

		internal bool HideSelection
		{
			get { return this.listView.ItemSettings.HideSelection && !this.listView.Focused; }
		}

		internal SelectionType SelectionType
		{
			get
			{
				SelectionType type = this.listView.ItemSettings.SelectionType;
				return type == SelectionType.Default ? SelectionType.Extended : type;
			}
		}

		/// <summary>
		/// Check boxes are shown in the List and Details views when the list settings ask for them.
		/// </summary>
		internal bool HasCheckBoxes
		{
			get
			{
				return (this.listView.View == UltraListViewStyle.List || this.listView.View == UltraListViewStyle.Details)
					&& this.listView.ViewSettingsList.CheckBoxStyle != CheckBoxStyle.None;
			}
		}

		internal bool IsVisible(UltraListViewItem item)
		{
			return this.IsVisible(item, true);
		}

		/// <summary>
		/// An item is shown when it is visible and, with groups shown, when its group is shown too (if asked).
		/// </summary>
		internal bool IsVisible(UltraListViewItem item, bool checkGroup)
		{
			if (!item.Visible)
				return false;
			if (checkGroup && this.listView.ShowGroupsResolved && item.Group != null)
				return item.Group.VisibleResolved;
			return true;
		}

		internal bool IsEnabled(UltraListViewItem item)
		{
			return item.Enabled && this.listView.Enabled;
		}

		internal bool CanHotTrack(UltraListViewItem item)
		{
			DefaultableBoolean hotTracking = item.HotTracking;
			bool canHotTrack = hotTracking == DefaultableBoolean.Default ? this.listView.ItemSettings.HotTracking : hotTracking == DefaultableBoolean.True;
			return canHotTrack && this.IsEnabled(item);
		}

		internal bool CanEditItem(UltraListViewItem item, bool observeAllowEdit)
		{
			if (!this.IsEnabled(item))
				return false;
			return !observeAllowEdit || this.listView.ItemSettings.AllowEdit == DefaultableBoolean.True;
		}
	}

	internal class ColumnSettingsResolved
	{
		private UltraListViewColumnBase column;
		private EmbeddableEditorBase defaultEditor;

		internal ColumnSettingsResolved(UltraListViewColumnBase column)
		{
			this.column = column;
		}

		private UltraListViewDetailsSettings Details
		{
			get { return this.column.Control == null ? null : this.column.Control.ViewSettingsDetails; }
		}

		internal bool IsMainColumn
		{
			get { return this.column is UltraListViewMainColumn; }
		}

		internal EmbeddableEditorBase Editor
		{
			get
			{
				if (this.column.Editor != null)
					return this.column.Editor;
				if (this.defaultEditor == null)
					this.defaultEditor = new EditorWithText();
				return this.defaultEditor;
			}
		}

		internal string Text
		{
			get { return this.column.Text.Length > 0 ? this.column.Text : this.column.Key; }
		}

		internal int Width
		{
			get { return this.column.Width; }
		}

		private static bool Resolve(DefaultableBoolean value, bool defaultValue)
		{
			return value == DefaultableBoolean.Default ? defaultValue : value == DefaultableBoolean.True;
		}

		internal bool AllowMoving
		{
			get { return Resolve(this.column.AllowMoving, this.Details != null && this.Details.AllowColumnMoving); }
		}

		internal bool AllowSorting
		{
			get { return Resolve(this.column.AllowSorting, this.Details != null && this.Details.AllowColumnSorting); }
		}

		internal bool Visible
		{
			get
			{
				UltraListViewSubItemColumn subItemColumn = this.column as UltraListViewSubItemColumn;
				if (subItemColumn == null)
					return true;
				return Resolve(subItemColumn.VisibleInDetailsView, this.Details == null || this.Details.SubItemColumnsVisibleByDefault);
			}
		}

		internal bool VisibleInToolTip
		{
			get
			{
				UltraListViewSubItemColumn subItemColumn = this.column as UltraListViewSubItemColumn;
				if (subItemColumn == null)
					return true;
				UltraListView control = this.column.Control;
				return Resolve(subItemColumn.VisibleInToolTip, control != null && control.ItemSettings.SubItemsVisibleInToolTipByDefault);
			}
		}

		/// <summary>
		/// The column's place in the view; the main column comes first.
		/// </summary>
		internal int GetVisiblePosition(UltraListViewStyle view)
		{
			if (this.IsMainColumn)
				return -1;
			UltraListViewSubItemColumn subItemColumn = (UltraListViewSubItemColumn)this.column;
			return view == UltraListViewStyle.Tiles ? subItemColumn.VisiblePositionInTilesView : subItemColumn.VisiblePositionInDetailsView;
		}
	}

	/// <summary>
	/// Resolves item and sub-item appearances from the settings' appearances, then the control's colours.
	/// </summary>
	internal class UltraListViewItemAppearanceManager
	{
		internal const AppearancePropFlags BackgroundProperties = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle;
		internal const AppearancePropFlags ImageBackgroundProperties = AppearancePropFlags.ImageBackground;
		internal const AppearancePropFlags ImageProperties = AppearancePropFlags.Image;
		internal const AppearancePropFlags BorderProperties = AppearancePropFlags.BorderColor;

		private UltraListView listView;

		internal UltraListViewItemAppearanceManager(UltraListView listView)
		{
			this.listView = listView;
		}

		internal void ResolveGeneralItemAppearance(UltraListViewItem item, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool includeControlDefaults)
		{
			if (this.listView.ItemSettings.HasAppearance)
				this.listView.ItemSettings.Appearance.MergeData(ref appData, ref requestedProps);
			if (includeControlDefaults)
				this.listView.ResolveClientAreaAppearance(ref appData, ref requestedProps);
		}

		internal void ResolveGeneralSubItemAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool includeControlDefaults)
		{
			if (this.listView.ViewSettingsDetails.HasSubItemAppearance)
				this.listView.ViewSettingsDetails.SubItemAppearance.MergeData(ref appData, ref requestedProps);
			if (includeControlDefaults)
				this.listView.ResolveClientAreaAppearance(ref appData, ref requestedProps);
		}

		/// <summary>
		/// The selected or active appearance first when the item is in that state, then the general one.
		/// </summary>
		internal void ResolveItemAppearanceHelper(UltraListViewItem item, ref AppearanceData appData, ref AppearancePropFlags requestedProps, ItemStates state, ItemAppearanceResolutionContext context)
		{
			UltraListViewItemSettings settings = this.listView.ItemSettings;
			if ((state & ItemStates.Selected) != 0 && settings.HasSelectedAppearance)
				settings.SelectedAppearance.MergeData(ref appData, ref requestedProps);
			if ((state & ItemStates.Active) != 0 && settings.HasActiveAppearance)
				settings.ActiveAppearance.MergeData(ref appData, ref requestedProps);
			if ((state & ItemStates.HotTracking) != 0 && settings.HasHotTrackingAppearance)
				settings.HotTrackingAppearance.MergeData(ref appData, ref requestedProps);
			this.ResolveGeneralItemAppearance(item, ref appData, ref requestedProps, true);
		}
	}
}
