/*
 * A dialog that gathers the chart customize pages as tabs and commits them together. It clones the
 * current chart configuration, and the curve name, axis, curve and style pages edit that copy,
 * while the peak table, text and layout pages receive the result model itself. OK or Apply calls
 * Save, which hands the original configuration to each page's Save in tab order. Save then picks
 * the visible left Y axis curve as the selected item and asks the chart to fit its view.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using CDSystem.Common;
using CDSystem.Core;
using Delta.Windows.Shared;
using Delta.Windows.Tools.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
namespace CDSystem.Chart.View
{
    /// <summary>
    /// CustomizeViewWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomizeViewWindow : ChromelessWindow
    {
        private ObservableCollection<TabItemViewModel> tabItems;
        public ObservableCollection<TabItemViewModel> TabItems
        {
            get { return tabItems; }
            set { tabItems = value; }
        }
        /// <summary>
        /// The configuration that Save writes back into; it is the live one taken from the result
        /// model.
        /// </summary>
        private ChartConfigViewModel oldmodel;
        /// <summary>
        /// The clone given to the configuration pages; Cancel closes the window without Save, so
        /// these edits are dropped.
        /// </summary>
        private ChartConfigViewModel _model;

        /// <summary>
        /// Tab headers are looked up through the resource service once per window instance, when
        /// the fields are initialized.
        /// </summary>
        private string _viewText_CurveNames = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_CurveNames");
        private string _viewText_Y_Axis = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_Y-Axias");
        private string _viewText_X_Axis = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_X-Axias");
        private string _viewText_Curve = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_Curve");
        private string _viewText_CurveStyleAndColor = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_CurveStyleAndColor");
        private string _viewText_EditText = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_EditText");
        private string _viewText_PeakTable = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_PeakTable");
        private string _viewText_LayoutLibrary = CDSystem.Core.IoC.Get<IResourceService>().GetString("CT_LayoutLibrary");

        private IDataModelChange _dataChange;
        public CustomizeViewWindow()
        {
            InitializeComponent();
       }
        public CustomizeViewWindow(ResultViewModel rmodel, IDataModelChange dataChange,int selectIndex)
            : this(rmodel,dataChange)
        {
            // The index counts tabs in the order they are built below. The peak table tab exists
            // only for history charts, so on history charts every tab after the curve tab sits one
            // place further along.
            tabControlCustomize.SelectedIndex = selectIndex;
        }
        public CustomizeViewWindow(ResultViewModel rmodel, IDataModelChange dataChange)
            : this()
        {
            _dataChange = dataChange;
            oldmodel = rmodel.ConfigViewModels;
            _model = oldmodel.Clone();
            TabItems = new ObservableCollection<TabItemViewModel>();
            TabItemViewModel timodel = new TabItemViewModel();
            timodel.Header = _viewText_CurveNames;
            timodel.Content = new CurveNamesView(_model, _dataChange);
            TabItems.Add(timodel);

            timodel = new TabItemViewModel();
            timodel.Header = _viewText_Y_Axis;
            timodel.Content = new YAxisView(_model.ConfigModels, _dataChange);
            TabItems.Add(timodel);

            timodel = new TabItemViewModel();
            timodel.Header = _viewText_X_Axis;
            timodel.Content = new XAxisView(_model, _dataChange);
            TabItems.Add(timodel);

            timodel = new TabItemViewModel();
            timodel.Header = _viewText_Curve;
            timodel.Content = new CurveView(_model.ConfigModels, _dataChange);
            TabItems.Add(timodel);

            if (dataChange.ChartType == ChartType.History)
            {
                timodel = new TabItemViewModel();
                timodel.Header = _viewText_PeakTable;
                timodel.Content = new PeakTableView(rmodel, _dataChange);
                TabItems.Add(timodel);
            }

            timodel = new TabItemViewModel();
            timodel.Header = _viewText_CurveStyleAndColor;
            timodel.Content = new CurveStyleColorView(_model.ConfigModels, _dataChange);
            TabItems.Add(timodel);

            timodel = new TabItemViewModel();
            timodel.Header = _viewText_EditText;
            timodel.Content = new EditTextView(rmodel.DataViewModels.Texts, _dataChange);
            TabItems.Add(timodel);

            timodel = new TabItemViewModel();
            timodel.Header = _viewText_LayoutLibrary;
            timodel.Content = new SaveLayoutView(this,rmodel,_dataChange);
            TabItems.Add(timodel);

            tabControlCustomize.ItemsSource = TabItems;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            Save();
            // Setting DialogResult closes the window when it was shown modally; OK reports true
            // whether or not a layout changed.
            DialogResult = true;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ApplyClick(object sender, RoutedEventArgs e)
        {
            // Apply reports a result only when the layout page says its saved layout changed;
            // otherwise the window stays open.
            if (Save())
                DialogResult = true;
        }

        private bool Save()
        {
            bool isChange = false;
            if (TabItems != null && TabItems.Count > 0)
            {
                foreach (var timodel in TabItems)
                {
                    (timodel.Content as ICustomizeView).Save(oldmodel);
                    if (timodel.Content is IChartLayout)
                    {
                        // The value is assigned rather than combined, so Save returns the value
                        // from the last layout page in the list.
                        isChange = (timodel.Content as IChartLayout).IsChangeSaveLayout;
                    }
                }
            }
            //控制Y轴显示
            CurveLegendItemViewModel yaxismodel = oldmodel.ConfigModels.ToList().Find(w => w.AxisPosition == Microsoft.Research.DynamicDataDisplay.Charts.AxisPlacement.Left && w.YAxisVisiable);
            if (yaxismodel != null) oldmodel.SelectedItem = yaxismodel;
            // The refit runs after every page has written back, so the view reflects the final
            // axis and curve settings.
            _dataChange.FitToView();
            return isChange;
        }
    }
}
