/*
 * Copies font settings from one Infragistics appearance to another, with trace lines marking entry
 * and exit; the constructor does nothing but trace.
 */
using Infragistics.Win;
using TalraBex.Utils.Trace;
namespace TalraBex.ControlLib.Grid.Editors
{
	public class GridEditorHelper
	{
		public GridEditorHelper()
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridEditorHelper.GridEditorHelper()");

			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridEditorHelper.GridEditorHelper()");
		}
 
		/// <summary>
		/// Assigns name, point size, bold, italic, underline and strikeout through the target's
		/// FontData. The reference passed by ref is never replaced, and other appearance settings
		/// such as colours are left as they were.
		/// </summary>
		public static void CopyAppearanceFontData(ref AppearanceBase xiAppearanceToChange, AppearanceBase xiAppearanceToCopy)
		{
			Trace.Write(eTraceLevel.UICONTROL,"Entry: GridEditorHelper.AppearanceFromAppearance()");

			xiAppearanceToChange.FontData.Name = xiAppearanceToCopy.FontData.Name;
			xiAppearanceToChange.FontData.SizeInPoints = xiAppearanceToCopy.FontData.SizeInPoints;
			xiAppearanceToChange.FontData.Bold = xiAppearanceToCopy.FontData.Bold;
			xiAppearanceToChange.FontData.Italic = xiAppearanceToCopy.FontData.Italic;
			xiAppearanceToChange.FontData.Underline = xiAppearanceToCopy.FontData.Underline;
			xiAppearanceToChange.FontData.Strikeout = xiAppearanceToCopy.FontData.Strikeout;

			Trace.Write(eTraceLevel.UICONTROL,"Exit: GridEditorHelper.AppearanceFromAppearance()");
		}	
	}
}
