/*
 * Describes one layout entry with display text, a Guid id, global and personal flags, and a
 * selection state. Only IsSelected and Text raise PropertyChanged. IsGlobal, IsPersonal and Id are
 * plain properties, so a change to them after binding does not refresh the view. Id stays
 * Guid.Empty until assigned.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CDSystem.Chart.ViewModel
{
    public class SaveLayoutViewModel : INotifyPropertyChanged
    {
        private bool isSelected = false;
        public SaveLayoutViewModel()
        {
        }

        private String _text;
        public bool IsGlobal { get; set; }
        public bool IsPersonal { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }
        public String Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }
        private Guid _guid;

        public Guid Id
        {
            get => _guid;
            set => _guid = value;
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
