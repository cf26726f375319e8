/*
 * Second support stage: a reference element must be given before restraints and Build become
 * reachable.
 */
namespace MelsaBex.Library.Models.Supports
{
    public interface ILocalNodalSupportBuilderStep2
    {
        ILocalNodalSupportBuilderFinalStep WithReferenceElement(Element element);
    }
}
