// Stand-in for the DynamicDataDisplay chart library: the plotters, their children and the viewport
// that maps data to screen. Written from the callers in src, plain WPF drawn in code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Navigation;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// An element that a plotter keeps among its children.
    /// </summary>
    public interface IPlotterElement
    {
        void OnPlotterAttached(Plotter plotter);
        void OnPlotterDetaching(Plotter plotter);
        Plotter Plotter { get; }
    }

    /// <summary>
    /// Elements whose drawing depends on more than a redraw when the visible area changes.
    /// </summary>
    internal interface IViewportListener
    {
        void OnViewportChanged();
    }

    /// <summary>
    /// A control that keeps chart elements and shows the UI ones in its drawing area.
    /// </summary>
    public abstract class Plotter : Control
    {
        private FrameworkElement _root;

        protected Plotter()
        {
            CentralGrid = new Grid { ClipToBounds = true };
            Children = new PlotterChildrenCollection(this);
        }

        /// <summary>The drawing area: UI children that do not place themselves go here.</summary>
        public Grid CentralGrid { get; }

        public PlotterChildrenCollection Children { get; }

        /// <summary>Makes the given element the one visual child of this control.</summary>
        internal void SetRoot(FrameworkElement root)
        {
            _root = root;
            AddVisualChild(root);
        }

        protected override int VisualChildrenCount => _root == null ? 0 : 1;

        protected override Visual GetVisualChild(int index)
        {
            if (_root == null || index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return _root;
        }

        /// <summary>Puts an axis or title beside the drawing area on the given side.</summary>
        internal virtual void PlaceAtSide(FrameworkElement element, AxisPlacement placement)
        {
        }

        /// <summary>Puts an element below the drawing area.</summary>
        internal virtual void PlaceAtBottom(FrameworkElement element)
        {
        }

        /// <summary>Takes an element out of whatever panel holds it.</summary>
        internal static void Unplace(FrameworkElement element)
        {
            var panel = element.Parent as Panel;
            if (panel != null)
            {
                panel.Children.Remove(element);
            }
        }

        internal static void PlaceIn(FrameworkElement element, Panel panel)
        {
            if (element.Parent == panel)
            {
                return;
            }
            Unplace(element);
            panel.Children.Add(element);
        }
    }

    /// <summary>
    /// The children of a plotter: adding attaches an element and shows it, removing detaches it.
    /// </summary>
    public class PlotterChildrenCollection : ObservableCollection<IPlotterElement>
    {
        private readonly Plotter _plotter;

        internal PlotterChildrenCollection(Plotter plotter)
        {
            _plotter = plotter;
        }

        /// <summary>Removes every child of type T.</summary>
        public void RemoveAll<T>()
        {
            foreach (var item in this.Where(c => c is T).ToList())
            {
                Remove(item);
            }
        }

        protected override void InsertItem(int index, IPlotterElement item)
        {
            base.InsertItem(index, item);
            item.OnPlotterAttached(_plotter);
            var element = item as FrameworkElement;
            if (element != null && element.Parent == null)
            {
                _plotter.CentralGrid.Children.Add(element);
            }
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this.ToList())
            {
                Detach(item);
            }
            base.ClearItems();
        }

        private void Detach(IPlotterElement item)
        {
            item.OnPlotterDetaching(_plotter);
            var element = item as FrameworkElement;
            if (element != null)
            {
                Plotter.Unplace(element);
            }
        }
    }

    /// <summary>
    /// A plotter with a viewport: data coordinates shown over its drawing area.
    /// </summary>
    public abstract class Plotter2D : Plotter
    {
        protected Plotter2D()
        {
            Viewport = new Viewport2D(this);
            CentralGrid.SizeChanged += (s, e) => Viewport.Update();
        }

        public Viewport2D Viewport { get; }

        /// <summary>The visible rectangle before this plotter's restrictions apply.</summary>
        internal virtual Rect BaseVisible => new Rect(0, 0, 1, 1);

        /// <summary>
        /// Adds a graph of the source: a MarkerLineGraph of height markHeight when isMarker is
        /// set (for text points), a LineGraph otherwise.
        /// </summary>
        public LineGraph AddLineGraph<T>(ObservableDataSource<T> source, Pen pen, PenDescription description,
            bool isMarker, double markHeight)
        {
            LineGraph graph = isMarker ? new MarkerLineGraph(source) { YValue = markHeight } : new LineGraph(source);
            graph.LinePen = pen;
            graph.Description = description;
            Children.Add(graph);
            return graph;
        }

        /// <summary>Redraws the children after the visible area or the drawing area changed.</summary>
        internal virtual void OnViewportChanged()
        {
            foreach (var child in Children)
            {
                var listener = child as IViewportListener;
                if (listener != null)
                {
                    listener.OnViewportChanged();
                }
                else
                {
                    (child as UIElement)?.InvalidateVisual();
                }
            }
        }
    }

    /// <summary>
    /// The chart: a drawing area with the main vertical axis and titles at its sides, the
    /// horizontal axis below, and a grid behind the graphs.
    /// </summary>
    [ContentProperty("Children")]
    public class ChartPlotter : Plotter2D
    {
        private readonly DockPanel _left = new DockPanel { LastChildFill = false };
        private readonly DockPanel _right = new DockPanel { LastChildFill = false };
        private readonly StackPanel _bottom = new StackPanel();
        private readonly HorizontalAxis _horizontalAxis = new HorizontalAxis();

        public ChartPlotter()
        {
            var root = new Grid { Background = Brushes.Transparent };
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(_left, 0);
            Grid.SetColumn(CentralGrid, 1);
            Grid.SetColumn(_right, 2);
            Grid.SetColumn(_bottom, 1);
            Grid.SetRow(_bottom, 1);
            root.Children.Add(_left);
            root.Children.Add(CentralGrid);
            root.Children.Add(_right);
            root.Children.Add(_bottom);
            SetRoot(root);

            AxisGrid = new AxisGrid(this);
            CentralGrid.Children.Add(AxisGrid);
            MainVerticalAxis = new VerticalAxis();
            MouseNavigation = new MouseNavigation();
            ((IPlotterElement)MainVerticalAxis).OnPlotterAttached(this);
            ((IPlotterElement)_horizontalAxis).OnPlotterAttached(this);
        }

        public AxisGrid AxisGrid { get; }

        public MouseNavigation MouseNavigation { get; }

        public VerticalAxis MainVerticalAxis { get; }

        public bool NewLegendVisible { get; set; }

        public Visibility LegendVisibility { get; set; }

        internal override void PlaceAtSide(FrameworkElement element, AxisPlacement placement)
        {
            // The first element placed on a side sits next to the drawing area.
            DockPanel.SetDock(element, placement == AxisPlacement.Left ? Dock.Right : Dock.Left);
            PlaceIn(element, placement == AxisPlacement.Left ? _left : _right);
        }

        internal override void PlaceAtBottom(FrameworkElement element)
        {
            PlaceIn(element, _bottom);
        }

        internal override void OnViewportChanged()
        {
            base.OnViewportChanged();
            AxisGrid.InvalidateVisual();
            ((IViewportListener)MainVerticalAxis).OnViewportChanged();
            ((IViewportListener)_horizontalAxis).OnViewportChanged();
        }
    }

    /// <summary>
    /// A plotter drawn over its parent's drawing area with its own Y range (AxesRange); its X range
    /// is the parent's unless AxesRange sets one. Its axes and titles go beside the parent's area.
    /// </summary>
    public class InjectedPlotter : Plotter2D, IPlotterElement, IViewportListener
    {
        private Plotter2D _parent;

        public InjectedPlotter()
        {
            AxesRange = new ViewportAxesRangeRestriction();
            SetRoot(CentralGrid);
        }

        public ViewportAxesRangeRestriction AxesRange { get; }

        internal override Rect BaseVisible => _parent != null ? _parent.Viewport.Visible : base.BaseVisible;

        Plotter IPlotterElement.Plotter => _parent;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _parent = (Plotter2D)plotter;
            Viewport.Update();
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _parent = null;
        }

        void IViewportListener.OnViewportChanged()
        {
            Viewport.Update();
        }

        internal override void PlaceAtSide(FrameworkElement element, AxisPlacement placement)
        {
            _parent?.PlaceAtSide(element, placement);
        }

        internal override void PlaceAtBottom(FrameworkElement element)
        {
            _parent?.PlaceAtBottom(element);
        }
    }

    /// <summary>
    /// The visible rectangle of a plotter, as its restrictions set it, and the transform to screen.
    /// </summary>
    public sealed class Viewport2D
    {
        private readonly Plotter2D _plotter;

        internal Viewport2D(Plotter2D plotter)
        {
            _plotter = plotter;
            Visible = plotter.BaseVisible;
            Restrictions = new ObservableCollection<ViewportAxesRangeRestriction>();
            Restrictions.CollectionChanged += Restrictions_CollectionChanged;
        }

        public ObservableCollection<ViewportAxesRangeRestriction> Restrictions { get; }

        /// <summary>The visible data rectangle (Top is the lowest Y).</summary>
        internal Rect Visible { get; private set; }

        /// <summary>Maps data to the plotter's drawing area as it is now.</summary>
        public CoordinateTransform Transform =>
            new CoordinateTransform(Visible, _plotter.CentralGrid.ActualWidth, _plotter.CentralGrid.ActualHeight);

        /// <summary>Re-applies the restrictions and redraws.</summary>
        public void FitToViewOverided()
        {
            Update();
        }

        /// <summary>Recomputes the visible rectangle from the restrictions and redraws.</summary>
        internal void Update()
        {
            Rect b = _plotter.BaseVisible;
            double x0 = b.Left, x1 = b.Right, y0 = b.Top, y1 = b.Bottom;
            foreach (var r in Restrictions)
            {
                if (r.XRange != null)
                {
                    x0 = r.XRange.Min;
                    x1 = r.XRange.Max;
                }
                if (r.YRange != null)
                {
                    y0 = r.YRange.Min;
                    y1 = r.YRange.Max;
                }
            }
            Visible = new Rect(new Point(x0, y0), new Point(x1, y1));
            _plotter.OnViewportChanged();
        }

        private void Restrictions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ViewportAxesRangeRestriction r in e.OldItems)
                {
                    r.Changed -= Restriction_Changed;
                }
            }
            if (e.NewItems != null)
            {
                foreach (ViewportAxesRangeRestriction r in e.NewItems)
                {
                    r.Changed += Restriction_Changed;
                }
            }
            Update();
        }

        private void Restriction_Changed(object sender, EventArgs e)
        {
            Update();
        }
    }

    /// <summary>
    /// Linear map between a data rectangle and a drawing area of the given size (Y grows upward).
    /// </summary>
    public sealed class CoordinateTransform
    {
        private readonly Rect _data;
        private readonly double _width;
        private readonly double _height;

        internal CoordinateTransform(Rect data, double width, double height)
        {
            _data = data;
            _width = width;
            _height = height;
        }

        private double DataWidth => _data.Width > 0 ? _data.Width : 1;

        private double DataHeight => _data.Height > 0 ? _data.Height : 1;

        internal Point DataToScreen(Point p)
        {
            return new Point((p.X - _data.Left) / DataWidth * _width,
                (_data.Bottom - p.Y) / DataHeight * _height);
        }

        internal Point ScreenToData(Point p)
        {
            return new Point(_data.Left + (_width > 0 ? p.X / _width : 0) * DataWidth,
                _data.Bottom - (_height > 0 ? p.Y / _height : 0) * DataHeight);
        }

        public List<Point> DataToScreenAsList(IEnumerable<Point> points)
        {
            return points.Select(DataToScreen).ToList();
        }
    }

    /// <summary>
    /// Extension methods used by the chart's context menu.
    /// </summary>
    public static class PlotterExtensions
    {
        public static Point ScreenToData(this Point screenPoint, CoordinateTransform transform)
        {
            return transform.ScreenToData(screenPoint);
        }

        public static Int32Rect ToInt32Rect(this Rect rect)
        {
            return new Int32Rect((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }

        public static void AddMany<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }
    }
}
