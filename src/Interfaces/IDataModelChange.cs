/*
 * Declares the members a chart view exposes to code that holds only this interface. They fall into
 * three groups: calls that take view models (results, config, peak and curve data), paired cursor
 * setters and getters, and read-only access to the Dispatcher, the DynamicDataDisplay
 * ChartPlotter, the DataSourceModel and the CurveInjectorItem list.
 */
using System.Collections.Generic;
using CDSystem.Parameter;
using System.Windows.Threading;
using CDSystem.Chart.ViewModel;
using Microsoft.Research.DynamicDataDisplay;
using System.Xml.Serialization;
using CDSystem.Chart.Model;

namespace CDSystem.Chart.Interfaces
{
    public interface IDataModelChange
    {
        void ExchangeXaxisValue();

        void ClearColor();

        void DrawingFillRegion(string curveName, PeakDataViewModel pdata);

        void AddXAxisRestriction();

        void Reset();

        void DrawingEclipseDotLine();

        bool NotifyDataModelChange(ResultViewModel rmodel);

        AxialXTypeEnum DargType
        {
            get;
            set;
        }

        void MarkChange();

        void ChangeXaxisUnitForLog();

        void RefreshConfig(ChartConfigViewModel nconfig);

        /// <summary>
        /// Because content defaults to null, callers may pass only the flag.
        /// </summary>
        void SetCursors(bool flag,string content=null);

        bool GetCursorState();

        bool GetShowState();

        void ShowMaxinumView(bool flag);

        void ShowOnlyCurrent(bool flag);

        bool GetCursorCorText();

        void SetCursorCoordinate(bool flag);

        ChartType ChartType { get; set; }

        void UpdateMaxMin(CurveDataViewModel dm);

        DataSourceModel Model { get; }

        void FitToView();

        float Increate
        {
            get;
            set;
        }
        float Mincreate
        {
            get;
            set;
        }
        float Cvincreate
        {
            get;
            set;
        }

        /// <summary>
        /// ChartPlotter is a WPF control, so a caller on another thread has to go through this
        /// Dispatcher to touch Plotter.
        /// </summary>
        Dispatcher Dispatcher
        {
            get;
        }

        ChartPlotter Plotter
        {
            get;
        }

        /// <summary>
        /// Items has only a getter, so callers can't replace the list, but nothing here stops them
        /// from changing its contents.
        /// </summary>
        List<CurveInjectorItem> Items
        {
            get;
        }

        /// <summary>
        /// There are two overloads: one picks the curve by name, the other by a CurveInjectorItem
        /// such as one taken from Items.
        /// </summary>
        void ScaleYAutoAxis(string curveName);
        void ScaleYAutoAxis(CurveInjectorItem parent);

        XAxisMinMax MaxMinValue { get; set; }

        /// <summary>
        /// Max comes before min, and both are double, so swapping them at a call site still
        /// compiles.
        /// </summary>
        void ChangeAxisRange(double maxvalue, double minvalue);
    }
}
