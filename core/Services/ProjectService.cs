namespace CDSystem.Core.Services
{
    public class ProjectService : IProjectService
    {
        /// <summary>
        /// The host sets it when the user opens a project; 1 is the default project the database seeds.
        /// </summary>
        public int CurrentProjectPath { get; set; } = 1;
    }
}
