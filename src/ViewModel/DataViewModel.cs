/*
 * Groups a chart's data for binding: a collection of curve view models, a collection of text
 * annotations and one CurveValueTextViewModel. Each setter raises PropertyChanged, so replacing a
 * whole collection or the Runlogs object refreshes bindings. Adding or removing items relies on
 * the ObservableCollection's own CollectionChanged instead.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay;
using System.Collections.ObjectModel;

namespace CDSystem.Chart.ViewModel
{
    public class DataViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<CurveDataViewModel> dataModels;
        private ObservableCollection<TextViewModel> texts = new ObservableCollection<TextViewModel>();
        private CurveValueTextViewModel runlogs;

        public DataViewModel()
        {
            DataModels = new ObservableCollection<CurveDataViewModel>();
            Runlogs = new CurveValueTextViewModel();
            Texts = new ObservableCollection<TextViewModel>();
        }


        public ObservableCollection<CurveDataViewModel> DataModels
        {
            get => dataModels;
            // There is no equality check, so assigning the same collection again still raises
            // PropertyChanged.
            set { dataModels = value;OnPropertyChanged("DataModels"); }
        }

        public CurveValueTextViewModel Runlogs
        {
            get => runlogs; 
            set { runlogs = value; OnPropertyChanged("Runlogs"); }
        }

        public ObservableCollection<TextViewModel> Texts
        {
            get => texts;
            set { texts = value; OnPropertyChanged("Texts"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Property names are passed as string literals, so renaming a property without changing
        /// its literal silently breaks the binding update.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
