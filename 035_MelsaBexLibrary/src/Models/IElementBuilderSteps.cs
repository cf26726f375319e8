/*
 * Staged builder interfaces for an element: each step exposes one method whose return type is the
 * next step, so callers give the start node, then the end node, then the material in that order.
 * In the final step every option returns the same interface, so options chain in any order before
 * Build returns the Element.
 */
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models
{
    public interface IElementBuilderStep1
    {
        IElementBuilderStep2 WithStartNode(Node node);
    }

    public interface IElementBuilderStep2
    {
        IElementBuilderStep3 WithEndNode(Node node);
    }

    public interface IElementBuilderStep3
    {
        IElementBuilderStep4 WithMaterial(Material material);
    }

    public interface IElementBuilderFinalStep
    {
        IElementBuilderFinalStep IgnoreElongation();
        IElementBuilderFinalStep IgnoreStrongAxisBending();
        IElementBuilderFinalStep IgnoreWeakAxisBending();
        IElementBuilderFinalStep IgnoreShearDeformation();
        IElementBuilderFinalStep IgnoreTorsion();
        IElementBuilderFinalStep WithRotation(double rotation);
        /// <summary>
        /// Every flag defaults to false, so callers name only the releases they want, for example
        /// WithReleasesAtStart(yRotation: true).
        /// </summary>
        IElementBuilderFinalStep WithReleasesAtStart(bool xDisplacement = false,
            bool yDisplacement = false,
            bool zDisplacement = false,
            bool xRotation = false,
            bool yRotation = false,
            bool zRotation = false,
            bool warping = false);
        IElementBuilderFinalStep WithReleasesAtEnd(bool xDisplacement = false,
            bool yDisplacement = false,
            bool zDisplacement = false,
            bool xRotation = false,
            bool yRotation = false,
            bool zRotation = false,
            bool warping = false);
        IElementBuilderFinalStep WithStartEccentricity(Eccentricity eccentricity);
        IElementBuilderFinalStep WithEndEccentricity(Eccentricity eccentricity);
        IElementBuilderFinalStep WithEccentricity(Eccentricity eccentricity);
        Element Build();
    }

}
