// Stand-in for the DynamicDataDisplay chart library: axes with labels at evenly spaced values of the
// visible range, axis titles and the grid. Written from the callers in src, drawn in OnRender.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    /// <summary>
    /// Only Left and Right exist in this stub; the library's AxisPlacement also has Top and Bottom.
    /// </summary>
    public enum AxisPlacement
    {
        Left,
        Right
    }

    /// <summary>
    /// An axis beside its plotter's drawing area: a line in Stroke, ticks and labels.
    /// </summary>
    public abstract class GeneralAxis : FrameworkElement, IPlotterElement, IViewportListener
    {
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement", typeof(AxisPlacement), typeof(GeneralAxis),
            new FrameworkPropertyMetadata(AxisPlacement.Left, FrameworkPropertyMetadataOptions.AffectsRender,
                (d, e) => ((GeneralAxis)d).Place()));

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            "Stroke", typeof(Brush), typeof(GeneralAxis),
            new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

        internal Plotter2D AxisPlotter { get; private set; }

        internal AxisPlacement Placement => (AxisPlacement)GetValue(PlacementProperty);

        internal Pen AxisPen => new Pen((Brush)GetValue(StrokeProperty) ?? Brushes.Black, 1);

        Plotter IPlotterElement.Plotter => AxisPlotter;

        /// <summary>Re-measures and redraws the labels for the current visible range.</summary>
        public void ForceUpdate()
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            AxisPlotter = (Plotter2D)plotter;
            Place();
            ForceUpdate();
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            AxisPlotter = null;
        }

        void IViewportListener.OnViewportChanged()
        {
            ForceUpdate();
        }

        internal abstract void Place();
    }

    /// <summary>
    /// A Y axis, placed Left or Right of the drawing area.
    /// </summary>
    public class VerticalAxis : GeneralAxis
    {
        internal override void Place()
        {
            AxisPlotter?.PlaceAtSide(this, Placement);
        }

        private double[] Ticks()
        {
            var visible = AxisPlotter.Viewport.Visible;
            return Draw.Ticks(visible.Top, visible.Bottom, AxisPlotter.CentralGrid.ActualHeight, Draw.YSpacing).ToArray();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (AxisPlotter == null)
            {
                return new Size();
            }
            double width = Ticks().Select(v => Draw.Format(this, Draw.Label(v), null).Width).Max();
            return new Size(width + 10, 0);
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (AxisPlotter == null)
            {
                return;
            }
            var transform = AxisPlotter.Viewport.Transform;
            var pen = AxisPen;
            bool left = Placement == AxisPlacement.Left;
            double edge = left ? ActualWidth - 0.5 : 0.5;
            double tick = left ? -4 : 4;
            dc.DrawLine(pen, new Point(edge, 0), new Point(edge, ActualHeight));
            foreach (double value in Ticks())
            {
                double y = transform.DataToScreen(new Point(0, value)).Y;
                dc.DrawLine(pen, new Point(edge, y), new Point(edge + tick, y));
                var text = Draw.Format(this, Draw.Label(value), pen.Brush);
                double x = left ? edge - 6 - text.Width : edge + 6;
                dc.DrawText(text, new Point(x, y - text.Height / 2));
            }
        }
    }

    /// <summary>
    /// The X axis below the chart's drawing area.
    /// </summary>
    internal class HorizontalAxis : GeneralAxis
    {
        internal override void Place()
        {
            AxisPlotter?.PlaceAtBottom(this);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size(0, 22);
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (AxisPlotter == null)
            {
                return;
            }
            var visible = AxisPlotter.Viewport.Visible;
            var transform = AxisPlotter.Viewport.Transform;
            var pen = AxisPen;
            dc.DrawLine(pen, new Point(0, 0.5), new Point(ActualWidth, 0.5));
            foreach (double value in Draw.Ticks(visible.Left, visible.Right, ActualWidth, Draw.XSpacing))
            {
                double x = transform.DataToScreen(new Point(value, 0)).X;
                dc.DrawLine(pen, new Point(x, 0), new Point(x, 4));
                var text = Draw.Format(this, Draw.Label(value), pen.Brush);
                dc.DrawText(text, new Point(x - text.Width / 2, 5));
            }
        }
    }

    /// <summary>
    /// Grid lines behind the graphs, at the axes' tick values: vertical lines at the X ticks when
    /// DrawVerticalTicks is on, horizontal lines at the Y ticks when DrawHorizontalTicks is on.
    /// </summary>
    public class AxisGrid : FrameworkElement
    {
        public static readonly DependencyProperty DrawVerticalTicksProperty = DependencyProperty.Register(
            "DrawVerticalTicks", typeof(bool), typeof(AxisGrid),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DrawHorizontalTicksProperty = DependencyProperty.Register(
            "DrawHorizontalTicks", typeof(bool), typeof(AxisGrid),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        private readonly Plotter2D _plotter;

        internal AxisGrid(Plotter2D plotter)
        {
            _plotter = plotter;
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var visible = _plotter.Viewport.Visible;
            var transform = _plotter.Viewport.Transform;
            var pen = new Pen(Brushes.LightGray, 1);
            if ((bool)GetValue(DrawVerticalTicksProperty))
            {
                foreach (double value in Draw.Ticks(visible.Left, visible.Right, ActualWidth, Draw.XSpacing))
                {
                    double x = transform.DataToScreen(new Point(value, 0)).X;
                    dc.DrawLine(pen, new Point(x, 0), new Point(x, ActualHeight));
                }
            }
            if ((bool)GetValue(DrawHorizontalTicksProperty))
            {
                foreach (double value in Draw.Ticks(visible.Top, visible.Bottom, ActualHeight, Draw.YSpacing))
                {
                    double y = transform.DataToScreen(new Point(0, value)).Y;
                    dc.DrawLine(pen, new Point(0, y), new Point(ActualWidth, y));
                }
            }
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay
{
    using Microsoft.Research.DynamicDataDisplay.Charts;

    /// <summary>
    /// The X axis title, shown below the X axis.
    /// </summary>
    public class HorizontalAxisTitle : ContentControl, IPlotterElement
    {
        private Plotter _plotter;

        public HorizontalAxisTitle()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
        }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = plotter;
            plotter.PlaceAtBottom(this);
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }
    }

    /// <summary>
    /// A Y axis title, turned upright and shown beside the drawing area on its Placement side.
    /// </summary>
    public class VerticalAxisTitle : ContentControl, IPlotterElement
    {
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement", typeof(AxisPlacement), typeof(VerticalAxisTitle),
            new FrameworkPropertyMetadata(AxisPlacement.Left, (d, e) => ((VerticalAxisTitle)d).Place()));

        private Plotter _plotter;

        public VerticalAxisTitle()
        {
            VerticalAlignment = VerticalAlignment.Center;
            LayoutTransform = new RotateTransform(-90);
        }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = plotter;
            Place();
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }

        private void Place()
        {
            _plotter?.PlaceAtSide(this, (AxisPlacement)GetValue(PlacementProperty));
        }
    }
}
