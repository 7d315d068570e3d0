// Stand-in for the instrument driver (the detector device): it writes computed readings into
// GlobalSensorData.SignalDatasDic the way the driver does during a run.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CDSystem.Driver.Core.Interface;
using CDSystem.Parameter;
using CDSystem.Sensor;

namespace CDSystem.Driver.Detector
{
    /// <summary>
    /// Every period, adds one reading per signal to GlobalSensorData.SignalDatasDic. The reading is a
    /// baseline with a few Gaussian peaks, computed from the time since Start and repeating every
    /// <see cref="CycleMinutes"/> minutes.
    /// </summary>
    public class DetectorSimulator
    {
        private const double CycleMinutes = 6.0;
        private static readonly double[] PeakCentres = { 1.0, 2.5, 4.0 };
        private static readonly double[] PeakHeights = { 80.0, 50.0, 30.0 };
        private const double PeakWidth = 0.15;

        private readonly SignalEnum[] _signals;
        private readonly int _periodMs;
        private Timer _timer;
        private DateTime _start;

        public DetectorSimulator(IEnumerable<SignalEnum> signals, int periodMs = 200)
        {
            _signals = signals.ToArray();
            _periodMs = periodMs;
        }

        /// <summary>Starts producing readings; the elapsed time counts from now.</summary>
        public void Start()
        {
            Stop();
            _start = DateTime.Now;
            _timer = new Timer(Tick, null, 0, _periodMs);
        }

        /// <summary>Stops producing readings.</summary>
        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void Tick(object state)
        {
            DateTime now = DateTime.Now;
            double minutes = (now - _start).TotalMinutes % CycleMinutes;
            for (int i = 0; i < _signals.Length; i++)
            {
                BlockingCollection<SignalData> buffer = GlobalSensorData.SignalDatasDic.GetOrAdd(
                    _signals[i], s => new BlockingCollection<SignalData>());
                buffer.Add(new SignalData { DateTime = now, Value = Compute(i, minutes) });
            }
        }

        /// <summary>
        /// The reading of the index-th signal at the given minute of the cycle: each signal has its
        /// own baseline and smaller peaks than the one before it, so the curves differ.
        /// </summary>
        private static double Compute(int index, double minutes)
        {
            double value = 2.0 + 10.0 * index;
            for (int k = 0; k < PeakCentres.Length; k++)
            {
                double d = (minutes - PeakCentres[k]) / PeakWidth;
                value += PeakHeights[k] / (index + 1) * Math.Exp(-0.5 * d * d);
            }
            return value;
        }
    }
}
