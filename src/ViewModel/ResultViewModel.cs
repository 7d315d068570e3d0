/*
 * Aggregates one result for display: its chart configuration, chart data, list of peak tables with
 * the selected one, and the peak-detection thresholds for minimum area, width and height, each
 * with its own enable flag. Any change to the peak-table list raises IsVisiable through
 * PeakCaculate_CollectionChanged, and the PeakCaculate setter keeps that handler attached to
 * whichever collection is current. IsChangeData and OperationMode are excluded from XML.
 */
using CDSystem.Common.Model;
using CDSystem.Main.ViewManager;
using CDSystem.Parameter;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CDSystem.Chart.ViewModel
{
    //结果显示视图类
    public class ResultViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Both child view models are created with the result, so a fresh instance never has a null
        /// ConfigViewModels or DataViewModels.
        /// </summary>
        private ChartConfigViewModel configViewModels = new ChartConfigViewModel();//chart配置VM
        /// <summary>
        /// OperationMode starts at the enum's default value.
        /// </summary>
        private OperationModeEnum _operationMode = default(OperationModeEnum);
        /// <summary>
        /// The default thresholds are area 10, width 0.1 and height 0.5, with all three enable
        /// flags on.
        /// </summary>
        private float minPeakArea = 10;
        private float minPeakWidth = 0.1f;
        private float minPeakHeight = 0.5f;
        private bool isEnableMinArea = true;
        private bool isEnableMinHeight = true;
        private bool isEnableMinWidth = true;
        private bool isVisible = false;
        private bool isShowSummary = true;
        private DataViewModel dataViewModels = new DataViewModel();//chart数据VM
        private String methodName;//integration method name
        private ObservableCollection<PeakCaculateViewModel> peakCaculate = new ObservableCollection<PeakCaculateViewModel>();
        private PeakCaculateViewModel _selectPeakCaculate;
        /// <summary>
        /// 结果VM
        /// </summary>
        public ResultViewModel()
        {
            // Any add or remove on the peak tables raises IsVisiable so its bindings refresh.
            // The PeakCaculate setter moves this handler to the new collection.
            this.PeakCaculate.CollectionChanged += PeakCaculate_CollectionChanged;
        }

        /// <summary>
        /// The event arguments are ignored, so every kind of change (add, remove, replace, move or
        /// reset) raises the same notice.
        /// </summary>
        void PeakCaculate_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("IsVisiable");
        }
        /// <summary>
        /// 结果ID
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// chart配置VM
        /// </summary>
        public ChartConfigViewModel ConfigViewModels
        {
            get { return configViewModels; }
            set
            {
                configViewModels = value;
                this.OnPropertyChanged("ConfigViewModels");
            }
        }
        /// <summary>
        /// 是否数据已经改变
        /// </summary>
        [XmlIgnore]
        public bool IsChangeData { get; set; }
        /// <summary>
        /// 操作模式(automaitc 和 view 两种)
        /// </summary>
        [XmlIgnore]
        public OperationModeEnum OperationMode
        {
            get { return _operationMode; }
            set
            {
                _operationMode = value;
                this.OnPropertyChanged("OperationMode");
            }
        }
        /// <summary>
        /// Chart数据VM
        /// </summary>
        public DataViewModel DataViewModels
        {
            get { return dataViewModels; }
            set
            {
                dataViewModels = value;
                this.OnPropertyChanged("DataViewModels");
            }
        }
        /// <summary>
        /// 峰表
        /// </summary>
        public ObservableCollection<PeakCaculateViewModel> PeakCaculate
        {
            get { return peakCaculate; }
            set
            {
                // The handler is taken off the old collection first; otherwise the old list would
                // keep raising IsVisiable here and keep this object referenced. The new value must
                // be non-null, or the subscription on the next line throws.
                peakCaculate.CollectionChanged -= PeakCaculate_CollectionChanged;
                peakCaculate = value;
                peakCaculate.CollectionChanged += PeakCaculate_CollectionChanged;
                this.OnPropertyChanged("PeakCaculate");
            }
        }
        /// <summary>
        /// IsVisiable holds its own flag; the collection handler only raises the notice and does
        /// not change isVisible.
        /// </summary>
        public bool IsVisiable { get { return isVisible; } set { isVisible = value; this.OnPropertyChanged("IsVisiable"); } }

        public float MinPeakArea { get { return minPeakArea; } set { minPeakArea = value; this.OnPropertyChanged("MinPeakArea"); } }
        public float MinPeakWidth { get { return minPeakWidth; } set { minPeakWidth = value; this.OnPropertyChanged("MinPeakWidth"); } }
        public float MinPeakHeight { get { return minPeakHeight; } set { minPeakHeight = value; this.OnPropertyChanged("MinPeakHeight"); } }

        public bool IsEnableMinArea { get { return isEnableMinArea; } set { isEnableMinArea = value; this.OnPropertyChanged("IsEnableMinArea"); } }
        public bool IsEnableMinHeight { get { return isEnableMinHeight; } set { isEnableMinHeight = value; this.OnPropertyChanged("IsEnableMinHeight"); } }
        public bool IsEnableMinWidth { get { return isEnableMinWidth; } set { isEnableMinWidth = value; this.OnPropertyChanged("IsEnableMinWidth"); } }

        public bool IsShowSummary { get { return isShowSummary; } set { isShowSummary = value; this.OnPropertyChanged("IsShowSummary"); } }

        /// <summary>
        /// The MethodName setter raises no change notice.
        /// </summary>
        public String MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }

        /// <summary>
        /// SelectPeakCaculate is stored on its own, with no check that it belongs to PeakCaculate.
        /// </summary>
        public PeakCaculateViewModel SelectPeakCaculate
        {
            get { return _selectPeakCaculate; }
            set { _selectPeakCaculate = value; this.OnPropertyChanged("SelectPeakCaculate"); }
        }

        #region IMPL of INotifyPropertyChanged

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
    }
}
