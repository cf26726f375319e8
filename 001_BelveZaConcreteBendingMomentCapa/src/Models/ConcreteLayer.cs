/*
 * Models one trapezoidal slice of a concrete section, with top and bottom widths, corner
 * coordinates and depths h1 and h2 measured down from the top of the whole layer stack. A slice
 * can split itself at a stack depth, interpolate its width and centre line, and integrate force
 * and moment functions over its depth with three-point Gauss-Legendre quadrature. h1 and h2 are
 * not set by the constructor; ConcreteLayerExtensions.SetValues assigns them, and the integrals
 * and splitting all depend on them.
 */
using MathNet.Numerics.Integration;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

internal class ConcreteLayer
{
    internal ConcreteLayer(double layerDepth, double bTop, double bBottom,
    Coordinate bottomLeft, Coordinate bottomRight, Coordinate topLeft, Coordinate topRight,
    double bVoidTop = 0, double bVoidBottom = 0)
    {
        LayerDepth = layerDepth;
        BTop = bTop;
        BBottom = bBottom;

        BottomLeftCoordinate = bottomLeft;
        BottomRightCoordinate = bottomRight;
        TopLeftCoordinate = topLeft;
        TopRightCoordinate = topRight;
    }

    internal double LayerDepth { get; }
    internal double BTop { get; }
    internal double BBottom { get; }
    internal Coordinate BottomLeftCoordinate { get; }
    internal Coordinate BottomRightCoordinate { get; }
    internal Coordinate TopLeftCoordinate { get; }
    internal Coordinate TopRightCoordinate { get; }
    /// <summary>
    /// These are the stack depths of the layer's top and bottom. They stay zero until SetValues
    /// runs on the list that contains this layer.
    /// </summary>
    internal double h1 { get; set; }
    internal double h2 { get; set; }

    /// <summary>
    /// h is a stack depth, and only a value strictly between h1 and h2 is accepted; a value equal
    /// to either bound also throws. For example, with h1 = 0.2, h2 = 0.5 and h = 0.3, the upper
    /// part is 0.1 deep and the lower part 0.2. The cut corners lie 0.1 below TopLeftCoordinate.Y,
    /// interpolated along the left and right edges. The new layers come back with h1 and h2 still
    /// at zero.
    /// </summary>
    internal List<ConcreteLayer> DivideLayerAtH(double h)
    {
        var Layers = new List<ConcreteLayer>();

        if (h1 < h && h2 > h)
        {
            var layerdepth1 = h - h1;
            var layerdepth2 = h2 - h;

            var bTop1 = GetWidthConcreteSection(h - h1);

            var xTopLeft1 = TopLeftCoordinate.X;
            var xBottomLeft1 = BottomLeftCoordinate.X;
            var xTopRight1 = TopRightCoordinate.X;
            var xBottomRight1 = BottomRightCoordinate.X;

            var y2 = TopLeftCoordinate.Y + h1;

            var topLeft1 = TopLeftCoordinate;
            var topRight1 = TopRightCoordinate;

            var xLeft1Act = GetXCoordinate(h - h1, xTopLeft1, xBottomLeft1);
            var xRight1Act = GetXCoordinate(h - h1, xTopRight1, xBottomRight1);

            var bottomLeft1 = BottomLeftCoordinate;
            var bottomRight1 = BottomRightCoordinate;

            var bottomLeft2 = new Coordinate(xLeft1Act, y2 - h);
            var bottomRight2 = new Coordinate(xRight1Act, y2 - h);

            var topLeft2 = bottomLeft2;
            var topRight2 = bottomRight2;

            Layers.Add(new ConcreteLayer(layerdepth1, BTop, bTop1, bottomLeft2, bottomRight2, topLeft1, topRight1));
            Layers.Add(new ConcreteLayer(layerdepth2, bTop1, BBottom, bottomLeft1, bottomRight1, topLeft2, topRight2));
        }
        else
        {
            throw new Exception("h is outside concrete Layer");
        }

        return Layers;
    }

    /// <summary>
    /// This interpolates linearly from x1 at the top of the layer to x2 at its bottom, with x as
    /// the local depth from the layer's top.
    /// </summary>
    private double GetXCoordinate(double x, double x1, double x2)
    {
        var a = x1 + (x2 - x1) / LayerDepth * x;
        return a;
    }

    /// <summary>
    /// x is the local depth from the layer's top. For example, BTop 0.3, BBottom 0.5, LayerDepth
    /// 0.2 and x 0.1 give a width of 0.4.
    /// </summary>
    internal double GetWidthConcreteSection(double x)
        => BTop + (BBottom - BTop) / LayerDepth * x;

    /// <summary>
    /// This interpolates between the midpoints of the top and bottom edges at local depth x.
    /// </summary>
    internal double GetXCenterCoordinate(double x)
    {
        var a = (BottomLeftCoordinate.X + BottomRightCoordinate.X) / 2;
        var b = (TopLeftCoordinate.X + TopRightCoordinate.X) / 2;
        var c = b + (a - b) / LayerDepth * x;

        return c;
    }

    /// <summary>
    /// The whole layer from h1 to h2 is integrated whenever its top is above depth x, so a layer
    /// that straddles x counts in full. A layer whose top is at or below x contributes 0.
    /// </summary>
    internal double GetForce(double x, IStressStrainRelations stressStrainRelations)
    {
        var result = 0.0;

        if (h1 < x)
        {
            var lowerBound = h1;
            var upperBound = h2;

            var forceFunction = new ConcreteForceCalculator(this, stressStrainRelations);

            // A three-point Gauss-Legendre rule integrates a polynomial of degree up to five
            // exactly over the layer depth.
            result += GaussLegendreRule.Integrate(forceFunction.GetForceFunction, lowerBound, upperBound, 3);
        }

        return result;
    }

    /// <summary>
    /// These follow the same inclusion rule as GetForce; the multiplications by 1.0000 leave the
    /// bounds unchanged.
    /// </summary>
    internal double GetMX(double x, IStressStrainRelations stressStrainRelations)
    {
        var result = 0.0;

        if (h1 < x)
        {
            var lowerBound = h1 * 1.0000;
            var upperBound = h2 * 1.0000;

            var a = new ConcreteForceCalculator(this, stressStrainRelations);
            var result1 = GaussLegendreRule.Integrate(a.GetMomentXFunction, lowerBound, upperBound, 3);
            result += result1;
        }

        return result;
    }

    /// <summary>
    /// This is the moment counterpart used for the x position of the compression centroid, and it
    /// has the same inclusion rule as GetForce.
    /// </summary>
    internal double GetMY(double x, IStressStrainRelations stressStrainRelations)
    {
        var result = 0.0;

        if (h1 < x)
        {
            var lowerBound = h1;
            var upperBound = h2;

            var a = new ConcreteForceCalculator(this, stressStrainRelations);
            var result1 = GaussLegendreRule.Integrate(a.GetMomentYFunction, lowerBound, upperBound, 3);
            result += result1;
        }

        return result;
    }

    /// <summary>
    /// This is the trapezoid area. For example, widths 0.3 and 0.5 over a depth of 0.2 give 0.08.
    /// </summary>
    internal double GetArea()
    {
        return (BTop + BBottom) / 2 * LayerDepth;
    }

    public override string ToString()
    {
        return $"{LayerDepth.ToString("N6")} - {BTop.ToString("N6")}  - {BBottom.ToString("N6")}";
    }
}
