/*
 * Holds three numbers X0, X1 and X2, a log string and a Y scale, each setter raising
 * PropertyChanged with its own name. The fields declared after the properties still initialize
 * before the constructor body runs, so Yscale starts at 5 and LogText at an empty string.
 */
using System.ComponentModel;

namespace CDSystem.Chart.ViewModel
{
    public class ValueTextViewModel : INotifyPropertyChanged
    {
        private double x0;
        private double x1;
        private double x2;

        public double X0 { get => x0; set { x0 = value; OnPropertyChanged("X0"); } }
        public double X1 { get => x1; set { x1 = value; OnPropertyChanged("X1"); } }
        public double X2 { get => x2; set { x2 = value; OnPropertyChanged("X2"); } }
        public string LogText { get => logText; set { logText = value; OnPropertyChanged("LogText"); } }
        public double Yscale { get => yscale; set { yscale = value; OnPropertyChanged("Yscale"); } }

        private double yscale = 5;
        public ValueTextViewModel()
        {
        }
        private string logText="";

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
