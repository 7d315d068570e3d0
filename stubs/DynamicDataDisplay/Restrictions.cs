// Stand-in for the DynamicDataDisplay chart library: the axis-range restriction that sets what a
// viewport shows, and the transform type named by the chart's model. Written from the callers in src.
using System;

namespace Microsoft.Research.DynamicDataDisplay.ViewportRestrictions
{
    /// <summary>
    /// A range of data values from Min to Max.
    /// </summary>
    public class DisplayRange
    {
        public DisplayRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }

        public double Max { get; }
    }

    /// <summary>
    /// Sets the X and Y ranges a viewport shows; a range left null leaves that axis as it was.
    /// Setting a range redraws the viewports that hold this restriction.
    /// </summary>
    public class ViewportAxesRangeRestriction
    {
        private DisplayRange _xRange;
        private DisplayRange _yRange;

        public DisplayRange XRange
        {
            get { return _xRange; }
            set { _xRange = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public DisplayRange YRange
        {
            get { return _yRange; }
            set { _yRange = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        internal event EventHandler Changed;
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Transforms
{
    /// <summary>
    /// Named by the chart's model as a property type only; it holds nothing.
    /// </summary>
    public class ScaleDataTransform
    {
    }
}
