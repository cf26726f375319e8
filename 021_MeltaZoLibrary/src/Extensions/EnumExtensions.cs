/*
 * Reads display labels from enum members by reflection. Each method finds the field named by the
 * value's ToString and returns the first matching attribute's text, or the member name when there
 * is none.
 */
using System.ComponentModel;
using System.Linq;

namespace MeltaZo.Library.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Example: SiteLocation.FinlandIcelandNorwaySweden gives "Finland, Iceland, Norway,
        /// Sweden", while ConsequencesClass.CC2 has no attribute and gives "CC2". A value with no
        /// named member has no field, so the call throws.
        /// </summary>
        public static string DescriptionString(this System.Enum enumObj)
        {
            var descriptions = enumObj.GetType()
                .GetField(enumObj.ToString())!
                .GetCustomAttributes(false)
                .Where(item => item is DescriptionAttribute)
                .Cast<DescriptionAttribute>();

            if (!descriptions.Any())
            {
                return enumObj.ToString();
            }
            return descriptions.First().Description;
        }

        public static string ShortDescriptionString(this System.Enum enumObj)
        {
            var shortDescriptions = enumObj.GetType()
                .GetField(enumObj.ToString())!
                .GetCustomAttributes(false)
                .Where(item => item is MeltaZo.Library.Enums.ShortDescriptionAttribute)
                .Cast<MeltaZo.Library.Enums.ShortDescriptionAttribute>();

            if (!shortDescriptions.Any())
            {
                return enumObj.ToString();
            }
            return shortDescriptions.First().Text;
        }
    }
}
