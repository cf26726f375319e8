/*
 * Turns enum values into display text for WPF bindings. It prefers a DescriptionAttribute on the
 * member and otherwise uses the member name.
 */
using System.ComponentModel;
using System.Windows.Data;

namespace MeltaZo.DesktopUI.Library.UIAddons.Converters {
    public class EnumDisplayNameConverter : IValueConverter {
        private string GetEnumDescription(Enum enumObj) {
            if (enumObj == null) {
                return "";
            }

            // A value that matches no single named member, such as combined flags, has no field,
            // so the empty array falls back to the plain name.
            var value = enumObj?.GetType().GetField(enumObj.ToString())?.GetCustomAttributes(false) ?? [];

            if (value.Length == 0) {
                return enumObj.ToString();
            }

            // Only the first attribute is checked; if it is not a DescriptionAttribute, the result
            // is an empty string.
            var descriptionAttribute = value[0] as DescriptionAttribute;

            return descriptionAttribute?.Description ?? "";
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value is Enum) {
                return GetEnumDescription((Enum)value);
            }

            if (value == null || value.Equals("")) {
                return "";
            }

            // Any other non-empty value, such as a plain string, throws here.
            throw new NotImplementedException($"Unknown Enumeration: \"{value}\"");
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return string.Empty;
        }
    }
}
