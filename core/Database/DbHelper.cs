using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// Opens connections to the SQLite database and creates its tables on first use.
    /// </summary>
    public static class DbHelper
    {
        private const string SchemaResource = "CDSystem.Database.Schema.sql";
        private static readonly object _schemaLock = new object();
        private static readonly HashSet<string> _schemaApplied = new HashSet<string>();

        /// <summary>
        /// The database to use; by default CDSystem.db beside the program.
        /// </summary>
        public static string ConnectionString { get; set; } =
            "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CDSystem.db");

        /// <summary>
        /// Opens a connection to ConnectionString. The first connection to each connection string
        /// runs the embedded Schema.sql.
        /// </summary>
        public static SqliteConnection Open()
        {
            string connectionString = ConnectionString;
            var connection = new SqliteConnection(connectionString);
            try
            {
                connection.Open();
                lock (_schemaLock)
                {
                    if (!_schemaApplied.Contains(connectionString))
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = ReadSchema();
                            command.ExecuteNonQuery();
                        }
                        _schemaApplied.Add(connectionString);
                    }
                }
                return connection;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Runs one statement on a new connection.
        /// </summary>
        internal static void Execute(string sql, params SqliteParameter[] parameters)
        {
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A parameter whose null value is stored as NULL.
        /// </summary>
        internal static SqliteParameter Parameter(string name, object value)
        {
            return new SqliteParameter(name, value ?? DBNull.Value);
        }

        private static string ReadSchema()
        {
            using (var stream = typeof(DbHelper).Assembly.GetManifestResourceStream(SchemaResource))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
