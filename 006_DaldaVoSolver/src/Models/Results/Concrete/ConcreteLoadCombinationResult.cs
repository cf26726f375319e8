/*
 * Outcome of one concrete load combination. It always comes from second-order results and is
 * unpacked into a designer, an imperfection, first- and second-order forces, a deflection flag, a
 * long-term ratio and a biaxial flag. There is no first-order-only constructor, so LongTermRatio
 * is a plain double here, unlike in the all-loads results.
 */
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.Results;
using BelveZa.Concrete.Library;
using System;

namespace DaldaVo.Solver.Models.Results.Concrete
{
    public class ConcreteLoadCombinationResult : LoadCombinationResult
    {
        internal ConcreteLoadCombinationResult(BelveZaer designer, LoadCombination loadCombination, ConcreteSecondOrderSectionalForceResults secondOrderSectionalForceResults, bool validDeflection, double longTermRatio) : base(loadCombination, secondOrderSectionalForceResults)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
            // A missing imperfection throws, naming the results argument.
            Imperfection = secondOrderSectionalForceResults.Imperfection ?? throw new ArgumentNullException(nameof(secondOrderSectionalForceResults));
            FirstOrderSectionalForces = secondOrderSectionalForceResults.FirstOrderResult;
            // This may be null, because the second-order results type accepts a null second-order
            // part.
            SecondOrderSectionalForces = secondOrderSectionalForceResults.SecondOrderResult;
            ValidDeflection = validDeflection;

            // Same rule as for all-loads results: NaN, negative values and values at or above
            // MaxValue throw, and 0 is accepted.
            if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio >= double.MaxValue)
                throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));

            LongTermRatio = longTermRatio;
            BiaxialStiffnessIsUsed = secondOrderSectionalForceResults.BiaxialStiffnessIsUsed;
        }

        public BelveZaer Designer { get; }
        public Imperfection Imperfection { get; }
        public ConcreteSectionalForcesResults FirstOrderSectionalForces { get; }
        public ConcreteSectionalForcesResults SecondOrderSectionalForces { get; }
        public bool ValidDeflection { get; }
        public double LongTermRatio { get; }
        public bool BiaxialStiffnessIsUsed { get; }
    }
}
