using Microsoft.Data.Sqlite;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// The projects' folders.
    /// </summary>
    public static class FolderBLL
    {
        /// <summary>
        /// The folder path of the project, or null if there is no such project.
        /// </summary>
        public static string GetDescription(int projectId)
        {
            using (var connection = DbHelper.Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Description FROM Folder WHERE Id = $id";
                command.Parameters.AddWithValue("$id", projectId);
                return command.ExecuteScalar() as string;
            }
        }
    }
}
