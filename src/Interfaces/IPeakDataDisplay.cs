/*
 * Declares one method that takes peak-calculation and chart-config view models plus a summary
 * flag.
 */
namespace CDSystem.Chart.Interfaces
{
   public interface IPeakDataDisplay
    {
       void UpdateColumnDisplay(CDSystem.Chart.ViewModel.PeakCaculateViewModel _model, CDSystem.Chart.ViewModel.ChartConfigViewModel configModel, bool isShowSummary);
    }
}
