/*
 * Builds a column model with one nominal stiffness for the whole length, and derives second-order
 * forces by scaling first-order ones with a moment magnification factor per axis. BuildModel asks
 * the adapter for a single section and material from the smallest first-iteration normal force,
 * the long-term ratio and both buckling lengths. It stores them before the base build, and the
 * getters return them. The magnification step uses that stored stiffness, a moment-distribution
 * coefficient per axis and the smallest normal force of the given results. It returns the
 * first-order results together with the scaled ones.
 */
namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    using Enums;
    using global::DaldaVo.Solver.Adapters;
    using global::DaldaVo.Solver.Extensions;
    using Models.Loads;
    using Models.Results;
    using BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness;
    using MelsaBex.Library.Models;
    using MelsaBex.Library.Models.CrossSections;
    using MelsaBex.Library.Models.Results;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    internal class ConcreteSectionalForceCalculatorWithNominalStiffness : ConcreteSectionalForceCalculatorBase
    {
        private readonly MelsaBexConcreteAdapter _feaAdaptor;

        /// <summary>
        /// Buckling lengths must be non-negative and finite: NaN and positive infinity are
        /// rejected, and zero is allowed. These checks run after the base constructor has validated
        /// the adapter, column, ratio and forces.
        /// </summary>
        internal ConcreteSectionalForceCalculatorWithNominalStiffness(MelsaBexConcreteAdapter feaAdaptor, Models.ConcreteColumn column, double longTermRatio, IEnumerable<SectionalForce> sectionalForces, ConcreteStiffness stiffnessType, double strongAxisBucklingLength, double weakAxisBucklingLength)
            : base(feaAdaptor, column, longTermRatio, sectionalForces)
        {
            if (double.IsNaN(strongAxisBucklingLength) || strongAxisBucklingLength < 0 || strongAxisBucklingLength > double.MaxValue) throw new ArgumentException($"'{strongAxisBucklingLength}' is not a valid input", nameof(strongAxisBucklingLength));
            this.StrongAxisBucklingLength = strongAxisBucklingLength;
            if (double.IsNaN(weakAxisBucklingLength) || weakAxisBucklingLength < 0 || weakAxisBucklingLength > double.MaxValue) throw new ArgumentException($"'{weakAxisBucklingLength}' is not a valid input", nameof(weakAxisBucklingLength));
            this.WeakAxisBucklingLength = weakAxisBucklingLength;
            this._feaAdaptor = feaAdaptor ?? throw new ArgumentNullException(nameof(feaAdaptor));
            this.StiffnessType = stiffnessType;
        }

        internal ConcreteStiffness StiffnessType { get; }
        internal double StrongAxisBucklingLength { get; }
        internal double WeakAxisBucklingLength { get; }
        private CrossSection CrossSection { get; set; }
        private Material Material { get; set; }

        /// <summary>
        /// Requires BuildModel to have run and both buckling lengths to agree to five decimals; for
        /// example, 3.000001 and 3.000004 both round to 3.00000 and pass.
        /// </summary>
        internal SecondOrderSectionalForceResults CalculateSectionalSecondOrderForcesWithMagnificationFactor(SectionalForcesResults firstOrderResultsWithImp)
        {
            if (Math.Round(StrongAxisBucklingLength, 5) != Math.Round(WeakAxisBucklingLength, 5)) throw new Exception("Strong and weak axis buckling should be same");

            if (CrossSection is null) throw new Exception("CrossSection is not set");
            if (Material is null) throw new Exception("Material is not set");

            var eiy = this.Material.YoungsModulus * this.CrossSection.StrongAxisMomentOfInertia;
            var eiz = this.Material.YoungsModulus * this.CrossSection.WeakAxisMomentOfInertia;
            // The smallest normal force over all result locations is used for both axes.
            var alpha = firstOrderResultsWithImp.SectionalForces.Min(item => item.NormalForce);

            var momentsForC0Strong = new List<SectionalForceMMF>();
            var momentsForC0Weak = new List<SectionalForceMMF>();
            // The bending moments at each location feed the C0 coefficient separately for each
            // axis.
            foreach (var item in firstOrderResultsWithImp.SectionalForces)
            {
                momentsForC0Strong.Add(new SectionalForceMMF(item.Location, item.StrongAxisBendingMoment));
                momentsForC0Weak.Add(new SectionalForceMMF(item.Location, item.WeakAxisBendingMoment));
            }

            var c0Strong = Section5_8_7_3_MomentMagnificationFactor.GetC0Coefficient(momentsForC0Strong);
            var c0Weak = Section5_8_7_3_MomentMagnificationFactor.GetC0Coefficient(momentsForC0Weak);

            var magnificationFactorStrong = Section5_8_7_3_MomentMagnificationFactor.GetMomentMagnificationFactor(StrongAxisBucklingLength, eiy, alpha, c0Strong);
            var magnificationFactorWeak = Section5_8_7_3_MomentMagnificationFactor.GetMomentMagnificationFactor(WeakAxisBucklingLength, eiz, alpha, c0Weak);

            SectionalForcesResults secondOrderResultsWithImp = null;
            // If either factor is positive infinity, the second-order results stay null. Otherwise
            // bending moments and deflections are scaled while normal force, shear and rotation
            // are copied. For example, a factor of 1.25 turns a moment of 40 into 50 and a
            // deflection of 0.008 into 0.01.
            if (!double.IsPositiveInfinity(magnificationFactorStrong) && !double.IsPositiveInfinity(magnificationFactorWeak))
            {
                var secondOrderSectionalsForce = new List<SectionalForce>();
                foreach (var item in firstOrderResultsWithImp.SectionalForces)
                {
                    secondOrderSectionalsForce.Add(new SectionalForce(item.Location, item.NormalForce, item.StrongAxisShearForce, magnificationFactorStrong * item.StrongAxisBendingMoment, item.StrongAxisRotation, magnificationFactorStrong * item.StrongAxisDeflection,
                        item.WeakAxisShearForce, magnificationFactorWeak * item.WeakAxisBendingMoment, item.WeakAxisRotation, magnificationFactorWeak * item.WeakAxisDeflection));
                }

                var reactions = new List<Reaction>();
                // Reactions are copied into new objects with their first-order values; they are
                // not magnified.
                foreach (var reaction in firstOrderResultsWithImp.Reactions)
                {                      
                    reactions.Add(new Reaction(reaction.Support, reaction.NormalForce, reaction.WeakAxisForce, reaction.WeakAxisBendingMoment,
                        reaction.StrongAxisForce, reaction.StrongAxisBendingMoment));
                }
                secondOrderResultsWithImp = new SectionalForcesResults(secondOrderSectionalsForce, reactions);
            }

            var secondOrderResults = new SecondOrderSectionalForceResults(firstOrderResultsWithImp, secondOrderResultsWithImp);
            return secondOrderResults;
        }

        internal SectionalForcesResults CalculateFirstOrderSectionalForcesFromShrinkage(CancellationToken cancellationToken)
        {
            var loads = GetLoadsFromCreepAndShrinkage();
            return CalculateFirstOrderSectionalForces(loads, cancellationToken);
        }

        /// <summary>
        /// Section and material are stored before base.BuildModel, so the getters below have values
        /// when the model is built. A later BuildModel call recomputes them.
        /// </summary>
        internal override void BuildModel(int minNodesBetweenSupports)
        {

            (CrossSection crossSection, Material material) = GetCrossSectionAndMaterial();
            CrossSection = crossSection;
            Material = material;

            base.BuildModel(minNodesBetweenSupports);
        }

        protected override Material GetMaterialForMelsaBex()
        {
            if (Material is null) throw new Exception("Material is not set");
            return Material;
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            if (CrossSection is null) throw new Exception("CrossSection is not set");
            return CrossSection;
        }

        private (CrossSection, Material) GetCrossSectionAndMaterial()
        {
            double alpha = 0;
            // Minimum normal force over the first-iteration forces. The initial 0 is always
            // overwritten, and an empty sequence makes Min throw.
            alpha = this.FirstIterationSectionalForces.Min(item => item.NormalForce);

            var (section, material) = _feaAdaptor.GetCrossSectionAndMaterialFromNominalStiffness(alpha, this.LongTermRatio, this.StrongAxisBucklingLength, this.WeakAxisBucklingLength, StiffnessType);

            return (section, material);
        }
    }
}
