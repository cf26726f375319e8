/*
 * Concrete results for all loads acting together, in two forms. The first form comes from a
 * second-order analysis and carries the imperfection, the first- and second-order forces, the
 * long-term ratio and a biaxial stiffness flag. The second form comes from a first-order analysis
 * only.
 */
using DaldaVo.Solver.Models.Imperfections;
using BelveZa.Concrete.Library;
using System;

namespace DaldaVo.Solver.Models.Results.Concrete
{
    public class ConcreteAllLoadsResults : AllLoadsResults
    {
        internal ConcreteAllLoadsResults(BelveZaer designer, ConcreteSecondOrderSectionalForceResults secondOrderSectionalForceResults, bool validDeflection, double longTermRatio) : base(secondOrderSectionalForceResults)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
            // An imperfection is required here; a missing one throws, naming the results argument.
            Imperfection = secondOrderSectionalForceResults.Imperfection ?? throw new ArgumentNullException(nameof(secondOrderSectionalForceResults));
            FirstOrderResult = secondOrderSectionalForceResults.FirstOrderResult;
            SecondOrderResult = secondOrderSectionalForceResults.SecondOrderResult;
            ValidDeflection = validDeflection;

            // The ratio must be non-negative and below MaxValue. Zero is accepted, and NaN is
            // rejected.
            if (double.IsNaN(longTermRatio) || longTermRatio < 0 || longTermRatio >= double.MaxValue)
                throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));

            LongTermRatio = longTermRatio;
            BiaxialStiffnessIsUsed = secondOrderSectionalForceResults.BiaxialStiffnessIsUsed;
        }

        /// <summary>
        /// In this first-order form the imperfection is a freshly built default. SecondOrderResult
        /// and LongTermRatio stay null, and BiaxialStiffnessIsUsed stays false.
        /// </summary>
        internal ConcreteAllLoadsResults(BelveZaer designer, ConcreteSectionalForcesResults firstOrderResults, bool validDeflection) : base(firstOrderResults)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
            Imperfection = new Imperfection();
            FirstOrderResult = firstOrderResults;
            ValidDeflection = validDeflection;
        }

        public BelveZaer Designer { get; }
        public Imperfection Imperfection { get; }
        new public ConcreteSectionalForcesResults FirstOrderResult { get; }
        new public ConcreteSectionalForcesResults SecondOrderResult { get; }
        public bool ValidDeflection { get; }
        /// <summary>
        /// This is nullable because the first-order constructor leaves it unset.
        /// </summary>
        public double? LongTermRatio { get; }
        public bool BiaxialStiffnessIsUsed { get; }
    }
}
