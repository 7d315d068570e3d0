// Stand-in for the DynamicDataDisplay chart library: mouse navigation state and the context-menu
// support types. Written from the callers in src; no zooming or panning is done here.
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.Navigation
{
    /// <summary>
    /// Carries the zooming and panning flags that the chart binds; it moves nothing itself.
    /// </summary>
    public class MouseNavigation : FrameworkElement
    {
        public static readonly DependencyProperty IsZoomingProperty = DependencyProperty.Register(
            "IsZooming", typeof(bool), typeof(MouseNavigation), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsPanningProperty = DependencyProperty.Register(
            "IsPanning", typeof(bool), typeof(MouseNavigation), new FrameworkPropertyMetadata(false));
    }

    /// <summary>
    /// An element that fills its context-menu items just before the menu opens.
    /// </summary>
    public interface IPlotterContextMenuSource
    {
        void BuildMenu();
    }

    /// <summary>
    /// Menu items an element offers to the plotter's context menu.
    /// </summary>
    public class ObjectCollection : Collection<object>
    {
    }

    /// <summary>
    /// Owner type of the context-menu attached property.
    /// </summary>
    public class DefaultContextMenu
    {
    }
}
