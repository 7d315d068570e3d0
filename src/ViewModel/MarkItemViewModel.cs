/*
 * Holds the state of a marker line and the values read out beside it. MarkItem is one labelled
 * value with a unit. MarkItemViewModel holds the line's position, its visibility, a
 * CurveLegendItemViewModel and the collection of MarkItems. Every public setter in both classes
 * raises PropertyChanged with its own name, so bound views follow any replaced value.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace CDSystem.Chart.ViewModel
{
    public class MarkItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Label and unit start as empty strings and the value at 0, so they are non-null until a
        /// caller assigns null.
        /// </summary>
        private String showLabel = "";

        private Boolean isVisiable = false;

        private double showValue = 0;

        private String unit = "";

        public String ShowLabel
        {
            get => showLabel; set { showLabel = value; OnPropertyChanged("ShowLabel"); }
        }

        public double ShowValue
        {
            get => showValue;
            set { showValue = value; OnPropertyChanged("ShowValue"); }
        }

        public String Unit
        {
            get => unit; set { unit = value; OnPropertyChanged("Unit"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class MarkItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The marker position defaults to 0.1 until MarkLinePosition is set.
        /// </summary>
        private double markLinePosition = 0.1;

        private ObservableCollection<MarkItem> markItems;
        private CurveLegendItemViewModel configModel;
        private bool markVisiable = false;

        public MarkItemViewModel()
        {
            // MarkItems starts as an empty collection. Replacing it raises MarkItems, while adding
            // items raises only the collection's own CollectionChanged.
            MarkItems = new ObservableCollection<MarkItem>();
        }

        public double MarkLinePosition
        {
            get => markLinePosition;
            set { markLinePosition = value; OnPropertyChanged("MarkLinePosition"); }
        }


        public CurveLegendItemViewModel ConfigModel
        {
            get => configModel;
            set { configModel = value; OnPropertyChanged("ConfigModel"); }
        }

        public ObservableCollection<MarkItem> MarkItems
        {
            get => markItems;
            set { markItems = value; OnPropertyChanged("MarkItems"); }
        }

        public bool MarkVisiable
        {
            get => markVisiable;
            set { markVisiable = value; OnPropertyChanged("MarkVisiable"); }
        }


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
