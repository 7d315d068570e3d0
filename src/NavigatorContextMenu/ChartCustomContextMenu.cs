/*
 * Supplies the right-click menu and chart commands for a DynamicDataDisplay plotter: when
 * attached, it binds a set of routed commands to the plotter, builds a fixed list of menu items
 * and hooks mouse and menu events. A right press records the pointer in CentralGrid coordinates. A
 * release at that same point hit-tests the plot and appends any menu items attached to the visuals
 * under the pointer, then opens the menu. Those extra items are removed again when the menu
 * closes. The command handlers change the shared view models and call the data-change interface.
 * The vertical-marker handlers use the labels in the mark model's items as their on/off state.
 */
namespace CDSystem.Chart.NavigatorContextMenu {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Microsoft.Research.DynamicDataDisplay;
    using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.IO;
    using Microsoft.Research.DynamicDataDisplay.Navigation;
    using CDSystem.Chart.ViewModel;
    using Microsoft.Research.DynamicDataDisplay.Charts.Shapes;
    using Delta.Windows.Shared;
    using CDSystem.Parameter;
    using CDSystem.Core;
    using Microsoft.Win32;
    using System.Windows.Shapes;
    /// <summary>
    /// Class providing default context menu for plotter control.
    /// </summary>
    public class ChartCustomContextMenu : IPlotterElement {
        /// <summary>
        /// The single marker instance this menu adds to and removes from the plotter's children; it
        /// is never recreated, so its flags carry over between toggles.
        /// </summary>
        DraggableVerticalMark _markLine;
        /// <summary>
        /// Chart configuration taken from the result model in the constructor; the axis-unit, grid,
        /// legend and filter handlers read and write it.
        /// </summary>
        ChartConfigViewModel _model;
        /// <summary>
        /// Its MarkItems list drives the marker state: an "X:" entry means the marker is shown, and
        /// a "Delta:" entry means a reference point is set.
        /// </summary>
        MarkItemViewModel _markModel;
        DataSourceModel _dsMod;
        /// <summary>
        /// Receives every chart-level request made from the menu, such as fitting, cursor display,
        /// axis changes and the maximised view.
        /// </summary>
        CDSystem.Chart.Interfaces.IDataModelChange _dataChange;
        DataViewModel _dataModel;
        ResultViewModel _rmodel;
        /// <summary>
        /// Set in OnPlotterAttached and cleared in OnPlotterDetaching; it is null whenever the menu
        /// is not attached.
        /// </summary>
        Plotter2D plotter;

        /// <summary>
        /// The menu items below are kept in fields so that ContextMenu_Opened and the command
        /// handlers can set their IsChecked and Visibility after the menu is built.
        /// </summary>
        MenuItem timeMenuItem;
        MenuItem volumeMenuItem;
        MenuItem columnVolumeMenuItem;
        MenuItem verticalMarkerMenuItem;      
        MenuItem gridMenuItem;
        MenuItem filterCurvesMenuItem;
        MenuItem legendMenuItem;
        MenuItem setVerticalMarkerMenuItem;
        MenuItem reSetVerticalMarkerMenuItem;
        MenuItem cursorMenuItem;
        MenuItem displayCurrentMenuItem;
        MenuItem displayAllMenuItem;
        MenuItem maxMenuItem;
        /// <summary>
        /// Last right-press position in CentralGrid coordinates, written by
        /// plotter_PreviewMouseRightButtonDown.
        /// </summary>
        Point mousePos;
        /// <summary>
        /// Records every binding added to the plotter, so that detaching removes exactly these and
        /// no others.
        /// </summary>
        readonly List<CommandBinding> addedBindings = new List<CommandBinding>();
        /// <summary>
        /// Set by the add-text command and consumed by the next mouse-down on the plotter, so one
        /// command places one text.
        /// </summary>
        bool isAddText =false;
        #region 可视化菜单操作命令
        #region 绘图添加文本
        /// <summary>
        /// Every command binding must go through here rather than straight onto the plotter, or
        /// OnPlotterDetaching will leave it behind.
        /// </summary>
        private void AddBinding(CommandBinding binding) {
            plotter.CommandBindings.Add(binding);
            addedBindings.Add(binding);
        }
        private void AddTextCanExecute(object target, CanExecuteRoutedEventArgs e) {

            e.CanExecute = true;
        }

        /// <summary>
        /// Places no text itself; it only arms Plotter_MouseDown, which creates the text at the
        /// next click position.
        /// </summary>
        private void AddTextExecute(object target, ExecutedRoutedEventArgs e) {
           
                 isAddText = true;  
        }
        #endregion
        #region 垂直拖动坐标值显示
        private void VerticalMarkCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Toggles the vertical marker, using the presence of an "X:" item as the current state
        /// instead of the menu check mark.
        /// </summary>
        private void VerticalMarkExecute(object target, ExecutedRoutedEventArgs e) {
            // The marker is off, so show it: a marker already among the children is removed first
            // so that only one is present, and X/Y readouts start at zero.
            if (!_markModel.MarkItems.ToList().Exists(w => w.ShowLabel == "X:")) {
                plotter.Children.RemoveAll<DraggableVerticalMark>();
                plotter.Children.Add(_markLine);
                _markModel.MarkItems.Add(new MarkItem() { ShowLabel = "X:", ShowValue = 0 });
                _markModel.MarkItems.Add(new MarkItem() { ShowLabel = "Y:", ShowValue = 0 });
                _markModel.MarkVisiable = true;
                // The right-press position is mapped through the viewport transform to data space,
                // so the marker appears at the X where the menu was opened. For example, a press
                // in the middle of a 0–100 visible X range gives a position near 50.
                _markModel.MarkLinePosition = MousePositionOnClick.ScreenToData(plotter.Viewport.Transform).X;
                verticalMarkerMenuItem.IsChecked = true;
                _markLine.StartIndex = _markLine.EndIndex;//加载标记线的时候拖动设置起始坐标，否则垂直参考点显示的是之前的坐标值
                _markLine.IsArrowVisiable = true;
                // Gives the marker's drag handling the X-axis unit that is current when the marker
                // is shown.
                _dataChange.DargType = _model.BaseOnUnit;
            }
            else {
                // The marker is on, so hide it: clearing MarkItems also drops any
                // Delta/Mean/Min/Max entries, so a later show starts without a reference point.
                plotter.Children.RemoveAll<DraggableVerticalMark>();
                _markModel.MarkItems.Clear();
                _markModel.MarkVisiable = false;
                _markLine.IsSetExpanded = false;
                _markLine.IsArrowVisiable = false;
                verticalMarkerMenuItem.IsChecked = false;
            }
        }
        #endregion
        #region 垂直坐标拖动参考点设置
        /// <summary>
        /// Enabled only while the marker is shown, i.e. while an "X:" item exists.
        /// </summary>
        private void SetVerticalMarkCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = _markModel.MarkItems.ToList().Exists(w => w.ShowLabel == "X:");
        }

        /// <summary>
        /// Adds the four statistics readouts after the existing X/Y items and switches the marker
        /// into its expanded mode.
        /// </summary>
        private void SetVerticalMarkExecute(object target, ExecutedRoutedEventArgs e) {

            _markModel.MarkItems.Add(new MarkItem() { ShowLabel = "Delta:", ShowValue = 0 });
            _markModel.MarkItems.Add(new MarkItem() { ShowLabel = "Mean:", ShowValue = 0 });
            _markModel.MarkItems.Add(new MarkItem() { ShowLabel = "Min:", ShowValue = 0 });
            _markModel.MarkItems.Add(new MarkItem() { ShowLabel = "Max:", ShowValue = 0 });
            _markLine.IsSetExpanded = true;
        }
        #endregion
        #region 垂直标记线重新设置参考点
        /// <summary>
        /// Enabled only once a reference point exists, i.e. once a "Delta:" item is present.
        /// </summary>
        private void ReSetVerticalMarkCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = _markModel.MarkItems.ToList().Exists(w => w.ShowLabel == "Delta:");
        }

        /// <summary>
        /// Removes the first item with each statistics label, looking each up separately; a missing
        /// label is skipped, and the X/Y items stay, so the marker remains visible.
        /// </summary>
        private void ReSetVerticalMarkExecute(object target, ExecutedRoutedEventArgs e) {
            MarkItem item = _markModel.MarkItems.ToList().Find(w => w.ShowLabel == "Delta:");
            if (item != null)
                _markModel.MarkItems.Remove(item);
            item = _markModel.MarkItems.ToList().Find(w => w.ShowLabel == "Mean:");
            if (item != null)
                _markModel.MarkItems.Remove(item);
            item = _markModel.MarkItems.ToList().Find(w => w.ShowLabel == "Min:");
            if (item != null)
                _markModel.MarkItems.Remove(item);
            item = _markModel.MarkItems.ToList().Find(w => w.ShowLabel == "Max:");
            if (item != null)
                _markModel.MarkItems.Remove(item);
            _markLine.IsSetExpanded = false;
        }
        #endregion

        #region 是否保存图片
        private void SnapshotCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        private void SnapshotExecute(object target, ExecutedRoutedEventArgs e) {

        }
        #endregion
        #region 自定义设置窗口
        private void CustomizeCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        /// <summary>
        /// Opens the customise window as a modal dialog owned by the main window, with the shared
        /// theme applied; this call blocks until the dialog closes.
        /// </summary>
        private void CustomizeExecute(object target, ExecutedRoutedEventArgs e) {

            CDSystem.Chart.View.CustomizeViewWindow customizeView = new View.CustomizeViewWindow(_rmodel, _dataChange);
            customizeView.Owner = Application.Current.MainWindow;
            SkinStorage.SetVisualStyle(customizeView, XamlHeper.ThemeStyle);
            customizeView.ShowDialog();
        }
        #endregion
        #region 光标
        private void CursorViewExecute(object target, ExecutedRoutedEventArgs e) {
            // A checkable menu item flips IsChecked before its command runs, so the value passed
            // is the state just chosen by the user.
            _dataChange.SetCursorCoordinate(cursorMenuItem.IsChecked);
        }

        private void CursorViewCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        #endregion
        #region 最大值
        private void MaxViewCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// As with the cursor item, the check state read here is the state just chosen, and it
        /// decides whether the maximised view is shown or left.
        /// </summary>
        private void MaxViewExecute(object target, ExecutedRoutedEventArgs e) {
            _dataChange.ShowMaxinumView(maxMenuItem.IsChecked);
        }
        #endregion
        #region 适应窗口
        private void FitToViewCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Only delegates; the same call also ends each of the X-axis unit switches below.
        /// </summary>
        private void FitToViewExecute(object target, ExecutedRoutedEventArgs e) {
            _dataChange.FitToView();
        }
        #endregion
        #region 保存图像
        /// <summary>
        /// Renders the element two levels above the plotter to an image file of the chosen format;
        /// nothing happens if the dialog is cancelled.
        /// </summary>
        private void SaveAsPicExecute(object target, ExecutedRoutedEventArgs e) {
            // configure save file dialog box
            SaveFileDialog dialog = new SaveFileDialog();
            // Filter index 1 selects the first pair, so PNG is the preselected format.
            dialog.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif";
            dialog.FilterIndex = 1;
            dialog.AddExtension = true;

            if (dialog.ShowDialog().GetValueOrDefault(false)) {
                string filename = dialog.FileName;
                // Assumes the command target is a ChartPlotter whose parent is a Grid; the Grid's
                // parent is what gets rendered, so the picture covers more than the plot area
                // alone.
                var grid = (target as ChartPlotter).Parent as Grid;
                var plotterGrid = grid.Parent;
                SaveToPic(plotterGrid, filename);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Renders the element onto a window-sized bitmap with a white background, crops it to the
        /// element's own size and encodes it by file extension.
        /// </summary>
        private void SaveToPic(object target, string filePath) {
            // get size of exported bitmap
            UIElement uiElem = (UIElement)target;
            // The crop rectangle starts at (0,0) and has the element's rendered size; for a
            // 900×600 element it becomes the Int32Rect (0, 0, 900, 600).
            Rect closureRect = new Rect(uiElem.RenderSize);

            Point closureRectTopLeft = closureRect.TopLeft;
            Point closureRectBottomRight = closureRect.BottomRight;
            Int32Rect int32Rect = new Rect(closureRectTopLeft, closureRectBottomRight).ToInt32Rect();

            // The bitmap is sized from the hosting window, so the element must be inside a window;
            // a window of 1200×800 at scale 1 and 96 DPI gives a 1200×800 pixel bitmap.
            Window pWnd = Window.GetWindow(uiElem);
            // 加上窗体作图区域大小
            Size wndSize = pWnd.RenderSize;

            // 注意，如果想输出质量高的分辨率就再加上适当的乘数。
            double pngWidthScale = 1;
            int dpi = 96;
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)(wndSize.Width * pngWidthScale), (int)(wndSize.Height * pngWidthScale),
                dpi, dpi, PixelFormats.Default);
            // white background
            var whiteBackground = new Rectangle {
                Width = wndSize.Width,
                Height = wndSize.Height,
                Fill = Brushes.White
            };
            // 需要measure & arrange背景图片，否则保存的是透明背景。
            whiteBackground.Measure(wndSize);
            whiteBackground.Arrange(new Rect(wndSize));

            // The white rectangle is drawn first so that transparent parts of the chart come out
            // white in the file.
            bmp.Render(whiteBackground);

            bmp.Render(target as Visual);

            // Cropping keeps only the top-left region of the element's size, dropping the rest of
            // the window-sized bitmap.
            CroppedBitmap cb = new CroppedBitmap(bmp, int32Rect);
            // The extension is matched without its dot and in lower case, so "chart.PNG" gives "png".
            // It is checked before the file is opened, so a rejected name leaves an existing file
            // as it was.
            string ext = System.IO.Path.GetExtension(filePath).TrimStart('.').ToLowerInvariant();
            // For example "chart.jpeg" gives "jpeg", which matches no case, so the method throws
            // before any file is written.
            BitmapEncoder encoder = GetEncoderByExtension(ext);
            using (FileStream outStream = new FileStream(filePath, FileMode.Create, FileAccess.Write)) {
                // The bitmap format carries no metadata, so its frame gets none.
                encoder.Frames.Add(BitmapFrame.Create(cb, null, ext == "bmp" ? null : new BitmapMetadata(ext.Trim('.')), null));
                encoder.Save(outStream);
            }
        }
        /// <summary>
        /// Maps a lower-case extension without the dot to a WPF encoder; anything else throws
        /// ArgumentException. The dialog offers four of these formats, while tiff and wmp are also
        /// accepted.
        /// </summary>
        BitmapEncoder GetEncoderByExtension(string extension) {
            switch (extension) {
                case "bmp":
                    return new BmpBitmapEncoder();
                case "jpg":
                    return new JpegBitmapEncoder();
                case "gif":
                    return new GifBitmapEncoder();
                case "png":
                    return new PngBitmapEncoder();
                case "tiff":
                    return new TiffBitmapEncoder();
                case "wmp":
                    return new WmpBitmapEncoder();
                default:
                    throw new ArgumentException("Picture extension is not valid");
            }
        }
        private void SaveAsPicCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        #endregion
        #region 切换到时间范围
        private void TimeCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        /// <summary>
        /// Only switches the axis unit and unchecks the two other unit items; unlike the command
        /// handler, it runs no range refresh afterwards.
        /// </summary>
        public void TimePlotter() {
            if (_model == null)
                return;
            volumeMenuItem.IsChecked = false;
            columnVolumeMenuItem.IsChecked = false;
            _model.BaseOnUnit = AxialXTypeEnum.Time;
        }
        /// <summary>
        /// Same sequence as the volume and column-volume handlers, with the time unit chosen
        /// through TimePlotter.
        /// </summary>
        private void TimeExecute(object target, ExecutedRoutedEventArgs e) {
            TimePlotter();
            // Each configured curve is deselected, and its data model, matched by curve name, has
            // its max/min recomputed; curves with no matching data model are skipped.
            foreach (var item in _model.ConfigModels) {
                item.IsSelected = false;
                CurveDataViewModel cm = _dataModel.DataModels.ToList().Find(w => w.CurveName == item.CurveName);
                if (cm != null)
                    _dataChange.UpdateMaxMin(cm);
            }
            // These calls run after BaseOnUnit is set and the ranges are recomputed, so each one
            // sees the new unit.
            _dataChange.ExchangeXaxisValue();
            _dataChange.AddXAxisRestriction();
            _dataChange.FitToView();
            _dataChange.MarkChange();
            _dataChange.ChangeXaxisUnitForLog();
        }
        #endregion
        #region 切换到注汽范围
        private void VolumeCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Switches the X axis to volume. The other two unit items are unchecked by hand because
        /// the three items act as one choice; ContextMenu_Opened re-syncs all three from
        /// BaseOnUnit.
        /// </summary>
        private void VolumeExecute(object target, ExecutedRoutedEventArgs e) {
            if (_model == null)
                return;
            timeMenuItem.IsChecked = false;
            columnVolumeMenuItem.IsChecked = false;
            _model.BaseOnUnit = AxialXTypeEnum.Volume;
            foreach (var item in _model.ConfigModels) {
                item.IsSelected = false;
                CurveDataViewModel cm = _dataModel.DataModels.ToList().Find(w => w.CurveName == item.CurveName);
                if (cm != null)
                    _dataChange.UpdateMaxMin(cm);
            }
            _dataChange.ExchangeXaxisValue();
            _dataChange.AddXAxisRestriction();
            _dataChange.FitToView();
            _dataChange.MarkChange();
            _dataChange.ChangeXaxisUnitForLog();
        }
        #endregion
        #region 切换到柱注范围
        private void ColumnVolumeCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same steps as VolumeExecute but for the column-volume unit; only the unit value and the
        /// two items unchecked differ.
        /// </summary>
        private void ColumnVolumeExecute(object target, ExecutedRoutedEventArgs e) {
            if (_model == null)
                return;
            timeMenuItem.IsChecked = false;
            volumeMenuItem.IsChecked = false;
            _model.BaseOnUnit = AxialXTypeEnum.ColumnVolume;
            foreach (var item in _model.ConfigModels) {
                item.IsSelected = false;
                CurveDataViewModel cm = _dataModel.DataModels.ToList().Find(w => w.CurveName == item.CurveName);
                if (cm != null)
                    _dataChange.UpdateMaxMin(cm);
            }
            _dataChange.ExchangeXaxisValue();
            _dataChange.AddXAxisRestriction();
            _dataChange.FitToView();
            _dataChange.MarkChange();
            _dataChange.ChangeXaxisUnitForLog();
        }
        #endregion
        #region 滤除曲线
        private void FilterCurveCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Turning the filter on makes every curve's legend entry visible and shows its check box;
        /// turning it off restores each legend entry to the curve's own visibility and hides the
        /// check boxes.
        /// </summary>
        private void FilterCurveExecute(object target, ExecutedRoutedEventArgs e) {
            if (_model == null)
                return;
            // The item has already flipped its check state, so this is the requested state, not
            // the previous one.
            bool check = filterCurvesMenuItem.IsChecked;

            foreach (var item in _model.ConfigModels) {

                if (!check)
                    item.LegendItemVisiable = item.IsVisiable;
                else {
                    item.LegendItemVisiable = true;
                }
                item.IsCheckVisiable = check;
            }            
            // The two display items exist only as sub-choices of the filter, so they are shown or
            // collapsed together with it.
            displayAllMenuItem.Visibility = displayCurrentMenuItem.Visibility = check ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
        #region Grid网格可隐藏
        private void ShowGridCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Flips the model flag; the menu's check mark is set from this flag the next time the menu
        /// opens.
        /// </summary>
        private void ShowGridExecute(object target, ExecutedRoutedEventArgs e) {
            if (_model == null)
                return;
            _model.IsVisibleGrid = !_model.IsVisibleGrid;
        }
        #endregion
        #region 显示当前曲线数据
        private void ShowDisplayCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// The "current" item passes false and the "all" item below passes true.
        /// </summary>
        private void ShowDisplayExecute(object target, ExecutedRoutedEventArgs e) {
            _dataChange.ShowOnlyCurrent(false);
        }
        #endregion
        #region 显示全部曲线数据
        private void ShowAllDisplayCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void ShowAllDisplayExecute(object target, ExecutedRoutedEventArgs e) {
            _dataChange.ShowOnlyCurrent(true);
        }
        #endregion
        #region 曲线图例显示隐藏
        private void LegendVisiableCanExecute(object target, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Flips the legend flag, which ContextMenu_Opened later shows as the item's check state.
        /// </summary>
        private void LegendVisiableExecute(object target, ExecutedRoutedEventArgs e) {
            if (_model == null)
                return;
            _model.LegendVisiable = !_model.LegendVisiable;
        }
        #endregion
        #endregion

        #region StaticMenuItems
        /// <summary>
        /// The menu's ItemsSource, exposed directly: items added or removed here appear in the
        /// menu, and the right-click handler temporarily appends extra items to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<object> StaticMenuItems {
            get { return staticMenuItems; }
        }
        readonly ObservableCollection<object> staticMenuItems = new ObservableCollection<object>();
        #endregion

        /// <summary>
        /// True from the moment the right-click handler opens the menu until the Closed event, and
        /// checked by the left-button handler.
        /// </summary>
        bool contextMenuOpen = false;
        /// <summary>
        /// Items taken from hit visuals for the current opening, kept apart so they can be removed
        /// from the static list again.
        /// </summary>
        readonly ObservableCollection<object> dynamicMenuItems = new ObservableCollection<object>();

        /// <summary>
        /// 创建新对象: ChartCustomContextMenu()；
        /// </summary>
        public ChartCustomContextMenu(ResultViewModel rmodel,
            DraggableVerticalMark mark, MarkItemViewModel markModel, DataSourceModel dsModel,CDSystem.Chart.Interfaces.IDataModelChange dataChange) {
            // The config and data view models are read from rmodel once here; later changes to
            // those properties on rmodel are not picked up.
            _rmodel = rmodel;
            _model = rmodel.ConfigViewModels;
            _dataModel = rmodel.DataViewModels;
            _markLine = mark;
            _markModel = markModel;
            _dataChange = dataChange;
            _dsMod = dsModel;
        }

        #region IPlotterElement Members

        /// <summary>
        /// Registers the command bindings first, then installs the menu and the mouse and menu
        /// event handlers.
        /// </summary>
        void IPlotterElement.OnPlotterAttached(Plotter plotter) {
            // The cast throws if the plotter is not a Plotter2D, because the handlers need its
            // CentralGrid and Viewport.
            this.plotter = (Plotter2D)plotter;
            #region 添加Custom MenuItem Command
            // Each command pairs an Execute handler with a CanExecute handler; most CanExecute
            // handlers always enable, while the set/reset marker commands depend on MarkItems.
            var maxView = new CommandBinding(ChartCustomCommands.MaxViewCommand, MaxViewExecute, MaxViewCanExecute);
            AddBinding(maxView);
            var fitToView = new CommandBinding(ChartCustomCommands.FitToViewCommand, FitToViewExecute, FitToViewCanExecute);
            AddBinding(fitToView);
            var cursorShow = new CommandBinding(ChartCustomCommands.CursorShowCommand, CursorViewExecute, CursorViewCanExecute);
            AddBinding(cursorShow);
            var gridShow = new CommandBinding(ChartCustomCommands.GridShowCommand, ShowGridExecute, ShowGridCanExecute);
            AddBinding(gridShow);
            var filterCurve = new CommandBinding(ChartCustomCommands.FilterCurveCommand, FilterCurveExecute, FilterCurveCanExecute);
            AddBinding(filterCurve);
            var displayCurve = new CommandBinding(ChartCustomCommands.DisplayCurveCommand, ShowDisplayExecute, ShowDisplayCanExecute);
            AddBinding(displayCurve);
            var displayAllCurve = new CommandBinding(ChartCustomCommands.DisplayAllCurveCommand, ShowAllDisplayExecute, ShowAllDisplayCanExecute);
            AddBinding(displayAllCurve);
            var legendVisiable = new CommandBinding(ChartCustomCommands.LegendVisiableCommand, LegendVisiableExecute, LegendVisiableCanExecute);
            AddBinding(legendVisiable);
            var time = new CommandBinding(ChartCustomCommands.TimeCommand, TimeExecute, TimeCanExecute);
            AddBinding(time);
            var volume = new CommandBinding(ChartCustomCommands.VolumeCommand, VolumeExecute, VolumeCanExecute);
            AddBinding(volume);
            var colVolume = new CommandBinding(ChartCustomCommands.ColumnVolumeCommand, ColumnVolumeExecute, ColumnVolumeCanExecute);
            AddBinding(colVolume);
            var addText = new CommandBinding(ChartCustomCommands.AddTextCommand, AddTextExecute, AddTextCanExecute);
            AddBinding(addText);
            var verMark = new CommandBinding(ChartCustomCommands.VerticalMarkCommand, VerticalMarkExecute, VerticalMarkCanExecute);
            AddBinding(verMark);
            var setVerMark = new CommandBinding(ChartCustomCommands.SetVerticalMarkCommand, SetVerticalMarkExecute, SetVerticalMarkCanExecute);
            AddBinding(setVerMark);
            var reVerMark = new CommandBinding(ChartCustomCommands.ResetVerticalMarkCommand, ReSetVerticalMarkExecute, ReSetVerticalMarkCanExecute);
            AddBinding(reVerMark);
            var customize = new CommandBinding(ChartCustomCommands.CustomizeCommand, CustomizeExecute, CustomizeCanExecute);
            AddBinding(customize);
            var saveAsPic = new CommandBinding(ChartCustomCommands.SaveAsPicCommand, SaveAsPicExecute, SaveAsPicCanExecute);
            AddBinding(saveAsPic);

            #endregion 
            // The menu items use the plotter as CommandTarget, so the commands reach the bindings
            // added above.
            ContextMenu contextMenu = PopulateContextMenu(plotter);
            plotter.ContextMenu = contextMenu;
            // The Opened handler re-syncs the check marks from the models, so they reflect changes
            // made outside the menu.
            plotter.ContextMenu.Opened += new RoutedEventHandler(ContextMenu_Opened);
            plotter.PreviewMouseRightButtonDown += plotter_PreviewMouseRightButtonDown;
            plotter.PreviewMouseRightButtonUp += plotter_PreviewMouseRightButtonUp;
            plotter.PreviewMouseLeftButtonDown += plotter_PreviewMouseLeftButtonDown;
            plotter.MouseDown += Plotter_MouseDown;
            plotter.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
        }
        /// <summary>
        /// Creates every menu item with a localised header from the resource service and stores the
        /// stateful items in fields; the returned menu shows staticMenuItems.
        /// </summary>
        protected ContextMenu PopulateContextMenu(Plotter target) {
            // 加载右健菜单
            ContextMenu res = new ContextMenu();
            // Its visibility is set on each opening from GetShowState, so it is hidden whenever
            // that returns false.
            maxMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_Maxinum"),
                IsCheckable = true,
                Command = ChartCustomCommands.MaxViewCommand,
                CommandTarget = target
            };

            MenuItem fitItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_ResetZoom"),
                Command = ChartCustomCommands.FitToViewCommand,
                CommandTarget = target
            };

            cursorMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_CursorCoordinate"),
                IsCheckable = true,
                Command = ChartCustomCommands.CursorShowCommand,
                CommandTarget = target
            };

            gridMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_Grid"),
                IsCheckable = true,
                Command = ChartCustomCommands.GridShowCommand,
                CommandTarget = target
            };

            filterCurvesMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_FilterCurves"),
                IsCheckable = true,
                Command = ChartCustomCommands.FilterCurveCommand,
                CommandTarget = target
            };

            // Both display items start collapsed and are shown only while curve filtering is on.
            displayCurrentMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_SelectActiveCurveOnly"),//当前
                Command = ChartCustomCommands.DisplayCurveCommand,
                Visibility = Visibility.Collapsed,
                CommandTarget = target
            };

            displayAllMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_SelectAllCurves"),
                Visibility = Visibility.Collapsed,
                Command = ChartCustomCommands.DisplayAllCurveCommand,
                CommandTarget = target
            };

            legendMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_Legend"),
                IsCheckable = true,
                Command = ChartCustomCommands.LegendVisiableCommand,
                CommandTarget = target
            };

            timeMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_Time"),
                IsCheckable = true,
                Command = ChartCustomCommands.TimeCommand,
                CommandTarget = target,

            };

            volumeMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_Volume"),
                IsCheckable = true,
                Command = ChartCustomCommands.VolumeCommand,
                CommandTarget = target
            };

            columnVolumeMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_ColumnVolume"),
                IsCheckable = true,
                Command = ChartCustomCommands.ColumnVolumeCommand,
                CommandTarget = target
            };
            MenuItem addTextItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_AddText"),
                ToolTip = "Add text",
                Command = ChartCustomCommands.AddTextCommand,
                CommandTarget = target
            };
            verticalMarkerMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_VerticalMarker"),
                ToolTip = "Vertical marker",
                IsCheckable = true,
                Command = ChartCustomCommands.VerticalMarkCommand,
                CommandTarget = target
            };

            setVerticalMarkerMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_SetVerticalMarkerReferencePoint"),
                Command = ChartCustomCommands.SetVerticalMarkCommand,
                CommandTarget = target
            };

            reSetVerticalMarkerMenuItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_ResetVerticalMarkerReferencePoint"),
                ToolTip = "Reset vertical marker reference point",
                Command = ChartCustomCommands.ResetVerticalMarkCommand,
                CommandTarget = target
            };

            //add custom "Customize" menu item
            MenuItem customizeItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_Customize"),
                ToolTip = "Customize",
                Command = ChartCustomCommands.CustomizeCommand,
                CommandTarget = target
            };
            //add custom "Save As Picture" menu item
            MenuItem saveAsPicItem = new MenuItem() {
                Header = IoC.Get<IResourceService>().GetString("CT_SaveAsPic"),
                ToolTip = "snapshot",
                Command = ChartCustomCommands.SaveAsPicCommand,
                CommandTarget = target
            };
            #region 加载菜单控件
            // The order of these additions is the order the items appear in the menu. The items
            // of an earlier attach are removed first, so each item is listed once.
            staticMenuItems.Clear();
            staticMenuItems.Add(maxMenuItem);
            staticMenuItems.Add(fitItem);
            staticMenuItems.Add(cursorMenuItem);
            staticMenuItems.Add(gridMenuItem);
            staticMenuItems.Add(filterCurvesMenuItem);
            staticMenuItems.Add(displayCurrentMenuItem);
            staticMenuItems.Add(displayAllMenuItem);
            staticMenuItems.Add(legendMenuItem);
            staticMenuItems.Add(timeMenuItem);
            staticMenuItems.Add(volumeMenuItem);
            staticMenuItems.Add(columnVolumeMenuItem);
            staticMenuItems.Add(addTextItem);
            staticMenuItems.Add(verticalMarkerMenuItem);
            staticMenuItems.Add(setVerticalMarkerMenuItem);
            staticMenuItems.Add(reSetVerticalMarkerMenuItem);
            staticMenuItems.Add(saveAsPicItem);
            staticMenuItems.Add(customizeItem);
            #endregion
            // Binding to the collection, rather than copying it, lets the right-click handler add
            // and remove items at run time.
            res.ItemsSource = staticMenuItems;

            return res;
        }

        #region 菜单gridMenuItem、legendMenuItem、filterCurvesMenuItem、verticalMarkerMenuItem、setVerticalMarkerMenuItem、reSetVerticalMarkerMenuItem父项是否勾选
        /// <summary>
        /// Runs each time the menu opens and sets check marks and visibility from the models, so
        /// the menu state follows the data and not earlier clicks.
        /// </summary>
        void ContextMenu_Opened(object sender, RoutedEventArgs e) {
            // The maximise item appears only when the data-change object reports its show state as
            // true.
            maxMenuItem.Visibility = _dataChange.GetShowState() ? Visibility.Visible : Visibility.Collapsed;
            volumeMenuItem.IsChecked = _model.BaseOnUnit == AxialXTypeEnum.Volume;
            timeMenuItem.IsChecked = _model.BaseOnUnit == AxialXTypeEnum.Time;
            columnVolumeMenuItem.IsChecked = _model.BaseOnUnit == AxialXTypeEnum.ColumnVolume;
            gridMenuItem.IsChecked = _model.IsVisibleGrid;
            legendMenuItem.IsChecked = _model.LegendVisiable;
            cursorMenuItem.IsChecked = _dataChange.GetCursorState();
            bool result = _markModel.MarkItems.ToList().Exists(w => w.ShowLabel == "X:");//vertical marker is exist
            verticalMarkerMenuItem.IsChecked = result;

            // The filter state is read from the first curve only; with no curves, or a null list,
            // the item is unchecked.
            filterCurvesMenuItem.IsChecked = _model.ConfigModels != null && _model.ConfigModels.Count > 0 ? _model.ConfigModels[0].IsCheckVisiable : false;
            // This only shows the display items; collapsing them when filtering is off is done by
            // FilterCurveExecute.
            if (filterCurvesMenuItem.IsChecked) {
                displayCurrentMenuItem.Visibility = Visibility.Visible;
                displayAllMenuItem.Visibility = Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Opens the menu only when the release is at the exact press position in CentralGrid
        /// coordinates, so a right-drag does not open it.
        /// </summary>
        void plotter_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            Plotter2D plot = sender as Plotter2D;
            Point currentPosition = e.GetPosition(plot);
            // Compares with the value stored on press; any movement at all, even one pixel, skips
            // building and opening the menu.
            if (mousePos == e.GetPosition(plot.CentralGrid)) {
                // The hit list is shared across clicks, so it is emptied before every hit test.
                hitResults.Clear();
                VisualTreeHelper.HitTest(plot,
                                         null,
                                         new HitTestResultCallback(CollectAllVisuals_Callback),
                                         new PointHitTestParameters(currentPosition)
                                         );
                // Items from an earlier opening are removed so they are not listed twice alongside
                // this opening's items.
                foreach (object item in dynamicMenuItems) {
                    staticMenuItems.Remove(item);
                }
                dynamicMenuItems.Clear();
                // Keeps only hit visuals that carry a non-empty attached menu collection; a visual
                // that implements IPlotterContextMenuSource first gets BuildMenu called, so its
                // collection is filled before it is checked.
                List<object> newMenuItems = new List<object>(hitResults.Where(r => {
                    var menuSource = r as IPlotterContextMenuSource;
                    if (menuSource != null) {
                        menuSource.BuildMenu();
                    }

                    var res = GetPlotterContextMenu(r);
                    return res != null && res.Count > 0;
                }).SelectMany(r => {
                    ObjectCollection contextMenu = GetPlotterContextMenu(r);

                    // Menu items from a FrameworkElement take its DataContext, so their bindings
                    // and commands work against the element that was clicked.
                    var fe = r as FrameworkElement;
                    if (fe != null) {
                        foreach (MenuItem menuItem in contextMenu.OfType<MenuItem>()) {
                            menuItem.DataContext = fe.DataContext;
                        }
                    }

                    return contextMenu;
                }));

                foreach (object item in newMenuItems) {
                    dynamicMenuItems.Add(item);
                }

                // Items from the hits go after the fixed items, so they appear at the bottom of
                // the menu.
                staticMenuItems.AddMany(dynamicMenuItems);
                // Focus goes to the plot before the menu opens, and the flag is set first so the
                // left-button handler already sees the menu as open.
                plot.Focus();
                contextMenuOpen = true;
                plot.ContextMenu.IsOpen = true;
                e.Handled = true;
            }
            else {
                // When the pointer moved, the release is still marked handled, but no items are
                // built and IsOpen is not set.
                e.Handled = true;
            }

        }

        #region 显示插件的菜单
        /// <summary>
        /// 获取鼠标位置Pos
        /// </summary>
        public Point MousePositionOnClick {
            // In CentralGrid coordinates, not data coordinates; callers map it through the
            // viewport transform when they need data values.
            get { return mousePos; }
        }

        /// <summary>
        /// 获取鼠标点击位置Pos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void plotter_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            // Only records the position; it leaves the event unhandled.
            Plotter2D plot = sender as Plotter2D;
            // The position is stored in CentralGrid coordinates, which the viewport transform maps
            // to data coordinates. It is used both for the same-point check on release and for
            // placing the vertical marker.
            mousePos = e.GetPosition(plot.CentralGrid);
        }
        /// <summary>
        /// Filled by CollectAllVisuals_Callback during a hit test and read right afterwards by the
        /// right-click handler.
        /// </summary>
        List<DependencyObject> hitResults = new List<DependencyObject>();

        /// <summary>
        /// Handles a mouse-down on the plotter: if the add-text command is armed, it adds a text
        /// item at the click point.
        /// </summary>
        private void Plotter_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Plotter2D plot = sender as Plotter2D;
            // Armed by AddTextExecute; the flag is reset after one text is added, so each command
            // places one text.
            if (isAddText) {
                TextViewModel text = new TextViewModel();
                text.TextContent = "<text>";
                // The click is mapped from CentralGrid pixels to data coordinates, so the text
                // stays at that data point when the view is panned or zoomed.
                var positionCoordinate = e.GetPosition(plot.CentralGrid).ScreenToData(plot.Viewport.Transform);
                text.X = positionCoordinate.X;
                text.Y = positionCoordinate.Y;
                _dataModel.Texts.Add(text);
                isAddText = false;
            }
            // Every mouse-down that reaches this handler is marked handled, whether or not a text
            // was placed.
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// While the menu is open, a left press only returns focus to the plotter and is marked
        /// handled, so it does not reach the chart.
        /// </summary>
        void plotter_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Plotter2D plotter = sender as Plotter2D;
            if (contextMenuOpen) {
                plotter.Focus();
                e.Handled = true;
            }
        }
        #endregion

        #region OnPlotterDetaching
        /// <summary>
        /// Undoes what OnPlotterAttached set up: removes the recorded bindings, unhooks the
        /// handlers, clears the plotter's menu and drops the plotter reference.
        /// </summary>
        void IPlotterElement.OnPlotterDetaching(Plotter plotter) {
            // Removes only bindings recorded by AddBinding, then empties the record so a later
            // attach starts fresh.
            foreach (CommandBinding binding in addedBindings) {
                plotter.CommandBindings.Remove(binding);
            }
            addedBindings.Clear();
            plotter.PreviewMouseLeftButtonDown -= plotter_PreviewMouseLeftButtonDown;
            plotter.PreviewMouseRightButtonDown -= plotter_PreviewMouseRightButtonDown;
            plotter.PreviewMouseRightButtonUp -= plotter_PreviewMouseRightButtonUp;
            plotter.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);
            plotter.MouseDown -= Plotter_MouseDown;
            // The plotter's ContextMenu is cleared after the Closed handler is unhooked, because
            // that unhook reads it.
            plotter.ContextMenu = null;
            this.plotter = null;
        }
        /// <summary>
        /// Clears the open flag and takes the per-click items out of the visible list;
        /// dynamicMenuItems keeps them until the next right-click clears it.
        /// </summary>
        void ContextMenu_Closed(object sender, RoutedEventArgs e) {
            contextMenuOpen = false;
            foreach (object item in dynamicMenuItems) {
                staticMenuItems.Remove(item);
            }
        }
        #endregion
        #region IPlotterElement Members

        /// <summary>
        /// Returns the attached plotter, or null when not attached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Plotter IPlotterElement.Plotter {
            get { return plotter; }
        }
        #endregion

        #region attached property PlotterContextMenu


        /// <summary>
        /// Attached property through which any visual under the pointer can offer extra menu items;
        /// its value is an ObjectCollection and it has no change callback.
        /// </summary>
        public static readonly DependencyProperty PlotterContextMenuProperty =
            DependencyProperty.RegisterAttached("PlotterContextMenu", typeof(ObjectCollection), typeof(DefaultContextMenu),
                                                new FrameworkPropertyMetadata((PropertyChangedCallback)null
                                                    ));

        /// <summary>
        /// Returns null when the property is not set on obj, which the right-click handler treats
        /// like an empty collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static ObjectCollection GetPlotterContextMenu(DependencyObject obj) {
            return (ObjectCollection)obj.GetValue(PlotterContextMenuProperty);
        }

        /// <summary>
        /// Setting this on an element in the plot lets its items join the menu when it is
        /// right-clicked.
        /// </summary>
        public static void SetPlotterContextMenu(DependencyObject obj, ObjectCollection value) {
            obj.SetValue(PlotterContextMenuProperty, value);
        }
        #endregion

        /// <summary>
        /// Adds every visual hit at the point and continues, so all stacked visuals are collected,
        /// top-most first; the test stops at a result without a visual.
        /// </summary>
        private HitTestResultBehavior CollectAllVisuals_Callback(HitTestResult result) {
            if (result != null && result.VisualHit != null) {
                hitResults.Add(result.VisualHit);
                return HitTestResultBehavior.Continue;
            }
            else
                return HitTestResultBehavior.Stop;
        }
    }
}
