using CDSystem.Parameter;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace CDSystem.Chart.Interfaces
{
    /// <summary>
    /// 曲线参数
    /// </summary>
    public class CurveParameter
    {
        public SignalEnum SignalType { get; set; }
        /// <summary>
        /// 结果名称
        /// </summary>
        public string ResultName { get; set; }
        public string ChromaName { get; set; }

        /// <summary>
        /// 色谱柱的ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Data starts as an empty collection so that a plotter can always bind to it, even for a
        /// curve with no points.
        /// </summary>
        public CurveParameter()
        {
            Data = new ObservableCollection <SignalItem >();
        }

        /// <summary>
        /// 曲线名称
        /// </summary>
        public string CurveName { get; set; }

        /// <summary>
        /// Y坐标最大值
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Y坐标最小值
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// Y坐标单位
        /// </summary>
        public string YUnit { get; set; }

        /// <summary>
        /// X坐标单位
        /// </summary>
        public string X0Unit { get; set; }
        public string X1Unit { get; set; }
        public string X2Unit { get; set; }
        /// <summary>
        /// 曲线的样式设置
        /// </summary>
        public Pen LinePen { get; set; }
        /// <summary>
        /// Contains the points of this curve. AddLineCurve shares this same collection with the
        /// data model rather than copying it.
        /// </summary>
        public ObservableCollection <SignalItem>Data { get; set; }
    }
}
