/*
 * Keeps chart layouts in the CurveConfig table, one row per layout, keyed by its Guid stored as
 * text, with a name, the layout XML and two flags. Every query goes through Read with the same
 * column list in Select, so that list's order must match the positions 0 to 4 Read takes. Writes
 * go through DbHelper.Execute and touch only rows whose Id matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// Reads and writes the stored chart layouts. Lists come in the order the layouts were saved.
    /// </summary>
    public static class CurveConfigBll
    {
        private const string Select = "SELECT Id, ConfigName, Config, IsGlobal, IsDefault FROM CurveConfig";

        /// <summary>
        /// The layout with this id, or null.
        /// </summary>
        public static CurveConfig GetCurveConfig(Guid id)
        {
            // Ids are compared in their string form, the same form AddCurveConfig stores. When no
            // row matches, FirstOrDefault gives null.
            return Read(Select + " WHERE Id = $id", new SqliteParameter("$id", id.ToString())).FirstOrDefault();
        }

        public static List<CurveConfig> GetAllConfig()
        {
            // rowid grows with each insert, so this ordering gives the layouts in the order they
            // were added.
            return Read(Select + " ORDER BY rowid");
        }

        public static List<CurveConfig> GetGlobalCurveConfig()
        {
            return Read(Select + " WHERE IsGlobal = 1 ORDER BY rowid");
        }

        /// <summary>
        /// The personal (not global) layouts.
        /// </summary>
        public static List<CurveConfig> GetPersonCurveConfig()
        {
            return Read(Select + " WHERE IsGlobal = 0 ORDER BY rowid");
        }

        /// <summary>
        /// Stores a new layout; an empty Id is replaced by a new Guid first.
        /// </summary>
        public static void AddCurveConfig(CurveConfig config)
        {
            // The new Guid is written back into the caller's object, so after this call config.Id
            // names the stored row.
            if (config.Id == Guid.Empty) config.Id = Guid.NewGuid();
            DbHelper.Execute(
                "INSERT INTO CurveConfig (Id, ConfigName, Config, IsGlobal, IsDefault) VALUES ($id, $name, $config, $isGlobal, $isDefault)",
                new SqliteParameter("$id", config.Id.ToString()),
                DbHelper.Parameter("$name", config.ConfigName),
                DbHelper.Parameter("$config", config.Config),
                new SqliteParameter("$isGlobal", config.IsGlobal),
                new SqliteParameter("$isDefault", config.IsDefault));
        }

        public static void DeleteCurveConfig(Guid id)
        {
            // An id that matches no row deletes nothing and raises no error.
            DbHelper.Execute("DELETE FROM CurveConfig WHERE Id = $id", new SqliteParameter("$id", id.ToString()));
        }

        /// <summary>
        /// Replaces the XML of the layout with this id.
        /// </summary>
        public static void UpdateCurveConfigById(Guid id, string xml)
        {
            DbHelper.Execute("UPDATE CurveConfig SET Config = $config WHERE Id = $id",
                DbHelper.Parameter("$config", xml),
                new SqliteParameter("$id", id.ToString()));
        }

        /// <summary>
        /// Opens its own connection for each call and returns a new list, which is empty when no
        /// row matches. A stored Id that is not a Guid makes Guid.Parse throw. A NULL name or XML
        /// comes back as null, and the stored 0 or 1 flags are read as booleans.
        /// </summary>
        private static List<CurveConfig> Read(string sql, params SqliteParameter[] parameters)
        {
            var configs = new List<CurveConfig>();
            using (var connection = DbHelper.Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddRange(parameters);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        configs.Add(new CurveConfig
                        {
                            Id = Guid.Parse(reader.GetString(0)),
                            ConfigName = reader.IsDBNull(1) ? null : reader.GetString(1),
                            Config = reader.IsDBNull(2) ? null : reader.GetString(2),
                            IsGlobal = reader.GetBoolean(3),
                            IsDefault = reader.GetBoolean(4)
                        });
                    }
                }
            }
            return configs;
        }
    }
}
