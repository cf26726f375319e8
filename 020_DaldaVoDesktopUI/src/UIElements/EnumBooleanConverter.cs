using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DaldaVo.DesktopUI.UIElements;

internal class EnumBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string? parameterString = parameter as string;
        // UnsetValue is returned for a non-string parameter or an undefined enum value. Enum.Parse
        // throws if the parameter names no member.
        if (parameterString == null) return DependencyProperty.UnsetValue;

        if (Enum.IsDefined(value.GetType(), value) == false) return DependencyProperty.UnsetValue;

        object parameterValue = Enum.Parse(value.GetType(), parameterString);

        return parameterValue.Equals(value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only a true value writes back the member the parameter names. Unchecking does nothing,
        // so the newly checked control sets the value.
        return (bool)value ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
    }
}
