/*
 * Serializable record of one run: run type, method id, signal items and chart configuration. It
 * contains no logic.
 */
using CDSystem.Chart.ViewModel;
using CDSystem.Parameter;
using System.Collections.Generic;

namespace CDSystem.Chart.Model
{
    /// <summary>
    /// 持久化结果
    /// </summary>
    [System.Serializable]
    public class RestoreResult
    {
       
        public RunTypeName RunType { get; set; }
        public int MethodId { get; set; }
        /// <summary>
        /// Stays null until assigned, because no constructor creates the list.
        /// </summary>
        public List<SignalItem > Data { get; set; }

        public ChartConfigViewModel Config { get; set; }
    }
}
