/*
 * Entry stage of the link builder: a start node must be given before anything else.
 */
namespace MelsaBex.Library.Models.ModellingElements
{
    public interface ILinkElementBuilderStep1
    {
        public ILinkElementBuilderStep2 WithStartNode(Node node);
    }
}
