/*
 * Stores a minimum and a maximum for three X axes: X0 time, X1 volume and X2 CV. All six start at
 * 0, and the class does not check that a minimum stays below its maximum.
 */
namespace CDSystem.Chart.Model
{
    public class XAxisMinMax
    {
        /// <summary>
        /// X轴时间范围，用于自适应
        /// </summary>
        private double x0MinValue = 0;
        private double x0MaxValue = 0;

        /// <summary>
        /// Example: with a start of 0 to 0, a first time of 2.5 widened only outward leaves
        /// X0MinValue at 0 and X0MaxValue at 2.5.
        /// </summary>
        public double X0MinValue
        {
            get { return this.x0MinValue; }
            set { this.x0MinValue = value; }
        }

        public double X0MaxValue
        {
            get { return this.x0MaxValue; }
            set { this.x0MaxValue = value; }
        }

        /// <summary>
        /// X轴体积范围，用于自适应
        /// </summary>
        private double x1MinValue = 0;
        private double x1MaxValue = 0;

        /// <summary>
        /// Set directly by whoever tracks volume. An offset can drive it below 0.
        /// </summary>
        public double X1MinValue
        {
            get { return this.x1MinValue; }
            set { this.x1MinValue = value; }
        }

        public double X1MaxValue
        {
            get { return this.x1MaxValue; }
            set { this.x1MaxValue = value; }
        }

        /// <summary>
        /// X轴色谱柱体积范围，用于自适应
        /// </summary>
        private double x2MinValue = 0;
        private double x2MaxValue = 0;

        public double X2MinValue
        {
            get { return this.x2MinValue; }
            set { this.x2MinValue = value; }
        }

        public double X2MaxValue
        {
            get { return this.x2MaxValue; }
            set { this.x2MaxValue = value; }
        }
    }
}
