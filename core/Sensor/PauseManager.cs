using System;

namespace CDSystem.Sensor
{
    /// <summary>
    /// Turns a reading's timestamp into the run's time axis.
    /// </summary>
    public static class PauseManager
    {
        /// <summary>
        /// When the current run started. The host sets it when a run starts; until then it is the
        /// moment this type was first used.
        /// </summary>
        public static DateTime RunStartTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Minutes from the run's start to the given time.
        /// </summary>
        public static double Convert2MinuteX(DateTime time)
        {
            return (time - RunStartTime).TotalMinutes;
        }
    }
}
