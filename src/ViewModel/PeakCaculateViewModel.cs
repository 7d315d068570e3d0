/*
 * View models for peak tables. PeakCaculateViewModel is one table per curve: it holds its column
 * layout, its peaks as PeakDataViewModel entries, integration summaries and an optional WPF
 * element that is kept out of XML. PeakTableColumnsViewModel describes one column by a key, a
 * header text and the name of the property it shows, and PeakTableDefaultColumns builds the
 * default layout of 21 columns. PeakTableDisplayViewModel pairs a table name with a character for
 * the main view. Each type raises PropertyChanged only from the setters that call
 * OnPropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CDSystem.Parameter;
using System.Windows;
using System.Xml.Serialization;

namespace CDSystem.Chart.ViewModel
{
    //峰表
    public class PeakCaculateViewModel : INotifyPropertyChanged
    {
        private string _peakTableName = "1111";//peakName
        public int CurveId { get; set; }//PeakMethodConfig,Curve的id
        private string _curveName; //归属的曲线名
        private string _calibrationFile; //校正文件名
        private string _legendText = "";
        /// <summary>
        /// The column, peak and summary collections are created with the object, so they are
        /// non-null unless a setter replaces them.
        /// </summary>
        private ObservableCollection<PeakTableColumnsViewModel> peakColumns = new ObservableCollection<PeakTableColumnsViewModel>();
        /// <summary>
        /// The table letter starts at 'A'.
        /// </summary>
        private char chartNumber = 'A';
        private ObservableCollection<PeakDataViewModel> peakData = new ObservableCollection<PeakDataViewModel>();
        private ObservableCollection<IntegrationSummaryViewModel> summary = new ObservableCollection<IntegrationSummaryViewModel>();
        private FrameworkElement content;

        public string PeakTableName //峰表名(A,B,C,D...)
        {
            get { return _peakTableName; }
            set
            {
                _peakTableName = value;
                OnPropertyChanged("PeakTableName");
            }
        }

        public string LegendText //图例显示名称
        {
            get { return _legendText; }
            set
            {
                _legendText = value;
                OnPropertyChanged("LegendText");
            }
        }

        public string CurveName //归属的曲线名
        {
            get { return _curveName; }
            set
            {
                _curveName = value;
                OnPropertyChanged("CurveName");
            }
        }

        public char ChartNumber //归属曲线的编号
        {
            get { return chartNumber; }
            set
            {
                chartNumber = value; //chartNumber加一个为(A,B,C,D...)
                OnPropertyChanged("ChartNumber");
            }
        }

        public ObservableCollection<PeakDataViewModel> PeakData
        {
            get
            {
                return peakData;
            }
            set
            {
                peakData = value;
                OnPropertyChanged("PeakData");
            }
        }
        //校正文件名
        public string CalibarionFile
        {
            get { return _calibrationFile; }
            set
            {
                _calibrationFile = value;
                OnPropertyChanged("CalibarionFile");
            }
        }
        public ObservableCollection<PeakTableColumnsViewModel> PeakColumns
        {
            get
            {
                return peakColumns;
            }
            set
            {
                // Unlike the other collection setters, replacing PeakColumns raises no change
                // notice.
                peakColumns = value;
            }
        }
        //积分参数
        
        public ObservableCollection<IntegrationSummaryViewModel> Summarys
        {
            get
            {
                return summary;
            }
            set
            {
                summary = value;
                OnPropertyChanged("Summarys");
            }
        }

        /// <summary>
        /// Excluded from XML serialization, so a deserialized table has no Content until it is set
        /// again.
        /// </summary>
        [XmlIgnore]
        public FrameworkElement Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                OnPropertyChanged("Content");
            }
        }
        /// <summary>
        /// Unit and Hunit are plain auto properties and raise no change notice.
        /// </summary>
        public string Unit { get; set; } //积分参数(面积，高度)
        public string Hunit { get; set; } //积分参数(面积，高度)

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged; //实现接口
    }
    //峰数据
    public class PeakDataViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Id starts at 0 and is the only property of this class that raises PropertyChanged.
        /// </summary>
        private int id = 0;
        private System.Windows.Media.StreamGeometry streamGeometry1;

        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// PeakModel links to the Peak record. The float properties after it hold the peak's
        /// boundary and value positions exactly as given, with no check on their order.
        /// </summary>
        public Peak PeakModel { get; set; } //对应的峰及信号
        public float BaseStartValue { get; set; }
        public float BaseEndValue { get; set; }
        public float StartValue { get; set; }
        public float EndValue { get; set; }
        public float YStartValue { get; set; }
        public float YEndValue { get; set; }
        public string Compound { get; set; } //峰属性(B,V,E)
        public float Content { get; set; }

        /// <summary>
        /// The geometry used to draw the peak is excluded from XML serialization, and its setter
        /// raises nothing.
        /// </summary>
        [XmlIgnore]
        public System.Windows.Media.StreamGeometry StreamGeometry1
        {
            get
            {
                return this.streamGeometry1;
            }
            set
            {
                this.streamGeometry1 = value;
            }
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
    //综合性峰表头
    public class PeakTableColumnsViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// isSelected decides whether the column is shown; GetPeakColumns sets the default for each
        /// column.
        /// </summary>
        private bool isSelected;
        private string columnName;//PEAK_NAME
        private string showText;//Peak name
        private string propertyName;//PeakName

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }
        /// <summary>
        /// ColumnName is the fixed key, and its setter raises nothing, unlike ShowText and
        /// PropertyName.
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public string ShowText
        {
            get { return showText; }
            set { showText = value; OnPropertyChanged("ShowText"); }
        }
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; OnPropertyChanged("PropertyName"); }
        }

        /// <summary>
        /// The parameter hides the propertyName field inside this method, so the method raises only
        /// the name it is passed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }


    public class PeakTableDefaultColumns
    {
        /// <summary>
        /// Builds a fresh collection of new column objects on every call, so changing IsSelected in
        /// one returned list leaves the lists from other calls unchanged. Columns appear in the
        /// order they are added: 21 entries, of which 9 start selected (peak name, retention,
        /// width, height, area, Effi/l, content, HETP, compound) and 12 start hidden.
        /// </summary>
        public static ObservableCollection<PeakTableColumnsViewModel> GetPeakColumns()
        {

            ObservableCollection<PeakTableColumnsViewModel> peakColumns = new ObservableCollection<PeakTableColumnsViewModel>();

            // Each block assigns a new instance to pcvm before filling it; reusing the same object
            // would add it several times, and every entry would show the last values set.
            PeakTableColumnsViewModel pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "PEAK_NAME";
            pcvm.ShowText = "Peak name";
            pcvm.IsSelected = true;
            pcvm.PropertyName = "PeakName";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "RETENTION";
            pcvm.ShowText = "Retention";
            pcvm.IsSelected = true;
            pcvm.PropertyName = "RetentionTime";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "RETENTION_AT_START";
            pcvm.ShowText = "Retention at start";
            pcvm.IsSelected = false;
            pcvm.PropertyName = "RetentionStart";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "RETENTION_AT_END";
            pcvm.ShowText = "Retention at end";
            pcvm.IsSelected = false;
            pcvm.PropertyName = "RetentionEnd";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "WIDTH";
            pcvm.ShowText = "Width";
            pcvm.IsSelected = true;
            pcvm.PropertyName = "Width";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "HEIGHT";
            pcvm.ShowText = "Height";
            pcvm.IsSelected = true;
            pcvm.PropertyName = "Height";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "AREA";
            pcvm.ShowText = "Area";
            pcvm.IsSelected = true;
            pcvm.PropertyName = "Area";
            peakColumns.Add(pcvm);


            pcvm = new PeakTableColumnsViewModel();
            // The percentage, width-at-level and column-quality entries from here through Capacity
            // all start hidden.
            pcvm.ColumnName = "HEIGHTPRECENT";
            pcvm.ShowText = "Height[%]";
            pcvm.IsSelected = false;
            pcvm.PropertyName = "HeightPercent";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "AREAPRECENT";
            pcvm.ShowText = "Area[%]";
            pcvm.PropertyName = "AreaPercent";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "WIDTHPRECENT50";
            pcvm.ShowText = "Width[50%]";
            pcvm.PropertyName = "WidthPercent50";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "WIDTHPRECENT5";
            pcvm.ShowText = "Width[5%]";
            pcvm.IsSelected = false;
            pcvm.PropertyName = "WidthPercent5";
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "WIDTHPRECENT10";
            pcvm.ShowText = "Width[10%]";
            pcvm.PropertyName = "WidthPercent10";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "ASSYMETRY";
            pcvm.ShowText = "Asymetry";
            pcvm.PropertyName = "Assymetry";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "TAILING";
            pcvm.ShowText = "Tailing";
            pcvm.PropertyName = "Tailing";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "EFFICIENCY";
            pcvm.ShowText = "Efficiency";
            pcvm.PropertyName = "Efficiency";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "RESOLUTION";
            pcvm.PropertyName = "Resolution";
            pcvm.ShowText = "Resolution";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "CAPACITY";
            pcvm.ShowText = "Capacity";
            pcvm.PropertyName = "Capacity";
            pcvm.IsSelected = false;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            // From Effi/l to the end, the last four columns start selected again.
            pcvm.ColumnName = "EFFIPM";
            pcvm.ShowText = "Effi/l";
            pcvm.PropertyName = "EffiPm";
            pcvm.IsSelected = true;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "CONTENT";
            pcvm.ShowText = "Content";
            pcvm.PropertyName = "Content";
            pcvm.IsSelected = true;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "EFFICM";
            pcvm.ShowText = "HETP";
            pcvm.PropertyName = "HETP";
            pcvm.IsSelected = true;
            peakColumns.Add(pcvm);

            pcvm = new PeakTableColumnsViewModel();
            pcvm.ColumnName = "COMPOUND";
            pcvm.ShowText = "Compound";
            pcvm.PropertyName = "Compound";
            pcvm.IsSelected = true;
            peakColumns.Add(pcvm);

            return peakColumns;
        }
    }

    //main界面峰表显示的视图类
    public class PeakTableDisplayViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// PeakChar is a space until a table letter is assigned.
        /// </summary>
        private char peakChar = ' ';
        private string peaktableName;
        public string PeaktableName
        {
            get { return peaktableName; }
            set { peaktableName = value; OnPropertyChanged("PeaktableName"); }
        }

        public char PeakChar
        {
            get { return peakChar; }
            set { peakChar = value; OnPropertyChanged("PeakChar"); }
        }
        /// <summary>
        /// 自带的属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 自带属性改变事件触发函数
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
