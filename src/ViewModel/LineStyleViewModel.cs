/*
 * Describes a curve's line style and derives WPF drawing objects from it. Color, StrokeThickness,
 * DashStyle and IsBold are stored values. Stroke, LinePen and StrokeDashArray are rebuilt on every
 * read and marked XmlIgnore, so XML serialization keeps only the plain values. Setters set Changed
 * to true to record an edit. The thickness, dash style and bold setters also raise PropertyChanged
 * for the derived values that depend on them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using System.Xml.Serialization;

namespace CDSystem.Chart.ViewModel
{
    [Serializable]
    public class LineStyleViewModel : INotifyPropertyChanged
    {
        private double strokeThickness = 1;
        [XmlIgnore]
        public Brush Stroke
        {
            get { return new SolidColorBrush(Color); }
            // Only a SolidColorBrush is accepted: for any other brush the as-cast yields null and
            // reading Color throws NullReferenceException. Setting the brush goes through Color,
            // so it also sets Changed.
            set { this.Color = (value as SolidColorBrush).Color; OnPropertyChanged("Stroke"); OnPropertyChanged("LinePen"); }
        }

        [XmlIgnore]
        public bool Changed { get; set; } = false;

        public double StrokeThickness
        {
            get => strokeThickness;
            // Also announces LinePen, because the pen is built with this thickness.
            set { this.Changed = true; strokeThickness = value; OnPropertyChanged("LinePen"); OnPropertyChanged("StrokeThickness"); }
        }

        private Boolean isBold = false;
        public Boolean IsBold
        {
            get { return isBold; }
            set { isBold = value; this.Changed = true; OnPropertyChanged("IsBold"); }
        }

        [XmlIgnore]
        public Pen LinePen
        {
            get {
                // DashStyle codes map 1 to Dash, 2 to Dot, 3 to DashDot and 4 to DashDotDot. Zero
                // and any value outside 1–4 leave the pen solid, for example -1 or 7.
                DashStyle ds = DashStyles.Solid;
                if (DashStyle == 1) ds = DashStyles.Dash;
                else if (DashStyle == 2) ds = DashStyles.Dot;
                else if (DashStyle == 3) ds = DashStyles.DashDot;
                else if (DashStyle == 4) ds = DashStyles.DashDotDot;
                return new Pen(Stroke, StrokeThickness) { DashStyle = ds }; 
            }
        }

        [XmlIgnore]
        public DoubleCollection StrokeDashArray {
            get {
                // Dash lengths are multiples of the stroke thickness, so at thickness 2 the code-3
                // pattern {5,1,1,1} draws 10 on, 2 off, 2 on, 2 off. Any code other than 1–4
                // returns an empty array, a solid line, matching LinePen.
                if (DashStyle == 0)
                {
                    return new DoubleCollection(new List<double>());
                }
                else if (DashStyle == 1)
                {
                    return new DoubleCollection(new List<double>{ 3 });
                }
                else if (DashStyle == 2)
                {
                    return new DoubleCollection(new List<double> { 1 });
                }
                else if (DashStyle == 3)
                {
                    return new DoubleCollection(new List<double> { 5,1,1,1 });
                }
                else if (DashStyle == 4)
                {
                    return new DoubleCollection(new List<double> { 5, 1, 1, 1,1,1 });
                }
                else return new DoubleCollection(new List<double>());
            }
        }

        private Color color = Colors.Blue;
        public Color Color
        {
            get => color; 
            // Raises no PropertyChanged, so bindings to Stroke or LinePen refresh only when the
            // colour is set through Stroke or another setter announces LinePen.
            set { this.Changed = true; color = value; }
        }

        private int dashStyle = 0;
        public int DashStyle
        {
            get => dashStyle;
            // Announces StrokeDashArray and LinePen, both derived from this value, but not
            // DashStyle itself.
            set { dashStyle = value; this.Changed = true; OnPropertyChanged("StrokeDashArray"); OnPropertyChanged("LinePen");
            }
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
