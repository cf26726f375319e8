/*
 * Groups drawing segments under a shape type and gives the shape's bounding extents in y and z.
 * Each extent takes the extreme over every segment's start and end points, so a curved segment's
 * radius is never consulted.
 */
using BelveZa.Concrete.Library.Enums;


namespace BelveZa.Concrete.Library.Models.Drawings
{
    public class Shape
    {
        public Shape(ShapeType shapeType, List<Line> lines) 
        {
            ShapeType = shapeType;
            Lines = lines;
        }

        public List<Line> Lines { get; private set; }

        public ShapeType ShapeType { get; }

        /// <summary>
        /// An empty Lines list makes LINQ Min or Max throw InvalidOperationException, so each
        /// getter needs at least one segment.
        /// </summary>
        public double GetMinZ()
        {
            var minStartZ = Lines.Min(item => item.Start.z);
            var minEndZ = Lines.Min(item => item.End.z);

            return Math.Min(minStartZ, minEndZ);
        }
        public double GetMaxZ()
        {
            var maxStartZ = Lines.Max(item => item.Start.z);
            var maxEndZ = Lines.Max(item => item.End.z);

            return Math.Max(maxStartZ, maxEndZ);
        }
        public double GetMinY()
        {
            var minStartY = Lines.Min(item => item.Start.y);
            var minEndY = Lines.Min(item => item.End.y);

            return Math.Min(minStartY, minEndY);
        }
        public double GetMaxY()
        {
            var maxStartY = Lines.Max(item => item.Start.y);
            var maxEndY = Lines.Max(item => item.End.y);

            return Math.Max(maxStartY, maxEndY);
        }
    }
}
