/*
 * Pairs one input LoadCombination with its computed reactions, stringer reactions and anchorage
 * forces. All four arguments are stored by reference without null checks or copying, so later
 * changes to the passed anchorage list show through AnchorageForces.
 */
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Results
{
    internal class LoadCombinationResult
    {
        public LoadCombinationResult(LoadCombination loadCombination, IEnumerable<Reaction> reaction, IEnumerable<StringerReaction> stringerReactions, List<AnchorageForceReaktion> anchorageForce)
        {
            LoadCombination = loadCombination;
            Reactions = reaction;
            StringerReactions = stringerReactions;
            AnchorageForces = anchorageForce;
        }

        public LoadCombination LoadCombination { get; }
        public IEnumerable<Reaction> Reactions { get; }

        public IEnumerable<StringerReaction> StringerReactions { get; }

        public List<AnchorageForceReaktion> AnchorageForces { get; }
    }
}
