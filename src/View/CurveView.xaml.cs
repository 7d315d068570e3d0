/*
 * A tab page that toggles which curves are shown. Two buttons hide or show every curve in the
 * working collection, and Save writes each curve's choice to the same-named curve of the
 * configuration passed in.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CDSystem.Chart.ViewModel;
using CDSystem.Chart.Interfaces;
using System.Collections.ObjectModel;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// CurveView.xaml 的交互逻辑
    /// </summary>
    public partial class CurveView : UserControl,ICustomizeView
    {
        private ObservableCollection<CurveLegendItemViewModel> _model;
        public CurveView()
        {
            InitializeComponent();
        }
        public CurveView(ObservableCollection<CurveLegendItemViewModel> model, IDataModelChange dataChange)
            : this()
        {
            _model = model;
            this.DataContext = _model;
        }

        private void ClearClick(object sender, RoutedEventArgs e)
        {
            // An empty or missing collection leaves nothing to change, so both buttons return
            // early.
            if (_model == null || _model.Count == 0) return;
            foreach (var item in _model)
            {
                item.IsVisiable = false;
            }
        }

        private void SelectAllClick(object sender, RoutedEventArgs e)
        {
            if (_model == null || _model.Count == 0) return;
            foreach (var item in _model)
            {
                item.IsVisiable = true;
            }
        }

        public void Save(ChartConfigViewModel vmodel)
        {
            foreach (var curveConfig in _model)
            {
                CurveLegendItemViewModel cm = vmodel.ConfigModels.ToList().Find(w => w.CurveName == curveConfig.CurveName);
                if (cm != null)
                {
                    // The working item and its original both get LegendItemVisiable equal to
                    // IsVisiable, so a hidden curve also drops out of the legend; curves without a
                    // same-named original are left untouched.
                    curveConfig.LegendItemVisiable = curveConfig.IsVisiable;
                    cm.LegendItemVisiable = cm.IsVisiable = curveConfig.IsVisiable;
                }
            }

        }
    }
}
