/*
 * Defines two chart modes whose values are fixed at 0 and 1, so int casts stay stable if the
 * members are reordered.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Parameter;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay;
using System.Windows.Threading;
using CDSystem.Chart.Model;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using CDSystem.Core;

namespace CDSystem.Chart.ViewModel
{
    /// <summary>
    /// default(ChartType) is RealTime because it holds 0.
    /// </summary>
    public enum ChartType
    {
        RealTime = 0,
        History = 1,
    }
}
