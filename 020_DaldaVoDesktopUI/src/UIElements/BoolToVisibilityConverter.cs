/*
 * Maps a bool to Visible when true and Collapsed otherwise, and maps Visible back to true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DaldaVo.DesktopUI.UIElements;

public class BoolToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        bool invertedVisability = false;

        // Any non-bool value, null included, leaves the flag false and so yields Collapsed; Hidden
        // and Collapsed convert back to false.
        if (value is bool boolValue)
        {
            invertedVisability = boolValue;
        }

        return invertedVisability ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is Visibility visibility && visibility == Visibility.Visible;
    }
}
