/*
 * Holds the list of chart data queues, plus two flags that say whether the chart is zooming or
 * panning.
 */
using System.Collections.Generic;
using CDSystem.Parameter;

namespace CDSystem.Chart.ViewModel
{
    /// <summary>
    /// 图谱数据结构
    /// </summary>
    public class DataSourceModel
    {
        private List<CurveDataQueueChart> curveDataSource;
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSourceModel()
        {
            curveDataSource = new List<CurveDataQueueChart>();
        
        }

        /// <summary>
        /// 是否在放大或者缩小
        /// </summary>
        public bool IsZooming { get; set; }

        /// <summary>
        /// 是否在移动图片
        /// </summary>
        public bool IsPaning { get; set; }

        /// <summary>
        /// 数据源
        /// </summary>
        public List<CurveDataQueueChart> DataSource
        {
            // There is no setter, so the list created in the constructor is the only one and
            // callers add and remove items in place.
            get { return curveDataSource; }
        }
    }
}
