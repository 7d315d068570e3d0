/*
 * A tab page that lists peak table slots and shows the columns of the one picked. The list holds
 * one blank entry followed by slots A to T, each named after the peak calculation whose chart
 * number is that letter. Save works on the result model rather than on the configuration it is
 * given. It hides the peak table when the last picked slot has a space as its letter; otherwise it
 * shows the table if any calculation exists and refreshes the column display of each calculation.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Effects;
using System.Collections.ObjectModel;


namespace CDSystem.Chart.View
{
    /// <summary>
    /// PeakTableView.xaml 的交互逻辑
    /// </summary>
    public partial class PeakTableView : UserControl, ICustomizeView
    {
        private ResultViewModel _model;
        private IDataModelChange _dataChange;
        /// <summary>
        /// The last picked slot, kept for Save; it is set even when the slot has no table name.
        /// </summary>
        private PeakTableDisplayViewModel pv;
        public PeakTableView()
        {
            InitializeComponent();
        }
        public PeakTableView(ResultViewModel rmodel, IDataModelChange dataChange)
            : this()
        {
            this.DataContext = rmodel;
            _dataChange = dataChange;
            _model = rmodel;
            InitTable();
        }
        private void InitTable()
        {
            ObservableCollection<PeakTableDisplayViewModel> pdisplay = new ObservableCollection<PeakTableDisplayViewModel>();
            pdisplay.Add(new PeakTableDisplayViewModel());
            for (int i = 0; i < 20; i++)
            {
                PeakTableDisplayViewModel pv = new PeakTableDisplayViewModel();
                // 65 is the code of 'A', so i from 0 to 19 gives the letters A to T.
                pv.PeakChar = (char)(65 + i);
                PeakCaculateViewModel p = _model.PeakCaculate.ToList().Find(w => w.ChartNumber == pv.PeakChar);
                if(p != null)
                {
                    pv.PeaktableName = p.PeakTableName;
                }
                pdisplay.Add(pv);
            }
            peakDisplay.ItemsSource = pdisplay;
        }
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Multi-selection and empty changes are ignored, so only a single picked slot drives
            // the column list.
            if (_model == null || e.AddedItems == null || e.AddedItems.Count == 0 || e.AddedItems.Count > 1) return;
            pv = e.AddedItems[0] as PeakTableDisplayViewModel;
            if (pv == null || string.IsNullOrEmpty(pv.PeaktableName)) return;
            PeakCaculateViewModel peakCaculate = _model.PeakCaculate.ToList().Find(w => w.PeakTableName == pv.PeaktableName);
            // A slot whose name has no matching calculation shows the default column set instead.
            if (peakCaculate != null) peakColumns.ItemsSource = peakCaculate.PeakColumns;
            else peakColumns.ItemsSource = PeakTableDefaultColumns.GetPeakColumns();
        }

        public void Save(ChartConfigViewModel vmodel)
        {
            if (pv != null && pv.PeakChar == ' ')
            {
                _model.IsVisiable = false;
            }
            else
            {
                if (_model.PeakCaculate != null && _model.PeakCaculate.Count > 0) _model.IsVisiable = true;
                foreach (PeakCaculateViewModel peak in _model.PeakCaculate)
                    (peak.Content as IPeakDataDisplay).UpdateColumnDisplay(peak,_model.ConfigViewModels,_model.IsShowSummary);
            }
        }
    }
    public class PeakDisplayConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Entries that are null, that are not slots, or that have a space as their letter read
            // as NONE; otherwise slot B with table name Main reads as Peaktable_B:Main.
            if (value == null) return "NONE";
            PeakTableDisplayViewModel peakModel = value as PeakTableDisplayViewModel;
            if (peakModel == null) return "NONE";
            if (peakModel.PeakChar == ' ') return "NONE";
            return "Peaktable_" + peakModel.PeakChar.ToString() + ":" + peakModel.PeaktableName;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
