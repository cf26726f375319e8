/*
 * Holds stringer layout options with their defaults and filters user-entered stringer positions to
 * those inside a given wall.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
{
    internal class StringerSettings
    {
        public bool YOpening { get; init; }

        public List<double> UserXValues { get; init; } = new();
        public List<double> UserYValues { get; init; } = new();
        public bool XOpening { get; init; } = true;
        public double XDistance { get; init; } = 1;
        public double YDistance { get; init; } = 5;

        /// <summary>
        /// Positions outside 0 to Width, or 0 to Height for the y list, are left out of the
        /// returned list but stay in UserXValues and UserYValues.
        /// </summary>
        public List<double> GetValidUserXValues(CyveVikWallDataModel wall)
        {
            return UserXValues.Where(item => wall.IsValidXValue(item)).ToList();
        }

        public List<double> GetValidUserYValues(CyveVikWallDataModel wall)
        {
            return UserYValues.Where(item => wall.IsValidYValue(item)).ToList();
        }
    }
}
