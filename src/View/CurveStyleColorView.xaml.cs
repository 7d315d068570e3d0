/*
 * A tab page for editing each curve's line colour, dash style and marker height. Picking a curve
 * in the list makes it the target of the colour and line-style buttons, which write straight into
 * that item of the working collection. Save then matches each edited item to the configuration
 * passed in by curve name, copies the style and marker height across, and moves any drawn marker
 * line to the new height.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using Microsoft.Research.DynamicDataDisplay.Charts;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// CurveStyleColorView.xaml 的交互逻辑
    /// </summary>
    public partial class CurveStyleColorView : UserControl,ICustomizeView
    {
        private ObservableCollection<CurveLegendItemViewModel> model;
        /// <summary>
        /// Curve last picked in the list; every button handler returns at once while it is null,
        /// that is, before the first selection.
        /// </summary>
        private CurveLegendItemViewModel leftSelectModel;
        public CurveStyleColorView()
        {
            InitializeComponent();
        }
        public CurveStyleColorView(ObservableCollection<CurveLegendItemViewModel> _model, IDataModelChange dataChange)
            : this()
        {
            DataContext = _model;
            model = _model;
        }
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change that adds nothing returns here, so the previous curve stays the
            // target of the buttons.
            if (e.AddedItems == null || e.AddedItems.Count == 0) return;
           leftSelectModel = (CurveLegendItemViewModel)(e.AddedItems[0]);
           colorButton.Background = leftSelectModel.LineStyle.Stroke;
           // The marker height editor is shown only for curves that are not floating, which
           // matches the condition Save uses before moving a marker line.
           markHeight.Visibility = leftSelectModel.IsFloat ? Visibility.Collapsed : Visibility.Visible;
           markHeight.DataContext = leftSelectModel;
        }  
        private void ColorSelectClick(object sender, RoutedEventArgs e)
        {
            if (leftSelectModel == null) return;
            var cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog returns a System.Drawing colour, so its four ARGB channels are copied
                // into a WPF colour to build the brush.
                leftSelectModel.LineStyle.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B));
                colorButton.Background = leftSelectModel.LineStyle.Stroke;
            }
            
        }

        private void CommonLineStyleClick(object sender, RoutedEventArgs e)
        {
            if (leftSelectModel == null) return;
            leftSelectModel.LineStyle.DashStyle = 0;   //常规线型
        }
        private void DashLineStyleClick(object sender, RoutedEventArgs e)
        {
            if (leftSelectModel == null) return;
            leftSelectModel.LineStyle.DashStyle = 1;   //虚线
        }
        private void DotLineStyleClick(object sender, RoutedEventArgs e)
        {
            if (leftSelectModel == null) return;
            leftSelectModel.LineStyle.DashStyle = 2;   //点
        }
        private void DashDotStyleClick(object sender, RoutedEventArgs e)
        {
            if (leftSelectModel == null) return;
            leftSelectModel.LineStyle.DashStyle = 3;   //点划线
        }
        private void DashDotDotStyleClick(object sender, RoutedEventArgs e)
        {
            if (leftSelectModel == null) return;
            leftSelectModel.LineStyle.DashStyle = 4;   //双点划线
        }

        public void Save(ChartConfigViewModel vmodel)
        {
            // Curves are matched by name. A working curve with no same-named curve in the target
            // is skipped, and where names repeat only the first match is updated.
            foreach(var curveConfig in model)
            {
                CurveLegendItemViewModel cm = vmodel.ConfigModels.ToList().Find(w => w.CurveName == curveConfig.CurveName);
                if(cm != null)
                {
                  cm.LineStyle.Color = curveConfig.LineStyle.Color;
                  cm.LineStyle.DashStyle = curveConfig.LineStyle.DashStyle;
                  cm.LineStyle.IsBold = curveConfig.LineStyle.IsBold;
                  cm.LineStyle.Stroke = curveConfig.LineStyle.Stroke;
                  cm.LineStyle.StrokeThickness = curveConfig.LineStyle.StrokeThickness;
                  cm.MarkHeight = curveConfig.MarkHeight;
                  // Only a non-floating curve drawn as a MarkerLineGraph has its drawn line moved,
                  // so that line follows the new height.
                  if (!cm.IsFloat && cm.Graph != null && cm.Graph is MarkerLineGraph)
                  {
                       var mark = cm.Graph as MarkerLineGraph;
                       mark.YValue = cm.MarkHeight;
                  }
                }
            }
        }
    }
}
