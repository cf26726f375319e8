
/*
 * Step interfaces for building a distributed transverse load on an axial element. An eccentricity
 * in the load direction is optional before Build, and BuildDestabilizingLoad is offered only on
 * the step reached by setting that eccentricity.
 */
namespace MelsaBex.Library.Models.Loads;

public interface IDistributedTransverseLoadBuilderAxialElementsStep1
{
    public IDistributedTransverseLoadBuilderAxialElementsStep2 WithElement(AxialElement element);
}

public interface IDistributedTransverseLoadBuilderAxialElementsStep3
{
    public IDistributedTransverseLoadBuilderAxialElementsFinalStep WithEccentricityInLoadDirection(
        double eccentricityInLoadDirection);

    public ElementLoad Build();
}

public interface IDistributedTransverseLoadBuilderAxialElementsStep4
{
    public ElementLoad Build();
}

public interface IDistributedTransverseLoadBuilderAxialElementsFinalStep
{
    public ElementLoad Build();
    public DistributedDestabilizingElementLoad BuildDestabilizingLoad();
}
