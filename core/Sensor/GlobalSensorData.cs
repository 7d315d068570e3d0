using System.Collections.Concurrent;
using CDSystem.Driver.Core.Interface;
using CDSystem.Parameter;

namespace CDSystem.Sensor
{
    /// <summary>
    /// The buffers between the instrument driver and the chart. The driver writes while the plotter's
    /// threads read and enumerate, so both are concurrent collections.
    /// </summary>
    public static class GlobalSensorData
    {
        /// <summary>
        /// Samples with their time, volume and CV computed, waiting to be drawn.
        /// </summary>
        public static ConcurrentQueue<SignalItem> BlockingData { get; } = new ConcurrentQueue<SignalItem>();

        /// <summary>
        /// Raw readings per signal. The driver adds one collection for each signal it produces.
        /// </summary>
        public static ConcurrentDictionary<SignalEnum, BlockingCollection<SignalData>> SignalDatasDic { get; } =
            new ConcurrentDictionary<SignalEnum, BlockingCollection<SignalData>>();
    }
}
