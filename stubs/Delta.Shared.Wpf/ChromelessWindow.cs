// Stand-in for the Delta shared WPF toolkit's ChromelessWindow: here a plain WPF Window.
using System.Windows;

namespace Delta.Windows.Shared
{
    /// <summary>
    /// The window base class of the chart's dialogs (Customize, Save As).
    /// </summary>
    public class ChromelessWindow : Window
    {
    }
}
