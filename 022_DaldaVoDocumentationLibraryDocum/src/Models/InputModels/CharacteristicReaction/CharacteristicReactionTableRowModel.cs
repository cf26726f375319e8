/*
 * Groups the characteristic reactions of one load case. Each method checks whether any reaction in
 * the list has a non-zero value for one component, such as the normal force or the strong-axis
 * moment.
 */
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.CharacteristicReaction
{
    public class CharacteristicReactionTableRowModel
    {
        public CharacteristicReactionTableRowModel(string loadCase, List<CharacteristicReactionResultModel> reactionResults)
        {
            LoadCase = loadCase;
            ReactionResults = reactionResults;
        }

        internal string LoadCase { get; }
        internal List<CharacteristicReactionResultModel> ReactionResults { get; }

        /// <summary>
        /// Uses exact comparison with 0, so a value of 1e-12 counts as a reaction. An empty list
        /// gives false, and a null list throws.
        /// </summary>
        internal bool IsAnyNormalForceReaction()
        {
            return ReactionResults.Any(item => item.NormalForce != 0);
        }
        internal bool IsAnyWeakAxisForceReaction()
        {
            return ReactionResults.Any(item => item.WeakAxisForce != 0);
        }
        internal bool IsAnyWeakAxisBendingMomentReaction()
        {
            return ReactionResults.Any(item => item.WeakAxisBendingMoment != 0);
        }
        internal bool IsAnyStrongAxisForceReaction()
        {
            return ReactionResults.Any(item => item.StrongAxisForce != 0);
        }
        internal bool IsAnyStrongAxisBendingMomentReaction()
        {
            return ReactionResults.Any(item => item.StrongAxisBendingMoment != 0);
        }
    }
}
