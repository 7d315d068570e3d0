/*
 * Builds a new curve legend model with the given names and kind, a composed legend text and a new
 * line style whose stroke comes from ColorHelper.RandomBrush.
 */
using Microsoft.Research.DynamicDataDisplay;
using CDSystem.Parameter;

namespace CDSystem.Chart.ViewModel
{
    public class DefaultLegendItems
    {
        /// <summary>
        /// 默认模型
        /// </summary>
        public static CurveLegendItemViewModel GetDefaultModel(string curveName,
            string resultName, string chromName,SignalEnum kind)
        {
            var curveModel = new CurveLegendItemViewModel();
            curveModel.CurveName = curveName;
            curveModel.ResultName = resultName;
            curveModel.ChromaName = chromName;
            curveModel.Kind = kind;
            // For curveName "UV", chromName "C1" and resultName "R1", the text is "UV_C1_R1".
            curveModel.LegendText = curveName + "_" + chromName + "_" + resultName;            
            curveModel.LineStyle = new LineStyleViewModel
            {
                Stroke = ColorHelper.RandomBrush
            };
            return curveModel;
        }
        
    }
}
