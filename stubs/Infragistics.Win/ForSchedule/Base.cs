// Stand-in: core pieces that the schedule part names and the core stand-in did not yet hold,
// in plain shapes written from UltraWinSchedule's callers.
namespace Infragistics.Win
{
	/// <summary>Stand-in: the border style of a tool tip, under the name the schedule views set it by.
	/// Each value stands for the element border style of the same meaning, which the tool tip keeps.</summary>
	public struct ToolTipBorderStyle
	{
		private readonly UIElementBorderStyle borderStyle;

		private ToolTipBorderStyle(UIElementBorderStyle borderStyle) { this.borderStyle = borderStyle; }

		public static readonly ToolTipBorderStyle None = new ToolTipBorderStyle(UIElementBorderStyle.None);
		public static readonly ToolTipBorderStyle FixedSingle = new ToolTipBorderStyle(UIElementBorderStyle.FixedSingle);

		public static implicit operator UIElementBorderStyle(ToolTipBorderStyle style) { return style.borderStyle; }
	}
}
