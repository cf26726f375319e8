using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenraTor.WPF.Library.Converters;

/// <summary>
/// Shows PlaceHolderText when the bound value is null or converts to an empty string.
/// </summary>
public class PlaceholderConverter : IValueConverter
{
    // Property to set the placeholder text
    public string PlaceHolderText { get; set; }

    public PlaceholderConverter(string placeHolderText) {
        PlaceHolderText = placeHolderText;
    }

    // Convert method to return the placeholder text if the input is empty
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || string.IsNullOrEmpty(value.ToString())) {
            return PlaceHolderText ?? string.Empty; // Return placeholder if value is null or empty
        }

        return value; // Otherwise, return the actual value
    }

    // ConvertBack method is not needed in this case
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }
}
