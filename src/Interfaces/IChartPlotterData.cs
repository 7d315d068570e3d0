/*
 * Contract shared by the history and real-time plotters. Each one exposes a model and a host, adds
 * curves and run-log text, saves, updates ranges and clears drawn data.
 */
using CDSystem.Chart.ViewModel;
using CDSystem.Parameter;

namespace CDSystem.Chart.Interfaces
{
    /// <summary>
    /// 曲线数据绘制接口
    /// </summary>
    public interface IChartPlotterData
    {
        ResultViewModel Data { get; }

        IDataModelChange DataChange { get; set; }

        void AddLineCurve(CurveParameter curveParameter);

        void AddRunlog(string curveName, int xposition, string logtext);

        void Save(string fileName);

        void UpdateRange(string curveName, SignalItem viewmodel);

        void ClearData();
    }
}
