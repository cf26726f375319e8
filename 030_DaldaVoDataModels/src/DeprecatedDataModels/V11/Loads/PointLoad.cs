/*
 * Describes a transverse point load at one location, giving forces in Z and Y, moments about Z and
 * Y, and a comment.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Loads
{
    internal class PointLoad
    {
        public double? Location { get; set; }
        public double? LoadZ { get; set; }
        public double? LoadY { get; set; }
        public double? MomentZ { get; set; }
        public double? MomentY { get; set; }
        public string? Comment { get; set; }
    }
}
