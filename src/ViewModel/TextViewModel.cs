/*
 * Describes a text annotation: its content, X and Y position, Angle, an integer Id and a GuidId,
 * plus a FontTextViewModel with size, weight, family and underline. Every setter in both classes
 * raises PropertyChanged with its own name, except GuidId, an auto-property that never notifies. A
 * font edit notifies on the FontTextViewModel, not on its owner; only replacing FontFormat as a
 * whole notifies the TextViewModel.
 */
using System;
using System.ComponentModel;

namespace CDSystem.Chart.ViewModel
{
    public class TextViewModel : INotifyPropertyChanged
    {
        private FontTextViewModel fontFormat;
        private int id;
        private string textContent = "";

        private double x = 0;
        private double y = 0;
        /// <summary>
        /// Angle starts at 90, while X and Y start at 0.
        /// </summary>
        private double angle = 90;

        public TextViewModel()
        {
            // Each text gets its own font object at size 10, not bold, Arial and not underlined,
            // so FontFormat is non-null until reassigned.
            FontFormat = new FontTextViewModel();
        }

        public String TextContent
        {
            get => textContent;
            set { textContent = value; OnPropertyChanged("TextContent"); }
        }
        public Guid GuidId { get; set; }

        public double X
        {
            get => x;
            set { x = value; OnPropertyChanged("X"); }
        }
        public double Y
        {
            get => y;
            set { y = value; OnPropertyChanged("Y"); }
        }
        public double Angle
        {
            get => angle;
            set { angle = value; OnPropertyChanged("Angle"); }
        }
        public FontTextViewModel FontFormat
        {
            get => fontFormat;
            set { fontFormat = value; OnPropertyChanged("FontFormat"); }
        }

        public int Id
        {
            get => id;
            set { id = value; OnPropertyChanged("Id"); }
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

    public class FontTextViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These defaults apply to every new FontTextViewModel, including the one each
        /// TextViewModel constructor creates.
        /// </summary>
        private Double fontSize = 10;

        private Boolean isBold = false;

        private String fontFamilyName = "Arial";

        private Boolean isUnderline = false;

        public double FontSize
        {
            get => fontSize;
            set { fontSize = value; OnPropertyChanged("FontSize"); }
        }

        public Boolean IsBold
        {
            get => isBold;
            set { isBold = value; OnPropertyChanged("IsBold"); }
        }

        public String FontFamilyName
        {
            get => fontFamilyName;
            set { fontFamilyName = value; OnPropertyChanged("FontFamilyName"); }
        }
        public Boolean IsUnderline
        {
            get => isUnderline;
            set { isUnderline = value; OnPropertyChanged("IsUnderline"); }
        }
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
