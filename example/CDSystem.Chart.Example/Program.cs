/*
 * Opens a WPF window with two charts over one example run. The upper chart plots UV and pH live as
 * the DetectorSimulator produces them. The lower chart plots a finished UV and conductivity result
 * whose points are computed here. The services, the database path, the run start, the flow rate
 * and the column volume are all set before any chart is built. Closing the window stores the live
 * samples and closes the backup file.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CDSystem.Chart.Implements;
using CDSystem.Chart.Interfaces;
using CDSystem.Core;
using CDSystem.Core.Services;
using CDSystem.Database.DbOperation;
using CDSystem.Driver.Detector;
using CDSystem.Parameter;
using CDSystem.Sensor;

namespace CDSystem.Chart.Example
{
    /// <summary>
    /// The host's part: services, database, run parameters, then a realtime chart fed by the detector
    /// stand-in and a history chart built from computed points.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            IoC.Register<IResourceService>(new ResourceService());
            IoC.Register<IProjectService>(new ProjectService());
            DbHelper.ConnectionString = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CDSystem.db");
            PauseManager.RunStartTime = DateTime.Now;
            // The computed history points follow these values: at flow 1.0, Volume equals Time,
            // and with column volume 4.0, CV is Time / 4.
            SystemParam.FlowRate = 1.0;
            SystemParam.BaseOnItem.ColumnVolume = 4.0;
            Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "Data"));

            var app = new Application();
            var realtimeView = new WpfD3ChartView();
            var historyView = new WpfD3ChartView();

            var realtime = new RealTimeChartPlotter(realtimeView);
            realtime.FileBackName = "example";
            realtime.AddLineCurve(Curve(SignalEnum.UV, "mAU", Brushes.Blue));
            realtime.AddLineCurve(Curve(SignalEnum.pH1, "pH", Brushes.Green));
            new DetectorSimulator(new[] { SignalEnum.UV, SignalEnum.pH1 }).Start();

            var history = new HistoryChartPlotter(historyView);
            var uv = Curve(SignalEnum.UV, "mAU", Brushes.Blue);
            var conductivity = Curve(SignalEnum.CO2, "mS/cm", Brushes.Brown);
            // 601 points, i from 0 to 600, at time i / 20, which covers 0 to 30 minutes in 0.05
            // minute steps. UV is a peak of height 100 at 12 minutes (e^0 = 1) that falls to about
            // 36.8 at 11 and 13 minutes. Conductivity rises in a straight line from 0 to 60 at 30
            // minutes.
            for (int i = 0; i <= 600; i++)
            {
                float time = i / 20f;
                uv.Data.Add(new SignalItem { Time = time, Volume = time, CV = time / 4, Signal = (float)(100 * Math.Exp(-Math.Pow(time - 12, 2))), Kind = (int)SignalEnum.UV });
                conductivity.Data.Add(new SignalItem { Time = time, Volume = time, CV = time / 4, Signal = time * 2, Kind = (int)SignalEnum.CO2 });
            }
            history.AddLineCurve(uv);
            history.AddLineCurve(conductivity);
            history.AddRunlog(uv.CurveName, 5, "Inject: sample loop");
            // The result is complete: handing it to the chart draws it with X and Y ranges taken from its data.
            history.Data = history.Data;
            history.Save("example");

            var grid = new Grid();
            // Two rows of equal height. The realtime view stays in row 0 by default and the
            // history view goes into row 1.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(historyView, 1);
            grid.Children.Add(realtimeView);
            grid.Children.Add(historyView);
            var window = new Window { Title = "CDSystem.Chart example", Width = 1000, Height = 800, Content = grid };
            // The run ends as a host ends it: the buffered samples are stored, then the backup file is closed.
            window.Closed += (s, e) => { realtime.SaveLastData(); realtime.DisposeFileStream(); };
            app.Run(window);
        }

        /// <summary>
        /// Builds a curve named after its signal, with one X unit for each of a sample's Time,
        /// Volume and CV values and a one-pixel line in the given brush.
        /// </summary>
        private static CurveParameter Curve(SignalEnum signal, string unit, Brush brush)
        {
            return new CurveParameter
            {
                SignalType = signal,
                CurveName = signal.ToString(),
                YUnit = unit,
                X0Unit = "min",
                X1Unit = "mL",
                X2Unit = "CV",
                LinePen = new Pen(brush, 1)
            };
        }
    }
}
