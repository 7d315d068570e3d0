/*
 * Turns raw sensor readings into chart points and saves them, using two background threads started
 * by the constructor. DispatcherAndSave drains the per-signal bags in
 * GlobalSensorData.SignalDatasDic and converts each reading's timestamp into time, volume and CV
 * coordinates. It enqueues the unshifted item in GlobalSensorData.BlockingData and buffers a copy
 * shifted by the inject offset, which SaveLastData writes to the curve store and the backup file.
 * AppendProcess wakes about once a second, drains BlockingData, groups the items by Kind, widens
 * the axis ranges through UpdateRange and appends the points to the host's matching series on the
 * UI dispatcher. ClearInject sets the offsets that shift later items and records them in the
 * database.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using CDSystem.Core;
using CDSystem.Core.Services;
using CDSystem.Database.DbOperation;
using CDSystem.Driver.Core.Interface;
using CDSystem.Main.ViewManager.CommandViewModel;
using CDSystem.Parameter;
using CDSystem.Sensor;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;

namespace CDSystem.Chart.Implements
{
    /// <summary>
    /// 实时曲线计算类
    /// </summary>
    public class RealTimeChartPlotter : IChartPlotterData
    {
        /// <summary>
        /// 数据消费线程，将数据坐标计算完成，协助分发线程将其添加到绘制队列中
        /// </summary>
        private Thread _signalProcessAndSave2datThread;

        /// <summary>
        /// 绘制数据线程
        /// </summary>
        private Thread _append2RealtimeChartThread;
        public IGetData IGetData;
        /// <summary>
        /// Opened by the FileBackName setter and released by DisposeFileStream. SaveLastData writes
        /// lines only while _sw is non-null.
        /// </summary>
        private FileStream _fs ;
        private StreamWriter _sw ;
        /// <summary>
        /// Created once and handed to the host in the constructor. Data returns this same instance
        /// for the plotter's whole life.
        /// </summary>
        private ResultViewModel resultModel;
        /// <summary>
        /// 向绘制面板发出更新边界命令，只是更新，不是坐标的设置
        /// </summary>
        private bool _xChange = false;
        /// <summary>
        /// The coordinates of the reading most recently converted by the save thread. Only
        /// DispatcherAndSave writes these three fields.
        /// </summary>
        private double _xTime = 0;
        private double _xVolume = 0;
        private double _xCV = 0;
        /// <summary>
        /// While true, the save thread reads nothing and only sleeps 50 ms per pass, so readings
        /// pile up in the bags.
        /// </summary>
        public bool IsSaveEvent = false;
        private string _filebackname = string.Empty;
        private Stopwatch _stopWatch = new Stopwatch();
        /// <summary>
        /// Holds shifted items until the next flush. Every access locks on the list itself, because
        /// the save thread and callers of SaveLastData share it.
        /// </summary>
        private List<SignalItem> _saveBuffer = new List<SignalItem>();
        /// <summary>
        /// The X range last computed by UpdateRange, which AppendProcess passes to ChangeAxisRange.
        /// It starts at 0 to 3.
        /// </summary>
        private double _maxValue = 3;
        private double _minValue = 0;
        /// <summary>
        /// The inject offsets. They stay 0 until ClearInject sets them, and they apply only while
        /// IsInjectIndex is true.
        /// </summary>
        private float injectTime = 0;
        private float injectVolume = 0;
        private float injectCV = 0;

        public RealTimeChartPlotter(IDataModelChange host)
        {
            DataChange = host;
            DataChange.ChartType = ChartType.RealTime;//实时绘制曲线
            resultModel= new ResultViewModel();
            // The model is handed over before either thread starts, so the host already holds it
            // when the first points arrive.
            host.NotifyDataModelChange(resultModel);
            _signalProcessAndSave2datThread = new Thread(this.DispatcherAndSave);
            // Background threads do not keep the process alive. Both loops run forever and have no
            // stop signal.
            _signalProcessAndSave2datThread.IsBackground = true;
            _signalProcessAndSave2datThread.Start();

            _append2RealtimeChartThread = new Thread(this.AppendProcess);
            _append2RealtimeChartThread.IsBackground = true;
            _append2RealtimeChartThread.Start();
        }
      
        /// <summary>
        /// 绘制的队列的方法
        /// </summary>
        private void AppendProcess()
        {
            while (true)
            {
                Thread.Sleep(950);
                // Nothing is drained during zoom or pan, so BlockingData keeps growing. The whole
                // backlog is drawn in one pass once the interaction ends.
                if (DataChange.Model.IsZooming || DataChange.Model.IsPaning)
                {
                    continue;
                }
                if (DataChange.Dispatcher == null)
                {
                    continue;
                }
                //获取绘制界面的集合         
                var signalDatas = new List<SignalItem>();
                SignalItem data;
                // Takes everything queued at this moment. Items enqueued during the drain may be
                // taken in the same pass.
                while (GlobalSensorData.BlockingData.TryDequeue(out data))
                {
                    signalDatas.Add(data);
                }
                if (signalDatas.Count == 0)
                {
                    continue;
                }
                var signalGroups = from w in signalDatas group w by w.Kind;
                foreach (var item in signalGroups)
                {
                    ///当前该数据类型绘制的曲线
                    string curveName = ((SignalEnum)item.Key).ToString();
                    // Curves are found by the SignalEnum member name. Items of a kind with no
                    // matching curve are dropped.
                    var currentCurve = DataChange.Model.DataSource.Find(w => w.CurveName == curveName);
                    if (currentCurve == null)
                    {
                        continue;
                    }
                    foreach (var data2 in item)
                    {                       
                        // UpdateRange shifts its argument in place by the inject offset, so it
                        // gets a clone and data2 reaches the series unchanged.
                        var change = data2.Clone();
                        UpdateRange(curveName, change);
                        // Each append goes through the host's dispatcher. The range fields read
                        // below hold the values from the group's last item.
                        currentCurve.XYSource.AppendAsync(DataChange.Dispatcher, data2);
                    }
                     
                    //将需要重新设置边界的通知到绘制面板
                    
                    DataChange.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                       () =>
                       {
                           // Invoke blocks this thread until the UI has rescaled Y, applied the X
                           // range and redrawn. FitToView runs only when UpdateRange grew an X
                           // window.
                           DataChange.ScaleYAutoAxis(curveName);
                           DataChange.ChangeAxisRange(_maxValue ,_minValue);
                           currentCurve.XYSource.RaiseDataChanged();
                           ///绘制完成后的处理
                           if (_xChange)
                           {
                               DataChange.FitToView();
                               _xChange = false;
                           }
                       }));

                    // A short pause between groups gives the UI thread room between the blocking
                    // invokes.
                    Thread.Sleep(1);
                }
            }
        }

        /// <summary>
        /// 设置参比曲线的数据
        /// </summary>
        /// <param name="signalName"></param>
        public List<SignalItem > GetSignals(SignalEnum signalName)
        {
            // Runs the same conversion as DispatcherAndSave for one signal, and returns the
            // shifted copies to the caller. It returns null when the signal has no bag and an
            // empty list when the bag is empty.
            CurveBll curveBll = CurveBll.GetInstance();
            List<SignalItem> shiftedItems = new List<SignalItem>();
            if (!GlobalSensorData.SignalDatasDic.ContainsKey(signalName)) return null;
            // Reads at most the number of items present at the start. Items that arrive during the
            // loop are left for the next call; the loop ends early when the save thread took them.
            // The coordinates are locals, because the save thread computes its own at the same time.
            int count = GlobalSensorData.SignalDatasDic[signalName].Count;
            for (int i = 0; i < count; i++)
            {
                SignalData driverdata;
                if (!GlobalSensorData.SignalDatasDic[signalName].TryTake(out driverdata)) break;
                double xTime = PauseManager.Convert2MinuteX(driverdata.DateTime);
                double xVolume = SystemParam.GetVolumeByTime(xTime);
                // Example: xVolume 12, VolumeBeforeChange 2, ColumnVolume 5 and CvBeforeChange 1
                // give |12 − 2| / 5 + 1 = 3. A ColumnVolume of 0 makes this double division return
                // Infinity or NaN instead of throwing.
                double xCV = Math.Abs((xVolume - SystemParam.VolumeBeforeChange)) / SystemParam.BaseOnItem.ColumnVolume + SystemParam.CvBeforeChange;
                // The run totals only grow. A reading with an earlier timestamp never lowers them.
                if (SystemParam.TotalRunTime < xTime) SystemParam.TotalRunTime = xTime;
                if (SystemParam.TotalVolume < xVolume) SystemParam.TotalVolume = xVolume;
                SignalItem item = new SignalItem()
                {
                    Time = (float)xTime,
                    CV = (float)xCV,
                    Volume = (float)xVolume,
                    Kind = (int)signalName,
                };
                // These four kinds carry text. Every other kind must convert to float, and
                // Convert.ToSingle throws for a value it cannot convert.
                if (signalName == SignalEnum.ChannelNameA || signalName == SignalEnum.ChannelNameB || signalName == SignalEnum.ChannelNameO || signalName == SignalEnum.MethodName)
                {
                    item.SignalString = driverdata.Value.ToString();
                }
                else
                {
                    item.Signal = Convert.ToSingle(driverdata.Value);
                }
                SignalItem it = item.Clone();
                if (Data.ConfigViewModels.IsInjectIndex)
                {
                    it.Time -= InjectTime;
                    it.Volume -= InjectVolume;
                    it.CV -= InjectCV;
                    it.InjectIndex = 1;
                }
                // The unshifted item goes to the draw queue, while the caller receives the shifted
                // copy.
                GlobalSensorData.BlockingData.Enqueue(item);
                //直接输出到队列中去
                shiftedItems.Add(it);
            }
            return shiftedItems;
        }

        /// <summary>
        /// 文件备份命令（老仪器 主要用于调试模拟仪器，每次实验结果都保存，用于数据的分析）
        /// </summary>
        public string FileBackName
        {
            get { return this._filebackname; }
            set
            {
                _filebackname = value;
                // Example: the name "run1" gives Data\run1.dat under the current directory, while
                // an empty name gives Data\temp with no extension. The Data folder is not created
                // here.
                string pathtemp = Path.Combine(Environment.CurrentDirectory, "Data", string.IsNullOrEmpty(_filebackname) ? "temp" : _filebackname + ".dat");
                _fs = new FileStream(pathtemp, FileMode.Append, FileAccess.Write, FileShare.Write);
                // Closing the old writer also closes the stream it wraps. The new FileStream is
                // already stored in _fs, so it stays open.
                if (_sw != null) _sw.Close();
                _sw = new StreamWriter(_fs);
            }
        }
        /// <summary>
        /// 将文件进行释放
        /// </summary>
        public void DisposeFileStream()
        {
            // Needs a file opened through FileBackName first. With none open, _sw is null and this
            // throws.
            _sw.Dispose();
            _sw = null;
            _fs.Dispose();
            _fs = null;
        }
        /// <summary>
        /// 进行数据存储
        /// </summary>
        private void DispatcherAndSave()
        {
            _stopWatch.Start();
            while (true)
            {
                // Each signal costs at least a 50 ms sleep per pass, so a full pass over n signals
                // takes at least n × 50 ms.
                foreach (var item in GlobalSensorData.SignalDatasDic)
                {
                    if (IsSaveEvent)
                    {
                        Thread.Sleep(50);
                        break;
                    }
                    Thread.Sleep(50);
                    // The count is read once, so items that arrive during the loop wait for the
                    // next pass.
                    int count = item.Value.Count;
                    List<SignalItem> temp = new List<SignalItem>();
                    for (int i = 0; i < count; i++)
                    {
                        //进行数据来源
                        SignalData driverdata;
                        if (!item.Value.TryTake(out driverdata)) break;
                        _xTime = PauseManager.Convert2MinuteX(driverdata.DateTime);
                        _xVolume = SystemParam.GetVolumeByTime(_xTime);
                        _xCV = Math.Abs((_xVolume - SystemParam.VolumeBeforeChange)) / SystemParam.BaseOnItem.ColumnVolume + SystemParam.CvBeforeChange;
                        if (SystemParam.TotalRunTime < _xTime) SystemParam.TotalRunTime = _xTime;
                        if (SystemParam.TotalVolume < _xVolume) SystemParam.TotalVolume = _xVolume;
                        SignalItem signalItem = new SignalItem()
                        {
                            Time = (float)_xTime,
                            CV = (float)_xCV,
                            Volume = (float)_xVolume,
                            Kind = (int)item.Key,
                        };
                        if (item.Key == SignalEnum.ChannelNameA || item.Key == SignalEnum.ChannelNameB || item.Key == SignalEnum.ChannelNameO || item.Key == SignalEnum.MethodName)
                        {
                            signalItem.SignalString = driverdata.Value.ToString();
                        }
                        else
                        {
                            signalItem.Signal = Convert.ToSingle(driverdata.Value);
                        }
                        // The shifted copy goes to the save buffer and the unshifted one to the
                        // draw queue, which shifts its own clone in UpdateRange.
                        SignalItem shiftedItem = signalItem.Clone();
                        if (Data.ConfigViewModels.IsInjectIndex)
                        {
                            shiftedItem.Time -= InjectTime;
                            shiftedItem.Volume -= InjectVolume;
                            shiftedItem.CV -= InjectCV;
                            shiftedItem.InjectIndex = 1;
                        }
                        temp.Add(shiftedItem);
                        GlobalSensorData.BlockingData.Enqueue(signalItem);
                        // Sleeping at least 1 ms per item limits how fast a large backlog drains.
                        Thread.Sleep(1);
                    }
                    lock (_saveBuffer) _saveBuffer.AddRange(temp);
                    // The elapsed time is checked after each signal, so a flush happens at most
                    // once per five seconds. The last items wait until the next check.
                    if (_stopWatch.ElapsedMilliseconds > 5000)
                    {
                        _stopWatch.Restart();
                        SaveLastData();//保存队列，数据库
                    }
                }
            }
        }
        /// <summary>
        /// 将缓存数据存入数据库
        /// </summary>
        public void SaveLastData()
        {
            // The buffer is locked, because the save thread adds to it while a host may call this.
            lock (_saveBuffer)
            {
                if (_saveBuffer.Count == 0) return;
                // Called before the try, so only the file writes are caught and logged. An
                // exception from CurveAppend leaves this method with the buffer still filled.
                CurveBll.GetInstance().CurveAppend(_saveBuffer);
                try
                {
                    if (_sw != null)
                    {
                        foreach (var it in _saveBuffer)
                        {
                            // One comma-joined line per item: the item's text followed by the
                            // three current inject offsets.
                            string line = String.Join(",", it.ToString(), injectTime.ToString(), InjectVolume.ToString(), InjectCV.ToString());
                            _sw.WriteLine(line);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
                // Cleared even when a file write failed, so those items are not written to the
                // file again.
                _saveBuffer.Clear();
            }
        }

        /// <summary>
        /// 清空数据缓存
        /// </summary>
        public void ClearSaveList()
        {
            // Drops the buffered items without writing them anywhere.
            lock (_saveBuffer) _saveBuffer.Clear();
        }

        /// <summary>
        /// 注射清零
        /// </summary>       
        public void ClearInject(Guid id, double time, double volume, double cv)
        {
            // Items shifted before this call keep the old offset. Only items converted after it
            // use the new values.
            InjectCV = (float)cv;
            InjectTime = (float)time;
            InjectVolume = (float)volume;
            Data.ConfigViewModels.IsInjectIndex = true;
            Data.ConfigViewModels.Offset = new SignalItem { Time = (float)time, Volume = (float)volume, CV = (float)cv };
            // Moves the X minima down by the offset, so the range already seen lines up with the
            // new zero. Example: an X0MinValue of 0 with time 4 becomes −4.
            DataChange.MaxMinValue.X0MinValue -= time;
            DataChange.MaxMinValue.X1MinValue -= volume;
            DataChange.MaxMinValue.X2MinValue -= cv;
            // The database writes run on the thread pool, with id passed as the task state. They
            // read the offset properties at the moment they run.
            Task.Factory.StartNew((a) => {
                CurveInjectDatabase((Guid)a);
            }, id);       
        }

        public void CurveInjectDatabase(Guid id) {
            // Records the offsets in the run log for id first, then applies them to the curve
            // store.
            RunLogBll.RunLogInject(id, InjectTime, InjectVolume, InjectCV);
            CurveBll.GetInstance().CurveInject(InjectTime, InjectVolume, InjectCV);
        }

        public void CurveInjectMarjDatabase()
        {
            // Passes the current offsets to the curve store's mark call, without a run-log entry.
            CurveBll.GetInstance().CurveInjectMark(InjectTime, InjectVolume, InjectCV);
        }
        /// <summary>
        /// 当前图形的数据模型
        /// </summary>
        public ResultViewModel Data { get { return resultModel; } }

        /// <summary>
        /// 数据图形更新的接口
        /// </summary>
        public IDataModelChange DataChange { get; set; }

        /// <summary>
        /// 进样清空时间
        /// </summary>
        public float InjectTime
        {
            get { return this.injectTime; }
            set { this.injectTime = value; }
        }

        public float InjectVolume
        {
            get { return this.injectVolume; }
            set { this.injectVolume = value; }
        }

        public float InjectCV
        {
            get { return this.injectCV; }
            set { this.injectCV = value; }
        }

        #region 添加数据

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            DataChange.Reset();
            // The offsets keep their values but stop shifting new items until ClearInject turns
            // shifting on again.
            Data.ConfigViewModels.IsInjectIndex = false;
        }
        /// <summary>
        /// 应用默认曲线配置
        /// </summary>
        /// <param name="defaultModel"></param>
        public void AddLineCurveDefaultConfig(ChartConfigViewModel defaultModel)
        {
            DataChange.RefreshConfig(defaultModel);
        }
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
            Data.ConfigViewModels.X0Unit = curveRegion.X0Unit;
            Data.ConfigViewModels.X1Unit = curveRegion.X1Unit;
            Data.ConfigViewModels.X2Unit = curveRegion.X2Unit;
            curveItem.LineStyle.Stroke = curveRegion.LinePen.Brush;
            curveItem.LineStyle.StrokeThickness = curveRegion.LinePen.Thickness;
            int dashStyle = 0;
            if (curveRegion.LinePen.DashStyle == DashStyles.Dash)
                dashStyle = 1;
            else if (curveRegion.LinePen.DashStyle == DashStyles.Dot)
                dashStyle = 2;
            else if (curveRegion.LinePen.DashStyle == DashStyles.DashDot)
                dashStyle = 3;
            else if (curveRegion.LinePen.DashStyle == DashStyles.DashDotDot)
                dashStyle = 4;
            curveItem.LineStyle.DashStyle = dashStyle;
            // The curve name must match a SignalEnum member exactly, or Enum.Parse throws. The X
            // units set above stay changed, and no curve is added.
            curveItem.Kind = (SignalEnum)Enum.Parse(typeof(SignalEnum), curveRegion.CurveName);
            var item = new CurveDataViewModel() { CurveName = curveRegion.CurveName, Datas = curveRegion.Data };
            this.resultModel.DataViewModels.DataModels.Add(item);
            Data.ConfigViewModels.ConfigModels.Add(curveItem);
            Data.ConfigViewModels.IsChromaName = true;
            Data.ConfigViewModels.IsResultName = true;
            Data.ConfigViewModels.IsCurveName = true;
        }



        public void AddRunlog(string curveName, int xposition, string logtext)
        {
            // As in the history plotter: placed at a fixed Y scale of 50, and the chart draws it.
            Data.DataViewModels.Runlogs.CurveName = curveName;
            Data.DataViewModels.Runlogs.TextValues.Add(new ValueTextViewModel() { X0 = xposition, LogText = logtext, Yscale = 50 });
        }



        public void Save(string fileName)
        {
            // Written where and as the history plotter writes it (fileName.xml in the current
            // project's Data folder), so Open reads it back.
            string path = Path.Combine(FolderBLL.GetDescription(IoC.Get<IProjectService>().CurrentProjectPath), "Data");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            // No null check is needed, because Data always returns the model created in the
            // constructor.
            SerializeUnits.Serialize<ResultViewModel>(Data, path + @"\" + fileName + ".xml");
        }

        public ResultViewModel Open(string fileName)
        {
            // fileName goes straight to the deserializer, so it must be the full path, not the
            // bare name that Save takes.
            return SerializeUnits.DeSerialize<ResultViewModel>(fileName);
        }

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 此方法，不统一加锁的，因为速度优先
        /// </summary>
        /// <param name="curveName"></param>
        /// <param name="sItem"></param>
        public void UpdateRange(string curveName, SignalItem sItem)
        {
            // Does nothing until the host has at least one series.
            if (DataChange.Model.DataSource == null || DataChange.Model.DataSource.Count == 0) return;
            // The curve is looked up in DataChange.Items, not in Model.DataSource, which is the
            // collection checked above.
            var curve = DataChange.Items.Find(w => w.CurveName == curveName);
            if (curve != null)
            {
                // Shifts the caller's item in place, so AppendProcess passes a clone.
                if (Data.ConfigViewModels.IsInjectIndex)
                {
                    sItem.Time -= InjectTime;
                    sItem.Volume -= InjectVolume;
                    sItem.CV -= InjectCV;
                    sItem.InjectIndex = 1;
                }
                // IsChange marks that the curve's Y bounds widened, for whatever reads them.
                if (sItem.Signal > curve.MaxValue)
                {
                    curve.MaxValue = sItem.Signal;
                    curve.IsChange = true;
                }
                if (sItem.Signal < curve.MinValue)
                {
                    curve.MinValue = sItem.Signal;
                    curve.IsChange = true;
                }
                // Each X axis only widens: the minima only go down and the maxima only go up.
                if (DataChange.MaxMinValue.X0MinValue > sItem.Time)
                {
                    DataChange.MaxMinValue.X0MinValue = sItem.Time;
                }
                if (DataChange.MaxMinValue.X1MinValue > sItem.Volume)
                {
                    DataChange.MaxMinValue.X1MinValue = sItem.Volume;
                }
                if (DataChange.MaxMinValue.X2MinValue > sItem.CV)
                {
                    DataChange.MaxMinValue.X2MinValue = sItem.CV;
                }
                if (DataChange.MaxMinValue.X0MaxValue < sItem.Time)
                {
                    DataChange.MaxMinValue.X0MaxValue = sItem.Time;
                }
                if (DataChange.MaxMinValue.X1MaxValue < sItem.Volume)
                {
                    DataChange.MaxMinValue.X1MaxValue = sItem.Volume;
                }
                if (DataChange.MaxMinValue.X2MaxValue < sItem.CV)
                {
                    DataChange.MaxMinValue.X2MaxValue = sItem.CV;
                }
                // Only the axis the chart is based on moves the window. When a point passes 80% of
                // it, the window grows by 1.6. Example: Increate 10 and time 8.5 > 8 gives 16 and
                // sets _xChange; the next growth comes after 12.8. Any other BaseOnUnit leaves the
                // range fields unchanged.
                switch (Data.ConfigViewModels.BaseOnUnit)
                {
                    case AxialXTypeEnum.BaseOnTime:
                        if (sItem.Time > DataChange.Increate * 0.8)
                        {
                            DataChange.Increate = 1.6f * DataChange.Increate;
                            _xChange = true;
                        }
                        _maxValue = DataChange.Increate;
                        _minValue = DataChange.MaxMinValue.X0MinValue;
                        break;
                    case AxialXTypeEnum.BaseOnVolume:
                        if (sItem.Volume > DataChange.Mincreate * 0.8)
                        {
                            DataChange.Mincreate = 1.6f * DataChange.Mincreate;
                            _xChange = true;
                        }
                        _maxValue = DataChange.Mincreate;
                        _minValue = DataChange.MaxMinValue.X1MinValue;
                        break;
                    case AxialXTypeEnum.BaseOnCV:
                        if (sItem.CV > DataChange.Cvincreate * 0.8)
                        {
                            DataChange.Cvincreate = 1.6f * DataChange.Cvincreate;
                            _xChange = true;
                        }
                        _maxValue = DataChange.Cvincreate;
                        _minValue = DataChange.MaxMinValue.X2MinValue;
                        break;
                }

            }
        }

        public void AddMarkLine(string signalName, SignalItem item)
        {
        }
        /// <summary>
        /// 清除数据并复位绘制面板
        /// </summary>
        public void ClearData()
        {
            if (DataChange.Model.DataSource != null && DataChange.Model.DataSource.Count > 0)
            {
                foreach (var item in DataChange.Model.DataSource)
                {
                    // Only series that hold points are cleared. Reset then clears the host and
                    // turns off inject shifting.
                    if (item.XYSource != null && item.XYSource.Collection != null && item.XYSource.Collection.Count > 0)
                    {
                        item.XYSource.Clear();
                    }
                }
            }
            Reset();
            Data.DataViewModels.Texts.Clear();
        }

        #endregion
    }
}
