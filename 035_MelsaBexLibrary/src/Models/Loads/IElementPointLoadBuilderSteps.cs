/*
 * Chains step interfaces for a point load on an element. The caller picks the element, then
 * exactly one load component (a force in an axis or axial direction, or a moment about an axis),
 * then its position. An eccentricity in the load direction is optional. Build works with or
 * without the eccentricity; BuildDestabilizingLoad only after it.
 */
namespace MelsaBex.Library.Models.Loads;

/// <summary>
/// A destabilizing load that also exposes the element it acts on.
/// </summary>
public interface IElementDestabilizingLoad : IDestabilizingLoad
{
    public Element Element { get; }
}

public interface IElementPointLoadBuilderStep1
{
    public IElementPointLoadBuilderStep2 WithElement(Element element);
}

public interface IElementPointLoadBuilderStep2
{
    public IElementPointLoadBuilderStep3 WithStrongAxisLoading(double load);
    public IElementPointLoadBuilderStep3 WithWeakAxisLoading(double load);
    public IElementPointLoadBuilderStep3 WithAxialLoading(double load);
    public IElementPointLoadBuilderStep3 WithStrongAxisMoment(double load);
    public IElementPointLoadBuilderStep3 WithWeakAxisMoment(double load);
}

public interface IElementPointLoadBuilderStep3
{
    /// <summary>
    /// The position is given either relative to the element or as an absolute location, and exactly
    /// one of the two is chosen per load.
    /// </summary>
    public IElementPointLoadBuilderStep4 WithRelativeLocation(double relativeLocation);
    public IElementPointLoadBuilderStep4 WithLocation(double Location);
}

public interface IElementPointLoadBuilderStep4
{
    public IElementPointLoadBuilderFinalStep WithEccentricityInLoadDirection(double eccentricityInLoadDirection);

    public ElementLoad Build();
}

public interface IElementPointLoadBuilderStep5
{
    public ElementLoad Build();
}

public interface IElementPointLoadBuilderFinalStep
{
    public ElementLoad Build();
    public DestabilizingElementPointLoad BuildDestabilizingLoad();
}
