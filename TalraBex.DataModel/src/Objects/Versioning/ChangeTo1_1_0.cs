/*
 * Upgrades a project saved at version 1.0 to 1.1.0 by clearing the background and text colours of
 * the activity-group title column in the activity-group summary grid state. The version is stamped
 * whenever the 1.0 check passes, even if that view or grid state is absent, and projects at other
 * versions are left untouched.
 */
namespace TalraBex.DataModel.Objects.Versioning
{
    using System.Drawing;
    using System.Windows.Forms;
    using TalraBex.DataModel.UIState;

	public class ChangeTo1_1_0 : IVersionChange
	{
		#region Construction
		public ChangeTo1_1_0()
		{
		}
		#endregion Construction
		
		#region Interface IVersionChange
		public void Update( ref Project xiProject )
		{
			if( xiProject.FileMajorMinorVersion == Project.OnePointZero )
			{
				ActivityGroupSummaryViewState summaryState = xiProject.ViewState( eViewType.ActivityGroupSummary ) as ActivityGroupSummaryViewState;
				if( summaryState != null )
				{
					GridControlState controlState = summaryState.GetControlState( eControlType.ActivityGroupSummary ) as GridControlState;
					if( controlState != null )
					{
						foreach( GridControlState.ColumnLayoutData datum in controlState.Columns )
						{
							if( datum != null && datum.ColumnName == GridControlState.eColumnName.ActivityGroupTitle )
							{           
								datum.ColumnColour = Color.Empty;
								datum.ColumnTextColour = Color.Empty;
							}
						}
					}
				}
				xiProject.FileVersion = VersionNumber;
			}

		}
		public string VersionNumber
		{
			get
			{
				return "1.1.0";
			}
		}
		#endregion
	}
}
