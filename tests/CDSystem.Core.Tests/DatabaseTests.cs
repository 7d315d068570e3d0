/*
 * Runs the database layer against a real SQLite file. It covers layouts through CurveConfigBll,
 * the inject shift of Curve and RunLog rows, removal of a text result and the folder a new
 * database holds. Each test instance points DbHelper at its own temp file and deletes it in
 * Dispose, so every test starts empty. Execute and Rows reach the tables directly, to insert rows
 * the classes under test don't write and to read back raw columns. The Database collection keeps
 * these tests from running in parallel while they share the static connection string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CDSystem.Database.DbOperation;
using CDSystem.Parameter;
using Microsoft.Data.Sqlite;
using Xunit;

namespace CDSystem.Core.Tests
{
    /// <summary>
    /// Each test runs on a new database file.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public DatabaseTests()
        {
            DbHelper.ConnectionString = "Data Source=" + _path;
        }

        public void Dispose()
        {
            // Microsoft.Data.Sqlite pools connections, and a pooled connection can keep the file
            // open, so the pools are cleared before File.Delete.
            SqliteConnection.ClearAllPools();
            File.Delete(_path);
        }

        [Fact]
        public void SavedLayoutsAreListedAllGlobalAndPersonal()
        {
            var global = new CurveConfig { ConfigName = "G", Config = "<g/>", IsGlobal = true };
            // An empty name must come back unchanged, and IsDefault set on a personal layout
            // checks that the two flags are stored apart.
            var personal = new CurveConfig { ConfigName = "", Config = "<p/>", IsDefault = true };
            CurveConfigBll.AddCurveConfig(global);
            CurveConfigBll.AddCurveConfig(personal);

            // AddCurveConfig filled in the empty Id. The expected order, global then personal, is
            // the insert order.
            Assert.NotEqual(Guid.Empty, global.Id);
            var stored = CurveConfigBll.GetCurveConfig(personal.Id);
            Assert.Equal(("", "<p/>", false, true), (stored.ConfigName, stored.Config, stored.IsGlobal, stored.IsDefault));
            Assert.Equal(new[] { global.Id, personal.Id }, CurveConfigBll.GetAllConfig().Select(c => c.Id));
            Assert.Equal(new[] { global.Id }, CurveConfigBll.GetGlobalCurveConfig().Select(c => c.Id));
            Assert.Equal(new[] { personal.Id }, CurveConfigBll.GetPersonCurveConfig().Select(c => c.Id));
        }

        [Fact]
        public void UpdateAndDeleteTouchOnlyTheirLayout()
        {
            var first = new CurveConfig { ConfigName = "A", Config = "<a/>" };
            var second = new CurveConfig { ConfigName = "B", Config = "<b/>" };
            CurveConfigBll.AddCurveConfig(first);
            CurveConfigBll.AddCurveConfig(second);

            CurveConfigBll.UpdateCurveConfigById(first.Id, "<new/>");
            Assert.Equal("<new/>", CurveConfigBll.GetCurveConfig(first.Id).Config);
            Assert.Equal("<b/>", CurveConfigBll.GetCurveConfig(second.Id).Config);

            CurveConfigBll.DeleteCurveConfig(first.Id);
            Assert.Null(CurveConfigBll.GetCurveConfig(first.Id));
            Assert.Equal(new[] { second.Id }, CurveConfigBll.GetAllConfig().Select(c => c.Id));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InjectShiftsOnlyUnshiftedSamplesOfItsKind(bool mark)
        {
            // Four rows: a value sample and a mark sample, each once unshifted (InjectIndex 0) and
            // once already shifted (InjectIndex 1). All start at Time 10, Volume 20, CV 30.
            CurveBll.GetInstance().CurveAppend(new List<SignalItem>
            {
                new SignalItem { Kind = (int)SignalEnum.UV, Time = 10, Volume = 20, CV = 30, Signal = 1 },
                new SignalItem { Kind = (int)SignalEnum.UV, Time = 10, Volume = 20, CV = 30, Signal = 2, InjectIndex = 1 },
                new SignalItem { Kind = (int)SignalEnum.MethodName, Time = 10, Volume = 20, CV = 30, SignalString = "M1" },
                new SignalItem { Kind = (int)SignalEnum.MethodName, Time = 10, Volume = 20, CV = 30, SignalString = "M2", InjectIndex = 1 },
            });

            if (mark) CurveBll.GetInstance().CurveInjectMark(1, 2, 4);
            else CurveBll.GetInstance().CurveInject(1, 2, 4);

            // Only the unshifted row of the chosen kind moves: row 0 for CurveInject, row 2 for
            // the mark variant. It moves to 10 - 1 = 9, 20 - 2 = 18 and 30 - 4 = 26, with
            // InjectIndex 1. Rows already at 1 stay put, and so does the unshifted row of the
            // other kind.
            var expected = new List<string> { "10,20,30,0", "10,20,30,1", "10,20,30,0", "10,20,30,1" };
            expected[mark ? 2 : 0] = "9,18,26,1";
            Assert.Equal(expected, Rows("SELECT Time, Volume, CV, InjectIndex FROM Curve ORDER BY rowid"));
        }

        [Fact]
        public void RunLogInjectShiftsOnlyItsResultsUnshiftedLogs()
        {
            Guid result = Guid.NewGuid();
            Guid other = Guid.NewGuid();
            const string insert = "INSERT INTO RunLog (ResultId, Time, Volume, CV, LogText, InjectIndex) VALUES ($id, 10, 20, 30, 'log', $index)";
            // Three RunLog rows: this result unshifted, this result already shifted, and another
            // result unshifted. Only the first may change.
            Execute(insert, ("$id", result.ToString()), ("$index", 0));
            Execute(insert, ("$id", result.ToString()), ("$index", 1));
            Execute(insert, ("$id", other.ToString()), ("$index", 0));

            RunLogBll.RunLogInject(result, 1, 2, 4);

            Assert.Equal(new[] { "9,18,26,1", "10,20,30,1", "10,20,30,0" },
                Rows("SELECT Time, Volume, CV, InjectIndex FROM RunLog ORDER BY rowid"));
        }

        [Fact]
        public void RemoveToResultDeletesOnlyItsNote()
        {
            Guid removed = Guid.NewGuid();
            Guid kept = Guid.NewGuid();
            const string insert = "INSERT INTO TextResult (Id, TextContent) VALUES ($id, 'note')";
            Execute(insert, ("$id", removed.ToString()));
            Execute(insert, ("$id", kept.ToString()));

            TextResultBll.RemoveToResult(removed);

            // Only the kept note's Id remains, in the string form it was inserted with.
            Assert.Equal(new[] { kept.ToString() }, Rows("SELECT Id FROM TextResult"));
        }

        [Fact]
        public void NewDatabaseHasTheDefaultProjectFolder()
        {
            // The test expects a new database file to already hold folder 1 with this description
            // and no folder 2.
            Assert.Equal("Projects/Default", FolderBLL.GetDescription(1));
            Assert.Null(FolderBLL.GetDescription(2));
        }

        private static void Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = DbHelper.Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // Values are bound through AddWithValue, so the caller's CLR types decide how they
                // are stored.
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each row's columns, comma-joined.
        /// </summary>
        private static List<string> Rows(string sql)
        {
            var rows = new List<string>();
            using (var connection = DbHelper.Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each cell is joined in its default string form, so a REAL 9 reads as "9"
                        // and the expected texts can be written as whole numbers.
                        rows.Add(string.Join(",", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
                    }
                }
            }
            return rows;
        }
    }
}
