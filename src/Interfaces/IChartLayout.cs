/*
 * Contract exposing one read-write layout flag, IsChangeSaveLayout; nothing else.
 */
namespace CDSystem.Chart.Interfaces
{
    public interface IChartLayout
    {
        bool IsChangeSaveLayout { get; set; }
    }
}
