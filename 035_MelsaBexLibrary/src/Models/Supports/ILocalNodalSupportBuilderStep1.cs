/*
 * Entry stage of the support builder: a node must be named before the reference element step.
 */
namespace MelsaBex.Library.Models.Supports
{
    public interface ILocalNodalSupportBuilderStep1
    {
        public ILocalNodalSupportBuilderStep2 WithNode(Node node);
    }
}
