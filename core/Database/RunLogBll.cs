using System;
using Microsoft.Data.Sqlite;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// The stored run-log entries of results.
    /// </summary>
    public static class RunLogBll
    {
        /// <summary>
        /// Subtracts the inject offsets from this result's run logs not shifted yet and marks them shifted.
        /// </summary>
        public static void RunLogInject(Guid resultId, float time, float volume, float cv)
        {
            DbHelper.Execute("UPDATE RunLog SET Time = Time - $time, Volume = Volume - $volume, CV = CV - $cv, InjectIndex = 1 "
                + "WHERE ResultId = $resultId AND InjectIndex = 0",
                new SqliteParameter("$time", time),
                new SqliteParameter("$volume", volume),
                new SqliteParameter("$cv", cv),
                new SqliteParameter("$resultId", resultId.ToString()));
        }
    }
}
