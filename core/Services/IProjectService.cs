namespace CDSystem.Core.Services
{
    public interface IProjectService
    {
        /// <summary>
        /// The current project's id (the database's project folder id).
        /// </summary>
        int CurrentProjectPath { get; }
    }
}
