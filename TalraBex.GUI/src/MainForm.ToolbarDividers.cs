/*
 * Places group dividers on the standard, formatting and management toolbars, skipping any toolbar
 * that is null. Each toolbar is scanned in tool order, and certain tools mark where a new group
 * starts. The divider goes on the first visible tool at or after each marker, so hiding a marker
 * tool moves its divider rather than dropping it.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

using TalraBex.GUI.UIControls;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils;
using TalraBex.GUI.Practices;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;



namespace TalraBex.GUI
{
	/// <summary>
	/// Main application form
	/// </summary>
	public partial class MainForm : BaseForm
	{
		#region SetToolbarDividers
		private void SetToolbarDividers()
		{
			// Carries a pending divider from a marker tool to the next visible tool, which may be
			// the marker itself.
			bool dividerState = false;

			// Standard Toolbar
			if( this.usrToolbarStandard != null )
			{
				foreach( ToolBase tool in ((UltraToolbarBase)this.usrToolbarStandard ).Tools )
				{
					if(tool.Key == this.usrButtonToolPrint.Key || tool.Key == this.usrButtonToolCut.Key || 
						tool.Key == this.usrButtonToolUndo.Key)
					{
						dividerState = true;
					}

					// If Print is hidden, the first visible tool after it gets the divider
					// instead. Flags are only ever set to true here, never cleared.
					if( dividerState && tool.VisibleResolved)
					{
						tool.InstanceProps.IsFirstInGroup = true;
						dividerState = false;
					}
				}
				// Clears a divider still pending at the end of this toolbar so it does not move
				// onto the first tool of the next toolbar.
				dividerState = false;
			}

			// Formatting Toolbar
			if( this.usrToolbarFormatting != null )
			{
				foreach( ToolBase tool in ((UltraToolbarBase)this.usrToolbarFormatting).Tools )
				{
					if( tool.Key == this.usrButtonToolBulletIndent.Key || tool.Key == this.usrButtonToolHide.Key || 
						tool.Key == this.usrButtonToolUndo.Key || tool.Key == this.usrButtonToolIncreaseFontSize.Key ||
						tool.Key == this.usrStateButtonBold.Key || tool.Key == this.usrFontColour.Key )
					{
						dividerState = true;
					}

					if( dividerState && tool.VisibleResolved)
					{
						tool.InstanceProps.IsFirstInGroup = true;
						dividerState = false;
					}
				}
				dividerState = false;
			}

			// Management Toolbar
			if( this.usrToolbarManagement != null )
			{
				foreach( ToolBase tool in ((UltraToolbarBase)this.usrToolbarManagement).Tools )
				{
					if( tool.Key == this.usrButtonToolTimelineStandard.Key || tool.Key == this.usrMenuActionList.Key )
					{
						dividerState = true;
					}

					if( dividerState && tool.VisibleResolved)
					{
						tool.InstanceProps.IsFirstInGroup = true;
						dividerState = false;
					}
				}
				dividerState = false;
			}

		}
		#endregion SetToolbarDividers
	}
}
