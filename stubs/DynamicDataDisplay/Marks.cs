// Stand-in for the DynamicDataDisplay chart library: the draggable vertical marker with its range and
// arrow, run-log marks, elements placed at data coordinates, and the cursor that shows the mouse's
// data coordinates. Written from the callers in src, drawn in OnRender.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    /// <summary>
    /// A shaded band over the drawing area between two X values, set by a DraggableVerticalMark.
    /// </summary>
    public class VerticalRange : FrameworkElement, IPlotterElement
    {
        private static readonly Brush Fill = new SolidColorBrush(Color.FromArgb(40, 0, 120, 215));
        private Plotter2D _plotter;

        public VerticalRange()
        {
            IsHitTestVisible = false;
        }

        internal double From { get; set; }

        internal double To { get; set; }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (_plotter == null)
            {
                return;
            }
            var transform = _plotter.Viewport.Transform;
            double x0 = transform.DataToScreen(new Point(From, 0)).X;
            double x1 = transform.DataToScreen(new Point(To, 0)).X;
            dc.DrawRectangle(Fill, null, new Rect(new Point(x0, 0), new Point(x1, ActualHeight)));
        }
    }

    /// <summary>
    /// A small arrow pointing down at a data point, set by a DraggableVerticalMark; the point is in
    /// the units of its source graph's plotter.
    /// </summary>
    public class Arrow : FrameworkElement, IPlotterElement
    {
        private Plotter2D _plotter;

        public Arrow()
        {
            IsHitTestVisible = false;
        }

        internal Point? Position { get; set; }

        internal LineGraph Source { get; set; }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var transform = Source?.Transform ?? _plotter?.Viewport.Transform;
            if (transform == null || Position == null)
            {
                return;
            }
            var tip = transform.DataToScreen(Position.Value);
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                ctx.BeginFigure(tip, true, true);
                ctx.LineTo(new Point(tip.X - 5, tip.Y - 10), true, false);
                ctx.LineTo(new Point(tip.X + 5, tip.Y - 10), true, false);
            }
            geometry.Freeze();
            dc.DrawGeometry(Brushes.DarkRed, null, geometry);
        }
    }

    /// <summary>
    /// A run-log mark: a vertical line at XValue from Y 0 up to YValue (data units), with MarkText
    /// at its top.
    /// </summary>
    public class VerticalLineMark : FrameworkElement, IPlotterElement
    {
        private Plotter2D _plotter;
        private string _markText;
        private double _xValue;
        private double _yValue;

        public VerticalLineMark()
        {
            IsHitTestVisible = false;
        }

        public string MarkText
        {
            get { return _markText; }
            set { _markText = value; InvalidateVisual(); }
        }

        public double XValue
        {
            get { return _xValue; }
            set { _xValue = value; InvalidateVisual(); }
        }

        public double YValue
        {
            get { return _yValue; }
            set { _yValue = value; InvalidateVisual(); }
        }

        /// <summary>Kept as given; it is not drawn.</summary>
        public double LeftValue { get; set; }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (_plotter == null)
            {
                return;
            }
            var transform = _plotter.Viewport.Transform;
            var bottom = transform.DataToScreen(new Point(XValue, 0));
            var top = transform.DataToScreen(new Point(XValue, YValue));
            dc.DrawLine(new Pen(Brushes.DimGray, 1), bottom, top);
            Draw.Text(dc, this, MarkText, Brushes.DimGray, new Point(top.X + 2, top.Y), true);
        }
    }

    /// <summary>
    /// Shows its content with the content's top-left corner at Position (data coordinates).
    /// </summary>
    public class PositionalViewportUIContainer : ContentControl, IPlotterElement, IViewportListener
    {
        private Plotter2D _plotter;
        private Point _position;

        public PositionalViewportUIContainer()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }

        public Point Position
        {
            get { return _position; }
            set { _position = value; UpdatePosition(); }
        }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
            UpdatePosition();
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }

        void IViewportListener.OnViewportChanged()
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            if (_plotter == null)
            {
                return;
            }
            var p = _plotter.Viewport.Transform.DataToScreen(Position);
            RenderTransform = new TranslateTransform(p.X, p.Y);
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Shapes
{
    using Microsoft.Research.DynamicDataDisplay.Charts;

    /// <summary>
    /// A vertical line at Value that the mouse can drag. After each move, EndIndex is the index of
    /// the point of PointSource.VisiblePoints nearest to the line, Y that point's value, and
    /// MarkerPositionChanged is raised (when there is a PointSource); other changes keep EndIndex.
    /// The range shows X2..Value while IsSetExpanded; the arrow points at the EndIndex point while
    /// IsArrowVisiable.
    /// </summary>
    public class DraggableVerticalMark : FrameworkElement, IPlotterElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(DraggableVerticalMark),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender,
                (d, e) => ((DraggableVerticalMark)d).OnValueChanged()));

        /// <summary>The line's brush: callers bind Shape.StrokeProperty on the mark.</summary>
        private static readonly DependencyProperty StrokeProperty = Shape.StrokeProperty.AddOwner(
            typeof(DraggableVerticalMark),
            new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

        private readonly VerticalRange _range;
        private readonly Arrow _arrow;
        private Plotter2D _plotter;
        private LineGraph _pointSource;
        private double _x2;
        private int _startIndex;
        private bool _isArrowVisiable;
        private bool _isSetExpanded;

        public DraggableVerticalMark(VerticalRange range, Arrow arrow)
        {
            _range = range;
            _arrow = arrow;
            Cursor = Cursors.SizeWE;
            IsArrowVisiable = false;
        }

        public event EventHandler MarkerPositionChanged;

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>The graph whose points the mark reads; EndIndex keeps naming the same sample.</summary>
        public LineGraph PointSource
        {
            get { return _pointSource; }
            set { _pointSource = value; Update(false); }
        }

        /// <summary>The line's X.</summary>
        public double X1 => Value;

        /// <summary>The X where the reference range starts.</summary>
        public double X2
        {
            get { return _x2; }
            set { _x2 = value; Update(false); }
        }

        /// <summary>The Y of the point nearest to the line.</summary>
        public double Y { get; private set; }

        /// <summary>
        /// Index of the reference point; setting it moves X2 to that point when PointSource has it.
        /// </summary>
        public int StartIndex
        {
            get { return _startIndex; }
            set
            {
                _startIndex = value;
                var points = _pointSource?.VisiblePoints;
                if (points != null && value >= 0 && value < points.Count)
                {
                    X2 = points[value].X;
                }
            }
        }

        /// <summary>Index of the point nearest to the line.</summary>
        public int EndIndex { get; private set; }

        public bool IsArrowVisiable
        {
            get { return _isArrowVisiable; }
            set { _isArrowVisiable = value; _arrow.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsSetExpanded
        {
            get { return _isSetExpanded; }
            set { _isSetExpanded = value; _range.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
            Update(false);
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter = null;
        }

        /// <summary>After a move the nearest point is found again; with a PointSource the move is announced.</summary>
        private void OnValueChanged()
        {
            Update(true);
            if (_pointSource != null)
            {
                MarkerPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Finds the nearest point to the line (after a move), reads Y at EndIndex, and moves the
        /// range and the arrow.
        /// </summary>
        private void Update(bool findNearest)
        {
            var points = _pointSource?.VisiblePoints;
            _arrow.Position = null;
            if (points != null && findNearest && points.Count > 0)
            {
                int nearest = 0;
                for (int i = 1; i < points.Count; i++)
                {
                    if (Math.Abs(points[i].X - Value) < Math.Abs(points[nearest].X - Value))
                    {
                        nearest = i;
                    }
                }
                EndIndex = nearest;
            }
            if (points != null && EndIndex < points.Count)
            {
                Y = points[EndIndex].Y;
                _arrow.Position = points[EndIndex];
            }
            _arrow.Source = _pointSource;
            _arrow.InvalidateVisual();
            _range.From = X2;
            _range.To = Value;
            _range.InvalidateVisual();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsMouseCaptured && _plotter != null)
            {
                var data = _plotter.Viewport.Transform.ScreenToData(e.GetPosition(_plotter.CentralGrid));
                // SetCurrentValue keeps a binding on Value in place.
                SetCurrentValue(ValueProperty, data.X);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (_plotter == null)
            {
                return;
            }
            double x = _plotter.Viewport.Transform.DataToScreen(new Point(Value, 0)).X;
            // A wider transparent band makes the line easy to grab.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(x - 4, 0, 8, ActualHeight));
            var pen = new Pen((Brush)GetValue(StrokeProperty) ?? Brushes.Black, 2);
            dc.DrawLine(pen, new Point(x, 0), new Point(x, ActualHeight));
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
    /// <summary>
    /// Cross-hair lines at the mouse over the drawing area, with the mouse's data coordinates (in
    /// PointSource's plotter's units when set) and, while IsShow, the Tips text.
    /// </summary>
    public class CursorCoordinateMove : FrameworkElement, IPlotterElement
    {
        private Plotter2D _plotter;
        private Point? _mouse;
        private bool _isShow;
        private string _tips;
        private Visibility _leftArrowVisibility = Visibility.Collapsed;
        private Visibility _rightArrowVisiable = Visibility.Collapsed;
        private Visibility _leftLineVisibility = Visibility.Visible;

        public CursorCoordinateMove()
        {
            IsHitTestVisible = false;
        }

        public bool IsShow
        {
            get { return _isShow; }
            set { _isShow = value; InvalidateVisual(); }
        }

        public string Tips
        {
            get { return _tips; }
            set { _tips = value; InvalidateVisual(); }
        }

        /// <summary>An arrow pointing left from the cursor.</summary>
        public Visibility LeftArrowVisibility
        {
            get { return _leftArrowVisibility; }
            set { _leftArrowVisibility = value; InvalidateVisual(); }
        }

        /// <summary>An arrow pointing right from the cursor.</summary>
        public Visibility RightArrowVisiable
        {
            get { return _rightArrowVisiable; }
            set { _rightArrowVisiable = value; InvalidateVisual(); }
        }

        /// <summary>The horizontal line from the left edge to the cursor.</summary>
        public Visibility LeftLineVisibility
        {
            get { return _leftLineVisibility; }
            set { _leftLineVisibility = value; InvalidateVisual(); }
        }

        /// <summary>The graph whose plotter gives the Y units of the coordinates shown.</summary>
        public LineGraph PointSource { get; set; }

        Plotter IPlotterElement.Plotter => _plotter;

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            _plotter = (Plotter2D)plotter;
            _plotter.MouseMove += Plotter_MouseMove;
            _plotter.MouseLeave += Plotter_MouseLeave;
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            _plotter.MouseMove -= Plotter_MouseMove;
            _plotter.MouseLeave -= Plotter_MouseLeave;
            _plotter = null;
        }

        private void Plotter_MouseMove(object sender, MouseEventArgs e)
        {
            _mouse = e.GetPosition(_plotter.CentralGrid);
            InvalidateVisual();
        }

        private void Plotter_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouse = null;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (_plotter == null || _mouse == null)
            {
                return;
            }
            var p = _mouse.Value;
            if (p.X < 0 || p.Y < 0 || p.X > ActualWidth || p.Y > ActualHeight)
            {
                return;
            }
            var pen = new Pen(Brushes.Gray, 1) { DashStyle = DashStyles.Dash };
            dc.DrawLine(pen, new Point(p.X, 0), new Point(p.X, ActualHeight));
            if (LeftLineVisibility == Visibility.Visible)
            {
                dc.DrawLine(pen, new Point(0, p.Y), p);
            }
            if (LeftArrowVisibility == Visibility.Visible)
            {
                DrawArrow(dc, p, -1);
            }
            if (RightArrowVisiable == Visibility.Visible)
            {
                DrawArrow(dc, p, 1);
            }
            var transform = PointSource?.Transform ?? _plotter.Viewport.Transform;
            var data = transform.ScreenToData(p);
            string text = "X: " + Draw.Label(data.X) + "  Y: " + Draw.Label(data.Y);
            if (IsShow && !string.IsNullOrEmpty(Tips))
            {
                text += Environment.NewLine + Tips;
            }
            Draw.Text(dc, this, text, Brushes.Black, new Point(p.X + 8, p.Y + 8));
        }

        /// <summary>Draws an arrow head beside the cursor, pointing left (-1) or right (1).</summary>
        private static void DrawArrow(DrawingContext dc, Point p, int direction)
        {
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                ctx.BeginFigure(new Point(p.X + direction * 14, p.Y), true, true);
                ctx.LineTo(new Point(p.X + direction * 4, p.Y - 5), true, false);
                ctx.LineTo(new Point(p.X + direction * 4, p.Y + 5), true, false);
            }
            geometry.Freeze();
            dc.DrawGeometry(Brushes.Gray, null, geometry);
        }
    }
}
