// Stand-in for the DynamicDataDisplay chart library: line graphs, marker graphs for text points, and
// the small value types they use. Written from the callers in src, drawn in OnRender.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// A data point with a text instead of a Y value.
    /// </summary>
    public struct CPoint
    {
        public CPoint(double x, string text)
        {
            X = x;
            Text = text;
        }

        public double X { get; }

        public string Text { get; }
    }

    /// <summary>
    /// Names a graph.
    /// </summary>
    public class PenDescription
    {
        public PenDescription(string description)
        {
            DescriptionString = description;
        }

        public string DescriptionString { get; }
    }

    public static class ColorHelper
    {
        private static readonly Random _random = new Random();

        /// <summary>A new solid brush of a random, not too light colour.</summary>
        public static SolidColorBrush RandomBrush =>
            new SolidColorBrush(Color.FromRgb((byte)_random.Next(200), (byte)_random.Next(200), (byte)_random.Next(200)));
    }

    /// <summary>
    /// Draws the mapped points of its data source as a polyline with its pen through its plotter's
    /// transform, then calls the delegate set with SetInvalidateData.
    /// </summary>
    public class LineGraph : FrameworkElement, IPlotterElement
    {
        public static readonly DependencyProperty LinePenProperty = DependencyProperty.Register(
            nameof(LinePen), typeof(Pen), typeof(LineGraph),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        private Plotter2D _plotter;
        private Action<DrawingContext, LineGraph> _invalidateData;

        internal LineGraph(IPointDataSource source)
        {
            Source = source;
        }

        internal IPointDataSource Source { get; }

        public Pen LinePen
        {
            get { return (Pen)GetValue(LinePenProperty); }
            set { SetValue(LinePenProperty, value); }
        }

        public PenDescription Description { get; internal set; }

        /// <summary>The plotter's transform, or null while the graph is not on a plotter.</summary>
        public CoordinateTransform Transform => _plotter?.Viewport.Transform;

        /// <summary>The mapped points, in data units.</summary>
        public List<Point> VisiblePoints => GetPoints();

        Plotter IPlotterElement.Plotter => _plotter;

        /// <summary>Sets what is drawn after the graph's own line, each time it renders.</summary>
        public static void SetInvalidateData(LineGraph graph, Action<DrawingContext, LineGraph> invalidateData)
        {
            graph._invalidateData = invalidateData;
            graph.InvalidateVisual();
        }

        /// <summary>The data source's items mapped to points, in data units.</summary>
        public List<Point> GetPoints()
        {
            return Source.GetPoints().ToList();
        }

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
            Source.DataChanged += Source_DataChanged;
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            Source.DataChanged -= Source_DataChanged;
            _plotter = null;
        }

        private void Source_DataChanged(object sender, EventArgs e)
        {
            if (CheckAccess())
            {
                InvalidateVisual();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(InvalidateVisual));
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            var transform = Transform;
            if (transform == null)
            {
                return;
            }
            DrawData(dc, transform);
            _invalidateData?.Invoke(dc, this);
        }

        internal virtual void DrawData(DrawingContext dc, CoordinateTransform transform)
        {
            var pen = LinePen;
            var points = transform.DataToScreenAsList(Source.GetPoints());
            if (pen == null || points.Count < 2)
            {
                return;
            }
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                ctx.BeginFigure(points[0], false, false);
                ctx.PolyLineTo(points.Skip(1).ToList(), true, false);
            }
            geometry.Freeze();
            dc.DrawGeometry(null, pen, geometry);
        }
    }

    /// <summary>
    /// Text drawing shared by the chart elements.
    /// </summary>
    internal static class Draw
    {
        /// <summary>
        /// Draws text with its top-left at the given point, or its bottom-left when above is set.
        /// Returns the text's size.
        /// </summary>
        internal static Size Text(DrawingContext dc, Visual visual, string text, Brush brush, Point at, bool above = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return default(Size);
            }
            var formatted = Format(visual, text, brush);
            dc.DrawText(formatted, above ? new Point(at.X, at.Y - formatted.Height) : at);
            return new Size(formatted.Width, formatted.Height);
        }

        internal static string Label(double value)
        {
            return value.ToString("G4", CultureInfo.CurrentCulture);
        }

        internal static FormattedText Format(Visual visual, string text, Brush brush)
        {
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 11, brush ?? Brushes.Black, VisualTreeHelper.GetDpi(visual).PixelsPerDip);
        }

        /// <summary>Pixels between ticks along X and along Y, for the axes and the grid alike.</summary>
        internal const double XSpacing = 80;
        internal const double YSpacing = 50;

        /// <summary>Evenly spaced values from min to max, about one per spacing pixels of length.</summary>
        internal static IEnumerable<double> Ticks(double min, double max, double length, double spacing)
        {
            int count = Math.Max(2, (int)(length / spacing));
            for (int i = 0; i <= count; i++)
            {
                yield return min + (max - min) * i / count;
            }
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    /// <summary>
    /// Draws each text point as a vertical mark from Y 0 up to YValue (data units), with its text
    /// at the top.
    /// </summary>
    public class MarkerLineGraph : LineGraph
    {
        private double _yValue;

        internal MarkerLineGraph(IPointDataSource source)
            : base(source)
        {
        }

        public double YValue
        {
            get { return _yValue; }
            set { _yValue = value; InvalidateVisual(); }
        }

        internal override void DrawData(DrawingContext dc, CoordinateTransform transform)
        {
            var pen = LinePen ?? new Pen(Brushes.Black, 1);
            foreach (var point in Source.GetCPoints())
            {
                var bottom = transform.DataToScreen(new Point(point.X, 0));
                var top = transform.DataToScreen(new Point(point.X, YValue));
                dc.DrawLine(pen, bottom, top);
                Draw.Text(dc, this, point.Text, pen.Brush, new Point(top.X + 2, top.Y), true);
            }
        }
    }
}
