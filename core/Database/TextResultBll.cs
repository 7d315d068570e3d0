using System;
using Microsoft.Data.Sqlite;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// The text notes stored with results.
    /// </summary>
    public static class TextResultBll
    {
        /// <summary>
        /// Deletes the stored note with this id.
        /// </summary>
        public static void RemoveToResult(Guid id)
        {
            DbHelper.Execute("DELETE FROM TextResult WHERE Id = $id", new SqliteParameter("$id", id.ToString()));
        }
    }
}
