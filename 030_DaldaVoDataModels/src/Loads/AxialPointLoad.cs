/*
 * Describes an axial point load with a location, a load value, two eccentricities and a free-text
 * comment. All numeric fields are nullable.
 */
namespace DaldaVo.DataModels.Loads
{
    public class AxialPointLoad
    {
        public double? Location { get; set; }

        public double? Load { get; set; }

        public double? EccentricityY { get; set; }

        public double? EccentricityZ { get; set; }

        public string Comment { get; set; }
    }
}
