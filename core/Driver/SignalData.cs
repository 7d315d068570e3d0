using System;

namespace CDSystem.Driver.Core.Interface
{
    /// <summary>
    /// One reading from the instrument driver: when it was taken and its value
    /// (a number, or text for channel and method names).
    /// </summary>
    public class SignalData
    {
        public DateTime DateTime { get; set; }
        public object Value { get; set; }
    }
}
