/*
 * A Y-axis tab that chooses which curve shows its axis on the left and on the right, and edits
 * each curve's Y range. The left combo lists the curve view models themselves. The right combo
 * lists KeyValueAxis wrappers with a "None" entry first. The selection handlers change
 * AxisPosition and YAxisVisiable directly on the shared curve objects. The drop-down handlers
 * rebuild each list without the curve chosen on the other side. Save copies each curve's range and
 * axis fields into the matching entries of vmodel.ConfigModels and asks for a rescale.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CDSystem.Chart.ViewModel;
using Xceed.Wpf.Toolkit;
using System;
using System.Globalization;
using System.Windows.Data;
using Microsoft.Research.DynamicDataDisplay.Charts;
using CDSystem.Parameter;
using CDSystem.Chart.Interfaces;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// YAxisView.xaml 的交互逻辑
    /// </summary>
    public partial class YAxisView :ICustomizeView
    {
        /// <summary>
        /// The same objects appear in the left combo and inside the right wrappers, so edits land
        /// in them directly. Save later copies them out.
        /// </summary>
        private ObservableCollection<CurveLegendItemViewModel> _model;
        private IDataModelChange _dataChange;

        public YAxisView()
        {
            InitializeComponent();
            
        }
        public YAxisView(ObservableCollection<CurveLegendItemViewModel> model, IDataModelChange dataChange):this()
        {
            _model = model;
            _dataChange = dataChange;
            DataContext = model;
            leftAxisName.ItemsSource = model;
            // "None" has no ViewModel, so picking it leaves the right axis without a curve.
            List<KeyValueAxis> axis = new List<KeyValueAxis>();
            axis.Add(new KeyValueAxis
            {
                LegendText = "None"
            });
            foreach (var curveConfig in _model)
            {
                axis.Add(new KeyValueAxis
                {
                    LegendText = curveConfig.LegendText,
                    ViewModel = curveConfig
                });
            }
            rightAxisName.ItemsSource = axis;
            // Selecting here raises leftAxisName_SelectionChanged. The fallback index 0 therefore
            // moves the first curve to the left and shows it, even if it was on the right. That is
            // why the right lookup below runs afterwards.
            var lts= model.ToList().Find(w => w.AxisPosition == AxisPlacement.Left&&w.YAxisVisiable);
            if (lts!=null)
                leftAxisName.SelectedItem = lts;
            else
                leftAxisName.SelectedIndex = 0;

            var rts = model.ToList().Find(w => w.AxisPosition == AxisPlacement.Right && w.YAxisVisiable);
            if (rts != null)
                rightAxisName.SelectedValue = rts;
            else
                rightAxisName.SelectedIndex = 0;

        }

        /// <summary>
        /// 左边SelectionChange事件
        /// </summary>
        private void leftAxisName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectItem = leftAxisName.SelectedItem as CurveLegendItemViewModel;
            if (selectItem != null && _model != null && _model.Count > 0)
            {
                // Every curve now on the left is hidden before the chosen one is shown. At most
                // one left axis stays visible, and a curve taken from the right loses its right
                // placement.
                var hideitem = _model.ToList().FindAll(w => w.AxisPosition == AxisPlacement.Left);
                foreach (var item in hideitem) item.YAxisVisiable = false;
                selectItem.AxisPosition = AxisPlacement.Left;
                selectItem.YAxisVisiable = true;
            }
        }

        /// <summary>
        /// 右边SelectionChange事件
        /// </summary>
        private void RightAxisName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection lost when the list is rebuilt is no choice; the rebuild selects it again.
            if (e.AddedItems.Count == 0) return;
            var selectItem = rightAxisName.SelectedValue as CurveLegendItemViewModel;
            if (selectItem != null && _model != null && _model.Count > 0)
            {
                var hideitem = _model.ToList().FindAll(w => w.AxisPosition == AxisPlacement.Right);
                foreach (var item in hideitem) item.YAxisVisiable = false;
                selectItem.AxisPosition = AxisPlacement.Right;
                selectItem.YAxisVisiable = true;
            }
            else
            {
                // When the selection yields no curve view model, as with "None", every
                // right-placed curve moves to the left and is hidden, so no right axis shows.
                var rights = _model.ToList().FindAll(w => w.AxisPosition == AxisPlacement.Right);
                foreach (var item in rights)
                {
                    item.AxisPosition = AxisPlacement.Left;
                    item.YAxisVisiable = false;
                }

            }
        }

        /// <summary>
        /// ListBox选择事件
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count == 0) return;
            // The range box binds to the chosen curve, so its auto, min and max fields edit that
            // curve.
            rangeGroupBox.DataContext = e.AddedItems[0] as CurveLegendItemViewModel;
        }

        #region ICustomizeView Members
        /// <summary>
        /// Curves are matched by CurveName, and only the first match is used. A curve with no match
        /// in vmodel is skipped. ScaleYAutoAxis runs for each matched curve after its fields are
        /// copied.
        /// </summary>
        public void Save(ChartConfigViewModel vmodel)
        {
            foreach (var curveConfig in _model)
            {
                var reCurveConfig = vmodel.ConfigModels.ToList().Find(w => w.CurveName == curveConfig.CurveName);
                if (reCurveConfig != null)
                {
                    reCurveConfig.IsYAuto = curveConfig.IsYAuto;
                    reCurveConfig.MinValue = curveConfig.MinValue;
                    reCurveConfig.MaxValue = curveConfig.MaxValue;
                    reCurveConfig.YAxisVisiable = curveConfig.YAxisVisiable;
                    reCurveConfig.AxisPosition = curveConfig.AxisPosition;

                    _dataChange.ScaleYAutoAxis(reCurveConfig.CurveName);
                }
            }
        }
        #endregion

        /// <summary>
        /// 处理左边下拉列表问题
        /// </summary>
        private void leftAxisName_DropDownOpened(object sender, System.EventArgs e)
        {
            // The list is rebuilt without the curve selected on the right, so the same curve can't
            // be chosen for both axes.
            var leftItems = new List<CurveLegendItemViewModel>();

            foreach(var item in _model)
            {
                if(item != (rightAxisName.SelectedValue as CurveLegendItemViewModel)) leftItems.Add(item);
            }
            leftAxisName.ItemsSource = leftItems;
        }

        

        private void rightAxisName_DropDownOpened(object sender, System.EventArgs e)
        {
            var selected = rightAxisName.SelectedValue as CurveLegendItemViewModel;
            List<KeyValueAxis> axis = new List<KeyValueAxis>();
            axis.Add(new KeyValueAxis
            {
                LegendText = "None"
            });
            foreach (var item in _model)
            {
                if ( item != (leftAxisName.SelectedItem as CurveLegendItemViewModel))
                    axis.Add(new KeyValueAxis
                {
                    LegendText = item.LegendText,
                    ViewModel = item
                });
            }
            // The list is rebuilt on each opening without the left curve; "None" always stays
            // first. The entry of the curve chosen before, or "None", is selected again.
            rightAxisName.ItemsSource = axis;
            // The wrappers are new objects, so the old choice is found by its ViewModel. A null
            // previous value matches None's null ViewModel.
            rightAxisName.SelectedItem = axis.Find(w => w.ViewModel == selected);
        }

    }
    #region Converter
    /// <summary>
    /// 处理下标
    /// </summary>
    public class CurveIndexConvert : IValueConverter
    {
        /// <summary>
        /// Pads the value's text to three characters with leading zeros, for example 7 becomes
        /// "007". Longer text, such as "1234", is unchanged, and null shows as an empty string. The
        /// converter works one way only.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";
            else
                return value.ToString().PadLeft(3,'0');
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Inverts a bool in both directions. The value's text must parse as a bool. Null maps to true
    /// when converting and to false when converting back.
    /// </summary>
    public class BoolReverseConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return true;
            var bl = bool.Parse(value.ToString());
            return !bl;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return false;
            var bl = bool.Parse(value.ToString());
            return !bl;
        }
    }

    /// <summary>
    /// An entry of the right-axis list, pairing the shown text with its curve. The ViewModel is
    /// null for "None".
    /// </summary>
    internal class KeyValueAxis
    {
        public string LegendText { get; set; }
        public CurveLegendItemViewModel ViewModel { get; set; }
    }
    #endregion
}
