/*
 * Renders a result's curves in a DynamicDataDisplay ChartPlotter and keeps the plot in step with
 * its view models. NotifyDataModelChange takes a ResultViewModel, removes what belonged to the
 * previous result, subscribes to the new config and data collections and calls Refresh. Refresh
 * draws the first curve on the main plotter with the main Y axis. It draws each later float curve
 * on its own InjectedPlotter with its own Y axis, and records both kinds in staticGraphes. X
 * ranges come from fixed config values or from XAxisMinMax bounds widened per curve, and every
 * viewport gets the same one; Y ranges come from ScaleYAutoAxis. Legend clicks set SelectedItem,
 * which moves the cursor and mark line and picks the data the render hook InvalidataLinegraph uses
 * to fill a peak region and outline each peak.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.Model;
using CDSystem.Chart.NavigatorContextMenu;
using CDSystem.Chart.ViewModel;
using CDSystem.Database.DbOperation;
using CDSystem.Parameter;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using Microsoft.Research.DynamicDataDisplay.Charts.Shapes;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Navigation;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;

namespace CDSystem.Chart
{

    /// <summary>
    /// WpfD3ChartView.xaml 的交互逻辑
    /// </summary>
    public partial class WpfD3ChartView : UserControl, IDataModelChange
    {
        /// <summary>
        /// Plain dependency properties with no change callbacks: IsToolContent and IsShowMaxinum
        /// default to false and ToolContent to null. The CLR wrappers further down read and write
        /// them, and GetShowState reports IsShowMaxinum.
        /// </summary>
        public static readonly DependencyProperty IsToolContentProperty =
          DependencyProperty.Register("IsToolContent",
          typeof(bool), typeof(WpfD3ChartView),
          new PropertyMetadata(false));

        public static readonly DependencyProperty ToolContentProperty =
            DependencyProperty.Register("ToolContent", typeof(FrameworkElement),
            typeof(WpfD3ChartView), new PropertyMetadata(null));
        public static readonly DependencyProperty IsShowMaxinumProperty =
         DependencyProperty.Register("IsShowMaxinum",
         typeof(bool), typeof(WpfD3ChartView),
         new PropertyMetadata(false));
        /// <summary>
        /// Next id for a text annotation. AddSingleTextViewModel writes it into TextViewModel.Id,
        /// names the container "Text" plus the id and then increments it, and the Remove branch of
        /// Texts_CollectionChanged finds the container by that name. It is not reset when a new
        /// result arrives, so ids keep rising across results, e.g. 0, 1, 2.
        /// </summary>
        int _textId = 0;
        /// <summary>
        /// Passed as LeftValue to every run-log mark that AddRunlog creates.
        /// </summary>
        double preValue = 0;
        /// <summary>
        /// Mark line created once in the constructor with the shared VerticalRange and Arrow. Each
        /// NotifyDataModelChange hands it to the new context menu, and the selected curve's graph
        /// becomes its PointSource.
        /// </summary>
        DraggableVerticalMark draggableLine;
        VerticalRange _verticalRange = null;
        Arrow arrow = null;
        MarkItemViewModel markModel;
        /// <summary>
        /// Geometry reused for the peak fill drawn by InvalidataLinegraph; ClearColor swaps in a
        /// fresh one and clears Pdata.
        /// </summary>
        StreamGeometry streamGeometry = new StreamGeometry();
        /// <summary>
        /// One entry per curve that owns a Y range. The first curve's entry has IsParent set and no
        /// Plotter, and each float curve after it has its own InjectedPlotter. Non-float curves
        /// after the first are drawn on the main plotter and get no entry, so lookups by name in
        /// Items return null for them.
        /// </summary>
        List<CurveInjectorItem> staticGraphes = new List<CurveInjectorItem>();
        /// <summary>
        /// Config of the current result, set by NotifyDataModelChange; most public methods read it
        /// without a null check and so need that call first.
        /// </summary>
        ChartConfigViewModel newModel;
        /// <summary>
        /// Curve data, texts and run logs of the current result, also set by NotifyDataModelChange.
        /// </summary>
        DataViewModel dataModel;
        /// <summary>
        /// Restriction added to the main viewport in the constructor. Its XRange is copied to every
        /// injected plotter, and its YRange belongs to the first curve alone.
        /// </summary>
        ViewportAxesRangeRestriction mainAxesRange = new ViewportAxesRangeRestriction();
        /// <summary>
        /// Last result passed to NotifyDataModelChange, kept for RefreshConfig; it is stored even
        /// when that call returns false.
        /// </summary>
        CDSystem.Chart.ViewModel.ResultViewModel _rmodel;
        DataSourceModel dataSource;      
        /// <summary>
        /// Auto X bounds for all three units, widened by UpdateMaxMin and replaced with a new
        /// XAxisMinMax by Refresh and Reset.
        /// </summary>
        XAxisMinMax minMaxValue = new XAxisMinMax();
        /// <summary>
        /// Peak whose region is filled, set through Pdata by DrawingFillRegion and cleared by
        /// ClearColor.
        /// </summary>
        PeakDataViewModel _pdata;
        /// <summary>
        /// Peak set whose peaks are outlined, set through Pmodel by DrawingEclipseDotLine(pmodel),
        /// which also watches its PeakData.
        /// </summary>
        PeakCaculateViewModel _pmodel;
        /// <summary>
        /// Data of the selected curve, chosen in NewModel_PropertyChanged; InvalidataLinegraph
        /// indexes peaks into it and draws nothing while it is null.
        /// </summary>
        CurveDataViewModel _pdmodel;
        /// <summary>
        /// Item of the curve whose peaks were last handed to DrawingEclipseDotLine(pmodel); the
        /// fill is drawn only on that curve.
        /// </summary>
        CurveInjectorItem drawingCurve;
        /// <summary>
        /// All three start at 3, and Reset sets the matching properties back to 3.
        /// </summary>
        float _increate = 3;
        float _mincreate = 3;
        float _cvincreate = 3;
        /// <summary>
        /// Sets up what outlives a single result: the X restriction starting at 0..3, the mark view
        /// model, the hidden VerticalRange, the Arrow and the draggable line. The line's Value is
        /// bound two-way to MarkLinePosition, so dragging moves the model and the model moves the
        /// line. Its stroke follows the mark config's line colour one-way. These elements are added
        /// to the plotter only in NotifyDataModelChange.
        /// </summary>
        public WpfD3ChartView()
        {
            InitializeComponent();
            Plotter.Viewport.Restrictions.Add(mainAxesRange);
            markModel = new MarkItemViewModel();
            _verticalRange = new VerticalRange() { Visibility = Visibility.Collapsed };
            arrow = new Arrow();
            this.Plotter.MouseDoubleClick += Plotter_MouseDoubleClick;
            mainAxesRange.XRange = new DisplayRange(0, 3);
            draggableLine = new DraggableVerticalMark(_verticalRange, arrow) { Value = markModel.MarkLinePosition };
            Binding markColorBinding = new Binding()
            {
                Path = new PropertyPath("ConfigModel.LineStyle.Stroke"),
                Source = markModel,
                Mode = BindingMode.OneWay
            };
            draggableLine.SetBinding(Shape.StrokeProperty, markColorBinding);
            Binding markPositionBinding = new Binding()
            {
                Path = new PropertyPath("MarkLinePosition"),
                Source = markModel,
                Mode = BindingMode.TwoWay
            };
            draggableLine.SetBinding(DraggableVerticalMark.ValueProperty, markPositionBinding);
            draggableLine.MarkerPositionChanged += DraggableLine_MarkerPositionChanged;
        }

        /// <summary>
        /// Marks the event handled so the double-click goes no further up the element tree.
        /// </summary>
        void Plotter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.FitToView();
            e.Handled = true;
        }

        /// <summary>
        /// Fits the main viewport first. It then fits each injected plotter whose curve is still in
        /// ConfigModels and visible, and forces that plotter's line graphs visible before fitting.
        /// Plotters of hidden curves keep their current view. The Tag matched here is the curve
        /// name set in OtherLineGraphBaseOnFirst.
        /// </summary>
        public void FitToView()
        {
            Plotter.Viewport.FitToViewOverided();
            var injects = Plotter.Children.OfType<InjectedPlotter>().ToList();
            if (injects != null && injects.Count > 0)
            {
                foreach (var ct in injects)
                {
                    // An InjectedPlotter whose curve has left ConfigModels matches no item and is skipped.
                    var item = newModel.ConfigModels.FirstOrDefault(w => ct.Tag != null && w.CurveName == ct.Tag.ToString());
                    if (item != null && item.IsVisiable)
                    {
                        var lines = ct.Children.OfType<LineGraph>().ToList();
                        lines.ForEach(w => w.Visibility = Visibility.Visible);
                        ct.Viewport.FitToViewOverided();
                        Console.WriteLine(ct.Tag.ToString());
                    }
                }
            }
        }

        public MarkItemViewModel MarkModel
        {
            get { return markModel; }
        }

        /// <summary>
        /// Widens MaxMinValue with this curve's Time, Volume and CV bounds and never narrows them,
        /// which is why Refresh and Reset start from a new XAxisMinMax. A larger max is stored with
        /// 5% headroom but compared raw. For example, a max of 20 above the stored bound stores 21,
        /// and a later curve with max 20.5 leaves 21 in place. Null or empty data changes nothing.
        /// </summary>
        public void UpdateMaxMin(CurveDataViewModel dm)
        {
            if (dm.Datas == null || dm.Datas.Count == 0) return;
            var minx0 = dm.Datas.Min(w => w.Time);
            if (minx0 < MaxMinValue.X0MinValue) MaxMinValue.X0MinValue = minx0;
            var maxx0 = dm.Datas.Max(w => w.Time);
            if (maxx0 > MaxMinValue.X0MaxValue) MaxMinValue.X0MaxValue = maxx0 * 1.05;
            var minx1 = dm.Datas.Min(w => w.Volume);
            if (minx1 < MaxMinValue.X1MinValue) MaxMinValue.X1MinValue = minx1;
            var maxx1 = dm.Datas.Max(w => w.Volume);
            if (maxx1 > MaxMinValue.X1MaxValue) MaxMinValue.X1MaxValue = maxx1 * 1.05;
            var minx2 = dm.Datas.Min(w => w.CV);
            if (minx2 < MaxMinValue.X2MinValue) MaxMinValue.X2MinValue = minx2;
            var maxx2 = dm.Datas.Max(w => w.CV);
            if (maxx2 > MaxMinValue.X2MaxValue) MaxMinValue.X2MaxValue = maxx2 * 1.05;
        }

        /// <summary>
        /// With false, every curve but the selected one is hidden; with true, all are shown. The
        /// selected item is forced visible after the loop either way.
        /// </summary>
        public void ShowOnlyCurrent(bool flag)
        {
            foreach (var item in newModel.ConfigModels)
            {
                item.IsVisiable = flag;
            }
            if (newModel.SelectedItem != null)
            {
                newModel.SelectedItem.IsVisiable = true;
            }
        }

        /// <summary>
        /// Raised by MarkerChange with the mark's X1 after the readouts are updated.
        /// </summary>
        public event Action<double> OnMarkLineEvent;

        #region 设置是否显示xy坐标系
        /// <summary>
        /// Both grid tick directions follow the single IsVisibleGrid flag. Refresh runs this for
        /// each new result, so the bindings point at the current newModel.
        /// </summary>
        private void BindingConfig()
        {
            Binding verticalGridBinding = new Binding()
            {
                Path = new PropertyPath("IsVisibleGrid"),
                Source = newModel,
                Mode = BindingMode.OneWay,
            };
            chartPlotter.AxisGrid.SetBinding(AxisGrid.DrawVerticalTicksProperty, verticalGridBinding);
            Binding horizontalGridBinding = new Binding()
            {
                Path = new PropertyPath("IsVisibleGrid"),
                Source = newModel,
                Mode = BindingMode.OneWay,
            };
            chartPlotter.AxisGrid.SetBinding(AxisGrid.DrawHorizontalTicksProperty, horizontalGridBinding);
        }
        #endregion
        #region 工具栏
        public bool IsToolContent
        {
            get
            {
                return (bool)GetValue(IsToolContentProperty);
            }
            set
            {
                SetValue(IsToolContentProperty, value);
            }
        }


        public FrameworkElement ToolContent
        {
            get
            {
                return (FrameworkElement)GetValue(ToolContentProperty);
            }
            set
            {
                SetValue(ToolContentProperty, value);
            }
        }
        #endregion

        public bool IsShowMaxinum
        {
            get
            {
                return (bool)GetValue(IsShowMaxinumProperty);
            }
            set
            {
                SetValue(IsShowMaxinumProperty, value);
            }
        }

        #region 运行数据*
        /// <summary>
        /// Collapsed takes the whole plotter out of layout; GetRunData reads the state back.
        /// </summary>
        public void ShowRunData(bool isshow)
        {
            this.chartPlotter.Visibility = isshow ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region 显示开关
        /// <summary>
        /// Does nothing before a result is loaded; the legend flag lives on the config, not on this
        /// control.
        /// </summary>
        public void ShowLegend(bool isshow)
        {
            if (this.newModel != null)
            {
                this.newModel.LegendVisiable = isshow;
            }
        }

        /// <summary>
        /// Unlike ShowLegend this does not check newModel, so it needs a result loaded.
        /// </summary>
        public bool GetLegendVisiable()
        {
            return this.newModel.LegendVisiable;
        }
        #endregion

        #region 获取运行数据
        public bool GetRunData()
        {
            return this.chartPlotter.Visibility == Visibility.Visible;
        }
        #endregion

        #region 刷新界面
        /// <summary>
        /// Rebuilds the plot from the current models in a fixed order. MaxMinValue is renewed first
        /// because each draw widens it. Curve 0 becomes the main curve and later ones join it, and
        /// the last curve on the Left with a visible Y axis becomes SelectedItem. The X mappings
        /// are reapplied and the X range set from the collected bounds only after all curves are
        /// drawn. The items' Y bounds are then refreshed and each Y axis scaled, since each step
        /// reads what the one before produced.
        /// </summary>
        private void Refresh()
        {
            if (newModel == null || dataModel == null) return;
            BindingConfig();
            if (newModel.ConfigModels != null && newModel.ConfigModels.Count > 0)
            {
                MaxMinValue = new XAxisMinMax();
                for (int i = 0; i < newModel.ConfigModels.Count; i++)
                {
                    if (i == 0)
                        FirstLineGraphBase(newModel.ConfigModels[i], true);
                    else
                        OtherLineGraphBaseOnFirst(newModel.ConfigModels[i]);
                    if (newModel.ConfigModels[i].AxisPosition == AxisPlacement.Left && newModel.ConfigModels[i].YAxisVisiable)
                        newModel.SelectedItem = newModel.ConfigModels[i];
                }
                ExchangeXaxisValue();
                AddXAxisRestriction();
                SetYMaxMin();
                for(int i= 0; i < newModel.ConfigModels.Count; i++)
                {
                    ScaleYAutoAxis(newModel.ConfigModels[i].CurveName);
                }
            }
            if (dataModel.Texts != null && dataModel.Texts.Count > 0)
            {
                for (int i = 0; i < dataModel.Texts.Count; i++)
                {
                    AddSingleTextViewModel(dataModel.Texts[i]);
                }
            }
            // Requires dataModel.Runlogs to be set; only its TextValues is checked for null.
            if (dataModel.Runlogs.TextValues != null && dataModel.Runlogs.TextValues.Count > 0)
            {
                for (int i = 0; i < dataModel.Runlogs.TextValues.Count; i++)
                    AddRunlog(dataModel.Runlogs.TextValues[i]);
            }
        }
        #endregion

        /// <summary>
        /// Unsubscribes from the current models; NotifyDataModelChange calls it before it switches
        /// models. It assumes ConfigModels, Texts and Runlogs.TextValues are non-null whenever
        /// their owner is.
        /// </summary>
        public void DetachEvent()
        {
            if (newModel != null) newModel.ConfigModels.CollectionChanged -= LegendItems_CollectionChanged;
            if (newModel != null) newModel.PropertyChanged -= NewModel_PropertyChanged;
            if (dataModel != null) dataModel.Texts.CollectionChanged -= Texts_CollectionChanged;
            if (dataModel != null) dataModel.Runlogs.TextValues.CollectionChanged -= RunLogs_CollectionChanged;
        }
        /// <summary>
        /// Copies a saved layout onto the current result's config and needs NotifyDataModelChange
        /// to have set _rmodel. Curves are matched by CurveName. A match has each setting copied in
        /// place, including the LineStyle values, so the LineStyle object that the pen, axis and
        /// title bindings use as Source stays the same and shows the new look. A curve with no
        /// match is added to ConfigModels, whose Add handler draws it.
        /// </summary>
        public void RefreshConfig(ChartConfigViewModel defaultModel)
        {
            if (defaultModel == null) return;
            _rmodel.ConfigViewModels.X0Unit = defaultModel.X0Unit;
            _rmodel.ConfigViewModels.X1Unit = defaultModel.X1Unit;
            _rmodel.ConfigViewModels.X2Unit = defaultModel.X2Unit;
            _rmodel.ConfigViewModels.IsVisibleGrid = defaultModel.IsVisibleGrid;
            _rmodel.ConfigViewModels.LegendVisiable = defaultModel.LegendVisiable;
            _rmodel.ConfigViewModels.BaseOnUnit = defaultModel.BaseOnUnit;
            _rmodel.ConfigViewModels.ConfigName = defaultModel.ConfigName;
            _rmodel.ConfigViewModels.IsXAuto = defaultModel.IsXAuto;
            _rmodel.ConfigViewModels.X0minValue = defaultModel.X0minValue;
            _rmodel.ConfigViewModels.X0maxValue = defaultModel.X0maxValue;
            _rmodel.ConfigViewModels.X1minValue = defaultModel.X1minValue;
            _rmodel.ConfigViewModels.X1maxValue = defaultModel.X1maxValue;
            _rmodel.ConfigViewModels.X2minValue = defaultModel.X2minValue;
            _rmodel.ConfigViewModels.X2maxValue = defaultModel.X2maxValue;
            foreach(var m in defaultModel.ConfigModels)
            {
               var t= _rmodel.ConfigViewModels.ConfigModels.ToList().Find(w => w.CurveName == m.CurveName);
                if (t != null)
                {
                    t.AxisPosition = m.AxisPosition;
                    t.IsBold = m.IsBold;
                    t.Id = m.Id;
                    t.IsCheckVisiable = m.IsCheckVisiable;
                    t.IsSelected = m.IsSelected;
                    t.IsVisiable = m.IsVisiable;
                    t.IsYAuto = m.IsYAuto;
                    t.Kind = m.Kind;
                    t.LegendText = m.LegendText;
                    t.MaxValue = m.MaxValue;
                    t.MinValue = m.MinValue;
                    t.ResultName = m.ResultName;
                    t.ShowText= m.ShowText;
                    t.Unit = m.Unit;
                    t.YAxisVisiable = m.YAxisVisiable;
                    t.LineStyle.Stroke = m.LineStyle.Stroke;
                    t.LineStyle.StrokeThickness = m.LineStyle.StrokeThickness;
                    t.LineStyle.DashStyle = m.LineStyle.DashStyle;
                    t.MarkHeight = m.MarkHeight;
                }
                else
                {
                    this._rmodel.ConfigViewModels.ConfigModels.Add(m);
                }
            }
            _rmodel.ConfigViewModels.IsChromaName = defaultModel.IsChromaName;
            _rmodel.ConfigViewModels.IsResultName = defaultModel.IsResultName;
            _rmodel.ConfigViewModels.IsCurveName = defaultModel.IsCurveName;
            // The layout's X basis, X range and Y ranges are applied as the X and Y axis tabs apply theirs.
            ExchangeXaxisValue();
            AddXAxisRestriction();
            foreach (var m in _rmodel.ConfigViewModels.ConfigModels)
                ScaleYAutoAxis(m.CurveName);
        }

        /// <summary>
        /// Switches the view to a new result. Everything tied to the previous one is removed from
        /// the plotter by type, including the context menu, VerticalRange and Arrow that are added
        /// back below. The injected plotters in staticGraphes are emptied and detached. Returns
        /// false when the config or its curve list is null, with only _rmodel changed.
        /// </summary>
        public bool NotifyDataModelChange(ResultViewModel rmodel)
        {
            _rmodel = rmodel;
            var cmodel = rmodel.ConfigViewModels;
            var dmodel = rmodel.DataViewModels;
            if (cmodel == null || cmodel.ConfigModels == null)
                return false;
            if (staticGraphes.Count > 0)
            {
                foreach (var temp in staticGraphes)
                    if (temp.Plotter != null)
                    {
                       temp.Plotter.Children.Clear();
                       chartPlotter.Children.Remove(temp.Plotter);
                    }
            }
            staticGraphes.Clear();
            this.chartPlotter.Children.RemoveAll<LineGraph>();
            this.chartPlotter.Children.RemoveAll<MarkerLineGraph>();
            this.chartPlotter.Children.RemoveAll<PositionalViewportUIContainer>();
            this.chartPlotter.Children.RemoveAll<VerticalLineMark>();
            // The handlers leave the previous model before they are attached to the new one, so
            // an old model no longer drives this view.
            DetachEvent();
            cmodel.ConfigModels.CollectionChanged += LegendItems_CollectionChanged;
            this.chartPlotter.Children.RemoveAll<ChartCustomContextMenu>();
            this.chartPlotter.Children.RemoveAll<VerticalRange>();
            this.chartPlotter.Children.RemoveAll<Arrow>();
            this.newModel = cmodel;
            newModel.PropertyChanged += NewModel_PropertyChanged;
            // A fresh DataSourceModel is bound two-way to the zoom and pan flags. It must exist
            // before Refresh, because every drawn curve registers its source in it.
            dataSource = new DataSourceModel();
            Binding myIsZoomingBinding = new Binding()
            {
                Path = new PropertyPath("IsZooming"),
                Source = dataSource,
                Mode = BindingMode.TwoWay,
            };
            Plotter.MouseNavigation.SetBinding(MouseNavigation.IsZoomingProperty, myIsZoomingBinding);
            Binding myIsPaningBinding = new Binding()
            {
                Path = new PropertyPath("IsPaning"),
                Source = dataSource,
                Mode = BindingMode.TwoWay,
            };
            Plotter.MouseNavigation.SetBinding(MouseNavigation.IsPanningProperty, myIsPaningBinding);
            // staticGraphes was cleared above and is replaced here by a new empty list, which
            // Refresh fills.
            staticGraphes = new List<CurveInjectorItem>();
            dataModel = dmodel;
            dmodel.Texts.CollectionChanged += Texts_CollectionChanged;
            dmodel.Runlogs.TextValues.CollectionChanged += RunLogs_CollectionChanged;
            // The context menu gets the result, the mark line, the mark model, the new data source
            // and this view, so it works on the current result.
            ChartCustomContextMenu myContextMenu = new ChartCustomContextMenu(rmodel, draggableLine, markModel, dataSource, this);
            this.chartPlotter.Children.Add(myContextMenu);
            this.chartPlotter.Children.Add(this._verticalRange);
            this.chartPlotter.Children.Add(arrow);
            Refresh();
            // The plotter's own legend is turned off; legendGrid, given the config as DataContext,
            // shows the curves instead.
            chartPlotter.NewLegendVisible = false;
            chartPlotter.LegendVisibility = Visibility.Collapsed;
            this.legendGrid.DataContext = cmodel;
            this.markListView.DataContext = markModel;
            // Fitting runs last, once all curves and overlays exist.
            FitToView();
            return true;
        }

        /// <summary>
        /// Points the mark line at the selected curve and moves it to the points at its StartIndex
        /// (X2) and EndIndex (Value), then refreshes the readouts. The indices are not
        /// range-checked here, so they must lie within VisiblePoints. Without a selection the line
        /// keeps its previous source.
        /// </summary>
        public void MarkChange()
        {
            if (newModel.SelectedItem != null)
                draggableLine.PointSource = newModel.SelectedItem.Graph;
            if (draggableLine.PointSource != null && draggableLine.PointSource.VisiblePoints.Count() > 0)
            {
                draggableLine.X2 = draggableLine.PointSource.VisiblePoints[draggableLine.StartIndex].X;
                draggableLine.Value = draggableLine.PointSource.VisiblePoints[draggableLine.EndIndex].X;
                MarkerChange(draggableLine);
            }
        }

        /// <summary>
        /// Drops the filled peak region: a null Pdata stops the fill in InvalidataLinegraph, and
        /// the next fill draws into a new geometry. Nothing is redrawn until the graph is
        /// invalidated.
        /// </summary>
        public void ClearColor()
        {
            streamGeometry = new StreamGeometry();
            Pdata = null;
        }

        public void SetCursorCoordinate(bool flag)
        {
            cursorMove.Visibility = flag ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool GetCursorState()
        {
            return this.cursorMove.Visibility == Visibility.Visible;
        }

        public bool GetCursorCorText()
        {
            return this.cursorMove.IsShow;
        }

        /// <summary>
        /// A new SelectedItem moves the cursor and mark line onto its graph, gives the mark model
        /// its config and picks its data as _pdmodel for the peak drawing. A null selection is
        /// ignored, so everything stays on the previous curve.
        /// </summary>
        private void NewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ChartConfigViewModel cview = sender as ChartConfigViewModel;
            if (e.PropertyName == "SelectedItem")
            {
                if (cview.SelectedItem == null) return;
                cursorMove.PointSource = cview.SelectedItem.Graph;
                draggableLine.PointSource = cview.SelectedItem.Graph;
                markModel.ConfigModel = cview.SelectedItem;
                MarkerChange(draggableLine);
                _pdmodel = dataModel.DataModels.ToList().Find(w => w.CurveName == cview.SelectedItem.CurveName);
            }
        }

        /// <summary>
        /// Visibility and IsShow change together here, while SetCursorCoordinate changes only
        /// Visibility; GetCursorState and GetCursorCorText read them back separately.
        /// </summary>
        public void SetCursors(bool flag, string content = null)
        {
            this.cursorMove.Visibility = flag ? Visibility.Visible : Visibility.Collapsed;
            this.cursorMove.Tips = content;
            this.cursorMove.IsShow = flag;
        }

        /// <summary>
        /// Index 0 selects the left arrow, and any other value selects the right one.
        /// </summary>
        public void SetArrowCursor(int index, bool flag)
        {
            if(index==0)
                cursorMove.LeftArrowVisibility = flag ? Visibility.Visible : Visibility.Collapsed;
            else
                cursorMove.RightArrowVisiable = flag ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetLeftLinePositon(bool flag)
        {
            cursorMove.LeftLineVisibility = flag ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The zoom and pan state object; it is replaced on each NotifyDataModelChange, so a
        /// reference held from before a new result no longer drives the plotter.
        /// </summary>
        public DataSourceModel Model
        {
            get { return dataSource; }
        }

        Dispatcher IDataModelChange.Dispatcher
        {
            get { return Dispatcher; }
        }
        public ChartPlotter Plotter
        {
            get
            {
                return chartPlotter;
            }
        }

        public Grid ListGrid
        {
            get { return legendGrid; }
        }


        /// <summary>
        /// Delete removes the annotation's container from the plotter only. The TextViewModel stays
        /// in dataModel.Texts, so the result still holds the text.
        /// </summary>
        private void Pui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                PositionalViewportUIContainer pui = sender as PositionalViewportUIContainer;
                chartPlotter.Children.Remove(pui);
            }
        }

        /// <summary>
        /// Gives the text box focus as soon as it shows, so the LostFocus handler can hide it again
        /// when focus moves away.
        /// </summary>
        private void Tbox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if (tbox.Visibility == Visibility.Visible)
                tbox.Focus();
        }

        /// <summary>
        /// Collapses the label button. Its Visibility is bound two-way through VisiableFocusConvert
        /// to the text box's Visibility, so this change reaches the text box through that
        /// converter.
        /// </summary>
        private void Bt_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Button bt = sender as Button;
            bt.Visibility = Visibility.Collapsed;
            e.Handled = true;
        }

        private void Tbox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            tbox.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds one text annotation at (X, Y) in data coordinates: a Grid holding a hidden
        /// TextBox with a Button over it. Text flows two-way between TextContent and the TextBox,
        /// and between the TextBox and the Button's content, so edits in the box reach both the
        /// model and the label. Double-clicking the label, focusing the box and losing focus switch
        /// between the two through the handlers above.
        /// </summary>
        private void AddSingleTextViewModel(TextViewModel textModel)
        {
            PositionalViewportUIContainer pui = new PositionalViewportUIContainer();
            pui.KeyDown += Pui_KeyDown;
            Grid cgrid = new Grid();
            TextBox tbox = new TextBox() { Text = textModel.TextContent, Visibility = Visibility.Collapsed };
            tbox.LostFocus += Tbox_LostFocus;
            tbox.IsVisibleChanged += Tbox_IsVisibleChanged;
            Button bt = new Button();
            bt.MouseDoubleClick += Bt_MouseDoubleClick;
            Binding contentControlBinding = new Binding()
            {
                Path = new PropertyPath("Text"),
                Source = tbox,
                Mode = BindingMode.TwoWay,
            };
            Binding tboxContentBinding = new Binding()
            {
                Path = new PropertyPath("TextContent"),
                Source = textModel,
                Mode = BindingMode.TwoWay
            };
            VisiableFocusConvert vconvert = new VisiableFocusConvert();
            Binding tboxVisiableBinding = new Binding()
            {
                Path = new PropertyPath("Visibility"),
                Source = tbox,
                Mode = BindingMode.TwoWay,
                Converter = vconvert
            };
            bt.SetBinding(Button.VisibilityProperty, tboxVisiableBinding);
            bt.SetBinding(Button.ContentProperty, contentControlBinding);
            tbox.SetBinding(TextBox.TextProperty, tboxContentBinding);          
            cgrid.Children.Add(tbox);
            cgrid.Children.Add(bt);
            pui.Content = cgrid;
            pui.Position = new Point(textModel.X, textModel.Y);
            // The id written here is what the Remove branch of Texts_CollectionChanged uses to
            // find this container by name.
            textModel.Id = _textId;
            pui.Name = "Text" + _textId;
            chartPlotter.Children.Add(pui);
            _textId++;
        }

        /// <summary>
        /// Only the first new or old item of an event is handled, so overlays stay in step for
        /// single-item changes. Remove also deletes the text from the stored result by its GuidId.
        /// Reset removes every PositionalViewportUIContainer on the plotter, which covers all
        /// annotations.
        /// </summary>
        private void Texts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        TextViewModel textNew = e.NewItems[0] as TextViewModel;
                        AddSingleTextViewModel(textNew);
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        TextViewModel textRemove = e.OldItems[0] as TextViewModel;
                        PositionalViewportUIContainer removeItemControl = null;
                        foreach (IPlotterElement temp in chartPlotter.Children)
                        {
                            if (temp is PositionalViewportUIContainer)
                            {
                                PositionalViewportUIContainer ptemp = temp as PositionalViewportUIContainer;
                                if (ptemp != null && ptemp.Name == ("Text" + textRemove.Id))
                                {
                                    removeItemControl = ptemp;
                                    break;
                                }
                            }
                        }
                        if (removeItemControl != null)
                            chartPlotter.Children.Remove(removeItemControl);
                        TextResultBll.RemoveToResult(textRemove.GuidId);
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    chartPlotter.Children.RemoveAll<PositionalViewportUIContainer>();
                    break;
            }
        }

        /// <summary>
        /// ChangeXaxisUnitForLog only raises this event, and only when something is subscribed.
        /// </summary>
        public event Action OnUnitLog;
        public void ChangeXaxisUnitForLog()
        {
            if (OnUnitLog != null)
                OnUnitLog();
        }

        /// <summary>
        /// Updates the mark readouts from the curve's visible points. Item 0 gets the end X and
        /// item 1 the mark's Y. With exactly six items, items 2 to 5 get the span, average, min and
        /// max of Y over the points between the start and end X. For a start X of 5 and an end X of
        /// 2, xmin is 2, xmax is 5 and the span is 3. An empty MarkItems list ends the method at
        /// once.
        /// </summary>
        private void MarkerChange(DraggableVerticalMark dm)
        {
            if (markModel.MarkItems.Count == 0) return;
            var positions = dm.PointSource.VisiblePoints;
            // Indices beyond the visible points skip the update and the event. When no point lies
            // in the range, the method returns before raising the event.
            if (positions != null && positions.Count > 0 && dm.StartIndex <= (positions.Count - 1) && dm.EndIndex <= (positions.Count - 1))
            {
                double startX = positions[dm.StartIndex].X;
                double endX = positions[dm.EndIndex].X;
                markModel.MarkItems[0].ShowValue = endX;
                markModel.MarkItems[1].ShowValue = dm.Y;
                if (markModel.MarkItems.Count == 6)
                {
                    double xmin = endX > startX ? startX : endX;
                    double xmax = startX > endX ? startX : endX;
                    double span = xmax - xmin;
                    IEnumerable<Point> pointsSelected = positions.Where(w => w.X >= xmin && w.X <= xmax);
                    if (pointsSelected.Count() == 0) return;
                    double min = pointsSelected.Min(cc => cc.Y);
                    double max = pointsSelected.Max(cc => cc.Y);
                    double avg = pointsSelected.Average(cc => cc.Y);
                    markModel.MarkItems[2].ShowValue = span;
                    markModel.MarkItems[3].ShowValue = avg;
                    markModel.MarkItems[4].ShowValue = min;
                    markModel.MarkItems[5].ShowValue = max;
                }
                if (OnMarkLineEvent != null)
                {
                    OnMarkLineEvent(dm.X1);
                }
            }
        }

        /// <summary>
        /// 代表横坐标类型
        /// </summary>
        public AxialXTypeEnum DargType { get; set; }

        private void DraggableLine_MarkerPositionChanged(object sender, EventArgs e)
        {
            DraggableVerticalMark dm = sender as DraggableVerticalMark;
            MarkerChange(dm);
        }

        /// <summary>
        /// 添加标签
        /// </summary>
        /// <param name="runlog"></param>
        private void AddRunlog(ValueTextViewModel runlog)
        {
            // The label is the text before the first colon, e.g. "A:B" gives "A", and text without
            // a colon is used whole; X0 and Yscale place the mark.
            VerticalLineMark vm = new VerticalLineMark();
            vm.MarkText = runlog.LogText.Split(':')[0];
            vm.XValue = runlog.X0;
            vm.YValue = runlog.Yscale;
            vm.LeftValue = preValue;
            this.chartPlotter.Children.Add(vm);
        }
        /// <summary>
        /// Maps a sample to the X of the current BaseOnUnit and takes SignalString as Y. With
        /// IsInjectIndex the matching offset is subtracted, e.g. Time 12 with Offset.Time 2 gives X
        /// 10. An unknown unit gives a default CPoint.
        /// </summary>
        private CPoint GetStringPoint(SignalItem item)
        {
            switch (this.newModel.BaseOnUnit)
            {
                case AxialXTypeEnum.Time0:
                    if (this.newModel.IsInjectIndex)
                        return new CPoint(item.Time - this.newModel.Offset.Time, item.SignalString);
                    else
                        return new CPoint(item.Time, item.SignalString);
                case AxialXTypeEnum.Volume1:
                    if (this.newModel.IsInjectIndex)
                        return new CPoint(item.Volume - this.newModel.Offset.Volume, item.SignalString);
                    else
                        return new CPoint(item.Volume, item.SignalString);
                case AxialXTypeEnum.CV2:
                    if (this.newModel.IsInjectIndex)
                        return new CPoint(item.CV - this.newModel.Offset.CV, item.SignalString);
                    else
                        return new CPoint(item.CV, item.SignalString);
            }
            return new CPoint();
        }
        /// <summary>
        /// Picks X the same way as GetStringPoint but takes the numeric Signal as Y. An unknown
        /// unit gives (0, 0), which is what new Point() yields.
        /// </summary>
        private Point GetFloatPoint(SignalItem item)
        {
            switch (this.newModel.BaseOnUnit)
            {
                case AxialXTypeEnum.Time0:
                    if (this.newModel.IsInjectIndex)
                        return new Point(item.Time - this.newModel.Offset.Time, item.Signal);
                    else
                        return new Point(item.Time, item.Signal);
                case AxialXTypeEnum.Volume1:
                    if (this.newModel.IsInjectIndex)
                        return new Point(item.Volume - this.newModel.Offset.Volume, item.Signal);
                    else
                        return new Point(item.Volume, item.Signal);
                case AxialXTypeEnum.CV2:
                    if (this.newModel.IsInjectIndex)
                        return new Point(item.CV - this.newModel.Offset.CV, item.Signal);
                    else
                        return new Point(item.CV, item.Signal);
            }
            return new Point();
        }

        /// <summary>
        /// Asks the main vertical axis to update itself.
        /// </summary>
        public void ForceUpdate()
        {
            chartPlotter.MainVerticalAxis.ForceUpdate();
        }

        /// <summary>
        /// 对首条曲线进行绘制，X坐标轴采用首条曲线坐标轴
        /// </summary>
        /// <param name="firstModel"></param>
        private void FirstLineGraphBase(CurveLegendItemViewModel firstModel,bool isfirst)
        {
            // A curve with no data yet gets an empty data model, added to DataModels, so its graph
            // has a live source that can fill later.
            var model = dataModel.DataModels.ToList().Find(w => w.CurveName == firstModel.CurveName);
            if (model == null)
            {
                model = new CurveDataViewModel() { CurveName = firstModel.CurveName };
                dataModel.DataModels.Add(model);
            }
            // The data source wraps model.Datas and is registered in dataSource under the curve
            // name, where ExchangeXaxisValue and Dispose reach it.
            ObservableDataSource<SignalItem> axisXY = new ObservableDataSource<SignalItem>(model.Datas);
            dataSource.DataSource.Add(new CurveDataQueueChart()                
                {
                    CurveName = firstModel.CurveName,
                    XYSource = axisXY,
                    IsFloat = firstModel.IsFloat,
                    Model = firstModel
                }
            );
            
            // The mapping lambdas read BaseOnUnit, IsInjectIndex and Offset each time they map a
            // point, not when they are set.
            if (firstModel.IsFloat)
                axisXY.SetXYMapping(p => GetFloatPoint(p));
            else
                axisXY.SetXYMapping(p => GetStringPoint(p));
            UpdateMaxMin(model);
            BooleanToVisibilityConverter myVis = new BooleanToVisibilityConverter();
            // Only the main curve drives the main Y axis and its title, whose placement,
            // visibility, colour and unit text follow firstModel; the X title follows
            // newModel.Hunit. Non-float curves after the first pass false and share this axis
            // without changing it.
            if (isfirst)
            {
                Binding placementBinding = new Binding
                {
                    Path = new PropertyPath("AxisPosition"),
                    Source = firstModel,
                    Mode = BindingMode.OneWay,
                };
                chartPlotter.MainVerticalAxis.SetBinding(GeneralAxis.PlacementProperty, placementBinding);

                Binding mainVerticalAxismyVis = new Binding()
                {
                    Path = new PropertyPath("YAxisVisiable"),
                    Source = firstModel,
                    Converter = myVis,
                    Mode = BindingMode.OneWay,
                };
                chartPlotter.MainVerticalAxis.SetBinding(VerticalAxis.VisibilityProperty, mainVerticalAxismyVis);

                Binding mainVerticalAxisBinding = new Binding()
                {
                    Path = new PropertyPath("Stroke"),
                    Source = firstModel.LineStyle,
                    Mode = BindingMode.OneWay
                };
                chartPlotter.MainVerticalAxis.SetBinding(GeneralAxis.StrokeProperty, mainVerticalAxisBinding);


                Binding mainVerticalAxisTitlemyVis = new Binding()
                {
                    Path = new PropertyPath("YAxisVisiable"),
                    Source = firstModel,
                    Converter = myVis,
                    Mode = BindingMode.OneWay,
                };
                mainAxisTitle.SetBinding(VerticalAxisTitle.VisibilityProperty, mainVerticalAxisTitlemyVis);

                Binding mainVerticalAxisTitleForegroundBinding = new Binding()
                {
                    Path = new PropertyPath("Stroke"),
                    Source = firstModel.LineStyle,
                    Mode = BindingMode.OneWay
                };
                mainAxisTitle.SetBinding(VerticalAxisTitle.ForegroundProperty, mainVerticalAxisTitleForegroundBinding);

                Binding mainVerticalAxisTitleBinding = new Binding()
                {
                    Path = new PropertyPath("AxisPosition"),
                    Source = firstModel,
                    Mode = BindingMode.OneWay,
                };
                mainAxisTitle.SetBinding(VerticalAxisTitle.PlacementProperty, mainVerticalAxisTitleBinding);

                Binding verticalAxisContentBinding= new Binding()
                {
                    Path = new PropertyPath("Contentunit"),
                    Source = firstModel,
                    Mode = BindingMode.OneWay,
                };
                mainAxisTitle.SetBinding(VerticalAxisTitle.ContentProperty, verticalAxisContentBinding);
                Binding horizontalAxisContentBinding = new Binding()
                {
                    Path = new PropertyPath("Hunit"),
                    Source = newModel,
                    Mode = BindingMode.OneWay,
                };
                mainHaxisTitle.SetBinding(HorizontalAxisTitle.ContentProperty, horizontalAxisContentBinding);
                // The main curve's entry has IsParent set and no Plotter. Its bounds are the
                // signal min and max, or 0 when there is no data.
                var temp = new CurveInjectorItem()
                {
                    CurveName = firstModel.CurveName,
                    IsParent = true,
                    ViewModel = firstModel,
                    MinValue = model.Datas.Count > 0 ? model.Datas.Min(w => w.Signal):0,
                    MaxValue = model.Datas.Count> 0?model.Datas.Max(w => w.Signal):0,
                   
                };
                // Fixed config bounds are used unless IsYAuto is set; ScaleYAutoAxis later
                // replaces this range with a padded one.
                if(!firstModel.IsYAuto)
                    mainAxesRange.YRange = new DisplayRange(firstModel.MinValue, firstModel.MaxValue);
                else
                    mainAxesRange.YRange = new DisplayRange(temp.MinValue, temp.MaxValue);
                staticGraphes.Add(temp);
            }
            // The plotter's Tag ends up as the name of the last curve drawn through this method.
            this.chartPlotter.Tag = firstModel.CurveName;
            var linegraph = chartPlotter.AddLineGraph(axisXY, firstModel.LineStyle.LinePen, new PenDescription(firstModel.CurveName), !firstModel.IsFloat,firstModel.MarkHeight);
            firstModel.Graph = linegraph;
            // Hooks InvalidataLinegraph into this graph's drawing, where the peak fill and
            // outlines are added.
            LineGraph.SetInvalidateData(linegraph, InvalidataLinegraph);
            Binding linePenBinding = new Binding()
            {
                Path = new PropertyPath("LinePen"),
                Source = firstModel.LineStyle,
                Mode = BindingMode.OneWay
            };
            linegraph.SetBinding(LineGraph.LinePenProperty, linePenBinding);
            //d绑定线是否可见
            Binding visibilityBinding = new Binding()
            {
                Path = new PropertyPath("IsVisiable"),
                Source = firstModel,
                Converter = myVis,
                Mode = BindingMode.TwoWay
            };
            // This visibility binding is two-way, so a visibility set on the graph, as FitToView
            // does, flows back into IsVisiable. Later float curves use a one-way binding plus
            // OtherModel_PropertyChanged instead.
            linegraph.SetBinding(LineGraph.VisibilityProperty, visibilityBinding);
        }
     
        /// <summary>
        /// Adds a mark for the first new run log, and Reset removes every VerticalLineMark.
        /// Removing a single entry leaves its mark on the plot.
        /// </summary>
        private void RunLogs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        ValueTextViewModel runlog = e.NewItems[0] as ValueTextViewModel;
                        AddRunlog(runlog);
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    chartPlotter.Children.RemoveAll<VerticalLineMark>();
                    break;
            }
        }

        public ChartType ChartType { get; set; }

        /// <summary>
        /// Sets one X range on the main viewport and on every injected plotter, so all curves share
        /// the same X scale. The range is the fixed one for the current unit when IsXAuto is false,
        /// and the collected MaxMinValue bounds otherwise.
        /// </summary>
        public void AddXAxisRestriction()
        {
            double min = 0;
            double max = 0;
            CaculateMaxMinValue(out min,out max);
            mainAxesRange.XRange = new DisplayRange(min, max);
            foreach (var item in this.Items)
            {
                if (item.Plotter != null)
                {
                    item.Plotter.AxesRange.XRange = new DisplayRange(min, max);
                }
            }
        }
        /// <summary>
        /// 对其他曲线进行绘制，使用首条曲线的X坐标轴
        /// </summary>
        /// <param name="otherModel"></param>
        private void OtherLineGraphBaseOnFirst(CurveLegendItemViewModel otherModel)
        {
            // Non-float curves are drawn on the main plotter with no axis of their own. Only float
            // curves get an InjectedPlotter, a VerticalAxis and a title bound to their own config.
            if (!otherModel.IsFloat)
            {
                FirstLineGraphBase(otherModel,false);
            }
            else
            {
                var model = dataModel.DataModels.ToList().Find(w => w.CurveName == otherModel.CurveName);
                if (model == null)
                {
                    model = new CurveDataViewModel() { CurveName = otherModel.CurveName };
                    dataModel.DataModels.Add(model);
                }
                ObservableDataSource<SignalItem> axisXY = new ObservableDataSource<SignalItem>(model.Datas);
                dataSource.DataSource.Add(
                    new CurveDataQueueChart()
                    {
                        CurveName = otherModel.CurveName,
                        XYSource = axisXY,
                        IsFloat = otherModel.IsFloat,
                        Model = otherModel
                    }
                );
                if (otherModel.IsFloat)
                    axisXY.SetXYMapping(p => GetFloatPoint(p));
                else
                    axisXY.SetXYMapping(p => GetStringPoint(p));
                UpdateMaxMin(model);
                InjectedPlotter plotter = new InjectedPlotter();
                this.chartPlotter.Children.Add(plotter);
                VerticalAxis axis = new VerticalAxis();
                plotter.Children.Add(axis);
                Binding placementBinding = new Binding
                {
                    Path = new PropertyPath("AxisPosition"),
                    Source = otherModel,
                    Mode = BindingMode.OneWay,
                };
                axis.SetBinding(GeneralAxis.PlacementProperty, placementBinding);
                BooleanToVisibilityConverter myVis = new BooleanToVisibilityConverter();
                Binding mainVerticalAxismyVis = new Binding()
                {
                    Path = new PropertyPath("YAxisVisiable"),
                    Source = otherModel,
                    Converter = myVis,
                    Mode = BindingMode.OneWay,
                };
                axis.SetBinding(VerticalAxis.VisibilityProperty, mainVerticalAxismyVis);

                Binding mainVerticalAxisBinding = new Binding()
                {
                    Path = new PropertyPath("Stroke"),
                    Source = otherModel.LineStyle,
                    Mode = BindingMode.OneWay
                };
                axis.SetBinding(VerticalAxis.StrokeProperty, mainVerticalAxisBinding);


                var title = new VerticalAxisTitle();
                plotter.Children.Add(title);
                Binding mainVerticalAxisTitlemyVis = new Binding()
                {
                    Path = new PropertyPath("YAxisVisiable"),
                    Source = otherModel,
                    Converter = myVis,
                    Mode = BindingMode.OneWay,
                };
                title.SetBinding(VerticalAxisTitle.VisibilityProperty, mainVerticalAxisTitlemyVis);

                Binding mainVerticalAxisTitleForegroundBinding = new Binding()
                {
                    Path = new PropertyPath("Stroke"),
                    Source = otherModel.LineStyle,
                    Mode = BindingMode.OneWay
                };
                title.SetBinding(VerticalAxisTitle.ForegroundProperty, mainVerticalAxisTitleForegroundBinding);

                Binding mainVerticalAxisTitleBinding = new Binding()
                {
                    Path = new PropertyPath("AxisPosition"),
                    Source = otherModel,
                    Mode = BindingMode.OneWay,
                };
                title.SetBinding(VerticalAxisTitle.PlacementProperty, mainVerticalAxisTitleBinding);
                //绑定内容
                Binding verticalAxisContentBinding= new Binding()
                {
                    Path = new PropertyPath("Contentunit"),
                    Source = otherModel,
                    Mode = BindingMode.OneWay,
                };
                title.SetBinding(VerticalAxisTitle.ContentProperty, verticalAxisContentBinding);
                // This Tag is the curve name FitToView uses to match this plotter to its config.
                plotter.Tag = otherModel.CurveName;
                //添加曲线
                var lineGraph = plotter.AddLineGraph(axisXY, otherModel.LineStyle.LinePen, new PenDescription(otherModel.CurveName), !otherModel.IsFloat,otherModel.MarkHeight);
                LineGraph.SetInvalidateData(lineGraph, InvalidataLinegraph);
                otherModel.Graph = lineGraph;
                Binding linePenBinding = new Binding()
                {
                    Path = new PropertyPath("LinePen"),
                    Source = otherModel.LineStyle,
                    Mode = BindingMode.OneWay
                };
                lineGraph.SetBinding(LineGraph.LinePenProperty, linePenBinding);
                //d绑定线是否可见
                Binding visibilityBinding = new Binding()
                {
                    Path = new PropertyPath("IsVisiable"),
                    Source = otherModel,
                    Converter = myVis,
                    Mode = BindingMode.OneWay
                };
                lineGraph.SetBinding(LineGraph.VisibilityProperty, visibilityBinding);
                // Visibility is bound one-way, so this handler also sets it directly when
                // IsVisiable or LegendItemVisiable changes.
                otherModel.PropertyChanged += OtherModel_PropertyChanged;
                var guide = new CurveInjectorItem()
                {
                    CurveName = otherModel.CurveName,
                    Plotter = plotter,
                    ViewModel = otherModel,
                    MinValue = model.Datas.Count > 0 ? model.Datas.Min(w => w.Signal) : 0,
                    MaxValue = model.Datas.Count > 0 ? model.Datas.Max(w => w.Signal) : 0
                };
                if(!otherModel.IsYAuto)
                    plotter.AxesRange.YRange = new DisplayRange(otherModel.MinValue, otherModel.MaxValue);
                else
                {
                    // Flat data gives zero height. For example, every signal at 3 makes min and
                    // max both 3, so the fixed range -0.5..1.5 is used instead of an empty one.
                    if (guide.MaxValue - guide.MinValue < Double.Epsilon)
                        plotter.AxesRange.YRange = new DisplayRange(-0.5, 1.5);
                    else
                        plotter.AxesRange.YRange = new DisplayRange(guide.MinValue, guide.MaxValue);
                }
                // Adding AxesRange as a restriction is what makes the ranges set on it apply to
                // this viewport; AddXAxisRestriction and ScaleYAutoAxis change those ranges later.
                plotter.Viewport.Restrictions.Add(plotter.AxesRange);
                staticGraphes.Add(guide);
            }

        }

        /// <summary>
        /// Either property name sets the graph's visibility from IsVisiable alone.
        /// </summary>
        private void OtherModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
            if (e.PropertyName == "LegendItemVisiable" || e.PropertyName == "IsVisiable")
            {
                CurveLegendItemViewModel item = sender as CurveLegendItemViewModel;
                item.Graph.Visibility = item.IsVisiable ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the X state to its constructor values, a 0..3 range and fresh bounds, and zeroes
        /// every item's Y bounds. Curves with fixed bounds keep their config range. Auto curves get
        /// a range from the zeroed bounds: the main curve gets 0..0, and each injected plotter,
        /// whose height is then 0, gets -0.5..1.5.
        /// </summary>
        public void Reset()
        {
            this.MaxMinValue = new XAxisMinMax();
            Increate = 3;
            Mincreate = 3;
            Cvincreate = 3;
            mainAxesRange.XRange = new DisplayRange(0, 3);
            if (staticGraphes.Count == 0) return;
            foreach (var item in staticGraphes)
            {
                item.MaxValue = 0;
                item.MinValue = 0;
                if (item.IsParent)
                {
                    if (!item.ViewModel.IsYAuto)
                        mainAxesRange.YRange = new DisplayRange(item.ViewModel.MinValue, item.ViewModel.MaxValue);
                    else
                        mainAxesRange.YRange = new DisplayRange(item.MinValue, item.MaxValue);
                }
                else
                {
                    if (!item.ViewModel.IsYAuto)
                    {
                        item.Plotter.AxesRange.YRange = new DisplayRange(item.ViewModel.MinValue, item.ViewModel.MaxValue);
                    }
                    else
                    {
                        if (item.MaxValue - item.MinValue < Double.Epsilon)
                            item.Plotter.AxesRange.YRange = new DisplayRange(-0.5, 1.5);
                        else
                            item.Plotter.AxesRange.YRange = new DisplayRange(item.MinValue, item.MaxValue);
                    }
                }
            }

        }

        /// <summary>
        /// The live list, not a copy; it stays the same object until NotifyDataModelChange replaces
        /// it.
        /// </summary>
        public List<CurveInjectorItem> Items
        {
            get { return staticGraphes; }
        }

        /// <summary>
        /// An item added at index 0 is drawn as the main curve and an item at any other index as a
        /// further curve; only the first new item of an event is drawn.
        /// </summary>
        private void LegendItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        //首次绘制第一个曲线
                        if (e.NewStartingIndex == 0)
                            FirstLineGraphBase(e.NewItems[0] as CurveLegendItemViewModel, true);
                        else
                            OtherLineGraphBaseOnFirst(e.NewItems[0] as CurveLegendItemViewModel);
                       
                        break;
                    }
                // Reset clears the line graphs and detaches the injected plotters, as a new
                // result does.
                case NotifyCollectionChangedAction.Reset:
                    {
                        foreach (var temp in staticGraphes)
                            if (temp.Plotter != null)
                            {
                                temp.Plotter.Children.Clear();
                                chartPlotter.Children.Remove(temp.Plotter);
                            }
                        chartPlotter.Children.RemoveAll<LineGraph>();
                        staticGraphes.Clear();
                        break;
                    }
            }
        }


        /// <summary>
        /// Drawing hook run for each line graph. It reads X and Y for every sample of the selected
        /// curve's data in the current unit, and peak indices are mapped to those values. The first
        /// part fills Pdata's region. The second draws a dashed outline for each peak of Pmodel on
        /// the graph whose description names Pmodel's curve.
        /// </summary>
        private void InvalidataLinegraph(DrawingContext dc, LineGraph graph)
        {
            if (_pdmodel == null) return;
            List<float> xaxisValue = new List<float>();
            List<float> yaxisValue = new List<float>();
            // X values are the raw unit values cast to float, with no injection offset. An unknown
            // unit leaves both lists empty, which makes the index checks below fail.
            switch (newModel.BaseOnUnit)
            {
                case AxialXTypeEnum.Time0:
                    xaxisValue = _pdmodel.Datas.Select(tt => (float)tt.Time).ToList();
                    yaxisValue = _pdmodel.Datas.Select(ee => ee.Signal).ToList();
                    break;
                case AxialXTypeEnum.Volume1:
                    xaxisValue = _pdmodel.Datas.Select(tt => (float)tt.Volume).ToList();
                    yaxisValue = _pdmodel.Datas.Select(ee => ee.Signal).ToList();
                    break;
                case AxialXTypeEnum.CV2:
                    xaxisValue = _pdmodel.Datas.Select(tt => (float)tt.CV).ToList();
                    yaxisValue = _pdmodel.Datas.Select(ee => ee.Signal).ToList();
                    break;
            }
            // The filled region is drawn only on the graph whose description matches both
            // drawingCurve and the selected item. drawingCurve is set in
            // DrawingEclipseDotLine(pmodel), so Pdata alone is not enough to draw: without
            // drawingCurve or a selected item the fill is skipped.
            if (Pdata != null && drawingCurve != null && newModel.SelectedItem != null)
            {
                if ((graph.Description as PenDescription).DescriptionString != drawingCurve.CurveName) return;
                if ((graph.Description as PenDescription).DescriptionString != newModel.SelectedItem.CurveName) return;
                IEnumerable<Point> points = graph.GetPoints();
                // The region is the curve's points with X from the start value to the end value,
                // with the baseline start point put in front and the baseline end point behind.
                // For example, StartIndex 10 at X 1.0 and EndIndex 20 at X 2.0 keep the points
                // with X in 1..2. The points go to screen space and are drawn as a closed, filled
                // figure in the curve's colour.
                if (Pdata.PeakModel.StartIndex <= xaxisValue.Count() - 1 && Pdata.PeakModel.EndIndex <= xaxisValue.Count - 1)
                {
                    Pdata.StartValue = xaxisValue[Pdata.PeakModel.StartIndex];
                    Pdata.EndValue = xaxisValue[Pdata.PeakModel.EndIndex];
                    List<Point> tempPoints = points.ToList().FindAll(w => w.X >= Pdata.StartValue && w.X <= Pdata.EndValue);
                    tempPoints.Insert(0, new Point(Pdata.StartValue, Pdata.BaseStartValue));
                    tempPoints.Add(new Point(Pdata.EndValue, Pdata.BaseEndValue));
                    List<Point> canpoints = graph.Transform.DataToScreenAsList(tempPoints);
                    using (StreamGeometryContext ctx = streamGeometry.Open())
                    {
                        ctx.BeginFigure(canpoints[0], true, true);
                        ctx.PolyLineTo(canpoints, true, true);
                    }
                    dc.DrawGeometry(new SolidColorBrush(this.drawingCurve.ViewModel.LineStyle.Color), null, streamGeometry);
                }
            }

            // The outline part runs without Pdata or a selected item, but it still needs _pdmodel
            // from the check at the top.
            if (Pmodel == null) return;
            if (Pmodel.CurveName != (graph.Description as PenDescription).DescriptionString) return;
            foreach (var pdata in Pmodel.PeakData)
            {
                List<Point> tempPoints = new List<Point>();
                // An out-of-range peak is skipped; the peaks after it are still drawn.
                if (!(pdata.PeakModel.StartIndex <= xaxisValue.Count() - 1
                    && pdata.PeakModel.EndIndex <= xaxisValue.Count() - 1
                    && pdata.PeakModel.StartIndex <= yaxisValue.Count() - 1
                    && pdata.PeakModel.EndIndex <= yaxisValue.Count() - 1))
                    continue;
                // The resolved X and Y of the peak ends are stored back on the peak, so they can
                // be read from it after a draw.
                pdata.StartValue = xaxisValue[pdata.PeakModel.StartIndex];
                pdata.EndValue = xaxisValue[pdata.PeakModel.EndIndex];
                pdata.YStartValue = yaxisValue[pdata.PeakModel.StartIndex];
                pdata.YEndValue = yaxisValue[pdata.PeakModel.EndIndex];
                // The outline goes from the curve at the start down to the baseline, along it to
                // the end and up to the curve: (start, y), (start, base), (end, base), (end, y),
                // drawn as an open, unfilled figure.
                tempPoints.Add(new Point(pdata.StartValue, pdata.YStartValue));
                tempPoints.Add(new Point(pdata.StartValue, pdata.BaseStartValue));
                tempPoints.Add(new Point(pdata.EndValue, pdata.BaseEndValue));
                tempPoints.Add(new Point(pdata.EndValue, pdata.YEndValue));
                List<Point> canpoints = graph.Transform.DataToScreenAsList(tempPoints);
                // Each peak keeps its own geometry, which PeakData_CollectionChanged clears when
                // the peak is removed.
                if (pdata.StreamGeometry1 == null)
                    pdata.StreamGeometry1 = new StreamGeometry();
                using (StreamGeometryContext ctx = pdata.StreamGeometry1.Open())
                {
                    ctx.BeginFigure(canpoints[0], false, false);
                    ctx.PolyLineTo(canpoints, true, true);
                }
                // The pen is black and 1 unit wide, dashed with a dash length of 3, which WPF
                // counts in multiples of the pen thickness.
                dc.DrawGeometry(null, new Pen(new SolidColorBrush(Colors.Black), 1) { DashStyle = new DashStyle() { Dashes = { 3 } } }, pdata.StreamGeometry1);
            }
        }

        /// <summary>
        /// Stores the peak to fill and invalidates that curve's graph so the fill is drawn on the
        /// next render. An unknown curve name changes nothing. The fill also needs drawingCurve and
        /// the selected item to name that same curve.
        /// </summary>
        public void DrawingFillRegion(string curveName,PeakDataViewModel pdata)
        {
            if (newModel == null) return;
            var lineItem = newModel.ConfigModels.ToList().Find(w => w.CurveName == curveName);
            if (lineItem != null)
            {
                this.Pdata = pdata;
                lineItem.Graph.InvalidateVisual();
            }
        }

        /// <summary>
        /// Redraws the outlines of the current Pmodel, for instance after its peaks changed.
        /// </summary>
        public void DrawingEclipseDotLine()
        {
            if (Pmodel == null) return;
            var lineItem = newModel.ConfigModels.ToList().Find(w => w.CurveName == Pmodel.CurveName);
            if (lineItem != null)
            {
                lineItem.Graph.InvalidateVisual();
            }
        }

        /// <summary>
        /// Makes pmodel the outlined peak set: the PeakData subscription moves from the old set to
        /// the new one, and drawingCurve is looked up in Items. That lookup is null for curves with
        /// no item, such as a non-float curve after the first, and then no fill is drawn. A set
        /// with no peaks is ignored, and the previous one stays.
        /// </summary>
        public void DrawingEclipseDotLine(PeakCaculateViewModel pmodel)
        {
            if (pmodel.PeakData.Count == 0) return;
            var lineItem = newModel.ConfigModels.ToList().Find(w => w.CurveName == pmodel.CurveName);
            if (lineItem != null)
            {
                if (Pmodel != null)
                    Pmodel.PeakData.CollectionChanged -= PeakData_CollectionChanged;
                Pmodel = pmodel;
                Pmodel.PeakData.CollectionChanged += PeakData_CollectionChanged;
                this.drawingCurve = Items.Find(w => w.CurveName == pmodel.CurveName);
                lineItem.Graph.InvalidateVisual();
            }
        }

        /// <summary>
        /// Only Remove does work here, clearing the geometry of the first removed peak; Reset needs
        /// no action beyond its check.
        /// </summary>
        private void PeakData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    if (Pmodel == null) return;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    object temp = e.OldItems[0];
                    // A peak that was never drawn has no geometry to clear.
                    if (temp != null)
                        (temp as PeakDataViewModel).StreamGeometry1?.Clear();
                    break;
            }
        }
        /// <summary>
        /// Empties the injected plotters and then the main plotter, which also takes off the mark
        /// line, context menu and annotations. The curve sources, data models and curve configs are
        /// cleared after that. Those collections belong to the result this view was given, so the
        /// result itself is emptied, not only the view.
        /// </summary>
        public void Dispose()
        {
   foreach (CurveInjectorItem temp in staticGraphes)
        if (temp.Plotter != null)
        {
        temp.Plotter.Children.Clear();
        }
        chartPlotter.Children.Clear();
        staticGraphes.Clear();
        if (dataSource != null)
        {
        foreach (CurveDataQueueChart model in dataSource.DataSource)
        model.Clear();
        dataSource.DataSource.Clear();
        }
        if (dataModel != null)
        dataModel.DataModels.Clear();
        if (newModel != null)
        newModel.ConfigModels.Clear();
        }

        public float Increate
        {
            get { return _increate; }
            set { _increate = value; }
        }

        public float Mincreate
        {
            get { return _mincreate; }
            set { _mincreate = value; }
        }

        public float Cvincreate
        {
            get { return _cvincreate; }
            set { _cvincreate = value; }
        }

        /// <summary>
        /// 改变横坐标的点的values
        /// </summary>
        public void ExchangeXaxisValue()
        {
            // Sets the mapping again on every registered source: float sources get GetFloatPoint
            // and the others GetStringPoint. Refresh and RefreshConfig call this before
            // AddXAxisRestriction.
            foreach (CurveDataQueueChart q in dataSource.DataSource)
            {
                if (q.IsFloat)
                    q.XYSource.SetXYMapping(p => GetFloatPoint(p));
                else
                    q.XYSource.SetXYMapping(p => GetStringPoint(p));
            }
        }

        /// <summary>
        /// The arguments come max first, then min. With IsXAuto true the given values are applied
        /// as they are; with it false they are ignored and the fixed range of the current unit is
        /// used. Either way the main viewport and every injected viewport get the same range.
        /// </summary>
        public void ChangeAxisRange(double maxvalue, double minvalue)
        {
            double maxValue = maxvalue;
            double minValue = minvalue;
            if (!newModel.IsXAuto)
                CaculateMaxMinValue(out minValue, out maxValue);
            mainAxesRange.XRange = new DisplayRange(minValue, maxValue);
            foreach (var item in this.Items)
            {
                if (item.Plotter != null)
                {
                    item.Plotter.AxesRange.XRange = new DisplayRange(minValue, maxValue);
                }
            }
        }

        /// <summary>
        /// Picks the X bounds for the current unit. These are the configured X0, X1 or X2 min and
        /// max when IsXAuto is false, and the collected MaxMinValue bounds when it is true. An
        /// unknown unit yields 0 and 0.
        /// </summary>
        private void CaculateMaxMinValue(out double minValue,out double maxValue)
        {
            minValue =0;
            maxValue = 0;
            switch (newModel.BaseOnUnit)
            {
                case AxialXTypeEnum.Time0:
                    if (!newModel.IsXAuto)
                    {
                        minValue = newModel.X0minValue;
                        maxValue = newModel.X0maxValue;
                        break;
                    }
                    else
                    {
                        minValue = MaxMinValue.X0MinValue;
                        maxValue = MaxMinValue.X0MaxValue;
                    }
                    break;
                case AxialXTypeEnum.Volume1:
                    if (!newModel.IsXAuto)
                    {
                        minValue = newModel.X1minValue;
                        maxValue = newModel.X1maxValue;
                        break;
                    }
                    else
                    {
                        minValue = MaxMinValue.X1MinValue;
                        maxValue = MaxMinValue.X1MaxValue;
                    }
                    break;
                case AxialXTypeEnum.CV2:
                    if (!newModel.IsXAuto)
                    {
                        minValue = newModel.X2minValue;
                        maxValue = newModel.X2maxValue;
                        break;
                    }
                    else
                    {
                        minValue = MaxMinValue.X2MinValue;
                        maxValue = MaxMinValue.X2MaxValue;
                    }
                    break;
            }
        }

        public XAxisMinMax MaxMinValue
        {
            get { return minMaxValue; }
            set { minMaxValue = value; }
        }


        public PeakCaculateViewModel Pmodel
        {
            get { return _pmodel; }
            set { _pmodel = value; }
        }


        public PeakDataViewModel Pdata
        {
            get { return _pdata; }
            set { _pdata = value; }
        }

        /// <summary>
        /// Refreshes each item's Y bounds from its data before ScaleYAutoAxis uses them. A max that
        /// is not above 0 is stored as 0, so signals from -5 to -1 give Min -5 and Max 0. Curves
        /// with no data keep the bounds they were given when drawn. The second loop covers the main
        /// curve again by name, with the same rule.
        /// </summary>
        private void SetYMaxMin()
        {
            var parentModel = Items.Find(w => w.IsParent);
            if (parentModel == null) return;
            var itemViewModel = dataModel.DataModels.ToList().Find(w => w.CurveName == parentModel.CurveName);
            double maxValue = 0;
            double minValue = 0;
            if (itemViewModel.Datas.Count > 0)
            {
                maxValue = itemViewModel.Datas.ToList().Max(w => w.Signal);
                minValue = itemViewModel.Datas.ToList().Min(w => w.Signal);
            }
            if (maxValue > 0)
                parentModel.MaxValue = maxValue;
            else
                parentModel.MaxValue = 0;
            parentModel.MinValue = minValue;

            foreach (var item in dataModel.DataModels)
            {
                var curveItem = Items.Find(w => w.ViewModel.CurveName == item.CurveName);
                if (curveItem != null && item.Datas != null && item.Datas.Count > 0)
                {
                    double newMaxValue = item.Datas.ToList().Max(w => w.Signal);
                    if (newMaxValue > 0)
                        curveItem.MaxValue = newMaxValue;
                    else
                        curveItem.MaxValue = 0;
                    curveItem.MinValue = item.Datas.ToList().Min(w => w.Signal);
                }
            }
        }

        /// <summary>
        /// Sets the Y range of one item, and fixed curves use their config bounds. An auto main
        /// curve taller than 15 gets 10% of its height added on each side, e.g. 0..100 gives
        /// -10..110. A shorter one gets 5 below and 12 above, e.g. 2..8 gives -3..20. Auto injected
        /// curves take their padding from the curve name parsed as SignalEnum. Any exception,
        /// including for a name that is not a SignalEnum member, is swallowed and leaves the range
        /// as it was.
        /// </summary>
        public void ScaleYAutoAxis(CurveInjectorItem parent)
        {
            try
            {
               
                if (parent == null) return;
                string parentCurveName = parent.ViewModel.CurveName;
                var parentViewModel = newModel.ConfigModels.ToList().Find(w => w.CurveName == parentCurveName);
                if (parentViewModel == null) return;
                if (parent.IsParent)
                {
                    if (parentViewModel.IsYAuto)
                    {
                        double height = parent.MaxValue - parent.MinValue;
                        if (height > 15)
                        {
                            mainAxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                        }
                        else
                        {
                            double predictMax = 12;
                            double predictMin = 5;
                            mainAxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                        }
                    }
                    else
                        mainAxesRange.YRange = new DisplayRange(parentViewModel.MinValue, parentViewModel.MaxValue);
                }
                else
                {
                    if (!parentViewModel.IsYAuto)
                    {
                        parent.Plotter.AxesRange.YRange = new DisplayRange(parentViewModel.MinValue, parentViewModel.MaxValue);
                    }
                    else
                    {
                        // The first group of signals gets 10% padding above a height threshold and
                        // fixed padding below it; the rest always get fixed padding. For example,
                        // RI at 0..10 gives -15..30 and AI9f at 1..2 gives 0.8..2.2. A member with
                        // no case of its own gets 10 on each side.
                        var signal = (SignalEnum)Enum.Parse(typeof(SignalEnum), parentCurveName);
                        double predictMax = 10;
                        double predictMin = 10;             
                        switch (signal)
                        {
                            case SignalEnum.CHROMA1:
                                {
                                    double height = parent.MaxValue - parent.MinValue;
                                    if (height > 15)
                                    {
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                                    }
                                    else
                                    {
                                        predictMax = 12;
                                        predictMin = 5;
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                    }
                                }
                                break;
                            case SignalEnum.RI:
                                {
                                    double height = parent.MaxValue - parent.MinValue;
                                    if (height > 15)
                                    {
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                                    }
                                    else
                                    {
                                        predictMax = 20;
                                        predictMin = 15;
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                    }
                                }
                                break;
                            case SignalEnum.UV:
                                {
                                    double height = parent.MaxValue - parent.MinValue;
                                    if (height > 15)
                                    {
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                                    }
                                    else
                                    {
                                        predictMax = 15;
                                        predictMin = 10;
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                    }
                                }
                                break;
                            case SignalEnum.STEP:
                                {
                                    double height = parent.MaxValue - parent.MinValue;
                                    if (height > 15)
                                    {
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                                    }
                                    else
                                    {
                                        predictMax = 15;
                                        predictMin = 10;
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                    }
                                }
                                break;
                            case SignalEnum.STEP5:
                                {
                                    double height = parent.MaxValue - parent.MinValue;
                                    if (height > 15)
                                    {
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                                    }
                                    else
                                    {
                                        predictMax = 22;
                                        predictMin = 11;
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                    }
                                }
                                break;
                            // STEP6 switches to the 10% padding above a height of 10 instead of
                            // 15.
                            case SignalEnum.STEP6:
                                {
                                    double height = parent.MaxValue - parent.MinValue;
                                    if (height > 10)
                                    {
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - (parent.MaxValue - parent.MinValue) / 10, parent.MaxValue + (parent.MaxValue - parent.MinValue) / 10);
                                    }
                                    else
                                    {
                                        predictMax = 10;
                                        predictMin = 5;
                                        parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                    }
                                }
                                break;
                            case SignalEnum.UV3:
                                {
                                    predictMax = 10;
                                    predictMin = 9;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.AI1f:
                                {
                                    predictMax = 2;
                                    predictMin = 1;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.AI9f:
                                {
                                    predictMax = 0.2;
                                    predictMin = 0.2;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.DI1:
                                {
                                    predictMax = 0.5;
                                    predictMin = 0.5;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.DO1:
                                {
                                    predictMax = 0.7;
                                    predictMin = 0.7;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.pH1:
                                {
                                    predictMax = 10;
                                    predictMin = 2;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.CO2:
                                {
                                    predictMax = 2;
                                    predictMin = 1;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.CO3:
                                {
                                    predictMax = 3;
                                    predictMin = 1;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            case SignalEnum.CO4:
                                {
                                    predictMax = 4;
                                    predictMin = 1;
                                    parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                }
                                break;
                            default:
                                parent.Plotter.AxesRange.YRange = new DisplayRange(parent.MinValue - predictMin, parent.MaxValue + predictMax);
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks the curve up in Items by name. A curve with no item, drawn on the main plotter
        /// without a range of its own, is left alone.
        /// </summary>
        public void ScaleYAutoAxis(string curveName)
        {
            try
            {
                var parentItem = Items.Find(w => w.ViewModel.CurveName == curveName);
                if (parentItem == null) return;
                ScaleYAutoAxis(parentItem);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hovering a legend row clears IsSelected on every curve and marks the hovered one bold
        /// and selected. The sender is the ListBoxItem, whose DataContext is the curve config.
        /// </summary>
        private void StackPanel_MouseEnter(object sender, MouseEventArgs e)
        {
           ListBoxItem listboxitem = sender as ListBoxItem;
            if (listboxitem.DataContext == null)
                return;
            CurveLegendItemViewModel temp = (CurveLegendItemViewModel)listboxitem.DataContext;
            foreach (CurveLegendItemViewModel item in newModel.ConfigModels)
            {
                item.IsSelected = false;
            }
            temp.IsBold = true;
            temp.IsSelected = true;
        }

        /// <summary>
        /// Leaving a row clears the hover highlight and gives IsSelected back to the list box's
        /// selected curve, shown not bold. With nothing selected in the list, no curve stays
        /// selected.
        /// </summary>
        private void StackPanel_MouseLeave(object sender, MouseEventArgs e)
        {
            ListBoxItem listboxitem = sender as ListBoxItem;
            if (listboxitem.DataContext == null)
                return;
            CurveLegendItemViewModel temp = (CurveLegendItemViewModel)listboxitem.DataContext;
            foreach (CurveLegendItemViewModel item in newModel.ConfigModels)
            {
                item.IsSelected = false;
            }
            if (listBoxContent.SelectedItem != null)
            {
                CurveLegendItemViewModel selectModel = (CurveLegendItemViewModel)listBoxContent.SelectedItem;
                selectModel.IsBold = false;
                selectModel.IsSelected = true;
            }
        }

        /// <summary>
        /// Clicking a legend row makes that curve current. It turns bold and ShowLegendText brings
        /// its axis forward. Setting SelectedItem runs NewModel_PropertyChanged, which also moves
        /// the cursor and picks the curve's data for peak drawing.
        /// </summary>
        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem listboxitem = sender as ListBoxItem;
            if (listboxitem.DataContext == null)
                return;
            CurveLegendItemViewModel temp = (CurveLegendItemViewModel)listboxitem.DataContext;

            temp.IsBold = true;
            ShowLegendText(temp);
            draggableLine.PointSource = temp.Graph;
            newModel.SelectedItem = temp;
            markModel.ConfigModel = temp;
        }

        /// <summary>
        /// Keeps one visible Y axis per side for float curves: the first curve on the same side
        /// with a visible axis is hidden, then the clicked one is shown. For example, with A and B
        /// both on the Left and A's axis shown, clicking B hides A's axis and shows B's. Non-float
        /// curves only get IsSelected.
        /// </summary>
        private void ShowLegendText(CurveLegendItemViewModel vmodel)
        {
            foreach (CurveLegendItemViewModel item in newModel.ConfigModels)
            {
                item.IsSelected = false;
            }
            vmodel.IsSelected = true;
            if (vmodel.IsFloat)
            {
                var selectedItem = newModel.ConfigModels.ToList().Find(w => w.AxisPosition == vmodel.AxisPosition && w.YAxisVisiable);
                if (selectedItem != null)
                    selectedItem.YAxisVisiable = false;
                vmodel.YAxisVisiable = true;
            }
        }

        /// <summary>
        /// Raised by ShowMaxinumView with its flag; the method changes nothing else on this
        /// control.
        /// </summary>
        public event ShowMaxinumView OnShowMaxinumView;
        public void ShowMaxinumView(bool flag)
        {
            if (OnShowMaxinumView != null)
                OnShowMaxinumView(flag);
        }

        public bool GetShowState()
        {
            return this.IsShowMaxinum;
        }
    }

}
