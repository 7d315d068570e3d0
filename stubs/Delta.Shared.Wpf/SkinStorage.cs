// Stand-in for the Delta shared WPF toolkit's SkinStorage: it only records the style name asked for.
using System.Windows;

namespace Delta.Windows.Shared
{
    /// <summary>
    /// Records the visual style name a window is given; it changes nothing else.
    /// </summary>
    public static class SkinStorage
    {
        /// <summary>The style name last set on an element.</summary>
        public static readonly DependencyProperty VisualStyleProperty =
            DependencyProperty.RegisterAttached("VisualStyle", typeof(string), typeof(SkinStorage));

        /// <summary>Records <paramref name="styleName"/> on <paramref name="element"/>.</summary>
        public static void SetVisualStyle(DependencyObject element, string styleName)
        {
            element.SetValue(VisualStyleProperty, styleName);
        }
    }
}
