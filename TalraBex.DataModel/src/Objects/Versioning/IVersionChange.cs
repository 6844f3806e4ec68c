/*
 * One file-version upgrade step: Update takes the project by ref, so it can replace the caller's
 * Project instance as well as change it.
 */
namespace TalraBex.DataModel.Objects.Versioning
{
    public interface IVersionChange
    {
        void Update(ref Project xiProject);
        string VersionNumber { get;}
    }
}
