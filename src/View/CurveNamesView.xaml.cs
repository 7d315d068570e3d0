/*
 * A tab page of the chart customize dialog that binds three name-display flags (chroma, curve and
 * result) to the working copy of the chart configuration; Save copies those flags onto the
 * configuration passed to it.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using System.Windows.Controls;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// CurveNamesView.xaml 的交互逻辑
    /// </summary>
    public partial class CurveNamesView : UserControl, ICustomizeView
    {
        private ChartConfigViewModel _model;
        public CurveNamesView()
        {
            InitializeComponent();
        }
        public CurveNamesView(ChartConfigViewModel model, IDataModelChange dataChange)
            : this()
        {
            DataContext = model;
            _model = model;
        }



        public void Save(ChartConfigViewModel vmodel)
        {
            vmodel.IsChromaName = _model.IsChromaName;
            vmodel.IsCurveName = _model.IsCurveName;
            vmodel.IsResultName = _model.IsResultName;
        }
    }
}
