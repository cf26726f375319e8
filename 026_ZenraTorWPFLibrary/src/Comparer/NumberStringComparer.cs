using System;
using System.Collections;

namespace ZenraTor.WPF.Library.Comparer;

// Comparer implementation for sorting
public class NumberStringComparer : IComparer
{
    private readonly string _property;
    private readonly System.ComponentModel.ListSortDirection _direction;

    // Constructor to initialize the property and sort direction for comparison
    public NumberStringComparer(string property, System.ComponentModel.ListSortDirection direction)
    {
        _property = property;
        _direction = direction;
    }

    // Compare method to compare values of the specified property
    public int Compare(object x, object y)
    {
        if (string.IsNullOrEmpty(_property)) {
            return 0; // No property to compare, so return equal
        }

        var xValue = GetPropertyValue(x, _property)?.ToString();
        var yValue = GetPropertyValue(y, _property)?.ToString();

        // Try parsing both values to numbers and compare them
        bool isXNumeric = double.TryParse(xValue, out var xNumber);
        bool isYNumeric = double.TryParse(yValue, out var yNumber);

        int result;
        // Mixing numeric and text values falls back to string order, e.g. "10" sorts before "9a"
        // but 9 before 10.
        if (isXNumeric && isYNumeric) {
            result = xNumber.CompareTo(yNumber);
        }
        else {
            // If values are not numeric, compare them as strings
            result = string.Compare(xValue, yValue);
        }

        // Adjust for sort direction (Descending or Ascending)
        return _direction == System.ComponentModel.ListSortDirection.Descending ? -result : result;
    }

    // Helper method to get the value of a property using reflection
    private object GetPropertyValue(object obj, string propertyPath)
    {
        if (obj == null || string.IsNullOrEmpty(propertyPath)) {
            return null;
        }

        // Use reflection to access the property
        var properties = propertyPath.Split('.');
        foreach (var prop in properties)
        {
            if (obj == null) {
                return null;
            }

            var propertyInfo = obj.GetType().GetProperty(prop);
            if (propertyInfo == null) {
                return null;
            }

            obj = propertyInfo.GetValue(obj);
        }

        return obj;
    }
}
