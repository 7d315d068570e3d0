/*
 * Holds the state of one chart curve: an observable source of SignalItem points, a separate
 * SignalItem queue, a name, a tick time, a float flag and its legend model. Clear empties both
 * collections but leaves name, time, flag and model unchanged.
 */
using Microsoft.Research.DynamicDataDisplay.DataSources;
using CDSystem.Parameter;
using System;
using System.Collections.Generic;

namespace CDSystem.Chart.ViewModel
{
    public class CurveDataQueueChart
    {
        public CurveDataQueueChart()
        {
            XYSource = new ObservableDataSource<SignalItem>();
            CachesQueue = new Queue<SignalItem>();
            // new DateTime() equals DateTime.MinValue, which the tick time keeps until a caller
            // assigns one.
            TickTime = new DateTime();
        }

        public bool IsFloat { get; set; }

        public void Clear() {
            XYSource.Clear();
            CachesQueue.Clear();
        }
        public String CurveName { get; set; }
        public DateTime TickTime { get; set; }
        public ObservableDataSource<SignalItem> XYSource { get; set; }
        public CurveLegendItemViewModel Model { get; set; }
        public Queue<SignalItem> CachesQueue { get; set; }
    }
}
