/*
 * Chains builder interfaces so an axial element is defined in a fixed order: start node, end node,
 * cross-section, material, then tension-only or compression-only behaviour. Each step exposes only
 * the next step, so Build is reachable only after every required choice.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models.CrossSections;
// ReSharper disable ReturnTypeCanBeEnumerable.Global

namespace MelsaBex.Library.Models;

public interface IAxialElementBuilderStep1
{
    IAxialElementBuilderStep2 WithStartNode(Node startNode);
}

public interface IAxialElementBuilderStep2
{
    IAxialElementBuilderStep3 WithEndNode(Node endNode);
}

public interface IAxialElementBuilderStep3
{
    IAxialElementBuilderStep4 WithCrossSection(CrossSection crossSection);
}

public interface IAxialElementBuilderStep4
{
    IAxialElementBuilderStep5 WithMaterial(Material material);
}

public interface IAxialElementBuilderStep5
{
    IAxialElementBuilderFinalStep AsTensionOnly();
    IAxialElementBuilderFinalStep AsCompressionOnly();
}

public interface IAxialElementBuilderFinalStep
{
    /// <summary>
    /// These options return the final step again, so they can be chained in any order, or repeated,
    /// before Build.
    /// </summary>
    IAxialElementBuilderFinalStep IgnoreStrongAxisDeflection();
    IAxialElementBuilderFinalStep IgnoreWeakAxisDeflection();
    AxialElement Build();
}
