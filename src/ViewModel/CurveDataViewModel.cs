/*
 * Holds the sample points of one chart curve in two forms: Datas, an observable collection that
 * raises a change when replaced, and Datas1, a plain list that is excluded from XML. ReadPosition
 * records the CSV row reached so far, so the next batch can continue from that row. The
 * constructor creates both collections, so neither is null on a fresh instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CDSystem.Parameter;
using System.Xml.Serialization;

namespace CDSystem.Chart.ViewModel
{
    /// <summary>
    /// 图表曲线数据源视图类
    /// </summary>
    public class CurveDataViewModel : INotifyPropertyChanged
    {
        #region private Filed
        private ObservableCollection<SignalItem> datas;
        /// <summary>
        /// CurveName starts empty, and its setter raises no change notice.
        /// </summary>
        private string curveName = "";
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public CurveDataViewModel()
        {
            Datas = new ObservableCollection<SignalItem>();
            Datas1 = new List<SignalItem>();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// 曲线名
        /// </summary>
        public string CurveName
        {
            get { return curveName; }
            set
            {
                curveName = value;
            }
        }
        /// <summary>
        /// CurveID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 曲线点数据
        /// </summary>
        public ObservableCollection<SignalItem> Datas
        {
            get { return datas; }
            set
            {
                // Only replacing the whole collection raises Datas here; the ObservableCollection
                // itself reports points being added or removed.
                datas = value;
                OnPropertyChanged("Datas");
            }
        }

        /// <summary>
        /// 当前读取的曲线部分数据的csv文件的行号，便于下一批次数据的读取，不用每次都从头开始读
        /// </summary>
        [XmlIgnore]
        public int ReadPosition { get; set; }
        /// <summary>
        /// 曲线数据
        /// </summary>
        [XmlIgnore]
        public List<SignalItem> Datas1 { get; set; }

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
    }
}
