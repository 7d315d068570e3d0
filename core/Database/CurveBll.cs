/*
 * Writes detector samples into the Curve table and later moves them onto the inject's origin.
 * CurveAppend stores rows with the InjectIndex given, normally 0. CurveInject and CurveInjectMark
 * then subtract the inject's time, volume and CV from rows still at 0 and set them to 1. Value
 * rows and mark rows are handled separately, told apart by whether SignalString is NULL. Rows
 * appended after a shift move only with the next one.
 */
using System;
using System.Collections.Generic;
using CDSystem.Parameter;
using Microsoft.Data.Sqlite;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// Stores the running result's curve samples and applies the inject shift to them.
    /// </summary>
    public class CurveBll
    {
        /// <summary>
        /// The single shared instance, created with the class; the private constructor allows no
        /// other.
        /// </summary>
        private static readonly CurveBll _instance = new CurveBll();

        private CurveBll()
        {
        }

        public static CurveBll GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Stores the samples in one transaction.
        /// </summary>
        public void CurveAppend(List<SignalItem> items)
        {
            // All inserts share one connection, transaction and command, whose parameters are
            // bound once and refilled per item. If an insert throws, Commit is never reached and
            // disposing the transaction rolls back every row of this call. An empty list commits
            // an empty transaction.
            using (var connection = DbHelper.Open())
            using (var transaction = connection.BeginTransaction())
            using (var command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = "INSERT INTO Curve (Kind, Time, Volume, CV, Signal, SignalString, InjectIndex) "
                    + "VALUES ($kind, $time, $volume, $cv, $signal, $signalString, $injectIndex)";
                var kind = command.Parameters.Add("$kind", SqliteType.Integer);
                var time = command.Parameters.Add("$time", SqliteType.Real);
                var volume = command.Parameters.Add("$volume", SqliteType.Real);
                var cv = command.Parameters.Add("$cv", SqliteType.Real);
                var signal = command.Parameters.Add("$signal", SqliteType.Real);
                var signalString = command.Parameters.Add("$signalString", SqliteType.Text);
                var injectIndex = command.Parameters.Add("$injectIndex", SqliteType.Integer);
                foreach (var item in items)
                {
                    kind.Value = item.Kind;
                    time.Value = item.Time;
                    volume.Value = item.Volume;
                    cv.Value = item.CV;
                    signal.Value = item.Signal;
                    // A null SignalString has to become DBNull to be stored as SQL NULL, and that
                    // NULL is what makes the row a value sample for CurveInject instead of a mark
                    // sample.
                    signalString.Value = (object)item.SignalString ?? DBNull.Value;
                    injectIndex.Value = item.InjectIndex;
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Subtracts the inject offsets from the value samples not shifted yet and marks them shifted.
        /// </summary>
        public void CurveInject(float time, float volume, float cv)
        {
            Shift("SignalString IS NULL", time, volume, cv);
        }

        /// <summary>
        /// The same as CurveInject, for the text (mark) samples.
        /// </summary>
        public void CurveInjectMark(float time, float volume, float cv)
        {
            Shift("SignalString IS NOT NULL", time, volume, cv);
        }

        private static void Shift(string samples, float time, float volume, float cv)
        {
            // InjectIndex = 0 picks the rows not shifted yet, and setting it to 1 keeps a second
            // inject from shifting them again. For example, Time 10, Volume 20 and CV 30 shifted
            // by 1, 2 and 4 become 9, 18 and 26. samples is one of the two fixed filters above.
            DbHelper.Execute("UPDATE Curve SET Time = Time - $time, Volume = Volume - $volume, CV = CV - $cv, InjectIndex = 1 "
                + "WHERE InjectIndex = 0 AND " + samples,
                new SqliteParameter("$time", time),
                new SqliteParameter("$volume", volume),
                new SqliteParameter("$cv", cv));
        }
    }
}
