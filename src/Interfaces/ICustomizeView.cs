/*
 * Contract for a view that saves a chart configuration model it is given.
 */
using CDSystem.Chart.ViewModel;

namespace CDSystem.Chart.Interfaces
{
    public interface ICustomizeView
    {
        void Save(ChartConfigViewModel vmodel);
    }
}
