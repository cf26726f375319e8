/*
 * Base for support drawings. It stores the reference point, size and rotation, and gives each
 * shape a black 1.2 stroke and transparent fill. The drawn geometry is rotated about the reference
 * point through RenderTransform, while derived shapes compute reaction points unrotated and pass
 * them through RotateAboutReferenceCoordinate.
 */
using System.Windows.Media;
using System.Windows.Shapes;

namespace DaldaVo.Graphics.Library.Models.Supports.Shapes
{
    internal abstract class SupportShape : Shape
    {
        private const double _strokeThickness = 1.2;
        
        private static readonly Brush _stroke = Brushes.Black;
        private static readonly Brush _fill = Brushes.Transparent;

        protected private const double PXMarginToReaction = 5;

        protected SupportShape(Coordinate referenceCoordinate, double size, double rotation)
        {
            ReferenceCoordinate = referenceCoordinate;
            Size = size;
            Rotation = rotation;

            StrokeThickness = _strokeThickness;
            Stroke = _stroke;
            Fill = _fill;

            // RenderTransform changes only how the shape is rendered, not the coordinates
            // subclasses compute, so reaction points need the manual rotation below.
            RenderTransform = new RotateTransform(rotation, ReferenceCoordinate.X, ReferenceCoordinate.Y);
        }


        protected internal Coordinate ReferenceCoordinate { get; }
        private protected double Size { get; }
        protected internal double Rotation { get; }

        internal int SupportHashCode { get; private set; }

        internal void SetSupportHashCode(int supportHashCode)
        {
            SupportHashCode = supportHashCode;
        }

        internal abstract Coordinate GetReactionPoint();

        private protected Coordinate RotateAboutReferenceCoordinate(Coordinate bottomCoordinate)
        {
            double sinTheta = System.Math.Sin(Rotation * System.Math.PI / 180);
            double cosTheta = System.Math.Cos(Rotation * System.Math.PI / 180);

            double xCenter = ReferenceCoordinate.Y;
            double yCenter = ReferenceCoordinate.X;


            double y = bottomCoordinate.Y - xCenter;
            double x = bottomCoordinate.X - yCenter;

            // Same angle sense as RotateTransform; xCenter holds the reference Y and yCenter the
            // reference X. At 90 degrees with reference (0,0), the point (0,10) becomes (−10, 0).
            return new Coordinate(x * cosTheta - y * sinTheta + yCenter,
                                 y * cosTheta + x * sinTheta + xCenter);

        }

    }
}
