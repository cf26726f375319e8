/*
 * Pairs an input load combination with its computed reactions, stringer reactions and anchorage
 * forces; the anchorage forces are held in a List, the others in sequences.
 */
namespace CyveVik.Tool.Wall.DataModels.Results;

public class LoadCombinationResult
{
    public LoadCombination? LoadCombination { get; set; }
    public IEnumerable<Reaction>? Reactions { get; set; }
    public IEnumerable<StringerReaction>? StringerReactions { get; set; }
    public List<AnchorageForceReaction>? AnchorageForces { get; set; }
}
