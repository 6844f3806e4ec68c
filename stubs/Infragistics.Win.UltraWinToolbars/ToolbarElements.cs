// Stand-in for the toolbars component's toolbar and tool elements (ToolbarUIElement, ButtonToolUIElement) and its
// drop-downs, whose layout, drawing and mouse handling the partial decompiled code does not hold: a toolbar element
// lays its visible tools side by side (stacked when vertical), each tool element paints its image and caption inside
// a plain button border (a combo box its value), shows the tool's tooltip when the mouse rests on it, and a click on
// it runs the tool: ToolClick fires, a state button toggles, a popup menu tool opens a plain drop-down list of its
// tools (BeforeToolDropdown first), a colour picker opens the colour dialog, a combo box lists its value list. Also
// the tools collections' insert/remove/move helpers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class ToolbarUIElement
	{
		/// <summary>One button element per visible tool, each at the tool's own size, after the grab handle.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			if (this.toolbar == null)
				return;
			bool vertical = this.toolbar.IsVertical;
			int offset = (vertical ? this.Rect.Top : this.Rect.Left) + this.toolbar.GrabHandleWidth + 2;
			foreach (ToolBase tool in this.toolbar.Tools)
			{
				if (!tool.VisibleResolved)
					continue;
				Size size = tool.CalculateLogicalSizeOfToolInstance();
				ButtonToolUIElement element = new ButtonToolUIElement(this);
				element.ToolInternal = tool;
				element.Rect = vertical
					? new Rectangle(this.Rect.Left + 2, offset, this.Rect.Width - 4, size.Height)
					: new Rectangle(offset, this.Rect.Top + 2, size.Width, this.Rect.Height - 4);
				offset += vertical ? size.Height : size.Width;
				this.ChildElements.Add(element);
			}
		}
	}

	partial class ButtonToolUIElement
	{
		private ToolBase tool;

		/// <summary>The tool the element shows.</summary>
		internal ToolBase ToolInternal
		{
			get { return this.tool; }
			set { this.tool = value; this.PrimaryContext = value; }
		}

		/// <summary>The font tools are measured and drawn with.</summary>
		internal static Font ToolFont { get { return SystemInformation.MenuFont; } }

		internal const TextFormatFlags CaptionFormat = TextFormatFlags.SingleLine;

		/// <summary>The tool's caption without its mnemonic marker (its key, which its constructor was given, when it
		/// has none).</summary>
		internal static string CaptionOf(ToolBase tool)
		{
			string caption = tool.CaptionResolved;
			if (string.IsNullOrEmpty(caption))
				caption = tool.Key;
			return caption.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
		}

		/// <summary>The text the instance shows: a combo box its value, else the caption when the instance shows it;
		/// with an arrow for a tool that drops down from a toolbar (not from the menu bar or a menu).</summary>
		internal static string TextOf(ToolBase tool)
		{
			ComboBoxTool combo = ToolRunner.RootOf(tool) as ComboBoxTool;
			if (combo != null)
				return combo.Text + " \u25BE";
			UltraToolbar toolbar = tool.OwningToolbarInternal as UltraToolbar;
			bool arrow = tool is PopupToolBase && !tool.OwnerIsMenuInternal && !(toolbar != null && toolbar.IsMainMenuBar);
			if (tool.InstanceDisplaysText)
				return CaptionOf(tool) + (arrow ? " \u25BE" : "");
			return arrow ? "\u25BE" : null;
		}

		/// <summary>Draws the tool: a button border (none on the menu bar; pressed in when a state button is checked),
		/// the image when the instance shows it (the manager's transparent colour left out), then the caption when
		/// the instance shows it.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.tool == null || drawParams.Graphics == null)
				return;
			Graphics g = drawParams.Graphics;
			Rectangle rect = this.Rect;
			StateButtonTool stateTool = ToolRunner.RootOf(this.tool) as StateButtonTool;
			bool isChecked = stateTool != null && stateTool.Checked;
			if (isChecked)
				g.FillRectangle(SystemBrushes.ControlLightLight, rect);
			ToolbarUIElement toolbarElement = this.Parent as ToolbarUIElement;
			UltraToolbar toolbar = toolbarElement == null ? null : toolbarElement.ToolbarInternal as UltraToolbar;
			bool onMenuBar = toolbar != null && toolbar.IsMainMenuBar;
			if (!onMenuBar)
				ControlPaint.DrawBorder3D(g, rect, isChecked ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
			bool enabled = this.tool.SharedProps.Enabled;
			Rectangle content = Rectangle.Inflate(rect, -2, -2);
			ComboBoxTool combo = ToolRunner.RootOf(this.tool) as ComboBoxTool;
			Image image = combo == null && this.tool.InstanceDisplaysImage ? this.tool.ImageResolved : null;
			if (image != null)
			{
				Size size = this.tool.ImageSizeResolved;
				Rectangle imageRect = new Rectangle(content.Left, content.Top + (content.Height - size.Height) / 2, size.Width, size.Height);
				UltraToolbarsManager manager = this.tool.ToolbarsManager;
				Color transparent = manager == null ? Color.Empty : manager.ImageTransparentColor;
				using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
				{
					if (!transparent.IsEmpty)
						attributes.SetColorKey(transparent, transparent);
					if (enabled)
						g.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
					else
						ControlPaint.DrawImageDisabled(g, image, imageRect.X, imageRect.Y, SystemColors.Control);
				}
				content = Rectangle.FromLTRB(imageRect.Right + 3, content.Top, content.Right, content.Bottom);
			}
			string caption = TextOf(this.tool);
			if (string.IsNullOrEmpty(caption) || content.Width <= 0)
				return;
			TextRenderer.DrawText(g, caption, ToolFont, content, enabled ? SystemColors.ControlText : SystemColors.GrayText,
				CaptionFormat | TextFormatFlags.VerticalCenter | (image == null ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left));
		}

		[ThreadStatic]
		private static System.Windows.Forms.ToolTip toolTip;
		[ThreadStatic]
		private static Control toolTipControl;

		/// <summary>When the mouse rests on the tool, the tool's tooltip text (its caption when it has none) shows
		/// below it, unless the manager's ShowToolTips is off.</summary>
		protected override void OnMouseHover()
		{
			this.ShowToolTip();
		}

		/// <summary>Once a tooltip shows in a control, the next tools the mouse moves onto show theirs at once.</summary>
		protected override void OnMouseEnter()
		{
			if (toolTipControl != null && toolTipControl == this.Control)
				this.ShowToolTip();
		}

		protected override void OnMouseLeave()
		{
			Control control = this.Control;
			if (toolTip == null || control == null)
				return;
			toolTip.Hide(control);
			if (!control.ClientRectangle.Contains(control.PointToClient(Control.MousePosition)))
				toolTipControl = null;
		}

		private void ShowToolTip()
		{
			Control control = this.Control;
			UltraToolbarsManager manager = this.tool == null ? null : this.tool.ToolbarsManager;
			if (control == null || manager == null || !manager.ShowToolTips)
				return;
			string text = this.tool.SharedProps.ToolTipText;
			if (string.IsNullOrEmpty(text))
				text = CaptionOf(this.tool);
			if (toolTip == null)
				toolTip = new System.Windows.Forms.ToolTip();
			toolTip.Show(text, control, this.Rect.Left, this.Rect.Bottom + 2, 5000);
			toolTipControl = control;
		}

		/// <summary>A left click runs the tool: a popup tool opens its list, any other tool fires ToolClick.</summary>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			if (this.tool == null || e.Button != MouseButtons.Left || !this.tool.SharedProps.Enabled)
				return false;
			Control control = this.Control;
			ComboBoxTool combo = ToolRunner.RootOf(this.tool) as ComboBoxTool;
			if (combo != null && control != null)
			{
				ValueListChoice.Show(combo, control, new Point(this.Rect.Left, this.Rect.Bottom));
				return true;
			}
			PopupToolBase popup = this.tool as PopupToolBase;
			if (popup != null && control != null)
				popup.DropDown(control, control.PointToScreen(new Point(this.Rect.Left, this.Rect.Bottom)), control.RectangleToScreen(this.Rect),
					default(DropDownPosition), false, true, false, true, control, default(SplitMonitorAction), false);
			else
			{
				ToolRunner.Click(this.tool);
				// a state button shows its new state
				if (control != null)
					control.Invalidate();
			}
			return true;
		}
	}

	/// <summary>Runs a clicked tool: a state button changes its state (its Checked setter fires ToolClick), any
	/// other tool fires ToolClick.</summary>
	internal static class ToolRunner
	{
		/// <summary>The manager's root tool of the tool's key (the tool itself when it has none): a state button's
		/// Checked is kept there for all its instances.</summary>
		internal static ToolBase RootOf(ToolBase tool)
		{
			UltraToolbarsManager manager = tool.ToolbarsManager;
			return manager != null && manager.Tools.Exists(tool.Key) ? manager.Tools[tool.Key] : tool;
		}

		internal static void Click(ToolBase tool)
		{
			StateButtonTool stateTool = RootOf(tool) as StateButtonTool;
			if (stateTool != null)
				stateTool.Checked = !stateTool.Checked;
			else
				tool.OnToolClick();
		}
	}

	/// <summary>A popup menu tool's drop-down: a context menu listing its visible tools by caption and image (sub-menus
	/// for the popup tools among them); choosing an item runs that tool.</summary>
	internal static class PopupMenuList
	{
		internal static ContextMenuStrip Build(PopupMenuTool popup)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			Fill(menu.Items, popup);
			return menu;
		}

		private static void Fill(ToolStripItemCollection items, PopupMenuTool popup)
		{
			// An instance placed on a toolbar lists the tools of its root tool in the manager.
			UltraToolbarsManager manager = popup.ToolbarsManager;
			if (popup.Tools.Count == 0 && manager != null && manager.Tools.Exists(popup.Key) && manager.Tools[popup.Key] is PopupMenuTool)
				popup = (PopupMenuTool)manager.Tools[popup.Key];
			popup.HookupToolsSharedProps();
			foreach (ToolBase tool in popup.Tools)
			{
				if (!tool.VisibleResolved)
					continue;
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				ToolStripMenuItem item = new ToolStripMenuItem(tool.SharedProps.Caption ?? tool.Key);
				item.Enabled = tool.SharedProps.Enabled;
				if (tool.InstanceDisplaysImage)
				{
					item.Image = tool.ImageResolved;
					if (manager != null)
						item.ImageTransparentColor = manager.ImageTransparentColor;
				}
				item.Tag = tool;
				item.ShortcutKeyDisplayString = tool.SharedProps.Shortcut == Shortcut.None ? null : tool.SharedProps.ShortcutString;
				PopupMenuTool sub = tool as PopupMenuTool;
				if (sub != null)
					Fill(item.DropDownItems, sub);
				else
				{
					StateButtonTool stateTool = ToolRunner.RootOf(tool) as StateButtonTool;
					if (stateTool != null)
						item.Checked = stateTool.Checked;
					ToolBase clicked = tool;
					item.Click += delegate { ToolRunner.Click(clicked); };
				}
				items.Add(item);
			}
		}

	}

	/// <summary>A combo box tool's drop-down: its value list's items by their text; choosing one sets the tool's value.</summary>
	internal static class ValueListChoice
	{
		internal static void Show(ComboBoxTool combo, Control control, Point location)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (ValueListItem listItem in combo.ValueList.ValueListItems)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(listItem.DisplayText ?? Convert.ToString(listItem.DataValue));
				item.Checked = object.Equals(listItem.DataValue, combo.Value);
				object dataValue = listItem.DataValue;
				item.Click += delegate { combo.Value = dataValue; control.Invalidate(); };
				menu.Items.Add(item);
			}
			menu.Show(control, location);
		}
	}

	partial class PopupToolBase
	{
		[NonSerialized]
		private ContextMenuStrip dropDownList;

		/// <summary>Opens the tool's drop-down at the screen point: BeforeToolDropdown fires first (a handler may fill
		/// the menu or cancel); a popup menu tool then shows its tools in a plain list.</summary>
		internal void DropDown(Control owner, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay,
			bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, Control sourceControl, SplitMonitorAction splitMonitorAction, bool showMiniToolbar)
		{
			if (this.dropDownList != null && this.dropDownList.Visible)
			{
				if (closeIfAlreadyOpen)
					this.CloseDropDown();
				return;
			}
			// The events go to the manager's root tool, where the program's handlers are.
			PopupToolBase root = ToolRunner.RootOf(this) as PopupToolBase ?? this;
			BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs(root, sourceControl);
			this.FireDropdownEvent(ToolbarEventIds.BeforeToolDropdown, e);
			if (e.Cancel || owner == null)
				return;

			PopupColorPickerTool picker = root as PopupColorPickerTool;
			if (picker != null)
			{
				this.FireDropdownEvent(ToolbarEventIds.AfterToolDropdown, new ToolDropdownEventArgs(root, sourceControl));
				using (ColorDialog dialog = new ColorDialog())
				{
					dialog.Color = picker.SelectedColor;
					if (dialog.ShowDialog(owner) == DialogResult.OK)
						picker.SelectedColor = dialog.Color;
				}
				this.FireDropdownEvent(ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs(root, sourceControl));
				return;
			}

			PopupMenuTool menu = this as PopupMenuTool;
			if (menu == null)
				return;
			this.dropDownList = PopupMenuList.Build(menu);
			this.dropDownList.Closed += delegate { this.FireDropdownEvent(ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs(root, sourceControl)); };
			this.dropDownList.Show(owner, owner.PointToClient(point));
			this.FireDropdownEvent(ToolbarEventIds.AfterToolDropdown, new ToolDropdownEventArgs(root, sourceControl));
		}

		/// <summary>Fires a drop-down event through the manager (which hands it on to the tool), or on the tool.</summary>
		private void FireDropdownEvent(ToolbarEventIds id, EventArgs e)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null)
				manager.FireEvent(id, e);
			else if (id == ToolbarEventIds.BeforeToolDropdown)
				this.OnBeforeToolDropdown((BeforeToolDropdownEventArgs)e);
			else if (id == ToolbarEventIds.AfterToolDropdown)
				this.OnAfterToolDropdown((ToolDropdownEventArgs)e);
			else
				this.OnAfterToolCloseup((ToolDropdownEventArgs)e);
		}

		internal void DropDown(Control owner, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay,
			bool closeIfAlreadyOpen, object alignRight, bool autocloseDropdown, object sourceControl)
		{
			this.DropDown(owner, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight is bool && (bool)alignRight,
				autocloseDropdown, sourceControl as Control, default(SplitMonitorAction), false);
		}

		/// <summary>Closes the tool's drop-down if it is open.</summary>
		internal void CloseDropDown()
		{
			if (this.dropDownList == null)
				return;
			this.dropDownList.Close();
			this.dropDownList = null;
		}

		internal void CloseDropDown(bool closeAll) { this.CloseDropDown(); }
		internal void ClosePopup() { this.CloseDropDown(); }
	}

	partial class PopupMenuTool
	{
		/// <summary>Joins the menu's tool instances to the manager's root tools of the same keys (their captions,
		/// shortcuts and state).</summary>
		internal void HookupToolsSharedProps()
		{
			this.Tools.HookUpTools();
		}

		/// <summary>Opens the menu at the screen point, as the manager's ShowPopup does.</summary>
		public void ShowPopup(Point screenPoint)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager != null)
				manager.ShowPopup(this.Key, screenPoint);
		}
	}

	partial class ToolsCollectionBase
	{
		/// <summary>Takes the tool out of the collection (telling the owner when notify is set).</summary>
		internal void RemoveHelper(ToolBase tool, bool notify) { this.RemoveHelper(tool, notify, false); }

		internal void RemoveHelper(ToolBase tool, bool notify, bool keepInstance)
		{
			if (!this.List.Contains(tool))
				return;
			if (notify && this.Owner != null)
				this.Owner.OnBeforeToolRemovedFromCollection(tool, this);
			this.InternalRemove(tool);
			tool.InternalSetParentCollection(null);
			if (notify && this.Owner != null)
				this.Owner.OnToolRemovedFromCollection(tool, this);
		}

		/// <summary>Puts the tool in the collection at the index (clamped to the collection), telling the owner when
		/// notify is set; returns the index it went to.</summary>
		internal int InternalInsertAt(ToolBase tool, int index, bool notify)
		{
			index = Math.Max(0, Math.Min(index, this.List.Count));
			this.InternalInsert(index, tool);
			tool.InternalSetParentCollection(this);
			if (notify && this.Owner != null)
				this.Owner.OnToolAddedToCollection(tool, this);
			return index;
		}

		/// <summary>Moves a tool of the collection to the index.</summary>
		internal void ChangeIndexOf(ToolBase tool, int newIndex)
		{
			if (!this.List.Contains(tool))
				return;
			this.InternalRemove(tool);
			this.InternalInsertAt(tool, newIndex, false);
		}

		/// <summary>Whether any tool of the collection is visible.</summary>
		internal bool ContainsVisibleTools(bool ignoreMdiMergeHidden)
		{
			foreach (ToolBase tool in this.List)
				if (tool.VisibleResolved)
					return true;
			return false;
		}
	}
}
