/*
 * Describes one legend entry of a chart: the names and unit of a curve, its line style, Y-axis
 * placement and range, and its visibility flags. LegendText and LengendExt together form
 * LegendTextComp, and their setters announce that combined value. Setting IsSelected pushes a
 * stroke thickness and a bold flag into the LineStyle instance. IsFloat is true unless CurveName
 * contains "Mark", so "UV" gives true and "Mark1" gives false.
 */
using System;
using System.ComponentModel;
using Microsoft.Research.DynamicDataDisplay.Charts;
using CDSystem.Parameter;

namespace CDSystem.Chart.ViewModel
{
    /// <summary>
    /// 图例视图类
    /// </summary>
    [Serializable]
    public class CurveLegendItemViewModel : INotifyPropertyChanged
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public CurveLegendItemViewModel()
        {
            // LineStyle is created here so that IsSelected finds it non-null on a fresh item; the
            // setter can still replace it, including with null.
            LineStyle = new LineStyleViewModel();
        }
        #endregion
        #region 私有属性

        /// <summary>
        /// Graph is the DynamicDataDisplay line drawn for this entry; it and the two Guid ids below
        /// are excluded from XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Microsoft.Research.DynamicDataDisplay.LineGraph Graph { get; set; }
        /// <summary>
        /// 当前曲线参数ID
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Guid ResultId { get; set; }
        /// <summary>
        /// 当前数据流ID
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Guid FileStreamId { get; set; }
        private LineStyleViewModel lineStyle;

        private bool isCheckVisiable = false;
        /// <summary>
        /// Id starts at 1, not 0.
        /// </summary>
        private int id = 1;

        bool _isSelectedTemp = false;

        //曲线名
        private string showText = "";

        //是否为自动设置
        private bool isYAuto = true;

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool isSelected = false;
        private double markHeight = 30;
        /// <summary>
        /// 单位
        /// </summary>
        private string unit = "";
        /// <summary>
        /// 是否显示
        /// </summary>
        private bool isVisiable = true;
        /// <summary>
        /// 是否隐藏状态栏
        /// </summary>
        private bool legendVisiable = true;
        /// <summary>
        /// Y 轴位置
        /// </summary>
        private AxisPlacement axisPosition = AxisPlacement.Left;

        /// <summary>
        /// 图例显示
        /// </summary>
        private string legendText = "";
        /// <summary>
        /// 后缀
        /// </summary>
        private string _legendExt = "";

        /// <summary>
        /// The three name parts start empty and their setters raise nothing; ChartConfigViewModel
        /// reads them when it rebuilds LegendText.
        /// </summary>
        private string chromaName = "";
        private string resultName = "";
        private string curveName = "";
        /// <summary>
        /// The signal kind is UV unless it is set.
        /// </summary>
        private SignalEnum _kind = SignalEnum.UV;

        private bool yAxisVisiable = false;
        #endregion

        /// <summary>
        /// The Y range values both start at zero and are stored as given, with no ordering check.
        /// </summary>
        private double maxValue = 0;
        private double minValue = 0;
        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; this.OnPropertyChanged("MaxValue"); }
        }
        /// <summary>
        /// 最小值
        /// </summary>
        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; this.OnPropertyChanged("MinValue"); }
        }

        /// <summary>
        /// 线型
        /// </summary>
        public LineStyleViewModel LineStyle
        {
            get { return lineStyle; }
            set
            {
                lineStyle = value;
                this.OnPropertyChanged("LineStyle");
            }
        }

        /// <summary>
        /// 是否为浮动数据
        /// </summary>
        public bool IsFloat { get { return !curveName.Contains("Mark"); } }

        /// <summary>
        ///选中临时
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsSelectedTemp
        {
            get { return _isSelectedTemp; }
            set
            {
                _isSelectedTemp = value;
                this.OnPropertyChanged("IsSelectedTemp");
            }
        }

        /// <summary>
        /// 其他的曲线显示高度
        /// </summary>
        public double MarkHeight
        {
            get { return markHeight; }
            set
            {
                markHeight = value;
                this.OnPropertyChanged("MarkHeight");
            }
        }


        /// <summary>
        /// mark曲线是否加粗
        /// </summary>
        public bool IsBold { get; set; }
        /// <summary>
        /// 选中颜色ReadOnlyLineStyle
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The thickness is 3 only when the item is being selected and IsBold is set; in
                // every other case it is 1.5. Example: with IsBold true, selecting gives 3 and
                // deselecting the same item gives 1.5; with IsBold false it stays 1.5 either way.
                double thickness = 1.5;
                if (value && IsBold)
                    thickness = 3;

                // If LineStyle has been set to null, only the flag is stored and the notice
                // raised. The style's IsBold follows the selection state, not this item's IsBold.
                if (lineStyle != null)
                {
                    lineStyle.StrokeThickness = thickness;
                    lineStyle.IsBold = isSelected;
                }
                this.OnPropertyChanged("IsSelected");
            }
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsVisiable
        {
            get { return isVisiable; }
            set
            {
                isVisiable = value;
                this.OnPropertyChanged("IsVisiable");
            }
        }
        /// <summary>
        /// 判断是否隐藏图例
        /// </summary>
        public bool LegendItemVisiable
        {
            get { return legendVisiable; }
            set
            {
                legendVisiable = value;
                this.OnPropertyChanged("LegendItemVisiable");
            }
        }
        /// <summary>
        /// 显示的字符
        /// </summary>
        public string LegendText
        {
            get { return legendText; }
            set
            {
                // Raises LegendTextComp rather than LegendText because bindings show the combined
                // text; this is how a rebuild in ChartConfigViewModel reaches the display.
                legendText = value;
                this.OnPropertyChanged("LegendTextComp");
            }
        }

        /// <summary>
        /// 后缀
        /// </summary>
        public string LengendExt
        {
            get { return _legendExt; }
            set
            {
                _legendExt = value;
                // Raises the same notice as LegendText because both feed LegendTextComp.
                this.OnPropertyChanged("LegendTextComp");
            }
        }
        /// <summary>
        /// 显示的字符
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string LegendTextComp
        {
            // Plain concatenation with no separator: LegendText "UV1_" and LengendExt "(2)" give
            // "UV1_(2)".
            get { return LegendText+LengendExt; }
        }

        /// <summary>
        /// Result 名
        /// </summary>
        public string ResultName
        {
            get { return resultName; }
            set
            {
                resultName = value;
            }
        }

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
        /// 曲线 名字 + （单位）
        /// </summary>
        public string Contentunit
        {
            // Builds "name(unit)": CurveName "UV" and Unit "mAU" give "UV(mAU)", and an empty unit
            // gives "UV()". This property raises no notice of its own.
            get { return CurveName + "(" + Unit + ")"; }
        }
        /// <summary>
        /// 通道名
        /// </summary>
        public string ChromaName
        {
            get { return chromaName; }
            set
            {
                chromaName = value;
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                this.OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// 图例是否设置显示
        /// </summary>
        public bool IsCheckVisiable
        {
            get { return isCheckVisiable; }
            set
            {
                isCheckVisiable = value;
                this.OnPropertyChanged("IsCheckVisiable");
            }
        }
        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                this.OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Y 轴的位置
        /// </summary>
        public AxisPlacement AxisPosition
        {
            // Uses the DynamicDataDisplay placement enum and is Left unless set.
            get { return axisPosition; }
            set
            {
                axisPosition = value;
                this.OnPropertyChanged("AxisPosition");
            }
        }
        /// <summary>
        /// 当只有一条线时是否显示Y 轴
        /// </summary>
        public bool YAxisVisiable
        {
            get { return yAxisVisiable; }
            set
            {
                yAxisVisiable = value;
                this.OnPropertyChanged("YAxisVisiable");
            }
        }
        /// <summary>
        /// 是否自动设置Y 轴数据
        /// </summary>
        public bool IsYAuto
        {
            get { return isYAuto; }
            set
            {
                isYAuto = value;
                this.OnPropertyChanged("IsYAuto");
            }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public SignalEnum Kind { get { return _kind; } set { _kind = value; } }

        /// <summary>
        /// Name is a separate plain property, tied to neither CurveName nor LegendText.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ShowText raises its own change and is independent of LegendText.
        /// </summary>
        public string ShowText { get { return showText; } set { showText = value; this.OnPropertyChanged("ShowText"); } }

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
