namespace TalraBex.DataModel.Objects.Versioning
{
    using System;
    using System.Windows.Forms;

	public class ChangeTo1_0_0 : IVersionChange
	{
		#region Construction
		public ChangeTo1_0_0()
		{
		}
		#endregion Construction
		
		#region Interface IVersionChange
		public void Update( ref Project xiProject ) 
		{
			// Only files with no version are changed. Setting FileVersion afterwards means running
			// this again does nothing.
			if( xiProject.FileVersion == Project.NoVersion )
			{
				foreach( ActivityGroup nextActivity in xiProject.ActivityGroups )
				{     
					if (nextActivity.Type != eActivityGroupType.ProjectProcess)
					{
						//Make non-projectprocess baseline enddates = minimum date
						//if baselineenddate was set on or before the minimum date
						if (nextActivity.BaselineEndDate.Date <= Common.DateFormat.GlobalMinDate)
						{
							nextActivity.BaselineEndDate = Common.DateFormat.GlobalMinDate;
						}
						else
						{
							//Make non-projectprocess baselines = enddates if baseline hasn't been 
							//specifed and is otherwise equal
							if ( nextActivity.StartDate == nextActivity.BaselineStartDate )
							{
								// An end exactly one day before the baseline end, with the same
								// start, counts as an unset baseline. For example, end day 10 with
								// baseline end day 11 gives baseline end day 10.
								if( nextActivity.EndDate.AddDays(1) == nextActivity.BaselineEndDate)
								{
									nextActivity.BaselineEndDate = nextActivity.EndDate;
								}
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
				return "1.0.0";
			}
		}
		#endregion
	}
}
