/*
 * Holds the results of one named load combination, with the same first order and second order
 * force and reaction lists as LoadCaseResult. Type is a free string, not an enum.
 */
using System.Collections.Generic;

namespace DaldaVo.DataModels.Results.Models
{
    public class LoadCombinationResult
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public IEnumerable<SectionalForceResult> FirstOrderSectionalForces { get; set; }

        public IEnumerable<ReactionResult> FirstOrderReactions { get; set; }

        public IEnumerable<SectionalForceResult> SecondOrderSectionalForces { get; set; }

        public IEnumerable<ReactionResult> SecondOrderReactions { get; set; }
    }
}
