/*
 * Groups the values shown while dragging on a chart for one curve: CurveName labels the group and
 * TextValues holds its ValueTextViewModel entries. The constructor creates TextValues, so it is
 * non-null on a new instance.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CDSystem.Chart.ViewModel
{
    /// <summary>
    /// 图表拖动值显示视图类
    /// </summary>
    public class CurveValueTextViewModel : INotifyPropertyChanged
    {
        #region private Filed
        private ObservableCollection<ValueTextViewModel> textValues;
        private string curveName = "";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public CurveValueTextViewModel()
        {
            TextValues = new ObservableCollection<ValueTextViewModel>();
        }

        /// <summary>
        /// 曲线名
        /// </summary>
        public string CurveName
        {
            get { return curveName; }
            set
            {
                // CurveName raises no change notice.
                curveName = value;
            }
        }
        /// <summary>
        /// 拖动值集合
        /// </summary>
        public ObservableCollection<ValueTextViewModel> TextValues
        {
            get { return textValues; }
            set
            {
                textValues = value;
                // Only replacing the collection raises TextValues; changes to its items come from
                // the ObservableCollection itself.
                OnPropertyChanged("TextValues");
            }
        }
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
