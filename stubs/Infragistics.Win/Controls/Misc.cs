// Stand-in for the absent Infragistics.Win.Misc controls (UltraLabel, UltraButton, UltraGroupBox,
// UltraGridBagLayoutManager), written from the callers in this repository. Each derives from the
// nearest Windows Forms control; appearances set on them are applied as colours, fonts and
// text alignment.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle { Default = 0, None, Rectangular, RectangularSolid, Rounded, BoxControl, HeaderSolid }
	public enum GroupBoxViewStyle { Default = 0, Office2000, Office2003, Office2007, VisualStudio2005, XP, Office = Office2003 }
	public enum GroupBoxHeaderPosition { Default = 0, TopLeft, TopCenter, TopRight, TopOnBorder, TopInsideBorder }

	/// <summary>Stand-in: a label.</summary>
	public class UltraLabel : Label
	{
		private ControlAppearance appearance;

		public UltraLabel() { this.appearance = new ControlAppearance(this); }

		/// <summary>The label's appearance; its colours, font and text alignment are applied.</summary>
		public AppearanceBase Appearance
		{
			get { return this.appearance.Appearance; }
			set
			{
				this.appearance.Appearance = value;
				if (value != null)
					this.TextAlign = AppearanceData.ContentAlignmentFromHVAlign(value.TextHAlign, value.TextVAlign);
			}
		}

		public Color BackColorInternal { get { return this.BackColor; } set { this.BackColor = value; } }
		public bool WrapText { get; set; } = true;

		/// <summary>The label's outer border: none, or a plain single border.</summary>
		public UIElementBorderStyle BorderStyleOuter
		{
			get { return this.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
			set { this.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}
		public UIElementBorderStyle BorderStyleInner { get; set; }
	}

	/// <summary>Stand-in: a push button.</summary>
	public class UltraButton : Button
	{
		private ControlAppearance appearance;

		public UltraButton() { this.appearance = new ControlAppearance(this); }

		public AppearanceBase Appearance { get { return this.appearance.Appearance; } set { this.appearance.Appearance = value; } }
		public Color BackColorInternal { get { return this.BackColor; } set { this.BackColor = value; } }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public bool ShowFocusRect { get; set; } = true;
	}

	/// <summary>Stand-in: a group box.</summary>
	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		/// <summary>Layout waits while the designer code sets the group box up.</summary>
		void ISupportInitialize.BeginInit() { this.SuspendLayout(); }
		void ISupportInitialize.EndInit() { this.ResumeLayout(); }

		public GroupBoxBorderStyle BorderStyle { get; set; }
		public GroupBoxViewStyle ViewStyle { get; set; }
		public GroupBoxHeaderPosition HeaderPosition { get; set; }
		public AppearanceBase Appearance { get; set; }
	}

	/// <summary>Stand-in: lays controls out on a grid by their constraints (cell, span, weight, fill).</summary>
	public class UltraGridBagLayoutManager : Component, ISupportInitialize
	{
		private Control container;
		private Hashtable constraints = new Hashtable();

		public UltraGridBagLayoutManager() { }
		public UltraGridBagLayoutManager(IContainer container) { if (container != null) container.Add(this); }

		public Control ContainerControl
		{
			get { return this.container; }
			set
			{
				if (this.container != null)
					this.container.Layout -= new LayoutEventHandler(this.OnContainerLayout);
				this.container = value;
				if (this.container != null)
					this.container.Layout += new LayoutEventHandler(this.OnContainerLayout);
			}
		}

		public bool ExpandToFitHeight { get; set; }
		public bool ExpandToFitWidth { get; set; }
		public Margins Margins { get; } = new Margins();

		/// <summary>The size a control has in its cell unless its constraint fills the cell.</summary>
		public void SetPreferredSize(Control control, Size size)
		{
			if (control != null)
				control.Size = size;
		}

		public void SetGridBagConstraint(Control control, GridBagConstraint constraint)
		{
			this.constraints[control] = constraint;
			if (this.container != null)
				this.container.PerformLayout();
		}

		public GridBagConstraint GetGridBagConstraint(Control control) { return this.constraints[control] as GridBagConstraint; }

		private void OnContainerLayout(object sender, LayoutEventArgs e)
		{
			GridBagLayout.Arrange(this.container.DisplayRectangle, this.constraints);
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { if (this.container != null) this.container.PerformLayout(); }
	}
}

namespace Infragistics.Win.Layout
{
	public enum AnchorType { Default = 0, Center, North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest }
	public enum FillType { None = 0, Horizontal, Vertical, Both }

	/// <summary>Stand-in: where a control sits in a grid-bag layout.</summary>
	public class GridBagConstraint
	{
		public int OriginX { get; set; }
		public int OriginY { get; set; }
		public int SpanX { get; set; } = 1;
		public int SpanY { get; set; } = 1;
		public float WeightX { get; set; }
		public float WeightY { get; set; }
		public AnchorType Anchor { get; set; }
		public FillType Fill { get; set; }
		public Insets Insets { get; set; } = new Insets();
	}

	/// <summary>Stand-in: the space around a control in its cell.</summary>
	public class Insets
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}

	/// <summary>Stand-in: a plain grid-bag arrangement: columns and rows share the space by weight.</summary>
	internal static class GridBagLayout
	{
		internal static void Arrange(Rectangle area, Hashtable constraints)
		{
			int cols = 0, rows = 0;
			foreach (GridBagConstraint c in constraints.Values)
			{
				cols = Math.Max(cols, c.OriginX + Math.Max(1, c.SpanX));
				rows = Math.Max(rows, c.OriginY + Math.Max(1, c.SpanY));
			}
			if (cols == 0 || rows == 0)
				return;
			float[] colW = new float[cols], rowW = new float[rows];
			foreach (GridBagConstraint c in constraints.Values)
			{
				colW[c.OriginX] = Math.Max(colW[c.OriginX], c.WeightX);
				rowW[c.OriginY] = Math.Max(rowW[c.OriginY], c.WeightY);
			}
			int[] xs = Split(area.X, area.Width, colW), ys = Split(area.Y, area.Height, rowW);
			foreach (DictionaryEntry de in constraints)
			{
				Control control = (Control)de.Key;
				GridBagConstraint c = (GridBagConstraint)de.Value;
				int x0 = xs[c.OriginX], x1 = xs[Math.Min(cols, c.OriginX + Math.Max(1, c.SpanX))];
				int y0 = ys[c.OriginY], y1 = ys[Math.Min(rows, c.OriginY + Math.Max(1, c.SpanY))];
				Rectangle cell = Rectangle.FromLTRB(x0 + c.Insets.Left, y0 + c.Insets.Top, x1 - c.Insets.Right, y1 - c.Insets.Bottom);
				Size size = control.Size;
				if (c.Fill == FillType.Horizontal || c.Fill == FillType.Both) size.Width = cell.Width;
				if (c.Fill == FillType.Vertical || c.Fill == FillType.Both) size.Height = cell.Height;
				int x = cell.X, y = cell.Y;
				if (c.Anchor == AnchorType.NorthEast || c.Anchor == AnchorType.East || c.Anchor == AnchorType.SouthEast) x = cell.Right - size.Width;
				else if (c.Anchor == AnchorType.Center || c.Anchor == AnchorType.North || c.Anchor == AnchorType.South || c.Anchor == AnchorType.Default) x = cell.X + (cell.Width - size.Width) / 2;
				if (c.Anchor == AnchorType.SouthEast || c.Anchor == AnchorType.South || c.Anchor == AnchorType.SouthWest) y = cell.Bottom - size.Height;
				else if (c.Anchor == AnchorType.Center || c.Anchor == AnchorType.East || c.Anchor == AnchorType.West || c.Anchor == AnchorType.Default) y = cell.Y + (cell.Height - size.Height) / 2;
				control.Bounds = new Rectangle(new Point(x, y), size);
			}
		}

		private static int[] Split(int start, int length, float[] weights)
		{
			float total = 0;
			foreach (float w in weights) total += w;
			int[] edges = new int[weights.Length + 1];
			edges[0] = start;
			for (int i = 0; i < weights.Length; i++)
				edges[i + 1] = edges[i] + (int)(total > 0 ? length * weights[i] / total : (float)length / weights.Length);
			edges[weights.Length] = start + length;
			return edges;
		}
	}
}
