/*
 * Holds the drawing state of one curve: its name, plotter, axis transform, legend view model,
 * tracked Y bounds and a change flag. Every member is a plain get/set with no logic, and nothing
 * here checks that the minimum stays below the maximum.
 */
using CDSystem.Chart.ViewModel;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Transforms;

namespace CDSystem.Chart.Model
{
    /// <summary>
    /// 曲线的属性
    /// </summary>
    public class CurveInjectorItem
    {
        /// <summary>
        /// 曲线名称
        /// </summary>
        private string curveName;
        public string CurveName
        {
            get { return this.curveName; }
            set { this.curveName = value; }
        }
        /// <summary>
        /// 曲线的绘制对象
        /// </summary>
        private InjectedPlotter injectorPlotter;

        public InjectedPlotter Plotter
        {
            get { return this.injectorPlotter; }
            set { this.injectorPlotter = value; }
        }
        /// <summary>
        /// 锁定坐标轴的变换体系
        /// </summary>
        private ScaleDataTransform scaleRestriction;

        /// <summary>
        /// The axis transform kept with this curve. Nothing here applies it.
        /// </summary>
        public ScaleDataTransform ScaleRestriction
        {
            get { return this.scaleRestriction; }
            set { this.scaleRestriction = value; }
        }
        /// <summary>
        /// 对象绘制对象
        /// </summary>
        private CurveLegendItemViewModel viewModel;

        public CurveLegendItemViewModel ViewModel
        {
            get { return this.viewModel; }
            set { this.viewModel = value; }
        }

        /// <summary>
        /// 记录绘制最大Y坐标
        /// </summary>
        private double maxValue;

        /// <summary>
        /// Starts at 0 until assigned, as MinValue does. A caller that only widens the bounds
        /// therefore keeps 0 inside the range.
        /// </summary>
        public double MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }
        /// <summary>
        /// 边界值是否有变化需要重新自适应
        /// </summary>
        public bool IsChange { get; set; }

        /// <summary>
        /// 记录绘制最小Y部分坐标
        /// </summary>
        private double minValue = 0;

        /// <summary>
        /// Example: with both bounds at 0, a series of values from 2 to 5 widened only outward ends
        /// at 0 to 5, not 2 to 5.
        /// </summary>
        public double MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        private bool isParent = false ;

        /// <summary>
        /// Defaults to false. Only the first curve, which owns the main plotter, sets it.
        /// </summary>
        public bool IsParent
        {
            get { return isParent; }
            set { isParent = value; }
        }

    }
}
