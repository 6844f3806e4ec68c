// Stand-in for the absent Infragistics.Win scroll bar, application styling runtime, formatted text,
// design-time and printing namespaces, as the callers in this repository name them. Scroll bars keep
// their range and value and raise their events; the runtime styler keeps its settings (no style is
// loaded); design-time editors edit nothing at run time.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
	public enum ScrollBarViewStyle { Default = 0, Standard, Office2007, VisualStudio2005, WindowsVista }

	/// <summary>Stand-in: the look settings of scroll bars.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ScrollBarLook : Infragistics.Shared.SubObjectBase
	{
		private AppearancesCollection appearances;

		public ScrollBarLook() { }
		public ScrollBarLook(AppearancesCollection appearances) { this.appearances = appearances; }

		public AppearancesCollection Appearances { get { return this.appearances; } }
		public ScrollBarViewStyle ViewStyle { get; set; }
		public AppearanceBase Appearance { get; set; }
		public AppearanceBase ButtonAppearance { get; set; }
		public AppearanceBase ThumbAppearance { get; set; }
		public AppearanceBase TrackAppearance { get; set; }
	}

	/// <summary>Stand-in: a scroll bar's range and value; changes raise Scroll and ValueChanged.</summary>
	public class ScrollBarInfo
	{
		private Control control;
		private int minimum, maximum = 100, value, smallChange = 1, largeChange = 10;

		public ScrollBarInfo(Control control, Orientation orientation, AppearancesCollection appearances)
		{
			this.control = control;
			this.Orientation = orientation;
			this.Appearances = appearances;
		}

		public Control Control { get { return this.control; } }
		public Orientation Orientation { get; private set; }
		public AppearancesCollection Appearances { get; private set; }
		public ScrollBarLook ScrollBarLook { get; set; }
		public ScrollBarViewStyle ViewStyle { get; set; }
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;

		public int Minimum { get { return this.minimum; } set { this.minimum = value; this.Value = this.value; } }
		public int Maximum { get { return this.maximum; } set { this.maximum = value; this.Value = this.value; } }
		public int SmallChange { get { return this.smallChange; } set { this.smallChange = Math.Max(0, value); } }
		public int LargeChange { get { return this.largeChange; } set { this.largeChange = Math.Max(0, value); } }

		/// <summary>The highest value the thumb can be dragged to.</summary>
		public int MaximumDragValue { get { return Math.Max(this.minimum, this.maximum - Math.Max(this.largeChange, 1) + 1); } }

		public int Value
		{
			get { return this.value; }
			set
			{
				int v = Math.Max(this.minimum, Math.Min(this.MaximumDragValue, value));
				if (v == this.value)
					return;
				this.value = v;
				EventHandler h = this.ValueChanged;
				if (h != null)
					h(this, EventArgs.Empty);
			}
		}

		public event ScrollEventHandler Scroll;
		public event EventHandler ValueChanged;

		/// <summary>Moves the value as the scroll type says and raises Scroll.</summary>
		public void PerformAction(ScrollEventType type)
		{
			int old = this.value, v = old;
			switch (type)
			{
				case ScrollEventType.SmallDecrement: v -= this.smallChange; break;
				case ScrollEventType.SmallIncrement: v += this.smallChange; break;
				case ScrollEventType.LargeDecrement: v -= this.largeChange; break;
				case ScrollEventType.LargeIncrement: v += this.largeChange; break;
				case ScrollEventType.First: v = this.minimum; break;
				case ScrollEventType.Last: v = this.MaximumDragValue; break;
			}
			v = Math.Max(this.minimum, Math.Min(this.MaximumDragValue, v));
			ScrollEventHandler h = this.Scroll;
			ScrollEventArgs e = new ScrollEventArgs(type, old, v, this.Orientation == Orientation.Horizontal ? ScrollOrientation.HorizontalScroll : ScrollOrientation.VerticalScroll);
			if (h != null)
				h(this, e);
			this.Value = e.NewValue;
		}
	}

	/// <summary>Stand-in: a scroll bar element: arrow buttons at each end that step the value, and a thumb.</summary>
	public class ScrollBarUIElement : UIElement
	{
		private ScrollBarInfo info;

		public ScrollBarUIElement(UIElement parent, ScrollBarInfo scrollBarInfo) : base(parent) { this.info = scrollBarInfo; }

		public ScrollBarInfo ScrollBarInfo { get { return this.info; } }
		public Orientation Orientation { get { return this.info == null ? Orientation.Vertical : this.info.Orientation; } }
		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		private bool Horizontal { get { return this.info != null && this.info.Orientation == Orientation.Horizontal; } }
		private int ButtonExtent { get { return this.Horizontal ? Math.Min(this.Rect.Height, this.Rect.Width / 2) : Math.Min(this.Rect.Width, this.Rect.Height / 2); } }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			if (this.info == null)
				return;
			Rectangle r = this.Rect;
			int b = this.ButtonExtent;
			int range = Math.Max(1, this.info.Maximum - this.info.Minimum + 1);
			int track = (this.Horizontal ? r.Width : r.Height) - 2 * b;
			if (track <= 0)
				return;
			int thumb = Math.Max(8, track * Math.Min(range, Math.Max(1, this.info.LargeChange)) / range);
			int pos = b + (track - thumb) * (this.info.Value - this.info.Minimum) / Math.Max(1, this.info.MaximumDragValue - this.info.Minimum);
			Rectangle t = this.Horizontal ? new Rectangle(r.X + pos, r.Y + 1, thumb, r.Height - 2) : new Rectangle(r.X + 1, r.Y + pos, r.Width - 2, thumb);
			drawParams.Graphics.FillRectangle(SystemBrushes.ControlDark, t);
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (this.info == null || e.Button != MouseButtons.Left)
				return false;
			int offset = this.Horizontal ? e.X - this.Rect.X : e.Y - this.Rect.Y;
			int extent = this.Horizontal ? this.Rect.Width : this.Rect.Height;
			int b = this.ButtonExtent;
			if (offset < b) this.info.PerformAction(ScrollEventType.SmallDecrement);
			else if (offset >= extent - b) this.info.PerformAction(ScrollEventType.SmallIncrement);
			else if (offset < extent / 2) this.info.PerformAction(ScrollEventType.LargeDecrement);
			else this.info.PerformAction(ScrollEventType.LargeIncrement);
			this.Invalidate();
			return true;
		}
	}
}

namespace Infragistics.Win.AppStyling
{
	/// <summary>Stand-in: styling helpers; with no style loaded, synchronising settings changes nothing.</summary>
	public static class StyleUtilities
	{
		public static void SynchronizeComponentRoleSettingsOnChildren(Control control, bool useAppStyling, string styleSetName, bool recursive, string styleLibraryName)
		{
		}
	}
}

namespace Infragistics.Win.AppStyling.Runtime
{
	public enum ApplyAppStyling { Default = 0, Always, Never, OnlyIfFormInherits, On = Always, Off = Never, ControlLevel, ControlIsNotStyled, ApplyIGAppStyling = Always, DoNotApplyIGAppStyling = Never }

	/// <summary>Stand-in: the styling settings given to a standard control.</summary>
	public class InboxControlStyleSettings
	{
		public InboxControlStyleSettings(string styleSetName, DefaultableBoolean useAppStyling)
		{
			this.StyleSetName = styleSetName;
			this.UseAppStyling = useAppStyling;
		}

		public string StyleSetName { get; set; }
		public DefaultableBoolean UseAppStyling { get; set; }
	}

	/// <summary>Stand-in: keeps styling settings for standard controls (no style is loaded to apply).</summary>
	[ProvideProperty("StyleSettings", typeof(Control))]
	public class InboxControlStyler : Component, IExtenderProvider, ISupportInitialize
	{
		private Hashtable settings = new Hashtable();

		// The styler keeps its settings as they are given; nothing waits for the end of initialisation.
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		public string DefaultStyleSetName { get; set; }
		public string DefaultStyleLibraryName { get; set; }

		public InboxControlStyler() { }
		public InboxControlStyler(IContainer container) { if (container != null) container.Add(this); }

		public ApplyAppStyling ApplyAppStyling { get; set; }

		public InboxControlStyleSettings GetStyleSettings(Control control) { return this.settings[control] as InboxControlStyleSettings; }
		public void SetStyleSettings(Control control, InboxControlStyleSettings value) { this.settings[control] = value; }
		public bool CanExtend(object extendee) { return extendee is Control; }
	}
}

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>Stand-in: a parsed formatted (markup) text: the plain text without its tags.</summary>
	[Serializable]
	public class ParsedFormattedTextValue
	{
		private string value;

		/// <summary>Stand-in: the kinds of markup a parse accepts.</summary>
		[Flags]
		public enum ValueType { PlainText = 0, Formatting = 1, Links = 2, All = 3, TextPlusIneffectiveTags = 4 }

		public ParsedFormattedTextValue(string value) { this.value = value; }

		/// <summary>Parses markup; text whose tags do not pair up is refused with an error.</summary>
		public static ParsedFormattedTextValue Parse(string rawText, ValueType valueType, out Exception error)
		{
			error = null;
			string text = rawText ?? string.Empty;
			int depth = 0;
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(text, "<(/?)([a-zA-Z]+)[^>]*?(/?)>"))
			{
				if (m.Groups[3].Value == "/")
					continue;
				depth += m.Groups[1].Value == "/" ? -1 : 1;
				if (depth < 0)
					break;
			}
			if (depth != 0)
			{
				error = new FormatException("The formatted text has unbalanced tags.");
				return null;
			}
			return new ParsedFormattedTextValue(text);
		}

		/// <summary>The size the plain text needs in the control's font (wrapped at the width when it is positive).</summary>
		public Size CalcSize(Control control, ref AppearanceData appearance, int width)
		{
			Font baseFont = control == null ? Control.DefaultFont : control.Font;
			Font font = appearance.CreateFont(baseFont) ?? baseFont;
			return width > 0
				? TextRenderer.MeasureText(this.PlainText, font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak)
				: TextRenderer.MeasureText(this.PlainText, font);
		}

		/// <summary>The markup as given.</summary>
		public string Value { get { return this.value; } }

		/// <summary>The text with its tags removed.</summary>
		public string PlainText { get { return System.Text.RegularExpressions.Regex.Replace(this.value ?? string.Empty, "<[^>]*>", string.Empty); } }

		public override string ToString() { return this.PlainText; }
	}

	/// <summary>Stand-in: the editing state of a formatted text editor.</summary>
	public class FormattedTextEditInfo
	{
		internal FormattedTextEditInfo(EmbeddableEditorBase editor) { this.Editor = editor; }
		public EmbeddableEditorBase Editor { get; private set; }
	}

	/// <summary>Stand-in: a formatted text editor, shown as a plain rich text box.</summary>
	public class UltraFormattedTextEditor : RichTextBox
	{
		private FormattedTextEditInfo editInfo;

		public bool IsInEditMode { get { return this.Focused; } }

		public FormattedTextEditInfo EditInfo
		{
			get
			{
				if (this.editInfo == null)
					this.editInfo = new FormattedTextEditInfo(new EditorWithText());
				return this.editInfo;
			}
		}

		public object Value { get { return this.Text; } set { this.Text = value == null ? string.Empty : new ParsedFormattedTextValue(value.ToString()).PlainText; } }
	}
}

namespace Infragistics.Win.Design
{
	/// <summary>Stand-in: design-time image editor (edits nothing at run time).</summary>
	public class ImageEditorEx : UITypeEditor { }

	/// <summary>Stand-in: design-time editor of flags enumerations.</summary>
	public class DefaultableFlagsEnumerationUITypeEditor : UITypeEditor { }

	/// <summary>Stand-in: design-time editor of data types.</summary>
	public class DataTypeUITypeEditor : UITypeEditor { }
}

namespace Infragistics.Win
{
	/// <summary>Stand-in: a filter told before and after an element creates its children; returning true
	/// from BeforeCreateChildElements means the filter positioned them itself.</summary>
	public interface IUIElementCreationFilter
	{
		bool BeforeCreateChildElements(UIElement parent);
		void AfterCreateChildElements(UIElement parent);
	}
}

namespace Infragistics.Win.Printing
{
	/// <summary>Stand-in: the print document of the printing namespace that the grids and schedule
	/// import; none of its own members are called, so it is a plain print document.</summary>
	public class UltraPrintDocument : System.Drawing.Printing.PrintDocument { }
}

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>Stand-in: the tool tip manager of the namespace that the schedule and toolbars import;
	/// it shows a control's tool tip text through the Windows Forms tool tip.</summary>
	[ProvideProperty("UltraToolTip", typeof(Control))]
	public class UltraToolTipManager : Component, IExtenderProvider
	{
		private System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();

		public UltraToolTipManager() { }
		public UltraToolTipManager(IContainer container) { if (container != null) container.Add(this); }

		public bool CanExtend(object extendee) { return extendee is Control; }
		public string GetUltraToolTip(Control control) { return this.tip.GetToolTip(control); }
		public void SetUltraToolTip(Control control, string text) { this.tip.SetToolTip(control, text); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.tip.Dispose();
			base.Dispose(disposing);
		}
	}
}

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>Stand-in: a control that is a docking area (the toolbars test for it).</summary>
	public interface IDockingArea
	{
	}
}
