/*
 * Base for point loads on a beam element. It gives the in-span moment, deflection and shear of a
 * simply supported span carrying Force at RelativeLocation·Length, corrected by end moments.
 * Subclasses supply those end moments and the moment of inertia. Shear is the x-derivative of the
 * bending moment, both for the point load and for the linear end-moment part.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads;
public abstract class ElementPointLoad : ElementLoad
{
    protected abstract double GetMomentOfInertia();
    protected abstract double GetEquivalentStartForce();
    protected abstract double GetEquivalentEndForce();
    protected abstract double GetEquivalentStartMoment();
    protected abstract double GetEquivalentEndMoment();

    internal ElementPointLoad(FEAVector loadVector, Element element, double force, double relativeLocation) : base(loadVector, element)
    {
        Force = force;
        RelativeLocation = relativeLocation;
    }

    public double Force { get; }
    public double RelativeLocation { get; }
    /// <summary>
    /// Example: Length 4, RelativeLocation 0.25 (load at 1) and Force 8. Then x = 1 gives −8·3·1/4
    /// = −6 and x = 3 gives −8·1·1/4 = −2, before the end-moment term is added.
    /// </summary>
    protected double GetPartikularBendingMoment(double x)
    {
        var length = Element.Length;
        var location = RelativeLocation * length;
        var result = -Force * (length - location) * x / (length);
        if (x > location) result = -Force * location * (length - x) / (length);
        result += GetEquivalentBendingMoment(x);
        return result;
    }

    protected double GetPartikularDeflection(double x)
    {
        var length = Element.Length;
        var location = RelativeLocation * length;
        var youngsModulus = Element.Material.YoungsModulus;
        var momentOfInertia = GetMomentOfInertia();
        var result = -(1.0 / 6.0) * Force * (length - location) * x * (length)
            * (1 - Math.Pow((length - location) / (length), 2.0) - (Math.Pow((x / length), 2.0))) / (youngsModulus * momentOfInertia);
        // Both branches give the same value at x = location, so using >= here but > in the moment
        // causes no jump. The end-moment deflection is subtracted below, while in the moment it is
        // added.
        if (x >= location) result = -(1.0 / 6.0) * Force * location * (length) * (length - x)
            * (2 * (x / length) - Math.Pow((location / length), 2.0) - Math.Pow((x / length), 2.0)) / (youngsModulus * momentOfInertia);

        result -= GetEquivalentDeflection(x);
        return result;
    }

    protected double GetPartikularShearForce(double x)
    {
        var length = Element.Length;
        var location = RelativeLocation * length;
        // Jumps by Force at the load. With the numbers above it is −6 left of the load and 2 right
        // of it, before subtracting (start + end moment)/Length.
        var result = -Force * (1 - RelativeLocation);
        if (x > location) result = Force * RelativeLocation;
        result -= GetEquivalentShearForce();
        return result;
    }

    private double GetEquivalentShearForce()
    {
        return (GetEquivalentEndMoment() + GetEquivalentStartMoment()) / Element.Length;
    }

    private double GetEquivalentBendingMoment(double x)
    {
        return GetEquivalentStartMoment() * (Element.Length - x) / Element.Length - GetEquivalentEndMoment() * (x / Element.Length);
    }

    private double GetEquivalentDeflection(double x)
    {
        var length = Element.Length;
        var youngsModulus = Element.Material.YoungsModulus;
        var momentOfInertia = GetMomentOfInertia();
        // The result is zero at x = 0 and x = Length, since each term carries x and a factor that
        // vanishes at x = Length.
        var result = -(1.0 / 6.0) * x * GetEquivalentStartMoment() * (length - x) * (2 * length - x) / (length * youngsModulus * momentOfInertia);
        result += (1.0 / 6.0) * x * GetEquivalentEndMoment() * (Math.Pow(length, 2.0) - Math.Pow(x, 2.0)) / (length * youngsModulus * momentOfInertia);
        return result;
    }
}
