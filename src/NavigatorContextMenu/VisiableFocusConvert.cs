/*
 * WPF value converter that inverts visibility. Visible becomes Collapsed, and Collapsed or Hidden
 * becomes Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CDSystem.Chart.NavigatorContextMenu
{
    public class VisiableFocusConvert : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no value the element is hidden; ConvertBack returns Visible for null instead.
            if (value == null)
                return Visibility.Collapsed;
            else
            {
                // Unboxing throws InvalidCastException when the value is not a Visibility.
                var item = (Visibility)value;
                return item == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Visibility.Visible;
            else
            {
                var item = (Visibility)value;
                return item == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        #endregion
    }
}
