/*
 * Mass spread along an element, with a weight varying linearly from WeightAtStart to WeightAtEnd;
 * the element builds the mass matrix from this function.
 */
namespace MelsaBex.Library.Models.Masses;

public class ElementMass : Mass
{
    /// <summary>
    /// With start 2, end 4 and length 2, x = 1 gives 3.
    /// </summary>
    internal double MassFunction(double x) { return this.WeightAtStart + (this.WeightAtEnd - this.WeightAtStart) / Element.Length * x; }

    public ElementMass(Element element, double weightAtStart, double weightAtEnd)
    {
        Element = element ?? throw new ArgumentNullException(nameof(element));
        // Each weight must be a non-negative number below Double.MaxValue; zero is allowed, while
        // NaN and infinity are rejected.
        if (Double.IsNaN(weightAtStart) || weightAtStart < 0 || weightAtStart >= Double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(weightAtStart));
        this.WeightAtStart = weightAtStart;
        if (Double.IsNaN(weightAtEnd) || weightAtEnd < 0 || weightAtEnd >= Double.MaxValue)
            throw new ArgumentOutOfRangeException(nameof(weightAtEnd));
        this.WeightAtEnd = weightAtEnd;
    }

    public Element Element { get; }
    public double WeightAtStart { get; }
    public double WeightAtEnd { get; }

    internal override FEA.FEAMatrix GetGlobalMassMatrix(FEA.DegreeOfFreedomCollection globalDegreesOfFreedom)
    {
        return this.Element.GetMassMatrix(this.MassFunction);
    }
}
