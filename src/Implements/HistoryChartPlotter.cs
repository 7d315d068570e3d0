/*
 * Collects the curves and run-log text of a history chart in one ResultViewModel and hands that
 * model to the host chart. AddLineCurve and AddRunlog only fill the model; the host hears of it
 * only when Data is assigned, because the constructor does not notify. Save writes the model as
 * XML under the current project's Data folder, and ClearData empties the points the host has drawn
 * without touching the model.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using CDSystem.Core;
using CDSystem.Core.Services;
using CDSystem.Database.DbOperation;
using CDSystem.Main.ViewManager.CommandViewModel;
using CDSystem.Parameter;
using System.IO;
using System.Windows.Media;

namespace CDSystem.Chart.Implements
{
    /// <summary>
    /// 历史曲线显示的曲线图片
    /// </summary>
    public class HistoryChartPlotter : IChartPlotterData
    {
        /// <summary>
        /// Starts as an empty model, so curves and logs can be added before Data is ever assigned.
        /// </summary>
        private ResultViewModel data = new ResultViewModel();
        public HistoryChartPlotter(IDataModelChange host)
        {
            DataChange = host;
            DataChange.ChartType = ChartType.History;
        }

        private void Binding()
        {
            DataChange.NotifyDataModelChange(data);
        }

        public ResultViewModel Data
        {
            get { return data; }
            set
            {
                data = value;
                // Every assignment notifies the host, even when the same instance is assigned
                // again.
                Binding();
            }
        }
        /// <summary>
        /// 数据图形更新的接口
        /// </summary>
        public IDataModelChange DataChange { get; set; }
        /// <summary>
        /// 添加数据线
        /// </summary>
        /// <param name="curveRegion"></param>
        public void AddLineCurve(CurveParameter curveRegion)
        {
            CurveLegendItemViewModel curveItem = new CurveLegendItemViewModel();
            curveItem.CurveName = curveRegion.CurveName;
            curveItem.MinValue = curveRegion.MinValue;
            curveItem.Id = curveRegion.Id;
            curveItem.ChromaName = curveRegion.ChromaName;
            curveItem.ResultName = curveRegion.ResultName;
            curveItem.MaxValue = curveRegion.MaxValue;
            curveItem.Unit = curveRegion.YUnit;
            curveItem.LineStyle.Stroke = curveRegion.LinePen.Brush;
            curveItem.LineStyle.StrokeThickness = curveRegion.LinePen.Thickness;
            int dashStyle = 0;
            // Maps the pen's dash style to a code: Dash gives 1, Dot 2, DashDot 3 and DashDotDot
            // 4. Solid and any other style give 0.
            if (curveRegion.LinePen.DashStyle == DashStyles.Dash) dashStyle = 1; else if (curveRegion.LinePen.DashStyle == DashStyles.Dot) dashStyle = 2; else if (curveRegion.LinePen.DashStyle == DashStyles.DashDot) dashStyle = 3; else if (curveRegion.LinePen.DashStyle == DashStyles.DashDotDot) dashStyle = 4;
            curveItem.LineStyle.DashStyle = dashStyle;
            // The three X units are shared by the whole chart, so each added curve overwrites them
            // and the last curve's units win.
            data.ConfigViewModels.X0Unit = curveRegion.X0Unit;
            data.ConfigViewModels.X1Unit = curveRegion.X1Unit;
            data.ConfigViewModels.X2Unit = curveRegion.X2Unit;
            var item = new CurveDataViewModel() { CurveName = curveRegion.CurveName, Datas = curveRegion.Data };
            // Each curve adds one data entry and one legend entry. The two lists grow in step and
            // share the CurveName.
            data.DataViewModels.DataModels.Add(item);
            data.ConfigViewModels.ConfigModels.Add(curveItem);
            data.ConfigViewModels.IsChromaName = true;
            data.ConfigViewModels.IsResultName = true;
            data.ConfigViewModels.IsCurveName = true;
        }

        public void AddRunlog(string curveName, int xposition, string logtext)
        {
            data.DataViewModels.Runlogs.CurveName = curveName;
            // Runlogs carries a single CurveName, so a later call renames the curve for every
            // earlier text as well.
            data.DataViewModels.Runlogs.TextValues.Add(new ValueTextViewModel() { X0 = xposition, LogText = logtext, Yscale = 50 });
        }

        /// <summary>
        /// No range tracking is done for history data.
        /// </summary>
        public void UpdateRange(string curveName, SignalItem viewmodel)
        {
        }

        public void Save(string fileName)
        {
            if (Data == null) return;
            int projectid = IoC.Get<IProjectService>().CurrentProjectPath;
            string path = Path.Combine(FolderBLL.GetDescription(projectid), "Data");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            SerializeUnits.Serialize<ResultViewModel>(data, path + @"\" + fileName + ".xml");
        }



        public void ClearData()
        {
            // Only the host's drawn series are cleared. The model keeps its curves, so a later
            // Save still writes them.
            if (DataChange.Model.DataSource != null && DataChange.Model.DataSource.Count > 0)
            {
                foreach (var item in DataChange.Model.DataSource)
                    item.XYSource.Clear();
            }
        }
    }
}
