/*
 * Describes a point load at one location, with forces and moments in Y and Z and a comment. All
 * numeric fields are nullable.
 */
namespace DaldaVo.DataModels.Loads
{
    public class PointLoad
    {
        public double? Location { get; set; }

        public double? LoadZ { get; set; }

        public double? LoadY { get; set; }

        public double? MomentZ { get; set; }

        public double? MomentY { get; set; }

        public string Comment { get; set; }
    }
}
