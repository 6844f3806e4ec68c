namespace TalraBex.DataModel.Objects.Versioning
{
	/// <summary>
	/// Brings a project loaded from an older file up to date, one format step after another.
	/// Each step changes only files of the version before it.
	/// </summary>
	public sealed class VersioningHelper
	{
		private static readonly IVersionChange[] mChanges = new IVersionChange[]
		{
			new ChangeTo1_0_0(),
			new ChangeTo1_1_0()
		};

		private VersioningHelper()
		{
		}

		public static void UpdateProjectVersion(ref Project xiProject)
		{
			foreach (IVersionChange lChange in mChanges)
			{
				lChange.Update(ref xiProject);
			}
		}
	}
}
