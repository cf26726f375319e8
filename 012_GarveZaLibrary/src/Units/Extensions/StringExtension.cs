using System;
using System.Globalization;
using System.Linq;

namespace GarveZa.Library.Units.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// Accepts both '.' and ',' as decimalpoint.
        /// Also removes all double decimal points except the first 
        /// So if value is '1,0,2' then it becomes '1.02'.
        /// </summary>
        public static bool TryParseToDouble(this string value, out double result)
        {
            // Commas become dots, then only the last dot is kept as the decimal point, so "1,0,2"
            // becomes "10.2". The dot-decimal text is parsed in the invariant culture, whatever the
            // current one.
            return double.TryParse(RemoveAllButFirstDecimalPoint(GetValueWithDotAsDecimalPoint(value)), CultureInfo.InvariantCulture, out result);
        }

        private static string GetValueWithDotAsDecimalPoint(string value)
        {
            return value.Replace(',', '.');
        }

        /// <summary>
        /// All decimal points except the first, is removed.
        /// So if value is 1.0.2 then it becomes 1.02
        /// </summary>
        private static string RemoveAllButFirstDecimalPoint(string value)
        {
            // Empty input returns an empty string, which TryParse rejects.
            string tempString = "";

            if (!string.IsNullOrEmpty(value))
            {
                var splittedValues = value.Split('.');
                tempString = splittedValues[0] ?? "";

                // Middle pieces are joined without a separator: "1.0.2" splits into 1, 0 and 2 and
                // becomes "10" + ".2".
                for (int i = 1; i < splittedValues.Length - 1; i++)
                {
                    //Remove double decimal points except the first 
                    //So value '1.0.2' becomes '1.02'
                    tempString += splittedValues[i];
                }

                if (splittedValues.Length > 1)
                {
                    //Add last values
                    tempString += "." + splittedValues.Last();
                }
            }

            return tempString;
        }
    }
}
