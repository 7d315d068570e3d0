/*
 * Holds the display settings of one chart: a unit and a min/max range for each of three X-axis
 * bases, which base is active, grid, legend and chart visibility, and the legend items in
 * ConfigModels. The three name toggles share one path: each setter stores its flag, GetCurveLegend
 * rewrites LegendText on every item in ConfigModels from the current flags, and then the change is
 * raised. Hunit derives the active horizontal unit from BaseOnUnit, so X0Unit, X1Unit and
 * BaseOnUnit also raise Hunit. Clone and GetHashCCode both work from the serializer's text form of
 * this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using CDSystem.Parameter;
using CDSystem.Main.ViewManager;
using CommandViewModel = CDSystem.Main.ViewManager.CommandViewModel;

namespace CDSystem.Chart.ViewModel
{
    /// <summary>
    /// 图标配置视图类
    /// </summary>
    [Serializable]
    public class ChartConfigViewModel : INotifyPropertyChanged
    {
        #region private Filed
        /// <summary>
        /// Backing list for ConfigModels and the only collection the name toggles walk when they
        /// rebuild legend text.
        /// </summary>
        private ObservableCollection<CurveLegendItemViewModel> configModels;
        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public ChartConfigViewModel()
        {
            // The collection must exist before the name toggles call GetCurveLegend, or the
            // foreach would throw.
            ConfigModels = new ObservableCollection<CurveLegendItemViewModel>();
        }
        /// <summary>
        /// 当前配置项
        /// </summary>
        public string ConfigName { get; set; }
        /// <summary>
        /// The unit fields start empty, and the fallbacks min, ml and CV apply only when a setter
        /// runs, so until X0Unit is assigned Hunit returns an empty string for the Time base.
        /// </summary>
        private string x0Unit = "";
        private string x1Unit = "";
        private string x2Unit = "";
        private bool isCurveName = false;
        private bool isChromaName = false;
        private bool isResultName = false;
        /// <summary>
        /// Chooses which of the three unit and range sets the X axis uses; with the Time default,
        /// Hunit reads X0Unit.
        /// </summary>
        private AxialXTypeEnum baseOnUnit = AxialXTypeEnum.Time;
        /// <summary>
        /// Each min and max pair starts at zero and is stored as given, with no check that the min
        /// stays below the max.
        /// </summary>
        private double x0minValue = 0;
        private double x0maxValue = 0;
        private double x1minValue = 0;
        private double x1maxValue = 0;
        private double x2minValue = 0;
        private double x2maxValue = 0;
        private bool isXAuto = true;
        private bool isVisibleGrid = false;
        private bool legendVisiable = true;
        private bool chartVisiable = true;
        /// <summary>
        /// The current legend selection is kept twice, in SelectedItem (excluded from XML) and in
        /// SelectedIndex (starting at 0); neither setter updates the other.
        /// </summary>
        private CurveLegendItemViewModel selectedItem;
        private int selectedIndex = 0;
        #endregion
        #region Public Properties

        /// <summary>
        /// 判断是否显示名称
        /// </summary>
        public bool IsResultName
        {
            get { return isResultName; }
            set
            {
                // The flag is stored before GetCurveLegend runs because the rebuild reads the
                // fields, not the argument; reversing the two steps would build the text from the
                // old value.
                isResultName = value;
                GetCurveLegend();
                this.OnPropertyChanged("IsResultName");
            }
        }

        /// <summary>
        /// 判断是否显示名称
        /// </summary>
        public bool IsChromaName
        {
            get { return isChromaName; }
            set
            {
                isChromaName = value;
                // Every legend text is rebuilt even when the value has not changed, so setting the
                // same flag again still walks the whole list.
                GetCurveLegend();
                this.OnPropertyChanged("IsChromaName");
            }
        }

        /// <summary>
        /// 判断是否显示名称
        /// </summary>
        public bool IsCurveName
        {
            get { return isCurveName; }
            set
            {
                isCurveName = value;
                GetCurveLegend();
                this.OnPropertyChanged("IsCurveName");
            }
        }

        /// <summary>
        /// Concatenates the enabled parts in the fixed order curve, chroma, result, with an
        /// underscore after the first two. Example: CurveName "UV1", ChromaName "A" and ResultName
        /// "R1" with all three flags on give "UV1_A_R1"; with only the curve flag on they give
        /// "UV1_" with a trailing underscore; with all flags off the text is empty.
        /// </summary>
        private void GetCurveLegend()
        {
            // Requires ConfigModels to be non-null; an empty list leaves nothing to update. Each
            // item's LegendText setter raises LegendTextComp, so the displayed text follows.
            foreach (var item in ConfigModels)
            {
                item.LegendText = (isCurveName ? item.CurveName + "_" : "") + (isChromaName ? item.ChromaName + "_" : "") + (isResultName ? item.ResultName : "");
            }

        }
        /// <summary>
        /// X 轴 次单位
        /// </summary>
        public string X0Unit
        {
            get { return x0Unit; }
            set
            {
                // Null or empty input becomes "min", so once set the getter never returns an empty
                // string. Hunit is raised too because it returns X0Unit when BaseOnUnit is Time.
                x0Unit = value;
                if (string.IsNullOrEmpty(x0Unit))
                {
                    x0Unit = "min";
                }
                this.OnPropertyChanged("X0Unit");
                this.OnPropertyChanged("Hunit");
            }
        }
        /// <summary>
        /// X轴 停留体积单位
        /// </summary>
        public string X1Unit
        {
            get { return x1Unit; }
            set
            {
                // Same fallback rule with "ml"; X1Unit feeds Hunit for the Rentation base.
                x1Unit = value;
                if (string.IsNullOrEmpty(x1Unit))
                {
                    x1Unit = "ml";
                }
                this.OnPropertyChanged("X1Unit");
                this.OnPropertyChanged("Hunit");
            }
        }
        /// <summary>
        /// X轴 CV单位
        /// </summary>
        public string X2Unit
        {
            get { return x2Unit; }
            set
            {
                // Falls back to "CV". Hunit is not raised here because its CV case returns the
                // literal "CV" and does not read X2Unit.
                x2Unit = value;
                if (string.IsNullOrEmpty(x2Unit))
                {
                    x2Unit = "CV";
                }
                this.OnPropertyChanged("X2Unit");
            }
        }
        /// <summary>
        /// X 轴自动配置
        /// </summary>
        public bool IsXAuto
        {
            get { return isXAuto; }
            set
            {
                isXAuto = value;
                this.OnPropertyChanged("IsXAuto");
            }
        }
        /// <summary>
        /// X 最小值
        /// </summary>
        public double X0minValue
        {
            get { return x0minValue; }
            set
            {
                x0minValue = value;
                this.OnPropertyChanged("X0minValue");
            }
        }
        /// <summary>
        /// X 最大值
        /// </summary>
        public double X0maxValue
        {
            get { return x0maxValue; }
            set
            {
                x0maxValue = value;
                this.OnPropertyChanged("X0maxValue");
            }
        }
        /// <summary>
        /// X 最小值
        /// </summary>
        public double X1minValue
        {
            get { return x1minValue; }
            set
            {
                x1minValue = value;
                this.OnPropertyChanged("X1minValue");
            }
        }
        /// <summary>
        /// X 最大值
        /// </summary>
        public double X1maxValue
        {
            get { return x1maxValue; }
            set
            {
                x1maxValue = value;
                this.OnPropertyChanged("X1maxValue");
            }
        }

        /// <summary>
        /// X 最小值
        /// </summary>
        public double X2minValue
        {
            get { return x2minValue; }
            set
            {
                x2minValue = value;
                this.OnPropertyChanged("X2minValue");
            }
        }
        /// <summary>
        /// X 最大值
        /// </summary>
        public double X2maxValue
        {
            get { return x2maxValue; }
            set
            {
                x2maxValue = value;
                this.OnPropertyChanged("X2maxValue");
            }
        }
        /// <summary>
        /// 图形内部是否需要显示网格
        /// </summary>
        public bool IsVisibleGrid
        {
            get { return isVisibleGrid; }
            set
            {
                isVisibleGrid = value;
                this.OnPropertyChanged("IsVisibleGrid");
            }
        }

        /// <summary>
        /// 是否显示图例
        /// </summary>
        public bool LegendVisiable
        {
            get { return legendVisiable; }
            set
            {
                legendVisiable = value;
                this.OnPropertyChanged("LegendVisiable");
            }
        }
        /// <summary>
        /// 图标部分是否显示(excel显示方式设置)
        /// </summary>
        public bool ChartVisiable
        {
            get { return chartVisiable; }
            set
            {
                chartVisiable = value;
                this.OnPropertyChanged("ChartVisiable");
            }
        }
        /// <summary>
        /// 所有的配置列表
        /// </summary>
        public ObservableCollection<CurveLegendItemViewModel> ConfigModels
        {
            get { return configModels; }
            set
            {
                configModels = value;
                this.OnPropertyChanged("ConfigModels");
            }
        }

        #endregion

        #region IMPL OF Interface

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
        #endregion

        /// <summary>
        /// 图例的选中项
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                this.OnPropertyChanged("SelectedIndex");
            }
        }
        /// <summary>
        /// Offset starts as a new SignalItem, so it is non-null on a fresh instance; it is excluded
        /// from XML serialization.
        /// </summary>
        private SignalItem _offset = new SignalItem();

        /// <summary>
        /// Lock object for _isInjectIndex. The getter and the setter of IsInjectIndex both take it,
        /// so a read never interleaves with a write from another thread.
        /// </summary>
        private object InjectIndexLockObj = new object();
        private bool _isInjectIndex = false;

        /// <summary>
        /// 判断X 轴是以那个基线显示
        /// </summary>
        public AxialXTypeEnum BaseOnUnit
        {
            get { return baseOnUnit; }
            set
            {
                // Raises Hunit as well, since the active unit changes with the base: Time gives
                // X0Unit, Rentation gives X1Unit and CV gives the text "CV".
                baseOnUnit = value;
                this.OnPropertyChanged("BaseOnUnit");
                this.OnPropertyChanged("Hunit");
            }
        }

        /// <summary>
        /// 横坐标偏移
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public SignalItem Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        /// <summary>
        /// 判断是否在Configure页面上选择了某个inject,同时保证chart显示的线程安全
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsInjectIndex
        {
            get
            {
                lock (InjectIndexLockObj)
                {
                    return _isInjectIndex;
                }
            }
            set
            {
                lock (InjectIndexLockObj)
                {
                    _isInjectIndex = value;
                }
            }
        }

        /// <summary>
        /// Computed on each read from BaseOnUnit, and any enum value not listed in the switch
        /// yields an empty string. Example: with BaseOnUnit set to Rentation after X1Unit was set
        /// to "", it returns "ml".
        /// </summary>
        public string Hunit
        {
            get
            {
                string hunit = "";
                switch (baseOnUnit)
                {
                    case AxialXTypeEnum.Time:
                        hunit = X0Unit;
                        break;
                    case AxialXTypeEnum.Rentation:
                        hunit = X1Unit;
                        break;
                    case AxialXTypeEnum.CV:
                        hunit = "CV";
                        break;
                }

                return hunit;
            }
        }

        /// <summary>
        /// 是否单显示
        /// </summary>
        public bool IsSingleDisplay { get; set; }

        /// <summary>
        /// 当前选中的曲线
        /// </summary>
        [XmlIgnore]
        public CurveLegendItemViewModel SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; this.OnPropertyChanged("SelectedItem"); }
        }


        /// <summary>
        /// 克隆出一个ViewModel
        /// </summary>
        /// <returns></returns>
        public ChartConfigViewModel Clone()
        {
            // Makes the copy by writing this instance to text and reading that text back, so the
            // copy carries only what the text holds.
            string content = CommandViewModel.SerializeUnits.Serialize<ChartConfigViewModel>(this);
            ChartConfigViewModel viewModel = CommandViewModel.SerializeUnits.Desrialize<ChartConfigViewModel>(this, content);
            return viewModel;
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <returns></returns>
        public string GetHashCCode()
        {
            // Returns the serialized text itself, not a number, so two instances match when their
            // serialized forms are the same string.
            string content = CommandViewModel.SerializeUnits.Serialize<ChartConfigViewModel>(this);
            return content;
        }
    }
}
