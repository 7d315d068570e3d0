// Stand-in for the Delta tools WPF toolkit's TabControlExt: here a plain WPF TabControl.
using System.Windows.Controls;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The tab control of the Customize dialog.
    /// </summary>
    public class TabControlExt : TabControl
    {
    }
}
