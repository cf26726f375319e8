/*
 * Builds the shapes that draw support reactions for one input, scaling each reaction component
 * against the largest absolute value of that same component across every input the factory was
 * built with. GetPointReactionsShapes returns zero, one or two arrows: one for ReactionN, rotated
 * 0 or 180 degrees depending on isTop, and one for ReactionF, rotated 90 degrees.
 * GetMomentReactionsShape returns one moment arc or null. When the input being drawn is also in
 * the shared list, every normalized value lies between -1 and 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Graphics.Library.Models.Reaction.Shapes;

namespace DaldaVo.Graphics.Library.Models.Reaction;

internal class ReactionsFactory(List<ReactionInput> reactionInputs)
{
    private readonly List<ReactionInput> _reactionInputs = reactionInputs;

    internal List<PointReactionShape> GetPointReactionsShapes(ReactionInput reactionInput, Coordinate referenceCoordinate, double size, bool isTop)
    {
        var reactions = new List<PointReactionShape>();

        // An arrow is drawn only if some input has a ReactionN and this input's ReactionN is
        // nonzero; if this input is in the list, that also keeps maxLoad above zero.
        var isPoxReaction = _reactionInputs.Where(item => item.ReactionN != null).Any()
                    && reactionInput != null
                    && reactionInput.ReactionN != null && reactionInput.ReactionN != 0;
        if (isPoxReaction)
        {

            // Example: list values 5 and -20 give maxLoad 20, so an input of -20 becomes -1 and an
            // input of 5 becomes 0.25.
            var maxLoad = _reactionInputs.Where(item => item.ReactionN != null).Max(item => Math.Abs((double)item.ReactionN));

            var value = reactionInput!.ReactionN!.Value / maxLoad;
            // For a top reaction the sign is flipped and the arrow gets rotation 0; otherwise the
            // sign is kept and the rotation is 180.
            value = isTop ? -value : value;

            var location = isTop ? 0 : 180;

            var reaction = new PointReactionShape(
                                referenceCoordinate,
                                value,
                                size,
                                location,
                                 reactionInput.DisplayValueN);

            reactions.Add(reaction);
        }

        var isPoyReaction = _reactionInputs.Where(item => item.ReactionF != null).Any()
            && reactionInput != null
            && reactionInput.ReactionF != null && reactionInput.ReactionF != 0;

        if (isPoyReaction)
        {

            // Same scaling as ReactionN, but against the ReactionF maximum; the horizontal arrow
            // always uses rotation 90 with no isTop sign flip.
            var maxLoad = _reactionInputs.Where(item => item.ReactionF != null).Max(item => Math.Abs((double)item.ReactionF));
            var poyValue = reactionInput!.ReactionF!.Value / maxLoad;


            var poyReaction = new PointReactionShape(
                                referenceCoordinate,
                                poyValue,
                                size,
                                90,
                                reactionInput.DisplayValueF);

            reactions.Add(poyReaction);
        }

        return reactions;
    }

    /// <summary>
    /// Returns null unless this input has a nonzero ReactionM; the rotation is passed through
    /// unchanged.
    /// </summary>
    internal CenterMomentReactionShape? GetMomentReactionsShape(ReactionInput reactionInput, Coordinate referenceCoordinate, double size, double rotation)
    {
        CenterMomentReactionShape? momentReaction = null;

        var isMomentReaction = _reactionInputs.Where(item => item.ReactionM != null).Any() 
                    && reactionInput != null
                    && reactionInput.ReactionM != null
                    && reactionInput.ReactionM != 0;

        if (isMomentReaction)
        {
            var maxLoad = _reactionInputs.Where(item => item.ReactionM != null).Max(item => Math.Abs((double)item.ReactionM));
            var value = reactionInput!.ReactionM!.Value / maxLoad;

            var momentReactionMomentValue 
                            = new CenterMomentReactionShape(
                                referenceCoordinate,
                                value,
                                size,
                                rotation,
                                reactionInput.DisplayValueM);

            momentReaction = momentReactionMomentValue;

        
        
        
        }
        return momentReaction;

    }
}
