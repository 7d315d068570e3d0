namespace CDSystem.Parameter
{
    /// <summary>
    /// One sample of a signal: its position on the three X bases and its value.
    /// </summary>
    public class SignalItem
    {
        /// <summary>
        /// Minutes since the run's start.
        /// </summary>
        public float Time { get; set; }
        public float Volume { get; set; }
        public float CV { get; set; }
        public float Signal { get; set; }

        /// <summary>
        /// The value of a text signal (channel or method name); null for value signals.
        /// </summary>
        public string SignalString { get; set; }

        /// <summary>
        /// (int)SignalEnum of the curve the sample belongs to.
        /// </summary>
        public int Kind { get; set; }

        /// <summary>
        /// 1 once the inject offset has been subtracted from Time, Volume and CV.
        /// </summary>
        public int InjectIndex { get; set; }

        public SignalItem Clone()
        {
            return (SignalItem)MemberwiseClone();
        }

        /// <summary>
        /// The backup file's line: Kind, Time, Volume, CV, Signal, SignalString and InjectIndex, comma-joined.
        /// </summary>
        public override string ToString()
        {
            return string.Join(",", Kind, Time, Volume, CV, Signal, SignalString, InjectIndex);
        }
    }
}
