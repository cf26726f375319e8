/*
 * Second link stage: giving the end node unlocks the optional settings and Build.
 */
namespace MelsaBex.Library.Models.ModellingElements
{
    public interface ILinkElementBuilderStep2
    {
        ILinkElementBuilderFinalStep WithEndNode(Node node);
    }
}
