namespace CDSystem.Sensor
{
    /// <summary>
    /// The run's parameters that turn time into volume and column volumes (CV), and the run's extent so far.
    /// </summary>
    public static class SystemParam
    {
        /// <summary>
        /// The flow rate in mL/min, set by the host.
        /// </summary>
        public static double FlowRate { get; set; } = 1;

        /// <summary>
        /// The volume (mL) and the CV at the last change of column; CV counts from there.
        /// </summary>
        public static double VolumeBeforeChange { get; set; }
        public static double CvBeforeChange { get; set; }

        /// <summary>
        /// The column that CV is based on.
        /// </summary>
        public static ColumnInfo BaseOnItem { get; } = new ColumnInfo();

        /// <summary>
        /// The largest time (min) and volume (mL) reached in the run.
        /// </summary>
        public static double TotalRunTime { get; set; }
        public static double TotalVolume { get; set; }

        /// <summary>
        /// The volume (mL) delivered after the given minutes at the current flow rate.
        /// </summary>
        public static double GetVolumeByTime(double minutes)
        {
            return minutes * FlowRate;
        }
    }

    /// <summary>
    /// A column, as far as the CV axis needs it.
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// The column volume in mL, set by the host.
        /// </summary>
        public double ColumnVolume { get; set; } = 1;
    }
}
