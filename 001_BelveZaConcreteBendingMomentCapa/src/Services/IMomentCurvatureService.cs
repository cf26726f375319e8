/*
 * Describes a moment-curvature result exposing its section calculator, Curvature, EI and EpsilonC,
 * and supplies the one factory that builds it.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

public interface IMomentCurvatureService
{
    ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    double Curvature { get; }
    double EI { get; }
    double EpsilonC { get; }

    public static IMomentCurvatureService Create(
        ConcreteSection concreteSection,
        List<LongitudinalReinforcement> longitudinalReinforcement,
        Loads loads,
        IStressStrainRelations stressStrainRelations,
        double neutralAxisAngle,
        TrapezoidalDecomposition trapezoidalDecomposition)
    {
        // Both solvers get identical inputs but are wrapped in lambdas, so neither is constructed
        // here. MomentCurvatureService_WithFallBack decides when to build each one; the strain and
        // neutral-axis-depth variant is passed first and the curvature-strain variant second.
        return new MomentCurvatureService_WithFallBack(
            () => new MomentCurvatureService_StrainNeutralAxisDepth(concreteSection, longitudinalReinforcement, loads, stressStrainRelations, neutralAxisAngle, trapezoidalDecomposition),
            () => new MomentCurvatureService_CurvatureStrain(concreteSection, longitudinalReinforcement, loads, stressStrainRelations, neutralAxisAngle, trapezoidalDecomposition));
    }
}
