/*
 * Holds stringer options with defaults: XOpening on, YOpening off, distances 1 and 5. It also
 * holds user X and Y positions, which the Get methods filter against a Wall.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class StringerSettings
    {
        public bool XOpening { get; init; } = true;
        public bool YOpening { get; init; }
        public double XDistance { get; init; } = 1;
        public double YDistance { get; init; } = 5;
        public List<double> UserXValues { get; init; } = new List<double>();
        public List<double> UserYValues { get; init; } = new List<double>();

        /// <summary>
        /// Returns a new list of the user X values that the wall's IsValidXValue accepts, with
        /// order kept.
        /// </summary>
        internal List<double> GetValidUserXValues(Wall wall)
        {
            return UserXValues.Where(item => wall.IsValidXValue(item)).ToList();
        }
        internal List<double> GetValidUserYValues(Wall wall)
        {
            return UserYValues.Where(item => wall.IsValidYValue(item)).ToList();
        }
    }
}
