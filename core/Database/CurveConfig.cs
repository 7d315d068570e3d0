using System;

namespace CDSystem.Database.DbOperation
{
    /// <summary>
    /// A stored chart layout of the layout library.
    /// </summary>
    public class CurveConfig
    {
        public Guid Id { get; set; }
        public string ConfigName { get; set; }

        /// <summary>
        /// The layout (ChartConfigViewModel) as XML.
        /// </summary>
        public string Config { get; set; }

        /// <summary>
        /// True for a global layout, false for a personal one.
        /// </summary>
        public bool IsGlobal { get; set; }
        public bool IsDefault { get; set; }
    }
}
